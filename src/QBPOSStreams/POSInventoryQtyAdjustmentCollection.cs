/*
 * Models Point of Sale inventory quantity adjustments and loads them.
 * POSInventoryQtyAdjustmentCollection fetches a query reply through QBCommonUtilities, unfiltered
 * or for a date range, and passes it with the collection itself and four names to
 * POSListReader.ReadTransactions, returning that call's result. Each POSInventoryQtyAdjustmentList
 * keeps header values as text, quantities as string arrays, the cost difference as nullable
 * decimals, and an array of POSInventoryQtyAdjustmentItemDetails holding per-line arrays. The
 * strings InventoryQtyAdjustmentItemsDetails and Line passed to the reader mirror a property name
 * and the prefix of the per-line quantity properties.
 */
using System;
using System.Collections.ObjectModel;

namespace QBPOSStreams
{
    /// <summary>
    /// One InventoryQtyAdjustmentRet of a QuickBooks Point of Sale reply: its own values (quantities in every line's slot) and one slot per item line.
    /// </summary>
    public class POSInventoryQtyAdjustmentList
    {
        #region Private Members
        protected string m_Associate;
        protected string m_Comments;
        protected string m_HistoryDocStatus;
        protected string m_InventoryAdjustmentNumber;
        /// <summary>
        /// The adjustment source is a header value that the cost adjustment record lacks; the two
        /// record classes are separate and share no base type.
        /// </summary>
        protected string m_InventoryAdjustmentSource;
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
        /// Only the cost difference is a nullable decimal; the quantities below are text, so any
        /// arithmetic between them needs parsing first.
        /// </summary>
        protected decimal?[] m_CostDifference;
        /// <summary>
        /// New, old and difference quantities are all stored as given; with an old quantity of 5
        /// and a new one of 8, QtyDifference holds whatever text was stored, not a computed 3.
        /// </summary>
        protected string[] m_NewQuantity;
        protected string[] m_OldQuantity;
        protected string[] m_QtyDifference;
        /// <summary>
        /// Each element is a detail object that holds its own arrays, so a line value is reached
        /// through two indexes; the setter keeps the reference it receives.
        /// </summary>
        protected POSInventoryQtyAdjustmentItemDetails[] m_InventoryQtyAdjustmentItemsDetails;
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

        public string InventoryAdjustmentSource
        {
            get { return m_InventoryAdjustmentSource; }
            set { m_InventoryAdjustmentSource = value; }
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
        /// The getter returns the stored array, not a copy.
        /// </summary>
        public decimal?[] CostDifference
        {
            get { return m_CostDifference; }
            set { m_CostDifference = value; }
        }

        public string[] NewQuantity
        {
            get { return m_NewQuantity; }
            set { m_NewQuantity = value; }
        }

        public string[] OldQuantity
        {
            get { return m_OldQuantity; }
            set { m_OldQuantity = value; }
        }

        public string[] QtyDifference
        {
            get { return m_QtyDifference; }
            set { m_QtyDifference = value; }
        }

        /// <summary>
        /// Setting a new array replaces the whole set of line details at once; it is not merged
        /// with the previous one.
        /// </summary>
        public POSInventoryQtyAdjustmentItemDetails[] InventoryQtyAdjustmentItemsDetails
        {
            get { return m_InventoryQtyAdjustmentItemsDetails; }
            set { m_InventoryQtyAdjustmentItemsDetails = value; }
        }
        #endregion
    }

    /// <summary>
    /// The item lines of a Point of Sale quantity adjustment, one slot per line (Line... for the line's quantities).
    /// </summary>
    public class POSInventoryQtyAdjustmentItemDetails
    {
        #region Private Members
        /// <summary>
        /// The Line-prefixed arrays are the per-line counterparts of the header arrays NewQuantity,
        /// OldQuantity and QtyDifference, and Line is the prefix string passed to ReadTransactions.
        /// </summary>
        protected string[] m_LineNewQuantity;
        protected string[] m_LineOldQuantity;
        protected string[] m_LineQtyDifference;
        /// <summary>
        /// All seven arrays are columns over the same lines; keep them equal in length and order,
        /// and expect any of them to be null until assigned.
        /// </summary>
        protected string[] m_ListID;
        protected string[] m_NumberOfBaseUnits;
        /// <summary>
        /// Serial numbers appear only on quantity lines, not on the cost adjustment lines.
        /// </summary>
        protected string[] m_SerialNumber;
        protected string[] m_UnitOfMeasure;
        #endregion

        #region Properties
        public string[] LineNewQuantity
        {
            get { return m_LineNewQuantity; }
            set { m_LineNewQuantity = value; }
        }

        public string[] LineOldQuantity
        {
            get { return m_LineOldQuantity; }
            set { m_LineOldQuantity = value; }
        }

        public string[] LineQtyDifference
        {
            get { return m_LineQtyDifference; }
            set { m_LineQtyDifference = value; }
        }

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

        public string[] SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        public string[] UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }
        #endregion
    }

    /// <summary>
    /// The inventory quantity adjustments read from QuickBooks Point of Sale, one POSInventoryQtyAdjustmentList per InventoryQtyAdjustmentRet with one
    /// slot per InventoryQtyAdjustmentItemRet.
    /// </summary>
    public class POSInventoryQtyAdjustmentCollection : Collection<POSInventoryQtyAdjustmentList>
    {
        /// <summary>
        /// Loads all inventory quantity adjustments.
        /// </summary>
        public Collection<POSInventoryQtyAdjustmentList> PopulateInventoryQtyAdjustmentList(string QBFileName)
        {
            // The ItemsDetails and Line strings match the property name
            // InventoryQtyAdjustmentItemsDetails and the Line... property names above, so rename
            // them together.
            return POSListReader.ReadTransactions(this, Streams.QBCommonUtilities.GetListFromQBPOS("InventoryQtyAdjustmentQueryRq", QBFileName), "InventoryQtyAdjustmentRet", "InventoryQtyAdjustmentItemRet", "InventoryQtyAdjustmentItemsDetails", "Line");
        }

        /// <summary>
        /// Loads the inventory quantity adjustments dated in the period.
        /// </summary>
        public Collection<POSInventoryQtyAdjustmentList> PopulateInventoryQtyAdjustmentList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Only the fetch call differs from the other overload; the names passed to the reader
            // are identical.
            return POSListReader.ReadTransactions(this, Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("InventoryQtyAdjustmentQueryRq", QBFileName, FromDate, ToDate), "InventoryQtyAdjustmentRet", "InventoryQtyAdjustmentItemRet", "InventoryQtyAdjustmentItemsDetails", "Line");
        }
    }
}
