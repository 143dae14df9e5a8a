/*
 * Holds price adjustments read from a QuickBooks Point of Sale reply. POSPriceAdjustmentCollection
 * fetches a PriceAdjustmentQueryRq reply and hands it to POSListReader.Read, which creates one
 * POSPriceAdjustmentList per PriceAdjustmentRet element and copies each child's text into the
 * string property of the same name. The "PriceAdjustmentItemRet:Line" part makes the reader also
 * copy the adjustment's first PriceAdjustmentItemRet child into the Line-prefixed properties,
 * parsing the decimal ones. Any later items of the same adjustment are not read.
 */
using System;
using System.Collections.ObjectModel;

namespace QBPOSStreams
{
    /// <summary>
    /// One PriceAdjustmentRet of a QuickBooks Point of Sale reply: its own values and its first item line (Line...).
    /// </summary>
    public class POSPriceAdjustmentList
    {
        #region Private Members
        protected string m_AppliedBy;
        protected string m_Associate;
        protected string m_Comments;
        protected string m_DateApplied;
        protected string m_DateRestored;
        /// <summary>
        /// Kept as the reply's text, because Read sets only string properties from the record's own
        /// children and converts nothing.
        /// </summary>
        protected string m_ItemsCount;
        /// <summary>
        /// ReadParts looks up "Line" + "ListID" = LineListID for the item's ListID child, and falls
        /// back to a property named ListID only when no Line-named one exists.
        /// </summary>
        protected string m_LineListID;
        /// <summary>
        /// Not nullable, so it stays 0 when the item or its element is absent; otherwise
        /// decimal.Parse with the invariant culture turns "12.50" into 12.50, and non-numeric text
        /// throws a FormatException.
        /// </summary>
        protected decimal m_LineNewPrice;
        protected decimal m_LineOldCost;
        protected decimal m_LineOldPrice;
        protected string m_LineTxnLineID;
        protected string m_PriceAdjustmentName;
        protected string m_PriceAdjustmentStatus;
        protected string m_PriceLevelNumber;
        protected string m_RestoredBy;
        protected string m_StoreExchangeStatus;
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected string m_TxnID;
        #endregion

        #region Properties
        /// <summary>
        /// Properties are found by element name through reflection, so renaming one leaves it unset
        /// without any error.
        /// </summary>
        public string AppliedBy
        {
            get { return m_AppliedBy; }
            set { m_AppliedBy = value; }
        }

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

        public string DateApplied
        {
            get { return m_DateApplied; }
            set { m_DateApplied = value; }
        }

        public string DateRestored
        {
            get { return m_DateRestored; }
            set { m_DateRestored = value; }
        }

        public string ItemsCount
        {
            get { return m_ItemsCount; }
            set { m_ItemsCount = value; }
        }

        public string LineListID
        {
            get { return m_LineListID; }
            set { m_LineListID = value; }
        }

        public decimal LineNewPrice
        {
            get { return m_LineNewPrice; }
            set { m_LineNewPrice = value; }
        }

        public decimal LineOldCost
        {
            get { return m_LineOldCost; }
            set { m_LineOldCost = value; }
        }

        public decimal LineOldPrice
        {
            get { return m_LineOldPrice; }
            set { m_LineOldPrice = value; }
        }

        public string LineTxnLineID
        {
            get { return m_LineTxnLineID; }
            set { m_LineTxnLineID = value; }
        }

        public string PriceAdjustmentName
        {
            get { return m_PriceAdjustmentName; }
            set { m_PriceAdjustmentName = value; }
        }

        public string PriceAdjustmentStatus
        {
            get { return m_PriceAdjustmentStatus; }
            set { m_PriceAdjustmentStatus = value; }
        }

        public string PriceLevelNumber
        {
            get { return m_PriceLevelNumber; }
            set { m_PriceLevelNumber = value; }
        }

        public string RestoredBy
        {
            get { return m_RestoredBy; }
            set { m_RestoredBy = value; }
        }

        public string StoreExchangeStatus
        {
            get { return m_StoreExchangeStatus; }
            set { m_StoreExchangeStatus = value; }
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

        public string TxnID
        {
            get { return m_TxnID; }
            set { m_TxnID = value; }
        }
        #endregion
    }

    /// <summary>
    /// The price adjustments read from QuickBooks Point of Sale, one POSPriceAdjustmentList per PriceAdjustmentRet.
    /// </summary>
    public class POSPriceAdjustmentCollection : Collection<POSPriceAdjustmentList>
    {
        /// <summary>
        /// Loads all price adjustments.
        /// </summary>
        public Collection<POSPriceAdjustmentList> PopulatePriceAdjustmentList(string QBFileName)
        {
            // Results are appended to this collection, which is also returned, so a second call
            // adds the same adjustments again; an empty reply returns it unchanged, and a pending
            // cancellation on the item loader's worker returns null.
            return POSListReader.Read(this, Streams.QBCommonUtilities.GetListFromQBPOS("PriceAdjustmentQueryRq", QBFileName), "PriceAdjustmentRet", "PriceAdjustmentItemRet:Line");
        }

        /// <summary>
        /// Loads the price adjustments modified in the period.
        /// </summary>
        public Collection<POSPriceAdjustmentList> PopulatePriceAdjustmentList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Reads the same way as the overload above; the period bounds go only to the request
            // helper.
            return POSListReader.Read(this, Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("PriceAdjustmentQueryRq", QBFileName, FromDate, ToDate), "PriceAdjustmentRet", "PriceAdjustmentItemRet:Line");
        }
    }
}
