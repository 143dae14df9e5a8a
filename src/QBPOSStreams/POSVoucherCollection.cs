/*
 * Holds vouchers from a Point of Sale query reply as plain data objects, and loads them by one of
 * two query paths. POSVoucherCollection passes itself, the reply from a QBCommonUtilities query,
 * and the tag names VoucherRet and VoucherItemRet to POSListReader.ReadTransactions, and returns
 * what that call returns. POSVoucherList keeps one voucher's header values as strings and its
 * amounts as nullable decimal arrays. It reaches the voucher's lines through TxnLineID and
 * VoucherItemsDetails, and POSVoucherItemDetails keeps the per-line values as arrays. Neither data
 * class validates, parses or sizes anything: each property reads and writes its field directly.
 */
using System;
using System.Collections.ObjectModel;

namespace QBPOSStreams
{
    /// <summary>
    /// One VoucherRet of a QuickBooks Point of Sale reply: its own values (amounts in every line's slot) and one slot per item line.
    /// </summary>
    public class POSVoucherList
    {
        #region Private Members
        protected string m_Comments;
        protected string m_CompanyName;
        protected string m_HistoryDocStatus;
        /// <summary>
        /// Like every header field here, this is kept as text, so ItemsCount and TotalQty are never
        /// parsed. Code that compares or adds them must convert them first, and null means the
        /// value was never set.
        /// </summary>
        protected string m_ItemsCount;
        protected string m_PayeeCode;
        protected string m_PayeeListID;
        protected string m_PayeeName;
        protected string m_StoreExchangeStatus;
        protected string m_StoreNumber;
        /// <summary>
        /// The terms day counts are text as well. Nothing here links TermsDiscountDays to
        /// TermsNetDays or checks that either one is a whole number.
        /// </summary>
        protected string m_TermsDiscountDays;
        protected string m_TermsNetDays;
        /// <summary>
        /// TimeCreated, TimeModified and TxnDate stay as the strings given to the setters. This
        /// class does no date parsing and no time zone handling.
        /// </summary>
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected string m_TotalQty;
        protected string m_TxnDate;
        /// <summary>
        /// TxnID names the voucher as a whole, while TxnLineID below holds one ID per line.
        /// </summary>
        protected string m_TxnID;
        protected string m_TxnState;
        protected string m_VendorCode;
        protected string m_VendorListID;
        protected string m_VoucherNumber;
        protected string m_VoucherType;
        protected string m_Workstation;
        /// <summary>
        /// The amount arrays use decimal? so that a slot can hold null for a missing value, which
        /// is not the same as a stored 0. Nothing makes these arrays the same length as each other
        /// or as TxnLineID. Code that reads slot i of several arrays must check each array's length
        /// itself.
        /// </summary>
        protected decimal?[] m_Discount;
        protected decimal?[] m_DiscountPercent;
        protected decimal?[] m_Fee;
        protected decimal?[] m_Freight;
        protected decimal?[] m_Subtotal;
        protected decimal?[] m_TermsDiscount;
        protected decimal?[] m_Total;
        protected string[] m_TxnLineID;
        /// <summary>
        /// Each element is a POSVoucherItemDetails, which holds arrays of its own. The string
        /// "VoucherItemsDetails" that PopulateVoucherList passes is this property's name.
        /// </summary>
        protected POSVoucherItemDetails[] m_VoucherItemsDetails;
        #endregion

        #region Properties
        public string Comments
        {
            get { return m_Comments; }
            set { m_Comments = value; }
        }

        public string CompanyName
        {
            get { return m_CompanyName; }
            set { m_CompanyName = value; }
        }

        public string HistoryDocStatus
        {
            get { return m_HistoryDocStatus; }
            set { m_HistoryDocStatus = value; }
        }

        public string ItemsCount
        {
            get { return m_ItemsCount; }
            set { m_ItemsCount = value; }
        }

        public string PayeeCode
        {
            get { return m_PayeeCode; }
            set { m_PayeeCode = value; }
        }

        public string PayeeListID
        {
            get { return m_PayeeListID; }
            set { m_PayeeListID = value; }
        }

        public string PayeeName
        {
            get { return m_PayeeName; }
            set { m_PayeeName = value; }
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

        public string TermsDiscountDays
        {
            get { return m_TermsDiscountDays; }
            set { m_TermsDiscountDays = value; }
        }

        public string TermsNetDays
        {
            get { return m_TermsNetDays; }
            set { m_TermsNetDays = value; }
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

        public string TotalQty
        {
            get { return m_TotalQty; }
            set { m_TotalQty = value; }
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

        public string VendorCode
        {
            get { return m_VendorCode; }
            set { m_VendorCode = value; }
        }

        public string VendorListID
        {
            get { return m_VendorListID; }
            set { m_VendorListID = value; }
        }

        public string VoucherNumber
        {
            get { return m_VoucherNumber; }
            set { m_VoucherNumber = value; }
        }

        public string VoucherType
        {
            get { return m_VoucherType; }
            set { m_VoucherType = value; }
        }

        public string Workstation
        {
            get { return m_Workstation; }
            set { m_Workstation = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, not a copy, so writing into the returned
        /// array changes this voucher's data. The setter likewise keeps the caller's array, so
        /// later changes by the caller show up here.
        /// </summary>
        public decimal?[] Discount
        {
            get { return m_Discount; }
            set { m_Discount = value; }
        }

        public decimal?[] DiscountPercent
        {
            get { return m_DiscountPercent; }
            set { m_DiscountPercent = value; }
        }

        public decimal?[] Fee
        {
            get { return m_Fee; }
            set { m_Fee = value; }
        }

        public decimal?[] Freight
        {
            get { return m_Freight; }
            set { m_Freight = value; }
        }

        public decimal?[] Subtotal
        {
            get { return m_Subtotal; }
            set { m_Subtotal = value; }
        }

        public decimal?[] TermsDiscount
        {
            get { return m_TermsDiscount; }
            set { m_TermsDiscount = value; }
        }

        public decimal?[] Total
        {
            get { return m_Total; }
            set { m_Total = value; }
        }

        public string[] TxnLineID
        {
            get { return m_TxnLineID; }
            set { m_TxnLineID = value; }
        }

        /// <summary>
        /// This is null until something sets it, so check it before indexing.
        /// </summary>
        public POSVoucherItemDetails[] VoucherItemsDetails
        {
            get { return m_VoucherItemsDetails; }
            set { m_VoucherItemsDetails = value; }
        }
        #endregion
    }

    /// <summary>
    /// The item lines of a Point of Sale voucher, one slot per line.
    /// </summary>
    public class POSVoucherItemDetails
    {
        #region Private Members
        protected string[] m_ALU;
        protected string[] m_Attribute;
        protected string[] m_Desc1;
        protected string[] m_Desc2;
        protected string[] m_ItemNumber;
        protected string[] m_ListID;
        /// <summary>
        /// NumberOfBaseUnits, OriginalOrderQty and QtyReceived are quantities kept as text. They
        /// need parsing before any arithmetic, and no length is shared with the other arrays.
        /// </summary>
        protected string[] m_NumberOfBaseUnits;
        protected string[] m_OriginalOrderQty;
        protected string[] m_QtyReceived;
        protected string[] m_SerialNumber;
        protected string[] m_Size;
        protected string[] m_UPC;
        /// <summary>
        /// Cost and ExtendedCost are the only numeric arrays in this class, and a null slot means
        /// no value was set for that line. ExtendedCost is not worked out from Cost and a quantity
        /// here; both are stored as given.
        /// </summary>
        protected decimal?[] m_Cost;
        protected decimal?[] m_ExtendedCost;
        #endregion

        #region Properties
        /// <summary>
        /// Like every property in this class, this one passes the array reference through
        /// unchanged. An array that was never set reads as null, not as an empty array.
        /// </summary>
        public string[] ALU
        {
            get { return m_ALU; }
            set { m_ALU = value; }
        }

        public string[] Attribute
        {
            get { return m_Attribute; }
            set { m_Attribute = value; }
        }

        public string[] Desc1
        {
            get { return m_Desc1; }
            set { m_Desc1 = value; }
        }

        public string[] Desc2
        {
            get { return m_Desc2; }
            set { m_Desc2 = value; }
        }

        public string[] ItemNumber
        {
            get { return m_ItemNumber; }
            set { m_ItemNumber = value; }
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

        public string[] OriginalOrderQty
        {
            get { return m_OriginalOrderQty; }
            set { m_OriginalOrderQty = value; }
        }

        public string[] QtyReceived
        {
            get { return m_QtyReceived; }
            set { m_QtyReceived = value; }
        }

        public string[] SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        public string[] Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public string[] UPC
        {
            get { return m_UPC; }
            set { m_UPC = value; }
        }

        public decimal?[] Cost
        {
            get { return m_Cost; }
            set { m_Cost = value; }
        }

        public decimal?[] ExtendedCost
        {
            get { return m_ExtendedCost; }
            set { m_ExtendedCost = value; }
        }
        #endregion
    }

    /// <summary>
    /// The vouchers read from QuickBooks Point of Sale, one POSVoucherList per VoucherRet with one
    /// slot per VoucherItemRet.
    /// </summary>
    public class POSVoucherCollection : Collection<POSVoucherList>
    {
        /// <summary>
        /// Loads all vouchers.
        /// </summary>
        public Collection<POSVoucherList> PopulateVoucherList(string QBFileName)
        {
            // This passes this instance as the target and returns whatever ReadTransactions gives
            // back. "VoucherRet" marks a voucher in the reply and "VoucherItemRet" marks a line.
            // The date overload below differs only in which query helper it calls.
            return POSListReader.ReadTransactions(this, Streams.QBCommonUtilities.GetListFromQBPOS("VoucherQueryRq", QBFileName), "VoucherRet", "VoucherItemRet", "VoucherItemsDetails", "");
        }

        /// <summary>
        /// Loads the vouchers dated in the period.
        /// </summary>
        public Collection<POSVoucherList> PopulateVoucherList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // FromDate and ToDate go to the query helper unchanged. This method checks neither
            // their order nor their span, and every other argument matches the overload above.
            return POSListReader.ReadTransactions(this, Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("VoucherQueryRq", QBFileName, FromDate, ToDate), "VoucherRet", "VoucherItemRet", "VoucherItemsDetails", "");
        }
    }
}
