namespace POS_BaseStream
{
    /// <summary>
    /// The fields of a Point of Sale time entry that POSTimeEntryList reads and writes.
    /// </summary>
    public class POS_BaseTimeEntryList
    {
        #region Protected Members
        protected string m_ListID;
        protected string m_ClockInTime;
        protected string m_ClockOutTime;
        protected string m_CreatedBy;
        protected string m_EmployeeListID;
        protected string m_EmployeeLoginName;
        protected string m_FirstName;
        protected string m_LastName;
        protected string m_StoreNumber;
        #endregion
    }
}
