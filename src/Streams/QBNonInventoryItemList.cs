/*
 * Holds one non-inventory item record as plain values. Strings are stored exactly as assigned, and
 * custom field names and values sit in two 100-place arrays created by the constructor. Each
 * property reads or writes its backing field directly, so there is no call order, no validation
 * and no state derived from other fields.
 */
namespace Streams
{
    /// <summary>
    /// One ItemNonInventoryRet of a QuickBooks reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class QBNonInventoryItemList
    {
        #region Private Members
        /// <summary>
        /// Kept alongside the income and expense account names; none is derived from another.
        /// </summary>
        protected string m_AccountRefFullName;
        protected string m_BarCodeValue;
        /// <summary>
        /// Custom field names, read by position together with m_DataExtValue.
        /// </summary>
        protected string[] m_DataExtName;
        protected string[] m_DataExtValue;
        protected string m_Desc;
        protected string m_ExpenseAccountRefFullName;
        protected string m_FullName;
        protected string m_IncomeAccountRefFullName;
        protected string m_ListID;
        /// <summary>
        /// Stored as plain text with no format check.
        /// </summary>
        protected string m_ManufacturerPartNumber;
        protected string m_Name;
        protected string m_ParentRefFullName;
        protected string m_PrefVendorRefFullName;
        /// <summary>
        /// Price and SalesPrice are separate strings; updating one leaves the other as it was.
        /// </summary>
        protected string m_Price;
        protected string m_PurchaseCost;
        protected string m_PurchaseDesc;
        protected string m_SalesDesc;
        protected string m_SalesPrice;
        protected string m_SalesTaxCodeRefFullName;
        /// <summary>
        /// A string, so any text is accepted and no numeric range applies.
        /// </summary>
        protected string m_Sublevel;
        /// <summary>
        /// Times are strings, kept without parsing or time zone handling.
        /// </summary>
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected string m_UnitOfMeasureSetRefFullName;
        #endregion

        #region Constructor
        /// <summary>
        /// The reader writes the custom fields by position without sizing the arrays: room for 100;
        /// unused places stay null.
        /// </summary>
        public QBNonInventoryItemList()
        {
            // Both arrays begin with 100 null places. An index of 100 or more throws
            // IndexOutOfRangeException, so more custom fields need a larger array set through the
            // properties.
            m_DataExtName = new string[100];
            m_DataExtValue = new string[100];
        }
        #endregion

        #region Properties
        public string AccountRefFullName
        {
            get { return m_AccountRefFullName; }
            set { m_AccountRefFullName = value; }
        }

        public string BarCodeValue
        {
            get { return m_BarCodeValue; }
            set { m_BarCodeValue = value; }
        }

        /// <summary>
        /// The getter hands back the stored array itself, so writing an element through it changes
        /// this record.
        /// </summary>
        public string[] DataExtName
        {
            get { return m_DataExtName; }
            set { m_DataExtName = value; }
        }

        /// <summary>
        /// Replacing this array leaves DataExtName untouched, so their lengths can differ after a
        /// set.
        /// </summary>
        public string[] DataExtValue
        {
            get { return m_DataExtValue; }
            set { m_DataExtValue = value; }
        }

        public string Desc
        {
            get { return m_Desc; }
            set { m_Desc = value; }
        }

        public string ExpenseAccountRefFullName
        {
            get { return m_ExpenseAccountRefFullName; }
            set { m_ExpenseAccountRefFullName = value; }
        }

        public string FullName
        {
            get { return m_FullName; }
            set { m_FullName = value; }
        }

        public string IncomeAccountRefFullName
        {
            get { return m_IncomeAccountRefFullName; }
            set { m_IncomeAccountRefFullName = value; }
        }

        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string ManufacturerPartNumber
        {
            get { return m_ManufacturerPartNumber; }
            set { m_ManufacturerPartNumber = value; }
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

        public string PrefVendorRefFullName
        {
            get { return m_PrefVendorRefFullName; }
            set { m_PrefVendorRefFullName = value; }
        }

        /// <summary>
        /// Returned as stored; it is not converted to a number here.
        /// </summary>
        public string Price
        {
            get { return m_Price; }
            set { m_Price = value; }
        }

        public string PurchaseCost
        {
            get { return m_PurchaseCost; }
            set { m_PurchaseCost = value; }
        }

        public string PurchaseDesc
        {
            get { return m_PurchaseDesc; }
            set { m_PurchaseDesc = value; }
        }

        public string SalesDesc
        {
            get { return m_SalesDesc; }
            set { m_SalesDesc = value; }
        }

        public string SalesPrice
        {
            get { return m_SalesPrice; }
            set { m_SalesPrice = value; }
        }

        public string SalesTaxCodeRefFullName
        {
            get { return m_SalesTaxCodeRefFullName; }
            set { m_SalesTaxCodeRefFullName = value; }
        }

        public string Sublevel
        {
            get { return m_Sublevel; }
            set { m_Sublevel = value; }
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

        public string UnitOfMeasureSetRefFullName
        {
            get { return m_UnitOfMeasureSetRefFullName; }
            set { m_UnitOfMeasureSetRefFullName = value; }
        }
        #endregion
    }
}
