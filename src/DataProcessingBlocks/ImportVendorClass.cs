
/*
 * Turns the rows of a DataTable into VendorQBEntry objects for a QuickBooks vendor import, running
 * on the background worker of the open form named TransactionImporter. Callers share one instance
 * through GetInstance, and ImportVendorData resets that instance's isIgnoreAll flag at the start
 * of each call. The method walks the rows in table order, skips rows whose cells are all DBNull,
 * and copies each recognised column into a new entry after checking its length, boolean, number or
 * date format. When a value fails a check, a message box lets the user skip the row, end the whole
 * import with a null result, truncate or keep the value, or keep it and stop prompting for the
 * rest of the run. Worker cancellation also yields null; otherwise a second pass over the rows
 * drives the progress bar before the collection is returned.
 */
using QuickBookEntities;

using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

using TransactionImporter;



using System.Linq;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the per-run prompt state in public fields, so whoever holds the instance can read
    /// whether the user chose to stop being prompted. Because GetInstance hands out a single shared
    /// object, that state is shared by every caller that uses it.
    /// </summary>
    public class ImportVendorClass
    {
        #region Initialization

        /// <summary>
        /// Created on the first GetInstance call and reused after that. Any isIgnoreAll value set
        /// during one run therefore stays on this object until the next ImportVendorData call
        /// clears it.
        /// </summary>
        private static ImportVendorClass m_ImportVendorClass;

        //Ignore all errors
        public bool isIgnoreAll = false;

        //Quit the process
        public bool isQuit = false;

        //Ctor
        public ImportVendorClass()
        {
        }

        #endregion Initialization

        #region Methods

        /// <summary>
        /// Get Intance Method
        /// </summary>
        /// <returns></returns>
        public static ImportVendorClass GetInstance()
        {
            // Lazy creation: the first call builds the instance and later calls return the same
            // object. No locking is done here, so creation is expected to happen from one thread
            // at a time.
            if (m_ImportVendorClass == null)
                m_ImportVendorClass = new ImportVendorClass();
            // Callers receive the shared object, not a copy, so a flag they set on it is visible
            // to every other holder.
            return m_ImportVendorClass;
        }
        /// <summary>
        /// Import Vendor
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="dt"></param>
        /// <param name="logDirectory"></param>
        /// <param name="defaultSettings"></param>
        /// <returns></returns>
        public VendorQBEntryCollection ImportVendorData(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            // Starts empty. Entries are appended in row order, one per row that is neither blank
            // nor skipped by the user. The collection reaches the caller only when the loop
            // finishes without a "No" answer or a cancellation.
            VendorQBEntryCollection VendorEntryColl = new VendorQBEntryCollection();
            // Clearing this at the start means an "ignore all" choice from an earlier run never
            // carries into this one. Within this call, once it is set, every later over-long or
            // invalid value in any column and row is stored as-is, with no prompt and no
            // truncation.
            isIgnoreAll = false;
            isQuit = false;
            // Both counters start at 1, so each progress report already counts the current row.
            // rowcount drives the first pass and the status text; rowcount1 is kept separate so
            // the second pass restarts from the beginning.
            int rowcount = 1;
            int rowcount1 = 1;

            //Get the backgroundworker handle
            BackgroundWorker bgWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            // The worker handle used below comes from
            // Application.OpenForms["TransactionImporter"], so that form must be open and of type
            // TransactionImporter.TransactionImporter before this method runs. For an empty table
            // the loop body never runs, which avoids the division by the row count below, and an
            // empty collection is returned.
            foreach (DataRow row in dt.Rows)
            {
                // Cancellation is checked once per row, before any work on it. A pending cancel
                // sends control to the else branch, which returns null and drops every entry built
                // so far instead of returning a partial result.
                if (!bgWorker.CancellationPending)
                {
                    // Fixed pause on the worker thread. For 200 rows this pass takes at least 20
                    // seconds, and the second pass below adds the same again.
                    Thread.Sleep(100);

                    // Any exception from ReportProgress is swallowed, for example the
                    // InvalidOperationException BackgroundWorker raises when WorkerReportsProgress
                    // is off, so progress reporting can never stop the import.
                    try
                    {
                        // Integer percentage of rows reached. For 3 rows the reports are 3*100/3
                        // style values 33, 66 and 100; the division truncates, so 1 of 3 reports
                        // 33, not 33.3.
                        bgWorker.ReportProgress((rowcount * 100 / dt.Rows.Count));
                    }
                    catch (Exception)
                    {
                    }
                    // Status text such as "2 of 5 records", built before the increment. Blank and
                    // skipped rows are counted too, so this follows the position in the table, not
                    // the number of vendors accepted.
                    CommonUtilities.GetInstance().ValidateRowCount = rowcount + " of " + dt.Rows.Count + " records";
                    // Incremented before the blank-row check, so a blank row that is skipped by
                    // continue still moves the progress on.
                    rowcount++;

                    try
                    {
                        // Counts DBNull cells in the row to detect rows that are entirely blank.
                        int count = 0;
                        bool isDtColEmpty = false;
                        for (int colCount = 0; colCount < dt.Columns.Count; colCount++)
                        {
                            // IsNull is true only for DBNull. A cell holding an empty string
                            // counts as filled here, even though the field checks below treat an
                            // empty string the same as a missing value.
                            isDtColEmpty = row.IsNull(dt.Columns[colCount]);
                            if (isDtColEmpty)
                            {
                                count++;
                                // The flag is forced back to false until the null count reaches
                                // the column total. With 3 columns all DBNull the count ends at 3
                                // and the flag stays true; with any filled cell the count stays
                                // below 3 and the flag ends false.
                                if (count != dt.Columns.Count)
                                {
                                    isDtColEmpty = false;
                                }
                            }
                        }

                        // Only a fully DBNull row is skipped, before any entry is created for it.
                        // Any exception from the check is swallowed by the empty catch and the row
                        // is processed normally.
                        if (isDtColEmpty && count == dt.Columns.Count)
                            continue;
                    }
                    catch
                    {

                    }

                    #region Excel QuickBooks Uid
                    // Declared per row for the OpenBalanceDate block further down. No other field
                    // block reads them.
                    DateTime parsedDate;
                    string date = string.Empty;
                    #endregion

                    // A fresh entry per row. Properties whose column is absent from the table or
                    // whose cell is empty are never assigned and keep whatever default
                    // VendorQBEntry gives them.
                    VendorQBEntry VendorEntry = new VendorQBEntry();

                    #region Checking Mandatory fields

                    #region Name
                    // Name is read only when the column exists and the cell text is non-empty.
                    // DBNull.ToString() yields an empty string, so a null cell is treated the same
                    // as a missing column. Values up to 41 characters are copied unchanged.
                    if (dt.Columns.Contains("Name") && row["Name"].ToString() != string.Empty)
                    {
                        // Length limit of 41. A 45-character name triggers the prompt below unless
                        // the user has already chosen to stop being prompted.
                        if (row["Name"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                // The message box result decides the row's fate. Cancel drops this
                                // row, No ends the whole import with null, Ignore keeps the first
                                // 41 characters, and Abort keeps the full text and switches off
                                // all later prompts. The same four-way pattern repeats for every
                                // checked column below.
                                DialogResult result1 = CommonUtilities.ShowMessage("This Name (" + row["Name"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                // DialogResult values are compared by their enum names. Any other
                                // result, such as OK or Yes, matches no branch: Name is left
                                // unset, but the row still goes on and is added.
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.Name = row["Name"].ToString().Substring(0, 41);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    // Abort sets isIgnoreAll and stores the untruncated value. The
                                    // 45-character name from the example goes in whole, and later
                                    // rows skip every prompt.
                                    isIgnoreAll = true;
                                    VendorEntry.Name = row["Name"].ToString();
                                }
                            }
                            else
                                VendorEntry.Name = row["Name"].ToString();
                        }
                        else
                            VendorEntry.Name = row["Name"].ToString();
                    }
                    #endregion

                    #region IsActive
                    // IsActive is handled as a boolean. The column must exist, but a cell holding
                    // the literal text "<None>" or nothing at all leaves the property unset.
                    if (dt.Columns.Contains("IsActive"))
                    {
                        if (row["IsActive"].ToString() != "<None>" && row["IsActive"].ToString() != string.Empty)
                        {
                            int num = 0;
                            // Whole numbers map to a boolean by sign: "2" gives "true", while "0"
                            // and "-3" give "false".
                            if (int.TryParse(row["IsActive"].ToString(), out num))
                            {
                                // Convert.ToInt32 reads the same text that int.TryParse already
                                // accepted, so it yields the same number as num.
                                VendorEntry.IsActive = Convert.ToInt32(row["IsActive"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strIsActive = string.Empty;
                                // Text values are matched case-insensitively and stored
                                // lowercased, so "TRUE" is stored as "true" and "False" as
                                // "false".
                                if (row["IsActive"].ToString().ToLower() == "true")
                                {
                                    VendorEntry.IsActive = row["IsActive"].ToString().ToLower();
                                }
                                else if (row["IsActive"].ToString().ToLower() != "false")
                                {
                                    // Anything else is marked invalid and prompts the user below.
                                    // Examples are "yes" or "1.0", since "1.0" fails int.TryParse
                                    // and is neither true nor false.
                                    strIsActive = "invalid";
                                }
                                else
                                {
                                    VendorEntry.IsActive = row["IsActive"].ToString().ToLower();
                                }

                                // The marker string is non-empty only for invalid text, so valid
                                // values never reach the prompt.
                                if (strIsActive != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Ignore and Abort both store the raw cell text, not a
                                        // lowercased form. An input of "Yes" is therefore stored
                                        // as "Yes".
                                        DialogResult result = CommonUtilities.ShowMessage("This IsActive (" + row["IsActive"].ToString() + ") is invalid for this mapping." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            VendorEntry.IsActive = row["IsActive"].ToString();
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            // Abort also switches off prompting for the rest of
                                            // the run, so later invalid boolean text is stored raw
                                            // without asking.
                                            isIgnoreAll = true;
                                            VendorEntry.IsActive = row["IsActive"].ToString();

                                        }
                                    }
                                    else
                                        VendorEntry.IsActive = row["IsActive"].ToString();
                                }
                            }
                        }
                    }
                    #endregion

                    #region CompanyName
                    // CompanyName follows the Name pattern with the same 41-character limit.
                    // Ignore keeps the first 41 characters, and Abort or an earlier ignore-all
                    // choice keeps the full text.
                    if (dt.Columns.Contains("CompanyName") && row["CompanyName"].ToString() != string.Empty)
                    {
                        if (row["CompanyName"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                // A Cancel here drops the row even though Name and IsActive were
                                // already set on the entry, because the entry is only added at the
                                // end of the loop body.
                                DialogResult result1 = CommonUtilities.ShowMessage("This CompanyName (" + row["CompanyName"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.CompanyName = row["CompanyName"].ToString().Substring(0, 41);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.CompanyName = row["CompanyName"].ToString();
                                }
                            }
                            else
                                VendorEntry.CompanyName = row["CompanyName"].ToString();
                        }
                        else
                            VendorEntry.CompanyName = row["CompanyName"].ToString();
                    }
                    #endregion

                    #region Salutation
                    // Salutation has a 15-character limit. A 20-character salutation keeps its
                    // first 15 characters on Ignore.
                    if (dt.Columns.Contains("Salutation") && row["Salutation"].ToString() != string.Empty)
                    {
                        if (row["Salutation"].ToString().Length > 15)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Salutation (" + row["Salutation"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.Salutation = row["Salutation"].ToString().Substring(0, 15);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.Salutation = row["Salutation"].ToString();
                                }
                            }
                            else
                                VendorEntry.Salutation = row["Salutation"].ToString();
                        }
                        else
                            VendorEntry.Salutation = row["Salutation"].ToString();
                    }
                    #endregion

                    #region FirstName
                    // FirstName has a 25-character limit. On Ignore, Substring(0, 25) keeps the
                    // leading 25 characters.
                    if (dt.Columns.Contains("FirstName") && row["FirstName"].ToString() != string.Empty)
                    {
                        if (row["FirstName"].ToString().Length > 25)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This FirstName (" + row["FirstName"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.FirstName = row["FirstName"].ToString().Substring(0, 25); 
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.FirstName = row["FirstName"].ToString();
                                }
                            }
                            else
                                VendorEntry.FirstName = row["FirstName"].ToString();
                        }
                        else
                            VendorEntry.FirstName = row["FirstName"].ToString();
                    }
                    #endregion

                    #region MiddleName
                    // MiddleName has a 5-character limit, the smallest of the name fields. A
                    // 9-character middle name becomes its first 5 characters on Ignore.
                    if (dt.Columns.Contains("MiddleName") && row["MiddleName"].ToString() != string.Empty)
                    {
                        if (row["MiddleName"].ToString().Length > 5)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This MiddleName (" + row["MiddleName"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.MiddleName = row["MiddleName"].ToString().Substring(0, 5);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.MiddleName = row["MiddleName"].ToString();
                                }
                            }
                            else
                                VendorEntry.MiddleName = row["MiddleName"].ToString();
                        }
                        else
                            VendorEntry.MiddleName = row["MiddleName"].ToString();
                    }
                    #endregion

                    #region LastName
                    // LastName has the same 25-character limit and prompt handling as FirstName.
                    if (dt.Columns.Contains("LastName") && row["LastName"].ToString() != string.Empty)
                    {
                        if (row["LastName"].ToString().Length > 25)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This LastName (" + row["LastName"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.LastName = row["LastName"].ToString().Substring(0, 25);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.LastName = row["LastName"].ToString();
                                }
                            }
                            else
                                VendorEntry.LastName = row["LastName"].ToString();
                        }
                        else
                            VendorEntry.LastName = row["LastName"].ToString();
                    }
                    #endregion

                    #region ClassRef.FullName
                    // The class reference is read from the ClassRefFullName column, with a limit
                    // of 1000 characters. The reference object is built from an empty string and
                    // the cell text.
                    if (dt.Columns.Contains("ClassRefFullName") && row["ClassRefFullName"].ToString() != string.Empty)
                    {
                        if (row["ClassRefFullName"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Class name (" + row["ClassRefFullName"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                {
                                    // On Ignore, a reference is first built from the full text. If
                                    // it reports both FullName and ListID as null, FullName is set
                                    // to null and that object is kept; otherwise it is replaced by
                                    // one built from the first 1000 characters.
                                    VendorEntry.ClassRef = new QuickBookEntities.ClassRef(string.Empty, row["ClassRefFullName"].ToString());
                                    if (VendorEntry.ClassRef.FullName == null && VendorEntry.ClassRef.ListID == null)
                                        VendorEntry.ClassRef.FullName = null;
                                    else
                                        VendorEntry.ClassRef = new QuickBookEntities.ClassRef(string.Empty, row["ClassRefFullName"].ToString().Substring(0, 1000));
                                }
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    // Abort keeps the reference built from the full, untruncated
                                    // text and turns on ignore-all.
                                    VendorEntry.ClassRef = new QuickBookEntities.ClassRef(string.Empty, row["ClassRefFullName"].ToString());
                                    if (VendorEntry.ClassRef.FullName == null && VendorEntry.ClassRef.ListID == null)
                                        VendorEntry.ClassRef.FullName = null;
                                }
                            }
                            else
                            {
                                // With ignore-all already on, the over-long text is used whole,
                                // with no prompt.
                                VendorEntry.ClassRef = new QuickBookEntities.ClassRef(string.Empty, row["ClassRefFullName"].ToString());
                                if (VendorEntry.ClassRef.FullName == null && VendorEntry.ClassRef.ListID == null)
                                    VendorEntry.ClassRef.FullName = null;
                            }
                        }
                        else
                        {
                            // Within the limit, the reference is built straight from the cell
                            // text. The null check that follows only affects objects whose
                            // FullName and ListID are both null.
                            VendorEntry.ClassRef = new QuickBookEntities.ClassRef(string.Empty, row["ClassRefFullName"].ToString());
                            if (VendorEntry.ClassRef.FullName == null && VendorEntry.ClassRef.ListID == null)
                                VendorEntry.ClassRef.FullName = null;
                        }
                    }
                    #endregion


                    // A new address object per row, filled by the ten address columns below (five
                    // lines, city, state, postal code, country and note). It is attached to the
                    // entry only after all ten are read.
                    QuickBookEntities.VendorAddress vendradd = new QuickBookEntities.VendorAddress();
                    #region VendorAddress
                    if (dt.Columns.Contains("VendorAddr1") && row["VendorAddr1"].ToString() != string.Empty)
                    {
                        if (row["VendorAddr1"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Vendor Addr1 (" + row["VendorAddr1"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    vendradd.Addr1 = row["VendorAddr1"].ToString().Substring(0, 41);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    vendradd.Addr1 = row["VendorAddr1"].ToString();

                                }
                            }
                            else
                                vendradd.Addr1 = row["VendorAddr1"].ToString();
                        }
                        else
                            vendradd.Addr1 = row["VendorAddr1"].ToString();
                    }
                    if (dt.Columns.Contains("VendorAddr2") && row["VendorAddr2"].ToString() != string.Empty)
                    {
                        if (row["VendorAddr2"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Vendor Addr2 (" + row["VendorAddr2"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    vendradd.Addr2 = row["VendorAddr2"].ToString().Substring(0, 41);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    vendradd.Addr2 = row["VendorAddr2"].ToString();

                                }
                            }
                            else
                                vendradd.Addr2 = row["VendorAddr2"].ToString();
                        }
                        else
                            vendradd.Addr2 = row["VendorAddr2"].ToString();
                    }
                    if (dt.Columns.Contains("VendorAddr3") && row["VendorAddr3"].ToString() != string.Empty)
                    {
                        if (row["VendorAddr3"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Vendor Add3 (" + row["VendorAddr3"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    vendradd.Addr3 = row["VendorAddr3"].ToString().Substring(0, 41);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    vendradd.Addr3 = row["VendorAddr3"].ToString();

                                }
                            }
                            else
                                vendradd.Addr3 = row["VendorAddr3"].ToString();
                        }
                        else
                            vendradd.Addr3 = row["VendorAddr3"].ToString();
                    }
                    if (dt.Columns.Contains("VendorAddr4") && row["VendorAddr4"].ToString() != string.Empty)
                    {
                        if (row["VendorAddr4"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Vendor Add4 (" + row["VendorAddr4"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    vendradd.Addr4 = row["VendorAddr4"].ToString().Substring(0, 41);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    vendradd.Addr4 = row["VendorAddr4"].ToString();

                                }
                            }
                            else
                                vendradd.Addr4 = row["VendorAddr4"].ToString();
                        }
                        else
                            vendradd.Addr4 = row["VendorAddr4"].ToString();
                    }
                    if (dt.Columns.Contains("VendorAddr5") && row["VendorAddr5"].ToString() != string.Empty)
                    {
                        if (row["VendorAddr5"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Vendor Add5 (" + row["VendorAddr5"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    vendradd.Addr5 = row["VendorAddr5"].ToString().Substring(0, 41);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    vendradd.Addr5 = row["VendorAddr5"].ToString();

                                }
                            }
                            else
                                vendradd.Addr5 = row["VendorAddr5"].ToString();
                        }
                        else
                            vendradd.Addr5 = row["VendorAddr5"].ToString();
                    }
                    // City has a 31-character limit. A 35-character city keeps its first 31
                    // characters on Ignore.
                    if (dt.Columns.Contains("VendorCity") && row["VendorCity"].ToString() != string.Empty)
                    {
                        if (row["VendorCity"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Vendor City (" + row["VendorCity"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    vendradd.City = row["VendorCity"].ToString().Substring(0, 31);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    vendradd.City = row["VendorCity"].ToString();

                                }
                            }
                            else
                                vendradd.City = row["VendorCity"].ToString();
                        }
                        else
                            vendradd.City = row["VendorCity"].ToString();
                    }
                    // State has a 21-character limit. It is checked for length only, with no check
                    // of its content.
                    if (dt.Columns.Contains("VendorState") && row["VendorState"].ToString() != string.Empty)
                    {
                        if (row["VendorState"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Vendor State (" + row["VendorState"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    vendradd.State = row["VendorState"].ToString().Substring(0, 21);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    vendradd.State = row["VendorState"].ToString();

                                }
                            }
                            else
                                vendradd.State = row["VendorState"].ToString();
                        }
                        else
                            vendradd.State = row["VendorState"].ToString();
                    }
                    // Postal code has a 13-character limit. It is checked by length only, so any
                    // characters are accepted.
                    if (dt.Columns.Contains("VendorPostalCode") && row["VendorPostalCode"].ToString() != string.Empty)
                    {
                        if (row["VendorPostalCode"].ToString().Length > 13)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Vendor Postal Code (" + row["VendorPostalCode"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    vendradd.PostalCode = row["VendorPostalCode"].ToString().Substring(0, 13);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    vendradd.PostalCode = row["VendorPostalCode"].ToString();

                                }
                            }
                            else
                                vendradd.PostalCode = row["VendorPostalCode"].ToString();
                        }
                        else
                            vendradd.PostalCode = row["VendorPostalCode"].ToString();

                    }
                    // Country has a 31-character limit, the same as City.
                    if (dt.Columns.Contains("VendorCountry") && row["VendorCountry"].ToString() != string.Empty)
                    {
                        if (row["VendorCountry"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Vendor Country (" + row["VendorCountry"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    vendradd.Country = row["VendorCountry"].ToString().Substring(0, 31);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    vendradd.Country = row["VendorCountry"].ToString();

                                }
                            }
                            else
                                vendradd.Country = row["VendorCountry"].ToString();
                        }
                        else
                            vendradd.Country = row["VendorCountry"].ToString();
                    }
                   


                    // The VendorNote column is stored on the address object, not on the entry
                    // itself, with a 41-character limit.
                    if (dt.Columns.Contains("VendorNote") && row["VendorNote"].ToString() != string.Empty)
                    {
                        if (row["VendorNote"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Vendor Note (" + row["VendorNote"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    vendradd.Note = row["VendorNote"].ToString().Substring(0, 41);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    vendradd.Note = row["VendorNote"].ToString();
                                }
                            }
                            else
                                vendradd.Note = row["VendorNote"].ToString();
                        }
                        else
                            vendradd.Note = row["VendorNote"].ToString();
                    }
                    // The address is attached only if at least one of its ten fields was assigned.
                    // Fields are assigned only from non-empty cell text, so a row with no address
                    // columns adds nothing to VendorAddress.
                    if (vendradd.Addr1 != null || vendradd.Addr2 != null || vendradd.Addr3 != null || vendradd.Addr4 != null || vendradd.Addr5 != null || vendradd.City != null || vendradd.Country != null || vendradd.PostalCode != null || vendradd.State != null || vendradd.Note != null)
                        VendorEntry.VendorAddress.Add(vendradd);
                    #endregion

                    #region Phone#
                    // Phone has a 21-character limit. Only the length is checked, and no digit or
                    // format check is made.
                    if (dt.Columns.Contains("Phone") && row["Phone"].ToString() != string.Empty)
                    {
                        if (row["Phone"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Phone (" + row["Phone"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.Phone = row["Phone"].ToString().Substring(0, 21);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.Phone = row["Phone"].ToString();
                                }
                            }
                            else
                                VendorEntry.Phone = row["Phone"].ToString();
                        }
                        else
                            VendorEntry.Phone = row["Phone"].ToString();
                    }
                    #endregion

                    #region AltPhone
                    // AltPhone has the same 21-character limit as Phone.
                    if (dt.Columns.Contains("AltPhone") && row["AltPhone"].ToString() != string.Empty)
                    {
                        if (row["AltPhone"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This AltPhone (" + row["AltPhone"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.AltPhone = row["AltPhone"].ToString().Substring(0, 21);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.AltPhone = row["AltPhone"].ToString();
                                }
                            }
                            else
                                VendorEntry.AltPhone = row["AltPhone"].ToString();
                        }
                        else
                            VendorEntry.AltPhone = row["AltPhone"].ToString();
                    }
                    #endregion

                    #region Fax#
                    // Fax has the same 21-character limit as the phone fields.
                    if (dt.Columns.Contains("Fax") && row["Fax"].ToString() != string.Empty)
                    {
                        if (row["Fax"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Fax (" + row["Fax"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.Fax = row["Fax"].ToString().Substring(0, 21);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.Fax = row["Fax"].ToString();
                                }
                            }
                            else
                                VendorEntry.Fax = row["Fax"].ToString();
                        }
                        else
                            VendorEntry.Fax = row["Fax"].ToString();
                    }
                    #endregion

                    #region Email
                    // Email has a 1023-character limit. Only the length is checked, with no
                    // address-format check.
                    if (dt.Columns.Contains("Email") && row["Email"].ToString() != string.Empty)
                    {
                        if (row["Email"].ToString().Length > 1023)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Email (" + row["Email"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.Email = row["Email"].ToString().Substring(0, 1023);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.Email = row["Email"].ToString();
                                }
                            }
                            else
                                VendorEntry.Email = row["Email"].ToString();
                        }
                        else
                            VendorEntry.Email = row["Email"].ToString();
                    }
                    #endregion

                    #region Contact
                    // Contact has a 41-character limit.
                    if (dt.Columns.Contains("Contact") && row["Contact"].ToString() != string.Empty)
                    {
                        if (row["Contact"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Contact (" + row["Contact"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.Contact = row["Contact"].ToString().Substring(0, 41);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.Contact = row["Contact"].ToString();
                                }
                            }
                            else
                                VendorEntry.Contact = row["Contact"].ToString();
                        }
                        else
                            VendorEntry.Contact = row["Contact"].ToString();
                    }
                    #endregion

                    #region AltContact
                    // AltContact has the same 41-character limit as Contact.
                    if (dt.Columns.Contains("AltContact") && row["AltContact"].ToString() != string.Empty)
                    {
                        if (row["AltContact"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This AltContact (" + row["AltContact"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.AltContact = row["AltContact"].ToString().Substring(0, 41);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.AltContact = row["AltContact"].ToString();
                                }
                            }
                            else
                                VendorEntry.AltContact = row["AltContact"].ToString();
                        }
                        else
                            VendorEntry.AltContact = row["AltContact"].ToString();
                    }
                    #endregion

                    #region NameOnCheck
                    // NameOnCheck has a 41-character limit. A 50-character value keeps its first
                    // 41 characters on Ignore.
                    if (dt.Columns.Contains("NameOnCheck") && row["NameOnCheck"].ToString() != string.Empty)
                    {
                        if (row["NameOnCheck"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This NameOnCheck (" + row["NameOnCheck"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.NameOnCheck = row["NameOnCheck"].ToString().Substring(0, 41);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.NameOnCheck = row["NameOnCheck"].ToString();
                                }
                            }
                            else
                                VendorEntry.NameOnCheck = row["NameOnCheck"].ToString();
                        }
                        else
                            VendorEntry.NameOnCheck = row["NameOnCheck"].ToString();
                    }
                    #endregion

                    #region AccountNumber
                    // AccountNumber has a 99-character limit and is stored as text. No numeric
                    // check is made.
                    if (dt.Columns.Contains("AccountNumber") && row["AccountNumber"].ToString() != string.Empty)
                    {
                        if (row["AccountNumber"].ToString().Length > 99)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Account Number (" + row["AccountNumber"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.AccountNumber = row["AccountNumber"].ToString().Substring(0, 99);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.AccountNumber = row["AccountNumber"].ToString();
                                }
                            }
                            else
                                VendorEntry.AccountNumber = row["AccountNumber"].ToString();
                        }
                        else
                            VendorEntry.AccountNumber = row["AccountNumber"].ToString();
                    }
                    #endregion

                    #region Notes
                    // Notes has the largest limit, 4095 characters. The whole text is placed in
                    // the prompt message, so a very long note makes a very long message box.
                    if (dt.Columns.Contains("Notes") && row["Notes"].ToString() != string.Empty)
                    {
                        if (row["Notes"].ToString().Length > 4095)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Notes (" + row["Notes"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.Notes = row["Notes"].ToString().Substring(0, 4095);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.Notes = row["Notes"].ToString();
                                }
                            }
                            else
                                VendorEntry.Notes = row["Notes"].ToString();
                        }
                        else
                            VendorEntry.Notes = row["Notes"].ToString();
                    }
                    #endregion

                    #region VendorType.FullName
                    // The vendor type reference is built from a single string with a 159-character
                    // limit. Only its FullName is tested for null, unlike the class reference
                    // above.
                    if (dt.Columns.Contains("VendorTypeFullName") && row["VendorTypeFullName"].ToString() != string.Empty)
                    {
                        if (row["VendorTypeFullName"].ToString().Length > 159)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This VendorType FullName (" + row["VendorTypeFullName"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                {
                                    // On Ignore, the reference is built from the full text. If its
                                    // FullName is not null, it is rebuilt from the first 159
                                    // characters; if it is null, the object is kept with FullName
                                    // set to null.
                                    VendorEntry.VendorTypeRef = new QuickBookEntities.VendorTypeRef(row["VendorTypeFullName"].ToString());
                                    if (VendorEntry.VendorTypeRef.FullName == null)
                                        VendorEntry.VendorTypeRef.FullName = null;
                                    else
                                        VendorEntry.VendorTypeRef = new QuickBookEntities.VendorTypeRef(row["VendorTypeFullName"].ToString().Substring(0, 159));
                                }
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.VendorTypeRef = new QuickBookEntities.VendorTypeRef(row["VendorTypeFullName"].ToString());
                                    if (VendorEntry.VendorTypeRef.FullName == null)
                                        VendorEntry.VendorTypeRef.FullName = null;
                                }
                            }
                            else
                            {
                                VendorEntry.VendorTypeRef = new QuickBookEntities.VendorTypeRef(row["VendorTypeFullName"].ToString());
                                if (VendorEntry.VendorTypeRef.FullName == null)
                                    VendorEntry.VendorTypeRef.FullName = null;
                            }
                        }
                        else
                        {
                            VendorEntry.VendorTypeRef = new QuickBookEntities.VendorTypeRef(row["VendorTypeFullName"].ToString());
                            if (VendorEntry.VendorTypeRef.FullName == null)
                                VendorEntry.VendorTypeRef.FullName = null;
                        }
                    }
                    #endregion

                    #region Terms.FullName
                    // The terms reference has a 31-character limit and the same
                    // build-then-truncate handling on Ignore as the vendor type reference.
                    if (dt.Columns.Contains("TermsFullName") && row["TermsFullName"].ToString() != string.Empty)
                    {
                        if (row["TermsFullName"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This TermRef FullName  (" + row["TermsFullName"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                {
                                    VendorEntry.TermsRef = new QuickBookEntities.TermsRef(row["TermsFullName"].ToString());
                                    if (VendorEntry.TermsRef.FullName == null)
                                        VendorEntry.TermsRef.FullName = null;
                                    else
                                        VendorEntry.TermsRef = new QuickBookEntities.TermsRef(row["TermsFullName"].ToString().Substring(0, 31));
                                }
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.TermsRef = new QuickBookEntities.TermsRef(row["TermsFullName"].ToString());
                                    if (VendorEntry.TermsRef.FullName == null)
                                        VendorEntry.TermsRef.FullName = null;
                                }
                            }
                            else
                            {
                                VendorEntry.TermsRef = new QuickBookEntities.TermsRef(row["TermsFullName"].ToString());
                                if (VendorEntry.TermsRef.FullName == null)
                                    VendorEntry.TermsRef.FullName = null;
                            }
                        }
                        else
                        {
                            VendorEntry.TermsRef = new QuickBookEntities.TermsRef(row["TermsFullName"].ToString());
                            if (VendorEntry.TermsRef.FullName == null)
                                VendorEntry.TermsRef.FullName = null;
                        }
                    }
                    #endregion

                    #region CreditLimit
                    // CreditLimit is checked as a number, not by length.
                    if (dt.Columns.Contains("CreditLimit") && row["CreditLimit"].ToString() != string.Empty)
                    {
                        decimal CreditLimit;
                        // decimal.TryParse uses the current culture. Under en-US, "1,500" is
                        // accepted as 1500, while "abc" fails and leads to the prompt.
                        if (!decimal.TryParse(row["CreditLimit"].ToString(), out CreditLimit))
                        {
                            if (!isIgnoreAll)
                            {
                                // Ignore and Abort both keep the unparsed text as given, with no
                                // number formatting.
                                DialogResult result1 = CommonUtilities.ShowMessage("This CreditLimit ( " + row["CreditLimit"].ToString() + " ) is not valid for quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.CreditLimit = row["CreditLimit"].ToString();
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    // Abort stores the raw text and switches off prompting for
                                    // every later field and row.
                                    isIgnoreAll = true;
                                    VendorEntry.CreditLimit = row["CreditLimit"].ToString();
                                }
                            }
                            else
                            {
                                // With ignore-all on, the invalid text is stored unchanged and
                                // unformatted.
                                VendorEntry.CreditLimit = row["CreditLimit"].ToString();
                            }
                        }
                        else
                        {
                            // Valid numbers are padded to at least eight integer digits with two
                            // decimals. "1500" becomes "00001500.00", "1234.5" becomes
                            // "00001234.50", and "123456789" becomes "123456789.00", since extra
                            // integer digits are kept. The decimal separator in the output follows
                            // the current culture.
                            VendorEntry.CreditLimit = string.Format("{0:00000000.00}", Convert.ToDouble(row["CreditLimit"].ToString()));
                        }
                    }
                    #endregion

                    #region VendorTaxIdent
                    // VendorTaxIdent has a 15-character limit. Only the length is checked, with no
                    // check of its content.
                    if (dt.Columns.Contains("VendorTaxIdent") && row["VendorTaxIdent"].ToString() != string.Empty)
                    {
                        if (row["VendorTaxIdent"].ToString().Length > 15)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This VendorTaxIdent (" + row["VendorTaxIdent"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.VendorTaxIdent = row["VendorTaxIdent"].ToString().Substring(0, 15);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.VendorTaxIdent = row["VendorTaxIdent"].ToString();
                                }
                            }
                            else
                                VendorEntry.VendorTaxIdent = row["VendorTaxIdent"].ToString();
                        }
                        else
                            VendorEntry.VendorTaxIdent = row["VendorTaxIdent"].ToString();
                    }
                    #endregion

                    #region IsVendorEligibleFor1099
                    // IsVendorEligibleFor1099 uses the same boolean rules as IsActive: "<None>" or
                    // empty leaves it unset, a whole number maps by sign, and true or false text
                    // in any case is stored lowercased.
                    if (dt.Columns.Contains("IsVendorEligibleFor1099"))
                    {
                        if (row["IsVendorEligibleFor1099"].ToString() != "<None>" && row["IsVendorEligibleFor1099"].ToString() != string.Empty)
                        {
                            int num = 0;
                            if (int.TryParse(row["IsVendorEligibleFor1099"].ToString(), out num))
                            {
                                // A value of "1" gives "true", and "0" or any negative number
                                // gives "false".
                                VendorEntry.IsVendorEligibleFor1099 = Convert.ToInt32(row["IsVendorEligibleFor1099"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strIsVendorEligibleFor1099 = string.Empty;
                                if (row["IsVendorEligibleFor1099"].ToString().ToLower() == "true")
                                {
                                    VendorEntry.IsVendorEligibleFor1099 = row["IsVendorEligibleFor1099"].ToString().ToLower();
                                }
                                else if (row["IsVendorEligibleFor1099"].ToString().ToLower() != "false")
                                {
                                    // Text such as "Y" is neither a whole number nor true or
                                    // false, so it marks the value invalid and prompts the user.
                                    strIsVendorEligibleFor1099 = "invalid";
                                }
                                else
                                {
                                    VendorEntry.IsVendorEligibleFor1099 = row["IsVendorEligibleFor1099"].ToString().ToLower();
                                }

                                if (strIsVendorEligibleFor1099 != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Ignore and Abort store the raw text, so "Y" would be
                                        // stored as "Y".
                                        DialogResult result = CommonUtilities.ShowMessage("This IsVendorEligibleFor1099 (" + row["IsVendorEligibleFor1099"].ToString() + ") is invalid for this mapping." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            VendorEntry.IsVendorEligibleFor1099 = row["IsVendorEligibleFor1099"].ToString();
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            VendorEntry.IsVendorEligibleFor1099 = row["IsVendorEligibleFor1099"].ToString();

                                        }
                                    }
                                    else
                                        VendorEntry.IsVendorEligibleFor1099 = row["IsVendorEligibleFor1099"].ToString();
                                }
                            }
                        }
                    }
                    #endregion
                    #region OpeningBalance
                    // OpenBalance uses the same parse-and-format rule as CreditLimit, read from
                    // the OpenBalance column.
                    if (dt.Columns.Contains("OpenBalance") && row["OpenBalance"].ToString() != string.Empty)
                    {
                        decimal Balance;
                        if (!decimal.TryParse(row["OpenBalance"].ToString(), out Balance))
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This OpenBalance( " + row["OpenBalance"].ToString() + " ) is not valid for quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.OpenBalance = row["OpenBalance"].ToString();
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.OpenBalance = row["OpenBalance"].ToString();
                                }
                            }
                            else
                            {
                                VendorEntry.OpenBalance = row["OpenBalance"].ToString();
                            }
                        }
                        else
                        {
                            // A valid balance is padded like CreditLimit: "-25" becomes
                            // "-00000025.00" and "0.5" becomes "00000000.50".
                            VendorEntry.OpenBalance = string.Format("{0:00000000.00}", Convert.ToDouble(row["OpenBalance"].ToString()));
                        }
                    }
                    #endregion

                    #region Customer.OpenBalanceDate
                    if (dt.Columns.Contains("OpenBalanceDate") && row["OpenBalanceDate"].ToString() != string.Empty)
                    {
                        // The date is first tried with DateTime.TryParse in the current culture.
                        // Only when that fails is a fixed day-first pattern tried.
                        date = row["OpenBalanceDate"].ToString();
                        //to check date type is valid or not

                        if (!DateTime.TryParse(date, out parsedDate))
                        {
                            // Fallback state for the day-first attempt. isDateTime records whether
                            // ParseExact succeeded, because ParseExact reports failure by
                            // throwing.
                            DateTime dateTime = new DateTime();
                            bool isDateTime = false;
                            try
                            {
                                // The fallback requires the exact pattern dd/MM/yyyy under the
                                // invariant culture. A day-first value whose day is above 12 fails
                                // under a month-first culture and is accepted here instead.
                                dateTime = DateTime.ParseExact(date,
                                    "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                isDateTime = true;
                            }
                            catch
                            {
                                isDateTime = false;
                            }

                            // When both attempts fail, the user is prompted. Ignore and Abort
                            // store the raw text, not a reformatted date.
                            if (!isDateTime)
                            {
                                if (!isIgnoreAll)
                                {
                                    // Unlike the length prompts, this prompt has no truncation:
                                    // every accepting outcome keeps the cell text unchanged.
                                    DialogResult result1 = CommonUtilities.ShowMessage("This OpenBalanceDate (" + date + ") is not valid for this mapping." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result1) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result1) == "No")
                                        return null;
                                    else if (Convert.ToString(result1) == "Ignore")
                                        VendorEntry.OpenBalanceDate = date;
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        VendorEntry.OpenBalanceDate = date;
                                    }
                                }
                                else
                                    VendorEntry.OpenBalanceDate = date;
                            }
                            else
                            {
                                // A day-first date that parsed in the fallback is stored as
                                // yyyy-MM-dd.
                                parsedDate = dateTime;
                                VendorEntry.OpenBalanceDate = dateTime.ToString("yyyy-MM-dd");
                            }
                        }
                        else
                        {
                            // The culture parse succeeded, so the text is parsed again and stored
                            // as yyyy-MM-dd. An ambiguous value whose two leading parts are both
                            // 12 or less is read in the current culture's order, never through the
                            // day-first fallback.
                            parsedDate = Convert.ToDateTime(date);
                            VendorEntry.OpenBalanceDate = (DateTime.Parse(date)).ToString("yyyy-MM-dd");
                        }
                    }
                    #endregion

                    #region BillingRateRef.FullName
                    // The billing rate reference has a 31-character limit and the same
                    // build-then-truncate handling on Ignore as the terms reference.
                    if (dt.Columns.Contains("BillingRateFullName") && row["BillingRateFullName"].ToString() != string.Empty)
                    {
                        if (row["BillingRateFullName"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This BillingRate FullName  (" + row["BillingRateFullName"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                {
                                    VendorEntry.BillingRateRef = new QuickBookEntities.BillingRateRef(row["BillingRateFullName"].ToString());
                                    if (VendorEntry.BillingRateRef.FullName == null)
                                        VendorEntry.BillingRateRef.FullName = null;
                                    else
                                        VendorEntry.BillingRateRef = new QuickBookEntities.BillingRateRef(row["BillingRateFullName"].ToString().Substring(0, 31));
                                }
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.BillingRateRef = new QuickBookEntities.BillingRateRef(row["BillingRateFullName"].ToString());
                                    if (VendorEntry.BillingRateRef.FullName == null)
                                        VendorEntry.BillingRateRef.FullName = null;
                                }
                            }
                            else
                            {
                                VendorEntry.BillingRateRef = new QuickBookEntities.BillingRateRef(row["BillingRateFullName"].ToString());
                                if (VendorEntry.BillingRateRef.FullName == null)
                                    VendorEntry.BillingRateRef.FullName = null;
                            }
                        }
                        else
                        {
                            VendorEntry.BillingRateRef = new QuickBookEntities.BillingRateRef(row["BillingRateFullName"].ToString());
                            if (VendorEntry.BillingRateRef.FullName == null)
                                VendorEntry.BillingRateRef.FullName = null;
                        }
                    }
                    #endregion

                    #region ExternalGUID
                    // ExternalGUID has a 41-character limit. A braced GUID string is 38 characters
                    // and fits; the content itself is not checked for GUID format.
                    if (dt.Columns.Contains("ExternalGUID") && row["ExternalGUID"].ToString() != string.Empty)
                    {
                        if (row["ExternalGUID"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This ExternalGUID (" + row["ExternalGUID"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.ExternalGUID = row["ExternalGUID"].ToString().Substring(0, 41);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.ExternalGUID = row["ExternalGUID"].ToString();
                                }
                            }
                            else
                                VendorEntry.ExternalGUID = row["ExternalGUID"].ToString();
                        }
                        else
                            VendorEntry.ExternalGUID = row["ExternalGUID"].ToString();
                    }
                    #endregion

                    // A static flag on the TransactionImporter type is read for every row. When it
                    // is false, the SalesTaxCodeFullName column is not read at all, even if
                    // present.
                    if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                    {

                        #region SalesTaxCodeRef.FullName
                        if (dt.Columns.Contains("SalesTaxCodeFullName") && row["SalesTaxCodeFullName"].ToString() != string.Empty)
                        {
                            // The sales tax code has a limit of just 3 characters. A 4-character
                            // code keeps its first 3 characters on Ignore.
                            if (row["SalesTaxCodeFullName"].ToString().Length > 3)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This SalesTaxCode FullName  (" + row["SalesTaxCodeFullName"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result1) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result1) == "No")
                                        return null;
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        // As with the other single-argument references, the
                                        // truncated rebuild happens only when the first object's
                                        // FullName is not null.
                                        VendorEntry.SalesTaxCodeRef = new QuickBookEntities.SalesTaxCodeRef(row["SalesTaxCodeFullName"].ToString());
                                        if (VendorEntry.SalesTaxCodeRef.FullName == null)
                                            VendorEntry.SalesTaxCodeRef.FullName = null;
                                        else
                                            VendorEntry.SalesTaxCodeRef = new QuickBookEntities.SalesTaxCodeRef(row["SalesTaxCodeFullName"].ToString().Substring(0, 3));
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        VendorEntry.SalesTaxCodeRef = new QuickBookEntities.SalesTaxCodeRef(row["SalesTaxCodeFullName"].ToString());
                                        if (VendorEntry.SalesTaxCodeRef.FullName == null)
                                            VendorEntry.SalesTaxCodeRef.FullName = null;
                                    }
                                }
                                else
                                {
                                    VendorEntry.SalesTaxCodeRef = new QuickBookEntities.SalesTaxCodeRef(row["SalesTaxCodeFullName"].ToString());
                                    if (VendorEntry.SalesTaxCodeRef.FullName == null)
                                        VendorEntry.SalesTaxCodeRef.FullName = null;
                                }
                            }
                            else
                            {
                                VendorEntry.SalesTaxCodeRef = new QuickBookEntities.SalesTaxCodeRef(row["SalesTaxCodeFullName"].ToString());
                                if (VendorEntry.SalesTaxCodeRef.FullName == null)
                                    VendorEntry.SalesTaxCodeRef.FullName = null;
                            }
                        }
                        #endregion

                    }

                    #region SalesTaxCountry
                    // SalesTaxCountry has a 31-character limit and is read regardless of the flag
                    // above.
                    if (dt.Columns.Contains("SalesTaxCountry") && row["SalesTaxCountry"].ToString() != string.Empty)
                    {
                        if (row["SalesTaxCountry"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This SalesTax Country (" + row["SalesTaxCountry"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.SalesTaxCountry = row["SalesTaxCountry"].ToString().Substring(0, 31);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.SalesTaxCountry = row["SalesTaxCountry"].ToString();
                                }
                            }
                            else
                                VendorEntry.SalesTaxCountry = row["SalesTaxCountry"].ToString();
                        }
                        else
                            VendorEntry.SalesTaxCountry = row["SalesTaxCountry"].ToString();
                    }
                    #endregion

                    #region IsSalesTaxAgency
                    // IsSalesTaxAgency follows the same boolean rules as IsActive, including the
                    // "<None>" placeholder and sign-based mapping of whole numbers.
                    if (dt.Columns.Contains("IsSalesTaxAgency"))
                    {
                        if (row["IsSalesTaxAgency"].ToString() != "<None>" && row["IsSalesTaxAgency"].ToString() != string.Empty)
                        {
                            int num = 0;
                            if (int.TryParse(row["IsSalesTaxAgency"].ToString(), out num))
                            {
                                VendorEntry.IsSalesTaxAgency = Convert.ToInt32(row["IsSalesTaxAgency"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strIsSalesTaxAgency = string.Empty;
                                if (row["IsSalesTaxAgency"].ToString().ToLower() == "true")
                                {
                                    VendorEntry.IsSalesTaxAgency = row["IsSalesTaxAgency"].ToString().ToLower();
                                }
                                else if (row["IsSalesTaxAgency"].ToString().ToLower() != "false")
                                {
                                    // Unrecognised text, for example "agency", marks the value
                                    // invalid and prompts the user.
                                    strIsSalesTaxAgency = "invalid";
                                }
                                else
                                {
                                    VendorEntry.IsSalesTaxAgency = row["IsSalesTaxAgency"].ToString().ToLower();
                                }

                                if (strIsSalesTaxAgency != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Ignore and Abort keep the raw text, not a normalised
                                        // boolean.
                                        DialogResult result = CommonUtilities.ShowMessage("This IsSalesTaxAgency (" + row["IsSalesTaxAgency"].ToString() + ") is invalid for this mapping." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            VendorEntry.IsSalesTaxAgency = row["IsSalesTaxAgency"].ToString();
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            VendorEntry.IsSalesTaxAgency = row["IsSalesTaxAgency"].ToString();

                                        }
                                    }
                                    else
                                        VendorEntry.IsSalesTaxAgency = row["IsSalesTaxAgency"].ToString();
                                }
                            }
                        }
                    }
                    #endregion

                    #region SalesTaxReturnRef.FullName
                    // The sales tax return reference has a 31-character limit and the same
                    // build-then-truncate handling as the other single-argument references.
                    if (dt.Columns.Contains("SalesTaxReturnFullName") && row["SalesTaxReturnFullName"].ToString() != string.Empty)
                    {
                        if (row["SalesTaxReturnFullName"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This SalesTaxReturn FullName  (" + row["SalesTaxReturnFullName"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                {
                                    VendorEntry.SalesTaxReturnRef = new QuickBookEntities.SalesTaxReturnRef(row["SalesTaxReturnFullName"].ToString());
                                    if (VendorEntry.SalesTaxReturnRef.FullName == null)
                                        VendorEntry.SalesTaxReturnRef.FullName = null;
                                    else
                                        VendorEntry.SalesTaxReturnRef = new QuickBookEntities.SalesTaxReturnRef(row["SalesTaxReturnFullName"].ToString().Substring(0, 31));
                                }
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.SalesTaxReturnRef = new QuickBookEntities.SalesTaxReturnRef(row["SalesTaxReturnFullName"].ToString());
                                    if (VendorEntry.SalesTaxReturnRef.FullName == null)
                                        VendorEntry.SalesTaxReturnRef.FullName = null;
                                }
                            }
                            else
                            {
                                VendorEntry.SalesTaxReturnRef = new QuickBookEntities.SalesTaxReturnRef(row["SalesTaxReturnFullName"].ToString());
                                if (VendorEntry.SalesTaxReturnRef.FullName == null)
                                    VendorEntry.SalesTaxReturnRef.FullName = null;
                            }
                        }
                        else
                        {
                            VendorEntry.SalesTaxReturnRef = new QuickBookEntities.SalesTaxReturnRef(row["SalesTaxReturnFullName"].ToString());
                            if (VendorEntry.SalesTaxReturnRef.FullName == null)
                                VendorEntry.SalesTaxReturnRef.FullName = null;
                        }
                    }
                    #endregion

                    #region TaxRegistrationNumber
                    // TaxRegistrationNumber has a 30-character limit, one less than the nearby
                    // 31-character fields. Ignore keeps the first 30 characters.
                    if (dt.Columns.Contains("TaxRegistrationNumber") && row["TaxRegistrationNumber"].ToString() != string.Empty)
                    {
                        if (row["TaxRegistrationNumber"].ToString().Length > 30)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This TaxRegistration Number (" + row["TaxRegistrationNumber"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.TaxRegistrationNumber = row["TaxRegistrationNumber"].ToString().Substring(0, 30);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.TaxRegistrationNumber = row["TaxRegistrationNumber"].ToString();
                                }
                            }
                            else
                                VendorEntry.TaxRegistrationNumber = row["TaxRegistrationNumber"].ToString();
                        }
                        else
                            VendorEntry.TaxRegistrationNumber = row["TaxRegistrationNumber"].ToString();
                    }
                    #endregion

                    #region ReportingPeriod
                    // ReportingPeriod has a 31-character limit and is checked by length only, with
                    // no check of its content.
                    if (dt.Columns.Contains("ReportingPeriod") && row["ReportingPeriod"].ToString() != string.Empty)
                    {
                        if (row["ReportingPeriod"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Reporting Period (" + row["ReportingPeriod"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                    VendorEntry.ReportingPeriod = row["ReportingPeriod"].ToString().Substring(0, 31);
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.ReportingPeriod = row["ReportingPeriod"].ToString();
                                }
                            }
                            else
                                VendorEntry.ReportingPeriod = row["ReportingPeriod"].ToString();
                        }
                        else
                            VendorEntry.ReportingPeriod = row["ReportingPeriod"].ToString();
                    }
                    #endregion

                    #region IsTaxTrackedOnPurchases
                    // IsTaxTrackedOnPurchases follows the same boolean rules as IsActive.
                    if (dt.Columns.Contains("IsTaxTrackedOnPurchases"))
                    {
                        if (row["IsTaxTrackedOnPurchases"].ToString() != "<None>" && row["IsTaxTrackedOnPurchases"].ToString() != string.Empty)
                        {
                            int num = 0;
                            if (int.TryParse(row["IsTaxTrackedOnPurchases"].ToString(), out num))
                            {
                                VendorEntry.IsTaxTrackedOnPurchases = Convert.ToInt32(row["IsTaxTrackedOnPurchases"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strIsTaxTrackedOnPurchases = string.Empty;
                                if (row["IsTaxTrackedOnPurchases"].ToString().ToLower() == "true")
                                {
                                    VendorEntry.IsTaxTrackedOnPurchases = row["IsTaxTrackedOnPurchases"].ToString().ToLower();
                                }
                                else if (row["IsTaxTrackedOnPurchases"].ToString().ToLower() != "false")
                                {
                                    // Text other than a whole number or true or false, in any
                                    // case, marks the value invalid and prompts the user.
                                    strIsTaxTrackedOnPurchases = "invalid";
                                }
                                else
                                {
                                    VendorEntry.IsTaxTrackedOnPurchases = row["IsTaxTrackedOnPurchases"].ToString().ToLower();
                                }

                                if (strIsTaxTrackedOnPurchases != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Ignore and Abort store the cell text unchanged.
                                        DialogResult result = CommonUtilities.ShowMessage("This IsTaxTrackedOnPurchases (" + row["IsTaxTrackedOnPurchases"].ToString() + ") is invalid for this mapping." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            VendorEntry.IsTaxTrackedOnPurchases = row["IsTaxTrackedOnPurchases"].ToString();
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            VendorEntry.IsTaxTrackedOnPurchases = row["IsTaxTrackedOnPurchases"].ToString();

                                        }
                                    }
                                    else
                                        VendorEntry.IsTaxTrackedOnPurchases = row["IsTaxTrackedOnPurchases"].ToString();
                                }
                            }
                        }
                    }
                    #endregion


                    #region TaxOnPurchasesAccountRef.FullName
                    // The tax-on-purchases account reference has a 159-character limit and the
                    // same handling as the vendor type reference.
                    if (dt.Columns.Contains("TaxOnPurchasesAccountFullName") && row["TaxOnPurchasesAccountFullName"].ToString() != string.Empty)
                    {
                        if (row["TaxOnPurchasesAccountFullName"].ToString().Length > 159)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This TaxOnPurchasesAccount FullName  (" + row["TaxOnPurchasesAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                {
                                    // Ignore first builds from the full text and rebuilds from the
                                    // first 159 characters only when FullName is not null.
                                    VendorEntry.TaxOnPurchasesAccountRef = new QuickBookEntities.TaxOnPurchasesAccountRef(row["TaxOnPurchasesAccountFullName"].ToString());
                                    if (VendorEntry.TaxOnPurchasesAccountRef.FullName == null)
                                        VendorEntry.TaxOnPurchasesAccountRef.FullName = null;
                                    else
                                        VendorEntry.TaxOnPurchasesAccountRef = new QuickBookEntities.TaxOnPurchasesAccountRef(row["TaxOnPurchasesAccountFullName"].ToString().Substring(0, 159));
                                }
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.TaxOnPurchasesAccountRef = new QuickBookEntities.TaxOnPurchasesAccountRef(row["TaxOnPurchasesAccountFullName"].ToString());
                                    if (VendorEntry.TaxOnPurchasesAccountRef.FullName == null)
                                        VendorEntry.TaxOnPurchasesAccountRef.FullName = null;
                                }
                            }
                            else
                            {
                                VendorEntry.TaxOnPurchasesAccountRef = new QuickBookEntities.TaxOnPurchasesAccountRef(row["TaxOnPurchasesAccountFullName"].ToString());
                                if (VendorEntry.TaxOnPurchasesAccountRef.FullName == null)
                                    VendorEntry.TaxOnPurchasesAccountRef.FullName = null;
                            }
                        }
                        else
                        {
                            VendorEntry.TaxOnPurchasesAccountRef = new QuickBookEntities.TaxOnPurchasesAccountRef(row["TaxOnPurchasesAccountFullName"].ToString());
                            if (VendorEntry.TaxOnPurchasesAccountRef.FullName == null)
                                VendorEntry.TaxOnPurchasesAccountRef.FullName = null;
                        }
                    }
                    #endregion

                    #region IsTaxTrackedOnSales
                    // IsTaxTrackedOnSales follows the same boolean rules as IsActive.
                    if (dt.Columns.Contains("IsTaxTrackedOnSales"))
                    {
                        if (row["IsTaxTrackedOnSales"].ToString() != "<None>" && row["IsTaxTrackedOnSales"].ToString() != string.Empty)
                        {
                            int num = 0;
                            if (int.TryParse(row["IsTaxTrackedOnSales"].ToString(), out num))
                            {
                                VendorEntry.IsTaxTrackedOnSales = Convert.ToInt32(row["IsTaxTrackedOnSales"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strIsTaxTrackedOnSales = string.Empty;
                                if (row["IsTaxTrackedOnSales"].ToString().ToLower() == "true")
                                {
                                    VendorEntry.IsTaxTrackedOnSales = row["IsTaxTrackedOnSales"].ToString().ToLower();
                                }
                                else if (row["IsTaxTrackedOnSales"].ToString().ToLower() != "false")
                                {
                                    // Unrecognised text marks the value invalid and prompts the
                                    // user.
                                    strIsTaxTrackedOnSales = "invalid";
                                }
                                else
                                {
                                    VendorEntry.IsTaxTrackedOnSales = row["IsTaxTrackedOnSales"].ToString().ToLower();
                                }

                                if (strIsTaxTrackedOnSales != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Ignore and Abort store the raw text.
                                        DialogResult result = CommonUtilities.ShowMessage("This IsTaxTrackedOnSales (" + row["IsTaxTrackedOnSales"].ToString() + ") is invalid for this mapping." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            VendorEntry.IsTaxTrackedOnSales = row["IsTaxTrackedOnSales"].ToString();
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            VendorEntry.IsTaxTrackedOnSales = row["IsTaxTrackedOnSales"].ToString();

                                        }
                                    }
                                    else
                                        VendorEntry.IsTaxTrackedOnSales = row["IsTaxTrackedOnSales"].ToString();
                                }
                            }
                        }
                    }
                    #endregion

                    #region TaxOnSalesAccountRef.FullName
                    // The tax-on-sales account reference has a 159-character limit, matching the
                    // purchases account reference.
                    if (dt.Columns.Contains("TaxOnSalesAccountFullName") && row["TaxOnSalesAccountFullName"].ToString() != string.Empty)
                    {
                        if (row["TaxOnSalesAccountFullName"].ToString().Length > 159)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This TaxOnSalesAccount FullName  (" + row["TaxOnSalesAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                {
                                    // On Ignore, the first object is built from the full text and
                                    // replaced by a 159-character version only when its FullName
                                    // is not null.
                                    VendorEntry.TaxOnSalesAccountRef = new QuickBookEntities.TaxOnSalesAccountRef(row["TaxOnSalesAccountFullName"].ToString());
                                    if (VendorEntry.TaxOnSalesAccountRef.FullName == null)
                                        VendorEntry.TaxOnSalesAccountRef.FullName = null;
                                    else
                                        VendorEntry.TaxOnSalesAccountRef = new QuickBookEntities.TaxOnSalesAccountRef(row["TaxOnSalesAccountFullName"].ToString().Substring(0, 159));
                                }
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.TaxOnSalesAccountRef = new QuickBookEntities.TaxOnSalesAccountRef(row["TaxOnSalesAccountFullName"].ToString());
                                    if (VendorEntry.TaxOnSalesAccountRef.FullName == null)
                                        VendorEntry.TaxOnSalesAccountRef.FullName = null;
                                }
                            }
                            else
                            {
                                VendorEntry.TaxOnSalesAccountRef = new QuickBookEntities.TaxOnSalesAccountRef(row["TaxOnSalesAccountFullName"].ToString());
                                if (VendorEntry.TaxOnSalesAccountRef.FullName == null)
                                    VendorEntry.TaxOnSalesAccountRef.FullName = null;
                            }
                        }
                        else
                        {
                            VendorEntry.TaxOnSalesAccountRef = new QuickBookEntities.TaxOnSalesAccountRef(row["TaxOnSalesAccountFullName"].ToString());
                            if (VendorEntry.TaxOnSalesAccountRef.FullName == null)
                                VendorEntry.TaxOnSalesAccountRef.FullName = null;
                        }
                    }
                    #endregion

                    #region IsTaxOnTax
                    // IsTaxOnTax follows the same boolean rules as IsActive.
                    if (dt.Columns.Contains("IsTaxOnTax"))
                    {
                        if (row["IsTaxOnTax"].ToString() != "<None>" && row["IsTaxOnTax"].ToString() != string.Empty)
                        {
                            int num = 0;
                            if (int.TryParse(row["IsTaxOnTax"].ToString(), out num))
                            {
                                VendorEntry.IsTaxOnTax = Convert.ToInt32(row["IsTaxOnTax"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strIsTaxOnTax = string.Empty;
                                if (row["IsTaxOnTax"].ToString().ToLower() == "true")
                                {
                                    VendorEntry.IsTaxOnTax = row["IsTaxOnTax"].ToString().ToLower();
                                }
                                else if (row["IsTaxOnTax"].ToString().ToLower() != "false")
                                {
                                    // Unrecognised text marks the value invalid and prompts the
                                    // user.
                                    strIsTaxOnTax = "invalid";
                                }
                                else
                                {
                                    VendorEntry.IsTaxOnTax = row["IsTaxOnTax"].ToString().ToLower();
                                }

                                if (strIsTaxOnTax != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Ignore and Abort keep the text as given.
                                        DialogResult result = CommonUtilities.ShowMessage("This IsTaxOnTax (" + row["IsTaxOnTax"].ToString() + ") is invalid for this mapping." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            VendorEntry.IsTaxOnTax = row["IsTaxOnTax"].ToString();
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            VendorEntry.IsTaxOnTax = row["IsTaxOnTax"].ToString();

                                        }
                                    }
                                    else
                                        VendorEntry.IsTaxOnTax = row["IsTaxOnTax"].ToString();
                                }
                            }
                        }
                    }
                    #endregion

                    #region PrefillAccount.FullName
                    // The prefill account reference has a 159-character limit and the same
                    // build-then-truncate handling.
                    if (dt.Columns.Contains("PrefillAccountFullName") && row["PrefillAccountFullName"].ToString() != string.Empty)
                    {
                        if (row["PrefillAccountFullName"].ToString().Length > 159)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This PrefillAccount FullName   (" + row["PrefillAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                {
                                    // The truncated rebuild runs only when the first object's
                                    // FullName is not null.
                                    VendorEntry.PrefillAccountRef = new QuickBookEntities.PrefillAccountRef(row["PrefillAccountFullName"].ToString());
                                    if (VendorEntry.PrefillAccountRef.FullName == null)
                                        VendorEntry.PrefillAccountRef.FullName = null;
                                    else
                                        VendorEntry.PrefillAccountRef = new QuickBookEntities.PrefillAccountRef(row["PrefillAccountFullName"].ToString().Substring(0, 159));
                                }
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.PrefillAccountRef = new QuickBookEntities.PrefillAccountRef(row["PrefillAccountFullName"].ToString());
                                    if (VendorEntry.PrefillAccountRef.FullName == null)
                                        VendorEntry.PrefillAccountRef.FullName = null;
                                }
                            }
                            else

                            {
                                VendorEntry.PrefillAccountRef = new QuickBookEntities.PrefillAccountRef(row["PrefillAccountFullName"].ToString());
                                if (VendorEntry.PrefillAccountRef.FullName == null)
                                    VendorEntry.PrefillAccountRef.FullName = null;
                            }
                        }
                        else
                        {
                            VendorEntry.PrefillAccountRef = new QuickBookEntities.PrefillAccountRef(row["PrefillAccountFullName"].ToString());
                            if (VendorEntry.PrefillAccountRef.FullName == null)
                                VendorEntry.PrefillAccountRef.FullName = null;
                        }
                    }
                    #endregion

                    #region CurrencyRef.FullName
                    // The currency reference has a 159-character limit. It is the last field read
                    // for each row.
                    if (dt.Columns.Contains("CurrencyFullName") && row["CurrencyFullName"].ToString() != string.Empty)
                    {
                        if (row["CurrencyFullName"].ToString().Length > 159)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This Currency FullName   (" + row["CurrencyFullName"].ToString() + ") is exceeded maximum length of quickbooks ." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(result1) == "Cancel")
                                    continue;
                                else if (Convert.ToString(result1) == "No")
                                    return null;
                                else if (Convert.ToString(result1) == "Ignore")
                                {
                                    // On Ignore, it is rebuilt from the first 159 characters only
                                    // when the first object's FullName is not null.
                                    VendorEntry.CurrencyRef = new QuickBookEntities.CurrencyRef(row["CurrencyFullName"].ToString());
                                    if (VendorEntry.CurrencyRef.FullName == null)
                                        VendorEntry.CurrencyRef.FullName = null;
                                    else
                                        VendorEntry.CurrencyRef = new QuickBookEntities.CurrencyRef(row["CurrencyFullName"].ToString().Substring(0, 159));
                                }
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    VendorEntry.CurrencyRef = new QuickBookEntities.CurrencyRef(row["CurrencyFullName"].ToString());
                                    if (VendorEntry.CurrencyRef.FullName == null)
                                        VendorEntry.CurrencyRef.FullName = null;
                                }
                            }
                            else
                            {
                                VendorEntry.CurrencyRef = new QuickBookEntities.CurrencyRef(row["CurrencyFullName"].ToString());
                                if (VendorEntry.CurrencyRef.FullName == null)
                                    VendorEntry.CurrencyRef.FullName = null;
                            }
                        }
                        else
                        {
                            VendorEntry.CurrencyRef = new QuickBookEntities.CurrencyRef(row["CurrencyFullName"].ToString());
                            if (VendorEntry.CurrencyRef.FullName == null)
                                VendorEntry.CurrencyRef.FullName = null;
                        }
                    }
                    #endregion
                    #endregion

                    //If success add to collection

                    VendorEntryColl.Add(VendorEntry);
                }
                else
                {
                    // Cancellation returns null, not the entries collected so far, so the caller
                    // gets nothing for a cancelled run.
                    return null;
                }
            }

            #region For progress bar
            // Second pass over every row, used only for progress. It pauses 100 ms and reports a
            // percentage per row, so it adds about the same time as the first pass and changes no
            // entries.
            foreach (DataRow row in dt.Rows)
            {
                // When cancellation is pending, this pass stops reporting but keeps looping over
                // the remaining rows without returning null, so the collection is still returned.
                if (!bgWorker.CancellationPending)
                {
                    Thread.Sleep(100);
                    try
                    {
                        // The percentage restarts from rowcount1. For 4 rows the reports are 25,
                        // 50, 75 and 100, with any exception swallowed as in the first pass.
                        bgWorker.ReportProgress((rowcount1 * 100 / dt.Rows.Count));

                    }
                    catch (Exception)
                    {
                    }

                    // Counts every row in this pass, including blank rows, so the last report
                    // reaches 100.
                    rowcount1++;
                }
            }
            #endregion

            // Returns one entry per row that was neither blank nor skipped, in table order. Fields
            // that failed a check hold truncated, raw or unset values, depending on the user's
            // choices.
            return VendorEntryColl;
        }
        #endregion
    }
}
