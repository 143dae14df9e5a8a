/*
 * Keeps one lazily created shared object with two public flags, which callers read and set through
 * the instance that GetInstance returns.
 */
namespace OnlineDataProcessingsImportClass
{
    public partial class ImportOnlineInvoiceEntry
    {

        private static ImportOnlineInvoiceEntry m_ImportOnlineInvoiceEntry;

        /// <summary>
        /// The first call creates the object, and later calls return that same one, so flag values
        /// set by one caller are seen by the others.
        /// </summary>
        public static ImportOnlineInvoiceEntry GetInstance()
        {
            if (m_ImportOnlineInvoiceEntry == null)
            {
                m_ImportOnlineInvoiceEntry = new ImportOnlineInvoiceEntry();
            }
            return m_ImportOnlineInvoiceEntry;
        }

        public bool isIgnoreAll;
        public bool isQuit;


    }// end class
}// end namespace
