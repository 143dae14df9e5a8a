/*
 * Holds one invoice's values as plain settable properties with no logic of its own: one piece of
 * code fills an instance and another reads it back. Header values sit in single string or nullable
 * decimal fields, so an absent value stays null instead of becoming zero or empty. Line values sit
 * in lists that start empty with the object. Callers add to them through the getters, because each
 * getter hands out the stored list itself. Lists are matched by position, so entry i of Amount,
 * ItemFullName and Desc stays one line only while every line adds one entry to each list, null
 * where a value is missing.
 */
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// One InvoiceRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class InvoicesList
    {
        #region Private Members
        /// <summary>
        /// Header fields from here on hold one value per invoice and have no initial value, so a
        /// field the reply did not carry stays at its default of null.
        /// </summary>
        protected string m_ARAccountFullName;
        protected string m_Addr1;
        protected string m_Addr2;
        protected string m_Addr3;
        protected string m_Addr4;
        protected string m_Addr5;
        /// <summary>
        /// Per-line amounts, created empty so a caller can add to the list at once without a null
        /// check. Entries are nullable so a line without an amount still takes its place. For two
        /// lines where only the first has 150.00, the list is [150.00, null], and index 1 still
        /// names the second line.
        /// </summary>
        protected List<decimal?> m_Amount = new List<decimal?>();
        /// <summary>
        /// Nullable, so a missing applied amount reads as null, which stays distinct from an
        /// applied amount of 0.
        /// </summary>
        protected decimal? m_AppliedAmount;
        protected decimal? m_BalanceRemaining;
        protected decimal? m_BalanceRemainingInHomeCurrency;
        protected string m_City;
        protected string m_ClassFullName;
        /// <summary>
        /// Per-line class names, kept apart from the single ClassFullName above, which holds one
        /// value for the whole invoice.
        /// </summary>
        protected List<string> m_ClassRefFullName = new List<string>();
        protected string m_Country;
        protected string m_CurrencyFullName;
        protected string m_CustomerFullName;
        protected string m_CustomerListID;
        protected string m_CustomerMsgFullName;
        protected string m_CustomerSalesTaxCodeFullName;
        /// <summary>
        /// DataExtName and DataExtValue are two separate lists. An entry in one is matched to an
        /// entry in the other only by position, so both must grow together for each name to keep
        /// its own value.
        /// </summary>
        protected List<string> m_DataExtName = new List<string>();
        protected List<string> m_DataExtValue = new List<string>();
        protected List<string> m_Desc = new List<string>();
        /// <summary>
        /// Dates here and elsewhere in the class are kept as the text received. Nothing in this
        /// class parses or checks them, so any comparison or sort by date must convert the text
        /// first.
        /// </summary>
        protected string m_DueDate;
        protected decimal? m_ExchangeRate;
        protected string m_FOB;
        /// <summary>
        /// The Group lists are kept apart from the plain line lists such as Amount, and nothing
        /// here ties their counts together. An index into a Group list therefore does not have to
        /// point at the same position in Amount or ItemFullName.
        /// </summary>
        protected List<string> m_GroupDesc = new List<string>();
        /// <summary>
        /// The GroupLine lists form their own set, read together by position. Nothing in the class
        /// links their counts to the plain line lists or to the other Group lists.
        /// </summary>
        protected List<decimal?> m_GroupLineAmount = new List<decimal?>();
        protected List<string> m_GroupLineClassRefFullName = new List<string>();
        protected List<string> m_GroupLineDesc = new List<string>();
        protected List<string> m_GroupLineItemFullName = new List<string>();
        protected List<string> m_GroupLineOverrideUOM = new List<string>();
        protected List<decimal?> m_GroupLineQuantity = new List<decimal?>();
        protected List<decimal?> m_GroupLineRate = new List<decimal?>();
        protected List<string> m_GroupLineSalesTaxCodeFullName = new List<string>();
        protected List<string> m_GroupLineServiceDate = new List<string>();
        protected List<string> m_GroupLineTxnLineID = new List<string>();
        protected List<string> m_GroupLineUOM = new List<string>();
        protected List<decimal?> m_GroupQuantity = new List<decimal?>();
        protected List<string> m_GroupTxnLineID = new List<string>();
        protected List<string> m_GroupUOM = new List<string>();
        /// <summary>
        /// Flags such as this one, IsPaid and IsFinanceCharge are stored as strings rather than
        /// bool. The received text is kept as it is, so a caller that tests a flag must compare
        /// text.
        /// </summary>
        protected string m_ISPending;
        /// <summary>
        /// Site and location lists are per line like the others. A line with no site still needs a
        /// null entry so that later lines keep their own index.
        /// </summary>
        protected List<string> m_InventorySiteLocationRef = new List<string>();
        protected List<string> m_InventorySiteRefFullName = new List<string>();
        protected string m_IsFinanceCharge;
        protected string m_IsPaid;
        protected List<string> m_IsPrintItemsInGroup = new List<string>();
        protected string m_IsTaxIncluded;
        protected string m_IsToBeEmailed;
        protected string m_IsToBePrinted;
        /// <summary>
        /// Item names, one per line. Index i here, in Desc, in Quantity, in Rate and in Amount is
        /// meant to describe the same line.
        /// </summary>
        protected List<string> m_ItemFullName = new List<string>();
        protected List<string> m_ItemGroupFullName = new List<string>();
        protected List<string> m_ItemGroupInventorySite = new List<string>();
        protected List<string> m_ItemGroupInventorySiteLocation = new List<string>();
        /// <summary>
        /// A single sales tax item for the whole invoice, kept apart from the per-line
        /// SalesTaxCodeFullName list.
        /// </summary>
        protected string m_ItemSalesTaxFullName;
        protected List<string> m_LineOther1 = new List<string>();
        protected List<string> m_LineOther2 = new List<string>();
        protected string m_LinkTxnID;
        protected List<string> m_LotNumber = new List<string>();
        protected string m_Memo;
        protected string m_Other;
        protected List<string> m_Other1 = new List<string>();
        protected List<string> m_Other2 = new List<string>();
        protected List<string> m_OverrideUOMFullName = new List<string>();
        protected string m_PONumber;
        protected string m_PostalCode;
        /// <summary>
        /// Quantity and Rate are nullable per line, like Amount. This class never computes Amount
        /// from them, so a quantity of 3 at a rate of 10 does not fill in 30 anywhere.
        /// </summary>
        protected List<decimal?> m_Quantity = new List<decimal?>();
        protected List<decimal?> m_Rate = new List<decimal?>();
        protected string m_RefNumber;
        protected string m_SalesRepFullName;
        protected List<string> m_SalesTaxCodeFullName = new List<string>();
        /// <summary>
        /// Kept as a string while the money values are decimal?. The percentage can't be used in
        /// arithmetic until it is parsed.
        /// </summary>
        protected string m_SalesTaxPercentage;
        protected List<string> m_SerialNumber = new List<string>();
        protected List<string> m_ServiceDate = new List<string>();
        protected string m_ShipAddr2;
        protected string m_ShipAddr3;
        protected string m_ShipAddr4;
        protected string m_ShipAddr5;
        protected string m_ShipCity;
        protected string m_ShipCountry;
        protected string m_ShipDate;
        protected string m_ShipMethodFullName;
        protected string m_ShipPostalCode;
        protected string m_ShipState;
        protected string m_State;
        /// <summary>
        /// Paired by meaning with SuggestedDiscountDate below: the amount is a nullable decimal,
        /// while the date is text.
        /// </summary>
        protected decimal? m_SuggestedDiscountAmount;
        protected string m_SuggestedDiscountDate;
        protected string m_TemplateFullName;
        protected string m_TermsFullName;
        protected string m_TxnDate;
        protected string m_TxnID;
        protected List<string> m_TxnLineID = new List<string>();
        protected string m_TxnNumber;
        protected List<string> m_UOM = new List<string>();
        /// <summary>
        /// First ship address line; the remaining lines are ShipAddr2 to ShipAddr5 above.
        /// </summary>
        protected string m_shipAddr1;
        #endregion

        #region Properties
        public string ARAccountFullName
        {
            get { return m_ARAccountFullName; }
            set { m_ARAccountFullName = value; }
        }

        public string Addr1
        {
            get { return m_Addr1; }
            set { m_Addr1 = value; }
        }

        public string Addr2
        {
            get { return m_Addr2; }
            set { m_Addr2 = value; }
        }

        public string Addr3
        {
            get { return m_Addr3; }
            set { m_Addr3 = value; }
        }

        public string Addr4
        {
            get { return m_Addr4; }
            set { m_Addr4 = value; }
        }

        public string Addr5
        {
            get { return m_Addr5; }
            set { m_Addr5 = value; }
        }

        /// <summary>
        /// The getter returns the stored list itself, not a copy. A caller's Add goes straight into
        /// this invoice's data, and every holder of the same instance sees the change.
        /// </summary>
        public List<decimal?> Amount
        {
            get { return m_Amount; }
            // Assigning replaces the whole list. If null is assigned, a later Add through the
            // getter throws a NullReferenceException instead of starting a new list.
            set { m_Amount = value; }
        }

        /// <summary>
        /// Like the other header properties, a plain pass-through with no checks, so any value,
        /// including a negative one, is stored unchanged.
        /// </summary>
        public decimal? AppliedAmount
        {
            get { return m_AppliedAmount; }
            set { m_AppliedAmount = value; }
        }

        public decimal? BalanceRemaining
        {
            get { return m_BalanceRemaining; }
            set { m_BalanceRemaining = value; }
        }

        /// <summary>
        /// Stored apart from BalanceRemaining, and never derived from it using ExchangeRate. A
        /// balance of 100 with a rate of 1.25 does not fill in 125 here; the caller must set both
        /// values.
        /// </summary>
        public decimal? BalanceRemainingInHomeCurrency
        {
            get { return m_BalanceRemainingInHomeCurrency; }
            set { m_BalanceRemainingInHomeCurrency = value; }
        }

        public string City
        {
            get { return m_City; }
            set { m_City = value; }
        }

        public string ClassFullName
        {
            get { return m_ClassFullName; }
            set { m_ClassFullName = value; }
        }

        public List<string> ClassRefFullName
        {
            get { return m_ClassRefFullName; }
            set { m_ClassRefFullName = value; }
        }

        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }

        public string CurrencyFullName
        {
            get { return m_CurrencyFullName; }
            set { m_CurrencyFullName = value; }
        }

        public string CustomerFullName
        {
            get { return m_CustomerFullName; }
            set { m_CustomerFullName = value; }
        }

        public string CustomerListID
        {
            get { return m_CustomerListID; }
            set { m_CustomerListID = value; }
        }

        public string CustomerMsgFullName
        {
            get { return m_CustomerMsgFullName; }
            set { m_CustomerMsgFullName = value; }
        }

        public string CustomerSalesTaxCodeFullName
        {
            get { return m_CustomerSalesTaxCodeFullName; }
            set { m_CustomerSalesTaxCodeFullName = value; }
        }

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

        public List<decimal?> GroupLineAmount
        {
            get { return m_GroupLineAmount; }
            set { m_GroupLineAmount = value; }
        }

        public List<string> GroupLineClassRefFullName
        {
            get { return m_GroupLineClassRefFullName; }
            set { m_GroupLineClassRefFullName = value; }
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

        public List<string> GroupLineOverrideUOM
        {
            get { return m_GroupLineOverrideUOM; }
            set { m_GroupLineOverrideUOM = value; }
        }

        public List<decimal?> GroupLineQuantity
        {
            get { return m_GroupLineQuantity; }
            set { m_GroupLineQuantity = value; }
        }

        public List<decimal?> GroupLineRate
        {
            get { return m_GroupLineRate; }
            set { m_GroupLineRate = value; }
        }

        public List<string> GroupLineSalesTaxCodeFullName
        {
            get { return m_GroupLineSalesTaxCodeFullName; }
            set { m_GroupLineSalesTaxCodeFullName = value; }
        }

        public List<string> GroupLineServiceDate
        {
            get { return m_GroupLineServiceDate; }
            set { m_GroupLineServiceDate = value; }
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

        public List<decimal?> GroupQuantity
        {
            get { return m_GroupQuantity; }
            set { m_GroupQuantity = value; }
        }

        public List<string> GroupTxnLineID
        {
            get { return m_GroupTxnLineID; }
            set { m_GroupTxnLineID = value; }
        }

        public List<string> GroupUOM
        {
            get { return m_GroupUOM; }
            set { m_GroupUOM = value; }
        }

        public string ISPending
        {
            get { return m_ISPending; }
            set { m_ISPending = value; }
        }

        public List<string> InventorySiteLocationRef
        {
            get { return m_InventorySiteLocationRef; }
            set { m_InventorySiteLocationRef = value; }
        }

        public List<string> InventorySiteRefFullName
        {
            get { return m_InventorySiteRefFullName; }
            set { m_InventorySiteRefFullName = value; }
        }

        public string IsFinanceCharge
        {
            get { return m_IsFinanceCharge; }
            set { m_IsFinanceCharge = value; }
        }

        /// <summary>
        /// Kept apart from BalanceRemaining: nothing here sets one from the other, so a balance of
        /// 0 leaves IsPaid as it was.
        /// </summary>
        public string IsPaid
        {
            get { return m_IsPaid; }
            set { m_IsPaid = value; }
        }

        public List<string> IsPrintItemsInGroup
        {
            get { return m_IsPrintItemsInGroup; }
            set { m_IsPrintItemsInGroup = value; }
        }

        public string IsTaxIncluded
        {
            get { return m_IsTaxIncluded; }
            set { m_IsTaxIncluded = value; }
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

        public List<string> ItemGroupFullName
        {
            get { return m_ItemGroupFullName; }
            set { m_ItemGroupFullName = value; }
        }

        public List<string> ItemGroupInventorySite
        {
            get { return m_ItemGroupInventorySite; }
            set { m_ItemGroupInventorySite = value; }
        }

        public List<string> ItemGroupInventorySiteLocation
        {
            get { return m_ItemGroupInventorySiteLocation; }
            set { m_ItemGroupInventorySiteLocation = value; }
        }

        public string ItemSalesTaxFullName
        {
            get { return m_ItemSalesTaxFullName; }
            set { m_ItemSalesTaxFullName = value; }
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

        public string LinkTxnID
        {
            get { return m_LinkTxnID; }
            set { m_LinkTxnID = value; }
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

        public string Other
        {
            get { return m_Other; }
            set { m_Other = value; }
        }

        public List<string> Other1
        {
            get { return m_Other1; }
            set { m_Other1 = value; }
        }

        public List<string> Other2
        {
            get { return m_Other2; }
            set { m_Other2 = value; }
        }

        public List<string> OverrideUOMFullName
        {
            get { return m_OverrideUOMFullName; }
            set { m_OverrideUOMFullName = value; }
        }

        public string PONumber
        {
            get { return m_PONumber; }
            set { m_PONumber = value; }
        }

        public string PostalCode
        {
            get { return m_PostalCode; }
            set { m_PostalCode = value; }
        }

        public List<decimal?> Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }

        public List<decimal?> Rate
        {
            get { return m_Rate; }
            set { m_Rate = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        public string SalesRepFullName
        {
            get { return m_SalesRepFullName; }
            set { m_SalesRepFullName = value; }
        }

        public List<string> SalesTaxCodeFullName
        {
            get { return m_SalesTaxCodeFullName; }
            set { m_SalesTaxCodeFullName = value; }
        }

        public string SalesTaxPercentage
        {
            get { return m_SalesTaxPercentage; }
            set { m_SalesTaxPercentage = value; }
        }

        public List<string> SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        public List<string> ServiceDate
        {
            get { return m_ServiceDate; }
            set { m_ServiceDate = value; }
        }

        public string ShipAddr2
        {
            get { return m_ShipAddr2; }
            set { m_ShipAddr2 = value; }
        }

        public string ShipAddr3
        {
            get { return m_ShipAddr3; }
            set { m_ShipAddr3 = value; }
        }

        public string ShipAddr4
        {
            get { return m_ShipAddr4; }
            set { m_ShipAddr4 = value; }
        }

        public string ShipAddr5
        {
            get { return m_ShipAddr5; }
            set { m_ShipAddr5 = value; }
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

        public string ShipDate
        {
            get { return m_ShipDate; }
            set { m_ShipDate = value; }
        }

        public string ShipMethodFullName
        {
            get { return m_ShipMethodFullName; }
            set { m_ShipMethodFullName = value; }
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

        public string State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        public decimal? SuggestedDiscountAmount
        {
            get { return m_SuggestedDiscountAmount; }
            set { m_SuggestedDiscountAmount = value; }
        }

        public string SuggestedDiscountDate
        {
            get { return m_SuggestedDiscountDate; }
            set { m_SuggestedDiscountDate = value; }
        }

        public string TemplateFullName
        {
            get { return m_TemplateFullName; }
            set { m_TemplateFullName = value; }
        }

        public string TermsFullName
        {
            get { return m_TermsFullName; }
            set { m_TermsFullName = value; }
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
        /// Line identifiers, one per plain line, kept in the same position order as Amount and
        /// ItemFullName so that a line's ID is found from its index.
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

        public List<string> UOM
        {
            get { return m_UOM; }
            set { m_UOM = value; }
        }

        /// <summary>
        /// Getter and setter for the first ship address line; the property keeps the field's
        /// lower-case name.
        /// </summary>
        public string shipAddr1
        {
            get { return m_shipAddr1; }
            set { m_shipAddr1 = value; }
        }
        #endregion
    }
}
