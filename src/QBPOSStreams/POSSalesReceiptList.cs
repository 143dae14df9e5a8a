/*
 * Holds one sales receipt read from QuickBooks Point of Sale as a plain data object with no logic
 * of its own. Values come in three shapes: single header values kept as strings, single tender
 * amounts kept as nullable decimals, and per-line arrays of strings or nullable decimals indexed
 * by line position. Every property passes straight through to a private field with no checks or
 * copying, and every field starts null until assigned.
 */
namespace QBPOSStreams
{
    /// <summary>
    /// One sales receipt read from QuickBooks Point of Sale: the header values as text, the
    /// tender amounts, and one slot per line in each of the line arrays.
    /// </summary>
    public class POSSalesReceiptList
    {
        #region Private Members
        /// <summary>
        /// Line arrays such as this one are read by position, so slot i of ALU, Desc1, Price, Qty
        /// and the rest belongs to the same receipt line. Nothing in the class keeps their lengths
        /// equal, so check each length before indexing across them.
        /// </summary>
        private string[] m_ALU;
        private string[] m_Associate;
        private string[] m_Attribute;
        /// <summary>
        /// These fields are private, unlike the protected fields of POSSalesOrderList, so a
        /// subclass must go through the properties.
        /// </summary>
        private string m_Cashier;
        private string m_Comments;
        /// <summary>
        /// Per-line money and rate values here are decimal?[] rather than text, so a missing value
        /// on one line shows up as a null slot, not as a parse failure.
        /// </summary>
        private decimal?[] m_Commission;
        private string m_CompanyName;
        private decimal?[] m_Cost;
        private string m_CustomerListID;
        private string[] m_Desc1;
        private string[] m_Desc2;
        private decimal?[] m_Discount;
        /// <summary>
        /// DiscountPercent and TaxPercentage are per-line nullable decimals here, while
        /// POSSalesOrderItemDetails keeps SalesDiscountPercent and SalesTaxPercentage as text
        /// arrays. Code moving values between the two must parse or format them.
        /// </summary>
        private decimal?[] m_DiscountPercent;
        private string[] m_DiscountSource;
        private string[] m_DiscountType;
        private decimal?[] m_ExtendedPrice;
        private decimal?[] m_ExtendedTax;
        private string m_FirstName;
        private string[] m_ItemNumber;
        /// <summary>
        /// ItemsCount is text, and nothing compares it with the length of the line arrays. Use the
        /// arrays' own lengths when iterating.
        /// </summary>
        private string m_ItemsCount;
        private string m_LastName;
        private string[] m_ListID;
        private string[] m_Manufacturer;
        private string[] m_NumberOfBaseUnits;
        private decimal?[] m_Price;
        private string[] m_PriceLevelNumber;
        private string m_PromoCode;
        /// <summary>
        /// Qty holds a nullable decimal per line, so a fractional quantity such as 1.5 fits, and a
        /// null slot means no value was stored.
        /// </summary>
        private decimal?[] m_Qty;
        private string m_SalesOrderTxnID;
        private string m_SalesReceiptNumber;
        private string m_SalesReceiptType;
        private string[] m_SerialNumber;
        private string m_ShipDate;
        private string m_Shipping;
        private string[] m_Size;
        private string m_StoreNumber;
        /// <summary>
        /// Subtotal, Shipping and Total are text while the tender amounts are decimal?. A Total of
        /// "20.00" therefore matches a TenderCashAmount of 20.00m only after the text is converted
        /// to decimal.
        /// </summary>
        private string m_Subtotal;
        private decimal?[] m_TaxAmount;
        private string m_TaxCategory;
        private string[] m_TaxCode;
        private decimal?[] m_TaxPercentage;
        /// <summary>
        /// Each tender kind has one nullable amount, so a receipt holds at most one value per kind.
        /// Null means that kind carries no amount, which is different from 0.
        /// </summary>
        private decimal? m_TenderAccountAmount;
        private decimal? m_TenderAccountTipAmount;
        private decimal? m_TenderCashAmount;
        private decimal? m_TenderCheckAmount;
        /// <summary>
        /// Tender detail texts such as the check number, card name and gift certificate number are
        /// separate single strings beside their amounts. Nothing links them to those amounts except
        /// their names.
        /// </summary>
        private string m_TenderCheckNumber;
        private decimal? m_TenderCreditCardAmount;
        private string m_TenderCreditCardName;
        private decimal? m_TenderCreditCardTipAmount;
        private decimal? m_TenderDebitCardAmount;
        private decimal? m_TenderDebitCardCashback;
        private decimal? m_TenderDepositAmount;
        private decimal? m_TenderGiftAmount;
        private decimal? m_TenderGiftCardAmount;
        private decimal? m_TenderGiftCardTipAmount;
        private string m_TenderGiftCertificateNumber;
        /// <summary>
        /// TenderType is a single string even though several tender amount fields can be set at
        /// once, and the class does not check it against which amounts are non-null.
        /// </summary>
        private string m_TenderType;
        /// <summary>
        /// TimeCreated, TimeModified, TxnDate and ShipDate are raw text with no DateTime
        /// conversion.
        /// </summary>
        private string m_TimeCreated;
        private string m_TimeModified;
        private string m_Total;
        private string m_TrackingNumber;
        private string m_TxnDate;
        private string m_TxnID;
        private string m_TxnState;
        private string[] m_UnitOfMeasure;
        private string[] m_UPC;
        private string[] m_WebDesc;
        private string[] m_Weight;
        private string m_Workstation;
        #endregion

        #region Public Properties
        public string[] ALU
        {
            get { return m_ALU; }
            set { m_ALU = value; }
        }

        public string[] Associate
        {
            get { return m_Associate; }
            set { m_Associate = value; }
        }

        public string[] Attribute
        {
            get { return m_Attribute; }
            set { m_Attribute = value; }
        }

        public string Cashier
        {
            get { return m_Cashier; }
            set { m_Cashier = value; }
        }

        public string Comments
        {
            get { return m_Comments; }
            set { m_Comments = value; }
        }

        /// <summary>
        /// Getters of array properties return the stored array itself, so assigning into an element
        /// changes this receipt. Setters keep a reference to the caller's array in the same way.
        /// </summary>
        public decimal?[] Commission
        {
            get { return m_Commission; }
            set { m_Commission = value; }
        }

        public string CompanyName
        {
            get { return m_CompanyName; }
            set { m_CompanyName = value; }
        }

        public decimal?[] Cost
        {
            get { return m_Cost; }
            set { m_Cost = value; }
        }

        public string CustomerListID
        {
            get { return m_CustomerListID; }
            set { m_CustomerListID = value; }
        }

        public string[] Desc1
        {
            get { return m_Desc1; }
            set { m_Desc1 = value; }
        }

        public string[] Desc2
        {
            get { return m_Desc2; }
            set { m_Desc2 = value; }
        }

        public decimal?[] Discount
        {
            get { return m_Discount; }
            set { m_Discount = value; }
        }

        public decimal?[] DiscountPercent
        {
            get { return m_DiscountPercent; }
            set { m_DiscountPercent = value; }
        }

        public string[] DiscountSource
        {
            get { return m_DiscountSource; }
            set { m_DiscountSource = value; }
        }

        public string[] DiscountType
        {
            get { return m_DiscountType; }
            set { m_DiscountType = value; }
        }

        public decimal?[] ExtendedPrice
        {
            get { return m_ExtendedPrice; }
            set { m_ExtendedPrice = value; }
        }

        public decimal?[] ExtendedTax
        {
            get { return m_ExtendedTax; }
            set { m_ExtendedTax = value; }
        }

        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }

        public string[] ItemNumber
        {
            get { return m_ItemNumber; }
            set { m_ItemNumber = value; }
        }

        public string ItemsCount
        {
            get { return m_ItemsCount; }
            set { m_ItemsCount = value; }
        }

        public string LastName
        {
            get { return m_LastName; }
            set { m_LastName = value; }
        }

        public string[] ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string[] Manufacturer
        {
            get { return m_Manufacturer; }
            set { m_Manufacturer = value; }
        }

        public string[] NumberOfBaseUnits
        {
            get { return m_NumberOfBaseUnits; }
            set { m_NumberOfBaseUnits = value; }
        }

        /// <summary>
        /// Price slots are nullable, so read a slot with GetValueOrDefault or check HasValue first,
        /// because .Value on a null slot throws InvalidOperationException.
        /// </summary>
        public decimal?[] Price
        {
            get { return m_Price; }
            set { m_Price = value; }
        }

        public string[] PriceLevelNumber
        {
            get { return m_PriceLevelNumber; }
            set { m_PriceLevelNumber = value; }
        }

        public string PromoCode
        {
            get { return m_PromoCode; }
            set { m_PromoCode = value; }
        }

        public decimal?[] Qty
        {
            get { return m_Qty; }
            set { m_Qty = value; }
        }

        public string SalesOrderTxnID
        {
            get { return m_SalesOrderTxnID; }
            set { m_SalesOrderTxnID = value; }
        }

        public string SalesReceiptNumber
        {
            get { return m_SalesReceiptNumber; }
            set { m_SalesReceiptNumber = value; }
        }

        public string SalesReceiptType
        {
            get { return m_SalesReceiptType; }
            set { m_SalesReceiptType = value; }
        }

        public string[] SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        public string ShipDate
        {
            get { return m_ShipDate; }
            set { m_ShipDate = value; }
        }

        public string Shipping
        {
            get { return m_Shipping; }
            set { m_Shipping = value; }
        }

        public string[] Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public string StoreNumber
        {
            get { return m_StoreNumber; }
            set { m_StoreNumber = value; }
        }

        public string Subtotal
        {
            get { return m_Subtotal; }
            set { m_Subtotal = value; }
        }

        public decimal?[] TaxAmount
        {
            get { return m_TaxAmount; }
            set { m_TaxAmount = value; }
        }

        public string TaxCategory
        {
            get { return m_TaxCategory; }
            set { m_TaxCategory = value; }
        }

        public string[] TaxCode
        {
            get { return m_TaxCode; }
            set { m_TaxCode = value; }
        }

        public decimal?[] TaxPercentage
        {
            get { return m_TaxPercentage; }
            set { m_TaxPercentage = value; }
        }

        /// <summary>
        /// Summing tenders with + yields null as soon as one operand is null: 15.00m + null is
        /// null. Skip nulls or coalesce them with ?? 0m before adding.
        /// </summary>
        public decimal? TenderAccountAmount
        {
            get { return m_TenderAccountAmount; }
            set { m_TenderAccountAmount = value; }
        }

        public decimal? TenderAccountTipAmount
        {
            get { return m_TenderAccountTipAmount; }
            set { m_TenderAccountTipAmount = value; }
        }

        public decimal? TenderCashAmount
        {
            get { return m_TenderCashAmount; }
            set { m_TenderCashAmount = value; }
        }

        public decimal? TenderCheckAmount
        {
            get { return m_TenderCheckAmount; }
            set { m_TenderCheckAmount = value; }
        }

        public string TenderCheckNumber
        {
            get { return m_TenderCheckNumber; }
            set { m_TenderCheckNumber = value; }
        }

        public decimal? TenderCreditCardAmount
        {
            get { return m_TenderCreditCardAmount; }
            set { m_TenderCreditCardAmount = value; }
        }

        public string TenderCreditCardName
        {
            get { return m_TenderCreditCardName; }
            set { m_TenderCreditCardName = value; }
        }

        public decimal? TenderCreditCardTipAmount
        {
            get { return m_TenderCreditCardTipAmount; }
            set { m_TenderCreditCardTipAmount = value; }
        }

        public decimal? TenderDebitCardAmount
        {
            get { return m_TenderDebitCardAmount; }
            set { m_TenderDebitCardAmount = value; }
        }

        public decimal? TenderDebitCardCashback
        {
            get { return m_TenderDebitCardCashback; }
            set { m_TenderDebitCardCashback = value; }
        }

        public decimal? TenderDepositAmount
        {
            get { return m_TenderDepositAmount; }
            set { m_TenderDepositAmount = value; }
        }

        public decimal? TenderGiftAmount
        {
            get { return m_TenderGiftAmount; }
            set { m_TenderGiftAmount = value; }
        }

        public decimal? TenderGiftCardAmount
        {
            get { return m_TenderGiftCardAmount; }
            set { m_TenderGiftCardAmount = value; }
        }

        public decimal? TenderGiftCardTipAmount
        {
            get { return m_TenderGiftCardTipAmount; }
            set { m_TenderGiftCardTipAmount = value; }
        }

        public string TenderGiftCertificateNumber
        {
            get { return m_TenderGiftCertificateNumber; }
            set { m_TenderGiftCertificateNumber = value; }
        }

        public string TenderType
        {
            get { return m_TenderType; }
            set { m_TenderType = value; }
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

        public string TrackingNumber
        {
            get { return m_TrackingNumber; }
            set { m_TrackingNumber = value; }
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
        /// TxnState is free text, so any filtering by state has to compare strings.
        /// </summary>
        public string TxnState
        {
            get { return m_TxnState; }
            set { m_TxnState = value; }
        }

        public string[] UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }

        public string[] UPC
        {
            get { return m_UPC; }
            set { m_UPC = value; }
        }

        public string[] WebDesc
        {
            get { return m_WebDesc; }
            set { m_WebDesc = value; }
        }

        public string[] Weight
        {
            get { return m_Weight; }
            set { m_Weight = value; }
        }

        /// <summary>
        /// Workstation, like StoreNumber and the other header values, is stored as given with no
        /// checks.
        /// </summary>
        public string Workstation
        {
            get { return m_Workstation; }
            set { m_Workstation = value; }
        }
        #endregion
    }
}
