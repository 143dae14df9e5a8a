/*
 * Holds the values of one vendor credit as plain strings, with no parsing, checking or defaults
 * beyond empty lists. Every property hands out the object stored in its field, so adding to a list
 * through a getter changes this instance. Setters replace the field outright. Header values are
 * single strings. Line values live in lists that nothing here keeps in step: whoever fills the
 * object must add to all partner lists together. No order of calls is required.
 */
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// One VendorCreditRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class VendorCreditList
    {
        #region Private Members
        /// <summary>
        /// Single-valued fields are null until set; a reader must treat null as "not present"
        /// rather than as an empty string.
        /// </summary>
        protected string m_APAccountFullName;
        /// <summary>
        /// Each line list starts empty, so a fresh instance can be appended to at once without a
        /// null check.
        /// </summary>
        protected List<string> m_Cost = new List<string>();
        protected string m_CreditAmount;
        protected string m_CreditAmountInHomeCurrency;
        protected string m_CurrencyFullName;
        protected List<string> m_Desc = new List<string>();
        protected string m_ExchangeRate;
        /// <summary>
        /// The Exp-prefixed lists go together: with two expense lines, ExpAmount[1] and
        /// ExpTxnLineID[1] describe the second one. Nothing keeps their counts equal, so skipping
        /// an Add on one list shifts every later index against its partners.
        /// </summary>
        protected List<string> m_ExpAccountfullName = new List<string>();
        protected List<string> m_ExpAmount = new List<string>();
        protected List<string> m_ExpBillableStatus = new List<string>();
        protected List<string> m_ExpClassName = new List<string>();
        protected List<string> m_ExpCustomerFullName = new List<string>();
        protected List<string> m_ExpMemo = new List<string>();
        protected List<string> m_ExpSalesRepRefFullName = new List<string>();
        protected List<string> m_ExpTxnLineID = new List<string>();
        protected string m_ExternalGUID;
        /// <summary>
        /// The GroupLine-prefixed lists are a separate set of partner lists with their own indexes,
        /// independent of the Item and Exp sets.
        /// </summary>
        protected List<string> m_GroupLineAmount = new List<string>();
        protected List<string> m_GroupLineBillableStatus = new List<string>();
        protected List<string> m_GroupLineClassFullName = new List<string>();
        protected List<string> m_GroupLineCost = new List<string>();
        protected List<string> m_GroupLineCustomerFullName = new List<string>();
        protected List<string> m_GroupLineDesc = new List<string>();
        protected List<string> m_GroupLineItemFullName = new List<string>();
        protected List<string> m_GroupLineQuantity = new List<string>();
        protected List<string> m_GroupLineSalesRepRefFullName = new List<string>();
        protected List<string> m_GroupLineTxnLineID = new List<string>();
        protected List<string> m_GroupLineUOM = new List<string>();
        /// <summary>
        /// Unlike the GroupLine lists above it, this one carries no "Line" in its name and is
        /// filled on its own; its index need not match theirs.
        /// </summary>
        protected List<string> m_GroupTxnLineID = new List<string>();
        /// <summary>
        /// The only line list of numbers rather than strings; Add takes an int, so no text
        /// conversion happens on read.
        /// </summary>
        protected List<int> m_GroupLineCount = new List<int>();
        protected List<string> m_ItemAmount = new List<string>();
        protected List<string> m_ItemBillableStatus = new List<string>();
        protected List<string> m_ItemClassFullName = new List<string>();
        protected List<string> m_ItemCustomerFullName = new List<string>();
        protected List<string> m_ItemFullName = new List<string>();
        /// <summary>
        /// An array rather than a list and given no initial value, so it is null until assigned,
        /// and its size is fixed by whoever creates it.
        /// </summary>
        protected string[] m_ItemGroupFullName;
        protected List<string> m_ItemSalesRepRefFullName = new List<string>();
        protected List<string> m_ItemTxnLineID = new List<string>();
        protected List<string> m_LotNumber = new List<string>();
        protected string m_Memo;
        protected List<string> m_Quantity = new List<string>();
        protected string m_RefNumber;
        protected List<string> m_SerialNumber = new List<string>();
        protected string m_TxnDate;
        protected string m_TxnID;
        protected List<string> m_UOM = new List<string>();
        protected string m_VendorRefFullName;
        #endregion

        #region Properties
        public string APAccountFullName
        {
            get { return m_APAccountFullName; }
            set { m_APAccountFullName = value; }
        }

        /// <summary>
        /// Returns the stored list itself, not a copy. Cost.Add("5.00") changes this object, and
        /// any caller still holding the old reference sees later changes.
        /// </summary>
        public List<string> Cost
        {
            get { return m_Cost; }
            // Replaces the list reference. Assigning null makes a later Cost.Add throw
            // NullReferenceException, because the field is not re-created.
            set { m_Cost = value; }
        }

        /// <summary>
        /// The amount stays as the text received; summing or comparing credits means parsing it
        /// first, since no numeric form is kept.
        /// </summary>
        public string CreditAmount
        {
            get { return m_CreditAmount; }
            set { m_CreditAmount = value; }
        }

        /// <summary>
        /// Kept beside CreditAmount as separate text; nothing here derives one from the other
        /// through ExchangeRate.
        /// </summary>
        public string CreditAmountInHomeCurrency
        {
            get { return m_CreditAmountInHomeCurrency; }
            set { m_CreditAmountInHomeCurrency = value; }
        }

        public string CurrencyFullName
        {
            get { return m_CurrencyFullName; }
            set { m_CurrencyFullName = value; }
        }

        public List<string> Desc
        {
            get { return m_Desc; }
            set { m_Desc = value; }
        }

        /// <summary>
        /// Stored as text, like the amounts, and never applied to any value in this class.
        /// </summary>
        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        /// <summary>
        /// The property name keeps the field's lower-case "full" as it stands, so callers must
        /// spell it ExpAccountfullName.
        /// </summary>
        public List<string> ExpAccountfullName
        {
            get { return m_ExpAccountfullName; }
            set { m_ExpAccountfullName = value; }
        }

        public List<string> ExpAmount
        {
            get { return m_ExpAmount; }
            set { m_ExpAmount = value; }
        }

        public List<string> ExpBillableStatus
        {
            get { return m_ExpBillableStatus; }
            set { m_ExpBillableStatus = value; }
        }

        public List<string> ExpClassName
        {
            get { return m_ExpClassName; }
            set { m_ExpClassName = value; }
        }

        public List<string> ExpCustomerFullName
        {
            get { return m_ExpCustomerFullName; }
            set { m_ExpCustomerFullName = value; }
        }

        public List<string> ExpMemo
        {
            get { return m_ExpMemo; }
            set { m_ExpMemo = value; }
        }

        public List<string> ExpSalesRepRefFullName
        {
            get { return m_ExpSalesRepRefFullName; }
            set { m_ExpSalesRepRefFullName = value; }
        }

        public List<string> ExpTxnLineID
        {
            get { return m_ExpTxnLineID; }
            set { m_ExpTxnLineID = value; }
        }

        public string ExternalGUID
        {
            get { return m_ExternalGUID; }
            set { m_ExternalGUID = value; }
        }

        public List<string> GroupLineAmount
        {
            get { return m_GroupLineAmount; }
            set { m_GroupLineAmount = value; }
        }

        public List<string> GroupLineBillableStatus
        {
            get { return m_GroupLineBillableStatus; }
            set { m_GroupLineBillableStatus = value; }
        }

        public List<string> GroupLineClassFullName
        {
            get { return m_GroupLineClassFullName; }
            set { m_GroupLineClassFullName = value; }
        }

        public List<string> GroupLineCost
        {
            get { return m_GroupLineCost; }
            set { m_GroupLineCost = value; }
        }

        public List<string> GroupLineCustomerFullName
        {
            get { return m_GroupLineCustomerFullName; }
            set { m_GroupLineCustomerFullName = value; }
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

        public List<string> GroupLineQuantity
        {
            get { return m_GroupLineQuantity; }
            set { m_GroupLineQuantity = value; }
        }

        public List<string> GroupLineSalesRepRefFullName
        {
            get { return m_GroupLineSalesRepRefFullName; }
            set { m_GroupLineSalesRepRefFullName = value; }
        }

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

        public List<string> GroupTxnLineID
        {
            get { return m_GroupTxnLineID; }
            set { m_GroupTxnLineID = value; }
        }

        public List<int> GroupLineCount
        {
            // Returns the live list of ints; as with the string lists, changes through it land in
            // this object.
            get { return m_GroupLineCount; }
            set { m_GroupLineCount = value; }
        }

        public List<string> ItemAmount
        {
            get { return m_ItemAmount; }
            set { m_ItemAmount = value; }
        }

        public List<string> ItemBillableStatus
        {
            get { return m_ItemBillableStatus; }
            set { m_ItemBillableStatus = value; }
        }

        public List<string> ItemClassFullName
        {
            get { return m_ItemClassFullName; }
            set { m_ItemClassFullName = value; }
        }

        public List<string> ItemCustomerFullName
        {
            get { return m_ItemCustomerFullName; }
            set { m_ItemCustomerFullName = value; }
        }

        public List<string> ItemFullName
        {
            get { return m_ItemFullName; }
            set { m_ItemFullName = value; }
        }

        /// <summary>
        /// Reading Length through this property before any assignment throws
        /// NullReferenceException, since the field starts null.
        /// </summary>
        public string[] ItemGroupFullName
        {
            get { return m_ItemGroupFullName; }
            // Takes the array reference as given. Later writes to its elements by the caller show
            // up here.
            set { m_ItemGroupFullName = value; }
        }

        public List<string> ItemSalesRepRefFullName
        {
            get { return m_ItemSalesRepRefFullName; }
            set { m_ItemSalesRepRefFullName = value; }
        }

        public List<string> ItemTxnLineID
        {
            get { return m_ItemTxnLineID; }
            set { m_ItemTxnLineID = value; }
        }

        public List<string> LotNumber
        {
            get { return m_LotNumber; }
            set { m_LotNumber = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public List<string> Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        public List<string> SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        /// <summary>
        /// Kept as the text received; no date parsing or format check happens, so an invalid date
        /// passes through unchanged.
        /// </summary>
        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        /// <summary>
        /// Single value per credit, unlike the line IDs in ExpTxnLineID, ItemTxnLineID and
        /// GroupLineTxnLineID, which hold one entry per line.
        /// </summary>
        public string TxnID
        {
            get { return m_TxnID; }
            set { m_TxnID = value; }
        }

        /// <summary>
        /// A line list matched by index with the other plain-line lists such as Quantity and Cost.
        /// An empty list means no lines were recorded.
        /// </summary>
        public List<string> UOM
        {
            get { return m_UOM; }
            set { m_UOM = value; }
        }

        /// <summary>
        /// Null until set, like the other header fields. Callers that build display text from it
        /// must handle the unset case.
        /// </summary>
        public string VendorRefFullName
        {
            get { return m_VendorRefFullName; }
            set { m_VendorRefFullName = value; }
        }
        #endregion
    }
}
