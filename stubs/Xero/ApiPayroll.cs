// Replacement for the payroll API clients of Xero.NetStandard.OAuth2 (PayrollAuApi, PayrollNzApi,
// PayrollUkApi) and the tracking-category call of its AccountingApi (the Xero SDK is not served
// here): the members the program calls, answering from the local organisation store (Store.cs).
// Pay items, calendars, pay runs, payslips and the payroll settings are kept in the store as
// records of the organisation; employees, timesheets and payslip lines are changed through the
// calls below.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xero.NetStandard.OAuth2.Client;
using Au = Xero.NetStandard.OAuth2.Model.PayrollAu;
using Nz = Xero.NetStandard.OAuth2.Model.PayrollNz;
using Uk = Xero.NetStandard.OAuth2.Model.PayrollUk;

namespace Xero.NetStandard.OAuth2.Api
{
    /// <summary>
    /// Record lookups and changes the payroll APIs share.
    /// </summary>
    internal static class PayrollRecords
    {
        /// <summary>
        /// Stores the record under a new id.
        /// </summary>
        internal static T Add<T>(TenantStore store, T record, string idName)
        {
            typeof(T).GetProperty(idName).SetValue(record, Guid.NewGuid());
            return store.Save(record, idName);
        }

        /// <summary>
        /// The stored record with the id merged with the values the change sets (not yet saved).
        /// </summary>
        internal static T Merge<T>(TenantStore store, T change, string idName, Guid id)
        {
            T stored = store.Find<T>(idName, id);
            typeof(T).GetProperty(idName).SetValue(change, id);
            return store.Merge(stored, change);
        }

        internal static void CheckNames(string firstName, string lastName)
        {
            if (string.IsNullOrWhiteSpace(firstName) || string.IsNullOrWhiteSpace(lastName))
            {
                throw new ApiException(400, "A validation exception occurred: The employee's first name and last name must be given.");
            }
        }

        /// <summary>
        /// A timesheet needs a known employee and a period that does not end before it starts.
        /// </summary>
        internal static void CheckPeriod<TEmployee>(TenantStore store, Guid? employeeID, DateTime? startDate, DateTime? endDate)
        {
            store.Find<TEmployee>("EmployeeID", employeeID);
            if (startDate == null || endDate == null || endDate < startDate)
            {
                throw new ApiException(400, "A validation exception occurred: The timesheet needs a start date and an end date not before it.");
            }
        }

        /// <summary>
        /// A timesheet or payslip line needs an earnings rate of the organisation.
        /// </summary>
        internal static void CheckRate<TRate>(TenantStore store, Guid? earningsRateID)
        {
            if (earningsRateID == null || !store.Query<TRate>("EarningsRateID == \"" + earningsRateID + "\"").Any())
            {
                throw new ApiException(400, "A validation exception occurred: The earnings rate " + earningsRateID + " does not exist.");
            }
        }

        /// <summary>
        /// A day line of an NZ or UK timesheet must lie in the timesheet's period.
        /// </summary>
        internal static void CheckDay(DateTime? date, DateTime? startDate, DateTime? endDate)
        {
            if (date == null || date < startDate || date > endDate)
            {
                throw new ApiException(400, "A validation exception occurred: The timesheet line date " + date + " is outside the timesheet period.");
            }
        }

        /// <summary>
        /// The employees whose names are those given (a name not given matches any), in any case.
        /// </summary>
        internal static List<T> ByName<T>(TenantStore store, string firstName, string lastName, Func<T, string> first, Func<T, string> last)
        {
            return store.Query<T>(null).Where(e => (firstName == null || string.Equals(first(e), firstName, StringComparison.OrdinalIgnoreCase))
                && (lastName == null || string.Equals(last(e), lastName, StringComparison.OrdinalIgnoreCase))).ToList();
        }

        /// <summary>
        /// The payslip with the line lists the update gives in place of its own (lists left out stay).
        /// </summary>
        internal static T UpdateLines<T>(TenantStore store, string idName, Guid id, object lines)
        {
            JObject json = JObject.FromObject(store.Find<T>(idName, id));
            foreach (JProperty list in JObject.FromObject(lines).Properties().Where(p => p.Value is JArray))
            {
                json[list.Name] = list.Value;
            }
            json["UpdatedDateUTC"] = json["LastEdited"] = DateTime.UtcNow;
            return store.Save(json.ToObject<T>(), idName);
        }
    }

    public partial class AccountingApi
    {
        public Task<Model.Accounting.TrackingCategories> GetTrackingCategoryAsync(string accessToken, string xeroTenantId, Guid trackingCategoryID)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Model.Accounting.TrackingCategories
            {
                _TrackingCategories = new List<Model.Accounting.TrackingCategory> { store.Find<Model.Accounting.TrackingCategory>("TrackingCategoryID", trackingCategoryID) }
            });
        }
    }

    /// <summary>
    /// The payroll API of an Australian organisation.
    /// </summary>
    public class PayrollAuApi
    {
        /// <summary>
        /// The stub ignores ifModifiedSince, order and page and returns, in one list, every
        /// employee the where filter matches. The SDK sends them to Xero, which filters by
        /// modification time, sorts and pages the result.
        /// </summary>
        public Task<Au.Employees> GetEmployeesAsync(string accessToken, string xeroTenantId, DateTime? ifModifiedSince = null, string where = null, string order = null, int? page = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Au.Employees { _Employees = store.Query<Au.Employee>(where) });
        }

        public Task<Au.Employees> GetEmployeeAsync(string accessToken, string xeroTenantId, Guid employeeId)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Au.Employees { _Employees = new List<Au.Employee> { store.Find<Au.Employee>("EmployeeID", employeeId) } });
        }

        /// <summary>
        /// Adds the employees (active unless they say otherwise); each needs a first and last name.
        /// </summary>
        public Task<Au.Employees> CreateEmployeeAsync(string accessToken, string xeroTenantId, List<Au.Employee> employee)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Au.Employees
            {
                _Employees = employee.Select(e =>
                {
                    PayrollRecords.CheckNames(e.FirstName, e.LastName);
                    e.Status = e.Status ?? Au.EmployeeStatus.ACTIVE;
                    return PayrollRecords.Add(store, e, "EmployeeID");
                }).ToList()
            });
        }

        /// <summary>
        /// Changes the employee with the id by the values the given employee sets.
        /// </summary>
        public Task<Au.Employees> UpdateEmployeeAsync(string accessToken, string xeroTenantId, Guid employeeId, List<Au.Employee> employee)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                Au.Employee changed = PayrollRecords.Merge(store, employee.Single(), "EmployeeID", employeeId);
                PayrollRecords.CheckNames(changed.FirstName, changed.LastName);
                return new Au.Employees { _Employees = new List<Au.Employee> { store.Save(changed, "EmployeeID") } };
            });
        }

        /// <summary>
        /// As with employees, ifModifiedSince, order and page are ignored here; the SDK passes them
        /// on to Xero.
        /// </summary>
        public Task<Au.PayrollCalendars> GetPayrollCalendarsAsync(string accessToken, string xeroTenantId, DateTime? ifModifiedSince = null, string where = null, string order = null, int? page = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Au.PayrollCalendars { _PayrollCalendars = store.Query<Au.PayrollCalendar>(where) });
        }

        public Task<Au.PayrollCalendars> GetPayrollCalendarAsync(string accessToken, string xeroTenantId, Guid payrollCalendarID)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Au.PayrollCalendars { _PayrollCalendars = new List<Au.PayrollCalendar> { store.Find<Au.PayrollCalendar>("PayrollCalendarID", payrollCalendarID) } });
        }

        /// <summary>
        /// The pay items of each kind that meet the where filter.
        /// </summary>
        public Task<Au.PayItems> GetPayItemsAsync(string accessToken, string xeroTenantId, DateTime? ifModifiedSince = null, string where = null, string order = null, int? page = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Au.PayItems
            {
                _PayItems = new Au.PayItem { EarningsRates = store.Query<Au.EarningsRate>(where), DeductionTypes = store.Query<Au.DeductionType>(where), LeaveTypes = store.Query<Au.LeaveType>(where), ReimbursementTypes = store.Query<Au.ReimbursementType>(where) }
            });
        }

        /// <summary>
        /// ifModifiedSince, order and page are ignored here; only where filters the timesheets,
        /// while the SDK has Xero apply all of them.
        /// </summary>
        public Task<Au.Timesheets> GetTimesheetsAsync(string accessToken, string xeroTenantId, DateTime? ifModifiedSince = null, string where = null, string order = null, int? page = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Au.Timesheets { _Timesheets = store.Query<Au.Timesheet>(where) });
        }

        public Task<Au.TimesheetObject> GetTimesheetAsync(string accessToken, string xeroTenantId, Guid timesheetID)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Au.TimesheetObject { Timesheet = store.Find<Au.Timesheet>("TimesheetID", timesheetID) });
        }

        /// <summary>
        /// Adds the timesheets (draft unless they say otherwise).
        /// </summary>
        public Task<Au.Timesheets> CreateTimesheetAsync(string accessToken, string xeroTenantId, List<Au.Timesheet> timesheet)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Au.Timesheets
            {
                _Timesheets = timesheet.Select(t =>
                {
                    t.Status = t.Status ?? Au.TimesheetStatus.DRAFT;
                    CheckTimesheet(store, t);
                    return PayrollRecords.Add(store, t, "TimesheetID");
                }).ToList()
            });
        }

        /// <summary>
        /// Changes the timesheet with the id by the values the given timesheet sets; its lines
        /// replace the stored ones.
        /// </summary>
        public Task<Au.Timesheets> UpdateTimesheetAsync(string accessToken, string xeroTenantId, Guid timesheetID, List<Au.Timesheet> timesheet)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                Au.Timesheet changed = PayrollRecords.Merge(store, timesheet.Single(), "TimesheetID", timesheetID);
                CheckTimesheet(store, changed);
                return new Au.Timesheets { _Timesheets = new List<Au.Timesheet> { store.Save(changed, "TimesheetID") } };
            });
        }

        /// <summary>
        /// Each line has a known earnings rate and one number of units for each day of the
        /// period; the timesheet's hours are their sum.
        /// </summary>
        private static void CheckTimesheet(TenantStore store, Au.Timesheet timesheet)
        {
            PayrollRecords.CheckPeriod<Au.Employee>(store, timesheet.EmployeeID, timesheet.StartDate, timesheet.EndDate);
            int days = (timesheet.EndDate.Value - timesheet.StartDate.Value).Days + 1;
            foreach (Au.TimesheetLine line in timesheet.TimesheetLines ?? new List<Au.TimesheetLine>())
            {
                PayrollRecords.CheckRate<Au.EarningsRate>(store, line.EarningsRateID);
                if (line.NumberOfUnits == null || line.NumberOfUnits.Count != days)
                {
                    throw new ApiException(400, "A validation exception occurred: Each timesheet line needs " + days + " numbers of units, one for each day of the period.");
                }
            }
            timesheet.Hours = (decimal)(timesheet.TimesheetLines ?? new List<Au.TimesheetLine>()).Sum(l => l.NumberOfUnits.Sum());
        }

        public Task<Au.SettingsObject> GetSettingsAsync(string accessToken, string xeroTenantId)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Au.SettingsObject { Settings = store.Record<Au.Settings>("Settings") });
        }

        /// <summary>
        /// ifModifiedSince, order and page are ignored here; only where filters the pay runs, while
        /// the SDK has Xero apply all of them.
        /// </summary>
        public Task<Au.PayRuns> GetPayRunsAsync(string accessToken, string xeroTenantId, DateTime? ifModifiedSince = null, string where = null, string order = null, int? page = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Au.PayRuns { _PayRuns = store.Query<Au.PayRun>(where) });
        }

        public Task<Au.PayRuns> GetPayRunAsync(string accessToken, string xeroTenantId, Guid payRunID)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Au.PayRuns { _PayRuns = new List<Au.PayRun> { store.Find<Au.PayRun>("PayRunID", payRunID) } });
        }

        public Task<Au.PayslipObject> GetPayslipAsync(string accessToken, string xeroTenantId, Guid payslipID)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Au.PayslipObject { Payslip = store.Find<Au.Payslip>("PayslipID", payslipID) });
        }

        /// <summary>
        /// Replaces the lines of the payslip with the id by the lists the update gives; earnings
        /// and leave earnings lines need a known earnings rate.
        /// </summary>
        public Task<Au.Payslips> UpdatePayslipAsync(string accessToken, string xeroTenantId, Guid payslipID, List<Au.PayslipLines> payslipLines)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                Au.PayslipLines lines = payslipLines.Single();
                (lines.EarningsLines ?? new List<Au.EarningsLine>()).ForEach(l => PayrollRecords.CheckRate<Au.EarningsRate>(store, l.EarningsRateID));
                (lines.LeaveEarningsLines ?? new List<Au.LeaveEarningsLine>()).ForEach(l => PayrollRecords.CheckRate<Au.EarningsRate>(store, l.EarningsRateID));
                return new Au.Payslips { _Payslips = new List<Au.Payslip> { PayrollRecords.UpdateLines<Au.Payslip>(store, "PayslipID", payslipID, lines) } };
            });
        }
    }

    /// <summary>
    /// The payroll API of a New Zealand organisation.
    /// </summary>
    public class PayrollNzApi
    {
        /// <summary>
        /// The stub ignores page, so every matching employee comes back at once. The SDK passes it
        /// to Xero, which returns the employees a page at a time.
        /// </summary>
        public Task<Nz.Employees> GetEmployeesAsync(string accessToken, string xeroTenantId, string firstName = null, string lastName = null, int? page = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Nz.Employees { _Employees = PayrollRecords.ByName<Nz.Employee>(store, firstName, lastName, e => e.FirstName, e => e.LastName) });
        }

        public Task<Nz.EmployeeObject> GetEmployeeAsync(string accessToken, string xeroTenantId, Guid employeeId)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Nz.EmployeeObject { Employee = store.Find<Nz.Employee>("EmployeeID", employeeId) });
        }

        public Task<Nz.EmployeeObject> CreateEmployeeAsync(string accessToken, string xeroTenantId, Nz.Employee employee)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                PayrollRecords.CheckNames(employee.FirstName, employee.LastName);
                return new Nz.EmployeeObject { Employee = PayrollRecords.Add(store, employee, "EmployeeID") };
            });
        }

        public Task<Nz.EmployeeObject> UpdateEmployeeAsync(string accessToken, string xeroTenantId, Guid employeeId, Nz.Employee employee)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                Nz.Employee changed = PayrollRecords.Merge(store, employee, "EmployeeID", employeeId);
                PayrollRecords.CheckNames(changed.FirstName, changed.LastName);
                return new Nz.EmployeeObject { Employee = store.Save(changed, "EmployeeID") };
            });
        }

        /// <summary>
        /// The stub ignores page and returns every calendar, unlike the SDK, which asks Xero for
        /// that page only.
        /// </summary>
        public Task<Nz.PayRunCalendars> GetPayRunCalendarsAsync(string accessToken, string xeroTenantId, int? page = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Nz.PayRunCalendars { _PayRunCalendars = store.Query<Nz.PayRunCalendar>(null) });
        }

        public Task<Nz.PayRunCalendarObject> GetPayRunCalendarAsync(string accessToken, string xeroTenantId, Guid payrollCalendarID)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Nz.PayRunCalendarObject { PayRunCalendar = store.Find<Nz.PayRunCalendar>("PayrollCalendarID", payrollCalendarID) });
        }

        /// <summary>
        /// The stub ignores page and returns every earnings rate, unlike the SDK, which asks Xero
        /// for that page only.
        /// </summary>
        public Task<Nz.EarningsRates> GetEarningsRatesAsync(string accessToken, string xeroTenantId, int? page = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Nz.EarningsRates { _EarningsRates = store.Query<Nz.EarningsRate>(null) });
        }

        /// <summary>
        /// The stub ignores page and returns every deduction, unlike the SDK, which asks Xero for
        /// that page only.
        /// </summary>
        public Task<Nz.Deductions> GetDeductionsAsync(string accessToken, string xeroTenantId, int? page = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Nz.Deductions { _Deductions = store.Query<Nz.Deduction>(null) });
        }

        /// <summary>
        /// The stub ignores page and returns every reimbursement, unlike the SDK, which asks Xero
        /// for that page only.
        /// </summary>
        public Task<Nz.Reimbursements> GetReimbursementsAsync(string accessToken, string xeroTenantId, int? page = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Nz.Reimbursements { _Reimbursements = store.Query<Nz.Reimbursement>(null) });
        }

        public Task<Nz.TrackingCategories> GetTrackingCategoriesAsync(string accessToken, string xeroTenantId)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Nz.TrackingCategories { _TrackingCategories = store.Record<Nz.TrackingCategory>("TrackingCategories") });
        }

        /// <summary>
        /// The timesheets, of the employee and calendar when they are given.
        /// </summary>
        public Task<Nz.Timesheets> GetTimesheetsAsync(string accessToken, string xeroTenantId, int? page = null, Guid? employeeId = null, Guid? payrollCalendarId = null)
        {
            // The stub ignores page, so every matching timesheet comes back; the SDK passes it to
            // Xero for paging.
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Nz.Timesheets
            {
                _Timesheets = store.Query<Nz.Timesheet>(null).Where(t => (employeeId == null || t.EmployeeID == employeeId) && (payrollCalendarId == null || t.PayrollCalendarID == payrollCalendarId)).ToList()
            });
        }

        public Task<Nz.TimesheetObject> GetTimesheetAsync(string accessToken, string xeroTenantId, Guid timesheetID)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Nz.TimesheetObject { Timesheet = store.Find<Nz.Timesheet>("TimesheetID", timesheetID) });
        }

        public Task<Nz.TimesheetObject> CreateTimesheetAsync(string accessToken, string xeroTenantId, Nz.Timesheet timesheet)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                timesheet.Status = timesheet.Status ?? Nz.Timesheet.StatusEnum.Draft;
                (timesheet.TimesheetLines ?? new List<Nz.TimesheetLine>()).ForEach(l => l.TimesheetLineID = Guid.NewGuid());
                return new Nz.TimesheetObject { Timesheet = Save(store, timesheet, true) };
            });
        }

        public Task<Nz.TimesheetLineObject> CreateTimesheetLineAsync(string accessToken, string xeroTenantId, Guid timesheetID, Nz.TimesheetLine timesheetLine)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                Nz.Timesheet timesheet = store.Find<Nz.Timesheet>("TimesheetID", timesheetID);
                timesheetLine.TimesheetLineID = Guid.NewGuid();
                timesheet.TimesheetLines = (timesheet.TimesheetLines ?? new List<Nz.TimesheetLine>()).Concat(new[] { timesheetLine }).ToList();
                Save(store, timesheet, false);
                return new Nz.TimesheetLineObject { TimesheetLine = timesheetLine };
            });
        }

        public Task<Nz.TimesheetLineObject> UpdateTimesheetLineAsync(string accessToken, string xeroTenantId, Guid timesheetID, Guid timesheetLineID, Nz.TimesheetLine timesheetLine)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                Nz.Timesheet timesheet = store.Find<Nz.Timesheet>("TimesheetID", timesheetID);
                int index = (timesheet.TimesheetLines ?? new List<Nz.TimesheetLine>()).FindIndex(l => l.TimesheetLineID == timesheetLineID);
                if (index < 0)
                {
                    throw new ApiException(404, "The timesheet line " + timesheetLineID + " was not found.");
                }
                timesheetLine.TimesheetLineID = timesheetLineID;
                timesheet.TimesheetLines[index] = timesheetLine;
                Save(store, timesheet, false);
                return new Nz.TimesheetLineObject { TimesheetLine = timesheetLine };
            });
        }

        /// <summary>
        /// Checks and stores a timesheet (under a new id when added); its total hours are the sum
        /// of its lines.
        /// </summary>
        private static Nz.Timesheet Save(TenantStore store, Nz.Timesheet timesheet, bool add)
        {
            PayrollRecords.CheckPeriod<Nz.Employee>(store, timesheet.EmployeeID, timesheet.StartDate, timesheet.EndDate);
            store.Find<Nz.PayRunCalendar>("PayrollCalendarID", timesheet.PayrollCalendarID);
            foreach (Nz.TimesheetLine line in timesheet.TimesheetLines ?? new List<Nz.TimesheetLine>())
            {
                PayrollRecords.CheckRate<Nz.EarningsRate>(store, line.EarningsRateID);
                PayrollRecords.CheckDay(line.Date, timesheet.StartDate, timesheet.EndDate);
            }
            timesheet.TotalHours = (timesheet.TimesheetLines ?? new List<Nz.TimesheetLine>()).Sum(l => l.NumberOfUnits ?? 0);
            return add ? PayrollRecords.Add(store, timesheet, "TimesheetID") : store.Save(timesheet, "TimesheetID");
        }

        /// <summary>
        /// The stub ignores both page and status and returns every pay run, whatever its status.
        /// The SDK passes them to Xero, which returns only pay runs with the given status, a page
        /// at a time.
        /// </summary>
        public Task<Nz.PayRuns> GetPayRunsAsync(string accessToken, string xeroTenantId, int? page = null, string status = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Nz.PayRuns { _PayRuns = store.Query<Nz.PayRun>(null) });
        }

        public Task<Nz.PayRunObject> GetPayRunAsync(string accessToken, string xeroTenantId, Guid payRunID)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Nz.PayRunObject { PayRun = store.Find<Nz.PayRun>("PayRunID", payRunID) });
        }

        public Task<Nz.PaySlipObject> GetPaySlipAsync(string accessToken, string xeroTenantId, Guid paySlipID)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Nz.PaySlipObject { PaySlip = store.Find<Nz.PaySlip>("PaySlipID", paySlipID) });
        }

        /// <summary>
        /// Replaces the lines of the payslip with the id by the lists the given payslip holds;
        /// earnings and leave earnings lines need a known earnings rate.
        /// </summary>
        public Task<Nz.PaySlips> UpdatePaySlipLineItemsAsync(string accessToken, string xeroTenantId, Guid paySlipID, Nz.PaySlip paySlip)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                (paySlip.EarningsLines ?? new List<Nz.EarningsLine>()).ForEach(l => PayrollRecords.CheckRate<Nz.EarningsRate>(store, l.EarningsRateID));
                (paySlip.LeaveEarningsLines ?? new List<Nz.LeaveEarningsLine>()).ForEach(l => PayrollRecords.CheckRate<Nz.EarningsRate>(store, l.EarningsRateID));
                return new Nz.PaySlips { _PaySlips = new List<Nz.PaySlip> { PayrollRecords.UpdateLines<Nz.PaySlip>(store, "PaySlipID", paySlipID, paySlip) } };
            });
        }
    }

    /// <summary>
    /// The payroll API of a United Kingdom organisation.
    /// </summary>
    public class PayrollUkApi
    {
        /// <summary>
        /// The stub ignores page, so every matching employee comes back at once. The SDK has Xero
        /// return them a page at a time.
        /// </summary>
        public Task<Uk.Employees> GetEmployeesAsync(string accessToken, string xeroTenantId, string firstName = null, string lastName = null, int? page = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Uk.Employees { _Employees = PayrollRecords.ByName<Uk.Employee>(store, firstName, lastName, e => e.FirstName, e => e.LastName) });
        }

        public Task<Uk.EmployeeObject> GetEmployeeAsync(string accessToken, string xeroTenantId, Guid employeeId)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Uk.EmployeeObject { Employee = store.Find<Uk.Employee>("EmployeeID", employeeId) });
        }

        public Task<Uk.EmployeeObject> CreateEmployeeAsync(string accessToken, string xeroTenantId, Uk.Employee employee)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                PayrollRecords.CheckNames(employee.FirstName, employee.LastName);
                return new Uk.EmployeeObject { Employee = PayrollRecords.Add(store, employee, "EmployeeID") };
            });
        }

        public Task<Uk.EmployeeObject> UpdateEmployeeAsync(string accessToken, string xeroTenantId, Guid employeeId, Uk.Employee employee)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                Uk.Employee changed = PayrollRecords.Merge(store, employee, "EmployeeID", employeeId);
                PayrollRecords.CheckNames(changed.FirstName, changed.LastName);
                return new Uk.EmployeeObject { Employee = store.Save(changed, "EmployeeID") };
            });
        }

        /// <summary>
        /// The stub ignores page and returns every calendar; the SDK asks Xero for the given page.
        /// </summary>
        public Task<Uk.PayRunCalendars> GetPayRunCalendarsAsync(string accessToken, string xeroTenantId, int? page = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Uk.PayRunCalendars { _PayRunCalendars = store.Query<Uk.PayRunCalendar>(null) });
        }

        public Task<Uk.PayRunCalendarObject> GetPayRunCalendarAsync(string accessToken, string xeroTenantId, Guid payrollCalendarID)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Uk.PayRunCalendarObject { PayRunCalendar = store.Find<Uk.PayRunCalendar>("PayrollCalendarID", payrollCalendarID) });
        }

        /// <summary>
        /// The stub ignores page and returns every earnings rate; the SDK asks Xero for the given
        /// page.
        /// </summary>
        public Task<Uk.EarningsRates> GetEarningsRatesAsync(string accessToken, string xeroTenantId, int? page = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Uk.EarningsRates { _EarningsRates = store.Query<Uk.EarningsRate>(null) });
        }

        public Task<Uk.TrackingCategories> GetTrackingCategoriesAsync(string accessToken, string xeroTenantId)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Uk.TrackingCategories { _TrackingCategories = store.Record<Uk.TrackingCategory>("TrackingCategories") });
        }

        /// <summary>
        /// The timesheets, of the employee and calendar when they are given.
        /// </summary>
        public Task<Uk.Timesheets> GetTimesheetsAsync(string accessToken, string xeroTenantId, int? page = null, Guid? employeeId = null, Guid? payrollCalendarId = null)
        {
            // The stub ignores page, so every matching timesheet comes back; the SDK passes it to
            // Xero for paging.
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Uk.Timesheets
            {
                _Timesheets = store.Query<Uk.Timesheet>(null).Where(t => (employeeId == null || t.EmployeeID == employeeId) && (payrollCalendarId == null || t.PayrollCalendarID == payrollCalendarId)).ToList()
            });
        }

        public Task<Uk.TimesheetObject> GetTimesheetAsync(string accessToken, string xeroTenantId, Guid timesheetID)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Uk.TimesheetObject { Timesheet = store.Find<Uk.Timesheet>("TimesheetID", timesheetID) });
        }

        public Task<Uk.TimesheetObject> CreateTimesheetAsync(string accessToken, string xeroTenantId, Uk.Timesheet timesheet)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                timesheet.Status = timesheet.Status ?? Uk.Timesheet.StatusEnum.Draft;
                (timesheet.TimesheetLines ?? new List<Uk.TimesheetLine>()).ForEach(l => l.TimesheetLineID = Guid.NewGuid());
                return new Uk.TimesheetObject { Timesheet = Save(store, timesheet, true) };
            });
        }

        public Task<Uk.TimesheetLineObject> CreateTimesheetLineAsync(string accessToken, string xeroTenantId, Guid timesheetID, Uk.TimesheetLine timesheetLine)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                Uk.Timesheet timesheet = store.Find<Uk.Timesheet>("TimesheetID", timesheetID);
                timesheetLine.TimesheetLineID = Guid.NewGuid();
                timesheet.TimesheetLines = (timesheet.TimesheetLines ?? new List<Uk.TimesheetLine>()).Concat(new[] { timesheetLine }).ToList();
                Save(store, timesheet, false);
                return new Uk.TimesheetLineObject { TimesheetLine = timesheetLine };
            });
        }

        public Task<Uk.TimesheetLineObject> UpdateTimesheetLineAsync(string accessToken, string xeroTenantId, Guid timesheetID, Guid timesheetLineID, Uk.TimesheetLine timesheetLine)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                Uk.Timesheet timesheet = store.Find<Uk.Timesheet>("TimesheetID", timesheetID);
                int index = (timesheet.TimesheetLines ?? new List<Uk.TimesheetLine>()).FindIndex(l => l.TimesheetLineID == timesheetLineID);
                if (index < 0)
                {
                    throw new ApiException(404, "The timesheet line " + timesheetLineID + " was not found.");
                }
                timesheetLine.TimesheetLineID = timesheetLineID;
                timesheet.TimesheetLines[index] = timesheetLine;
                Save(store, timesheet, false);
                return new Uk.TimesheetLineObject { TimesheetLine = timesheetLine };
            });
        }

        private static Uk.Timesheet Save(TenantStore store, Uk.Timesheet timesheet, bool add)
        {
            PayrollRecords.CheckPeriod<Uk.Employee>(store, timesheet.EmployeeID, timesheet.StartDate, timesheet.EndDate);
            store.Find<Uk.PayRunCalendar>("PayrollCalendarID", timesheet.PayrollCalendarID);
            foreach (Uk.TimesheetLine line in timesheet.TimesheetLines ?? new List<Uk.TimesheetLine>())
            {
                PayrollRecords.CheckRate<Uk.EarningsRate>(store, line.EarningsRateID);
                PayrollRecords.CheckDay(line.Date, timesheet.StartDate, timesheet.EndDate);
            }
            timesheet.TotalHours = (timesheet.TimesheetLines ?? new List<Uk.TimesheetLine>()).Sum(l => l.NumberOfUnits ?? 0);
            return add ? PayrollRecords.Add(store, timesheet, "TimesheetID") : store.Save(timesheet, "TimesheetID");
        }

        /// <summary>
        /// As in the NZ client, page and status are both ignored here and every pay run is
        /// returned. The SDK has Xero filter by status and page the result.
        /// </summary>
        public Task<Uk.PayRuns> GetPayRunsAsync(string accessToken, string xeroTenantId, int? page = null, string status = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Uk.PayRuns { _PayRuns = store.Query<Uk.PayRun>(null) });
        }

        public Task<Uk.PayRunObject> GetPayRunAsync(string accessToken, string xeroTenantId, Guid payRunID)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Uk.PayRunObject { PayRun = store.Find<Uk.PayRun>("PayRunID", payRunID) });
        }

        public Task<Uk.PayslipObject> GetPaySlipAsync(string accessToken, string xeroTenantId, Guid paySlipID)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Uk.PayslipObject { PaySlip = store.Find<Uk.Payslip>("PaySlipID", paySlipID) });
        }
    }
}
