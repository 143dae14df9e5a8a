/*
 * Flattens Intuit IPP accounting data into DataTables for export, covering recurring transaction
 * templates and accounting reports. CreateOnlineRecurringTransactionDatatable turns each Invoice,
 * Bill or SalesReceipt template wrapped in a RecurringTransaction into one row of fixed string
 * columns. CreateOnlineReportDatatable builds a ReportService from a service context and reads the
 * company's multicurrency preference to choose the GeneralLedger amount columns. It then runs the
 * report and passes it to PrintReportToDatatable, which makes columns from the report's column
 * titles, walks the top-level rows and calls PrintRows recursively for nested row groups; all of
 * them write into the one DataTable created by the caller. Apart from date parsing, failures are
 * either not caught or are rethrown, so one bad item aborts the whole table.
 */
using Intuit.Ipp.Data;
using System;
using System.Collections.ObjectModel;
using System.Data;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Disables JIT optimization for this method. The table gets 21 columns added without a
        /// type, so each one is a string column and every assigned value is stored through
        /// conversion to string; any column left unassigned stays DBNull.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public System.Data.DataTable CreateOnlineRecurringTransactionDatatable(ReadOnlyCollection<RecurringTransaction> RecurringTransactionData)
        {

            DataTable dt = new DataTable();
            // These variables are reused across iterations: each matching transaction overwrites
            // one of them through a cast, and the initial empty instances are never written to the
            // table.
            Invoice RecurInvoiceTransaction = new Invoice();
            Bill RecurBillTransaction = new Bill();
            SalesReceipt RecurSalesTransaction = new SalesReceipt();
            dt.AcceptChanges();
            // Cells are addressed by column name below, so the order here fixes only the column
            // order of the exported table and not how cells are filled.
            dt.Columns.Add("Id");
            dt.Columns.Add("SyncToken");
            dt.Columns.Add("RecurTemplateName");
            dt.Columns.Add("RecurType");
            dt.Columns.Add("Active");
            dt.Columns.Add("EntityName");
            dt.Columns.Add("TxnType");
            dt.Columns.Add("NumInterval");
            dt.Columns.Add("StartDate");
            dt.Columns.Add("NextDate");
            dt.Columns.Add("DayOfMonth");
            dt.Columns.Add("PreviousDate");
            dt.Columns.Add("IntervalType");
            dt.Columns.Add("MaxOccurrences");
            dt.Columns.Add("RemindDays");
            dt.Columns.Add("WeekOfMonth");
            dt.Columns.Add("MonthOfYear");
            dt.Columns.Add("DaysBefore");
            dt.Columns.Add("RecurDataRef");
            dt.Columns.Add("EndDate");
            dt.Columns.Add("DayOfWeek");

            int k = 0;
            foreach (RecurringTransaction transaction in RecurringTransactionData)
            {
                // A fresh row for each transaction; it is attached to dt only at the Rows.Add
                // after the type branches.
                System.Data.DataRow drow = dt.NewRow();
                // Transactions whose AnyIntuitObject is null get no row at all.
                if (transaction.AnyIntuitObject != null)
                {
                    // The catch only rethrows, so an exception from any one transaction, such as a
                    // null RecurringInfo, ScheduleInfo, CustomerRef, VendorRef or RecurDataRef,
                    // stops the loop and no table is returned.
                    try
                    {
                        // The type is chosen by comparing ToString() with the full type name,
                        // which depends on the object's ToString returning that name. A wrapped
                        // object of any other type, or one whose Id is null, still reaches the
                        // Rows.Add below with only DBNull cells.
                        if (transaction.AnyIntuitObject.ToString() == "Intuit.Ipp.Data.Invoice")
                        {
                            RecurInvoiceTransaction = (Invoice)transaction.AnyIntuitObject;
                            // Only templates that have an Id get their fields copied.
                            if (RecurInvoiceTransaction.Id != null)
                            {
                                if (RecurInvoiceTransaction.Id == null) { drow["Id"] = ""; } else { drow["Id"] = RecurInvoiceTransaction.Id; }
                                if (RecurInvoiceTransaction.SyncToken == null) { drow["SyncToken"] = ""; } else { drow["SyncToken"] = RecurInvoiceTransaction.SyncToken; }
                                // Text fields are written as an empty string when null, while the
                                // schedule values below are assigned only when non-null and
                                // otherwise stay DBNull, so the exported cells hold "" for some
                                // fields and DBNull for others.
                                if (RecurInvoiceTransaction.RecurringInfo.Name == null) { drow["RecurTemplateName"] = ""; } else { drow["RecurTemplateName"] = RecurInvoiceTransaction.RecurringInfo.Name; }
                                if (RecurInvoiceTransaction.RecurringInfo.RecurType == null) { drow["RecurType"] = ""; } else { drow["RecurType"] = RecurInvoiceTransaction.RecurringInfo.RecurType; }
                                // Active is copied without a null test, and the string column
                                // stores its text form.
                                drow["Active"] = RecurInvoiceTransaction.RecurringInfo.Active;
                                // EntityName holds the customer name for invoices and sales
                                // receipts and the vendor name for bills.
                                if (RecurInvoiceTransaction.CustomerRef.name == null) { drow["EntityName"] = ""; } else { drow["EntityName"] = RecurInvoiceTransaction.CustomerRef.name; }
                                if (RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.NumInterval != null) { drow["NumInterval"] = RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.NumInterval; }
                                if (RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.StartDate != null) { drow["StartDate"] = RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.StartDate; }
                                if (RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.NextDate != null) { drow["NextDate"] = RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.NextDate; }
                                if (RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.DayOfMonth != null) { drow["DayOfMonth"] = RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.DayOfMonth; }
                                if (RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.PreviousDate != null) { drow["PreviousDate"] = RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.PreviousDate; }
                                if (RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.IntervalType == null) { drow["IntervalType"] = ""; } else { drow["IntervalType"] = RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.IntervalType; }
                                if (RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.MaxOccurrences != null) { drow["MaxOccurrences"] = RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.MaxOccurrences; }
                                if (RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.RemindDays != null) { drow["RemindDays"] = RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.RemindDays; }
                                if (RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.WeekOfMonth != null) { drow["WeekOfMonth"] = RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.WeekOfMonth; }
                                if (RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.RemindDays != null) { drow["RemindDays"] = RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.RemindDays; }
                                if (RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.MonthOfYear != null) { drow["MonthOfYear"] = RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.MonthOfYear; }
                                if (RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.DaysBefore != null) { drow["DaysBefore"] = RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.DaysBefore; }
                                if (RecurInvoiceTransaction.RecurDataRef.Value == null) { drow["RecurDataRef"] = ""; } else { drow["RecurDataRef"] = RecurInvoiceTransaction.RecurDataRef.Value; }
                                if (RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.EndDate != null) { drow["EndDate"] = RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.EndDate; }
                                if (RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.DayOfWeek != null) { drow["DayOfWeek"] = RecurInvoiceTransaction.RecurringInfo.ScheduleInfo.DayOfWeek; }
                                // TxnType is the only column set from a literal, and it records
                                // which of the three branches filled the row.
                                drow["TxnType"] = "Invoice";
                            }
                        }
                        else if (transaction.AnyIntuitObject.ToString() == "Intuit.Ipp.Data.Bill")
                        {
                            RecurBillTransaction = (Bill)transaction.AnyIntuitObject;
                            if (RecurBillTransaction.Id != null)
                            {
                                if (RecurBillTransaction.Id == null) { drow["Id"] = ""; } else { drow["Id"] = RecurBillTransaction.Id; }
                                if (RecurBillTransaction.SyncToken == null) { drow["SyncToken"] = ""; } else { drow["SyncToken"] = RecurBillTransaction.SyncToken; }
                                if (RecurBillTransaction.RecurringInfo.Name == null) { drow["RecurTemplateName"] = ""; } else { drow["RecurTemplateName"] = RecurBillTransaction.RecurringInfo.Name; }
                                if (RecurBillTransaction.RecurringInfo.RecurType == null) { drow["RecurType"] = ""; } else { drow["RecurType"] = RecurBillTransaction.RecurringInfo.RecurType; }
                                drow["Active"] = RecurBillTransaction.RecurringInfo.Active;
                                // Bills take their entity from VendorRef instead of CustomerRef;
                                // the rest of the mapping matches the invoice branch.
                                if (RecurBillTransaction.VendorRef.name == null) { drow["EntityName"] = ""; } else { drow["EntityName"] = RecurBillTransaction.VendorRef.name; }
                                if (RecurBillTransaction.RecurringInfo.ScheduleInfo.NumInterval != null) { drow["NumInterval"] = RecurBillTransaction.RecurringInfo.ScheduleInfo.NumInterval; }
                                if (RecurBillTransaction.RecurringInfo.ScheduleInfo.StartDate != null) { drow["StartDate"] = RecurBillTransaction.RecurringInfo.ScheduleInfo.StartDate; }
                                if (RecurBillTransaction.RecurringInfo.ScheduleInfo.NextDate != null) { drow["NextDate"] = RecurBillTransaction.RecurringInfo.ScheduleInfo.NextDate; }
                                if (RecurBillTransaction.RecurringInfo.ScheduleInfo.DayOfMonth != null) { drow["DayOfMonth"] = RecurBillTransaction.RecurringInfo.ScheduleInfo.DayOfMonth; }
                                if (RecurBillTransaction.RecurringInfo.ScheduleInfo.PreviousDate != null) { drow["PreviousDate"] = RecurBillTransaction.RecurringInfo.ScheduleInfo.PreviousDate; }
                                if (RecurBillTransaction.RecurringInfo.ScheduleInfo.IntervalType == null) { drow["IntervalType"] = ""; } else { drow["IntervalType"] = RecurBillTransaction.RecurringInfo.ScheduleInfo.IntervalType; }
                                if (RecurBillTransaction.RecurringInfo.ScheduleInfo.MaxOccurrences != null) { drow["MaxOccurrences"] = RecurBillTransaction.RecurringInfo.ScheduleInfo.MaxOccurrences; }
                                if (RecurBillTransaction.RecurringInfo.ScheduleInfo.RemindDays != null) { drow["RemindDays"] = RecurBillTransaction.RecurringInfo.ScheduleInfo.RemindDays; }
                                if (RecurBillTransaction.RecurringInfo.ScheduleInfo.WeekOfMonth != null) { drow["WeekOfMonth"] = RecurBillTransaction.RecurringInfo.ScheduleInfo.WeekOfMonth; }
                                if (RecurBillTransaction.RecurringInfo.ScheduleInfo.RemindDays != null) { drow["RemindDays"] = RecurBillTransaction.RecurringInfo.ScheduleInfo.RemindDays; }
                                if (RecurBillTransaction.RecurringInfo.ScheduleInfo.MonthOfYear != null) { drow["MonthOfYear"] = RecurBillTransaction.RecurringInfo.ScheduleInfo.MonthOfYear; }
                                if (RecurBillTransaction.RecurringInfo.ScheduleInfo.DaysBefore != null) { drow["DaysBefore"] = RecurBillTransaction.RecurringInfo.ScheduleInfo.DaysBefore; }
                                if (RecurBillTransaction.RecurDataRef.Value == null) { drow["RecurDataRef"] = ""; } else { drow["RecurDataRef"] = RecurBillTransaction.RecurDataRef.Value; }
                                if (RecurBillTransaction.RecurringInfo.ScheduleInfo.EndDate != null) { drow["EndDate"] = RecurBillTransaction.RecurringInfo.ScheduleInfo.EndDate; }
                                if (RecurBillTransaction.RecurringInfo.ScheduleInfo.DayOfWeek != null) { drow["DayOfWeek"] = RecurBillTransaction.RecurringInfo.ScheduleInfo.DayOfWeek; }
                                drow["TxnType"] = "Bill";
                            }
                        }
                        else if (transaction.AnyIntuitObject.ToString() == "Intuit.Ipp.Data.SalesReceipt")
                        {
                            RecurSalesTransaction = (SalesReceipt)transaction.AnyIntuitObject;
                            if (RecurSalesTransaction.Id != null)
                            {
                                if (RecurSalesTransaction.Id == null) { drow["Id"] = ""; } else { drow["Id"] = RecurSalesTransaction.Id; }
                                if (RecurSalesTransaction.SyncToken == null) { drow["SyncToken"] = ""; } else { drow["SyncToken"] = RecurSalesTransaction.SyncToken; }
                                if (RecurSalesTransaction.RecurringInfo.Name == null) { drow["RecurTemplateName"] = ""; } else { drow["RecurTemplateName"] = RecurSalesTransaction.RecurringInfo.Name; }
                                if (RecurSalesTransaction.RecurringInfo.RecurType == null) { drow["RecurType"] = ""; } else { drow["RecurType"] = RecurSalesTransaction.RecurringInfo.RecurType; }
                                drow["Active"] = RecurSalesTransaction.RecurringInfo.Active;
                                if (RecurSalesTransaction.CustomerRef.name == null) { drow["EntityName"] = ""; } else { drow["EntityName"] = RecurSalesTransaction.CustomerRef.name; }
                                // Unlike the invoice and bill branches, the schedule values in
                                // this branch are assigned without a null test.
                                drow["NumInterval"] = RecurSalesTransaction.RecurringInfo.ScheduleInfo.NumInterval;
                                drow["StartDate"] = RecurSalesTransaction.RecurringInfo.ScheduleInfo.StartDate;
                                drow["NextDate"] = RecurSalesTransaction.RecurringInfo.ScheduleInfo.NextDate;
                                drow["DayOfMonth"] = RecurSalesTransaction.RecurringInfo.ScheduleInfo.DayOfMonth;
                                drow["PreviousDate"] = RecurSalesTransaction.RecurringInfo.ScheduleInfo.PreviousDate;
                                if (RecurSalesTransaction.RecurringInfo.ScheduleInfo.IntervalType == null) { drow["IntervalType"] = ""; } else { drow["IntervalType"] = RecurSalesTransaction.RecurringInfo.ScheduleInfo.IntervalType; }
                                drow["MaxOccurrences"] = RecurSalesTransaction.RecurringInfo.ScheduleInfo.MaxOccurrences;
                                drow["RemindDays"] = RecurSalesTransaction.RecurringInfo.ScheduleInfo.RemindDays;
                                drow["WeekOfMonth"] = RecurSalesTransaction.RecurringInfo.ScheduleInfo.WeekOfMonth;
                                drow["RemindDays"] = RecurSalesTransaction.RecurringInfo.ScheduleInfo.RemindDays;
                                drow["MonthOfYear"] = RecurSalesTransaction.RecurringInfo.ScheduleInfo.MonthOfYear;
                                drow["DaysBefore"] = RecurSalesTransaction.RecurringInfo.ScheduleInfo.DaysBefore;
                                if (RecurSalesTransaction.RecurDataRef.Value == null) { drow["RecurDataRef"] = ""; } else { drow["RecurDataRef"] = RecurSalesTransaction.RecurDataRef.Value; }
                                drow["EndDate"] = RecurSalesTransaction.RecurringInfo.ScheduleInfo.EndDate;
                                drow["DayOfWeek"] = RecurSalesTransaction.RecurringInfo.ScheduleInfo.DayOfWeek;
                                drow["TxnType"] = "SalesReceipt";
                            }
                        }
                        // Reached for every non-null AnyIntuitObject once its branch finishes
                        // without an exception.
                        dt.Rows.Add(drow);
                    }
                    catch (Exception)
                    {
                        throw;
                    }

                }
            }
            ++(k);
            // The fixed TableName is set whatever the row count; an empty input collection yields
            // a table with all 21 columns and no rows.
            dt.TableName = "RecurringTransaction";
            return dt;


        }


        /// <summary>
        /// Method used to generate reports in datatable
        /// </summary>
        /// <param name="ReportData"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="ReportName"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<System.Data.DataTable> CreateOnlineReportDatatable(System.Data.DataTable ReportData, string from, string to, string ReportName)
        {
            // The table starts with no columns; PrintReportToDatatable adds them from the report's
            // own column titles.
            DataTable dt = new DataTable();
            System.Collections.Generic.List<string> columndata = new System.Collections.Generic.List<string>();
            string columns = string.Empty;
            string is_multicurrency = string.Empty;
            // The context is obtained with a null argument, and responses are switched to JSON
            // before the ReportService is built from that context.
            Intuit.Ipp.Core.ServiceContext serviceContext = await CommonUtilities.GetQBOServiceContext(null);
            serviceContext.IppConfiguration.Message.Response.SerializationFormat = Intuit.Ipp.Core.Configuration.SerializationFormat.Json;
            Intuit.Ipp.ReportService.ReportService service = new Intuit.Ipp.ReportService.ReportService(serviceContext);
            // Every report is requested on the accrual basis.
            service.accounting_method = "Accrual";
            // from and to are parsed by Convert.ToDateTime under the current culture and sent as
            // year-month-day with zero padding; an unparsable string throws FormatException before
            // any report is run.
            service.start_date = System.Convert.ToDateTime(from).ToString("yyyy-MM-dd");
            service.end_date = System.Convert.ToDateTime(to).ToString("yyyy-MM-dd");
            var compiisMulticurrencyInfo = new Intuit.Ipp.QueryFilter.QueryService<Intuit.Ipp.Data.Preferences>(serviceContext);
            // The Preferences query is a separate service call made before the report is
            // requested.
            var isMulticurrencyInfo = new ReadOnlyCollection<Intuit.Ipp.Data.Preferences>(compiisMulticurrencyInfo.ExecuteIdsQuery("select * from Preferences", Intuit.Ipp.QueryFilter.QueryOperationType.query));
            // When several Preferences come back the last one decides, and when none come back
            // is_multicurrency stays empty, so the non-multicurrency branch runs.
            foreach (var prefer in isMulticurrencyInfo)
            {
                is_multicurrency = prefer.CurrencyPrefs.MultiCurrencyEnabled.ToString();
            }
            // A case-insensitive test: a value that prints as "True" lowers to "true" and selects
            // the home-currency column set.
            if (is_multicurrency.ToLower().CompareTo("true") == 0)
            {
                // Any failure while fetching or flattening is passed on to the caller.
                try
                {
                    Intuit.Ipp.Data.Report reportdata;
                    // The name "TrailBalance" is sent as the report "TrialBalance"; every other
                    // name except GeneralLedger is passed through unchanged.
                    if (ReportName == "TrailBalance")
                    {
                        reportdata = service.ExecuteReport("TrialBalance");
                    }
                    else if (ReportName == "GeneralLedger")
                    {
                        // With multicurrency enabled, the list uses the home-currency amount
                        // columns; the other branch uses plain amount columns in the same
                        // positions.
                        columndata.Add("txn_type");
                        columndata.Add("doc_num");
                        columndata.Add("tx_date");
                        columndata.Add("memo");
                        columndata.Add("subt_nat_home_amount");
                        columndata.Add("account_name");
                        columndata.Add("account_num");
                        columndata.Add("split_acc");
                        columndata.Add("tax_code");
                        columndata.Add("tax_amount");
                        columndata.Add("debt_home_amt");
                        columndata.Add("credit_home_amt");
                        // Joined into one comma-separated value of twelve names, starting
                        // "txn_type,doc_num,tx_date"; service.columns is set only for
                        // GeneralLedger.
                        columns = string.Join(",", columndata);
                        service.columns = columns;
                        reportdata = service.ExecuteReport(ReportName);
                    }
                    else
                    {
                        reportdata = service.ExecuteReport(ReportName);
                    }
                    // The returned row is ignored; the filled dt is the result.
                    PrintReportToDatatable(ReportName, reportdata, dt);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            else
            {
                // Same flow as the multicurrency branch; only the GeneralLedger amount column
                // names differ.
                try
                {
                    Intuit.Ipp.Data.Report reportdata;
                    if (ReportName == "TrailBalance")
                    {
                        reportdata = service.ExecuteReport("TrialBalance");
                    }
                    else if (ReportName == "GeneralLedger")
                    {
                        columndata.Add("txn_type");
                        columndata.Add("doc_num");
                        columndata.Add("tx_date");
                        columndata.Add("memo");
                        // subt_nat_amount, debt_amt and credit_amt take the places of the
                        // home-currency names used when multicurrency is enabled.
                        columndata.Add("subt_nat_amount");
                        columndata.Add("account_name");
                        columndata.Add("account_num");
                        columndata.Add("split_acc");
                        columndata.Add("tax_code");
                        columndata.Add("tax_amount");
                        columndata.Add("debt_amt");
                        columndata.Add("credit_amt");
                        columns = string.Join(",", columndata);
                        service.columns = columns;
                        reportdata = service.ExecuteReport(ReportName);
                    }
                    else
                    {
                        reportdata = service.ExecuteReport(ReportName);
                    }
                    PrintReportToDatatable(ReportName, reportdata, dt);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            // The table is named after ReportName as passed in.
            dt.TableName = ReportName;
            // An exception from the preference query, the report call or the flattening
            // propagates, and in that case no table is returned.
            return dt;

        }


        /// <summary>
        /// Print Report To Datatable
        /// </summary>
        /// <param name="ReportName"></param>
        /// <param name="reportdata"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        private static System.Data.DataRow PrintReportToDatatable(string ReportName, Intuit.Ipp.Data.Report reportdata, DataTable dt)
        {
            System.Data.DataRow dr;
            // GeneralLedger takes only the first 11 column titles, indexes 0 to 10, from the
            // twelve-name request, so the report must return at least 11 columns or this throws
            // IndexOutOfRangeException.
            if (ReportName == "GeneralLedger")
            {
                // Columns.Add with a title creates a string column; an empty title gets a default
                // name such as Column1, and a repeated title throws DuplicateNameException.
                dt.Columns.Add(reportdata.Columns[0].ColTitle);
                dt.Columns.Add(reportdata.Columns[1].ColTitle);
                dt.Columns.Add(reportdata.Columns[2].ColTitle);
                dt.Columns.Add(reportdata.Columns[3].ColTitle);
                dt.Columns.Add(reportdata.Columns[4].ColTitle);
                dt.Columns.Add(reportdata.Columns[5].ColTitle);
                dt.Columns.Add(reportdata.Columns[6].ColTitle);
                dt.Columns.Add(reportdata.Columns[7].ColTitle);
                dt.Columns.Add(reportdata.Columns[8].ColTitle);
                dt.Columns.Add(reportdata.Columns[9].ColTitle);
                dt.Columns.Add(reportdata.Columns[10].ColTitle);
            }
            else
            {
                // Other reports get one column per report column, in report order, so cell
                // positions below map directly onto these columns.
                for (int col = 0; col < reportdata.Columns.Length; col++)
                {
                    dt.Columns.Add(reportdata.Columns[col].ColTitle);
                }
            }
            // If the report has no rows, this detached row is returned and never added, leaving dt
            // with columns only.
            dr = dt.NewRow();

            // Only the top level is walked here; nested groups are handed to PrintRows.
            for (int i = 0; i < reportdata.Rows.Length; i++)
            {
                dr = dt.NewRow();
                Intuit.Ipp.Data.Row row = reportdata.Rows[i];

                var headerRow = GetRowProperty<Intuit.Ipp.Data.Header>(row, Intuit.Ipp.Data.ItemsChoiceType1.Header);

                var rowsnew = GetRowProperty<Intuit.Ipp.Data.Rows>(row, Intuit.Ipp.Data.ItemsChoiceType1.Rows);
                var rows = GetRowProperty<Intuit.Ipp.Data.Rows>(row, Intuit.Ipp.Data.ItemsChoiceType1.Rows);
                // A row may carry ColData, nested Rows and a Summary. Each part is tested for null
                // and handled in that order, and each later part that is present replaces dr.
                Intuit.Ipp.Data.ColData[] coldata = GetRowProperty<Intuit.Ipp.Data.ColData[]>(row, Intuit.Ipp.Data.ItemsChoiceType1.ColData);
                if (coldata != null)
                {
                    dr = dt.NewRow();
                    // For reports other than GeneralLedger, every cell goes to the column at the
                    // same position, so coldata must not be longer than the column count.
                    for (int x = 0; x < coldata.Length; x++)
                    {
                        if (x == 0)
                        {
                            if (ReportName == "GeneralLedger")
                            {
                                try
                                {
                                    // DateTime.Parse uses the current culture, and a value that
                                    // parses is rewritten day first, with the '/' in the format
                                    // replaced by the culture's date separator. Any parse failure,
                                    // including a null or empty value, falls back to the raw text.
                                    DateTime dtime = DateTime.Parse(coldata[0].value);
                                    dr[0] = dtime.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    dr[0] = coldata[0].value;
                                }
                                // Cells 1 to 10 are copied by fixed position, so a GeneralLedger
                                // data row must have at least 11 cells.
                                dr[1] = coldata[1].value;
                                dr[2] = coldata[2].value;
                                dr[3] = coldata[3].value;
                                string amount = coldata[4].value;
                                // A three-character amount gets a leading zero, so ".50" becomes
                                // "0.50"; values of other lengths pass unchanged, and a null value
                                // throws here.
                                if (amount.Length == 3)
                                {
                                    amount = "0" + amount;
                                }
                                dr[4] = amount;
                                dr[5] = coldata[5].value;
                                dr[6] = coldata[6].value;
                                dr[7] = coldata[7].value;
                                dr[8] = coldata[8].value;
                                dr[9] = coldata[9].value;
                                dr[10] = coldata[10].value;
                                // All 11 cells are written at x == 0, so the break ends the loop
                                // and any twelfth cell is ignored.
                                break;
                            }
                            else
                            {
                                // Same as the else branch; the x == 0 split matters only for
                                // GeneralLedger.
                                dr[x] = coldata[x].value;
                            }
                        }
                        else
                        {
                            dr[x] = coldata[x].value;
                        }
                    }
                }
                var recrow = GetRowProperty<Intuit.Ipp.Data.Rows>(row, Intuit.Ipp.Data.ItemsChoiceType1.Rows);
                if (recrow != null)
                {
                    // PrintRows adds the nested data rows itself. Its return value replaces dr and
                    // is added at the end of this iteration unless a summary replaces it or it is
                    // already in dt.
                    dr = PrintRows(ReportName, recrow.Row, dt);
                }
                var summary = GetRowProperty<Intuit.Ipp.Data.Summary>(row, Intuit.Ipp.Data.ItemsChoiceType1.Summary);
                if (summary != null)
                {
                    if (summary.ColData != null)
                    {
                        dr = dt.NewRow();
                        for (int x = 0; x < summary.ColData.Length; x++)
                        {
                            // For GeneralLedger, x == 0 takes the else branch and writes cell 0,
                            // then x == 1 writes cell 0 again and breaks, so only the first column
                            // is filled. A 12-cell summary therefore yields one filled cell and 10
                            // DBNull cells.
                            if (x == 1)
                            {
                                if (ReportName == "GeneralLedger")
                                {
                                    dr[0] = summary.ColData[0].value;
                                    break;
                                }
                                else
                                {
                                    // Other reports copy every summary cell to the column at the
                                    // same position.
                                    dr[x] = summary.ColData[x].value;
                                }
                            }
                            else
                            {
                                dr[x] = summary.ColData[x].value;
                            }
                        }
                    }
                }
                // Each top-level report row adds one row here unless that row is already in dt.
                // That row is the summary row when one exists, and otherwise the data row or the
                // row returned by PrintRows. A top-level row with no ColData, Rows or Summary
                // still adds an empty row.
                if (dr.RowState == DataRowState.Detached)
                {
                    dt.Rows.Add(dr);
                }
            }
            // Returns the last row built. After at least one iteration that row is already
            // attached; the caller ignores it.
            return dr;
        }

        /// <summary>
        /// Walks one level of nested report rows, adds data rows straight to dt and recurses into
        /// deeper groups. It returns the row built for the last child, which may be detached, and
        /// PrintReportToDatatable adds that row if it is still detached and no top-level summary
        /// replaces it.
        /// </summary>
        private static System.Data.DataRow PrintRows(string ReportName, Intuit.Ipp.Data.Row[] rows, DataTable dt)
        {
            //write data row
            System.Data.DataRow dr;
            // With null or empty rows, this empty detached row is returned, and the caller then
            // adds it unless a summary replaces it.
            dr = dt.NewRow();
            if (rows != null)
            {
                for (int j = 0; j < rows.Length; j++)
                {
                    dr = dt.NewRow();
                    Intuit.Ipp.Data.Row row = rows[j];
                    var headerRow = GetRowProperty<Intuit.Ipp.Data.Header>(row, Intuit.Ipp.Data.ItemsChoiceType1.Header);

                    // A header row is built but not added here. It reaches dt only as the return
                    // value, when this is the last child and that child has neither ColData nor a
                    // Summary.
                    if (headerRow != null)
                    {
                        if (headerRow.ColData != null)
                        {
                            dr = dt.NewRow();
                            for (int i = 0; i < headerRow.ColData.Length; i++)
                            {
                                dr[i] = headerRow.ColData[i].value;
                            }
                        }
                    }
                    // A data row replaces any header row built above.
                    var coldata = GetRowProperty<Intuit.Ipp.Data.ColData[]>(row, Intuit.Ipp.Data.ItemsChoiceType1.ColData);
                    if (coldata != null)
                    {
                        dr = dt.NewRow();
                        // Cells are copied as in PrintReportToDatatable: GeneralLedger fills 11
                        // fixed positions, with the date reformatted and the amount padded, and
                        // other reports copy cell by cell.
                        for (int k = 0; k < coldata.Length; k++)
                        {
                            if (k == 0)
                            {
                                if (ReportName == "GeneralLedger")
                                {
                                    try
                                    {
                                        // Same parse-or-keep rule as at the top level, using the
                                        // current culture.
                                        DateTime dtime = DateTime.Parse(coldata[0].value);
                                        dr[0] = dtime.ToString("dd/MM/yyyy");
                                    }
                                    catch
                                    {
                                        dr[0] = coldata[0].value;
                                    }
                                    dr[1] = coldata[1].value;
                                    dr[2] = coldata[2].value;
                                    dr[3] = coldata[3].value;
                                    string amount = coldata[4].value;
                                    // Same padding as at the top level: a three-character amount
                                    // gains a leading zero.
                                    if (amount.Length == 3)
                                    {
                                        amount = "0" + amount;
                                    }
                                    dr[4] = amount;
                                    dr[5] = coldata[5].value;
                                    dr[6] = coldata[6].value;
                                    dr[7] = coldata[7].value;
                                    dr[8] = coldata[8].value;
                                    dr[9] = coldata[9].value;
                                    dr[10] = coldata[10].value;
                                    break;
                                }
                                else
                                {
                                    dr[k] = coldata[k].value;
                                }
                            }
                            else
                            {
                                dr[k] = coldata[k].value;
                            }
                        }
                        // Data rows are added at once, before their nested groups, so the table
                        // keeps the report's reading order.
                        dt.Rows.Add(dr);

                    }
                    var recrow = GetRowProperty<Intuit.Ipp.Data.Rows>(row, Intuit.Ipp.Data.ItemsChoiceType1.Rows);
                    if (recrow != null)
                    {
                        // The row returned by the nested call is discarded, so only data rows from
                        // deeper levels reach dt; their header and summary rows do not.
                        PrintRows(ReportName, recrow.Row, dt);
                    }
                    // A summary replaces dr but is not added here; like the header, it reaches dt
                    // only as the return value for the last child.
                    var summary = GetRowProperty<Intuit.Ipp.Data.Summary>(row, Intuit.Ipp.Data.ItemsChoiceType1.Summary);
                    if (summary != null)
                    {
                        if (summary.ColData != null)
                        {
                            dr = dt.NewRow();
                            for (int s = 0; s < summary.ColData.Length; s++)
                            {
                                // For GeneralLedger the break at s == 0 leaves only the first
                                // column filled.
                                if (ReportName == "GeneralLedger")
                                {
                                    dr[0] = summary.ColData[0].value;
                                    break;
                                }
                                else
                                {
                                    dr[s] = summary.ColData[s].value;
                                }
                            }
                        }
                    }
                }
            }
            // dr is rebuilt for every child, so the returned row comes from the last child only.
            return dr;
        }
    }
}
