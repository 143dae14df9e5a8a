/*
 * Holds the values read from one credit-card credit or charge in a QuickBooks reply as plain
 * fields with pass-through properties and no other logic. CreditCardTxnList keeps every value,
 * CreditCardCreditList adds nothing to it, and CreditCardChargeList extends it with custom-field
 * names and values. Every list field is created empty along with the object, so code filling an
 * instance can call Add at once. The getters hand out those same list objects, so adding through a
 * property changes the instance itself. Nothing checks that related lists keep equal lengths, so
 * whoever fills an instance has to add to them in step.
 */
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// The values a CreditCardCreditRet and a CreditCardChargeRet have in common: header values are single
    /// fields; line values are lists with one entry per line, so that one index describes one line across
    /// the lists.
    /// </summary>
    public class CreditCardTxnList
    {
        #region Private Members
        /// <summary>
        /// Header values start as null and stay null unless assigned, so a value that was never set
        /// can be told apart from an empty string or a zero amount.
        /// </summary>
        protected string m_AccountFullName;
        /// <summary>
        /// Nullable so that an absent amount, held as null, is kept apart from a real amount of 0;
        /// arithmetic on it yields null whenever either side is null.
        /// </summary>
        protected decimal? m_Amount;
        protected decimal? m_AmountInHomeCurrency;
        /// <summary>
        /// Each list is created along with the object, so the getter of a fresh instance never
        /// returns null. Only an explicit assignment of null through the setter makes it do so, and
        /// calling Add through the property then throws a NullReferenceException.
        /// </summary>
        protected List<decimal?> m_Cost = new List<decimal?>();
        protected string m_CurrencyFullName;
        protected List<string> m_Desc = new List<string>();
        /// <summary>
        /// Stored as a nullable decimal here, while Estimate keeps its exchange rate as a string,
        /// so code moving a rate between the two types has to convert it.
        /// </summary>
        protected decimal? m_ExchangeRate;
        /// <summary>
        /// The lists starting with Exp go together. To keep one index on one line, a value missing
        /// on a line has to be added as null rather than skipped, or every later entry of that list
        /// shifts onto the wrong line. For example, with three lines where the second has no memo,
        /// ExpMemo must be [m1, null, m3]; adding only [m1, m3] would show the third memo at index
        /// 1, on the second line.
        /// </summary>
        protected List<string> m_ExpAccountfullName = new List<string>();
        protected List<decimal?> m_ExpAmount = new List<decimal?>();
        protected List<string> m_ExpBillableStatus = new List<string>();
        protected List<string> m_ExpClassName = new List<string>();
        protected List<string> m_ExpCustomerFullName = new List<string>();
        protected List<string> m_ExpMemo = new List<string>();
        protected List<string> m_ExpSalesRepRef = new List<string>();
        protected List<string> m_ExpSalesTaxCodefullName = new List<string>();
        protected List<string> m_ExpTxnLineID = new List<string>();
        /// <summary>
        /// The GroupLine lists go together in the same way, but nothing ties their length to the
        /// Exp or Item lists. An index that is valid in one of these sets can be out of range in
        /// another and throw ArgumentOutOfRangeException when read.
        /// </summary>
        protected List<decimal?> m_GroupLineAmount = new List<decimal?>();
        protected List<string> m_GroupLineBillableStatus = new List<string>();
        protected List<string> m_GroupLineClassFullName = new List<string>();
        protected List<decimal?> m_GroupLineCost = new List<decimal?>();
        protected List<string> m_GroupLineCustomerFullName = new List<string>();
        protected List<string> m_GroupLineDesc = new List<string>();
        protected List<string> m_GroupLineItemFullName = new List<string>();
        protected List<decimal?> m_GroupLineQuantity = new List<decimal?>();
        protected List<string> m_GroupLineSalesRepRef = new List<string>();
        protected List<string> m_GroupLineSalesTaxCodeFullName = new List<string>();
        protected List<string> m_GroupLineTxnLineID = new List<string>();
        protected List<string> m_GroupLineUOM = new List<string>();
        protected List<string> m_GroupTxnLineID = new List<string>();
        /// <summary>
        /// A list of plain int, not int?, so unlike the other lists it cannot hold null. A missing
        /// count has to be stored as a number, and 0 would then read the same as a real count of
        /// zero.
        /// </summary>
        protected List<int> m_GroupLineCount = new List<int>();
        /// <summary>
        /// Kept as a string rather than a bool, so this class does no conversion. Any test for true
        /// or false is a string comparison done by the caller, and null means the value was never
        /// set.
        /// </summary>
        protected string m_IsTaxIncluded;
        /// <summary>
        /// The Item lists are another set with their own length. They have to be kept in step the
        /// same way as the Exp lists, with null added where a line lacks a value.
        /// </summary>
        protected List<decimal?> m_ItemAmount = new List<decimal?>();
        protected List<string> m_ItemBillableStatus = new List<string>();
        protected List<string> m_ItemClassFullName = new List<string>();
        protected List<string> m_ItemCustomerFullName = new List<string>();
        protected List<string> m_ItemFullName = new List<string>();
        protected List<string> m_ItemGroupFullName = new List<string>();
        protected List<string> m_ItemSalesRepRef = new List<string>();
        protected List<string> m_ItemSalesTaxCodeFullName = new List<string>();
        protected List<string> m_ItemTxnLineID = new List<string>();
        /// <summary>
        /// LotNumber, Quantity, SerialNumber, UOM, Cost and Desc carry no set prefix, so which
        /// lines their indexes follow is fixed by the code that fills them, not by anything in this
        /// class.
        /// </summary>
        protected List<string> m_LotNumber = new List<string>();
        protected string m_Memo;
        protected string m_PayeeEntityFullName;
        protected List<decimal?> m_Quantity = new List<decimal?>();
        protected string m_RefNumber;
        protected string m_SalesTaxCodeFullName;
        protected List<string> m_SerialNumber = new List<string>();
        /// <summary>
        /// The date is held as text, so no parsing or format check happens here, and sorting by
        /// this field sorts the strings.
        /// </summary>
        protected string m_TxnDate;
        protected string m_TxnID;
        protected List<string> m_UOM = new List<string>();
        #endregion

        #region Properties
        /// <summary>
        /// Every property reads or replaces its field directly, with no validation, conversion or
        /// copying, so going through a property behaves the same as using the field.
        /// </summary>
        public string AccountFullName
        {
            get { return m_AccountFullName; }
            set { m_AccountFullName = value; }
        }

        public decimal? Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        public decimal? AmountInHomeCurrency
        {
            get { return m_AmountInHomeCurrency; }
            set { m_AmountInHomeCurrency = value; }
        }

        /// <summary>
        /// The getter returns the stored list itself, so a caller that adds to the returned list
        /// changes this object. The setter stores the given reference, after which the object and
        /// the caller share one list and a change by either shows in both.
        /// </summary>
        public List<decimal?> Cost
        {
            get { return m_Cost; }
            set { m_Cost = value; }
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

        public decimal? ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        public List<string> ExpAccountfullName
        {
            get { return m_ExpAccountfullName; }
            set { m_ExpAccountfullName = value; }
        }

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

        public List<string> ExpSalesRepRef
        {
            get { return m_ExpSalesRepRef; }
            set { m_ExpSalesRepRef = value; }
        }

        public List<string> ExpSalesTaxCodefullName
        {
            get { return m_ExpSalesTaxCodefullName; }
            set { m_ExpSalesTaxCodefullName = value; }
        }

        public List<string> ExpTxnLineID
        {
            get { return m_ExpTxnLineID; }
            set { m_ExpTxnLineID = value; }
        }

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

        public List<string> GroupLineClassFullName
        {
            get { return m_GroupLineClassFullName; }
            set { m_GroupLineClassFullName = value; }
        }

        public List<decimal?> GroupLineCost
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

        public List<string> GroupLineSalesTaxCodeFullName
        {
            get { return m_GroupLineSalesTaxCodeFullName; }
            set { m_GroupLineSalesTaxCodeFullName = value; }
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
            get { return m_GroupLineCount; }
            set { m_GroupLineCount = value; }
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

        public List<string> ItemGroupFullName
        {
            get { return m_ItemGroupFullName; }
            set { m_ItemGroupFullName = value; }
        }

        public List<string> ItemSalesRepRef
        {
            get { return m_ItemSalesRepRef; }
            set { m_ItemSalesRepRef = value; }
        }

        public List<string> ItemSalesTaxCodeFullName
        {
            get { return m_ItemSalesTaxCodeFullName; }
            set { m_ItemSalesTaxCodeFullName = value; }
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

        public string PayeeEntityFullName
        {
            get { return m_PayeeEntityFullName; }
            set { m_PayeeEntityFullName = value; }
        }

        /// <summary>
        /// Nullable entries let a line without a quantity keep its slot as null; adding 0 instead
        /// would read as a real zero quantity when the lists are walked by index.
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

        public string SalesTaxCodeFullName
        {
            get { return m_SalesTaxCodeFullName; }
            set { m_SalesTaxCodeFullName = value; }
        }

        public List<string> SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        /// <summary>
        /// Null until assigned, and nothing here requires an ID, so an instance can exist and be
        /// passed on without one; code keying on TxnID has to handle null.
        /// </summary>
        public string TxnID
        {
            get { return m_TxnID; }
            set { m_TxnID = value; }
        }

        public List<string> UOM
        {
            get { return m_UOM; }
            set { m_UOM = value; }
        }
        #endregion
    }

    /// <summary>
    /// One CreditCardCreditRet of a QuickBooks reply.
    /// </summary>
    public class CreditCardCreditList : CreditCardTxnList
    {
    }
}
