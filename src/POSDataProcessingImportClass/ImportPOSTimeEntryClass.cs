/*
 * Turns the rows of a DataTable into a POSTimeQBEntryCollection of time entries, one entry per
 * row, until the run is cancelled or abandoned. Clock-in and clock-out times are validated and
 * rewritten in one format, and the CreatedBy, EmployeeLoginName and StoreNumber values are checked
 * against length limits. Bad values trigger a dialog whose answer skips the row, abandons the
 * import, or keeps the value. The shared instance from GetInstance carries the isIgnoreAll and
 * isQuit flags, and ImportPOSTimeEntryData clears them at the start of each run. Progress and
 * cancellation go through the background worker of the open TransactionImporter form.
 */
namespace POSDataProcessingImportClass
{
    using DataProcessingBlocks;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;

    public class ImportPOSTimeEntryClass
    {
        /// <summary>
        /// Holds the one instance that GetInstance hands out. Because of this, flag values set
        /// during one import remain visible to any caller that uses the same object afterwards.
        /// </summary>
        private static ImportPOSTimeEntryClass m_ImportPOSTimeEntryClass;
        /// <summary>
        /// When true, invalid dates and over-long text are stored without showing a dialog. An
        /// Abort answer sets it, and ImportPOSTimeEntryData clears it before reading the first row.
        /// </summary>
        public bool isIgnoreAll;
        /// <summary>
        /// Cleared at the start of every import, together with isIgnoreAll.
        /// </summary>
        public bool isQuit;

        public ImportPOSTimeEntryClass()
        {
        }

        /// <summary>
        /// Creates the instance on the first call only. Later calls return that same object.
        /// </summary>
        public static ImportPOSTimeEntryClass GetInstance()
        {
            if (m_ImportPOSTimeEntryClass == null)
            {
                m_ImportPOSTimeEntryClass = new ImportPOSTimeEntryClass();
            }
            return m_ImportPOSTimeEntryClass;
        }

        /// <summary>
        /// Returns the filled collection. It returns null if cancellation is requested before a row
        /// is processed, or if the user answers No in any dialog; in both cases the rows gathered
        /// so far are discarded.
        /// </summary>
        public POSTimeQBEntryCollection ImportPOSTimeEntryData(string QBFileName, DataTable dt, ref string logDirectory)
        {
            POSTimeQBEntryCollection datas = new POSTimeQBEntryCollection();
            isIgnoreAll = false;
            isQuit = false;
            int rowcount = 1;
            // Finds the form registered under the name TransactionImporter and uses its worker for
            // progress reports and cancellation. That form must therefore be open when this method
            // is called.
            BackgroundWorker bgProcess = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            foreach (DataRow dr in dt.Rows)
            {
                // Cancellation is checked once per row, before the row is read. A row that is
                // already being mapped is always finished first.
                if (!bgProcess.CancellationPending)
                {
                    // Adds a 100 ms pause to each row, so a 50-row table takes at least five
                    // seconds.
                    Thread.Sleep(100);
                    // Integer percentage of rows reached so far. For row 3 of 12 it reports 300 /
                    // 12 = 25, and the last row reports exactly 100. An empty table never enters
                    // the loop, so this never divides by zero.
                    bgProcess.ReportProgress(rowcount * 100 / dt.Rows.Count);
                    // Publishes a counter string such as "3 of 12 records", taken from the row
                    // number before it is increased.
                    CommonUtilities.GetInstance().ValidateRowCount = rowcount + " of " + dt.Rows.Count + " records";
                    rowcount++;
                    try
                    {
                        // Counts the DBNull cells in the row. IsEmpty is forced back to false
                        // until the count equals the column count, so the row is skipped only when
                        // every column is null. With four columns and three nulls, the row is
                        // kept; cells that hold empty strings are not counted as null.
                        int coutNUll = 0;
                        bool IsEmpty = false;
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            IsEmpty = dr.IsNull(dt.Columns[i]);
                            if (IsEmpty)
                            {
                                coutNUll++;
                                if (coutNUll != dt.Columns.Count)
                                {
                                    IsEmpty = false;
                                }
                            }
                        }
                        if ((IsEmpty) && (coutNUll == dt.Columns.Count))
                        {
                            // Skips the blank row without adding an entry. The counter has already
                            // been increased, so progress still moves forward.
                            continue;
                        }
                    }
                    catch
                    {
                    }
                    // strValue and result are reused by both date columns. Each column overwrites
                    // them before reading them.
                    string strValue = string.Empty;
                    DateTime result;
                    POSTimeQBEntry data = new POSTimeQBEntry();
                    if (dt.Columns.Contains("ClockInTime"))
                    {
                        // The text <None> and an empty cell both count as "no value" and leave
                        // ClockInTime unset. A column that is missing from the table has the same
                        // effect.
                        if (dr["ClockInTime"].ToString() != "<None>" && dr["ClockInTime"].ToString() != string.Empty)
                        {
                            strValue = dr["ClockInTime"].ToString();
                            // The string is parsed first with the current culture's rules. Only if
                            // that fails is it tried against the fixed day-first pattern with the
                            // invariant culture. For example, a day-first value whose day is above
                            // 12 fails under a month-first culture and is then caught by
                            // ParseExact.
                            if (!(DateTime.TryParse(strValue, out result)))
                            {
                                DateTime d = new DateTime();
                                bool ret = false;
                                try
                                {
                                    d = System.DateTime.ParseExact(strValue, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                                    ret = true;
                                }
                                catch
                                {
                                    ret = false;
                                }
                                if (!(ret))
                                {
                                    if (!(isIgnoreAll))
                                    {
                                        // Shown only when both parse attempts fail and Abort has
                                        // not been chosen earlier in this import.
                                        DialogResult result1 = CommonUtilities.ShowMessage("This ClockInTime (" + strValue + ") is not valid for this mapping." +
                                                   "If you press cancel this record will not be added to QuickBooks." +
                                                   "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        // The answer is matched by the name of the DialogResult.
                                        // Cancel skips the whole row, including fields already
                                        // mapped for it. No abandons the import with null. Ignore
                                        // keeps the raw text. Abort keeps the raw text and also
                                        // suppresses all later dialogs. Any other answer leaves
                                        // the field unset and carries on with the row.
                                        if ((System.Convert.ToString(result1) == "Cancel"))
                                        {
                                            continue;
                                        }
                                        else if ((System.Convert.ToString(result1) == "No"))
                                        {
                                            return null;
                                        }
                                        else if ((System.Convert.ToString(result1) == "Ignore"))
                                        {
                                            data.ClockInTime = strValue;
                                        }
                                        else if ((System.Convert.ToString(result1) == "Abort"))
                                        {
                                            isIgnoreAll = true;
                                            data.ClockInTime = strValue;
                                        }
                                    }
                                    else
                                    {
                                        // After an earlier Abort, the unparsed text goes through
                                        // unchanged with no prompt.
                                        data.ClockInTime = strValue;
                                    }
                                }
                                else
                                {
                                    result = d;
                                    // Rewrites a day-first match as year-month-day with a T
                                    // separator. This gives every parsed time the same layout
                                    // whichever branch accepted it.
                                    data.ClockInTime = d.ToString("yyyy-MM-ddTHH:mm:ss");
                                }
                            }
                            else
                            {
                                // Reached only when TryParse succeeded. The string is parsed again
                                // under the same current culture and produces the same moment,
                                // which is then written in the shared output layout.
                                result = System.Convert.ToDateTime(strValue);
                                data.ClockInTime = System.DateTime.Parse(strValue).ToString("yyyy-MM-ddTHH:mm:ss");
                            }
                        }
                    }
                    // Handled exactly like ClockInTime: the same absent markers, the same two
                    // parse attempts, the same dialog answers and the same output layout.
                    if (dt.Columns.Contains("ClockOutTime"))
                    {
                        if (dr["ClockOutTime"].ToString() != "<None>" && dr["ClockOutTime"].ToString() != string.Empty)
                        {
                            strValue = dr["ClockOutTime"].ToString();
                            if (!(DateTime.TryParse(strValue, out result)))
                            {
                                DateTime d = new DateTime();
                                bool ret = false;
                                try
                                {
                                    d = System.DateTime.ParseExact(strValue, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                                    ret = true;
                                }
                                catch
                                {
                                    ret = false;
                                }                                
                                if (!(ret))
                                {
                                    if (!(isIgnoreAll))
                                    {
                                        DialogResult result1 = CommonUtilities.ShowMessage("This ClockOutTime (" + strValue + ") is not valid for this mapping." +
                                                   "If you press cancel this record will not be added to QuickBooks." +
                                                   "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if ((System.Convert.ToString(result1) == "Cancel"))
                                        {
                                            // Skipping here drops the row even if its ClockInTime
                                            // was accepted a moment earlier.
                                            continue;
                                        }
                                        else if ((System.Convert.ToString(result1) == "No"))
                                        {
                                            return null;
                                        }
                                        else if ((System.Convert.ToString(result1) == "Ignore"))
                                        {
                                            data.ClockOutTime = strValue;
                                        }
                                        else if ((System.Convert.ToString(result1) == "Abort"))
                                        {
                                            isIgnoreAll = true;
                                            data.ClockOutTime = strValue;
                                        }
                                    }
                                    else
                                    {
                                        data.ClockOutTime = strValue;
                                    }
                                }
                                else
                                {
                                    result = d;
                                    data.ClockOutTime = d.ToString("yyyy-MM-ddTHH:mm:ss");
                                }                                
                            }
                            else
                            {
                                result = System.Convert.ToDateTime(strValue);
                                data.ClockOutTime = System.DateTime.Parse(strValue).ToString("yyyy-MM-ddTHH:mm:ss");
                            }
                        }
                    }
                    // CreatedBy is limited to 40 characters. Values at or under the limit are
                    // copied as they are.
                    if (dt.Columns.Contains("CreatedBy"))
                    {
                        if (dr["CreatedBy"].ToString() != string.Empty)
                        {
                            if (dr["CreatedBy"].ToString().Length > 40)
                            {
                                if (!(isIgnoreAll))
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This CreatedBy (" + dr["CreatedBy"].ToString() + ") is exceeded maximum length of quickbooks pos " +
                                               ".If you press cancel this record will not be added to QuickBooks." +
                                               "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if ((System.Convert.ToString(result1) == "Cancel"))
                                    {
                                        continue;
                                    }
                                    else if ((System.Convert.ToString(result1) == "No"))
                                    {
                                        return null;
                                    }
                                    else if ((System.Convert.ToString(result1) == "Ignore"))
                                    {
                                        // Ignore truncates the value to the first 40 characters,
                                        // so a 45-character name loses its last 5. Abort and a
                                        // later isIgnoreAll keep the full length instead.
                                        data.CreatedBy = dr["CreatedBy"].ToString().Substring(0, 40);
                                    }
                                    else if ((System.Convert.ToString(result1) == "Abort"))
                                    {
                                        isIgnoreAll = true;
                                        data.CreatedBy = dr["CreatedBy"].ToString();
                                    }
                                }
                                else
                                {
                                    data.CreatedBy = dr["CreatedBy"].ToString();
                                }
                            }
                            else
                            {
                                data.CreatedBy = dr["CreatedBy"].ToString();
                            }
                        }
                    }
                    if (dt.Columns.Contains("QuickBooksFlag"))
                    {
                        // This column produces no dialog. Every non-empty value ends up in the
                        // entry, either normalised or raw.
                        if (dr["QuickBooksFlag"].ToString() != string.Empty)
                        {
                            try
                            {
                                QuickBooksFlag enumvaluevalue;
                                // Parsing ignores case, and the value is stored back as the enum
                                // member's own name, so a differently cased input is normalised. A
                                // numeric string that Enum.Parse accepts is also converted to a
                                // name when it matches a defined member.
                                enumvaluevalue = (QuickBooksFlag)Enum.Parse(typeof(QuickBooksFlag), dr["QuickBooksFlag"].ToString(), true);
                                data.QuickBooksFlag = System.Convert.ToString(enumvaluevalue);
                            }
                            catch
                            {
                                // Text that does not parse into the enum is kept exactly as given.
                                data.QuickBooksFlag = dr["QuickBooksFlag"].ToString();
                            }
                        }
                    }
                    // The login name is written into the EmployeeListID property of the entry. The
                    // limit here is 1000 characters, not the 40 used for the other text columns.
                    if (dt.Columns.Contains("EmployeeLoginName"))
                    {
                        if (dr["EmployeeLoginName"].ToString() != string.Empty)
                        {
                            if (dr["EmployeeLoginName"].ToString().Length > 1000)
                            {
                                if (!(isIgnoreAll))
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Employee Login Name(" + dr["EmployeeLoginName"].ToString() + ") is exceeded maximum length of quickbooks " +
                                               ".If you press cancel this record will not be added to QuickBooks." +
                                               "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if ((System.Convert.ToString(result1) == "Cancel"))
                                    {
                                        continue;
                                    }
                                    else if ((System.Convert.ToString(result1) == "No"))
                                    {
                                        return null;
                                    }
                                    else if ((System.Convert.ToString(result1) == "Ignore"))
                                    {
                                        // With Ignore, only the first 1000 characters are kept.
                                        data.EmployeeListID = dr["EmployeeLoginName"].ToString().Substring(0, 1000);
                                    }
                                    else if ((System.Convert.ToString(result1) == "Abort"))
                                    {
                                        isIgnoreAll = true;
                                        data.EmployeeListID = dr["EmployeeLoginName"].ToString();
                                    }
                                }
                                else
                                {
                                    data.EmployeeListID = dr["EmployeeLoginName"].ToString();
                                }
                            }
                            else
                            {
                                data.EmployeeListID = dr["EmployeeLoginName"].ToString();
                            }
                        }
                    }
                    // StoreNumber uses the same 40-character limit and the same four answers as
                    // CreatedBy.
                    if (dt.Columns.Contains("StoreNumber"))
                    {
                        if (dr["StoreNumber"].ToString() != string.Empty)
                        {
                            if (dr["StoreNumber"].ToString().Length > 40)
                            {
                                if (!(isIgnoreAll))
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Vendor ListID (" + dr["StoreNumber"].ToString() + ") is exceeded maximum length of quickbooks " +
                                               ".If you press cancel this record will not be added to QuickBooks." +
                                               "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if ((System.Convert.ToString(result1) == "Cancel"))
                                    {
                                        continue;
                                    }
                                    else if ((System.Convert.ToString(result1) == "No"))
                                    {
                                        return null;
                                    }
                                    else if ((System.Convert.ToString(result1) == "Ignore"))
                                    {
                                        // Ignore truncates the value to 40 characters, while Abort
                                        // and a later isIgnoreAll keep all of it.
                                        data.StoreNumber = dr["StoreNumber"].ToString().Substring(0, 40);
                                    }
                                    else if ((System.Convert.ToString(result1) == "Abort"))
                                    {
                                        isIgnoreAll = true;
                                        data.StoreNumber = dr["StoreNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    data.StoreNumber = dr["StoreNumber"].ToString();
                                }
                            }
                            else
                            {
                                data.StoreNumber = dr["StoreNumber"].ToString();
                            }
                        }
                    }
                    // Reached only when no dialog answered Cancel or No for this row. Columns
                    // absent from the table leave their properties at default.
                    datas.Add(data);
                }
                else
                {
                    return null;
                }
            }
            // Returns every entry that was mapped. The collection is empty when the table has no
            // rows or when every row was blank or skipped.
            return datas;
        }
    }

}
