// Replacement for the parts of the Intuit IPP .NET SDK that the program calls (the SDK is not
// served here): the Intuit.Ipp.Data types that only the QuickBooks Online export reads.
using System;

namespace Intuit.Ipp.Data
{
    /// <summary>
    /// The kind of an account.
    /// </summary>
    public enum AccountClassificationEnum
    {
        Asset,
        Equity,
        Expense,
        Liability,
        Revenue
    }

    /// <summary>
    /// The type of an account.
    /// </summary>
    public enum AccountTypeEnum
    {
        Bank,
        OtherCurrentAsset,
        FixedAsset,
        OtherAsset,
        AccountsReceivable,
        Equity,
        Expense,
        OtherExpense,
        CostofGoodsSold,
        AccountsPayable,
        CreditCard,
        LongTermLiability,
        OtherCurrentLiability,
        Income,
        OtherIncome
    }

    /// <summary>
    /// What a line's detail can be.
    /// </summary>
    public class IntuitAnyType
    {
    }

    /// <summary>
    /// When a record was created and last changed.
    /// </summary>
    public class ModificationMetaData
    {
        public DateTime CreateTime { get; set; }
        public DateTime LastUpdatedTime { get; set; }
    }

    /// <summary>
    /// The subtypes of accounts the program compares with.
    /// </summary>
    public enum AccountSubTypeEnum
    {
        SalesOfProductIncome,
        ServiceFeeIncome,
        OtherPrimaryIncome
    }

    /// <summary>
    /// The company's settings; the export reads whether more than one currency is used.
    /// </summary>
    public class Preferences : IntuitEntity
    {
        public CurrencyPrefs CurrencyPrefs { get; set; }
    }

    /// <summary>
    /// The currency settings of the company.
    /// </summary>
    public class CurrencyPrefs
    {
        public bool MultiCurrencyEnabled { get; set; }
        public bool MultiCurrencyEnabledSpecified { get; set; }
        public ReferenceType HomeCurrency { get; set; }
    }

    /// <summary>
    /// A charge to pass on to a customer.
    /// </summary>
    public class ReimburseCharge : IntuitEntity
    {
        public DateTime TxnDate { get; set; }
        public bool TxnDateSpecified { get; set; }
        public ReferenceType CurrencyRef { get; set; }
        public ReferenceType CustomerRef { get; set; }
        public bool HasBeenInvoiced { get; set; }
        public decimal Amount { get; set; }
        public bool AmountSpecified { get; set; }
        public LinkedTxn[] LinkedTxn { get; set; }
        public Line[] Line { get; set; }
    }

    /// <summary>
    /// The item, account and markup of a reimbursable charge line.
    /// </summary>
    public class ReimburseLineDetail : IntuitAnyType
    {
        public ReferenceType ItemRef { get; set; }
        public ReferenceType ItemAccountRef { get; set; }
        public ReferenceType ClassRef { get; set; }
        public ReferenceType TaxCodeRef { get; set; }
        public decimal Qty { get; set; }
        public bool QtySpecified { get; set; }
        public MarkupInfo MarkupInfo { get; set; }
    }

    /// <summary>
    /// The markup of a line.
    /// </summary>
    public class MarkupInfo
    {
        public decimal Percent { get; set; }
        public bool PercentSpecified { get; set; }
        public ReferenceType PriceLevelRef { get; set; }
        public ReferenceType MarkUpIncomeAccountRef { get; set; }
    }

    /// <summary>
    /// A line of text only.
    /// </summary>
    public class DescriptionLineDetail : IntuitAnyType
    {
        public DateTime ServiceDate { get; set; }
        public bool ServiceDateSpecified { get; set; }
        public ReferenceType TaxCodeRef { get; set; }
    }

    /// <summary>
    /// Whom time is recorded for.
    /// </summary>
    public enum TimeActivityTypeEnum
    {
        Employee,
        Vendor,
        Other
    }

    /// <summary>
    /// How a purchase is paid.
    /// </summary>
    public enum PaymentTypeEnum
    {
        Cash,
        Check,
        CreditCard
    }

    /// <summary>
    /// Whether a purchase order is still open.
    /// </summary>
    public enum PurchaseOrderStatusEnum
    {
        Open,
        Closed
    }

    /// <summary>
    /// A subtotal line: the sum of the lines above it.
    /// </summary>
    public class SubTotalLineDetail : IntuitAnyType
    {
        public ReferenceType ItemRef { get; set; }
        public DateTime ServiceDate { get; set; }
        public bool ServiceDateSpecified { get; set; }
    }
}
