/*
 * Turns the rows of a DataTable into an XeroEmployeesEntryCollection of employee entries, each
 * with address, bank account, pay template earnings and super lines, and opening balances, while
 * driving the importer form's BackgroundWorker progress. ImportEmployeesData makes one pass over
 * the rows to build entries, then a second pass that only pauses and reports progress. The first
 * row seen for a FirstName and LastName pair builds a full entry. Later rows that the lookup
 * matches to that entry only add bank, earnings, super and opening-balance data to it. Over-long
 * text, unreadable dates and invalid flags raise a dialog whose answer skips the row, ends the
 * import with null, truncates, or keeps the value; answering Abort sets the shared isIgnoreAll
 * flag so later checks stop asking.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Builds employee entries from imported rows. Its two public flags are its only instance
    /// state, and ImportEmployeesData clears both when an import begins, so an ignore-all choice
    /// never carries from one import into the next.
    /// </summary>
    class ImportXeroEmployeesClass
    {
        /// <summary>
        /// Shared instance handed out by GetInstance. It stays null until the first call creates
        /// it, and the same object is reused by every later call in the process.
        /// </summary>
        private static ImportXeroEmployeesClass m_ImportXeroEmployeesClass;
        /// <summary>
        /// Becomes true when the user answers Abort to any dialog during ImportEmployeesData. While
        /// it is true, over-long text is kept whole without a dialog, invalid true/false text falls
        /// back to false silently, and an unparseable date leaves its field unassigned. It stays
        /// true for the rest of that import, across rows and across both the new-entry and
        /// repeat-row branches.
        /// </summary>
        public bool isIgnoreAll = false;
        public bool isQuit = false;

        /// <summary>
        /// Public, so callers can also build their own instance instead of going through
        /// GetInstance; each instance then keeps its own pair of flags.
        /// </summary>
        public ImportXeroEmployeesClass()
        {
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards, so flags
        /// read through GetInstance reflect the most recent import run on it.
        /// </summary>
        public static ImportXeroEmployeesClass GetInstance()
        {
            if (m_ImportXeroEmployeesClass == null)
            {
                m_ImportXeroEmployeesClass = new ImportXeroEmployeesClass();
            }
            return m_ImportXeroEmployeesClass;
        }


        /// <summary>
        /// Converts every row of dt into employee entries and returns them. It returns null if the
        /// user answers No in any dialog, or if the importer's background worker has a cancellation
        /// pending when a row is reached. Rows are grouped by FirstName plus LastName: a new name
        /// builds a complete entry, and a repeat row only appends bank account, earnings, super and
        /// opening-balance data. Exceptions from decimal or boolean conversion are not caught and
        /// leave the method. The attribute tells the JIT not to optimise this method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public XeroEmployeesEntryCollection ImportEmployeesData(DataTable dt, ref string logDirectory)
        {
            // Created fresh for each call, so FindEmployeeEntry only sees entries produced earlier
            // in this same import; nothing from a previous import is merged into the result.
            XeroEmployeesEntryCollection XeroEmployeesEntryCollections = new XeroEmployeesEntryCollection();
            // Both flags are reset here so an Abort chosen during a previous import does not
            // suppress the dialogs of this one.
            isIgnoreAll = false;
            isQuit = false;
            // cnt numbers rows in the building pass and sno numbers them in the later
            // progress-only pass. Both start at 1 so that the last row reports exactly 100
            // percent.
            int cnt = 1;
            int sno = 1;
            // dtTime through dtTime3 receive the parsed DateOfBirth, StartDate, EndDate and
            // OpeningBalancesDate in turn. Each is overwritten on every row that has a readable
            // value, and only its value at the moment of assignment is stored on an entry.
            DateTime dtTime = new DateTime();
            DateTime dtTime1 = new DateTime();
            DateTime dtTime2 = new DateTime();
            DateTime dtTime3 = new DateTime();
            // msg carries the cleaned date text from parsing to the error dialog. Every date block
            // overwrites it before use, so a dialog never shows text from another date field.
            string msg = string.Empty;
            string filePath = string.Empty;
            // The 24 patterns are tried in array order and the first match wins: day-first with
            // dashes or slashes, then month-first, then year-first. Because day-first comes first,
            // 03/04/2020 is read as 3 April 2020, while 12/25/2020 fails every day-first pattern
            // (there is no month 25) and is read month-first as 25 December 2020. Parsing uses the
            // invariant culture, where the slash in a pattern matches a literal slash. No pattern
            // has a time part, so any time must be cut off before parsing.
            string[] formats = { "d-M-yyyy", "d/M/yyyy", "d-MM-yyyy", "d/MM/yyyy", "dd-M-yyyy", "dd/M/yyyy", "dd-MM-yyyy", "dd/MM/yyyy",
                                    "M-d-yyyy", "M/d/yyyy", "MM-d-yyyy", "MM/d/yyyy", "M-dd-yyyy", "M/dd/yyyy", "MM-dd-yyyy", "MM/dd/yyyy",
                                    "yyyy-M-d", "yyyy/M/d", "yyyy-MM-d", "yyyy/MM/d", "yyyy-M-dd", "yyyy/M/dd", "yyyy-MM-dd", "yyyy/MM/dd"};

            // Reads the background worker owned by the form registered in Application.OpenForms as
            // TransactionImporter. That form must be open while the import runs: if the lookup
            // finds nothing, the cast yields null and the next member access throws. The worker
            // supplies both the cancellation check and the progress reporting used by the two
            // passes below.
            BackgroundWorker backgroundWorkerProcessLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            // First pass: builds or extends one entry per row. A row ends in one of three ways:
            // its branch runs to the end, a dialog's Cancel continues to the next row, or a
            // dialog's No or a pending cancellation returns null.
            foreach (DataRow drow in dt.Rows)
            {
                // Checked once per row before any work, so a cancellation requested mid-row takes
                // effect at the start of the next row. At that point the whole collection is
                // discarded by the return null in the else branch.
                if (!backgroundWorkerProcessLoader.CancellationPending)
                {
                    // Adds a fixed 100 ms pause per row, so 50 rows spend at least 5 seconds
                    // sleeping in this pass and another 5 seconds in the second pass.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Percent done, using integer division on the 1-based row number: row 3 of
                        // 8 gives 300 / 8 = 37, and row 8 of 8 gives 100. Any exception from
                        // ReportProgress, such as the worker not being set to report progress, is
                        // swallowed so that the import goes on without updates.
                        backgroundWorkerProcessLoader.ReportProgress((cnt * 100) / dt.Rows.Count);
                    }
                    catch (Exception)
                    { }
                    // Publishes a text counter like 3 of 8 records through the shared
                    // CommonUtilities instance. This happens before the row is tested for being
                    // blank.
                    CommonUtilities.GetInstance().ValidateRowCount = cnt + " of " + dt.Rows.Count + " records";
                    // Incremented before the blank-row test, so skipped rows still advance the
                    // progress count and the counter text.
                    cnt++;
                    try
                    {
                        // count tallies the DBNull cells in this row, and isEmpty ends true only
                        // if the last column left it true.
                        int count = 0;
                        bool isEmpty = false;

                        // Marks the row empty only when every column is DBNull. isEmpty is reset
                        // to false after each null cell until the count reaches the column total.
                        // With 4 columns all null, the fourth null leaves isEmpty true and count
                        // at 4. A single non-null cell anywhere keeps count below the total. Empty
                        // strings are not DBNull, so they count as content. A table with no
                        // columns never sets isEmpty, so none of its rows is skipped here.
                        for (int index = 0; index < dt.Columns.Count; index++)
                        {
                            isEmpty = drow.IsNull(dt.Columns[index]);
                            if (isEmpty)
                            {
                                count++;
                                if (count != dt.Columns.Count)
                                {
                                    isEmpty = false;
                                }
                            }
                        }
                        // Skips a row whose cells are all DBNull without creating or touching any
                        // entry. If the test itself throws, the surrounding catch lets the row
                        // through to normal processing.
                        if (isEmpty && count == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch
                    {
                    }
                    var XeroEmployeesEntry = new XeroEmployeesEntry();
                    // The lookup is given the raw, untrimmed and untruncated FirstName and
                    // LastName text of the row, and DBNull cells arrive as empty strings. Both
                    // columns must exist in dt, because DataRow's indexer throws for an unknown
                    // column name.
                    XeroEmployeesEntry = XeroEmployeesEntryCollections.FindEmployeeEntry(drow["FirstName"].ToString(), drow["LastName"].ToString());
                    // No entry was found for this name, so a complete entry is built from every
                    // mapped column and added to the collection at the end of this branch. A
                    // Cancel anywhere before that Add drops the whole row, including any address,
                    // bank or pay data gathered for it, because nothing has reached the collection
                    // yet.
                    if (XeroEmployeesEntry == null)
                    {
                        // Starts a fresh entry whose fields stay unset for any column that is
                        // missing from dt or empty in this row.
                        XeroEmployeesEntry = new XeroEmployeesEntry();
                        #region Basic Details

                        // Each text column follows the same pattern. It is read only if the column
                        // exists and the cell is non-empty. A value within the limit is copied as
                        // is, and a longer one opens a dialog unless ignore-all is on. The
                        // FirstName limit is 35 characters, so a name of exactly 35 goes straight
                        // through.
                        if (dt.Columns.Contains("FirstName") && drow["FirstName"].ToString() != string.Empty)
                        {
                            if (drow["FirstName"].ToString().Length > 35)
                            {
                                if (!isIgnoreAll)
                                {
                                    // The dialog's DialogResult decides the outcome: Cancel skips
                                    // the row, No abandons the import, Ignore truncates, and Abort
                                    // keeps the full text and turns on ignore-all. Any other
                                    // result leaves FirstName unset and the row carries on.
                                    DialogResult result = CommonUtilities.ShowMessage("This FirstName ( " + drow["FirstName"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    // The comparison uses the enum name text of the DialogResult.
                                    // The continue jumps to the next DataRow of the outer foreach,
                                    // so the partly built entry is discarded.
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        // Returning null throws away every entry gathered so far
                                        // in this call, and the second progress pass never runs.
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        // Ignore keeps the first 35 characters, so a 40-character
                                        // first name loses its last 5.
                                        XeroEmployeesEntry.FirstName = drow["FirstName"].ToString().Substring(0, 35);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        // Abort stores the value untruncated and switches off
                                        // every later length, date and flag dialog for the rest of
                                        // this import, not just for FirstName.
                                        isIgnoreAll = true;
                                        XeroEmployeesEntry.FirstName = drow["FirstName"].ToString();
                                    }
                                }
                                else
                                {
                                    // Reached only after an earlier Abort turned on ignore-all:
                                    // the over-long name is kept whole and no dialog appears.
                                    XeroEmployeesEntry.FirstName = drow["FirstName"].ToString();
                                }
                            }
                            else
                            {
                                // Within the limit, the value is copied exactly as read, without
                                // trimming.
                                XeroEmployeesEntry.FirstName = drow["FirstName"].ToString();
                            }

                        }
                        // LastName has the same 35-character limit as FirstName. FirstName is
                        // handled first, so a Cancel here also discards the FirstName already set
                        // on the entry, and an Abort chosen for FirstName on this row already
                        // suppresses this dialog.
                        if (dt.Columns.Contains("LastName") && drow["LastName"].ToString() != string.Empty)
                        {

                            if (drow["LastName"].ToString().Length > 35)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This LastName ( " + drow["LastName"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        // Cancel on the last name skips the row; because the entry
                                        // is not yet in the collection, a later row with the same
                                        // names will start a new entry rather than extend one.
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        // Ignore cuts a 36-character last name down to its first
                                        // 35 characters.
                                        XeroEmployeesEntry.LastName = drow["LastName"].ToString().Substring(0, 35);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        XeroEmployeesEntry.LastName = drow["LastName"].ToString();
                                    }
                                }
                                else
                                {
                                    // Under ignore-all an over-long LastName is stored whole,
                                    // exactly as in the FirstName block.
                                    XeroEmployeesEntry.LastName = drow["LastName"].ToString();
                                }
                            }
                            else
                            {
                                XeroEmployeesEntry.LastName = drow["LastName"].ToString();
                            }

                        }
                        // MiddleNames shares the 35-character limit. The column is optional: when
                        // it is absent or blank, MiddleNames stays unset rather than being set to
                        // an empty string.
                        if (dt.Columns.Contains("MiddleNames") && drow["MiddleNames"].ToString() != string.Empty)
                        {

                            if (drow["MiddleNames"].ToString().Length > 35)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This MiddleNames ( " + drow["MiddleNames"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Truncation counts UTF-16 code units, so a 36-character
                                        // value becomes 35 however many bytes it would take when
                                        // encoded.
                                        XeroEmployeesEntry.MiddleNames = drow["MiddleNames"].ToString().Substring(0, 35);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        XeroEmployeesEntry.MiddleNames = drow["MiddleNames"].ToString();
                                    }
                                }
                                else
                                {
                                    XeroEmployeesEntry.MiddleNames = drow["MiddleNames"].ToString();
                                }
                            }
                            else
                            {
                                XeroEmployeesEntry.MiddleNames = drow["MiddleNames"].ToString();
                            }
                        }
                        // Title is limited to 10 characters. An 11-character title, for example,
                        // goes to the dialog, and Ignore keeps only its first 10.
                        if (dt.Columns.Contains("Title") && drow["Title"].ToString() != string.Empty)
                        {

                            if (drow["Title"].ToString().Length > 10)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Title ( " + drow["Title"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Ignore keeps the first 10 characters of the title and
                                        // drops the rest.
                                        XeroEmployeesEntry.Title = drow["Title"].ToString().Substring(0, 10);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        XeroEmployeesEntry.Title = drow["Title"].ToString();
                                    }
                                }
                                else
                                {
                                    XeroEmployeesEntry.Title = drow["Title"].ToString();
                                }
                            }
                            else
                            {
                                XeroEmployeesEntry.Title = drow["Title"].ToString();
                            }
                        }
                        // Status has no length check. The text is matched case-insensitively
                        // against the EmployeesStatus member names, and on a match the member's
                        // own name is stored in upper case, so any mix of letter cases in the
                        // sheet becomes one form. Enum.Parse also accepts numeric text, which
                        // becomes that number's member name if one exists, or the digits
                        // otherwise.
                        if (dt.Columns.Contains("Status") && drow["Status"].ToString() != string.Empty)
                        {
                            try
                            {
                                // Enum.Parse throws on text that names no member; the catch below
                                // turns that into a plain pass-through.
                                string statusname = Convert.ToString((EmployeesStatus)Enum.Parse(typeof(EmployeesStatus), (drow["Status"]).ToString(), true));
                                XeroEmployeesEntry.Status = statusname.ToUpper();
                            }
                            catch
                            {
                                // Unrecognised status text is stored exactly as read, without
                                // upper-casing and without a dialog.
                                XeroEmployeesEntry.Status = drow["Status"].ToString();
                            }
                        }
                        // Email may be up to 100 characters. Only the length is checked here, not
                        // the address format.
                        if (dt.Columns.Contains("Email") && drow["Email"].ToString() != string.Empty)
                        {

                            if (drow["Email"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Email ( " + drow["Email"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        // Cancel on the email skips the row, which discards the
                                        // names, title and status already set on this entry.
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        // Ignore cuts a 120-character email address to its first
                                        // 100 characters.
                                        XeroEmployeesEntry.Email = drow["Email"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        XeroEmployeesEntry.Email = drow["Email"].ToString();
                                    }
                                }
                                else
                                {
                                    XeroEmployeesEntry.Email = drow["Email"].ToString();
                                }
                            }
                            else
                            {
                                XeroEmployeesEntry.Email = drow["Email"].ToString();
                            }
                        }
                        #endregion
                        // The date block runs only when the column exists. An empty cell, or the
                        // literal text <None>, leaves DateOfBirth unset.
                        if (dt.Columns.Contains("DateOfBirth"))
                        {
                            if (drow["DateOfBirth"].ToString() != "<None>" && drow["DateOfBirth"].ToString() != string.Empty)
                            {
                                // When the cell holds a DateTime rather than text, ToString
                                // formats it with the current culture, and that text must still
                                // match one of the patterns.
                                msg = (drow["DateOfBirth"].ToString());
                                msg = msg.Trim();
                                // Keeps only the text before the first space, dropping a time
                                // part: 15/03/1990 00:00:00 becomes 15/03/1990.
                                if (msg.Contains(" "))
                                {
                                    int pFrom = msg.IndexOf(" ");
                                    msg = msg.Substring(0, pFrom);
                                }
                                DateTime dttime = new DateTime();

                                bool isValidDate = false;
                                // Tries each pattern until one succeeds. With 15/03/1990, the dash
                                // pattern d-M-yyyy fails and the next one, d/M/yyyy, matches,
                                // giving 15 March 1990.
                                for (int fmt = 0; fmt < formats.Length; fmt++)
                                {
                                    isValidDate = DateTime.TryParseExact(msg, formats[fmt], CultureInfo.InvariantCulture, DateTimeStyles.None, out dttime);
                                    if (isValidDate)
                                    {
                                        break;
                                    }
                                }
                                if (isValidDate)
                                {
                                    // Rebuilds the value from year, month and day, so only the
                                    // calendar date is stored, with a zero time part.
                                    dtTime = new DateTime(dttime.Year, dttime.Month, dttime.Day);
                                    XeroEmployeesEntry.DateOfBirth = dtTime;
                                }
                                else
                                {
                                    // Fallback used by Ignore and Abort: today's date on the
                                    // machine running the import.
                                    DateTime date = System.DateTime.Today;
                                    // With ignore-all already on there is no else branch, so an
                                    // unparseable date neither opens a dialog nor receives today's
                                    // date; DateOfBirth stays unset.
                                    if (!isIgnoreAll)
                                    {
                                        // The text shown is the trimmed, space-cut value that
                                        // failed to parse, not the raw cell.
                                        DialogResult result = CommonUtilities.ShowMessage("This DateOfBirth (" + msg + ") is not valid for this mapping. Please Enter Date in format of (yyyy-MM-dd'T'HH':'mm':'ss). If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                            // Ignore keeps the row but records today's date in
                                            // place of the unreadable birth date.
                                            XeroEmployeesEntry.DateOfBirth = date;
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            // Abort also records today's date and additionally
                                            // turns on ignore-all for the rest of the import.
                                            isIgnoreAll = true;
                                            XeroEmployeesEntry.DateOfBirth = date;
                                        }
                                    }
                                }
                            }
                        }
                        // JobTitle may be up to 100 characters and is taken as free text.
                        if (dt.Columns.Contains("JobTitle") && drow["JobTitle"].ToString() != string.Empty)
                        {

                            if (drow["JobTitle"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This JobTitle ( " + drow["JobTitle"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Ignore keeps the first 100 characters of the job title.
                                        XeroEmployeesEntry.JobTitle = drow["JobTitle"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        XeroEmployeesEntry.JobTitle = drow["JobTitle"].ToString();
                                    }
                                }
                                else
                                {
                                    XeroEmployeesEntry.JobTitle = drow["JobTitle"].ToString();
                                }
                            }
                            else
                            {
                                XeroEmployeesEntry.JobTitle = drow["JobTitle"].ToString();
                            }
                        }
                        // Gender follows the Status pattern, against EmployeesGender: a
                        // case-insensitive member match is stored as the upper-cased member name,
                        // and anything else is stored verbatim with no dialog.
                        if (dt.Columns.Contains("Gender") && drow["Gender"].ToString() != string.Empty)
                        {
                            try
                            {
                                string statusname = Convert.ToString((EmployeesGender)Enum.Parse(typeof(EmployeesGender), (drow["Gender"]).ToString(), true));
                                XeroEmployeesEntry.Gender = statusname.ToUpper();
                            }
                            catch
                            {
                                XeroEmployeesEntry.Gender = drow["Gender"].ToString();
                            }
                        }

                        #region Address


                        // Address parts are collected into one Addresses object per row. It is
                        // attached to the entry only if at least one part was set, so a row with
                        // no address data adds no address.
                        var AddrData = new Addresses();
                        // AddressLine1 allows up to 50 characters.
                        if (dt.Columns.Contains("AddressLine1") && drow["AddressLine1"].ToString() != string.Empty)
                        {

                            if (drow["AddressLine1"].ToString().Length > 50)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This AddressLine1 (" + drow["AddressLine1"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        // Cancel on an address line skips the row; the address
                                        // object and everything set so far on the entry are
                                        // dropped together.
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        // Ignore on a 60-character address line keeps its first 50
                                        // characters.
                                        AddrData.Addr1 = drow["AddressLine1"].ToString().Substring(0, 50);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        AddrData.Addr1 = drow["AddressLine1"].ToString();
                                    }
                                }
                                else
                                {
                                    AddrData.Addr1 = drow["AddressLine1"].ToString();
                                }
                            }
                            else
                            {
                                AddrData.Addr1 = drow["AddressLine1"].ToString();
                            }

                        }
                        // AddressLine2 uses the same 50-character limit as AddressLine1 and is
                        // checked independently of it, so each line can open its own dialog.
                        if (dt.Columns.Contains("AddressLine2") && drow["AddressLine2"].ToString() != string.Empty)
                        {

                            if (drow["AddressLine2"].ToString().Length > 50)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This AddressLine2 (" + drow["AddressLine2"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        AddrData.Addr2 = drow["AddressLine2"].ToString().Substring(0, 50);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        AddrData.Addr2 = drow["AddressLine2"].ToString();
                                    }
                                }
                                else
                                {
                                    AddrData.Addr2 = drow["AddressLine2"].ToString();
                                }
                            }
                            else
                            {
                                AddrData.Addr2 = drow["AddressLine2"].ToString();
                            }

                        }
                        // City allows up to 30 characters.
                        if (dt.Columns.Contains("City") && drow["City"].ToString() != string.Empty)
                        {

                            if (drow["City"].ToString().Length > 30)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This City (" + drow["City"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Ignore cuts a 35-character city name to its first 30
                                        // characters.
                                        AddrData.City = drow["City"].ToString().Substring(0, 30);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        AddrData.City = drow["City"].ToString();
                                    }
                                }
                                else
                                {
                                    AddrData.City = drow["City"].ToString();
                                }
                            }
                            else
                            {
                                AddrData.City = drow["City"].ToString();
                            }

                        }
                        // Region is normalised against EmployeesState, as Status and Gender are: a
                        // member match becomes its upper-case name, other text is kept as typed,
                        // and there is no length check.
                        if (dt.Columns.Contains("Region") && drow["Region"].ToString() != string.Empty)
                        {
                            try
                            {
                                string statusname = Convert.ToString((EmployeesState)Enum.Parse(typeof(EmployeesState), (drow["Region"]).ToString(), true));
                                AddrData.Region = statusname.ToUpper();
                            }
                            catch
                            {
                                AddrData.Region = drow["Region"].ToString();
                            }

                        }
                        // Postal codes over 4 characters are flagged: 2000 passes, while 20001
                        // opens the dialog, and Ignore turns it into 2000.
                        if (dt.Columns.Contains("PostalCode") && drow["PostalCode"].ToString() != string.Empty)
                        {

                            if (drow["PostalCode"].ToString().Length > 4)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This  PostalCode (" + drow["PostalCode"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        AddrData.PostalCode = drow["PostalCode"].ToString().Substring(0, 4);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        AddrData.PostalCode = drow["PostalCode"].ToString();
                                    }
                                }
                                else
                                {
                                    AddrData.PostalCode = drow["PostalCode"].ToString();
                                }
                            }
                            else
                            {
                                AddrData.PostalCode = drow["PostalCode"].ToString();
                            }
                        }
                        // Country allows up to 31 characters.
                        if (dt.Columns.Contains("Country") && drow["Country"].ToString() != string.Empty)
                        {
                            if (drow["Country"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Country (" + drow["Country"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Ignore keeps the first 31 characters of the country
                                        // text.
                                        AddrData.Country = drow["Country"].ToString().Substring(0, 31);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        AddrData.Country = drow["Country"].ToString();
                                    }
                                }
                                else
                                {
                                    AddrData.Country = drow["Country"].ToString();
                                }
                            }
                            else
                            {
                                AddrData.Country = drow["Country"].ToString();
                            }
                        }
                        // Each part is tested for null rather than for empty. Parts are only
                        // assigned from non-empty cells, so null here means the column was
                        // missing, the cell was blank, or a dialog result left it unset.
                        if (AddrData.Addr1 != null || AddrData.Addr2 != null || AddrData.City != null || AddrData.Region != null || AddrData.PostalCode != null || AddrData.Country != null)
                        {
                            // One address at most is added per new entry. Repeat rows for the same
                            // name never read address columns.
                            XeroEmployeesEntry.Addresses.Add(AddrData);
                        }

                        #endregion

                        // Phone allows up to 50 characters and is stored as text, with no digit or
                        // format check.
                        if (dt.Columns.Contains("Phone") && drow["Phone"].ToString() != string.Empty)
                        {

                            if (drow["Phone"].ToString().Length > 50)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Phone ( " + drow["Phone"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        // Ignore keeps the first 50 characters of the phone text.
                                        XeroEmployeesEntry.Phone = drow["Phone"].ToString().Substring(0, 50);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        XeroEmployeesEntry.Phone = drow["Phone"].ToString();
                                    }
                                }
                                else
                                {
                                    XeroEmployeesEntry.Phone = drow["Phone"].ToString();
                                }
                            }
                            else
                            {
                                XeroEmployeesEntry.Phone = drow["Phone"].ToString();
                            }
                        }
                        // Mobile has the same 50-character limit as Phone and is checked
                        // separately, so one row can raise two phone dialogs.
                        if (dt.Columns.Contains("Mobile") && drow["Mobile"].ToString() != string.Empty)
                        {

                            if (drow["Mobile"].ToString().Length > 50)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Mobile ( " + drow["Mobile"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        XeroEmployeesEntry.Mobile = drow["Mobile"].ToString().Substring(0, 50);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        XeroEmployeesEntry.Mobile = drow["Mobile"].ToString();
                                    }
                                }
                                else
                                {
                                    XeroEmployeesEntry.Mobile = drow["Mobile"].ToString();
                                }
                            }
                            else
                            {
                                XeroEmployeesEntry.Mobile = drow["Mobile"].ToString();
                            }
                        }
                        #region Employee Group Details
                        // StartDate uses the same pattern list as DateOfBirth. For example,
                        // 2021-07-01 fails every day-first and month-first pattern, then matches
                        // yyyy-M-d and gives 1 July 2021.
                        if (dt.Columns.Contains("StartDate"))
                        {
                            if (drow["StartDate"].ToString() != "<None>" && drow["StartDate"].ToString() != string.Empty)
                            {
                                // msg is cleared before use so that text from the previous date
                                // field cannot appear in this field's dialog.
                                msg = string.Empty;
                                msg = (drow["StartDate"].ToString());
                                msg = msg.Trim();
                                // An ISO-style value such as 2021-07-01T09:00:00 has no space, so
                                // it is not cut, fails every pattern, and leads to the dialog.
                                if (msg.Contains(" "))
                                {
                                    int pFrom = msg.IndexOf(" ");
                                    msg = msg.Substring(0, pFrom);
                                }
                                DateTime dttime = new DateTime();

                                bool isValidDate = false;
                                // The loop stops at the first successful pattern; if none matches,
                                // isValidDate ends false and dttime holds no usable date.
                                for (int fmt = 0; fmt < formats.Length; fmt++)
                                {
                                    isValidDate = DateTime.TryParseExact(msg, formats[fmt], CultureInfo.InvariantCulture, DateTimeStyles.None, out dttime);
                                    if (isValidDate)
                                    {
                                        break;
                                    }
                                }
                                if (isValidDate)
                                {
                                    // Only the date part of the parsed value is kept for
                                    // StartDate.
                                    dtTime1 = new DateTime(dttime.Year, dttime.Month, dttime.Day);
                                    XeroEmployeesEntry.StartDate = dtTime1;
                                }
                                else
                                {
                                    // Today's date replaces an unreadable start date when the user
                                    // chooses Ignore or Abort.
                                    DateTime date = System.DateTime.Today;
                                    // Under ignore-all an unreadable StartDate is left unset, the
                                    // same as an unreadable birth date.
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This StartDate (" + msg + ") is not valid for this mapping. Please Enter Date in format of (yyyy-MM-dd'T'HH':'mm':'ss). If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // Cancel here skips the row, so an entry that had
                                            // valid names and address is dropped because of its
                                            // start date alone.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            XeroEmployeesEntry.StartDate = date;
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            XeroEmployeesEntry.StartDate = date;
                                        }
                                    }
                                }
                            }
                        }

                        #region Summary
                        // PayrollCalendar is taken as text up to 100 characters; it is not looked
                        // up or checked against any list here.
                        if (dt.Columns.Contains("PayrollCalendar") && drow["PayrollCalendar"].ToString() != string.Empty)
                        {

                            if (drow["PayrollCalendar"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PayrollCalendar (" + drow["PayrollCalendar"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Ignore keeps the first 100 characters of the calendar
                                        // name.
                                        XeroEmployeesEntry.PayrollCalendar = drow["PayrollCalendar"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        XeroEmployeesEntry.PayrollCalendar = drow["PayrollCalendar"].ToString();
                                    }
                                }
                                else
                                {
                                    XeroEmployeesEntry.PayrollCalendar = drow["PayrollCalendar"].ToString();
                                }
                            }
                            else
                            {
                                XeroEmployeesEntry.PayrollCalendar = drow["PayrollCalendar"].ToString();
                            }
                        }
                        // EndDate is parsed independently of StartDate; nothing here checks that
                        // it falls after the start date.
                        if (dt.Columns.Contains("EndDate"))
                        {
                            if (drow["EndDate"].ToString() != "<None>" && drow["EndDate"].ToString() != string.Empty)
                            {
                                msg = string.Empty;
                                msg = (drow["EndDate"].ToString());
                                msg = msg.Trim();
                                // Cells such as 31/12/2022 12:00:00 AM are cut at the first space
                                // to 31/12/2022 before matching, which then gives 31 December 2022
                                // through d/M/yyyy.
                                if (msg.Contains(" "))
                                {
                                    int pFrom = msg.IndexOf(" ");
                                    msg = msg.Substring(0, pFrom);
                                }
                                DateTime dttime = new DateTime();

                                bool isValidDate = false;
                                for (int fmt = 0; fmt < formats.Length; fmt++)
                                {
                                    isValidDate = DateTime.TryParseExact(msg, formats[fmt], CultureInfo.InvariantCulture, DateTimeStyles.None, out dttime);
                                    if (isValidDate)
                                    {
                                        break;
                                    }
                                }
                                if (isValidDate)
                                {
                                    dtTime2 = new DateTime(dttime.Year, dttime.Month, dttime.Day);
                                    XeroEmployeesEntry.EndDate = dtTime2;
                                }
                                else
                                {
                                    // Ignore and Abort set an unreadable end date to the day the
                                    // import runs.
                                    DateTime date = System.DateTime.Today;
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This EndDate (" + msg + ") is not valid for this mapping. Please Enter Date in format of (yyyy-MM-dd'T'HH':'mm':'ss). If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                            XeroEmployeesEntry.EndDate = date;
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            XeroEmployeesEntry.EndDate = date;
                                        }
                                    }
                                }
                            }
                        }
                        // Classification is free text up to 100 characters.
                        if (dt.Columns.Contains("Classification") && drow["Classification"].ToString() != string.Empty)
                        {

                            if (drow["Classification"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Classification ( " + drow["Classification"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Ignore keeps the first 100 characters of the
                                        // classification.
                                        XeroEmployeesEntry.Classification = drow["Classification"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        XeroEmployeesEntry.Classification = drow["Classification"].ToString();
                                    }
                                }
                                else
                                {
                                    XeroEmployeesEntry.Classification = drow["Classification"].ToString();
                                }
                            }
                            else
                            {
                                XeroEmployeesEntry.Classification = drow["Classification"].ToString();
                            }
                        }
                        // TwitterUserName is free text up to 100 characters; no leading character
                        // or other format is enforced.
                        if (dt.Columns.Contains("TwitterUserName") && drow["TwitterUserName"].ToString() != string.Empty)
                        {

                            if (drow["TwitterUserName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This TwitterUserName ( " + drow["TwitterUserName"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Ignore keeps the first 100 characters of the user name.
                                        XeroEmployeesEntry.TwitterUserName = drow["TwitterUserName"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        XeroEmployeesEntry.TwitterUserName = drow["TwitterUserName"].ToString();
                                    }
                                }
                                else
                                {
                                    XeroEmployeesEntry.TwitterUserName = drow["TwitterUserName"].ToString();
                                }
                            }
                            else
                            {
                                XeroEmployeesEntry.TwitterUserName = drow["TwitterUserName"].ToString();
                            }
                        }
                        #endregion

                        #region Benefits
                        // Flag columns are read only when present and neither empty nor <None>.
                        // bool.TryParse accepts true or false in any letter case, with surrounding
                        // spaces, and a successful true is stored directly.
                        if (dt.Columns.Contains("IsAuthorisedToApproveLeave"))
                        {
                            if (drow["IsAuthorisedToApproveLeave"].ToString() != "<None>" && drow["IsAuthorisedToApproveLeave"].ToString() != string.Empty)
                            {
                                bool isboolean = false;
                                // isboolean ends false both when the text is false and when it is
                                // not a boolean at all; the else branch below tells these apart.
                                bool.TryParse(drow["IsAuthorisedToApproveLeave"].ToString(), out isboolean);
                                if (isboolean)
                                {
                                    XeroEmployeesEntry.IsAuthorisedToApproveLeave = (Convert.ToBoolean(drow["IsAuthorisedToApproveLeave"].ToString().ToLower()));
                                }
                                else
                                {
                                    string isValid = string.Empty;
                                    // In this branch only the exact words true or false, in any
                                    // letter case, count as valid; text like yes, 1 or Y falls
                                    // through to the invalid branch.
                                    if (drow["IsAuthorisedToApproveLeave"].ToString().ToLower() == "true")
                                    {
                                        XeroEmployeesEntry.IsAuthorisedToApproveLeave = Convert.ToBoolean(drow["IsAuthorisedToApproveLeave"].ToString().ToLower());
                                    }
                                    else if (drow["IsAuthorisedToApproveLeave"].ToString().ToLower() == "false")
                                    {
                                        XeroEmployeesEntry.IsAuthorisedToApproveLeave = Convert.ToBoolean(drow["IsAuthorisedToApproveLeave"].ToString().ToLower());
                                    }
                                    else
                                    {
                                        // isValid serves as a marker: any non-empty value means
                                        // the text was not a boolean.
                                        isValid = "invalid";
                                    }
                                    if (isValid != string.Empty)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // An invalid flag asks the user. Ignore and Abort both
                                            // store false, because isboolean is still false from
                                            // the failed parse.
                                            DialogResult result = CommonUtilities.ShowMessage("This IsAuthorisedToApproveLeave (" + drow["IsAuthorisedToApproveLeave"].ToString() + ") is invalid for this mapping. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                // Cancel on an invalid leave flag drops the row and
                                                // everything already collected for it.
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Example: the text Y fails to parse, and Ignore
                                                // records IsAuthorisedToApproveLeave as false.
                                                XeroEmployeesEntry.IsAuthorisedToApproveLeave = isboolean;

                                            }
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                XeroEmployeesEntry.IsAuthorisedToApproveLeave = isboolean;
                                            }
                                        }
                                        else
                                        {
                                            // With ignore-all on, invalid flag text becomes false
                                            // without a dialog, unlike dates, which stay unset.
                                            XeroEmployeesEntry.IsAuthorisedToApproveLeave = isboolean;
                                        }
                                    }
                                }
                            }
                        }
                        // IsAuthorisedToApproveTimesheets is parsed separately from the leave
                        // flag, so one can be valid while the other opens its own dialog.
                        if (dt.Columns.Contains("IsAuthorisedToApproveTimesheets"))
                        {
                            if (drow["IsAuthorisedToApproveTimesheets"].ToString() != "<None>" && drow["IsAuthorisedToApproveTimesheets"].ToString() != string.Empty)
                            {
                                bool isboolean = false;
                                bool.TryParse(drow["IsAuthorisedToApproveTimesheets"].ToString(), out isboolean);
                                if (isboolean)
                                {
                                    XeroEmployeesEntry.IsAuthorisedToApproveTimesheets = (Convert.ToBoolean(drow["IsAuthorisedToApproveTimesheets"].ToString().ToLower()));
                                }
                                else
                                {
                                    string isValid = string.Empty;
                                    if (drow["IsAuthorisedToApproveTimesheets"].ToString().ToLower() == "true")
                                    {
                                        XeroEmployeesEntry.IsAuthorisedToApproveTimesheets = Convert.ToBoolean(drow["IsAuthorisedToApproveTimesheets"].ToString().ToLower());
                                    }
                                    else if (drow["IsAuthorisedToApproveTimesheets"].ToString().ToLower() == "false")
                                    {
                                        XeroEmployeesEntry.IsAuthorisedToApproveTimesheets = Convert.ToBoolean(drow["IsAuthorisedToApproveTimesheets"].ToString().ToLower());
                                    }
                                    else
                                    {
                                        // Marks the timesheet flag text as invalid so the dialog
                                        // below is shown, or false is stored under ignore-all.
                                        isValid = "invalid";
                                    }
                                    if (isValid != string.Empty)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This IsAuthorisedToApproveTimesheets (" + drow["IsAuthorisedToApproveTimesheets"].ToString() + ") is invalid for this mapping. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                                // Ignore keeps the row and sets timesheet approval
                                                // to false.
                                                XeroEmployeesEntry.IsAuthorisedToApproveTimesheets = isboolean;

                                            }
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                XeroEmployeesEntry.IsAuthorisedToApproveTimesheets = isboolean;
                                            }
                                        }
                                        else
                                        {
                                            XeroEmployeesEntry.IsAuthorisedToApproveTimesheets = isboolean;
                                        }
                                    }
                                }
                            }
                        }
                        // EmployeeGroupName is free text up to 100 characters.
                        if (dt.Columns.Contains("EmployeeGroupName") && drow["EmployeeGroupName"].ToString() != string.Empty)
                        {
                            if (drow["EmployeeGroupName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EmployeeGroupName ( " + drow["EmployeeGroupName"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Ignore keeps the first 100 characters of the group name.
                                        XeroEmployeesEntry.EmployeeGroupName = drow["EmployeeGroupName"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        XeroEmployeesEntry.EmployeeGroupName = drow["EmployeeGroupName"].ToString();
                                    }
                                }
                                else
                                {
                                    XeroEmployeesEntry.EmployeeGroupName = drow["EmployeeGroupName"].ToString();
                                }
                            }
                            else
                            {
                                XeroEmployeesEntry.EmployeeGroupName = drow["EmployeeGroupName"].ToString();
                            }
                        }
                        #endregion
                        #region Additional Details
                        // Read from the NationalInsuranceNumber column but stored on the
                        // InsuranceNumber property, with a 100-character limit and no format
                        // check.
                        if (dt.Columns.Contains("NationalInsuranceNumber") && drow["NationalInsuranceNumber"].ToString() != string.Empty)
                        {

                            if (drow["NationalInsuranceNumber"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This NationalInsuranceNumber ( " + drow["NationalInsuranceNumber"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Ignore keeps the first 100 characters of the number
                                        // text.
                                        XeroEmployeesEntry.InsuranceNumber = drow["NationalInsuranceNumber"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        XeroEmployeesEntry.InsuranceNumber = drow["NationalInsuranceNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    XeroEmployeesEntry.InsuranceNumber = drow["NationalInsuranceNumber"].ToString();
                                }
                            }
                            else
                            {
                                XeroEmployeesEntry.InsuranceNumber = drow["NationalInsuranceNumber"].ToString();
                            }

                        }
                        #endregion
                        #endregion
                        #region Bank Accounts
                        // Bank data for the row is gathered into one XeroBankAccounts object.
                        // Statement text is limited to 18 characters.
                        var BankData = new XeroBankAccounts();
                        if (dt.Columns.Contains("BankAccountsStatementText") && drow["BankAccountsStatementText"].ToString() != string.Empty)
                        {

                            if (drow["BankAccountsStatementText"].ToString().Length > 18)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BankAccountsStatementText ( " + drow["BankAccountsStatementText"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        // Cancel on bank data in a new entry drops the row,
                                        // including the names, dates and address already collected
                                        // for it.
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }

                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        // Ignore on 20 characters of statement text keeps the
                                        // first 18.
                                        BankData.StatementText = drow["BankAccountsStatementText"].ToString().Substring(0, 18);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankData.StatementText = drow["BankAccountsStatementText"].ToString();
                                    }
                                }
                                else
                                {
                                    BankData.StatementText = drow["BankAccountsStatementText"].ToString();
                                }
                            }
                            else
                            {
                                BankData.StatementText = drow["BankAccountsStatementText"].ToString();
                            }

                        }
                        // The account name is limited to 32 characters.
                        if (dt.Columns.Contains("BankAccountsName") && drow["BankAccountsName"].ToString() != string.Empty)
                        {

                            if (drow["BankAccountsName"].ToString().Length > 32)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BankAccountsName ( " + drow["BankAccountsName"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Ignore keeps the first 32 characters of the account
                                        // name.
                                        BankData.AccountName = drow["BankAccountsName"].ToString().Substring(0, 32);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankData.AccountName = drow["BankAccountsName"].ToString();
                                    }
                                }
                                else
                                {
                                    BankData.AccountName = drow["BankAccountsName"].ToString();
                                }
                            }
                            else
                            {
                                BankData.AccountName = drow["BankAccountsName"].ToString();
                            }
                        }
                        // BSB is limited to 6 characters. A value typed with a dash, such as
                        // 123-456, is 7 characters long and opens the dialog, where Ignore leaves
                        // 123-45.
                        if (dt.Columns.Contains("BankAccountsBSB") && drow["BankAccountsBSB"].ToString() != string.Empty)
                        {
                            if (drow["BankAccountsBSB"].ToString().Length > 6)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BankAccountsBSB ( " + drow["BankAccountsBSB"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        BankData.BSB = drow["BankAccountsBSB"].ToString().Substring(0, 6);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankData.BSB = drow["BankAccountsBSB"].ToString();
                                    }
                                }
                                else
                                {
                                    BankData.BSB = drow["BankAccountsBSB"].ToString();
                                }
                            }
                            else
                            {
                                BankData.BSB = drow["BankAccountsBSB"].ToString();
                            }
                        }
                        // The account number is limited to 9 characters, counted as text, so
                        // separators and spaces count too.
                        if (dt.Columns.Contains("BankAccountsAccountNumber") && drow["BankAccountsAccountNumber"].ToString() != string.Empty)
                        {

                            if (drow["BankAccountsAccountNumber"].ToString().Length > 9)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BankAccounts AccountNumber ( " + drow["BankAccountsAccountNumber"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Ignore on a 10-character account number keeps the first
                                        // 9 characters.
                                        BankData.AccountNumber = drow["BankAccountsAccountNumber"].ToString().Substring(0, 9);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankData.AccountNumber = drow["BankAccountsAccountNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    BankData.AccountNumber = drow["BankAccountsAccountNumber"].ToString();
                                }
                            }
                            else
                            {
                                BankData.AccountNumber = drow["BankAccountsAccountNumber"].ToString();
                            }
                        }
                        // The remainder flag is converted with Convert.ToBoolean, which accepts
                        // only true or false (any letter case, surrounding spaces allowed). Any
                        // other text throws FormatException, nothing in this method catches it,
                        // and the exception leaves ImportEmployeesData.
                        if (dt.Columns.Contains("BankAccountsRemainder") && drow["BankAccountsRemainder"].ToString() != string.Empty)
                        {
                            if (drow["BankAccountsRemainder"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BankAccountsRemainder ( " + drow["BankAccountsRemainder"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        BankData.Remainder = Convert.ToBoolean(drow["BankAccountsRemainder"].ToString().Substring(0, 100));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankData.Remainder = Convert.ToBoolean(drow["BankAccountsRemainder"].ToString());
                                    }
                                }
                                else
                                {
                                    BankData.Remainder = Convert.ToBoolean(drow["BankAccountsRemainder"].ToString());
                                }
                            }
                            else
                            {
                                // The usual path: short text such as True or false becomes the
                                // Remainder flag.
                                BankData.Remainder = Convert.ToBoolean(drow["BankAccountsRemainder"].ToString());
                            }
                        }
                        // Amount is converted with Convert.ToDecimal using the current culture, so
                        // 1234.56 parses where the decimal separator is a point. Text that is not
                        // a number throws FormatException out of the method. The 16-character
                        // limit counts characters of the text, not digits of the value.
                        if (dt.Columns.Contains("BankAccountsAmount") && drow["BankAccountsAmount"].ToString() != string.Empty && drow["BankAccountsAmount"].ToString() != null)
                        {
                            if (drow["BankAccountsAmount"].ToString().Length > 16)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BankAccountsAmount ( " + drow["BankAccountsAmount"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Ignore parses only the first 16 characters:
                                        // 12345678901234567.89 becomes 1234567890123456.
                                        BankData.Amount = Convert.ToDecimal(drow["BankAccountsAmount"].ToString().Substring(0, 16));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankData.Amount = Convert.ToDecimal(drow["BankAccountsAmount"].ToString());
                                    }
                                }
                                else
                                {
                                    BankData.Amount = Convert.ToDecimal(drow["BankAccountsAmount"].ToString());
                                }
                            }
                            else
                            {
                                BankData.Amount = Convert.ToDecimal(drow["BankAccountsAmount"].ToString());
                            }
                        }
                        // The account is attached when any text field is set, the amount is
                        // non-zero, or Remainder is true. A row whose only bank value is an amount
                        // of 0 adds no account.
                        if (BankData.StatementText != null || BankData.AccountName != null || BankData.Amount != 0 || BankData.BSB != null || BankData.AccountNumber != null || BankData.Remainder)
                        {
                            XeroEmployeesEntry.BankAccounts.Add(BankData);
                        }
                        #endregion
                        // Each new entry gets its own pay template, and later rows for the same
                        // name append to the lists of this same object.
                        XeroEmployeesEntry.XeroPayTemplate = new XeroPayTemplate();
                        #region Pay Template Earnings
                        // The earnings list starts empty and gains at most one line per row.
                        XeroEmployeesEntry.XeroPayTemplate.EarningsLines = new List<EarningsLine>();
                        EarningsLine EarningsData = new EarningsLine();
                        // EarningsRate is taken as text with a 500-character limit.
                        if (dt.Columns.Contains("EarningsRate") && drow["EarningsRate"].ToString() != string.Empty)
                        {

                            if (drow["EarningsRate"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsRate (" + drow["EarningsRate"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        // Ignore keeps the first 500 characters of the rate text.
                                        EarningsData.EarningsRate = drow["EarningsRate"].ToString().Substring(0, 500);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.EarningsRate = drow["EarningsRate"].ToString();
                                    }
                                }
                                else
                                {
                                    EarningsData.EarningsRate = drow["EarningsRate"].ToString();
                                }
                            }
                            else
                            {
                                EarningsData.EarningsRate = drow["EarningsRate"].ToString();
                            }
                        }
                        // EarningsAmount goes through Convert.ToDecimal. A blank cell is skipped
                        // by the empty-text test, while non-numeric text throws rather than
                        // opening a dialog.
                        if (dt.Columns.Contains("EarningsAmount") && drow["EarningsAmount"].ToString() != string.Empty && drow["EarningsAmount"].ToString() != null)
                        {
                            if (drow["EarningsAmount"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsAmount ( " + drow["EarningsAmount"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Ignore converts only the first 500 characters, so the
                                        // converted text must itself be a valid number.
                                        EarningsData.Amount = Convert.ToDecimal(drow["EarningsAmount"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.Amount = Convert.ToDecimal(drow["EarningsAmount"].ToString());
                                    }
                                }
                                else
                                {
                                    EarningsData.Amount = Convert.ToDecimal(drow["EarningsAmount"].ToString());
                                }
                            }
                            else
                            {
                                EarningsData.Amount = Convert.ToDecimal(drow["EarningsAmount"].ToString());
                            }
                        }
                        // Annual salary text like 85000 or 85,000.00 converts directly where the
                        // comma is the group separator. Text with a currency symbol, such as
                        // $85,000, throws FormatException, because no style flags are passed.
                        if (dt.Columns.Contains("EarningsAnnualSalary") && drow["EarningsAnnualSalary"].ToString() != string.Empty && drow["EarningsAnnualSalary"].ToString() != null)
                        {
                            if (drow["EarningsAnnualSalary"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsAnnualSalary ( " + drow["EarningsAnnualSalary"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        EarningsData.AnnualSalary = Convert.ToDecimal(drow["EarningsAnnualSalary"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.AnnualSalary = Convert.ToDecimal(drow["EarningsAnnualSalary"].ToString());
                                    }
                                }
                                else
                                {
                                    EarningsData.AnnualSalary = Convert.ToDecimal(drow["EarningsAnnualSalary"].ToString());
                                }
                            }
                            else
                            {
                                EarningsData.AnnualSalary = Convert.ToDecimal(drow["EarningsAnnualSalary"].ToString());
                            }
                        }
                        // The earnings calculation type is stored as text up to 500 characters; it
                        // is not matched against any list here.
                        if (dt.Columns.Contains("EarningsCalculationType") && drow["EarningsCalculationType"].ToString() != string.Empty)
                        {

                            if (drow["EarningsCalculationType"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsCalculationType (" + drow["EarningsCalculationType"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        // Ignore keeps the first 500 characters of the calculation
                                        // type.
                                        EarningsData.CalculationType = drow["EarningsCalculationType"].ToString().Substring(0, 500);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.CalculationType = drow["EarningsCalculationType"].ToString();
                                    }
                                }
                                else
                                {
                                    EarningsData.CalculationType = drow["EarningsCalculationType"].ToString();
                                }
                            }
                            else
                            {
                                EarningsData.CalculationType = drow["EarningsCalculationType"].ToString();
                            }
                        }
                        // The fixed amount is converted to decimal the same way as the other
                        // numeric earnings columns, with a 500-character text limit.
                        if (dt.Columns.Contains("EarningsFixedAmount") && drow["EarningsFixedAmount"].ToString() != string.Empty && drow["EarningsFixedAmount"].ToString() != null)
                        {
                            if (drow["EarningsFixedAmount"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsFixedAmount ( " + drow["EarningsFixedAmount"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        EarningsData.FixedAmount = Convert.ToDecimal(drow["EarningsFixedAmount"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.FixedAmount = Convert.ToDecimal(drow["EarningsFixedAmount"].ToString());
                                    }
                                }
                                else
                                {
                                    EarningsData.FixedAmount = Convert.ToDecimal(drow["EarningsFixedAmount"].ToString());
                                }
                            }
                            else
                            {
                                EarningsData.FixedAmount = Convert.ToDecimal(drow["EarningsFixedAmount"].ToString());
                            }
                        }
                        // The normal number of units is a decimal, so fractional values such as
                        // 37.5 are kept exactly.
                        if (dt.Columns.Contains("EarningsNormalNumberOfUnits") && drow["EarningsNormalNumberOfUnits"].ToString() != string.Empty && drow["EarningsNormalNumberOfUnits"].ToString() != null)
                        {
                            if (drow["EarningsNormalNumberOfUnits"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsNormalNumberOfUnits ( " + drow["EarningsNormalNumberOfUnits"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        EarningsData.NormalNumberOfUnits = Convert.ToDecimal(drow["EarningsNormalNumberOfUnits"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.NormalNumberOfUnits = Convert.ToDecimal(drow["EarningsNormalNumberOfUnits"].ToString());
                                    }
                                }
                                else
                                {
                                    EarningsData.NormalNumberOfUnits = Convert.ToDecimal(drow["EarningsNormalNumberOfUnits"].ToString());
                                }
                            }
                            else
                            {
                                EarningsData.NormalNumberOfUnits = Convert.ToDecimal(drow["EarningsNormalNumberOfUnits"].ToString());
                            }
                        }
                        // The number of units per pay line is parsed as a decimal under the
                        // current culture.
                        if (dt.Columns.Contains("EarningsNumberOfUnits") && drow["EarningsNumberOfUnits"].ToString() != string.Empty && drow["EarningsNumberOfUnits"].ToString() != null)
                        {
                            if (drow["EarningsNumberOfUnits"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsNumberOfUnits ( " + drow["EarningsNumberOfUnits"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        EarningsData.NumberOfUnits = Convert.ToDecimal(drow["EarningsNumberOfUnits"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.NumberOfUnits = Convert.ToDecimal(drow["EarningsNumberOfUnits"].ToString());
                                    }
                                }
                                else
                                {
                                    EarningsData.NumberOfUnits = Convert.ToDecimal(drow["EarningsNumberOfUnits"].ToString());
                                }
                            }
                            else
                            {
                                EarningsData.NumberOfUnits = Convert.ToDecimal(drow["EarningsNumberOfUnits"].ToString());
                            }
                        }
                        // Units per week is another decimal field; 38 and 38.0 both convert to the
                        // same value.
                        if (dt.Columns.Contains("EarningsNumberOfUnitsPerWeek") && drow["EarningsNumberOfUnitsPerWeek"].ToString() != string.Empty && drow["EarningsNumberOfUnitsPerWeek"].ToString() != null)
                        {
                            if (drow["EarningsNumberOfUnitsPerWeek"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsNumberOfUnitsPerWeek ( " + drow["EarningsNumberOfUnitsPerWeek"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        EarningsData.NumberOfUnitsPerWeek = Convert.ToDecimal(drow["EarningsNumberOfUnitsPerWeek"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.NumberOfUnitsPerWeek = Convert.ToDecimal(drow["EarningsNumberOfUnitsPerWeek"].ToString());
                                    }
                                }
                                else
                                {
                                    EarningsData.NumberOfUnitsPerWeek = Convert.ToDecimal(drow["EarningsNumberOfUnitsPerWeek"].ToString());
                                }
                            }
                            else
                            {
                                EarningsData.NumberOfUnitsPerWeek = Convert.ToDecimal(drow["EarningsNumberOfUnitsPerWeek"].ToString());
                            }
                        }
                        // The rate per unit is converted to decimal, so a value like 25.75 keeps
                        // both decimal places.
                        if (dt.Columns.Contains("EarningsRatePerUnit") && drow["EarningsRatePerUnit"].ToString() != string.Empty && drow["EarningsRatePerUnit"].ToString() != null)
                        {
                            if (drow["EarningsRatePerUnit"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsRatePerUnit ( " + drow["EarningsRatePerUnit"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        EarningsData.RatePerUnit = Convert.ToDecimal(drow["EarningsRatePerUnit"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.RatePerUnit = Convert.ToDecimal(drow["EarningsRatePerUnit"].ToString());
                                    }
                                }
                                else
                                {
                                    EarningsData.RatePerUnit = Convert.ToDecimal(drow["EarningsRatePerUnit"].ToString());
                                }
                            }
                            else
                            {
                                EarningsData.RatePerUnit = Convert.ToDecimal(drow["EarningsRatePerUnit"].ToString());
                            }
                        }
                        // The line is added when any of its nine properties compares unequal to
                        // null. The decimal properties are only assigned from non-empty cells.
                        if (EarningsData.EarningsRate != null || EarningsData.Amount != null || EarningsData.AnnualSalary != null || EarningsData.CalculationType != null || EarningsData.FixedAmount != null || EarningsData.NormalNumberOfUnits != null || EarningsData.NumberOfUnits != null || EarningsData.NumberOfUnitsPerWeek != null || EarningsData.RatePerUnit != null)
                        {
                            XeroEmployeesEntry.XeroPayTemplate.EarningsLines.Add(EarningsData);
                        }

                        #endregion

                        #region Pay Template Super

                        // Super lines get their own list on the new pay template and are built
                        // like earnings: one SuperLine per row, attached by the null test below.
                        XeroEmployeesEntry.XeroPayTemplate.SuperLines = new List<SuperLine>();
                        SuperLine SuperData = new SuperLine();
                        // The superannuation fund is kept as text up to 500 characters.
                        if (dt.Columns.Contains("SuperannuationFund") && drow["SuperannuationFund"].ToString() != string.Empty)
                        {

                            if (drow["SuperannuationFund"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationFund (" + drow["SuperannuationFund"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        // Ignore keeps the first 500 characters of the fund text.
                                        SuperData.SuperannuationFund = drow["SuperannuationFund"].ToString().Substring(0, 500);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.SuperannuationFund = drow["SuperannuationFund"].ToString();
                                    }
                                }
                                else
                                {
                                    SuperData.SuperannuationFund = drow["SuperannuationFund"].ToString();
                                }
                            }
                            else
                            {
                                SuperData.SuperannuationFund = drow["SuperannuationFund"].ToString();
                            }
                        }
                        // The super amount is parsed as a decimal; non-numeric text throws out of
                        // the method.
                        if (dt.Columns.Contains("SuperannuationAmount") && drow["SuperannuationAmount"].ToString() != string.Empty && drow["SuperannuationAmount"].ToString() != null)
                        {
                            if (drow["SuperannuationAmount"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationAmount ( " + drow["SuperannuationAmount"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        SuperData.Amount = Convert.ToDecimal(drow["SuperannuationAmount"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.Amount = Convert.ToDecimal(drow["SuperannuationAmount"].ToString());
                                    }
                                }
                                else
                                {
                                    SuperData.Amount = Convert.ToDecimal(drow["SuperannuationAmount"].ToString());
                                }
                            }
                            else
                            {
                                SuperData.Amount = Convert.ToDecimal(drow["SuperannuationAmount"].ToString());
                            }
                        }
                        // The super calculation type is stored as text with the 500-character
                        // limit.
                        if (dt.Columns.Contains("SuperannuationCalculationType") && drow["SuperannuationCalculationType"].ToString() != string.Empty)
                        {

                            if (drow["SuperannuationCalculationType"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationCalculationType (" + drow["SuperannuationCalculationType"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        SuperData.CalculationType = drow["SuperannuationCalculationType"].ToString().Substring(0, 500);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.CalculationType = drow["SuperannuationCalculationType"].ToString();
                                    }
                                }
                                else
                                {
                                    SuperData.CalculationType = drow["SuperannuationCalculationType"].ToString();
                                }
                            }
                            else
                            {
                                SuperData.CalculationType = drow["SuperannuationCalculationType"].ToString();
                            }
                        }
                        // The contribution type is stored as text with the 500-character limit and
                        // is not validated here.
                        if (dt.Columns.Contains("SuperannuationContributionType") && drow["SuperannuationContributionType"].ToString() != string.Empty)
                        {

                            if (drow["SuperannuationContributionType"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationContributionType (" + drow["SuperannuationContributionType"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        SuperData.ContributionType = drow["SuperannuationContributionType"].ToString().Substring(0, 500);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.ContributionType = drow["SuperannuationContributionType"].ToString();
                                    }
                                }
                                else
                                {
                                    SuperData.ContributionType = drow["SuperannuationContributionType"].ToString();
                                }
                            }
                            else
                            {
                                SuperData.ContributionType = drow["SuperannuationContributionType"].ToString();
                            }
                        }
                        // The SuperannuationExpenseAccount column fills ExpenseAccountCode as
                        // text.
                        if (dt.Columns.Contains("SuperannuationExpenseAccount") && drow["SuperannuationExpenseAccount"].ToString() != string.Empty)
                        {

                            if (drow["SuperannuationExpenseAccount"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationExpenseAccount (" + drow["SuperannuationExpenseAccount"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        SuperData.ExpenseAccountCode = drow["SuperannuationExpenseAccount"].ToString().Substring(0, 500);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.ExpenseAccountCode = drow["SuperannuationExpenseAccount"].ToString();
                                    }
                                }
                                else
                                {
                                    SuperData.ExpenseAccountCode = drow["SuperannuationExpenseAccount"].ToString();
                                }
                            }
                            else
                            {
                                SuperData.ExpenseAccountCode = drow["SuperannuationExpenseAccount"].ToString();
                            }
                        }
                        // The SuperannuationLiabilityAccount column fills LiabilityAccountCode as
                        // text.
                        if (dt.Columns.Contains("SuperannuationLiabilityAccount") && drow["SuperannuationLiabilityAccount"].ToString() != string.Empty)
                        {

                            if (drow["SuperannuationLiabilityAccount"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationLiabilityAccount (" + drow["SuperannuationLiabilityAccount"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        // Ignore keeps the first 500 characters of the liability
                                        // account text.
                                        SuperData.LiabilityAccountCode = drow["SuperannuationLiabilityAccount"].ToString().Substring(0, 500);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.LiabilityAccountCode = drow["SuperannuationLiabilityAccount"].ToString();
                                    }
                                }
                                else
                                {
                                    SuperData.LiabilityAccountCode = drow["SuperannuationLiabilityAccount"].ToString();
                                }
                            }
                            else
                            {
                                SuperData.LiabilityAccountCode = drow["SuperannuationLiabilityAccount"].ToString();
                            }
                        }
                        // Minimum monthly earnings is parsed as a decimal with the current
                        // culture's separators.
                        if (dt.Columns.Contains("SuperannuationMinimumMonthlyEarnings") && drow["SuperannuationMinimumMonthlyEarnings"].ToString() != string.Empty && drow["SuperannuationMinimumMonthlyEarnings"].ToString() != null)
                        {
                            if (drow["SuperannuationMinimumMonthlyEarnings"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationMinimumMonthlyEarnings ( " + drow["SuperannuationMinimumMonthlyEarnings"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        SuperData.MinimumMonthlyEarnings = Convert.ToDecimal(drow["SuperannuationMinimumMonthlyEarnings"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.MinimumMonthlyEarnings = Convert.ToDecimal(drow["SuperannuationMinimumMonthlyEarnings"].ToString());
                                    }
                                }
                                else
                                {
                                    SuperData.MinimumMonthlyEarnings = Convert.ToDecimal(drow["SuperannuationMinimumMonthlyEarnings"].ToString());
                                }
                            }
                            else
                            {
                                SuperData.MinimumMonthlyEarnings = Convert.ToDecimal(drow["SuperannuationMinimumMonthlyEarnings"].ToString());
                            }
                        }
                        // The percentage is read as a plain number, so 9.5 stays 9.5. A trailing
                        // percent sign makes Convert.ToDecimal throw.
                        if (dt.Columns.Contains("SuperannuationPercentage") && drow["SuperannuationPercentage"].ToString() != string.Empty && drow["SuperannuationPercentage"].ToString() != null)
                        {
                            if (drow["SuperannuationPercentage"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationPercentage ( " + drow["SuperannuationPercentage"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        SuperData.Percentage = Convert.ToDecimal(drow["SuperannuationPercentage"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.Percentage = Convert.ToDecimal(drow["SuperannuationPercentage"].ToString());
                                    }
                                }
                                else
                                {
                                    SuperData.Percentage = Convert.ToDecimal(drow["SuperannuationPercentage"].ToString());
                                }
                            }
                            else
                            {
                                SuperData.Percentage = Convert.ToDecimal(drow["SuperannuationPercentage"].ToString());
                            }
                        }
                        // The super line is added when any of its eight properties compares
                        // unequal to null.
                        if (SuperData.SuperannuationFund != null || SuperData.Amount != null || SuperData.CalculationType != null || SuperData.ContributionType != null || SuperData.ExpenseAccountCode != null || SuperData.LiabilityAccountCode != null || SuperData.MinimumMonthlyEarnings != null || SuperData.Percentage != null)
                        {
                            XeroEmployeesEntry.XeroPayTemplate.SuperLines.Add(SuperData);
                        }

                        #endregion

                        #region Opening Balances
                        // One opening-balances record per row. The date goes through the shared
                        // pattern list, and the five line fields are kept as text limited to 100
                        // characters.
                        var OpenData = new XeroOpeningBalances();
                        if (dt.Columns.Contains("OpeningBalancesDate"))
                        {
                            if (drow["OpeningBalancesDate"].ToString() != "<None>" && drow["OpeningBalancesDate"].ToString() != string.Empty)
                            {
                                msg = string.Empty;
                                msg = (drow["OpeningBalancesDate"].ToString());
                                msg = msg.Trim();
                                // A date with a time part, such as 30/06/2021 00:00:00, is cut to
                                // 30/06/2021 before matching.
                                if (msg.Contains(" "))
                                {
                                    int pFrom = msg.IndexOf(" ");
                                    msg = msg.Substring(0, pFrom);
                                }
                                DateTime dttime = new DateTime();

                                bool isValidDate = false;
                                for (int fmt = 0; fmt < formats.Length; fmt++)
                                {
                                    isValidDate = DateTime.TryParseExact(msg, formats[fmt], CultureInfo.InvariantCulture, DateTimeStyles.None, out dttime);
                                    if (isValidDate)
                                    {
                                        break;
                                    }
                                }
                                if (isValidDate)
                                {
                                    // Only the date part is stored as the opening-balance date.
                                    dtTime3 = new DateTime(dttime.Year, dttime.Month, dttime.Day);
                                    OpenData.OpeningBalanceDate = dtTime3;
                                }
                                else
                                {
                                    // Today's date stands in for an unreadable opening-balance
                                    // date on Ignore or Abort.
                                    DateTime date = System.DateTime.Today;
                                    // An unreadable opening-balance date under ignore-all leaves
                                    // OpeningBalanceDate unset.
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This OpeningBalancesDate (" + msg + ") is not valid for this mapping. Please Enter Date in format of (yyyy-MM-dd'T'HH':'mm':'ss). If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                            OpenData.OpeningBalanceDate = date;
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OpenData.OpeningBalanceDate = date;
                                        }
                                    }
                                }
                            }
                        }
                        // Opening-balance earnings lines are held as one text value up to 100
                        // characters, not split into separate lines here.
                        if (dt.Columns.Contains("OpeningBalancesEarningsLines") && drow["OpeningBalancesEarningsLines"].ToString() != string.Empty)
                        {

                            if (drow["OpeningBalancesEarningsLines"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This OpeningBalancesEarningsLines ( " + drow["OpeningBalancesEarningsLines"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Ignore keeps the first 100 characters of the
                                        // earnings-lines text.
                                        OpenData.EarningsLines = drow["OpeningBalancesEarningsLines"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OpenData.EarningsLines = drow["OpeningBalancesEarningsLines"].ToString();
                                    }
                                }
                                else
                                {
                                    OpenData.EarningsLines = drow["OpeningBalancesEarningsLines"].ToString();
                                }
                            }
                            else
                            {
                                OpenData.EarningsLines = drow["OpeningBalancesEarningsLines"].ToString();
                            }
                        }
                        // Deduction lines are one text value up to 100 characters.
                        if (dt.Columns.Contains("OpeningBalancesDeductionLines") && drow["OpeningBalancesDeductionLines"].ToString() != string.Empty)
                        {

                            if (drow["OpeningBalancesDeductionLines"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This OpeningBalancesDeductionLines ( " + drow["OpeningBalancesDeductionLines"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        OpenData.DeductionLines = drow["OpeningBalancesDeductionLines"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OpenData.DeductionLines = drow["OpeningBalancesDeductionLines"].ToString();
                                    }
                                }
                                else
                                {
                                    OpenData.DeductionLines = drow["OpeningBalancesDeductionLines"].ToString();
                                }
                            }
                            else
                            {
                                OpenData.DeductionLines = drow["OpeningBalancesDeductionLines"].ToString();
                            }
                        }
                        // Opening-balance tax is stored as text, not converted to a number, with
                        // the 100-character limit.
                        if (dt.Columns.Contains("OpeningBalancesTax") && drow["OpeningBalancesTax"].ToString() != string.Empty)
                        {

                            if (drow["OpeningBalancesTax"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This OpeningBalancesTax ( " + drow["OpeningBalancesTax"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        OpenData.Tax = drow["OpeningBalancesTax"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OpenData.Tax = drow["OpeningBalancesTax"].ToString();
                                    }
                                }
                                else
                                {
                                    OpenData.Tax = drow["OpeningBalancesTax"].ToString();
                                }
                            }
                            else
                            {
                                OpenData.Tax = drow["OpeningBalancesTax"].ToString();
                            }
                        }
                        // Super lines for opening balances are one text value up to 100
                        // characters.
                        if (dt.Columns.Contains("OpeningBalancesSuperLines") && drow["OpeningBalancesSuperLines"].ToString() != string.Empty)
                        {

                            if (drow["OpeningBalancesSuperLines"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This OpeningBalancesSuperLines ( " + drow["OpeningBalancesSuperLines"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        OpenData.SuperLines = drow["OpeningBalancesSuperLines"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OpenData.SuperLines = drow["OpeningBalancesSuperLines"].ToString();
                                    }
                                }
                                else
                                {
                                    OpenData.SuperLines = drow["OpeningBalancesSuperLines"].ToString();
                                }
                            }
                            else
                            {
                                OpenData.SuperLines = drow["OpeningBalancesSuperLines"].ToString();
                            }
                        }
                        // Reimbursement lines are one text value up to 100 characters.
                        if (dt.Columns.Contains("OpeningBalancesReimbursementLines") && drow["OpeningBalancesReimbursementLines"].ToString() != string.Empty)
                        {

                            if (drow["OpeningBalancesReimbursementLines"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This OpeningBalancesReimbursementLines ( " + drow["OpeningBalancesReimbursementLines"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        OpenData.ReimbursementLines = drow["OpeningBalancesReimbursementLines"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OpenData.ReimbursementLines = drow["OpeningBalancesReimbursementLines"].ToString();
                                    }
                                }
                                else
                                {
                                    OpenData.ReimbursementLines = drow["OpeningBalancesReimbursementLines"].ToString();
                                }
                            }
                            else
                            {
                                OpenData.ReimbursementLines = drow["OpeningBalancesReimbursementLines"].ToString();
                            }
                        }
                        // Leave lines are one text value up to 100 characters.
                        if (dt.Columns.Contains("OpeningBalancesLeaveLines") && drow["OpeningBalancesLeaveLines"].ToString() != string.Empty)
                        {

                            if (drow["OpeningBalancesLeaveLines"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This OpeningBalancesLeaveLines ( " + drow["OpeningBalancesLeaveLines"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        // Ignore keeps the first 100 characters of the leave-lines
                                        // text.
                                        OpenData.LeaveLines = drow["OpeningBalancesLeaveLines"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OpenData.LeaveLines = drow["OpeningBalancesLeaveLines"].ToString();
                                    }
                                }
                                else
                                {
                                    OpenData.LeaveLines = drow["OpeningBalancesLeaveLines"].ToString();
                                }
                            }
                            else
                            {
                                OpenData.LeaveLines = drow["OpeningBalancesLeaveLines"].ToString();
                            }
                        }

                        // The record is attached based only on OpeningBalanceDate compared with
                        // null; the five text fields do not decide it.
                        if (OpenData.OpeningBalanceDate != null)
                        {
                            XeroEmployeesEntry.OpeningBalances.Add(OpenData);
                        }
                        #endregion
                        // Adding the entry is the last step of the new-entry branch, which is why
                        // an earlier Cancel drops the whole row. From here on, FindEmployeeEntry
                        // can return this entry for later rows.
                        XeroEmployeesEntryCollections.Add(XeroEmployeesEntry);
                    }
                    else
                    {
                        #region Bank Accounts
                        // A repeat row for a name already in the collection. Only bank account,
                        // earnings, super and opening-balance data are read, and each part is
                        // appended to the found entry as soon as it is complete. Name, contact,
                        // address, date and flag columns of this row are not read.
                        var BankData = new XeroBankAccounts();
                        // The statement text has the same 18-character limit as in the new-entry
                        // branch.
                        if (dt.Columns.Contains("BankAccountsStatementText") && drow["BankAccountsStatementText"].ToString() != string.Empty)
                        {

                            if (drow["BankAccountsStatementText"].ToString().Length > 18)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BankAccountsStatementText ( " + drow["BankAccountsStatementText"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        // Cancel here skips the rest of the repeat row; because
                                        // nothing has been appended yet, the found entry is
                                        // unchanged.
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }

                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        BankData.StatementText = drow["BankAccountsStatementText"].ToString().Substring(0, 18);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankData.StatementText = drow["BankAccountsStatementText"].ToString();
                                    }
                                }
                                else
                                {
                                    BankData.StatementText = drow["BankAccountsStatementText"].ToString();
                                }
                            }
                            else
                            {
                                BankData.StatementText = drow["BankAccountsStatementText"].ToString();
                            }

                        }
                        // The account name for an extra bank account is limited to 32 characters.
                        if (dt.Columns.Contains("BankAccountsName") && drow["BankAccountsName"].ToString() != string.Empty)
                        {

                            if (drow["BankAccountsName"].ToString().Length > 32)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BankAccountsName ( " + drow["BankAccountsName"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        BankData.AccountName = drow["BankAccountsName"].ToString().Substring(0, 32);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankData.AccountName = drow["BankAccountsName"].ToString();
                                    }
                                }
                                else
                                {
                                    BankData.AccountName = drow["BankAccountsName"].ToString();
                                }
                            }
                            else
                            {
                                BankData.AccountName = drow["BankAccountsName"].ToString();
                            }
                        }
                        // The BSB for an extra account is limited to 6 characters, as for the
                        // first account.
                        if (dt.Columns.Contains("BankAccountsBSB") && drow["BankAccountsBSB"].ToString() != string.Empty)
                        {
                            if (drow["BankAccountsBSB"].ToString().Length > 6)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BankAccountsBSB ( " + drow["BankAccountsBSB"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        BankData.BSB = drow["BankAccountsBSB"].ToString().Substring(0, 6);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankData.BSB = drow["BankAccountsBSB"].ToString();
                                    }
                                }
                                else
                                {
                                    BankData.BSB = drow["BankAccountsBSB"].ToString();
                                }
                            }
                            else
                            {
                                BankData.BSB = drow["BankAccountsBSB"].ToString();
                            }
                        }
                        // The account number for an extra account is limited to 9 characters.
                        if (dt.Columns.Contains("BankAccountsAccountNumber") && drow["BankAccountsAccountNumber"].ToString() != string.Empty)
                        {

                            if (drow["BankAccountsAccountNumber"].ToString().Length > 9)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BankAccounts AccountNumber ( " + drow["BankAccountsAccountNumber"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        BankData.AccountNumber = drow["BankAccountsAccountNumber"].ToString().Substring(0, 9);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankData.AccountNumber = drow["BankAccountsAccountNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    BankData.AccountNumber = drow["BankAccountsAccountNumber"].ToString();
                                }
                            }
                            else
                            {
                                BankData.AccountNumber = drow["BankAccountsAccountNumber"].ToString();
                            }
                        }
                        // Remainder text that is not true or false throws FormatException here as
                        // well, ending the whole import with an exception.
                        if (dt.Columns.Contains("BankAccountsRemainder") && drow["BankAccountsRemainder"].ToString() != string.Empty)
                        {
                            if (drow["BankAccountsRemainder"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BankAccountsRemainder ( " + drow["BankAccountsRemainder"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        BankData.Remainder = Convert.ToBoolean(drow["BankAccountsRemainder"].ToString().Substring(0, 100));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankData.Remainder = Convert.ToBoolean(drow["BankAccountsRemainder"].ToString());
                                    }
                                }
                                else
                                {
                                    BankData.Remainder = Convert.ToBoolean(drow["BankAccountsRemainder"].ToString());
                                }
                            }
                            else
                            {
                                BankData.Remainder = Convert.ToBoolean(drow["BankAccountsRemainder"].ToString());
                            }
                        }
                        // The extra account's amount is converted with Convert.ToDecimal; a blank
                        // cell leaves it at its default.
                        if (dt.Columns.Contains("BankAccountsAmount") && drow["BankAccountsAmount"].ToString() != string.Empty && drow["BankAccountsAmount"].ToString() != null)
                        {
                            if (drow["BankAccountsAmount"].ToString().Length > 16)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BankAccountsAmount ( " + drow["BankAccountsAmount"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        BankData.Amount = Convert.ToDecimal(drow["BankAccountsAmount"].ToString().Substring(0, 16));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankData.Amount = Convert.ToDecimal(drow["BankAccountsAmount"].ToString());
                                    }
                                }
                                else
                                {
                                    BankData.Amount = Convert.ToDecimal(drow["BankAccountsAmount"].ToString());
                                }
                            }
                            else
                            {
                                BankData.Amount = Convert.ToDecimal(drow["BankAccountsAmount"].ToString());
                            }
                        }
                        // An account of zero amount with no other bank data is not appended.
                        if (BankData.StatementText != null || BankData.AccountName != null || BankData.Amount != 0 || BankData.BSB != null || BankData.AccountNumber != null || BankData.Remainder)
                        {
                            // Appended to the found entry at once. A Cancel from a later field on
                            // this row skips the rest of the row but leaves this bank account in
                            // place.
                            XeroEmployeesEntry.BankAccounts.Add(BankData);
                        }
                        #endregion

                        #region Pay Template Earnings
                        // Earnings for a repeat row go into the pay template made when the entry
                        // was first built. That template exists because every entry in the
                        // collection came from the new-entry branch of this same call.
                        EarningsLine EarningsData = new EarningsLine();
                        if (dt.Columns.Contains("EarningsRate") && drow["EarningsRate"].ToString() != string.Empty)
                        {

                            if (drow["EarningsRate"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsRate (" + drow["EarningsRate"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        // Cancel on repeat-row earnings leaves any bank account
                                        // already appended from this row on the entry, while this
                                        // earnings line is dropped.
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        EarningsData.EarningsRate = drow["EarningsRate"].ToString().Substring(0, 500);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.EarningsRate = drow["EarningsRate"].ToString();
                                    }
                                }
                                else
                                {
                                    EarningsData.EarningsRate = drow["EarningsRate"].ToString();
                                }
                            }
                            else
                            {
                                EarningsData.EarningsRate = drow["EarningsRate"].ToString();
                            }
                        }
                        // The repeat row's earnings amount is converted to decimal just as on the
                        // first row.
                        if (dt.Columns.Contains("EarningsAmount") && drow["EarningsAmount"].ToString() != string.Empty && drow["EarningsAmount"].ToString() != null)
                        {
                            if (drow["EarningsAmount"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsAmount ( " + drow["EarningsAmount"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        EarningsData.Amount = Convert.ToDecimal(drow["EarningsAmount"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.Amount = Convert.ToDecimal(drow["EarningsAmount"].ToString());
                                    }
                                }
                                else
                                {
                                    EarningsData.Amount = Convert.ToDecimal(drow["EarningsAmount"].ToString());
                                }
                            }
                            else
                            {
                                EarningsData.Amount = Convert.ToDecimal(drow["EarningsAmount"].ToString());
                            }
                        }
                        // The annual salary on a repeat row goes into the new line, not into the
                        // entry's first earnings line.
                        if (dt.Columns.Contains("EarningsAnnualSalary") && drow["EarningsAnnualSalary"].ToString() != string.Empty && drow["EarningsAnnualSalary"].ToString() != null)
                        {
                            if (drow["EarningsAnnualSalary"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsAnnualSalary ( " + drow["EarningsAnnualSalary"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        EarningsData.AnnualSalary = Convert.ToDecimal(drow["EarningsAnnualSalary"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.AnnualSalary = Convert.ToDecimal(drow["EarningsAnnualSalary"].ToString());
                                    }
                                }
                                else
                                {
                                    EarningsData.AnnualSalary = Convert.ToDecimal(drow["EarningsAnnualSalary"].ToString());
                                }
                            }
                            else
                            {
                                EarningsData.AnnualSalary = Convert.ToDecimal(drow["EarningsAnnualSalary"].ToString());
                            }
                        }
                        // The calculation type for the extra earnings line is text up to 500
                        // characters.
                        if (dt.Columns.Contains("EarningsCalculationType") && drow["EarningsCalculationType"].ToString() != string.Empty)
                        {

                            if (drow["EarningsCalculationType"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsCalculationType (" + drow["EarningsCalculationType"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        EarningsData.CalculationType = drow["EarningsCalculationType"].ToString().Substring(0, 500);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.CalculationType = drow["EarningsCalculationType"].ToString();
                                    }
                                }
                                else
                                {
                                    EarningsData.CalculationType = drow["EarningsCalculationType"].ToString();
                                }
                            }
                            else
                            {
                                EarningsData.CalculationType = drow["EarningsCalculationType"].ToString();
                            }
                        }
                        // The fixed amount for the extra earnings line is parsed as decimal.
                        if (dt.Columns.Contains("EarningsFixedAmount") && drow["EarningsFixedAmount"].ToString() != string.Empty && drow["EarningsFixedAmount"].ToString() != null)
                        {
                            if (drow["EarningsFixedAmount"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsFixedAmount ( " + drow["EarningsFixedAmount"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        EarningsData.FixedAmount = Convert.ToDecimal(drow["EarningsFixedAmount"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.FixedAmount = Convert.ToDecimal(drow["EarningsFixedAmount"].ToString());
                                    }
                                }
                                else
                                {
                                    EarningsData.FixedAmount = Convert.ToDecimal(drow["EarningsFixedAmount"].ToString());
                                }
                            }
                            else
                            {
                                EarningsData.FixedAmount = Convert.ToDecimal(drow["EarningsFixedAmount"].ToString());
                            }
                        }
                        // The normal number of units for the extra line is parsed as decimal.
                        if (dt.Columns.Contains("EarningsNormalNumberOfUnits") && drow["EarningsNormalNumberOfUnits"].ToString() != string.Empty && drow["EarningsNormalNumberOfUnits"].ToString() != null)
                        {
                            if (drow["EarningsNormalNumberOfUnits"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsNormalNumberOfUnits ( " + drow["EarningsNormalNumberOfUnits"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        EarningsData.NormalNumberOfUnits = Convert.ToDecimal(drow["EarningsNormalNumberOfUnits"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.NormalNumberOfUnits = Convert.ToDecimal(drow["EarningsNormalNumberOfUnits"].ToString());
                                    }
                                }
                                else
                                {
                                    EarningsData.NormalNumberOfUnits = Convert.ToDecimal(drow["EarningsNormalNumberOfUnits"].ToString());
                                }
                            }
                            else
                            {
                                EarningsData.NormalNumberOfUnits = Convert.ToDecimal(drow["EarningsNormalNumberOfUnits"].ToString());
                            }
                        }
                        // The number of units for the extra line is parsed as decimal.
                        if (dt.Columns.Contains("EarningsNumberOfUnits") && drow["EarningsNumberOfUnits"].ToString() != string.Empty && drow["EarningsNumberOfUnits"].ToString() != null)
                        {
                            if (drow["EarningsNumberOfUnits"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsNumberOfUnits ( " + drow["EarningsNumberOfUnits"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        EarningsData.NumberOfUnits = Convert.ToDecimal(drow["EarningsNumberOfUnits"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.NumberOfUnits = Convert.ToDecimal(drow["EarningsNumberOfUnits"].ToString());
                                    }
                                }
                                else
                                {
                                    EarningsData.NumberOfUnits = Convert.ToDecimal(drow["EarningsNumberOfUnits"].ToString());
                                }
                            }
                            else
                            {
                                EarningsData.NumberOfUnits = Convert.ToDecimal(drow["EarningsNumberOfUnits"].ToString());
                            }
                        }
                        // Units per week for the extra line is parsed as decimal.
                        if (dt.Columns.Contains("EarningsNumberOfUnitsPerWeek") && drow["EarningsNumberOfUnitsPerWeek"].ToString() != string.Empty && drow["EarningsNumberOfUnitsPerWeek"].ToString() != null)
                        {
                            if (drow["EarningsNumberOfUnitsPerWeek"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsNumberOfUnitsPerWeek ( " + drow["EarningsNumberOfUnitsPerWeek"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        EarningsData.NumberOfUnitsPerWeek = Convert.ToDecimal(drow["EarningsNumberOfUnitsPerWeek"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.NumberOfUnitsPerWeek = Convert.ToDecimal(drow["EarningsNumberOfUnitsPerWeek"].ToString());
                                    }
                                }
                                else
                                {
                                    EarningsData.NumberOfUnitsPerWeek = Convert.ToDecimal(drow["EarningsNumberOfUnitsPerWeek"].ToString());
                                }
                            }
                            else
                            {
                                EarningsData.NumberOfUnitsPerWeek = Convert.ToDecimal(drow["EarningsNumberOfUnitsPerWeek"].ToString());
                            }
                        }
                        // The rate per unit for the extra line is parsed as decimal.
                        if (dt.Columns.Contains("EarningsRatePerUnit") && drow["EarningsRatePerUnit"].ToString() != string.Empty && drow["EarningsRatePerUnit"].ToString() != null)
                        {
                            if (drow["EarningsRatePerUnit"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EarningsRatePerUnit ( " + drow["EarningsRatePerUnit"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        EarningsData.RatePerUnit = Convert.ToDecimal(drow["EarningsRatePerUnit"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        EarningsData.RatePerUnit = Convert.ToDecimal(drow["EarningsRatePerUnit"].ToString());
                                    }
                                }
                                else
                                {
                                    EarningsData.RatePerUnit = Convert.ToDecimal(drow["EarningsRatePerUnit"].ToString());
                                }
                            }
                            else
                            {
                                EarningsData.RatePerUnit = Convert.ToDecimal(drow["EarningsRatePerUnit"].ToString());
                            }
                        }
                        if (EarningsData.EarningsRate != null || EarningsData.Amount != null || EarningsData.AnnualSalary != null || EarningsData.CalculationType != null || EarningsData.FixedAmount != null || EarningsData.NormalNumberOfUnits != null || EarningsData.NumberOfUnits != null || EarningsData.NumberOfUnitsPerWeek != null || EarningsData.RatePerUnit != null)
                        {
                            // Each repeat row adds at most one earnings line, so three rows for
                            // one name give that name up to three earnings lines.
                            XeroEmployeesEntry.XeroPayTemplate.EarningsLines.Add(EarningsData);
                        }

                        #endregion

                        #region Pay Template Super

                        // Super data for a repeat row becomes a further line on the found entry's
                        // existing super list.
                        SuperLine SuperData = new SuperLine();
                        if (dt.Columns.Contains("SuperannuationFund") && drow["SuperannuationFund"].ToString() != string.Empty)
                        {

                            if (drow["SuperannuationFund"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationFund (" + drow["SuperannuationFund"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        // Cancel here keeps whatever bank account and earnings
                                        // line this row has already appended, and drops only the
                                        // super and opening-balance parts.
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        SuperData.SuperannuationFund = drow["SuperannuationFund"].ToString().Substring(0, 500);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.SuperannuationFund = drow["SuperannuationFund"].ToString();
                                    }
                                }
                                else
                                {
                                    SuperData.SuperannuationFund = drow["SuperannuationFund"].ToString();
                                }
                            }
                            else
                            {
                                SuperData.SuperannuationFund = drow["SuperannuationFund"].ToString();
                            }
                        }
                        // The super amount on a repeat row converts to decimal exactly as on the
                        // first row.
                        if (dt.Columns.Contains("SuperannuationAmount") && drow["SuperannuationAmount"].ToString() != string.Empty && drow["SuperannuationAmount"].ToString() != null)
                        {
                            if (drow["SuperannuationAmount"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationAmount ( " + drow["SuperannuationAmount"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        SuperData.Amount = Convert.ToDecimal(drow["SuperannuationAmount"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.Amount = Convert.ToDecimal(drow["SuperannuationAmount"].ToString());
                                    }
                                }
                                else
                                {
                                    SuperData.Amount = Convert.ToDecimal(drow["SuperannuationAmount"].ToString());
                                }
                            }
                            else
                            {
                                SuperData.Amount = Convert.ToDecimal(drow["SuperannuationAmount"].ToString());
                            }
                        }
                        // The calculation type for the extra super line is text up to 500
                        // characters.
                        if (dt.Columns.Contains("SuperannuationCalculationType") && drow["SuperannuationCalculationType"].ToString() != string.Empty)
                        {

                            if (drow["SuperannuationCalculationType"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationCalculationType (" + drow["SuperannuationCalculationType"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        SuperData.CalculationType = drow["SuperannuationCalculationType"].ToString().Substring(0, 500);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.CalculationType = drow["SuperannuationCalculationType"].ToString();
                                    }
                                }
                                else
                                {
                                    SuperData.CalculationType = drow["SuperannuationCalculationType"].ToString();
                                }
                            }
                            else
                            {
                                SuperData.CalculationType = drow["SuperannuationCalculationType"].ToString();
                            }
                        }
                        // The contribution type for the extra super line is text up to 500
                        // characters.
                        if (dt.Columns.Contains("SuperannuationContributionType") && drow["SuperannuationContributionType"].ToString() != string.Empty)
                        {

                            if (drow["SuperannuationContributionType"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationContributionType (" + drow["SuperannuationContributionType"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        SuperData.ContributionType = drow["SuperannuationContributionType"].ToString().Substring(0, 500);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.ContributionType = drow["SuperannuationContributionType"].ToString();
                                    }
                                }
                                else
                                {
                                    SuperData.ContributionType = drow["SuperannuationContributionType"].ToString();
                                }
                            }
                            else
                            {
                                SuperData.ContributionType = drow["SuperannuationContributionType"].ToString();
                            }
                        }
                        // The expense account code for the extra super line comes from the
                        // SuperannuationExpenseAccount column.
                        if (dt.Columns.Contains("SuperannuationExpenseAccount") && drow["SuperannuationExpenseAccount"].ToString() != string.Empty)
                        {

                            if (drow["SuperannuationExpenseAccount"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationExpenseAccount (" + drow["SuperannuationExpenseAccount"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        SuperData.ExpenseAccountCode = drow["SuperannuationExpenseAccount"].ToString().Substring(0, 500);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.ExpenseAccountCode = drow["SuperannuationExpenseAccount"].ToString();
                                    }
                                }
                                else
                                {
                                    SuperData.ExpenseAccountCode = drow["SuperannuationExpenseAccount"].ToString();
                                }
                            }
                            else
                            {
                                SuperData.ExpenseAccountCode = drow["SuperannuationExpenseAccount"].ToString();
                            }
                        }
                        // The liability account code for the extra super line comes from the
                        // SuperannuationLiabilityAccount column.
                        if (dt.Columns.Contains("SuperannuationLiabilityAccount") && drow["SuperannuationLiabilityAccount"].ToString() != string.Empty)
                        {

                            if (drow["SuperannuationLiabilityAccount"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationLiabilityAccount (" + drow["SuperannuationLiabilityAccount"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        SuperData.LiabilityAccountCode = drow["SuperannuationLiabilityAccount"].ToString().Substring(0, 500);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.LiabilityAccountCode = drow["SuperannuationLiabilityAccount"].ToString();
                                    }
                                }
                                else
                                {
                                    SuperData.LiabilityAccountCode = drow["SuperannuationLiabilityAccount"].ToString();
                                }
                            }
                            else
                            {
                                SuperData.LiabilityAccountCode = drow["SuperannuationLiabilityAccount"].ToString();
                            }
                        }
                        // Minimum monthly earnings for the extra super line is parsed as decimal.
                        if (dt.Columns.Contains("SuperannuationMinimumMonthlyEarnings") && drow["SuperannuationMinimumMonthlyEarnings"].ToString() != string.Empty && drow["SuperannuationMinimumMonthlyEarnings"].ToString() != null)
                        {
                            if (drow["SuperannuationMinimumMonthlyEarnings"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationMinimumMonthlyEarnings ( " + drow["SuperannuationMinimumMonthlyEarnings"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        SuperData.MinimumMonthlyEarnings = Convert.ToDecimal(drow["SuperannuationMinimumMonthlyEarnings"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.MinimumMonthlyEarnings = Convert.ToDecimal(drow["SuperannuationMinimumMonthlyEarnings"].ToString());
                                    }
                                }
                                else
                                {
                                    SuperData.MinimumMonthlyEarnings = Convert.ToDecimal(drow["SuperannuationMinimumMonthlyEarnings"].ToString());
                                }
                            }
                            else
                            {
                                SuperData.MinimumMonthlyEarnings = Convert.ToDecimal(drow["SuperannuationMinimumMonthlyEarnings"].ToString());
                            }
                        }
                        // The percentage for the extra super line is a plain decimal number
                        // without a percent sign.
                        if (dt.Columns.Contains("SuperannuationPercentage") && drow["SuperannuationPercentage"].ToString() != string.Empty && drow["SuperannuationPercentage"].ToString() != null)
                        {
                            if (drow["SuperannuationPercentage"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SuperannuationPercentage ( " + drow["SuperannuationPercentage"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        SuperData.Percentage = Convert.ToDecimal(drow["SuperannuationPercentage"].ToString().Substring(0, 500));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SuperData.Percentage = Convert.ToDecimal(drow["SuperannuationPercentage"].ToString());
                                    }
                                }
                                else
                                {
                                    SuperData.Percentage = Convert.ToDecimal(drow["SuperannuationPercentage"].ToString());
                                }
                            }
                            else
                            {
                                SuperData.Percentage = Convert.ToDecimal(drow["SuperannuationPercentage"].ToString());
                            }
                        }
                        // The extra super line is appended under the same null test used on the
                        // first row.
                        if (SuperData.SuperannuationFund != null || SuperData.Amount != null || SuperData.CalculationType != null || SuperData.ContributionType != null || SuperData.ExpenseAccountCode != null || SuperData.LiabilityAccountCode != null || SuperData.MinimumMonthlyEarnings != null || SuperData.Percentage != null)
                        {
                            XeroEmployeesEntry.XeroPayTemplate.SuperLines.Add(SuperData);
                        }

                        #endregion
                        #region Opening Balances
                        // A repeat row may add another opening-balances record to the found entry.
                        var OpenData = new XeroOpeningBalances();
                        if (dt.Columns.Contains("OpeningBalancesDate"))
                        {
                            // An empty cell or <None> leaves this row's opening-balance date
                            // unset.
                            if (drow["OpeningBalancesDate"].ToString() != "<None>" && drow["OpeningBalancesDate"].ToString() != string.Empty)
                            {
                                msg = string.Empty;
                                msg = (drow["OpeningBalancesDate"].ToString());
                                msg = msg.Trim();
                                // The time part is cut off at the first space before matching.
                                if (msg.Contains(" "))
                                {
                                    int pFrom = msg.IndexOf(" ");
                                    msg = msg.Substring(0, pFrom);
                                }
                                DateTime dttime = new DateTime();

                                bool isValidDate = false;
                                for (int fmt = 0; fmt < formats.Length; fmt++)
                                {
                                    isValidDate = DateTime.TryParseExact(msg, formats[fmt], CultureInfo.InvariantCulture, DateTimeStyles.None, out dttime);
                                    if (isValidDate)
                                    {
                                        break;
                                    }
                                }
                                if (isValidDate)
                                {
                                    // Only the date part of the parsed value is stored.
                                    dtTime3 = new DateTime(dttime.Year, dttime.Month, dttime.Day);
                                    OpenData.OpeningBalanceDate = dtTime3;
                                }
                                else
                                {
                                    DateTime date = System.DateTime.Today;
                                    // Under ignore-all an unreadable date on a repeat row is left
                                    // unset.
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This OpeningBalancesDate (" + msg + ") is not valid for this mapping. Please Enter Date in format of (yyyy-MM-dd'T'HH':'mm':'ss). If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // Cancel here still leaves this row's bank account,
                                            // earnings line and super line on the found entry.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            OpenData.OpeningBalanceDate = date;
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OpenData.OpeningBalanceDate = date;
                                        }
                                    }
                                }
                            }
                        }
                        // Earnings-lines text for the extra record is limited to 100 characters.
                        if (dt.Columns.Contains("OpeningBalancesEarningsLines") && drow["OpeningBalancesEarningsLines"].ToString() != string.Empty)
                        {

                            if (drow["OpeningBalancesEarningsLines"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This OpeningBalancesEarningsLines ( " + drow["OpeningBalancesEarningsLines"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        OpenData.EarningsLines = drow["OpeningBalancesEarningsLines"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OpenData.EarningsLines = drow["OpeningBalancesEarningsLines"].ToString();
                                    }
                                }
                                else
                                {
                                    OpenData.EarningsLines = drow["OpeningBalancesEarningsLines"].ToString();
                                }
                            }
                            else
                            {
                                OpenData.EarningsLines = drow["OpeningBalancesEarningsLines"].ToString();
                            }
                        }
                        // Deduction-lines text for the extra record is limited to 100 characters.
                        if (dt.Columns.Contains("OpeningBalancesDeductionLines") && drow["OpeningBalancesDeductionLines"].ToString() != string.Empty)
                        {

                            if (drow["OpeningBalancesDeductionLines"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This OpeningBalancesDeductionLines ( " + drow["OpeningBalancesDeductionLines"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        OpenData.DeductionLines = drow["OpeningBalancesDeductionLines"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OpenData.DeductionLines = drow["OpeningBalancesDeductionLines"].ToString();
                                    }
                                }
                                else
                                {
                                    OpenData.DeductionLines = drow["OpeningBalancesDeductionLines"].ToString();
                                }
                            }
                            else
                            {
                                OpenData.DeductionLines = drow["OpeningBalancesDeductionLines"].ToString();
                            }
                        }
                        // Tax text for the extra record is limited to 100 characters.
                        if (dt.Columns.Contains("OpeningBalancesTax") && drow["OpeningBalancesTax"].ToString() != string.Empty)
                        {

                            if (drow["OpeningBalancesTax"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This OpeningBalancesTax ( " + drow["OpeningBalancesTax"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        OpenData.Tax = drow["OpeningBalancesTax"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OpenData.Tax = drow["OpeningBalancesTax"].ToString();
                                    }
                                }
                                else
                                {
                                    OpenData.Tax = drow["OpeningBalancesTax"].ToString();
                                }
                            }
                            else
                            {
                                OpenData.Tax = drow["OpeningBalancesTax"].ToString();
                            }
                        }
                        // Super-lines text for the extra record is limited to 100 characters.
                        if (dt.Columns.Contains("OpeningBalancesSuperLines") && drow["OpeningBalancesSuperLines"].ToString() != string.Empty)
                        {

                            if (drow["OpeningBalancesSuperLines"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This OpeningBalancesSuperLines ( " + drow["OpeningBalancesSuperLines"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        OpenData.SuperLines = drow["OpeningBalancesSuperLines"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OpenData.SuperLines = drow["OpeningBalancesSuperLines"].ToString();
                                    }
                                }
                                else
                                {
                                    OpenData.SuperLines = drow["OpeningBalancesSuperLines"].ToString();
                                }
                            }
                            else
                            {
                                OpenData.SuperLines = drow["OpeningBalancesSuperLines"].ToString();
                            }
                        }
                        // Reimbursement-lines text for the extra record is limited to 100
                        // characters.
                        if (dt.Columns.Contains("OpeningBalancesReimbursementLines") && drow["OpeningBalancesReimbursementLines"].ToString() != string.Empty)
                        {

                            if (drow["OpeningBalancesReimbursementLines"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This OpeningBalancesReimbursementLines ( " + drow["OpeningBalancesReimbursementLines"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        OpenData.ReimbursementLines = drow["OpeningBalancesReimbursementLines"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OpenData.ReimbursementLines = drow["OpeningBalancesReimbursementLines"].ToString();
                                    }
                                }
                                else
                                {
                                    OpenData.ReimbursementLines = drow["OpeningBalancesReimbursementLines"].ToString();
                                }
                            }
                            else
                            {
                                OpenData.ReimbursementLines = drow["OpeningBalancesReimbursementLines"].ToString();
                            }
                        }
                        // Leave-lines text for the extra record is limited to 100 characters.
                        if (dt.Columns.Contains("OpeningBalancesLeaveLines") && drow["OpeningBalancesLeaveLines"].ToString() != string.Empty)
                        {

                            if (drow["OpeningBalancesLeaveLines"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This OpeningBalancesLeaveLines ( " + drow["OpeningBalancesLeaveLines"].ToString() + " ) is exceeded maximum length of Xero. If you press cancel this record will not be added to Xero. If Ignore it will proceed.", MessageBoxIcon.Exclamation);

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
                                        OpenData.LeaveLines = drow["OpeningBalancesLeaveLines"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OpenData.LeaveLines = drow["OpeningBalancesLeaveLines"].ToString();
                                    }
                                }
                                else
                                {
                                    OpenData.LeaveLines = drow["OpeningBalancesLeaveLines"].ToString();
                                }
                            }
                            else
                            {
                                OpenData.LeaveLines = drow["OpeningBalancesLeaveLines"].ToString();
                            }
                        }
                        // Appended directly, so repeat rows can leave an entry with several
                        // opening-balance records.
                        if (OpenData.OpeningBalanceDate != null)
                        {
                            XeroEmployeesEntry.OpeningBalances.Add(OpenData);
                        }
                        #endregion
                    }

                }
                else
                {
                    // Cancellation at the start of a row abandons everything built so far, and the
                    // caller receives null, just as when the user answers No.
                    return null;
                }

            }
            // Second pass: walks the rows again only to pause and report progress. It reads no
            // cells and changes no entry, so the result is already final before it starts.
            foreach (DataRow drow in dt.Rows)
            {
                // In this pass a pending cancellation only stops the pauses and reports; the built
                // collection is still returned.
                if (!backgroundWorkerProcessLoader.CancellationPending)
                {
                    // Another 100 ms per row, blank and skipped rows included.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // sno restarts at 1, so progress climbs from a low percentage back up to
                        // 100; for 4 rows it reports 25, 50, 75 and 100.
                        backgroundWorkerProcessLoader.ReportProgress((sno * 100) / dt.Rows.Count);
                    }
                    catch (Exception)
                    { }
                    sno++;
                }
            }

            // Returns the entries built in the first pass: one for each name whose first row
            // completed. A name whose first row was cancelled gets an entry only if a later row
            // with that name completes.
            return XeroEmployeesEntryCollections;
        }
    }
}
