namespace Streams
{
    /// <summary>
    /// One VehicleRet of a QuickBooks reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class QBVehicleList
    {
        #region Private Members
        protected string m_Desc;
        protected string m_IsActive;
        protected string m_ListID;
        protected string m_Name;
        protected string m_TimeCreated;
        protected string m_TimeModified;
        #endregion

        #region Properties
        public string Desc
        {
            get { return m_Desc; }
            set { m_Desc = value; }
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
        #endregion
    }
}
