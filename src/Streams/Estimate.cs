/*
 * Holds one estimate read from a QuickBooks reply as a plain data object made only of fields and
 * pass-through properties. Most header values are strings, a few are nullable numbers such as
 * Amount and TxnNumber, and custom fields, line values and line IDs are lists created empty along
 * with the object. The line lists fall into sets by prefix (EstLine, EstLineGroup and
 * EstGroupLine), and each set has to be filled in step so that one index stays on one line, since
 * the class never compares lengths. Getters hand out the stored lists themselves, so code filling
 * an estimate adds to them in place.
 */
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// One EstimateRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class Estimate
    {
        #region Private Members
        /// <summary>
        /// The only header amount held as a number. SubTotal, SalesTaxTotal, TotalAmount,
        /// TotalAmountInHomeCurrency and ExchangeRate are strings, so summing or comparing them
        /// with this one needs a parse first. Null here means no amount was assigned, which is not
        /// the same as 0.
        /// </summary>
        protected decimal? m_Amount;
        /// <summary>
        /// The five numbered address lines and the five numbered block lines are ten separate
        /// fields. Nothing links BillAddress1 to BillAddressBlock1, so setting one leaves the other
        /// as it was.
        /// </summary>
        protected string m_BillAddress1;
        protected string m_BillAddress2;
        protected string m_BillAddress3;
        protected string m_BillAddress4;
        protected string m_BillAddress5;
        protected string m_BillAddressBlock1;
        protected string m_BillAddressBlock2;
        protected string m_BillAddressBlock3;
        protected string m_BillAddressBlock4;
        protected string m_BillAddressBlock5;
        /// <summary>
        /// Each address part is independent and null until assigned, so an estimate can carry a
        /// city and state with no street lines, and a reader has to check each part.
        /// </summary>
        protected string m_BillCity;
        protected string m_BillCountry;
        protected string m_BillNote;
        protected string m_BillPostalCode;
        protected string m_BillState;
        protected string m_ClassRefFullName;
        protected string m_CurrencyRefFullName;
        protected string m_CustomerListId;
        protected string m_CustomerMsgRefFullName;
        protected string m_CustomerRefFullName;
        protected string m_CustomerSalesTaxCodeRefFullName;
        /// <summary>
        /// Custom-field names and values are two lists that pair by index: the name at index i
        /// belongs with the value at index i. For example, with names [A, B] and values [x, y],
        /// field B has value y. If no value is added for A, the values list is [y], A then reads y,
        /// and reading B's value at index 1 throws.
        /// </summary>
        protected List<string> m_DataExtName = new List<string>();
        /// <summary>
        /// A single string, not a list, so it holds one value for the whole estimate however many
        /// custom fields the two lists carry; each assignment replaces the last.
        /// </summary>
        protected string m_DataExtType;
        protected List<string> m_DataExtValue = new List<string>();
        /// <summary>
        /// Dates and times here are stored as text exactly as assigned, with no parsing or format
        /// check, so this class cannot reject a malformed date.
        /// </summary>
        protected string m_DueDate;
        protected string m_EditSequence;
        /// <summary>
        /// The EstGroupLine lists form one set, and its length is independent of the EstLine and
        /// EstLineGroup sets. An index that is valid in one set can be past the end of another and
        /// throw ArgumentOutOfRangeException when read.
        /// </summary>
        protected List<decimal?> m_EstGroupLineAmount = new List<decimal?>();
        protected List<string> m_EstGroupLineClassRefFullName = new List<string>();
        protected List<string> m_EstGroupLineDescription = new List<string>();
        protected List<string> m_EstGroupLineInventorySiteRefFullName = new List<string>();
        protected List<string> m_EstGroupLineItemRefFullName = new List<string>();
        /// <summary>
        /// Rate and percent are two separate lists, and nothing here derives one from the other, so
        /// each holds only what was added to it for a line.
        /// </summary>
        protected List<decimal?> m_EstGroupLineMarkUpRate = new List<decimal?>();
        protected List<decimal?> m_EstGroupLineMarkUpRatePercent = new List<decimal?>();
        protected List<string> m_EstGroupLineOther1 = new List<string>();
        protected List<string> m_EstGroupLineOther2 = new List<string>();
        protected List<string> m_EstGroupLineOverrideUOMSetRefFullName = new List<string>();
        /// <summary>
        /// Nullable entries let a line without a quantity keep its slot as null; adding 0 instead
        /// would read as a real zero quantity when the set is walked by index.
        /// </summary>
        protected List<decimal?> m_EstGroupLineQuantity = new List<decimal?>();
        protected List<decimal?> m_EstGroupLineRate = new List<decimal?>();
        protected List<string> m_EstGroupLineSalesTaxCodeRefFullName = new List<string>();
        protected List<string> m_EstGroupLineTxnLineID = new List<string>();
        protected List<string> m_EstGroupLineUOM = new List<string>();
        /// <summary>
        /// The EstLine lists form the set for plain lines, and to keep alignment a value missing on
        /// a line is added as null rather than skipped. For example, for three lines where only the
        /// first and third carry a rate, EstLineRate must be [r1, null, r3]. Adding only [r1, r3]
        /// puts the third line's rate on the second line and leaves index 2 out of range.
        /// </summary>
        protected List<decimal?> m_EstLineAmount = new List<decimal?>();
        protected List<string> m_EstLineClassRefFullName = new List<string>();
        protected List<string> m_EstLineDescription = new List<string>();
        /// <summary>
        /// The EstLineGroup lists form a third set with its own length, kept in step the same way,
        /// with an entry missing on a group line added as null where the list type allows it.
        /// </summary>
        protected List<string> m_EstLineGroupDesc = new List<string>();
        /// <summary>
        /// bool? lets each group line record yes, no or not given. A missing flag stays
        /// distinguishable only if it is added as null, since false reads as an explicit no.
        /// </summary>
        protected List<bool?> m_EstLineGroupIsPrintItemInGroup = new List<bool?>();
        protected List<string> m_EstLineGroupItemRefFullName = new List<string>();
        protected List<string> m_EstLineGroupOverrideUOMSiteRefFullName = new List<string>();
        protected List<decimal?> m_EstLineGroupQuantity = new List<decimal?>();
        /// <summary>
        /// A nullable decimal for each group line, while the header TotalAmount is a string, so
        /// comparing a group total with the header total needs a parse of the header value first.
        /// </summary>
        protected List<decimal?> m_EstLineGroupTotalAmount = new List<decimal?>();
        protected List<string> m_EstLineGroupTxnLineID = new List<string>();
        protected List<string> m_EstLineGroupUOM = new List<string>();
        protected List<string> m_EstLineInventorySiteRefFullName = new List<string>();
        protected List<string> m_EstLineItemRefFullName = new List<string>();
        protected List<decimal?> m_EstLineMarkUpRate = new List<decimal?>();
        protected List<decimal?> m_EstLineMarkUpRatePercent = new List<decimal?>();
        protected List<string> m_EstLineOther1 = new List<string>();
        protected List<string> m_EstLineOther2 = new List<string>();
        protected List<string> m_EstLineOverrideUOMSetRefFullName = new List<string>();
        protected List<decimal?> m_EstLineQuantity = new List<decimal?>();
        protected List<decimal?> m_EstLineRate = new List<decimal?>();
        protected List<string> m_EstLineSalesTaxCodeRefFullName = new List<string>();
        protected List<string> m_EstLineUOM = new List<string>();
        /// <summary>
        /// Text here, unlike the nullable decimal exchange rate of the credit-card classes, so code
        /// moving a rate between the two has to parse or format it.
        /// </summary>
        protected string m_ExchangeRate;
        protected string m_ExtName;
        protected string m_ExternalGIUD;
        protected string m_FOB;
        /// <summary>
        /// A list with no set prefix, so which lines its indexes follow is fixed by the code that
        /// fills it, not by anything in this class.
        /// </summary>
        protected List<string> m_InventorySiteLocationRef = new List<string>();
        /// <summary>
        /// Flags such as IsActive, IsTaxIncluded and IsToBeEmailed are strings, so this class does
        /// no conversion. A true or false test is a string comparison done by the caller, and null
        /// means the flag was never set.
        /// </summary>
        protected string m_IsActive;
        protected string m_IsTaxIncluded;
        protected string m_IsToBeEmailed;
        protected string m_ItemSalesTaxRefFullName;
        /// <summary>
        /// The linked-transaction values are single strings, so an estimate holds at most one
        /// linked transaction and a second assignment replaces the first. Nothing ties the four
        /// fields together, so they match only if they are all assigned from the same link.
        /// </summary>
        protected string m_LinkType;
        protected string m_LinkedTxnDate;
        protected string m_LinkedTxnID;
        protected string m_LinkedTxnRefNumber;
        protected string m_Memo;
        protected string m_Other;
        protected string m_OwnerId;
        protected string m_PONumber;
        protected string m_RefNumber;
        protected string m_SalesRepRefFullName;
        /// <summary>
        /// Kept as text with no range check, so a caller computing tax from it has to parse it
        /// first and handle null when it was never set.
        /// </summary>
        protected string m_SalesTaxPercentage;
        protected string m_SalesTaxTotal;
        /// <summary>
        /// The ship address fields match the bill address ones but carry their own names for city,
        /// state, country, note and postal code. The two sets are independent, so copying one
        /// address to the other means assigning each field.
        /// </summary>
        protected string m_ShipAddress1;
        protected string m_ShipAddress2;
        protected string m_ShipAddress3;
        protected string m_ShipAddress4;
        protected string m_ShipAddress5;
        protected string m_ShipAddressBlock1;
        protected string m_ShipAddressBlock2;
        protected string m_ShipAddressBlock3;
        protected string m_ShipAddressBlock4;
        protected string m_ShipAddressBlock5;
        protected string m_ShipAddressCity;
        protected string m_ShipAddressCountry;
        protected string m_ShipAddressNote;
        protected string m_ShipAddressPostalCode;
        protected string m_ShipAddressState;
        /// <summary>
        /// SubTotal, SalesTaxTotal and TotalAmount are strings with no relation enforced between
        /// them, so nothing here checks that the subtotal plus tax equals the total.
        /// </summary>
        protected string m_SubTotal;
        protected string m_TemplateRefFullName;
        protected string m_TermsRefFullName;
        /// <summary>
        /// Kept as text, so ordering estimates by this field orders the strings, which matches time
        /// order only when every value uses the same fixed-width format.
        /// </summary>
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected string m_TotalAmount;
        protected string m_TotalAmountInHomeCurrency;
        protected string m_TxnDate;
        protected string m_TxnID;
        /// <summary>
        /// A list with no set prefix, separate from EstLineGroupTxnLineID and
        /// EstGroupLineTxnLineID, so which lines it indexes is fixed by the code that fills it.
        /// </summary>
        protected List<string> m_TxnLineID = new List<string>();
        /// <summary>
        /// Nullable, so an estimate without a number holds null rather than 0, and a real number 0
        /// stays distinguishable from a missing one.
        /// </summary>
        protected int? m_TxnNumber;
        protected string m_TxnType;
        #endregion

        #region Properties
        /// <summary>
        /// Every property reads or replaces its field directly, with no validation, conversion or
        /// copying, so going through a property behaves the same as using the field.
        /// </summary>
        public decimal? Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        public string BillAddress1
        {
            get { return m_BillAddress1; }
            set { m_BillAddress1 = value; }
        }

        public string BillAddress2
        {
            get { return m_BillAddress2; }
            set { m_BillAddress2 = value; }
        }

        public string BillAddress3
        {
            get { return m_BillAddress3; }
            set { m_BillAddress3 = value; }
        }

        public string BillAddress4
        {
            get { return m_BillAddress4; }
            set { m_BillAddress4 = value; }
        }

        public string BillAddress5
        {
            get { return m_BillAddress5; }
            set { m_BillAddress5 = value; }
        }

        public string BillAddressBlock1
        {
            get { return m_BillAddressBlock1; }
            set { m_BillAddressBlock1 = value; }
        }

        public string BillAddressBlock2
        {
            get { return m_BillAddressBlock2; }
            set { m_BillAddressBlock2 = value; }
        }

        public string BillAddressBlock3
        {
            get { return m_BillAddressBlock3; }
            set { m_BillAddressBlock3 = value; }
        }

        public string BillAddressBlock4
        {
            get { return m_BillAddressBlock4; }
            set { m_BillAddressBlock4 = value; }
        }

        public string BillAddressBlock5
        {
            get { return m_BillAddressBlock5; }
            set { m_BillAddressBlock5 = value; }
        }

        public string BillCity
        {
            get { return m_BillCity; }
            set { m_BillCity = value; }
        }

        public string BillCountry
        {
            get { return m_BillCountry; }
            set { m_BillCountry = value; }
        }

        public string BillNote
        {
            get { return m_BillNote; }
            set { m_BillNote = value; }
        }

        public string BillPostalCode
        {
            get { return m_BillPostalCode; }
            set { m_BillPostalCode = value; }
        }

        public string BillState
        {
            get { return m_BillState; }
            set { m_BillState = value; }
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

        public string CustomerListId
        {
            get { return m_CustomerListId; }
            set { m_CustomerListId = value; }
        }

        public string CustomerMsgRefFullName
        {
            get { return m_CustomerMsgRefFullName; }
            set { m_CustomerMsgRefFullName = value; }
        }

        public string CustomerRefFullName
        {
            get { return m_CustomerRefFullName; }
            set { m_CustomerRefFullName = value; }
        }

        public string CustomerSalesTaxCodeRefFullName
        {
            get { return m_CustomerSalesTaxCodeRefFullName; }
            set { m_CustomerSalesTaxCodeRefFullName = value; }
        }

        /// <summary>
        /// Returns the stored list, so a name added through this property changes the estimate
        /// itself. The matching value has to be added to DataExtValue at the same time to keep the
        /// pairs aligned.
        /// </summary>
        public List<string> DataExtName
        {
            get { return m_DataExtName; }
            set { m_DataExtName = value; }
        }

        public string DataExtType
        {
            get { return m_DataExtType; }
            set { m_DataExtType = value; }
        }

        public List<string> DataExtValue
        {
            get { return m_DataExtValue; }
            set { m_DataExtValue = value; }
        }

        public string DueDate
        {
            get { return m_DueDate; }
            set { m_DueDate = value; }
        }

        public string EditSequence
        {
            get { return m_EditSequence; }
            set { m_EditSequence = value; }
        }

        /// <summary>
        /// The setter keeps the given list reference, so later changes the caller makes to that
        /// list show here too. Assigning null makes later reads return null, and Add through the
        /// property then throws a NullReferenceException.
        /// </summary>
        public List<decimal?> EstGroupLineAmount
        {
            get { return m_EstGroupLineAmount; }
            set { m_EstGroupLineAmount = value; }
        }

        public List<string> EstGroupLineClassRefFullName
        {
            get { return m_EstGroupLineClassRefFullName; }
            set { m_EstGroupLineClassRefFullName = value; }
        }

        public List<string> EstGroupLineDescription
        {
            get { return m_EstGroupLineDescription; }
            set { m_EstGroupLineDescription = value; }
        }

        public List<string> EstGroupLineInventorySiteRefFullName
        {
            get { return m_EstGroupLineInventorySiteRefFullName; }
            set { m_EstGroupLineInventorySiteRefFullName = value; }
        }

        public List<string> EstGroupLineItemRefFullName
        {
            get { return m_EstGroupLineItemRefFullName; }
            set { m_EstGroupLineItemRefFullName = value; }
        }

        public List<decimal?> EstGroupLineMarkUpRate
        {
            get { return m_EstGroupLineMarkUpRate; }
            set { m_EstGroupLineMarkUpRate = value; }
        }

        public List<decimal?> EstGroupLineMarkUpRatePercent
        {
            get { return m_EstGroupLineMarkUpRatePercent; }
            set { m_EstGroupLineMarkUpRatePercent = value; }
        }

        public List<string> EstGroupLineOther1
        {
            get { return m_EstGroupLineOther1; }
            set { m_EstGroupLineOther1 = value; }
        }

        public List<string> EstGroupLineOther2
        {
            get { return m_EstGroupLineOther2; }
            set { m_EstGroupLineOther2 = value; }
        }

        public List<string> EstGroupLineOverrideUOMSetRefFullName
        {
            get { return m_EstGroupLineOverrideUOMSetRefFullName; }
            set { m_EstGroupLineOverrideUOMSetRefFullName = value; }
        }

        public List<decimal?> EstGroupLineQuantity
        {
            get { return m_EstGroupLineQuantity; }
            set { m_EstGroupLineQuantity = value; }
        }

        public List<decimal?> EstGroupLineRate
        {
            get { return m_EstGroupLineRate; }
            set { m_EstGroupLineRate = value; }
        }

        public List<string> EstGroupLineSalesTaxCodeRefFullName
        {
            get { return m_EstGroupLineSalesTaxCodeRefFullName; }
            set { m_EstGroupLineSalesTaxCodeRefFullName = value; }
        }

        public List<string> EstGroupLineTxnLineID
        {
            get { return m_EstGroupLineTxnLineID; }
            set { m_EstGroupLineTxnLineID = value; }
        }

        public List<string> EstGroupLineUOM
        {
            get { return m_EstGroupLineUOM; }
            set { m_EstGroupLineUOM = value; }
        }

        public List<decimal?> EstLineAmount
        {
            get { return m_EstLineAmount; }
            set { m_EstLineAmount = value; }
        }

        public List<string> EstLineClassRefFullName
        {
            get { return m_EstLineClassRefFullName; }
            set { m_EstLineClassRefFullName = value; }
        }

        public List<string> EstLineDescription
        {
            get { return m_EstLineDescription; }
            set { m_EstLineDescription = value; }
        }

        public List<string> EstLineGroupDesc
        {
            get { return m_EstLineGroupDesc; }
            set { m_EstLineGroupDesc = value; }
        }

        /// <summary>
        /// Entries are read back as bool?, so a caller testing a flag has to handle null, for
        /// example with GetValueOrDefault, which turns null into false.
        /// </summary>
        public List<bool?> EstLineGroupIsPrintItemInGroup
        {
            get { return m_EstLineGroupIsPrintItemInGroup; }
            set { m_EstLineGroupIsPrintItemInGroup = value; }
        }

        public List<string> EstLineGroupItemRefFullName
        {
            get { return m_EstLineGroupItemRefFullName; }
            set { m_EstLineGroupItemRefFullName = value; }
        }

        public List<string> EstLineGroupOverrideUOMSiteRefFullName
        {
            get { return m_EstLineGroupOverrideUOMSiteRefFullName; }
            set { m_EstLineGroupOverrideUOMSiteRefFullName = value; }
        }

        public List<decimal?> EstLineGroupQuantity
        {
            get { return m_EstLineGroupQuantity; }
            set { m_EstLineGroupQuantity = value; }
        }

        public List<decimal?> EstLineGroupTotalAmount
        {
            get { return m_EstLineGroupTotalAmount; }
            set { m_EstLineGroupTotalAmount = value; }
        }

        public List<string> EstLineGroupTxnLineID
        {
            get { return m_EstLineGroupTxnLineID; }
            set { m_EstLineGroupTxnLineID = value; }
        }

        public List<string> EstLineGroupUOM
        {
            get { return m_EstLineGroupUOM; }
            set { m_EstLineGroupUOM = value; }
        }

        public List<string> EstLineInventorySiteRefFullName
        {
            get { return m_EstLineInventorySiteRefFullName; }
            set { m_EstLineInventorySiteRefFullName = value; }
        }

        public List<string> EstLineItemRefFullName
        {
            get { return m_EstLineItemRefFullName; }
            set { m_EstLineItemRefFullName = value; }
        }

        public List<decimal?> EstLineMarkUpRate
        {
            get { return m_EstLineMarkUpRate; }
            set { m_EstLineMarkUpRate = value; }
        }

        public List<decimal?> EstLineMarkUpRatePercent
        {
            get { return m_EstLineMarkUpRatePercent; }
            set { m_EstLineMarkUpRatePercent = value; }
        }

        public List<string> EstLineOther1
        {
            get { return m_EstLineOther1; }
            set { m_EstLineOther1 = value; }
        }

        public List<string> EstLineOther2
        {
            get { return m_EstLineOther2; }
            set { m_EstLineOther2 = value; }
        }

        public List<string> EstLineOverrideUOMSetRefFullName
        {
            get { return m_EstLineOverrideUOMSetRefFullName; }
            set { m_EstLineOverrideUOMSetRefFullName = value; }
        }

        public List<decimal?> EstLineQuantity
        {
            get { return m_EstLineQuantity; }
            set { m_EstLineQuantity = value; }
        }

        public List<decimal?> EstLineRate
        {
            get { return m_EstLineRate; }
            set { m_EstLineRate = value; }
        }

        public List<string> EstLineSalesTaxCodeRefFullName
        {
            get { return m_EstLineSalesTaxCodeRefFullName; }
            set { m_EstLineSalesTaxCodeRefFullName = value; }
        }

        public List<string> EstLineUOM
        {
            get { return m_EstLineUOM; }
            set { m_EstLineUOM = value; }
        }

        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        public string ExtName
        {
            get { return m_ExtName; }
            set { m_ExtName = value; }
        }

        public string ExternalGIUD
        {
            get { return m_ExternalGIUD; }
            set { m_ExternalGIUD = value; }
        }

        public string FOB
        {
            get { return m_FOB; }
            set { m_FOB = value; }
        }

        public List<string> InventorySiteLocationRef
        {
            get { return m_InventorySiteLocationRef; }
            set { m_InventorySiteLocationRef = value; }
        }

        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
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

        public string ItemSalesTaxRefFullName
        {
            get { return m_ItemSalesTaxRefFullName; }
            set { m_ItemSalesTaxRefFullName = value; }
        }

        public string LinkType
        {
            get { return m_LinkType; }
            set { m_LinkType = value; }
        }

        public string LinkedTxnDate
        {
            get { return m_LinkedTxnDate; }
            set { m_LinkedTxnDate = value; }
        }

        public string LinkedTxnID
        {
            get { return m_LinkedTxnID; }
            set { m_LinkedTxnID = value; }
        }

        public string LinkedTxnRefNumber
        {
            get { return m_LinkedTxnRefNumber; }
            set { m_LinkedTxnRefNumber = value; }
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

        public string OwnerId
        {
            get { return m_OwnerId; }
            set { m_OwnerId = value; }
        }

        public string PONumber
        {
            get { return m_PONumber; }
            set { m_PONumber = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        public string SalesRepRefFullName
        {
            get { return m_SalesRepRefFullName; }
            set { m_SalesRepRefFullName = value; }
        }

        public string SalesTaxPercentage
        {
            get { return m_SalesTaxPercentage; }
            set { m_SalesTaxPercentage = value; }
        }

        public string SalesTaxTotal
        {
            get { return m_SalesTaxTotal; }
            set { m_SalesTaxTotal = value; }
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

        public string ShipAddress4
        {
            get { return m_ShipAddress4; }
            set { m_ShipAddress4 = value; }
        }

        public string ShipAddress5
        {
            get { return m_ShipAddress5; }
            set { m_ShipAddress5 = value; }
        }

        public string ShipAddressBlock1
        {
            get { return m_ShipAddressBlock1; }
            set { m_ShipAddressBlock1 = value; }
        }

        public string ShipAddressBlock2
        {
            get { return m_ShipAddressBlock2; }
            set { m_ShipAddressBlock2 = value; }
        }

        public string ShipAddressBlock3
        {
            get { return m_ShipAddressBlock3; }
            set { m_ShipAddressBlock3 = value; }
        }

        public string ShipAddressBlock4
        {
            get { return m_ShipAddressBlock4; }
            set { m_ShipAddressBlock4 = value; }
        }

        public string ShipAddressBlock5
        {
            get { return m_ShipAddressBlock5; }
            set { m_ShipAddressBlock5 = value; }
        }

        public string ShipAddressCity
        {
            get { return m_ShipAddressCity; }
            set { m_ShipAddressCity = value; }
        }

        public string ShipAddressCountry
        {
            get { return m_ShipAddressCountry; }
            set { m_ShipAddressCountry = value; }
        }

        public string ShipAddressNote
        {
            get { return m_ShipAddressNote; }
            set { m_ShipAddressNote = value; }
        }

        public string ShipAddressPostalCode
        {
            get { return m_ShipAddressPostalCode; }
            set { m_ShipAddressPostalCode = value; }
        }

        public string ShipAddressState
        {
            get { return m_ShipAddressState; }
            set { m_ShipAddressState = value; }
        }

        public string SubTotal
        {
            get { return m_SubTotal; }
            set { m_SubTotal = value; }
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
        /// Adding through this getter changes the estimate's own list, and replacing it through the
        /// setter drops the old list from this object.
        /// </summary>
        public List<string> TxnLineID
        {
            get { return m_TxnLineID; }
            set { m_TxnLineID = value; }
        }

        /// <summary>
        /// Returns null when no number was assigned, so a caller that needs an int has to handle
        /// that case, for example with GetValueOrDefault, which gives 0.
        /// </summary>
        public int? TxnNumber
        {
            get { return m_TxnNumber; }
            set { m_TxnNumber = value; }
        }

        public string TxnType
        {
            get { return m_TxnType; }
            set { m_TxnType = value; }
        }
        #endregion
    }
}
