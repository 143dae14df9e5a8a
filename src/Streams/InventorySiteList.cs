/*
 * Holds one inventory site's values. Every scalar is a string whose property stores and returns it
 * unchanged, so null means never set. The custom fields are two parallel arrays sized to 100 in
 * the constructor, where the name at DataExtName[i] pairs with the value at DataExtValue[i].
 * Unlike EmployeeList, ListID here is a single string.
 */
namespace Streams
{
    /// <summary>
    /// One InventorySiteRet of a QuickBooks reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class InventorySiteList
    {
        #region Private Members
        /// <summary>
        /// The protected fields let a subclass set values directly, bypassing the properties.
        /// Nothing here links one field to another.
        /// </summary>
        protected string m_Contact;
        /// <summary>
        /// Parallel with m_DataExtValue: both must be written at the same index and kept the same
        /// length.
        /// </summary>
        protected string[] m_DataExtName;
        protected string[] m_DataExtValue;
        protected string m_EditSequence;
        protected string m_Email;
        protected string m_Fax;
        protected string m_IsActive;
        protected string m_IsDefaultSite;
        protected string m_ListID;
        protected string m_Name;
        protected string m_ParentSiteFullName;
        protected string m_ParentSiteRefFullName;
        protected string m_Phone;
        /// <summary>
        /// SiteAddr1 to SiteAddr5 are five separate address lines. None is derived from another, or
        /// from SiteCity, SiteState or SitePostalCode.
        /// </summary>
        protected string m_SiteAddr1;
        protected string m_SiteAddr2;
        protected string m_SiteAddr3;
        protected string m_SiteAddr4;
        protected string m_SiteAddr5;
        protected string m_SiteAddressBlockAddr1;
        protected string m_SiteAddressBlockAddr2;
        protected string m_SiteAddressBlockAddr3;
        protected string m_SiteAddressBlockAddr4;
        protected string m_SiteAddressBlockAddr5;
        protected string m_SiteCity;
        protected string m_SiteCountry;
        protected string m_SiteDesc;
        protected string m_SitePostalCode;
        protected string m_SiteState;
        protected string m_TimeCreated;
        protected string m_TimeModified;
        #endregion

        #region Constructor
        /// <summary>
        /// The reader writes the custom fields by position without sizing the arrays: room for 100;
        /// unused places stay null.
        /// </summary>
        public InventorySiteList()
        {
            // Places 0-99 are writable; writing index 100 or beyond throws
            // IndexOutOfRangeException.
            m_DataExtName = new string[100];
            m_DataExtValue = new string[100];
        }
        #endregion

        #region Properties
        public string Contact
        {
            get { return m_Contact; }
            set { m_Contact = value; }
        }

        /// <summary>
        /// The getter returns the array itself, so positional writes through it change this object.
        /// Assigning a shorter array makes later writes past its end throw.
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

        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        public string Fax
        {
            get { return m_Fax; }
            set { m_Fax = value; }
        }

        /// <summary>
        /// IsActive and IsDefaultSite are strings, not bools, so compare their text and treat null
        /// as not set.
        /// </summary>
        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }

        public string IsDefaultSite
        {
            get { return m_IsDefaultSite; }
            set { m_IsDefaultSite = value; }
        }

        /// <summary>
        /// ListID is one string here, not an array, so no index is needed to read it.
        /// </summary>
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

        /// <summary>
        /// The parent site is held only by its full name; no lookup of the parent's record happens
        /// here.
        /// </summary>
        public string ParentSiteRefFullName
        {
            get { return m_ParentSiteRefFullName; }
            set { m_ParentSiteRefFullName = value; }
        }

        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
        }

        public string SiteAddr1
        {
            get { return m_SiteAddr1; }
            set { m_SiteAddr1 = value; }
        }

        public string SiteAddr2
        {
            get { return m_SiteAddr2; }
            set { m_SiteAddr2 = value; }
        }

        public string SiteAddr3
        {
            get { return m_SiteAddr3; }
            set { m_SiteAddr3 = value; }
        }

        public string SiteAddr4
        {
            get { return m_SiteAddr4; }
            set { m_SiteAddr4 = value; }
        }

        public string SiteAddr5
        {
            get { return m_SiteAddr5; }
            set { m_SiteAddr5 = value; }
        }

        public string SiteCity
        {
            get { return m_SiteCity; }
            set { m_SiteCity = value; }
        }

        public string SiteCountry
        {
            get { return m_SiteCountry; }
            set { m_SiteCountry = value; }
        }

        public string SiteDesc
        {
            get { return m_SiteDesc; }
            set { m_SiteDesc = value; }
        }

        public string SitePostalCode
        {
            get { return m_SitePostalCode; }
            set { m_SitePostalCode = value; }
        }

        /// <summary>
        /// Like every property here, SiteState has a public setter with no validation, so any code
        /// holding the object can replace the value.
        /// </summary>
        public string SiteState
        {
            get { return m_SiteState; }
            set { m_SiteState = value; }
        }
        #endregion
    }
}
