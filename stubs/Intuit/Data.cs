// Replacement for the parts of the Intuit IPP .NET SDK that the program calls (the SDK is not
// served here): the Intuit.Ipp.Data entity types with the members the program uses. The local
// company store keeps them as JSON.
using System;
using Newtonsoft.Json;

namespace Intuit.Ipp.Data
{
    /// <summary>
    /// What the data service can add, change and find.
    /// </summary>
    public interface IEntity
    {
        string Id { get; set; }
        string SyncToken { get; set; }
    }

    /// <summary>
    /// The fields every QuickBooks Online record has.
    /// </summary>
    public abstract class IntuitEntity : IntuitAnyType, IEntity
    {
        public string Id { get; set; }
        public string SyncToken { get; set; }
        public string domain { get; set; }
        public ModificationMetaData MetaData { get; set; }
        public bool sparse { get; set; }
        public bool sparseSpecified { get; set; }
    }


    /// <summary>
    /// A reference to another record: its Id in Value and its name.
    /// </summary>
    public class ReferenceType
    {
        public string name { get; set; }
        public string type { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// A class (tracking category).
    /// </summary>
    public class Class : IntuitEntity
    {
        public string Name { get; set; }
        public bool SubClass { get; set; }
        public bool SubClassSpecified { get; set; }
        public ReferenceType ParentRef { get; set; }
        public string FullyQualifiedName { get; set; }
        public bool Active { get; set; }
        public bool ActiveSpecified { get; set; }
    }

    /// <summary>
    /// The company the connection is for.
    /// </summary>
    public class CompanyInfo : IntuitEntity
    {
        public string CompanyName { get; set; }
        public string Country { get; set; }
    }

    /// <summary>
    /// An account of the chart of accounts.
    /// </summary>
    public class Account : IntuitEntity
    {
        public string Name { get; set; }
        public string FullyQualifiedName { get; set; }
        public string AcctNum { get; set; }
        public string Description { get; set; }
        public bool Active { get; set; }
        public bool ActiveSpecified { get; set; }
        public AccountClassificationEnum Classification { get; set; }
        public AccountTypeEnum AccountType { get; set; }
        public string AccountSubType { get; set; }
        public decimal CurrentBalance { get; set; }
        public decimal CurrentBalanceWithSubAccounts { get; set; }
        public ReferenceType CurrencyRef { get; set; }
        public ReferenceType TaxCodeRef { get; set; }
    }

    /// <summary>
    /// A file attached to records; the store keeps the file's bytes with it.
    /// </summary>
    public class Attachable : IntuitEntity
    {
        public string FileName { get; set; }
        public string Note { get; set; }
        public string ContentType { get; set; }
        public long Size { get; set; }
        public bool SizeSpecified { get; set; }
        public AttachableRef[] AttachableRef { get; set; }
        public string FileAccessUri { get; set; }
        public string TempDownloadUri { get; set; }
        public string ThumbnailFileAccessUri { get; set; }
        public string ThumbnailTempDownloadUri { get; set; }
        /// <summary>
        /// The SDK's Attachable has no such member; it exists only in this stub. It is internal, so
        /// code outside this assembly can't read or set it, but the JsonProperty attribute makes
        /// Json.NET serialize and deserialize it anyway, so the file's content is written into and
        /// read back from the stored JSON with the other fields.
        /// </summary>
        [JsonProperty] internal string FileContent { get; set; }
    }

    /// <summary>
    /// A record an attachment belongs to.
    /// </summary>
    public class AttachableRef
    {
        public ReferenceType EntityRef { get; set; }
        public bool IncludeOnSend { get; set; }
        public bool IncludeOnSendSpecified { get; set; }
    }

    /// <summary>
    /// A line of a transaction.
    /// </summary>
    public class Line
    {
        public string Id { get; set; }
        public string LineNum { get; set; }
        public string Description { get; set; }
        public decimal Amount { get; set; }
        public bool AmountSpecified { get; set; }
        public LineDetailTypeEnum DetailType { get; set; }
        public bool DetailTypeSpecified { get; set; }
        public IntuitAnyType AnyIntuitObject { get; set; }
        public LinkedTxn[] LinkedTxn { get; set; }
    }

    /// <summary>
    /// A sales receipt.
    /// </summary>
    public class SalesReceipt : SalesTransaction
    {
    }

    /// <summary>
    /// A vendor.
    /// </summary>
    public class Vendor : IntuitEntity
    {
        public string Title { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string FamilyName { get; set; }
        public string Suffix { get; set; }
        public string TaxReportingBasis { get; set; }
        public string DisplayName { get; set; }
        public string CompanyName { get; set; }
        public string PrintOnCheckName { get; set; }
        public bool Active { get; set; }
        public bool ActiveSpecified { get; set; }
        public TelephoneNumber PrimaryPhone { get; set; }
        public TelephoneNumber AlternatePhone { get; set; }
        public TelephoneNumber Mobile { get; set; }
        public TelephoneNumber Fax { get; set; }
        public EmailAddress PrimaryEmailAddr { get; set; }
        public WebSiteAddress WebAddr { get; set; }
        public ContactInfo[] OtherContactInfo { get; set; }
        public PhysicalAddress BillAddr { get; set; }
        public string TaxIdentifier { get; set; }
        public ReferenceType TermRef { get; set; }
        public decimal Balance { get; set; }
        public bool BalanceSpecified { get; set; }
        public string AcctNum { get; set; }
        public bool Vendor1099 { get; set; }
        public bool Vendor1099Specified { get; set; }
        public ReferenceType CurrencyRef { get; set; }
        public ReferenceType APAccountRef { get; set; }
    }

    /// <summary>
    /// A customer.
    /// </summary>
    public class Customer : IntuitEntity
    {
        public string Title { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string FamilyName { get; set; }
        public string Suffix { get; set; }
        public string DisplayName { get; set; }
        public string CompanyName { get; set; }
        public string PrintOnCheckName { get; set; }
        public bool Active { get; set; }
        public bool ActiveSpecified { get; set; }
        public TelephoneNumber PrimaryPhone { get; set; }
        public TelephoneNumber AlternatePhone { get; set; }
        public TelephoneNumber Mobile { get; set; }
        public TelephoneNumber Fax { get; set; }
        public EmailAddress PrimaryEmailAddr { get; set; }
        public WebSiteAddress WebAddr { get; set; }
        public ContactInfo[] OtherContactInfo { get; set; }
        public string FullyQualifiedName { get; set; }
        public ReferenceType DefaultTaxCodeRef { get; set; }
        public bool Taxable { get; set; }
        public bool TaxableSpecified { get; set; }
        public PhysicalAddress BillAddr { get; set; }
        public PhysicalAddress ShipAddr { get; set; }
        public string Notes { get; set; }
        public ReferenceType ParentRef { get; set; }
        public bool Job { get; set; }
        public bool JobSpecified { get; set; }
        public int Level { get; set; }
        public bool LevelSpecified { get; set; }
        public ReferenceType SalesTermRef { get; set; }
        public ReferenceType PaymentMethodRef { get; set; }
        public ReferenceType CurrencyRef { get; set; }
        public string PreferredDeliveryMethod { get; set; }
        public decimal Balance { get; set; }
        public bool BalanceSpecified { get; set; }
        public DateTime OpenBalanceDate { get; set; }
        public bool OpenBalanceDateSpecified { get; set; }
        public string ResaleNum { get; set; }
        public string SecondaryTaxIdentifier { get; set; }
        public string GSTIN { get; set; }
        public string BusinessNumber { get; set; }
        public bool BillWithParent { get; set; }
        public bool BillWithParentSpecified { get; set; }
        public decimal BalanceWithJobs { get; set; }
        public bool BalanceWithJobsSpecified { get; set; }
        public bool IsProject { get; set; }
        public bool IsProjectSpecified { get; set; }
        public string PrimaryTaxIdentifier { get; set; }
        public string GSTRegistrationType { get; set; }
        public string TaxExemptionReasonId { get; set; }
    }

    /// <summary>
    /// An employee.
    /// </summary>
    public class Employee : IntuitEntity
    {
        public string Title { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string FamilyName { get; set; }
        public string Suffix { get; set; }
        public string DisplayName { get; set; }
        public string CompanyName { get; set; }
        public string PrintOnCheckName { get; set; }
        public bool Active { get; set; }
        public bool ActiveSpecified { get; set; }
        public TelephoneNumber PrimaryPhone { get; set; }
        public TelephoneNumber AlternatePhone { get; set; }
        public TelephoneNumber Mobile { get; set; }
        public TelephoneNumber Fax { get; set; }
        public EmailAddress PrimaryEmailAddr { get; set; }
        public WebSiteAddress WebAddr { get; set; }
        public ContactInfo[] OtherContactInfo { get; set; }
        public string EmployeeNumber { get; set; }
        public string SSN { get; set; }
        public gender Gender { get; set; }
        public bool GenderSpecified { get; set; }
        public DateTime BirthDate { get; set; }
        public bool BirthDateSpecified { get; set; }
        public DateTime HiredDate { get; set; }
        public bool HiredDateSpecified { get; set; }
        public DateTime ReleasedDate { get; set; }
        public bool ReleasedDateSpecified { get; set; }
        public bool Organization { get; set; }
        public bool OrganizationSpecified { get; set; }
        public bool BillableTime { get; set; }
        public bool BillableTimeSpecified { get; set; }
        public decimal BillRate { get; set; }
        public bool BillRateSpecified { get; set; }
        public PhysicalAddress PrimaryAddr { get; set; }
    }

    /// <summary>
    /// A phone number.
    /// </summary>
    public class TelephoneNumber
    {
        public string FreeFormNumber { get; set; }
    }

    /// <summary>
    /// A mail address.
    /// </summary>
    public class EmailAddress
    {
        public string Address { get; set; }
    }

    /// <summary>
    /// A web address.
    /// </summary>
    public class WebSiteAddress
    {
        public string URI { get; set; }
    }

    /// <summary>
    /// A postal address.
    /// </summary>
    public class PhysicalAddress
    {
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Line3 { get; set; }
        public string Line4 { get; set; }
        public string Line5 { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string CountrySubDivisionCode { get; set; }
        public string PostalCode { get; set; }
        public string Note { get; set; }
        public string Lat { get; set; }
        public string Long { get; set; }
    }

    /// <summary>
    /// Another way to reach a name.
    /// </summary>
    public class ContactInfo
    {
        public object AnyIntuitObject { get; set; }
        public ContactTypeEnum Type { get; set; }
        public bool TypeSpecified { get; set; }
    }

    /// <summary>
    /// The kinds of other contact information.
    /// </summary>
    public enum ContactTypeEnum
    {
        TelephoneNumber
    }

    /// <summary>
    /// The gender of an employee.
    /// </summary>
    public enum gender
    {
        Male,
        Female
    }

    /// <summary>
    /// A sales tax code.
    /// </summary>
    public class TaxCode : IntuitEntity
    {
        public string Name { get; set; }
        public bool Active { get; set; }
        public bool ActiveSpecified { get; set; }
        public TaxRateList SalesTaxRateList { get; set; }
        public TaxRateList PurchaseTaxRateList { get; set; }
    }

    /// <summary>
    /// A payment term.
    /// </summary>
    public class Term : IntuitEntity
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// A payment method.
    /// </summary>
    public class PaymentMethod : IntuitEntity
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// A budget.
    /// </summary>
    public class Budget : IntuitEntity
    {
        public string Name { get; set; }
        public DateTime StartDate { get; set; }
        public bool StartDateSpecified { get; set; }
        public DateTime EndDate { get; set; }
        public bool EndDateSpecified { get; set; }
        public BudgetEntryTypeEnum BudgetEntryType { get; set; }
        public bool BudgetEntryTypeSpecified { get; set; }
        public BudgetTypeEnum BudgetType { get; set; }
        public bool BudgetTypeSpecified { get; set; }
        public bool Active { get; set; }
        public bool ActiveSpecified { get; set; }
        public BudgetDetail[] BudgetDetail { get; set; }
    }

    /// <summary>
    /// A bill payment.
    /// </summary>
    public class BillPayment : Transaction
    {
        public ReferenceType VendorRef { get; set; }
        public ReferenceType APAccountRef { get; set; }
        public BillPaymentTypeEnum PayType { get; set; }
        public bool PayTypeSpecified { get; set; }
        public object AnyIntuitObject { get; set; }
        public decimal TotalAmt { get; set; }
        public bool TotalAmtSpecified { get; set; }
    }

    /// <summary>
    /// One amount of a budget.
    /// </summary>
    public class BudgetDetail
    {
        public decimal Amount { get; set; }
        public bool AmountSpecified { get; set; }
        public ReferenceType AccountRef { get; set; }
        public ReferenceType CustomerRef { get; set; }
        public ReferenceType ClassRef { get; set; }
        public ReferenceType DepartmentRef { get; set; }
        public DateTime BudgetDate { get; set; }
        public bool BudgetDateSpecified { get; set; }
    }

    /// <summary>
    /// How a budget's amounts are spread.
    /// </summary>
    public enum BudgetEntryTypeEnum
    {
        Monthly,
        Quarterly,
        Yearly
    }

    /// <summary>
    /// What a budget plans.
    /// </summary>
    public enum BudgetTypeEnum
    {
        ProfitAndLoss,
        BalanceSheet
    }

    /// <summary>
    /// The kinds of line detail.
    /// </summary>
    public enum LineDetailTypeEnum
    {
        PaymentLineDetail,
        DiscountLineDetail,
        TaxLineDetail,
        SalesItemLineDetail,
        SubTotalLineDetail,
        DescriptionOnly,
        ItemBasedExpenseLineDetail,
        AccountBasedExpenseLineDetail,
        DepositLineDetail,
        JournalEntryLineDetail,
        GroupLineDetail
    }

    /// <summary>
    /// A transaction a line is applied to.
    /// </summary>
    public class LinkedTxn
    {
        public string TxnId { get; set; }
        public string TxnType { get; set; }
        public string TxnLineId { get; set; }
    }

    /// <summary>
    /// The discount of a line.
    /// </summary>
    public class DiscountLineDetail : IntuitAnyType
    {
        public ReferenceType DiscountRef { get; set; }
        public ReferenceType DiscountAccountRef { get; set; }
        public bool PercentBased { get; set; }
        public bool PercentBasedSpecified { get; set; }
        public decimal DiscountPercent { get; set; }
        public bool DiscountPercentSpecified { get; set; }
    }

    /// <summary>
    /// The payment of a line.
    /// </summary>
    public class PaymentLineDetail : IntuitAnyType
    {
        public ReferenceType ItemRef { get; set; }
        public DiscountOverride Discount { get; set; }
    }

    /// <summary>
    /// A discount taken on a payment.
    /// </summary>
    public class DiscountOverride
    {
        public ReferenceType DiscountAccountRef { get; set; }
        public bool PercentBased { get; set; }
        public bool PercentBasedSpecified { get; set; }
        public decimal DiscountPercent { get; set; }
        public bool DiscountPercentSpecified { get; set; }
    }

    /// <summary>
    /// How a bill is paid.
    /// </summary>
    public enum BillPaymentTypeEnum
    {
        Check,
        CreditCard
    }

    /// <summary>
    /// Whether a check or form is to be printed.
    /// </summary>
    public enum PrintStatusEnum
    {
        NotSet,
        NeedToPrint,
        PrintComplete,
        HasAllInfo
    }

    /// <summary>
    /// The check a bill payment is made by.
    /// </summary>
    public class BillPaymentCheck
    {
        public ReferenceType BankAccountRef { get; set; }
        public PrintStatusEnum PrintStatus { get; set; }
        public bool PrintStatusSpecified { get; set; }
    }

    /// <summary>
    /// The credit card a bill payment is made by.
    /// </summary>
    public class BillPaymentCreditCard
    {
        public ReferenceType CCAccountRef { get; set; }
    }

    /// <summary>
    /// A department (location).
    /// </summary>
    public class Department : IntuitEntity
    {
        public string Name { get; set; }
        public string FullyQualifiedName { get; set; }
    }

    /// <summary>
    /// A bill.
    /// </summary>
    public class Bill : PurchaseByVendor
    {
        public ReferenceType SalesTermRef { get; set; }
        public DateTime DueDate { get; set; }
        public bool DueDateSpecified { get; set; }
        public decimal Balance { get; set; }
        public bool BalanceSpecified { get; set; }
    }

    /// <summary>
    /// An invoice.
    /// </summary>
    public class Invoice : SalesTransaction
    {
        public decimal Deposit { get; set; }
        public bool DepositSpecified { get; set; }
    }

    /// <summary>
    /// An estimate.
    /// </summary>
    public class Estimate : SalesTransaction
    {
        public PhysicalAddress ShipFromAddr { get; set; }
        public ReferenceType SalesTermRef { get; set; }
        public DateTime ExpirationDate { get; set; }
        public bool ExpirationDateSpecified { get; set; }
        public string AcceptedBy { get; set; }
        public DateTime AcceptedDate { get; set; }
        public bool AcceptedDateSpecified { get; set; }
    }

    /// <summary>
    /// A credit memo.
    /// </summary>
    public class CreditMemo : SalesTransaction
    {
        public decimal RemainingCredit { get; set; }
        public bool RemainingCreditSpecified { get; set; }
    }

    /// <summary>
    /// A purchase order.
    /// </summary>
    public class PurchaseOrder : PurchaseByVendor
    {
        public PurchaseOrderStatusEnum POStatus { get; set; }
        public bool POStatusSpecified { get; set; }
        public PhysicalAddress VendorAddr { get; set; }
        public PhysicalAddress ShipAddr { get; set; }
        public ReferenceType ShipMethodRef { get; set; }
    }

    /// <summary>
    /// A purchase (expense, check or credit card charge).
    /// </summary>
    public class Purchase : PurchaseByVendor
    {
        public ReferenceType AccountRef { get; set; }
        public PaymentTypeEnum PaymentType { get; set; }
        public bool PaymentTypeSpecified { get; set; }
        public ReferenceType EntityRef { get; set; }
        public bool Credit { get; set; }
        public bool CreditSpecified { get; set; }
        public PrintStatusEnum PrintStatus { get; set; }
        public bool PrintStatusSpecified { get; set; }
    }

    /// <summary>
    /// A vendor credit.
    /// </summary>
    public class VendorCredit : PurchaseByVendor
    {
    }

    /// <summary>
    /// A time activity.
    /// </summary>
    public class TimeActivity : IntuitEntity
    {
        public DateTime TxnDate { get; set; }
        public bool TxnDateSpecified { get; set; }
        public TimeActivityTypeEnum NameOf { get; set; }
        public bool NameOfSpecified { get; set; }
        public ReferenceType AnyIntuitObject { get; set; }
        public ReferenceType CustomerRef { get; set; }
        public ReferenceType ItemRef { get; set; }
        public ReferenceType ClassRef { get; set; }
        public BillableStatusEnum BillableStatus { get; set; }
        public bool BillableStatusSpecified { get; set; }
        public bool Taxable { get; set; }
        public bool TaxableSpecified { get; set; }
        public decimal HourlyRate { get; set; }
        public bool HourlyRateSpecified { get; set; }
        public int Hours { get; set; }
        public bool HoursSpecified { get; set; }
        public int Minutes { get; set; }
        public bool MinutesSpecified { get; set; }
        public DateTime StartTime { get; set; }
        public bool StartTimeSpecified { get; set; }
        public DateTime EndTime { get; set; }
        public bool EndTimeSpecified { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// A journal entry.
    /// </summary>
    public class JournalEntry : Transaction
    {
        public bool Adjustment { get; set; }
        public bool AdjustmentSpecified { get; set; }
        public decimal TotalAmt { get; set; }
        public bool TotalAmtSpecified { get; set; }
    }

    /// <summary>
    /// An item.
    /// </summary>
    public class Item : IntuitEntity
    {
        public string Name { get; set; }
        public string FullyQualifiedName { get; set; }
        public string Sku { get; set; }
        public string Description { get; set; }
        public bool Active { get; set; }
        public bool ActiveSpecified { get; set; }
        public bool Taxable { get; set; }
        public bool TaxableSpecified { get; set; }
        public bool SalesTaxIncluded { get; set; }
        public bool SalesTaxIncludedSpecified { get; set; }
        public decimal UnitPrice { get; set; }
        public bool UnitPriceSpecified { get; set; }
        public ItemTypeEnum Type { get; set; }
        public bool TypeSpecified { get; set; }
        public decimal RatePercent { get; set; }
        public bool RatePercentSpecified { get; set; }
        public decimal ReorderPoint { get; set; }
        public bool ReorderPointSpecified { get; set; }
        public string PurchaseDesc { get; set; }
        public bool PurchaseTaxIncluded { get; set; }
        public bool PurchaseTaxIncludedSpecified { get; set; }
        public decimal PurchaseCost { get; set; }
        public bool PurchaseCostSpecified { get; set; }
        public bool TrackQtyOnHand { get; set; }
        public bool TrackQtyOnHandSpecified { get; set; }
        public decimal QtyOnHand { get; set; }
        public bool QtyOnHandSpecified { get; set; }
        public DateTime InvStartDate { get; set; }
        public bool InvStartDateSpecified { get; set; }
        public ReferenceType IncomeAccountRef { get; set; }
        public ReferenceType ExpenseAccountRef { get; set; }
        public ReferenceType AssetAccountRef { get; set; }
        public ReferenceType SalesTaxCodeRef { get; set; }
        public ReferenceType PurchaseTaxCodeRef { get; set; }
        public bool SubItem { get; set; }
        public bool SubItemSpecified { get; set; }
        public ReferenceType ParentRef { get; set; }
        public int Level { get; set; }
        public bool LevelSpecified { get; set; }
        public ReferenceType PrefVendorRef { get; set; }
        public ReferenceType TaxClassificationRef { get; set; }
        public ItemComponentLine[] ItemGroupDetail { get; set; }
    }

    /// <summary>
    /// The tax rates of a tax code.
    /// </summary>
    public class TaxRateList
    {
        public TaxRateDetail[] TaxRateDetail { get; set; }
    }

    /// <summary>
    /// One tax rate of a tax code.
    /// </summary>
    public class TaxRateDetail
    {
        public ReferenceType TaxRateRef { get; set; }
    }

    /// <summary>
    /// A tax rate.
    /// </summary>
    public class TaxRate : IntuitEntity
    {
        public string Name { get; set; }
        public decimal RateValue { get; set; }
        public bool RateValueSpecified { get; set; }
    }

    /// <summary>
    /// Whether amounts include tax.
    /// </summary>
    public enum GlobalTaxCalculationEnum
    {
        TaxExcluded,
        TaxInclusive,
        NotApplicable
    }

    /// <summary>
    /// Whether an expense is billed on.
    /// </summary>
    public enum BillableStatusEnum
    {
        Billable,
        NotBillable,
        HasBeenBilled
    }

    /// <summary>
    /// What the price member of a line detail holds.
    /// </summary>
    public enum ItemChoiceType
    {
        UnitPrice,
        RatePercent,
        PriceLevelRef,
        MarkupInfo
    }

    /// <summary>
    /// The item of an expense line.
    /// </summary>
    public class ItemBasedExpenseLineDetail : IntuitAnyType
    {
        public ReferenceType ItemRef { get; set; }
        public ReferenceType ClassRef { get; set; }
        public ReferenceType CustomerRef { get; set; }
        public object AnyIntuitObject { get; set; }
        public ItemChoiceType ItemElementName { get; set; }
        public decimal Qty { get; set; }
        public bool QtySpecified { get; set; }
        public ReferenceType TaxCodeRef { get; set; }
        public BillableStatusEnum BillableStatus { get; set; }
        public bool BillableStatusSpecified { get; set; }
    }

    /// <summary>
    /// The account of an expense line.
    /// </summary>
    public class AccountBasedExpenseLineDetail : IntuitAnyType
    {
        public decimal TaxAmount { get; set; }
        public bool TaxAmountSpecified { get; set; }
        public ReferenceType ClassRef { get; set; }
        public ReferenceType CustomerRef { get; set; }
        public ReferenceType AccountRef { get; set; }
        public ReferenceType TaxCodeRef { get; set; }
        public BillableStatusEnum BillableStatus { get; set; }
        public bool BillableStatusSpecified { get; set; }
    }

    /// <summary>
    /// The tax of a whole transaction.
    /// </summary>
    public class TxnTaxDetail
    {
        public ReferenceType TxnTaxCodeRef { get; set; }
        public decimal TotalTax { get; set; }
        public bool TotalTaxSpecified { get; set; }
        public Line[] TaxLine { get; set; }
    }

    /// <summary>
    /// The tax rate of a tax line.
    /// </summary>
    public class TaxLineDetail : IntuitAnyType
    {
        public ReferenceType TaxRateRef { get; set; }
        public bool PercentBased { get; set; }
        public bool PercentBasedSpecified { get; set; }
        public decimal TaxPercent { get; set; }
        public bool TaxPercentSpecified { get; set; }
        public decimal NetAmountTaxable { get; set; }
        public bool NetAmountTaxableSpecified { get; set; }
    }

    /// <summary>
    /// The fields every transaction has.
    /// </summary>
    public class Transaction : IntuitEntity
    {
        public Line[] Line { get; set; }
        public string TxnStatus { get; set; }
        public RecurringInfo RecurringInfo { get; set; }
        public ReferenceType RecurDataRef { get; set; }
        public string DocNumber { get; set; }
        public DateTime TxnDate { get; set; }
        public bool TxnDateSpecified { get; set; }
        public string PrivateNote { get; set; }
        public TxnTaxDetail TxnTaxDetail { get; set; }
        public ReferenceType CurrencyRef { get; set; }
        public decimal ExchangeRate { get; set; }
        public bool ExchangeRateSpecified { get; set; }
        public ReferenceType DepartmentRef { get; set; }
        public string TransactionLocationType { get; set; }
    }

    /// <summary>
    /// A transaction with a vendor.
    /// </summary>
    public class PurchaseByVendor : Transaction
    {
        public ReferenceType VendorRef { get; set; }
        public ReferenceType APAccountRef { get; set; }
        public decimal TotalAmt { get; set; }
        public bool TotalAmtSpecified { get; set; }
        public GlobalTaxCalculationEnum GlobalTaxCalculation { get; set; }
        public bool GlobalTaxCalculationSpecified { get; set; }
    }

    /// <summary>
    /// A transaction with a customer.
    /// </summary>
    public class SalesTransaction : Transaction
    {
        public ReferenceType CustomerRef { get; set; }
        public bool AutoDocNumber { get; set; }
        public bool AutoDocNumberSpecified { get; set; }
        public CustomField[] CustomField { get; set; }
        public MemoRef CustomerMemo { get; set; }
        public PhysicalAddress BillAddr { get; set; }
        public PhysicalAddress ShipAddr { get; set; }
        public ReferenceType ClassRef { get; set; }
        public ReferenceType ShipMethodRef { get; set; }
        public DateTime ShipDate { get; set; }
        public bool ShipDateSpecified { get; set; }
        public string TrackingNum { get; set; }
        public PrintStatusEnum PrintStatus { get; set; }
        public bool PrintStatusSpecified { get; set; }
        public EmailStatusEnum EmailStatus { get; set; }
        public bool EmailStatusSpecified { get; set; }
        public EmailAddress BillEmail { get; set; }
        public string PaymentRefNum { get; set; }
        public ReferenceType PaymentMethodRef { get; set; }
        public ReferenceType DepositToAccountRef { get; set; }
        public bool ApplyTaxAfterDiscount { get; set; }
        public bool ApplyTaxAfterDiscountSpecified { get; set; }
        public GlobalTaxCalculationEnum GlobalTaxCalculation { get; set; }
        public bool GlobalTaxCalculationSpecified { get; set; }
        public decimal TotalAmt { get; set; }
        public bool TotalAmtSpecified { get; set; }
        public decimal Balance { get; set; }
        public bool BalanceSpecified { get; set; }
        public ReferenceType SalesTermRef { get; set; }
        public DateTime DueDate { get; set; }
        public bool DueDateSpecified { get; set; }
    }

    /// <summary>
    /// A refund receipt.
    /// </summary>
    public class RefundReceipt : SalesTransaction
    {
    }

    /// <summary>
    /// A custom field of a record.
    /// </summary>
    public class CustomField
    {
        public string DefinitionId { get; set; }
        public string Name { get; set; }
        public CustomFieldTypeEnum Type { get; set; }
        public bool TypeSpecified { get; set; }
        public object AnyIntuitObject { get; set; }
    }

    /// <summary>
    /// The kinds of custom field value.
    /// </summary>
    public enum CustomFieldTypeEnum
    {
        StringType,
        BooleanType,
        NumberType,
        DateType
    }

    /// <summary>
    /// The item of a sales line.
    /// </summary>
    public class SalesItemLineDetail : ItemLineDetail
    {
    }

    /// <summary>
    /// The item of a line and its price, quantity, discount and tax.
    /// </summary>
    public class ItemLineDetail : IntuitAnyType
    {
        public MarkupInfo MarkupInfo { get; set; }
        public decimal DiscountRate { get; set; }
        public bool DiscountRateSpecified { get; set; }
        public decimal DiscountAmt { get; set; }
        public bool DiscountAmtSpecified { get; set; }
        public ReferenceType TaxClassificationRef { get; set; }
        public ReferenceType ItemRef { get; set; }
        public ReferenceType ItemAccountRef { get; set; }
        public ReferenceType ClassRef { get; set; }
        public ReferenceType TaxCodeRef { get; set; }
        public ReferenceType PriceLevelRef { get; set; }
        public decimal Qty { get; set; }
        public bool QtySpecified { get; set; }
        public object AnyIntuitObject { get; set; }
        public ItemChoiceType ItemElementName { get; set; }
        public DateTime ServiceDate { get; set; }
        public bool ServiceDateSpecified { get; set; }
        public decimal TaxInclusiveAmt { get; set; }
        public bool TaxInclusiveAmtSpecified { get; set; }
    }

    /// <summary>
    /// A message to the customer.
    /// </summary>
    public class MemoRef
    {
        public string Value { get; set; }
    }

    /// <summary>
    /// Whether a transaction is to be mailed.
    /// </summary>
    public enum EmailStatusEnum
    {
        NotSet,
        NeedToSend,
        EmailSent
    }

    /// <summary>
    /// The recurrence of a transaction template.
    /// </summary>
    public class RecurringInfo
    {
        public string Name { get; set; }
        public string RecurType { get; set; }
        public bool Active { get; set; }
        public bool ActiveSpecified { get; set; }
        public RecurringScheduleInfo ScheduleInfo { get; set; }
    }

    /// <summary>
    /// The account of a journal line.
    /// </summary>
    public class JournalEntryLineDetail : IntuitAnyType
    {
        public PostingTypeEnum PostingType { get; set; }
        public bool PostingTypeSpecified { get; set; }
        public decimal TaxAmount { get; set; }
        public bool TaxAmountSpecified { get; set; }
        public ReferenceType AccountRef { get; set; }
        public EntityTypeRef Entity { get; set; }
        public ReferenceType TaxCodeRef { get; set; }
        public BillableStatusEnum BillableStatus { get; set; }
        public bool BillableStatusSpecified { get; set; }
        public TaxApplicableOnEnum TaxApplicableOn { get; set; }
        public bool TaxApplicableOnSpecified { get; set; }
        public ReferenceType ClassRef { get; set; }
        public ReferenceType DepartmentRef { get; set; }
    }

    /// <summary>
    /// The name a journal line is for, with its kind.
    /// </summary>
    public class EntityTypeRef
    {
        public EntityTypeEnum Type { get; set; }
        public bool TypeSpecified { get; set; }
        public ReferenceType EntityRef { get; set; }
    }

    /// <summary>
    /// The kinds of name.
    /// </summary>
    public enum EntityTypeEnum
    {
        Customer,
        Vendor,
        Employee,
        Other
    }

    /// <summary>
    /// The side of a journal line.
    /// </summary>
    public enum PostingTypeEnum
    {
        Debit,
        Credit
    }

    /// <summary>
    /// Whether tax is on sales or purchases.
    /// </summary>
    public enum TaxApplicableOnEnum
    {
        Sales,
        Purchase
    }

    /// <summary>
    /// The week of a month.
    /// </summary>
    public enum WeekEnum
    {
        First,
        Second,
        Third,
        Fourth,
        Last
    }

    /// <summary>
    /// A month.
    /// </summary>
    public enum MonthEnum
    {
        January,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December
    }

    /// <summary>
    /// When a template repeats.
    /// </summary>
    public class RecurringScheduleInfo
    {
        public string IntervalType { get; set; }
        public DateTime PreviousDate { get; set; }
        public bool PreviousDateSpecified { get; set; }
        public int MaxOccurrences { get; set; }
        public bool MaxOccurrencesSpecified { get; set; }
        public DateTime StartDate { get; set; }
        public bool StartDateSpecified { get; set; }
        public DateTime EndDate { get; set; }
        public bool EndDateSpecified { get; set; }
        public DateTime NextDate { get; set; }
        public bool NextDateSpecified { get; set; }
        public int NumInterval { get; set; }
        public bool NumIntervalSpecified { get; set; }
        public int DayOfMonth { get; set; }
        public bool DayOfMonthSpecified { get; set; }
        public WeekEnum DayOfWeek { get; set; }
        public bool DayOfWeekSpecified { get; set; }
        public int RemindDays { get; set; }
        public bool RemindDaysSpecified { get; set; }
        public int WeekOfMonth { get; set; }
        public bool WeekOfMonthSpecified { get; set; }
        public int DaysBefore { get; set; }
        public bool DaysBeforeSpecified { get; set; }
        public MonthEnum MonthOfYear { get; set; }
        public bool MonthOfYearSpecified { get; set; }
    }

    /// <summary>
    /// A recurring transaction template: the transaction it repeats.
    /// </summary>
    public class RecurringTransaction : IntuitEntity
    {
        public IntuitEntity AnyIntuitObject { get; set; }
    }

    /// <summary>
    /// The rate of a currency against the home currency on a date.
    /// </summary>
    public class ExchangeRate : IntuitEntity
    {
        public CustomField[] CustomField { get; set; }
        public string SourceCurrencyCode { get; set; }
        public string TargetCurrencyCode { get; set; }
        public decimal Rate { get; set; }
        public bool RateSpecified { get; set; }
        public DateTime AsOfDate { get; set; }
        public bool AsOfDateSpecified { get; set; }
    }

    /// <summary>
    /// The kinds of item.
    /// </summary>
    public enum ItemTypeEnum
    {
        Inventory,
        NonInventory,
        Service,
        Group,
        Category
    }

    /// <summary>
    /// A tax classification of items.
    /// </summary>
    public class TaxClassification : IntuitEntity
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// An item of a group (bundle) item.
    /// </summary>
    public class ItemComponentLine
    {
        public ReferenceType ItemRef { get; set; }
        public decimal Qty { get; set; }
        public bool QtySpecified { get; set; }
    }

    /// <summary>
    /// The group (bundle) item of a line and its lines.
    /// </summary>
    public class GroupLineDetail : IntuitAnyType
    {
        public ReferenceType GroupItemRef { get; set; }
        public decimal Quantity { get; set; }
        public bool QuantitySpecified { get; set; }
        public Line[] Line { get; set; }
        public DateTime ServiceDate { get; set; }
        public bool ServiceDateSpecified { get; set; }
    }

    /// <summary>
    /// A transfer between two accounts.
    /// </summary>
    public class Transfer : Transaction
    {
        public ReferenceType FromAccountRef { get; set; }
        public ReferenceType ToAccountRef { get; set; }
        public decimal Amount { get; set; }
        public bool AmountSpecified { get; set; }
    }

    /// <summary>
    /// A deposit.
    /// </summary>
    public class Deposit : Transaction
    {
        public ReferenceType DepositToAccountRef { get; set; }
        public decimal TotalAmt { get; set; }
        public bool TotalAmtSpecified { get; set; }
        public string TxnSource { get; set; }
        public GlobalTaxCalculationEnum GlobalTaxCalculation { get; set; }
        public bool GlobalTaxCalculationSpecified { get; set; }
        public CashBackInfo CashBack { get; set; }
        public CustomField[] CustomField { get; set; }
        public decimal HomeTotalAmt { get; set; }
        public bool HomeTotalAmtSpecified { get; set; }
    }

    /// <summary>
    /// Cash taken back from a deposit.
    /// </summary>
    public class CashBackInfo
    {
        public ReferenceType AccountRef { get; set; }
        public decimal Amount { get; set; }
        public bool AmountSpecified { get; set; }
        public string Memo { get; set; }
    }

    /// <summary>
    /// The account and name of a deposit line.
    /// </summary>
    public class DepositLineDetail : IntuitAnyType
    {
        public ReferenceType AccountRef { get; set; }
        public ReferenceType Entity { get; set; }
        public ReferenceType ClassRef { get; set; }
        public ReferenceType PaymentMethodRef { get; set; }
        public string CheckNum { get; set; }
        public string TxnType { get; set; }
        public ReferenceType TaxCodeRef { get; set; }
        public TaxApplicableOnEnum TaxApplicableOn { get; set; }
        public bool TaxApplicableOnSpecified { get; set; }
    }

    /// <summary>
    /// A customer payment.
    /// </summary>
    public class Payment : Transaction
    {
        public LinkedTxn[] LinkedTxn { get; set; }
        public ReferenceType CustomerRef { get; set; }
        public ReferenceType ARAccountRef { get; set; }
        public ReferenceType DepositToAccountRef { get; set; }
        public ReferenceType PaymentMethodRef { get; set; }
        public string PaymentRefNum { get; set; }
        public decimal TotalAmt { get; set; }
        public bool TotalAmtSpecified { get; set; }
        public decimal UnappliedAmt { get; set; }
        public bool UnappliedAmtSpecified { get; set; }
        public bool ProcessPayment { get; set; }
        public bool ProcessPaymentSpecified { get; set; }
    }
}
