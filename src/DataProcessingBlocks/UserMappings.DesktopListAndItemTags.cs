/*
 * Builds, for each kind of list entry or transaction, the set of field names a mapping can target.
 * Every method follows one pattern. It creates a new NameValueCollection, adds each field name as
 * a key whose value is string.Empty, and then passes the collection to
 * AddMappingFieldsToCollection. Because every value is empty, methods differ only in which keys
 * they add and in what order. The methods shown share no fields and read no state, so they can run
 * in any order, and each call builds its own collection.
 */
using System.Collections.Specialized;

namespace DataProcessingBlocks
{
    public partial class UserMappings
    {
        /// <summary>
        /// Adds three keys: Name, IsActive and ParentFullName. addVendorTypeTag and addJobTypeTag
        /// add the same three keys in the same order. The three lists are written out separately,
        /// so editing one does not change the others.
        /// </summary>
        private void addCustomerTypeTag()
        {
            // Each call creates a fresh collection, so keys from an earlier call or another method
            // never mix into this one. The parameterless NameValueCollection constructor compares
            // keys without regard to case, so "Name" and "name" would be stored as one key.
            NameValueCollection col = new NameValueCollection();
            // Only the key matters; the value is always string.Empty. If a key were added twice,
            // NameValueCollection would keep one key holding two values. Get on that key would
            // then return "," (two empty strings joined by a comma) instead of an empty string.
            // Keep every key unique within one method.
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("ParentFullName", string.Empty);
            // This call comes last, after every Add. NameValueCollection returns keys through
            // AllKeys in insertion order, so the order of the Add calls above is the order any
            // reader of the collection sees.
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds four keys, none of them Name or IsActive, unlike most of the list kinds in this
        /// file.
        /// </summary>
        private void addDataExtDefTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("OwnerID", string.Empty);
            col.Add("DataExtName", string.Empty);
            col.Add("DataExtType", string.Empty);
            col.Add("AssignToObject", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds five keys. The rate and its effective date are two separate flat keys. Every key in
        /// this file is a flat string, with no nesting.
        /// </summary>
        private void addWorkersCompCodeTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("Desc", string.Empty);
            col.Add("RateEntryRate", string.Empty);
            col.Add("RateEntryEffectiveDate", string.Empty);
            AddMappingFieldsToCollection(col);
        }

        /// <summary>
        /// Adds six keys. Source and destination accounts use two distinct keys. The class key ends
        /// in Ref here, while most methods in this file use a FullName suffix for similar
        /// references.
        /// </summary>
        private void addBankTransfersTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("TxnDate", string.Empty);
            col.Add("TransferFromAccountRef", string.Empty);
            col.Add("TransferToAccountRef", string.Empty);
            col.Add("ClassRef", string.Empty);
            col.Add("Amount", string.Empty);
            col.Add("Memo", string.Empty);
            AddMappingFieldsToCollection(col);
        }

        /// <summary>
        /// Adds fifteen keys. Customer, date and reference-number keys sit in the same flat list as
        /// item, quantity, rate and amount keys. Header-level and line-level fields therefore share
        /// one collection.
        /// </summary>
        private void addStatementChargesTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("CustomerFullName", string.Empty);
            col.Add("TxnDate", string.Empty);
            col.Add("RefNumber", string.Empty);
            col.Add("ItemFullName", string.Empty);
            col.Add("InventorySiteFullName", string.Empty);
            col.Add("Quantity", string.Empty);
            col.Add("UnitOfMeasure", string.Empty);
            col.Add("Rate", string.Empty);
            col.Add("Amount", string.Empty);
            col.Add("Desc", string.Empty);
            col.Add("ARAccountFullName", string.Empty);
            col.Add("ClassFullName", string.Empty);
            col.Add("BilledDate", string.Empty);
            col.Add("DueDate", string.Empty);
            col.Add("OverrideItemAccountFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds the same three keys, in the same order, as addCustomerTypeTag and addJobTypeTag.
        /// </summary>
        private void addVendorTypeTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("ParentFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds forty-nine keys, the longest list in this file. The address is five numbered lines,
        /// VendorAddr1 to VendorAddr5, then city, state, postal code, country and note. Contact,
        /// terms and balance keys follow. From SalesTaxCodeFullName down to CurrencyFullName come
        /// the tax and currency keys. Inserting a key in the middle moves every later key one place
        /// along in AllKeys.
        /// </summary>
        private void addVendorTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("CompanyName", string.Empty);
            col.Add("Salutation", string.Empty);
            col.Add("FirstName", string.Empty);
            col.Add("MiddleName", string.Empty);
            col.Add("LastName", string.Empty);
            col.Add("ClassRefFullName", string.Empty);
            // The address line keys are numbered 1 to 5, so at most five address lines can be
            // named here. A sixth line would need a new key added in sequence.
            col.Add("VendorAddr1", string.Empty);
            col.Add("VendorAddr2", string.Empty);
            col.Add("VendorAddr3", string.Empty);
            col.Add("VendorAddr4", string.Empty);
            col.Add("VendorAddr5", string.Empty);
            col.Add("VendorCity", string.Empty);
            col.Add("VendorState", string.Empty);
            col.Add("VendorPostalCode", string.Empty);
            col.Add("VendorCountry", string.Empty);
            col.Add("VendorNote", string.Empty);
            col.Add("Phone", string.Empty);
            col.Add("AltPhone", string.Empty);
            col.Add("Fax", string.Empty);
            col.Add("Email", string.Empty);
            col.Add("Contact", string.Empty);
            col.Add("AltContact", string.Empty);
            col.Add("NameOnCheck", string.Empty);
            col.Add("AccountNumber", string.Empty);
            col.Add("Notes", string.Empty);
            col.Add("VendorTypeFullName", string.Empty);
            col.Add("TermsFullName", string.Empty);
            col.Add("CreditLimit", string.Empty);
            col.Add("VendorTaxIdent", string.Empty);
            col.Add("IsVendorEligibleFor1099", string.Empty);
            col.Add("OpenBalance", string.Empty);
            col.Add("OpenBalanceDate", string.Empty);
            col.Add("BillingRateFullName", string.Empty);
            col.Add("ExternalGUID", string.Empty);
            col.Add("SalesTaxCodeFullName", string.Empty);
            col.Add("SalesTaxCountry", string.Empty);
            col.Add("IsSalesTaxAgency", string.Empty);
            col.Add("SalesTaxReturnFullName", string.Empty);
            col.Add("TaxRegistrationNumber", string.Empty);
            col.Add("ReportingPeriod", string.Empty);
            col.Add("IsTaxTrackedOnPurchases", string.Empty);
            col.Add("TaxOnPurchasesAccountFullName", string.Empty);
            col.Add("IsTaxTrackedOnSales", string.Empty);
            col.Add("TaxOnSalesAccountFullName", string.Empty);
            col.Add("IsTaxOnTax", string.Empty);
            col.Add("PrefillAccountFullName", string.Empty);
            col.Add("CurrencyFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds eleven keys. OdometerStart, OdometerEnd and TotalMiles are three independent keys.
        /// Nothing here derives one from the others; for example, 1200 and 1250 would not fill in
        /// 50 by themselves.
        /// </summary>
        private void addVehicleMileageTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("VehicleFullName", string.Empty);
            col.Add("CustomerFullName", string.Empty);
            col.Add("ItemFullName", string.Empty);
            col.Add("ClassFullName", string.Empty);
            col.Add("TripStartDate", string.Empty);
            col.Add("TripEndDate", string.Empty);
            col.Add("OdometerStart", string.Empty);
            col.Add("OdometerEnd", string.Empty);
            col.Add("TotalMiles", string.Empty);
            col.Add("Notes", string.Empty);
            col.Add("BillableStatus", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds Name, IsActive and Desc. addVehicleListTag adds the same three keys in the same
        /// order.
        /// </summary>
        private void addVehicleTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("Desc", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds ten keys. There is one base unit and one related unit, each with a name and an
        /// abbreviation. Then come a single conversion ratio key and the two default-unit keys.
        /// Only one related unit fits in this list.
        /// </summary>
        private void addUnitOfMeasureSetTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("UnitOfMeasureType", string.Empty);
            col.Add("BaseUnitName", string.Empty);
            col.Add("BaseUnitAbbreviation", string.Empty);
            col.Add("RelatedUnitName", string.Empty);
            col.Add("RelatedUnitAbbreviation", string.Empty);
            col.Add("RelatedUnitConversionRatio", string.Empty);
            col.Add("DefaultUnitUsedFor", string.Empty);
            col.Add("DefaultUnit", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds two keys: the add type and the entity name.
        /// </summary>
        private void addTxnDisplayTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("TxnDisplayAddType", string.Empty);
            col.Add("EntityFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds four keys with no Name key. Notes, the two flags and the reminder date are all that
        /// can be mapped.
        /// </summary>
        private void addToDoTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Notes", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("IsDone", string.Empty);
            col.Add("ReminderDate", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds five keys. Due days, discount days and discount percentage are separate keys.
        /// </summary>
        private void addStandardTermsTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("StdDueDays", string.Empty);
            col.Add("StdDiscountDays", string.Empty);
            col.Add("DiscountPct", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds two keys: a type key and an ExternalGUID key.
        /// </summary>
        private void addSpecialItemTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("SpecialItemType", string.Empty);
            col.Add("ExternalGUID", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds two keys: a type key and a currency key.
        /// </summary>
        private void addSpecialAccountTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("SpecialAccountType", string.Empty);
            col.Add("CurrencyFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds only Name and IsActive, the smallest list in this file that contains a Name key.
        /// </summary>
        private void addShipMethodTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds six keys. Purchase tax and sales tax items get separate keys.
        /// </summary>
        private void addSalesTaxCodeTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("IsTaxable", string.Empty);
            col.Add("Desc", string.Empty);
            col.Add("ItemPurchaseTaxFullName", string.Empty);
            col.Add("ItemSalesTaxFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds three keys. Initial is used where most other list kinds use Name.
        /// </summary>
        private void addSalesRepTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Initial", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("SalesRepEntityFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds four keys: name, active flag, wage type and expense account.
        /// </summary>
        private void addPayrollItemWageTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("WageType", string.Empty);
            col.Add("ExpenseAccountFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds the same three keys, in the same order, as addVehicleTag.
        /// </summary>
        private void addVehicleListTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("Desc", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds three keys. PaymentMethodType sits after the shared Name and IsActive pair.
        /// </summary>
        private void addPaymentMethodTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("PaymentMethodType", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds twenty-six keys. The contact keys (Phone, AltPhone, Fax, Email, Contact,
        /// AltContact) match addVendorTag. The address keys carry the OtherName prefix instead of
        /// Vendor, so a vendor address key name does not match any key here.
        /// </summary>
        private void addOtherNameTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("CompanyName", string.Empty);
            col.Add("Salutation", string.Empty);
            col.Add("FirstName", string.Empty);
            col.Add("MiddleName", string.Empty);
            col.Add("LastName", string.Empty);
            col.Add("OtherNameAddr1", string.Empty);
            col.Add("OtherNameAddr2", string.Empty);
            col.Add("OtherNameAddr3", string.Empty);
            col.Add("OtherNameAddr4", string.Empty);
            col.Add("OtherNameAddr5", string.Empty);
            col.Add("OtherNameCity", string.Empty);
            col.Add("OtherNameState", string.Empty);
            col.Add("OtherNamePostalCode", string.Empty);
            col.Add("OtherNameCountry", string.Empty);
            col.Add("OtherNameNote", string.Empty);
            col.Add("Phone", string.Empty);
            col.Add("AltPhone", string.Empty);
            col.Add("Fax", string.Empty);
            col.Add("Email", string.Empty);
            col.Add("Contact", string.Empty);
            col.Add("AltContact", string.Empty);
            col.Add("AccountNumber", string.Empty);
            col.Add("Notes", string.Empty);
            col.Add("ExternalGUID", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds one key, ListDisplayAddType. It is the only method in this file whose collection
        /// has a single key.
        /// </summary>
        private void addListDisplayTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("ListDisplayAddType", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds the same three keys, in the same order, as addCustomerTypeTag and addVendorTypeTag.
        /// </summary>
        private void addJobTypeTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("ParentFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds three keys. The description key is ItemDesc, not Desc.
        /// </summary>
        private void addItemSubtotalTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("ItemDesc", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds twenty keys in two pricing groups. The SalesOrPurchase keys describe one
        /// description, price, percent and account. The SalesAndPurchase keys split into a sales
        /// side and a purchase side. Both groups are always added together, so the collection never
        /// reflects which one a given record uses.
        /// </summary>
        private void addItemServiceTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("BarCodeValue", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("ClassRefFullName", string.Empty);
            col.Add("ParentFullName", string.Empty);
            col.Add("UnitOfMeasureSetFullName", string.Empty);
            col.Add("IsTaxInclude", string.Empty);
            col.Add("SalesTaxCodeFullName", string.Empty);
            col.Add("SalesOrPurchaseDesc", string.Empty);
            col.Add("SalesOrPurchasePrice", string.Empty);
            col.Add("SalesOrPurchasePricePercent", string.Empty);
            col.Add("SalesOrPurchaseAccountFullName", string.Empty);
            col.Add("SalesAndPurchaseSalesDesc", string.Empty);
            col.Add("SalesAndPurchaseSalesPrice", string.Empty);
            col.Add("SalesAndPurchaseIncomeAccountFullName", string.Empty);
            col.Add("SalesAndPurchasePurchaseDesc", string.Empty);
            col.Add("SalesAndPurchasePurchaseCost", string.Empty);
            col.Add("SalesAndPurchasePurchaseTaxCodeFullName", string.Empty);
            col.Add("SalesAndPurchaseExpenseAccountFullName", string.Empty);
            col.Add("SalesAndPurchasePredVendorFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds four keys. There is a single ItemSalesTaxFullName key.
        /// </summary>
        private void addItemSalesTaxGroupTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("ItemDesc", string.Empty);
            col.Add("ItemSalesTaxFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds six keys. TaxRate, the tax vendor and the tax return line each get their own key.
        /// </summary>
        private void addItemSalesTaxTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("ItemDesc", string.Empty);
            col.Add("TaxRate", string.Empty);
            col.Add("TaxVendorFullName", string.Empty);
            col.Add("SalesTaxReturnLineFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds forty-four keys in blocks. First come the header keys up to SalesRepRefFullName and
        /// two header data-extension pairs. Next come the ItemLineAdd keys for one item line, then
        /// the ItemGroupLineAdd keys for one group line. SerialNumber and LotNumber close the list.
        /// </summary>
        private void addItemReceiptTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("VendorFullName", string.Empty);
            col.Add("APAccountFullName", string.Empty);
            col.Add("TxnDate", string.Empty);
            col.Add("RefNumber", string.Empty);
            col.Add("Memo", string.Empty);
            col.Add("IsTaxInclude", string.Empty);
            col.Add("SalesTaxCodeFullName", string.Empty);
            col.Add("ExchangeRate", string.Empty);
            col.Add("LinkToPurchaseOrder", string.Empty);
            col.Add("SalesRepRefFullName", string.Empty);
            // Data-extension keys come in numbered name/value pairs, 1 and 2. The header, item
            // line and group line each get exactly two pairs in this list.
            col.Add("DataExtName1", string.Empty);
            col.Add("DataExtValue1", string.Empty);
            col.Add("DataExtName2", string.Empty);
            col.Add("DataExtValue2", string.Empty);
            col.Add("ItemLineAddItemFullName", string.Empty);
            col.Add("ItemLineAddInventorySiteFullName", string.Empty);
            col.Add("ItemLineAddInventorySiteLocationFullName", string.Empty);
            col.Add("ItemLineAddDesc", string.Empty);
            col.Add("ItemLineAddQuantity", string.Empty);
            col.Add("ItemLineAddUnitOfMeasure", string.Empty);
            col.Add("ItemLineAddCost", string.Empty);
            col.Add("ItemLineAddAmount", string.Empty);
            col.Add("ItemLineAddCustomerFullName", string.Empty);
            col.Add("ItemLineAddClassFullName", string.Empty);
            col.Add("ItemLineAddSalesTaxCodeFullName", string.Empty);
            col.Add("ItemLineAddBillableStatus", string.Empty);
            col.Add("ItemLineAddOverrideItemAccountFullName", string.Empty);
            col.Add("ItemLineAddLinkToTxnTxnID", string.Empty);
            // These five keys lack the ItemLineAdd prefix but sit among the item-line keys.
            // ItemLineAddLinkToTxnTxnLineID comes after them, not next to
            // ItemLineAddLinkToTxnTxnID. Because keys come back in insertion order, code that
            // reads by position sees exactly this order.
            col.Add("ItemSalesRepRefFullName", string.Empty);
            col.Add("ItemDataExtName1", string.Empty);
            col.Add("ItemDataExtValue1", string.Empty);
            col.Add("ItemDataExtName2", string.Empty);
            col.Add("ItemDataExtValue2", string.Empty);
            col.Add("ItemLineAddLinkToTxnTxnLineID", string.Empty);
            // From here the keys describe a single group line: group name, quantity, unit, site
            // and two data-extension pairs.
            col.Add("ItemGroupLineAddItemGroupFullName", string.Empty);
            col.Add("ItemGroupLineAddQuantity", string.Empty);
            col.Add("ItemGroupLineAddUnitOfMeasure", string.Empty);
            col.Add("ItemGroupLineAddInventorySiteFullName", string.Empty);
            col.Add("ItemGroupLineAddDataExtName1", string.Empty);
            col.Add("ItemGroupLineAddDataExtValue1", string.Empty);
            col.Add("ItemGroupLineAddDataExtName2", string.Empty);
            col.Add("ItemGroupLineAddDataExtValue2", string.Empty);
            col.Add("SerialNumber", string.Empty);
            col.Add("LotNumber", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds seven keys. Deposit account and payment method replace the pricing keys that the
        /// other item methods use.
        /// </summary>
        private void addItemPaymentTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("BarCodeValue", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("ClassRefFullName", string.Empty);
            col.Add("ItemDesc", string.Empty);
            col.Add("DepositToAccountFullName", string.Empty);
            col.Add("PaymentMethodFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds nineteen keys. It follows the same two pricing groups as addItemServiceTag but has
        /// no UnitOfMeasureSetFullName key.
        /// </summary>
        private void addItemOtherChargeTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("BarCodeValue", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("ClassRefFullName", string.Empty);
            col.Add("ParentFullName", string.Empty);
            col.Add("IsTaxInclude", string.Empty);
            col.Add("SalesTaxCodeFullName", string.Empty);
            col.Add("SalesOrPurchaseDesc", string.Empty);
            col.Add("SalesOrPurchasePrice", string.Empty);
            col.Add("SalesOrPurchasePricePercent", string.Empty);
            col.Add("SalesOrPurchaseAccountFullName", string.Empty);
            col.Add("SalesAndPurchaseSalesDesc", string.Empty);
            col.Add("SalesAndPurchaseSalesPrice", string.Empty);
            col.Add("SalesAndPurchaseIncomeAccountFullName", string.Empty);
            col.Add("SalesAndPurchasePurchaseDesc", string.Empty);
            col.Add("SalesAndPurchasePurchaseCost", string.Empty);
            col.Add("SalesAndPurchasePurchaseTaxCodeFullName", string.Empty);
            col.Add("SalesAndPurchaseExpenseAccountFullName", string.Empty);
            col.Add("SalesAndPurchasePrefVendorFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds twenty-one keys: the nineteen of addItemOtherChargeTag plus ManufacturerPartNumber
        /// and UnitOfMeasureSetFullName, placed after ParentFullName.
        /// </summary>
        private void addItemNonInventoryTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("BarCodeValue", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("ClassRefFullName", string.Empty);
            col.Add("ParentFullName", string.Empty);
            col.Add("ManufacturerPartNumber", string.Empty);
            col.Add("UnitOfMeasureSetFullName", string.Empty);
            col.Add("IsTaxInclude", string.Empty);
            col.Add("SalesTaxCodeFullName", string.Empty);
            col.Add("SalesOrPurchaseDesc", string.Empty);
            col.Add("SalesOrPurchasePrice", string.Empty);
            col.Add("SalesOrPurchasePricePercent", string.Empty);
            col.Add("SalesOrPurchaseAccountFullName", string.Empty);
            col.Add("SalesAndPurchaseSalesDesc", string.Empty);
            col.Add("SalesAndPurchaseSalesPrice", string.Empty);
            col.Add("SalesAndPurchaseIncomeAccountFullName", string.Empty);
            col.Add("SalesAndPurchasePurchaseDesc", string.Empty);
            col.Add("SalesAndPurchasePurchaseCost", string.Empty);
            col.Add("SalesAndPurchasePurchaseTaxCodeFullName", string.Empty);
            col.Add("SalesAndPurchaseExpenseAccountFullName", string.Empty);
            col.Add("SalesAndPurchasePrefVendorFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds twenty-five keys. The first eighteen, Name through AssetAccountFullName, match
        /// addItemInventoryTag in the same order. BuildPoint takes the place of ReorderPoint. The
        /// last two keys are one component name/quantity pair, so only one assembly line is named
        /// in this list.
        /// </summary>
        private void addItemInventoryAssemblyTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("BarCodeValue", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("ClassRefFullName", string.Empty);
            col.Add("ParentFullName", string.Empty);
            col.Add("ManufacturerPartNumber", string.Empty);
            col.Add("UnitOfMeasureSetFullName", string.Empty);
            col.Add("IsTaxInclude", string.Empty);
            col.Add("SalesTaxCodeFullName", string.Empty);
            col.Add("SalesDesc", string.Empty);
            col.Add("SalesPrice", string.Empty);
            col.Add("IncomeAccountFullName", string.Empty);
            col.Add("PurchaseDesc", string.Empty);
            col.Add("PurchaseCost", string.Empty);
            col.Add("PurchaseTaxCodeFullName", string.Empty);
            col.Add("COGSAccountFullName", string.Empty);
            col.Add("PrefVendorFullName", string.Empty);
            col.Add("AssetAccountFullName", string.Empty);
            col.Add("BuildPoint", string.Empty);
            col.Add("Max", string.Empty);
            col.Add("QuantityOnHand", string.Empty);
            col.Add("TotalValue", string.Empty);
            col.Add("InventoryDate", string.Empty);
            col.Add("ItemInventoryAssemblyLineItemInventoryFullName", string.Empty);
            col.Add("ItemInventoryAssemblyLineQuantity", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds twenty-three keys. It uses a single set of sales and purchase keys (SalesDesc,
        /// SalesPrice, PurchaseDesc, PurchaseCost and their accounts) rather than the
        /// SalesOrPurchase and SalesAndPurchase groups. Stock keys follow: ReorderPoint, Max,
        /// QuantityOnHand, TotalValue and InventoryDate.
        /// </summary>
        private void addItemInventoryTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("BarCodeValue", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("ClassRefFullName", string.Empty);
            col.Add("ParentFullName", string.Empty);
            col.Add("ManufacturerPartNumber", string.Empty);
            col.Add("UnitOfMeasureSetFullName", string.Empty);
            col.Add("IsTaxInclude", string.Empty);
            col.Add("SalesTaxCodeFullName", string.Empty);
            col.Add("SalesDesc", string.Empty);
            col.Add("SalesPrice", string.Empty);
            col.Add("IncomeAccountFullName", string.Empty);
            col.Add("PurchaseDesc", string.Empty);
            col.Add("PurchaseCost", string.Empty);
            col.Add("PurchaseTaxCodeFullName", string.Empty);
            col.Add("COGSAccountFullName", string.Empty);
            col.Add("PrefVendorFullName", string.Empty);
            col.Add("AssetAccountFullName", string.Empty);
            col.Add("ReorderPoint", string.Empty);
            col.Add("Max", string.Empty);
            col.Add("QuantityOnHand", string.Empty);
            col.Add("TotalValue", string.Empty);
            col.Add("InventoryDate", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds ten keys. The class key here is Class, not ClassRefFullName. The last three keys
        /// describe one group line: item, quantity and unit.
        /// </summary>
        private void addItemGroupTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("BarCodeValue", string.Empty);
            col.Add("Class", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("ItemDesc", string.Empty);
            col.Add("UnitOfMeasureSetFullName", string.Empty);
            col.Add("IsPrintItemsInGroup", string.Empty);
            col.Add("ItemGroupLineItemFullName", string.Empty);
            col.Add("ItemGroupLineQuantity", string.Empty);
            col.Add("ItemGroupLineUnitOfMeasure", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds twenty-four keys. Purchase details come first, then four FixedAssetSalesInfo keys
        /// for the sale. Then come asset details (location, PO, serial number, warranty, notes,
        /// asset number) and three valuation keys ending with YearEndBookValue.
        /// </summary>
        private void addItemFixedAssetTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("BarCodeValue", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("ClassRefFullName", string.Empty);
            col.Add("AcquiredAs", string.Empty);
            col.Add("PurchaseDesc", string.Empty);
            col.Add("PurchaseDate", string.Empty);
            col.Add("PurchaseCost", string.Empty);
            col.Add("VendorOrPayeeName", string.Empty);
            col.Add("AssetAccountFullName", string.Empty);
            col.Add("FixedAssetSalesInfoSalesDesc", string.Empty);
            col.Add("FixedAssetSalesInfoSalesDate", string.Empty);
            col.Add("FixedAssetSalesInfoSalesPrice", string.Empty);
            col.Add("FixedAssetSalesInfoSalesExpense", string.Empty);
            col.Add("AssetDesc", string.Empty);
            col.Add("Location", string.Empty);
            col.Add("PONumber", string.Empty);
            col.Add("SerialNumber", string.Empty);
            col.Add("WarrantyExpDate", string.Empty);
            col.Add("Notes", string.Empty);
            col.Add("AssetNumber", string.Empty);
            col.Add("CostBasis", string.Empty);
            col.Add("YearEndAccumulatedDepreciation", string.Empty);
            col.Add("YearEndBookValue", string.Empty);
            AddMappingFieldsToCollection(col);
        }
        /// <summary>
        /// Adds ten keys. DiscountRate and DiscountRatePercent are both registered as separate
        /// keys.
        /// </summary>
        private void addItemDiscountTag()
        {
            NameValueCollection col = new NameValueCollection();
            col.Add("Name", string.Empty);
            col.Add("BarCodeValue", string.Empty);
            col.Add("IsActive", string.Empty);
            col.Add("ClassRefFullName", string.Empty);
            col.Add("ParentFullName", string.Empty);
            col.Add("ItemDesc", string.Empty);
            col.Add("SalesTaxCodeFullName", string.Empty);
            col.Add("DiscountRate", string.Empty);
            col.Add("DiscountRatePercent", string.Empty);
            col.Add("AccountFullName", string.Empty);
            AddMappingFieldsToCollection(col);
        }
    }
}
