/*
 * Builds, for one transaction type at a time, the list of field names a user can map during POS
 * and online imports. Each method fills a new NameValueCollection whose keys are field names and
 * whose values all start as empty strings, then hands it to AddMappingFieldsToCollection, which
 * every method here shares. The POS lists are fixed. The online lists also read
 * CommonUtilities.GetInstance().CountryVersion, and for purchases SelectedOnlineImportType, so
 * that shared state must be set before a method runs. Keys keep the order of the Add calls,
 * because NameValueCollection preserves insertion order.
 */
using System;
using System.Collections.Specialized;
using EDI.Constant;

namespace DataProcessingBlocks
{

    public partial class UserMappings
    {
        #region POS Tags

        /// <summary>
        /// Collects the mappable fields for a POS sales receipt: header fields first, then
        /// shipping, then line-item fields, then tender and tip amounts. The list is fixed at 64
        /// keys and does not depend on country or import type.
        /// </summary>
        private void addPOSSalesReceiptTag()
        {

            // A new collection is built on every call, so nothing carries over between calls or
            // between tag methods. The default constructor compares keys without regard to case,
            // so "ShipPhone" and "shipphone" would be the same key.
            NameValueCollection nvc = new NameValueCollection();

            // Every value is string.Empty, which leaves each key present but with no mapping yet.
            // Adding a key a second time would not create a second entry, because
            // NameValueCollection.Add joins the new value onto the existing key.
            nvc.Add("Associate", string.Empty);
            nvc.Add("Cashier", string.Empty);
            nvc.Add("Comments", string.Empty);
            nvc.Add("CustomerFullName", string.Empty);
            nvc.Add("Discount", string.Empty);
            nvc.Add("DiscountPercent", string.Empty);
            nvc.Add("PriceLevelNumber", string.Empty);
            nvc.Add("PromoCode", string.Empty);
            nvc.Add("SalesOrderNumber", string.Empty);
            nvc.Add("SalesReceiptNumber", string.Empty);
            nvc.Add("SalesReceiptType", string.Empty);
            nvc.Add("ShipDate", string.Empty);
            nvc.Add("StoreNumber", string.Empty);
            nvc.Add("TaxCategory", string.Empty);
            nvc.Add("TxnDate", string.Empty);
            nvc.Add("Workstation", string.Empty);
            // The shipping block runs from ShipAddressName to ShipStreet2. These keys sit between
            // the header fields and the "SalesReceipt" line fields, and that position carries into
            // the order the mapping list receives.
            nvc.Add("ShipAddressName", string.Empty);
            nvc.Add("ShipCity", string.Empty);
            nvc.Add("ShipCompanyName", string.Empty);
            nvc.Add("ShipCountry", string.Empty);
            nvc.Add("ShipFullName", string.Empty);
            nvc.Add("ShipPhone", string.Empty);
            nvc.Add("ShipPhone2", string.Empty);
            nvc.Add("ShipPhone3", string.Empty);
            nvc.Add("ShipPhone4", string.Empty);
            nvc.Add("ShipPostalCode", string.Empty);
            nvc.Add("ShipBy", string.Empty);
            nvc.Add("Shipping", string.Empty);
            nvc.Add("ShipState", string.Empty);
            nvc.Add("ShipStreet", string.Empty);
            nvc.Add("ShipStreet2", string.Empty);
            // Line-level fields carry a "SalesReceipt" prefix, which keeps them apart from the
            // header keys. For example, header "Discount" and line "SalesReceiptDiscount" are two
            // distinct keys; renaming one to match the other would merge them into a single entry.
            nvc.Add("SalesReceiptALU", string.Empty);
            nvc.Add("SalesReceiptAssociate", string.Empty);
            nvc.Add("SalesReceiptAttribute", string.Empty);
            nvc.Add("SalesReceiptCommission", string.Empty);
            // ItemName and ItemInventoryDepartment have no "SalesReceipt" prefix, unlike the line
            // fields around them, so they use the same key names as the other POS item lists in
            // this class.
            nvc.Add("ItemName", string.Empty);
            nvc.Add("ItemInventoryDepartment", string.Empty);
            nvc.Add("SalesReceiptDesc2", string.Empty);
            nvc.Add("SalesReceiptDiscount", string.Empty);
            nvc.Add("SalesReceiptDiscountPercent", string.Empty);
            nvc.Add("SalesReceiptDiscountType", string.Empty);
            nvc.Add("SalesReceiptExtendedPrice", string.Empty);
            nvc.Add("SalesReceiptPrice", string.Empty);
            nvc.Add("SalesReceiptQty", string.Empty);
            nvc.Add("SalesReceiptSerialNumber", string.Empty);
            nvc.Add("SalesReceiptSize", string.Empty);
            nvc.Add("SalesReceiptTaxCode", string.Empty);
            nvc.Add("SalesReceiptUnitOfMeasure", string.Empty);
            nvc.Add("SalesReceiptUPC", string.Empty);
            // Tender fields are paired per payment kind: an amount, and for account, credit card
            // and gift card also a tip amount. The check and gift certificate entries add a number
            // key that identifies the instrument.
            nvc.Add("AccountTenderAmount", string.Empty);
            nvc.Add("AccountTipAmount", string.Empty);
            nvc.Add("CashTenderAmount", string.Empty);
            nvc.Add("CheckNumber", string.Empty);
            nvc.Add("CheckTenderAmount", string.Empty);
            nvc.Add("CreditCardName", string.Empty);
            nvc.Add("CreditCardTenderAmount", string.Empty);
            nvc.Add("CreditCardTipAmount", string.Empty);
            nvc.Add("DebitCardCashback", string.Empty);
            nvc.Add("DebitCardTenderAmount", string.Empty);
            nvc.Add("DepositTenderAmount", string.Empty);
            nvc.Add("GiftCertificateNumber", string.Empty);
            nvc.Add("GiftTenderAmount", string.Empty);
            nvc.Add("GiftCardTenderAmount", string.Empty);
            nvc.Add("GiftCardTipAmount", string.Empty);

                // The finished collection passes to the shared AddMappingFieldsToCollection. Any
                // key added after this call would not reach it, so new fields belong above this
                // line.
                AddMappingFieldsToCollection(nvc);

        }

        /// <summary>
        /// Collects the fields for a POS purchase order: 16 header keys from Associate to
        /// VendorName, then 11 item keys from ALU to UPC, 27 in total, with no conditions.
        /// </summary>
        private void addPOSPurchaseOrderTag()
        {

            NameValueCollection nvc = new NameValueCollection();

            nvc.Add("Associate", string.Empty);
            nvc.Add("CancelDate", string.Empty);
            nvc.Add("Discount", string.Empty);
            nvc.Add("DiscountPercent", string.Empty);
            nvc.Add("Fee", string.Empty);
            nvc.Add("Instructions", string.Empty);
            nvc.Add("PurchaseOrderNumber", string.Empty);
            nvc.Add("PurchaseOrderStatusDesc", string.Empty);
            nvc.Add("ShipToStoreNumber", string.Empty);
            nvc.Add("StartShipDate", string.Empty);
            nvc.Add("StoreNumber", string.Empty);
            nvc.Add("TermsDiscount", string.Empty);
            nvc.Add("TermsDiscountDays", string.Empty);
            nvc.Add("TermsNetDays", string.Empty);
            nvc.Add("TxnDate", string.Empty);
            nvc.Add("VendorName", string.Empty);
            // Item fields here use bare names such as "ALU", "Qty" and "Cost", unlike the prefixed
            // line fields of the POS sales receipt, so the same key text can mean an item field in
            // one list and be missing from another.
            nvc.Add("ALU", string.Empty);
            nvc.Add("Attribute", string.Empty);
            nvc.Add("Cost", string.Empty);
            nvc.Add("ItemName", string.Empty);
            nvc.Add("ItemInventoryDepartment", string.Empty);
            nvc.Add("Desc2", string.Empty);
            nvc.Add("ExtendedCost", string.Empty);
            nvc.Add("Qty", string.Empty);
            nvc.Add("Size", string.Empty);
            nvc.Add("UnitOfMeasure", string.Empty);
            nvc.Add("UPC", string.Empty);

            // The collection goes to AddMappingFieldsToCollection just as in the other tag
            // methods.
            AddMappingFieldsToCollection(nvc);

        }

        /// <summary>
        /// Collects the 6 fields for a POS time entry. This is the shortest list in the file, and
        /// it has no item or line fields.
        /// </summary>
        private void addPOSTimeEntryTag()
        {

            NameValueCollection nvc = new NameValueCollection();

            // ClockInTime and ClockOutTime are added as plain strings like every other key; this
            // method does no date parsing or validation.
            nvc.Add("ClockInTime", string.Empty);
            nvc.Add("ClockOutTime", string.Empty);
            nvc.Add("CreatedBy", string.Empty);
            nvc.Add("QuickBooksFlag", string.Empty);
            nvc.Add("EmployeeLoginName", string.Empty);
            nvc.Add("StoreNumber", string.Empty);

            AddMappingFieldsToCollection(nvc);

        }

        /// <summary>
        /// Collects the fields for a POS voucher: 21 header keys and 11 item keys, 32 in all. The
        /// item keys mirror the POS purchase order list except for the quantity key.
        /// </summary>
        private void addPOSVoucherTag()
        {

            NameValueCollection nvc = new NameValueCollection();

            nvc.Add("Associate", string.Empty);
            nvc.Add("Comments", string.Empty);
            nvc.Add("Discount", string.Empty);
            nvc.Add("DiscountPercent", string.Empty);
            nvc.Add("Fee", string.Empty);
            nvc.Add("Freight", string.Empty);
            nvc.Add("InvoiceDate", string.Empty);
            nvc.Add("InvoiceDueDate", string.Empty);
            nvc.Add("InvoiceNumber", string.Empty);
            nvc.Add("PayeeListID", string.Empty);
            nvc.Add("PurchaseOrderNumber", string.Empty);
            nvc.Add("QuickBooksFlag", string.Empty);
            nvc.Add("StoreNumber", string.Empty);
            nvc.Add("TermsDiscount", string.Empty);
            nvc.Add("TermsDiscountDays", string.Empty);
            nvc.Add("TermsNetDays", string.Empty);
            nvc.Add("TxnDate", string.Empty);
            nvc.Add("TxnState", string.Empty);
            nvc.Add("VendorName", string.Empty);
            nvc.Add("VoucherType", string.Empty);
            nvc.Add("Workstation", string.Empty);
            nvc.Add("ALU", string.Empty);
            nvc.Add("Attribute", string.Empty);
            nvc.Add("Cost", string.Empty);
            nvc.Add("ItemName", string.Empty);
            nvc.Add("ItemInventoryDepartment", string.Empty);
            nvc.Add("Desc2", string.Empty);
            nvc.Add("ExtendedCost", string.Empty);
            // The quantity key here is "QtyReceived", while the purchase order and transfer slip
            // use "Qty". The keys are distinct strings, so a mapping saved under one does not
            // match the other.
            nvc.Add("QtyReceived", string.Empty);
            nvc.Add("Size", string.Empty);
            nvc.Add("UnitOfMeasure", string.Empty);
            nvc.Add("UPC", string.Empty);

            AddMappingFieldsToCollection(nvc);
        }
        /// <summary>
        /// Collects the 14 fields for a POS inventory cost adjustment. The 10 header keys match the
        /// quantity adjustment list one for one; only the item part differs.
        /// </summary>
        private void addPOSInventoryCostAdjustmentTag()
        {

            NameValueCollection nvc = new NameValueCollection();

            nvc.Add("Associate", string.Empty);
            nvc.Add("Comments", string.Empty);
            nvc.Add("InventoryAdjustmentSource", string.Empty);
            nvc.Add("QuickBooksFlag", string.Empty);
            nvc.Add("RefNumber", string.Empty);
            nvc.Add("Reason", string.Empty);
            nvc.Add("StoreNumber", string.Empty);
            nvc.Add("TxnDate", string.Empty);
            nvc.Add("TxnState", string.Empty);
            nvc.Add("Workstation", string.Empty);
            nvc.Add("ItemName", string.Empty);
            nvc.Add("ItemInventoryDepartment", string.Empty);
            // NewCost is the only value-bearing item key in this list. There is no ALU, UPC or
            // serial key, unlike the quantity adjustment below.
            nvc.Add("NewCost", string.Empty);
            nvc.Add("UnitOfMeasure", string.Empty);

            AddMappingFieldsToCollection(nvc);

        }

        /// <summary>
        /// Collects the 17 fields for a POS inventory quantity adjustment: the same 10 header keys
        /// as the cost adjustment, then 7 item keys.
        /// </summary>
        private void addPOSInventoryQtyAdjustmentTag()
        {

            NameValueCollection nvc = new NameValueCollection();

            nvc.Add("Associate", string.Empty);
            nvc.Add("Comments", string.Empty);
            nvc.Add("InventoryAdjustmentSource", string.Empty);
            nvc.Add("QuickBooksFlag", string.Empty);
            nvc.Add("RefNumber", string.Empty);
            nvc.Add("Reason", string.Empty);
            nvc.Add("StoreNumber", string.Empty);
            nvc.Add("TxnDate", string.Empty);
            nvc.Add("TxnState", string.Empty);
            nvc.Add("Workstation", string.Empty);
            nvc.Add("ItemName", string.Empty);
            nvc.Add("ALU", string.Empty);
            nvc.Add("ItemInventoryDepartment", string.Empty);
            // NewQuantity stands where the cost adjustment has NewCost, and SerialNumber, ALU and
            // UPC are added as further item identifiers.
            nvc.Add("NewQuantity", string.Empty);
            nvc.Add("SerialNumber", string.Empty);
            nvc.Add("UnitOfMeasure", string.Empty);
            nvc.Add("UPC", string.Empty);

            AddMappingFieldsToCollection(nvc);
        }

        /// <summary>
        /// Collects the 18 fields for a POS transfer slip, which names both a source and a
        /// destination store instead of a single StoreNumber.
        /// </summary>
        private void addPOSTransferSlipTag()
        {

            NameValueCollection nvc = new NameValueCollection();

            // RefNumber is added first here, whereas the adjustment lists add it after other
            // header keys. Because the collection keeps insertion order, it appears first in this
            // tag's list.
            nvc.Add("RefNumber", string.Empty);
            nvc.Add("Associate", string.Empty);
            nvc.Add("Carrier", string.Empty);
            nvc.Add("Comments", string.Empty);
            nvc.Add("Freight", string.Empty);
            // FromStoreNumber and ToStoreNumber replace the single StoreNumber key used by the
            // other POS lists, so a mapping on "StoreNumber" has no matching key in this tag.
            nvc.Add("FromStoreNumber", string.Empty);
            nvc.Add("SlipETA", string.Empty);
            nvc.Add("ToStoreNumber", string.Empty);
            nvc.Add("TxnDate", string.Empty);
            nvc.Add("TxnState", string.Empty);
            nvc.Add("Workstation", string.Empty);
            nvc.Add("ItemName", string.Empty);
            nvc.Add("ALU", string.Empty);
            nvc.Add("ItemInventoryDepartment", string.Empty);
            nvc.Add("Qty", string.Empty);
            nvc.Add("SerialNumber", string.Empty);
            nvc.Add("UnitOfMeasure", string.Empty);
            nvc.Add("UPC", string.Empty);

            AddMappingFieldsToCollection(nvc);

        }

        #endregion

        #region Online Tags


        /// <summary>
        /// Collects the fields for an online sales receipt. 77 keys are added on every call, and
        /// CountryVersion picks the tax keys. For "US" that adds ApplyTaxAfterDiscount, giving 78.
        /// For any other value it adds ShippingTaxCode and GlobalTaxCalculation, giving 79.
        /// </summary>
        private void addOnlineSalesReceiptTag()
        {
            NameValueCollection nvc = new NameValueCollection();
            nvc.Add("DocNumber", string.Empty);
            nvc.Add("TxnDate", string.Empty);
            nvc.Add("DepartmentRef", string.Empty);
            nvc.Add("PrivateNote", string.Empty);
            // Custom fields come as three name/value pairs, numbered 1 to 3. A fourth pair would
            // need two more keys following the same pattern.
            nvc.Add("CustomFieldName1", string.Empty);
            nvc.Add("CustomFieldValue1", string.Empty);
            nvc.Add("CustomFieldName2", string.Empty);
            nvc.Add("CustomFieldValue2", string.Empty);
            nvc.Add("CustomFieldName3", string.Empty);
            nvc.Add("CustomFieldValue3", string.Empty);
            nvc.Add("TxnStatus", string.Empty);
            // The keys starting with "Line" describe a single sales line, the discount line
            // included; the header keys around them appear once per receipt.
            nvc.Add("LineDescription", string.Empty);
            nvc.Add("LineAmount", string.Empty);
            nvc.Add("LineSalesItemRefName", string.Empty);
            nvc.Add("SKU", string.Empty);
            nvc.Add("LineSalesItemClassRef", string.Empty);
            nvc.Add("LineSalesItemUnitPrice", string.Empty);
            nvc.Add("LineSalesItemQty", string.Empty);
            nvc.Add("LineSalesItemTaxCodeRefValue", string.Empty);
            nvc.Add("LineSalesItemServiceDate", string.Empty);
            nvc.Add("LineDiscountAmount", string.Empty);
            nvc.Add("LineDiscountPercentBased", string.Empty);
            nvc.Add("LineDiscountPercent", string.Empty);
            nvc.Add("LineDiscountAccountRefName", string.Empty);
            nvc.Add("TxnTaxCodeRefName", string.Empty);            
            // The customer key here is CustomerFullyQualifiedName, while the invoice list uses
            // CustomerRefDisplayName. They are separate keys, so a mapping saved for one tag does
            // not match the other.
            nvc.Add("CustomerFullyQualifiedName", string.Empty);
            nvc.Add("CustomerMemo", string.Empty);
            // Each address block (bill, ship, ship-from) has the same 12 keys: five lines, city,
            // country, subdivision code, postal code, note, latitude and longitude. Note that
            // Line4 and Line5 are added after Note, not after Line3.
            nvc.Add("BillAddrLine1", string.Empty);
            nvc.Add("BillAddrLine2", string.Empty);
            nvc.Add("BillAddrLine3", string.Empty);
            nvc.Add("BillAddrCity", string.Empty);
            nvc.Add("BillAddrCountry", string.Empty);
            nvc.Add("BillAddrSubDivisionCode", string.Empty);
            nvc.Add("BillAddrPostalCode", string.Empty);
            nvc.Add("BillAddrNote", string.Empty);
            nvc.Add("BillAddrLine4", string.Empty);
            nvc.Add("BillAddrLine5", string.Empty);
            nvc.Add("BillAddrLat", string.Empty);
            nvc.Add("BillAddrLong", string.Empty);
            nvc.Add("ShipAddrLine1", string.Empty);
            nvc.Add("ShipAddrLine2", string.Empty);
            nvc.Add("ShipAddrLine3", string.Empty);
            nvc.Add("ShipAddrCity", string.Empty);
            nvc.Add("ShipAddrCountry", string.Empty);
            nvc.Add("ShipAddrSubDivisionCode", string.Empty);
            nvc.Add("ShipAddrPostalCode", string.Empty);
            nvc.Add("ShipAddrNote", string.Empty);
            nvc.Add("ShipAddrLine4", string.Empty);
            nvc.Add("ShipAddrLine5", string.Empty);
            nvc.Add("ShipAddrLat", string.Empty);
            nvc.Add("ShipAddrLong", string.Empty);
            nvc.Add("ShipFromAddrLine1", string.Empty);
            nvc.Add("ShipFromAddrLine2", string.Empty);
            nvc.Add("ShipFromAddrLine3", string.Empty);
            nvc.Add("ShipFromAddrCity", string.Empty);
            nvc.Add("ShipFromAddrCountry", string.Empty);
            nvc.Add("ShipFromAddrSubDivisionCode", string.Empty);
            nvc.Add("ShipFromAddrPostalCode", string.Empty);
            nvc.Add("ShipFromAddrNote", string.Empty);
            nvc.Add("ShipFromAddrLine4", string.Empty);
            nvc.Add("ShipFromAddrLine5", string.Empty);
            nvc.Add("ShipFromAddrLat", string.Empty);
            nvc.Add("ShipFromAddrLong", string.Empty);         
            nvc.Add("ClassRef", string.Empty);
            nvc.Add("ShipMethodRef", string.Empty);
            nvc.Add("ShipDate", string.Empty);
            nvc.Add("TrackingNum", string.Empty);
            nvc.Add("PrintStatus", string.Empty);
            nvc.Add("EmailStatus", string.Empty);
            nvc.Add("PrimaryPhone", string.Empty);
            nvc.Add("BillEmail", string.Empty);            
            nvc.Add("Shipping", string.Empty);
            // The comparison with "US" is an ordinal, case-sensitive string test. A CountryVersion
            // of "us", "" or null therefore counts as non-US and gets ShippingTaxCode.
            if (CommonUtilities.GetInstance().CountryVersion != "US")
                nvc.Add("ShippingTaxCode", string.Empty);
            nvc.Add("PaymentRefNumber", string.Empty);
            nvc.Add("PaymentMethodRef", string.Empty);
            nvc.Add("DepositToAccountRef", string.Empty);
            // This condition is the reverse of the one above. For any single value of
            // CountryVersion, exactly one of ApplyTaxAfterDiscount and the non-US pair
            // (ShippingTaxCode and GlobalTaxCalculation) is added.
            if (CommonUtilities.GetInstance().CountryVersion == "US")
                nvc.Add("ApplyTaxAfterDiscount", string.Empty);
            nvc.Add("CurrencyRef", string.Empty);
            nvc.Add("ExchangeRate", string.Empty);
            // GlobalTaxCalculation goes last in the non-US case. It follows the currency keys, so
            // its position differs from where the invoice list places it.
            if (CommonUtilities.GetInstance().CountryVersion != "US")
                nvc.Add("GlobalTaxCalculation", string.Empty);

            // CountryVersion is read fresh at each check above. The collection passed here
            // reflects the value it held during this call.
            AddMappingFieldsToCollection(nvc);
        }

        /// <summary>
        /// Collects the fields for an online invoice. 80 keys are added on every call. For "US",
        /// ApplyTaxAfterDiscount makes 81. Any other country gets GlobalTaxCalculation and
        /// ShippingTaxCode, making 82, and "FR" or "IN" also gets TransactionLocationType, making
        /// 83.
        /// </summary>
        private void addOnlineInvoiceTag()
        {
            NameValueCollection nvc = new NameValueCollection();
            nvc.Add("DocNumber", string.Empty);
            nvc.Add("CustomFieldName1", string.Empty);
            nvc.Add("CustomFieldValue1", string.Empty);
            nvc.Add("CustomFieldName2", string.Empty);
            nvc.Add("CustomFieldValue2", string.Empty);
            nvc.Add("CustomFieldName3", string.Empty);
            nvc.Add("CustomFieldValue3", string.Empty);
            nvc.Add("TxnDate", string.Empty);
            // This list uses DepartmentRefName, while the online sales receipt uses DepartmentRef.
            // The keys are distinct, so the same department column must be mapped separately for
            // each tag.
            nvc.Add("DepartmentRefName", string.Empty);
            nvc.Add("PrivateNote", string.Empty);
            nvc.Add("LineDescription", string.Empty);
            nvc.Add("LineAmount", string.Empty);
            nvc.Add("LineSalesItemRefName", string.Empty);
            nvc.Add("SKU", string.Empty);
            nvc.Add("LineSalesItemClassRef", string.Empty);
            nvc.Add("LineSalesItemUnitPrice", string.Empty);
            nvc.Add("LineSalesItemQty", string.Empty);
            nvc.Add("LineSalesItemTaxCodeRefValue", string.Empty);
            nvc.Add("LineSalesItemServiceDate", string.Empty);
            nvc.Add("LineDiscountAmount", string.Empty);
            nvc.Add("LineDiscountPercentBased", string.Empty);
            nvc.Add("LineDiscountPercent", string.Empty);
            nvc.Add("LineDiscountAccountRefName", string.Empty);
            nvc.Add("TxnTaxCodeRefName", string.Empty);
            // CustomerRefDisplayName is the customer key for invoices; it has no counterpart key
            // in the sales receipt list.
            nvc.Add("CustomerRefDisplayName", string.Empty);
            nvc.Add("CustomerMemo", string.Empty);
            nvc.Add("BillAddrLine1", string.Empty);
            nvc.Add("BillAddrLine2", string.Empty);
            nvc.Add("BillAddrLine3", string.Empty);
            nvc.Add("BillAddrCity", string.Empty);
            nvc.Add("BillAddrCountry", string.Empty);
            nvc.Add("BillAddrSubDivisionCode", string.Empty);
            nvc.Add("BillAddrPostalCode", string.Empty);
            nvc.Add("BillAddrNote", string.Empty);
            nvc.Add("BillAddrLine4", string.Empty);
            nvc.Add("BillAddrLine5", string.Empty);
            nvc.Add("BillAddrLat", string.Empty);
            nvc.Add("BillAddrLong", string.Empty);
            nvc.Add("ShipAddrLine1", string.Empty);
            nvc.Add("ShipAddrLine2", string.Empty);
            nvc.Add("ShipAddrLine3", string.Empty);
            nvc.Add("ShipAddrCity", string.Empty);
            nvc.Add("ShipAddrCountry", string.Empty);
            nvc.Add("ShipAddrSubDivisionCode", string.Empty);
            nvc.Add("ShipAddrPostalCode", string.Empty);
            nvc.Add("ShipAddrNote", string.Empty);
            nvc.Add("ShipAddrLine4", string.Empty);
            nvc.Add("ShipAddrLine5", string.Empty);
            nvc.Add("ShipAddrLat", string.Empty);
            nvc.Add("ShipAddrLong", string.Empty);
            nvc.Add("ShipFromAddrLine1", string.Empty);
            nvc.Add("ShipFromAddrLine2", string.Empty);
            nvc.Add("ShipFromAddrLine3", string.Empty);
            nvc.Add("ShipFromAddrCity", string.Empty);
            nvc.Add("ShipFromAddrCountry", string.Empty);
            nvc.Add("ShipFromAddrSubDivisionCode", string.Empty);
            nvc.Add("ShipFromAddrPostalCode", string.Empty);
            nvc.Add("ShipFromAddrNote", string.Empty);
            nvc.Add("ShipFromAddrLine4", string.Empty);
            nvc.Add("ShipFromAddrLine5", string.Empty);
            nvc.Add("ShipFromAddrLat", string.Empty);
            nvc.Add("ShipFromAddrLong", string.Empty);
            // SalesTermRefName and DueDate are invoice-only payment terms here; the sales receipt
            // list instead has payment keys such as PaymentMethodRef.
            nvc.Add("SalesTermRefName", string.Empty);
            nvc.Add("DueDate", string.Empty);
            // Here GlobalTaxCalculation comes right after DueDate, not at the end as in the sales
            // receipt list. For non-US countries this places it earlier in the ordered list.
            if (CommonUtilities.GetInstance().CountryVersion != "US")
                nvc.Add("GlobalTaxCalculation", string.Empty);
            nvc.Add("AllowOnlineACHPayment", string.Empty);
            nvc.Add("AllowOnlineCreditCardPayment", string.Empty);
            nvc.Add("ShipMethodRef", string.Empty);
            nvc.Add("ShipDate", string.Empty);
            nvc.Add("TrackingNum", string.Empty);
            // As in the sales receipt method, the "US" test here and the "!= US" tests around it
            // split every CountryVersion value between ApplyTaxAfterDiscount and the non-US tax
            // keys.
            if (CommonUtilities.GetInstance().CountryVersion == "US")
                nvc.Add("ApplyTaxAfterDiscount", string.Empty);
            nvc.Add("CurrencyRef", string.Empty);
            nvc.Add("ExchangeRate", string.Empty);
            nvc.Add("PrintStatus", string.Empty);
            nvc.Add("EmailStatus", string.Empty);
            nvc.Add("PrimaryPhone", string.Empty);
            nvc.Add("BillEmail", string.Empty);
            // BillEmailCc and BillEmailBcc appear only in the invoice list, next to BillEmail.
            nvc.Add("BillEmailCc", string.Empty);
            nvc.Add("BillEmailBcc", string.Empty);
            nvc.Add("Shipping", string.Empty);
            // ShippingTaxCode follows Shipping, as in the sales receipt list, and uses the same
            // non-US condition.
            if (CommonUtilities.GetInstance().CountryVersion != "US")
                nvc.Add("ShippingTaxCode", string.Empty);
            nvc.Add("DepositToAccountRef", string.Empty);            
            // Deposit is the last key added on every call; only TransactionLocationType can follow
            // it.
            nvc.Add("Deposit", string.Empty);

            // Only the exact strings "FR" and "IN" add TransactionLocationType, and both also pass
            // the non-US checks. For example, CountryVersion "IN" gives 80 + GlobalTaxCalculation
            // + ShippingTaxCode + TransactionLocationType = 83 keys.
            if (CommonUtilities.GetInstance().CountryVersion == "FR" || CommonUtilities.GetInstance().CountryVersion == "IN")            
                nvc.Add("TransactionLocationType", string.Empty);
            
            // The collection goes to AddMappingFieldsToCollection after all country-dependent keys
            // are in place.
            AddMappingFieldsToCollection(nvc);
        }

        /// <summary>
        /// Collects the 17 fields for an online time activity. The list has no country or
        /// import-type conditions, so it is the same on every call.
        /// </summary>
        private void addOnlineTimeActivityTag()
        {
             NameValueCollection nvc = new NameValueCollection();
            // Id is added as a mappable field here; none of the other online lists in this file
            // includes an Id key.
            nvc.Add("Id", string.Empty);
            nvc.Add("TxnDate", string.Empty);
            nvc.Add("NameOf", string.Empty);
            // NameOf is a separate key from EmployeeVendorRefName, so the entity kind and the
            // entity name can be mapped from different columns.
            nvc.Add("EmployeeVendorRefName", string.Empty);
            nvc.Add("CustomerRefName", string.Empty);
            nvc.Add("DepartmentRefName", string.Empty);
            nvc.Add("PayrollItemRef", string.Empty);
            nvc.Add("ItemRefName", string.Empty);
            nvc.Add("ClassRefName", string.Empty);
            nvc.Add("BillableStatus", string.Empty);
            nvc.Add("Taxable", string.Empty);
            nvc.Add("HourlyRate", string.Empty);
            // Duration, BreakDuration, StartTime and EndTime are all added as independent keys;
            // nothing here ties them together or checks them against each other.
            nvc.Add("Duration", string.Empty); 
            nvc.Add("BreakDuration", string.Empty);
            nvc.Add("StartTime", string.Empty);
            nvc.Add("EndTime", string.Empty);
            nvc.Add("Description", string.Empty);
            
            AddMappingFieldsToCollection(nvc);
        }

        /// <summary>
        /// Collects the fields for an online bill. 28 keys are added on every call, with account
        /// lines first and then item lines. Non-US countries add GlobalTaxCalculation, giving 29,
        /// and "FR" also adds TransactionLocationType, giving 30.
        /// </summary>
        private void addOnlineBillTag()
        {
            NameValueCollection nvc = new NameValueCollection();
            nvc.Add("DocNumber", string.Empty);
            nvc.Add("TxnDate", string.Empty);
            nvc.Add("PrivateNote", string.Empty);
            nvc.Add("DepartmentRef", string.Empty);
            nvc.Add("CurrencyRef", string.Empty);
            nvc.Add("ExchangeRate", string.Empty);
            // Account-line keys come first, then item-line keys. The item block uses a "LineItem"
            // prefix (for example LineItemAmount next to LineAmount), so the two kinds of line
            // keep separate keys.
            nvc.Add("LineDescription", string.Empty);
            nvc.Add("LineAmount", string.Empty);
            nvc.Add("LineCustomerRef", string.Empty);
            nvc.Add("LineAccountRef", string.Empty);
            nvc.Add("LineAccountClass", string.Empty);
            nvc.Add("LineBillableStatus", string.Empty);
            nvc.Add("LineAccountTaxCodeRef", string.Empty);
            nvc.Add("VendorRefName", string.Empty);
            nvc.Add("APAccountRefName", string.Empty);
            nvc.Add("SalesTermRefName", string.Empty);
            nvc.Add("DueDate", string.Empty);
            // GlobalTaxCalculation sits between the header keys and the item-line keys in the
            // non-US case, which moves every later key one place down in the ordered list.
            if (CommonUtilities.GetInstance().CountryVersion != "US")
                nvc.Add("GlobalTaxCalculation", string.Empty);
            // Line customer and billable status come in both forms: LineCustomerRef and
            // LineBillableStatus for account lines, LineItemCustomerRef and LineItemBillableStatus
            // for item lines.
            nvc.Add("LineItemDescription", string.Empty);
            nvc.Add("LineItemAmount", string.Empty);
            nvc.Add("LineItemRef", string.Empty);
            nvc.Add("SKU", string.Empty);
            nvc.Add("LineClassRef", string.Empty);
            nvc.Add("LineItemQty", string.Empty);
            nvc.Add("LineItemUnitPrice", string.Empty);
            nvc.Add("LineItemTaxCodeRef", string.Empty);
            nvc.Add("LineItemCustomerRef", string.Empty);
            nvc.Add("LineItemBillableStatus", string.Empty);

            nvc.Add("TxnTaxCodeRefName", string.Empty);
            // Unlike the invoice, only "FR" adds TransactionLocationType here; "IN" does not.
            if (CommonUtilities.GetInstance().CountryVersion == "FR")
                nvc.Add("TransactionLocationType", string.Empty);

            // The collection goes to AddMappingFieldsToCollection with the count set by
            // CountryVersion as described above.
            AddMappingFieldsToCollection(nvc);
        }
        /// <summary>
        /// Collects the fields for an online journal entry: 16 keys for "US" and 18 for any other
        /// CountryVersion, the extra two being line tax fields.
        /// </summary>
        private void addOnlineJournalEntryTag()
        {

             NameValueCollection nvc = new NameValueCollection();
             nvc.Add("DocNumber", string.Empty);
             nvc.Add("TxnDate", string.Empty);
             nvc.Add("PrivateNote", string.Empty);
            nvc.Add("LineDescription", string.Empty);
            nvc.Add("LineBillableStatus", string.Empty);
            // LineEntityType and LineEntityRef are separate keys, so the kind of entity and its
            // reference can be mapped independently for each journal line.
            nvc.Add("LineEntityType", string.Empty);
            nvc.Add("LineEntityRef", string.Empty);
            nvc.Add("LineAccountRef", string.Empty);
            nvc.Add("LineClassRef", string.Empty);
            nvc.Add("LineDepartmentRef", string.Empty);
            nvc.Add("LineTaxCodeRef", string.Empty);
             // The braces group both tax keys under one condition, so LineTaxApplicableOn and
             // LineTaxAmount are either both added or both left out.
             if (CommonUtilities.GetInstance().CountryVersion != "US")
            {
            nvc.Add("LineTaxApplicableOn", string.Empty);
            nvc.Add("LineTaxAmount", string.Empty);
            }
            // Debit and Credit are two separate keys, so a source can supply the amount in either
            // column.
            nvc.Add("Adjustment", string.Empty);
            nvc.Add("Debit", string.Empty);
            nvc.Add("Credit", string.Empty);
            nvc.Add("CurrencyRef", string.Empty);
            nvc.Add("ExchangeRate", string.Empty);

            AddMappingFieldsToCollection(nvc);

        }

        /// <summary>
        /// Collects the fields for an online purchase order: 67 keys on every call, plus
        /// GlobalTaxCalculation for non-US countries, giving 68. There is no "FR" or "IN" branch in
        /// this list.
        /// </summary>
        private void addOnlinePurchaseOrderTag()
        {
            NameValueCollection nvc = new NameValueCollection();
            nvc.Add("DocNumber", string.Empty);
            nvc.Add("TxnDate", string.Empty);
            nvc.Add("PrivateNote", string.Empty);
            nvc.Add("CustomFieldName1", string.Empty);
            nvc.Add("CustomFieldValue1", string.Empty);
            nvc.Add("CustomFieldName2", string.Empty);
            nvc.Add("CustomFieldValue2", string.Empty);
            nvc.Add("CustomFieldName3", string.Empty);
            nvc.Add("CustomFieldValue3", string.Empty);            
    
            // Item-line keys (LineItemRef through LineBillableStatus) are followed by account-line
            // keys with a "LineAccount" prefix. LineCustomerRef and LineBillableStatus belong to
            // the item block here, whereas the bill list uses the same names for its account
            // lines.
            nvc.Add("LineDescription", string.Empty);
            nvc.Add("LineAmount", string.Empty);            
            nvc.Add("LineItemRef", string.Empty);            
            nvc.Add("SKU", string.Empty);
            nvc.Add("LineClassRef", string.Empty);            
            nvc.Add("LineItemQty", string.Empty);
            nvc.Add("LineItemUnitPrice", string.Empty);            
            nvc.Add("LineItemTaxCodeRef", string.Empty);
            nvc.Add("LineCustomerRef", string.Empty);
            nvc.Add("LineBillableStatus", string.Empty);            
            nvc.Add("LineAccountDescription", string.Empty);
            nvc.Add("LineAccountAmount", string.Empty);
            nvc.Add("LineAccountCustomerRef", string.Empty);
            nvc.Add("LineAccountClassRef", string.Empty);
            nvc.Add("LineAccountRef", string.Empty);
            nvc.Add("LineAccountBillableStatus", string.Empty);
            nvc.Add("LineAccountTaxCodeRef", string.Empty);
            nvc.Add("TxnTaxCodeRefName", string.Empty);
            // TotalTax and the three TaxLine/TaxPercent keys are added for every country here,
            // while the purchase method below adds them only for "US".
            nvc.Add("TotalTax", string.Empty);
            nvc.Add("TaxLineAmount", string.Empty);
            nvc.Add("TaxPercentBased", string.Empty);
            nvc.Add("TaxPercent", string.Empty);
            nvc.Add("VendorRef", string.Empty);
            nvc.Add("APAccountRef", string.Empty);
            nvc.Add("POEmail", string.Empty);
            nvc.Add("ClassRef", string.Empty);
            nvc.Add("SalesTermRef", string.Empty);
            nvc.Add("DueDate", string.Empty);
            // The vendor address uses the same 12-key layout as the ship address that follows,
            // with Line4 and Line5 placed after Note.
            nvc.Add("VendorAddrLine1", string.Empty);
            nvc.Add("VendorAddrLine2", string.Empty);
            nvc.Add("VendorAddrLine3", string.Empty);
            nvc.Add("VendorAddrCity", string.Empty);
            nvc.Add("VendorAddrCountry", string.Empty);
            nvc.Add("VendorAddrSubDivisionCode", string.Empty);
            nvc.Add("VendorAddrPostalCode", string.Empty);
            nvc.Add("VendorAddrNote", string.Empty);
            nvc.Add("VendorAddrLine4", string.Empty);
            nvc.Add("VendorAddrLine5", string.Empty);
            nvc.Add("VendorAddrLat", string.Empty);
            nvc.Add("VendorAddrLong", string.Empty);
            nvc.Add("ShipAddrLine1", string.Empty);
            nvc.Add("ShipAddrLine2", string.Empty);
            nvc.Add("ShipAddrLine3", string.Empty);
            nvc.Add("ShipAddrCity", string.Empty);
            nvc.Add("ShipAddrCountry", string.Empty);
            nvc.Add("ShipAddrSubDivisionCode", string.Empty);
            nvc.Add("ShipAddrPostalCode", string.Empty);
            nvc.Add("ShipAddrNote", string.Empty);
            nvc.Add("ShipAddrLine4", string.Empty);
            nvc.Add("ShipAddrLine5", string.Empty);
            nvc.Add("ShipAddrLat", string.Empty);
            nvc.Add("ShipAddrLong", string.Empty);            
            nvc.Add("ShipMethodRef", string.Empty);
            nvc.Add("POStatus", string.Empty);
            nvc.Add("CurrencyRef", string.Empty);
            nvc.Add("ExchangeRate", string.Empty);
            // This single statement is the only country-dependent key in the purchase order list;
            // the mis-indented line is still the body of the if.
            if (CommonUtilities.GetInstance().CountryVersion != "US")
            nvc.Add("GlobalTaxCalculation", string.Empty);
            nvc.Add("EmailStatus", string.Empty);
            nvc.Add("BillEmail", string.Empty);

            // The collection goes to AddMappingFieldsToCollection after the optional
            // GlobalTaxCalculation key.
            AddMappingFieldsToCollection(nvc);


        }

        /// <summary>
        /// Collects the fields for an online purchase. The list depends on CountryVersion and on
        /// SelectedOnlineImportType. For example, "US" with CheckPurchase gives 24 + 5 tax + 3
        /// entity + PrintStatus = 33 keys, and "FR" with CreditCardPurchase gives 24 + 3 + Credit +
        /// GlobalTaxCalculation + TransactionLocationType = 30.
        /// </summary>
        private void addOnlinePurchaseTag()
        {
            NameValueCollection nvc = new NameValueCollection();
            // The 24 keys from DocNumber to LineAccountTaxCodeRef are added on every call,
            // whatever the country or import type.
            nvc.Add("DocNumber", string.Empty);
            nvc.Add("TxnDate", string.Empty);
            nvc.Add("PrivateNote", string.Empty);            
            nvc.Add("PaymentMethodRef", string.Empty);
            nvc.Add("DepartmentRef", string.Empty);
            nvc.Add("CurrencyRef", string.Empty);
            nvc.Add("ExchangeRate", string.Empty);
            nvc.Add("LineDescription", string.Empty);
            nvc.Add("LineAmount", string.Empty);
            nvc.Add("LineItemRef", string.Empty);
            nvc.Add("SKU", string.Empty);
            nvc.Add("LineClassRef", string.Empty);
            nvc.Add("LineItemQty", string.Empty);
            nvc.Add("LineItemUnitPrice", string.Empty);
            nvc.Add("LineItemTaxCodeRef", string.Empty);
            nvc.Add("LineCustomerRef", string.Empty);
            nvc.Add("LineBillableStatus", string.Empty);
            nvc.Add("LineAccountDescription", string.Empty);
            nvc.Add("LineAccountAmount", string.Empty);
            nvc.Add("LineAccountCustomerRef", string.Empty);
            nvc.Add("LineAccountClassRef", string.Empty);
            nvc.Add("LineAccountRef", string.Empty);
            nvc.Add("LineAccountBillableStatus", string.Empty);
            nvc.Add("LineAccountTaxCodeRef", string.Empty);
            // The five transaction tax keys are grouped so they are added together, and only for
            // exactly "US". Any other value, null included, skips all five.
            if (CommonUtilities.GetInstance().CountryVersion == "US")
            {
                nvc.Add("TxnTaxCodeRefName", string.Empty);
                nvc.Add("TotalTax", string.Empty);
                nvc.Add("TaxLineAmount", string.Empty);
                nvc.Add("TaxPercentBased", string.Empty);
                nvc.Add("TaxPercent", string.Empty);
            }
            // AccountRef, EntityType and EntityRef are added on every call, before the import-type
            // checks.
            nvc.Add("AccountRef", string.Empty);
            nvc.Add("EntityType", string.Empty);
            nvc.Add("EntityRef", string.Empty);
            // SelectedOnlineImportType is read once into a local, so the two checks below see the
            // same value even if the shared state changes between them.
            OnlineImportType selectedType = CommonUtilities.GetInstance().SelectedOnlineImportType;
            // Every type except CreditCardPurchase gets PrintStatus. CheckPurchase therefore gets
            // PrintStatus, and so does any other type.
            if (selectedType != OnlineImportType.CreditCardPurchase)
                nvc.Add("PrintStatus", string.Empty);
            // Every type except CheckPurchase gets Credit. CreditCardPurchase gets Credit but not
            // PrintStatus, CheckPurchase gets PrintStatus but not Credit, and any third type gets
            // both.
            if (selectedType != OnlineImportType.CheckPurchase)
                nvc.Add("Credit", string.Empty);
            // GlobalTaxCalculation is the non-US counterpart of the "US"-only tax block above, so
            // for a given CountryVersion exactly one of the two is added.
            if (CommonUtilities.GetInstance().CountryVersion != "US")
                nvc.Add("GlobalTaxCalculation", string.Empty);
            // As in the bill list, only "FR" adds TransactionLocationType, and it does so after
            // GlobalTaxCalculation.
            if (CommonUtilities.GetInstance().CountryVersion == "FR")
                nvc.Add("TransactionLocationType", string.Empty);
            
            // The collection goes to AddMappingFieldsToCollection with keys chosen by both the
            // country and the import type that held during this call.
            AddMappingFieldsToCollection(nvc);

        }
        #endregion
    }

}
