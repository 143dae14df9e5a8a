/*
 * Turns each row of an imported DataTable into an OtherNameQBEntry and collects the entries in an
 * OtherNameQBEntryCollection. It asks the user what to do whenever a value is longer than its
 * limit or an IsActive value can't be read. ImportOtherNameData walks the rows in table order. For
 * each row it checks the TransactionImporter form's background worker for a pending cancellation,
 * reports a progress percentage to that worker and writes an "x of y records" text to
 * CommonUtilities. Every column is optional: a property is filled only when the table has a column
 * with that exact name and the cell's text is non-empty. All prompts share one rule set, where
 * Cancel drops the row, No abandons the whole import with null, Ignore truncates, and Abort keeps
 * the full value and sets isIgnoreAll so later prompts in the same call are skipped.
 */
using DataProcessingBlocks;
using System;
using System.Windows.Forms;
using System.Linq;
using System.Data;
using System.Threading;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the prompt state for one import and does the row-to-entry conversion. GetInstance
    /// hands out one lazily created shared object, but the public constructor also lets a caller
    /// make a separate instance with its own flags.
    /// </summary>
    public class ImportOtherNameClass
    {
        /// <summary>
        /// Backing field for GetInstance. It stays null until the first GetInstance call, and
        /// nothing in this class sets it back to null afterwards.
        /// </summary>
        private static ImportOtherNameClass m_ImportOtherNameClass;
        /// <summary>
        /// Set to true when the user answers Abort to any prompt. After that, every over-length or
        /// unreadable value in the same import is stored exactly as read, without a dialog, for the
        /// current row and all later rows. ImportOtherNameData resets it on entry.
        /// </summary>
        public bool isIgnoreAll;
        /// <summary>
        /// Reset to false together with isIgnoreAll at the start of each ImportOtherNameData call.
        /// It is an instance field, so separate instances keep separate values.
        /// </summary>
        public bool isQuit;
        /// <summary>
        /// Sets no state, so both flags start at the bool default of false. ImportOtherNameData
        /// resets them again anyway.
        /// </summary>
        public ImportOtherNameClass()
        {

        }
        /// <summary>
        /// Returns the shared instance and creates it on the first call. Every later caller gets
        /// the same object, so the flags set by one import stay visible on it until the next import
        /// resets them.
        /// </summary>
        public static ImportOtherNameClass GetInstance()
        {
            // The null test limits creation to the first call. From then on the same object is
            // returned.
            if (m_ImportOtherNameClass == null)
            {
                m_ImportOtherNameClass = new ImportOtherNameClass();

            }
            return m_ImportOtherNameClass;

        }

        /// <summary>
        /// Builds one OtherNameQBEntry per row that isn't blank and returns them in table order. It
        /// returns null if the user answers No to any prompt, or if the loader worker reports a
        /// pending cancellation during the first pass over the rows. A row dropped by Cancel
        /// produces no entry, and the rows after it are still processed.
        /// </summary>
        public OtherNameQBEntryCollection ImportOtherNameData(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            // A row's entry is added only after every field check for that row has finished. A row
            // dropped partway through therefore never appears in this collection.
            OtherNameQBEntryCollection OtherNameColl = new OtherNameQBEntryCollection();
            // Cleared on each call so that an Abort answered during an earlier import on the
            // shared instance doesn't silence the prompts of this one.
            isIgnoreAll = false;
            isQuit = false;
            // One-based row counter for the first pass. It is advanced before the blank-row test,
            // so blank rows and rows dropped later still count toward the percentage and the "x of
            // y" text.
            int rowno = 1;
            // Separate counter for the second pass over the rows. That pass restarts progress
            // reporting from the first row.
            int progressRow = 1;

            // Looks up the worker on the open form named TransactionImporter. Its
            // CancellationPending flag is checked once per row and its ReportProgress receives the
            // percentages. This method only reads the worker; it doesn't start or stop it.
            System.ComponentModel.BackgroundWorker bgWorkerSummaryImport = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            // First pass. Each row ends in one of three ways: it becomes an entry, it is skipped
            // (blank row or a Cancel answer), or the whole call ends (a No answer or a
            // cancellation).
            foreach (DataRow dr in dt.Rows)
            {
                // Cancellation is checked before any work on the row. When it is pending, the else
                // branch returns null and every entry built so far is discarded.
                if (!(bgWorkerSummaryImport.CancellationPending))
                {
                    // Pauses 100 ms per row, so the first pass alone waits at least Rows.Count
                    // tenths of a second. For example, 250 rows wait 25 seconds before any prompt
                    // time is added.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer percentage from the one-based row number. With 3 rows this gives
                        // 1*100/3 = 33, then 66, then 100. Rows.Count can't be zero here because
                        // the loop body only runs when a row exists. Any exception from
                        // ReportProgress is swallowed, so a progress failure never stops the
                        // import.
                        bgWorkerSummaryImport.ReportProgress(rowno * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    { }
                    // Publishes progress text on the shared CommonUtilities object, for example "2
                    // of 3 records" while the second row is being processed. It counts rows of the
                    // table, not entries kept.
                    CommonUtilities.GetInstance().ValidateRowCount = (rowno) + " of " + dt.Rows.Count + " records";

                    // Advanced here, before the blank test and before any prompt. The count
                    // therefore keeps moving even for rows that are skipped or dropped.
                    rowno++;

                    // Blank-row test: a row is skipped only when every one of its columns holds
                    // DBNull. Any exception thrown during the test is swallowed, and the row is
                    // then treated as not blank.
                    try
                    {
                        int EmptyColumns = 0;
                        bool isNull = false;
                        // Counts the DBNull cells while walking the columns in order. The flag
                        // only survives the loop when the count reaches the column total.
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            isNull = dr.IsNull(dt.Columns[i]);
                            if (isNull)
                            {
                                EmptyColumns++;
                                // isNull is forced back to false until the null count equals the
                                // number of columns. After the loop it is therefore true only if
                                // the last column is null and all earlier ones were too. With 3
                                // columns all null, the counts 1 and 2 reset the flag and the
                                // count 3 leaves it true.
                                if (EmptyColumns != dt.Columns.Count)
                                {
                                    isNull = false;
                                }
                            }
                        }

                        // A table with zero columns never enters the loop, so isNull stays false
                        // and the row is kept. Cells holding empty strings are not DBNull and
                        // don't make a row blank. Each empty string is later ignored field by
                        // field, though, so such a row still yields an entry with no values set.
                        if (isNull && EmptyColumns == dt.Columns.Count)
                            continue;
                    }
                    catch
                    {

                    }

                    #region 
                    // A fresh entry for each row. A continue from any prompt below discards this
                    // partly filled entry, because it is added only after the last field has been
                    // processed.
                    OtherNameQBEntry OtherNameEntry = new OtherNameQBEntry();
                    // General details
                    if (dt.Columns.Contains("Name") && dr["Name"].ToString() != string.Empty)
                    {
                        // Name is limited to 41 characters. A value of 41 or fewer is stored as
                        // is, while a 50-character name triggers the warning prompt.
                        if (dr["Name"].ToString().Length > 41)
                        {
                            // This is the prompt pattern every field below follows. The dialog
                            // appears only while isIgnoreAll is false; once it is set, the full
                            // over-length value is stored without asking.
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Name (" + dr["Name"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                // The DialogResult is compared through its enum name as a string.
                                // If the result is anything other than Cancel, No, Ignore or
                                // Abort, Name is left unset and the row carries on to the next
                                // field.
                                if (Convert.ToString(result) == "Cancel")
                                {
                                    // continue moves the row loop on to the next DataRow. Fields
                                    // already read for this row are lost and nothing is added for
                                    // it.
                                    continue;
                                }
                                else if (Convert.ToString(result) == "No")
                                {
                                    // No abandons the whole import. The caller receives null
                                    // instead of the partly built collection, and later rows are
                                    // never read.
                                    return null;
                                }
                                else if (Convert.ToString(result) == "Ignore")
                                {
                                    // Ignore keeps the first 41 characters. A 50-character name
                                    // loses its last 9.
                                    OtherNameEntry.Name = dr["Name"].ToString().Substring(0, 41);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    // Abort stores the value untruncated and sets isIgnoreAll.
                                    // From then on no prompt appears for any field of this row or
                                    // of any later row in this call.
                                    isIgnoreAll = true;
                                    OtherNameEntry.Name = dr["Name"].ToString();
                                }
                            }
                            else
                            {
                                // Reached only after an earlier Abort in this call. The
                                // over-length name is kept whole, with no dialog.
                                OtherNameEntry.Name = dr["Name"].ToString();
                            }
                        }
                        else
                        {
                            // Names of 1 to 41 characters are stored unchanged.
                            OtherNameEntry.Name = dr["Name"].ToString();
                        }
                    }

                    // IsActive is checked for format, not for length. Empty text and the literal
                    // "<None>" leave IsActive unset; a DBNull cell counts as empty because its
                    // ToString returns an empty string.
                    if (dt.Columns.Contains("IsActive"))
                    {
                        if ((dr["IsActive"].ToString() != "<None>" && dr["IsActive"].ToString() != string.Empty))
                        {
                            int n = 0;

                            // Integer text is mapped by its sign. "1" or "7" gives "true", while
                            // "0" or "-2" gives "false". Text that is numeric but outside the int
                            // range, such as "99999999999", fails TryParse and falls through to
                            // the word check below.
                            if (int.TryParse(dr["IsActive"].ToString(), out n))
                            {
                                OtherNameEntry.IsActive = Convert.ToInt32(dr["IsActive"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string invalidMsg = string.Empty;
                                // The word check ignores case and stores the lowercased form, so
                                // "TRUE" and "True" both become "true".
                                if (dr["IsActive"].ToString().ToLower() == "true")
                                {
                                    OtherNameEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                }
                                else if (dr["IsActive"].ToString().ToLower() == "false")
                                {
                                    OtherNameEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                }
                                else
                                {
                                    // invalidMsg only serves as a marker. Any non-empty value
                                    // means the text was neither an integer nor the word true or
                                    // false, for example "yes" or "Y".
                                    invalidMsg = "invalid";
                                }
                                if (invalidMsg != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Answers are handled as for the length prompts. Ignore
                                        // and Abort both store the raw text unchanged, so "yes"
                                        // stays "yes" because there is nothing to truncate.
                                        DialogResult result = CommonUtilities.ShowMessage("This IsActive (" + dr["IsActive"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // Cancel drops the whole row, so an unreadable
                                            // IsActive loses every field already read for it,
                                            // including Name.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            OtherNameEntry.IsActive = dr["IsActive"].ToString();
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            // Besides keeping the raw text, Abort sets
                                            // isIgnoreAll. That silences the IsActive prompt and
                                            // also every length prompt for all later fields and
                                            // rows.
                                            OtherNameEntry.IsActive = dr["IsActive"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Reached only after an earlier Abort. Unreadable IsActive
                                        // text is stored exactly as read, without a dialog.
                                        OtherNameEntry.IsActive = dr["IsActive"].ToString();
                                    }
                                }
                            }
                        }
                    }

                    // CompanyName is limited to 41 characters and is read only when the column
                    // exists and its text is non-empty.
                    if (dt.Columns.Contains("CompanyName") && dr["CompanyName"].ToString() != string.Empty)
                    {
                        if (dr["CompanyName"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                // A Cancel here still drops the Name and IsActive values already
                                // set on this row's entry.
                                DialogResult result = CommonUtilities.ShowMessage("This CompanyName (" + dr["CompanyName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 41 characters, so a 45-character
                                    // company name becomes 41 characters.
                                    OtherNameEntry.CompanyName = dr["CompanyName"].ToString().Substring(0, 41);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameEntry.CompanyName = dr["CompanyName"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameEntry.CompanyName = dr["CompanyName"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameEntry.CompanyName = dr["CompanyName"].ToString();
                        }
                    }

                    // Salutation has the shortest limit among the name fields at 15 characters. A
                    // 20-character salutation triggers the prompt.
                    if (dt.Columns.Contains("Salutation") && dr["Salutation"].ToString() != string.Empty)
                    {
                        if (dr["Salutation"].ToString().Length > 15)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Salutation (" + dr["Salutation"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 15 characters, so 20 characters lose
                                    // the last 5.
                                    OtherNameEntry.Salutation = dr["Salutation"].ToString().Substring(0, 15);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameEntry.Salutation = dr["Salutation"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameEntry.Salutation = dr["Salutation"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameEntry.Salutation = dr["Salutation"].ToString();
                        }
                    }

                    // FirstName is limited to 25 characters. A 30-character first name triggers
                    // the prompt.
                    if (dt.Columns.Contains("FirstName") && dr["FirstName"].ToString() != string.Empty)
                    {
                        if (dr["FirstName"].ToString().Length > 25)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This FirstName (" + dr["FirstName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 25 characters, so a 30-character
                                    // first name loses its last 5.
                                    OtherNameEntry.FirstName = dr["FirstName"].ToString().Substring(0, 25);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameEntry.FirstName = dr["FirstName"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameEntry.FirstName = dr["FirstName"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameEntry.FirstName = dr["FirstName"].ToString();
                        }
                    }

                    // MiddleName shares the 25-character limit of FirstName and LastName.
                    if (dt.Columns.Contains("MiddleName") && dr["MiddleName"].ToString() != string.Empty)
                    {
                        if (dr["MiddleName"].ToString().Length > 25)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This MiddleName (" + dr["MiddleName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 25 characters of the middle name.
                                    OtherNameEntry.MiddleName = dr["MiddleName"].ToString().Substring(0, 25);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameEntry.MiddleName = dr["MiddleName"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameEntry.MiddleName = dr["MiddleName"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameEntry.MiddleName = dr["MiddleName"].ToString();
                        }
                    }

                    // LastName is limited to 25 characters. Exactly 25 characters is accepted
                    // without a prompt, because the test is strictly greater than.
                    if (dt.Columns.Contains("LastName") && dr["LastName"].ToString() != string.Empty)
                    {
                        if (dr["LastName"].ToString().Length > 25)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This LastName (" + dr["LastName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 25 characters, so a 26-character last
                                    // name loses only its final character.
                                    OtherNameEntry.LastName = dr["LastName"].ToString().Substring(0, 25);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameEntry.LastName = dr["LastName"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameEntry.LastName = dr["LastName"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameEntry.LastName = dr["LastName"].ToString();
                        }
                    }

                    // Other Name Address
                    QuickBookEntities.OtherNameAddress OtherNameAdd = new QuickBookEntities.OtherNameAddress();

                    // The address fields fill OtherNameAdd, the single address object created just
                    // above, instead of the entry itself. A Cancel or No in any address block
                    // still drops the whole row or the whole import.
                    if (dt.Columns.Contains("OtherNameAddr1") && dr["OtherNameAddr1"].ToString() != string.Empty)
                    {
                        // Addr1 is limited to 41 characters, like all five address lines.
                        if (dr["OtherNameAddr1"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Other Name Add1 (" + dr["OtherNameAddr1"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 41 characters of the first address
                                    // line.
                                    OtherNameAdd.Addr1 = dr["OtherNameAddr1"].ToString().Substring(0, 41);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameAdd.Addr1 = dr["OtherNameAddr1"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameAdd.Addr1 = dr["OtherNameAddr1"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameAdd.Addr1 = dr["OtherNameAddr1"].ToString();
                        }
                    }

                    // Addr2 follows the same 41-character rule as Addr1. An empty cell simply
                    // leaves Addr2 unset.
                    if (dt.Columns.Contains("OtherNameAddr2") && dr["OtherNameAddr2"].ToString() != string.Empty)
                    {
                        if (dr["OtherNameAddr2"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Other Name Add2 (" + dr["OtherNameAddr2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 41 characters of the second address
                                    // line.
                                    OtherNameAdd.Addr2 = dr["OtherNameAddr2"].ToString().Substring(0, 41);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameAdd.Addr2 = dr["OtherNameAddr2"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameAdd.Addr2 = dr["OtherNameAddr2"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameAdd.Addr2 = dr["OtherNameAddr2"].ToString();
                        }
                    }

                    // Addr3 follows the same 41-character rule as Addr1.
                    if (dt.Columns.Contains("OtherNameAddr3") && dr["OtherNameAddr3"].ToString() != string.Empty)
                    {
                        if (dr["OtherNameAddr3"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Other Name Add3 (" + dr["OtherNameAddr3"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 41 characters of the third address
                                    // line.
                                    OtherNameAdd.Addr3 = dr["OtherNameAddr3"].ToString().Substring(0, 41);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameAdd.Addr3 = dr["OtherNameAddr3"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameAdd.Addr3 = dr["OtherNameAddr3"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameAdd.Addr3 = dr["OtherNameAddr3"].ToString();
                        }
                    }

                    // Addr4 follows the same 41-character rule as Addr1.
                    if (dt.Columns.Contains("OtherNameAddr4") && dr["OtherNameAddr4"].ToString() != string.Empty)
                    {
                        if (dr["OtherNameAddr4"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Other Name Add4 (" + dr["OtherNameAddr4"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 41 characters of the fourth address
                                    // line.
                                    OtherNameAdd.Addr4 = dr["OtherNameAddr4"].ToString().Substring(0, 41);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameAdd.Addr4 = dr["OtherNameAddr4"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameAdd.Addr4 = dr["OtherNameAddr4"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameAdd.Addr4 = dr["OtherNameAddr4"].ToString();
                        }
                    }

                    // Addr5 is the last address line read and also has the 41-character limit.
                    if (dt.Columns.Contains("OtherNameAddr5") && dr["OtherNameAddr5"].ToString() != string.Empty)
                    {
                        if (dr["OtherNameAddr5"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Other Name Add5 (" + dr["OtherNameAddr5"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 41 characters of the fifth address
                                    // line.
                                    OtherNameAdd.Addr5 = dr["OtherNameAddr5"].ToString().Substring(0, 41);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameAdd.Addr5 = dr["OtherNameAddr5"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameAdd.Addr5 = dr["OtherNameAddr5"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameAdd.Addr5 = dr["OtherNameAddr5"].ToString();
                        }
                    }

                    // City is limited to 31 characters. A 35-character city triggers the prompt.
                    if (dt.Columns.Contains("OtherNameCity") && dr["OtherNameCity"].ToString() != string.Empty)
                    {
                        if (dr["OtherNameCity"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Other Name City (" + dr["OtherNameCity"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 31 characters, so 35 characters lose
                                    // the last 4.
                                    OtherNameAdd.City = dr["OtherNameCity"].ToString().Substring(0, 31);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameAdd.City = dr["OtherNameCity"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameAdd.City = dr["OtherNameCity"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameAdd.City = dr["OtherNameCity"].ToString();
                        }
                    }

                    // State is limited to 21 characters.
                    if (dt.Columns.Contains("OtherNameState") && dr["OtherNameState"].ToString() != string.Empty)
                    {
                        if (dr["OtherNameState"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Other Name State (" + dr["OtherNameState"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 21 characters of the state.
                                    OtherNameAdd.State = dr["OtherNameState"].ToString().Substring(0, 21);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameAdd.State = dr["OtherNameState"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameAdd.State = dr["OtherNameState"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameAdd.State = dr["OtherNameState"].ToString();
                        }
                    }

                    // PostalCode has the tightest address limit, 13 characters. Postal codes are
                    // treated as text, so they are checked for length only and never for format.
                    if (dt.Columns.Contains("OtherNamePostalCode") && dr["OtherNamePostalCode"].ToString() != string.Empty)
                    {
                        if (dr["OtherNamePostalCode"].ToString().Length > 13)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Other Name Postal Code (" + dr["OtherNamePostalCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 13 characters, so a 16-character
                                    // postal code loses the last 3.
                                    OtherNameAdd.PostalCode = dr["OtherNamePostalCode"].ToString().Substring(0, 13);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameAdd.PostalCode = dr["OtherNamePostalCode"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameAdd.PostalCode = dr["OtherNamePostalCode"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameAdd.PostalCode = dr["OtherNamePostalCode"].ToString();
                        }
                    }

                    // Country is limited to 31 characters, the same as City.
                    if (dt.Columns.Contains("OtherNameCountry") && dr["OtherNameCountry"].ToString() != string.Empty)
                    {
                        if (dr["OtherNameCountry"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Other Name Country (" + dr["OtherNameCountry"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 31 characters of the country.
                                    OtherNameAdd.Country = dr["OtherNameCountry"].ToString().Substring(0, 31);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameAdd.Country = dr["OtherNameCountry"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameAdd.Country = dr["OtherNameCountry"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameAdd.Country = dr["OtherNameCountry"].ToString();
                        }
                    }

                    // OtherNameNote is stored on the address as Note, limited to 41 characters. It
                    // is separate from the entry-level Notes column read further down.
                    if (dt.Columns.Contains("OtherNameNote") && dr["OtherNameNote"].ToString() != string.Empty)
                    {
                        if (dr["OtherNameNote"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Other Name Note (" + dr["OtherNameNote"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 41 characters of the address note.
                                    OtherNameAdd.Note = dr["OtherNameNote"].ToString().Substring(0, 41);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameAdd.Note = dr["OtherNameNote"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameAdd.Note = dr["OtherNameNote"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameAdd.Note = dr["OtherNameNote"].ToString();
                        }
                    }

                    // The address is attached to the entry only when at least one of its ten
                    // properties is non-null. At most one address is added per row.
                    if (OtherNameAdd.Addr1 != null || OtherNameAdd.Addr2 != null || OtherNameAdd.Addr3 != null || OtherNameAdd.Addr4 != null || OtherNameAdd.Addr5 != null || OtherNameAdd.City != null ||
                        OtherNameAdd.Country != null || OtherNameAdd.PostalCode != null || OtherNameAdd.State != null || OtherNameAdd.Note != null)
                    {
                        OtherNameEntry.OtherNameAddress.Add(OtherNameAdd);
                    }
                    // Phone is limited to 21 characters and is stored as text, so digits, spaces
                    // and symbols are all kept as given.
                    if (dt.Columns.Contains("Phone") && dr["Phone"].ToString() != string.Empty)
                    {
                        if (dr["Phone"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Phone (" + dr["Phone"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 21 characters, so a 25-character
                                    // phone string loses its last 4.
                                    OtherNameEntry.Phone = dr["Phone"].ToString().Substring(0, 21);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameEntry.Phone = dr["Phone"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameEntry.Phone = dr["Phone"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameEntry.Phone = dr["Phone"].ToString();
                        }
                    }

                    // AltPhone follows the same 21-character rule as Phone.
                    if (dt.Columns.Contains("AltPhone") && dr["AltPhone"].ToString() != string.Empty)
                    {
                        if (dr["AltPhone"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This AltPhone (" + dr["AltPhone"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 21 characters of the alternate phone.
                                    OtherNameEntry.AltPhone = dr["AltPhone"].ToString().Substring(0, 21);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameEntry.AltPhone = dr["AltPhone"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameEntry.AltPhone = dr["AltPhone"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameEntry.AltPhone = dr["AltPhone"].ToString();
                        }
                    }

                    // Fax follows the same 21-character rule as Phone.
                    if (dt.Columns.Contains("Fax") && dr["Fax"].ToString() != string.Empty)
                    {
                        if (dr["Fax"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Fax (" + dr["Fax"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 21 characters of the fax number.
                                    OtherNameEntry.Fax = dr["Fax"].ToString().Substring(0, 21);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameEntry.Fax = dr["Fax"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameEntry.Fax = dr["Fax"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameEntry.Fax = dr["Fax"].ToString();
                        }
                    }

                    // Email allows up to 1023 characters. The text is checked only for length, not
                    // for address format.
                    if (dt.Columns.Contains("Email") && dr["Email"].ToString() != string.Empty)
                    {
                        if (dr["Email"].ToString().Length > 1023)
                        {
                            if (!isIgnoreAll)
                            {
                                // The dialog text embeds the entire value, so a very long email is
                                // shown in full in the warning.
                                DialogResult result = CommonUtilities.ShowMessage("This Email (" + dr["Email"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 1023 characters, so 1030 characters
                                    // lose the last 7.
                                    OtherNameEntry.Email = dr["Email"].ToString().Substring(0, 1023);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameEntry.Email = dr["Email"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameEntry.Email = dr["Email"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameEntry.Email = dr["Email"].ToString();
                        }
                    }

                    // Contact is limited to 41 characters.
                    if (dt.Columns.Contains("Contact") && dr["Contact"].ToString() != string.Empty)
                    {
                        if (dr["Contact"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Contact (" + dr["Contact"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 41 characters of the contact.
                                    OtherNameEntry.Contact = dr["Contact"].ToString().Substring(0, 41);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameEntry.Contact = dr["Contact"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameEntry.Contact = dr["Contact"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameEntry.Contact = dr["Contact"].ToString();
                        }
                    }

                    // AltContact follows the same 41-character rule as Contact.
                    if (dt.Columns.Contains("AltContact") && dr["AltContact"].ToString() != string.Empty)
                    {
                        if (dr["AltContact"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This AltContact (" + dr["AltContact"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 41 characters of the alternate
                                    // contact.
                                    OtherNameEntry.AltContact = dr["AltContact"].ToString().Substring(0, 41);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameEntry.AltContact = dr["AltContact"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameEntry.AltContact = dr["AltContact"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameEntry.AltContact = dr["AltContact"].ToString();
                        }
                    }

                    // AccountNumber is limited to 99 characters and is treated as text, so it
                    // isn't checked for digits.
                    if (dt.Columns.Contains("AccountNumber") && dr["AccountNumber"].ToString() != string.Empty)
                    {
                        if (dr["AccountNumber"].ToString().Length > 99)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Account Number (" + dr["AccountNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 99 characters, so 120 characters lose
                                    // the last 21.
                                    OtherNameEntry.AccountNumber = dr["AccountNumber"].ToString().Substring(0, 99);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameEntry.AccountNumber = dr["AccountNumber"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameEntry.AccountNumber = dr["AccountNumber"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameEntry.AccountNumber = dr["AccountNumber"].ToString();
                        }
                    }

                    // Notes has the largest limit, 4095 characters. It is stored on the entry,
                    // apart from the address-level Note.
                    if (dt.Columns.Contains("Notes") && dr["Notes"].ToString() != string.Empty)
                    {
                        if (dr["Notes"].ToString().Length > 4095)
                        {
                            if (!isIgnoreAll)
                            {
                                // The warning embeds the whole Notes value. A cell several
                                // thousand characters long therefore appears in full in the
                                // dialog.
                                DialogResult result = CommonUtilities.ShowMessage("This Notes (" + dr["Notes"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 4095 characters, so 5000 characters
                                    // lose the last 905.
                                    OtherNameEntry.Notes = dr["Notes"].ToString().Substring(0, 4095);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameEntry.Notes = dr["Notes"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameEntry.Notes = dr["Notes"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameEntry.Notes = dr["Notes"].ToString();
                        }
                    }

                    // ExternalGUID is checked only against a 41-character length limit. Its text
                    // isn't tested as a GUID, so any string of that length or less is stored
                    // unchanged.
                    if (dt.Columns.Contains("ExternalGUID") && dr["ExternalGUID"].ToString() != string.Empty)
                    {
                        if (dr["ExternalGUID"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This ExternalGUID (" + dr["ExternalGUID"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Ignore keeps the first 41 characters of the external GUID
                                    // text.
                                    OtherNameEntry.ExternalGUID = dr["ExternalGUID"].ToString().Substring(0, 41);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    OtherNameEntry.ExternalGUID = dr["ExternalGUID"].ToString();
                                }
                            }
                            else
                            {
                                OtherNameEntry.ExternalGUID = dr["ExternalGUID"].ToString();
                            }
                        }
                        else
                        {
                            OtherNameEntry.ExternalGUID = dr["ExternalGUID"].ToString();
                        }
                    }
                    #endregion
                    // Reached only when no prompt ended the row. Entries keep the table's row
                    // order, minus the blank and dropped rows.
                    OtherNameColl.Add(OtherNameEntry);
                   
                }
                else
                {
                    // Cancellation during the first pass discards every entry built so far, and
                    // the second pass never runs.
                    return null;
                }
            }

            // The second pass over the same rows does no conversion. It only sleeps 100 ms per row
            // and reports progress again, for example 33, 66 and 100 for 3 rows. While
            // cancellation is pending, rows are passed over without sleeping or reporting, and the
            // method still returns the collection rather than null.
            foreach (DataRow dr in dt.Rows)
            {
                if (!(bgWorkerSummaryImport.CancellationPending))
                {
                    // Adds another Rows.Count tenths of a second of waiting. In total, 250 rows
                    // wait at least 50 seconds across both passes.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Uses progressRow instead of rowno, because after a full first pass rowno
                        // has already reached Rows.Count + 1 and would push the percentage past
                        // 100. As before, exceptions from ReportProgress are swallowed.
                        bgWorkerSummaryImport.ReportProgress(progressRow * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    { }
                    // Advanced only for rows reached while no cancellation is pending. After a
                    // cancellation the count stops while the loop keeps running.
                    progressRow++;
                }
            }
            // Returns every kept entry. The collection can be empty when every row was blank or
            // dropped by Cancel; null comes only from a No answer or from a cancellation during
            // the first pass.
            return OtherNameColl;
        }
    }

}
