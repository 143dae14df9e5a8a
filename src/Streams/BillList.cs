/*
 * Carries one bill's values to whatever reads them, with each field exposed by a public property
 * whose getter and setter pass straight through with no checks or conversion. Header values are
 * single strings or nullable decimals. Line values sit in lists that exist from construction, so a
 * reader can call Add on a property right away. Expense, item and group lines each have their own
 * lists. The link fields hold one linked transaction as single values, not as lists.
 */
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// One BillRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class BillList
    {
        #region Private Members
        /// <summary>
        /// Fields are protected, so a subclass can reach them directly without going through the
        /// properties.
        /// </summary>
        protected string m_APAccountRefFullName;
        /// <summary>
        /// A list, unlike the single APAccountRefFullName above it, so it takes one entry per line.
        /// </summary>
        protected List<string> m_AccountRefFullName = new List<string>();
        /// <summary>
        /// Nullable: a bill with no amount due keeps null, which differs from a stated zero.
        /// </summary>
        protected decimal? m_AmountDue;
        protected decimal? m_AmountDueInHomecurrency;
        protected List<decimal?> m_Cost = new List<decimal?>();
        protected string m_CurrencyRefFullName;
        /// <summary>
        /// Names and values sit in two separate lists and are paired only by position. Adding to
        /// one list without the other shifts every later name onto the wrong value.
        /// </summary>
        protected List<string> m_DataExtName = new List<string>();
        protected List<string> m_DataExtValue = new List<string>();
        protected List<string> m_Desc = new List<string>();
        protected string m_DueDate;
        /// <summary>
        /// Nullable, so an absent rate stays null instead of becoming 0 or 1.
        /// </summary>
        protected decimal? m_ExchangeRate;
        /// <summary>
        /// Exp lists hold expense-line values, kept apart from the Item and GroupLine lists.
        /// </summary>
        protected List<decimal?> m_ExpAmount = new List<decimal?>();
        protected List<string> m_ExpBillableStatus = new List<string>();
        protected List<string> m_ExpCustomerRefFullName = new List<string>();
        protected List<string> m_ExpMemo = new List<string>();
        protected List<string> m_ExpSalesRepRef = new List<string>();
        protected List<string> m_ExpSalesTaxFullName = new List<string>();
        protected List<string> m_ExpclassRefFullName = new List<string>();
        /// <summary>
        /// GroupLine lists hold the values of lines inside item groups, separate from the plain
        /// item lists.
        /// </summary>
        protected List<decimal?> m_GroupLineAmount = new List<decimal?>();
        protected List<string> m_GroupLineBillableStatus = new List<string>();
        protected List<string> m_GroupLineClassRefFullName = new List<string>();
        protected List<decimal?> m_GroupLineCost = new List<decimal?>();
        protected List<string> m_GroupLineCustomerRefFullName = new List<string>();
        protected List<string> m_GroupLineDesc = new List<string>();
        protected List<string> m_GroupLineItemRefFullName = new List<string>();
        protected List<decimal?> m_GroupLineQuantity = new List<decimal?>();
        protected List<string> m_GroupLineSalesRepRef = new List<string>();
        protected List<string> m_GroupLineSalesTaxFullName = new List<string>();
        protected List<string> m_GroupLineTxnLineID = new List<string>();
        protected List<string> m_GroupLineUOM = new List<string>();
        /// <summary>
        /// A separate list from GroupLineTxnLineID above, so writing to one does not change the
        /// other.
        /// </summary>
        protected List<string> m_GroupTxnLineID = new List<string>();
        /// <summary>
        /// Plain int entries, so unlike the decimal? lists an absent count cannot be stored as
        /// null.
        /// </summary>
        protected List<int> m_GroupLineCount = new List<int>();
        /// <summary>
        /// Flags are kept as strings, not bool, so the text is stored as given.
        /// </summary>
        protected string m_IsPaid;
        protected string m_IsTaxIncluded;
        protected List<decimal?> m_ItemAmount = new List<decimal?>();
        protected List<string> m_ItemBillableStatus = new List<string>();
        protected List<string> m_ItemClassRefFullName = new List<string>();
        protected List<string> m_ItemCustomerRefFullName = new List<string>();
        protected List<string> m_ItemGroupRefFullName = new List<string>();
        protected List<string> m_ItemRefFullName = new List<string>();
        protected List<string> m_ItemSalesRepRef = new List<string>();
        protected List<string> m_ItemSalesTaxFullName = new List<string>();
        protected List<string> m_ItemTxnLineID = new List<string>();
        /// <summary>
        /// Held as text, unlike the decimal amounts, so it must be parsed before it can be used in
        /// arithmetic.
        /// </summary>
        protected string m_LinkAmount;
        protected string m_LinkRefNumber;
        protected string m_LinkTxnDate;
        protected string m_LinkType;
        /// <summary>
        /// The link fields are single values, so setting one again replaces the earlier value
        /// rather than adding a second link.
        /// </summary>
        protected string m_LinkedTxnID;
        protected List<string> m_LotNumber = new List<string>();
        protected string m_Memo;
        /// <summary>
        /// Nullable like the other header amounts; null means no value was set.
        /// </summary>
        protected decimal? m_OpenAmount;
        protected List<decimal?> m_Quantity = new List<decimal?>();
        protected string m_RefNumber;
        protected string m_SalesTaxCodeRefFullName;
        /// <summary>
        /// Serial and lot numbers are separate lists, each with one entry per line.
        /// </summary>
        protected List<string> m_SerialNumber = new List<string>();
        protected string m_TermsRefFullName;
        protected string m_TxnDate;
        protected string m_TxnID;
        protected List<string> m_TxnLineID = new List<string>();
        protected string m_TxnType;
        protected List<string> m_UOM = new List<string>();
        protected string m_VendorRefFullName;
        #endregion

        #region Properties
        /// <summary>
        /// Pass-through: any text, including null, is stored exactly as given.
        /// </summary>
        public string APAccountRefFullName
        {
            get { return m_APAccountRefFullName; }
            set { m_APAccountRefFullName = value; }
        }

        /// <summary>
        /// The getter hands out the live list, so Add through it changes this bill. The setter
        /// swaps in a whole new list, so a list fetched earlier no longer reflects this bill.
        /// </summary>
        public List<string> AccountRefFullName
        {
            get { return m_AccountRefFullName; }
            set { m_AccountRefFullName = value; }
        }

        /// <summary>
        /// Null when unset. Lifted arithmetic spreads null, so AmountDue null plus 10 gives null,
        /// not 10; test HasValue first.
        /// </summary>
        public decimal? AmountDue
        {
            get { return m_AmountDue; }
            set { m_AmountDue = value; }
        }

        public decimal? AmountDueInHomecurrency
        {
            get { return m_AmountDueInHomecurrency; }
            set { m_AmountDueInHomecurrency = value; }
        }

        /// <summary>
        /// Entries may be null. LINQ Sum over decimal? skips nulls, so the entries 5, null and 3
        /// sum to 8.
        /// </summary>
        public List<decimal?> Cost
        {
            get { return m_Cost; }
            set { m_Cost = value; }
        }

        public string CurrencyRefFullName
        {
            get { return m_CurrencyRefFullName; }
            set { m_CurrencyRefFullName = value; }
        }

        /// <summary>
        /// Pairs with DataExtValue by position, so both lists must grow together.
        /// </summary>
        public List<string> DataExtName
        {
            get { return m_DataExtName; }
            set { m_DataExtName = value; }
        }

        public List<string> DataExtValue
        {
            get { return m_DataExtValue; }
            set { m_DataExtValue = value; }
        }

        public List<string> Desc
        {
            get { return m_Desc; }
            set { m_Desc = value; }
        }

        /// <summary>
        /// Text, not a date, so comparing two due dates compares characters. For example, "10/1"
        /// sorts before "9/1".
        /// </summary>
        public string DueDate
        {
            get { return m_DueDate; }
            set { m_DueDate = value; }
        }

        public decimal? ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        /// <summary>
        /// Expense amounts, nullable per line, kept apart from ItemAmount and GroupLineAmount.
        /// </summary>
        public List<decimal?> ExpAmount
        {
            get { return m_ExpAmount; }
            set { m_ExpAmount = value; }
        }

        public List<string> ExpBillableStatus
        {
            get { return m_ExpBillableStatus; }
            set { m_ExpBillableStatus = value; }
        }

        public List<string> ExpCustomerRefFullName
        {
            get { return m_ExpCustomerRefFullName; }
            set { m_ExpCustomerRefFullName = value; }
        }

        public List<string> ExpMemo
        {
            get { return m_ExpMemo; }
            set { m_ExpMemo = value; }
        }

        public List<string> ExpSalesRepRef
        {
            get { return m_ExpSalesRepRef; }
            set { m_ExpSalesRepRef = value; }
        }

        public List<string> ExpSalesTaxFullName
        {
            get { return m_ExpSalesTaxFullName; }
            set { m_ExpSalesTaxFullName = value; }
        }

        public List<string> ExpclassRefFullName
        {
            get { return m_ExpclassRefFullName; }
            set { m_ExpclassRefFullName = value; }
        }

        /// <summary>
        /// Amounts of group lines; these are not included in ItemAmount, so a total over item lines
        /// alone leaves them out.
        /// </summary>
        public List<decimal?> GroupLineAmount
        {
            get { return m_GroupLineAmount; }
            set { m_GroupLineAmount = value; }
        }

        public List<string> GroupLineBillableStatus
        {
            get { return m_GroupLineBillableStatus; }
            set { m_GroupLineBillableStatus = value; }
        }

        public List<string> GroupLineClassRefFullName
        {
            get { return m_GroupLineClassRefFullName; }
            set { m_GroupLineClassRefFullName = value; }
        }

        public List<decimal?> GroupLineCost
        {
            get { return m_GroupLineCost; }
            set { m_GroupLineCost = value; }
        }

        public List<string> GroupLineCustomerRefFullName
        {
            get { return m_GroupLineCustomerRefFullName; }
            set { m_GroupLineCustomerRefFullName = value; }
        }

        public List<string> GroupLineDesc
        {
            get { return m_GroupLineDesc; }
            set { m_GroupLineDesc = value; }
        }

        public List<string> GroupLineItemRefFullName
        {
            get { return m_GroupLineItemRefFullName; }
            set { m_GroupLineItemRefFullName = value; }
        }

        public List<decimal?> GroupLineQuantity
        {
            get { return m_GroupLineQuantity; }
            set { m_GroupLineQuantity = value; }
        }

        public List<string> GroupLineSalesRepRef
        {
            get { return m_GroupLineSalesRepRef; }
            set { m_GroupLineSalesRepRef = value; }
        }

        public List<string> GroupLineSalesTaxFullName
        {
            get { return m_GroupLineSalesTaxFullName; }
            set { m_GroupLineSalesTaxFullName = value; }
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

        /// <summary>
        /// Ints with no null, so an entry can only be a count, including 0.
        /// </summary>
        public List<int> GroupLineCount
        {
            get { return m_GroupLineCount; }
            set { m_GroupLineCount = value; }
        }

        /// <summary>
        /// Text flag compared as text, so "true" and "True" differ under an ordinal comparison.
        /// </summary>
        public string IsPaid
        {
            get { return m_IsPaid; }
            set { m_IsPaid = value; }
        }

        public string IsTaxIncluded
        {
            get { return m_IsTaxIncluded; }
            set { m_IsTaxIncluded = value; }
        }

        public List<decimal?> ItemAmount
        {
            get { return m_ItemAmount; }
            set { m_ItemAmount = value; }
        }

        public List<string> ItemBillableStatus
        {
            get { return m_ItemBillableStatus; }
            set { m_ItemBillableStatus = value; }
        }

        public List<string> ItemClassRefFullName
        {
            get { return m_ItemClassRefFullName; }
            set { m_ItemClassRefFullName = value; }
        }

        public List<string> ItemCustomerRefFullName
        {
            get { return m_ItemCustomerRefFullName; }
            set { m_ItemCustomerRefFullName = value; }
        }

        public List<string> ItemGroupRefFullName
        {
            get { return m_ItemGroupRefFullName; }
            set { m_ItemGroupRefFullName = value; }
        }

        public List<string> ItemRefFullName
        {
            get { return m_ItemRefFullName; }
            set { m_ItemRefFullName = value; }
        }

        public List<string> ItemSalesRepRef
        {
            get { return m_ItemSalesRepRef; }
            set { m_ItemSalesRepRef = value; }
        }

        public List<string> ItemSalesTaxFullName
        {
            get { return m_ItemSalesTaxFullName; }
            set { m_ItemSalesTaxFullName = value; }
        }

        public List<string> ItemTxnLineID
        {
            get { return m_ItemTxnLineID; }
            set { m_ItemTxnLineID = value; }
        }

        /// <summary>
        /// A string, so adding it to AmountDue first needs decimal parsing, which throws on text
        /// that is not a number.
        /// </summary>
        public string LinkAmount
        {
            get { return m_LinkAmount; }
            set { m_LinkAmount = value; }
        }

        public string LinkRefNumber
        {
            get { return m_LinkRefNumber; }
            set { m_LinkRefNumber = value; }
        }

        public string LinkTxnDate
        {
            get { return m_LinkTxnDate; }
            set { m_LinkTxnDate = value; }
        }

        public string LinkType
        {
            get { return m_LinkType; }
            set { m_LinkType = value; }
        }

        /// <summary>
        /// One linked transaction only; a second assignment overwrites the first.
        /// </summary>
        public string LinkedTxnID
        {
            get { return m_LinkedTxnID; }
            set { m_LinkedTxnID = value; }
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

        /// <summary>
        /// Null when unset, as with AmountDue.
        /// </summary>
        public decimal? OpenAmount
        {
            get { return m_OpenAmount; }
            set { m_OpenAmount = value; }
        }

        /// <summary>
        /// Quantities per item line; null entries keep their place so the positions still line up.
        /// </summary>
        public List<decimal?> Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        public string SalesTaxCodeRefFullName
        {
            get { return m_SalesTaxCodeRefFullName; }
            set { m_SalesTaxCodeRefFullName = value; }
        }

        public List<string> SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        public string TermsRefFullName
        {
            get { return m_TermsRefFullName; }
            set { m_TermsRefFullName = value; }
        }

        /// <summary>
        /// Stored as text with no parsing here.
        /// </summary>
        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        /// <summary>
        /// Plain pass-through; no check that it is set or unique.
        /// </summary>
        public string TxnID
        {
            get { return m_TxnID; }
            set { m_TxnID = value; }
        }

        /// <summary>
        /// Line IDs of item or expense lines as a list, separate from GroupLineTxnLineID and
        /// ItemTxnLineID.
        /// </summary>
        public List<string> TxnLineID
        {
            get { return m_TxnLineID; }
            set { m_TxnLineID = value; }
        }

        public string TxnType
        {
            get { return m_TxnType; }
            set { m_TxnType = value; }
        }

        public List<string> UOM
        {
            get { return m_UOM; }
            set { m_UOM = value; }
        }

        /// <summary>
        /// Last header value, a plain string pass-through like the others.
        /// </summary>
        public string VendorRefFullName
        {
            get { return m_VendorRefFullName; }
            set { m_VendorRefFullName = value; }
        }
        #endregion
    }
}
