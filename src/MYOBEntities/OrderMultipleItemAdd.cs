/*
 * Plain holder for one sales order line with its customer, address, payment, card, freight and tax
 * details. Every field is a string, including quantities, prices, rates, day counts and dates.
 * Values are stored exactly as given, with no parsing, defaulting or cross-checking, so any
 * conversion has to happen wherever a number or date is needed.
 */
namespace MYOBEntities
{
    public class OrderMultipleItemAdd
    {
        /// <summary>
        /// Sets nothing, so every property reads null until it is assigned.
        /// </summary>
        public OrderMultipleItemAdd()
        {

        }

        #region Member Variables

        /// <summary>
        /// Name fields are independent; nothing requires one or both to be present.
        /// </summary>
        private string m_CoLastName;
        private string m_FirstName;

        private string m_AddressLine1;
        private string m_AddressLine2;
        private string m_AddressLine3;
        private string m_AddressLine4;
        private string m_Phone1;
        private string m_Phone2;
        private string m_Phone3;
        private string m_Fax;
        private string m_Email;
        /// <summary>
        /// Kept as free text; no check limits it to particular values.
        /// </summary>
        private string m_Inclusive;
        private string m_InvoiceNumber;
        /// <summary>
        /// No date format is imposed, unlike ItemReceipt, which reformats its shipping date to the
        /// culture pattern.
        /// </summary>
        private string m_SaleDate;
        private string m_CustomersNumber;
        private string m_ShipVia;
        private string m_ItemNumber;
        private string m_DeliveryStatus;
        /// <summary>
        /// Text here while ItemReceipt.Quantity is an int, so passing a value between them needs a
        /// conversion such as Convert.ToInt32, which throws on non-numeric text.
        /// </summary>
        private string m_Quantity;
        private string m_Description;
        /// <summary>
        /// Price, discount and total fields are stored separately; nothing derives ExTaxTotal from
        /// ExTaxPrice and Quantity or keeps the inclusive and exclusive figures consistent.
        /// </summary>
        private string m_ExTaxPrice;
        private string m_IncTaxPrice;
        private string m_Discount;
        private string m_ExTaxTotal;
        private string m_IncTaxTotal;
        private string m_Comment;
        private string m_Memo;
        private string m_SalespersonLastName;
        private string m_SalespersonFirstName;
        private string m_ShippingDate;
        /// <summary>
        /// Tax code and tax amounts are held as given; no lookup or sum ties them to the prices.
        /// </summary>
        private string m_TaxCode;
        private string m_NonGSTLCTAmount;
        private string m_GSTAmount;
        private string m_LCTAmount;
        /// <summary>
        /// Freight amounts and freight tax code are independent of the item line's tax fields.
        /// </summary>
        private string m_FreightExTaxAmount;
        private string m_FreightIncTaxAmount;
        private string m_FreightTaxCode;
        private string m_FreightNonGSTLCTAmount;
        private string m_FreightGSTAmount;
        private string m_FreightLCTAmount;
        /// <summary>
        /// Currency code and exchange rate are not linked; setting one leaves the other unchanged.
        /// </summary>
        private string m_CurrencyCode;
        private string m_ExchangeRate;
        /// <summary>
        /// Terms values such as day counts and percentages stay text, so they keep whatever decimal
        /// separator they were written with.
        /// </summary>
        private string m_PaymentlsDue;
        private string m_DiscountDays;
        private string m_BalanceDueDays;
        private string m_PercentDiscount;
        private string m_PercentMonthlyCharge;
        /// <summary>
        /// Payment fields are not checked against each other or against the totals.
        /// </summary>
        private string m_AmountPaid;
        private string m_PaymentMethod;
        private string m_PaymentNotes;
        /// <summary>
        /// Card and drawer details are kept as plain strings with no format checks.
        /// </summary>
        private string m_CardNumber;
        private string m_ExpiryDate;
        private string m_AuthorisationCode;
        private string m_DrawerBSB;
        private string m_DrawerAccountNumber;
        private string m_DrawerAccountName;
        private string m_DrawerChequeNumber;
        private string m_Category;
        private string m_Location;
        private string m_CardID;
        private string m_RecordID;
        #endregion

        #region Properties

        /// <summary>
        /// Each accessor reads or overwrites its field directly, so null, empty and whitespace
        /// values are all accepted.
        /// </summary>
        public string CoLastName
        {
            get { return m_CoLastName; }
            set { m_CoLastName = value; }
        }

        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }

        public string AddressLine1
        {
            get { return m_AddressLine1; }
            set { m_AddressLine1 = value; }
        }

        public string AddressLine2
        {
            get { return m_AddressLine2; }
            set { m_AddressLine2 = value; }
        }

        public string AddressLine3
        {
            get { return m_AddressLine3; }
            set { m_AddressLine3 = value; }
        }

        public string AddressLine4
        {
            get { return m_AddressLine4; }
            set { m_AddressLine4 = value; }
        }

        public string Phone1
        {
            get { return m_Phone1; }
            set { m_Phone1 = value; }
        }

        public string Phone2
        {
            get { return m_Phone2; }
            set { m_Phone2 = value; }
        }

        public string Phone3
        {
            get { return m_Phone3; }
            set { m_Phone3 = value; }
        }

        public string Fax
        {
            get { return m_Fax; }
            set { m_Fax = value; }
        }

        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        public string Inclusive
        {
            get { return m_Inclusive; }
            set { m_Inclusive = value; }
        }

        public string InvoiceNumber
        {
            get { return m_InvoiceNumber; }
            set { m_InvoiceNumber = value; }
        }

        public string SaleDate
        {
            get { return m_SaleDate; }
            set { m_SaleDate = value; }
        }

        public string CustomersNumber
        {
            get { return m_CustomersNumber; }
            set { m_CustomersNumber = value; }
        }

        public string ShipVia
        {
            get { return m_ShipVia; }
            set { m_ShipVia = value; }
        }

        public string ItemNumber
        {
            get { return m_ItemNumber; }
            set { m_ItemNumber = value; }
        }

        public string DeliveryStatus
        {
            get { return m_DeliveryStatus; }
            set { m_DeliveryStatus = value; }
        }

        public string Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public string ExTaxPrice
        {
            get { return m_ExTaxPrice; }
            set { m_ExTaxPrice = value; }
        }

        public string IncTaxPrice
        {
            get { return m_IncTaxPrice; }
            set { m_IncTaxPrice = value; }
        }

        public string Discount
        {
            get { return m_Discount; }
            set { m_Discount = value; }
        }

        public string ExTaxTotal
        {
            get { return m_ExTaxTotal; }
            set { m_ExTaxTotal = value; }
        }

        public string IncTaxTotal
        {
            get { return m_IncTaxTotal; }
            set { m_IncTaxTotal = value; }
        }

        public string Comment
        {
            get { return m_Comment; }
            set { m_Comment = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public string SalespersonLastName
        {
            get { return m_SalespersonLastName; }
            set { m_SalespersonLastName = value; }
        }

        public string SalespersonFirstName
        {
            get { return m_SalespersonFirstName; }
            set { m_SalespersonFirstName = value; }
        }

        public string ShippingDate
        {
            get { return m_ShippingDate; }
            set { m_ShippingDate = value; }
        }

        public string TaxCode
        {
            get { return m_TaxCode; }
            set { m_TaxCode = value; }
        }

        public string NonGSTLCTAmount
        {
            get { return m_NonGSTLCTAmount; }
            set { m_NonGSTLCTAmount = value; }
        }

        public string GSTAmount
        {
            get { return m_GSTAmount; }
            set { m_GSTAmount = value; }

        }

        public string LCTAmount
        {
            get { return m_LCTAmount; }
            set { m_LCTAmount = value; }

        }

        public string FreightExTaxAmount
        {
            get { return m_FreightExTaxAmount; }
            set { m_FreightExTaxAmount = value; }

        }

        public string FreightIncTaxAmount
        {
            get { return m_FreightIncTaxAmount; }
            set { m_FreightIncTaxAmount = value; }

        }

        public string FreightTaxCode
        {
            get { return m_FreightTaxCode; }
            set { m_FreightTaxCode = value; }
        }

        public string FreightNonGSTLCTAmount
        {
            get { return m_FreightNonGSTLCTAmount; }
            set { m_FreightNonGSTLCTAmount = value; }
        }

        public string FreightGSTAmount
        {
            get { return m_FreightGSTAmount; }
            set { m_FreightGSTAmount = value; }
        }

        public string FreightLCTAmount
        {
            get { return m_FreightLCTAmount; }
            set { m_FreightLCTAmount = value; }
        }

        public string CurrencyCode
        {
            get { return m_CurrencyCode; }
            set { m_CurrencyCode = value; }
        }

        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }

        }

        public string PaymentlsDue
        {
            get { return m_PaymentlsDue; }
            set { m_PaymentlsDue = value; }
        }

        public string DiscountDays
        {
            get { return m_DiscountDays; }
            set { m_DiscountDays = value; }
        }

        public string BalanceDueDays
        {
            get { return m_BalanceDueDays; }
            set { m_BalanceDueDays = value; }
        }

        public string PercentDiscount
        {
            get { return m_PercentDiscount; }
            set { m_PercentDiscount = value; }
        }

        public string PercentMonthlyCharge
        {
            get { return m_PercentMonthlyCharge; }
            set { m_PercentMonthlyCharge = value; }
        }

        public string AmountPaid
        {
            get { return m_AmountPaid; }
            set { m_AmountPaid = value; }

        }

        public string PaymentMethod
        {
            get { return m_PaymentMethod; }
            set { m_PaymentMethod = value; }
        }

        public string PaymentNotes
        {
            get { return m_PaymentNotes; }
            set { m_PaymentNotes = value; }
        }

        public string CardNumber
        {
            get { return m_CardNumber; }
            set { m_CardNumber = value; }
        }

        public string ExpiryDate
        {
            get { return m_ExpiryDate; }
            set { m_ExpiryDate = value; }

        }

        public string AuthorisationCode
        {
            get { return m_AuthorisationCode; }
            set { m_AuthorisationCode = value; }
        }

        public string DrawerBSB
        {
            get { return m_DrawerBSB; }
            set { m_DrawerBSB = value; }
        }

        public string DrawerAccountNumber
        {
            get { return m_DrawerAccountNumber; }
            set { m_DrawerAccountNumber = value; }
        }

        public string DrawerAccountName
        {
            get { return m_DrawerAccountName; }
            set { m_DrawerAccountName = value; }
        }

        public string DrawerChequeNumber
        {
            get { return m_DrawerChequeNumber; }
            set { m_DrawerChequeNumber = value; }
        }

        public string Category
        {
            get { return m_Category; }
            set { m_Category = value; }
        }

        public string Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }

        public string CardID
        {
            get { return m_CardID; }
            set { m_CardID = value; }
        }

        public string RecordID
        {
            get { return m_RecordID; }
            set { m_RecordID = value; }
        }
        #endregion
    }
}
