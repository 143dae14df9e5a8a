/*
 * Holds the values of one time entry as a flat set of settable properties. Each property reads and
 * writes its own protected field with no checks, conversion or events, so whatever a caller stores
 * comes back unchanged. Every value except the price is kept as text, so dates, durations and
 * numbers keep the exact form they were stored in, and any parsing is left to the code that uses
 * them.
 */
namespace Streams
{
    /// <summary>
    /// One TimeTrackingRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class TimeEntryList
    {
        #region Private Members
        /// <summary>
        /// The fields are protected, so a derived class can read or set them directly without going
        /// through the properties.
        /// </summary>
        protected string m_BillableStatus;
        protected string m_ClassFullName;
        protected string m_CustomerFullName;
        protected string m_Duration;
        protected string m_EntityFullName;
        protected string m_ItemServiceFullName;
        protected string m_Notes;
        protected string m_PayrollItemWageFullName;
        /// <summary>
        /// Nullable, so an entry with no price stays null rather than reading as 0; a caller must
        /// check HasValue before treating it as a number.
        /// </summary>
        protected decimal? m_ServiceItemPrice;
        protected string m_TxnDate;
        protected string m_TxnID;
        protected string m_TxnNumber;
        #endregion

        #region Properties
        public string BillableStatus
        {
            get { return m_BillableStatus; }
            set { m_BillableStatus = value; }
        }

        public string ClassFullName
        {
            get { return m_ClassFullName; }
            set { m_ClassFullName = value; }
        }

        public string CustomerFullName
        {
            get { return m_CustomerFullName; }
            set { m_CustomerFullName = value; }
        }

        public string Duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }

        public string EntityFullName
        {
            get { return m_EntityFullName; }
            set { m_EntityFullName = value; }
        }

        public string ItemServiceFullName
        {
            get { return m_ItemServiceFullName; }
            set { m_ItemServiceFullName = value; }
        }

        public string Notes
        {
            get { return m_Notes; }
            set { m_Notes = value; }
        }

        public string PayrollItemWageFullName
        {
            get { return m_PayrollItemWageFullName; }
            set { m_PayrollItemWageFullName = value; }
        }

        public decimal? ServiceItemPrice
        {
            get { return m_ServiceItemPrice; }
            set { m_ServiceItemPrice = value; }
        }

        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        public string TxnID
        {
            get { return m_TxnID; }
            set { m_TxnID = value; }
        }

        public string TxnNumber
        {
            get { return m_TxnNumber; }
            set { m_TxnNumber = value; }
        }
        #endregion
    }
}
