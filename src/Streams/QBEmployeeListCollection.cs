/*
 * Reads employee records from QuickBooks qbXML responses and turns them into data the importer can
 * use. GetAllEmployeeList requests the full employee list and collects each distinct Name. It also
 * publishes a sorted copy of those names on the object returned by CommonUtilities.GetInstance().
 * The three PopulateEmployeeList overloads run the same parsing steps and differ only in which
 * QBCommonUtilities query they call: the whole list, or a date range, each with or without the
 * inactive filter. Each overload appends one EmployeeList per EmployeeRet element to this
 * collection. Every method polls the importer form's background worker for cancellation and
 * records the raw response in XmlFileData, which GetXmlFileData returns.
 */
using DataProcessingBlocks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using TransactionImporter;

namespace Streams
{
    /// <summary>
    /// A Collection of EmployeeList entries that fills itself. The Populate methods add to this
    /// instance and return it, so the caller gets back the object it called on. Nothing here
    /// removes earlier entries, so calling a Populate method twice on one instance appends a second
    /// set of employees after the first.
    /// </summary>
    public class QBEmployeeListCollection : Collection<EmployeeList>
    {
        /// <summary>
        /// Get list of all employee names
        /// </summary>
        public List<string> GetAllEmployeeList(string QBFileName)
        {
            // Sends an EmployeeQueryRq for the company file named by QBFileName, with no date or
            // status arguments. The qbXML response text comes back as a string and is tested for
            // empty or null before any parsing.
            string employeeResponseData = QBCommonUtilities.GetListFromQuickBook("EmployeeQueryRq", QBFileName);
            // Holds names in the order they first appear in the response; this is the list
            // returned to the caller.
            List<string> strEmployeeList = new List<string>();
            // A second list that receives the same names. It is sorted later and handed to the
            // shared CommonUtilities object instead of being returned.
            List<string> employeeListWithType = new List<string>();
            XmlDocument outputXMLDocEmployee = new XmlDocument();
            // An empty or null response returns an empty list at once. In that case XmlFileData
            // and the shared CommonUtilities list keep whatever values they held before.
            if ((employeeResponseData == String.Empty) || (employeeResponseData == null))
            {
                return strEmployeeList;
            }

            // Parsing runs before XmlFileData is assigned, so a response that is not well-formed
            // XML throws out of this method with XmlFileData still holding its previous value.
            outputXMLDocEmployee.LoadXml(employeeResponseData);
            XmlFileData = employeeResponseData;

            // Looks up the open form named TransactionImporter and takes its background worker
            // only to read CancellationPending. The method therefore expects that form to be open
            // while it runs.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            // GetElementsByTagName matches EmployeeRet elements at any depth of the response. The
            // enum's ToString yields the member name, which has to equal the element name exactly,
            // case included.
            foreach (XmlNode oNodeEmployee in outputXMLDocEmployee.GetElementsByTagName(QBEmployeeList.EmployeeRet.ToString()))
            {
                // Once cancellation is pending, every remaining EmployeeRet is skipped but the
                // loop still runs to its end. The method then returns normally with only the names
                // gathered before the request.
                if (!backgroundWorkerQBItemLoader.CancellationPending)
                {
                    foreach (XmlNode childNode in oNodeEmployee.ChildNodes)
                    {
                        // Only direct children named Name are read. Contains compares whole
                        // strings case-sensitively, so a repeated name is kept once while names
                        // that differ only in case are both kept. For example, the names Ann, Bob,
                        // Ann yield the two entries Ann and Bob.
                        if (childNode.Name.Equals(QBEmployeeList.Name.ToString()) && !strEmployeeList.Contains(childNode.InnerText))
                        {
                            strEmployeeList.Add(childNode.InnerText);
                            // The second list gets exactly the same text, so both lists always
                            // hold the same names; after the sort below they differ only in order.
                            string employeeNameWithType = childNode.InnerText;
                            employeeListWithType.Add((employeeNameWithType));
                        }
                    }
                }
            }
            if (employeeListWithType.Count != 0)
            {
                // Sorts with the default string comparer. For names arriving as Bob, Ann, the
                // shared list becomes Ann, Bob while the returned list stays Bob, Ann.
                employeeListWithType.Sort();
            }
            // Replaces the shared EmployeeListWithType value every time a response is parsed, even
            // with an empty list when the response held no Name elements. Code reading it later
            // sees only the most recent call's names.
            CommonUtilities.GetInstance().EmployeeListWithType = employeeListWithType;

            employeeResponseData = null;
            // XmlFileData is cleared here, so after this method parses a response, GetXmlFileData
            // returns null rather than the text. Only the Populate methods leave the response in
            // place.
            XmlFileData = null;
            outputXMLDocEmployee = null;
            return strEmployeeList;
        }
        /// <summary>
        /// Populates the EmployeeList with the values retrieved using QBXML
        /// </summary>
        public Collection<EmployeeList> PopulateEmployeeList(string QBFileName, DateTime FromDate, string ToDate, bool inActiveFilter)
        {
            string employeeResponseData = string.Empty;
            // With inActiveFilter false, the plain date-range query is used; with true, the
            // inactive-filter variant is called with the same FromDate and ToDate. In this
            // overload ToDate is passed on as a string, so its format is left to the called
            // method.
            if (!inActiveFilter) employeeResponseData = QBCommonUtilities.GetListFromQuickBookByDate("EmployeeQueryRq", QBFileName, FromDate, ToDate);
            else employeeResponseData = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("EmployeeQueryRq", QBFileName, FromDate, ToDate);
            // Declared once but assigned a new EmployeeList for each EmployeeRet, so no field
            // value carries over from one employee to the next.
            EmployeeList employeeDetail;

            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Index into the DataExtName and DataExtValue slots of the employee being read. It is
            // restarted at zero for every EmployeeRet below.
            int counter = 0;
            XmlDocument outputXMLDocEmployee = new XmlDocument();
            string displayName = string.Empty;
            // Read once per call and used for every date below. The exact text United States
            // selects month-first output, and any other region gets day-first output.
            displayName = RegionInfo.CurrentRegion.DisplayName;
            // Only an empty string skips parsing, and the collection is then returned unchanged. A
            // response that parses but contains no EmployeeRet elements also adds nothing.
            if (employeeResponseData != String.Empty)
            {
                outputXMLDocEmployee.LoadXml(employeeResponseData);
                // Stored before the loop, so the raw response stays available through
                // GetXmlFileData even if parsing is cancelled part way; this method never clears
                // it.
                XmlFileData = employeeResponseData;

                foreach (XmlNode oNodeEmployee in outputXMLDocEmployee.GetElementsByTagName(QBEmployeeList.EmployeeRet.ToString()))
                {
                    // Reset for each employee so that the custom-field entries of one record start
                    // again at slot 0 instead of continuing from the previous record's count.
                    counter = 0;
                    // Cancellation is checked once per employee, before any of its fields are
                    // read. A record that has already started is always finished and added.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        employeeDetail = new EmployeeList();
                        // Each direct child is tested against every element name below with
                        // separate if statements. A child matching none is ignored, and if an
                        // element occurs twice, the later one overwrites the earlier value.
                        foreach (XmlNode childNode in oNodeEmployee.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBEmployeeList.ListID.ToString()))
                            {
                                // Writes only the first slot of ListID; no other slot of that
                                // member is touched here.
                                employeeDetail.ListID[0] = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Name.ToString()))
                            {
                                employeeDetail.Name = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.IsActive.ToString()))
                            {
                                // IsActive is kept as the response text and is not converted to a
                                // bool.
                                employeeDetail.IsActive = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Salutation.ToString()))
                            {
                                employeeDetail.Salutation = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.FirstName.ToString()))
                            {
                                employeeDetail.FirstName = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.MiddleName.ToString()))
                            {
                                employeeDetail.MiddleName = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.LastName.ToString()))
                            {
                                employeeDetail.LastName = childNode.InnerText;
                            }
                            // The address is a nested block, so its children are walked. Only
                            // Addr1, Addr2, City, State and PostalCode are copied; any other
                            // address elements are skipped.
                            if (childNode.Name.Equals(QBEmployeeList.EmployeeAddress.ToString()))
                            {
                                foreach (XmlNode addrNode in childNode.ChildNodes)
                                {
                                    if (addrNode.Name.Equals(QBEmployeeList.Addr1.ToString()))
                                    {
                                        employeeDetail.Addr1 = addrNode.InnerText;
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.Addr2.ToString()))
                                    {
                                        employeeDetail.Addr2 = addrNode.InnerText;
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.City.ToString()))
                                    {
                                        employeeDetail.City = addrNode.InnerText;
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.State.ToString()))
                                    {
                                        employeeDetail.State = addrNode.InnerText;
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.PostalCode.ToString()))
                                    {
                                        employeeDetail.PostalCode = addrNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBEmployeeList.PrintAs.ToString()))
                            {
                                employeeDetail.PrintAs = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Phone.ToString()))
                            {
                                employeeDetail.Phone = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Mobile.ToString()))
                            {
                                employeeDetail.Mobile = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Pager.ToString()))
                            {
                                employeeDetail.Pager = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.PagerPin.ToString()))
                            {
                                employeeDetail.PagerPin = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.AltPhone.ToString()))
                            {
                                employeeDetail.AltPhone = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Fax.ToString()))
                            {
                                employeeDetail.Fax = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.SSN.ToString()))
                            {
                                employeeDetail.SSN = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Email.ToString()))
                            {
                                employeeDetail.Email = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.EmployeeType.ToString()))
                            {
                                employeeDetail.EmployeeType = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Gender.ToString()))
                            {
                                employeeDetail.Gender = childNode.InnerText;
                            }
                            // Convert.ToDateTime parses the text using the current culture. On
                            // success the value is rewritten in the region's order: day 5 of month
                            // 7 becomes 07/05 followed by the year in the US branch and 05/07
                            // elsewhere. The slash is written as the culture's date separator, as
                            // in any .NET custom format.
                            if (childNode.Name.Equals(QBEmployeeList.HiredDate.ToString()))
                            {
                                try
                                {
                                    DateTime dueDate = Convert.ToDateTime(childNode.InnerText);
                                    if (displayName == "United States") employeeDetail.HiredDate = dueDate.ToString("MM/dd/yyyy");
                                    else employeeDetail.HiredDate = dueDate.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    // When parsing throws, the raw element text is stored
                                    // unchanged, so an unreadable date still reaches the record
                                    // rather than being lost.
                                    employeeDetail.HiredDate = childNode.InnerText;
                                }
                            }
                            // Handled like HiredDate: the value is reformatted by region after a
                            // successful parse and copied verbatim when Convert.ToDateTime throws.
                            if (childNode.Name.Equals(QBEmployeeList.ReleasedDate.ToString()))
                            {
                                try
                                {
                                    DateTime dueDate = Convert.ToDateTime(childNode.InnerText);
                                    if (displayName == "United States") employeeDetail.ReleasedDate = dueDate.ToString("MM/dd/yyyy");
                                    else employeeDetail.ReleasedDate = dueDate.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    employeeDetail.ReleasedDate = childNode.InnerText;
                                }
                            }
                            // Same rule as the other dates. An empty element also fails to parse
                            // and is then stored as an empty string.
                            if (childNode.Name.Equals(QBEmployeeList.BirthDate.ToString()))
                            {
                                try
                                {
                                    DateTime dueDate = Convert.ToDateTime(childNode.InnerText);
                                    if (displayName == "United States") employeeDetail.BirthDate = dueDate.ToString("MM/dd/yyyy");
                                    else employeeDetail.BirthDate = dueDate.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    employeeDetail.BirthDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBEmployeeList.AccountNumber.ToString()))
                            {
                                employeeDetail.AccountNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Notes.ToString()))
                            {
                                employeeDetail.Notes = childNode.InnerText;
                            }
                            // Only the FullName child of BillingRateRef is kept; any other child
                            // of that reference is not read.
                            if (childNode.Name.Equals(QBEmployeeList.BillingRateRef.ToString()))
                            {
                                foreach (XmlNode addrNode in childNode.ChildNodes)
                                {
                                    if (addrNode.Name.Equals(QBEmployeeList.FullName.ToString()))
                                    {
                                        employeeDetail.BillingRateFullName = addrNode.InnerText;
                                    }
                                }
                            }

                            // Payroll details sit one level deeper, so this block walks the
                            // children of EmployeePayrollInfo and, for the reference elements,
                            // their children in turn.
                            if (childNode.Name.Equals(QBEmployeeList.EmployeePayrollInfo.ToString()))
                            {
                                foreach (XmlNode addrNode in childNode.ChildNodes)
                                {
                                    // ClassRef contributes only its FullName.
                                    if (addrNode.Name.Equals(QBEmployeeList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode addrNode1 in addrNode.ChildNodes)
                                        {
                                            if (addrNode1.Name.Equals(QBEmployeeList.FullName.ToString()))
                                            {
                                                employeeDetail.ClassFullName = addrNode1.InnerText;
                                            }
                                        }
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.PayPeriod.ToString()))
                                    {
                                        employeeDetail.PayPeriod = addrNode.InnerText;
                                    }
                                    // Each Earnings element is walked for the FullName inside
                                    // PayrollItemWageRef. With several Earnings entries, each
                                    // assignment overwrites the previous one, so the record ends
                                    // up with the wage item of the last entry.
                                    if (addrNode.Name.Equals(QBEmployeeList.Earnings.ToString()))
                                    {
                                        foreach (XmlNode addrNode1 in addrNode.ChildNodes)
                                        {
                                            if (addrNode1.Name.Equals(QBEmployeeList.PayrollItemWageRef.ToString()))
                                            {
                                                foreach (XmlNode addrNode2 in addrNode1.ChildNodes)
                                                {
                                                    if (addrNode2.Name.Equals(QBEmployeeList.FullName.ToString()))
                                                    {
                                                        employeeDetail.PayrollItemWageFullName = addrNode2.InnerText;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.ClearEarnings.ToString()))
                                    {
                                        employeeDetail.ClearEarnings = addrNode.InnerText;
                                    }
                                    // Rate is matched here as a direct child of
                                    // EmployeePayrollInfo; the Earnings loop above visits only
                                    // PayrollItemWageRef.
                                    if (addrNode.Name.Equals(QBEmployeeList.Rate.ToString()))
                                    {
                                        // Parsed with the invariant culture's number format. If
                                        // parsing throws, the exception is swallowed and Rate
                                        // keeps whatever value it already held.
                                        try
                                        {
                                            employeeDetail.Rate = Convert.ToDecimal(addrNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                        catch { }

                                    }
                                    // Two differently named time-data elements are copied into two
                                    // separate fields, each as raw text with no conversion.
                                    if (addrNode.Name.Equals(QBEmployeeList.IsUsingTimeDataToCreatePaychecks.ToString()))
                                    {
                                        employeeDetail.IsUsingTimeDataToCreatePaychecks = addrNode.InnerText;
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.UseTimeDataToCreatePaychecks.ToString()))
                                    {
                                        employeeDetail.UseTimeDataToCreatePaychecks = addrNode.InnerText;
                                    }
                                    // SickHours and VacationHours use the same child element
                                    // names, so the parent element decides which set of fields
                                    // receives HoursAvailable, AccrualPeriod and the rest. All of
                                    // them, AccrualStartDate included, are stored as text without
                                    // the date reformatting used for HiredDate.
                                    if (addrNode.Name.Equals(QBEmployeeList.SickHours.ToString()))
                                    {
                                        foreach (XmlNode addrNode1 in addrNode.ChildNodes)
                                        {
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursAvailable.ToString()))
                                            {
                                                employeeDetail.SickHoursAvailable = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.AccrualPeriod.ToString()))
                                            {
                                                employeeDetail.SickAccrualPeriod = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursAccrued.ToString()))
                                            {
                                                employeeDetail.SickHoursAccrued = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.MaximumHours.ToString()))
                                            {
                                                employeeDetail.SickMaximumHours = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.IsResettingHoursEachNewYear.ToString()))
                                            {
                                                employeeDetail.SickIsResettingHoursEachNewYear = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursUsed.ToString()))
                                            {
                                                employeeDetail.SickHoursUsed = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.AccrualStartDate.ToString()))
                                            {
                                                employeeDetail.SickAccrualStartDate = addrNode1.InnerText;
                                            }
                                        }
                                    }
                                    // Same child names as the SickHours block, routed to the
                                    // Vacation fields instead.
                                    if (addrNode.Name.Equals(QBEmployeeList.VacationHours.ToString()))
                                    {
                                        foreach (XmlNode addrNode1 in addrNode.ChildNodes)
                                        {
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursAvailable.ToString()))
                                            {
                                                employeeDetail.VacationHoursAvailable = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.AccrualPeriod.ToString()))
                                            {
                                                employeeDetail.VacationAccrualPeriod = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursAccrued.ToString()))
                                            {
                                                employeeDetail.VacationHoursAccrued = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.MaximumHours.ToString()))
                                            {
                                                employeeDetail.VacationMaximumHours = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.IsResettingHoursEachNewYear.ToString()))
                                            {
                                                employeeDetail.VacationIsResettingHoursEachNewYear = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursUsed.ToString()))
                                            {
                                                employeeDetail.VacationHoursUsed = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.AccrualStartDate.ToString()))
                                            {
                                                employeeDetail.VacationAccrualStartDate = addrNode1.InnerText;
                                            }
                                        }
                                    }
                                }
                            }
                            // ExternalGUID is stored as text with no format check.
                            if (childNode.Name.Equals(QBEmployeeList.ExternalGUID.ToString()))
                            {
                                employeeDetail.ExternalGUID = childNode.InnerText;
                            }
                            // Each DataExtRet is expected to contain both DataExtName and
                            // DataExtValue children, because SelectSingleNode returns null when
                            // nothing matches and InnerText is read directly from its result.
                            if (childNode.Name.Equals(QBXmlCustomerList.DataExtRet.ToString()))
                            {
                                if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    // Name and value share one index, so DataExtName[i] and
                                    // DataExtValue[i] describe the same custom field. A value is
                                    // stored only when its name is non-empty and the value itself
                                    // is non-empty.
                                    employeeDetail.DataExtName[counter] = childNode.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        employeeDetail.DataExtValue[counter] = childNode.SelectSingleNode("./DataExtValue").InnerText;
                                    }
                                }
                                // Incremented for every DataExtRet, even one whose empty name was
                                // not stored, so slot numbers follow element position. For
                                // example, names A, empty and C fill slots 0 and 2 and leave slot
                                // 1 untouched.
                                counter++;
                            }
                        }
                        // The record is added only after all of its children are read, so each
                        // entry appears in the collection fully filled.
                        this.Add(employeeDetail);
                    }
                    else
                    {
                        // On cancellation the method returns null instead of the collection.
                        // Employees added before that point stay in this instance, the document is
                        // not cleared, and XmlFileData keeps the response.
                        return null;
                    }
                }
                // Drops the parsed nodes once every EmployeeRet has been read; the data now lives
                // in the EmployeeList objects.
                outputXMLDocEmployee.RemoveAll();
            }
            // Returns this same instance, holding any employees from earlier calls followed by the
            // ones just added.
            return this;
        }

        /// <summary>
        /// Populates the EmployeeList with the values retrieved using QBXML
        /// </summary>
        public Collection<EmployeeList> PopulateEmployeeList(string QBFileName, bool inActiveFilter)
        {
            string employeeResponseData = string.Empty;
            // inActiveFilter false sends the plain EmployeeQueryRq and true sends the request
            // built by GetListFromQuickBookForInactive. Neither call takes a date range, so this
            // overload reads the whole list.
            if (!inActiveFilter)
                employeeResponseData = QBCommonUtilities.GetListFromQuickBook("EmployeeQueryRq", QBFileName);
            else
                employeeResponseData = QBCommonUtilities.GetListFromQuickBookForInactive("EmployeeQueryRq", QBFileName);

            // From here on, parsing matches the date-range overloads step for step; only the query
            // above differs.
            EmployeeList employeeDetail;
            // Requires the TransactionImporter form to be open. Its worker's CancellationPending
            // flag is polled once per employee.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument outputXMLDocEmployee = new XmlDocument();
            // Custom-field slot counter, restarted at 0 for every employee.
            int counter = 0;
            string displayName = string.Empty;
            // Region name read once per call; it decides month-first or day-first output for
            // HiredDate, ReleasedDate and BirthDate.
            displayName = RegionInfo.CurrentRegion.DisplayName;
            // An empty response adds nothing and leaves the collection as it was.
            if (employeeResponseData != String.Empty)
            {
                outputXMLDocEmployee.LoadXml(employeeResponseData);
                // Kept after the method returns, so the caller can fetch this raw response through
                // GetXmlFileData.
                XmlFileData = employeeResponseData;

                // Every EmployeeRet in the document becomes one EmployeeList, in document order.
                foreach (XmlNode oNodeEmployee in outputXMLDocEmployee.GetElementsByTagName(QBEmployeeList.EmployeeRet.ToString()))
                {
                    counter = 0;
                    // When cancellation is pending, the else branch returns null; employees added
                    // before that point remain in the collection.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        employeeDetail = new EmployeeList();
                        // Children are matched by exact element name; unknown elements are ignored
                        // and repeated ones overwrite earlier values.
                        foreach (XmlNode childNode in oNodeEmployee.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBEmployeeList.ListID.ToString()))
                            {
                                // Sets only the first entry of ListID.
                                employeeDetail.ListID[0] = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Name.ToString()))
                            {
                                employeeDetail.Name = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.IsActive.ToString()))
                            {
                                employeeDetail.IsActive = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Salutation.ToString()))
                            {
                                employeeDetail.Salutation = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.FirstName.ToString()))
                            {
                                employeeDetail.FirstName = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.MiddleName.ToString()))
                            {
                                employeeDetail.MiddleName = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.LastName.ToString()))
                            {
                                employeeDetail.LastName = childNode.InnerText;
                            }
                            // Reads the five supported address parts from inside EmployeeAddress;
                            // any other address element is ignored.
                            if (childNode.Name.Equals(QBEmployeeList.EmployeeAddress.ToString()))
                            {
                                foreach (XmlNode addrNode in childNode.ChildNodes)
                                {
                                    if (addrNode.Name.Equals(QBEmployeeList.Addr1.ToString()))
                                    {
                                        employeeDetail.Addr1 = addrNode.InnerText;
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.Addr2.ToString()))
                                    {
                                        employeeDetail.Addr2 = addrNode.InnerText;
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.City.ToString()))
                                    {
                                        employeeDetail.City = addrNode.InnerText;
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.State.ToString()))
                                    {
                                        employeeDetail.State = addrNode.InnerText;
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.PostalCode.ToString()))
                                    {
                                        employeeDetail.PostalCode = addrNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBEmployeeList.PrintAs.ToString()))
                            {
                                employeeDetail.PrintAs = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Phone.ToString()))
                            {
                                employeeDetail.Phone = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Mobile.ToString()))
                            {
                                employeeDetail.Mobile = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Pager.ToString()))
                            {
                                employeeDetail.Pager = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.PagerPin.ToString()))
                            {
                                employeeDetail.PagerPin = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.AltPhone.ToString()))
                            {
                                employeeDetail.AltPhone = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Fax.ToString()))
                            {
                                employeeDetail.Fax = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.SSN.ToString()))
                            {
                                employeeDetail.SSN = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Email.ToString()))
                            {
                                employeeDetail.Email = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.EmployeeType.ToString()))
                            {
                                employeeDetail.EmployeeType = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Gender.ToString()))
                            {
                                employeeDetail.Gender = childNode.InnerText;
                            }
                            // The date is rewritten in regional order if Convert.ToDateTime
                            // accepts it. Text it cannot read, such as free text, is copied as is
                            // by the catch below.
                            if (childNode.Name.Equals(QBEmployeeList.HiredDate.ToString()))
                            {
                                try
                                {
                                    DateTime dueDate = Convert.ToDateTime(childNode.InnerText);
                                    if (displayName == "United States") employeeDetail.HiredDate = dueDate.ToString("MM/dd/yyyy");
                                    else employeeDetail.HiredDate = dueDate.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    employeeDetail.HiredDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBEmployeeList.ReleasedDate.ToString()))
                            {
                                try
                                {
                                    DateTime dueDate = Convert.ToDateTime(childNode.InnerText);
                                    if (displayName == "United States") employeeDetail.ReleasedDate = dueDate.ToString("MM/dd/yyyy");
                                    else employeeDetail.ReleasedDate = dueDate.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    employeeDetail.ReleasedDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBEmployeeList.BirthDate.ToString()))
                            {
                                try
                                {
                                    DateTime dueDate = Convert.ToDateTime(childNode.InnerText);
                                    if (displayName == "United States") employeeDetail.BirthDate = dueDate.ToString("MM/dd/yyyy");
                                    else employeeDetail.BirthDate = dueDate.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    employeeDetail.BirthDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBEmployeeList.AccountNumber.ToString()))
                            {
                                employeeDetail.AccountNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Notes.ToString()))
                            {
                                employeeDetail.Notes = childNode.InnerText;
                            }
                            // Keeps only the billing rate's FullName.
                            if (childNode.Name.Equals(QBEmployeeList.BillingRateRef.ToString()))
                            {
                                foreach (XmlNode addrNode in childNode.ChildNodes)
                                {
                                    if (addrNode.Name.Equals(QBEmployeeList.FullName.ToString()))
                                    {
                                        employeeDetail.BillingRateFullName = addrNode.InnerText;
                                    }
                                }
                            }

                            // Walks the nested payroll block; its own children and the references
                            // inside them are matched by exact name.
                            if (childNode.Name.Equals(QBEmployeeList.EmployeePayrollInfo.ToString()))
                            {
                                foreach (XmlNode addrNode in childNode.ChildNodes)
                                {
                                    if (addrNode.Name.Equals(QBEmployeeList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode addrNode1 in addrNode.ChildNodes)
                                        {
                                            if (addrNode1.Name.Equals(QBEmployeeList.FullName.ToString()))
                                            {
                                                employeeDetail.ClassFullName = addrNode1.InnerText;
                                            }
                                        }
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.PayPeriod.ToString()))
                                    {
                                        employeeDetail.PayPeriod = addrNode.InnerText;
                                    }
                                    // With more than one Earnings entry, the last entry's wage
                                    // item FullName is the one kept.
                                    if (addrNode.Name.Equals(QBEmployeeList.Earnings.ToString()))
                                    {
                                        foreach (XmlNode addrNode1 in addrNode.ChildNodes)
                                        {
                                            if (addrNode1.Name.Equals(QBEmployeeList.PayrollItemWageRef.ToString()))
                                            {
                                                foreach (XmlNode addrNode2 in addrNode1.ChildNodes)
                                                {
                                                    if (addrNode2.Name.Equals(QBEmployeeList.FullName.ToString()))
                                                    {
                                                        employeeDetail.PayrollItemWageFullName = addrNode2.InnerText;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.ClearEarnings.ToString()))
                                    {
                                        employeeDetail.ClearEarnings = addrNode.InnerText;
                                    }
                                    // Parsed under invariant rules: 12.50 becomes 12.50, while
                                    // 12,50 becomes 1250 because the comma counts as a group
                                    // separator. A value that fails to parse leaves Rate
                                    // unchanged.
                                    if (addrNode.Name.Equals(QBEmployeeList.Rate.ToString()))
                                    {
                                        try
                                        {
                                            employeeDetail.Rate = Convert.ToDecimal(addrNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                        catch { }

                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.IsUsingTimeDataToCreatePaychecks.ToString()))
                                    {
                                        employeeDetail.IsUsingTimeDataToCreatePaychecks = addrNode.InnerText;
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.UseTimeDataToCreatePaychecks.ToString()))
                                    {
                                        employeeDetail.UseTimeDataToCreatePaychecks = addrNode.InnerText;
                                    }
                                    // Sick-hour children are copied as raw strings into the Sick
                                    // fields; nothing is converted to numbers or dates.
                                    if (addrNode.Name.Equals(QBEmployeeList.SickHours.ToString()))
                                    {
                                        foreach (XmlNode addrNode1 in addrNode.ChildNodes)
                                        {
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursAvailable.ToString()))
                                            {
                                                employeeDetail.SickHoursAvailable = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.AccrualPeriod.ToString()))
                                            {
                                                employeeDetail.SickAccrualPeriod = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursAccrued.ToString()))
                                            {
                                                employeeDetail.SickHoursAccrued = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.MaximumHours.ToString()))
                                            {
                                                employeeDetail.SickMaximumHours = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.IsResettingHoursEachNewYear.ToString()))
                                            {
                                                employeeDetail.SickIsResettingHoursEachNewYear = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursUsed.ToString()))
                                            {
                                                employeeDetail.SickHoursUsed = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.AccrualStartDate.ToString()))
                                            {
                                                employeeDetail.SickAccrualStartDate = addrNode1.InnerText;
                                            }
                                        }
                                    }
                                    // Vacation-hour children reuse the SickHours element names but
                                    // fill the Vacation fields.
                                    if (addrNode.Name.Equals(QBEmployeeList.VacationHours.ToString()))
                                    {
                                        foreach (XmlNode addrNode1 in addrNode.ChildNodes)
                                        {
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursAvailable.ToString()))
                                            {
                                                employeeDetail.VacationHoursAvailable = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.AccrualPeriod.ToString()))
                                            {
                                                employeeDetail.VacationAccrualPeriod = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursAccrued.ToString()))
                                            {
                                                employeeDetail.VacationHoursAccrued = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.MaximumHours.ToString()))
                                            {
                                                employeeDetail.VacationMaximumHours = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.IsResettingHoursEachNewYear.ToString()))
                                            {
                                                employeeDetail.VacationIsResettingHoursEachNewYear = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursUsed.ToString()))
                                            {
                                                employeeDetail.VacationHoursUsed = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.AccrualStartDate.ToString()))
                                            {
                                                employeeDetail.VacationAccrualStartDate = addrNode1.InnerText;
                                            }
                                        }
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBEmployeeList.ExternalGUID.ToString()))
                            {
                                employeeDetail.ExternalGUID = childNode.InnerText;
                            }
                            // DataExtName and DataExtValue must both exist inside each DataExtRet;
                            // a value is kept only when it and its name are both non-empty.
                            if (childNode.Name.Equals(QBXmlCustomerList.DataExtRet.ToString()))
                            {
                                if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    employeeDetail.DataExtName[counter] = childNode.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        employeeDetail.DataExtValue[counter] = childNode.SelectSingleNode("./DataExtValue").InnerText;
                                    }
                                }
                                // Advances for every DataExtRet so that slot numbers follow
                                // element position, even when an entry with an empty name was
                                // skipped.
                                counter++;
                            }
                        }
                        // Added once the whole EmployeeRet has been processed.
                        this.Add(employeeDetail);
                    }
                    else
                    {
                        // Returning null tells the caller the load was cancelled; partial results
                        // are still in this collection.
                        return null;
                    }
                }
                // Clears the parsed document after a complete pass; this is skipped on the
                // cancellation path.
                outputXMLDocEmployee.RemoveAll();
            }
            // Returns this instance, including entries from any earlier Populate call.
            return this;
        }

        /// <summary>
        /// Populates the EmployeeList with the values retrieved using QBXML
        /// </summary>
        public Collection<EmployeeList> PopulateEmployeeList(string QBFileName, DateTime FromDate, DateTime ToDate, bool inActiveFilter)
        {
            string employeeResponseData = string.Empty;
            // Same as the string-ToDate overload except that ToDate is a DateTime, so the
            // date-range query receives both bounds as DateTime values. inActiveFilter true
            // switches to the inactive-filter variant.
            if (!inActiveFilter) employeeResponseData = QBCommonUtilities.GetListFromQuickBookByDate("EmployeeQueryRq", QBFileName, FromDate, ToDate);
            else employeeResponseData = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("EmployeeQueryRq", QBFileName, FromDate, ToDate);

            // Assigned a new object for each EmployeeRet, so values never leak between employees.
            EmployeeList employeeDetail;
            // The importer form must be open under the name TransactionImporter; its worker
            // supplies the cancellation flag checked per employee.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument outputXMLDocEmployee = new XmlDocument();
            // Position of the next custom field within the current employee, reset at the start of
            // each record.
            int counter = 0;
            string displayName = string.Empty;
            // The region name decides date order: exactly United States gives month/day/year,
            // anything else day/month/year.
            displayName = RegionInfo.CurrentRegion.DisplayName;
            // Nothing is parsed or added for an empty response, and the current collection is
            // returned.
            if (employeeResponseData != String.Empty)
            {
                outputXMLDocEmployee.LoadXml(employeeResponseData);
                // Set before the loop and never cleared by this method, so it survives both a full
                // pass and a cancelled one.
                XmlFileData = employeeResponseData;

                // One EmployeeList is built for every EmployeeRet found anywhere in the response,
                // in document order.
                foreach (XmlNode oNodeEmployee in outputXMLDocEmployee.GetElementsByTagName(QBEmployeeList.EmployeeRet.ToString()))
                {
                    counter = 0;
                    // Checked before each record, so cancellation never stops a record
                    // half-filled.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        employeeDetail = new EmployeeList();
                        // Separate if statements test each child against every known name; at most
                        // one branch matches, since the names differ.
                        foreach (XmlNode childNode in oNodeEmployee.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBEmployeeList.ListID.ToString()))
                            {
                                // Fills the first ListID slot only.
                                employeeDetail.ListID[0] = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Name.ToString()))
                            {
                                employeeDetail.Name = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.IsActive.ToString()))
                            {
                                employeeDetail.IsActive = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Salutation.ToString()))
                            {
                                employeeDetail.Salutation = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.FirstName.ToString()))
                            {
                                employeeDetail.FirstName = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.MiddleName.ToString()))
                            {
                                employeeDetail.MiddleName = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.LastName.ToString()))
                            {
                                employeeDetail.LastName = childNode.InnerText;
                            }
                            // Copies Addr1, Addr2, City, State and PostalCode from the nested
                            // address; other parts are not read.
                            if (childNode.Name.Equals(QBEmployeeList.EmployeeAddress.ToString()))
                            {
                                foreach (XmlNode addrNode in childNode.ChildNodes)
                                {
                                    if (addrNode.Name.Equals(QBEmployeeList.Addr1.ToString()))
                                    {
                                        employeeDetail.Addr1 = addrNode.InnerText;
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.Addr2.ToString()))
                                    {
                                        employeeDetail.Addr2 = addrNode.InnerText;
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.City.ToString()))
                                    {
                                        employeeDetail.City = addrNode.InnerText;
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.State.ToString()))
                                    {
                                        employeeDetail.State = addrNode.InnerText;
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.PostalCode.ToString()))
                                    {
                                        employeeDetail.PostalCode = addrNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBEmployeeList.PrintAs.ToString()))
                            {
                                employeeDetail.PrintAs = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Phone.ToString()))
                            {
                                employeeDetail.Phone = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Mobile.ToString()))
                            {
                                employeeDetail.Mobile = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Pager.ToString()))
                            {
                                employeeDetail.Pager = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.PagerPin.ToString()))
                            {
                                employeeDetail.PagerPin = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.AltPhone.ToString()))
                            {
                                employeeDetail.AltPhone = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Fax.ToString()))
                            {
                                employeeDetail.Fax = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.SSN.ToString()))
                            {
                                employeeDetail.SSN = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Email.ToString()))
                            {
                                employeeDetail.Email = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.EmployeeType.ToString()))
                            {
                                employeeDetail.EmployeeType = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Gender.ToString()))
                            {
                                employeeDetail.Gender = childNode.InnerText;
                            }
                            // A date that parses is reformatted by region; a date that does not
                            // parse is stored exactly as received.
                            if (childNode.Name.Equals(QBEmployeeList.HiredDate.ToString()))
                            {
                                try
                                {
                                    DateTime dueDate = Convert.ToDateTime(childNode.InnerText);
                                    if (displayName == "United States") employeeDetail.HiredDate = dueDate.ToString("MM/dd/yyyy");
                                    else employeeDetail.HiredDate = dueDate.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    employeeDetail.HiredDate = childNode.InnerText;
                                }
                            }
                            // Same conversion and fallback as HiredDate.
                            if (childNode.Name.Equals(QBEmployeeList.ReleasedDate.ToString()))
                            {
                                try
                                {
                                    DateTime dueDate = Convert.ToDateTime(childNode.InnerText);
                                    if (displayName == "United States") employeeDetail.ReleasedDate = dueDate.ToString("MM/dd/yyyy");
                                    else employeeDetail.ReleasedDate = dueDate.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    employeeDetail.ReleasedDate = childNode.InnerText;
                                }
                            }
                            // Same conversion and fallback as HiredDate; an empty element falls
                            // back to an empty string.
                            if (childNode.Name.Equals(QBEmployeeList.BirthDate.ToString()))
                            {
                                try
                                {
                                    DateTime dueDate = Convert.ToDateTime(childNode.InnerText);
                                    if (displayName == "United States") employeeDetail.BirthDate = dueDate.ToString("MM/dd/yyyy");
                                    else employeeDetail.BirthDate = dueDate.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    employeeDetail.BirthDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBEmployeeList.AccountNumber.ToString()))
                            {
                                employeeDetail.AccountNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBEmployeeList.Notes.ToString()))
                            {
                                employeeDetail.Notes = childNode.InnerText;
                            }
                            // Only the FullName inside BillingRateRef is read.
                            if (childNode.Name.Equals(QBEmployeeList.BillingRateRef.ToString()))
                            {
                                foreach (XmlNode addrNode in childNode.ChildNodes)
                                {
                                    if (addrNode.Name.Equals(QBEmployeeList.FullName.ToString()))
                                    {
                                        employeeDetail.BillingRateFullName = addrNode.InnerText;
                                    }
                                }
                            }

                            // Payroll data is read from inside EmployeePayrollInfo, one or two
                            // levels down depending on the element.
                            if (childNode.Name.Equals(QBEmployeeList.EmployeePayrollInfo.ToString()))
                            {
                                foreach (XmlNode addrNode in childNode.ChildNodes)
                                {
                                    if (addrNode.Name.Equals(QBEmployeeList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode addrNode1 in addrNode.ChildNodes)
                                        {
                                            if (addrNode1.Name.Equals(QBEmployeeList.FullName.ToString()))
                                            {
                                                employeeDetail.ClassFullName = addrNode1.InnerText;
                                            }
                                        }
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.PayPeriod.ToString()))
                                    {
                                        employeeDetail.PayPeriod = addrNode.InnerText;
                                    }
                                    // Only PayrollItemWageRef FullName is taken from each Earnings
                                    // entry; if there are several entries, the last one wins.
                                    if (addrNode.Name.Equals(QBEmployeeList.Earnings.ToString()))
                                    {
                                        foreach (XmlNode addrNode1 in addrNode.ChildNodes)
                                        {
                                            if (addrNode1.Name.Equals(QBEmployeeList.PayrollItemWageRef.ToString()))
                                            {
                                                foreach (XmlNode addrNode2 in addrNode1.ChildNodes)
                                                {
                                                    if (addrNode2.Name.Equals(QBEmployeeList.FullName.ToString()))
                                                    {
                                                        employeeDetail.PayrollItemWageFullName = addrNode2.InnerText;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.ClearEarnings.ToString()))
                                    {
                                        employeeDetail.ClearEarnings = addrNode.InnerText;
                                    }
                                    // Rate is read from the payroll block under invariant number
                                    // rules; any parse failure is swallowed and Rate keeps its
                                    // prior value.
                                    if (addrNode.Name.Equals(QBEmployeeList.Rate.ToString()))
                                    {
                                        try
                                        {
                                            employeeDetail.Rate = Convert.ToDecimal(addrNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                        catch { }

                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.IsUsingTimeDataToCreatePaychecks.ToString()))
                                    {
                                        employeeDetail.IsUsingTimeDataToCreatePaychecks = addrNode.InnerText;
                                    }
                                    if (addrNode.Name.Equals(QBEmployeeList.UseTimeDataToCreatePaychecks.ToString()))
                                    {
                                        employeeDetail.UseTimeDataToCreatePaychecks = addrNode.InnerText;
                                    }
                                    // The Sick fields take raw text, AccrualStartDate included,
                                    // with no date reformatting.
                                    if (addrNode.Name.Equals(QBEmployeeList.SickHours.ToString()))
                                    {
                                        foreach (XmlNode addrNode1 in addrNode.ChildNodes)
                                        {
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursAvailable.ToString()))
                                            {
                                                employeeDetail.SickHoursAvailable = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.AccrualPeriod.ToString()))
                                            {
                                                employeeDetail.SickAccrualPeriod = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursAccrued.ToString()))
                                            {
                                                employeeDetail.SickHoursAccrued = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.MaximumHours.ToString()))
                                            {
                                                employeeDetail.SickMaximumHours = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.IsResettingHoursEachNewYear.ToString()))
                                            {
                                                employeeDetail.SickIsResettingHoursEachNewYear = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursUsed.ToString()))
                                            {
                                                employeeDetail.SickHoursUsed = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.AccrualStartDate.ToString()))
                                            {
                                                employeeDetail.SickAccrualStartDate = addrNode1.InnerText;
                                            }
                                        }
                                    }
                                    // The Vacation fields take raw text from the same child names
                                    // used under SickHours.
                                    if (addrNode.Name.Equals(QBEmployeeList.VacationHours.ToString()))
                                    {
                                        foreach (XmlNode addrNode1 in addrNode.ChildNodes)
                                        {
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursAvailable.ToString()))
                                            {
                                                employeeDetail.VacationHoursAvailable = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.AccrualPeriod.ToString()))
                                            {
                                                employeeDetail.VacationAccrualPeriod = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursAccrued.ToString()))
                                            {
                                                employeeDetail.VacationHoursAccrued = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.MaximumHours.ToString()))
                                            {
                                                employeeDetail.VacationMaximumHours = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.IsResettingHoursEachNewYear.ToString()))
                                            {
                                                employeeDetail.VacationIsResettingHoursEachNewYear = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.HoursUsed.ToString()))
                                            {
                                                employeeDetail.VacationHoursUsed = addrNode1.InnerText;
                                            }
                                            if (addrNode1.Name.Equals(QBEmployeeList.AccrualStartDate.ToString()))
                                            {
                                                employeeDetail.VacationAccrualStartDate = addrNode1.InnerText;
                                            }
                                        }
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBEmployeeList.ExternalGUID.ToString()))
                            {
                                employeeDetail.ExternalGUID = childNode.InnerText;
                            }
                            // Each DataExtRet needs DataExtName and DataExtValue children, since
                            // their InnerText is read from the SelectSingleNode result without a
                            // null test.
                            if (childNode.Name.Equals(QBXmlCustomerList.DataExtRet.ToString()))
                            {
                                if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    employeeDetail.DataExtName[counter] = childNode.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        employeeDetail.DataExtValue[counter] = childNode.SelectSingleNode("./DataExtValue").InnerText;
                                    }
                                }
                                // Counts every DataExtRet, stored or not, so slot i always
                                // corresponds to the i-th DataExtRet of this employee.
                                counter++;
                            }
                        }
                        // The completed record joins the collection after all of its children are
                        // handled.
                        this.Add(employeeDetail);
                    }
                    else
                    {
                        // A pending cancellation ends the method with null; employees added before
                        // it stay in the collection.
                        return null;
                    }
                }
                // Releases the parsed nodes after a full pass over the response.
                outputXMLDocEmployee.RemoveAll();
            }
            // Returns the same collection the method was called on.
            return this;
        }

        /// <summary>
        /// Returns the XML data of EmployeeList that retrieved using QBXML
        /// </summary>
        public string GetXmlFileData()
        {
            // Returns the last raw response stored by this instance: empty before any call, the
            // response text after a Populate call, and null after GetAllEmployeeList has parsed a
            // response.
            return XmlFileData;
        }
        /// <summary>
        /// Shared by every method of this instance. Each call that parses a response overwrites it,
        /// so it reflects only the most recent response.
        /// </summary>
        private string XmlFileData = string.Empty;
    }
}
