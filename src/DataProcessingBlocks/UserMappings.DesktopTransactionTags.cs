/*
 * Builds, for each supported transaction or list type, the set of field names that import data can
 * be mapped onto, and passes that set to AddMappingFieldsToCollection. Every method follows the
 * same path: it creates a fresh NameValueCollection, adds each name with an empty value in a fixed
 * order, sometimes merges in the entries returned by AddressTag, and ends with one
 * AddMappingFieldsToCollection call. A few lists depend on shared state that is read each time the
 * method runs. The static TransactionImporter.rdbdesktopbutton flag adds extra sales receipt names
 * when it is false. CommonUtilities.GetInstance().CountryVersion adds SalesTax to checks and bills
 * for AU, UK and CA. No collection is kept between calls, so one list never carries names into
 * another.
 */
using EDI.Constant;
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using TransactionImporter;

namespace DataProcessingBlocks
{
    public partial class UserMappings
    {
        /// <summary>
        /// Assembles the estimate list: 56 named entries plus whatever AddressTag contributes,
        /// placed between EstimateRefNumber and IsActive. A NameValueCollection keeps keys in the
        /// order they were first added, so AddMappingFieldsToCollection receives the names in
        /// exactly the order written here. Moving a line therefore changes the order the mapping
        /// step sees, even though the set of names stays the same.
        /// </summary>
        private void addEstimateTag()
        {
            // The default constructor matches keys case-insensitively. Two names that differ only
            // in letter case would share one key, and Add would give that key a second value
            // instead of creating a second entry. Every name in this method, including those
            // merged from AddressTag, must stay distinct when case is ignored.
            NameValueCollection fields = new NameValueCollection();
            // Values are always string.Empty in every method here. Only the names carry
            // information for AddMappingFieldsToCollection.
            fields.Add("CustomerRefFullName", string.Empty);
            fields.Add("Currency", string.Empty);
            fields.Add("ClassRefFullName", string.Empty);
            fields.Add("TemplateRefFullName", string.Empty);
            fields.Add("TxnDate", string.Empty);
            fields.Add("EstimateRefNumber", string.Empty);
            // Add with a NameValueCollection argument copies every entry of the returned
            // collection into this one at the current end of the list. If a returned name already
            // exists here, its values are appended to that existing key rather than becoming a new
            // entry. Address names therefore must not repeat any name added before or after this
            // call.
            fields.Add(AddressTag());
            fields.Add("IsActive", string.Empty);
            fields.Add("PONumber", string.Empty);
            fields.Add("TermsRefFullName", string.Empty);
            fields.Add("DueDate", string.Empty);
            fields.Add("SalesRepRefFullName", string.Empty);
            fields.Add("FOB", string.Empty);
            fields.Add("ItemSalesTaxRefFullName", string.Empty);
            fields.Add("Memo", string.Empty);
            fields.Add("CustomerMsgRefFullName", string.Empty);
            fields.Add("IsToBeEmailed", string.Empty);
            fields.Add("IsTaxIncluded", string.Empty);
            fields.Add("CustomerSalesTaxCodeFullName", string.Empty);
            fields.Add("ExchangeRate", string.Empty);
            fields.Add("ItemRefFullName", string.Empty);
            fields.Add("Description", string.Empty);
            fields.Add("Quantity", string.Empty);
            fields.Add("EstimateUnitOfMeasure", string.Empty);
            fields.Add("Rate", string.Empty);
            // EstLineClassRefFullName is a separate key from the header ClassRefFullName added
            // earlier. If both used the same name, the case-insensitive collection would merge
            // them into one key holding two empty values.
            fields.Add("EstLineClassRefFullName", string.Empty);
            fields.Add("Amount", string.Empty);
            fields.Add("InventorySiteRefFullName", string.Empty);
            fields.Add("InventorySiteLocationRef", string.Empty);
            fields.Add("SalesTaxCodeFullName", string.Empty);
            fields.Add("MarkupRate", string.Empty);
            fields.Add("MarkupRatePercent", string.Empty);
            fields.Add("PriceLevelRefFullName", string.Empty);
            // Custom fields come as three numbered name/value pairs, and the digit is part of each
            // key. A fourth pair would need two new names of its own, such as CustomFieldName4 and
            // CustomFieldValue4.
            fields.Add("CustomFieldName1", string.Empty);
            fields.Add("CustomFieldValue1", string.Empty);
            fields.Add("CustomFieldName2", string.Empty);
            fields.Add("CustomFieldValue2", string.Empty);
            fields.Add("CustomFieldName3", string.Empty);
            fields.Add("CustomFieldValue3", string.Empty);
            // The item-group names carry an ItemGroup prefix, including their own three
            // custom-field pairs. This keeps them apart from ItemRefFullName, Quantity and
            // CustomFieldName1–3 above, which would otherwise collapse into the same keys.
            fields.Add("ItemGroupFullName", string.Empty);
            fields.Add("ItemGroupQuantity", string.Empty);
            fields.Add("ItemGroupUOM", string.Empty);
            fields.Add("ItemGroupInventorySiteFullName", string.Empty);
            fields.Add("InventorySiteLocationRefFullName", string.Empty);
            fields.Add("ItemGroupCustomFieldName1", string.Empty);
            fields.Add("ItemGroupCustomFieldValue1", string.Empty);
            fields.Add("ItemGroupCustomFieldName2", string.Empty);
            fields.Add("ItemGroupCustomFieldValue2", string.Empty);
            fields.Add("ItemGroupCustomFieldName3", string.Empty);
            fields.Add("ItemGroupCustomFieldValue3", string.Empty);
            // Freight, Insurance, Discount and SalesTax are added to every estimate without
            // conditions. In the check and bill lists, SalesTax depends on the country version.
            fields.Add("Freight", string.Empty);
            fields.Add("Insurance", string.Empty);
            fields.Add("Discount", string.Empty);
            fields.Add("SalesTax", string.Empty);
            fields.Add("Other", string.Empty);
            fields.Add("Other1", string.Empty);
            fields.Add("Other2", string.Empty);
            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the sales order list: 59 named entries plus AddressTag's, merged after DueDate.
        /// Compared with the estimate, it adds ShipDate, ShipMethodRefFullName, IsManuallyClosed,
        /// IsToBePrinted, SerialNumber and LotNumber. It drops IsActive, MarkupRate and
        /// MarkupRatePercent. Its sales tax code names end in RefFullName rather than FullName.
        /// </summary>
        private void addSalesOrderTag()
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("CustomerRefFullName", string.Empty);
            fields.Add("Currency", string.Empty);
            fields.Add("ClassRefFullName", string.Empty);
            fields.Add("TemplateRefFullName", string.Empty);
            fields.Add("TxnDate", string.Empty);
            fields.Add("SalesOrderRefNumber", string.Empty);
            fields.Add("TermsRefFullName", string.Empty);
            fields.Add("DueDate", string.Empty);
            // AddressTag entries land after DueDate here, not after the reference number as in the
            // estimate and receipt lists. The merged names still must not clash with any name in
            // this method.
            fields.Add(AddressTag());
            fields.Add("SalesRepRefFullName", string.Empty);
            fields.Add("ItemSalesTaxRefFullName", string.Empty);
            fields.Add("FOB", string.Empty);
            fields.Add("ShipDate", string.Empty);
            fields.Add("ShipMethodRefFullName", string.Empty);
            fields.Add("PONumber", string.Empty);
            fields.Add("ItemRefFullName", string.Empty);
            fields.Add("Description", string.Empty);
            fields.Add("Quantity", string.Empty);
            fields.Add("Rate", string.Empty);
            // SalesOrderLineClassName keeps the line's class apart from ClassRefFullName above,
            // because one shared name would merge into a single key.
            fields.Add("SalesOrderLineClassName", string.Empty);
            fields.Add("Amount", string.Empty);
            fields.Add("UnitOfMeasure", string.Empty);
            fields.Add("PriceLevelRefFullName", string.Empty);
            fields.Add("InventorySiteRefFullName", string.Empty);
            fields.Add("InventorySiteLocationRef", string.Empty);
            fields.Add("SalesTaxCodeRefFullName", string.Empty);
            fields.Add("IsManuallyClosed", string.Empty);
            fields.Add("CustomerMsgRefFullName", string.Empty);
            fields.Add("IsToBePrinted", string.Empty);
            fields.Add("IsToBeEmailed", string.Empty);
            fields.Add("IsTaxIncluded", string.Empty);
            fields.Add("ExchangeRate", string.Empty);
            fields.Add("Other", string.Empty);
            fields.Add("CustomerSalesTaxCodeRefFullName", string.Empty);
            fields.Add("Memo", string.Empty);
            fields.Add("Other1", string.Empty);
            fields.Add("Other2", string.Empty);
            fields.Add("CustomFieldName1", string.Empty);
            fields.Add("CustomFieldValue1", string.Empty);
            fields.Add("CustomFieldName2", string.Empty);
            fields.Add("CustomFieldValue2", string.Empty);
            fields.Add("CustomFieldName3", string.Empty);
            fields.Add("CustomFieldValue3", string.Empty);
            fields.Add("Freight", string.Empty);
            fields.Add("Insurance", string.Empty);
            fields.Add("Discount", string.Empty);
            fields.Add("SalesTax", string.Empty);
            fields.Add("SerialNumber", string.Empty);
            fields.Add("LotNumber", string.Empty);
            fields.Add("ItemGroupFullName", string.Empty);
            fields.Add("ItemGroupQuantity", string.Empty);
            // ItemGroupUoM is a separate key from the line-level UnitOfMeasure, so the group's
            // unit and the line's unit stay independently mappable.
            fields.Add("ItemGroupUoM", string.Empty);
            fields.Add("ItemGroupInventorySiteFullName", string.Empty);
            fields.Add("InventorySiteLocationRefFullName", string.Empty);
            fields.Add("ItemGroupCustomFieldName1", string.Empty);
            fields.Add("ItemGroupCustomFieldValue1", string.Empty);
            fields.Add("ItemGroupCustomFieldName2", string.Empty);
            fields.Add("ItemGroupCustomFieldValue2", string.Empty);
            fields.Add("ItemGroupCustomFieldName3", string.Empty);
            fields.Add("ItemGroupCustomFieldValue3", string.Empty);

            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the sales receipt list, the only list that depends on
        /// TransactionImporter.rdbdesktopbutton. With the flag true, the result is 62 named entries
        /// plus AddressTag's. With the flag false, IsTaxable and five discount and shipping line
        /// names are also added, giving 68. The flag is tested twice, so both optional blocks
        /// appear or vanish together as long as it does not change during the call.
        /// </summary>
        private void addSalesReceiptTag()
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("CustomerRefFullName", string.Empty);
            fields.Add("Currency", string.Empty);
            fields.Add("ClassRefFullName", string.Empty);
            fields.Add("TemplateRefFullName", string.Empty);
            fields.Add("TxnDate", string.Empty);
            fields.Add("SalesReceiptRefNumber", string.Empty);
            fields.Add(AddressTag());
            // IsPending, CheckNumber and PaymentMethodRefFullName appear in this list but in
            // neither the estimate nor the sales order list.
            fields.Add("IsPending", string.Empty);
            fields.Add("CheckNumber", string.Empty);
            fields.Add("PaymentMethodRefFullName", string.Empty);
            fields.Add("DueDate", string.Empty);
            fields.Add("SalesRepRefFullName", string.Empty);
            fields.Add("ShipDate", string.Empty);
            fields.Add("ShipMethodRefFullName", string.Empty);
            fields.Add("FOB", string.Empty);
            fields.Add("ItemSalesTaxRefFullName", string.Empty);
            fields.Add("Memo", string.Empty);
            fields.Add("CustomerMsgRefFullName", string.Empty);
            fields.Add("IsToBePrinted", string.Empty);
            fields.Add("IsToBeEmailed", string.Empty);
            fields.Add("IsTaxIncluded", string.Empty);
            fields.Add("CustomerSalesTaxCodeRefFullName", string.Empty);
            // DepositToAccountRefFullName is added only in the sales receipt list.
            fields.Add("DepositToAccountRefFullName", string.Empty);
            fields.Add("Other", string.Empty);
            fields.Add("ExchangeRate", string.Empty);
            fields.Add("Other1", string.Empty);
            fields.Add("Other2", string.Empty);
            fields.Add("ItemRefFullName", string.Empty);
            fields.Add("Description", string.Empty);
            fields.Add("Quantity", string.Empty);
            fields.Add("Rate", string.Empty);
            fields.Add("SalesReceiptLineClassName", string.Empty);
            fields.Add("Amount", string.Empty);
            fields.Add("UnitOfMeasure", string.Empty);
            fields.Add("PriceLevelRefFullName", string.Empty);
            fields.Add("InventorySiteRefFullName", string.Empty);
            fields.Add("InventorySiteLocationRef", string.Empty);
            fields.Add("SerialNumber", string.Empty);
            fields.Add("LotNumber", string.Empty);
            fields.Add("SalesTaxCodeRefFullName", string.Empty);
            fields.Add("CustomFieldName1", string.Empty);
            fields.Add("CustomFieldValue1", string.Empty);
            fields.Add("CustomFieldName2", string.Empty);
            fields.Add("CustomFieldValue2", string.Empty);
            fields.Add("CustomFieldName3", string.Empty);
            fields.Add("CustomFieldValue3", string.Empty);
            fields.Add("ItemGroupFullName", string.Empty);
            fields.Add("ItemGroupQuantity", string.Empty);
            fields.Add("ItemGroupUoM", string.Empty);
            fields.Add("ItemGroupInventorySiteFullName", string.Empty);
            fields.Add("InventorySiteLocationRefFullName", string.Empty);
            // ItemGroupSerialNumber and ItemGroupLotNumber exist only in this list. Their prefix
            // keeps them separate from the SerialNumber and LotNumber keys added for the line.
            fields.Add("ItemGroupSerialNumber", string.Empty);
            fields.Add("ItemGroupLotNumber", string.Empty);
            fields.Add("ItemGroupCustomFieldName1", string.Empty);
            fields.Add("ItemGroupCustomFieldValue1", string.Empty);
            fields.Add("ItemGroupCustomFieldName2", string.Empty);
            fields.Add("ItemGroupCustomFieldValue2", string.Empty);
            fields.Add("ItemGroupCustomFieldName3", string.Empty);
            fields.Add("ItemGroupCustomFieldValue3", string.Empty);
            // When the flag is false, IsTaxable sits between the item-group names and Freight.
            // When it is true, Freight directly follows ItemGroupCustomFieldValue3.
            if (!TransactionImporter.TransactionImporter.rdbdesktopbutton)
                fields.Add("IsTaxable", string.Empty);
            // These four names are added whatever the flag's value.
            fields.Add("Freight", string.Empty);
            fields.Add("Insurance", string.Empty);
            fields.Add("Discount", string.Empty);
            fields.Add("SalesTax", string.Empty);
            // This is the second test of the same flag. The five discount and shipping line names
            // go at the very end, after SalesTax, so with the flag false the list ends with
            // ShippingLineAccountRefFullName.
            if (!TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                fields.Add("DiscountLineAmount", string.Empty);
                fields.Add("DiscountLineIsTaxable", string.Empty);
                fields.Add("DiscountLineAccountRefFullName", string.Empty);
                fields.Add("ShippingLineAmount", string.Empty);
                fields.Add("ShippingLineAccountRefFullName", string.Empty);
            }
            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the eleven-name time tracking list. Unlike the sales lists, it starts with TxnID
        /// and has no address, custom-field or item-group names.
        /// </summary>
        private void addTimeTracking()
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("TxnID", string.Empty);
            fields.Add("TxnDate", string.Empty);
            fields.Add("EntityFullName", string.Empty);
            fields.Add("CustomerFullName", string.Empty);
            fields.Add("ItemServiceFullName", string.Empty);
            fields.Add("Duration", string.Empty);
            fields.Add("ClassFullName", string.Empty);
            fields.Add("PayrollItemWageFullName", string.Empty);
            fields.Add("Notes", string.Empty);
            fields.Add("BillableStatus", string.Empty);
            fields.Add("IsBillable", string.Empty);
            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the 39-name vendor credit list with no conditions. The Item prefix on the second
        /// group's amount, customer, class, sales tax code, billable status, sales rep and data-ext
        /// names keeps them distinct from the earlier unprefixed names. Examples are
        /// AccountFullName versus OverrideItemAccountFullName, ExpenseAmount versus ItemAmount, and
        /// CustomerFullName versus ItemCustomerFullName. Without the prefixes, each pair would
        /// collapse into one key.
        /// </summary>
        private void addVenderCredit()
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("VendorFullName", string.Empty);
            fields.Add("APAccountFullName", string.Empty);
            fields.Add("TxnDate", string.Empty);
            fields.Add("RefNumber", string.Empty);
            fields.Add("Memo", string.Empty);
            fields.Add("IsTaxIncluded", string.Empty);
            fields.Add("VendorCreditSalesTaxCodeName", string.Empty);
            fields.Add("ExchangeRate", string.Empty);
            fields.Add("AccountFullName", string.Empty);
            fields.Add("ExpenseAmount", string.Empty);
            fields.Add("ExpenseMemo", string.Empty);
            fields.Add("CustomerFullName", string.Empty);
            fields.Add("ClassFullName", string.Empty);
            fields.Add("SalesTaxCodeFullName", string.Empty);
            fields.Add("BillableStatus", string.Empty);
            fields.Add("SalesRepRefFullName", string.Empty);
            // Data-ext names come as two numbered name/value pairs, unlike the three custom-field
            // pairs in the sales lists.
            fields.Add("DataExtName1", string.Empty);
            fields.Add("DataExtValue1", string.Empty);
            fields.Add("DataExtName2", string.Empty);
            fields.Add("DataExtValue2", string.Empty);
            fields.Add("ItemFullName", string.Empty);
            fields.Add("InventorySiteFullName", string.Empty);
            fields.Add("Description", string.Empty);
            fields.Add("Quantity", string.Empty);
            fields.Add("UnitOfMeasure", string.Empty);
            fields.Add("Cost", string.Empty);
            fields.Add("ItemAmount", string.Empty);
            fields.Add("ItemCustomerFullName", string.Empty);
            fields.Add("ItemClassFullName", string.Empty);
            fields.Add("ItemSalesTaxCodeFullName", string.Empty);
            fields.Add("ItemBillableStatus", string.Empty);
            fields.Add("ItemSalesRepRefFullName", string.Empty);
            fields.Add("ItemDataExtName1", string.Empty);
            fields.Add("ItemDataExtValue1", string.Empty);
            fields.Add("ItemDataExtName2", string.Empty);
            fields.Add("ItemDataExtValue2", string.Empty);
            fields.Add("OverrideItemAccountFullName", string.Empty);
            // SerialNumber and LotNumber are appended last, after the item-line names.
            fields.Add("SerialNumber", string.Empty);
            fields.Add("LotNumber", string.Empty);
            AddMappingFieldsToCollection(fields);
        }
        /// <summary>
        /// Builds the 40-name credit card charge list with no conditions. String.Empty and
        /// string.Empty are used interchangeably. Both refer to the same System.String field, so
        /// mixing them has no effect on the values.
        /// </summary>
        private void addCreditCardChargeTag()
        {

            NameValueCollection fields = new NameValueCollection();
            fields.Add("AccountFullName", String.Empty);
            fields.Add("PayeeEntityFullName", String.Empty);
            fields.Add("Currency", string.Empty);
            fields.Add("TxnDate", String.Empty);
            fields.Add("RefNumber", String.Empty);
            fields.Add("Memo", String.Empty);
            fields.Add("IsTaxIncluded", String.Empty);
            fields.Add("ExchangeRate", string.Empty);
            fields.Add("ExpenseAccountFullName", String.Empty);
            fields.Add("ExpenseAmount", String.Empty);
            fields.Add("ExpenseMemo", String.Empty);
            // Expense-line names carry an Expense prefix, so, for example, ExpenseCustomerFullName
            // and ItemCustomerFullName stay separate keys.
            fields.Add("ExpenseCustomerFullName", String.Empty);
            fields.Add("ExpenseClassFullName", String.Empty);
            fields.Add("ExpenseSalesTaxCodeFullName", String.Empty);
            fields.Add("ExpenseBillableStatus", String.Empty);
            fields.Add("SalesRepRefFullName", String.Empty);
            fields.Add("DataExtName1", String.Empty);
            fields.Add("DataExtValue1", String.Empty);
            fields.Add("DataExtName2", String.Empty);
            fields.Add("DataExtValue2", String.Empty);
            fields.Add("ItemFullName", String.Empty);
            fields.Add("InventorySiteFullName", String.Empty);
            // InventorySiteFullName and InventorySiteLocationRef are added here, but the credit
            // card credit list below omits both.
            fields.Add("InventorySiteLocationRef", String.Empty);
            fields.Add("Description", String.Empty);
            fields.Add("Quantity", String.Empty);
            fields.Add("UnitOfMeasure", String.Empty);
            fields.Add("Cost", String.Empty);
            fields.Add("ItemAmount", String.Empty);
            fields.Add("ItemCustomerFullName", String.Empty);
            fields.Add("ItemClassFullName", String.Empty);
            fields.Add("ItemSalesTaxCodeFullName", String.Empty);
            fields.Add("ItemBillableStatus", String.Empty);
            fields.Add("OverrideItemAccountFullName", string.Empty);
            fields.Add("ItemSalesRepRefFullName", String.Empty);
            fields.Add("ItemDataExtName1", String.Empty);
            fields.Add("ItemDataExtValue1", String.Empty);
            fields.Add("ItemDataExtName2", String.Empty);
            fields.Add("ItemDataExtValue2", String.Empty);

            // SerialNumber and LotNumber close the list, after the item data-ext pairs.
            fields.Add("SerialNumber", string.Empty);
            fields.Add("LotNumber", string.Empty);
            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the check list: 60 names, or 61 when the country version adds SalesTax. The
        /// address names are written out one by one rather than obtained from AddressTag, so
        /// changes to AddressTag do not reach the check list.
        /// </summary>
        private void addCheckTag()
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("AccountFullName", String.Empty);
            fields.Add("PayeeEntityFullName", String.Empty);
            fields.Add("Currency", string.Empty);
            fields.Add("RefNumber", String.Empty);
            fields.Add("TxnDate", String.Empty);
            fields.Add("Memo", String.Empty);
            // The address block runs from Addr1 through Addr5 and on through City, State,
            // PostalCode, Country and Note, followed by Phone, Fax and Email.
            fields.Add("Addr1", String.Empty);
            fields.Add("Addr2", String.Empty);
            fields.Add("Addr3", String.Empty);
            fields.Add("Addr4", String.Empty);
            fields.Add("Addr5", String.Empty);
            fields.Add("City", String.Empty);
            fields.Add("State", String.Empty);
            fields.Add("PostalCode", String.Empty);
            fields.Add("Country", String.Empty);
            fields.Add("Note", String.Empty);
            fields.Add("Phone", String.Empty);
            fields.Add("Fax", String.Empty);
            fields.Add("Email", String.Empty);
            fields.Add("IsToBePrinted", String.Empty);
            fields.Add("IsTaxIncluded", String.Empty);
            fields.Add("ExchangeRate", string.Empty);
            // ApplyCheckToTxnID and ApplyCheckToTxnAmount are added as a pair of separate keys.
            fields.Add("ApplyCheckToTxnID", String.Empty);
            fields.Add("ApplyCheckToTxnAmount", String.Empty);
            fields.Add("ExpenseAccountFullName", String.Empty);
            fields.Add("ExpenseAmount", String.Empty);
            fields.Add("ExpenseMemo", String.Empty);
            fields.Add("ExpenseCustomerFullName", String.Empty);
            fields.Add("ExpenseClassFullName", String.Empty);
            fields.Add("ExpenseSalesTaxCodeFullName", String.Empty);
            fields.Add("ExpenseBillableStatus", String.Empty);
            fields.Add("SalesRepRefFullName", String.Empty);
            fields.Add("DataExtName1", String.Empty);
            fields.Add("DataExtValue1", String.Empty);
            fields.Add("DataExtName2", String.Empty);
            fields.Add("DataExtValue2", String.Empty);
            fields.Add("ItemFullName", String.Empty);
            // The item inventory site names are prefixed with Item, unlike the charge list's
            // InventorySiteFullName. Each list keeps its own spelling, and the spellings are not
            // interchangeable between lists.
            fields.Add("ItemInventorySiteFullName", string.Empty);
            fields.Add("ItemInventorySiteLocationFullName", string.Empty);
            fields.Add("Description", String.Empty);
            fields.Add("Quantity", String.Empty);
            fields.Add("UnitOfMeasure", String.Empty);
            fields.Add("Cost", String.Empty);
            fields.Add("ItemAmount", String.Empty);
            fields.Add("ItemCustomerFullName", String.Empty);
            fields.Add("ItemClassFullName", String.Empty);
            fields.Add("ItemSalesTaxCodeFullName", String.Empty);
            fields.Add("ItemBillableStatus", String.Empty);
            fields.Add("ItemSalesRepRefFullName", String.Empty);
            fields.Add("ItemDataExtName1", String.Empty);
            fields.Add("ItemDataExtValue1", String.Empty);
            fields.Add("ItemDataExtName2", String.Empty);
            fields.Add("ItemDataExtValue2", String.Empty);
            fields.Add("OverrideItemAccountFullName", string.Empty);
            fields.Add("Max", string.Empty);
            fields.Add("Freight", string.Empty);
            fields.Add("Insurance", string.Empty);
            fields.Add("Discount", string.Empty);
            // SalesTax is added only when CountryVersion equals exactly "AU", "UK" or "CA". String
            // == is ordinal and case-sensitive, so "uk", any other code or a null CountryVersion
            // matches none and the list stays at 60 names. GetInstance() is called once per
            // comparison, up to three times.
            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
            {
                fields.Add("SalesTax", string.Empty);
            }
            // SerialNumber and LotNumber follow in both cases, so their position shifts by one
            // depending on whether SalesTax was added.
            fields.Add("SerialNumber", string.Empty);
            fields.Add("LotNumber", string.Empty);
            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the 37-name credit card credit list. It mirrors the charge list but adds
        /// SalesTaxCodeRefFullName after IsTaxIncluded. It omits InventorySiteFullName,
        /// InventorySiteLocationRef, SerialNumber and LotNumber: 40 minus 4 plus 1 gives 37.
        /// </summary>
        private void addCreditCardCreditTag()
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("AccountFullName", String.Empty);
            fields.Add("PayeeEntityFullName", String.Empty);
            fields.Add("Currency", string.Empty);
            fields.Add("TxnDate", String.Empty);
            fields.Add("RefNumber", String.Empty);
            fields.Add("Memo", String.Empty);
            fields.Add("IsTaxIncluded", String.Empty);
            fields.Add("SalesTaxCodeRefFullName", String.Empty);
            fields.Add("ExchangeRate", string.Empty);
            fields.Add("ExpenseAccountFullName", String.Empty);
            fields.Add("ExpenseAmount", String.Empty);
            fields.Add("ExpenseMemo", String.Empty);
            fields.Add("ExpenseCustomerFullName", String.Empty);
            fields.Add("ExpenseClassFullName", String.Empty);
            fields.Add("ExpenseSalesTaxCodeFullName", String.Empty);
            fields.Add("ExpenseBillableStatus", String.Empty);
            fields.Add("SalesRepRefFullName", String.Empty);
            fields.Add("DataExtName1", String.Empty);
            fields.Add("DataExtValue1", String.Empty);
            fields.Add("DataExtName2", String.Empty);
            fields.Add("DataExtValue2", String.Empty);
            fields.Add("ItemFullName", String.Empty);
            fields.Add("Description", String.Empty);
            fields.Add("Quantity", String.Empty);
            fields.Add("UnitOfMeasure", String.Empty);
            fields.Add("Cost", String.Empty);
            fields.Add("ItemAmount", String.Empty);
            fields.Add("ItemCustomerFullName", String.Empty);
            fields.Add("ItemClassFullName", String.Empty);
            fields.Add("ItemSalesTaxCodeFullName", String.Empty);
            fields.Add("ItemBillableStatus", String.Empty);
            fields.Add("OverrideItemAccountFullName", string.Empty);
            fields.Add("ItemSalesRepRefFullName", String.Empty);
            fields.Add("ItemDataExtName1", String.Empty);
            fields.Add("ItemDataExtValue1", String.Empty);
            fields.Add("ItemDataExtName2", String.Empty);
            fields.Add("ItemDataExtValue2", String.Empty);
            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the eleven-name credit card bill payment list, with no address or item-line
        /// names. CreditCardAccountRefFullName stands where the check payment list has
        /// BankAccountRefFullName and IsToBePrinted, and AppliedToTxnID is absent.
        /// </summary>
        private void addBillPaymentCreditCardTag()
        {

            NameValueCollection fields = new NameValueCollection();
            fields.Add("PayeeEntityRefFullName", String.Empty);
            fields.Add("APAccountRefFullName", String.Empty);
            fields.Add("TxnDate", String.Empty);
            fields.Add("RefNumber", String.Empty);
            fields.Add("CreditCardAccountRefFullName", String.Empty);
            fields.Add("Memo", String.Empty);
            fields.Add("ExchangeRate", String.Empty);
            // ApplyToBillRef, PaymentAmount, DiscountAmount and DiscountAccountRefFullName are the
            // same four names used by the check payment list below.
            fields.Add("ApplyToBillRef", String.Empty);
            fields.Add("PaymentAmount", String.Empty);
            fields.Add("DiscountAmount", String.Empty);
            fields.Add("DiscountAccountRefFullName", String.Empty);
            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the thirteen-name check bill payment list. ApplyToBillRef and AppliedToTxnID are
        /// both present as separate keys.
        /// </summary>
        private void addBillPaymentCheckTag()
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("PayeeEntityRefFullName", String.Empty);
            fields.Add("APAccountRefFullName", String.Empty);
            fields.Add("TxnDate", String.Empty);
            fields.Add("BankAccountRefFullName", String.Empty);
            fields.Add("IsToBePrinted", String.Empty);
            fields.Add("RefNumber", String.Empty);
            fields.Add("ApplyToBillRef", String.Empty);
            fields.Add("Memo", String.Empty);
            fields.Add("ExchangeRate", String.Empty);
            fields.Add("AppliedToTxnID", string.Empty);
            fields.Add("PaymentAmount", String.Empty);
            fields.Add("DiscountAmount", String.Empty);
            fields.Add("DiscountAccountRefFullName", String.Empty);
            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the bill list: 47 names, or 48 when the country version adds SalesTax. TxnID and
        /// TxnLineID sit among the item-line names. LinkToPurchaseOrder near the top and
        /// LineLinkToPurchaseOrder at the end are distinct keys.
        /// </summary>
        private void AddBillTag()
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("VendorFullName", string.Empty);
            fields.Add("Currency", string.Empty);
            fields.Add("APAccountFullName", string.Empty);
            fields.Add("TxnDate", string.Empty);
            fields.Add("DueDate", string.Empty);
            fields.Add("RefNumber", string.Empty);
            fields.Add("TermsFullName", string.Empty);
            fields.Add("Memo", string.Empty);
            fields.Add("IsTaxIncluded", string.Empty);
            fields.Add("ExchangeRate", string.Empty);
            fields.Add("LinkToPurchaseOrder", string.Empty);
            fields.Add("AccountFullName", string.Empty);
            fields.Add("ExpenseAmount", string.Empty);
            fields.Add("ExpenseMemo", string.Empty);
            fields.Add("CustomerFullName", string.Empty);
            fields.Add("ClassFullName", string.Empty);
            // ExpenseSalesTaxCodeFullName and ItemSalesTaxCodeFullName keep the two line groups'
            // tax codes separate.
            fields.Add("ExpenseSalesTaxCodeFullName", string.Empty);
            fields.Add("BillableStatus", string.Empty);
            fields.Add("SalesRepRefFullName", string.Empty);
            fields.Add("DataExtName1", string.Empty);
            fields.Add("DataExtValue1", string.Empty);
            fields.Add("DataExtName2", string.Empty);
            fields.Add("DataExtValue2", string.Empty);
            fields.Add("ItemFullName", string.Empty);
            fields.Add("ItemInventorySiteFullName", string.Empty);
            fields.Add("ItemInventorySiteLocationFullName", string.Empty);
            fields.Add("TxnID", string.Empty);
            fields.Add("TxnLineID", string.Empty);
            fields.Add("Description", string.Empty);
            fields.Add("Quantity", string.Empty);
            fields.Add("UnitOfMeasure", string.Empty);
            fields.Add("Cost", string.Empty);
            fields.Add("ItemAmount", string.Empty);
            fields.Add("ItemCustomerFullName", string.Empty);
            fields.Add("ItemClassFullName", string.Empty);
            fields.Add("ItemSalesTaxCodeFullName", string.Empty);
            fields.Add("ItemBillableStatus", string.Empty);
            fields.Add("ItemSalesRepRefFullName", string.Empty);
            fields.Add("ItemDataExtName1", string.Empty);
            fields.Add("ItemDataExtValue1", string.Empty);
            fields.Add("ItemDataExtName2", string.Empty);
            fields.Add("ItemDataExtValue2", string.Empty);
            fields.Add("OverrideItemAccountFullName", string.Empty);
            fields.Add("Freight", string.Empty);
            fields.Add("Insurance", string.Empty);
            fields.Add("Discount", string.Empty);
            // This applies the same exact, case-sensitive country rule as the check list.
            // LineLinkToPurchaseOrder is always last, whether or not SalesTax precedes it.
            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
            {
                fields.Add("SalesTax", string.Empty);
            }
            fields.Add("LineLinkToPurchaseOrder", string.Empty);
            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the sixteen-name journal list. Debit and Credit are separate keys, and currency
        /// is named CurrencyFullName rather than Currency as in the sales and purchase lists.
        /// </summary>
        private void AddJournalTag()
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("TxnDate", string.Empty);
            fields.Add("RefNumber", string.Empty);
            fields.Add("IsAdjustment", string.Empty);
            fields.Add("IsHomeCurrencyAdjustment", string.Empty);
            fields.Add("IsAmountsEnteredInHomeCurrency", string.Empty);
            fields.Add("CurrencyFullName", string.Empty);
            fields.Add("ExchangeRate", string.Empty);
            fields.Add("Debit", string.Empty);
            fields.Add("Credit", string.Empty);
            fields.Add("AccountFullName", string.Empty);
            fields.Add("Memo", string.Empty);
            fields.Add("EntityRefFullName", string.Empty);
            fields.Add("ClassRefFullName", string.Empty);
            fields.Add("ItemSalesTaxRefFullName", string.Empty);
            fields.Add("BillableStatus", string.Empty);
            fields.Add("IsBillable", string.Empty);

            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the six-name price level list. CustomPrice and AdjustPercentage are separate
        /// keys, and CurrencyRefFullName is the last name.
        /// </summary>
        private void addPriceLevel()
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("Name", string.Empty);
            fields.Add("ItemRefFullName", string.Empty);
            fields.Add("CustomPrice", string.Empty);
            fields.Add("AdjustPercentage", string.Empty);
            fields.Add("AdjustRelativeTo", string.Empty);
            fields.Add("CurrencyRefFullName", string.Empty);
            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the 23-name inventory adjustment list. The QuantityAdj, ValueAdj, SerialNumberAdj
        /// and LotNumberAdj prefixes keep each adjustment kind's names separate. For example,
        /// QuantityAdjNewQuantity and ValueAdjNewQuantity stay two keys, and three different
        /// InventorySiteLocationRef names coexist.
        /// </summary>
        private void AddInventoryAdjustmentTag()
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("AccountRefFullName", string.Empty);
            fields.Add("TxnDate", string.Empty);
            fields.Add("RefNumber", string.Empty);
            fields.Add("InventorySiteRefFullName", string.Empty);
            fields.Add("CustomerRefFullName", string.Empty);
            fields.Add("ClassRefFullName", string.Empty);
            fields.Add("Memo", string.Empty);
            fields.Add("ItemRefFullName", string.Empty);
            fields.Add("QuantityAdjNewQuantity", string.Empty);
            fields.Add("QuantityAdjDifference", string.Empty);
            fields.Add("QuantityAdjSerialNumber", string.Empty);
            fields.Add("QuantityAdjLotNumber", string.Empty);
            fields.Add("QuantityAdjInventorySiteLocationRef", string.Empty);
            fields.Add("ValueAdjNewQuantity", string.Empty);
            fields.Add("ValueAdjQuantityDifference", string.Empty);
            fields.Add("ValueAdjNewValue", string.Empty);
            fields.Add("ValueAdjValueDifference", string.Empty);
            fields.Add("SerialNumberAdjAddSerialNumber", string.Empty);
            fields.Add("SerialNumberAdjRemoveSerialNumber", string.Empty);
            fields.Add("SerialNumberAdjInventorySiteLocationRef", string.Empty);
            fields.Add("LotNumberAdjLotNumber", string.Empty);
            fields.Add("LotNumberAdjCountAdjustment", string.Empty);
            fields.Add("LotNumberAdjInventorySiteLocationRef", string.Empty);
            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the twelve-name account list, which contains no transaction line names.
        /// OpenBalance and OpenBalanceDate are separate keys.
        /// </summary>
        private void addAccountTag()
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("Name", string.Empty);
            fields.Add("IsActive", string.Empty);
            fields.Add("ParentFullName", string.Empty);
            fields.Add("AccountType", string.Empty);
            fields.Add("AccountNumber", string.Empty);
            fields.Add("BankNumber", string.Empty);
            fields.Add("Desc", string.Empty);
            fields.Add("OpenBalance", string.Empty);
            fields.Add("OpenBalanceDate", string.Empty);
            fields.Add("SalesTaxCodeFullName", string.Empty);
            fields.Add("TaxLineID", string.Empty);
            fields.Add("CurrencyFullName", string.Empty);
            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the seven-name billing rate list. FixedBillingRate and the per-item CustomRate
        /// and CustomRatePercent names are all added together, with no condition choosing between
        /// them.
        /// </summary>
        private void addBillingRateTag()
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("BillingRateName", string.Empty);
            fields.Add("FixedBillingRate", string.Empty);
            fields.Add("ItemRefFullName", string.Empty);
            fields.Add("CustomRate", string.Empty);
            fields.Add("CustomRatePercent", string.Empty);
            fields.Add("AdjustPercentage", string.Empty);
            fields.Add("AdjustBillingRateRelativeTo", string.Empty);
            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the ten-name build assembly list. Unlike most lists, its references use Ref
        /// without FullName, as in ItemInventoryAssemblyRef and InventorySiteRef.
        /// </summary>
        private void addBuildAssemblyTag()
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("ItemInventoryAssemblyRef", string.Empty);
            fields.Add("InventorySiteRef", string.Empty);
            fields.Add("InventorySiteLocationRef", string.Empty);
            fields.Add("SerialNumber", string.Empty);
            fields.Add("LotNumber", string.Empty);
            fields.Add("TxnDate", string.Empty);
            fields.Add("RefNumber", string.Empty);
            fields.Add("Memo", string.Empty);
            fields.Add("QuantityToBuild", string.Empty);
            fields.Add("MarkPendingIfRequired", string.Empty);
            AddMappingFieldsToCollection(fields);
        }

        /// <summary>
        /// Builds the smallest list here: only Name and IsActive, in that order.
        /// </summary>
        private void addCustomerMsgTag()
        {
            NameValueCollection fields = new NameValueCollection();
            fields.Add("Name", string.Empty);
            fields.Add("IsActive", string.Empty);
            AddMappingFieldsToCollection(fields);
        }
    }
}
