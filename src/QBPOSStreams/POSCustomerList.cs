/*
 * Holds one Point of Sale customer record as plain values, with no logic beyond storing and
 * returning them. Every value except the discount percent is kept as text, so dates, flags and
 * numbers pass through unparsed. CustomerDiscPercent is a decimal? so that null can mean the value
 * was absent. Custom fields live in two parallel arrays that the constructor allocates at 100
 * slots each, and the name at index i pairs with the value at the same index in the other array.
 * Fields are protected, so a subclass can set them directly without going through the properties.
 */
namespace QBPOSStreams
{
    /// <summary>
    /// One CustomerRet of a QuickBooks Point of Sale reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class POSCustomerList
    {
        #region Private Members
        /// <summary>
        /// The fields are protected rather than private, so derived types can write them directly.
        /// Any check added to a setter below would not cover those writes.
        /// </summary>
        protected string m_BillCity;
        protected string m_BillCountry;
        protected string m_BillPostalCode;
        protected string m_BillState;
        protected string m_BillStreet;
        protected string m_BillStreet2;
        protected string m_CompanyName;
        /// <summary>
        /// Nullable, so that a missing discount percent stays null instead of becoming 0, which
        /// would look the same as a real zero discount.
        /// </summary>
        protected decimal? m_CustomerDiscPercent;
        protected string m_CustomerDiscType;
        protected string m_CustomerID;
        protected string m_CustomerType;
        /// <summary>
        /// Parallel to m_DataExtValue: the two arrays pair entries by index alone, so they have to
        /// keep the same length and order for names and values to line up.
        /// </summary>
        protected string[] m_DataExtName;
        protected string[] m_DataExtValue;
        protected string m_DefaultShipAddress;
        protected string m_EMail;
        protected string m_FirstName;
        protected string m_FullName;
        /// <summary>
        /// Flag values are kept as the text they arrive as, not as bool. Consumers have to compare
        /// strings, and null means the flag was not set.
        /// </summary>
        protected string m_IsAcceptingChecks;
        protected string m_IsNoShipToBilling;
        protected string m_IsOkToEMail;
        protected string m_IsRewardsMember;
        protected string m_IsUsingChargeAccount;
        protected string m_IsUsingWithQB;
        protected string m_LastName;
        protected string m_LastSale;
        protected string m_ListID;
        protected string m_Notes;
        protected string m_Phone;
        protected string m_Phone2;
        protected string m_Phone3;
        protected string m_Phone4;
        protected string m_PriceLevelNumber;
        protected string m_Salutation;
        protected string m_ShipAddressName;
        protected string m_ShipCity;
        protected string m_ShipCompanyName;
        protected string m_ShipCountry;
        protected string m_ShipFullName;
        protected string m_ShipPostalCode;
        protected string m_ShipState;
        protected string m_ShipStreet;
        protected string m_ShipStreet2;
        protected string m_StoreExchangeStatus;
        protected string m_TaxCategory;
        /// <summary>
        /// Timestamps stay as raw text; nothing in this class parses them or checks their format.
        /// </summary>
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected string m_WebNumber;
        #endregion

        #region Constructor
        /// <summary>
        /// The reader writes the custom fields by position without sizing the arrays: room for 100;
        /// unused places stay null.
        /// </summary>
        public POSCustomerList()
        {
            // Both arrays get the same size, so every index valid for a name is also valid for its
            // value. A write at index 100 or above throws IndexOutOfRangeException.
            m_DataExtName = new string[100];
            m_DataExtValue = new string[100];
        }
        #endregion

        #region Properties
        public string BillCity
        {
            get { return m_BillCity; }
            set { m_BillCity = value; }
        }

        public string BillCountry
        {
            get { return m_BillCountry; }
            set { m_BillCountry = value; }
        }

        public string BillPostalCode
        {
            get { return m_BillPostalCode; }
            set { m_BillPostalCode = value; }
        }

        public string BillState
        {
            get { return m_BillState; }
            set { m_BillState = value; }
        }

        public string BillStreet
        {
            get { return m_BillStreet; }
            set { m_BillStreet = value; }
        }

        public string BillStreet2
        {
            get { return m_BillStreet2; }
            set { m_BillStreet2 = value; }
        }

        public string CompanyName
        {
            get { return m_CompanyName; }
            set { m_CompanyName = value; }
        }

        /// <summary>
        /// Returns null when no percent was stored. Callers have to check HasValue before reading
        /// .Value, which otherwise throws InvalidOperationException.
        /// </summary>
        public decimal? CustomerDiscPercent
        {
            get { return m_CustomerDiscPercent; }
            set { m_CustomerDiscPercent = value; }
        }

        public string CustomerDiscType
        {
            get { return m_CustomerDiscType; }
            set { m_CustomerDiscType = value; }
        }

        public string CustomerID
        {
            get { return m_CustomerID; }
            set { m_CustomerID = value; }
        }

        public string CustomerType
        {
            get { return m_CustomerType; }
            set { m_CustomerType = value; }
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so a caller writing into it changes this
        /// record. Assigning a new array can leave it a different length from DataExtValue and
        /// break the pairing by index.
        /// </summary>
        public string[] DataExtName
        {
            get { return m_DataExtName; }
            // Null is accepted too, after which an indexed write through the getter throws
            // NullReferenceException.
            set { m_DataExtName = value; }
        }

        /// <summary>
        /// Same sharing and pairing rules as DataExtName: the value at index i belongs to the name
        /// at index i.
        /// </summary>
        public string[] DataExtValue
        {
            get { return m_DataExtValue; }
            set { m_DataExtValue = value; }
        }

        /// <summary>
        /// Stored separately from the Ship fields; nothing in this class keeps it consistent with
        /// them.
        /// </summary>
        public string DefaultShipAddress
        {
            get { return m_DefaultShipAddress; }
            set { m_DefaultShipAddress = value; }
        }

        public string EMail
        {
            get { return m_EMail; }
            set { m_EMail = value; }
        }

        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }

        public string FullName
        {
            get { return m_FullName; }
            set { m_FullName = value; }
        }

        public string IsAcceptingChecks
        {
            get { return m_IsAcceptingChecks; }
            set { m_IsAcceptingChecks = value; }
        }

        public string IsNoShipToBilling
        {
            get { return m_IsNoShipToBilling; }
            set { m_IsNoShipToBilling = value; }
        }

        public string IsOkToEMail
        {
            get { return m_IsOkToEMail; }
            set { m_IsOkToEMail = value; }
        }

        public string IsRewardsMember
        {
            get { return m_IsRewardsMember; }
            set { m_IsRewardsMember = value; }
        }

        public string IsUsingChargeAccount
        {
            get { return m_IsUsingChargeAccount; }
            set { m_IsUsingChargeAccount = value; }
        }

        public string IsUsingWithQB
        {
            get { return m_IsUsingWithQB; }
            set { m_IsUsingWithQB = value; }
        }

        public string LastName
        {
            get { return m_LastName; }
            set { m_LastName = value; }
        }

        public string LastSale
        {
            get { return m_LastSale; }
            set { m_LastSale = value; }
        }

        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string Notes
        {
            get { return m_Notes; }
            set { m_Notes = value; }
        }

        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
        }

        public string Phone2
        {
            get { return m_Phone2; }
            set { m_Phone2 = value; }
        }

        public string Phone3
        {
            get { return m_Phone3; }
            set { m_Phone3 = value; }
        }

        public string Phone4
        {
            get { return m_Phone4; }
            set { m_Phone4 = value; }
        }

        /// <summary>
        /// Kept as text, so a price level is not checked here to be a number or to fall within any
        /// range.
        /// </summary>
        public string PriceLevelNumber
        {
            get { return m_PriceLevelNumber; }
            set { m_PriceLevelNumber = value; }
        }

        public string Salutation
        {
            get { return m_Salutation; }
            set { m_Salutation = value; }
        }

        public string ShipAddressName
        {
            get { return m_ShipAddressName; }
            set { m_ShipAddressName = value; }
        }

        public string ShipCity
        {
            get { return m_ShipCity; }
            set { m_ShipCity = value; }
        }

        public string ShipCompanyName
        {
            get { return m_ShipCompanyName; }
            set { m_ShipCompanyName = value; }
        }

        public string ShipCountry
        {
            get { return m_ShipCountry; }
            set { m_ShipCountry = value; }
        }

        public string ShipFullName
        {
            get { return m_ShipFullName; }
            set { m_ShipFullName = value; }
        }

        public string ShipPostalCode
        {
            get { return m_ShipPostalCode; }
            set { m_ShipPostalCode = value; }
        }

        public string ShipState
        {
            get { return m_ShipState; }
            set { m_ShipState = value; }
        }

        public string ShipStreet
        {
            get { return m_ShipStreet; }
            set { m_ShipStreet = value; }
        }

        public string ShipStreet2
        {
            get { return m_ShipStreet2; }
            set { m_ShipStreet2 = value; }
        }

        public string StoreExchangeStatus
        {
            get { return m_StoreExchangeStatus; }
            set { m_StoreExchangeStatus = value; }
        }

        public string TaxCategory
        {
            get { return m_TaxCategory; }
            set { m_TaxCategory = value; }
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

        public string WebNumber
        {
            get { return m_WebNumber; }
            set { m_WebNumber = value; }
        }
        #endregion
    }
}
