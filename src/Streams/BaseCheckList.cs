/*
 * Holds the values of one check as protected fields for a subclass to expose. Header values are
 * single strings or nullable decimals. Line values sit in lists created with the object, so a
 * subclass can call Add on them at once. Expense, item and group lines each have their own set of
 * lists, and writing to one set never touches another.
 */
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// The fields behind the properties of CheckList. Line lists start empty.
    /// </summary>
    public class BaseCheckList
    {
        #region Protected Members
        protected string m_AccountRefFullName;
        protected string m_Address1;
        protected string m_Address2;
        protected string m_Address3;
        protected string m_Address4;
        protected string m_Address5;
        /// <summary>
        /// Nullable, so a check with no amount stays null rather than reading as a stated zero.
        /// </summary>
        protected decimal? m_Amount;
        protected decimal? m_AmountInHomeCurrency;
        /// <summary>
        /// Entries are nullable, so a line without a cost can still take its place in the list as
        /// null instead of being dropped or turned into zero.
        /// </summary>
        protected List<decimal?> m_Cost = new List<decimal?>();
        protected string m_CurrencyFullName;
        protected List<string> m_Desc = new List<string>();
        protected decimal? m_ExchangeRate;
        /// <summary>
        /// The Exp lists belong to expense lines and are kept apart from the Item and GroupLine
        /// lists, so counts in one set say nothing about the others.
        /// </summary>
        protected List<string> m_ExpAccountFullName = new List<string>();
        protected List<decimal?> m_ExpAmount = new List<decimal?>();
        protected List<string> m_ExpBillableStatus = new List<string>();
        protected List<string> m_ExpClassFullName = new List<string>();
        protected List<string> m_ExpCustomerFullname = new List<string>();
        protected List<string> m_ExpMemo = new List<string>();
        protected List<string> m_ExpSalesRepRefFullName = new List<string>();
        protected List<string> m_ExpSalesTaxCodeFullName = new List<string>();
        protected List<string> m_ExpTxnLineID = new List<string>();
        /// <summary>
        /// Group-line values get their own lists, separate from the plain item lists further down.
        /// </summary>
        protected List<decimal?> m_GroupLineAmount = new List<decimal?>();
        protected List<string> m_GroupLineBillableStatus = new List<string>();
        protected List<string> m_GroupLineClassName = new List<string>();
        protected List<decimal?> m_GroupLineCost = new List<decimal?>();
        protected List<string> m_GroupLineCustomerFullName = new List<string>();
        protected List<string> m_GroupLineDesc = new List<string>();
        protected List<string> m_GroupLineItemFullName = new List<string>();
        protected List<decimal?> m_GroupLineQuantity = new List<decimal?>();
        protected List<string> m_GroupLineSalesRepRefFullName = new List<string>();
        protected List<string> m_GroupLineSalesTaxCodeFullName = new List<string>();
        protected List<string> m_GroupLineTxnLineID = new List<string>();
        protected List<string> m_GroupLineUOM = new List<string>();
        protected List<string> m_GroupTxnLineId = new List<string>();
        /// <summary>
        /// The only list of plain int, so unlike the decimal? lists an entry here can never be
        /// null.
        /// </summary>
        protected List<int> m_GroupLineCount = new List<int>();
        /// <summary>
        /// Flags are kept as text rather than bool, so the value is held as given and any reader
        /// must parse it.
        /// </summary>
        protected string m_IsTaxIncluded;
        protected string m_IsToBePrinted;
        protected List<decimal?> m_ItemAmount = new List<decimal?>();
        protected List<string> m_ItemBillableStatus = new List<string>();
        protected List<string> m_ItemClassName = new List<string>();
        protected List<string> m_ItemCustomerFullName = new List<string>();
        protected List<string> m_ItemFullName = new List<string>();
        protected List<string> m_ItemSalesRepRefFullName = new List<string>();
        protected List<string> m_ItemSalesTaxCodeFullName = new List<string>();
        protected List<string> m_ItemgroupFullName = new List<string>();
        protected string m_LinkedRefNumber;
        protected string m_LinkedTxnID;
        protected List<string> m_LotNumber = new List<string>();
        protected string m_Memo;
        protected string m_PayeeEntityFullName;
        protected List<decimal?> m_Quantity = new List<decimal?>();
        protected string m_RefNumber;
        protected List<string> m_SerialNumber = new List<string>();
        /// <summary>
        /// Date held as text; nothing here parses or checks its format.
        /// </summary>
        protected string m_TxnDate;
        protected string m_TxnId;
        protected List<string> m_TxnLineID = new List<string>();
        protected List<string> m_UOM = new List<string>();
        #endregion
    }
}
