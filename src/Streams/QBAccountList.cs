/*
 * Holds one account as text for the export. Header values such as number, type and balances are
 * single strings. Custom fields, the LineId/LineName pair and the SalesID/SalesRefFullName pair
 * are string arrays. The constructor gives each array a fixed length so entries can be written by
 * index straight away, and the properties then only read or replace fields.
 */
namespace Streams
{
    /// <summary>
    /// One AccountRet of a QuickBooks reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class QBAccountList
    {
        #region Private Members
        protected string m_AccountNumber;
        protected string m_AccountType;
        /// <summary>
        /// Balance and TotalBalance are both kept as text, so any sum or comparison needs parsing
        /// first. TotalBalance is not derived from Balance here.
        /// </summary>
        protected string m_Balance;
        protected string m_BankNumber;
        protected string m_CurrencyRef;
        /// <summary>
        /// DataExtName and DataExtValue are matched only by index, and nothing here keeps their
        /// filled entries in step.
        /// </summary>
        protected string[] m_DataExtName;
        protected string[] m_DataExtValue;
        protected string m_Desc;
        protected string m_FullName;
        protected string m_IsActive;
        /// <summary>
        /// LineId and LineName, like SalesID and SalesRefFullName, are separate arrays matched by
        /// index, and nothing ties their contents together here.
        /// </summary>
        protected string[] m_LineId;
        protected string[] m_LineName;
        protected string m_ListID;
        protected string m_Name;
        protected string m_ParentRefFullName;
        protected string[] m_SalesID;
        protected string[] m_SalesRefFullName;
        protected string m_SpecialAccountType;
        /// <summary>
        /// SubLevel is kept as text, so comparing levels numerically needs parsing.
        /// </summary>
        protected string m_SubLevel;
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected string m_TotalBalance;
        #endregion

        #region Constructor
        /// <summary>
        /// The reader writes the custom fields (and the account's tax lines) by position without
        /// sizing the arrays: room for 100 each; unused places stay null.
        /// </summary>
        public QBAccountList()
        {
            // Length stays 100 whatever is stored, so it cannot count entries. With three custom
            // fields, indexes 0 to 2 hold values and 3 to 99 are null, so a loop over Length has
            // to skip null slots. Writing index 100 or above throws IndexOutOfRangeException.
            m_LineId = new string[100];
            m_LineName = new string[100];
            m_SalesID = new string[100];
            m_SalesRefFullName = new string[100];
            m_DataExtName = new string[100];
            m_DataExtValue = new string[100];
        }
        #endregion

        #region Properties
        public string AccountNumber
        {
            get { return m_AccountNumber; }
            set { m_AccountNumber = value; }
        }

        public string AccountType
        {
            get { return m_AccountType; }
            set { m_AccountType = value; }
        }

        public string Balance
        {
            get { return m_Balance; }
            set { m_Balance = value; }
        }

        public string BankNumber
        {
            get { return m_BankNumber; }
            set { m_BankNumber = value; }
        }

        public string CurrencyRef
        {
            get { return m_CurrencyRef; }
            set { m_CurrencyRef = value; }
        }

        /// <summary>
        /// A setter replaces the 100-slot array with the caller's array, whose length may differ,
        /// so code that assumes 100 slots has to check Length.
        /// </summary>
        public string[] DataExtName
        {
            get { return m_DataExtName; }
            set { m_DataExtName = value; }
        }

        public string[] DataExtValue
        {
            get { return m_DataExtValue; }
            set { m_DataExtValue = value; }
        }

        public string Desc
        {
            get { return m_Desc; }
            set { m_Desc = value; }
        }

        public string FullName
        {
            get { return m_FullName; }
            set { m_FullName = value; }
        }

        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }

        public string[] LineId
        {
            get { return m_LineId; }
            set { m_LineId = value; }
        }

        public string[] LineName
        {
            get { return m_LineName; }
            set { m_LineName = value; }
        }

        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string ParentRefFullName
        {
            get { return m_ParentRefFullName; }
            set { m_ParentRefFullName = value; }
        }

        public string[] SalesID
        {
            get { return m_SalesID; }
            set { m_SalesID = value; }
        }

        public string[] SalesRefFullName
        {
            get { return m_SalesRefFullName; }
            set { m_SalesRefFullName = value; }
        }

        public string SpecialAccountType
        {
            get { return m_SpecialAccountType; }
            set { m_SpecialAccountType = value; }
        }

        public string SubLevel
        {
            get { return m_SubLevel; }
            set { m_SubLevel = value; }
        }

        public string TimeCreated
        {
            get { return m_TimeCreated; }
            set { m_TimeCreated = value; }
        }

        public string TimeModified
        {
            get { return m_TimeModified; }
            set { m_TimeModified = value; }
        }

        public string TotalBalance
        {
            get { return m_TotalBalance; }
            set { m_TotalBalance = value; }
        }
        #endregion
    }
}
