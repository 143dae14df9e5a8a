/*
 * Builds, for each kind of record, a fixed and ordered list of field names, each paired with an
 * empty string, and passes that list to AddMappingFieldsToCollection. Each method creates its own
 * NameValueCollection, fills it with Add calls in a set order, and hands it off at the end, so the
 * methods share no state with one another. A few lists change with
 * CommonUtilities.GetInstance().CountryVersion: some keys are added only for "US", some only for
 * values other than "US", and some only for "FR". The values carry no data, so only the key names
 * and the order they are added in reach the callee.
 */
using DataProcessingBlocks;
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
namespace DataProcessingBlocks
{
    public partial class UserMappings
    {
        //Method to add elements in OnlineEstimate
        void addOnlineEstimateTag()
        {
            // A new collection is built on every call, so nothing from an earlier call carries
            // over into this method's list, whatever AddMappingFieldsToCollection keeps.
            NameValueCollection nvElements = new NameValueCollection();
            // Every key gets string.Empty. NameValueCollection lists its keys in the order they
            // are first added, so the order of these Add calls, including the conditional ones
            // further down, fixes where each name falls among the others.
            nvElements.Add("DocNumber", string.Empty);
            nvElements.Add("TxnDate", string.Empty);
            nvElements.Add("DepartmentRef", string.Empty);
            nvElements.Add("PrivateNote", string.Empty);
            // Custom fields come as three numbered Name/Value pairs. Supporting a fourth slot
            // would need both a CustomFieldName4 and a CustomFieldValue4 key added.
            nvElements.Add("CustomFieldName1", string.Empty);
            nvElements.Add("CustomFieldValue1", string.Empty);
            nvElements.Add("CustomFieldName2", string.Empty);
            nvElements.Add("CustomFieldValue2", string.Empty);
            nvElements.Add("CustomFieldName3", string.Empty);
            nvElements.Add("CustomFieldValue3", string.Empty);
            nvElements.Add("TxnStatus", string.Empty);
            nvElements.Add("LineDescription", string.Empty);
            nvElements.Add("LineAmount", string.Empty);
            nvElements.Add("LineSalesItemRefName", string.Empty);
            nvElements.Add("SKU", string.Empty);
            nvElements.Add("LineSalesItemClassRef", string.Empty);
            nvElements.Add("LineSalesItemUnitPrice", string.Empty);
            nvElements.Add("LineSalesItemQty", string.Empty);
            nvElements.Add("LineSalesItemTaxCodeRefValue", string.Empty);
            nvElements.Add("LineSalesItemServiceDate", string.Empty);
            nvElements.Add("LineDiscountAmount", string.Empty);
            nvElements.Add("LineDiscountPercentBased", string.Empty);
            nvElements.Add("LineDiscountPercent", string.Empty);
            nvElements.Add("LineDiscountAccountRefName", string.Empty);
            // The == test is an ordinal, case-sensitive string comparison, so only the exact text
            // "US" matches. A null or "us" CountryVersion fails the test and is handled like any
            // other non-US country by the != "US" checks below.
            if (CommonUtilities.GetInstance().CountryVersion == "US")
                nvElements.Add("TxnTaxCodeRefName", string.Empty);
            // For "US", TxnTaxCodeRefName sits between LineDiscountAccountRefName and this key.
            // For any other value, this key follows LineDiscountAccountRefName directly.
            nvElements.Add("CustomerFullyQualifiedName", string.Empty);
            nvElements.Add("CustomerMemo", string.Empty);
            // The billing address uses thirteen keys: Line1 to Line3, City, Country,
            // SubDivisionCode, PostalCode, Note, then Line4, Line5, Lat and Long. The Ship and
            // ShipFrom blocks below repeat the same suffixes in the same order.
            nvElements.Add("BillAddrLine1", string.Empty);
            nvElements.Add("BillAddrLine2", string.Empty);
            nvElements.Add("BillAddrLine3", string.Empty);
            nvElements.Add("BillAddrCity", string.Empty);
            nvElements.Add("BillAddrCountry", string.Empty);
            nvElements.Add("BillAddrSubDivisionCode", string.Empty);
            nvElements.Add("BillAddrPostalCode", string.Empty);
            nvElements.Add("BillAddrNote", string.Empty);
            nvElements.Add("BillAddrLine4", string.Empty);
            nvElements.Add("BillAddrLine5", string.Empty);
            nvElements.Add("BillAddrLat", string.Empty);
            nvElements.Add("BillAddrLong", string.Empty);
            nvElements.Add("ShipAddrLine1", string.Empty);
            nvElements.Add("ShipAddrLine2", string.Empty);
            nvElements.Add("ShipAddrLine3", string.Empty);
            nvElements.Add("ShipAddrCity", string.Empty);
            nvElements.Add("ShipAddrCountry", string.Empty);
            nvElements.Add("ShipAddrSubDivisionCode", string.Empty);
            nvElements.Add("ShipAddrPostalCode", string.Empty);
            nvElements.Add("ShipAddrNote", string.Empty);
            nvElements.Add("ShipAddrLine4", string.Empty);
            nvElements.Add("ShipAddrLine5", string.Empty);
            nvElements.Add("ShipAddrLat", string.Empty);
            nvElements.Add("ShipAddrLong", string.Empty);
            nvElements.Add("ShipFromAddrLine1", string.Empty);
            nvElements.Add("ShipFromAddrLine2", string.Empty);
            nvElements.Add("ShipFromAddrLine3", string.Empty);
            nvElements.Add("ShipFromAddrCity", string.Empty);
            nvElements.Add("ShipFromAddrCountry", string.Empty);
            nvElements.Add("ShipFromAddrSubDivisionCode", string.Empty);
            nvElements.Add("ShipFromAddrPostalCode", string.Empty);
            nvElements.Add("ShipFromAddrNote", string.Empty);
            nvElements.Add("ShipFromAddrLine4", string.Empty);
            nvElements.Add("ShipFromAddrLine5", string.Empty);
            nvElements.Add("ShipFromAddrLat", string.Empty);
            nvElements.Add("ShipFromAddrLong", string.Empty);
            nvElements.Add("ClassRef", string.Empty);
            nvElements.Add("SalesTermRef", string.Empty);
            nvElements.Add("ShipMethodRef", string.Empty);
            nvElements.Add("ShipDate", string.Empty);
            // This key and TxnTaxCodeRefName are the only keys gated on CountryVersion being
            // exactly "US".
            if (CommonUtilities.GetInstance().CountryVersion == "US")
                nvElements.Add("ApplyTaxAfterDiscount", string.Empty);

            nvElements.Add("CurrencyRef", string.Empty);
            nvElements.Add("PrintStatus", string.Empty);
            nvElements.Add("EmailStatus", string.Empty);
            nvElements.Add("PrimaryPhone", string.Empty);
            nvElements.Add("BillEmail", string.Empty);
            nvElements.Add("Shipping", string.Empty);
            // This is the complement of the "US" test, so every CountryVersion that is not exactly
            // "US", null included, gets ShippingTaxCode and GlobalTaxCalculation. Counting the
            // Adds: 75 keys are unconditional. "US" gets 2 more (77), "FR" gets 3 more (78), and
            // any other value such as "UK" gets 2 more (77).
            if (CommonUtilities.GetInstance().CountryVersion != "US")
                nvElements.Add("ShippingTaxCode", string.Empty);

            nvElements.Add("Expiration", string.Empty);
            nvElements.Add("AcceptedBy", string.Empty);
            nvElements.Add("AcceptedDate", string.Empty);
            if (CommonUtilities.GetInstance().CountryVersion != "US")
                nvElements.Add("GlobalTaxCalculation", string.Empty);
            // "FR" already passes the != "US" tests, so a French list carries ShippingTaxCode,
            // GlobalTaxCalculation and this key. Each test reads CountryVersion from GetInstance()
            // again rather than from a saved local.
            if (CommonUtilities.GetInstance().CountryVersion == "FR")
                nvElements.Add("TransactionLocationType", string.Empty);

            // The collection is not touched after this call, so every key and its position must be
            // settled before it.
            AddMappingFieldsToCollection(nvElements);

        }


        //Method to add elements in OnlinePayment
        void addOnlinePaymentTag()
        {
            // The payment list has no CountryVersion checks, so it holds the same 19 keys in the
            // same order for every country.
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("DocNumber", string.Empty);
            nvElements.Add("TxnDate", string.Empty);
            nvElements.Add("PrivateNote", string.Empty);
            nvElements.Add("TxnStatus", string.Empty);
            nvElements.Add("CustomerRef", string.Empty);
            nvElements.Add("ARAccountRef", string.Empty);
            // Keys are stored exactly as spelled here, so changing the spelling changes the name
            // that is handed on.
            nvElements.Add("DepositeToAccountRef", string.Empty);
            nvElements.Add("PaymentMethodRef", string.Empty);
            nvElements.Add("PaymentRefNum", string.Empty);
            nvElements.Add("CreditCard", string.Empty);
            nvElements.Add("TotalAmount", string.Empty);
            nvElements.Add("ProcessPayment", string.Empty);
            nvElements.Add("CurrencyRef", string.Empty);
            nvElements.Add("ExchangeRate", string.Empty);
            nvElements.Add("ApplyToInvoiceRef", string.Empty);
            // LinePaymentAmount also appears in the bill payment list. These two lists are built
            // independently, so changing it here does not change the other.
            nvElements.Add("LinePaymentAmount", string.Empty);
            nvElements.Add("UnappliedAmt", string.Empty);
            nvElements.Add("EmailStatus", string.Empty);
            nvElements.Add("BillEmail", string.Empty);

            AddMappingFieldsToCollection(nvElements);

        }

        //Method to add elements in OnlineVendorCredit
        void addOnlineVendorCreditTag()
        {
            // The vendor credit list has two families of line keys. The Line* item keys
            // (LineItemRef through LineBillableStatus) come first, then the LineAccount* keys from
            // LineAccountDescription to LineAccountTaxCodeRef.
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("DocNumber", string.Empty);
            nvElements.Add("TxnDate", string.Empty);
            nvElements.Add("PrivateNote", string.Empty);
            nvElements.Add("LineDescription", string.Empty);
            nvElements.Add("DepartmentRef", string.Empty);
            nvElements.Add("LineAmount", string.Empty);
            nvElements.Add("LineItemRef", string.Empty);
            nvElements.Add("SKU", string.Empty);
            // This list uses LineClassRef and LineItemQty, while the estimate and credit memo
            // lists use LineSalesItemClassRef and LineSalesItemQty.
            nvElements.Add("LineClassRef", string.Empty);
            nvElements.Add("LineItemQty", string.Empty);
            nvElements.Add("LineItemUnitPrice", string.Empty);
            nvElements.Add("LineItemTaxCodeRef", string.Empty);
            nvElements.Add("LineCustomerRef", string.Empty);
            nvElements.Add("LineBillableStatus", string.Empty);
            nvElements.Add("LineAccountDescription", string.Empty);
            nvElements.Add("LineAccountAmount", string.Empty);
            nvElements.Add("LineAccountCustomerRef", string.Empty);
            nvElements.Add("LineAccountClassRef", string.Empty);
            nvElements.Add("LineAccountRef", string.Empty);
            nvElements.Add("LineAccountBillableStatus", string.Empty);
            nvElements.Add("LineAccountTaxCodeRef", string.Empty);
            // Unlike the estimate and credit memo lists, this key is added for every
            // CountryVersion here, not only for "US".
            nvElements.Add("TxnTaxCodeRefName", string.Empty);
            nvElements.Add("VendorRef", string.Empty);
            nvElements.Add("APAccountRef", string.Empty);
            // Worked case: "FR" adds both GlobalTaxCalculation and TransactionLocationType after
            // APAccountRef; "US" adds neither; any other value adds only GlobalTaxCalculation.
            if (CommonUtilities.GetInstance().CountryVersion != "US")
                nvElements.Add("GlobalTaxCalculation", string.Empty);
            if (CommonUtilities.GetInstance().CountryVersion == "FR")
                nvElements.Add("TransactionLocationType", string.Empty);
            AddMappingFieldsToCollection(nvElements);

        }

        //Method to add elements in OnlineBillPayment
        void addOnlineBillPaymentTag()
        {
            // The bill payment list has no country-dependent keys; every CountryVersion gets the
            // same 19 names.
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("DocNumber", string.Empty);
            nvElements.Add("TxnDate", string.Empty);

            nvElements.Add("DepartmentRef", string.Empty);
            nvElements.Add("CurrencyRef", string.Empty);
            nvElements.Add("ExchangeRate", string.Empty);
            nvElements.Add("PrivateNote", string.Empty);
            nvElements.Add("LinePaymentAmount", string.Empty);
            // This key and Printstatus and Totalamt below are kept with their exact
            // capitalisation. The default NameValueCollection compares keys without regard to
            // case, so a lookup with another casing would still find them in this collection.
            nvElements.Add("ApplytoBillRef", string.Empty);
            // These four discount keys match the ones in the estimate and credit memo lists by
            // name. Each list is still built separately.
            nvElements.Add("LineDiscountAmount", string.Empty);
            nvElements.Add("LineDiscountPercentBased", string.Empty);
            nvElements.Add("LineDiscountPercent", string.Empty);
            nvElements.Add("LineDiscountAccountRefName", string.Empty);
            nvElements.Add("VendorRef", string.Empty);
            nvElements.Add("APAccountRef", string.Empty);
            // PayType sits just before BankAccountRef and CCAccountRef. All three keys are always
            // added, whatever the pay type value turns out to be.
            nvElements.Add("PayType", string.Empty);
            nvElements.Add("BankAccountRef", string.Empty);
            nvElements.Add("Printstatus", string.Empty);
            nvElements.Add("CCAccountRef", string.Empty);
            nvElements.Add("Totalamt", string.Empty);

            AddMappingFieldsToCollection(nvElements);

        }

        //Method to add elements in OnlineCreditMemo
        void addOnlineCreditMemoTag()
        {
            // The credit memo list begins with the same run of keys as the estimate list, from
            // DocNumber to LineDiscountAccountRefName, except that there is no DepartmentRef. It
            // applies the same "US" gate to TxnTaxCodeRefName.
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("DocNumber", string.Empty);
            nvElements.Add("TxnDate", string.Empty);
            nvElements.Add("PrivateNote", string.Empty);
            nvElements.Add("CustomFieldName1", string.Empty);
            nvElements.Add("CustomFieldValue1", string.Empty);
            nvElements.Add("CustomFieldName2", string.Empty);
            nvElements.Add("CustomFieldValue2", string.Empty);
            nvElements.Add("CustomFieldName3", string.Empty);
            nvElements.Add("CustomFieldValue3", string.Empty);
            nvElements.Add("TxnStatus", string.Empty);
            nvElements.Add("LineDescription", string.Empty);
            nvElements.Add("LineAmount", string.Empty);
            nvElements.Add("LineSalesItemRefName", string.Empty);
            nvElements.Add("SKU", string.Empty);
            nvElements.Add("LineSalesItemClassRef", string.Empty);
            nvElements.Add("LineSalesItemUnitPrice", string.Empty);
            nvElements.Add("LineSalesItemQty", string.Empty);
            nvElements.Add("LineSalesItemTaxCodeRefValue", string.Empty);
            nvElements.Add("LineSalesItemServiceDate", string.Empty);
            nvElements.Add("LineDiscountAmount", string.Empty);
            nvElements.Add("LineDiscountPercentBased", string.Empty);
            nvElements.Add("LineDiscountPercent", string.Empty);
            nvElements.Add("LineDiscountAccountRefName", string.Empty);
            // This uses the same exact-match "US" test as the estimate list, so a null or
            // differently cased CountryVersion leaves this key out.
            if (CommonUtilities.GetInstance().CountryVersion == "US")
                nvElements.Add("TxnTaxCodeRefName", string.Empty);
            nvElements.Add("CustomerFullyQualifiedName", string.Empty);
            nvElements.Add("CustomerMemo", string.Empty);
            nvElements.Add("BillAddrLine1", string.Empty);
            nvElements.Add("BillAddrLine2", string.Empty);
            nvElements.Add("BillAddrLine3", string.Empty);
            nvElements.Add("BillAddrCity", string.Empty);
            nvElements.Add("BillAddrCountry", string.Empty);
            nvElements.Add("BillAddrSubDivisionCode", string.Empty);
            nvElements.Add("BillAddrPostalCode", string.Empty);
            nvElements.Add("BillAddrNote", string.Empty);
            nvElements.Add("BillAddrLine4", string.Empty);
            nvElements.Add("BillAddrLine5", string.Empty);
            nvElements.Add("BillAddrLat", string.Empty);
            nvElements.Add("BillAddrLong", string.Empty);
            // The shipping and ship-from address blocks repeat the thirteen-suffix pattern of the
            // billing block, in the same order as in the estimate list.
            nvElements.Add("ShipAddrLine1", string.Empty);
            nvElements.Add("ShipAddrLine2", string.Empty);
            nvElements.Add("ShipAddrLine3", string.Empty);
            nvElements.Add("ShipAddrCity", string.Empty);
            nvElements.Add("ShipAddrCountry", string.Empty);
            nvElements.Add("ShipAddrSubDivisionCode", string.Empty);
            nvElements.Add("ShipAddrPostalCode", string.Empty);
            nvElements.Add("ShipAddrNote", string.Empty);
            nvElements.Add("ShipAddrLine4", string.Empty);
            nvElements.Add("ShipAddrLine5", string.Empty);
            nvElements.Add("ShipAddrLat", string.Empty);
            nvElements.Add("ShipAddrLong", string.Empty);
            nvElements.Add("ShipFromAddrLine1", string.Empty);
            nvElements.Add("ShipFromAddrLine2", string.Empty);
            nvElements.Add("ShipFromAddrLine3", string.Empty);
            nvElements.Add("ShipFromAddrCity", string.Empty);
            nvElements.Add("ShipFromAddrCountry", string.Empty);
            nvElements.Add("ShipFromAddrSubDivisionCode", string.Empty);
            nvElements.Add("ShipFromAddrPostalCode", string.Empty);
            nvElements.Add("ShipFromAddrNote", string.Empty);
            nvElements.Add("ShipFromAddrLine4", string.Empty);
            nvElements.Add("ShipFromAddrLine5", string.Empty);
            nvElements.Add("ShipFromAddrLat", string.Empty);
            nvElements.Add("ShipFromAddrLong", string.Empty);
            nvElements.Add("ClassRef", string.Empty);
            nvElements.Add("SalesTermRef", string.Empty);
            nvElements.Add("ShipDate", string.Empty);
            // From here on the list differs from the estimate list. It adds TrackingNum,
            // RemainingCredit, PaymentMethodRef, DepositToAccountRef and ExchangeRate. It has no
            // ShipMethodRef, PrimaryPhone, Expiration, AcceptedBy or AcceptedDate.
            nvElements.Add("TrackingNum", string.Empty);
            nvElements.Add("PrintStatus", string.Empty);
            nvElements.Add("EmailStatus", string.Empty);
            nvElements.Add("BillEmail", string.Empty);
            nvElements.Add("RemainingCredit", string.Empty);
            nvElements.Add("PaymentMethodRef", string.Empty);
            nvElements.Add("Shipping", string.Empty);
            // Worked case: "US" gets TxnTaxCodeRefName and ApplyTaxAfterDiscount. "FR" gets
            // ShippingTaxCode, GlobalTaxCalculation and TransactionLocationType. Any other value,
            // including null, gets ShippingTaxCode and GlobalTaxCalculation.
            if (CommonUtilities.GetInstance().CountryVersion != "US")
                nvElements.Add("ShippingTaxCode", string.Empty);

            nvElements.Add("DepositToAccountRef", string.Empty);
            // ApplyTaxAfterDiscount comes after DepositToAccountRef and before CurrencyRef, so it
            // lands in the middle of the list rather than at its end.
            if (CommonUtilities.GetInstance().CountryVersion == "US")
                nvElements.Add("ApplyTaxAfterDiscount", string.Empty);

            nvElements.Add("CurrencyRef", string.Empty);
            nvElements.Add("ExchangeRate", string.Empty);
            if (CommonUtilities.GetInstance().CountryVersion != "US")
                nvElements.Add("GlobalTaxCalculation", string.Empty);
            if (CommonUtilities.GetInstance().CountryVersion == "FR")
                nvElements.Add("TransactionLocationType", string.Empty);

            // All three conditional tail keys are added before this hand-off, so the final list
            // reflects the CountryVersion read at the time of this call.
            AddMappingFieldsToCollection(nvElements);

        }

        //Method to add elements in OnlineEmployee
        void addOnlineEmployeeTag()
        {
            // The employee list has no CountryVersion checks and always holds the same 32 keys.
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("EmployeeNumber", string.Empty);
            nvElements.Add("Organization", string.Empty);
            nvElements.Add("Title", string.Empty);
            nvElements.Add("GivenName", string.Empty);
            nvElements.Add("MiddleName", string.Empty);
            nvElements.Add("FamilyName", string.Empty);
            nvElements.Add("Suffix", string.Empty);
            nvElements.Add("DisplayName", string.Empty);
            nvElements.Add("PrintOnCheckName", string.Empty);
            nvElements.Add("Active", string.Empty);
            nvElements.Add("PrimaryPhone", string.Empty);
            nvElements.Add("Mobile", string.Empty);
            nvElements.Add("PrimaryEmailAddr", string.Empty);
            // The primary address uses the same thirteen-suffix pattern as the transaction billing
            // address, with the prefix PrimaryAddr.
            nvElements.Add("PrimaryAddrLine1", string.Empty);
            nvElements.Add("PrimaryAddrLine2", string.Empty);
            nvElements.Add("PrimaryAddrLine3", string.Empty);
            nvElements.Add("PrimaryAddrCity", string.Empty);
            nvElements.Add("PrimaryAddrCountry", string.Empty);
            nvElements.Add("PrimaryAddrSubDivisionCode", string.Empty);
            nvElements.Add("PrimaryAddrPostalCode", string.Empty);
            nvElements.Add("PrimaryAddrNote", string.Empty);
            nvElements.Add("PrimaryAddrLine4", string.Empty);
            nvElements.Add("PrimaryAddrLine5", string.Empty);
            nvElements.Add("PrimaryAddrLat", string.Empty);
            nvElements.Add("PrimaryAddrLong", string.Empty);
            nvElements.Add("SSN", string.Empty);
            nvElements.Add("BillableTime", string.Empty);
            nvElements.Add("BillRate", string.Empty);
            // The date keys BirthDate, HiredDate and ReleasedDate are empty here like every other
            // value. Nothing in this method checks or formats dates.
            nvElements.Add("BirthDate", string.Empty);
            nvElements.Add("Gender", string.Empty);
            nvElements.Add("HiredDate", string.Empty);
            nvElements.Add("ReleasedDate", string.Empty);
            AddMappingFieldsToCollection(nvElements);
        }

        //Method to add elements in OnlineItems
        void AddOnlineItemsTag()
        {
            // The item list has no country checks, so tax keys such as SalesTaxCodeRef,
            // PurchaseTaxCodeRef and TaxClassificationRef are present for every CountryVersion.
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("Name", string.Empty);
            nvElements.Add("Description", string.Empty);
            nvElements.Add("Active", string.Empty);
            nvElements.Add("FullyQualifiedName", string.Empty);
            nvElements.Add("SKU", string.Empty);
            nvElements.Add("Taxable", string.Empty);
            nvElements.Add("SalesTaxIncluded", string.Empty);
            nvElements.Add("UnitPrice", string.Empty);
            nvElements.Add("RatePercent", string.Empty);
            nvElements.Add("Type", string.Empty);
            nvElements.Add("IncomeAccountRef", string.Empty);
            nvElements.Add("PurchaseDesc", string.Empty);
            nvElements.Add("PurchaseTaxIncluded", string.Empty);
            nvElements.Add("PurchaseCost", string.Empty);
            nvElements.Add("ExpenseAccountRef", string.Empty);
            nvElements.Add("AssetAccountRef", string.Empty);
            // TrackQtyOnHand, QtyOnHand, InvStartDate and ReorderPoint are added together with the
            // other keys no matter what the item Type turns out to be.
            nvElements.Add("TrackQtyOnHand", string.Empty);
            nvElements.Add("QtyOnHand", string.Empty);

            nvElements.Add("SalesTaxCodeRef", string.Empty);
            nvElements.Add("PurchaseTaxCodeRef", string.Empty);

            nvElements.Add("InvStartDate", string.Empty);
            nvElements.Add("ReorderPoint", string.Empty);
            nvElements.Add("PrefVendorRef", string.Empty);

            nvElements.Add("TaxClassificationRef", string.Empty);

            AddMappingFieldsToCollection(nvElements);
        }
        /// <summary>
        /// Builds the customer list in the same way as the other methods. Its address keys use a
        /// different pattern from the transaction lists: BillAddr1 to BillAddr5, then BillCity,
        /// BillAddrSubDivisionCode, BillPostalCode, BillCountry and BillNote, with the Ship block
        /// mirroring it.
        /// </summary>
        void addOnlineCustomerTag()
        {
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("GivenName", string.Empty);
            nvElements.Add("MiddleName", string.Empty);
            nvElements.Add("Title", string.Empty);
            nvElements.Add("FamilyName", string.Empty);
            nvElements.Add("Suffix", string.Empty);
            nvElements.Add("DisplayName", string.Empty);
            nvElements.Add("FullyQualifiedName", string.Empty);
            nvElements.Add("CompanyName", string.Empty);
            nvElements.Add("IsActive", string.Empty);
            nvElements.Add("PrimaryPhone", string.Empty);
            nvElements.Add("AlternatePhone", string.Empty);
            nvElements.Add("Mobile", string.Empty);
            nvElements.Add("Fax", string.Empty);
            nvElements.Add("PrimaryEmailAddr", string.Empty);
            nvElements.Add("WebAddr", string.Empty);
            // DefaultTaxCodeRef and Taxable are added for every CountryVersion. The customer list
            // has no country branch.
            nvElements.Add("DefaultTaxCodeRef", string.Empty);
            nvElements.Add("Taxable", string.Empty);
            nvElements.Add("BillAddr1", string.Empty);
            nvElements.Add("BillAddr2", string.Empty);
            nvElements.Add("BillAddr3", string.Empty);
            nvElements.Add("BillAddr4", string.Empty);
            nvElements.Add("BillAddr5", string.Empty);
            nvElements.Add("BillCity", string.Empty);
            nvElements.Add("BillAddrSubDivisionCode", string.Empty);
            nvElements.Add("BillPostalCode", string.Empty);
            nvElements.Add("BillCountry", string.Empty);
            nvElements.Add("BillNote", string.Empty);
            nvElements.Add("BillAddrLat", string.Empty);
            nvElements.Add("BillAddrLong", string.Empty);
            nvElements.Add("ShipAddr1", string.Empty);
            nvElements.Add("ShipAddr2", string.Empty);
            nvElements.Add("ShipAddr3", string.Empty);
            nvElements.Add("ShipAddr4", string.Empty);
            nvElements.Add("ShipAddr5", string.Empty);
            nvElements.Add("ShipCity", string.Empty);
            nvElements.Add("ShipAddrSubDivisionCode", string.Empty);
            nvElements.Add("ShipPostalCode", string.Empty);
            nvElements.Add("ShipCountry", string.Empty);
            nvElements.Add("ShipNote", string.Empty);
            nvElements.Add("ShipAddrLat", string.Empty);
            nvElements.Add("ShipAddrLong", string.Empty);

            nvElements.Add("Notes", string.Empty);
            nvElements.Add("Job", string.Empty);
            nvElements.Add("ParentRef", string.Empty);
            nvElements.Add("Level", string.Empty);
            nvElements.Add("SalesTermRef", string.Empty);
            nvElements.Add("PaymentMethodRef", string.Empty);
            nvElements.Add("OpenBalance", string.Empty);
            nvElements.Add("OpenBalanceDate", string.Empty);
            nvElements.Add("CurrencyRef", string.Empty);

            nvElements.Add("PreferredDeliveryMethod", string.Empty);
            nvElements.Add("ResaleNum", string.Empty);

            // SecondaryTaxIdentifier, GSTIN, BusinessNumber, PrimaryTaxIdentifier,
            // GSTRegistrationType and TaxExemptionReasonId are all added for every country, since
            // this method never reads CountryVersion.
            nvElements.Add("SecondaryTaxIdentifier", string.Empty);
            nvElements.Add("GSTIN", string.Empty);
            nvElements.Add("BusinessNumber", string.Empty);

            nvElements.Add("BillWithParent", string.Empty);
            nvElements.Add("BalanceWithJobs", string.Empty);
            nvElements.Add("IsProject", string.Empty);
            nvElements.Add("PrimaryTaxIdentifier", string.Empty);
            nvElements.Add("GSTRegistrationType", string.Empty);
            nvElements.Add("PrintOnCheckName", string.Empty);
            nvElements.Add("TaxExemptionReasonId", string.Empty);

            AddMappingFieldsToCollection(nvElements);
        }


        //Method to add elements in OnlineDeposit
        void addOnlineDepositTag()
        {
            // The deposit list names several references with a RefName suffix, such as
            // DepartmentRefName, CurrencyRefName and DepositToAccountRefName, where other lists
            // use the bare Ref form.
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("DocNumber", string.Empty);
            nvElements.Add("TxnDate", string.Empty);
            nvElements.Add("DepartmentRefName", string.Empty);
            nvElements.Add("CurrencyRefName", string.Empty);
            nvElements.Add("PrivateNote", string.Empty);
            nvElements.Add("TxnStatus", string.Empty);
            nvElements.Add("CustomFieldName1", string.Empty);
            nvElements.Add("CustomFieldValue1", string.Empty);
            nvElements.Add("CustomFieldName2", string.Empty);
            nvElements.Add("CustomFieldValue2", string.Empty);
            nvElements.Add("CustomFieldName3", string.Empty);
            nvElements.Add("CustomFieldValue3", string.Empty);
            nvElements.Add("LineDescription", string.Empty);
            nvElements.Add("LineAmount", string.Empty);
            // The Linkedtxn pair and the DepositLine* keys describe each deposit line. They keep
            // the exact capitalisation shown.
            nvElements.Add("LinkedtxnDocNumber", string.Empty);
            nvElements.Add("LinkedtxnTxnType", string.Empty);
            nvElements.Add("DepositLineEntityName", string.Empty);
            nvElements.Add("DepositLineEntityType", string.Empty);
            nvElements.Add("DepositLineClassRefName", string.Empty);
            nvElements.Add("DepositLineAccountRefName", string.Empty);
            nvElements.Add("DepositLinePaymentMethodRefName", string.Empty);
            nvElements.Add("DepositLineCheckNum", string.Empty);
            nvElements.Add("DepositLineTxnType", string.Empty);
            // Both line tax keys sit inside one block, so they are added or left out together. For
            // "US" neither is present; for any other value, null included, both follow
            // DepositLineTxnType.
            if (CommonUtilities.GetInstance().CountryVersion != "US")
            {
                nvElements.Add("DepositLineTaxCodeRef", string.Empty);
                nvElements.Add("DepositLineTaxApplicableOn", string.Empty);
            }
            // Line custom fields use three numbered Name/Value pairs with the Line prefix,
            // separate from the header CustomField pairs above.
            nvElements.Add("LineCustomFieldName1", string.Empty);
            nvElements.Add("LineCustomFieldValue1", string.Empty);
            nvElements.Add("LineCustomFieldName2", string.Empty);
            nvElements.Add("LineCustomFieldValue2", string.Empty);
            nvElements.Add("LineCustomFieldName3", string.Empty);
            nvElements.Add("LineCustomFieldValue3", string.Empty);
            nvElements.Add("DepositToAccountRefName", string.Empty);
            nvElements.Add("TxnTaxCodeRef", string.Empty);
            nvElements.Add("CashBackAccountRef", string.Empty);
            nvElements.Add("CashBackAmount", string.Empty);
            nvElements.Add("CashBackMemo", string.Empty);
            nvElements.Add("TxnSource", string.Empty);
            nvElements.Add("TotalAmt", string.Empty);
            nvElements.Add("ExchangeRate", string.Empty);
            // Unlike the estimate, vendor credit and credit memo lists, GlobalTaxCalculation is
            // added here for every CountryVersion, "US" included.
            nvElements.Add("GlobalTaxCalculation", string.Empty);
            AddMappingFieldsToCollection(nvElements);
        }
        /// <summary>
        /// Builds the account list: 14 keys with no country checks, passed on like the others.
        /// </summary>
        void addOnlineAccountTag()
        {
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("Name", string.Empty);
            nvElements.Add("SubAccount", string.Empty);
            nvElements.Add("ParentRef", string.Empty);
            nvElements.Add("Description", string.Empty);
            nvElements.Add("FullyQualifiedName", string.Empty);
            nvElements.Add("Active", string.Empty);
            // Classification, AccountType and AccountSubType are each separate keys. This method
            // does not relate one to another.
            nvElements.Add("Classification", string.Empty);
            nvElements.Add("AccountType", string.Empty);
            nvElements.Add("AccountSubType", string.Empty);
            nvElements.Add("AcctNum", string.Empty);
            nvElements.Add("CurrentBalance", string.Empty);
            nvElements.Add("CurrentBalanceWithSubAccounts", string.Empty);
            nvElements.Add("CurrencyRef", string.Empty);
            nvElements.Add("TaxCodeRef", string.Empty);

            AddMappingFieldsToCollection(nvElements);
        }

        /// <summary>
        /// Builds the class list: five keys, the same for every CountryVersion.
        /// </summary>
        void addOnlineClassTag()
        {
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("Name", string.Empty);
            nvElements.Add("ParentRef", string.Empty);
            nvElements.Add("FullyQualifiedName", string.Empty);
            nvElements.Add("Active", string.Empty);
            nvElements.Add("SubClass", string.Empty);

            AddMappingFieldsToCollection(nvElements);
        }
        /// <summary>
        /// Builds the recurring-schedule list: 18 keys with no country checks. Keys such as
        /// DayOfWeek, WeekOfMonth and DayOfMonth are all added whatever the value of RecurType.
        /// </summary>
        void addOnlineRecurringTag()
        {
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("DocNumber", string.Empty);
            nvElements.Add("TemplateName", string.Empty);
            nvElements.Add("Active", string.Empty);
            nvElements.Add("EntityName", string.Empty);
            nvElements.Add("TxnType", string.Empty);
            nvElements.Add("RecurType", string.Empty);
            nvElements.Add("DayOfWeek", string.Empty);
            nvElements.Add("StartDate", string.Empty);
            // The key is spelled MaxOccurences and is passed on with exactly that spelling.
            nvElements.Add("MaxOccurences", string.Empty);
            nvElements.Add("RemindDays", string.Empty);
            nvElements.Add("IntervalType", string.Empty);
            nvElements.Add("WeekOfMonth", string.Empty);
            nvElements.Add("MonthOfYear", string.Empty);
            nvElements.Add("DaysBefore", string.Empty);
            nvElements.Add("NextDate", string.Empty);
            nvElements.Add("NumInterval", string.Empty);
            nvElements.Add("EndDate", string.Empty);
            nvElements.Add("DayOfMonth", string.Empty);

            AddMappingFieldsToCollection(nvElements);
        }

        /// <summary>
        /// Builds the exchange-rate list from four keys in a fixed order, with no country checks.
        /// </summary>
        void addOnlineExchangeRateTag()
        {
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("AsOfDate", string.Empty);
            nvElements.Add("SourceCurrencyCode", string.Empty);
            nvElements.Add("Rate", string.Empty);
            nvElements.Add("TargetCurrencyCode", string.Empty);
            AddMappingFieldsToCollection(nvElements);
        }

        /// <summary>
        /// Builds the transfer list. Unlike the estimate, vendor credit and credit memo lists,
        /// TransactionLocationType is always added here, not only for "FR".
        /// </summary>
        void addOnlineTransferTag()
        {
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("Id", string.Empty);
            nvElements.Add("TxnDate", string.Empty);
            nvElements.Add("PrivateNote", string.Empty);
            nvElements.Add("FromAccountRef", string.Empty);
            nvElements.Add("ToAccountRef", string.Empty);
            nvElements.Add("Amount", string.Empty);
            nvElements.Add("TransactionLocationType", string.Empty);
            AddMappingFieldsToCollection(nvElements);
        }

        /// <summary>
        /// Builds the vendor list. It carries only a billing address, in the customer-style
        /// BillAddr1 to BillAddr5 pattern, with no shipping block.
        /// </summary>
        void addOnlineVendorTag()
        {
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("Title", string.Empty);
            nvElements.Add("GivenName", string.Empty);
            nvElements.Add("MiddleName", string.Empty);
            nvElements.Add("FamilyName", string.Empty);
            nvElements.Add("Suffix", string.Empty);
            nvElements.Add("DisplayName", string.Empty);
            nvElements.Add("CompanyName", string.Empty);
            nvElements.Add("PrintOnCheckName", string.Empty);
            nvElements.Add("Active", string.Empty);
            nvElements.Add("PrimaryPhone", string.Empty);
            nvElements.Add("AlternatePhone", string.Empty);
            nvElements.Add("Mobile", string.Empty);
            nvElements.Add("Fax", string.Empty);
            nvElements.Add("PrimaryEmailAddr", string.Empty);
            nvElements.Add("WebAddr", string.Empty);
            nvElements.Add("BillAddr1", string.Empty);
            nvElements.Add("BillAddr2", string.Empty);
            nvElements.Add("BillAddr3", string.Empty);
            nvElements.Add("BillAddr4", string.Empty);
            nvElements.Add("BillAddr5", string.Empty);
            nvElements.Add("BillCity", string.Empty);
            nvElements.Add("BillAddrSubDivisionCode", string.Empty);
            nvElements.Add("BillPostalCode", string.Empty);
            nvElements.Add("BillCountry", string.Empty);
            nvElements.Add("BillNote", string.Empty);
            nvElements.Add("BillAddrLat", string.Empty);
            nvElements.Add("BillAddrLong", string.Empty);
            nvElements.Add("OtherContactInfo", string.Empty);
            // TaxIdentifier and Vendor1099 are added for every CountryVersion, since this method
            // has no country checks.
            nvElements.Add("TaxIdentifier", string.Empty);
            nvElements.Add("TermRef", string.Empty);
            nvElements.Add("Balance", string.Empty);
            nvElements.Add("AcctNum", string.Empty);
            nvElements.Add("Vendor1099", string.Empty);

            nvElements.Add("CurrencyRef", string.Empty);
            nvElements.Add("APAccountRef", string.Empty);
            AddMappingFieldsToCollection(nvElements);
        }

        /// <summary>
        /// Builds the attachment list from six keys, the same for every country.
        /// </summary>
        void addOnlineAttachmentTag()
        {
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("FilePath", string.Empty);
            nvElements.Add("AttachmentNote", string.Empty);
            nvElements.Add("EntityType", string.Empty);
            nvElements.Add("DocNumber", string.Empty);
            nvElements.Add("FullName", string.Empty);
            nvElements.Add("IncludeOnSend", string.Empty);
            AddMappingFieldsToCollection(nvElements);
        }

        /// <summary>
        /// Builds the budget list: twelve keys added in a fixed order with no country checks,
        /// handed to AddMappingFieldsToCollection the same way as every other list in this class
        /// part.
        /// </summary>
        void addOnlineBudgetTag()
        {
            NameValueCollection nvElements = new NameValueCollection();
            nvElements.Add("BudgetEntryType", string.Empty);
            nvElements.Add("StartDate", string.Empty);
            nvElements.Add("EndDate", string.Empty);
            nvElements.Add("BudgetName", string.Empty);
            nvElements.Add("Active", string.Empty);
            nvElements.Add("BudgetType", string.Empty);
            nvElements.Add("ClassRef", string.Empty);
            nvElements.Add("DepartmentRef", string.Empty);
            nvElements.Add("Amount", string.Empty);
            nvElements.Add("AccountRef", string.Empty);
            nvElements.Add("CustomerRef", string.Empty);
            nvElements.Add("BudgetDate", string.Empty);
            AddMappingFieldsToCollection(nvElements);
        }
    }
}
