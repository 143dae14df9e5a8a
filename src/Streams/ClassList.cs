namespace Streams
{
    /// <summary>
    /// One ClassRet of a QuickBooks reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class ClassList
    {
        #region Private Members
        protected string m_IsActive;
        protected string m_ListID;
        protected string m_Name;
        protected string m_ParentRefFullName;
        protected string m_Sublevel;
        #endregion

        #region Properties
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

        public string ParentRefFullName
        {
            get { return m_ParentRefFullName; }
            set { m_ParentRefFullName = value; }
        }

        public string Sublevel
        {
            get { return m_Sublevel; }
            set { m_Sublevel = value; }
        }
        #endregion
    }
}
