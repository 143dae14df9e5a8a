/*
 * Checks Xero payroll CSV imports end to end: each test builds a JSON payroll organisation with
 * Payroll, connects it to a fresh MainWindow, imports CSV text of one import type and then reads
 * the stored records back through XeroRecords. Assertions check the leading counts of the returned
 * summary and the IDs the importer resolved from names such as "Weekly", "Time and a Half", "Ann
 * Lee" and "North". Each test creates and disposes its own window in a using block, so no store
 * state passes from one test to the next.
 */
using System;
using System.Linq;
using EDI.Constant;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Xero payroll imports (employees, timesheets, payslips) through the main window into
    /// Australian, New Zealand and United Kingdom organisations of the local store.
    /// </summary>
    public class XeroPayrollTests
    {
        /// <summary>
        /// Fixed IDs let the assertions compare what the importer resolved from a name against a
        /// known value.
        /// </summary>
        private const string Calendar = "11111111-1111-1111-1111-111111111111";
        private const string Rate = "22222222-2222-2222-2222-222222222222";
        private const string Employee = "33333333-3333-3333-3333-333333333333";
        private const string Payslip = "44444444-4444-4444-4444-444444444444";
        private const string Category = "55555555-5555-5555-5555-555555555555";
        private const string Option = "66666666-6666-6666-6666-666666666666";
        private const string Membership = "77777777-7777-7777-7777-777777777777";

        /// <summary>
        /// A weekly calendar from Monday 1 January 2024, the earnings rate "Time and a Half", the
        /// timesheet tracking category with the option "North" and, when asked, the employee Ann
        /// Lee on that calendar, in the country's record names.
        /// </summary>
        private static string Payroll(string country, bool employee)
        {
            // AU takes a PayrollCalendar with a single StartDate and an upper-case type, while NZ
            // and UK take a PayRunCalendar with explicit period dates.
            string calendar = country == "AU"
                ? "\"PayrollCalendar\": [ { \"PayrollCalendarID\": \"" + Calendar + "\", \"Name\": \"Weekly\", \"CalendarType\": \"WEEKLY\", \"StartDate\": \"2024-01-01T00:00:00\" } ]"
                : "\"PayRunCalendar\": [ { \"PayrollCalendarID\": \"" + Calendar + "\", \"Name\": \"Weekly\", \"CalendarType\": \"Weekly\", \"PeriodStartDate\": \"2024-01-01T00:00:00\", \"PeriodEndDate\": \"2024-01-07T00:00:00\" } ]";
            // The leading comma lets the empty string drop the employee array and still leave
            // valid JSON.
            string employees = employee ? ", \"Employee\": [ { \"EmployeeID\": \"" + Employee + "\", \"FirstName\": \"Ann\", \"LastName\": \"Lee\", \"PayrollCalendarID\": \"" + Calendar + "\" } ]" : "";
            // AU nests the timesheet category under Settings, while NZ and UK name it directly, so
            // both shapes point at the same Category.
            string tracking = country == "AU"
                ? "\"Settings\": { \"TrackingCategories\": { \"TimesheetCategories\": { \"TrackingCategoryID\": \"" + Category + "\" } } }"
                : "\"TrackingCategories\": { \"TimesheetTrackingCategoryID\": \"" + Category + "\" }";
            // The object always ends in "}", which the payslip tests cut off with Substring so
            // they can append one more array.
            return "{ " + calendar + ", " + tracking + ", \"TrackingCategory\": [ { \"TrackingCategoryID\": \"" + Category + "\", \"Name\": \"Region\", \"Options\": [ { \"TrackingOptionID\": \"" + Option + "\", \"Name\": \"North\" } ] } ]"
                + ", \"EarningsRate\": [ { \"EarningsRateID\": \"" + Rate + "\", \"Name\": \"Time and a Half\" } ]" + employees + " }";
        }

        /// <summary>
        /// Runs once for each country's record shape.
        /// </summary>
        [Theory]
        [InlineData("AU")]
        [InlineData("NZ")]
        [InlineData("UK")]
        public void EmployeeIsAddedThenOverwriteUpdatesIt(string country)
        {
            using (MainWindow window = new MainWindow())
            {
                // The organisation has no employee yet, so Ann's row is a new add.
                window.ConnectXeroPayroll(country, Payroll(country, false));
                // Only the log text written after this point is checked below, so earlier messages
                // cannot satisfy the assertion.
                int logged = window.ErrorLog.Length;
                // Ann's "yes" is not a boolean: Ignore goes on without it.
                string summary = window.Import(XeroImportType.Employees, "FirstName,LastName,Email,Gender,PayrollCalendar,EarningsRate,EarningsCalculationType,EarningsRatePerUnit,IsAuthorisedToApproveLeave\nAnn,Lee,ann@lee.test,Female,Weekly,time and a half,USEEARNINGSRATE,30,yes\nBob,,bob@ray.test,Male,Weekly,time and a half,USEEARNINGSRATE,30,\n");
                // The row without a last name is refused, and the reason is logged (AU, NZ and UK).
                Assert.True(summary.StartsWith("1 added, 0 updated, 1 failed"), summary);
                Assert.Contains("last name must be given", window.ErrorLog.Substring(logged));
                // The third argument is true and the CSV omits Gender, so the existing Ann counts
                // as updated and her unlisted fields are expected to survive.
                summary = window.ImportXero(XeroImportType.Employees, "FirstName,LastName,Email,PayrollCalendar\nAnn,Lee,ann@new.test,Weekly\n", true);
                Assert.True(summary.StartsWith("0 added, 1 updated"), summary);
                JToken employee = window.XeroRecords("Employee").Single();
                Assert.Equal("ann@new.test", (string)employee["Email"]);
                // "Female" from the first import is stored as "F" and is not cleared by the second
                // import.
                Assert.Equal("F", (string)employee["Gender"]);
                // The calendar name "Weekly" resolves to the calendar's ID.
                Assert.Equal(Calendar, (string)employee["PayrollCalendarID"]);
                Assert.Null((DateTime?)employee["EndDate"]);
                if (country == "AU")
                {
                    // The pay template's earnings line names its rate in any case; the update keeps it.
                    Assert.Equal(Rate, (string)employee["PayTemplate"]["EarningsLines"].Single()["EarningsRateID"]);
                }
            }
        }

        /// <summary>
        /// The second value is the name of the total-hours field in that country's timesheet.
        /// </summary>
        [Theory]
        [InlineData("AU", "Hours")]
        [InlineData("NZ", "TotalHours")]
        [InlineData("UK", "TotalHours")]
        public void TimesheetOfThePeriodIsAddedThenUpdated(string country, string hours)
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectXeroPayroll(country, Payroll(country, true));
                // Ann's two days fall in the same pay period, so the first adds a timesheet and
                // the second updates it; Bob Ray is not an employee, so his row fails.
                string summary = window.ImportXero(XeroImportType.Timesheets, "EmployeeName,Date,TotalHours,EmployeeRate,TrackingItem\nAnn Lee,2024-03-05,08:00,Time and a Half,North\nAnn Lee,2024-03-06,07:30,Time and a Half,North\nBob Ray,2024-03-05,08:00,Time and a Half,North\n", true);
                Assert.True(summary.StartsWith("1 added, 1 updated, 1 failed"), summary);
                JToken timesheet = window.XeroRecords("Timesheet").Single();
                Assert.Equal(Employee, (string)timesheet["EmployeeID"]);
                // The calendar starts on Monday 1 January 2024, and 4 March is 63 days, or nine
                // weeks, later, so the period holding Tuesday 5 March runs from Monday 4 March to
                // Sunday 10 March.
                Assert.Equal(new DateTime(2024, 3, 4), (DateTime)timesheet["StartDate"]);
                Assert.Equal(new DateTime(2024, 3, 10), (DateTime)timesheet["EndDate"]);
                // The hh:mm values are summed as hours: 08:00 plus 07:30 gives 8 + 7.5 = 15.5.
                Assert.Equal(15.5m, (decimal)timesheet[hours]);
                // The option name "North" resolves to Option on every timesheet line.
                Assert.All(timesheet["TimesheetLines"], line => Assert.Equal(Option, (string)line["TrackingItemID"]));
            }
        }

        [Fact]
        public void MonthlyTimesheetCoversTheCalendarMonth()
        {
            using (MainWindow window = new MainWindow())
            {
                // In the AU JSON only CalendarType holds "WEEKLY", so the replacement makes the
                // calendar monthly.
                window.ConnectXeroPayroll("AU", Payroll("AU", true).Replace("WEEKLY", "MONTHLY"));
                string summary = window.ImportXero(XeroImportType.Timesheets, "EmployeeName,Date,TotalHours,EmployeeRate\nAnn Lee,2024-03-05,08:00,Time and a Half\n");
                Assert.True(summary.StartsWith("1 added"), summary);
                JToken timesheet = window.XeroRecords("Timesheet").Single();
                // With a monthly calendar, the period is the whole calendar month that holds 5
                // March.
                Assert.Equal(new DateTime(2024, 3, 1), (DateTime)timesheet["StartDate"]);
                Assert.Equal(new DateTime(2024, 3, 31), (DateTime)timesheet["EndDate"]);
            }
        }

        /// <summary>
        /// AU and NZ spell the payslip record and its ID field differently.
        /// </summary>
        [Theory]
        [InlineData("AU", "Payslip", "PayslipID")]
        [InlineData("NZ", "PaySlip", "PaySlipID")]
        public void PayslipLinesAreUpdated(string country, string payslipType, string payslipId)
        {
            using (MainWindow window = new MainWindow())
            {
                string payroll = Payroll(country, true);
                // The closing brace is removed and a payslip for Ann is appended with the same
                // closing.
                window.ConnectXeroPayroll(country, payroll.Substring(0, payroll.Length - 1) + ", \"" + payslipType + "\": [ { \"" + payslipId + "\": \"" + Payslip + "\", \"EmployeeID\": \"" + Employee + "\" } ] }");
                // The second row's new GUID matches no payslip, so it fails, and its empty
                // timesheet columns are never reached.
                string summary = window.ImportXero(XeroImportType.PaySlips, "PayslipId,EmployeeName,EarningsRate,EarningsRatePerUnit,EarningsNummberOfUnits,TimesheetEarnings,TimesheetEarningsNumberOfUnits\n" + Payslip + ",Ann Lee,Time and a Half,25,8,Time and a Half,4\n" + Guid.NewGuid() + ",Ann Lee,Time and a Half,25,8,,\n");
                Assert.True(summary.StartsWith("1 added, 0 updated, 1 failed"), summary);
                // The earnings rate is given by name and stored by ID, together with the per-unit
                // rate and unit count from the row.
                JToken line = window.XeroRecords(payslipType).Single()["EarningsLines"].Single();
                Assert.Equal(Rate, (string)line["EarningsRateID"]);
                Assert.Equal(25m, (decimal)line["RatePerUnit"]);
                Assert.Equal(8m, (decimal)line["NumberOfUnits"]);
                // The timesheet earnings line names its own earnings rate.
                Assert.Equal(Rate, (string)window.XeroRecords(payslipType).Single()["TimesheetEarningsLines"].Single()["EarningsRateID"]);
            }
        }

        /// <summary>
        /// Runs only for AU.
        /// </summary>
        [Fact]
        public void PayslipSuperLineKeepsItsMembershipAndPaymentDate()
        {
            using (MainWindow window = new MainWindow())
            {
                string payroll = Payroll("AU", true);
                window.ConnectXeroPayroll("AU", payroll.Substring(0, payroll.Length - 1) + ", \"Payslip\": [ { \"PayslipID\": \"" + Payslip + "\", \"EmployeeID\": \"" + Employee + "\" } ] }");
                // The membership is passed as an ID, and the payment date as an ISO date.
                string summary = window.ImportXero(XeroImportType.PaySlips, "PayslipId,EmployeeName,SuperannuationMembership,SuperPaymentDateForPeriod,SuperAmount\n" + Payslip + ",Ann Lee," + Membership + ",2024-03-28,120\n");
                Assert.True(summary.StartsWith("1 added, 0 updated, 0 failed"), summary);
                JToken line = window.XeroRecords("Payslip").Single()["SuperannuationLines"].Single();
                Assert.Equal(Membership, (string)line["SuperMembershipID"]);
                // The date column maps onto the line's PaymentDateForThisPeriod field.
                Assert.Equal(new DateTime(2024, 3, 28), (DateTime)line["PaymentDateForThisPeriod"]);
            }
        }
    }
}
