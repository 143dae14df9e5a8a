/*
 * Turns each row of a loaded CSV table into a ClassQBEntry and gathers the entries into a
 * collection for the caller. Rows are read one by one while a background worker taken from the
 * open TransactionImporter form reports progress and can cancel the run, which returns null. Rows
 * whose every column is null are skipped. Name, IsActive and ParentFullName are copied when their
 * columns exist. Over-long or invalid values raise a warning dialog whose answer can skip the row,
 * stop the import with null, truncate or keep the value, or turn off further prompts through the
 * shared isIgnoreAll flag. A second pass over the rows reports progress again before the
 * collection is returned.
 */
using System;
using System.Data;
using TransactionImporter;
using System.Windows.Forms;
using EDI.Constant;
using System.IO;
using QuickBookEntities;
using System.ComponentModel;
using System.Threading;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Its used to import  mapped class data  from  csv file to quickbooks.
    /// </summary>
    public class ImportClassList
    {
        #region Private Members

        /// <summary>
        /// Lazily created shared instance handed out by GetInstance; the public constructor still
        /// lets callers build separate instances.
        /// </summary>
        private static ImportClassList m_ImportClassList;
        /// <summary>
        /// When true, warning dialogs are no longer shown and over-long or invalid values are kept
        /// unchanged; it is set by an Abort answer and reset to false at the start of each
        /// ImportClassData call.
        /// </summary>
        public bool isIgnoreAll = false;
        #endregion

        #region Constructor

        public ImportClassList()
        {

        }

        /// <summary>
        /// Static method Create Instance for Singleton class
        /// </summary>
        /// <returns></returns>
        public static ImportClassList GetInstance()
        {
            // Creates the shared instance on the first call and returns the same one afterwards,
            // so its isIgnoreAll and isQuit fields carry over between callers until the next
            // import resets them.
            if (m_ImportClassList == null)
                m_ImportClassList = new ImportClassList();
            return m_ImportClassList;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// to import  mapped  class data from  csv file to quickbooks
        /// </summary>
        /// <param name="QBFileName">Quickbooks File Path</param>
        /// <param name="dt">Datatable with a CSV file Loaded Data </param>
        /// <param name="logDirectory"></param>
        /// <returns></returns>
        public ClassQBEntryCollection ImportClassData(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            ClassQBEntryCollection returnCollection = new ClassQBEntryCollection();
            isIgnoreAll = false;
            isQuit = false;
            // Counter numbers the rows for progress and the row-count text, and innerCounter does
            // the same for the second pass; both start at 1 so the first row already reports a
            // nonzero share.
            int Counter = 1;
            int innerCounter = 1;
            // Needs the TransactionImporter form to be open; its background worker supplies the
            // cancellation flag and receives the progress reports for both passes.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            foreach (DataRow newRow in dt.Rows)
            {
                // Checked once per row; a pending cancellation ends the method with null and
                // discards the entries built so far.
                if (!bw.CancellationPending)
                {
                #region try
                    // Pauses 100 milliseconds per row, so a 50-row table adds about five seconds
                    // to this pass.
                    Thread.Sleep(100);
                    try
                    {
                        // The percentage uses integer division, so row 3 of 8 gives 300 / 8 = 37.
                        // Any exception from the report, such as when the worker does not report
                        // progress, is swallowed and the import goes on.
                        bw.ReportProgress((Counter * 100) / dt.Rows.Count);
                    }
                    catch (Exception ex)
                    {

                    }
                    // Shared status text, for example "3 of 8 records"; it and Counter advance
                    // before the empty-row test, so skipped rows still count toward progress.
                    CommonUtilities.GetInstance().ValidateRowCount = Counter + " of " + dt.Rows.Count + " records";
                    Counter++;
                    try
                    {
                        int clcount = 0;
                        bool isEmptyRow = false;
                        // Counts null columns. isEmptyRow is left true only when the last column
                        // is null and the count equals the column count, which means every column
                        // is null. With three columns all DBNull the count reaches 3 and the row
                        // is skipped, while a single non-null column keeps it. Empty strings are
                        // not null here, so a row of blanks is kept.
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            isEmptyRow = newRow.IsNull(dt.Columns[i]);
                            if (isEmptyRow)
                            {
                                clcount++;
                                if (clcount != dt.Columns.Count)
                                {
                                    isEmptyRow = false;
                                }
                            }
                        }
                        if (isEmptyRow && clcount == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch
                    {

                    }
                    ClassQBEntry NewClassEntry = new ClassQBEntry();

                    // Name is copied only when the column exists and its value is not blank;
                    // otherwise the entry keeps no Name.
                    if (dt.Columns.Contains("Name") && newRow["Name"].ToString() != string.Empty)
                    {
                    #region Name
                        // Values over 100 characters trigger the warning; a value of exactly 100
                        // characters passes straight through.
                        if (newRow["Name"].ToString().Length > 100)
                        {

                        #region Show Message Dialog
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Name (" + newRow["Name"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                // The dialog answer decides the row: Cancel skips it, No ends the
                                // whole import with null, Ignore keeps the first 100 characters,
                                // and Abort keeps the full text and turns off all later prompts.
                                // Any other answer leaves Name unset but still adds the entry.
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
                                    NewClassEntry.Name = newRow["Name"].ToString().Substring(0, 100);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    NewClassEntry.Name = newRow["Name"].ToString();
                                }
                            }
                            else
                            {
                                // Prompts are off after an earlier Abort, so the full over-long
                                // text is kept.
                                NewClassEntry.Name = newRow["Name"].ToString();
                            }
                        #endregion
                        }
                        else
                        {
                            NewClassEntry.Name = newRow["Name"].ToString();
                        }
                    #endregion
                    }
                    if (dt.Columns.Contains("IsActive"))
                    {
                    #region IsActive
                        // A blank value or "<None>" leaves IsActive unset.
                        if (newRow["IsActive"].ToString() != "<None>" && newRow["IsActive"].ToString() != string.Empty)
                        {
                            int isActiveValue = 0;
                            // Integers map by sign, so "1" or "2" become "true" and "0" or "-1"
                            // become "false".
                            if (int.TryParse(newRow["IsActive"].ToString(), out isActiveValue))
                            {
                                NewClassEntry.IsActive = isActiveValue > 0 ? "true" : "false";
                            }
                            else
                            {
                                string invalidValue = string.Empty;
                                // Non-numeric text is accepted only as "true" or "false" in any
                                // case and is stored in lower case; anything else, such as "Yes",
                                // is flagged for the warning below.
                                if (newRow["IsActive"].ToString().ToLower() == "true")
                                {
                                    NewClassEntry.IsActive = newRow["IsActive"].ToString().ToLower();
                                }
                                else if (newRow["IsActive"].ToString().ToLower() != "false")
                                {
                                    invalidValue = "invalid";
                                }
                                else
                                {
                                    NewClassEntry.IsActive = newRow["IsActive"].ToString().ToLower();
                                }
                                if (invalidValue != string.Empty)
                                {
                                #region Show Message Dialog
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This IsActive (" + newRow["IsActive"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        // The answers work as for Name, except that Ignore and
                                        // Abort keep the raw invalid text rather than changing it.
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
                                            NewClassEntry.IsActive = newRow["IsActive"].ToString();
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            NewClassEntry.IsActive = newRow["IsActive"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        NewClassEntry.IsActive = newRow["IsActive"].ToString();
                                    }
                                #endregion
                                }
                            }
                        }
                    #endregion
                    }
                    // ParentFullName becomes a ParentRef built from the text; a blank value or a
                    // missing column leaves ParentRef unset.
                    if (dt.Columns.Contains("ParentFullName") && newRow["ParentFullName"].ToString() != string.Empty)
                    {
                    #region ParentFullName
                        if (newRow["ParentFullName"].ToString().Length > 100)
                        {
                        #region Show Message Dialog
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Parent Full Name (" + newRow["ParentFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // Under Ignore the reference is first built from the full text
                                    // and then rebuilt from the first 100 characters whenever its
                                    // FullName is not null.
                                    NewClassEntry.ParentRef = new ParentRef(newRow["ParentFullName"].ToString());

                                    if (NewClassEntry.ParentRef.FullName == null)
                                    {

                                        NewClassEntry.ParentRef.FullName = null;
                                    }
                                    else
                                    {
                                        NewClassEntry.ParentRef = new ParentRef(newRow["ParentFullName"].ToString().Substring(0, 100));
                                    }
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    // Abort keeps the full over-long parent name and disables
                                    // prompts for the rest of the import, including later Name and
                                    // IsActive checks.
                                    isIgnoreAll = true;
                                    NewClassEntry.ParentRef = new ParentRef(newRow["ParentFullName"].ToString());
                                    if (NewClassEntry.ParentRef.FullName == null)
                                    {

                                        NewClassEntry.ParentRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                NewClassEntry.ParentRef = new ParentRef(newRow["ParentFullName"].ToString());
                                if (NewClassEntry.ParentRef.FullName == null)
                                {

                                    NewClassEntry.ParentRef.FullName = null;
                                }

                            }

                        #endregion
                        }
                        else
                        {

                            NewClassEntry.ParentRef = new ParentRef(newRow["ParentFullName"].ToString());
                            if (NewClassEntry.ParentRef.FullName == null)
                            {

                                NewClassEntry.ParentRef.FullName = null;
                            }

                        }
                    #endregion
                    }


                    // Every row that was not skipped is added, even when none of the three columns
                    // supplied a value.
                    returnCollection.Add(NewClassEntry);
                }
                else
                    return null;
                #endregion
            }

            #region Importing To Quickbooks

            // The second pass runs over all rows again, including empty ones; when cancellation is
            // pending it passes over rows instead of returning null.
            foreach (DataRow newRow in dt.Rows)
            {
                if (!bw.CancellationPending)
                {
                    Thread.Sleep(100);
                    try
                    {
                        // Progress restarts from 1/N here, so the bar goes back to the low end for
                        // this pass, with the same 100 ms pause per row.
                        bw.ReportProgress((innerCounter * 100) / dt.Rows.Count);


                    }
                    catch (Exception ex)
                    {

                    }

                    #region try
                    innerCounter++;
                    if (dt.Columns.Contains("ParentFullName") && newRow["ParentFullName"].ToString() != string.Empty)
                    {
                    #region ParentFullName
                        string ParentFullName = newRow["ParentFullName"].ToString();
                        string[] strparts1 = new string[15];
                        // Splits a colon-separated parent path into its levels, so "A:B" gives "A"
                        // and "B"; a name without a colon fills only the first slot of the 15-slot
                        // array.
                        if (ParentFullName.Contains(":"))
                        {

                            strparts1 = ParentFullName.Split(':');
                        }
                        else
                        {
                            strparts1[0] = newRow["ParentFullName"].ToString();
                        }
                    #endregion
                    }
                    #endregion
                }
            }
            #endregion

            // Reached only when the first pass finished without cancellation or a No answer; the
            // collection holds one entry per kept row, in table order.
            return returnCollection;
        }
        /// <summary>
        /// Reset to false at the start of each import.
        /// </summary>
        public bool isQuit = false;
        #endregion

       
    }
}
