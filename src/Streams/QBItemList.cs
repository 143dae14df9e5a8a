/*
 * Holds one inventory item record as plain values. Scalar fields are strings kept exactly as
 * assigned, and custom fields are two 100-place arrays made by the constructor. Each property
 * reads or writes its backing field with no checks or conversion, so nothing depends on call
 * order. This class names its id ListId and its level SublevelFullName, unlike the assembly,
 * service and non-inventory classes, so code shared between them must use each name as it stands.
 */
namespace Streams
{
    /// <summary>
    /// One ItemInventoryRet of a QuickBooks reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class QBItemList
    {
        #region Private Members
        /// <summary>
        /// Reference names are plain text; nothing here checks that the named account, vendor or
        /// tax code exists.
        /// </summary>
        protected string m_AssetAccountRefFullName;
        /// <summary>
        /// AverageCost, PurchaseCost and SalesPrice are strings, so formatting or parsing to a
        /// number falls to the caller.
        /// </summary>
        protected string m_AverageCost;
        protected string m_BarCodeValue;
        protected string m_COGSAccountRefFullName;
        /// <summary>
        /// Custom field names, paired by position with m_DataExtValue; both are fixed at 100 places
        /// unless replaced through the setters.
        /// </summary>
        protected string[] m_DataExtName;
        protected string[] m_DataExtValue;
        protected string m_FullName;
        protected string m_IncomeAccountRefFullName;
        protected string m_IsActive;
        /// <summary>
        /// The record id, stored as given; nothing here enforces that it is unique or non-null.
        /// </summary>
        protected string m_ListId;
        protected string m_ManufacturerPartNumber;
        protected string m_Name;
        protected string m_ParentRefFullName;
        protected string m_PrefVendorRefFullName;
        protected string m_PurchaseCost;
        protected string m_PurchaseDesc;
        /// <summary>
        /// The three counts are separate strings; none is derived from another, so setting one
        /// leaves the others unchanged.
        /// </summary>
        protected string m_QuantityOnHand;
        protected string m_QuantityOnOrder;
        protected string m_QuantityOnSalesOrder;
        /// <summary>
        /// Kept as text; no comparison with QuantityOnHand is made in this class.
        /// </summary>
        protected string m_ReorderPoint;
        protected string m_SalesDesc;
        protected string m_SalesPrice;
        protected string m_SalesTaxCodeRefFullName;
        /// <summary>
        /// A single string, not a number, unlike a numeric level; what it holds depends only on
        /// what the reader assigned.
        /// </summary>
        protected string m_SublevelFullName;
        /// <summary>
        /// Times are strings with no parsing, so an invalid date is stored as is.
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
        public QBItemList()
        {
            // Both arrays start with every place null. A custom field written at index 100 or more
            // throws IndexOutOfRangeException, so a larger array must be assigned through the
            // setter first.
            m_DataExtName = new string[100];
            m_DataExtValue = new string[100];
        }
        #endregion

        #region Properties
        public string AssetAccountRefFullName
        {
            get { return m_AssetAccountRefFullName; }
            set { m_AssetAccountRefFullName = value; }
        }

        public string AverageCost
        {
            get { return m_AverageCost; }
            set { m_AverageCost = value; }
        }

        public string BarCodeValue
        {
            get { return m_BarCodeValue; }
            set { m_BarCodeValue = value; }
        }

        public string COGSAccountRefFullName
        {
            get { return m_COGSAccountRefFullName; }
            set { m_COGSAccountRefFullName = value; }
        }

        /// <summary>
        /// The getter returns the same array each time, not a copy, so an element written through
        /// it changes this record.
        /// </summary>
        public string[] DataExtName
        {
            get { return m_DataExtName; }
            set { m_DataExtName = value; }
        }

        /// <summary>
        /// Replacing one of the two custom field arrays does not replace the other, so lengths can
        /// differ afterwards; code reading both by index must allow for that.
        /// </summary>
        public string[] DataExtValue
        {
            get { return m_DataExtValue; }
            set { m_DataExtValue = value; }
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

        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }

        public string ListId
        {
            get { return m_ListId; }
            set { m_ListId = value; }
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

        /// <summary>
        /// Stored and returned as text, with no conversion.
        /// </summary>
        public string QuantityOnHand
        {
            get { return m_QuantityOnHand; }
            set { m_QuantityOnHand = value; }
        }

        public string QuantityOnOrder
        {
            get { return m_QuantityOnOrder; }
            set { m_QuantityOnOrder = value; }
        }

        public string QuantityOnSalesOrder
        {
            get { return m_QuantityOnSalesOrder; }
            set { m_QuantityOnSalesOrder = value; }
        }

        public string ReorderPoint
        {
            get { return m_ReorderPoint; }
            set { m_ReorderPoint = value; }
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

        /// <summary>
        /// Read and written directly, with no link to ParentRefFullName or FullName.
        /// </summary>
        public string SublevelFullName
        {
            get { return m_SublevelFullName; }
            set { m_SublevelFullName = value; }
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
