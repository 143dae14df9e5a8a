/*
 * Builds one list of field names for each kind of record: employees, customers, terms, currencies,
 * classes, charges, purchase orders, data extensions, inventory transfers, and the POS-prefixed
 * customer, employee, item, discount, price adjustment, data extension and sales order kinds. Each
 * add…Tag method fills a new NameValueCollection whose keys are the field names and whose values
 * are all empty strings, then passes it to AddMappingFieldsToCollection. No state is shared
 * between the methods except what that receiving method keeps, so they can be called in any order.
 * Key order comes from the order of the Add calls, because NameValueCollection lists keys in the
 * order they are first added.
 */
using System;
using System.Collections.Specialized;

namespace DataProcessingBlocks
{
    public partial class UserMappings
    {
        #region "Tags"
        /// <summary>
        /// Collects 73 employee keys, then passes them on. The groups run in this order: name and
        /// identity, address, phones, emergency contacts, employment and demographic fields, and
        /// the EmployeePayroll block. The receiving method sees them in exactly this order.
        /// </summary>
        void addEmployeeTag()
        {
            // Each call makes a new collection, so calling this twice never grows an earlier list
            // here. The parameterless constructor compares keys without regard to case, so a later
            // Add of "firstname" would merge into the "FirstName" entry instead of making a new
            // one.
            NameValueCollection tagValues = new NameValueCollection();
            tagValues.Add("IsActive", System.String.Empty);
            tagValues.Add("Salutation", System.String.Empty);
            tagValues.Add("FirstName", System.String.Empty);
            tagValues.Add("MiddleName", System.String.Empty);
            tagValues.Add("LastName", System.String.Empty);
            tagValues.Add("ClassRefFullName", System.String.Empty);
            tagValues.Add("SupervisorFullName", System.String.Empty);
            tagValues.Add("Department", System.String.Empty);
            tagValues.Add("Description", System.String.Empty);
            tagValues.Add("TargetBonus", System.String.Empty);
            tagValues.Add("EmployeeAddr1", System.String.Empty);
            tagValues.Add("EmployeeAddr2", System.String.Empty);
            tagValues.Add("EmployeeCity", System.String.Empty);
            tagValues.Add("EmployeeState", System.String.Empty);
            tagValues.Add("EmployeePostalCode", System.String.Empty);
            tagValues.Add("PrintAs", System.String.Empty);
            tagValues.Add("Phone", System.String.Empty);
            tagValues.Add("Mobile", System.String.Empty);
            tagValues.Add("Pager", System.String.Empty);
            tagValues.Add("PagerPIN", System.String.Empty);
            tagValues.Add("AltPhone", System.String.Empty);
            tagValues.Add("Fax", System.String.Empty);
            tagValues.Add("SSN", System.String.Empty);
            tagValues.Add("Email", System.String.Empty);
            // The primary and secondary emergency contacts each get three keys in the same order
            // (Name, Value, Relation). The two groups differ only by the Primary/Secondary part of
            // the name.
            tagValues.Add("EmergencyPrimaryContactName", System.String.Empty);
            tagValues.Add("EmergencyPrimaryContactValue", System.String.Empty);
            tagValues.Add("EmergencyPrimaryContactRelation", System.String.Empty);
            tagValues.Add("EmergencySecondaryContactName", System.String.Empty);
            tagValues.Add("EmergencySecondaryContactValue", System.String.Empty);
            tagValues.Add("EmergencySecondaryContactRelation", System.String.Empty);
            tagValues.Add("EmployeeType", System.String.Empty);
            tagValues.Add("PartOrFullTime", System.String.Empty);
            tagValues.Add("Exempt", System.String.Empty);
            tagValues.Add("KeyEmployee", System.String.Empty);
            tagValues.Add("Gender", System.String.Empty);
            tagValues.Add("HiredDate", System.String.Empty);
            tagValues.Add("OriginalHireDate", System.String.Empty);
            tagValues.Add("AdjustedServiceDate", System.String.Empty);
            tagValues.Add("ReleasedDate", System.String.Empty);
            tagValues.Add("BirthDate", System.String.Empty);
            tagValues.Add("USCitizen", System.String.Empty);
            tagValues.Add("Ethnicity", System.String.Empty);
            tagValues.Add("Disabled", System.String.Empty);
            tagValues.Add("DisabilityDesc", System.String.Empty);
            tagValues.Add("OnFile", System.String.Empty);
            tagValues.Add("WorkAuthExpireDate", System.String.Empty);
            tagValues.Add("USVeteran", System.String.Empty);
            tagValues.Add("MilitaryStatus", System.String.Empty);
            tagValues.Add("AccountNumber", System.String.Empty);
            tagValues.Add("Notes", System.String.Empty);
            tagValues.Add("BillingRateFullName", System.String.Empty);
            // From here to the end, every key starts with EmployeePayroll. The earlier
            // BillingRateFullName key does not share that prefix.
            tagValues.Add("EmployeePayrollPayPeriod", System.String.Empty);
            tagValues.Add("EmployeePayrollClassFullName", System.String.Empty);
            tagValues.Add("EmployeePayrollClearEarnings", System.String.Empty);
            tagValues.Add("EmployeePayrollEarningsPayrollItemWageFullName", System.String.Empty);
            tagValues.Add("EmployeePayrollEarningsRate", System.String.Empty);
            tagValues.Add("EmployeePayrollEarningsRatePercent", System.String.Empty);
            tagValues.Add("EmployeePayrollIsUsingTimeDataToCreatePaychecks", System.String.Empty);
            tagValues.Add("EmployeePayrollUseTimeDataToCreatePaychecks", System.String.Empty);
            // Sick hours and vacation hours use the same seven suffixes in the same order:
            // HoursAvailable, AccrualPeriod, HoursAccrued, MaximumHours,
            // IsResettingHoursEachNewYear, HoursUsed, AccrualStartDate. Keeping the two blocks
            // parallel keeps each sick key's position matched to its vacation counterpart.
            tagValues.Add("EmployeePayrollSickHoursHoursAvailable", System.String.Empty);
            tagValues.Add("EmployeePayrollSickHoursAccrualPeriod", System.String.Empty);
            tagValues.Add("EmployeePayrollSickHoursHoursAccrued", System.String.Empty);
            tagValues.Add("EmployeePayrollSickHoursMaximumHours", System.String.Empty);
            tagValues.Add("EmployeePayrollSickHoursIsResettingHoursEachNewYear", System.String.Empty);
            tagValues.Add("EmployeePayrollSickHoursHoursUsed", System.String.Empty);
            tagValues.Add("EmployeePayrollSickHoursAccrualStartDate", System.String.Empty);
            tagValues.Add("EmployeePayrollVacationHoursHoursAvailable", System.String.Empty);
            tagValues.Add("EmployeePayrollVacationHoursAccrualPeriod", System.String.Empty);
            tagValues.Add("EmployeePayrollVacationHoursHoursAccrued", System.String.Empty);
            tagValues.Add("EmployeePayrollVacationHoursMaximumHours", System.String.Empty);
            tagValues.Add("EmployeePayrollVacationHoursIsResettingHoursEachNewYear", System.String.Empty);
            tagValues.Add("EmployeePayrollVacationHoursHoursUsed", System.String.Empty);
            tagValues.Add("EmployeePayrollVacationHoursAccrualStartDate", System.String.Empty);
            // All values are empty, so only the key names and their order carry information. If a
            // key were added twice, NameValueCollection would keep one key with two empty values,
            // and Get would return "," for it.
            AddMappingFieldsToCollection(tagValues);
        }

        /// <summary>
        /// Collects the six keys for date-driven terms and passes them on.
        /// </summary>
        void addDateDrivenTermsTag()
        {
            NameValueCollection tagValues = new NameValueCollection();
            tagValues.Add("Name", System.String.Empty);
            tagValues.Add("IsActive", System.String.Empty);
            tagValues.Add("DayOfMonthDue", System.String.Empty);
            // DueOfMonthDays and DayOfMonthDue contain the same words in a different order. Key
            // comparison ignores only case, so these stay two separate keys.
            tagValues.Add("DueOfMonthDays", System.String.Empty);
            tagValues.Add("DiscountDayOfMonth", System.String.Empty);
            tagValues.Add("DiscountPct", System.String.Empty);

            // Passes the six-key list on. Nothing from this method is kept after the call.
            AddMappingFieldsToCollection(tagValues);
        }

        /// <summary>
        /// Collects 77 customer keys. The order is: name and parent, personal name, the Bill, Ship
        /// and ShipTo address groups, contact fields, reference names, credit card fields, job
        /// fields, and then notes, delivery, price level and currency.
        /// </summary>
        void addCustomerTag()
        {
            NameValueCollection tagValues = new NameValueCollection();
            tagValues.Add("Name", System.String.Empty);
            tagValues.Add("IsActive", System.String.Empty);
            tagValues.Add("ParentFullName", System.String.Empty);
            tagValues.Add("CompanyName", System.String.Empty);
            tagValues.Add("Salutation", System.String.Empty);
            tagValues.Add("FirstName", System.String.Empty);
            tagValues.Add("MiddleName", System.String.Empty);
            tagValues.Add("LastName", System.String.Empty);
            tagValues.Add("ClassRefFullName", System.String.Empty);
            tagValues.Add("JobTitle", System.String.Empty);
            // The Bill and Ship groups each use ten suffixes: Addr1 to Addr5, City, State,
            // PostalCode, Country, Note. The ShipTo group uses the same ten but starts with an
            // extra ShipToName key, so it has eleven.
            tagValues.Add("BillAddr1", System.String.Empty);
            tagValues.Add("BillAddr2", System.String.Empty);
            tagValues.Add("BillAddr3", System.String.Empty);
            tagValues.Add("BillAddr4", System.String.Empty);
            tagValues.Add("BillAddr5", System.String.Empty);
            tagValues.Add("BillCity", System.String.Empty);
            tagValues.Add("BillState", System.String.Empty);
            tagValues.Add("BillPostalCode", System.String.Empty);
            tagValues.Add("BillCountry", System.String.Empty);
            tagValues.Add("BillNote", System.String.Empty);
            tagValues.Add("ShipAddr1", System.String.Empty);
            tagValues.Add("ShipAddr2", System.String.Empty);
            tagValues.Add("ShipAddr3", System.String.Empty);
            tagValues.Add("ShipAddr4", System.String.Empty);
            tagValues.Add("ShipAddr5", System.String.Empty);
            tagValues.Add("ShipCity", System.String.Empty);
            tagValues.Add("ShipState", System.String.Empty);
            tagValues.Add("ShipPostalCode", System.String.Empty);
            tagValues.Add("ShipCountry", System.String.Empty);
            tagValues.Add("ShipNote", System.String.Empty);
            tagValues.Add("ShipToName", System.String.Empty);
            tagValues.Add("ShipToAddr1", System.String.Empty);
            tagValues.Add("ShipToAddr2", System.String.Empty);
            tagValues.Add("ShipToAddr3", System.String.Empty);
            tagValues.Add("ShipToAddr4", System.String.Empty);
            tagValues.Add("ShipToAddr5", System.String.Empty);
            tagValues.Add("ShipToCity", System.String.Empty);
            tagValues.Add("ShipToState", System.String.Empty);
            tagValues.Add("ShipToPostalCode", System.String.Empty);
            tagValues.Add("ShipToCountry", System.String.Empty);
            tagValues.Add("ShipToNote", System.String.Empty);
            // DefaultShipTo is a single key after the ShipTo group. It is not part of that group's
            // repeated suffix pattern.
            tagValues.Add("DefaultShipTo", System.String.Empty);
            tagValues.Add("Phone", System.String.Empty);
            tagValues.Add("AltPhone", System.String.Empty);
            tagValues.Add("Fax", System.String.Empty);
            tagValues.Add("Email", System.String.Empty);
            tagValues.Add("Cc", System.String.Empty);
            // Contact, AltContact, ContactName and ContactValue are four independent keys. Having
            // the pair ContactName/ContactValue does not replace the first two.
            tagValues.Add("Contact", System.String.Empty);
            tagValues.Add("AltContact", System.String.Empty);
            tagValues.Add("ContactName", System.String.Empty);
            tagValues.Add("ContactValue", System.String.Empty);
            tagValues.Add("CustomerTypeFullName", System.String.Empty);
            tagValues.Add("TermFullName", System.String.Empty);
            tagValues.Add("SalesRepFullName", System.String.Empty);
            tagValues.Add("SalesTaxCodeFullName", System.String.Empty);
            tagValues.Add("ItemSalesTaxFullName", System.String.Empty);
            tagValues.Add("ReSaleNumber", System.String.Empty);
            tagValues.Add("AccountNumber", System.String.Empty);
            tagValues.Add("CreditLimit", System.String.Empty);
            tagValues.Add("PreferredPaymentMethodFullName", System.String.Empty);
            // The six credit card keys all start with CreditCardInfo. A lookup must use the full
            // prefixed name, because no plain CreditCardNumber key exists here.
            tagValues.Add("CreditCardInfoCreditCardNumber", System.String.Empty);
            tagValues.Add("CreditCardInfoExpirationMonth", System.String.Empty);
            tagValues.Add("CreditCardInfoExpirationYear", System.String.Empty);
            tagValues.Add("CreditCardInfoNameOnCard", System.String.Empty);
            tagValues.Add("CreditCardInfoCreditCardAddress", System.String.Empty);
            tagValues.Add("CreditCardInfoCreditCardPostalCode", System.String.Empty);
            // The five Job keys from JobStatus to JobDesc come before JobTypeFullName. These six
            // are the only Job-prefixed keys in this list.
            tagValues.Add("JobStatus", System.String.Empty);
            tagValues.Add("JobStartDate", System.String.Empty);
            tagValues.Add("JobProjectedEndDate", System.String.Empty);
            tagValues.Add("JobEndDate", System.String.Empty);
            tagValues.Add("JobDesc", System.String.Empty);
            tagValues.Add("JobTypeFullName", System.String.Empty);
            tagValues.Add("Notes", System.String.Empty);
            tagValues.Add("AdditionalNotes", System.String.Empty);
            tagValues.Add("PreferredDeliveryMethod", System.String.Empty);
            tagValues.Add("PriceLevelFullName", System.String.Empty);
            tagValues.Add("CurrencyFullName", System.String.Empty);
        
            // Passes the customer list on.
            AddMappingFieldsToCollection(tagValues);
        }

        /// <summary>
        /// Collects seven currency keys. The four CurrencyFormat keys cover the thousand separator,
        /// its grouping, the number of decimal places and the decimal separator.
        /// </summary>
        void addCurrencyTag()
        {
            NameValueCollection tagValues = new NameValueCollection();
            tagValues.Add("Name", System.String.Empty);
            tagValues.Add("IsActive", System.String.Empty);
            tagValues.Add("CurrencyCode", System.String.Empty);
            tagValues.Add("CurrencyFormatThousandSeparator", System.String.Empty);
            tagValues.Add("CurrencyFormatThousandSeparatorGrouping", System.String.Empty);
            tagValues.Add("CurrencyFormatDecimalPlaces", System.String.Empty);
            tagValues.Add("CurrencyFormatDecimalSeparator", System.String.Empty);

            // Passes the currency list on.
            AddMappingFieldsToCollection(tagValues);          
        }

        /// <summary>
        /// Collects the shortest list here: three keys, received as Name, IsActive, ParentFullName.
        /// </summary>
        void addClassTag()
        {
            NameValueCollection tagValues = new NameValueCollection();
            tagValues.Add("Name", System.String.Empty);
            tagValues.Add("IsActive", System.String.Empty);
            tagValues.Add("ParentFullName", System.String.Empty);
     
            // Passes the three-key class list on.
            AddMappingFieldsToCollection(tagValues);  
        }

        /// <summary>
        /// Collects 14 charge keys. It has no Name or IsActive keys; CustomerFullName comes first,
        /// then dates, reference, item, quantity, money and account keys.
        /// </summary>
        void addChargeTag()
        {
            NameValueCollection tagValues = new NameValueCollection();
            tagValues.Add("CustomerFullName", System.String.Empty);
            tagValues.Add("TxnDate", System.String.Empty);
            tagValues.Add("RefNumber", System.String.Empty);
            tagValues.Add("ItemFullName", System.String.Empty);
            tagValues.Add("Quantity", System.String.Empty);
            tagValues.Add("UnitOfMeasure", System.String.Empty);
            tagValues.Add("Rate", System.String.Empty);
            tagValues.Add("Amount", System.String.Empty);
            tagValues.Add("Desc", System.String.Empty);
            tagValues.Add("ARAccountFullName", System.String.Empty);
            tagValues.Add("ClassFullName", System.String.Empty);
            tagValues.Add("BilledDate", System.String.Empty);
            tagValues.Add("DueDate", System.String.Empty);
            tagValues.Add("OverrideItemAccountFullName", System.String.Empty);
      
            // Passes the charge list on.
            AddMappingFieldsToCollection(tagValues);  
        }

        /// <summary>
        /// Collects the purchase order keys: 49 named here, plus whatever the collection from
        /// PurchaseOrderAddressTag contributes at a fixed point in the order.
        /// </summary>
        void addPurchaseOrderTag()
    {
      NameValueCollection tagValues = new NameValueCollection();
      tagValues.Add("VendorRefFullName", System.String.Empty);
      tagValues.Add("Currency", System.String.Empty);
      tagValues.Add("ClassRefFullName", System.String.Empty);
      tagValues.Add("InventorySiteRefFullName", System.String.Empty);
      tagValues.Add("ShipToEntityRefFullName", System.String.Empty);
      tagValues.Add("TemplateRefFullName", System.String.Empty);
      tagValues.Add("TxnDate", System.String.Empty);
      tagValues.Add("PurchaseOrderRefNumber", System.String.Empty);
      // This is the NameValueCollection overload of Add. It copies every entry of the returned
      // collection into this one, so those keys come after PurchaseOrderRefNumber and before
      // TermsRefFullName. If a copied key already exists here, its value joins the existing entry
      // and the key keeps its earlier position. Add throws if the returned collection is null.
      tagValues.Add(this.PurchaseOrderAddressTag());
      tagValues.Add("TermsRefFullName", System.String.Empty);
      tagValues.Add("DueDate", System.String.Empty);
      tagValues.Add("ExpectedDate", System.String.Empty);
      tagValues.Add("ShipMethodRefFullName", System.String.Empty);
      tagValues.Add("FOB", System.String.Empty);
      tagValues.Add("Memo", System.String.Empty);
      tagValues.Add("VendorMsg", System.String.Empty);
      tagValues.Add("IsToBePrinted", System.String.Empty);
      tagValues.Add("IsToBeEmailed", System.String.Empty);
      tagValues.Add("IsTaxIncluded", System.String.Empty);
      tagValues.Add("SalesTaxCodeRefFullName", System.String.Empty);
      tagValues.Add("Other1", System.String.Empty);
      tagValues.Add("Other2", System.String.Empty);
      tagValues.Add("ExchangeRate", System.String.Empty);
      // ItemRefFullName starts a run of keys about items, ending with the ItemGroup keys. Some
      // have a PurchaseOrdLine or POLine prefix, and others (Quantity, Rate, Amount) have none.
      tagValues.Add("ItemRefFullName", System.String.Empty);
      tagValues.Add("ManufacturerPartNumber", System.String.Empty);
      tagValues.Add("Description", System.String.Empty);
      tagValues.Add("Quantity", System.String.Empty);
      tagValues.Add("UnitOfMeasure", System.String.Empty);
      tagValues.Add("Rate", System.String.Empty);
      tagValues.Add("PurchaseOrdLineClassName", System.String.Empty);
      tagValues.Add("Amount", System.String.Empty);
      // InventorySiteLocationRef and InventorySiteLocationRefFullName (added later) are unrelated
      // keys to the collection. One name being a prefix of the other does not link them.
      tagValues.Add("InventorySiteLocationRef", System.String.Empty);
      tagValues.Add("CustomerRefFullName", System.String.Empty);
      tagValues.Add("ServiceDate", System.String.Empty);
      tagValues.Add("PurchaseOrdLineSalesTaxCodeName", System.String.Empty);
      tagValues.Add("OverrideItemAccountFullName", System.String.Empty);
      tagValues.Add("POLineOther1", System.String.Empty);
      tagValues.Add("POLineOther2", System.String.Empty);
      // OwnerID, DataExtName and DataExtValue also appear in other lists in this class. Each
      // method has its own collection, so the names do not collide.
      tagValues.Add("OwnerID", System.String.Empty);
      tagValues.Add("DataExtName", System.String.Empty);
      tagValues.Add("DataExtValue", System.String.Empty);
      tagValues.Add("ItemGroupFullName", System.String.Empty);
      tagValues.Add("ItemGroupQuantity", System.String.Empty);
      tagValues.Add("ItemGroupUOM", System.String.Empty);
      tagValues.Add("ItemGroupInventorySiteFullName", System.String.Empty);
      tagValues.Add("InventorySiteLocationRefFullName", System.String.Empty);
      // The ItemGroup custom fields come as two numbered name/value pairs, 1 and 2, each added
      // name-first.
      tagValues.Add("ItemGroupCustomFieldName1", System.String.Empty);
      tagValues.Add("ItemGroupCustomFieldValue1", System.String.Empty);
      tagValues.Add("ItemGroupCustomFieldName2", System.String.Empty);
      tagValues.Add("ItemGroupCustomFieldValue2", System.String.Empty);
      // Passes the purchase order list on, including the merged address entries.
      AddMappingFieldsToCollection(tagValues);
    }

        /// <summary>
        /// Collects four data extension keys. The POS version below has the same shape but uses
        /// List where this one uses FullName.
        /// </summary>
        void addDataExtTag()
        {
            NameValueCollection tagValues = new NameValueCollection();
            tagValues.Add("DataExtName", System.String.Empty);
            tagValues.Add("ListDataExtType", System.String.Empty);
            tagValues.Add("FullName", System.String.Empty);
            tagValues.Add("DataExtValue", System.String.Empty);
     
            // Passes the data extension list on.
            AddMappingFieldsToCollection(tagValues);  
        }

    /// <summary>
    /// Collects eleven inventory transfer keys. The site and location keys come as From/To pairs,
    /// and the item, quantity, serial and lot keys come last.
    /// </summary>
    void addTransferInventoryTag()
    {
      NameValueCollection tagValues = new NameValueCollection();
      tagValues.Add("TxnDate", System.String.Empty);
      tagValues.Add("RefNumber", System.String.Empty);
      tagValues.Add("FromInventorySiteRefFullName", System.String.Empty);
      tagValues.Add("ToInventorySiteRefFullName", System.String.Empty);
      tagValues.Add("FromInventorySiteLocationRef", System.String.Empty);
      tagValues.Add("ToInventorySiteLocationRef", System.String.Empty);
      tagValues.Add("Memo", System.String.Empty);
      tagValues.Add("ItemRefFullName", System.String.Empty);
      tagValues.Add("QuantityToTransfer", System.String.Empty);
      tagValues.Add("SerialNumber", System.String.Empty);
      tagValues.Add("LotNumber", System.String.Empty);
      // Passes the transfer list on.
      AddMappingFieldsToCollection(tagValues);  
    }
    /// <summary>
    /// Collects 39 POS customer keys. Names such as FirstName, Email or BillCity also appear in
    /// addCustomerTag, but the two lists are built separately and share no entries.
    /// </summary>
    void addPOSCustomerTag()
        {
            NameValueCollection tagValues = new NameValueCollection();
            tagValues.Add("CompanyName", System.String.Empty);
            tagValues.Add("CustomerID", System.String.Empty);
            tagValues.Add("CustomerFullName", System.String.Empty);
            tagValues.Add("CustomerDiscPercent", System.String.Empty);
            tagValues.Add("CustomerDiscType", System.String.Empty);
            tagValues.Add("CustomerType", System.String.Empty);
            tagValues.Add("Email", System.String.Empty);
            tagValues.Add("IsOkToEMail", System.String.Empty);
            tagValues.Add("FirstName", System.String.Empty);
            tagValues.Add("IsAcceptingChecks", System.String.Empty);
            tagValues.Add("IsUsingChargeAccount", System.String.Empty);
            tagValues.Add("IsUsingWithQB", System.String.Empty);
            tagValues.Add("IsRewardsMember", System.String.Empty);
            tagValues.Add("IsNoShipToBilling", System.String.Empty);
            tagValues.Add("LastName", System.String.Empty);
            tagValues.Add("Notes", System.String.Empty);
            tagValues.Add("Phone", System.String.Empty);
            // The numbered phone keys run from Phone2 to Phone4 after the plain Phone key. There
            // is no Phone1.
            tagValues.Add("Phone2", System.String.Empty);
            tagValues.Add("Phone3", System.String.Empty);
            tagValues.Add("Phone4", System.String.Empty);
            tagValues.Add("PriceLevelNumber", System.String.Empty);
            tagValues.Add("Salutation", System.String.Empty);
            tagValues.Add("TaxCategory", System.String.Empty);
            // The six Bill keys are ordered by suffix (City, Country, PostalCode, State, Street,
            // Street2). After three Ship name keys, the Ship address keys use the same six
            // suffixes in the same order.
            tagValues.Add("BillCity", System.String.Empty);
            tagValues.Add("BillCountry", System.String.Empty);
            tagValues.Add("BillPostalCode", System.String.Empty);
            tagValues.Add("BillState", System.String.Empty);
            tagValues.Add("BillStreet", System.String.Empty);
            tagValues.Add("BillStreet2", System.String.Empty);
            tagValues.Add("DefaultShipAddress", System.String.Empty);
            tagValues.Add("ShipAddressName", System.String.Empty);
            tagValues.Add("ShipCompanyName", System.String.Empty);
            tagValues.Add("ShipFullName", System.String.Empty);
            tagValues.Add("ShipCity", System.String.Empty);
            tagValues.Add("ShipCountry", System.String.Empty);
            tagValues.Add("ShipPostalCode", System.String.Empty);
            tagValues.Add("ShipState", System.String.Empty);
            tagValues.Add("ShipStreet", System.String.Empty);
            tagValues.Add("ShipStreet2", System.String.Empty);

            // Passes the POS customer list on.
            AddMappingFieldsToCollection(tagValues);
        }
        /// <summary>
        /// Collects 18 POS employee keys, ending with SecurityGroup. The address keys here (City,
        /// Street, State and so on) have no Bill or Ship prefix.
        /// </summary>
        void addPOSEmployeeTag()
        {
            NameValueCollection tagValues = new NameValueCollection();
            tagValues.Add("City", System.String.Empty);
            tagValues.Add("CommissionPercent", System.String.Empty);
            tagValues.Add("Country", System.String.Empty);
            tagValues.Add("Email", System.String.Empty);
            tagValues.Add("FirstName", System.String.Empty);
            tagValues.Add("IsTrackingHours", System.String.Empty);
            tagValues.Add("LastName", System.String.Empty);
            tagValues.Add("LoginName", System.String.Empty);
            tagValues.Add("Notes", System.String.Empty);
            tagValues.Add("Phone", System.String.Empty);
            tagValues.Add("Phone2", System.String.Empty);
            tagValues.Add("Phone3", System.String.Empty);
            tagValues.Add("Phone4", System.String.Empty);
            tagValues.Add("PostalCode", System.String.Empty);
            tagValues.Add("State", System.String.Empty);
            tagValues.Add("Street", System.String.Empty);
            tagValues.Add("Street2", System.String.Empty);
            tagValues.Add("SecurityGroup", System.String.Empty);
            // Passes the POS employee list on.
            AddMappingFieldsToCollection(tagValues);
        }
        /// <summary>
        /// Collects 124 POS item keys. This is the longest list here, mostly made of numbered
        /// blocks for stores, prices, units of measure and extra vendors.
        /// </summary>
        void addPOSItemInventoryTag()
        {
            NameValueCollection tagValues = new NameValueCollection();
            tagValues.Add("ALU", System.String.Empty);
            tagValues.Add("Attribute", System.String.Empty);
            tagValues.Add("COGSAccount", System.String.Empty);
            tagValues.Add("Cost", System.String.Empty);
            tagValues.Add("Department", System.String.Empty);
            tagValues.Add("Desc1", System.String.Empty);
            tagValues.Add("Desc2", System.String.Empty);
            tagValues.Add("IncomeAccount", System.String.Empty);
            tagValues.Add("IsEligibleForCommission", System.String.Empty);
            tagValues.Add("IsPrintingTags", System.String.Empty);
            tagValues.Add("IsUnorderable", System.String.Empty);
            tagValues.Add("IsEligibleForRewards", System.String.Empty);
            tagValues.Add("IsWebItem", System.String.Empty);
            tagValues.Add("ItemType", System.String.Empty);
            tagValues.Add("MarginPercent", System.String.Empty);
            tagValues.Add("MarkupPercent", System.String.Empty);
            tagValues.Add("MSRP", System.String.Empty);
            // OnHandStore01 to OnHandStore20 use two-digit numbers. A lookup must use the padded
            // form, because OnHandStore1 would be a different key.
            tagValues.Add("OnHandStore01", System.String.Empty);
            tagValues.Add("OnHandStore02", System.String.Empty);
            tagValues.Add("OnHandStore03", System.String.Empty);
            tagValues.Add("OnHandStore04", System.String.Empty);
            tagValues.Add("OnHandStore05", System.String.Empty);
            tagValues.Add("OnHandStore06", System.String.Empty);
            tagValues.Add("OnHandStore07", System.String.Empty);
            tagValues.Add("OnHandStore08", System.String.Empty);
            tagValues.Add("OnHandStore09", System.String.Empty);
            tagValues.Add("OnHandStore10", System.String.Empty);
            tagValues.Add("OnHandStore11", System.String.Empty);
            tagValues.Add("OnHandStore12", System.String.Empty);
            tagValues.Add("OnHandStore13", System.String.Empty);
            tagValues.Add("OnHandStore14", System.String.Empty);
            tagValues.Add("OnHandStore15", System.String.Empty);
            tagValues.Add("OnHandStore16", System.String.Empty);
            tagValues.Add("OnHandStore17", System.String.Empty);
            tagValues.Add("OnHandStore18", System.String.Empty);
            tagValues.Add("OnHandStore19", System.String.Empty);
            tagValues.Add("OnHandStore20", System.String.Empty);
            // The twenty ReorderPointStore keys follow the same two-digit numbering. They are
            // separate from the unnumbered ReorderPoint key added later.
            tagValues.Add("ReorderPointStore01", System.String.Empty);
            tagValues.Add("ReorderPointStore02", System.String.Empty);
            tagValues.Add("ReorderPointStore03", System.String.Empty);
            tagValues.Add("ReorderPointStore04", System.String.Empty);
            tagValues.Add("ReorderPointStore05", System.String.Empty);
            tagValues.Add("ReorderPointStore06", System.String.Empty);
            tagValues.Add("ReorderPointStore07", System.String.Empty);
            tagValues.Add("ReorderPointStore08", System.String.Empty);
            tagValues.Add("ReorderPointStore09", System.String.Empty);
            tagValues.Add("ReorderPointStore10", System.String.Empty);
            tagValues.Add("ReorderPointStore11", System.String.Empty);
            tagValues.Add("ReorderPointStore12", System.String.Empty);
            tagValues.Add("ReorderPointStore13", System.String.Empty);
            tagValues.Add("ReorderPointStore14", System.String.Empty);
            tagValues.Add("ReorderPointStore15", System.String.Empty);
            tagValues.Add("ReorderPointStore16", System.String.Empty);
            tagValues.Add("ReorderPointStore17", System.String.Empty);
            tagValues.Add("ReorderPointStore18", System.String.Empty);
            tagValues.Add("ReorderPointStore19", System.String.Empty);
            tagValues.Add("ReorderPointStore20", System.String.Empty);
            tagValues.Add("OrderByUnit", System.String.Empty);
            tagValues.Add("OrderCost", System.String.Empty);
            // Price1 to Price5 are the item's base prices. Each UOM block below repeats the same
            // five price suffixes under its own prefix.
            tagValues.Add("Price1", System.String.Empty);
            tagValues.Add("Price2", System.String.Empty);
            tagValues.Add("Price3", System.String.Empty);
            tagValues.Add("Price4", System.String.Empty);
            tagValues.Add("Price5", System.String.Empty);
            tagValues.Add("ReorderPoint", System.String.Empty);
            tagValues.Add("SellByUnit", System.String.Empty);
            tagValues.Add("SerialFlag", System.String.Empty);
            tagValues.Add("Size", System.String.Empty);
            tagValues.Add("TaxCode", System.String.Empty);
            tagValues.Add("UnitOfMeasure", System.String.Empty);
            tagValues.Add("UPC", System.String.Empty);
            tagValues.Add("VendorName", System.String.Empty);
            tagValues.Add("WebDesc", System.String.Empty);
            tagValues.Add("WebPrice", System.String.Empty);
            tagValues.Add("Manufacturer", System.String.Empty);
            tagValues.Add("Weight", System.String.Empty);
            tagValues.Add("Keywords", System.String.Empty);
            tagValues.Add("WebCategories", System.String.Empty);
            // UOM1, UOM2 and UOM3 each get ten keys with the same suffixes in the same order: ALU,
            // MSRP, NumberOfBaseUnits, Price1 to Price5, UnitOfMeasure, UPC.
            tagValues.Add("UOM1ALU", System.String.Empty);
            tagValues.Add("UOM1MSRP", System.String.Empty);
            tagValues.Add("UOM1NumberOfBaseUnits", System.String.Empty);
            tagValues.Add("UOM1Price1", System.String.Empty);
            tagValues.Add("UOM1Price2", System.String.Empty);
            tagValues.Add("UOM1Price3", System.String.Empty);
            tagValues.Add("UOM1Price4", System.String.Empty);
            tagValues.Add("UOM1Price5", System.String.Empty);
            tagValues.Add("UOM1UnitOfMeasure", System.String.Empty);
            tagValues.Add("UOM1UPC", System.String.Empty);
            tagValues.Add("UOM2ALU", System.String.Empty);
            tagValues.Add("UOM2MSRP", System.String.Empty);
            tagValues.Add("UOM2NumberOfBaseUnits", System.String.Empty);
            tagValues.Add("UOM2Price1", System.String.Empty);
            tagValues.Add("UOM2Price2", System.String.Empty);
            tagValues.Add("UOM2Price3", System.String.Empty);
            tagValues.Add("UOM2Price4", System.String.Empty);
            tagValues.Add("UOM2Price5", System.String.Empty);
            tagValues.Add("UOM2UnitOfMeasure", System.String.Empty);
            tagValues.Add("UOM2UPC", System.String.Empty);
            tagValues.Add("UOM3ALU", System.String.Empty);
            tagValues.Add("UOM3MSRP", System.String.Empty);
            tagValues.Add("UOM3NumberOfBaseUnits", System.String.Empty);
            tagValues.Add("UOM3Price1", System.String.Empty);
            tagValues.Add("UOM3Price2", System.String.Empty);
            tagValues.Add("UOM3Price3", System.String.Empty);
            tagValues.Add("UOM3Price4", System.String.Empty);
            tagValues.Add("UOM3Price5", System.String.Empty);
            tagValues.Add("UOM3UnitOfMeasure", System.String.Empty);
            tagValues.Add("UOM3UPC", System.String.Empty);
            // The numbered vendor blocks start at Vendor2 and run to Vendor5, each with ALU,
            // OrderCost, UPC and VendorName. The unnumbered ALU, OrderCost, UPC and VendorName
            // keys earlier in the list are separate entries.
            tagValues.Add("Vendor2ALU", System.String.Empty);
            tagValues.Add("Vendor2OrderCost", System.String.Empty);
            tagValues.Add("Vendor2UPC", System.String.Empty);
            tagValues.Add("Vendor2VendorName", System.String.Empty);
            tagValues.Add("Vendor3ALU", System.String.Empty);
            tagValues.Add("Vendor3OrderCost", System.String.Empty);
            tagValues.Add("Vendor3UPC", System.String.Empty);
            tagValues.Add("Vendor3VendorName", System.String.Empty);
            tagValues.Add("Vendor4ALU", System.String.Empty);
            tagValues.Add("Vendor4OrderCost", System.String.Empty);
            tagValues.Add("Vendor4UPC", System.String.Empty);
            tagValues.Add("Vendor4VendorName", System.String.Empty);
            tagValues.Add("Vendor5ALU", System.String.Empty);
            tagValues.Add("Vendor5OrderCost", System.String.Empty);
            tagValues.Add("Vendor5UPC", System.String.Empty);
            tagValues.Add("Vendor5VendorName", System.String.Empty);
            // Passes the POS item list on.
            AddMappingFieldsToCollection(tagValues);
        }
        /// <summary>
        /// Collects 15 POS price discount keys. The values here use String.Empty through the using
        /// directive, which is the same value the other methods write as System.String.Empty.
        /// </summary>
        void addPOSPriceDiscountTag()
        {
            NameValueCollection tagValues = new NameValueCollection();
            tagValues.Add("PriceDiscountName", String.Empty);
            tagValues.Add("PriceDiscountReason", String.Empty);
            tagValues.Add("Comments", String.Empty);
            tagValues.Add("Associate", String.Empty);
            tagValues.Add("PriceDiscountType", String.Empty);
            tagValues.Add("IsInactive", String.Empty);
            tagValues.Add("PriceDiscountPriceLevels", String.Empty);
            // PriceDiscountXValue and PriceDiscountYValue are two keys added next to each other.
            // IsApplicableOverXValue follows them.
            tagValues.Add("PriceDiscountXValue", String.Empty);
            tagValues.Add("PriceDiscountYValue", String.Empty);
            tagValues.Add("IsApplicableOverXValue", String.Empty);
            tagValues.Add("StartDate", String.Empty);
            tagValues.Add("StopDate", String.Empty);
            // ItemName and ItemInventoryDepartment are added in this order in each POS discount,
            // adjustment and sales order list.
            tagValues.Add("ItemName", String.Empty);
            tagValues.Add("ItemInventoryDepartment", String.Empty);
            tagValues.Add("PriceDiscountItemUOM", String.Empty);
            // Passes the price discount list on.
            AddMappingFieldsToCollection(tagValues);
        }
        /// <summary>
        /// Collects seven POS price adjustment keys. Comments, Associate, ItemName and
        /// ItemInventoryDepartment also appear in the price discount list.
        /// </summary>
        void addPOSPriceAdjustmentTag()
        {
            NameValueCollection tagValues = new NameValueCollection();
            tagValues.Add("PriceAdjustmentName", String.Empty);
            tagValues.Add("Comments", String.Empty);
            tagValues.Add("Associate", String.Empty);
            tagValues.Add("PriceLevelNumber", String.Empty);
            tagValues.Add("ItemName", String.Empty);
            tagValues.Add("ItemInventoryDepartment", String.Empty);
            tagValues.Add("PriceAdjustmentNewPrice", String.Empty);
            // Passes the price adjustment list on.
            AddMappingFieldsToCollection(tagValues);
        }

        /// <summary>
        /// Collects four POS data extension keys. The third key is List, where addDataExtTag has
        /// FullName.
        /// </summary>
        void addPOSDataExtTag()
        {
            NameValueCollection tagValues = new NameValueCollection();
            tagValues.Add("DataExtName", System.String.Empty);
            tagValues.Add("ListDataExtType", System.String.Empty);
            tagValues.Add("List", System.String.Empty);
            tagValues.Add("DataExtValue", System.String.Empty);

            // Passes the POS data extension list on.
            AddMappingFieldsToCollection(tagValues);
        }

        /// <summary>
        /// Collects 46 POS sales order keys: order-level keys first, then the Ship keys, then the
        /// Sales-prefixed keys.
        /// </summary>
        void addPOSSalesOrderTag()
        {
            NameValueCollection tagValues = new NameValueCollection();
            tagValues.Add("Associate", String.Empty);
            tagValues.Add("Cashier", String.Empty);
            tagValues.Add("CustomerFullName", String.Empty);
            tagValues.Add("Discount", String.Empty);
            tagValues.Add("DiscountPercent", String.Empty);
            tagValues.Add("Instructions", String.Empty);
            tagValues.Add("PriceLevelNumber", String.Empty);
            tagValues.Add("PromoCode", String.Empty);
            tagValues.Add("SalesOrderNumber", String.Empty);
            tagValues.Add("SalesOrderStatusDesc", String.Empty);
            tagValues.Add("SalesOrderType", String.Empty);
            tagValues.Add("TaxCategory", String.Empty);
            tagValues.Add("TxnDate", String.Empty);
            // The Ship keys here add ShipPhone to ShipPhone4 and ShipBy/Shipping to the address
            // keys used in addPOSCustomerTag, so the two Ship groups are not interchangeable.
            tagValues.Add("ShipAddressName", String.Empty);
            tagValues.Add("ShipCity", String.Empty);
            tagValues.Add("ShipCompanyName", String.Empty);
            tagValues.Add("ShipCountry", String.Empty);
            tagValues.Add("ShipFullName", String.Empty);
            tagValues.Add("ShipPhone", String.Empty);
            tagValues.Add("ShipPhone2", String.Empty);
            tagValues.Add("ShipPhone3", String.Empty);
            tagValues.Add("ShipPhone4", String.Empty);
            tagValues.Add("ShipPostalCode", String.Empty);
            tagValues.Add("ShipBy", String.Empty);
            tagValues.Add("Shipping", String.Empty);
            tagValues.Add("ShipState", String.Empty);
            tagValues.Add("ShipStreet", String.Empty);
            tagValues.Add("ShipStreet2", String.Empty);
            // Most keys from here carry the Sales prefix. ItemName and ItemInventoryDepartment sit
            // unprefixed in the middle, so a prefix-based lookup would not find those two.
            tagValues.Add("SalesALU", String.Empty);
            tagValues.Add("SalesAssociate", String.Empty);
            tagValues.Add("SalesAttribute", String.Empty);
            tagValues.Add("SalesCommission", String.Empty);
            tagValues.Add("ItemName", String.Empty);
            tagValues.Add("ItemInventoryDepartment", String.Empty);
            tagValues.Add("SalesDesc2", String.Empty);
            tagValues.Add("SalesDiscount", String.Empty);
            tagValues.Add("SalesDiscountPercent", String.Empty);
            tagValues.Add("SalesDiscountType", String.Empty);
            tagValues.Add("SalesExtendedPrice", String.Empty);
            tagValues.Add("SalesPrice", String.Empty);
            tagValues.Add("SalesQty", String.Empty);
            tagValues.Add("SalesSerialNumber", String.Empty);
            tagValues.Add("SalesSize", String.Empty);
            tagValues.Add("SalesTaxCode", String.Empty);
            tagValues.Add("SalesUnitOfMeasure", String.Empty);
            tagValues.Add("SalesUPC", String.Empty);
            // Passes the POS sales order list on.
            AddMappingFieldsToCollection(tagValues);
        }

        #endregion
    }
}
