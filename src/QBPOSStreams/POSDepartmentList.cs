/*
 * Holds one department record from a Point of Sale reply as text fields behind get/set properties,
 * with no parsing, checking or logic of its own. Each property reads and writes its protected
 * field directly, so whatever a caller or a subclass stores comes back unchanged, and every field
 * stays null until something sets it.
 */
namespace QBPOSStreams
{
    /// <summary>
    /// One DepartmentRet of a QuickBooks Point of Sale reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class POSDepartmentList
    {
        #region Private Members
        /// <summary>
        /// Margin and markup are separate text values; nothing here derives one from the other, so
        /// a caller must parse each one and update both when either changes.
        /// </summary>
        protected string m_DefaultMarginPercent;
        protected string m_DefaultMarkupPercent;
        protected string m_DepartmentCode;
        protected string m_DepartmentName;
        protected string m_ListID;
        protected string m_StoreExchangeStatus;
        protected string m_TaxCode;
        /// <summary>
        /// Creation and modification times are held as text, so sorting or range checks on them
        /// need parsing first.
        /// </summary>
        protected string m_TimeCreated;
        protected string m_TimeModified;
        #endregion

        #region Properties
        public string DefaultMarginPercent
        {
            get { return m_DefaultMarginPercent; }
            set { m_DefaultMarginPercent = value; }
        }

        public string DefaultMarkupPercent
        {
            get { return m_DefaultMarkupPercent; }
            set { m_DefaultMarkupPercent = value; }
        }

        public string DepartmentCode
        {
            get { return m_DepartmentCode; }
            set { m_DepartmentCode = value; }
        }

        public string DepartmentName
        {
            get { return m_DepartmentName; }
            set { m_DepartmentName = value; }
        }

        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string StoreExchangeStatus
        {
            get { return m_StoreExchangeStatus; }
            set { m_StoreExchangeStatus = value; }
        }

        public string TaxCode
        {
            get { return m_TaxCode; }
            set { m_TaxCode = value; }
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
