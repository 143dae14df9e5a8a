/*
 * Keeps one shared instance, created on the first GetInstance call, alongside a per-instance
 * isIgnoreAll flag.
 */
namespace DataProcessingBlocks
{
    public partial class ImportCreditCardCreditClass
    {
        #region Private Member Variables

        private static ImportCreditCardCreditClass m_ImportCreditCardCreditClass;
        /// <summary>
        /// Each instance has its own flag; only the GetInstance object shares it.
        /// </summary>
        public bool isIgnoreAll;

        #endregion Private Member Variables


        #region Constructor

        public ImportCreditCardCreditClass()
        {

        }

        #endregion
        #region Instance
        /// <summary>
        /// Every later call returns the object created first.
        /// </summary>
        public static ImportCreditCardCreditClass GetInstance()
        {
            if (m_ImportCreditCardCreditClass == null)
            {
                m_ImportCreditCardCreditClass = new ImportCreditCardCreditClass();
            }
            return m_ImportCreditCardCreditClass;
        }
        #endregion
    }
}
