/*
 * Holds the values read for one sales receipt, as plain fields with no logic of their own. Header
 * values such as addresses, dates, flags and the total are single strings, except the nullable
 * decimal total. Per-line values are lists that start out empty and are filled by whoever builds
 * the object. The class never checks that the lists stay the same length or agree with the header,
 * so keeping them aligned is up to the code that adds to them. Every property is a direct get and
 * set on its protected field.
 */
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// One SalesReceiptRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class SalesReceiptList
    {
        #region Private Members
        /// <summary>
        /// The billing address is kept as five separate lines plus City, State, PostalCode and
        /// Country. Each is null until something assigns it.
        /// </summary>
        protected string m_Addr1;
        protected string m_Addr2;
        protected string m_Addr3;
        protected string m_Addr4;
        protected string m_Addr5;
        /// <summary>
        /// Every list field is created empty at construction, so a new instance never returns null
        /// for a list. Entries are nullable decimals, so a line with no amount can still take its
        /// slot by adding null. That keeps the later lists in step by index.
        /// </summary>
        protected List<decimal?> m_Amount = new List<decimal?>();
        /// <summary>
        /// Header fields like this one stay null when never set, which a reader cannot tell apart
        /// from a value that was explicitly cleared.
        /// </summary>
        protected string m_CheckNumber;
        protected string m_City;
        protected string m_ClassRefFullName;
        protected string m_Country;
        protected string m_CurrencyFullName;
        protected string m_CustomerListID;
        protected string m_CustomerMsgFullName;
        protected string m_CustomerRefFullName;
        protected string m_CustomerSalesTaxFullName;
        /// <summary>
        /// DataExtName and DataExtValue pair up by position: the name at index i goes with the
        /// value at index i. Nothing here enforces equal lengths, so adding to one list without the
        /// other shifts every later pair.
        /// </summary>
        protected List<string> m_DataExtName = new List<string>();
        protected List<string> m_DataExtValue = new List<string>();
        protected string m_DepositToAccountFullName;
        protected List<string> m_Desc = new List<string>();
        /// <summary>
        /// Dates are stored as raw strings with no parsing or format check. Comparing or sorting
        /// them needs a conversion by the caller.
        /// </summary>
        protected string m_DueDate;
        protected string m_FOB;
        /// <summary>
        /// The Group lists are held apart from the plain item-line lists such as Amount and
        /// Quantity. Their lengths need not match those lists, and no member of this class links a
        /// GroupLine entry to the group it sits under.
        /// </summary>
        protected List<string> m_GroupDesc = new List<string>();
        protected List<decimal?> m_GroupLineAmount = new List<decimal?>();
        protected List<string> m_GroupLineDesc = new List<string>();
        protected List<string> m_GroupLineItemFullName = new List<string>();
        protected List<string> m_GroupLineOther1 = new List<string>();
        protected List<string> m_GroupLineOther2 = new List<string>();
        protected List<string> m_GroupLineOverrideUOM = new List<string>();
        protected List<decimal?> m_GroupLineQuantity = new List<decimal?>();
        protected List<decimal?> m_GroupLineRate = new List<decimal?>();
        protected List<string> m_GroupLineSalesTaxCodeFullName = new List<string>();
        protected List<string> m_GroupLineServiceDate = new List<string>();
        protected List<string> m_GroupLineTxnLineID = new List<string>();
        protected List<string> m_GroupLineUOM = new List<string>();
        protected List<decimal?> m_GroupQuantity = new List<decimal?>();
        protected List<string> m_GroupTxnLineID = new List<string>();
        protected List<string> m_InventorySiteLocationRef = new List<string>();
        protected List<string> m_InventorySiteRefFullName = new List<string>();
        /// <summary>
        /// Yes/no values like IsPending are kept as text rather than bool. Whatever string was
        /// assigned is returned unchanged, and any true/false reading happens outside this class.
        /// </summary>
        protected string m_IsPending;
        /// <summary>
        /// Unlike the header flags, this flag is a list with one string per group entry.
        /// </summary>
        protected List<string> m_IsPrintItemsInGroup = new List<string>();
        protected string m_IsTaxIncluded;
        protected string m_IsToBeEmailed;
        protected string m_IsToBePrinted;
        protected List<string> m_ItemFullName = new List<string>();
        protected List<string> m_ItemGroupFullName = new List<string>();
        /// <summary>
        /// The header carries a single item sales tax name, while SalesTaxCodeFullName holds one
        /// code per line.
        /// </summary>
        protected string m_ItemSalesTaxFullName;
        protected List<string> m_LineClassRefFullName = new List<string>();
        protected List<string> m_LotNumber = new List<string>();
        protected string m_Memo;
        protected string m_Other;
        protected List<string> m_Other1 = new List<string>();
        protected List<string> m_Other2 = new List<string>();
        protected List<string> m_OverrideUOMFullName = new List<string>();
        protected string m_PaymentMethodRefFullName;
        protected string m_PostalCode;
        /// <summary>
        /// Quantity and Rate are separate lists that share one index per line. For example, three
        /// lines where the second has no rate give Quantity [2, 1, 4] and Rate [10, null, 5]. Index
        /// 1 then reads as quantity 1 with no rate. Nothing multiplies them into Amount.
        /// </summary>
        protected List<decimal?> m_Quantity = new List<decimal?>();
        protected List<decimal?> m_Rate = new List<decimal?>();
        protected string m_RefNumber;
        protected string m_SalesRepRefFullName;
        protected List<string> m_SalesTaxCodeFullName = new List<string>();
        /// <summary>
        /// The percentage is a string while amounts are nullable decimals, so arithmetic on it
        /// requires parsing first.
        /// </summary>
        protected string m_SalesTaxPercentage;
        protected List<string> m_SerialNumber = new List<string>();
        protected List<string> m_ServiceDate = new List<string>();
        /// <summary>
        /// The shipping address mirrors the billing address field for field. It is filled
        /// independently, with no copying between the two.
        /// </summary>
        protected string m_ShipAddr1;
        protected string m_ShipAddr2;
        protected string m_ShipAddr3;
        protected string m_ShipAddr4;
        protected string m_ShipAddr5;
        protected string m_ShipCity;
        protected string m_ShipCountry;
        protected string m_ShipDate;
        protected string m_ShipMethodRefFullName;
        protected string m_ShipPostalCode;
        protected string m_ShipState;
        protected string m_State;
        protected string m_TemplateRefFullName;
        /// <summary>
        /// TotalAmount is not derived from the Amount list. With Amount holding [10, 20] and
        /// nothing assigned here, TotalAmount stays null, not 30 and not 0.
        /// </summary>
        protected decimal? m_TotalAmount;
        protected string m_TxnDate;
        protected string m_TxnID;
        /// <summary>
        /// There is one line identifier per entry, at the same index as that line's other list
        /// values.
        /// </summary>
        protected List<string> m_TxnLineID = new List<string>();
        protected string m_TxnNumber;
        protected List<string> m_UOM = new List<string>();
        #endregion

        #region Properties
        /// <summary>
        /// Properties in this region only pass values through to their fields, with no trimming,
        /// validation or change notification. Because the fields are protected, a derived class can
        /// also bypass them.
        /// </summary>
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
        /// The getter hands back the stored list itself rather than a copy, so Amount.Add(x)
        /// changes this instance directly. The setter swaps the reference. Assigning null is
        /// accepted, after which the getter returns null and a following Add throws
        /// NullReferenceException.
        /// </summary>
        public List<decimal?> Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        public string CheckNumber
        {
            get { return m_CheckNumber; }
            set { m_CheckNumber = value; }
        }

        public string City
        {
            get { return m_City; }
            set { m_City = value; }
        }

        public string ClassRefFullName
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

        public string CustomerRefFullName
        {
            get { return m_CustomerRefFullName; }
            set { m_CustomerRefFullName = value; }
        }

        public string CustomerSalesTaxFullName
        {
            get { return m_CustomerSalesTaxFullName; }
            set { m_CustomerSalesTaxFullName = value; }
        }

        /// <summary>
        /// Appending a name here without a matching DataExtValue entry breaks the index pairing
        /// described at the field.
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

        public string DepositToAccountFullName
        {
            get { return m_DepositToAccountFullName; }
            set { m_DepositToAccountFullName = value; }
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

        public string FOB
        {
            get { return m_FOB; }
            set { m_FOB = value; }
        }

        /// <summary>
        /// As with the other list properties, two instances given the same list object through this
        /// setter share it. Adding through either one changes both.
        /// </summary>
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

        /// <summary>
        /// Any string is accepted, including an empty one. Callers that test the flag must match
        /// the exact text that was stored.
        /// </summary>
        public string IsPending
        {
            get { return m_IsPending; }
            set { m_IsPending = value; }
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

        public string ItemSalesTaxFullName
        {
            get { return m_ItemSalesTaxFullName; }
            set { m_ItemSalesTaxFullName = value; }
        }

        public List<string> LineClassRefFullName
        {
            get { return m_LineClassRefFullName; }
            set { m_LineClassRefFullName = value; }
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

        public string PaymentMethodRefFullName
        {
            get { return m_PaymentMethodRefFullName; }
            set { m_PaymentMethodRefFullName = value; }
        }

        public string PostalCode
        {
            get { return m_PostalCode; }
            set { m_PostalCode = value; }
        }

        /// <summary>
        /// To add a line, append to Quantity, Rate, Amount, Desc and the other per-line lists in
        /// the same step. Use null for missing values so one index keeps meaning one line.
        /// </summary>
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

        public string SalesRepRefFullName
        {
            get { return m_SalesRepRefFullName; }
            set { m_SalesRepRefFullName = value; }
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

        public string ShipAddr1
        {
            get { return m_ShipAddr1; }
            set { m_ShipAddr1 = value; }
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

        public string State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        public string TemplateRefFullName
        {
            get { return m_TemplateRefFullName; }
            set { m_TemplateRefFullName = value; }
        }

        /// <summary>
        /// This is the only numeric header property. Null here means no total was assigned, not a
        /// total of zero.
        /// </summary>
        public decimal? TotalAmount
        {
            get { return m_TotalAmount; }
            set { m_TotalAmount = value; }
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
        /// If these IDs are used to find a line, the position found here is the index to read from
        /// the other per-line lists.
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
        /// UOM and OverrideUOMFullName are separate per-line lists. Reading a line's unit means
        /// looking at the same index in both, with no fallback from one to the other in this class.
        /// </summary>
        public List<string> UOM
        {
            get { return m_UOM; }
            set { m_UOM = value; }
        }
        #endregion
    }
}
