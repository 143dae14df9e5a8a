/*
 * Exposes a time entry's identifiers, clock-in and clock-out times, creator, employee names and
 * store number as read-write string properties over fields inherited from
 * POS_BaseStream.POS_BaseTimeEntryList.
 */
namespace QBPOSStreams
{
    /// <summary>
    /// Adds no storage of its own; every property reads and writes an m_ field of the base class.
    /// </summary>
    public class POSTimeEntryList : POS_BaseStream.POS_BaseTimeEntryList
    {
        #region Public Properties
        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }
        /// <summary>
        /// Clock times are held as strings with no parsing or format check, so any text set here is
        /// returned unchanged.
        /// </summary>
        public string ClockInTime
        {
            get { return m_ClockInTime; }
            set { m_ClockInTime = value; }
        }
        public string ClockOutTime
        {
            get { return m_ClockOutTime; }
            set { m_ClockOutTime = value; }
        }
        public string CreatedBy
        {
            get { return m_CreatedBy; }
            set { m_CreatedBy = value; }
        }
        public string EmployeeListID
        {
            get { return m_EmployeeListID; }
            set { m_EmployeeListID = value; }
        }
        public string EmployeeLoginName
        {
            get { return m_EmployeeLoginName; }
            set { m_EmployeeLoginName = value; }
        }
        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }
        public string LastName
        {
            get { return m_LastName; }
            set { m_LastName = value; }
        }
        public string StoreNumber
        {
            get { return m_StoreNumber; }
            set { m_StoreNumber = value; }
        }
        #endregion
    }
}
