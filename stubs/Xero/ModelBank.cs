// Replacement for the bank-transaction and account model types of Xero.NetStandard.OAuth2 (the Xero
// SDK is not served here): only the types and members the program calls.
using System;
using System.Collections.Generic;

namespace Xero.NetStandard.OAuth2.Model.Accounting
{
    public enum AccountType
    {
        BANK
    }

    /// <summary>
    /// An account of the chart of accounts; a bank transaction's BankAccount is one.
    /// </summary>
    public class Account
    {
        public Guid? AccountID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public AccountType? Type { get; set; }
    }

    /// <summary>
    /// Money received into (RECEIVE) or spent from (SPEND) a bank account.
    /// </summary>
    public class BankTransaction
    {
        public enum TypeEnum
        {
            RECEIVE,
            SPEND
        }

        public enum StatusEnum
        {
            AUTHORISED,
            DELETED,
            VOIDED
        }

        public Guid? BankTransactionID { get; set; }
        public TypeEnum? Type { get; set; }
        public Contact Contact { get; set; }
        public Account BankAccount { get; set; }
        public List<LineItem> LineItems { get; set; }
        public DateTime? Date { get; set; }
        public string Reference { get; set; }
        public CurrencyCode? CurrencyCode { get; set; }
        public decimal? CurrencyRate { get; set; }
        public bool? IsReconciled { get; set; }
        public LineAmountTypes? LineAmountTypes { get; set; }
        public StatusEnum? Status { get; set; }
        public decimal? SubTotal { get; set; }
        public decimal? TotalTax { get; set; }
        public decimal? Total { get; set; }
        public DateTime? UpdatedDateUTC { get; set; }
        public string Url { get; set; }
        public List<ValidationError> ValidationErrors { get; set; }
    }

    public class BankTransactions
    {
        public List<BankTransaction> _BankTransactions { get; set; }
    }

    /// <summary>
    /// A payment made against an invoice.
    /// </summary>
    public class Payment
    {
        public DateTime? Date { get; set; }
        public decimal? CurrencyRate { get; set; }
        public decimal? Amount { get; set; }
        public string Reference { get; set; }
    }
}
