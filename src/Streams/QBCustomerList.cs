/*
 * Holds one customer record as a plain bag of values: each property reads and writes its own
 * protected field with no checks, conversion or side effects, so whatever a caller stores comes
 * back unchanged, null included. Nearly every value is kept as a string, money amounts and dates
 * among them, so any parsing falls to the code that fills or reads the object. Only the two
 * expiration values are nullable integers. The constructor creates the two custom-field arrays at
 * the same length, and callers fill them by index. No call order is required, and a new instance
 * starts with every field null except those two arrays.
 */
namespace Streams
{
    /// <summary>
    /// One CustomerRet of a QuickBooks reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class QBCustomerList
    {
        #region Private Members
        /// <summary>
        /// Fields are protected rather than private, so a derived class can read or change them
        /// directly without going through the properties.
        /// </summary>
        protected string m_AccountNumber;
        protected string m_AddressLine3;
        protected string m_AltContact;
        protected string m_AltPhone;
        /// <summary>
        /// Balance, credit limit and total balance are text, not numbers. Nothing here parses them,
        /// so a value such as "1200.50" stays the exact text given, and any arithmetic needs a
        /// conversion by the caller.
        /// </summary>
        protected string m_Balance;
        protected string m_BillAddr1;
        protected string m_BillAddr2;
        protected string m_BillAddr4;
        protected string m_BillAddr5;
        protected string m_City;
        /// <summary>
        /// Independent of m_Name and m_FullName. Setting any one of the three leaves the other two
        /// unchanged.
        /// </summary>
        protected string m_ComapanyName;
        protected string m_Contact;
        protected string m_Country;
        protected string m_CreditCardAddress;
        protected string m_CreditCardNumber;
        protected string m_CreditCardPostalCode;
        protected string m_CreditLimit;
        protected string m_CurrencyRefFullName;
        protected string m_CustomerIsActive;
        protected string m_CustomerTypeRefFullName;
        /// <summary>
        /// The constructor sizes both custom-field arrays to 100, so each index has a slot in both.
        /// A caller that swaps in a new array through a setter picks that array's length alone, and
        /// the two lengths can then differ.
        /// </summary>
        protected string[] m_DataExtName;
        protected string[] m_DataExtValue;
        protected string m_Email;
        /// <summary>
        /// Nullable, so an absent value is null rather than 0, and a stored 0 stays distinguishable
        /// from no value at all.
        /// </summary>
        protected int? m_ExpirationMonth;
        protected int? m_ExpirationYear;
        protected string m_Fax;
        protected string m_FirstName;
        protected string m_FullName;
        protected string m_ItemSalesTaxRefFullName;
        /// <summary>
        /// Job dates stay as the raw text supplied. No date type or format is enforced, so turning
        /// them into dates is the reader's task.
        /// </summary>
        protected string m_JobEndDate;
        protected string m_JobProjectedEndDate;
        protected string m_JobStartDate;
        protected string m_JobStatus;
        protected string m_JobTypeRefFullName;
        protected string m_LastName;
        protected string m_ListId;
        protected string m_MiddleName;
        protected string m_Name;
        protected string m_NameOnCard;
        /// <summary>
        /// m_Note and m_Notes are two separate fields with their own properties. A value written to
        /// one is not seen through the other.
        /// </summary>
        protected string m_Note;
        protected string m_Notes;
        protected string m_ParentRefFullName;
        protected string m_Phone;
        protected string m_PostalCode;
        protected string m_PreferredPaymentMethodRefFullName;
        protected string m_PriceLevelRefFullName;
        protected string m_ResaleNumber;
        protected string m_SalesRepRefFullName;
        protected string m_SalesTaxCodeRefFullName;
        protected string m_Salutation;
        protected string m_ShipAddr1;
        protected string m_ShipAddr2;
        protected string m_ShipAddr3;
        protected string m_ShipAddr4;
        protected string m_ShipAddr5;
        protected string m_ShipCity;
        protected string m_ShipCountry;
        protected string m_ShipNote;
        protected string m_ShipPostalCode;
        protected string m_ShipState;
        protected string m_State;
        /// <summary>
        /// Kept as text like the other values, so a value such as "2" needs converting before any
        /// numeric use.
        /// </summary>
        protected string m_Sublevel;
        protected string m_TermsRefFullName;
        protected string m_TotalBalance;
        #endregion

        #region Constructor
        /// <summary>
        /// The reader writes the custom fields by position without sizing the arrays: room for 100;
        /// unused places stay null.
        /// </summary>
        public QBCustomerList()
        {
            // Both arrays get the same length so index positions line up. A write at index 100 or
            // above throws IndexOutOfRangeException, because arrays do not grow.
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

        public string AddressLine3
        {
            get { return m_AddressLine3; }
            set { m_AddressLine3 = value; }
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

        public string BillAddr1
        {
            get { return m_BillAddr1; }
            set { m_BillAddr1 = value; }
        }

        public string BillAddr2
        {
            get { return m_BillAddr2; }
            set { m_BillAddr2 = value; }
        }

        public string BillAddr4
        {
            get { return m_BillAddr4; }
            set { m_BillAddr4 = value; }
        }

        public string BillAddr5
        {
            get { return m_BillAddr5; }
            set { m_BillAddr5 = value; }
        }

        public string City
        {
            get { return m_City; }
            set { m_City = value; }
        }

        public string ComapanyName
        {
            get { return m_ComapanyName; }
            set { m_ComapanyName = value; }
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

        public string CreditCardAddress
        {
            get { return m_CreditCardAddress; }
            set { m_CreditCardAddress = value; }
        }

        /// <summary>
        /// Stored exactly as assigned, with no masking or formatting, so any masking for display
        /// has to happen where the value is read.
        /// </summary>
        public string CreditCardNumber
        {
            get { return m_CreditCardNumber; }
            set { m_CreditCardNumber = value; }
        }

        public string CreditCardPostalCode
        {
            get { return m_CreditCardPostalCode; }
            set { m_CreditCardPostalCode = value; }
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
        /// A string, not a bool, so a test for active status has to compare text. Null means it was
        /// never set.
        /// </summary>
        public string CustomerIsActive
        {
            get { return m_CustomerIsActive; }
            set { m_CustomerIsActive = value; }
        }

        public string CustomerTypeRefFullName
        {
            get { return m_CustomerTypeRefFullName; }
            set { m_CustomerTypeRefFullName = value; }
        }

        /// <summary>
        /// Returns the array itself, not a copy, so writing an element through the getter changes
        /// this object's custom-field data directly. The setter likewise keeps the caller's array
        /// as it is, and it accepts null.
        /// </summary>
        public string[] DataExtName
        {
            get { return m_DataExtName; }
            set { m_DataExtName = value; }
        }

        /// <summary>
        /// Same reference behaviour as DataExtName. The value at a given index goes with the name
        /// at that index only if both arrays were filled in the same order.
        /// </summary>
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

        /// <summary>
        /// Accepts null to clear the month. There is no range check, so 0 or 13 is stored as given.
        /// </summary>
        public int? ExpirationMonth
        {
            get { return m_ExpirationMonth; }
            set { m_ExpirationMonth = value; }
        }

        /// <summary>
        /// Also unchecked: a two-digit or four-digit year is kept in whatever form the caller
        /// supplied.
        /// </summary>
        public int? ExpirationYear
        {
            get { return m_ExpirationYear; }
            set { m_ExpirationYear = value; }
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

        /// <summary>
        /// Not built from FirstName, MiddleName and LastName. Each is set on its own, so changing
        /// LastName leaves FullName as it was.
        /// </summary>
        public string FullName
        {
            get { return m_FullName; }
            set { m_FullName = value; }
        }

        public string ItemSalesTaxRefFullName
        {
            get { return m_ItemSalesTaxRefFullName; }
            set { m_ItemSalesTaxRefFullName = value; }
        }

        public string JobEndDate
        {
            get { return m_JobEndDate; }
            set { m_JobEndDate = value; }
        }

        public string JobProjectedEndDate
        {
            get { return m_JobProjectedEndDate; }
            set { m_JobProjectedEndDate = value; }
        }

        public string JobStartDate
        {
            get { return m_JobStartDate; }
            set { m_JobStartDate = value; }
        }

        public string JobStatus
        {
            get { return m_JobStatus; }
            set { m_JobStatus = value; }
        }

        public string JobTypeRefFullName
        {
            get { return m_JobTypeRefFullName; }
            set { m_JobTypeRefFullName = value; }
        }

        public string LastName
        {
            get { return m_LastName; }
            set { m_LastName = value; }
        }

        public string ListId
        {
            get { return m_ListId; }
            set { m_ListId = value; }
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

        public string NameOnCard
        {
            get { return m_NameOnCard; }
            set { m_NameOnCard = value; }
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

        /// <summary>
        /// Nothing keeps this in step with Sublevel. Both are whatever the filling code assigned.
        /// </summary>
        public string ParentRefFullName
        {
            get { return m_ParentRefFullName; }
            set { m_ParentRefFullName = value; }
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

        public string PreferredPaymentMethodRefFullName
        {
            get { return m_PreferredPaymentMethodRefFullName; }
            set { m_PreferredPaymentMethodRefFullName = value; }
        }

        public string PriceLevelRefFullName
        {
            get { return m_PriceLevelRefFullName; }
            set { m_PriceLevelRefFullName = value; }
        }

        public string ResaleNumber
        {
            get { return m_ResaleNumber; }
            set { m_ResaleNumber = value; }
        }

        public string SalesRepRefFullName
        {
            get { return m_SalesRepRefFullName; }
            set { m_SalesRepRefFullName = value; }
        }

        public string SalesTaxCodeRefFullName
        {
            get { return m_SalesTaxCodeRefFullName; }
            set { m_SalesTaxCodeRefFullName = value; }
        }

        public string Salutation
        {
            get { return m_Salutation; }
            set { m_Salutation = value; }
        }

        /// <summary>
        /// Like the other address properties, get and set pass straight through, so null and empty
        /// strings round-trip unchanged and no lines are trimmed.
        /// </summary>
        public string ShipAddr1
        {
            get { return m_ShipAddr1; }
            set { m_ShipAddr1 = value; }
        }

        public string ShipAddr2
        {
            get { return m_ShipAddr2; }
            set { m_ShipAddr2 = value; }
        }

        public string ShipAddr3
        {
            get { return m_ShipAddr3; }
            set { m_ShipAddr3 = value; }
        }

        public string ShipAddr4
        {
            get { return m_ShipAddr4; }
            set { m_ShipAddr4 = value; }
        }

        public string ShipAddr5
        {
            get { return m_ShipAddr5; }
            set { m_ShipAddr5 = value; }
        }

        public string ShipCity
        {
            get { return m_ShipCity; }
            set { m_ShipCity = value; }
        }

        public string ShipCountry
        {
            get { return m_ShipCountry; }
            set { m_ShipCountry = value; }
        }

        public string ShipNote
        {
            get { return m_ShipNote; }
            set { m_ShipNote = value; }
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

        public string State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        public string Sublevel
        {
            get { return m_Sublevel; }
            set { m_Sublevel = value; }
        }

        public string TermsRefFullName
        {
            get { return m_TermsRefFullName; }
            set { m_TermsRefFullName = value; }
        }

        /// <summary>
        /// Separate from Balance. Setting one does not update the other, and nothing here adds or
        /// compares them.
        /// </summary>
        public string TotalBalance
        {
            get { return m_TotalBalance; }
            set { m_TotalBalance = value; }
        }
        #endregion
    }
}
