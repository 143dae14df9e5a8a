/*
 * Models sales orders read from QuickBooks Point of Sale as plain data holders, and loads them
 * through a collection with two loading methods. POSSalesOrderCollection's methods fetch the
 * SalesOrderQueryRq reply, either whole or limited to a date period. Each then hands that reply,
 * this instance and a fixed set of element names and prefixes to POSListReader.ReadTransactions
 * and returns what that call returns. Each POSSalesOrderList keeps its header values as text and
 * points to POSSalesOrderItemDetails objects, whose properties are arrays with one slot per item
 * line. None of the types validates or converts values, and every field starts null until
 * something assigns it.
 */
using System;
using System.Collections.ObjectModel;

namespace QBPOSStreams
{
    /// <summary>
    /// One SalesOrderRet of a QuickBooks Point of Sale reply: its own values, its shipping information (Ship...) and one slot per item line.
    /// </summary>
    public class POSSalesOrderList
    {
        #region Private Members
        /// <summary>
        /// Header values are all kept as strings, numbers and timestamps included, so a value such
        /// as "12.50" is never parsed here. Convert before doing arithmetic or ordering, because
        /// string order puts "9.00" after "10.00". The fields are protected, so a subclass can
        /// assign them directly without going through the properties.
        /// </summary>
        protected string m_Associate;
        protected string m_Cashier;
        protected string m_CustomerListID;
        protected string m_DepositBalance;
        protected string m_Discount;
        protected string m_DiscountPercent;
        protected string m_Instructions;
        protected string m_ItemsCount;
        protected string m_PriceLevelNumber;
        protected string m_PromoCode;
        protected string m_Qty;
        protected string m_SalesOrderNumber;
        protected string m_SalesOrderStatusDesc;
        protected string m_SalesOrderType;
        /// <summary>
        /// The fields from ShipAddressName through ShipStreet2 share the Ship prefix, the same text
        /// that follows the colon in the "ShippingInformation:Ship" argument passed by the loading
        /// methods below.
        /// </summary>
        protected string m_ShipAddressName;
        protected string m_ShipBy;
        protected string m_ShipCity;
        protected string m_ShipCompanyName;
        protected string m_ShipCountry;
        protected string m_ShipFullName;
        protected string m_ShipPhone;
        protected string m_ShipPhone2;
        protected string m_ShipPhone3;
        protected string m_ShipPhone4;
        protected string m_ShipPostalCode;
        protected string m_ShipState;
        protected string m_ShipStreet;
        protected string m_ShipStreet2;
        /// <summary>
        /// Shipping, Subtotal, TaxAmount and Total are text like every other header value here, so
        /// parse each before adding: "5.00" + "20.00" on strings concatenates to "5.0020.00".
        /// </summary>
        protected string m_Shipping;
        protected string m_Subtotal;
        protected string m_TaxAmount;
        protected string m_TaxCategory;
        protected string m_TaxPercentage;
        /// <summary>
        /// TimeCreated, TimeModified and TxnDate stay as the raw text received. This class does no
        /// DateTime conversion, even though the date-range loader below takes DateTime arguments.
        /// </summary>
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected string m_Total;
        protected string m_TxnDate;
        protected string m_TxnID;
        /// <summary>
        /// Line identifiers sit on the order as one array rather than inside
        /// POSSalesOrderItemDetails. Nothing here ties this array's length to the item detail
        /// arrays, so a caller pairing them by index must check both lengths.
        /// </summary>
        protected string[] m_TxnLineID;
        /// <summary>
        /// An array of detail objects, each of which itself holds arrays, and named the same as the
        /// "SalesOrderItemDetails" string passed by the loading methods. It is null until assigned,
        /// so test it before indexing.
        /// </summary>
        protected POSSalesOrderItemDetails[] m_SalesOrderItemDetails;
        #endregion

        #region Properties
        /// <summary>
        /// Every property below passes straight through to its field with no checks, so null or an
        /// empty string is stored exactly as given.
        /// </summary>
        public string Associate
        {
            get { return m_Associate; }
            set { m_Associate = value; }
        }

        public string Cashier
        {
            get { return m_Cashier; }
            set { m_Cashier = value; }
        }

        public string CustomerListID
        {
            get { return m_CustomerListID; }
            set { m_CustomerListID = value; }
        }

        public string DepositBalance
        {
            get { return m_DepositBalance; }
            set { m_DepositBalance = value; }
        }

        public string Discount
        {
            get { return m_Discount; }
            set { m_Discount = value; }
        }

        public string DiscountPercent
        {
            get { return m_DiscountPercent; }
            set { m_DiscountPercent = value; }
        }

        public string Instructions
        {
            get { return m_Instructions; }
            set { m_Instructions = value; }
        }

        public string ItemsCount
        {
            get { return m_ItemsCount; }
            set { m_ItemsCount = value; }
        }

        public string PriceLevelNumber
        {
            get { return m_PriceLevelNumber; }
            set { m_PriceLevelNumber = value; }
        }

        public string PromoCode
        {
            get { return m_PromoCode; }
            set { m_PromoCode = value; }
        }

        public string Qty
        {
            get { return m_Qty; }
            set { m_Qty = value; }
        }

        public string SalesOrderNumber
        {
            get { return m_SalesOrderNumber; }
            set { m_SalesOrderNumber = value; }
        }

        public string SalesOrderStatusDesc
        {
            get { return m_SalesOrderStatusDesc; }
            set { m_SalesOrderStatusDesc = value; }
        }

        public string SalesOrderType
        {
            get { return m_SalesOrderType; }
            set { m_SalesOrderType = value; }
        }

        public string ShipAddressName
        {
            get { return m_ShipAddressName; }
            set { m_ShipAddressName = value; }
        }

        public string ShipBy
        {
            get { return m_ShipBy; }
            set { m_ShipBy = value; }
        }

        public string ShipCity
        {
            get { return m_ShipCity; }
            set { m_ShipCity = value; }
        }

        public string ShipCompanyName
        {
            get { return m_ShipCompanyName; }
            set { m_ShipCompanyName = value; }
        }

        public string ShipCountry
        {
            get { return m_ShipCountry; }
            set { m_ShipCountry = value; }
        }

        public string ShipFullName
        {
            get { return m_ShipFullName; }
            set { m_ShipFullName = value; }
        }

        public string ShipPhone
        {
            get { return m_ShipPhone; }
            set { m_ShipPhone = value; }
        }

        public string ShipPhone2
        {
            get { return m_ShipPhone2; }
            set { m_ShipPhone2 = value; }
        }

        public string ShipPhone3
        {
            get { return m_ShipPhone3; }
            set { m_ShipPhone3 = value; }
        }

        public string ShipPhone4
        {
            get { return m_ShipPhone4; }
            set { m_ShipPhone4 = value; }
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

        public string ShipStreet
        {
            get { return m_ShipStreet; }
            set { m_ShipStreet = value; }
        }

        public string ShipStreet2
        {
            get { return m_ShipStreet2; }
            set { m_ShipStreet2 = value; }
        }

        public string Shipping
        {
            get { return m_Shipping; }
            set { m_Shipping = value; }
        }

        public string Subtotal
        {
            get { return m_Subtotal; }
            set { m_Subtotal = value; }
        }

        public string TaxAmount
        {
            get { return m_TaxAmount; }
            set { m_TaxAmount = value; }
        }

        public string TaxCategory
        {
            get { return m_TaxCategory; }
            set { m_TaxCategory = value; }
        }

        public string TaxPercentage
        {
            get { return m_TaxPercentage; }
            set { m_TaxPercentage = value; }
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

        public string Total
        {
            get { return m_Total; }
            set { m_Total = value; }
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
        /// Returns the stored array itself, not a copy, so writing into the returned array changes
        /// this order's data. The setter likewise keeps a reference to the caller's array.
        /// </summary>
        public string[] TxnLineID
        {
            get { return m_TxnLineID; }
            set { m_TxnLineID = value; }
        }

        /// <summary>
        /// The same sharing applies here: the getter hands out the array this order holds, and
        /// replacing an element in it changes what every later reader sees.
        /// </summary>
        public POSSalesOrderItemDetails[] SalesOrderItemDetails
        {
            get { return m_SalesOrderItemDetails; }
            set { m_SalesOrderItemDetails = value; }
        }
        #endregion
    }

    /// <summary>
    /// The item lines of a Point of Sale sales order, one slot per line (Sales... for the line's own values).
    /// </summary>
    public class POSSalesOrderItemDetails
    {
        #region Private Members
        /// <summary>
        /// ListID is the only line array without the Sales prefix that every other field in this
        /// class carries, the prefix the loading methods pass as "Sales".
        /// </summary>
        protected string[] m_ListID;
        protected string[] m_SalesALU;
        protected string[] m_SalesAssociate;
        protected string[] m_SalesAttribute;
        protected string[] m_SalesDesc1;
        protected string[] m_SalesDesc2;
        /// <summary>
        /// SalesDiscountPercent, SalesQty, SalesQtySold and SalesTaxPercentage are text arrays, so
        /// a quantity such as "1.5" must be parsed per slot. The money values further down are
        /// decimal? arrays instead.
        /// </summary>
        protected string[] m_SalesDiscountPercent;
        protected string[] m_SalesDiscountSource;
        protected string[] m_SalesDiscountType;
        protected string[] m_SalesItemNumber;
        protected string[] m_SalesManufacturer;
        protected string[] m_SalesNumberOfBaseUnits;
        protected string[] m_SalesPriceLevelNumber;
        protected string[] m_SalesQty;
        protected string[] m_SalesQtySold;
        protected string[] m_SalesSerialNumber;
        protected string[] m_SalesSize;
        protected string[] m_SalesTaxCode;
        protected string[] m_SalesTaxPercentage;
        protected string[] m_SalesUPC;
        protected string[] m_SalesUnitOfMeasure;
        protected string[] m_SalesWeight;
        /// <summary>
        /// Money values per line are nullable decimals, so one slot can be null while its
        /// neighbours hold numbers. Adding {2.00, null, 3.50} with + yields null as soon as the
        /// null slot is reached, so skip nulls or coalesce them with ?? 0m to get 5.50.
        /// </summary>
        protected decimal?[] m_SalesCommission;
        protected decimal?[] m_SalesDiscount;
        protected decimal?[] m_SalesExtendedPrice;
        protected decimal?[] m_SalesExtendedTax;
        protected decimal?[] m_SalesPrice;
        protected decimal?[] m_SalesTaxAmount;
        #endregion

        #region Properties
        /// <summary>
        /// As in the order class, getters hand out the stored arrays and setters keep the caller's
        /// arrays, so both sides share a single instance.
        /// </summary>
        public string[] ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string[] SalesALU
        {
            get { return m_SalesALU; }
            set { m_SalesALU = value; }
        }

        public string[] SalesAssociate
        {
            get { return m_SalesAssociate; }
            set { m_SalesAssociate = value; }
        }

        public string[] SalesAttribute
        {
            get { return m_SalesAttribute; }
            set { m_SalesAttribute = value; }
        }

        public string[] SalesDesc1
        {
            get { return m_SalesDesc1; }
            set { m_SalesDesc1 = value; }
        }

        public string[] SalesDesc2
        {
            get { return m_SalesDesc2; }
            set { m_SalesDesc2 = value; }
        }

        public string[] SalesDiscountPercent
        {
            get { return m_SalesDiscountPercent; }
            set { m_SalesDiscountPercent = value; }
        }

        public string[] SalesDiscountSource
        {
            get { return m_SalesDiscountSource; }
            set { m_SalesDiscountSource = value; }
        }

        public string[] SalesDiscountType
        {
            get { return m_SalesDiscountType; }
            set { m_SalesDiscountType = value; }
        }

        public string[] SalesItemNumber
        {
            get { return m_SalesItemNumber; }
            set { m_SalesItemNumber = value; }
        }

        public string[] SalesManufacturer
        {
            get { return m_SalesManufacturer; }
            set { m_SalesManufacturer = value; }
        }

        public string[] SalesNumberOfBaseUnits
        {
            get { return m_SalesNumberOfBaseUnits; }
            set { m_SalesNumberOfBaseUnits = value; }
        }

        public string[] SalesPriceLevelNumber
        {
            get { return m_SalesPriceLevelNumber; }
            set { m_SalesPriceLevelNumber = value; }
        }

        public string[] SalesQty
        {
            get { return m_SalesQty; }
            set { m_SalesQty = value; }
        }

        public string[] SalesQtySold
        {
            get { return m_SalesQtySold; }
            set { m_SalesQtySold = value; }
        }

        public string[] SalesSerialNumber
        {
            get { return m_SalesSerialNumber; }
            set { m_SalesSerialNumber = value; }
        }

        public string[] SalesSize
        {
            get { return m_SalesSize; }
            set { m_SalesSize = value; }
        }

        public string[] SalesTaxCode
        {
            get { return m_SalesTaxCode; }
            set { m_SalesTaxCode = value; }
        }

        public string[] SalesTaxPercentage
        {
            get { return m_SalesTaxPercentage; }
            set { m_SalesTaxPercentage = value; }
        }

        public string[] SalesUPC
        {
            get { return m_SalesUPC; }
            set { m_SalesUPC = value; }
        }

        public string[] SalesUnitOfMeasure
        {
            get { return m_SalesUnitOfMeasure; }
            set { m_SalesUnitOfMeasure = value; }
        }

        public string[] SalesWeight
        {
            get { return m_SalesWeight; }
            set { m_SalesWeight = value; }
        }

        /// <summary>
        /// Slots in these decimal?[] arrays can be null independently of each other. Check HasValue
        /// before using .Value, which throws InvalidOperationException on a null slot.
        /// </summary>
        public decimal?[] SalesCommission
        {
            get { return m_SalesCommission; }
            set { m_SalesCommission = value; }
        }

        public decimal?[] SalesDiscount
        {
            get { return m_SalesDiscount; }
            set { m_SalesDiscount = value; }
        }

        public decimal?[] SalesExtendedPrice
        {
            get { return m_SalesExtendedPrice; }
            set { m_SalesExtendedPrice = value; }
        }

        public decimal?[] SalesExtendedTax
        {
            get { return m_SalesExtendedTax; }
            set { m_SalesExtendedTax = value; }
        }

        public decimal?[] SalesPrice
        {
            get { return m_SalesPrice; }
            set { m_SalesPrice = value; }
        }

        public decimal?[] SalesTaxAmount
        {
            get { return m_SalesTaxAmount; }
            set { m_SalesTaxAmount = value; }
        }
        #endregion
    }

    /// <summary>
    /// The sales orders read from QuickBooks Point of Sale, one POSSalesOrderList per SalesOrderRet with one
    /// slot per SalesOrderItemRet.
    /// </summary>
    public class POSSalesOrderCollection : Collection<POSSalesOrderList>
    {
        /// <summary>
        /// Loads all sales orders.
        /// </summary>
        public Collection<POSSalesOrderList> PopulateSalesOrderList(string QBFileName)
        {
            // Fetches the full SalesOrderQueryRq reply for QBFileName and passes it, with this
            // instance, to POSListReader.ReadTransactions. The other arguments are the record
            // element "SalesOrderRet", the line element "SalesOrderItemRet", the property name
            // "SalesOrderItemDetails", the line prefix "Sales" and the shipping pair
            // "ShippingInformation:Ship". The result of that call is returned unchanged.
            return POSListReader.ReadTransactions(this, Streams.QBCommonUtilities.GetListFromQBPOS("SalesOrderQueryRq", QBFileName), "SalesOrderRet", "SalesOrderItemRet", "SalesOrderItemDetails", "Sales", "ShippingInformation:Ship");
        }

        /// <summary>
        /// Loads the sales orders dated in the period.
        /// </summary>
        public Collection<POSSalesOrderList> PopulateSalesOrderList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Takes the same arguments as the overload above, except that the reply comes from
            // GetListFromQuickBookPOSByDate with FromDate and ToDate. Keep the name and prefix
            // strings of both overloads identical so a dated load and a full load receive the same
            // names.
            return POSListReader.ReadTransactions(this, Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("SalesOrderQueryRq", QBFileName, FromDate, ToDate), "SalesOrderRet", "SalesOrderItemRet", "SalesOrderItemDetails", "Sales", "ShippingInformation:Ship");
        }
    }
}
