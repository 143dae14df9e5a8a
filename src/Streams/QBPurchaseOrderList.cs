/*
 * Holds one purchase order as text: header values as single strings, the order's direct lines as
 * index-aligned lists, and lines inside groups as a second set of Group lists. Custom fields are
 * kept as a name list paired with a value array, once for the order and once for its group lines.
 * No member parses amounts, dates or flags, so converting them falls to the consumer. Each new
 * instance starts with empty lists but null arrays. The setters swap in whole references, so
 * whoever assigns keeps the lists aligned.
 */
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// One PurchaseOrderRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class QBPurchaseOrderList
    {
        #region Private Members
        /// <summary>
        /// One entry per direct order line, at the same index as the line's entry in m_TxnLineID,
        /// m_ItemFullName and the other line lists. An entry is null when that line had no Amount.
        /// </summary>
        protected List<string> m_Amount = new List<string>();
        protected string m_ClassRefFullName;
        protected string m_CurrencyRefFullName;
        protected List<string> m_CustomerRefFullName = new List<string>();
        /// <summary>
        /// Names of the order's own custom fields, paired by index with m_DataExtValue. Starts as
        /// an empty list, so it can be appended to at once.
        /// </summary>
        protected List<string> m_DataExtName = new List<string>();
        /// <summary>
        /// Null until assigned, unlike the lists, so read its Length only after a null check. Entry
        /// i holds the value of the field named at index i of m_DataExtName.
        /// </summary>
        protected string[] m_DataExtValue;
        protected List<string> m_Desc = new List<string>();
        protected string m_DueDate;
        protected string m_ExchangeRate;
        protected string m_ExpectedDate;
        protected string m_FOB;
        /// <summary>
        /// One entry per line inside a group, repeating that group's own description, at the same
        /// index as m_GroupLineTxnLineID.
        /// </summary>
        protected List<string> m_GroupDesc = new List<string>();
        /// <summary>
        /// Taken from each group line rather than from the group, so lines of one group can differ
        /// here.
        /// </summary>
        protected List<string> m_GroupInventorySiteLocation = new List<string>();
        protected List<string> m_GroupItemFullName = new List<string>();
        protected List<string> m_GroupLineAmount = new List<string>();
        /// <summary>
        /// One entry per custom field across all group lines of the order, so its length can differ
        /// from the other group-line lists and its index does not identify a line.
        /// </summary>
        protected List<string> m_GroupLineDataExtName = new List<string>();
        /// <summary>
        /// Null until assigned. Entry i is the value for the name at index i of
        /// m_GroupLineDataExtName.
        /// </summary>
        protected string[] m_GroupLineDataExtValue;
        protected List<string> m_GroupLineDesc = new List<string>();
        protected List<string> m_GroupLineItemFullName = new List<string>();
        protected List<string> m_GroupLineOther1 = new List<string>();
        protected List<string> m_GroupLineOther2 = new List<string>();
        protected List<string> m_GroupLineOverrideUOM = new List<string>();
        protected List<string> m_GroupLineQuantity = new List<string>();
        protected List<string> m_GroupLineRate = new List<string>();
        protected List<string> m_GroupLineTxnLineID = new List<string>();
        protected List<string> m_GroupLineUOM = new List<string>();
        protected List<string> m_GroupQuantity = new List<string>();
        protected string m_InventorySiteRefFullName;
        /// <summary>
        /// The flags are kept as text rather than bool, so checks must compare strings; null means
        /// the element was absent.
        /// </summary>
        protected string m_IsFullyReceived;
        protected string m_IsManuallyClosed;
        protected string m_IsToBeEmailed;
        protected string m_IsToBePrinted;
        protected List<string> m_ItemFullName = new List<string>();
        protected List<string> m_LineClass = new List<string>();
        protected List<string> m_LineIsManuallyClosed = new List<string>();
        protected List<string> m_LineOther1 = new List<string>();
        protected List<string> m_LineOther2 = new List<string>();
        /// <summary>
        /// A single string even though an order can link several transactions; the collection
        /// stores only the first linked TxnID here.
        /// </summary>
        protected string m_LinkedTxn;
        protected List<string> m_ManufacturerPartNumber = new List<string>();
        protected string m_Memo;
        protected string m_Other1;
        protected string m_Other2;
        protected List<string> m_OverrideUOMFullName = new List<string>();
        protected List<string> m_Quantity = new List<string>();
        protected List<string> m_Rate = new List<string>();
        protected List<string> m_ReceivedQuantity = new List<string>();
        protected string m_RefNumber;
        protected List<string> m_ServiceDate = new List<string>();
        protected string m_ShipAddress1;
        protected string m_ShipAddress2;
        protected string m_ShipAddress3;
        protected string m_ShipCity;
        protected string m_ShipCountry;
        protected string m_ShipMethodRefFullName;
        protected string m_ShipPostalCode;
        protected string m_ShipState;
        protected string m_ShipToEntityRefFullName;
        protected string m_TemplateRefFullName;
        protected string m_TermsRefFullName;
        /// <summary>
        /// Amounts and the exchange rate are kept exactly as read, so any arithmetic must parse
        /// them first.
        /// </summary>
        protected string m_TotalAmount;
        protected string m_TotalAmountInHomeCurrency;
        protected string m_TxnDate;
        protected string m_TxnID;
        /// <summary>
        /// One ID per direct order line; its count is the line count that every other direct-line
        /// list should match.
        /// </summary>
        protected List<string> m_TxnLineID = new List<string>();
        protected string m_TxnNumber;
        protected List<string> m_UOM = new List<string>();
        protected string m_VendorAddress1;
        protected string m_VendorAddress2;
        protected string m_VendorAddress3;
        protected string m_VendorCity;
        protected string m_VendorCountry;
        /// <summary>
        /// ID of the same vendor reference whose name goes in m_VendorRefFullName; nothing keeps
        /// the two in step.
        /// </summary>
        protected string m_VendorListID;
        protected string m_VendorMsgFullName;
        /// <summary>
        /// Filled from the Note element of the vendor address.
        /// </summary>
        protected string m_VendorNote;
        protected string m_VendorPostalCode;
        protected string m_VendorRefFullName;
        protected string m_VendorState;
        #endregion

        #region Properties
        /// <summary>
        /// The getter returns the live list rather than a copy, so adding through it changes this
        /// object.
        /// </summary>
        public List<string> Amount
        {
            get { return m_Amount; }
            // Assigning replaces the list. A list of a different length breaks index alignment
            // with the other line lists, and assigning null makes a later Add through the getter
            // throw.
            set { m_Amount = value; }
        }

        public string ClassRefFullName
        {
            get { return m_ClassRefFullName; }
            set { m_ClassRefFullName = value; }
        }

        public string CurrencyRefFullName
        {
            get { return m_CurrencyRefFullName; }
            set { m_CurrencyRefFullName = value; }
        }

        public List<string> CustomerRefFullName
        {
            get { return m_CustomerRefFullName; }
            set { m_CustomerRefFullName = value; }
        }

        public List<string> DataExtName
        {
            get { return m_DataExtName; }
            set { m_DataExtName = value; }
        }

        /// <summary>
        /// Returns the array itself, which may be null. Writing to an element changes this object's
        /// data.
        /// </summary>
        public string[] DataExtValue
        {
            get { return m_DataExtValue; }
            set { m_DataExtValue = value; }
        }

        public List<string> Desc
        {
            get { return m_Desc; }
            set { m_Desc = value; }
        }

        public string DueDate
        {
            get { return m_DueDate; }
            set { m_DueDate = value; }
        }

        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        public string ExpectedDate
        {
            get { return m_ExpectedDate; }
            set { m_ExpectedDate = value; }
        }

        public string FOB
        {
            get { return m_FOB; }
            set { m_FOB = value; }
        }

        public List<string> GroupDesc
        {
            get { return m_GroupDesc; }
            set { m_GroupDesc = value; }
        }

        public List<string> GroupInventorySiteLocation
        {
            get { return m_GroupInventorySiteLocation; }
            set { m_GroupInventorySiteLocation = value; }
        }

        public List<string> GroupItemFullName
        {
            get { return m_GroupItemFullName; }
            set { m_GroupItemFullName = value; }
        }

        public List<string> GroupLineAmount
        {
            get { return m_GroupLineAmount; }
            set { m_GroupLineAmount = value; }
        }

        public List<string> GroupLineDataExtName
        {
            get { return m_GroupLineDataExtName; }
            set { m_GroupLineDataExtName = value; }
        }

        /// <summary>
        /// May be null. Its length follows the number of group-line custom fields, not the number
        /// of group lines.
        /// </summary>
        public string[] GroupLineDataExtValue
        {
            get { return m_GroupLineDataExtValue; }
            set { m_GroupLineDataExtValue = value; }
        }

        public List<string> GroupLineDesc
        {
            get { return m_GroupLineDesc; }
            set { m_GroupLineDesc = value; }
        }

        public List<string> GroupLineItemFullName
        {
            get { return m_GroupLineItemFullName; }
            set { m_GroupLineItemFullName = value; }
        }

        public List<string> GroupLineOther1
        {
            get { return m_GroupLineOther1; }
            set { m_GroupLineOther1 = value; }
        }

        public List<string> GroupLineOther2
        {
            get { return m_GroupLineOther2; }
            set { m_GroupLineOther2 = value; }
        }

        public List<string> GroupLineOverrideUOM
        {
            get { return m_GroupLineOverrideUOM; }
            set { m_GroupLineOverrideUOM = value; }
        }

        public List<string> GroupLineQuantity
        {
            get { return m_GroupLineQuantity; }
            set { m_GroupLineQuantity = value; }
        }

        public List<string> GroupLineRate
        {
            get { return m_GroupLineRate; }
            set { m_GroupLineRate = value; }
        }

        /// <summary>
        /// Index anchor for all Group lists, since every group line adds exactly one entry to each
        /// of them.
        /// </summary>
        public List<string> GroupLineTxnLineID
        {
            get { return m_GroupLineTxnLineID; }
            set { m_GroupLineTxnLineID = value; }
        }

        public List<string> GroupLineUOM
        {
            get { return m_GroupLineUOM; }
            set { m_GroupLineUOM = value; }
        }

        public List<string> GroupQuantity
        {
            get { return m_GroupQuantity; }
            set { m_GroupQuantity = value; }
        }

        /// <summary>
        /// Header-level inventory site, distinct from the per-line site stored in
        /// GroupInventorySiteLocation.
        /// </summary>
        public string InventorySiteRefFullName
        {
            get { return m_InventorySiteRefFullName; }
            set { m_InventorySiteRefFullName = value; }
        }

        public string IsFullyReceived
        {
            get { return m_IsFullyReceived; }
            set { m_IsFullyReceived = value; }
        }

        public string IsManuallyClosed
        {
            get { return m_IsManuallyClosed; }
            set { m_IsManuallyClosed = value; }
        }

        public string IsToBeEmailed
        {
            get { return m_IsToBeEmailed; }
            set { m_IsToBeEmailed = value; }
        }

        public string IsToBePrinted
        {
            get { return m_IsToBePrinted; }
            set { m_IsToBePrinted = value; }
        }

        public List<string> ItemFullName
        {
            get { return m_ItemFullName; }
            set { m_ItemFullName = value; }
        }

        public List<string> LineClass
        {
            get { return m_LineClass; }
            set { m_LineClass = value; }
        }

        public List<string> LineIsManuallyClosed
        {
            get { return m_LineIsManuallyClosed; }
            set { m_LineIsManuallyClosed = value; }
        }

        public List<string> LineOther1
        {
            get { return m_LineOther1; }
            set { m_LineOther1 = value; }
        }

        public List<string> LineOther2
        {
            get { return m_LineOther2; }
            set { m_LineOther2 = value; }
        }

        /// <summary>
        /// Holds at most one transaction ID, or null when the order has no LinkedTxn.
        /// </summary>
        public string LinkedTxn
        {
            get { return m_LinkedTxn; }
            set { m_LinkedTxn = value; }
        }

        public List<string> ManufacturerPartNumber
        {
            get { return m_ManufacturerPartNumber; }
            set { m_ManufacturerPartNumber = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public string Other1
        {
            get { return m_Other1; }
            set { m_Other1 = value; }
        }

        public string Other2
        {
            get { return m_Other2; }
            set { m_Other2 = value; }
        }

        public List<string> OverrideUOMFullName
        {
            get { return m_OverrideUOMFullName; }
            set { m_OverrideUOMFullName = value; }
        }

        public List<string> Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }

        public List<string> Rate
        {
            get { return m_Rate; }
            set { m_Rate = value; }
        }

        public List<string> ReceivedQuantity
        {
            get { return m_ReceivedQuantity; }
            set { m_ReceivedQuantity = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        /// <summary>
        /// Line service dates stay as text, one entry per direct line, null where a line has none.
        /// </summary>
        public List<string> ServiceDate
        {
            get { return m_ServiceDate; }
            set { m_ServiceDate = value; }
        }

        public string ShipAddress1
        {
            get { return m_ShipAddress1; }
            set { m_ShipAddress1 = value; }
        }

        public string ShipAddress2
        {
            get { return m_ShipAddress2; }
            set { m_ShipAddress2 = value; }
        }

        public string ShipAddress3
        {
            get { return m_ShipAddress3; }
            set { m_ShipAddress3 = value; }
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

        public string ShipMethodRefFullName
        {
            get { return m_ShipMethodRefFullName; }
            set { m_ShipMethodRefFullName = value; }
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

        public string ShipToEntityRefFullName
        {
            get { return m_ShipToEntityRefFullName; }
            set { m_ShipToEntityRefFullName = value; }
        }

        public string TemplateRefFullName
        {
            get { return m_TemplateRefFullName; }
            set { m_TemplateRefFullName = value; }
        }

        public string TermsRefFullName
        {
            get { return m_TermsRefFullName; }
            set { m_TermsRefFullName = value; }
        }

        public string TotalAmount
        {
            get { return m_TotalAmount; }
            set { m_TotalAmount = value; }
        }

        public string TotalAmountInHomeCurrency
        {
            get { return m_TotalAmountInHomeCurrency; }
            set { m_TotalAmountInHomeCurrency = value; }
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

        /// <summary>
        /// Its Count is the number of direct lines in the order, excluding lines inside groups.
        /// </summary>
        public List<string> TxnLineID
        {
            get { return m_TxnLineID; }
            set { m_TxnLineID = value; }
        }

        public string TxnNumber
        {
            get { return m_TxnNumber; }
            set { m_TxnNumber = value; }
        }

        /// <summary>
        /// Filled from each line's UnitOfMeasure element, one entry per direct line.
        /// </summary>
        public List<string> UOM
        {
            get { return m_UOM; }
            set { m_UOM = value; }
        }

        public string VendorAddress1
        {
            get { return m_VendorAddress1; }
            set { m_VendorAddress1 = value; }
        }

        public string VendorAddress2
        {
            get { return m_VendorAddress2; }
            set { m_VendorAddress2 = value; }
        }

        public string VendorAddress3
        {
            get { return m_VendorAddress3; }
            set { m_VendorAddress3 = value; }
        }

        public string VendorCity
        {
            get { return m_VendorCity; }
            set { m_VendorCity = value; }
        }

        public string VendorCountry
        {
            get { return m_VendorCountry; }
            set { m_VendorCountry = value; }
        }

        public string VendorListID
        {
            get { return m_VendorListID; }
            set { m_VendorListID = value; }
        }

        /// <summary>
        /// Filled from the InnerText of the whole VendorMsg element rather than a FullName child.
        /// </summary>
        public string VendorMsgFullName
        {
            get { return m_VendorMsgFullName; }
            set { m_VendorMsgFullName = value; }
        }

        public string VendorNote
        {
            get { return m_VendorNote; }
            set { m_VendorNote = value; }
        }

        public string VendorPostalCode
        {
            get { return m_VendorPostalCode; }
            set { m_VendorPostalCode = value; }
        }

        public string VendorRefFullName
        {
            get { return m_VendorRefFullName; }
            set { m_VendorRefFullName = value; }
        }

        /// <summary>
        /// Like the other vendor address fields, null when the reply's vendor address had no such
        /// element.
        /// </summary>
        public string VendorState
        {
            get { return m_VendorState; }
            set { m_VendorState = value; }
        }
        #endregion
    }
}
