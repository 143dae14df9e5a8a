/*
 * Looks up employees, pay calendars, timesheets, earnings rates and tracking options in Xero
 * Payroll, then creates or updates a timesheet holding one day's hours. It uses the AU, NZ or UK
 * payroll API, chosen by CommonUtilities.CountryVersion, and each method repeats the same steps
 * once per edition. The export reads state that the lookups write, so the lookups run first. The
 * employee lookup stores the employee GUID, the calendar ID and a pay period containing Date,
 * partly in CommonUtilities.GetInstance() state and partly on this instance. The active-timesheet
 * search then stores TimesheetID, the exact period and the lines already in Xero, and
 * ExportToQuickBooksAsync builds its request from all of these. Results pass through the static
 * TransactionImporter.refnoflag and CommonUtilities.xeroMessage and xeroTxnId as well as through
 * return values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using DataProcessingBlocks;
using EDI.Constant;
using System.Threading.Tasks;
using System.Xml.Serialization;
using System.Diagnostics;
using DataProcessingBlocks.XeroConnection;
using Xero.NetStandard.OAuth2.Client;
using Xero.NetStandard.OAuth2.Api;
using Xero.NetStandard.OAuth2.Model.PayrollAu;
using Xero.NetStandard.OAuth2.Model.PayrollNz;
using Xero.NetStandard.OAuth2.Model.PayrollUk;
using Xero.NetStandard.OAuth2.Model.Accounting;
using AccountingTrackingCategories = Xero.NetStandard.OAuth2.Model.Accounting.TrackingCategories;
namespace DataProcessingBlocks
{
    /// <summary>
    /// XmlSerializer maps this class to a root element named XeroTimesheetsEntry with no namespace,
    /// and its public read/write properties become child elements.
    /// </summary>
    [XmlRootAttribute("XeroTimesheetsEntry", Namespace = "", IsNullable = false)]
    public class XeroTimesheetsEntry
    {
        /// <summary>
        /// Xero ID of the timesheet whose period contains Date. Null means none was found, and the
        /// export then creates a timesheet instead of updating one.
        /// </summary>
        private string m_TimesheetID;
        /// <summary>
        /// Pay calendar ID stored as text by the employee lookup. The NZ and UK timesheet search
        /// and the NZ and UK export parse it back into a GUID.
        /// </summary>
        private string m_PayrollCalendarID;
        /// <summary>
        /// The export only checks this for being non-empty. The GUID actually sent comes from
        /// CommonUtilities.existTxnId.
        /// </summary>
        private string m_EmployeeID;
        private string m_StartDate;
        private string m_EndDate;
        private string m_Status;
        /// <summary>
        /// The day's hours as text that reads as a time of day. For example, "7:30" gives 7.5
        /// hours, and null leaves the hours unset.
        /// </summary>
        private string m_TotalHours;
            /// <summary>
            /// ID of an existing NZ or UK line with the same date, earnings rate and tracking
            /// option. When it is set, the export updates that line rather than adding a new one.
            /// </summary>
            private string m_TimesheetLineID;
           /// <summary>
           /// During the AU export this holds the daily units of a matching existing line, joined
           /// with commas.
           /// </summary>
           private string m_NumberOfUnits;
        private DateTime m_UpdatedDateUTC;
        /// <summary>
        /// The day the hours belong to. The pay period is shifted to contain it, and the timesheet
        /// to update is chosen by it.
        /// </summary>
        private DateTime m_Date;
        /// <summary>
        /// Input lines. Each supplies an earnings rate name and a tracking option name, which the
        /// export resolves to Xero IDs.
        /// </summary>
        private System.Collections.ObjectModel.Collection<QuickBookEntities.XeroTimesheetLines> m_TimesheetLines = new System.Collections.ObjectModel.Collection<QuickBookEntities.XeroTimesheetLines>();
        /// <summary>
        /// Lines already on the matching AU timesheet. The export sends them again, except for the
        /// one it replaces.
        /// </summary>
        private List<Xero.NetStandard.OAuth2.Model.PayrollAu.TimesheetLine> m_ExistingTimesheetLines = new List<Xero.NetStandard.OAuth2.Model.PayrollAu.TimesheetLine>();
        /// <summary>
        /// Lines already on the matching NZ timesheet. They are used only to find an existing line
        /// to update.
        /// </summary>
        private List<Xero.NetStandard.OAuth2.Model.PayrollNz.TimesheetLine> m_ExistingTimesheetLines1 = new List<Xero.NetStandard.OAuth2.Model.PayrollNz.TimesheetLine>();
        /// <summary>
        /// Lines already on the matching UK timesheet, used the same way as the NZ list.
        /// </summary>
        private List<Xero.NetStandard.OAuth2.Model.PayrollUk.TimesheetLine> m_ExistingTimesheetLines2 = new List<Xero.NetStandard.OAuth2.Model.PayrollUk.TimesheetLine>();
        public XeroTimesheetsEntry()
        { }

        /// <summary>
        /// Set by the active-timesheet search. Every request that targets an existing timesheet
        /// parses it as a GUID, so it must hold a GUID string or null.
        /// </summary>
        public string TimesheetID
        {
            get { return this.m_TimesheetID; }
            set { this.m_TimesheetID = value; }
        }

        public string PayrollCalendarID
        {
            get { return this.m_PayrollCalendarID; }
            set { this.m_PayrollCalendarID = value; }
        }

        public string EmployeeID
        {
            get { return this.m_EmployeeID; }
            set { this.m_EmployeeID = value; }
        }

        /// <summary>
        /// Kept as text for serialization. The export takes the period from CommonUtilities instead
        /// of from StartDate and EndDate.
        /// </summary>
        public string StartDate
        {
            get { return this.m_StartDate; }
            set { this.m_StartDate = value; }
        }

        public string EndDate
        {
            get { return this.m_EndDate; }
            set { this.m_EndDate = value; }
        }

        /// <summary>
        /// Text such as Draft or APPROVED. GetStatusCode or GetAuStatusCode turns it into a number
        /// for the country's status enum.
        /// </summary>
        public string Status
        {
            get { return this.m_Status; }
            set { this.m_Status = value; }
        }

        public string TotalHours
        {
            get { return this.m_TotalHours; }
            set { this.m_TotalHours = value; }
        }

        public string NumberOfUnits
        {
            get { return this.m_NumberOfUnits; }
            set { this.m_NumberOfUnits = value; }
        }


        public DateTime UpdatedDateUTC
        {
            get { return this.m_UpdatedDateUTC; }
            set { this.m_UpdatedDateUTC= value; }
        }

        /// <summary>
        /// Compared as a full DateTime against period boundaries and day entries, so its time of
        /// day matters.
        /// </summary>
        public DateTime Date
        {
            get { return this.m_Date; }
            set { this.m_Date = value; }
        }
        public System.Collections.ObjectModel.Collection<QuickBookEntities.XeroTimesheetLines> TimesheetLines
        {
            get { return this.m_TimesheetLines; }
            set { this.m_TimesheetLines = value; }
        }

        /// <summary>
        /// Filled during the NZ and UK export from the existing lines and read back there to choose
        /// between updating and adding a line.
        /// </summary>
        public string TimesheetLineID
        {
            get { return this.m_TimesheetLineID; }
            set { this.m_TimesheetLineID = value; }
        }


        public List<Xero.NetStandard.OAuth2.Model.PayrollAu.TimesheetLine> ExitingTimesheetLines
    {
        get { return this.m_ExistingTimesheetLines; }
        set { this.m_ExistingTimesheetLines = value; }
    }


        public List<Xero.NetStandard.OAuth2.Model.PayrollNz.TimesheetLine> ExitingTimesheetLines1
        {
            get { return this.m_ExistingTimesheetLines1; }
            set { this.m_ExistingTimesheetLines1 = value; }
        }

        public List<Xero.NetStandard.OAuth2.Model.PayrollUk.TimesheetLine> ExitingTimesheetLines2
        {
            get { return this.m_ExistingTimesheetLines2; }
            set { this.m_ExistingTimesheetLines2 = value; }
        }

        /// <summary>
        /// GEt employee existing or not 
        /// </summary>
        public async System.Threading.Tasks.Task<bool> CheckAndGetEmployeeExistsInXeroAsync(string employeeName)
        {
                // Resolves employeeName to a Xero employee, keeps its GUID in
                // CommonUtilities.existTxnId and its calendar in PayrollCalendarID, and sets
                // CommonUtilities.StartDate and EndDate to the pay period containing Date. The
                // result is read back from the static refnoflag: true when an employee and
                // calendar were found. Any exception clears existTxnId and gives false.
                try
                    {
                    
                        // Any CountryVersion other than AU, NZ or UK skips all three branches and
                        // returns refnoflag unchanged.
                        if (CommonUtilities.GetInstance().CountryVersion == "AU")
                        {
                            Xero.NetStandard.OAuth2.Model.PayrollAu.Employees employees = new Xero.NetStandard.OAuth2.Model.PayrollAu.Employees();
                            Xero.NetStandard.OAuth2.Model.PayrollAu.PayrollCalendars payrollCalendar = new Xero.NetStandard.OAuth2.Model.PayrollAu.PayrollCalendars();
                            XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                            // The access token and tenant ID are read from the stored connection
                            // settings, and every request here passes them.
                            XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                            PayrollAuApi payrollApiInstance = new PayrollAuApi();
                            // Only the first two space-separated words are used. "First Middle
                            // Last" searches FirstName "First" and LastName "Middle", and a single
                            // word searches by first name alone.
                            var name = employeeName.Split(' ');
                            string where = string.Empty;
                            if (name.Length > 1)
                            {
                                where = "FirstName == \"" + name[0] + "\" and LastName == \"" + name[1] + "\"";
                            }
                            else
                            {
                                where = "FirstName == \"" + employeeName + "\"";
                            }
                            // Passes the built filter expression to the employee query. Wait
                            // blocks until the reply arrives, so a failed request surfaces as an
                            // AggregateException, which the final catch turns into false.
                            var task = payrollApiInstance.GetEmployeesAsync(connectionDetails.AccessToken, connectionDetails.TenantID, null, where, null);
                            task.Wait();
                            employees = task.Result;
                            // AU takes the first returned employee with no further name check.
                            if (employees._Employees.Count > 0)
                            {
                                // The flag is raised before the calendar lookup, and a missing
                                // calendar lowers it again below.
                                TransactionImporter.TransactionImporter.refnoflag = true;
                                // existTxnId falls back to Guid.Empty if the returned employee has
                                // no ID.
                                CommonUtilities.GetInstance().existTxnId = employees._Employees[0].EmployeeID ?? Guid.Empty;
                                // PayrollCalendarID.Value throws when the employee has no
                                // calendar. That reaches the catch and reports the employee as not
                                // found.
                                PayrollCalendarID = employees._Employees[0].PayrollCalendarID.Value.ToString();
                            var calendartask = payrollApiInstance.GetPayrollCalendarAsync(connectionDetails.AccessToken, connectionDetails.TenantID, employees._Employees[0].PayrollCalendarID.Value);
                            calendartask.Wait();
                            payrollCalendar = calendartask.Result;
                            if (payrollCalendar._PayrollCalendars.Count>0)
                            {
                                // The calendar's start date seeds the period. The switch derives
                                // the end date from the calendar type and then shifts the period
                                // to contain Date.
                                CommonUtilities.GetInstance().StartDate = payrollCalendar._PayrollCalendars[0].StartDate;
                                // CalendarType is compared as text in both title and upper case. A
                                // type not listed sets no end date and leaves the period
                                // unshifted.
                                switch (payrollCalendar._PayrollCalendars[0].CalendarType.ToString())
                                {
                                    // The end date is the start plus the length minus one, so a
                                    // weekly calendar starting on a Monday ends on the following
                                    // Sunday.
                                    case "Weekly":
                                        CommonUtilities.GetInstance().EndDate = payrollCalendar._PayrollCalendars[0].StartDate.Value.AddDays(6);
                                        GetTimesheetPeriod(7);
                                        break;
                                    case "WEEKLY":
                                        CommonUtilities.GetInstance().EndDate = payrollCalendar._PayrollCalendars[0].StartDate.Value.AddDays(6);
                                        GetTimesheetPeriod(7);
                                        break;
                                    // Fortnightly and four-weekly follow the same rule: 13 and 27
                                    // days after the start.
                                    case "Fortnightly":
                                        CommonUtilities.GetInstance().EndDate = payrollCalendar._PayrollCalendars[0].StartDate.Value.AddDays(13);
                                        GetTimesheetPeriod(14);
                                        break;
                                    case "FORTNIGHTLY":
                                        CommonUtilities.GetInstance().EndDate = payrollCalendar._PayrollCalendars[0].StartDate.Value.AddDays(13);
                                        GetTimesheetPeriod(14);
                                        break;
                                    case "Fourweekly":
                                        CommonUtilities.GetInstance().EndDate = payrollCalendar._PayrollCalendars[0].StartDate.Value.AddDays(27);
                                        GetTimesheetPeriod(28);
                                        break;
                                    case "FOURWEEKLY":
                                        CommonUtilities.GetInstance().EndDate = payrollCalendar._PayrollCalendars[0].StartDate.Value.AddDays(27);
                                        GetTimesheetPeriod(28);
                                        break;
                                    // Monthly ends on the day before the same date next month, for
                                    // example 15 Jan to 14 Feb. The 30 passed on only selects
                                    // month-based shifting.
                                    case "Monthly":
                                        CommonUtilities.GetInstance().EndDate = payrollCalendar._PayrollCalendars[0].StartDate.Value.AddMonths(1).AddDays(-1);
                                        GetTimesheetPeriod(30);
                                        break;
                                    case "MONTHLY":
                                        CommonUtilities.GetInstance().EndDate = payrollCalendar._PayrollCalendars[0].StartDate.Value.AddMonths(1).AddDays(-1);
                                        GetTimesheetPeriod(30);
                                        break;
                                    // Twice-monthly is handled as a fixed 60-day block and
                                    // quarterly as a fixed 90-day block.
                                    case "Twicemonthly":
                                        CommonUtilities.GetInstance().EndDate = payrollCalendar._PayrollCalendars[0].StartDate.Value.AddDays(59);
                                        GetTimesheetPeriod(60);
                                        break;
                                    case "TWICEMONTHLY":
                                        CommonUtilities.GetInstance().EndDate = payrollCalendar._PayrollCalendars[0].StartDate.Value.AddDays(59);
                                        GetTimesheetPeriod(60);
                                        break;
                                    case "Quarterly":
                                        CommonUtilities.GetInstance().EndDate = payrollCalendar._PayrollCalendars[0].StartDate.Value.AddDays(89);
                                        GetTimesheetPeriod(90);
                                        break;
                                    case "QUARTERLY":
                                        CommonUtilities.GetInstance().EndDate = payrollCalendar._PayrollCalendars[0].StartDate.Value.AddDays(89);
                                        GetTimesheetPeriod(90);
                                        break;
                                }
                            }
                            else
                            {
                                // The employee matched but no calendar came back, so the lookup
                                // reports not found.
                                CommonUtilities.GetInstance().existTxnId = Guid.Empty;
                                TransactionImporter.TransactionImporter.refnoflag = false;
                            }
                            }
                            else
                            {
                                // No employee matched the filter.
                                CommonUtilities.GetInstance().existTxnId = Guid.Empty;
                            TransactionImporter.TransactionImporter.refnoflag = false;
                            }
                        }
                        else if (CommonUtilities.GetInstance().CountryVersion == "NZ")
                        {
                            // NZ follows the same steps with the NZ payroll API, whose calendar
                            // reply already gives the current period's start and end.
                            Xero.NetStandard.OAuth2.Model.PayrollNz.Employees employees = new Xero.NetStandard.OAuth2.Model.PayrollNz.Employees();
                            Xero.NetStandard.OAuth2.Model.PayrollNz.PayRunCalendarObject payrollCalendar = new Xero.NetStandard.OAuth2.Model.PayrollNz.PayRunCalendarObject();
                                XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                                XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                                PayrollNzApi payrollApiInstance = new PayrollNzApi();
                                var name = employeeName.Split(' ');
                            string firstnamewhere = null;
                            string lastnamewhere = null;
                            if (name.Length > 1)
                            {
                                // The split words feed the first-name and last-name filters
                                // separately, and any third or later word is dropped.
                                firstnamewhere = name[0];
                                lastnamewhere = name[1];
                            }
                            else
                            {
                                firstnamewhere = employeeName;
                            }
                            // The NZ query takes first and last name as separate arguments rather
                            // than a filter expression. lastnamewhere stays null for single-word
                            // names.
                            var task = payrollApiInstance.GetEmployeesAsync(connectionDetails.AccessToken, connectionDetails.TenantID, firstnamewhere, lastnamewhere);
                            task.Wait();
                            employees = task.Result;
                            if (employees._Employees.Count > 0)
                            {
                                // Each returned employee whose first name equals the first word is
                                // processed in turn, so with several matches the last one's ID,
                                // calendar and period remain. If none match, this branch changes
                                // neither refnoflag nor existTxnId.
                                foreach (var item in employees._Employees)
                                {
                                    // Exact, case-sensitive comparison with the first word of
                                    // employeeName.
                                    if (item.FirstName == name[0])
                                    {
                                        TransactionImporter.TransactionImporter.refnoflag = true;
                                        CommonUtilities.GetInstance().existTxnId =item.EmployeeID ?? Guid.Empty;
                                        PayrollCalendarID = item.PayrollCalendarID.Value.ToString();
                                        // The employee's calendar ID selects the pay-run calendar.
                                        // A missing calendar ID throws into the catch.
                                        var calendartask = payrollApiInstance.GetPayRunCalendarAsync(connectionDetails.AccessToken, connectionDetails.TenantID, item.PayrollCalendarID.Value);
                                        calendartask.Wait();
                                        payrollCalendar = calendartask.Result;
                                        if (payrollCalendar.PayRunCalendar != null)
                                        {
                                            // Both period dates come straight from the calendar,
                                            // so only the shift to contain Date remains.
                                            CommonUtilities.GetInstance().StartDate = payrollCalendar.PayRunCalendar.PeriodStartDate;
                                            CommonUtilities.GetInstance().EndDate = payrollCalendar.PayRunCalendar.PeriodEndDate;
                                            var type = payrollCalendar.PayRunCalendar.CalendarType;
                                            // The calendar type only selects the period length
                                            // passed to GetTimesheetPeriod. Unlisted types leave
                                            // the period as Xero gave it.
                                            switch (type.ToString())
                                            {
                                                case "Weekly":
                                                    GetTimesheetPeriod(7);
                                                    break;
                                                case "WEEKLY":
                                                    GetTimesheetPeriod(7);
                                                    break;
                                                case "Fortnightly":
                                                    GetTimesheetPeriod(14);
                                                    break;
                                                case "FORTNIGHTLY":
                                                    GetTimesheetPeriod(14);
                                                    break;
                                                case "Fourweekly":
                                                    GetTimesheetPeriod(28);
                                                    break;
                                                case "FOURWEEKLY":
                                                    GetTimesheetPeriod(28);
                                                    break;
                                                case "Monthly":
                                                    GetTimesheetPeriod(30);
                                                    break;
                                                case "MONTHLY":
                                                    GetTimesheetPeriod(30);
                                                    break;
                                                case "Twicemonthly":
                                                    GetTimesheetPeriod(60);
                                                    break;
                                                case "TWICEMONTHLY":
                                                    GetTimesheetPeriod(60);
                                                    break;
                                                case "Quarterly":
                                                    GetTimesheetPeriod(90);
                                                    break;
                                                case "QUARTERLY":
                                                    GetTimesheetPeriod(90);
                                                    break;

                                            }
                                        }
                                        else
                                        {
                                            // A calendar reply without a pay-run calendar reports
                                            // the employee as not found.
                                            CommonUtilities.GetInstance().existTxnId = Guid.Empty;
                                            TransactionImporter.TransactionImporter.refnoflag = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                CommonUtilities.GetInstance().existTxnId = Guid.Empty;
                                TransactionImporter.TransactionImporter.refnoflag = false;
                            }
                        }
                        else if (CommonUtilities.GetInstance().CountryVersion == "UK")
                        {
                            // UK repeats the NZ steps with the UK payroll API and models.
                            Xero.NetStandard.OAuth2.Model.PayrollUk.Employees employees = new Xero.NetStandard.OAuth2.Model.PayrollUk.Employees();
                            Xero.NetStandard.OAuth2.Model.PayrollUk.PayRunCalendarObject payrollCalendar = new Xero.NetStandard.OAuth2.Model.PayrollUk.PayRunCalendarObject();
                            XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                            XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                            PayrollUkApi payrollApiInstance = new PayrollUkApi();
                            var name = employeeName.Split(' ');
                            string firstnamewhere = null;
                            string lastnamewhere = null;
                            if (name.Length > 1)
                            {
                                firstnamewhere = name[0];
                                lastnamewhere = name[1];
                            }
                            else
                            {
                                firstnamewhere = employeeName;
                            }
                            // Separate first-name and last-name arguments, as in the NZ branch.
                            var task = payrollApiInstance.GetEmployeesAsync(connectionDetails.AccessToken, connectionDetails.TenantID, firstnamewhere, lastnamewhere);
                            task.Wait();
                            employees = task.Result;
                            if (employees._Employees.Count > 0)
                            {
                                foreach (var item in employees._Employees)
                                {
                                    // As with NZ, the last employee whose first name matches
                                    // exactly decides the stored ID, calendar and period.
                                    if (item.FirstName == name[0])
                                    {
                                        TransactionImporter.TransactionImporter.refnoflag = true;
                                        CommonUtilities.GetInstance().existTxnId = item.EmployeeID ?? Guid.Empty;
                                        PayrollCalendarID = item.PayrollCalendarID.Value.ToString();
                                        var calendartask = payrollApiInstance.GetPayRunCalendarAsync(connectionDetails.AccessToken, connectionDetails.TenantID, item.PayrollCalendarID.Value);
                                        calendartask.Wait();
                                        payrollCalendar = calendartask.Result;
                                        if (payrollCalendar.PayRunCalendar != null)
                                        {
                                            // The UK calendar also supplies the current period's
                                            // start and end directly.
                                            CommonUtilities.GetInstance().StartDate = payrollCalendar.PayRunCalendar.PeriodStartDate;
                                            CommonUtilities.GetInstance().EndDate = payrollCalendar.PayRunCalendar.PeriodEndDate;
                                            var type = payrollCalendar.PayRunCalendar.CalendarType;
                                            switch (type.ToString())
                                            {
                                                case "Weekly":
                                                    GetTimesheetPeriod(7);
                                                    break;
                                                case "WEEKLY":
                                                    GetTimesheetPeriod(7);
                                                    break;
                                                case "Fortnightly":
                                                    GetTimesheetPeriod(14);
                                                    break;
                                                case "FORTNIGHTLY":
                                                    GetTimesheetPeriod(14);
                                                    break;
                                                case "Fourweekly":
                                                    GetTimesheetPeriod(28);
                                                    break;
                                                case "FOURWEEKLY":
                                                    GetTimesheetPeriod(28);
                                                    break;
                                                case "Monthly":
                                                    GetTimesheetPeriod(30);
                                                    break;
                                                case "MONTHLY":
                                                    GetTimesheetPeriod(30);
                                                    break;
                                                case "Twicemonthly":
                                                    GetTimesheetPeriod(60);
                                                    break;
                                                case "TWICEMONTHLY":
                                                    GetTimesheetPeriod(60);
                                                    break;
                                                case "Quarterly":
                                                    GetTimesheetPeriod(90);
                                                    break;
                                                case "QUARTERLY":
                                                    GetTimesheetPeriod(90);
                                                    break;

                                            }
                                        }
                                        else
                                        {
                                            // No pay-run calendar in the reply means not found.
                                            CommonUtilities.GetInstance().existTxnId = Guid.Empty;
                                            TransactionImporter.TransactionImporter.refnoflag = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                CommonUtilities.GetInstance().existTxnId = Guid.Empty;
                                TransactionImporter.TransactionImporter.refnoflag = false;
                            }
                        }
                    }
                catch(Exception)
                    {
                    // Any failure, such as a missing field or a failed request, reports the
                    // employee as absent.
                    CommonUtilities.GetInstance().existTxnId = Guid.Empty;
                    TransactionImporter.TransactionImporter.refnoflag = false;
                    }
            // The result is read back from the static flag, so the flag and the return value
            // always agree.
            return TransactionImporter.TransactionImporter.refnoflag;
        }


        /// <summary>
        /// Checks whether a timesheet with ID TimesheetId exists in the current edition's payroll
        /// and stores the answer in refnoflag. The string is parsed as a GUID, so a non-GUID value
        /// throws into the catch and gives false, as does any failed request. A CountryVersion
        /// other than AU, NZ or UK returns the flag's previous value.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> CheckAndGetTimesheetsExistsInXeroAsync(string TimesheetId)
        {

            try
            {
                if (CommonUtilities.GetInstance().CountryVersion == "AU")
                {
                    var TimesheetResponse = new Xero.NetStandard.OAuth2.Model.PayrollAu.TimesheetObject();
                    XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                    XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                    var payrollApiInstance = new PayrollAuApi();
                    // Wait blocks until the reply arrives. If the reply has no Timesheet, reading
                    // its TimesheetID throws and the catch gives false.
                    var task = payrollApiInstance.GetTimesheetAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(TimesheetId));
                    task.Wait();
                    TimesheetResponse = task.Result;
                    // TimesheetID is a nullable GUID, so only a present ID counts as found.
                    if (TimesheetResponse.Timesheet.TimesheetID != null)
                    {
                        TransactionImporter.TransactionImporter.refnoflag = true;
                    }
                    else
                    {
                        TransactionImporter.TransactionImporter.refnoflag = false;
                    }
                }
                else if (CommonUtilities.GetInstance().CountryVersion == "NZ")
                {
                    var TimesheetResponse = new Xero.NetStandard.OAuth2.Model.PayrollNz.TimesheetObject();
                    XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                    XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                    var payrollApiInstance = new PayrollNzApi();
                    // Same check for NZ with the NZ payroll API.
                    var task = payrollApiInstance.GetTimesheetAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(TimesheetId));
                    task.Wait();
                    TimesheetResponse = task.Result;
                    if (TimesheetResponse.Timesheet.TimesheetID != null)
                    {
                        TransactionImporter.TransactionImporter.refnoflag = true;
                    }
                    else
                    {
                        TransactionImporter.TransactionImporter.refnoflag = false;
                    }
                }
                else if (CommonUtilities.GetInstance().CountryVersion == "UK")
                {
                    var TimesheetResponse = new Xero.NetStandard.OAuth2.Model.PayrollUk.TimesheetObject();
                    XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                    XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                    var payrollApiInstance = new PayrollUkApi();
                    // Same check for UK with the UK payroll API.
                    var task = payrollApiInstance.GetTimesheetAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(TimesheetId));
                    task.Wait();
                    TimesheetResponse = task.Result;
                    if (TimesheetResponse.Timesheet.TimesheetID != null)
                    {
                        TransactionImporter.TransactionImporter.refnoflag = true;
                    }
                    else
                    {
                        TransactionImporter.TransactionImporter.refnoflag = false;
                    }
                }
            }
            catch (Exception ex)
            {
                TransactionImporter.TransactionImporter.refnoflag = false;
            }
            return TransactionImporter.TransactionImporter.refnoflag;
        }

        /// <summary>
        /// Finds the employee's timesheet whose StartDate to EndDate range contains Date. On a
        /// match it stores TimesheetID, copies that timesheet's period into CommonUtilities, loads
        /// its lines into the country's existing-lines list and returns true at once. Without a
        /// match TimesheetID is null and the result is false. EmployeeName must hold the employee
        /// GUID, and NZ and UK also parse PayrollCalendarID, so a null or malformed value throws
        /// into the catch and gives false.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> CheckAndGetActiveTimesheetsExistsInXeroAsync(string EmployeeName)
        {
            try
            {
                if (CommonUtilities.GetInstance().CountryVersion == "AU")
                {
                    var TimesheetsResponse = new Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheets();
                    XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                    XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                    var payrollApiInstance = new PayrollAuApi();
                 
                    String where = string.Empty;
                    // Parsing first rejects non-GUID input before it goes into the AU filter text
                    // on employeeId.
                    var empGuid = Guid.Parse(EmployeeName);
                    where = "employeeId == Guid(\"" + empGuid +"\")";
                    var task = payrollApiInstance.GetTimesheetsAsync(connectionDetails.AccessToken, connectionDetails.TenantID, null, where, null, null);
                    task.Wait();
                    TimesheetsResponse = task.Result;
                    if (TimesheetsResponse._Timesheets.Count > 0)
                    {
                        foreach (var item in TimesheetsResponse._Timesheets)
                        {
                            // Both ends are inclusive, so a timesheet ending on Date still
                            // matches. Full DateTime values are compared, so Date's time of day
                            // counts.
                            if (item.StartDate <= this.Date && item.EndDate >= this.Date)
                            {
                                // The period is taken from the found timesheet, replacing the one
                                // derived from the calendar, so the export sends exactly the
                                // existing period.
                                TimesheetID = item.TimesheetID.Value.ToString();
                                CommonUtilities.GetInstance().StartDate = item.StartDate;
                                CommonUtilities.GetInstance().EndDate = item.EndDate;
                                // Lines are replaced only when the timesheet has some. An empty
                                // timesheet leaves ExitingTimesheetLines as it was.
                                if (item.TimesheetLines.Count > 0)
                                {
                                        ExitingTimesheetLines = item.TimesheetLines;
                                }
                                // Returns on the first timesheet that contains Date, so later ones
                                // are not examined.
                                return TransactionImporter.TransactionImporter.refnoflag = true;
                            }
                            else
                            {
                                // A non-matching timesheet clears the result. After the loop, the
                                // flag is false and TimesheetID is null unless a return happened.
                                TransactionImporter.TransactionImporter.refnoflag = false;
                                TimesheetID = null;
                            }

                        }
                    }
                    else
                    {
                        TransactionImporter.TransactionImporter.refnoflag = false;
                        TimesheetID = null;
                    }

                }
                else if (CommonUtilities.GetInstance().CountryVersion == "NZ")
                {
                    var TimesheetsResponse = new Xero.NetStandard.OAuth2.Model.PayrollNz.Timesheets();
                    var TimesheetResponse = new Xero.NetStandard.OAuth2.Model.PayrollNz.TimesheetObject();
                    XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                    XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                    var payrollApiInstance = new PayrollNzApi();
                    // The NZ list query filters by employee and payroll calendar as GUID
                    // arguments. PayrollCalendarID comes from the employee lookup.
                    var task = payrollApiInstance.GetTimesheetsAsync(connectionDetails.AccessToken, connectionDetails.TenantID, null, Guid.Parse(EmployeeName), Guid.Parse(PayrollCalendarID));
                    task.Wait();
                    TimesheetsResponse = task.Result;
                    if (TimesheetsResponse._Timesheets.Count > 0)
                    {
                        foreach (var item in TimesheetsResponse._Timesheets)
                        {
                            if (item.StartDate <= this.Date && item.EndDate >= this.Date)
                            {
                                TimesheetID = item.TimesheetID.Value.ToString();
                                CommonUtilities.GetInstance().StartDate = item.StartDate;
                                CommonUtilities.GetInstance().EndDate = item.EndDate;
                                if (TimesheetID != null)
                                {
                                    // The timesheet is fetched again by ID, and its lines are
                                    // taken from that single-timesheet reply.
                                    var TimesheetResponsetask = payrollApiInstance.GetTimesheetAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(TimesheetID));
                                    TimesheetResponsetask.Wait();
                                    TimesheetResponse = TimesheetResponsetask.Result;
                                    // Timesheet is checked for null before its lines are read. No
                                    // lines leaves ExitingTimesheetLines1 unchanged.
                                    if (TimesheetResponse.Timesheet != null && TimesheetResponse.Timesheet.TimesheetLines.Count > 0)
                                    {
                                        ExitingTimesheetLines1 = TimesheetResponse.Timesheet.TimesheetLines;
                                    }
                                }
                                return TransactionImporter.TransactionImporter.refnoflag = true;
                            }
                            else
                            {
                                TransactionImporter.TransactionImporter.refnoflag = false;
                                TimesheetID = null;
                            }

                        }
                    }
                    else
                    {
                        TransactionImporter.TransactionImporter.refnoflag = false;
                        TimesheetID = null;
                    }

                }
                else if(CommonUtilities.GetInstance().CountryVersion == "UK")
                {
                    var TimesheetsResponse = new Xero.NetStandard.OAuth2.Model.PayrollUk.Timesheets();
                    var TimesheetResponse = new Xero.NetStandard.OAuth2.Model.PayrollUk.TimesheetObject();
                    XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                    XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                    var payrollApiInstance = new PayrollUkApi();
                    // The UK search matches the NZ one, with UK types, and fills
                    // ExitingTimesheetLines2.
                    var task = payrollApiInstance.GetTimesheetsAsync(connectionDetails.AccessToken, connectionDetails.TenantID, null, Guid.Parse(EmployeeName), Guid.Parse(PayrollCalendarID));
                    task.Wait();
                    TimesheetsResponse = task.Result;
                    if (TimesheetsResponse._Timesheets.Count > 0)
                    {
                        foreach (var item in TimesheetsResponse._Timesheets)
                        {
                            if (item.StartDate <= this.Date && item.EndDate >= this.Date)
                            {
                                TimesheetID = item.TimesheetID.Value.ToString();
                                CommonUtilities.GetInstance().StartDate = item.StartDate;
                                CommonUtilities.GetInstance().EndDate = item.EndDate;
                                if (TimesheetID != null)
                                {
                                    var TimesheetResponsetask = payrollApiInstance.GetTimesheetAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(TimesheetID));
                                    TimesheetResponsetask.Wait();
                                    TimesheetResponse = TimesheetResponsetask.Result;
                                    if (TimesheetResponse.Timesheet != null && TimesheetResponse.Timesheet.TimesheetLines.Count > 0)
                                    {
                                        ExitingTimesheetLines2 = TimesheetResponse.Timesheet.TimesheetLines;
                                    }
                                }
                                return TransactionImporter.TransactionImporter.refnoflag = true;
                            }
                            else
                            {
                                TransactionImporter.TransactionImporter.refnoflag = false;
                                TimesheetID = null;
                            }

                        }
                    }
                    else
                    {
                        TransactionImporter.TransactionImporter.refnoflag = false;
                        TimesheetID = null;
                    }

                }
            }
            catch (Exception ex)
            {
                // A failure reports no active timesheet but leaves TimesheetID as last set.
                TransactionImporter.TransactionImporter.refnoflag = false;
            }
            return TransactionImporter.TransactionImporter.refnoflag;
        }


        /// <summary>
        /// Looks up an earnings rate by exact, case-sensitive name and returns its Xero ID as text.
        /// Every rate is scanned, and the last one with that name wins. With no match or on any
        /// exception, AU and NZ return an empty string. UK returns the fixed ID preset in its
        /// branch, which a name match replaces.
        /// </summary>
        public async System.Threading.Tasks.Task<string> CheckAndGetEarningRateExistsInXeroAsync(string EarningRate)
        {
            string EarningRateId = string.Empty;
            try
            {
                if (CommonUtilities.GetInstance().CountryVersion == "AU")
                {
                    var response = new Xero.NetStandard.OAuth2.Model.PayrollAu.PayItems();
                    XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                    XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                    var payrollApiInstance = new PayrollAuApi();
                    var task = payrollApiInstance.GetPayItemsAsync(connectionDetails.AccessToken, connectionDetails.TenantID);
                    task.Wait();
                    response = task.Result;
                    // AU earnings rates sit inside the pay items reply rather than in a list of
                    // their own.
                    if (response != null && response._PayItems.EarningsRates.Count>0)
                    {
                        foreach (var item in response._PayItems.EarningsRates)
                        {
                            // A later rate with the same name overwrites an earlier match.
                            if (item.Name ==EarningRate)
                            {
                                EarningRateId = item.EarningsRateID.ToString();
                            }
                        }
                    }
                }
                else if (CommonUtilities.GetInstance().CountryVersion == "NZ")
                {
                    var response = new Xero.NetStandard.OAuth2.Model.PayrollNz.EarningsRates();
                    XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                    XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                    var payrollApiInstance = new PayrollNzApi();
                    var task = payrollApiInstance.GetEarningsRatesAsync(connectionDetails.AccessToken, connectionDetails.TenantID);
                    task.Wait();
                    response = task.Result;
                    // NZ returns its earnings rates as their own list. The same last-match rule
                    // applies.
                    if (response != null && response._EarningsRates.Count > 0)
                    {
                        foreach (var item in response._EarningsRates)
                        {
                            if (item.Name == EarningRate)
                            {
                                EarningRateId = item.EarningsRateID.ToString();
                            }
                        }
                    }
                }
                else if (CommonUtilities.GetInstance().CountryVersion == "UK")
                {
                    var response = new Xero.NetStandard.OAuth2.Model.PayrollUk.EarningsRates();
                    XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                    XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                    var payrollApiInstance = new PayrollUkApi();
                    // This is the UK result unless a rate name matches. It is also returned if the
                    // request below fails, because the empty catch leaves the current value in
                    // place.
                    EarningRateId = "ae529133-88aa-41fe-937c-2f9036836295";
                    var task = payrollApiInstance.GetEarningsRatesAsync(connectionDetails.AccessToken, connectionDetails.TenantID);
                    task.Wait();
                    response = task.Result;
                    if (response != null && response._EarningsRates.Count > 0)
                    {
                        foreach (var item in response._EarningsRates)
                        {
                            if (item.Name == EarningRate)
                            {
                                EarningRateId = item.EarningsRateID.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            { }
            return EarningRateId;
        }
        
        /// <summary>
        /// Resolves a tracking option name to its ID within the category that payroll uses for
        /// timesheets. The payroll API gives that category's ID, then the accounting API fetches
        /// the category and its options, which are compared by exact name, with the last match
        /// winning. Returns an empty string when nothing matches or on any failure, including
        /// settings without a timesheet category.
        /// </summary>
        public async System.Threading.Tasks.Task<string> CheckAndGetTrackingRateExistsInXeroAsync(string TrackingRate)
        {
            string TrackingRateId = string.Empty;
            try
            {
                if (CommonUtilities.GetInstance().CountryVersion == "AU")
                {
                    var response = new Xero.NetStandard.OAuth2.Model.PayrollAu.SettingsObject();
                    var response1 = new AccountingTrackingCategories();
                    XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                    XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                    var settingapiInstance = new PayrollAuApi();
                    var trackingapiInstance = new AccountingApi();
                    var task = settingapiInstance.GetSettingsAsync(connectionDetails.AccessToken, connectionDetails.TenantID);
                    task.Wait();
                    response = task.Result;
                    if (response.Settings != null && response.Settings.TrackingCategories != null)
                    {
                        // The category ID is converted to text and parsed back into a GUID. A
                        // missing timesheet category makes this throw, and the result ends up
                        // empty.
                        var task1 = trackingapiInstance.GetTrackingCategoryAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(response.Settings.TrackingCategories.TimesheetCategories.TrackingCategoryID.Value.ToString()));
                        task1.Wait();
                        response1 = task1.Result;
                        if (response1._TrackingCategories != null)
                        {
                            // The category call returns a collection, so the options of every
                            // category in it are searched.
                            foreach (var item in response1._TrackingCategories)
                            {
                                foreach (var item1 in item.Options)
                                {
                                    if (item1.Name == TrackingRate)
                                    {
                                        TrackingRateId = item1.TrackingOptionID.Value.ToString();
                                    }
                                }

                            }
                        }
                    }
                }
                   else if (CommonUtilities.GetInstance().CountryVersion == "NZ")
                {
                    var response = new Xero.NetStandard.OAuth2.Model.PayrollNz.TrackingCategories();
                    var response1 = new AccountingTrackingCategories();
                    XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                    XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                    var settingapiInstance = new PayrollNzApi();
                    var trackingapiInstance = new AccountingApi();
                    // NZ and UK expose the timesheet tracking category through a tracking
                    // categories call rather than through payroll settings.
                    var task = settingapiInstance.GetTrackingCategoriesAsync(connectionDetails.AccessToken, connectionDetails.TenantID);
                    task.Wait();
                    response = task.Result;
                    if (response._TrackingCategories!=null)
                    {
                        // TimesheetTrackingCategoryID.Value throws when no timesheet category is
                        // set, which leaves the result empty.
                        var task1 = trackingapiInstance.GetTrackingCategoryAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(response._TrackingCategories.TimesheetTrackingCategoryID.Value.ToString()));
                        task1.Wait();
                        response1 = task1.Result;
                        if (response1._TrackingCategories != null)
                        {
                            foreach (var item in response1._TrackingCategories)
                            {
                                foreach (var item1 in item.Options)
                                {
                                    if (item1.Name == TrackingRate)
                                    {
                                        TrackingRateId = item1.TrackingOptionID.Value.ToString();
                                    }
                                }

                            }
                        }
                    }
                }
                else if (CommonUtilities.GetInstance().CountryVersion == "UK")
                {
                    var response = new Xero.NetStandard.OAuth2.Model.PayrollUk.TrackingCategories();
                    var response1 = new AccountingTrackingCategories();
                    XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                    XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                    var settingapiInstance = new PayrollUkApi();
                    var trackingapiInstance = new AccountingApi();
                    var task = settingapiInstance.GetTrackingCategoriesAsync(connectionDetails.AccessToken, connectionDetails.TenantID);
                    task.Wait();
                    response = task.Result;
                    if (response._TrackingCategories != null)
                    {
                        // Same two-step lookup as NZ, with the UK payroll API for the category ID.
                        var task1 = trackingapiInstance.GetTrackingCategoryAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(response._TrackingCategories.TimesheetTrackingCategoryID.Value.ToString()));
                        task1.Wait();
                        response1 = task1.Result;
                        if (response1._TrackingCategories != null)
                        {
                            foreach (var item in response1._TrackingCategories)
                            {
                                foreach (var item1 in item.Options)
                                {
                                    if (item1.Name == TrackingRate)
                                    {
                                        TrackingRateId = item1.TrackingOptionID.Value.ToString();
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            { }
            return TrackingRateId;
        }

        /// <summary>
        /// Builds the timesheet for Date from this entry and the state the lookups left, then
        /// creates or updates it in Xero. statusMessage and txnid are value parameters, so the
        /// outcome leaves through CommonUtilities.xeroMessage and xeroTxnId, set near the end.
        /// Returns true when a create returned a timesheet or an update call completed. An
        /// exception outside the request block shows a message box, skips setting those two values
        /// and returns false.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> ExportToQuickBooksAsync(string statusMessage, string requestText, int rowcount, string txnid)
        {
            bool reponseFlag = false;
            try
            {
                // One reply holder per edition, and only the current country's holder is filled.
                var response = new Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheets();
                var response1 = new Xero.NetStandard.OAuth2.Model.PayrollNz.TimesheetObject();
                var response2 = new Xero.NetStandard.OAuth2.Model.PayrollUk.TimesheetObject();
                String filepath = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + ((DateTime.Now).Ticks) + ".xml";
                try
                {
                    if (filepath.Contains("Program Files (x86)"))
                    {
                        filepath = filepath.Replace("Program Files (x86)", "ProgramData");
                    }
                    else
                    {
                        filepath = filepath.Replace("Program Files", "ProgramData");
                    }
                }
                catch
                { }
                XeroTimesheetsEntry timesheet = new XeroTimesheetsEntry();
                // AU sends the whole timesheet with every line, so existing lines that are not
                // being replaced have to be included again.
                if (CommonUtilities.GetInstance().CountryVersion == "AU")
                {
                    Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheet xeroTimesheet = new Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheet();
                    // Assign Employee Details
                     if (EmployeeID != string.Empty && EmployeeID != null)
                    {
                        // The employee GUID comes from the lookup stored in existTxnId. EmployeeID
                        // only decides whether it is set.
                        xeroTimesheet.EmployeeID = CommonUtilities.GetInstance().existTxnId;
                    }

                    // The period comes from CommonUtilities, set by the employee lookup and
                    // narrowed by the active-timesheet search.
                    if (CommonUtilities.GetInstance().StartDate != null)
                    {
                        xeroTimesheet.StartDate = CommonUtilities.GetInstance().StartDate;
                    }

                    if (CommonUtilities.GetInstance().EndDate != null)
                    {
                        xeroTimesheet.EndDate = CommonUtilities.GetInstance().EndDate;
                    }

                    if (Status != string.Empty && Status != null)
                    {
                        // The status text maps to an integer that is cast straight to the AU enum,
                        // so GetAuStatusCode's numbers must line up with the enum's values.
                        // Unknown text becomes 1.
                        xeroTimesheet.Status = (Xero.NetStandard.OAuth2.Model.PayrollAu.TimesheetStatus)GetAuStatusCode(Status);
                    }
                    if (TotalHours != null)
                    {
                            // Only the time of day is kept: "7:30" parses to today at 07:30,
                            // giving 7.5 hours. Text that does not parse as a date or time throws
                            // into the outer catch.
                            DateTime ts = DateTime.Parse(TotalHours);

                            TimeSpan ss = ts.TimeOfDay;
                            xeroTimesheet.Hours = Convert.ToDecimal(ss.TotalHours);
                    }
                        // One line object serves every input line. Each later input line
                        // overwrites the rate, tracking option and units of an earlier one, so at
                        // most one new line is sent.
                        Xero.NetStandard.OAuth2.Model.PayrollAu.TimesheetLine timesheetLine = new Xero.NetStandard.OAuth2.Model.PayrollAu.TimesheetLine();
                        foreach (QuickBookEntities.XeroTimesheetLines item in this.TimesheetLines)
                        {
                            QuickBookEntities.XeroTimesheetLines additem = (QuickBookEntities.XeroTimesheetLines)item;
                            // Null means the input line names no rate, and the shared line then
                            // keeps whatever rate an earlier input line set.
                            if (additem.EarningsRateID != null)
                            {
                            // The input carries the earnings rate name. It is resolved to Xero's
                            // ID, and an empty result leaves the line without a new rate.
                            var EarningRateID = await CheckAndGetEarningRateExistsInXeroAsync(additem.EarningsRateID);
                            if (EarningRateID != string.Empty && EarningRateID != "")
                            {
                                timesheetLine.EarningsRateID = Guid.Parse(EarningRateID);
                            }
                        }
                        if (additem.TrackingItemID != null)
                            {
                            // The tracking option name is resolved the same way, through the
                            // timesheet tracking category.
                            var TrackingRateID = await CheckAndGetTrackingRateExistsInXeroAsync(additem.TrackingItemID.ToString());
                            if (TrackingRateID != string.Empty && TrackingRateID != "")
                            {
                                timesheetLine.TrackingItemID = Guid.Parse(TrackingRateID);
                            }
                        }

                        if (TotalHours != null)
                        {
                            // Period length in days. A weekly period has 6 days between its ends,
                            // and the inclusive loops below produce 7 entries.
                            var noOfDays = CommonUtilities.GetInstance().EndDate - CommonUtilities.GetInstance().StartDate;
                            var nd = noOfDays.Value;
                            var noofdays = nd.TotalDays;
                            List<double> numberofunit = new List<double>();
                            string[] items = null;
                            bool timesheetLineFlag = false;
                            // startDate walks the period one day per daily-units entry.
                            var startDate = CommonUtilities.GetInstance().StartDate.Value;
                            if (ExitingTimesheetLines.Count > 0)
                            {
                                foreach(var item1 in ExitingTimesheetLines)
                                {
                                    // An existing line with the same earnings rate and tracking
                                    // option is merged: its daily units are kept except on Date.
                                    if (item1.EarningsRateID == timesheetLine.EarningsRateID && item1.TrackingItemID == timesheetLine.TrackingItemID)
                                    {
                                        // The existing units are joined into text and split back,
                                        // giving one string per day. items[i] lines up with day i
                                        // of the period.
                                        NumberOfUnits = String.Join(",", item1.NumberOfUnits);
                                        if (NumberOfUnits != null)
                                        {
                                            items = NumberOfUnits.Split(',');
                                        }
                                        // Example: period 1–7 Jan, Date 3 Jan, 7.5 hours and
                                        // existing units 8,8,0,0,0,0,0 give 8,8,7.5,0,0,0,0. The
                                        // day's old value is replaced, not added to.
                                        for (int i = 0; i <= Convert.ToInt32(noofdays); i++)
                                        {
                                            // Full DateTime equality. A Date carrying a time of
                                            // day matches no entry, so the hours are not placed.
                                            if (startDate == this.Date)
                                            {
                                                numberofunit.Add(Convert.ToDouble(xeroTimesheet.Hours));
                                            }
                                            else if (items!=null)
                                            {
                                                // Index i counts days from the period start. An
                                                // existing list shorter than the period throws into
                                                // the outer catch.
                                                numberofunit.Add(Convert.ToDouble(items[i]));
                                            }
                                            else
                                            {
                                                numberofunit.Add(0);
                                            }
                                            startDate = startDate.AddDays(1);
                                        }
                                        timesheetLine.NumberOfUnits = numberofunit;
                                        timesheetLineFlag = true;
                                    }
                                }
                                
                            }
                            // No existing line to merge: every day is 0 except Date, which gets
                            // the hours, for example 0,0,7.5,0,0,0,0 for the period above.
                            if (!timesheetLineFlag)
                            {
                                for (int i = 0; i <= Convert.ToInt32(noofdays); i++)
                                {
                                    if (startDate == this.Date)
                                    {
                                        numberofunit.Add(Convert.ToDouble(xeroTimesheet.Hours));
                                    }
                                    else
                                    {
                                        numberofunit.Add(0);
                                    }
                                    startDate = startDate.AddDays(1);
                                }
                                timesheetLine.NumberOfUnits = numberofunit;
                            }
                        }
                    }
                    // Existing lines are kept unless they share both the earnings rate and the
                    // tracking option of the new line, so the rebuilt line takes that line's
                    // place.
                    xeroTimesheet.TimesheetLines = new List<Xero.NetStandard.OAuth2.Model.PayrollAu.TimesheetLine>();
                    if (ExitingTimesheetLines.Count > 0)
                    {
                        foreach (var item in ExitingTimesheetLines)
                        {
                            if((item.EarningsRateID!= timesheetLine.EarningsRateID)||(item.TrackingItemID!= timesheetLine.TrackingItemID))
                            {
                                xeroTimesheet.TimesheetLines.Add(item);
                            }
                        }
                    }
                    // A line whose earnings rate was never resolved is left out, and the timesheet
                    // is sent with only the kept lines.
                    if (timesheetLine.EarningsRateID != null)
                    {
                        xeroTimesheet.TimesheetLines.Add(timesheetLine);
                    }
                    var timesheets = new List<Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheet>()
                        {
                            xeroTimesheet
                        };
                    string contents = string.Empty;
                    string responseData = string.Empty;
                    try
                    {
                        XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                        XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                        var payrollApiInstance = new PayrollAuApi();
                        CommonUtilities.GetInstance().Type = "Timesheets";
                      
                        // Both settings of the overwrite option send the same request: an update
                        // when a timesheet was found for the period, a create otherwise.
                        if (TransactionImporter.TransactionImporter.rdbuttonoverwrite != true)
                        {
                            dynamic task = null;
                            if (TimesheetID != null)
                            {
                                // The update sends the full line list built above for the existing
                                // TimesheetID.
                                task = payrollApiInstance.UpdateTimesheetAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(TimesheetID), timesheets);
                            }
                            else
                            {
                                task = payrollApiInstance.CreateTimesheetAsync(connectionDetails.AccessToken, connectionDetails.TenantID, timesheets);
                            }
                            // task is dynamic, so Wait and Result are bound at run time to
                            // whichever call was made.
                            task.Wait();
                            // Only a create returns an ID to read. An update reports the
                            // TimesheetID already known.
                            if (TimesheetID == null)
                            {
                                response = task.Result;
                                if (response._Timesheets != null)
                                {
                                    // The request held a single timesheet, so its ID is taken from
                                    // the first returned one.
                                    txnid = response._Timesheets[0].TimesheetID.ToString();
                                    reponseFlag = true;
                                }
                                else
                                {
                                    // A reply without timesheets adds line breaks to the status
                                    // message, and the result is false.
                                    statusMessage += "\n ";
                                    statusMessage += response._Timesheets?[0].ValidationErrors;
                                    statusMessage += "\n ";
                                    reponseFlag = false;
                                }
                            }
                            else
                            {
                                    txnid = TimesheetID.ToString();
                                    reponseFlag = true;
                            }
                        }
                        else
                        {
                            if (TransactionImporter.TransactionImporter.rdbuttonoverwrite == true)
                            {
                                dynamic task = null;
                                if (TimesheetID != null)
                                {
                                    task = payrollApiInstance.UpdateTimesheetAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(TimesheetID), timesheets);
                                }
                                else
                                {
                                    task = payrollApiInstance.CreateTimesheetAsync(connectionDetails.AccessToken, connectionDetails.TenantID, timesheets);
                                }
                                task.Wait();
                                // This branch raises the flag as soon as the call completes and
                                // lowers it only if a create returns no timesheet, which gives the
                                // same outcome as the branch above.
                                reponseFlag = true;
                                if (TimesheetID == null)
                                {
                                    response = task.Result;
                                    if (response._Timesheets != null)
                                    {
                                        txnid = response._Timesheets[0].TimesheetID.ToString();
                                    }
                                    else
                                    {
                                        statusMessage += "\n ";
                                        statusMessage += response._Timesheets?[0].ValidationErrors;
                                        statusMessage += "\n ";
                                        reponseFlag = false;
                                    }
                                }
                                else
                                {
                                    txnid = TimesheetID.ToString();
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // Wait wraps a request failure in an AggregateException, so the user sees
                        // the inner exception's message. The full message and stack trace go to
                        // the error log.
                        statusMessage += (ex.InnerException ?? ex).Message;
                        statusMessage += "\n ";
                        CommonUtilities.WriteErrorLog(ex.Message);
                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                    }

                }
                else if (CommonUtilities.GetInstance().CountryVersion == "NZ")
                {
                    // In NZ each line carries its own date. A single day's line can therefore be
                    // created or updated on its own, and the whole timesheet is sent only when
                    // none exists yet.
                    Xero.NetStandard.OAuth2.Model.PayrollNz.Timesheet xeroTimesheet = new Xero.NetStandard.OAuth2.Model.PayrollNz.Timesheet();
                    if (PayrollCalendarID != string.Empty && PayrollCalendarID != null)
                    {
                        xeroTimesheet.PayrollCalendarID = Guid.Parse(PayrollCalendarID);
                    }
                    // Assign Employee Details
                    if (EmployeeID != string.Empty && EmployeeID != null)
                    {
                        // As in AU, the GUID comes from existTxnId, and EmployeeID only decides
                        // whether it is set.
                        xeroTimesheet.EmployeeID = CommonUtilities.GetInstance().existTxnId;
                    }
                    
                    // Assign Timesheets Data
                    if (CommonUtilities.GetInstance().StartDate != null)
                    {
                        xeroTimesheet.StartDate = CommonUtilities.GetInstance().StartDate;
                    }

                    if (CommonUtilities.GetInstance().EndDate != null)
                    {
                        xeroTimesheet.EndDate = CommonUtilities.GetInstance().EndDate;
                    }

                    if (Status != string.Empty && Status != null)
                    {
                        // The status text maps through GetStatusCode and is cast to the NZ enum,
                        // so those numbers must line up with its values. Unrecognised text becomes
                        // 1.
                        xeroTimesheet.Status = (Xero.NetStandard.OAuth2.Model.PayrollNz.Timesheet.StatusEnum)GetStatusCode(Status);
                    }
                    if (TotalHours != null)
                    {
                            DateTime ts = DateTime.Parse(TotalHours);
                            TimeSpan ss = ts.TimeOfDay;
                           // Same time-of-day reading as AU, held as a decimal for the NZ model.
                           xeroTimesheet.TotalHours = Convert.ToDecimal(ss.TotalHours);
                    }
                    Xero.NetStandard.OAuth2.Model.PayrollNz.TimesheetLine timesheetLine = new Xero.NetStandard.OAuth2.Model.PayrollNz.TimesheetLine();
                    foreach (QuickBookEntities.XeroTimesheetLines item in this.TimesheetLines)
                    {
                        QuickBookEntities.XeroTimesheetLines additem = (QuickBookEntities.XeroTimesheetLines)item;
                        if (additem.EarningsRateID != null)
                        {
                            // The rate name is resolved to an ID. As in AU, one shared line takes
                            // the values of the last input line that sets them.
                            var EarningRateID = await CheckAndGetEarningRateExistsInXeroAsync(additem.EarningsRateID);
                            if (EarningRateID != string.Empty && EarningRateID != "")
                            {
                                timesheetLine.EarningsRateID = Guid.Parse(EarningRateID);
                            }
                        }
                        if (additem.TrackingItemID != null)
                        {
                            var TrackingRateID = await CheckAndGetTrackingRateExistsInXeroAsync(additem.TrackingItemID.ToString());
                            if (TrackingRateID != string.Empty && TrackingRateID != "")
                            {
                                timesheetLine.TrackingItemID = Guid.Parse(TrackingRateID);
                            }
                        }
                        // The line is dated with Date, and NumberOfUnits holds that day's hours
                        // instead of an array of daily units.
                        timesheetLine.Date = Date;

                        if (TotalHours != null)
                        {                         
                                DateTime ts = DateTime.Parse(TotalHours);
                                TimeSpan ss = ts.TimeOfDay;
                                timesheetLine.NumberOfUnits = Convert.ToDecimal(ss.TotalHours);
                            
                        }
                        if (additem.TimesheetLineID != null)
                        {
                            // A line ID given on the input is parsed as a GUID, and a malformed ID
                            // throws into the outer catch.
                            timesheetLine.TimesheetLineID = Guid.Parse(additem.TimesheetLineID);
                        }
                    }

                    // The new timesheet holds only this line and is sent only when no timesheet
                    // exists for the period.
                    xeroTimesheet.TimesheetLines = new List<Xero.NetStandard.OAuth2.Model.PayrollNz.TimesheetLine>();
                    xeroTimesheet.TimesheetLines.Add(timesheetLine);
                    List<Xero.NetStandard.OAuth2.Model.PayrollNz.Timesheet> timesheets = new List<Xero.NetStandard.OAuth2.Model.PayrollNz.Timesheet>();
                    timesheets.Add(xeroTimesheet);
                    // Looks for a line already on the found timesheet with the same date, rate and
                    // tracking option. Its ID turns the request into an update of that line.
                    if (ExitingTimesheetLines1.Count > 0)
                    {
                        foreach (var item in ExitingTimesheetLines1)
                        {
                            // Date must match exactly, including the time of day.
                            if(item.Date == Date)
                            {
                                if (item.EarningsRateID == timesheetLine.EarningsRateID && item.TrackingItemID == timesheetLine.TrackingItemID)
                                {
                                    var timeshetlineid = item.TimesheetLineID;
                                    // Stored on the instance as text, which the request block
                                    // reads. With several matches, the last one's ID remains.
                                    TimesheetLineID = timeshetlineid.Value.ToString();
                                }
                            }
                        }
                    }


                    string contents = string.Empty;
                    string responseData = string.Empty;
                    try
                    {

                        XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                        XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                        var payrollApiInstance = new PayrollNzApi();
                        CommonUtilities.GetInstance().Type = "Timesheets";
                        // No timesheet means creating one that contains the line. An existing
                        // timesheet gets the line updated when a matching line ID is known, or
                        // added otherwise.
                        if (TransactionImporter.TransactionImporter.rdbuttonoverwrite != true)
                        {
                            dynamic task = null;
                            if (TimesheetID != null)
                            {
                                Guid? TimesheetLineIDGuid = null;
                                if (TimesheetLineID != null)
                                {
                                    TimesheetLineIDGuid = Guid.Parse(TimesheetLineID);
                                    // Updates the matched line in place with only this day's
                                    // hours.
                                    task = payrollApiInstance.UpdateTimesheetLineAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(TimesheetID), TimesheetLineIDGuid.Value, timesheetLine);
                                }
                                else
                                {
                                    // Adds the line to the existing timesheet when none on Date
                                    // shares its rate and tracking option.
                                    task = payrollApiInstance.CreateTimesheetLineAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(TimesheetID), timesheetLine);
                                }

                            }
                            else
                            {
                                // No timesheet for the period yet, so it is created with the
                                // single line.
                                task = payrollApiInstance.CreateTimesheetAsync(connectionDetails.AccessToken, connectionDetails.TenantID, xeroTimesheet);
                            }
                            task.Wait();
                            // Only a created timesheet's ID is read from the result. The line
                            // calls report the existing TimesheetID.
                            if (TimesheetID == null)
                            {
                                response1 = task.Result;
                                if (response1.Timesheet != null)
                                {
                                    txnid = response1.Timesheet.TimesheetID.ToString();
                                    reponseFlag = true;
                                }
                                else
                                {
                                    statusMessage += "\n ";
                                    // When no timesheet comes back, Problem carries the API's
                                    // error details.
                                    statusMessage += response1.Problem;
                                    statusMessage += "\n ";
                                    reponseFlag = false;
                                }
                            }
                            else
                            {
                                txnid = TimesheetID.ToString();
                                reponseFlag = true;
                            }
                        }
                        else
                        {
                            if (TransactionImporter.TransactionImporter.rdbuttonoverwrite == true)
                            {
                                dynamic task = null;
                                if (TimesheetID != null)
                                {
                                    Guid? TimesheetLineIDGuid = null;
                                    if (TimesheetLineID != null)
                                    {
                                        TimesheetLineIDGuid = Guid.Parse(TimesheetLineID);
                                        task = payrollApiInstance.UpdateTimesheetLineAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(TimesheetID), TimesheetLineIDGuid.Value, timesheetLine);
                                    }
                                    else
                                    {
                                        task = payrollApiInstance.CreateTimesheetLineAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(TimesheetID), timesheetLine);
                                    }

                                }
                                else
                                {
                                    task = payrollApiInstance.CreateTimesheetAsync(connectionDetails.AccessToken, connectionDetails.TenantID, xeroTimesheet);
                                }
                                task.Wait();
                                // Raised as soon as the call completes and lowered only when a
                                // create returns no timesheet, matching the branch above.
                                reponseFlag = true;
                                if (TimesheetID == null)
                                {
                                    response1 = task.Result;
                                    if (response1.Timesheet != null)
                                    {
                                        txnid = response1.Timesheet.TimesheetID.ToString();
                                    }
                                    else
                                    {
                                        statusMessage += "\n ";
                                        statusMessage += response1.Problem;
                                        statusMessage += "\n ";
                                        reponseFlag = false;
                                    }
                                }
                                else
                                {
                                    txnid = TimesheetID.ToString();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Reports the inner exception's message, as in the AU branch, and logs the
                        // outer one with its stack trace.
                        statusMessage += (ex.InnerException ?? ex).Message;
                        statusMessage += "\n ";
                        CommonUtilities.WriteErrorLog(ex.Message);
                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                    }

                }
               else if(CommonUtilities.GetInstance().CountryVersion == "UK")
                {
                    // UK uses the same construction and request choice as NZ, with UK models.
                    Xero.NetStandard.OAuth2.Model.PayrollUk.Timesheet xeroTimesheet = new Xero.NetStandard.OAuth2.Model.PayrollUk.Timesheet();
                    if (PayrollCalendarID != string.Empty && PayrollCalendarID != null)
                    {
                        xeroTimesheet.PayrollCalendarID = Guid.Parse(PayrollCalendarID);
                    }
                    // Assign Employee Details
                    if (EmployeeID != string.Empty && EmployeeID != null)
                    {
                        xeroTimesheet.EmployeeID = CommonUtilities.GetInstance().existTxnId;
                    }

                    // Assign Timesheets Data
                    if (CommonUtilities.GetInstance().StartDate != null)
                    {
                        xeroTimesheet.StartDate = CommonUtilities.GetInstance().StartDate;
                    }
                    if (CommonUtilities.GetInstance().EndDate != null)
                    {
                        xeroTimesheet.EndDate = CommonUtilities.GetInstance().EndDate;
                    }
                    if (Status != string.Empty && Status != null)
                    {
                        // Cast to the UK status enum through the same GetStatusCode numbers.
                        xeroTimesheet.Status = (Xero.NetStandard.OAuth2.Model.PayrollUk.Timesheet.StatusEnum)GetStatusCode(Status);
                    }
                    if (TotalHours != null)
                    {
                            DateTime ts = DateTime.Parse(TotalHours);
                            TimeSpan ss = ts.TimeOfDay;
                            // The UK model takes hours as a double, where NZ takes a decimal.
                            xeroTimesheet.TotalHours = Convert.ToDouble(ss.TotalHours);
                    }
                    Xero.NetStandard.OAuth2.Model.PayrollUk.TimesheetLine timesheetLine = new Xero.NetStandard.OAuth2.Model.PayrollUk.TimesheetLine();
                    foreach (QuickBookEntities.XeroTimesheetLines item in this.TimesheetLines)
                    {
                        QuickBookEntities.XeroTimesheetLines additem = (QuickBookEntities.XeroTimesheetLines)item;
                        if (additem.EarningsRateID != null)
                        {
                            var EarningRateID = await CheckAndGetEarningRateExistsInXeroAsync(additem.EarningsRateID);
                            if (EarningRateID != string.Empty && EarningRateID != "")
                            {
                                timesheetLine.EarningsRateID = Guid.Parse(EarningRateID);
                            }
                        }
                        if (additem.TrackingItemID != null)
                        {
                            var TrackingRateID = await CheckAndGetTrackingRateExistsInXeroAsync(additem.TrackingItemID.ToString());
                            if (TrackingRateID != string.Empty && TrackingRateID != "")
                            {
                                timesheetLine.TrackingItemID = Guid.Parse(TrackingRateID);
                            }
                        }
                        // Each UK line is dated with Date and carries that day's hours.
                        timesheetLine.Date = Date;
                        if (TotalHours != null)
                        {
                        
                                DateTime ts = DateTime.Parse(TotalHours);
                                TimeSpan ss = ts.TimeOfDay;
                                timesheetLine.NumberOfUnits = Convert.ToDouble(ss.TotalHours);
                        }
                        if (additem.TimesheetLineID != null)
                        {
                            timesheetLine.TimesheetLineID = Guid.Parse(additem.TimesheetLineID);
                        }
                    }

                    xeroTimesheet.TimesheetLines = new List<Xero.NetStandard.OAuth2.Model.PayrollUk.TimesheetLine>();
                    xeroTimesheet.TimesheetLines.Add(timesheetLine);
                    List<Xero.NetStandard.OAuth2.Model.PayrollUk.Timesheet> timesheets = new List<Xero.NetStandard.OAuth2.Model.PayrollUk.Timesheet>();
                    timesheets.Add(xeroTimesheet);
                    if (ExitingTimesheetLines2.Count > 0)
                    {
                        foreach (var item in ExitingTimesheetLines2)
                        {
                            // Same search as NZ for an existing line on Date with the same rate
                            // and tracking option.
                            if (item.Date == Date)
                            {
                                if (item.EarningsRateID == timesheetLine.EarningsRateID && item.TrackingItemID == timesheetLine.TrackingItemID)
                                {
                                    var timeshetlineid = item.TimesheetLineID;
                                    TimesheetLineID = timeshetlineid.Value.ToString();
                                }
                            }
                        }
                    }


                    string contents = string.Empty;
                    string responseData = string.Empty;
                    try
                    {

                        XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                        XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                        var payrollApiInstance = new PayrollUkApi();
                        CommonUtilities.GetInstance().Type = "Timesheets";
                        // Same three-way choice as NZ: create the timesheet, update the matched
                        // line, or add a line.
                        if (TransactionImporter.TransactionImporter.rdbuttonoverwrite != true)
                        {
                            dynamic task = null;
                            if (TimesheetID != null)
                            {
                                Guid? TimesheetLineIDGuid = null;
                                if (TimesheetLineID != null)
                                {
                                    TimesheetLineIDGuid = Guid.Parse(TimesheetLineID);
                                    task = payrollApiInstance.UpdateTimesheetLineAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(TimesheetID), TimesheetLineIDGuid.Value, timesheetLine);
                                }
                                else
                                {
                                    task = payrollApiInstance.CreateTimesheetLineAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(TimesheetID), timesheetLine);
                                }

                            }
                            else
                            {
                                task = payrollApiInstance.CreateTimesheetAsync(connectionDetails.AccessToken, connectionDetails.TenantID, xeroTimesheet);
                            }
                            task.Wait();
                            if (TimesheetID == null)
                            {
                                // A created timesheet's ID comes from the reply, and a missing
                                // timesheet appends Problem to the message.
                                response2 = task.Result;
                                if (response2.Timesheet != null)
                                {
                                    txnid = response2.Timesheet.TimesheetID.ToString();
                                    reponseFlag = true;
                                }
                                else
                                {
                                    statusMessage += "\n ";
                                    statusMessage += response2.Problem;
                                    statusMessage += "\n ";
                                    reponseFlag = false;
                                }
                            }
                            else
                            {
                                txnid = TimesheetID.ToString();
                                reponseFlag = true;
                            }
                        }
                        else
                        {
                            if (TransactionImporter.TransactionImporter.rdbuttonoverwrite == true)
                            {
                                dynamic task = null;
                                if (TimesheetID != null)
                                {
                                    Guid? TimesheetLineIDGuid = null;
                                    if (TimesheetLineID != null)
                                    {
                                        TimesheetLineIDGuid = Guid.Parse(TimesheetLineID);
                                        task = payrollApiInstance.UpdateTimesheetLineAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(TimesheetID), TimesheetLineIDGuid.Value, timesheetLine);
                                    }
                                    else
                                    {
                                        task = payrollApiInstance.CreateTimesheetLineAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(TimesheetID), timesheetLine);
                                    }

                                }
                                else
                                {
                                    task = payrollApiInstance.CreateTimesheetAsync(connectionDetails.AccessToken, connectionDetails.TenantID, xeroTimesheet);
                                }
                                task.Wait();
                                reponseFlag = true;
                                if (TimesheetID == null)
                                {
                                    response2 = task.Result;
                                    if (response2.Timesheet != null)
                                    {
                                        txnid = response2.Timesheet.TimesheetID.ToString();
                                    }
                                    else
                                    {
                                        statusMessage += "\n ";
                                        statusMessage += response2.Problem;
                                        statusMessage += "\n ";
                                        reponseFlag = false;
                                    }
                                }
                                else
                                {
                                    txnid = TimesheetID.ToString();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Reports the inner exception's message and logs the outer message and
                        // stack trace.
                        statusMessage += (ex.InnerException ?? ex).Message;
                        statusMessage += "\n ";
                        CommonUtilities.WriteErrorLog(ex.Message);
                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                    }
                }
                 // Publishes the outcome for the caller, since statusMessage and txnid are passed
                 // by value.
                 CommonUtilities.GetInstance().xeroMessage = statusMessage;
                CommonUtilities.GetInstance().xeroTxnId = txnid;
            }
            catch (Exception e1)
            {
                // Failures outside the request blocks, such as an unparseable hours value or ID,
                // are shown to the user and leave reponseFlag false.
                System.Windows.Forms.MessageBox.Show(e1.Message);
            }

            return reponseFlag;
        }


        /// <summary>
        /// Returns "FirstName LastName" for the employee with the given ID in the current edition's
        /// payroll. This is the two-word form that CheckAndGetEmployeeExistsInXeroAsync splits
        /// apart again. Returns an empty string when the employee is not found, when employeeId is
        /// null, or when a request fails. Failures also show the exception message in a message
        /// box.
        /// </summary>
        public async System.Threading.Tasks.Task<string> CheckAndGetEmployeeExistsInXeroUsingIdAsync(Guid? employeeId)
        {
            string employeeName = string.Empty;
            try
            {
                if (CommonUtilities.GetInstance().CountryVersion == "AU")
                {
                    var response=new Xero.NetStandard.OAuth2.Model.PayrollAu.Employees();
                    var EmployeesTransaction = new Xero.NetStandard.OAuth2.Model.PayrollAu.Employee();
                    XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                    XeroConnectionDetails connectionDetails = await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                    var apiInstance = new PayrollAuApi();
                    try
                    {
                            // The ID is copied into an Employee model and read back as text to
                            // parse. A null employeeId makes .Value throw.
                            EmployeesTransaction.EmployeeID = employeeId;
                            var task = apiInstance.GetEmployeeAsync(connectionDetails.AccessToken, connectionDetails.TenantID, Guid.Parse(EmployeesTransaction.EmployeeID.Value.ToString()));
                            task.Wait();
                            response= task.Result;
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                    // The AU call returns a collection, and the first employee's name is used.
                    if (response._Employees.Count > 0)
                    {
                        employeeName = response._Employees[0].FirstName + " " + response._Employees[0].LastName;
                    }

                }
                else if (CommonUtilities.GetInstance().CountryVersion == "NZ")
                {
                    Xero.NetStandard.OAuth2.Model.PayrollNz.EmployeeObject response = new Xero.NetStandard.OAuth2.Model.PayrollNz.EmployeeObject();
                        XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                        // Connection details are loaded on a thread-pool task, and its Result is
                        // read synchronously below.
                        var connectionDetailstask = Task<XeroConnectionDetails>.Run(async () =>
                        {
                            return await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                        });
                        var apiInstance = new PayrollNzApi();
                        try
                        {
                            XeroConnectionDetails connectionDetails = connectionDetailstask.Result;
                            // employeeId.Value throws for a null ID, and the inner catch shows the
                            // message.
                            var task = apiInstance.GetEmployeeAsync(connectionDetails.AccessToken, connectionDetails.TenantID, employeeId.Value);
                            task.Wait();
                            response = task.Result;
                            // A reply without an employee ID gives no name.
                            if(response.Employee.EmployeeID != null)
                            {
                                employeeName = response.Employee.FirstName + " " + response.Employee.LastName;
                            }
                         }
                        catch (Exception ex)
                        {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }
                else if(CommonUtilities.GetInstance().CountryVersion == "UK")
                {
                    Xero.NetStandard.OAuth2.Model.PayrollUk.EmployeeObject response = new Xero.NetStandard.OAuth2.Model.PayrollUk.EmployeeObject();
                    XeroConnectionInfo xeroConnectionInfo = new XeroConnection.XeroConnectionInfo();
                    var connectionDetailstask = Task<XeroConnectionDetails>.Run(async () =>
                    {
                        return await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                    });
                    var apiInstance = new PayrollUkApi();
                    // UK has no inner catch, so its failures reach the outer one, which shows the
                    // same message box.
                    XeroConnectionDetails connectionDetails = connectionDetailstask.Result;
                    var task = apiInstance.GetEmployeeAsync(connectionDetails.AccessToken, connectionDetails.TenantID, employeeId.Value);
                    task.Wait();
                    response = task.Result;
                    if (response.Employee.EmployeeID != null)
                    {
                        employeeName = response.Employee.FirstName + " " + response.Employee.LastName;
                    }
                }
               
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

            // Stays empty unless a lookup above set a name.
            return employeeName;

        }
    
        /// <summary>
        /// Maps NZ and UK status text in title or upper case to 1, 2 or 3, which the export casts
        /// to the country's status enum. Anything else, including other casings such as "draft" or
        /// a null, gives 1.
        /// </summary>
        public int GetStatusCode(string status)
        {
            int statuscode = 1;
            if (status == "Draft" || status == "DRAFT")
            {
                statuscode = 1;
            }
            else if (status == "Approved" || status == "APPROVED")
            {
                statuscode = 2;
            }
            else if (status == "Completed" || status == "COMPLETED")
            {
                statuscode = 3;
            }
            return statuscode;
        }

        /// <summary>
        /// Maps AU status text to 1–5 for a cast to the AU timesheet status enum. The order differs
        /// from GetStatusCode: Processed is 2 and Approved is 3. Unrecognised text gives 1.
        /// </summary>
        public int GetAuStatusCode(string status)
        {
            int statuscode = 1;
            if (status == "Draft" || status == "DRAFT")
            {
                statuscode = 1;
            }
            else if (status == "Processed" || status == "PROCESSED")
            {
                statuscode = 2;
            }
            else if (status == "Approved" || status == "APPROVED")
            {
                statuscode = 3;
            }
            else if (status == "Rejected" || status == "REJECTED")
            {
                statuscode = 4;
            }
            else if (status == "Requested" || status == "REQUESTED")
            {
                statuscode = 5;
            }
            return statuscode;

        }


        /// <summary>
        /// Moves CommonUtilities.StartDate and EndDate by whole periods so the period contains
        /// Date. days is the period length, and 30 means calendar months. Both dates must already
        /// be set. When StartDate is on or after Date the period moves back; when EndDate is on or
        /// before Date it moves forward.
        /// </summary>
        public void GetTimesheetPeriod(int days)
        {
            
            // For every length except 30, this branch and the final else branch do the same
            // arithmetic, so day-based shifting is the same in all editions.
            if (CommonUtilities.GetInstance().CountryVersion == "AU" && days != 30)
            {
                if (CommonUtilities.GetInstance().StartDate >= this.Date)
                {
                    // Backward example: weekly period 15–21 Jan and Date 3 Jan give a gap of 12
                    // days. Ceiling(12/7) = 2 periods, so the period moves 14 days back to 1–7
                    // Jan. A StartDate equal to Date gives a gap of 0 and no shift.
                    var d = CommonUtilities.GetInstance().StartDate - this.Date;
                    days = (Convert.ToInt32(Math.Ceiling(d.Value.TotalDays / days))) * days;
                    CommonUtilities.GetInstance().StartDate = CommonUtilities.GetInstance().StartDate.Value.AddDays(-days);
                    CommonUtilities.GetInstance().EndDate = CommonUtilities.GetInstance().EndDate.Value.AddDays(-days);
                }
                if (CommonUtilities.GetInstance().EndDate <= this.Date)
                {
                    // Forward example: period 1–7 Jan and Date 20 Jan give a gap of 13 days.
                    // Ceiling(13/7) = 2, so the period moves 14 days on to 15–21 Jan. An EndDate
                    // equal to Date gives no shift and keeps Date as the last day.
                    var d = Date - CommonUtilities.GetInstance().EndDate;
                    days = (Convert.ToInt32(Math.Ceiling(d.Value.TotalDays / days))) * days;
                    CommonUtilities.GetInstance().StartDate = CommonUtilities.GetInstance().StartDate.Value.AddDays(days);
                    CommonUtilities.GetInstance().EndDate = CommonUtilities.GetInstance().EndDate.Value.AddDays(days);
                }
            }
            else
            {
                // A monthly calendar moves by calendar months, not by 30-day blocks.
                // The 30 is used only to work out how many months to move.
                if (days == 30)
                {
                    if (CommonUtilities.GetInstance().StartDate >= this.Date)
                    {
                        var d = CommonUtilities.GetInstance().StartDate - this.Date;
                        // Months to move back: period 15 Mar–14 Apr and Date 1 Feb give 42 days,
                        // and Ceiling(42/30) = 2, so the period becomes 15 Jan–14 Feb.
                        int number = Convert.ToInt32(Math.Ceiling(d.Value.TotalDays / days));
                        days = number * days;
                        CommonUtilities.GetInstance().StartDate = CommonUtilities.GetInstance().StartDate.Value.AddMonths(-number);
                        CommonUtilities.GetInstance().EndDate = CommonUtilities.GetInstance().EndDate.Value.AddMonths(-number);
                    }
                    if (CommonUtilities.GetInstance().EndDate <= this.Date)
                    {
                        int number = 0;
                        // Counts months forward one at a time until the shifted end reaches Date.
                        // End 14 Feb and Date 20 Mar step through 14 Mar to 14 Apr, so number is 2
                        // and the period becomes 15 Mar–14 Apr.
                        while (CommonUtilities.GetInstance().EndDate.Value.AddDays(1).AddMonths(number).AddDays(-1) < this.Date)
                        {
                            number++;
                        }
                        days = number * days;
                        CommonUtilities.GetInstance().StartDate = CommonUtilities.GetInstance().StartDate.Value.AddMonths(number);
                        // Adding a day, then the months, then taking the day off keeps
                        // end-of-month alignment. An end of 28 Feb moves one month to 31 Mar,
                        // where AddMonths alone would give 28 Mar.
                        CommonUtilities.GetInstance().EndDate = CommonUtilities.GetInstance().EndDate.Value.AddDays(1).AddMonths(number).AddDays(-1);
                    }
                }
                else
                {
                    if (CommonUtilities.GetInstance().StartDate >= this.Date)
                    {
                        var d = CommonUtilities.GetInstance().StartDate - this.Date;
                        // Same rounding as the AU branch. A fortnightly period 20 Jan–2 Feb with
                        // Date 5 Jan moves back Ceiling(15/14) = 2 fortnights to 23 Dec–5 Jan, and
                        // the forward check then sees a gap of 0.
                        days = (Convert.ToInt32(Math.Ceiling(d.Value.TotalDays / days))) * days;
                        CommonUtilities.GetInstance().StartDate = CommonUtilities.GetInstance().StartDate.Value.AddDays(-days);
                        CommonUtilities.GetInstance().EndDate = CommonUtilities.GetInstance().EndDate.Value.AddDays(-days);
                    }
                    if (CommonUtilities.GetInstance().EndDate <= this.Date)
                    {
                        var d = Date - CommonUtilities.GetInstance().EndDate;
                        days = (Convert.ToInt32(Math.Ceiling(d.Value.TotalDays / days))) * days;
                        CommonUtilities.GetInstance().StartDate = CommonUtilities.GetInstance().StartDate.Value.AddDays(days);
                        CommonUtilities.GetInstance().EndDate = CommonUtilities.GetInstance().EndDate.Value.AddDays(days);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a calendar type name in title or upper case to the length GetTimesheetPeriod
        /// expects and moves the shared period to contain Date. Unknown names leave the period as
        /// it is. It never sets EndDate, so CommonUtilities must already hold both ends of a
        /// period.
        /// </summary>
        public void SetTimesheetPeriod(string CalnderType)
        {
            switch (CalnderType)
            {
                case "Weekly":
                    GetTimesheetPeriod(7);
                    break;
                case "WEEKLY":
                    GetTimesheetPeriod(7);
                    break;
                case "Fortnightly":
                    GetTimesheetPeriod(14);
                    break;
                case "FORTNIGHTLY":
                    GetTimesheetPeriod(14);
                    break;
                case "Fourweekly":
                    GetTimesheetPeriod(28);
                    break;
                case "FOURWEEKLY":
                    GetTimesheetPeriod(28);
                    break;
                case "Monthly":
                    GetTimesheetPeriod(30);
                    break;
                case "MONTHLY":
                    GetTimesheetPeriod(30);
                    break;
                case "Twicemonthly":
                    GetTimesheetPeriod(60);
                    break;
                case "TWICEMONTHLY":
                    GetTimesheetPeriod(60);
                    break;
                case "Quarterly":
                    GetTimesheetPeriod(90);
                    break;
                case "QUARTERLY":
                    GetTimesheetPeriod(90);
                    break;

            }
        }

    }

}
