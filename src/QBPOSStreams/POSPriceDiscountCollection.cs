/*
 * Holds price discounts read from a QuickBooks Point of Sale reply. POSPriceDiscountCollection
 * fetches a PriceDiscountQueryRq reply, and POSListReader.Read turns each PriceDiscountRet element
 * into a POSPriceDiscountList, copying each child's text into the string property of the same
 * name. The "PriceDiscountItemRet:Line" part adds the discount's first PriceDiscountItemRet child
 * through the Line-prefixed properties, and any further items are skipped. Every property here is
 * a string, so no value of this type is parsed.
 */
using System;
using System.Collections.ObjectModel;

namespace QBPOSStreams
{
    /// <summary>
    /// One PriceDiscountRet of a QuickBooks Point of Sale reply: its own values and its first item line (Line...).
    /// </summary>
    public class POSPriceDiscountList
    {
        #region Private Members
        protected string m_Associate;
        protected string m_Comments;
        /// <summary>
        /// Flags such as this one and IsInactive keep the reply's text as written; nothing converts
        /// them to bool.
        /// </summary>
        protected string m_IsApplicableOverXValue;
        protected string m_IsInactive;
        protected string m_ItemsCount;
        protected string m_LastAssociate;
        /// <summary>
        /// LineListID, LineTxnLineID and LineUnitOfMeasure are matched by first-item children named
        /// ListID, TxnLineID and UnitOfMeasure. An item child with no Line-named property falls
        /// back to a record property of its own name and overwrites that property.
        /// </summary>
        protected string m_LineListID;
        protected string m_LineTxnLineID;
        protected string m_LineUnitOfMeasure;
        protected string m_PriceDiscountName;
        protected string m_PriceDiscountPriceLevels;
        protected string m_PriceDiscountReason;
        protected string m_PriceDiscountType;
        /// <summary>
        /// Held as text like the rest; ReadParts parses only decimal properties, and this type has
        /// none.
        /// </summary>
        protected string m_PriceDiscountXValue;
        protected string m_PriceDiscountYValue;
        /// <summary>
        /// StartDate and StopDate hold the reply's date text, not DateTime values.
        /// </summary>
        protected string m_StartDate;
        protected string m_StopDate;
        protected string m_StoreExchangeStatus;
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected string m_TxnID;
        #endregion

        #region Properties
        /// <summary>
        /// Properties are matched to element names by reflection, so renaming one stops it being
        /// filled without any error.
        /// </summary>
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

        public string IsApplicableOverXValue
        {
            get { return m_IsApplicableOverXValue; }
            set { m_IsApplicableOverXValue = value; }
        }

        public string IsInactive
        {
            get { return m_IsInactive; }
            set { m_IsInactive = value; }
        }

        public string ItemsCount
        {
            get { return m_ItemsCount; }
            set { m_ItemsCount = value; }
        }

        public string LastAssociate
        {
            get { return m_LastAssociate; }
            set { m_LastAssociate = value; }
        }

        public string LineListID
        {
            get { return m_LineListID; }
            set { m_LineListID = value; }
        }

        public string LineTxnLineID
        {
            get { return m_LineTxnLineID; }
            set { m_LineTxnLineID = value; }
        }

        public string LineUnitOfMeasure
        {
            get { return m_LineUnitOfMeasure; }
            set { m_LineUnitOfMeasure = value; }
        }

        public string PriceDiscountName
        {
            get { return m_PriceDiscountName; }
            set { m_PriceDiscountName = value; }
        }

        public string PriceDiscountPriceLevels
        {
            get { return m_PriceDiscountPriceLevels; }
            set { m_PriceDiscountPriceLevels = value; }
        }

        public string PriceDiscountReason
        {
            get { return m_PriceDiscountReason; }
            set { m_PriceDiscountReason = value; }
        }

        public string PriceDiscountType
        {
            get { return m_PriceDiscountType; }
            set { m_PriceDiscountType = value; }
        }

        public string PriceDiscountXValue
        {
            get { return m_PriceDiscountXValue; }
            set { m_PriceDiscountXValue = value; }
        }

        public string PriceDiscountYValue
        {
            get { return m_PriceDiscountYValue; }
            set { m_PriceDiscountYValue = value; }
        }

        public string StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; }
        }

        public string StopDate
        {
            get { return m_StopDate; }
            set { m_StopDate = value; }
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

        /// <summary>
        /// Like every property here, TxnID stays null when its element is missing from the
        /// discount.
        /// </summary>
        public string TxnID
        {
            get { return m_TxnID; }
            set { m_TxnID = value; }
        }
        #endregion
    }

    /// <summary>
    /// The price discounts read from QuickBooks Point of Sale, one POSPriceDiscountList per PriceDiscountRet.
    /// </summary>
    public class POSPriceDiscountCollection : Collection<POSPriceDiscountList>
    {
        /// <summary>
        /// Loads all price discounts.
        /// </summary>
        public Collection<POSPriceDiscountList> PopulatePriceDiscountList(string QBFileName)
        {
            // Appends to this collection and returns it. Repeated calls add duplicates, an empty
            // reply leaves the collection as it was, and a pending cancellation of the
            // TransactionImporter form's item loader returns null.
            return POSListReader.Read(this, Streams.QBCommonUtilities.GetListFromQBPOS("PriceDiscountQueryRq", QBFileName), "PriceDiscountRet", "PriceDiscountItemRet:Line");
        }

        /// <summary>
        /// Loads the price discounts modified in the period.
        /// </summary>
        public Collection<POSPriceDiscountList> PopulatePriceDiscountList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Identical reading; the dates go only to the request helper.
            return POSListReader.Read(this, Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("PriceDiscountQueryRq", QBFileName, FromDate, ToDate), "PriceDiscountRet", "PriceDiscountItemRet:Line");
        }
    }
}
