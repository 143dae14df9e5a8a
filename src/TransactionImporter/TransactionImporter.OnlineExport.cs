/*
 * Reads QuickBooks Online records or reports for export. CreateOnlineExportJob maps each export
 * type to a job built by OnlineListJob, OnlineTransactionJob or OnlineReportJob, pairing a
 * GenerateExportData table builder with query delegates. Running a job's All, Modified or TxnDate
 * delegate stores its result in a captured variable, and Build turns what was stored into the
 * DataTable. Queries are sent as text through the query service with the signed-in company's
 * service context, optionally narrowed by a date range from OnlineRange.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using DataProcessingBlocks;
using Intuit.Ipp.Data;
using Intuit.Ipp.QueryFilter;

namespace TransactionImporter
{
    /// <summary>
    /// The QuickBooks Online data that the main window exports.
    /// </summary>
    public enum OnlineExportType
    {
        Customer,
        Vendor,
        Employee,
        Item,
        Account,
        Class,
        Budget,
        Attachment,
        Invoice,
        Estimate,
        SalesReceipt,
        CreditMemo,
        RefundReceipt,
        Payment,
        Bill,
        BillPayment,
        Purchase,
        PurchaseOrder,
        VendorCredit,
        JournalEntry,
        TimeActivity,
        ReimburseCharge,
        ExchangeRate,
        Transfer,
        Deposit,
        RecurringTransaction,
        /// <summary>
        /// Report and HandiLedger are read through report jobs rather than queries. HandiLedger is
        /// handled by the default case of CreateOnlineExportJob.
        /// </summary>
        Report,
        HandiLedger
    }

    /// <summary>
    /// QuickBooks Online exports: the records of the chosen type are read from the signed-in
    /// company through the query service (or a report through the report service) and made into
    /// the export table, inside backgroundWorkerQBItemLoader like the Desktop exports.
    /// </summary>
    public partial class TransactionImporter
    {
        #region Export request
        /// <summary>
        /// The QuickBooks Online type of an export, where QuickBooks Online is chosen.
        /// </summary>
        private sealed partial class ExportRequest
        {
            /// <summary>
            /// Nullable, so an export request can carry no online type.
            /// </summary>
            public OnlineExportType? OnlineType;
        }
        #endregion

        /// <summary>
        /// The reports offered for the Report export type.
        /// </summary>
        private static readonly object[] m_OnlineReportNames = { "TrailBalance", "GeneralLedger", "ProfitAndLoss", "BalanceSheet" };

        #region Online export jobs
        /// <summary>
        /// The query (or report) and table builder of a QuickBooks Online export type.
        /// </summary>
        private ExportJob CreateOnlineExportJob(OnlineExportType type, ExportRequest r)
        {
            // This single GenerateExportData instance is captured by every builder lambda below.
            GenerateExportData data = GenerateExportData.GetInstance();
            // List types use OnlineListJob, while dated transactions use OnlineTransactionJob,
            // which adds a TxnDate query. Budget, Attachment and RecurringTransaction use the list
            // job, so they offer no transaction-date range.
            switch (type)
            {
                case OnlineExportType.Customer:
                    return OnlineListJob<Customer>(r, c => data.CreateOnlineCustomerDatatable(c));
                case OnlineExportType.Vendor:
                    return OnlineListJob<Vendor>(r, c => data.CreateOnlineVendorDataTable(c));
                case OnlineExportType.Employee:
                    return OnlineListJob<Employee>(r, c => data.CreateOnlineEmployeeDatatable(c));
                case OnlineExportType.Item:
                    return OnlineListJob<Item>(r, c => data.CreateOnlineItemsDatatable(c));
                case OnlineExportType.Account:
                    return OnlineListJob<Account>(r, c => data.CreateOnlineAccountsDatatable(c));
                case OnlineExportType.Class:
                    return OnlineListJob<Class>(r, c => data.CreateOnlineClassDatatable(c));
                case OnlineExportType.ExchangeRate:
                    return OnlineListJob<ExchangeRate>(r, c => data.CreateOnlineExhangeRateDatatable(c));
                case OnlineExportType.Invoice:
                    return OnlineTransactionJob<Invoice>(r, c => data.CreateOnlineInvoiceDataTable(c));
                case OnlineExportType.Estimate:
                    return OnlineTransactionJob<Estimate>(r, c => data.CreateOnlineEstimateDatatable(c));
                case OnlineExportType.SalesReceipt:
                    return OnlineTransactionJob<SalesReceipt>(r, c => data.CreateOnlineSalesReceiptDataTable(c));
                case OnlineExportType.CreditMemo:
                    return OnlineTransactionJob<CreditMemo>(r, c => data.CreateOnlineCreditMemoDatatable(c));
                case OnlineExportType.RefundReceipt:
                    return OnlineTransactionJob<RefundReceipt>(r, c => data.CreateOnlineRefundReceiptDatatable(c));
                case OnlineExportType.Payment:
                    // The Payment builder fetches the service context when the table is built and
                    // blocks on it with .Result. The Bill builder also blocks on its own task.
                    return OnlineTransactionJob<Payment>(r, c => data.CreateOnlinePaymentDatatable(c, CommonUtilities.GetQBOServiceContext().Result));
                case OnlineExportType.Bill:
                    return OnlineTransactionJob<Bill>(r, c => data.CreateOnlineBillDataTable(c).Result);
                case OnlineExportType.BillPayment:
                    return OnlineTransactionJob<BillPayment>(r, c => data.CreateOnlineBillPaymentDatatable(c));
                case OnlineExportType.Purchase:
                    return OnlineTransactionJob<Purchase>(r, c => data.CreateOnlinePurchaseDatatable(c));
                case OnlineExportType.PurchaseOrder:
                    return OnlineTransactionJob<PurchaseOrder>(r, c => data.CreateOnlinePurchaseOrderDatatable(c));
                case OnlineExportType.VendorCredit:
                    return OnlineTransactionJob<VendorCredit>(r, c => data.CreateOnlineVendorCreditDatatable(c));
                case OnlineExportType.JournalEntry:
                    return OnlineTransactionJob<JournalEntry>(r, c => data.CreateOnlineJournalEntriesDatatable(c));
                case OnlineExportType.TimeActivity:
                    return OnlineTransactionJob<TimeActivity>(r, c => data.CreateOnlineTimeEntriesDataTable(c));
                case OnlineExportType.ReimburseCharge:
                    return OnlineTransactionJob<ReimburseCharge>(r, c => data.CreateOnlinReimburseChargeDatatable(c));
                case OnlineExportType.Budget:
                    return OnlineListJob<Budget>(r, c => data.CreateOnlineBudgetDatatable(c));
                case OnlineExportType.Attachment:
                    return OnlineListJob<Attachable>(r, c => data.CreateOnlineAttachmentDatatable(c));
                case OnlineExportType.RecurringTransaction:
                    return OnlineListJob<RecurringTransaction>(r, c => data.CreateOnlineRecurringTransactionDatatable(c));
                case OnlineExportType.Transfer:
                    return OnlineTransactionJob<Transfer>(r, c => data.CreateOnlineTransferDataTable(c));
                case OnlineExportType.Deposit:
                    return OnlineTransactionJob<Deposit>(r, c => data.CreateOnlineDepositDataTable(c));
                case OnlineExportType.Report:
                    // Passes r.ReportType to the report builder. Passing true marks the job with
                    // IsReport.
                    return OnlineReportJob(r, true, (from, to) => data.CreateOnlineReportDatatable(null, from, to, r.ReportType).Result);
                default:
                    // The default case covers HandiLedger and any other value, with IsReport set
                    // to false.
                    return OnlineReportJob(r, false, (from, to) => data.GetHandiLedger(null, from, to).Result);
            }
        }

        /// <summary>
        /// A list's job: all records, or those changed in the period.
        /// </summary>
        private static ExportJob OnlineListJob<T>(ExportRequest r, Func<ReadOnlyCollection<T>, DataTable> build)
        {
            // Shared by the All, Modified and Build closures. Build turns the result of whichever
            // query ran last into a table, and passes null to build if none has run.
            ReadOnlyCollection<T> found = null;
            return new ExportJob
            {
                All = () => found = OnlineQuery<T>(string.Empty),
                Modified = () => found = OnlineQuery<T>(OnlineRange("MetaData.LastUpdatedTime", r.From, r.To)),
                Build = () => build(found)
            };
        }

        /// <summary>
        /// A transaction's job: all, those dated in the period, or those changed in the period.
        /// </summary>
        private static ExportJob OnlineTransactionJob<T>(ExportRequest r, Func<ReadOnlyCollection<T>, DataTable> build)
        {
            ExportJob job = OnlineListJob(r, build);
            // Uses the Date part of From and To, so both ends fall at midnight. From's time of day
            // is dropped, and the range ends at midnight at the start of To's day.
            Func<ReadOnlyCollection<T>> dated = () => OnlineQuery<T>(OnlineRange("TxnDate", r.From.Date, r.To.Date));
            // A second captured variable, separate from the list job's. It is non-null only after
            // TxnDate has run, and Build then prefers it over the result of All or Modified.
            ReadOnlyCollection<T> found = null;
            // The list job's Build is saved before it is replaced, so the fallback still reaches
            // the list job's own captured result.
            Func<DataTable> allOrModified = job.Build;
            job.TxnDate = () => found = dated();
            job.Build = () => found != null ? build(found) : allOrModified();
            return job;
        }

        /// <summary>
        /// A report's job: the whole history, or the period.
        /// </summary>
        private static ExportJob OnlineReportJob(ExportRequest r, bool named, Func<string, string, DataTable> report)
        {
            // A report job sets no Modified delegate. All passes MinValue and MaxValue, formatted
            // as "0001-01-01" and "9999-12-31", to cover the whole history.
            DataTable table = null;
            return new ExportJob
            {
                IsReport = named,
                All = () => table = report(DateTime.MinValue.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), DateTime.MaxValue.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)),
                TxnDate = () => table = report(r.From.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), r.To.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)),
                Build = () => table
            };
        }

        /// <summary>
        /// The records of the type in the signed-in company that meet the condition.
        /// </summary>
        private static ReadOnlyCollection<T> OnlineQuery<T>(string condition)
        {
            // The entity name comes from typeof(T).Name, and an empty condition selects every
            // record: Class gives "select * from Class". The service context is awaited with
            // .Result, which blocks.
            return new QueryService<T>(CommonUtilities.GetQBOServiceContext().Result).ExecuteIdsQuery("select * from " + typeof(T).Name + condition);
        }

        /// <summary>
        /// Builds " where F &gt;= 'from' and F &lt;= 'to'", inclusive at both ends, with times in
        /// invariant yyyy-MM-ddTHH:mm:ss format. The leading space lets it follow the entity name
        /// directly.
        /// </summary>
        private static string OnlineRange(string field, DateTime from, DateTime to)
        {
            return " where " + field + " >= '" + from.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "' and " + field + " <= '" + to.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "'";
        }
        #endregion
    }
}
