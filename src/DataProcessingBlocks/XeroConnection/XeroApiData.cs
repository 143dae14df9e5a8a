/*
 * Fetches accounting and payroll records from the Xero API and returns them as the SDK's model
 * collections. Every public method is static and starts the same way: it builds a
 * XeroConnectionInfo, awaits GetXeroConnectionDetailsFromXml, and returns null when that yields no
 * details. Otherwise it passes the stored access token and tenant ID to a new Xero API client.
 * Invoices and bank transactions each come from a single list request. The payroll methods for
 * Australia, New Zealand and the United Kingdom first list records and then request each one by ID
 * for its full detail, and each of them catches any error, shows it in a message box and returns
 * the collection built so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xero.NetStandard.OAuth2.Model.Accounting;
using System.Threading.Tasks;
using Xero.NetStandard.OAuth2.Api;
using System.Windows.Forms;

namespace DataProcessingBlocks.XeroConnection
{
    /// <summary>
    /// Holds no state, so each call reads the connection details again and picks up whatever token
    /// is stored at that moment.
    /// </summary>
    public class XeroApiData
    {

        /// <summary>
        /// Returns the invoices from one GetInvoicesAsync call. There is no catch here, so a failed
        /// request faults the returned task and the caller has to handle it.
        /// </summary>
        public static async Task<Invoices> InvoiceList()
        {
            DataProcessingBlocks.XeroConnection.XeroConnectionInfo xeroConnectionInfo = new DataProcessingBlocks.XeroConnection.XeroConnectionInfo();
            XeroConnectionDetails xeroConnectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
            // A null result ends the method with a null return rather than an empty Invoices
            // object, so callers must check for null before reading the list.
            if (xeroConnectionDetails == null) return null;
            // A new AccountingApi client is created for each call and given only the stored access
            // token and tenant ID.
            var InvoiceTransaction = new AccountingApi().GetInvoicesAsync(xeroConnectionDetails.AccessToken,
                                                                     xeroConnectionDetails.TenantID);
            // Wait blocks this thread until the request finishes. If the request failed, Wait
            // throws an AggregateException wrapping the API error, and that exception escapes to
            // the caller.
            InvoiceTransaction.Wait();
            // The task has already completed after Wait, so reading Result returns at once.
            return InvoiceTransaction.Result;
        }
        /// <summary>
        /// Follows the same flow as InvoiceList but returns bank transactions from
        /// GetBankTransactionsAsync. Failures here also propagate to the caller.
        /// </summary>
        public static async Task<BankTransactions> BankTransactionsList()
        {
            DataProcessingBlocks.XeroConnection.XeroConnectionInfo xeroConnectionInfo = new DataProcessingBlocks.XeroConnection.XeroConnectionInfo();
            XeroConnectionDetails xeroConnectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
            if (xeroConnectionDetails == null) return null;
            var BankTransactions = new AccountingApi().GetBankTransactionsAsync(xeroConnectionDetails.AccessToken,
                                                                                xeroConnectionDetails.TenantID);
            BankTransactions.Wait();
            return BankTransactions.Result;
        }
        /// <summary>
        /// Builds a list of detailed Australian payroll employees. One request lists the employees,
        /// then one GetEmployeeAsync request per listed EmployeeID fetches that employee's record,
        /// so 5 employees cost 6 requests, run one after another.
        /// </summary>
        public static async Task<Xero.NetStandard.OAuth2.Model.PayrollAu.Employees> EmployeesAUTransactionsList()
        {
            Xero.NetStandard.OAuth2.Model.PayrollAu.Employees EmployeeTransaction = new Xero.NetStandard.OAuth2.Model.PayrollAu.Employees();

            Xero.NetStandard.OAuth2.Model.PayrollAu.Employees employees = new Xero.NetStandard.OAuth2.Model.PayrollAu.Employees();
            // The list is assigned before the try block. Even when an error stops the loop, the
            // returned object then holds a non-null list containing the employees fetched up to
            // that point.
            employees._Employees = new List<Xero.NetStandard.OAuth2.Model.PayrollAu.Employee>();
            try
            {
                DataProcessingBlocks.XeroConnection.XeroConnectionInfo xeroConnectionInfo = new DataProcessingBlocks.XeroConnection.XeroConnectionInfo();
                XeroConnectionDetails xeroConnectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();

                // Here null is returned, not the empty collection built above. Only the catch path
                // returns the collection.
                if (xeroConnectionDetails == null) return null;
                // PayrollAuApi is the Australian payroll client. The NZ and UK methods below use
                // PayrollNzApi and PayrollUkApi with the same call pattern.
                var EmployeeTransactions = new PayrollAuApi().GetEmployeesAsync(xeroConnectionDetails.AccessToken,
                                                                                xeroConnectionDetails.TenantID);
                EmployeeTransactions.Wait();
                // The summary entries are read only for their EmployeeID. The records returned to
                // the caller come from the per-employee requests.
                foreach (var tim in EmployeeTransactions.Result._Employees)
                {
                    // EmployeeID is nullable, and Value throws if an entry has none. That
                    // exception, like any failed request, jumps to the catch and ends the loop.
                    var getSingleEmployeeList = new PayrollAuApi().GetEmployeeAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, tim.EmployeeID.Value);
                    getSingleEmployeeList.Wait();
                    var singleEmployeeobj = getSingleEmployeeList.Result;
                    // The AU single-employee response is itself a collection, so its first entry
                    // is taken. FirstOrDefault adds null to the list if that collection is empty.
                    employees._Employees.Add(singleEmployeeobj._Employees.FirstOrDefault());
                }

            }
            catch (Exception ex)
            {
                // The error is shown and not rethrown, so the method still completes and returns
                // the partial list. A failure on the first listing request returns an empty list.
                MessageBox.Show(ex.Message);
            }
            return employees;
        }
        /// <summary>
        /// New Zealand version of the employee flow: one request lists the employees, then
        /// GetEmployeeAsync is called once per EmployeeID.
        /// </summary>
        public static async Task<Xero.NetStandard.OAuth2.Model.PayrollNz.Employees> EmployeesNZTransactionsList()
        {
            Xero.NetStandard.OAuth2.Model.PayrollNz.Employees EmployeeTransaction = new Xero.NetStandard.OAuth2.Model.PayrollNz.Employees();

            Xero.NetStandard.OAuth2.Model.PayrollNz.Employees employees = new Xero.NetStandard.OAuth2.Model.PayrollNz.Employees();
            employees._Employees = new List<Xero.NetStandard.OAuth2.Model.PayrollNz.Employee>();
            try
            {
                DataProcessingBlocks.XeroConnection.XeroConnectionInfo xeroConnectionInfo = new DataProcessingBlocks.XeroConnection.XeroConnectionInfo();
                XeroConnectionDetails xeroConnectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();

                if (xeroConnectionDetails == null) return null;
                var EmployeeTransactions = new PayrollNzApi().GetEmployeesAsync(xeroConnectionDetails.AccessToken,
                                                                                xeroConnectionDetails.TenantID);
                EmployeeTransactions.Wait();
                foreach (var tim in EmployeeTransactions.Result._Employees)
                {
                    var getSingleEmployeeList = new PayrollNzApi().GetEmployeeAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, tim.EmployeeID.Value);
                    getSingleEmployeeList.Wait();
                    var singleEmployeeobj = getSingleEmployeeList.Result;
                    // Unlike the AU response, the NZ single-employee response carries one Employee
                    // property, which is added directly.
                    employees._Employees.Add(singleEmployeeobj.Employee);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return employees;
        }
        /// <summary>
        /// United Kingdom version of the same list-then-detail employee flow, using PayrollUkApi.
        /// </summary>
        public static async Task<Xero.NetStandard.OAuth2.Model.PayrollUk.Employees> EmployeesUKTransactionsList()
        {
            Xero.NetStandard.OAuth2.Model.PayrollUk.Employees EmployeeTransaction = new Xero.NetStandard.OAuth2.Model.PayrollUk.Employees();

            Xero.NetStandard.OAuth2.Model.PayrollUk.Employees employees = new Xero.NetStandard.OAuth2.Model.PayrollUk.Employees();
            employees._Employees = new List<Xero.NetStandard.OAuth2.Model.PayrollUk.Employee>();
            try
            {
                DataProcessingBlocks.XeroConnection.XeroConnectionInfo xeroConnectionInfo = new DataProcessingBlocks.XeroConnection.XeroConnectionInfo();
                XeroConnectionDetails xeroConnectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();

                if (xeroConnectionDetails == null) return null;
                var EmployeeTransactions = new PayrollUkApi().GetEmployeesAsync(xeroConnectionDetails.AccessToken,
                                                                                xeroConnectionDetails.TenantID);
                EmployeeTransactions.Wait();
                foreach (var tim in EmployeeTransactions.Result._Employees)
                {
                    var getSingleEmployeeList = new PayrollUkApi().GetEmployeeAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, tim.EmployeeID.Value);
                    getSingleEmployeeList.Wait();
                    var singleEmployeeobj = getSingleEmployeeList.Result;
                    // The UK response also exposes a single Employee, which is added as it comes.
                    employees._Employees.Add(singleEmployeeobj.Employee);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return employees;
        }

        /// <summary>
        /// Collects detailed Australian timesheets. GetTimesheetsAsync lists them, then
        /// GetTimesheetAsync is called once per TimesheetID, and the Timesheet from each response
        /// is added.
        /// </summary>
        public static async Task<Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheets> TimeSheetsAUTransactionsList()
        {
            Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheets TimeSheetTransaction = new Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheets();

            Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheets timesheets = new Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheets();
            // The list is set before the try block so that a failure partway through still returns
            // the timesheets fetched before it.
            timesheets._Timesheets = new List<Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheet>();
            try
            {
                DataProcessingBlocks.XeroConnection.XeroConnectionInfo xeroConnectionInfo = new DataProcessingBlocks.XeroConnection.XeroConnectionInfo();
                XeroConnectionDetails xeroConnectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                if (xeroConnectionDetails == null) return null;

                var TimeSheetTransactions = new PayrollAuApi().GetTimesheetsAsync(xeroConnectionDetails.AccessToken,
                                                                                xeroConnectionDetails.TenantID);
                TimeSheetTransactions.Wait();
                // Only TimesheetID is read from each summary entry. An entry with a null ID makes
                // Value throw, which ends the loop in the catch.
                foreach (var tim in TimeSheetTransactions.Result._Timesheets)
                {
                    var getSingletimesheetList = new PayrollAuApi().GetTimesheetAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, tim.TimesheetID.Value);
                    getSingletimesheetList.Wait();
                    var singleTimesheeObj = getSingletimesheetList.Result;
                    timesheets._Timesheets.Add(singleTimesheeObj.Timesheet);
                }

            }
            catch (Exception ex)
            {
                // Errors are shown and swallowed, so the caller receives the timesheets gathered
                // so far.
                MessageBox.Show(ex.Message);
            }
            return timesheets;
        }
        /// <summary>
        /// New Zealand version of the timesheet flow: one listing request, then one
        /// GetTimesheetAsync request per TimesheetID through PayrollNzApi.
        /// </summary>
        public static async Task<Xero.NetStandard.OAuth2.Model.PayrollNz.Timesheets> TimesheetsNZTransactionsList()
        {
            Xero.NetStandard.OAuth2.Model.PayrollNz.Timesheets TimeSheetTransaction = new Xero.NetStandard.OAuth2.Model.PayrollNz.Timesheets();

            Xero.NetStandard.OAuth2.Model.PayrollNz.Timesheets timesheets = new Xero.NetStandard.OAuth2.Model.PayrollNz.Timesheets();
            timesheets._Timesheets = new List<Xero.NetStandard.OAuth2.Model.PayrollNz.Timesheet>();
            try
            {
                DataProcessingBlocks.XeroConnection.XeroConnectionInfo xeroConnectionInfo = new DataProcessingBlocks.XeroConnection.XeroConnectionInfo();
                XeroConnectionDetails xeroConnectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                if (xeroConnectionDetails == null) return null;

                var TimeSheetTransactions = new PayrollNzApi().GetTimesheetsAsync(xeroConnectionDetails.AccessToken,
                                                                                xeroConnectionDetails.TenantID);
                TimeSheetTransactions.Wait();
                foreach (var tim in TimeSheetTransactions.Result._Timesheets)
                {
                    var getSingletimesheetList = new PayrollNzApi().GetTimesheetAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, tim.TimesheetID.Value);
                    getSingletimesheetList.Wait();
                    var singleTimesheeObj = getSingletimesheetList.Result;
                    // The NZ detail response exposes a single Timesheet, which is appended as it
                    // comes.
                    timesheets._Timesheets.Add(singleTimesheeObj.Timesheet);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return timesheets;
        }
        /// <summary>
        /// United Kingdom version of the timesheet flow, using PayrollUkApi for both the listing
        /// and the per-timesheet requests.
        /// </summary>
        public static async Task<Xero.NetStandard.OAuth2.Model.PayrollUk.Timesheets> TimesheetsUKTransactionsList()
        {
            Xero.NetStandard.OAuth2.Model.PayrollUk.Timesheets TimeSheetTransaction = new Xero.NetStandard.OAuth2.Model.PayrollUk.Timesheets();

            Xero.NetStandard.OAuth2.Model.PayrollUk.Timesheets timesheets = new Xero.NetStandard.OAuth2.Model.PayrollUk.Timesheets();
            timesheets._Timesheets = new List<Xero.NetStandard.OAuth2.Model.PayrollUk.Timesheet>();
            try
            {
                DataProcessingBlocks.XeroConnection.XeroConnectionInfo xeroConnectionInfo = new DataProcessingBlocks.XeroConnection.XeroConnectionInfo();
                XeroConnectionDetails xeroConnectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                if (xeroConnectionDetails == null) return null;

                var TimeSheetTransactions = new PayrollUkApi().GetTimesheetsAsync(xeroConnectionDetails.AccessToken,
                                                                                xeroConnectionDetails.TenantID);
                TimeSheetTransactions.Wait();
                foreach (var tim in TimeSheetTransactions.Result._Timesheets)
                {
                    var getSingletimesheetList = new PayrollUkApi().GetTimesheetAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, tim.TimesheetID.Value);
                    getSingletimesheetList.Wait();
                    var singleTimesheeObj = getSingletimesheetList.Result;
                    // Each UK detail response also carries one Timesheet, added in listing order.
                    timesheets._Timesheets.Add(singleTimesheeObj.Timesheet);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return timesheets;
        }

        /// <summary>
        /// Returns the Australian timesheet list exactly as GetTimesheetsAsync delivers it. Unlike
        /// TimeSheetsAUTransactionsList, it makes no per-timesheet detail requests.
        /// </summary>
        public static async Task<Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheets> TimesheetList()
        {

            // Starts as an empty Timesheets object, so on error the caller receives that empty
            // object rather than null.
            Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheets TimeSheetTransaction = new Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheets();
            try
            {
                DataProcessingBlocks.XeroConnection.XeroConnectionInfo xeroConnectionInfo = new DataProcessingBlocks.XeroConnection.XeroConnectionInfo();
                XeroConnectionDetails xeroConnectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                if (xeroConnectionDetails == null) return null;

                var TimeSheetTransactions = new PayrollAuApi().GetTimesheetsAsync(xeroConnectionDetails.AccessToken,
                                                                                  xeroConnectionDetails.TenantID);
                TimeSheetTransactions.Wait();
                TimeSheetTransaction = TimeSheetTransactions.Result;
            }
            catch (Exception ex)
            {
                // Wait wraps request failures in an AggregateException, so the message shown is
                // taken from the exception it wraps rather than from the wrapper.
                MessageBox.Show(ex.InnerException.Message);
            }
            return TimeSheetTransaction;
        }
        /// <summary>
        /// Gathers Australian payslips at three levels. GetPayRunsAsync lists pay runs,
        /// GetPayRunAsync fetches each pay run by PayRunID, and GetPayslipAsync fetches each
        /// payslip that has a PayslipID. For 2 pay runs holding 3 and 2 payslips, that is 1 + 2 + 5
        /// = 8 requests, made one at a time.
        /// </summary>
        public static async Task<Xero.NetStandard.OAuth2.Model.PayrollAu.Payslips> PayslipsAUTransactionsList()
        {
            Xero.NetStandard.OAuth2.Model.PayrollAu.PayslipObject PayslipTransactions = new Xero.NetStandard.OAuth2.Model.PayrollAu.PayslipObject();
            Xero.NetStandard.OAuth2.Model.PayrollAu.PayRuns PayRuns = new Xero.NetStandard.OAuth2.Model.PayrollAu.PayRuns();
            Xero.NetStandard.OAuth2.Model.PayrollAu.PayRuns PayRunsTransactions = new Xero.NetStandard.OAuth2.Model.PayrollAu.PayRuns();
            Xero.NetStandard.OAuth2.Model.PayrollAu.Payslips payslips = new Xero.NetStandard.OAuth2.Model.PayrollAu.Payslips();
            // Only this collection is returned. Its list is created up front so that a failure
            // partway through returns the payslips fetched until then.
            payslips._Payslips = new List<Xero.NetStandard.OAuth2.Model.PayrollAu.Payslip>();
            try
            {
                DataProcessingBlocks.XeroConnection.XeroConnectionInfo xeroConnectionInfo = new DataProcessingBlocks.XeroConnection.XeroConnectionInfo();
                XeroConnectionDetails xeroConnectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();

                if (xeroConnectionDetails == null) return null;
                var PayRunsTransaction = new PayrollAuApi().GetPayRunsAsync(xeroConnectionDetails.AccessToken,
                                                                                xeroConnectionDetails.TenantID);
                PayRunsTransaction.Wait();
                // The summary pay runs supply only PayRunID. Their payslip lists are read from the
                // detailed response instead.
                foreach (var pr in PayRunsTransaction.Result._PayRuns)
                {
                    var getpayrunstansaction = new PayrollAuApi().GetPayRunAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, pr.PayRunID.Value);
                    getpayrunstansaction.Wait();
                    var getpayRunTransaction = getpayrunstansaction.Result;
                    // The AU pay-run response wraps its result in a _PayRuns collection, so each
                    // pay run in it is walked and its Payslips list read.
                    foreach (var singlepayrun in getpayRunTransaction._PayRuns)
                    {

                        foreach (var singlepayslip in singlepayrun.Payslips)
                        {
                            // Entries without a PayslipID are skipped rather than requested, so
                            // they do not appear in the result.
                            if (singlepayslip.PayslipID != null)
                            {
                                var getsinglepayslipTransactions = new PayrollAuApi().GetPayslipAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, singlepayslip.PayslipID.Value);
                                getsinglepayslipTransactions.Wait();
                                var getsinglepayslipTransaction = getsinglepayslipTransactions.Result;
                                // Only the Payslip from each response is kept. Payslips are
                                // appended in pay-run order, then in the order they are listed
                                // within each run.
                                payslips._Payslips.Add(getsinglepayslipTransaction.Payslip);


                            }
                        }

                    }

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return payslips;
        }
        /// <summary>
        /// Gathers New Zealand payslips at the same three levels as the AU method. Here the pay-run
        /// response exposes a single PayRun whose PaySlips list is walked directly, and payslips
        /// are fetched with GetPaySlipAsync.
        /// </summary>
        public static async Task<Xero.NetStandard.OAuth2.Model.PayrollNz.PaySlips> PayslipsNZTransactionsList()
        {
            Xero.NetStandard.OAuth2.Model.PayrollNz.PaySlipObject PayslipTransactions = new Xero.NetStandard.OAuth2.Model.PayrollNz.PaySlipObject();
            Xero.NetStandard.OAuth2.Model.PayrollNz.PayRuns PayRuns = new Xero.NetStandard.OAuth2.Model.PayrollNz.PayRuns();
            Xero.NetStandard.OAuth2.Model.PayrollNz.PayRunObject PayRunsTransactions = new Xero.NetStandard.OAuth2.Model.PayrollNz.PayRunObject();
            Xero.NetStandard.OAuth2.Model.PayrollNz.PaySlips payslips = new Xero.NetStandard.OAuth2.Model.PayrollNz.PaySlips();
            payslips._PaySlips = new List<Xero.NetStandard.OAuth2.Model.PayrollNz.PaySlip>();
            try
            {
                DataProcessingBlocks.XeroConnection.XeroConnectionInfo xeroConnectionInfo = new DataProcessingBlocks.XeroConnection.XeroConnectionInfo();
                XeroConnectionDetails xeroConnectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();

                if (xeroConnectionDetails == null) return null;
                var PayRunsTransaction = new PayrollNzApi().GetPayRunsAsync(xeroConnectionDetails.AccessToken,
                                                                                xeroConnectionDetails.TenantID);
                PayRunsTransaction.Wait();
                foreach (var pr in PayRunsTransaction.Result._PayRuns)
                {
                    var getpayrunstansaction = new PayrollNzApi().GetPayRunAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, pr.PayRunID.Value);
                    getpayrunstansaction.Wait();
                    var getpayRunTransaction = getpayrunstansaction.Result;
                    // Each entry held in singlepayrun is a payslip summary from PayRun.PaySlips;
                    // only its PaySlipID is used.
                    foreach (var singlepayrun in getpayRunTransaction.PayRun.PaySlips)
                    {

                        // Entries without a PaySlipID are skipped, so the result can hold fewer
                        // payslips than the pay runs list.
                        if (singlepayrun.PaySlipID != null)
                        {
                            var getsinglepayslipTransactions = new PayrollNzApi().GetPaySlipAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, singlepayrun.PaySlipID.Value);
                            getsinglepayslipTransactions.Wait();
                            var getsinglepayslipTransaction = getsinglepayslipTransactions.Result;
                            // The PaySlip from each detail response is appended; the list property
                            // on this NZ type is _PaySlips.
                            payslips._PaySlips.Add(getsinglepayslipTransaction.PaySlip);


                        }


                    }

                }

            }
            catch (Exception ex)
            {
                // As in the other payroll methods, the error is shown, and the payslips fetched
                // before it are returned below.
                MessageBox.Show(ex.Message);
            }
            return payslips;
        }
        /// <summary>
        /// United Kingdom version of the NZ payslip flow, using PayrollUkApi. The returned type is
        /// Payslips, whose list property is _PaySlips.
        /// </summary>
        public static async Task<Xero.NetStandard.OAuth2.Model.PayrollUk.Payslips> PayslipsUKTransactionsList()
        {
            Xero.NetStandard.OAuth2.Model.PayrollUk.PayslipObject PayslipTransactions = new Xero.NetStandard.OAuth2.Model.PayrollUk.PayslipObject();
            Xero.NetStandard.OAuth2.Model.PayrollUk.PayRuns PayRuns = new Xero.NetStandard.OAuth2.Model.PayrollUk.PayRuns();
            Xero.NetStandard.OAuth2.Model.PayrollUk.PayRunObject PayRunsTransactions = new Xero.NetStandard.OAuth2.Model.PayrollUk.PayRunObject();
            Xero.NetStandard.OAuth2.Model.PayrollUk.Payslips payslips = new Xero.NetStandard.OAuth2.Model.PayrollUk.Payslips();
            payslips._PaySlips = new List<Xero.NetStandard.OAuth2.Model.PayrollUk.Payslip>();
            try
            {
                DataProcessingBlocks.XeroConnection.XeroConnectionInfo xeroConnectionInfo = new DataProcessingBlocks.XeroConnection.XeroConnectionInfo();
                XeroConnectionDetails xeroConnectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();

                if (xeroConnectionDetails == null) return null;
                var PayRunsTransaction = new PayrollUkApi().GetPayRunsAsync(xeroConnectionDetails.AccessToken,
                                                                                xeroConnectionDetails.TenantID);
                PayRunsTransaction.Wait();
                foreach (var pr in PayRunsTransaction.Result._PayRuns)
                {
                    var getpayrunstansaction = new PayrollUkApi().GetPayRunAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, pr.PayRunID.Value);
                    getpayrunstansaction.Wait();
                    var getpayRunTransaction = getpayrunstansaction.Result;
                    // As in the NZ flow, the pay-run response holds one PayRun, and its PaySlips
                    // entries are walked in order.
                    foreach (var singlepayrun in getpayRunTransaction.PayRun.PaySlips)
                    {

                        // Only entries with a PaySlipID lead to a GetPaySlipAsync request; the
                        // rest are left out of the result.
                        if (singlepayrun.PaySlipID != null)
                        {
                            var getsinglepayslipTransactions = new PayrollUkApi().GetPaySlipAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, singlepayrun.PaySlipID.Value);
                            getsinglepayslipTransactions.Wait();
                            var getsinglepayslipTransaction = getsinglepayslipTransactions.Result;
                            payslips._PaySlips.Add(getsinglepayslipTransaction.PaySlip);


                        }


                    }

                }

            }
            catch (Exception ex)
            {
                // The error is shown and not rethrown, so the payslips fetched before the failure
                // are still returned.
                MessageBox.Show(ex.Message);
            }
            return payslips;
        }
    }
}
