/*
 * Holds the account, memo and amount of a deposit's cash-back portion. DepositQBEntry serializes
 * it to XML, and renames its element to CashBackInfoMod when it builds a modify request.
 */
namespace DataProcessingBlocks
{
    using QuickBookEntities;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlRootAttribute("CashBackInfoAdd", Namespace = "", IsNullable = false)]
    public class CashBackInfoAdd
    {
        #region Private Data Members
        private AccountRef m_AccountRef;
        private string m_Memo;
        /// <summary>
        /// Amount is kept as text and goes into the request as written; nothing here checks that it
        /// is numeric.
        /// </summary>
        private string m_Amount;
        #endregion

        #region Constructors

        public CashBackInfoAdd()
        {

        }

        #endregion

        #region Public Properties

        public AccountRef AccountRef
        {
            get { return m_AccountRef; }
            set { m_AccountRef = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public string Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }
        #endregion


    }



}
