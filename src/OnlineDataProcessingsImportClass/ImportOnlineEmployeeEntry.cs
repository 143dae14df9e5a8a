/*
 * Turns the rows of a DataTable into a collection of QuickBooks Online Employee entries, checking
 * each mapped column on the way and asking the user how to handle any value that is too long or
 * cannot be parsed. One shared instance from GetInstance carries the isIgnoreAll flag between
 * prompts, and ImportOnlineEmplyeeData resets it before walking the rows in table order. For each
 * row the method reports progress to the background worker of the open TransactionImporter form,
 * skips rows whose cells are all null, and then fills a new Employee field by field, along with
 * its address, phone and email sub-objects. When an EmployeeNumber column exists, a row whose
 * number is already in the collection adds nothing. Each dialog answer steers the rest of the run:
 * Cancel drops the row, No ends the import with null, Ignore truncates or keeps the raw text, and
 * Abort keeps full values and silences every later prompt.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using DataProcessingBlocks;
using System.ComponentModel;
using OnlineEntities;
using Intuit.Ipp.Data;
using OnlineDataProcessingsImportClass;
using System.Globalization;

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Holds the per-run prompt state for the employee import and the import routine itself. The
    /// flags are public instance fields, so GetInstance callers share them. The public constructor
    /// still lets code build a separate instance that has its own flags.
    /// </summary>
    public class ImportOnlineEmployeeEntry
    {
        /// <summary>
        /// Backing field for GetInstance. It stays null until the first call creates the instance.
        /// Because the field is static, that one object then lives for the rest of the process and
        /// keeps its flag values between import runs.
        /// </summary>
        private static ImportOnlineEmployeeEntry m_ImportOnlineEmployeeEntry = null;
        /// <summary>
        /// Set to true when the user answers Abort to any validation dialog. After that, every
        /// later over-long or unparseable value in the same run is stored as read, untruncated and
        /// unformatted, with no further dialog. Each call to ImportOnlineEmplyeeData sets it back
        /// to false at the start.
        /// </summary>
        public bool isIgnoreAll = false;
        /// <summary>
        /// Public flag that each import run resets to false along with isIgnoreAll. Other code can
        /// read it on the shared instance.
        /// </summary>
        public bool isQuit = false;
        /// <summary>
        /// Sets nothing itself, so both flags start at their field initializers (false). Callers
        /// normally go through GetInstance, but this public constructor also allows independent
        /// instances.
        /// </summary>
        public ImportOnlineEmployeeEntry()
        {

        }

        /// <summary>
        /// Returns the one shared instance, creating it on the first call only. Every later call
        /// returns the same object, so an isIgnoreAll value set during one run stays visible to
        /// other callers until the next run resets it.
        /// </summary>
        public static ImportOnlineEmployeeEntry GetInstance()
        {
            if (m_ImportOnlineEmployeeEntry == null)
            {
                m_ImportOnlineEmployeeEntry = new ImportOnlineEmployeeEntry();

            }
            return m_ImportOnlineEmployeeEntry;
        }


        /// <summary>
        /// Reads every row of dt in order and returns the employees built from them, or null if the
        /// user chose No in a dialog or the background worker was asked to cancel. The attribute
        /// tells the JIT compiler not to optimize this method, which changes code generation only,
        /// not the logic below. When there are zero rows the loop body never runs, no progress is
        /// reported, and an empty collection comes back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public OnlineEmployeeQBEntryCollection ImportOnlineEmplyeeData(DataTable dt, ref string logDirectory)
        {
            // Serves as both the return value and the lookup table for duplicate employee numbers.
            // Only employees already added earlier in this same call can match a later row, so the
            // first row with a given number wins.
            OnlineEmployeeQBEntryCollection onlineEmployeeEntryCollections = new OnlineEmployeeQBEntryCollection();
            // Clears any Abort decision left over on the shared instance from a previous run, so
            // the dialogs are shown again in this run until the user chooses Abort anew.
            isIgnoreAll = false;
            isQuit = false;
            // One-based position of the current row, used for the progress percentage and the
            // status text. It is incremented before the row is validated, so blank rows, duplicate
            // rows and cancelled rows all still count toward the progress.
            int CntLine = 1;
            // Precondition: a form named "TransactionImporter" must be open and must be of that
            // type. Otherwise the as-cast yields null and reading backgroundWorkerProcessLoader
            // throws a NullReferenceException before any row is read. ReportProgress below also
            // needs that worker to have progress reporting enabled.
            BackgroundWorker bw = (Application.OpenForms["TransactionImporter"] as TransactionImporter.TransactionImporter).backgroundWorkerProcessLoader;
            // Rows are handled strictly in table order. That order decides which of two rows with
            // the same EmployeeNumber is kept, and how many rows are already built when a No
            // answer or a cancellation throws them all away.
            foreach (DataRow dr in dt.Rows)
            {
                // Cancellation is checked once, at the start of each row. A cancel requested while
                // a row is being validated lets that row finish and be added. The next iteration
                // then takes the else branch at the bottom and returns null.
                if (bw.CancellationPending == false)
                {
                    // Pauses the worker thread for 100 milliseconds on every row, blank or not.
                    // For example, a 600-row table spends at least 60 seconds in these pauses
                    // alone.
                    System.Threading.Thread.Sleep(100);
                    // Integer percentage of rows reached so far. Row 3 of 8 gives 300 / 8 = 37,
                    // and row 8 of 8 gives exactly 100. The division cannot hit zero, because this
                    // line only runs while there is at least one row.
                    bw.ReportProgress((CntLine * 100) / dt.Rows.Count);
                    // Publishes text such as "3 of 8 records" on the shared CommonUtilities
                    // instance. Like the progress above, it is set before the row is known to be
                    // blank or valid.
                    CommonUtilities.GetInstance().ValidateRowCount = CntLine + " of " + dt.Rows.Count.ToString() + " records";
                    CntLine++;
                    // Any exception thrown while testing the row for emptiness is swallowed by the
                    // empty catch. The row then goes on to normal validation, as if it had at
                    // least one value.
                    try
                    {
                        // Counts the cells in this row that hold DBNull. The row is skipped only
                        // if this count reaches the number of columns.
                        int index = 0;
                        bool isEmptyRow = false;
                        // Walks every column of the row. Cells holding an empty string are not
                        // null, so a row of "" values is not treated as blank here.
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            // IsNull is true only for DBNull cells. The flag is then recomputed
                            // for each column, so its final value depends on the last column
                            // together with the running count.
                            isEmptyRow = dr.IsNull(dt.Columns[j]);
                            if (isEmptyRow == true)
                            {
                                index++;
                                // Keeps the flag true only when this null cell brings the count up
                                // to the full column count. Traced with three columns that are all
                                // null: the count goes 1 (flag cleared), 2 (flag cleared), 3 (flag
                                // kept), so the row is skipped. With null, "x", null, the count
                                // ends at 2 and the flag is cleared, so the row is processed.
                                if (index != dt.Columns.Count)
                                {
                                    isEmptyRow = false;
                                }
                            }

                        }
                        // Both parts must hold. For a table with zero columns, the count is 0 and
                        // matches the column count, but the flag was never set. Such rows are
                        // therefore not skipped.
                        if (isEmptyRow == true && index == dt.Columns.Count)
                        {
                            // Skips a row that is entirely null. The progress counter above has
                            // already moved past it, and nothing is added to the collection.
                            continue;
                        }
                    }
                    catch
                    {
                    }
                    #region Add OnlineEmployee
                    // Shared by the three date blocks below. Each block overwrites it with its own
                    // cell text before parsing, so at any point it holds the last date cell read
                    // for this row.
                    string dateString = string.Empty;
                    // Placeholder only. Both paths below replace it, either with the result of the
                    // lookup or with a fresh Employee.
                    Employee empEntry = new Employee();
                    // Picks one of two paths. With an EmployeeNumber column, rows are merged by
                    // number and only unseen numbers produce a new employee. Without that column,
                    // the else branch turns every non-blank row into a new employee, and
                    // duplicates are never merged.
                    if (dt.Columns.Contains("EmployeeNumber"))
                    {
                        // Looks up the raw cell text among the employees built so far. A DBNull
                        // cell turns into an empty string through ToString. What counts as a match
                        // is decided by the collection's own lookup method.
                        empEntry = onlineEmployeeEntryCollections.FindEmployeeNumberEntry(dr["EmployeeNumber"].ToString());
                        // When a match is found, this whole block is skipped and nothing else
                        // happens for the row. The earlier employee is left unchanged, and every
                        // other column of this duplicate row, such as a different address or
                        // title, is ignored.
                        if (empEntry == null)
                        {
                            // A new Employee for a number not seen yet. Its fields stay unset
                            // unless a non-empty cell is read for them below.
                            empEntry = new Employee();


                            // An empty number cell leaves EmployeeNumber unset, but the row still
                            // continues with all the other columns and is still added.
                            if (dt.Columns.Contains("EmployeeNumber") && dr["EmployeeNumber"].ToString() != String.Empty)
                            {
                                // The limit is 100 characters. A value of exactly 100 takes the
                                // else branch and is stored unchanged, and only 101 or more
                                // triggers the check below.
                                if (dr["EmployeeNumber"].ToString().Length > 100)
                                {
                                    // Shows a dialog only until the user has chosen Abort once in
                                    // this run. After that, over-long values go straight to the
                                    // else branch.
                                    if (!isIgnoreAll)
                                    {
                                        // The user's answer comes back as a DialogResult.
                                        // Convert.ToString turns it into the enum member's name,
                                        // such as "Cancel" or "Ignore", and that name is what the
                                        // comparisons below test.
                                        DialogResult result = CommonUtilities.ShowMessage("This EmployeeNumber (" + dr["EmployeeNumber"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        // Cancel skips the rest of this row, so nothing is added
                                        // and the row's number is never recorded. No returns null
                                        // and discards every employee built so far. Ignore keeps
                                        // the first 100 characters, so a 130-character number is
                                        // stored as its first 100. Abort is handled below. Any
                                        // other answer leaves the field unset and the row goes on.
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            empEntry.EmployeeNumber = dr["EmployeeNumber"].ToString().Substring(0, 100);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            // From this point on in the run, isIgnoreAll makes
                                            // every later over-long or invalid value skip its
                                            // dialog and be stored as read.
                                            isIgnoreAll = true;
                                            // Unlike Ignore, Abort stores the full value, even
                                            // though it is longer than the 100-character limit.
                                            empEntry.EmployeeNumber = dr["EmployeeNumber"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        // Reached only after an earlier Abort. The value is kept
                                        // whole, even past the limit, and no dialog is shown.
                                        empEntry.EmployeeNumber = dr["EmployeeNumber"].ToString();
                                    }

                                }
                                else
                                {
                                    // The value is within the limit and is stored exactly as read.
                                    empEntry.EmployeeNumber = dr["EmployeeNumber"].ToString();
                                }
                            }

                            // Title is capped at 15 characters. For example, "Senior Vice
                            // President" (21 characters) answered with Ignore is stored as "Senior
                            // Vice Pre". A Cancel here drops the row even though EmployeeNumber
                            // was already set, so a later row with the same number is not treated
                            // as a duplicate.
                            if (dt.Columns.Contains("Title") && dr["Title"].ToString() != String.Empty)
                            {
                                if (dr["Title"].ToString().Length > 15)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Same answer handling as for EmployeeNumber: Cancel drops
                                        // the row, No ends the run with null, Ignore truncates,
                                        // and Abort keeps the full title and sets isIgnoreAll.
                                        DialogResult result = CommonUtilities.ShowMessage("This Title (" + dr["Title"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            empEntry.Title = dr["Title"].ToString().Substring(0, 15);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            empEntry.Title = dr["Title"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        empEntry.Title = dr["Title"].ToString();
                                    }
                                }
                                else
                                {
                                    empEntry.Title = dr["Title"].ToString();
                                }
                            }


                            // GivenName is capped at 25 characters. A 30-character name answered
                            // with Ignore keeps its first 25. A Cancel here throws away the number
                            // and title already set on this new employee, because the employee has
                            // not been added yet.
                            if (dt.Columns.Contains("GivenName") && dr["GivenName"].ToString() != String.Empty)
                            {
                                if (dr["GivenName"].ToString().Length > 25)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Shown only while isIgnoreAll is false. Each over-long
                                        // field triggers its own dialog, so one row can produce
                                        // several dialogs in a row.
                                        DialogResult result = CommonUtilities.ShowMessage("This GivenName (" + dr["GivenName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            empEntry.GivenName = dr["GivenName"].ToString().Substring(0, 25);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            empEntry.GivenName = dr["GivenName"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        empEntry.GivenName = dr["GivenName"].ToString();
                                    }
                                }
                                else
                                {
                                    empEntry.GivenName = dr["GivenName"].ToString();
                                }
                            }

                            // MiddleName has the same 25-character limit as the other name parts.
                            // An empty cell leaves the property unset instead of setting it to an
                            // empty string.
                            if (dt.Columns.Contains("MiddleName") && dr["MiddleName"].ToString() != String.Empty)
                            {
                                if (dr["MiddleName"].ToString().Length > 25)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This MiddleName (" + dr["MiddleName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            empEntry.MiddleName = dr["MiddleName"].ToString().Substring(0, 25);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            empEntry.MiddleName = dr["MiddleName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        empEntry.MiddleName = dr["MiddleName"].ToString();
                                    }
                                }
                                else
                                {
                                    empEntry.MiddleName = dr["MiddleName"].ToString();
                                }
                            }

                            // FamilyName is capped at 25 characters. A 26-character value is the
                            // shortest one that causes a dialog.
                            if (dt.Columns.Contains("FamilyName") && dr["FamilyName"].ToString() != String.Empty)
                            {
                                if (dr["FamilyName"].ToString().Length > 25)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This FamilyName (" + dr["FamilyName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            empEntry.FamilyName = dr["FamilyName"].ToString().Substring(0, 25);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            empEntry.FamilyName = dr["FamilyName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        empEntry.FamilyName = dr["FamilyName"].ToString();
                                    }
                                }
                                else
                                {
                                    empEntry.FamilyName = dr["FamilyName"].ToString();
                                }

                            }

                            // Suffix is capped at 10 characters. Only the length is checked, so
                            // any text of 10 characters or fewer is accepted as it is.
                            if (dt.Columns.Contains("Suffix") && dr["Suffix"].ToString() != String.Empty)
                            {
                                if (dr["Suffix"].ToString().Length > 10)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Suffix (" + dr["Suffix"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            empEntry.Suffix = dr["Suffix"].ToString().Substring(0, 10);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            empEntry.Suffix = dr["Suffix"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        empEntry.Suffix = dr["Suffix"].ToString();
                                    }
                                }
                                else
                                {
                                    empEntry.Suffix = dr["Suffix"].ToString();
                                }
                            }

                            // DisplayName is capped at 100 characters. The text is not checked for
                            // uniqueness here, so two rows with the same DisplayName but different
                            // numbers both become employees.
                            if (dt.Columns.Contains("DisplayName") && dr["DisplayName"].ToString() != String.Empty)
                            {
                                if (dr["DisplayName"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This DisplayName (" + dr["DisplayName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            empEntry.DisplayName = dr["DisplayName"].ToString().Substring(0, 100);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            empEntry.DisplayName = dr["DisplayName"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        empEntry.DisplayName = dr["DisplayName"].ToString();
                                    }
                                }
                                else
                                {
                                    empEntry.DisplayName = dr["DisplayName"].ToString();
                                }

                            }

                            // SSN is checked for length only, against a 100-character limit. Its
                            // digits and format are not checked, so any non-empty text of up to
                            // 100 characters is stored unchanged.
                            if (dt.Columns.Contains("SSN") && dr["SSN"].ToString() != String.Empty)
                            {
                                if (dr["SSN"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This SSN (" + dr["SSN"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            empEntry.SSN = dr["SSN"].ToString().Substring(0, 100);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            empEntry.SSN = dr["SSN"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        empEntry.SSN = dr["SSN"].ToString();
                                    }
                                }
                                else
                                {
                                    empEntry.SSN = dr["SSN"].ToString();
                                }
                            }

                            // PrintOnCheckName is capped at 110 characters, which is longer than
                            // the DisplayName limit. It is read on its own and is not derived from
                            // the name fields above.
                            if (dt.Columns.Contains("PrintOnCheckName") && dr["PrintOnCheckName"].ToString() != String.Empty)
                            {
                                if (dr["PrintOnCheckName"].ToString().Length > 110)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PrintOnCheckName (" + dr["PrintOnCheckName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            empEntry.PrintOnCheckName = dr["PrintOnCheckName"].ToString().Substring(0, 110);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            empEntry.PrintOnCheckName = dr["PrintOnCheckName"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        empEntry.PrintOnCheckName = dr["PrintOnCheckName"].ToString();
                                    }
                                }
                                else
                                {
                                    empEntry.PrintOnCheckName = dr["PrintOnCheckName"].ToString();
                                }
                            }

                            // Gender is checked for length only, against 10 characters. No list of
                            // allowed values is enforced, so a value such as "Female" is stored
                            // exactly as written.
                            if (dt.Columns.Contains("Gender") && dr["Gender"].ToString() != String.Empty)
                            {
                                if (dr["Gender"].ToString().Length > 10)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Gender (" + dr["Gender"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            empEntry.Gender = dr["Gender"].ToString().Substring(0, 10);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            empEntry.Gender = dr["Gender"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        empEntry.Gender = dr["Gender"].ToString();
                                    }
                                }
                                else
                                {
                                    empEntry.Gender = dr["Gender"].ToString();
                                }
                            }

                            #region BirthDate
                            // The date block runs only when the column exists. The cell texts
                            // "<None>" and "" both mean no date, and a DBNull cell becomes ""
                            // through ToString, so all three leave BirthDate unset.
                            if (dt.Columns.Contains("BirthDate"))
                            {
                                DateTime result1;
                                result1 = new DateTime();
                                if (dr["BirthDate"].ToString() != "<None>" && dr["BirthDate"].ToString() != string.Empty)
                                {
                                    // The raw text is kept in dateString so that the same string
                                    // can be stored unchanged if both parse attempts fail.
                                    dateString = dr["BirthDate"].ToString();
                                    // The first attempt uses the current culture. A value that
                                    // includes a time of day, such as "1990-12-31 14:00", parses
                                    // here, and the time is later dropped by the output format.
                                    if (!DateTime.TryParse(dateString, out result1))
                                    {
                                        DateTime dateResult;
                                        dateResult = new DateTime();
                                        bool success = false;
                                        try
                                        {
                                            // Falls back to a strict day-first pattern under the
                                            // invariant culture. Under a US culture, "31/12/1990"
                                            // fails the first attempt and succeeds here as 31
                                            // December 1990. Both dd and MM need two digits here,
                                            // so "31/1/1990" fails this step too.
                                            dateResult = DateTime.ParseExact(dateString, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                            success = true;
                                        }
                                        catch
                                        {
                                            success = false;
                                        }
                                        // Both the culture-based parse and the day-first parse
                                        // rejected the text, so the value cannot be turned into a
                                        // date.
                                        if (success == false)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // Ignore and Abort both store the unparsed text as
                                                // it is, not reformatted. Cancel drops the row, and
                                                // No ends the run with null.
                                                DialogResult result = CommonUtilities.ShowMessage("This BirthDate (" + dateString + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    empEntry.BirthDate = dateString;
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    empEntry.BirthDate = dateString;
                                                }
                                            }
                                            else
                                            {
                                                // After an earlier Abort, an unparseable birth date
                                                // is stored as the raw cell text, with no dialog.
                                                empEntry.BirthDate = dateString;
                                            }
                                        }
                                        else
                                        {
                                            result1 = dateResult;
                                            // Day-first dates are stored as yyyy-MM-dd, so
                                            // "31/12/1990" becomes "1990-12-31".
                                            empEntry.BirthDate = dateResult.ToString("yyyy-MM-dd");
                                        }
                                    }
                                    else
                                    {
                                        // Parses the same string again with the current culture,
                                        // so the result matches what TryParse accepted. An
                                        // ambiguous value such as "12/05/1990" under a US culture
                                        // is read as 5 December and stored as "1990-12-05", and it
                                        // never reaches the day-first fallback.
                                        result1 = Convert.ToDateTime(dateString);
                                        empEntry.BirthDate = DateTime.Parse(dateString).ToString("yyyy-MM-dd");

                                    }
                                }
                            }

                            #endregion

                            #region HiredDate
                            // HiredDate uses the same three steps as BirthDate: parse with the
                            // current culture, then strict dd/MM/yyyy, then ask the user. Here the
                            // dialog result is named resultUI because result already names the
                            // DateTime in this scope.
                            if (dt.Columns.Contains("HiredDate"))
                            {
                                DateTime result;
                                result = new DateTime();
                                if (dr["HiredDate"].ToString() != "<None>" && dr["HiredDate"].ToString() != string.Empty)
                                {
                                    dateString = dr["HiredDate"].ToString();
                                    // Success here skips the day-first pattern entirely. Any text
                                    // the current culture can read, including month-first dates
                                    // under a US culture, is accepted as it stands.
                                    if (!DateTime.TryParse(dateString, out result))
                                    {
                                        DateTime dateResult;
                                        dateResult = new DateTime();

                                        bool success = false;
                                        try
                                        {
                                            // The fallback pattern requires exactly two-digit day
                                            // and month and a four-digit year, separated by
                                            // slashes.
                                            dateResult = DateTime.ParseExact(dateString, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                            success = true;
                                        }
                                        catch
                                        {
                                            success = false;
                                        }
                                        if (success == false)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // The dialog names HiredDate and shows the rejected
                                                // text. Cancel drops the whole row, including every
                                                // field already filled.
                                                DialogResult resultUI = CommonUtilities.ShowMessage("This HiredDate (" + dateString + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                if (Convert.ToString(resultUI) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(resultUI) == "No")
                                                    return null;
                                                else if (Convert.ToString(resultUI) == "Ignore")
                                                    empEntry.HiredDate = dateString;
                                                else if (Convert.ToString(resultUI) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    empEntry.HiredDate = dateString;
                                                }
                                            }
                                            else
                                            {
                                                empEntry.HiredDate = dateString;
                                            }
                                        }
                                        else
                                        {
                                            result = dateResult;
                                            // A date from the fallback is stored as yyyy-MM-dd, so
                                            // a hire date of "05/03/2015" that fell through to
                                            // here becomes "2015-03-05".
                                            empEntry.HiredDate = dateResult.ToString("yyyy-MM-dd");
                                        }
                                    }
                                    else
                                    {
                                        result = Convert.ToDateTime(dateString);
                                        // The output has no time part. A time of day in the source
                                        // cell is parsed but does not appear in the stored text.
                                        empEntry.HiredDate = DateTime.Parse(dateString).ToString("yyyy-MM-dd");

                                    }
                                }
                            }

                            #endregion
                            #region ReleasedDate
                            // ReleasedDate follows the same rules as the other two dates. An empty
                            // cell or "<None>" leaves it unset rather than clearing an existing
                            // value.
                            if (dt.Columns.Contains("ReleasedDate"))
                            {
                                DateTime result;
                                result = new DateTime();
                                if (dr["ReleasedDate"].ToString() != "<None>" && dr["ReleasedDate"].ToString() != string.Empty)
                                {
                                    dateString = dr["ReleasedDate"].ToString();
                                    // The parse result itself is not kept past this block. Only
                                    // the formatted or raw string ends up on the employee.
                                    if (!DateTime.TryParse(dateString, out result))
                                    {
                                        DateTime dateResult;
                                        dateResult = new DateTime();
                                        bool success = false;
                                        try
                                        {
                                            // Reached only when the culture-based parse failed. A
                                            // value such as "2015-13-01" fails both steps and goes
                                            // to the dialog.
                                            dateResult = DateTime.ParseExact(dateString, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                            success = true;
                                        }
                                        catch
                                        {
                                            success = false;
                                        }
                                        if (success == false)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // Same dialog handling as the other dates. Ignore
                                                // and Abort both store the raw text as it is.
                                                DialogResult resultUI = CommonUtilities.ShowMessage("This ReleasedDate (" + dateString + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                if (Convert.ToString(resultUI) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(resultUI) == "No")
                                                    return null;
                                                else if (Convert.ToString(resultUI) == "Ignore")
                                                    empEntry.ReleasedDate = dateString;
                                                else if (Convert.ToString(resultUI) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    empEntry.ReleasedDate = dateString;
                                                }
                                            }
                                            else
                                            {
                                                empEntry.ReleasedDate = dateString;
                                            }
                                        }
                                        else
                                        {
                                            result = dateResult;
                                            // Stored in the same yyyy-MM-dd form as the other
                                            // dates.
                                            empEntry.ReleasedDate = dateResult.ToString("yyyy-MM-dd");
                                        }
                                    }
                                    else
                                    {
                                        result = Convert.ToDateTime(dateString);
                                        // Uses the same current-culture parse that already
                                        // succeeded above, then keeps only the date part.
                                        empEntry.ReleasedDate = DateTime.Parse(dateString).ToString("yyyy-MM-dd");

                                    }
                                }
                            }
                            #endregion


                            // Organization becomes the text "true" or "false". Integers are mapped
                            // by sign and the words true and false are accepted in any case. Any
                            // other text triggers a dialog, and empty or "<None>" cells leave the
                            // property unset.
                            if (dt.Columns.Contains("Organization"))
                            {
                                if (dr["Organization"].ToString() != "<None>" && dr["Organization"].ToString() != string.Empty)
                                {
                                    int resultCnt = 0;
                                    // Whole numbers are mapped by sign: "2" gives "true", while
                                    // "0" and "-1" give "false". A number outside the int range,
                                    // such as "99999999999", fails TryParse and falls through to
                                    // the text checks, where it triggers a dialog.
                                    if (int.TryParse(dr["Organization"].ToString(), out resultCnt))
                                    {
                                        empEntry.Organization = Convert.ToInt32(dr["Organization"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        // Left empty when the text is a valid boolean word. It is
                                        // set to the column name only when the text is neither
                                        // true nor false.
                                        string strlistResult = string.Empty;
                                        // The match ignores case, so "TRUE" and "True" are both
                                        // stored as "true".
                                        if (dr["Organization"].ToString().ToLower() == "true")
                                        {
                                            empEntry.Organization = dr["Organization"].ToString().ToLower();
                                        }
                                        else if (dr["Organization"].ToString().ToLower() == "false")
                                        {
                                            empEntry.Organization = dr["Organization"].ToString().ToLower();
                                        }
                                        else
                                        {

                                            // Marks the value as invalid, so that the dialog below
                                            // is shown.
                                            strlistResult = "Organization";
                                        }
                                        if (strlistResult != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // Ignore and Abort store the original text
                                                // unchanged, so a value like "yes" reaches the
                                                // employee as "yes". Cancel drops the row, and No
                                                // returns null.
                                                DialogResult result = CommonUtilities.ShowMessage("This Organization(" + dr["Organization"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    empEntry.Organization = dr["Organization"].ToString();
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    empEntry.Organization = dr["Organization"].ToString();
                                                }

                                            }
                                            else
                                            {
                                                empEntry.Organization = dr["Organization"].ToString();
                                            }
                                        }
                                    }
                                }
                            }

                            // Active follows the same rules as Organization. For example, "1"
                            // gives "true", "False" gives "false", and "Y" triggers a dialog.
                            if (dt.Columns.Contains("Active"))
                            {
                                if (dr["Active"].ToString() != "<None>" && dr["Active"].ToString() != string.Empty)
                                {
                                    int resultCnt = 0;
                                    if (int.TryParse(dr["Active"].ToString(), out resultCnt))
                                    {
                                        // Any positive integer counts as active, so "5" is stored
                                        // as "true".
                                        empEntry.Active = Convert.ToInt32(dr["Active"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string strlistResult = string.Empty;
                                        if (dr["Active"].ToString().ToLower() == "true")
                                        {
                                            empEntry.Active = dr["Active"].ToString().ToLower();
                                        }
                                        else if (dr["Active"].ToString().ToLower() == "false")
                                        {
                                            empEntry.Active = dr["Active"].ToString().ToLower();
                                        }
                                        else
                                        {

                                            strlistResult = "Active";
                                        }
                                        if (strlistResult != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // Shown only while isIgnoreAll is false. After an
                                                // Abort, invalid text such as "Y" is stored
                                                // unchanged without asking.
                                                DialogResult result = CommonUtilities.ShowMessage("This Active(" + dr["Active"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    empEntry.Active = dr["Active"].ToString();
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    empEntry.Active = dr["Active"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                empEntry.Active = dr["Active"].ToString();
                                            }
                                        }
                                    }
                                }
                            }

                            // BillableTime uses the same integer-or-word mapping as Active and
                            // Organization, and it is stored as a lowercase "true" or "false"
                            // text, not as a bool.
                            if (dt.Columns.Contains("BillableTime"))
                            {
                                if (dr["BillableTime"].ToString() != "<None>" && dr["BillableTime"].ToString() != string.Empty)
                                {
                                    int resultCnt = 0;
                                    if (int.TryParse(dr["BillableTime"].ToString(), out resultCnt))
                                    {
                                        // For example, "0" gives "false" and "3" gives "true".
                                        // Leading or trailing spaces around the digits are
                                        // accepted by both parse calls.
                                        empEntry.BillableTime = Convert.ToInt32(dr["BillableTime"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string strlistResult = string.Empty;
                                        if (dr["BillableTime"].ToString().ToLower() == "true")
                                        {
                                            empEntry.BillableTime = dr["BillableTime"].ToString().ToLower();
                                        }
                                        else if (dr["BillableTime"].ToString().ToLower() == "false")
                                        {
                                            empEntry.BillableTime = dr["BillableTime"].ToString().ToLower();
                                        }
                                        else
                                        {

                                            strlistResult = "BillableTime";
                                        }
                                        if (strlistResult != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // Same dialog handling as the other flags. An
                                                // unrecognized value reaches the employee as the raw
                                                // text only through Ignore, Abort or an earlier
                                                // Abort.
                                                DialogResult result = CommonUtilities.ShowMessage("This BillableTime(" + dr["BillableTime"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    empEntry.BillableTime = dr["BillableTime"].ToString();
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    empEntry.BillableTime = dr["BillableTime"].ToString();
                                                }

                                            }
                                            else
                                            {
                                                empEntry.BillableTime = dr["BillableTime"].ToString();
                                            }
                                        }
                                    }
                                }
                            }





                            #region PrimaryAddr Validations

                            // A new address object for each row. Its properties stay null unless a
                            // non-empty cell is read, and the check after the address columns
                            // relies on that to decide whether to attach it.
                            OnlineEntities.BillAddr billAddr = new OnlineEntities.BillAddr();
                            if (dt.Columns.Contains("PrimaryAddrLine1") && dr["PrimaryAddrLine1"].ToString() != String.Empty)
                            {
                                if (dr["PrimaryAddrLine1"].ToString().Length > 500)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // A Cancel from any address dialog drops the whole row,
                                        // including the name and date fields already set on this
                                        // employee.
                                        DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrLine1 (" + dr["PrimaryAddrLine1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            billAddr.BillLine1 = dr["PrimaryAddrLine1"].ToString().Substring(0, 500);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billAddr.BillLine1 = dr["PrimaryAddrLine1"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billAddr.BillLine1 = dr["PrimaryAddrLine1"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillLine1 = dr["PrimaryAddrLine1"].ToString();
                                }
                            }

                            if (dt.Columns.Contains("PrimaryAddrLine2") && dr["PrimaryAddrLine2"].ToString() != String.Empty)
                            {
                                if (dr["PrimaryAddrLine2"].ToString().Length > 500)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrLine2 (" + dr["PrimaryAddrLine2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            billAddr.BillLine2 = dr["PrimaryAddrLine2"].ToString().Substring(0, 500);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billAddr.BillLine2 = dr["PrimaryAddrLine2"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billAddr.BillLine2 = dr["PrimaryAddrLine2"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillLine2 = dr["PrimaryAddrLine2"].ToString();
                                }
                            }

                            // Third address line, 500-character limit. The columns are read in the
                            // order 1, 2, 3, City, Country, SubDivisionCode, PostalCode, Note, 4,
                            // 5, Lat, Long, which is also the order in which dialogs appear.
                            if (dt.Columns.Contains("PrimaryAddrLine3") && dr["PrimaryAddrLine3"].ToString() != String.Empty)
                            {
                                if (dr["PrimaryAddrLine3"].ToString().Length > 500)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrLine3 (" + dr["PrimaryAddrLine3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            billAddr.BillLine3 = dr["PrimaryAddrLine3"].ToString().Substring(0, 500);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billAddr.BillLine3 = dr["PrimaryAddrLine3"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billAddr.BillLine3 = dr["PrimaryAddrLine3"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillLine3 = dr["PrimaryAddrLine3"].ToString();
                                }
                            }

                            // City is capped at 255 characters. A 300-character city answered with
                            // Ignore keeps its first 255.
                            if (dt.Columns.Contains("PrimaryAddrCity") && dr["PrimaryAddrCity"].ToString() != String.Empty)
                            {
                                if (dr["PrimaryAddrCity"].ToString().Length > 255)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrCity (" + dr["PrimaryAddrCity"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            billAddr.BillCity = dr["PrimaryAddrCity"].ToString().Substring(0, 255);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billAddr.BillCity = dr["PrimaryAddrCity"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billAddr.BillCity = dr["PrimaryAddrCity"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillCity = dr["PrimaryAddrCity"].ToString();
                                }
                            }

                            // Country is capped at 255 characters and is not checked against any
                            // list of country names or codes.
                            if (dt.Columns.Contains("PrimaryAddrCountry") && dr["PrimaryAddrCountry"].ToString() != String.Empty)
                            {
                                if (dr["PrimaryAddrCountry"].ToString().Length > 255)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrCountry (" + dr["PrimaryAddrCountry"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            billAddr.BillCountry = dr["PrimaryAddrCountry"].ToString().Substring(0, 255);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billAddr.BillCountry = dr["PrimaryAddrCountry"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billAddr.BillCountry = dr["PrimaryAddrCountry"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillCountry = dr["PrimaryAddrCountry"].ToString();
                                }
                            }

                            // The source column is named PrimaryAddrSubDivisionCode, but the value
                            // goes into BillCountrySubDivisionCode. It is capped at 255 characters
                            // and not checked against any code list.
                            if (dt.Columns.Contains("PrimaryAddrSubDivisionCode") && dr["PrimaryAddrSubDivisionCode"].ToString() != String.Empty)
                            {
                                if (dr["PrimaryAddrSubDivisionCode"].ToString().Length > 255)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrSubDivisionCode (" + dr["PrimaryAddrSubDivisionCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            billAddr.BillCountrySubDivisionCode = dr["PrimaryAddrSubDivisionCode"].ToString().Substring(0, 255);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billAddr.BillCountrySubDivisionCode = dr["PrimaryAddrSubDivisionCode"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billAddr.BillCountrySubDivisionCode = dr["PrimaryAddrSubDivisionCode"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillCountrySubDivisionCode = dr["PrimaryAddrSubDivisionCode"].ToString();
                                }
                            }

                            // The postal code is capped at 31 characters, the tightest of the
                            // address limits. Only its length is checked, not its pattern.
                            if (dt.Columns.Contains("PrimaryAddrPostalCode") && dr["PrimaryAddrPostalCode"].ToString() != String.Empty)
                            {
                                if (dr["PrimaryAddrPostalCode"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrPostalCode (" + dr["PrimaryAddrPostalCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            billAddr.BillPostalCode = dr["PrimaryAddrPostalCode"].ToString().Substring(0, 31);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billAddr.BillPostalCode = dr["PrimaryAddrPostalCode"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billAddr.BillPostalCode = dr["PrimaryAddrPostalCode"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillPostalCode = dr["PrimaryAddrPostalCode"].ToString();
                                }
                            }

                            // The address note is capped at 1000 characters. Ignore keeps the
                            // first 1000.
                            if (dt.Columns.Contains("PrimaryAddrNote") && dr["PrimaryAddrNote"].ToString() != String.Empty)
                            {
                                if (dr["PrimaryAddrNote"].ToString().Length > 1000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrNote (" + dr["PrimaryAddrNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            billAddr.BillNote = dr["PrimaryAddrNote"].ToString().Substring(0, 1000);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billAddr.BillNote = dr["PrimaryAddrNote"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        billAddr.BillNote = dr["PrimaryAddrNote"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillNote = dr["PrimaryAddrNote"].ToString();
                                }

                            }

                            if (dt.Columns.Contains("PrimaryAddrLine4") && dr["PrimaryAddrLine4"].ToString() != String.Empty)
                            {
                                if (dr["PrimaryAddrLine4"].ToString().Length > 500)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrLine4 (" + dr["PrimaryAddrLine4"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            billAddr.BillLine4 = dr["PrimaryAddrLine4"].ToString().Substring(0, 500);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billAddr.BillLine4 = dr["PrimaryAddrLine4"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billAddr.BillLine4 = dr["PrimaryAddrLine4"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillLine4 = dr["PrimaryAddrLine4"].ToString();
                                }
                            }

                            // Fifth address line, with a 500-character cap. It is the last of the
                            // text lines on the address.
                            if (dt.Columns.Contains("PrimaryAddrLine5") && dr["PrimaryAddrLine5"].ToString() != String.Empty)
                            {
                                if (dr["PrimaryAddrLine5"].ToString().Length > 500)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrLine5 (" + dr["PrimaryAddrLine5"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            billAddr.BillLine5 = dr["PrimaryAddrLine5"].ToString().Substring(0, 500);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billAddr.BillLine5 = dr["PrimaryAddrLine5"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billAddr.BillLine5 = dr["PrimaryAddrLine5"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillLine5 = dr["PrimaryAddrLine5"].ToString();
                                }
                            }

                            // Latitude is treated as text with a 1000-character cap. It is not
                            // parsed as a number, so any non-empty text within the limit is
                            // stored.
                            if (dt.Columns.Contains("PrimaryAddrLat") && dr["PrimaryAddrLat"].ToString() != String.Empty)
                            {
                                if (dr["PrimaryAddrLat"].ToString().Length > 1000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrLat (" + dr["PrimaryAddrLat"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            billAddr.BillAddrLat = dr["PrimaryAddrLat"].ToString().Substring(0, 1000);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billAddr.BillAddrLat = dr["PrimaryAddrLat"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        billAddr.BillAddrLat = dr["PrimaryAddrLat"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillAddrLat = dr["PrimaryAddrLat"].ToString();
                                }
                            }

                            // Longitude follows the latitude rule: text with a 1000-character cap
                            // and no numeric check.
                            if (dt.Columns.Contains("PrimaryAddrLong") && dr["PrimaryAddrLong"].ToString() != String.Empty)
                            {
                                if (dr["PrimaryAddrLong"].ToString().Length > 1000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrLong (" + dr["PrimaryAddrLong"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            billAddr.BillAddrLong = dr["PrimaryAddrLong"].ToString().Substring(0, 1000);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billAddr.BillAddrLong = dr["PrimaryAddrLong"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        billAddr.BillAddrLong = dr["PrimaryAddrLong"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillAddrLong = dr["PrimaryAddrLong"].ToString();
                                }
                            }

                            // Attaches the address only when at least one of its twelve fields was
                            // set. A row with no address cells, or with every address cell empty,
                            // adds no address entry.
                            if (billAddr.BillLine1 != null || billAddr.BillLine2 != null || billAddr.BillLine3 != null || billAddr.BillLine4 != null || billAddr.BillLine5 != null || billAddr.BillCity != null || billAddr.BillCountry != null || billAddr.BillCountrySubDivisionCode != null || billAddr.BillNote != null || billAddr.BillAddrLat != null || billAddr.BillAddrLong != null || billAddr.BillPostalCode != null)
                            {
                                // At most one address per row is added to PrimaryAddr, because a
                                // duplicate-number row never reaches this point.
                                empEntry.PrimaryAddr.Add(billAddr);
                            }
                            #endregion

                            #region Phone Number Validations

                            // One phone object holds both numbers. Depending on which of them are
                            // set, the same instance is put into the PrimaryPhone list, the Mobile
                            // list, or both.
                            OnlineEntities.TelephoneNumber telePhoneNumber = new OnlineEntities.TelephoneNumber();

                            // The primary phone is capped at 21 characters and its digits and
                            // format are not checked. A 25-character value answered with Ignore
                            // keeps its first 21.
                            if (dt.Columns.Contains("PrimaryPhone") && dr["PrimaryPhone"].ToString() != String.Empty)
                            {
                                if (dr["PrimaryPhone"].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PrimaryPhone (" + dr["PrimaryPhone"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            telePhoneNumber.PrimaryPhone = dr["PrimaryPhone"].ToString().Substring(0, 21);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            telePhoneNumber.PrimaryPhone = dr["PrimaryPhone"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        telePhoneNumber.PrimaryPhone = dr["PrimaryPhone"].ToString();
                                    }
                                }
                                else
                                {
                                    telePhoneNumber.PrimaryPhone = dr["PrimaryPhone"].ToString();
                                }
                            }

                            // Mobile has the same 21-character cap and is written into the same
                            // object as the primary phone.
                            if (dt.Columns.Contains("Mobile") && dr["Mobile"].ToString() != String.Empty)
                            {
                                if (dr["Mobile"].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Mobile (" + dr["Mobile"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            telePhoneNumber.Mobile = dr["Mobile"].ToString().Substring(0, 21);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            telePhoneNumber.Mobile = dr["Mobile"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        telePhoneNumber.Mobile = dr["Mobile"].ToString();
                                    }
                                }
                                else
                                {
                                    telePhoneNumber.Mobile = dr["Mobile"].ToString();
                                }
                            }

                            // Attached to PrimaryPhone only when a primary number was read.
                            // Because the object is shared, it also carries any mobile number set
                            // above.
                            if (telePhoneNumber.PrimaryPhone != null)
                            {
                                empEntry.PrimaryPhone.Add(telePhoneNumber);
                            }
                            // When both numbers are present, the same object sits in both lists,
                            // so changing it through one list also changes what the other list
                            // holds. If only the mobile number is set, the object goes into the
                            // Mobile list with PrimaryPhone still null.
                            if (telePhoneNumber.Mobile != null)
                            {
                                empEntry.Mobile.Add(telePhoneNumber);
                            }
                            #endregion

                            // A new email holder for each row. Its EmailAddress stays null unless
                            // a non-empty cell is read.
                            OnlineEntities.EmailAddressEmployee emp = new OnlineEntities.EmailAddressEmployee();

                            if (dt.Columns.Contains("EmailAddress") && dr["EmailAddress"].ToString() != String.Empty)
                            {
                                // The email address is capped at 100 characters. A 130-character
                                // address answered with Ignore keeps its first 100. The text is
                                // not checked for address format.
                                if (dr["EmailAddress"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Same answer handling as the other length checks. Cancel
                                        // drops the row, and No returns null for the whole run.
                                        DialogResult result = CommonUtilities.ShowMessage("This EmailAddress (" + dr["EmailAddress"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            emp.EmailAddress = dr["EmailAddress"].ToString().Substring(0, 100);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            emp.EmailAddress = dr["EmailAddress"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        emp.EmailAddress = dr["EmailAddress"].ToString();
                                    }
                                }
                                else
                                {
                                    emp.EmailAddress = dr["EmailAddress"].ToString();
                                }
                            }



                            // Attaches the email only when an address was read, so an empty or
                            // missing EmailAddress column adds nothing to PrimaryEmailAddr.
                            if (emp.EmailAddress != null)
                            {
                                empEntry.PrimaryEmailAddr.Add(emp);
                            }

                            // BillRate must parse as a decimal in the current culture. Text that
                            // does not parse triggers a dialog, and an empty cell leaves the rate
                            // unset.
                            if (dt.Columns.Contains("BillRate") && dr["BillRate"].ToString() != String.Empty)
                            {
                                decimal result = 0;
                                if (!decimal.TryParse(dr["BillRate"].ToString(), out result))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Ignore and Abort store the unparsed text, such as "12,5
                                        // USD", unchanged. Cancel drops the row, and No returns
                                        // null.
                                        DialogResult resultUI = CommonUtilities.ShowMessage("This BillRate (" + dr["BillRate"].ToString() + ") is not valid for quickbooks.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(resultUI) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(resultUI) == "No")
                                            return null;
                                        else if (Convert.ToString(resultUI) == "Ignore")
                                            empEntry.BillRate = dr["BillRate"].ToString();
                                        else if (Convert.ToString(resultUI) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            empEntry.BillRate = dr["BillRate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // After an earlier Abort, an unparseable rate is stored as
                                        // the raw text with no dialog.
                                        empEntry.BillRate = dr["BillRate"].ToString();
                                    }
                                }
                                else
                                {
                                    // Converted through double and padded to at least eight
                                    // integer digits and exactly six decimals. "12.5" becomes
                                    // "00000012.500000", "-3" becomes "-00000003.000000", and
                                    // "1234567890.5" keeps all ten integer digits as
                                    // "1234567890.500000". The decimal separator follows the
                                    // current culture.
                                    empEntry.BillRate = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["BillRate"].ToString()));
                                }
                            }

                            // Reached only when no dialog on this row was answered with Cancel.
                            // From now on the employee is visible to the duplicate lookup for
                            // later rows.
                            onlineEmployeeEntryCollections.Add(empEntry);
                        }


                    }

                    else
                    {
                        // Path used when the table has no EmployeeNumber column. Every non-blank
                        // row that is not cancelled becomes a new employee, so two rows with
                        // identical names produce two entries.
                        empEntry = new Employee();
                        #region
                        // A fresh employee for this row. EmployeeNumber is never set on this path.
                        empEntry = new Employee();

                        // Title is capped at 15 characters, as on the number path. A Cancel here
                        // drops only this row, since there is no number that a later row could
                        // match.
                        if (dt.Columns.Contains("Title") && dr["Title"].ToString() != String.Empty)
                        {
                            if (dr["Title"].ToString().Length > 15)
                            {
                                if (!isIgnoreAll)
                                {
                                    // Same answer handling as everywhere else in the method. No
                                    // returns null and discards the employees built from earlier
                                    // rows.
                                    DialogResult result = CommonUtilities.ShowMessage("This Title (" + dr["Title"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        empEntry.Title = dr["Title"].ToString().Substring(0, 15);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empEntry.Title = dr["Title"].ToString();
                                    }
                                }
                                else
                                {
                                    empEntry.Title = dr["Title"].ToString();
                                }
                            }
                            else
                            {
                                empEntry.Title = dr["Title"].ToString();
                            }
                        }


                        // GivenName has the same 25-character cap. Ignore keeps the first 25
                        // characters, and Abort keeps the whole name and silences later prompts.
                        if (dt.Columns.Contains("GivenName") && dr["GivenName"].ToString() != String.Empty)
                        {
                            if (dr["GivenName"].ToString().Length > 25)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This GivenName (" + dr["GivenName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        empEntry.GivenName = dr["GivenName"].ToString().Substring(0, 25);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empEntry.GivenName = dr["GivenName"].ToString();
                                    }

                                }
                                else
                                {
                                    empEntry.GivenName = dr["GivenName"].ToString();
                                }
                            }
                            else
                            {
                                empEntry.GivenName = dr["GivenName"].ToString();
                            }
                        }

                        // MiddleName has the same 25-character cap. An empty cell leaves it unset.
                        if (dt.Columns.Contains("MiddleName") && dr["MiddleName"].ToString() != String.Empty)
                        {
                            if (dr["MiddleName"].ToString().Length > 25)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This MiddleName (" + dr["MiddleName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        empEntry.MiddleName = dr["MiddleName"].ToString().Substring(0, 25);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empEntry.MiddleName = dr["MiddleName"].ToString();
                                    }
                                }
                                else
                                {
                                    empEntry.MiddleName = dr["MiddleName"].ToString();
                                }
                            }
                            else
                            {
                                empEntry.MiddleName = dr["MiddleName"].ToString();
                            }
                        }

                        // FamilyName has the same 25-character cap. A 26-character name is the
                        // shortest that produces a dialog.
                        if (dt.Columns.Contains("FamilyName") && dr["FamilyName"].ToString() != String.Empty)
                        {
                            if (dr["FamilyName"].ToString().Length > 25)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This FamilyName (" + dr["FamilyName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        empEntry.FamilyName = dr["FamilyName"].ToString().Substring(0, 25);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empEntry.FamilyName = dr["FamilyName"].ToString();
                                    }
                                }
                                else
                                {
                                    empEntry.FamilyName = dr["FamilyName"].ToString();
                                }
                            }
                            else
                            {
                                empEntry.FamilyName = dr["FamilyName"].ToString();
                            }

                        }

                        // Suffix is capped at 10 characters and only its length is checked.
                        if (dt.Columns.Contains("Suffix") && dr["Suffix"].ToString() != String.Empty)
                        {
                            if (dr["Suffix"].ToString().Length > 10)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Suffix (" + dr["Suffix"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        empEntry.Suffix = dr["Suffix"].ToString().Substring(0, 10);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empEntry.Suffix = dr["Suffix"].ToString();
                                    }
                                }
                                else
                                {
                                    empEntry.Suffix = dr["Suffix"].ToString();
                                }
                            }
                            else
                            {
                                empEntry.Suffix = dr["Suffix"].ToString();
                            }
                        }

                        // DisplayName is capped at 100 characters. Without a number column, rows
                        // with the same DisplayName are still added as separate employees.
                        if (dt.Columns.Contains("DisplayName") && dr["DisplayName"].ToString() != String.Empty)
                        {
                            if (dr["DisplayName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This DisplayName (" + dr["DisplayName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        empEntry.DisplayName = dr["DisplayName"].ToString().Substring(0, 100);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empEntry.DisplayName = dr["DisplayName"].ToString();
                                    }

                                }
                                else
                                {
                                    empEntry.DisplayName = dr["DisplayName"].ToString();
                                }
                            }
                            else
                            {
                                empEntry.DisplayName = dr["DisplayName"].ToString();
                            }

                        }

                        // SSN is checked for length only, against 100 characters, and the text is
                        // stored unchanged.
                        if (dt.Columns.Contains("SSN") && dr["SSN"].ToString() != String.Empty)
                        {
                            if (dr["SSN"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SSN (" + dr["SSN"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        empEntry.SSN = dr["SSN"].ToString().Substring(0, 100);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empEntry.SSN = dr["SSN"].ToString();
                                    }

                                }
                                else
                                {
                                    empEntry.SSN = dr["SSN"].ToString();
                                }
                            }
                            else
                            {
                                empEntry.SSN = dr["SSN"].ToString();
                            }
                        }

                        // PrintOnCheckName is capped at 110 characters. Ignore keeps the first
                        // 110.
                        if (dt.Columns.Contains("PrintOnCheckName") && dr["PrintOnCheckName"].ToString() != String.Empty)
                        {
                            if (dr["PrintOnCheckName"].ToString().Length > 110)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PrintOnCheckName (" + dr["PrintOnCheckName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        empEntry.PrintOnCheckName = dr["PrintOnCheckName"].ToString().Substring(0, 110);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empEntry.PrintOnCheckName = dr["PrintOnCheckName"].ToString();
                                    }

                                }
                                else
                                {
                                    empEntry.PrintOnCheckName = dr["PrintOnCheckName"].ToString();
                                }
                            }
                            else
                            {
                                empEntry.PrintOnCheckName = dr["PrintOnCheckName"].ToString();
                            }
                        }

                        // Gender is limited to 10 characters, with no list of allowed values.
                        if (dt.Columns.Contains("Gender") && dr["Gender"].ToString() != String.Empty)
                        {
                            if (dr["Gender"].ToString().Length > 10)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Gender (" + dr["Gender"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        empEntry.Gender = dr["Gender"].ToString().Substring(0, 10);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empEntry.Gender = dr["Gender"].ToString();
                                    }

                                }
                                else
                                {
                                    empEntry.Gender = dr["Gender"].ToString();
                                }
                            }
                            else
                            {
                                empEntry.Gender = dr["Gender"].ToString();
                            }
                        }

                        #region BirthDate
                        // Same date handling as on the number path. "<None>", an empty cell or a
                        // DBNull cell leave BirthDate unset.
                        if (dt.Columns.Contains("BirthDate"))
                        {
                            DateTime result1;
                            result1 = new DateTime();
                            if (dr["BirthDate"].ToString() != "<None>" && dr["BirthDate"].ToString() != string.Empty)
                            {
                                dateString = dr["BirthDate"].ToString();

                                // The current culture is tried first, so its reading of an
                                // ambiguous date such as "03/04/1990" wins over the day-first
                                // fallback.
                                if (!DateTime.TryParse(dateString, out result1))
                                {
                                    DateTime dateResult;
                                    dateResult = new DateTime();
                                    bool success = false;
                                    try
                                    {
                                        // Strict day-first fallback under the invariant culture.
                                        // "31/12/1990" becomes 31 December 1990 when the current
                                        // culture is month-first.
                                        dateResult = DateTime.ParseExact(dateString, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        success = true;
                                    }
                                    catch
                                    {
                                        success = false;
                                    }
                                    if (success == false)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // Ignore and Abort store the raw birth date text.
                                            // Cancel drops the row, and No returns null.
                                            DialogResult result = CommonUtilities.ShowMessage("This BirthDate (" + dateString + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                empEntry.BirthDate = dateString;
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                empEntry.BirthDate = dateString;
                                            }
                                        }
                                        else
                                        {
                                            empEntry.BirthDate = dateString;
                                        }
                                    }
                                    else
                                    {
                                        result1 = dateResult;
                                        empEntry.BirthDate = dateResult.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    // The parse is repeated with the current culture, and only the
                                    // date part is stored, as yyyy-MM-dd.
                                    result1 = Convert.ToDateTime(dateString);
                                    empEntry.BirthDate = DateTime.Parse(dateString).ToString("yyyy-MM-dd");

                                }
                            }
                        }

                        #endregion

                        #region HiredDate
                        // HiredDate: current culture first, then dd/MM/yyyy, then a dialog.
                        // Missing or "<None>" values leave it unset.
                        if (dt.Columns.Contains("HiredDate"))
                        {
                            DateTime result;
                            result = new DateTime();
                            if (dr["HiredDate"].ToString() != "<None>" && dr["HiredDate"].ToString() != string.Empty)
                            {
                                dateString = dr["HiredDate"].ToString();
                                // Succeeds for any text the current culture accepts. The fallback
                                // below only sees values this call rejected.
                                if (!DateTime.TryParse(dateString, out result))
                                {
                                    DateTime dateResult;
                                    dateResult = new DateTime();

                                    bool success = false;
                                    try
                                    {
                                        // Accepts two-digit day and month only, so "5/3/2015"
                                        // fails here if the culture-based parse also failed.
                                        dateResult = DateTime.ParseExact(dateString, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        success = true;
                                    }
                                    catch
                                    {
                                        success = false;
                                    }
                                    if (success == false)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // The dialog result is named resultUI because result
                                            // is the DateTime in this scope. The answers are
                                            // handled as for BirthDate.
                                            DialogResult resultUI = CommonUtilities.ShowMessage("This HiredDate (" + dateString + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(resultUI) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(resultUI) == "No")
                                                return null;
                                            else if (Convert.ToString(resultUI) == "Ignore")
                                                empEntry.HiredDate = dateString;
                                            else if (Convert.ToString(resultUI) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                empEntry.HiredDate = dateString;
                                            }
                                        }
                                        else
                                        {
                                            empEntry.HiredDate = dateString;
                                        }
                                    }
                                    else
                                    {
                                        result = dateResult;
                                        empEntry.HiredDate = dateResult.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    // Stored as yyyy-MM-dd, with any time of day dropped.
                                    result = Convert.ToDateTime(dateString);
                                    empEntry.HiredDate = DateTime.Parse(dateString).ToString("yyyy-MM-dd");

                                }
                            }
                        }

                        #endregion
                        #region ReleasedDate
                        // ReleasedDate follows the same three-step parse. Like the other dates, an
                        // empty cell leaves it unset.
                        if (dt.Columns.Contains("ReleasedDate"))
                        {
                            DateTime result;
                            result = new DateTime();
                            if (dr["ReleasedDate"].ToString() != "<None>" && dr["ReleasedDate"].ToString() != string.Empty)
                            {
                                dateString = dr["ReleasedDate"].ToString();
                                // A value such as "2015-12-01" normally succeeds here under common
                                // cultures and is stored as "2015-12-01".
                                if (!DateTime.TryParse(dateString, out result))
                                {
                                    DateTime dateResult;
                                    dateResult = new DateTime();
                                    bool success = false;
                                    try
                                    {
                                        // Reached only after the culture-based parse failed. Text
                                        // that still fails goes to the dialog or, after an Abort,
                                        // is stored as it is.
                                        dateResult = DateTime.ParseExact(dateString, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        success = true;
                                    }
                                    catch
                                    {
                                        success = false;
                                    }
                                    if (success == false)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // Same answers as for the other dates. Ignore keeps
                                            // the rejected text unchanged on the employee.
                                            DialogResult resultUI = CommonUtilities.ShowMessage("This ReleasedDate (" + dateString + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(resultUI) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(resultUI) == "No")
                                                return null;
                                            else if (Convert.ToString(resultUI) == "Ignore")
                                                empEntry.ReleasedDate = dateString;
                                            else if (Convert.ToString(resultUI) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                empEntry.ReleasedDate = dateString;
                                            }
                                        }
                                        else
                                        {
                                            empEntry.ReleasedDate = dateString;
                                        }
                                    }
                                    else
                                    {
                                        result = dateResult;
                                        empEntry.ReleasedDate = dateResult.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    // Same current-culture parse as the TryParse above, formatted
                                    // as yyyy-MM-dd.
                                    result = Convert.ToDateTime(dateString);
                                    empEntry.ReleasedDate = DateTime.Parse(dateString).ToString("yyyy-MM-dd");

                                }
                            }
                        }
                        #endregion


                        // Organization mapping as on the number path: integers by sign, true or
                        // false in any case, and anything else is asked about.
                        if (dt.Columns.Contains("Organization"))
                        {
                            if (dr["Organization"].ToString() != "<None>" && dr["Organization"].ToString() != string.Empty)
                            {
                                int resultCnt = 0;
                                // For example, "1" gives "true" and "0" gives "false". Only whole
                                // numbers within the int range take this branch.
                                if (int.TryParse(dr["Organization"].ToString(), out resultCnt))
                                {
                                    empEntry.Organization = Convert.ToInt32(dr["Organization"].ToString()) > 0 ? "true" : "false";
                                }
                                else
                                {
                                    string strlistResult = string.Empty;
                                    // Comparison after lowercasing, so "False" is stored as
                                    // "false".
                                    if (dr["Organization"].ToString().ToLower() == "true")
                                    {
                                        empEntry.Organization = dr["Organization"].ToString().ToLower();
                                    }
                                    else if (dr["Organization"].ToString().ToLower() == "false")
                                    {
                                        empEntry.Organization = dr["Organization"].ToString().ToLower();
                                    }
                                    else
                                    {

                                        strlistResult = "Organization";
                                    }
                                    if (strlistResult != string.Empty)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // Ignore and Abort store the unrecognized text as it
                                            // is. Cancel drops the row.
                                            DialogResult result = CommonUtilities.ShowMessage("This Organization(" + dr["Organization"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                empEntry.Organization = dr["Organization"].ToString();
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                empEntry.Organization = dr["Organization"].ToString();
                                            }

                                        }
                                        else
                                        {
                                            empEntry.Organization = dr["Organization"].ToString();
                                        }
                                    }
                                }
                            }
                        }

                        // Active mapping: positive integers give "true", zero and negative
                        // integers give "false", and the words are matched without regard to case.
                        if (dt.Columns.Contains("Active"))
                        {
                            if (dr["Active"].ToString() != "<None>" && dr["Active"].ToString() != string.Empty)
                            {
                                int resultCnt = 0;
                                // "-1" parses as an integer and becomes "false", because only
                                // values above zero count as true.
                                if (int.TryParse(dr["Active"].ToString(), out resultCnt))
                                {
                                    empEntry.Active = Convert.ToInt32(dr["Active"].ToString()) > 0 ? "true" : "false";
                                }
                                else
                                {
                                    string strlistResult = string.Empty;
                                    if (dr["Active"].ToString().ToLower() == "true")
                                    {
                                        empEntry.Active = dr["Active"].ToString().ToLower();
                                    }
                                    else if (dr["Active"].ToString().ToLower() == "false")
                                    {
                                        empEntry.Active = dr["Active"].ToString().ToLower();
                                    }
                                    else
                                    {

                                        strlistResult = "Active";
                                    }
                                    if (strlistResult != string.Empty)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // Shown only until the first Abort of the run. After
                                            // that, invalid text is stored silently.
                                            DialogResult result = CommonUtilities.ShowMessage("This Active(" + dr["Active"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                empEntry.Active = dr["Active"].ToString();
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                empEntry.Active = dr["Active"].ToString();
                                            }

                                        }
                                        else
                                        {
                                            empEntry.Active = dr["Active"].ToString();
                                        }
                                    }
                                }
                            }
                        }

                        // BillableTime uses the same mapping as Active and Organization and is
                        // stored as lowercase text.
                        if (dt.Columns.Contains("BillableTime"))
                        {
                            if (dr["BillableTime"].ToString() != "<None>" && dr["BillableTime"].ToString() != string.Empty)
                            {
                                int resultCnt = 0;
                                // "10" gives "true". Decimal text such as "1.5" fails the integer
                                // parse and is then treated as an invalid word.
                                if (int.TryParse(dr["BillableTime"].ToString(), out resultCnt))
                                {
                                    empEntry.BillableTime = Convert.ToInt32(dr["BillableTime"].ToString()) > 0 ? "true" : "false";
                                }
                                else
                                {
                                    string strlistResult = string.Empty;
                                    if (dr["BillableTime"].ToString().ToLower() == "true")
                                    {
                                        empEntry.BillableTime = dr["BillableTime"].ToString().ToLower();
                                    }
                                    else if (dr["BillableTime"].ToString().ToLower() == "false")
                                    {
                                        empEntry.BillableTime = dr["BillableTime"].ToString().ToLower();
                                    }
                                    else
                                    {

                                        strlistResult = "BillableTime";
                                    }
                                    if (strlistResult != string.Empty)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // Same answer handling as the other flags. Invalid
                                            // text such as "1.5" survives only through Ignore,
                                            // Abort or an earlier Abort.
                                            DialogResult result = CommonUtilities.ShowMessage("This BillableTime(" + dr["BillableTime"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                empEntry.BillableTime = dr["BillableTime"].ToString();
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                empEntry.BillableTime = dr["BillableTime"].ToString();
                                            }

                                        }
                                        else
                                        {
                                            empEntry.BillableTime = dr["BillableTime"].ToString();
                                        }
                                    }
                                }
                            }
                        }





                        #region PrimaryAddr Validations

                        // A new address for each row. It stays empty, and is not attached, unless
                        // at least one address cell is non-empty.
                        OnlineEntities.BillAddr billAddr = new OnlineEntities.BillAddr();
                        if (dt.Columns.Contains("PrimaryAddrLine1") && dr["PrimaryAddrLine1"].ToString() != String.Empty)
                        {
                            if (dr["PrimaryAddrLine1"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrLine1 (" + dr["PrimaryAddrLine1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        billAddr.BillLine1 = dr["PrimaryAddrLine1"].ToString().Substring(0, 500);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAddr.BillLine1 = dr["PrimaryAddrLine1"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillLine1 = dr["PrimaryAddrLine1"].ToString();
                                }
                            }
                            else
                            {
                                billAddr.BillLine1 = dr["PrimaryAddrLine1"].ToString();
                            }
                        }

                        if (dt.Columns.Contains("PrimaryAddrLine2") && dr["PrimaryAddrLine2"].ToString() != String.Empty)
                        {
                            if (dr["PrimaryAddrLine2"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrLine2 (" + dr["PrimaryAddrLine2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        billAddr.BillLine2 = dr["PrimaryAddrLine2"].ToString().Substring(0, 500);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAddr.BillLine2 = dr["PrimaryAddrLine2"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillLine2 = dr["PrimaryAddrLine2"].ToString();
                                }
                            }
                            else
                            {
                                billAddr.BillLine2 = dr["PrimaryAddrLine2"].ToString();
                            }
                        }

                        if (dt.Columns.Contains("PrimaryAddrLine3") && dr["PrimaryAddrLine3"].ToString() != String.Empty)
                        {
                            if (dr["PrimaryAddrLine3"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrLine3 (" + dr["PrimaryAddrLine3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        billAddr.BillLine3 = dr["PrimaryAddrLine3"].ToString().Substring(0, 500);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAddr.BillLine3 = dr["PrimaryAddrLine3"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillLine3 = dr["PrimaryAddrLine3"].ToString();
                                }
                            }
                            else
                            {
                                billAddr.BillLine3 = dr["PrimaryAddrLine3"].ToString();
                            }
                        }

                        // City is capped at 255 characters, with no check on the content.
                        if (dt.Columns.Contains("PrimaryAddrCity") && dr["PrimaryAddrCity"].ToString() != String.Empty)
                        {
                            if (dr["PrimaryAddrCity"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrCity (" + dr["PrimaryAddrCity"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        billAddr.BillCity = dr["PrimaryAddrCity"].ToString().Substring(0, 255);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAddr.BillCity = dr["PrimaryAddrCity"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillCity = dr["PrimaryAddrCity"].ToString();
                                }
                            }
                            else
                            {
                                billAddr.BillCity = dr["PrimaryAddrCity"].ToString();
                            }
                        }

                        // Country is capped at 255 characters and is stored as text without
                        // validation.
                        if (dt.Columns.Contains("PrimaryAddrCountry") && dr["PrimaryAddrCountry"].ToString() != String.Empty)
                        {
                            if (dr["PrimaryAddrCountry"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrCountry (" + dr["PrimaryAddrCountry"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        billAddr.BillCountry = dr["PrimaryAddrCountry"].ToString().Substring(0, 255);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAddr.BillCountry = dr["PrimaryAddrCountry"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillCountry = dr["PrimaryAddrCountry"].ToString();
                                }
                            }
                            else
                            {
                                billAddr.BillCountry = dr["PrimaryAddrCountry"].ToString();
                            }
                        }

                        // Read from PrimaryAddrSubDivisionCode into BillCountrySubDivisionCode,
                        // capped at 255 characters.
                        if (dt.Columns.Contains("PrimaryAddrSubDivisionCode") && dr["PrimaryAddrSubDivisionCode"].ToString() != String.Empty)
                        {
                            if (dr["PrimaryAddrSubDivisionCode"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrSubDivisionCode (" + dr["PrimaryAddrSubDivisionCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        billAddr.BillCountrySubDivisionCode = dr["PrimaryAddrSubDivisionCode"].ToString().Substring(0, 255);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAddr.BillCountrySubDivisionCode = dr["PrimaryAddrSubDivisionCode"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillCountrySubDivisionCode = dr["PrimaryAddrSubDivisionCode"].ToString();
                                }
                            }
                            else
                            {
                                billAddr.BillCountrySubDivisionCode = dr["PrimaryAddrSubDivisionCode"].ToString();
                            }
                        }

                        // The postal code is capped at 31 characters, and only its length is
                        // checked.
                        if (dt.Columns.Contains("PrimaryAddrPostalCode") && dr["PrimaryAddrPostalCode"].ToString() != String.Empty)
                        {
                            if (dr["PrimaryAddrPostalCode"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrPostalCode (" + dr["PrimaryAddrPostalCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        billAddr.BillPostalCode = dr["PrimaryAddrPostalCode"].ToString().Substring(0, 31);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAddr.BillPostalCode = dr["PrimaryAddrPostalCode"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillPostalCode = dr["PrimaryAddrPostalCode"].ToString();
                                }
                            }
                            else
                            {
                                billAddr.BillPostalCode = dr["PrimaryAddrPostalCode"].ToString();
                            }
                        }

                        // The note is capped at 1000 characters. Ignore keeps the first 1000.
                        if (dt.Columns.Contains("PrimaryAddrNote") && dr["PrimaryAddrNote"].ToString() != String.Empty)
                        {
                            if (dr["PrimaryAddrNote"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrNote (" + dr["PrimaryAddrNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        billAddr.BillNote = dr["PrimaryAddrNote"].ToString().Substring(0, 1000);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAddr.BillNote = dr["PrimaryAddrNote"].ToString();
                                    }

                                }
                                else
                                {
                                    billAddr.BillNote = dr["PrimaryAddrNote"].ToString();
                                }
                            }
                            else
                            {
                                billAddr.BillNote = dr["PrimaryAddrNote"].ToString();
                            }

                        }

                        if (dt.Columns.Contains("PrimaryAddrLine4") && dr["PrimaryAddrLine4"].ToString() != String.Empty)
                        {
                            if (dr["PrimaryAddrLine4"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrLine4 (" + dr["PrimaryAddrLine4"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        billAddr.BillLine4 = dr["PrimaryAddrLine4"].ToString().Substring(0, 500);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAddr.BillLine4 = dr["PrimaryAddrLine4"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillLine4 = dr["PrimaryAddrLine4"].ToString();
                                }
                            }
                            else
                            {
                                billAddr.BillLine4 = dr["PrimaryAddrLine4"].ToString();
                            }
                        }

                        if (dt.Columns.Contains("PrimaryAddrLine5") && dr["PrimaryAddrLine5"].ToString() != String.Empty)
                        {
                            if (dr["PrimaryAddrLine5"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrLine5 (" + dr["PrimaryAddrLine5"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        billAddr.BillLine5 = dr["PrimaryAddrLine5"].ToString().Substring(0, 500);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAddr.BillLine5 = dr["PrimaryAddrLine5"].ToString();
                                    }
                                }
                                else
                                {
                                    billAddr.BillLine5 = dr["PrimaryAddrLine5"].ToString();
                                }
                            }
                            else
                            {
                                billAddr.BillLine5 = dr["PrimaryAddrLine5"].ToString();
                            }
                        }

                        // Latitude is held as text with a 1000-character cap and is not parsed as
                        // a number.
                        if (dt.Columns.Contains("PrimaryAddrLat") && dr["PrimaryAddrLat"].ToString() != String.Empty)
                        {
                            if (dr["PrimaryAddrLat"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrLat (" + dr["PrimaryAddrLat"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        billAddr.BillAddrLat = dr["PrimaryAddrLat"].ToString().Substring(0, 1000);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAddr.BillAddrLat = dr["PrimaryAddrLat"].ToString();
                                    }

                                }
                                else
                                {
                                    billAddr.BillAddrLat = dr["PrimaryAddrLat"].ToString();
                                }
                            }
                            else
                            {
                                billAddr.BillAddrLat = dr["PrimaryAddrLat"].ToString();
                            }
                        }

                        // Longitude is held as text with a 1000-character cap, like latitude.
                        if (dt.Columns.Contains("PrimaryAddrLong") && dr["PrimaryAddrLong"].ToString() != String.Empty)
                        {
                            if (dr["PrimaryAddrLong"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PrimaryAddrLong (" + dr["PrimaryAddrLong"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        billAddr.BillAddrLong = dr["PrimaryAddrLong"].ToString().Substring(0, 1000);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billAddr.BillAddrLong = dr["PrimaryAddrLong"].ToString();
                                    }

                                }
                                else
                                {
                                    billAddr.BillAddrLong = dr["PrimaryAddrLong"].ToString();
                                }
                            }
                            else
                            {
                                billAddr.BillAddrLong = dr["PrimaryAddrLong"].ToString();
                            }
                        }

                        // Attaches the address only when any of its twelve fields was set, so rows
                        // without address data carry no address entry.
                        if (billAddr.BillLine1 != null || billAddr.BillLine2 != null || billAddr.BillLine3 != null || billAddr.BillLine4 != null || billAddr.BillLine5 != null || billAddr.BillCity != null || billAddr.BillCountry != null || billAddr.BillCountrySubDivisionCode != null || billAddr.BillNote != null || billAddr.BillAddrLat != null || billAddr.BillAddrLong != null || billAddr.BillPostalCode != null)
                        {
                            empEntry.PrimaryAddr.Add(billAddr);
                        }
                        #endregion

                        #region Phone Number Validations

                        // A single phone object shared by the primary phone and mobile lists, as
                        // on the number path.
                        OnlineEntities.TelephoneNumber telePhoneNumber = new OnlineEntities.TelephoneNumber();

                        // The primary phone is capped at 21 characters. Ignore keeps the first 21.
                        if (dt.Columns.Contains("PrimaryPhone") && dr["PrimaryPhone"].ToString() != String.Empty)
                        {
                            if (dr["PrimaryPhone"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PrimaryPhone (" + dr["PrimaryPhone"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        telePhoneNumber.PrimaryPhone = dr["PrimaryPhone"].ToString().Substring(0, 21);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        telePhoneNumber.PrimaryPhone = dr["PrimaryPhone"].ToString();
                                    }

                                }
                                else
                                {
                                    telePhoneNumber.PrimaryPhone = dr["PrimaryPhone"].ToString();
                                }
                            }
                            else
                            {
                                telePhoneNumber.PrimaryPhone = dr["PrimaryPhone"].ToString();
                            }
                        }

                        // Mobile is capped at 21 characters and is stored on the same object as
                        // the primary phone.
                        if (dt.Columns.Contains("Mobile") && dr["Mobile"].ToString() != String.Empty)
                        {
                            if (dr["Mobile"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Mobile (" + dr["Mobile"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        telePhoneNumber.Mobile = dr["Mobile"].ToString().Substring(0, 21);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        telePhoneNumber.Mobile = dr["Mobile"].ToString();
                                    }

                                }
                                else
                                {
                                    telePhoneNumber.Mobile = dr["Mobile"].ToString();
                                }
                            }
                            else
                            {
                                telePhoneNumber.Mobile = dr["Mobile"].ToString();
                            }
                        }

                        // Added only when a primary number exists. The object may also carry the
                        // mobile number.
                        if (telePhoneNumber.PrimaryPhone != null)
                        {
                            empEntry.PrimaryPhone.Add(telePhoneNumber);
                        }
                        // When both numbers exist, the same object appears in both the
                        // PrimaryPhone and Mobile lists.
                        if (telePhoneNumber.Mobile != null)
                        {
                            empEntry.Mobile.Add(telePhoneNumber);
                        }
                        #endregion

                        // A new email holder for each row. It is attached only if an address is
                        // read into it.
                        OnlineEntities.EmailAddressEmployee emp = new OnlineEntities.EmailAddressEmployee();

                        if (dt.Columns.Contains("EmailAddress") && dr["EmailAddress"].ToString() != String.Empty)
                        {
                            // The email address is capped at 100 characters. Ignore keeps the first
                            // 100.
                            if (dr["EmailAddress"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EmailAddress (" + dr["EmailAddress"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        emp.EmailAddress = dr["EmailAddress"].ToString().Substring(0, 100);
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        emp.EmailAddress = dr["EmailAddress"].ToString();
                                    }
                                }
                                else
                                {
                                    emp.EmailAddress = dr["EmailAddress"].ToString();
                                }
                            }
                            else
                            {
                                emp.EmailAddress = dr["EmailAddress"].ToString();
                            }
                        }



                        // Rows without an email value add nothing to PrimaryEmailAddr.
                        if (emp.EmailAddress != null)
                        {
                            empEntry.PrimaryEmailAddr.Add(emp);
                        }

                        // BillRate must be a decimal in the current culture. Otherwise the user is
                        // asked, or after an Abort the text is stored unchanged.
                        if (dt.Columns.Contains("BillRate") && dr["BillRate"].ToString() != String.Empty)
                        {
                            decimal result = 0;
                            // Culture-dependent: under a culture that uses a comma as the decimal
                            // separator, "12,5" parses, while "12.5" may be read differently or
                            // rejected.
                            if (!decimal.TryParse(dr["BillRate"].ToString(), out result))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult resultUI = CommonUtilities.ShowMessage("This BillRate (" + dr["BillRate"].ToString() + ") is not valid for quickbooks.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(resultUI) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(resultUI) == "No")
                                        return null;
                                    else if (Convert.ToString(resultUI) == "Ignore")
                                        empEntry.BillRate = dr["BillRate"].ToString();
                                    else if (Convert.ToString(resultUI) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empEntry.BillRate = dr["BillRate"].ToString();
                                    }

                                }
                                else
                                {
                                    empEntry.BillRate = dr["BillRate"].ToString();
                                }
                            }
                            else
                            {
                                // Padded to eight integer digits and six decimals through double,
                                // so "7" becomes "00000007.000000".
                                empEntry.BillRate = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["BillRate"].ToString()));
                            }
                        }

                        // Added unconditionally on this path once no dialog cancelled the row. No
                        // duplicate check is made without a number column.
                        onlineEmployeeEntryCollections.Add(empEntry);
                        #endregion

                    }

                    #endregion
                }
                else
                {
                    // Cancellation at the start of a row discards every employee built so far. The
                    // caller receives null, the same result as a No answer.
                    return null;
                }
            }
            // Returned once every row has been handled. It can be empty when every row was blank,
            // cancelled, or a duplicate of a number already seen.
            return onlineEmployeeEntryCollections;
        }
    }
}
