/*
 * Carries one credit memo as plain get/set properties over protected fields, with no checks or
 * conversion. Single fields hold the header: customer, accounts, billing and shipping addresses,
 * dates, flags, currency and totals. Lists hold repeated values: item lines, group values, lines
 * inside groups, and custom field names and values. Every list field starts as a new empty List,
 * so a fresh object can be appended to without null checks. A setter accepts any reference,
 * including null, and getters return the stored list itself.
 */
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// One CreditMemoRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class CreditMemoList
    {
        #region Private Members
        protected string m_ARAccountRefFullName;
        protected string m_Addr1;
        protected string m_Addr2;
        /// <summary>
        /// Amount, Quantity and Rate are List&lt;decimal?&gt;, so a line without one of these
        /// values can hold a null entry that still takes up its index.
        /// </summary>
        protected List<decimal?> m_Amount = new List<decimal?>();
        protected string m_City;
        protected string m_ClassRefFullName;
        protected string m_Country;
        /// <summary>
        /// CreditRemaining and CreditRemainingInHomeCurrency are separate decimal? values. Nothing
        /// here derives one from the other using ExchangeRate, so each stays null until it is set.
        /// </summary>
        protected decimal? m_CreditRemaining;
        protected decimal? m_CreditRemainingInHomeCurrency;
        protected string m_CurrencyRefFullName;
        protected string m_CustomerMsgRefFullName;
        protected string m_CustomerRefFullName;
        protected string m_CustomerSalesTaxCodeRefFullName;
        /// <summary>
        /// DataExtName and DataExtValue are filled separately. Pairing the name at index i with the
        /// value at index i works only if every Add to one list has a matching Add to the other.
        /// </summary>
        protected List<string> m_DataExtName = new List<string>();
        protected List<string> m_DataExtValue = new List<string>();
        /// <summary>
        /// Desc is a per-line list. A line appended to ItemRefFullName without a matching Desc
        /// entry shifts every later description away from its item.
        /// </summary>
        protected List<string> m_Desc = new List<string>();
        /// <summary>
        /// DueDate, ShipDate and TxnDate are strings, so they keep the format they were set with
        /// and compare as text, not as dates.
        /// </summary>
        protected string m_DueDate;
        /// <summary>
        /// ExchangeRate is stored on its own, and the class never applies it to TotalAmount or
        /// CreditRemaining.
        /// </summary>
        protected decimal? m_ExchangeRate;
        protected string m_FOB;
        /// <summary>
        /// GroupItemRefFullName and GroupTxnLineID are kept apart from the GroupLine lists and set
        /// separately, so their counts need not match. No field here records which GroupLine
        /// entries belong to which group.
        /// </summary>
        protected List<string> m_GroupItemRefFullName = new List<string>();
        /// <summary>
        /// Each group line value is stored as given, and the class computes nothing from quantity
        /// and rate. A quantity of 2, a rate of 5.00 and an amount of 10.00 are kept as three
        /// independent entries.
        /// </summary>
        protected List<decimal?> m_GroupLineAmount = new List<decimal?>();
        protected List<string> m_GroupLineDesc = new List<string>();
        protected List<string> m_GroupLineItemRefFullName = new List<string>();
        protected List<string> m_GroupLineOther1 = new List<string>();
        protected List<string> m_GroupLineOther2 = new List<string>();
        protected List<decimal?> m_GroupLineQuantity = new List<decimal?>();
        protected List<decimal?> m_GroupLineRate = new List<decimal?>();
        protected List<string> m_GroupLineSalesTaxCodeRefFullName = new List<string>();
        protected List<string> m_GroupLineServiceDate = new List<string>();
        protected List<string> m_GroupLineTxnLineID = new List<string>();
        protected List<string> m_GroupLineUOM = new List<string>();
        protected List<string> m_GroupTxnLineID = new List<string>();
        /// <summary>
        /// Site and location are per-line lists, so each line can name its own site. An empty list
        /// means that no entry was added for any line.
        /// </summary>
        protected List<string> m_InventorySiteLocationRef = new List<string>();
        protected List<string> m_InventorySiteRefFullName = new List<string>();
        /// <summary>
        /// IsPending, IsTaxIncluded, IsToBeEmailed and IsToBePrinted are strings, not bools. Each
        /// holds the text it was set to, or null when unset, and any test on them is a string
        /// comparison.
        /// </summary>
        protected string m_IsPending;
        protected string m_IsTaxIncluded;
        protected string m_IsToBeEmailed;
        protected string m_IsToBePrinted;
        /// <summary>
        /// ItemRefFullName and the other non-Group line lists are separate List objects. Their
        /// Counts stay equal only if each line appends one entry to every list, using null where a
        /// value is absent.
        /// </summary>
        protected List<string> m_ItemRefFullName = new List<string>();
        protected string m_ItemSalesTaxRefFullName;
        /// <summary>
        /// LinkedTxnID is a single string, so a memo can record only one linked transaction ID
        /// here.
        /// </summary>
        protected string m_LinkedTxnID;
        /// <summary>
        /// LotNumber and SerialNumber are per-line lists of text, with one entry per line when they
        /// are filled in step with the other line lists.
        /// </summary>
        protected List<string> m_LotNumber = new List<string>();
        protected string m_Memo;
        /// <summary>
        /// Other is a single header string, while Other1 and Other2 are per-line lists.
        /// </summary>
        protected string m_Other;
        protected List<string> m_Other1 = new List<string>();
        protected List<string> m_Other2 = new List<string>();
        protected string m_PONumber;
        protected string m_PostalCode;
        protected List<decimal?> m_Quantity = new List<decimal?>();
        protected List<decimal?> m_Rate = new List<decimal?>();
        protected string m_RefNumber;
        protected string m_SalesRepRefFullName;
        protected List<string> m_SalesTaxCodeRefFullName = new List<string>();
        /// <summary>
        /// SalesTaxPercentage is kept as text, not decimal?, so it must be parsed before it can be
        /// used in arithmetic.
        /// </summary>
        protected string m_SalesTaxPercentage;
        protected List<string> m_SerialNumber = new List<string>();
        protected List<string> m_ServiceDate = new List<string>();
        /// <summary>
        /// The Ship address fields match the billing address fields one for one but are set
        /// separately, and nothing copies one set into the other.
        /// </summary>
        protected string m_ShipAddr1;
        protected string m_ShipAddr2;
        protected string m_ShipCity;
        protected string m_ShipCountry;
        protected string m_ShipDate;
        protected string m_ShipMethodRefFullName;
        protected string m_ShipPostalCode;
        protected string m_ShipState;
        protected string m_State;
        protected string m_TemplateRefFullName;
        protected string m_TermsRefFullName;
        /// <summary>
        /// TotalAmount is a single decimal? for the whole memo and is not computed from the Amount
        /// list. Null means it was never set.
        /// </summary>
        protected decimal? m_TotalAmount;
        protected string m_TxnDate;
        protected string m_TxnID;
        /// <summary>
        /// TxnLineID gives each item line its ID, while GroupTxnLineID and GroupLineTxnLineID hold
        /// the IDs of groups and of lines inside groups.
        /// </summary>
        protected List<string> m_TxnLineID = new List<string>();
        /// <summary>
        /// UOM is per item line, and GroupLineUOM is per line inside a group.
        /// </summary>
        protected List<string> m_UOM = new List<string>();
        #endregion

        #region Properties
        public string ARAccountRefFullName
        {
            get { return m_ARAccountRefFullName; }
            set { m_ARAccountRefFullName = value; }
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

        /// <summary>
        /// Getters such as this one return the stored list, so Amount.Add(5m) adds to this object's
        /// list. A setter replaces the list and can leave it null, after which Add throws
        /// NullReferenceException.
        /// </summary>
        public List<decimal?> Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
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

        public decimal? CreditRemaining
        {
            get { return m_CreditRemaining; }
            set { m_CreditRemaining = value; }
        }

        public decimal? CreditRemainingInHomeCurrency
        {
            get { return m_CreditRemainingInHomeCurrency; }
            set { m_CreditRemainingInHomeCurrency = value; }
        }

        public string CurrencyRefFullName
        {
            get { return m_CurrencyRefFullName; }
            set { m_CurrencyRefFullName = value; }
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
        /// A new list assigned here is not checked against DataExtValue, so replacing one list
        /// alone can break the name-value pairing by index.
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

        public List<string> GroupItemRefFullName
        {
            get { return m_GroupItemRefFullName; }
            set { m_GroupItemRefFullName = value; }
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

        public List<string> GroupLineItemRefFullName
        {
            get { return m_GroupLineItemRefFullName; }
            set { m_GroupLineItemRefFullName = value; }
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

        public List<string> GroupLineSalesTaxCodeRefFullName
        {
            get { return m_GroupLineSalesTaxCodeRefFullName; }
            set { m_GroupLineSalesTaxCodeRefFullName = value; }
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

        public string IsPending
        {
            get { return m_IsPending; }
            set { m_IsPending = value; }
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

        public List<string> ItemRefFullName
        {
            get { return m_ItemRefFullName; }
            set { m_ItemRefFullName = value; }
        }

        public string ItemSalesTaxRefFullName
        {
            get { return m_ItemSalesTaxRefFullName; }
            set { m_ItemSalesTaxRefFullName = value; }
        }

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

        /// <summary>
        /// Quantity entries are decimal?, so reading one as a number needs .Value, which throws on
        /// null, or GetValueOrDefault(), which gives 0 for a null entry.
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

        /// <summary>
        /// SalesTaxCodeRefFullName is per line, while CustomerSalesTaxCodeRefFullName and
        /// ItemSalesTaxRefFullName are single header values.
        /// </summary>
        public List<string> SalesTaxCodeRefFullName
        {
            get { return m_SalesTaxCodeRefFullName; }
            set { m_SalesTaxCodeRefFullName = value; }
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

        public string TermsRefFullName
        {
            get { return m_TermsRefFullName; }
            set { m_TermsRefFullName = value; }
        }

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
        /// Replacing TxnLineID with a list of a different length puts it out of step with the other
        /// line lists for reads by index.
        /// </summary>
        public List<string> TxnLineID
        {
            get { return m_TxnLineID; }
            set { m_TxnLineID = value; }
        }

        public List<string> UOM
        {
            get { return m_UOM; }
            set { m_UOM = value; }
        }
        #endregion
    }
}
