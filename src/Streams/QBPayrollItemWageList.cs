/*
 * Holds the values of one payroll wage item read from a QuickBooks reply. Every value, including
 * the active flag and both timestamps, is kept as the text it arrived as, and no member parses or
 * checks it. Each property reads and writes its own field and nothing else.
 */
namespace Streams
{
    /// <summary>
    /// One PayrollItemWageRet of a QuickBooks reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class QBPayrollItemWageList
    {
        #region Private Members
        /// <summary>
        /// The expense account's ID and full name sit in two separate fields, and nothing keeps
        /// them consistent when one is set without the other.
        /// </summary>
        protected string m_ExpenseAccountID;
        protected string m_ExpenseAccountRefFullName;
        protected string m_IsActive;
        protected string m_ListID;
        protected string m_Name;
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected string m_WageType;
        #endregion

        #region Properties
        public string ExpenseAccountID
        {
            get { return m_ExpenseAccountID; }
            set { m_ExpenseAccountID = value; }
        }

        public string ExpenseAccountRefFullName
        {
            get { return m_ExpenseAccountRefFullName; }
            set { m_ExpenseAccountRefFullName = value; }
        }

        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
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

        public string WageType
        {
            get { return m_WageType; }
            set { m_WageType = value; }
        }
        #endregion
    }
}
