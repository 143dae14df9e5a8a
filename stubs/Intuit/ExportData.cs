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
    }
}
