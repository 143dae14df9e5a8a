/*
 * Holds one payslip read from XML and writes its lines to Xero Payroll, using the AU or NZ payroll
 * API according to CommonUtilities.GetInstance().CountryVersion; any other value means no Xero
 * call is made. The lookup methods each read the connection details, fetch a list from Xero and
 * block on the call, then match entries by exact name or by GUID to return or store a Xero ID.
 * ExportToQuickBooksAsync walks every line collection and resolves each item's type through those
 * lookups. It keeps only items whose key ID resolved, then sends the lines as an update to the
 * payslip named by PayslipId. Its status text and transaction ID go back through the
 * CommonUtilities singleton, not through its parameters. The timesheet lookup matches against
 * EmployeeID, which the employee lookup fills, so the employee lookup has to have run first for
 * timesheet matching to use the right employee.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xero.NetStandard.OAuth2.Api;
using Xero.NetStandard.OAuth2.Client;
using DataProcessingBlocks.XeroConnection;
using System.Diagnostics;
using QuickBookEntities;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;

namespace DataProcessingBlocks
{
    /// <summary>
    /// XmlSerializer maps the root element XeroPaySlipEntry, with no namespace, onto this type. The
    /// XmlArray attributes on the collection properties fix the element name of each line list, so
    /// renaming a property does not change the XML it reads, but changing an attribute does.
    /// </summary>
    [XmlRoot("XeroPaySlipEntry", Namespace = "", IsNullable = false)]
    public class XeroPaySlipEntry
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; all state comes from the
        /// property setters it calls while reading the XML.
        /// </summary>
        public XeroPaySlipEntry()
        {
        }

        /// <summary>
        /// Xero employee GUID, null until the employee lookup finds a match. The timesheet lookup
        /// compares timesheets against it on the AU path and passes it as a filter on the NZ path.
        /// </summary>
        private Guid? m_EmployeeID;
        /// <summary>
        /// Xero payslip GUID kept as a string. The export parses it with Guid.Parse, so a value not
        /// in GUID form raises FormatException inside the export's API try block and ends up as
        /// text in the status message.
        /// </summary>
        private String m_PayslipId;
        /// <summary>
        /// Filled by the timesheet lookup with the last timesheet it matched; the export does not
        /// copy it onto any line it builds.
        /// </summary>
        private Guid? m_TimesheetID;
        private String m_EmployeeName;
        private String m_PayslipDate;
        /// <summary>
        /// Every line collection starts empty, so a payslip whose XML has no list of a kind simply
        /// adds nothing of that kind in the export loops.
        /// </summary>
        private Collection<XeroEarningsLine> m_EarningsLines = new Collection<XeroEarningsLine>();
        private Collection<XeroLeaveEarningsLine> m_Leave = new Collection<XeroLeaveEarningsLine>();
        private Collection<TimesheetEarningsLine> m_TimesheetEarningsLines = new Collection<TimesheetEarningsLine>();
        private Collection<DeductionLine> m_DeductionLines = new Collection<DeductionLine>();
        private Collection<XeroLeaveAccrualLine> m_LeaveAccrualLines = new Collection<XeroLeaveAccrualLine>();
        private Collection<XeroReimbursementLine> m_ReimbursementLines = new Collection<XeroReimbursementLine>();
        private Collection<XeroSuperannuationLines> m_SuperannuationLines = new Collection<XeroSuperannuationLines>();
        private Collection<XeroTaxLine> m_TaxLines = new Collection<XeroTaxLine>();


        /// <summary>
        /// EmployeeID and TimesheetID are nullable because a lookup can find no match. A later
        /// lookup that matches overwrites the earlier value, and one that matches nothing keeps it.
        /// </summary>
        public Guid? EmployeeID
        {
            set { m_EmployeeID = value; }
            get { return m_EmployeeID; }
        }
        public Guid? TimesheetID
        {
            set { m_TimesheetID = value; }
            get { return m_TimesheetID; }
        }


        /// <summary>
        /// The export addresses its update by this ID, and when the update succeeds the transaction
        /// ID reported back is this same value.
        /// </summary>
        public String PayslipId
        {
            set { m_PayslipId = value; }
            get { return m_PayslipId; }
        }

        public String EmployeeName
        {
            set { m_EmployeeName = value; }
            get { return m_EmployeeName; }
        }

        public String PayslipDate
        {
            set { m_PayslipDate = value; }
            get { return m_PayslipDate; }
        }


        /// <summary>
        /// The wrapper element is named XeroEarningsLine rather than after the property; the items
        /// inside it use XmlSerializer's default element name for their type.
        /// </summary>
        [XmlArray("XeroEarningsLine")]
        public Collection<XeroEarningsLine> EarningsLines
        {
            get { return m_EarningsLines; }
            set { m_EarningsLines = value; }
        }

        /// <summary>
        /// The property is named Leave but its XML element is XeroLeaveEarningsLine; the export
        /// turns each item into a leave earnings line.
        /// </summary>
        [XmlArray("XeroLeaveEarningsLine")]
        public Collection<XeroLeaveEarningsLine> Leave
        {
            get { return m_Leave; }
            set { m_Leave = value; }
        }

        /// <summary>
        /// The property shares its name with the type TimesheetEarningsLine, and C# resolves the
        /// name by context. In the export loop, "in TimesheetEarningsLine" means this property,
        /// while the cast "(TimesheetEarningsLine)dr" means the type. DeductionLine below works the
        /// same way.
        /// </summary>
        [XmlArray("TimesheetEarningsLine")]
        public Collection<TimesheetEarningsLine> TimesheetEarningsLine
        {
            get { return m_TimesheetEarningsLines; }
            set { m_TimesheetEarningsLines = value; }
        }

        [XmlArray("DeductionLine")]
        public Collection<DeductionLine> DeductionLine
        {
            get { return m_DeductionLines; }
            set { m_DeductionLines = value; }
        }

        [XmlArray("XeroLeaveAccrualLine")]
        public Collection<XeroLeaveAccrualLine> LeaveAccrualLine
        {
            get { return m_LeaveAccrualLines; }
            set { m_LeaveAccrualLines = value; }
        }

        [XmlArray("XeroReimbursementLine")]
        public Collection<XeroReimbursementLine> ReimbursementLine
        {
            get { return m_ReimbursementLines; }
            set { m_ReimbursementLines = value; }
        }

        /// <summary>
        /// Superannuation items go through no lookup; the export parses their membership value
        /// directly as a GUID.
        /// </summary>
        [XmlArray("XeroSuperannuationLines")]
        public Collection<XeroSuperannuationLines> SuperannuationLines
        {
            get { return m_SuperannuationLines; }
            set { m_SuperannuationLines = value; }
        }

        /// <summary>
        /// Tax lines are sent only on the AU path; the NZ branch of the export does not read this
        /// collection.
        /// </summary>
        [XmlArray("XeroTaxLine")]
        public Collection<XeroTaxLine> TaxLine
        {
            get { return m_TaxLines; }
            set { m_TaxLines = value; }
        }


        /// <summary>
        /// Splits employeeName on single spaces and treats the first part as first name and the
        /// second as last name, so "A B" compares FirstName "A" and LastName "B", and any third
        /// part is ignored. A double space yields an empty second part, so "A  B" compares LastName
        /// with "". A name without a space has no second part to index, and that error is shown in
        /// a message box like any other. The result is true on every path, so a caller can tell
        /// whether a match was made only by checking EmployeeID afterward.
        /// </summary>
        public async Task<bool> CheckAndGetEmployeeExistsInXeroUsingIdAsync(string employeeName)
        {
            var name = string.Empty;
            var employeeDetail = employeeName.Split(' ');
            try
            {

                // The country comparison is exact, so only "AU" and "NZ" reach Xero; any other
                // value returns true with EmployeeID untouched.
                if (CommonUtilities.GetInstance().CountryVersion == "AU")
                {


                    var employeeDetails = new Xero.NetStandard.OAuth2.Model.PayrollAu.Employees();
                    var Employee = new Xero.NetStandard.OAuth2.Model.PayrollAu.Employee();
                    var connection = new XeroConnectionInfo();
                    // The access token and tenant ID are read afresh on every call to this lookup
                    // and to every other lookup in the class.
                    var xeroConnectionDetails = await connection.GetXeroConnectionDetailsFromXml();
                    var accountingApi = new PayrollAuApi();
                    try
                    {



                        // Wait blocks until the request ends. If the request fails, the error
                        // arrives wrapped in an AggregateException, and that outer message is what
                        // the message box shows.
                        var result = accountingApi.GetEmployeesAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID);
                        result.Wait();
                        employeeDetails = result.Result;

                        if (employeeDetails != null)
                        {
                            if (employeeDetails._Employees.Count > 0)
                            {
                                // Compares exact, case-sensitive first and last names across the
                                // whole list without stopping, so if two employees share the name,
                                // the later one in the list wins.
                                foreach (Xero.NetStandard.OAuth2.Model.PayrollAu.Employee line in employeeDetails._Employees)
                                {
                                    if (line.FirstName == employeeDetail[0] && line.LastName == employeeDetail[1])
                                    {
                                        EmployeeID = line.EmployeeID;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message);
                    }
                }
                else if (CommonUtilities.GetInstance().CountryVersion == "NZ")
                {

                    var emp = new Xero.NetStandard.OAuth2.Model.PayrollNz.Employees();
                    var xeroConnectionInfo = new XeroConnectionInfo();
                    // The NZ branch reads the connection details on a thread-pool task and blocks
                    // on its Result, where the AU branch awaits them instead.
                    var test = Task.Run(async () =>
                    {
                        return await xeroConnectionInfo.GetXeroConnectionDetailsFromXml();
                    });

                    PayrollNzApi AccountingObj = new PayrollNzApi();
                    // Result blocks until the details are read. A failure there surfaces as an
                    // exception that the outer handler shows in a message box.
                    var xeroConnectionDetails = test.Result;


                    try
                    {
                        // First and last name are handed to the NZ employees call as arguments
                        // instead of being compared locally.
                        var taskemp = AccountingObj.GetEmployeesAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, employeeDetail[0], employeeDetail[1]);
                        taskemp.Wait();
                        emp = taskemp.Result;
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message);
                    }
                    // Takes the first employee in the response; if several employees share the
                    // name, the rest are ignored.
                    if (emp._Employees.Count > 0)
                    {
                        EmployeeID = emp._Employees[0].EmployeeID;
                    }

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return true;
        }

        /// <summary>
        /// Looks up the timesheet for EmployeeID and stores its ID in TimesheetID. Returns false
        /// only when an exception is thrown. Finding no timesheet still returns true and leaves
        /// TimesheetID as it was.
        /// </summary>
        public async Task<bool> CheckAndGetTimesheetsExistsInXeroAsync()
        {
            try
            {
                Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheets timesheets;
                DataProcessingBlocks.XeroConnection.XeroConnectionDetails xeroConnectionDetails;
                // Passed as null to the NZ call, leaving the paging and payroll calendar arguments
                // unset.
                int? page = null;
                Guid? payrollCalendarID = null;
                if (CommonUtilities.GetInstance().CountryVersion == "AU")
                {
                    timesheets = new Xero.NetStandard.OAuth2.Model.PayrollAu.Timesheets();
                    XeroConnection.XeroConnectionInfo connection = new XeroConnection.XeroConnectionInfo();
                    xeroConnectionDetails = await connection.GetXeroConnectionDetailsFromXml();
                    PayrollAuApi AccountingObj = new PayrollAuApi();
                    var result = AccountingObj.GetTimesheetsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID);
                    result.Wait();
                    timesheets = result.Result;
                    if (timesheets._Timesheets != null)
                    {
                        foreach (var timesheet in timesheets._Timesheets)
                        {

                            // Nullable GUID equality is true when both sides are null, so with
                            // EmployeeID unset, a timesheet whose EmployeeID is null would match.
                            // The loop does not stop, so of several timesheets for the employee,
                            // the last in the list wins.
                            if (timesheet.EmployeeID == EmployeeID)
                            {
                                TimesheetID = timesheet.TimesheetID;
                            }
                        }


                    }




                }
                else if (CommonUtilities.GetInstance().CountryVersion == "NZ")
                {
                    Xero.NetStandard.OAuth2.Model.PayrollNz.Timesheets nzTimesheets = new Xero.NetStandard.OAuth2.Model.PayrollNz.Timesheets();
                    XeroConnection.XeroConnectionInfo connection = new XeroConnection.XeroConnectionInfo();
                    xeroConnectionDetails = await connection.GetXeroConnectionDetailsFromXml();
                    Xero.NetStandard.OAuth2.Api.PayrollNzApi obj1 = new Xero.NetStandard.OAuth2.Api.PayrollNzApi();
                    // EmployeeID is passed to the call as a filter rather than compared locally,
                    // so the loop below does not check each timesheet's employee.
                    var result = obj1.GetTimesheetsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, page, EmployeeID, payrollCalendarID);
                    result.Wait();
                    nzTimesheets = result.Result;
                    if (nzTimesheets._Timesheets != null)
                    {
                        foreach (var timesheet in nzTimesheets._Timesheets)
                        {
                            // Each returned timesheet overwrites TimesheetID, so the last one in
                            // the response is kept.
                            TimesheetID = timesheet.TimesheetID;
                        }

                    }

                }
            }
            catch (Exception)
            {
                // Any failure, whether a null response, a missing list or a request error surfaced
                // through Wait, yields false. The AU and NZ branches share this handler.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resolves an earnings rate given by name, or on the AU path also by GUID string, to
        /// Xero's EarningsRateID as a string in Guid.ToString form. The last matching rate in the
        /// list wins. On the NZ path only the name is compared, so a GUID input matches only if
        /// some rate is named exactly that.
        /// </summary>
        public async Task<string> CheckAndGetEarningRateExistsInXeroAsync(string EarningRate)
        {
            string EarningRateId = string.Empty;
            try
            {

                if (CommonUtilities.GetInstance().CountryVersion == "AU")
                {
                    Xero.NetStandard.OAuth2.Model.PayrollAu.PayItems payItems = new Xero.NetStandard.OAuth2.Model.PayrollAu.PayItems();
                    XeroConnection.XeroConnectionInfo connection = new XeroConnection.XeroConnectionInfo();
                    var xeroConnectionDetails = await connection.GetXeroConnectionDetailsFromXml();
                    PayrollAuApi AccountingObj = new PayrollAuApi();

                    // The full pay item list is fetched on every call. The export calls this once
                    // per earnings, leave and timesheet item, so the list is fetched again for
                    // each of them.
                    var result = AccountingObj.GetPayItemsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID);


                    result.Wait();
                    payItems = result.Result;
                    if (payItems != null)
                    {
                        // A missing pay item list throws here, and the error is passed on to the
                        // caller.
                        if (payItems._PayItems.EarningsRates.Count > 0)
                        {
                            Guid parsedRateId;
                            foreach (Xero.NetStandard.OAuth2.Model.PayrollAu.EarningsRate line in payItems._PayItems.EarningsRates)
                            {
                                // Name comparison is exact and case-sensitive. When the input
                                // parses as a GUID, a rate with that ID also matches. For example,
                                // "Overtime" matches a rate named Overtime, while a GUID string
                                // matches the rate with that ID and comes back in lowercase
                                // hyphenated form.
                                if (line.Name == EarningRate)
                                {
                                    EarningRateId = line.EarningsRateID.ToString();
                                }
                                else if (Guid.TryParse(EarningRate, out parsedRateId) && line.EarningsRateID == parsedRateId)
                                    EarningRateId = line.EarningsRateID.ToString();
                            }
                        }
                    }
                }

                else if (CommonUtilities.GetInstance().CountryVersion == "NZ")
                {

                    // NZ earnings rates come from their own endpoint rather than from a pay item
                    // list, and carry the same Name and EarningsRateID fields used for matching.
                    Xero.NetStandard.OAuth2.Model.PayrollNz.EarningsRates earningsRates = new Xero.NetStandard.OAuth2.Model.PayrollNz.EarningsRates();
                    XeroConnection.XeroConnectionInfo connection = new XeroConnection.XeroConnectionInfo();
                    var xeroConnectionDetails = await connection.GetXeroConnectionDetailsFromXml();
                    PayrollNzApi payrollNzApi = new PayrollNzApi();
                    var result = payrollNzApi.GetEarningsRatesAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID);


                    result.Wait();
                    earningsRates = result.Result;
                    if (earningsRates != null)
                    {
                        if (earningsRates._EarningsRates.Count > 0)
                        {
                            foreach (Xero.NetStandard.OAuth2.Model.PayrollNz.EarningsRate line in earningsRates._EarningsRates)
                            {
                                if (line.Name == EarningRate)
                                {
                                    EarningRateId = line.EarningsRateID.ToString();
                                }
                            }
                        }
                    }

                }

            }
            catch (Exception)
            {
                // throw; rethrows the same exception with its original stack trace. In the export,
                // the exception lands in the outer handler, so one failed lookup stops the whole
                // payslip.
                throw;
            }
            // An empty string means the rate was not found or the country is not supported. Errors
            // are passed on to the caller.
            return EarningRateId;
        }


        /// <summary>
        /// Resolves a deduction type to its Xero ID on both paths. Unlike the earnings rate lookup,
        /// each iteration tests the GUID first and then the exact name. The last matching entry
        /// wins, an empty string means nothing matched, and exceptions are rethrown.
        /// </summary>
        public async Task<string> CheckAndGetDeductionLineExistsInXeroAsync(string DeductionLine)
        {
            string DeductionLineId = string.Empty;
            try
            {

                if (CommonUtilities.GetInstance().CountryVersion == "AU")
                {
                    Xero.NetStandard.OAuth2.Model.PayrollAu.PayItems payItems = new Xero.NetStandard.OAuth2.Model.PayrollAu.PayItems();
                    XeroConnection.XeroConnectionInfo connection = new XeroConnection.XeroConnectionInfo();
                    var xeroConnectionDetails = await connection.GetXeroConnectionDetailsFromXml();
                    PayrollAuApi AccountingObj = new PayrollAuApi();
                    var result = AccountingObj.GetPayItemsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID);
                    result.Wait();
                    payItems = result.Result;
                    if (payItems != null)
                    {
                        if (payItems._PayItems.DeductionTypes.Count > 0)
                        {
                            Guid parsedDeductionId;
                            foreach (Xero.NetStandard.OAuth2.Model.PayrollAu.DeductionType line in payItems._PayItems.DeductionTypes)
                            {
                                if (Guid.TryParse(DeductionLine, out parsedDeductionId) && line.DeductionTypeID == parsedDeductionId)
                                {
                                    DeductionLineId = line.DeductionTypeID.ToString();
                                }
                                else if (line.Name == DeductionLine)
                                {
                                    DeductionLineId = line.DeductionTypeID.ToString();
                                }
                            }
                        }
                    }
                }
                else if (CommonUtilities.GetInstance().CountryVersion == "NZ")
                {

                    Xero.NetStandard.OAuth2.Model.PayrollNz.Deductions deductions = new Xero.NetStandard.OAuth2.Model.PayrollNz.Deductions();

                    XeroConnection.XeroConnectionInfo connection = new XeroConnection.XeroConnectionInfo();
                    var xeroConnectionDetails = await connection.GetXeroConnectionDetailsFromXml();


                    // NZ deductions come from their own endpoint and carry DeductionId and
                    // DeductionName in place of the AU DeductionTypeID and Name.
                    var result = new Xero.NetStandard.OAuth2.Api.PayrollNzApi().GetDeductionsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID);
                    result.Wait();
                    deductions = result.Result;
                    if (deductions != null)
                    {
                        if (deductions._Deductions.Count > 0)
                        {
                            Guid parsedDeductionId;
                            foreach (Xero.NetStandard.OAuth2.Model.PayrollNz.Deduction line in deductions._Deductions)
                            {
                                if (Guid.TryParse(DeductionLine, out parsedDeductionId) && line.DeductionId == parsedDeductionId)
                                {
                                    DeductionLineId = line.DeductionId.ToString();
                                }
                                else if (line.DeductionName == DeductionLine)
                                {
                                    DeductionLineId = line.DeductionId.ToString();
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
            return DeductionLineId;
        }



        /// <summary>
        /// Resolves a leave type name to its Xero LeaveTypeID on the AU path only. Matching is by
        /// exact, case-sensitive name with the last match winning, and the input is never parsed as
        /// a GUID.
        /// </summary>
        public async Task<string> CheckAndGetLeaveAccrualLineExistsInXeroAsync(string LeaveAccrualLine)
        {
            string LeaveAccrualLineId = string.Empty;
            try
            {

                if (CommonUtilities.GetInstance().CountryVersion == "AU")
                {
                    Xero.NetStandard.OAuth2.Model.PayrollAu.PayItems payItems = new Xero.NetStandard.OAuth2.Model.PayrollAu.PayItems();
                    XeroConnection.XeroConnectionInfo connection = new XeroConnection.XeroConnectionInfo();
                    var xeroConnectionDetails = await connection.GetXeroConnectionDetailsFromXml();
                    PayrollAuApi AccountingObj = new PayrollAuApi();

                    var result = AccountingObj.GetPayItemsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID);
                    result.Wait();
                    payItems = result.Result;
                    if (payItems != null)
                    {
                        if (payItems._PayItems.EarningsRates.Count > 0)
                        {
                            foreach (Xero.NetStandard.OAuth2.Model.PayrollAu.LeaveType line in payItems._PayItems.LeaveTypes)
                            {
                                if (line.Name == LeaveAccrualLine)
                                {
                                    LeaveAccrualLineId = line.LeaveTypeID.ToString();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            // An empty result means not found or not AU. Errors are passed on to the caller.
            return LeaveAccrualLineId;
        }


        /// <summary>
        /// Resolves a reimbursement type by exact name only, on both paths. A GUID string is not
        /// recognised unless some type is named that way, and the last match wins.
        /// </summary>
        public async Task<string> CheckAndGetReimbursementLinesExistsInXeroAsync(string ReimbursementLines)
        {
            string ReimbursementLinesId = string.Empty;
            try
            {

                if (CommonUtilities.GetInstance().CountryVersion == "AU")
                {
                    Xero.NetStandard.OAuth2.Model.PayrollAu.PayItems payItems = new Xero.NetStandard.OAuth2.Model.PayrollAu.PayItems();
                    XeroConnection.XeroConnectionInfo connection = new XeroConnection.XeroConnectionInfo();
                    var xeroConnectionDetails = await connection.GetXeroConnectionDetailsFromXml();
                    PayrollAuApi AccountingObj = new PayrollAuApi();

                    var result = AccountingObj.GetPayItemsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID);
                    result.Wait();
                    payItems = result.Result;
                    if (payItems != null)
                    {
                        if (payItems._PayItems.ReimbursementTypes.Count > 0)
                        {
                            foreach (Xero.NetStandard.OAuth2.Model.PayrollAu.ReimbursementType line in payItems._PayItems.ReimbursementTypes)
                            {
                                if (line.Name == ReimbursementLines)
                                {
                                    ReimbursementLinesId = line.ReimbursementTypeID.ToString();
                                }
                            }
                        }
                    }
                }
                else if (CommonUtilities.GetInstance().CountryVersion == "NZ")
                {

                    Xero.NetStandard.OAuth2.Model.PayrollNz.Reimbursements reimbursement = new Xero.NetStandard.OAuth2.Model.PayrollNz.Reimbursements();

                    XeroConnection.XeroConnectionInfo connection = new XeroConnection.XeroConnectionInfo();
                    var xeroConnectionDetails = await connection.GetXeroConnectionDetailsFromXml();


                    // The NZ endpoint returns Reimbursement entries whose ID field is
                    // ReimbursementID, where the AU pay items use ReimbursementTypeID.
                    var result = new Xero.NetStandard.OAuth2.Api.PayrollNzApi().GetReimbursementsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID);
                    result.Wait();
                    reimbursement = result.Result;
                    if (reimbursement != null)
                    {
                        if (reimbursement._Reimbursements.Count > 0)
                        {
                            foreach (Xero.NetStandard.OAuth2.Model.PayrollNz.Reimbursement line in reimbursement._Reimbursements)
                            {
                                if (line.Name == ReimbursementLines)
                                {
                                    ReimbursementLinesId = line.ReimbursementID.ToString();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            // An empty result means not found. The caller then leaves ReimbursementTypeID unset
            // for that item. Errors are passed on to the caller.
            return ReimbursementLinesId;
        }


        /// <summary>
        /// Builds Xero payslip lines from the collections and sends them as an update to the
        /// payslip identified by PayslipId. statusMessage and txnid are plain value parameters, so
        /// changes to them reach the caller only through the xeroMessage and xeroTxnId fields set
        /// at the end. Returns true once the update call has completed without an exception. A
        /// lookup, conversion or parse error outside the API block shows a message box and returns
        /// false without setting those fields.
        /// </summary>
        public async Task<bool> ExportToQuickBooksAsync(string statusMessage, string requestText, int rowcount, string txnid)
        {
            bool reponseFlag = false;
            try
            {
                Xero.NetStandard.OAuth2.Model.PayrollAu.Payslips payslips = new Xero.NetStandard.OAuth2.Model.PayrollAu.Payslips();
                Xero.NetStandard.OAuth2.Model.PayrollNz.PaySlips paySlips = new Xero.NetStandard.OAuth2.Model.PayrollNz.PaySlips();
                // The file name is the current DateTime.Ticks value plus ".xml", placed beside the
                // executable before the rewrite below.
                var Filepath = Application.StartupPath + Path.DirectorySeparatorChar + DateTime.Now.Ticks + ".xml";
                try
                {
                    // The (x86) form is tested first because replacing plain "Program Files"
                    // inside it would leave " (x86)" behind. For example, C:\Program Files
                    // (x86)\App\1.xml becomes C:\ProgramData\App\1.xml, and C:\Program
                    // Files\App\1.xml becomes the same path.
                    if (Filepath.Contains("Program Files (x86)"))
                    {
                        Filepath = Filepath.Replace("Program Files (x86)", "ProgramData");
                    }
                    else
                    {
                        Filepath = Filepath.Replace("Program Files", "ProgramData");
                    }
                }
                catch { }
                // Typed views of the current source item, reused by the loops of both the AU and
                // NZ branches.
                XeroEarningsLine additem;
                XeroLeaveEarningsLine itemType;
                TimesheetEarningsLine timesheetEarningsLine;
                DeductionLine deductionLine;
                XeroLeaveAccrualLine xeroLeaveAccrualLine;
                XeroReimbursementLine xeroReimbursementLine;
                // The AU collections are mapped in a fixed order: earnings, leave earnings,
                // timesheet earnings, deductions, leave accruals, reimbursements, superannuation,
                // then tax. Each target list is created only when its first item is kept, so a
                // kind with no kept items stays null on the request.
                if (CommonUtilities.GetInstance().CountryVersion == "AU")
                {
                    Xero.NetStandard.OAuth2.Model.PayrollAu.PayslipLines xeroPaySlip = new Xero.NetStandard.OAuth2.Model.PayrollAu.PayslipLines();
                    var earningsLine = new Xero.NetStandard.OAuth2.Model.PayrollAu.EarningsLine();
                    // Each earnings item costs a connection read and a full pay item fetch inside
                    // the rate lookup.
                    foreach (var xeroEarningsLine in EarningsLines)
                    {
                        earningsLine = new Xero.NetStandard.OAuth2.Model.PayrollAu.EarningsLine();
                        additem = (XeroEarningsLine)xeroEarningsLine;

                        if (additem.EarningsRateID != null)
                        {
                            // The source EarningsRateID may hold a rate name or, on the AU path, a
                            // GUID string. The lookup turns either into Xero's ID, and an empty
                            // answer leaves the line's rate unset.
                            string EarningRateId = await CheckAndGetEarningRateExistsInXeroAsync(additem.EarningsRateID);
                            if (EarningRateId != string.Empty && EarningRateId != "")
                            {
                                earningsLine.EarningsRateID = Guid.Parse(EarningRateId);
                            }
                        }
                        // Values go through Convert.ToDecimal outside the API try block. One that
                        // cannot be converted throws to the outer handler, so the export stops,
                        // shows the error and returns false.
                        if (additem.NumberOfUnits != null)
                        {
                            earningsLine.NumberOfUnits = Convert.ToDecimal(additem.NumberOfUnits);
                        }
                        if (additem.RatePerUnit != null)
                        {
                            earningsLine.RatePerUnit = Convert.ToDecimal(additem.RatePerUnit);
                        }
                        if (additem.Amount != null)
                        {
                            earningsLine.Amount = Convert.ToDecimal(additem.Amount);
                        }
                        // A line is attached only once a rate ID has been resolved for this item.
                        // Items whose rate is never found are dropped.
                        if (earningsLine.EarningsRateID != null)
                        {
                            // Each item gets its own earningsLine object, which is appended to the
                            // list. Every other line type below follows the same pattern.
                            xeroPaySlip.EarningsLines = xeroPaySlip.EarningsLines ?? new List<Xero.NetStandard.OAuth2.Model.PayrollAu.EarningsLine>();
                            xeroPaySlip.EarningsLines.Add(earningsLine);
                        }
                    }
                    // Each leave item gets its own object, just like earningsLine above.
                    var leaveType = new Xero.NetStandard.OAuth2.Model.PayrollAu.LeaveEarningsLine();
                    foreach (var earningsline in Leave)
                    {
                        leaveType = new Xero.NetStandard.OAuth2.Model.PayrollAu.LeaveEarningsLine();
                        itemType = (XeroLeaveEarningsLine)earningsline;
                        // Leave earnings resolve their rate through the same earnings rate lookup
                        // as ordinary earnings. Only units and rate per unit are copied for these
                        // lines.
                        if (itemType.EarningsRateID != null)
                        {
                            string EarningRateId = await CheckAndGetEarningRateExistsInXeroAsync(itemType.EarningsRateID);
                            if (EarningRateId != string.Empty && EarningRateId != "")
                            {
                                leaveType.EarningsRateID = Guid.Parse(EarningRateId);
                            }
                        }
                        if (itemType.NumberOfUnits != null)
                        {
                            leaveType.NumberOfUnits = Convert.ToDecimal(itemType.NumberOfUnits);
                        }
                        if (itemType.RatePerUnit != null)
                        {
                            leaveType.RatePerUnit = Convert.ToDecimal(itemType.RatePerUnit);
                        }
                        if (leaveType.EarningsRateID != null)
                        {
                            xeroPaySlip.LeaveEarningsLines = xeroPaySlip.LeaveEarningsLines ?? new List<Xero.NetStandard.OAuth2.Model.PayrollAu.LeaveEarningsLine>();
                            xeroPaySlip.LeaveEarningsLines.Add(leaveType);
                        }
                    }
                    var timesheetEarningsLines = new Xero.NetStandard.OAuth2.Model.PayrollAu.EarningsLine();
                    foreach (var dr in TimesheetEarningsLine)
                    {
                        timesheetEarningsLines = new Xero.NetStandard.OAuth2.Model.PayrollAu.EarningsLine();
                        timesheetEarningsLine = (TimesheetEarningsLine)dr;
                        if (timesheetEarningsLine.EarningsRateID != null)
                        {
                            // Before the rate is resolved, the timesheet lookup runs again for
                            // every timesheet item. Its boolean result is not checked and the
                            // TimesheetID it sets is not put on the line, so a failure there does
                            // not stop the item.
                            await CheckAndGetTimesheetsExistsInXeroAsync();
                            string EarningRateId = await CheckAndGetEarningRateExistsInXeroAsync(timesheetEarningsLine.EarningsRateID);
                            if (EarningRateId != string.Empty && EarningRateId != "")
                            {
                                timesheetEarningsLines.EarningsRateID = Guid.Parse(EarningRateId);
                            }

                        }
                        if (timesheetEarningsLine.NumberOfUnits != null)
                        {
                            timesheetEarningsLines.NumberOfUnits = Convert.ToDecimal(timesheetEarningsLine.NumberOfUnits);
                        }
                        if (timesheetEarningsLine.RatePerUnit != null)
                        {
                            timesheetEarningsLines.RatePerUnit = Convert.ToDecimal(timesheetEarningsLine.RatePerUnit);
                        }
                        if (timesheetEarningsLines.EarningsRateID != null)
                        {
                            xeroPaySlip.TimesheetEarningsLines = xeroPaySlip.TimesheetEarningsLines ?? new List<Xero.NetStandard.OAuth2.Model.PayrollAu.EarningsLine>();
                            xeroPaySlip.TimesheetEarningsLines.Add(timesheetEarningsLines);
                        }
                    }
                    var deductLine = new Xero.NetStandard.OAuth2.Model.PayrollAu.DeductionLine();
                    foreach (var dr in DeductionLine)
                    {
                        deductLine = new Xero.NetStandard.OAuth2.Model.PayrollAu.DeductionLine();
                        deductionLine = (DeductionLine)dr;
                        // Deduction types resolve by GUID or name through the deduction lookup,
                        // and items whose type is not found are dropped by the check at the end of
                        // the loop.
                        if (deductionLine.DeductionTypeID != null)
                        {
                            var DeductionLineId = await CheckAndGetDeductionLineExistsInXeroAsync(deductionLine.DeductionTypeID);
                            if (DeductionLineId != string.Empty && DeductionLineId != "")
                            {
                                deductLine.DeductionTypeID = Guid.Parse(DeductionLineId);
                            }
                        }
                        if (deductionLine.NumberOfUnits != null)
                        {
                            deductLine.NumberOfUnits = Convert.ToDecimal(deductionLine.NumberOfUnits);
                        }
                        // Enum.IsDefined with a string looks for a member of exactly that name,
                        // case-sensitive. A name in a different case, or a numeric string, fails
                        // the check, so CalculationType stays unset instead of Enum.Parse
                        // throwing.
                        if (deductionLine.CalculationType != null && Enum.IsDefined(typeof(Xero.NetStandard.OAuth2.Model.PayrollAu.DeductionTypeCalculationType), deductionLine.CalculationType))
                        {
                            deductLine.CalculationType = (Xero.NetStandard.OAuth2.Model.PayrollAu.DeductionTypeCalculationType)Enum.Parse(typeof(Xero.NetStandard.OAuth2.Model.PayrollAu.DeductionTypeCalculationType), deductionLine.CalculationType);
                        }
                        if (deductionLine.Percentage != null)
                        {
                            deductLine.Percentage = Convert.ToDecimal(deductionLine.Percentage);
                        }
                        if (deductionLine.Amount != null)
                        {
                            deductLine.Amount = Convert.ToDecimal(deductionLine.Amount);
                        }
                        if (deductLine.DeductionTypeID != null)
                        {
                            xeroPaySlip.DeductionLines = xeroPaySlip.DeductionLines ?? new List<Xero.NetStandard.OAuth2.Model.PayrollAu.DeductionLine>();
                            xeroPaySlip.DeductionLines.Add(deductLine);
                        }
                    }
                    var XeroLeaveAccLine = new Xero.NetStandard.OAuth2.Model.PayrollAu.LeaveAccrualLine();
                    foreach (var xeroLeaveAccTp in LeaveAccrualLine)
                    {
                        XeroLeaveAccLine = new Xero.NetStandard.OAuth2.Model.PayrollAu.LeaveAccrualLine();
                        xeroLeaveAccrualLine = (XeroLeaveAccrualLine)xeroLeaveAccTp;
                        // Leave accrual items resolve their leave type by name through the leave
                        // lookup, which answers only on the AU path.
                        if (xeroLeaveAccrualLine.LeaveTypeID != null)
                        {
                            var LeaveAccrualLineId = await CheckAndGetLeaveAccrualLineExistsInXeroAsync(xeroLeaveAccrualLine.LeaveTypeID);
                            if (LeaveAccrualLineId != string.Empty && LeaveAccrualLineId != "")
                            {
                                XeroLeaveAccLine.LeaveTypeID = Guid.Parse(LeaveAccrualLineId);
                            }
                        }
                        if (xeroLeaveAccrualLine.NumberOfUnits != null)
                        {
                            XeroLeaveAccLine.NumberOfUnits = Convert.ToDecimal(xeroLeaveAccrualLine.NumberOfUnits);
                        }
                        if (xeroLeaveAccrualLine.AutoCalculate != null)
                        {
                            XeroLeaveAccLine.AutoCalculate = Convert.ToBoolean(xeroLeaveAccrualLine.AutoCalculate);
                        }
                        if (XeroLeaveAccLine.LeaveTypeID != null)
                        {
                            xeroPaySlip.LeaveAccrualLines = xeroPaySlip.LeaveAccrualLines ?? new List<Xero.NetStandard.OAuth2.Model.PayrollAu.LeaveAccrualLine>();
                            xeroPaySlip.LeaveAccrualLines.Add(XeroLeaveAccLine);
                        }
                    }
                    var reimbursement = new Xero.NetStandard.OAuth2.Model.PayrollAu.ReimbursementLine();
                    foreach (var dr in ReimbursementLine)
                    {
                        reimbursement = new Xero.NetStandard.OAuth2.Model.PayrollAu.ReimbursementLine();
                        xeroReimbursementLine = (XeroReimbursementLine)dr;
                        // Reimbursement types resolve by exact name only. Description and
                        // ExpenseAccount are copied as given, without any check.
                        if (xeroReimbursementLine.ReimbursementTypeID != null)
                        {
                            var ReimbursementLinesId = await CheckAndGetReimbursementLinesExistsInXeroAsync(xeroReimbursementLine.ReimbursementTypeID);
                            if (ReimbursementLinesId != string.Empty && ReimbursementLinesId != "")
                            {
                                reimbursement.ReimbursementTypeID = Guid.Parse(ReimbursementLinesId);
                            }
                        }
                        if (xeroReimbursementLine.Description != null)
                        {
                            reimbursement.Description = xeroReimbursementLine.Description;
                        }
                        if (xeroReimbursementLine.ExpenseAccount != null)
                        {
                            reimbursement.ExpenseAccount = xeroReimbursementLine.ExpenseAccount;
                        }
                        if (xeroReimbursementLine.Amount != null)
                        {
                            reimbursement.Amount = Convert.ToDecimal(xeroReimbursementLine.Amount);
                        }
                        if (reimbursement.ReimbursementTypeID != null)
                        {
                            xeroPaySlip.ReimbursementLines = xeroPaySlip.ReimbursementLines ?? new List<Xero.NetStandard.OAuth2.Model.PayrollAu.ReimbursementLine>();
                            xeroPaySlip.ReimbursementLines.Add(reimbursement);
                        }
                    }
                    var xeroSuperLine = new Xero.NetStandard.OAuth2.Model.PayrollAu.SuperannuationLine();
                    foreach (XeroSuperannuationLines xeroSuperannuationLines in SuperannuationLines)
                    {
                        xeroSuperLine = new Xero.NetStandard.OAuth2.Model.PayrollAu.SuperannuationLine();
                        if (xeroSuperannuationLines.SuperannuationMembership != null)
                        {
                            // The membership value is parsed directly as a GUID, with no lookup.
                            // Text that is not a GUID throws FormatException and ends the export
                            // through the outer handler.
                            xeroSuperLine.SuperMembershipID = Guid.Parse(xeroSuperannuationLines.SuperannuationMembership);
                        }
                        // Contribution and calculation types use the same exact-name enum test as
                        // the deduction calculation type, so an unknown name leaves the field
                        // unset rather than failing.
                        if (xeroSuperannuationLines.ContributionType != null && Enum.IsDefined(typeof(Xero.NetStandard.OAuth2.Model.PayrollAu.SuperannuationContributionType), xeroSuperannuationLines.ContributionType))
                        {
                            xeroSuperLine.ContributionType = (Xero.NetStandard.OAuth2.Model.PayrollAu.SuperannuationContributionType)Enum.Parse(typeof(Xero.NetStandard.OAuth2.Model.PayrollAu.SuperannuationContributionType), xeroSuperannuationLines.ContributionType);
                        }
                        if (xeroSuperannuationLines.CalculationType != null && Enum.IsDefined(typeof(Xero.NetStandard.OAuth2.Model.PayrollAu.SuperannuationCalculationType), xeroSuperannuationLines.CalculationType))
                        {
                            xeroSuperLine.CalculationType = (Xero.NetStandard.OAuth2.Model.PayrollAu.SuperannuationCalculationType)Enum.Parse(typeof(Xero.NetStandard.OAuth2.Model.PayrollAu.SuperannuationCalculationType), xeroSuperannuationLines.CalculationType);
                        }
                        if (xeroSuperannuationLines.MinimumMonthlyEarnings != null)
                        {
                            xeroSuperLine.MinimumMonthlyEarnings = Convert.ToDecimal(xeroSuperannuationLines.MinimumMonthlyEarnings);
                        }
                        if (xeroSuperannuationLines.ExpenseAccountCode != null)
                        {
                            xeroSuperLine.ExpenseAccountCode = xeroSuperannuationLines.ExpenseAccountCode;
                        }
                        if (xeroSuperannuationLines.LiabilityAccountCode != null)
                        {
                            xeroSuperLine.LiabilityAccountCode = xeroSuperannuationLines.LiabilityAccountCode;
                        }
                        if (xeroSuperannuationLines.PaymentDateForPeriod != null)
                        {
                            xeroSuperLine.PaymentDateForThisPeriod = Convert.ToDateTime(xeroSuperannuationLines.PaymentDateForPeriod);
                        }
                        if (xeroSuperannuationLines.Amount != null)
                        {
                            xeroSuperLine.Amount = Convert.ToDecimal(xeroSuperannuationLines.Amount);
                        }
                        if (xeroSuperannuationLines.Percentage != null)
                        {
                            xeroSuperLine.Percentage = Convert.ToDecimal(xeroSuperannuationLines.Percentage);
                        }
                        // A superannuation line is attached only when a membership GUID was given
                        // on this item.
                        if (xeroSuperLine.SuperMembershipID != null)
                        {
                            xeroPaySlip.SuperannuationLines = xeroPaySlip.SuperannuationLines ?? new List<Xero.NetStandard.OAuth2.Model.PayrollAu.SuperannuationLine>();
                            xeroPaySlip.SuperannuationLines.Add(xeroSuperLine);
                        }
                    }
                    var xeroTaxLine = new Xero.NetStandard.OAuth2.Model.PayrollAu.TaxLine();
                    foreach (XeroTaxLine xeroTaxLines in TaxLine)
                    {
                        xeroTaxLine = new Xero.NetStandard.OAuth2.Model.PayrollAu.TaxLine();
                        // Tax lines need no lookup. TaxTypeName is copied as text and decides, at
                        // the end of the loop, whether the line is kept.
                        if (xeroTaxLines.TaxTypeName != null)
                        {
                            xeroTaxLine.TaxTypeName = xeroTaxLines.TaxTypeName;
                        }
                        if (xeroTaxLines.Description != null)
                        {
                            xeroTaxLine.Description = xeroTaxLines.Description;
                        }
                        if (xeroTaxLines.ManualTaxType != null && Enum.IsDefined(typeof(Xero.NetStandard.OAuth2.Model.PayrollAu.ManualTaxType), xeroTaxLines.ManualTaxType))
                        {
                            xeroTaxLine.ManualTaxType = (Xero.NetStandard.OAuth2.Model.PayrollAu.ManualTaxType)Enum.Parse(typeof(Xero.NetStandard.OAuth2.Model.PayrollAu.ManualTaxType), xeroTaxLines.ManualTaxType);
                        }
                        if (xeroTaxLines.Amount != null)
                        {
                            xeroTaxLine.Amount = Convert.ToDecimal(xeroTaxLines.Amount);
                        }
                        if (xeroTaxLine.TaxTypeName != null)
                        {
                            xeroPaySlip.TaxLines = xeroPaySlip.TaxLines ?? new List<Xero.NetStandard.OAuth2.Model.PayrollAu.TaxLine>();
                            xeroPaySlip.TaxLines.Add(xeroTaxLine);
                        }
                    }
                    
                    // The AU update takes a list of PayslipLines, so the single built object is
                    // wrapped in a one-element list.
                    List<Xero.NetStandard.OAuth2.Model.PayrollAu.PayslipLines> PaySlips = new List<Xero.NetStandard.OAuth2.Model.PayrollAu.PayslipLines> { xeroPaySlip };
                    var requestXml = string.Empty;
                    var responseXml = string.Empty;
                    try
                    {
                        var connection = new XeroConnectionInfo();
                        var xeroConnectionDetails = await connection.GetXeroConnectionDetailsFromXml();
                        var accountingApi = new PayrollAuApi();
                        // Sets the shared Type field on the CommonUtilities singleton to "PaySlip"
                        // before sending; the value stays set after this method returns.
                        CommonUtilities.GetInstance().Type = "PaySlip";

                        dynamic a = null;
                        // The payslip is addressed by Guid.Parse(PayslipId). A value that is not a
                        // GUID throws here and is handled by the catch below, leaving reponseFlag
                        // false.
                        if (PayslipId != null)
                        {
                            a = accountingApi.UpdatePayslipAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, Guid.Parse(PayslipId), PaySlips);
                        }

                        a.Wait();

                        // Reaching this line means Wait returned without an exception, so the flag
                        // is set before the transaction ID is chosen.
                        reponseFlag = true;
                        if (PayslipId == null)
                        {
                            payslips = a.Result;
                            if (payslips._Payslips != null)
                            {
                                txnid = payslips._Payslips[0].PayslipID.ToString();
                            }
                            else
                            {
                                statusMessage += "\n ";
                                statusMessage += "Error";
                                statusMessage += "\n ";
                                reponseFlag = false;
                            }
                        }
                        else
                        {
                            // On an update, the ID reported back is the payslip's own ID.
                            txnid = PayslipId.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Wait wraps API failures in an AggregateException, so the inner
                        // exception's message, when present, is the one added to the status text.
                        // The error log gets the outer message and stack trace.
                        statusMessage += (ex.InnerException ?? ex).Message;
                        statusMessage += "\n ";
                        CommonUtilities.WriteErrorLog(ex.Message);
                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                    }
                }
                // The NZ branch follows the AU one but builds a single PaySlip object and maps
                // fewer fields. Deductions carry no units or calculation type, reimbursements
                // carry no expense account, superannuation uses SuperannuationTypeID, and no tax
                // lines are sent.
                if (CommonUtilities.GetInstance().CountryVersion == "NZ")
                {
                    Xero.NetStandard.OAuth2.Model.PayrollNz.PaySlip xeroPaySlip = new Xero.NetStandard.OAuth2.Model.PayrollNz.PaySlip();
                    var earningsLine = new Xero.NetStandard.OAuth2.Model.PayrollNz.EarningsLine();

                    foreach (var xeroEarningsLine in EarningsLines)
                    {
                        earningsLine = new Xero.NetStandard.OAuth2.Model.PayrollNz.EarningsLine();

                        additem = (XeroEarningsLine)xeroEarningsLine;

                        if (additem.EarningsRateID != null)
                        {
                            string EarningRateId = await CheckAndGetEarningRateExistsInXeroAsync(additem.EarningsRateID);
                            if (EarningRateId != string.Empty && EarningRateId != "")
                            {
                                earningsLine.EarningsRateID = Guid.Parse(EarningRateId);
                            }
                        }
                        if (additem.NumberOfUnits != null)
                        {
                            earningsLine.NumberOfUnits = Convert.ToDecimal(additem.NumberOfUnits);
                        }
                        if (additem.RatePerUnit != null)
                        {
                            earningsLine.RatePerUnit = Convert.ToDecimal(additem.RatePerUnit);
                        }
                        if (additem.Amount != null)
                        {
                            earningsLine.Amount = Convert.ToDecimal(additem.Amount);
                        }
                        if (earningsLine.EarningsRateID != null)
                        {
                            xeroPaySlip.EarningsLines = xeroPaySlip.EarningsLines ?? new List<Xero.NetStandard.OAuth2.Model.PayrollNz.EarningsLine>();
                            xeroPaySlip.EarningsLines.Add(earningsLine);
                        }
                    }
                    var leaveType = new Xero.NetStandard.OAuth2.Model.PayrollNz.LeaveEarningsLine();
                    foreach (var earningsline in Leave)
                    {
                        leaveType = new Xero.NetStandard.OAuth2.Model.PayrollNz.LeaveEarningsLine();
                        itemType = (XeroLeaveEarningsLine)earningsline;
                        if (itemType.EarningsRateID != null)
                        {
                            string EarningRateId = await CheckAndGetEarningRateExistsInXeroAsync(itemType.EarningsRateID);
                            if (EarningRateId != string.Empty && EarningRateId != "")
                            {
                                leaveType.EarningsRateID = Guid.Parse(EarningRateId);
                            }
                        }
                        if (itemType.NumberOfUnits != null)
                        {
                            leaveType.NumberOfUnits = Convert.ToDecimal(itemType.NumberOfUnits);
                        }
                        if (itemType.RatePerUnit != null)
                        {
                            leaveType.RatePerUnit = Convert.ToDecimal(itemType.RatePerUnit);
                        }
                        if (leaveType.EarningsRateID != null)
                        {
                            xeroPaySlip.LeaveEarningsLines = xeroPaySlip.LeaveEarningsLines ?? new List<Xero.NetStandard.OAuth2.Model.PayrollNz.LeaveEarningsLine>();
                            xeroPaySlip.LeaveEarningsLines.Add(leaveType);
                        }
                    }
                    // NZ timesheet items become the SDK's TimesheetEarningsLine type, distinct
                    // from the EarningsLine used for them on the AU path.
                    var timesheetEarningsLines = new Xero.NetStandard.OAuth2.Model.PayrollNz.TimesheetEarningsLine();
                    foreach (var dr in TimesheetEarningsLine)
                    {
                        timesheetEarningsLines = new Xero.NetStandard.OAuth2.Model.PayrollNz.TimesheetEarningsLine();
                        timesheetEarningsLine = (TimesheetEarningsLine)dr;
                        if (timesheetEarningsLine.EarningsRateID != null)
                        {
                            await CheckAndGetTimesheetsExistsInXeroAsync();
                            string EarningRateId = await CheckAndGetEarningRateExistsInXeroAsync(timesheetEarningsLine.EarningsRateID);
                            if (EarningRateId != string.Empty && EarningRateId != "")
                            {
                                timesheetEarningsLines.EarningsRateID = Guid.Parse(EarningRateId);
                            }

                        }
                        if (timesheetEarningsLine.NumberOfUnits != null)
                        {
                            timesheetEarningsLines.NumberOfUnits = Convert.ToDecimal(timesheetEarningsLine.NumberOfUnits);
                        }
                        if (timesheetEarningsLine.RatePerUnit != null)
                        {
                            timesheetEarningsLines.RatePerUnit = Convert.ToDecimal(timesheetEarningsLine.RatePerUnit);
                        }
                        if (timesheetEarningsLines.EarningsRateID != null)
                        {
                            xeroPaySlip.TimesheetEarningsLines = xeroPaySlip.TimesheetEarningsLines ?? new List<Xero.NetStandard.OAuth2.Model.PayrollNz.TimesheetEarningsLine>();
                            xeroPaySlip.TimesheetEarningsLines.Add(timesheetEarningsLines);
                        }
                    }
                    var deductLine = new Xero.NetStandard.OAuth2.Model.PayrollNz.DeductionLine();
                    foreach (var dr in DeductionLine)
                    {
                        deductLine = new Xero.NetStandard.OAuth2.Model.PayrollNz.DeductionLine();
                        deductionLine = (DeductionLine)dr;
                        if (deductionLine.DeductionTypeID != null)
                        {
                            var DeductionLineId = await CheckAndGetDeductionLineExistsInXeroAsync(deductionLine.DeductionTypeID);
                            if (DeductionLineId != string.Empty && DeductionLineId != "")
                            {
                                deductLine.DeductionTypeID = Guid.Parse(DeductionLineId);
                            }
                        }
                        if (deductionLine.Percentage != null)
                        {
                            deductLine.Percentage = Convert.ToDecimal(deductionLine.Percentage);
                        }
                        if (deductionLine.Amount != null)
                        {
                            deductLine.Amount = Convert.ToDecimal(deductionLine.Amount);
                        }
                        if (deductLine.DeductionTypeID != null)
                        {
                            xeroPaySlip.DeductionLines = xeroPaySlip.DeductionLines ?? new List<Xero.NetStandard.OAuth2.Model.PayrollNz.DeductionLine>();
                            xeroPaySlip.DeductionLines.Add(deductLine);
                        }
                    }

                    var XeroLeaveAccLine = new Xero.NetStandard.OAuth2.Model.PayrollNz.LeaveAccrualLine();
                    foreach (var xeroLeaveAccTp in LeaveAccrualLine)
                    {
                        XeroLeaveAccLine = new Xero.NetStandard.OAuth2.Model.PayrollNz.LeaveAccrualLine();
                        xeroLeaveAccrualLine = (XeroLeaveAccrualLine)xeroLeaveAccTp;
                        if (xeroLeaveAccrualLine.LeaveTypeID != null)
                        {
                            var LeaveAccrualLineId = await CheckAndGetLeaveAccrualLineExistsInXeroAsync(xeroLeaveAccrualLine.LeaveTypeID);
                            if (LeaveAccrualLineId != string.Empty && LeaveAccrualLineId != "")
                            {
                                XeroLeaveAccLine.LeaveTypeID = Guid.Parse(LeaveAccrualLineId);
                            }
                        }
                        if (xeroLeaveAccrualLine.NumberOfUnits != null)
                        {
                            XeroLeaveAccLine.NumberOfUnits = Convert.ToDecimal(xeroLeaveAccrualLine.NumberOfUnits);
                        }
                        if (XeroLeaveAccLine.LeaveTypeID != null)
                        {
                            xeroPaySlip.LeaveAccrualLines = xeroPaySlip.LeaveAccrualLines ?? new List<Xero.NetStandard.OAuth2.Model.PayrollNz.LeaveAccrualLine>();
                            xeroPaySlip.LeaveAccrualLines.Add(XeroLeaveAccLine);
                        }
                    }
                    var reimbursement = new Xero.NetStandard.OAuth2.Model.PayrollNz.ReimbursementLine();
                    foreach (var dr in ReimbursementLine)
                    {
                        reimbursement = new Xero.NetStandard.OAuth2.Model.PayrollNz.ReimbursementLine();
                        xeroReimbursementLine = (XeroReimbursementLine)dr;
                        if (xeroReimbursementLine.ReimbursementTypeID != null)
                        {
                            var ReimbursementLinesId = await CheckAndGetReimbursementLinesExistsInXeroAsync(xeroReimbursementLine.ReimbursementTypeID);
                            if (ReimbursementLinesId != string.Empty && ReimbursementLinesId != "")
                            {
                                reimbursement.ReimbursementTypeID = Guid.Parse(ReimbursementLinesId);
                            }
                        }
                        if (xeroReimbursementLine.Description != null)
                        {
                            reimbursement.Description = xeroReimbursementLine.Description;
                        }
                        if (xeroReimbursementLine.Amount != null)
                        {
                            reimbursement.Amount = Convert.ToDecimal(xeroReimbursementLine.Amount);
                        }
                        if (reimbursement.ReimbursementTypeID != null)
                        {
                            xeroPaySlip.ReimbursementLines = xeroPaySlip.ReimbursementLines ?? new List<Xero.NetStandard.OAuth2.Model.PayrollNz.ReimbursementLine>();
                            xeroPaySlip.ReimbursementLines.Add(reimbursement);
                        }
                    }
                    var xeroSuperLine = new Xero.NetStandard.OAuth2.Model.PayrollNz.SuperannuationLine();
                    foreach (XeroSuperannuationLines xeroSuperannuationLines in SuperannuationLines)
                    {
                        xeroSuperLine = new Xero.NetStandard.OAuth2.Model.PayrollNz.SuperannuationLine();
                        if (xeroSuperannuationLines.SuperannuationMembership != null)
                        {
                            // The same SuperannuationMembership value feeds SuperannuationTypeID
                            // here, again parsed directly as a GUID with no lookup.
                            xeroSuperLine.SuperannuationTypeID = Guid.Parse(xeroSuperannuationLines.SuperannuationMembership);
                        }

                        if (xeroSuperannuationLines.Amount != null)
                        {
                            xeroSuperLine.Amount = Convert.ToDecimal(xeroSuperannuationLines.Amount);
                        }
                        if (xeroSuperannuationLines.Percentage != null)
                        {
                            xeroSuperLine.Percentage = Convert.ToDecimal(xeroSuperannuationLines.Percentage);
                        }
                        if (xeroSuperLine.SuperannuationTypeID != null)
                        {
                            xeroPaySlip.SuperannuationLines = xeroPaySlip.SuperannuationLines ?? new List<Xero.NetStandard.OAuth2.Model.PayrollNz.SuperannuationLine>();
                            xeroPaySlip.SuperannuationLines.Add(xeroSuperLine);
                        }
                    }
                    List<Xero.NetStandard.OAuth2.Model.PayrollNz.PaySlip> PaySlips = new List<Xero.NetStandard.OAuth2.Model.PayrollNz.PaySlip> { xeroPaySlip };
                    var requestXml = string.Empty;
                    var responseXml = string.Empty;
                    try
                    {
                        var connection = new XeroConnectionInfo();
                        var xeroConnectionDetails = await connection.GetXeroConnectionDetailsFromXml();
                        var accountingApi = new PayrollNzApi();
                        CommonUtilities.GetInstance().Type = "PaySlip";

                        dynamic a = null;
                        if (PayslipId != null)
                        {
                            // NZ updates go through UpdatePaySlipLineItemsAsync with the single
                            // PaySlip object, again addressed by Guid.Parse(PayslipId).
                            a = accountingApi.UpdatePaySlipLineItemsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, Guid.Parse(PayslipId), xeroPaySlip);
                        }

                        a.Wait();

                        // As on the AU path, the flag is set only after Wait returns without
                        // throwing.
                        reponseFlag = true;

                        if (PayslipId == null)
                        {
                            paySlips = a.Result;
                            if (paySlips._PaySlips != null)
                            {
                                txnid = paySlips._PaySlips[0].PaySlipID.ToString();
                            }
                            else
                            {
                                statusMessage += "\n ";
                                statusMessage += paySlips.Problem.Detail;
                                statusMessage += "\n ";
                                reponseFlag = false;
                            }
                        }
                        else
                        {
                            txnid = PayslipId.ToString();
                        }


                    }
                    catch (Exception ex)
                    {
                        statusMessage += (ex.InnerException ?? ex).Message;
                        statusMessage += "\n ";
                        CommonUtilities.WriteErrorLog(ex.Message);
                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                    }
                }

                // Written whenever the outer try reaches here, whether or not the API call
                // succeeded. On the outer catch path these shared fields keep whatever values they
                // held before.
                CommonUtilities.GetInstance().xeroMessage = statusMessage;
                CommonUtilities.GetInstance().xeroTxnId = txnid;
            }
            catch (Exception ex)
            {
                // Errors thrown outside the API blocks end up here, such as a rethrown lookup
                // failure, a bad GUID or a failed conversion. The message is shown and the flag is
                // still false.
                MessageBox.Show(ex.Message);
            }
            return reponseFlag;
        }
        /// <summary>
        /// Works in the opposite direction to the earnings rate lookup: given a rate ID, it scans
        /// the rate list for an equal EarningsRateID. On the AU path it returns the matched rate's
        /// Name. Every exception is swallowed, so an empty string can mean no match, an unsupported
        /// country or a failed call.
        /// </summary>
        public async Task<string> CheckAndGetEarningRateExistsInXeroUsingIdAsync(Guid EarningRateId)
        {
            string EarningRate = string.Empty;
            try
            {

                if (CommonUtilities.GetInstance().CountryVersion == "AU")
                {
                    Xero.NetStandard.OAuth2.Model.PayrollAu.PayItems payItems = new Xero.NetStandard.OAuth2.Model.PayrollAu.PayItems();
                    XeroConnection.XeroConnectionInfo connection = new XeroConnection.XeroConnectionInfo();
                    var xeroConnectionDetails = await connection.GetXeroConnectionDetailsFromXml();
                    PayrollAuApi AccountingObj = new PayrollAuApi();
                    // This call blocks with .Result directly rather than Wait. A failure comes out
                    // as an AggregateException, which the empty catch below discards.
                    payItems = AccountingObj.GetPayItemsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID).Result;
                    if (payItems != null)
                    {
                        if (payItems._PayItems.EarningsRates.Count > 0)
                        {
                            foreach (Xero.NetStandard.OAuth2.Model.PayrollAu.EarningsRate line in payItems._PayItems.EarningsRates)
                            {
                                if (line.EarningsRateID == EarningRateId)
                                {
                                    EarningRate = line.Name.ToString();
                                }
                            }
                        }
                    }
                }

                else if (CommonUtilities.GetInstance().CountryVersion == "NZ")
                {

                    Xero.NetStandard.OAuth2.Model.PayrollNz.EarningsRates earningsRates = new Xero.NetStandard.OAuth2.Model.PayrollNz.EarningsRates();
                    XeroConnection.XeroConnectionInfo connection = new XeroConnection.XeroConnectionInfo();
                    var xeroConnectionDetails = await connection.GetXeroConnectionDetailsFromXml();
                    PayrollNzApi payrollNzApi = new PayrollNzApi();
                    var result = payrollNzApi.GetEarningsRatesAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID);


                    result.Wait();
                    earningsRates = result.Result;
                    if (earningsRates != null)
                    {
                        if (earningsRates._EarningsRates.Count > 0)
                        {
                            foreach (Xero.NetStandard.OAuth2.Model.PayrollNz.EarningsRate line in earningsRates._EarningsRates)
                            {
                                if (line.EarningsRateID == EarningRateId)
                                {
                                    EarningRate = line.EarningsRateID.ToString();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return EarningRate;
        }

    }
}
