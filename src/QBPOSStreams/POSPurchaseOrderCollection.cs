/*
 * Holds purchase orders with their item lines, read from a QuickBooks Point of Sale reply.
 * POSPurchaseOrderCollection fetches a PurchaseOrderQueryRq reply and passes it to
 * POSListReader.ReadTransactions, which makes one POSPurchaseOrderList per PurchaseOrderRet and
 * copies the order's own children into its string properties. The order's PurchaseOrderItemRet
 * children are spread over parallel arrays indexed by line. There is no separate object per line:
 * one POSPurchaseOrderItemDetails holds one array per column, and every slot of
 * PurchaseOrderItemDetails refers to that same object. TxnLineID and the details arrays all have
 * as many slots as the order has lines, or one empty slot when it has none.
 */
using System;
using System.Collections.ObjectModel;

namespace QBPOSStreams
{
    /// <summary>
    /// One PurchaseOrderRet of a QuickBooks Point of Sale reply: its own values and one slot per item line.
    /// </summary>
    public class POSPurchaseOrderList
    {
        #region Private Members
        protected string m_Associate;
        protected string m_CancelDate;
        protected string m_CompanyName;
        /// <summary>
        /// Order-level totals, discounts and percentages stay text; ReadTransactions parses only
        /// decimal? array properties.
        /// </summary>
        protected string m_Discount;
        protected string m_DiscountPercent;
        protected string m_Fee;
        protected string m_Instructions;
        protected string m_ItemsCount;
        protected string m_PurchaseOrderNumber;
        protected string m_PurchaseOrderStatusDesc;
        /// <summary>
        /// These order-level quantities come only from the order's own QtyDue, QtyOrdered and
        /// QtyReceived children, never from its lines.
        /// </summary>
        protected string m_QtyDue;
        protected string m_QtyOrdered;
        protected string m_QtyReceived;
        protected string m_SalesOrderNumber;
        protected string m_ShipToStoreNumber;
        protected string m_StartShipDate;
        protected string m_StoreNumber;
        protected string m_Subtotal;
        protected string m_Terms;
        protected string m_TermsDiscount;
        protected string m_TermsDiscountDays;
        protected string m_TermsNetDays;
        protected string m_Total;
        protected string m_TxnDate;
        protected string m_TxnID;
        protected string m_UnfilledPercent;
        protected string m_VendorCode;
        protected string m_VendorListID;
        /// <summary>
        /// Holds one entry per item line, set from that line's TxnLineID child: with lines A, B and
        /// C, TxnLineID[1] is B's id. An order without lines gets a one-slot array holding null.
        /// </summary>
        protected string[] m_TxnLineID;
        /// <summary>
        /// Every element points to one shared details object, so PurchaseOrderItemDetails[0].Qty[2]
        /// and PurchaseOrderItemDetails[2].Qty[2] both read the third line's quantity; the array's
        /// length equals TxnLineID's.
        /// </summary>
        protected POSPurchaseOrderItemDetails[] m_PurchaseOrderItemDetails;
        #endregion

        #region Properties
        public string Associate
        {
            get { return m_Associate; }
            set { m_Associate = value; }
        }

        public string CancelDate
        {
            get { return m_CancelDate; }
            set { m_CancelDate = value; }
        }

        public string CompanyName
        {
            get { return m_CompanyName; }
            set { m_CompanyName = value; }
        }

        public string Discount
        {
            get { return m_Discount; }
            set { m_Discount = value; }
        }

        public string DiscountPercent
        {
            get { return m_DiscountPercent; }
            set { m_DiscountPercent = value; }
        }

        public string Fee
        {
            get { return m_Fee; }
            set { m_Fee = value; }
        }

        public string Instructions
        {
            get { return m_Instructions; }
            set { m_Instructions = value; }
        }

        public string ItemsCount
        {
            get { return m_ItemsCount; }
            set { m_ItemsCount = value; }
        }

        public string PurchaseOrderNumber
        {
            get { return m_PurchaseOrderNumber; }
            set { m_PurchaseOrderNumber = value; }
        }

        public string PurchaseOrderStatusDesc
        {
            get { return m_PurchaseOrderStatusDesc; }
            set { m_PurchaseOrderStatusDesc = value; }
        }

        public string QtyDue
        {
            get { return m_QtyDue; }
            set { m_QtyDue = value; }
        }

        public string QtyOrdered
        {
            get { return m_QtyOrdered; }
            set { m_QtyOrdered = value; }
        }

        public string QtyReceived
        {
            get { return m_QtyReceived; }
            set { m_QtyReceived = value; }
        }

        public string SalesOrderNumber
        {
            get { return m_SalesOrderNumber; }
            set { m_SalesOrderNumber = value; }
        }

        public string ShipToStoreNumber
        {
            get { return m_ShipToStoreNumber; }
            set { m_ShipToStoreNumber = value; }
        }

        public string StartShipDate
        {
            get { return m_StartShipDate; }
            set { m_StartShipDate = value; }
        }

        public string StoreNumber
        {
            get { return m_StoreNumber; }
            set { m_StoreNumber = value; }
        }

        public string Subtotal
        {
            get { return m_Subtotal; }
            set { m_Subtotal = value; }
        }

        public string Terms
        {
            get { return m_Terms; }
            set { m_Terms = value; }
        }

        public string TermsDiscount
        {
            get { return m_TermsDiscount; }
            set { m_TermsDiscount = value; }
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

        public string Total
        {
            get { return m_Total; }
            set { m_Total = value; }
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

        public string UnfilledPercent
        {
            get { return m_UnfilledPercent; }
            set { m_UnfilledPercent = value; }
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

        /// <summary>
        /// If the order element itself has a TxnLineID child, SetSlot first writes it into every
        /// slot, and each line's own TxnLineID then overwrites its slot.
        /// </summary>
        public string[] TxnLineID
        {
            get { return m_TxnLineID; }
            set { m_TxnLineID = value; }
        }

        /// <summary>
        /// ReadTransactions creates the shared details object from this array's element type with
        /// Activator.CreateInstance, so that type needs a public parameterless constructor.
        /// </summary>
        public POSPurchaseOrderItemDetails[] PurchaseOrderItemDetails
        {
            get { return m_PurchaseOrderItemDetails; }
            set { m_PurchaseOrderItemDetails = value; }
        }
        #endregion
    }

    /// <summary>
    /// The item lines of a Point of Sale purchase order, one slot per line.
    /// </summary>
    public class POSPurchaseOrderItemDetails
    {
        #region Private Members
        /// <summary>
        /// Each array has one slot per line of the owning order, and slot n of every array belongs
        /// to the same line.
        /// </summary>
        protected string[] m_ALU;
        protected string[] m_Attribute;
        protected string[] m_Desc1;
        protected string[] m_Desc2;
        protected string[] m_ItemNumber;
        protected string[] m_ListID;
        /// <summary>
        /// Quantities and base-unit counts stay text; only Cost and ExtendedCost are parsed.
        /// </summary>
        protected string[] m_NumberOfBaseUnits;
        protected string[] m_Qty;
        protected string[] m_Size;
        protected string[] m_UPC;
        protected string[] m_UnitOfMeasure;
        /// <summary>
        /// Parsed with decimal.Parse and the invariant culture, so "1234.5" gives 1234.5 on any
        /// machine locale. A line without a Cost child leaves its slot null, and text that is not a
        /// number throws a FormatException that ends the read.
        /// </summary>
        protected decimal?[] m_Cost;
        protected decimal?[] m_ExtendedCost;
        #endregion

        #region Properties
        /// <summary>
        /// A line child is stored only when a property here carries its exact name, because the
        /// purchase order passes an empty line prefix; other line children are dropped.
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

        public string[] Qty
        {
            get { return m_Qty; }
            set { m_Qty = value; }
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

        public string[] UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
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
    /// The purchase orders read from QuickBooks Point of Sale, one POSPurchaseOrderList per PurchaseOrderRet with one
    /// slot per PurchaseOrderItemRet.
    /// </summary>
    public class POSPurchaseOrderCollection : Collection<POSPurchaseOrderList>
    {
        /// <summary>
        /// Loads all purchase orders.
        /// </summary>
        public Collection<POSPurchaseOrderList> PopulatePurchaseOrderList(string QBFileName)
        {
            // With the empty line prefix, the fallback lookup is the same as the plain one.
            // Results are appended to this collection, which is returned: a repeat call duplicates
            // orders, an empty reply returns the collection unchanged, and a cancellation returns
            // null.
            return POSListReader.ReadTransactions(this, Streams.QBCommonUtilities.GetListFromQBPOS("PurchaseOrderQueryRq", QBFileName), "PurchaseOrderRet", "PurchaseOrderItemRet", "PurchaseOrderItemDetails", "");
        }

        /// <summary>
        /// Loads the purchase orders dated in the period.
        /// </summary>
        public Collection<POSPurchaseOrderList> PopulatePurchaseOrderList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Reads the same way as above; the period bounds go only to the request helper.
            return POSListReader.ReadTransactions(this, Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("PurchaseOrderQueryRq", QBFileName, FromDate, ToDate), "PurchaseOrderRet", "PurchaseOrderItemRet", "PurchaseOrderItemDetails", "");
        }
    }
}
