/*
 * Holds the values of one item receipt as plain settable properties and does no parsing,
 * validation or other work of its own. Header values are strings, including the totals, the
 * exchange rate and the dates. The single set of LinkedTxn values can hold only one linked
 * transaction. Custom data and each kind of line (expense, item, group, and item lines inside
 * groups) are parallel lists. Every property passes straight through to a protected field, so
 * whatever fills an instance must keep the parallel lists aligned, and readers get the very list
 * objects that were stored.
 */
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// One ItemReceiptRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class ItemReceiptList
    {
        #region Private Members
        /// <summary>
        /// String header fields have no initializer, so each is null until it is set. Because the
        /// fields are protected, a subclass can assign them directly. That has the same effect as
        /// the setters, which add no logic.
        /// </summary>
        protected string m_APAccountRefFullName;
        protected string m_CurrencyRefFullName;
        /// <summary>
        /// DataExtName, DataExtType and DataExtValue form a triple: index i in each of the three
        /// describes one custom field. Nothing here checks that the three lists have the same
        /// length, so an Add to one list must be matched in the other two.
        /// </summary>
        protected List<string> m_DataExtName = new List<string>();
        protected List<string> m_DataExtType = new List<string>();
        protected List<string> m_DataExtValue = new List<string>();
        /// <summary>
        /// The exchange rate is stored as text, not as a number. A blank or non-numeric value is
        /// kept as given, and any conversion is left to the code that reads it.
        /// </summary>
        protected string m_ExchangeRate;
        /// <summary>
        /// Every list field starts as a new empty list, so a fresh instance reports zero lines of
        /// each kind through Count rather than returning null.
        /// </summary>
        protected List<string> m_ExpensesLineAccountRefFullName = new List<string>();
        /// <summary>
        /// A nullable decimal lets a line that has no amount take a null entry. That keeps its
        /// index lined up with the string lists for the same line; leaving out the Add instead
        /// would shift every later line by one.
        /// </summary>
        protected List<decimal?> m_ExpensesLineAmount = new List<decimal?>();
        protected List<string> m_ExpensesLineBillableStatus = new List<string>();
        protected List<string> m_ExpensesLineClassRefFullName = new List<string>();
        protected List<string> m_ExpensesLineCustomerRefFullName = new List<string>();
        /// <summary>
        /// These three lists are tied by index to each other. The class stores nothing that maps an
        /// entry to a particular expense line, so any such link depends on how the code that fills
        /// them orders the entries.
        /// </summary>
        protected List<string> m_ExpensesLineDataExtDataExtName = new List<string>();
        protected List<string> m_ExpensesLineDataExtDataExtType = new List<string>();
        protected List<string> m_ExpensesLineDataExtDataExtValue = new List<string>();
        protected List<string> m_ExpensesLineMemo = new List<string>();
        protected List<string> m_ExpensesLineSalesRepRefFullName = new List<string>();
        /// <summary>
        /// The line ID is the per-line identifier. Like the other expense lists, the entry at index
        /// i belongs to the same expense line as index i in the amount and account lists.
        /// </summary>
        protected List<string> m_ExpensesLineTxnLineID = new List<string>();
        /// <summary>
        /// Kept as the raw string from the reply; no GUID format is checked.
        /// </summary>
        protected string m_ExternalGUID;
        /// <summary>
        /// GroupLine lists describe the group lines themselves, while GroupLineItemLine lists
        /// describe the item lines inside groups. The class holds no link between a group's index
        /// and the indexes of its item lines.
        /// </summary>
        protected List<string> m_GroupLineDesc = new List<string>();
        protected List<string> m_GroupLineItemGroupRefFullName = new List<string>();
        protected List<decimal?> m_GroupLineItemLineAmount = new List<decimal?>();
        protected List<string> m_GroupLineItemLineBillableStatus = new List<string>();
        protected List<string> m_GroupLineItemLineClassRefFullName = new List<string>();
        /// <summary>
        /// Cost, amount and quantity for item lines inside groups are nullable decimals, so a
        /// missing value can still hold its index with null.
        /// </summary>
        protected List<decimal?> m_GroupLineItemLineCost = new List<decimal?>();
        protected List<string> m_GroupLineItemLineCustomerRefFullName = new List<string>();
        protected List<string> m_GroupLineItemLineDataExtDataExtName = new List<string>();
        protected List<string> m_GroupLineItemLineDataExtDataExtType = new List<string>();
        protected List<string> m_GroupLineItemLineDataExtDataExtValue = new List<string>();
        protected List<string> m_GroupLineItemLineDesc = new List<string>();
        protected List<string> m_GroupLineItemLineInventorySiteLocationRefFullName = new List<string>();
        protected List<string> m_GroupLineItemLineItemRefFullName = new List<string>();
        protected List<string> m_GroupLineItemLineLotNumber = new List<string>();
        /// <summary>
        /// This quantity is a nullable decimal, but GroupLineQuantity below is a list of strings.
        /// Code that compares or adds the two needs a conversion.
        /// </summary>
        protected List<decimal?> m_GroupLineItemLineQuantity = new List<decimal?>();
        protected List<string> m_GroupLineItemLineSalesRepRefFullName = new List<string>();
        protected List<string> m_GroupLineItemLineSerialNumber = new List<string>();
        protected List<string> m_GroupLineItemLineTxnLineID = new List<string>();
        protected List<string> m_GroupLineItemLineUOM = new List<string>();
        protected List<string> m_GroupLineItemLineOverrideUOMSetRefFullName = new List<string>();
        protected List<string> m_GroupLineOverrideUOMSetRefFullName = new List<string>();
        /// <summary>
        /// Group line quantities are kept as text, unlike every other quantity list here, which is
        /// a nullable decimal.
        /// </summary>
        protected List<string> m_GroupLineQuantity = new List<string>();
        /// <summary>
        /// Group totals are nullable decimals, so a group with no total can still hold its index
        /// with a null entry.
        /// </summary>
        protected List<decimal?> m_GroupLineTotalAmount = new List<decimal?>();
        protected List<string> m_GroupLineTxnLineID = new List<string>();
        protected List<string> m_GroupLineUnitOfMeasure = new List<string>();
        /// <summary>
        /// Item line lists follow the same index rule as the expense lists. The amount, cost and
        /// quantity entries may be null where a line has no such value.
        /// </summary>
        protected List<decimal?> m_ItemLineAmount = new List<decimal?>();
        protected List<string> m_ItemLineBillableStatus = new List<string>();
        protected List<string> m_ItemLineClassRefFullName = new List<string>();
        protected List<decimal?> m_ItemLineCost = new List<decimal?>();
        protected List<string> m_ItemLineCustomerRefFullName = new List<string>();
        /// <summary>
        /// The custom field lists of item lines are tied by index only to each other, in the same
        /// way as the expense line ones.
        /// </summary>
        protected List<string> m_ItemLineDataExtDataExtName = new List<string>();
        protected List<string> m_ItemLineDataExtDataExtType = new List<string>();
        protected List<string> m_ItemLineDataExtDataExtValue = new List<string>();
        protected List<string> m_ItemLineDesc = new List<string>();
        protected List<string> m_ItemLineInventorySiteLocationRefFullName = new List<string>();
        protected List<string> m_ItemLineItemRefFullName = new List<string>();
        protected List<string> m_ItemLineLotNumber = new List<string>();
        protected List<string> m_ItemLineOverrideUOMSetRefFullName = new List<string>();
        /// <summary>
        /// For example, after two item lines have been added, ItemLineQuantity might hold [3,
        /// null], meaning the second line had no quantity. ItemLineItemRefFullName would then hold
        /// two names at indexes 0 and 1.
        /// </summary>
        protected List<decimal?> m_ItemLineQuantity = new List<decimal?>();
        protected List<string> m_ItemLineSalesRepRefFullName = new List<string>();
        protected List<string> m_ItemLineSerialNumber = new List<string>();
        protected List<string> m_ItemLineTxnLineID = new List<string>();
        protected List<string> m_ItemLineUOM = new List<string>();
        /// <summary>
        /// The liability account is a single header value. No setter cross-checks it against the AP
        /// account or any other field.
        /// </summary>
        protected string m_LiabilityAccountRefFullName;
        /// <summary>
        /// The linked transaction values are single strings rather than lists. Setting them for a
        /// second linked transaction overwrites the first, so an instance keeps only the last one
        /// written.
        /// </summary>
        protected string m_LinkedTxnAmount;
        protected string m_LinkedTxnLinkType;
        protected string m_LinkedTxnRefNumber;
        /// <summary>
        /// The linked transaction date is stored as text in whatever format the caller supplies.
        /// </summary>
        protected string m_LinkedTxnTxnDate;
        protected string m_LinkedTxnTxnID;
        protected string m_LinkedTxnTxnType;
        protected string m_Memo;
        protected string m_RefNumber;
        /// <summary>
        /// Both totals are strings. Summing the line amount lists does not update them, and nothing
        /// checks that they agree with the lines.
        /// </summary>
        protected string m_TotalAmount;
        protected string m_TotalAmountInHomeCurrency;
        /// <summary>
        /// The transaction date is held as text, so no date parsing or range check happens here.
        /// </summary>
        protected string m_TxnDate;
        /// <summary>
        /// The transaction ID and number are kept as separate strings; neither is derived from the
        /// other.
        /// </summary>
        protected string m_TxnID;
        protected string m_TxnNumber;
        /// <summary>
        /// The vendor reference name field keeps this spelling, and the property that exposes it
        /// uses the same spelling.
        /// </summary>
        protected string m_VenderRefFullName;
        #endregion

        #region Properties
        /// <summary>
        /// Each string property simply reads and writes its field. Assigning null or an empty
        /// string is accepted as is.
        /// </summary>
        public string APAccountRefFullName
        {
            get { return m_APAccountRefFullName; }
            set { m_APAccountRefFullName = value; }
        }

        public string CurrencyRefFullName
        {
            get { return m_CurrencyRefFullName; }
            set { m_CurrencyRefFullName = value; }
        }

        /// <summary>
        /// The getter returns the stored list itself, not a copy, so calling Add on the result
        /// changes this instance.
        /// </summary>
        public List<string> DataExtName
        {
            get { return m_DataExtName; }
            // The setter replaces the whole list and accepts null. After a null assignment the
            // getter returns null instead of an empty list, so a reader that calls Count would
            // throw.
            set { m_DataExtName = value; }
        }

        public List<string> DataExtType
        {
            get { return m_DataExtType; }
            set { m_DataExtType = value; }
        }

        public List<string> DataExtValue
        {
            get { return m_DataExtValue; }
            set { m_DataExtValue = value; }
        }

        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        public List<string> ExpensesLineAccountRefFullName
        {
            get { return m_ExpensesLineAccountRefFullName; }
            set { m_ExpensesLineAccountRefFullName = value; }
        }

        /// <summary>
        /// This returns the live list of nullable decimals. A reader summing it must skip or treat
        /// null entries, for example [10.5, null, 4] gives 14.5 when nulls count as zero.
        /// </summary>
        public List<decimal?> ExpensesLineAmount
        {
            get { return m_ExpensesLineAmount; }
            set { m_ExpensesLineAmount = value; }
        }

        public List<string> ExpensesLineBillableStatus
        {
            get { return m_ExpensesLineBillableStatus; }
            set { m_ExpensesLineBillableStatus = value; }
        }

        public List<string> ExpensesLineClassRefFullName
        {
            get { return m_ExpensesLineClassRefFullName; }
            set { m_ExpensesLineClassRefFullName = value; }
        }

        public List<string> ExpensesLineCustomerRefFullName
        {
            get { return m_ExpensesLineCustomerRefFullName; }
            set { m_ExpensesLineCustomerRefFullName = value; }
        }

        public List<string> ExpensesLineDataExtDataExtName
        {
            get { return m_ExpensesLineDataExtDataExtName; }
            set { m_ExpensesLineDataExtDataExtName = value; }
        }

        public List<string> ExpensesLineDataExtDataExtType
        {
            get { return m_ExpensesLineDataExtDataExtType; }
            set { m_ExpensesLineDataExtDataExtType = value; }
        }

        public List<string> ExpensesLineDataExtDataExtValue
        {
            get { return m_ExpensesLineDataExtDataExtValue; }
            set { m_ExpensesLineDataExtDataExtValue = value; }
        }

        public List<string> ExpensesLineMemo
        {
            get { return m_ExpensesLineMemo; }
            set { m_ExpensesLineMemo = value; }
        }

        public List<string> ExpensesLineSalesRepRefFullName
        {
            get { return m_ExpensesLineSalesRepRefFullName; }
            set { m_ExpensesLineSalesRepRefFullName = value; }
        }

        public List<string> ExpensesLineTxnLineID
        {
            get { return m_ExpensesLineTxnLineID; }
            set { m_ExpensesLineTxnLineID = value; }
        }

        public string ExternalGUID
        {
            get { return m_ExternalGUID; }
            set { m_ExternalGUID = value; }
        }

        public List<string> GroupLineDesc
        {
            get { return m_GroupLineDesc; }
            set { m_GroupLineDesc = value; }
        }

        public List<string> GroupLineItemGroupRefFullName
        {
            get { return m_GroupLineItemGroupRefFullName; }
            set { m_GroupLineItemGroupRefFullName = value; }
        }

        /// <summary>
        /// Group item line amounts come back as the same live list object. Replacing it through the
        /// setter breaks any index pairing with the other group item lists unless they are replaced
        /// to match.
        /// </summary>
        public List<decimal?> GroupLineItemLineAmount
        {
            get { return m_GroupLineItemLineAmount; }
            set { m_GroupLineItemLineAmount = value; }
        }

        public List<string> GroupLineItemLineBillableStatus
        {
            get { return m_GroupLineItemLineBillableStatus; }
            set { m_GroupLineItemLineBillableStatus = value; }
        }

        public List<string> GroupLineItemLineClassRefFullName
        {
            get { return m_GroupLineItemLineClassRefFullName; }
            set { m_GroupLineItemLineClassRefFullName = value; }
        }

        public List<decimal?> GroupLineItemLineCost
        {
            get { return m_GroupLineItemLineCost; }
            set { m_GroupLineItemLineCost = value; }
        }

        public List<string> GroupLineItemLineCustomerRefFullName
        {
            get { return m_GroupLineItemLineCustomerRefFullName; }
            set { m_GroupLineItemLineCustomerRefFullName = value; }
        }

        public List<string> GroupLineItemLineDataExtDataExtName
        {
            get { return m_GroupLineItemLineDataExtDataExtName; }
            set { m_GroupLineItemLineDataExtDataExtName = value; }
        }

        public List<string> GroupLineItemLineDataExtDataExtType
        {
            get { return m_GroupLineItemLineDataExtDataExtType; }
            set { m_GroupLineItemLineDataExtDataExtType = value; }
        }

        public List<string> GroupLineItemLineDataExtDataExtValue
        {
            get { return m_GroupLineItemLineDataExtDataExtValue; }
            set { m_GroupLineItemLineDataExtDataExtValue = value; }
        }

        public List<string> GroupLineItemLineDesc
        {
            get { return m_GroupLineItemLineDesc; }
            set { m_GroupLineItemLineDesc = value; }
        }

        public List<string> GroupLineItemLineInventorySiteLocationRefFullName
        {
            get { return m_GroupLineItemLineInventorySiteLocationRefFullName; }
            set { m_GroupLineItemLineInventorySiteLocationRefFullName = value; }
        }

        public List<string> GroupLineItemLineItemRefFullName
        {
            get { return m_GroupLineItemLineItemRefFullName; }
            set { m_GroupLineItemLineItemRefFullName = value; }
        }

        public List<string> GroupLineItemLineLotNumber
        {
            get { return m_GroupLineItemLineLotNumber; }
            set { m_GroupLineItemLineLotNumber = value; }
        }

        public List<decimal?> GroupLineItemLineQuantity
        {
            get { return m_GroupLineItemLineQuantity; }
            set { m_GroupLineItemLineQuantity = value; }
        }

        public List<string> GroupLineItemLineSalesRepRefFullName
        {
            get { return m_GroupLineItemLineSalesRepRefFullName; }
            set { m_GroupLineItemLineSalesRepRefFullName = value; }
        }

        public List<string> GroupLineItemLineSerialNumber
        {
            get { return m_GroupLineItemLineSerialNumber; }
            set { m_GroupLineItemLineSerialNumber = value; }
        }

        public List<string> GroupLineItemLineTxnLineID
        {
            get { return m_GroupLineItemLineTxnLineID; }
            set { m_GroupLineItemLineTxnLineID = value; }
        }

        public List<string> GroupLineItemLineUOM
        {
            get { return m_GroupLineItemLineUOM; }
            set { m_GroupLineItemLineUOM = value; }
        }

        public List<string> GroupLineItemLineOverrideUOMSetRefFullName
        {
            get { return m_GroupLineItemLineOverrideUOMSetRefFullName; }
            set { m_GroupLineItemLineOverrideUOMSetRefFullName = value; }
        }

        public List<string> GroupLineOverrideUOMSetRefFullName
        {
            get { return m_GroupLineOverrideUOMSetRefFullName; }
            set { m_GroupLineOverrideUOMSetRefFullName = value; }
        }

        /// <summary>
        /// The quantities here are strings. A reader expecting numbers must parse each entry and
        /// handle an empty or null one.
        /// </summary>
        public List<string> GroupLineQuantity
        {
            get { return m_GroupLineQuantity; }
            set { m_GroupLineQuantity = value; }
        }

        public List<decimal?> GroupLineTotalAmount
        {
            get { return m_GroupLineTotalAmount; }
            set { m_GroupLineTotalAmount = value; }
        }

        public List<string> GroupLineTxnLineID
        {
            get { return m_GroupLineTxnLineID; }
            set { m_GroupLineTxnLineID = value; }
        }

        public List<string> GroupLineUnitOfMeasure
        {
            get { return m_GroupLineUnitOfMeasure; }
            set { m_GroupLineUnitOfMeasure = value; }
        }

        /// <summary>
        /// The item line amount list is shared by reference like the others. Clearing it through
        /// the getter removes the amounts for all item lines at once, while the other item lists
        /// keep their entries.
        /// </summary>
        public List<decimal?> ItemLineAmount
        {
            get { return m_ItemLineAmount; }
            set { m_ItemLineAmount = value; }
        }

        public List<string> ItemLineBillableStatus
        {
            get { return m_ItemLineBillableStatus; }
            set { m_ItemLineBillableStatus = value; }
        }

        public List<string> ItemLineClassRefFullName
        {
            get { return m_ItemLineClassRefFullName; }
            set { m_ItemLineClassRefFullName = value; }
        }

        public List<decimal?> ItemLineCost
        {
            get { return m_ItemLineCost; }
            set { m_ItemLineCost = value; }
        }

        public List<string> ItemLineCustomerRefFullName
        {
            get { return m_ItemLineCustomerRefFullName; }
            set { m_ItemLineCustomerRefFullName = value; }
        }

        public List<string> ItemLineDataExtDataExtName
        {
            get { return m_ItemLineDataExtDataExtName; }
            set { m_ItemLineDataExtDataExtName = value; }
        }

        public List<string> ItemLineDataExtDataExtType
        {
            get { return m_ItemLineDataExtDataExtType; }
            set { m_ItemLineDataExtDataExtType = value; }
        }

        public List<string> ItemLineDataExtDataExtValue
        {
            get { return m_ItemLineDataExtDataExtValue; }
            set { m_ItemLineDataExtDataExtValue = value; }
        }

        public List<string> ItemLineDesc
        {
            get { return m_ItemLineDesc; }
            set { m_ItemLineDesc = value; }
        }

        public List<string> ItemLineInventorySiteLocationRefFullName
        {
            get { return m_ItemLineInventorySiteLocationRefFullName; }
            set { m_ItemLineInventorySiteLocationRefFullName = value; }
        }

        public List<string> ItemLineItemRefFullName
        {
            get { return m_ItemLineItemRefFullName; }
            set { m_ItemLineItemRefFullName = value; }
        }

        public List<string> ItemLineLotNumber
        {
            get { return m_ItemLineLotNumber; }
            set { m_ItemLineLotNumber = value; }
        }

        public List<string> ItemLineOverrideUOMSetRefFullName
        {
            get { return m_ItemLineOverrideUOMSetRefFullName; }
            set { m_ItemLineOverrideUOMSetRefFullName = value; }
        }

        /// <summary>
        /// Item quantities are nullable decimals. The index pairs them with ItemLineItemRefFullName
        /// and ItemLineUOM for the same line.
        /// </summary>
        public List<decimal?> ItemLineQuantity
        {
            get { return m_ItemLineQuantity; }
            set { m_ItemLineQuantity = value; }
        }

        public List<string> ItemLineSalesRepRefFullName
        {
            get { return m_ItemLineSalesRepRefFullName; }
            set { m_ItemLineSalesRepRefFullName = value; }
        }

        public List<string> ItemLineSerialNumber
        {
            get { return m_ItemLineSerialNumber; }
            set { m_ItemLineSerialNumber = value; }
        }

        public List<string> ItemLineTxnLineID
        {
            get { return m_ItemLineTxnLineID; }
            set { m_ItemLineTxnLineID = value; }
        }

        public List<string> ItemLineUOM
        {
            get { return m_ItemLineUOM; }
            set { m_ItemLineUOM = value; }
        }

        /// <summary>
        /// The string header properties below, like the ones above, hold no logic; the value read
        /// back is exactly the value last assigned.
        /// </summary>
        public string LiabilityAccountRefFullName
        {
            get { return m_LiabilityAccountRefFullName; }
            set { m_LiabilityAccountRefFullName = value; }
        }

        /// <summary>
        /// The linked transaction amount is text. Converting it to a number is left to the reader,
        /// as with TotalAmount.
        /// </summary>
        public string LinkedTxnAmount
        {
            get { return m_LinkedTxnAmount; }
            set { m_LinkedTxnAmount = value; }
        }

        public string LinkedTxnLinkType
        {
            get { return m_LinkedTxnLinkType; }
            set { m_LinkedTxnLinkType = value; }
        }

        public string LinkedTxnRefNumber
        {
            get { return m_LinkedTxnRefNumber; }
            set { m_LinkedTxnRefNumber = value; }
        }

        public string LinkedTxnTxnDate
        {
            get { return m_LinkedTxnTxnDate; }
            set { m_LinkedTxnTxnDate = value; }
        }

        public string LinkedTxnTxnID
        {
            get { return m_LinkedTxnTxnID; }
            set { m_LinkedTxnTxnID = value; }
        }

        public string LinkedTxnTxnType
        {
            get { return m_LinkedTxnTxnType; }
            set { m_LinkedTxnTxnType = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        /// <summary>
        /// TotalAmount returns the stored string unchanged. An empty or null value is passed back
        /// as is rather than being treated as zero.
        /// </summary>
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

        /// <summary>
        /// The date is returned exactly as stored, without normalizing its format.
        /// </summary>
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

        public string TxnNumber
        {
            get { return m_TxnNumber; }
            set { m_TxnNumber = value; }
        }

        /// <summary>
        /// The property keeps the same spelling as its field, so code that refers to it must use
        /// this exact name.
        /// </summary>
        public string VenderRefFullName
        {
            get { return m_VenderRefFullName; }
            set { m_VenderRefFullName = value; }
        }
        #endregion
    }
}
