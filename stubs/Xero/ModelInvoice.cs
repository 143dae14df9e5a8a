// Replacement for the invoice and manual-journal model types of Xero.NetStandard.OAuth2 (the Xero
// SDK is not served here): only the types and members the program calls.
using System;
using System.Collections.Generic;

namespace Xero.NetStandard.OAuth2.Model.Accounting
{
    /// <summary>
    /// Whether line amounts include tax.
    /// </summary>
    public enum LineAmountTypes
    {
        Exclusive,
        Inclusive,
        NoTax
    }

    /// <summary>
    /// ISO 4217 currency codes.
    /// </summary>
    public enum CurrencyCode
    {
        /// <summary>
        /// Only some ISO 4217 codes are listed here, so a currency outside this list cannot be set
        /// or read through this stub; the SDK's CurrencyCode enum holds many more codes.
        /// </summary>
        AED, ARS, AUD, BDT, BGN, BRL, CAD, CHF, CLP, CNY, COP, CZK, DKK, EGP, EUR, FJD, GBP, HKD, HUF, IDR,
        ILS, INR, JPY, KES, KRW, LKR, MXN, MYR, NGN, NOK, NZD, PEN, PGK, PHP, PKR, PLN, RON, RUB, SAR, SEK,
        SGD, THB, TOP, TRY, TWD, UAH, USD, VND, VUV, WST, XPF, ZAR
    }

    public class LineItemTracking
    {
        public Guid? TrackingCategoryID { get; set; }
        public string Name { get; set; }
        public string Option { get; set; }
    }

    /// <summary>
    /// Holds fewer members than the SDK's LineItem, which also carries its own line item id and
    /// discount fields.
    /// </summary>
    public class LineItem
    {
        public string Description { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? UnitAmount { get; set; }
        public string ItemCode { get; set; }
        public string AccountCode { get; set; }
        public string TaxType { get; set; }
        public decimal? TaxAmount { get; set; }
        public decimal? LineAmount { get; set; }
        public List<LineItemTracking> Tracking { get; set; }
    }

    /// <summary>
    /// A sales (ACCREC) or purchase (ACCPAY) invoice.
    /// </summary>
    public class Invoice
    {
        public enum TypeEnum
        {
            ACCPAY,
            ACCREC
        }

        public enum StatusEnum
        {
            DRAFT,
            SUBMITTED,
            DELETED,
            AUTHORISED,
            PAID,
            VOIDED
        }

        public Guid? InvoiceID { get; set; }
        public TypeEnum? Type { get; set; }
        public string InvoiceNumber { get; set; }
        public string Reference { get; set; }
        public Contact Contact { get; set; }
        public DateTime? Date { get; set; }
        public DateTime? DueDate { get; set; }
        public StatusEnum? Status { get; set; }
        public LineAmountTypes? LineAmountTypes { get; set; }
        public CurrencyCode? CurrencyCode { get; set; }
        public decimal? CurrencyRate { get; set; }
        public string Url { get; set; }
        public List<LineItem> LineItems { get; set; }
        public decimal? SubTotal { get; set; }
        public decimal? TotalTax { get; set; }
        public decimal? Total { get; set; }
        public decimal? AmountDue { get; set; }
        public decimal? AmountPaid { get; set; }
        public decimal? AmountCredited { get; set; }
        public bool? SentToContact { get; set; }
        public DateTime? UpdatedDateUTC { get; set; }
        public List<Payment> Payments { get; set; }
        public List<ValidationError> ValidationErrors { get; set; }
    }

    public class Invoices
    {
        public List<Invoice> _Invoices { get; set; }
    }

    public class TrackingCategory
    {
        public Guid? TrackingCategoryID { get; set; }
        public string Name { get; set; }
        public string Option { get; set; }
        public List<TrackingOption> Options { get; set; }
    }

    public class TrackingOption
    {
        public Guid? TrackingOptionID { get; set; }
        public string Name { get; set; }
    }

    public class TrackingCategories
    {
        public List<TrackingCategory> _TrackingCategories { get; set; }
    }

    public class ManualJournalLine
    {
        public decimal? LineAmount { get; set; }
        public string AccountCode { get; set; }
        public string Description { get; set; }
        public string TaxType { get; set; }
        public List<TrackingCategory> Tracking { get; set; }
    }

    /// <summary>
    /// A journal of lines that balance to zero.
    /// </summary>
    public class ManualJournal
    {
        public enum StatusEnum
        {
            DRAFT,
            POSTED,
            DELETED,
            VOIDED,
            ARCHIVED
        }

        public Guid? ManualJournalID { get; set; }
        public string Narration { get; set; }
        public DateTime? Date { get; set; }
        public StatusEnum? Status { get; set; }
        public LineAmountTypes? LineAmountTypes { get; set; }
        public string Url { get; set; }
        public List<ManualJournalLine> JournalLines { get; set; }
        public List<ValidationError> ValidationErrors { get; set; }
    }

    public class ManualJournals
    {
        public List<ManualJournal> _ManualJournals { get; set; }
    }
}
