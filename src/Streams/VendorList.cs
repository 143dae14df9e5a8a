/*
 * Holds one vendor record as settable properties over protected fields, mostly single strings for
 * names, address lines, contact details, amounts and references. Three values are instead
 * fixed-size arrays made by the constructor: ListID with 200 places, and DataExtName and
 * DataExtValue with 100 each. Nothing here sizes, checks or copies these arrays. A caller that
 * writes past their end gets an IndexOutOfRangeException, and a caller that reads one gets the
 * very array the object holds.
 */
namespace Streams
{
    /// <summary>
    /// One VendorRet of a QuickBooks reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class VendorList
    {
        #region Private Members
        protected string m_AccountNumber;
        /// <summary>
        /// The address is five separate fields rather than a list, so an address with fewer lines
        /// leaves the later fields null.
        /// </summary>
        protected string m_Addr1;
        protected string m_Addr2;
        protected string m_Addr3;
        protected string m_Addr4;
        protected string m_Addr5;
        protected string m_AltContact;
        protected string m_AltPhone;
        /// <summary>
        /// Balance and CreditLimit are strings, so they must be parsed before they are compared or
        /// added; a null or empty value has no numeric meaning here.
        /// </summary>
        protected string m_Balance;
        protected string m_BillingRateFullName;
        protected string m_City;
        protected string m_CompanyName;
        protected string m_Contact;
        protected string m_Country;
        protected string m_CreditLimit;
        protected string m_CurrencyRefFullName;
        /// <summary>
        /// Both custom-field arrays have the same length, so one index can address a name in one
        /// array and a value in the other; places that were never written stay null.
        /// </summary>
        protected string[] m_DataExtName;
        protected string[] m_DataExtValue;
        protected string m_Email;
        protected string m_ExternalGUID;
        protected string m_Fax;
        protected string m_FirstName;
        protected string m_IsActive;
        /// <summary>
        /// IsActive and IsVendorEligibleFor1099 hold their flags as text rather than bool, so
        /// callers must compare the string instead of testing it directly.
        /// </summary>
        protected string m_IsVendorEligibleFor1099;
        protected string m_LastName;
        /// <summary>
        /// Places that were never written stay null, so a reader walking all 200 entries must skip
        /// nulls.
        /// </summary>
        protected string[] m_ListID;
        protected string m_MiddleName;
        protected string m_Name;
        protected string m_NameOnCheck;
        protected string m_Note;
        protected string m_Notes;
        protected string m_OwnerID;
        protected string m_Phone;
        protected string m_PostalCode;
        protected string m_PrefillAccountRefFullName;
        protected string m_Salutation;
        protected string m_State;
        protected string m_TermFullName;
        protected string m_VendorTaxIndent;
        protected string m_VendorTypeFullName;
        #endregion

        #region Constructor
        /// <summary>
        /// The table builder reads the first 200 places of ListID (the record's own ListID is the first),
        /// and the reader writes the custom fields by position without sizing the arrays: room for 100.
        /// </summary>
        public VendorList()
        {
            // The sizes are fixed here, not counted. For example, with 3 custom fields written at
            // indexes 0 to 2, places 3 to 99 of both custom-field arrays stay null and Length
            // still reads 100, so Length cannot serve as the number of fields.
            m_ListID = new string[200];
            // Both custom-field arrays get the same size so that any index valid in one is valid
            // in the other. If one size changed without the other, a write at an index beyond the
            // smaller array would throw.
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

        public string Addr1
        {
            get { return m_Addr1; }
            set { m_Addr1 = value; }
        }

        public string Addr2
        {
            get { return m_Addr2; }
            set { m_Addr2 = value; }
        }

        public string Addr3
        {
            get { return m_Addr3; }
            set { m_Addr3 = value; }
        }

        public string Addr4
        {
            get { return m_Addr4; }
            set { m_Addr4 = value; }
        }

        public string Addr5
        {
            get { return m_Addr5; }
            set { m_Addr5 = value; }
        }

        public string AltContact
        {
            get { return m_AltContact; }
            set { m_AltContact = value; }
        }

        public string AltPhone
        {
            get { return m_AltPhone; }
            set { m_AltPhone = value; }
        }

        public string Balance
        {
            get { return m_Balance; }
            set { m_Balance = value; }
        }

        public string BillingRateFullName
        {
            get { return m_BillingRateFullName; }
            set { m_BillingRateFullName = value; }
        }

        public string City
        {
            get { return m_City; }
            set { m_City = value; }
        }

        public string CompanyName
        {
            get { return m_CompanyName; }
            set { m_CompanyName = value; }
        }

        public string Contact
        {
            get { return m_Contact; }
            set { m_Contact = value; }
        }

        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }

        public string CreditLimit
        {
            get { return m_CreditLimit; }
            set { m_CreditLimit = value; }
        }

        public string CurrencyRefFullName
        {
            get { return m_CurrencyRefFullName; }
            set { m_CurrencyRefFullName = value; }
        }

        /// <summary>
        /// Setting DataExtName leaves DataExtValue untouched, so replacing one array with a shorter
        /// one breaks the shared indexing with the other.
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

        public string ExternalGUID
        {
            get { return m_ExternalGUID; }
            set { m_ExternalGUID = value; }
        }

        public string Fax
        {
            get { return m_Fax; }
            set { m_Fax = value; }
        }

        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }

        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }

        public string IsVendorEligibleFor1099
        {
            get { return m_IsVendorEligibleFor1099; }
            set { m_IsVendorEligibleFor1099 = value; }
        }

        public string LastName
        {
            get { return m_LastName; }
            set { m_LastName = value; }
        }

        /// <summary>
        /// The setter replaces the whole array, so after a set the 200 places made by the
        /// constructor may no longer exist, and a reader assuming 200 places can go out of range.
        /// </summary>
        public string[] ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string MiddleName
        {
            get { return m_MiddleName; }
            set { m_MiddleName = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string NameOnCheck
        {
            get { return m_NameOnCheck; }
            set { m_NameOnCheck = value; }
        }

        public string Note
        {
            get { return m_Note; }
            set { m_Note = value; }
        }

        public string Notes
        {
            get { return m_Notes; }
            set { m_Notes = value; }
        }

        public string OwnerID
        {
            get { return m_OwnerID; }
            set { m_OwnerID = value; }
        }

        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
        }

        public string PostalCode
        {
            get { return m_PostalCode; }
            set { m_PostalCode = value; }
        }

        public string PrefillAccountRefFullName
        {
            get { return m_PrefillAccountRefFullName; }
            set { m_PrefillAccountRefFullName = value; }
        }

        public string Salutation
        {
            get { return m_Salutation; }
            set { m_Salutation = value; }
        }

        public string State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        public string TermFullName
        {
            get { return m_TermFullName; }
            set { m_TermFullName = value; }
        }

        public string VendorTaxIndent
        {
            get { return m_VendorTaxIndent; }
            set { m_VendorTaxIndent = value; }
        }

        public string VendorTypeFullName
        {
            get { return m_VendorTypeFullName; }
            set { m_VendorTypeFullName = value; }
        }
        #endregion
    }
}
