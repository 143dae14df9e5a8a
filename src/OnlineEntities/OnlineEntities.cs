using System;

namespace OnlineEntities
{
    /// <summary>
    /// The parent of a QuickBooks Online list record, by name.
    /// </summary>
    public class ParentRef
    {
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }
}
