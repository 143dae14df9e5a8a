/*
 * Turns the rows of a timesheet DataTable into a XeroTimesheetsEntryCollection, one
 * XeroTimesheetsEntry holding a single XeroTimesheetLines per row that is not wholly null, while
 * reporting progress through the TransactionImporter form's background worker. Three fields get
 * checks: an over-long EmployeeName or an unparseable Date raises a dialog whose answer can skip
 * the row, end the import with null, or accept a substitute, and Status is normalised against the
 * EmployeesStatus enum. An Abort answer sets isIgnoreAll, which suppresses later prompts for the
 * rest of the run. GetInstance shares one instance, and each run resets the flags.
 */
using System;
using System.Data;
using EDI.Constant;
using QuickBookEntities;
using System.Windows.Forms;
using Xero.NetStandard.OAuth2.Api;
using Xero.NetStandard.OAuth2.Client;
using Xero.NetStandard.OAuth2.Model.Accounting;
using Xero.NetStandard.OAuth2.Model.PayrollAu;
using Accounting = Xero.NetStandard.OAuth2.Model.Accounting;
using Xero.NetStandard.OAuth2.Model.PayrollUk;
using Xero.NetStandard.OAuth2.Config;
using TransactionImporter;

namespace DataProcessingBlocks
{
    public class ImportXeroTimesheetsClass
    {
        /// <summary>
        /// Created lazily by GetInstance and kept for the rest of the process.
        /// </summary>
        private static ImportXeroTimesheetsClass m_ImportXeroTimesheetsClass;
        /// <summary>
        /// Set by an Abort answer to either prompt; while true, over-long names are kept whole and
        /// unparseable dates leave Date unset, with no dialog.
        /// </summary>
        public bool isIgnoreAll = false;
        public bool isQuit = false;

        public static ImportXeroTimesheetsClass GetInstance()
        {
            if (m_ImportXeroTimesheetsClass == null)
                m_ImportXeroTimesheetsClass = new ImportXeroTimesheetsClass();
            return m_ImportXeroTimesheetsClass;
        }

        /// <summary>
        /// Returns null when the worker is cancelled or the user answers No to a prompt; otherwise
        /// one entry per row not wholly null and not skipped by Cancel.
        /// </summary>
        public XeroTimesheetsEntryCollection ImportTimesheetsData(DataTable dt, ref string logDirectory)
        {
            XeroTimesheetsEntryCollection coll = new XeroTimesheetsEntryCollection();
            isIgnoreAll = false;
            isQuit = false;
            int totalItem = 1;
            int totalprecent = 1;
            string dateString = string.Empty;
            // Tried in this order and the first match wins, so day-first patterns beat month-first
            // ones: "03/04" with a four-digit year is read as day 3, month 4.
            string[] possibleDateFormat = { "d-M-yyyy", "d/M/yyyy", "d-MM-yyyy", "d/MM/yyyy", "dd-M-yyyy", "dd/M/yyyy", "dd-MM-yyyy", "dd/MM/yyyy", "M-d-yyyy", "M/d/yyyy", "MM-d-yyyy", "MM/d/yyyy", "M-dd-yyyy", "M/dd/yyyy", "MM-dd-yyyy", "MM/dd/yyyy", "yyyy-M-d", "yyyy/M/d", "yyyy-MM-d", "yyyy/MM/d", "yyyy-M-dd", "yyyy/M/dd", "yyyy-MM-dd", "yyyy/MM/dd" };

            // Requires the TransactionImporter form to be open; otherwise the lookup yields null
            // and reading the worker throws.
            System.ComponentModel.BackgroundWorker bw =
                   ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            foreach (DataRow dr in dt.Rows)
            {

                if (!bw.CancellationPending)
                {

                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer percentage of rows reached; failures from ReportProgress are
                        // swallowed so the import goes on.
                        bw.ReportProgress(totalItem * 100 / dt.Rows.Count);
                    }
                    catch (Exception ex) { }
                    CommonUtilities.GetInstance().ValidateRowCount = totalItem + " of " + dt.Rows.Count + " records";
                    totalItem++;
                    try
                    {
                        // Skips a row only when every cell is DBNull; temp survives to the end
                        // only if the last column completes an all-null count.
                        int emptyrowcounter = 0;
                        bool temp = false;
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            temp = dr.IsNull(dt.Columns[i]);
                            if (temp)
                            {
                                emptyrowcounter++;
                                if (emptyrowcounter != dt.Columns.Count)
                                {
                                    temp = false;
                                }
                            }
                        }
                        if (temp && emptyrowcounter == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch { }


                    XeroTimesheetsEntry timesheetEntry = new XeroTimesheetsEntry();
                    if (dt.Columns.Contains("EmployeeName") && dr["EmployeeName"].ToString() != string.Empty)
                    {
                        // Names over 100 characters prompt the user unless isIgnoreAll is already
                        // set.
                        if (dr["EmployeeName"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {

                                DialogResult result1 = CommonUtilities.ShowMessage("This FirstName ( " + dr["EmployeeName"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                // Cancel skips the row, No ends the import with null, Ignore keeps
                                // the first 100 characters, and Abort keeps the full name and
                                // stops later prompts. Any other answer leaves EmployeeID unset.
                                if (Convert.ToString(result1) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(result1) == "No")
                                {
                                    return null;
                                }

                                else if (Convert.ToString(result1) == "Ignore")
                                {
                                    // A 130-character name keeps only its first 100 characters.
                                    timesheetEntry.EmployeeID = dr["EmployeeName"].ToString().Substring(0, 100);
                                }
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    timesheetEntry.EmployeeID = dr["EmployeeName"].ToString();
                                }
                            }
                            else if (isIgnoreAll)
                            {
                                // After an Abort, long names pass through whole without prompting.
                                timesheetEntry.EmployeeID = dr["EmployeeName"].ToString();

                            }
                        }
                        else
                        {
                            // The name text itself is stored as EmployeeID; no lookup is made.
                            timesheetEntry.EmployeeID = dr["EmployeeName"].ToString();
                        }
                    }
                    if (dt.Columns.Contains("Status") && dr["Status"].ToString() != string.Empty)
                    {
                        try
                        {
                            // Parsed case-insensitively against EmployeesStatus; a match is stored
                            // as that member's name in upper case, so any casing of a member name
                            // gives the same result.
                            string str = Convert.ToString((EmployeesStatus)System.Enum.Parse(typeof(EmployeesStatus), dr["Status"].ToString(), true));
                            timesheetEntry.Status = str.ToUpper();
                        }
                        catch
                        {
                            // Text that matches no member is kept exactly as given.
                            timesheetEntry.Status = dr["Status"].ToString();
                        }

                    }
                    if (dt.Columns.Contains("Date"))
                    {
                        // A "<None>" or empty cell leaves Date unset without any prompt.
                        if (dr["Date"].ToString() != "<None>" && dr["Date"].ToString() != string.Empty)
                        {
                            dateString = dr["Date"].ToString();
                            dateString = dateString.Trim();
                            if (dateString.Contains(" "))
                            {
                                // Drops everything from the first space, so a trailing time of day
                                // does not stop the exact-format match.
                                int index = dateString.IndexOf(" ");
                                dateString = dateString.Substring(0, index);
                            }

                            DateTime dateValue = new DateTime();
                            bool dateValid = false;
                            for (int i = 0; i < possibleDateFormat.Length; i++)
                            {
                                dateValid = DateTime.TryParseExact(dateString, possibleDateFormat[i], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dateValue);
                                if (dateValid)
                                {
                                    break;
                                }
                            }
                            if (dateValid)
                            {
                                // Rebuilt from year, month and day so only the calendar date is
                                // stored.
                                timesheetEntry.Date = new DateTime(dateValue.Year, dateValue.Month, dateValue.Day);
                            }
                            else
                            {
                                // Fallback value used when the user accepts an invalid date.
                                DateTime dt1 = System.DateTime.Today;
                                // With isIgnoreAll already set there is no prompt and Date stays
                                // unset for this row.
                                if (!isIgnoreAll)
                                {

                                    DialogResult result = CommonUtilities.ShowMessage("This Date (" + dateString + ") is not valid for this mapping. Please Enter Date in format of (yyyy-MM-dd'T'HH':'mm':'ss). If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    // Same answers as for the name: Cancel skips the row, No
                                    // returns null, Ignore uses today, and Abort uses today and
                                    // suppresses later prompts.
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        timesheetEntry.Date = dt1;
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        timesheetEntry.Date = dt1;
                                    }
                                }
                            }
                        }

                    }
                    if (dt.Columns.Contains("TotalHours") && dr["TotalHours"].ToString() != string.Empty)
                    {
                        // Copied as text without numeric checks.
                        timesheetEntry.TotalHours = dr["TotalHours"].ToString();

                    }
                    // Exactly one line per entry, added even when TrackingItem and EmployeeRate
                    // are both blank.
                    QuickBookEntities.XeroTimesheetLines timesheetlines = new QuickBookEntities.XeroTimesheetLines();
                    if (dt.Columns.Contains("TrackingItem") && dr["TrackingItem"].ToString() != string.Empty)
                    {
                        timesheetlines.TrackingItemID = dr["TrackingItem"].ToString();

                    }
                    if (dt.Columns.Contains("EmployeeRate") && dr["EmployeeRate"].ToString() != string.Empty)
                    {
                        timesheetlines.EarningsRateID = dr["EmployeeRate"].ToString();

                    }


                    timesheetEntry.TimesheetLines.Add(timesheetlines);
                    // Added only after both prompts are passed, since Cancel continues to the next
                    // row before this point.
                    coll.Add(timesheetEntry);
                }
                else if (bw.CancellationPending)
                {
                    return null;
                }


            }
            // A second pass that only repeats progress reports at 100 ms per row; once
            // cancellation is requested it reports nothing, and the collection is still returned.
            foreach (DataRow dr in dt.Rows)
            {


                if (!bw.CancellationPending)
                {


                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        bw.ReportProgress(totalprecent * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    { }

                    totalprecent++;

                }



            }
            return coll;
        }



    }
}
