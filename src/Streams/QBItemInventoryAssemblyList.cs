/*
 * Holds one inventory assembly record as plain values. Scalar fields are strings stored exactly as
 * assigned, with no parsing or checks. Components, their quantities and custom fields live in
 * fixed-size arrays that the constructor creates. Each property reads or writes its backing field
 * directly, so there is no required order of calls and no derived state. The array properties hand
 * out the arrays themselves, so writing an element through a property changes this object, and
 * assigning a new array replaces the old one entirely.
 */
namespace Streams
{
    /// <summary>
    /// One ItemInventoryAssemblyRet of a QuickBooks reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class QBItemInventoryAssemblyList
    {
        #region Private Members
        /// <summary>
        /// Account, vendor, parent and tax code references are kept as the name text given, with no
        /// lookup against any list.
        /// </summary>
        protected string m_AssetAccountRefFullName;
        /// <summary>
        /// Costs, prices, counts and the build point stay strings, so a value that is not a number
        /// is stored and returned unchanged.
        /// </summary>
        protected string m_AverageCost;
        protected string m_BarCodeValue;
        protected string m_BuildPoint;
        protected string m_COGSAccountRefFullName;
        /// <summary>
        /// Custom field names, read alongside m_DataExtValue by position; neither array grows, so
        /// an index of 100 or more cannot be stored.
        /// </summary>
        protected string[] m_DataExtName;
        protected string[] m_DataExtValue;
        protected string m_FullName;
        protected string m_IncomeAccountRefFullName;
        protected string m_IsActive;
        protected string[] m_ItemInventoryFullName;
        protected string m_ListID;
        protected string m_Name;
        protected string m_ParentRefFullName;
        protected string m_PrefVendorRefFullName;
        protected string m_PurchaseCost;
        protected string m_PurchaseDesc;
        /// <summary>
        /// Nullable, so a place never written reads as null rather than 0; this tells an empty slot
        /// apart from a real zero quantity.
        /// </summary>
        protected decimal?[] m_Quantity;
        protected string m_QuantityOnOrder;
        protected string m_QuantityOnSalesOrder;
        /// <summary>
        /// Kept as text like the other counts; nothing here checks that it is non-negative or
        /// matches any other quantity.
        /// </summary>
        protected string m_QunatityOnHand;
        protected string m_SalesDesc;
        protected string m_SalesPrice;
        protected string m_SalesTaxCodeRefFullName;
        protected string m_Sublevel;
        /// <summary>
        /// The times are strings, not DateTime, so their format is whatever the caller stored and
        /// no time zone conversion happens here.
        /// </summary>
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected string m_UnitOfMeasureSetRefFullName;
        #endregion

        #region Constructor
        /// <summary>
        /// The reader writes the components and their quantities by position without sizing the arrays:
        /// room for 500 components.
        /// </summary>
        public QBItemInventoryAssemblyList()
        {
            // Every slot of the new string[500] starts null, so code walking the array must stop
            // at or skip null entries; writing index 500 or more throws IndexOutOfRangeException.
            m_ItemInventoryFullName = new string[500];
            // Same length as m_ItemInventoryFullName, so one index covers both a component and its
            // quantity. For example, component 3 is ItemInventoryFullName[3] with Quantity[3].
            // Changing one size without the other breaks that pairing.
            m_Quantity = new decimal?[500];
            // 100 places for custom fields, each starting null; index 100 and above throw
            // IndexOutOfRangeException.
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

        public string BuildPoint
        {
            get { return m_BuildPoint; }
            set { m_BuildPoint = value; }
        }

        public string COGSAccountRefFullName
        {
            get { return m_COGSAccountRefFullName; }
            set { m_COGSAccountRefFullName = value; }
        }

        /// <summary>
        /// Returns the array itself, not a copy, so writes through the returned reference land in
        /// this object. The setter accepts any length, or null, after which element access throws
        /// NullReferenceException.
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

        /// <summary>
        /// Replacing this array does not resize Quantity; if either one is swapped, keep both
        /// lengths in step.
        /// </summary>
        public string[] ItemInventoryFullName
        {
            get { return m_ItemInventoryFullName; }
            set { m_ItemInventoryFullName = value; }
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
        /// A null element means no quantity was stored at that position, while 0 is a stored zero.
        /// </summary>
        public decimal?[] Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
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

        public string QunatityOnHand
        {
            get { return m_QunatityOnHand; }
            set { m_QunatityOnHand = value; }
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

        /// <summary>
        /// Returned as stored; callers that need a date must parse the text themselves.
        /// </summary>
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
