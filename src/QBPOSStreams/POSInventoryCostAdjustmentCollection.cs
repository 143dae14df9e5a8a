/*
 * Models Point of Sale inventory cost adjustments and loads them.
 * POSInventoryCostAdjustmentCollection fetches a query reply through QBCommonUtilities, either
 * unfiltered or for a date range, and passes it with the collection itself and four names to
 * POSListReader.ReadTransactions, returning what that call returns. Each
 * POSInventoryCostAdjustmentList keeps header values as text, costs as arrays of nullable
 * decimals, and an array of POSInventoryCostAdjustmentItemDetails whose own arrays hold per-line
 * values. Two of the strings passed to the reader mirror names here:
 * InventoryCostAdjustmentItemsDetails is a property name, and Line is the prefix of the per-line
 * cost properties.
 */
using System;
using System.Collections.ObjectModel;

namespace QBPOSStreams
{
    /// <summary>
    /// One InventoryCostAdjustmentRet of a QuickBooks Point of Sale reply: its own values (costs in every line's slot) and one slot per item line.
    /// </summary>
    public class POSInventoryCostAdjustmentList
    {
        #region Private Members
        protected string m_Associate;
        protected string m_Comments;
        protected string m_HistoryDocStatus;
        protected string m_InventoryAdjustmentNumber;
        /// <summary>
        /// The count is kept as text, and nothing ties it to the length of any array here, so check
        /// array lengths directly rather than relying on this value.
        /// </summary>
        protected string m_ItemsCount;
        protected string m_Reason;
        protected string m_StoreExchangeStatus;
        protected string m_StoreNumber;
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected string m_TxnDate;
        protected string m_TxnID;
        protected string m_TxnState;
        protected string m_Workstation;
        /// <summary>
        /// Nullable decimals let a slot hold no value: a new decimal?[] starts with every slot
        /// null, so an unset slot reads as null, not 0, and sums must skip or default nulls.
        /// Nothing here derives one cost from another; with OldCost 10.00 and NewCost 12.50 in a
        /// slot, CostDifference holds only what was stored, not a computed 2.50.
        /// </summary>
        protected decimal?[] m_CostDifference;
        protected decimal?[] m_NewCost;
        protected decimal?[] m_OldCost;
        /// <summary>
        /// An array of detail objects that each hold arrays, so a line value is reached through two
        /// indexes; the setter stores the reference it is given, so later changes to that array
        /// show through here.
        /// </summary>
        protected POSInventoryCostAdjustmentItemDetails[] m_InventoryCostAdjustmentItemsDetails;
        #endregion

        #region Properties
        public string Associate
        {
            get { return m_Associate; }
            set { m_Associate = value; }
        }

        public string Comments
        {
            get { return m_Comments; }
            set { m_Comments = value; }
        }

        public string HistoryDocStatus
        {
            get { return m_HistoryDocStatus; }
            set { m_HistoryDocStatus = value; }
        }

        public string InventoryAdjustmentNumber
        {
            get { return m_InventoryAdjustmentNumber; }
            set { m_InventoryAdjustmentNumber = value; }
        }

        public string ItemsCount
        {
            get { return m_ItemsCount; }
            set { m_ItemsCount = value; }
        }

        public string Reason
        {
            get { return m_Reason; }
            set { m_Reason = value; }
        }

        public string StoreExchangeStatus
        {
            get { return m_StoreExchangeStatus; }
            set { m_StoreExchangeStatus = value; }
        }

        public string StoreNumber
        {
            get { return m_StoreNumber; }
            set { m_StoreNumber = value; }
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

        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        public string TxnID
        {
            get { return m_TxnID; }
            set { m_TxnID = value; }
        }

        public string TxnState
        {
            get { return m_TxnState; }
            set { m_TxnState = value; }
        }

        public string Workstation
        {
            get { return m_Workstation; }
            set { m_Workstation = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, so a caller writing into it changes this
        /// record.
        /// </summary>
        public decimal?[] CostDifference
        {
            get { return m_CostDifference; }
            set { m_CostDifference = value; }
        }

        public decimal?[] NewCost
        {
            get { return m_NewCost; }
            set { m_NewCost = value; }
        }

        public decimal?[] OldCost
        {
            get { return m_OldCost; }
            set { m_OldCost = value; }
        }

        public POSInventoryCostAdjustmentItemDetails[] InventoryCostAdjustmentItemsDetails
        {
            get { return m_InventoryCostAdjustmentItemsDetails; }
            set { m_InventoryCostAdjustmentItemsDetails = value; }
        }
        #endregion
    }

    /// <summary>
    /// The item lines of a Point of Sale cost adjustment, one slot per line (Line... for the line's costs).
    /// </summary>
    public class POSInventoryCostAdjustmentItemDetails
    {
        #region Private Members
        /// <summary>
        /// Each array is one column across the item lines; keep all six the same length and order
        /// so that index i describes the same line in each, and check for null arrays before
        /// indexing.
        /// </summary>
        protected string[] m_ListID;
        /// <summary>
        /// Base units are text, so converting a line quantity to base units means parsing this
        /// value first.
        /// </summary>
        protected string[] m_NumberOfBaseUnits;
        protected string[] m_UnitOfMeasure;
        /// <summary>
        /// The Line prefix separates these per-line costs from the same-named header arrays on
        /// POSInventoryCostAdjustmentList, and it is the same Line string passed to
        /// ReadTransactions below.
        /// </summary>
        protected decimal?[] m_LineCostDifference;
        protected decimal?[] m_LineNewCost;
        protected decimal?[] m_LineOldCost;
        #endregion

        #region Properties
        public string[] ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string[] NumberOfBaseUnits
        {
            get { return m_NumberOfBaseUnits; }
            set { m_NumberOfBaseUnits = value; }
        }

        public string[] UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }

        public decimal?[] LineCostDifference
        {
            get { return m_LineCostDifference; }
            set { m_LineCostDifference = value; }
        }

        public decimal?[] LineNewCost
        {
            get { return m_LineNewCost; }
            set { m_LineNewCost = value; }
        }

        public decimal?[] LineOldCost
        {
            get { return m_LineOldCost; }
            set { m_LineOldCost = value; }
        }
        #endregion
    }

    /// <summary>
    /// The inventory cost adjustments read from QuickBooks Point of Sale, one POSInventoryCostAdjustmentList per InventoryCostAdjustmentRet with one
    /// slot per InventoryCostAdjustmentItemRet.
    /// </summary>
    public class POSInventoryCostAdjustmentCollection : Collection<POSInventoryCostAdjustmentList>
    {
        /// <summary>
        /// Loads all inventory cost adjustments.
        /// </summary>
        public Collection<POSInventoryCostAdjustmentList> PopulateInventoryCostAdjustmentList(string QBFileName)
        {
            // Both overloads pass the same four names, and only the fetch differs, so a renamed
            // element or property must be changed in both calls.
            return POSListReader.ReadTransactions(this, Streams.QBCommonUtilities.GetListFromQBPOS("InventoryCostAdjustmentQueryRq", QBFileName), "InventoryCostAdjustmentRet", "InventoryCostAdjustmentItemRet", "InventoryCostAdjustmentItemsDetails", "Line");
        }

        /// <summary>
        /// Loads the inventory cost adjustments dated in the period.
        /// </summary>
        public Collection<POSInventoryCostAdjustmentList> PopulateInventoryCostAdjustmentList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // FromDate and ToDate go straight to GetListFromQuickBookPOSByDate with no check here
            // that FromDate comes first, so range handling is whatever that call does.
            return POSListReader.ReadTransactions(this, Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("InventoryCostAdjustmentQueryRq", QBFileName, FromDate, ToDate), "InventoryCostAdjustmentRet", "InventoryCostAdjustmentItemRet", "InventoryCostAdjustmentItemsDetails", "Line");
        }
    }
}
