/*
 * Turns the rows of a DataTable into a collection of attachment entries for QuickBooks Online, and
 * reports progress through the background worker of the open TransactionImporter form. Rows whose
 * columns are all null are skipped. Every other row is mapped column by column into one entry. A
 * DocNumber longer than 21 characters prompts the user. The answer can skip the row, stop the
 * whole import, truncate the value, or keep this and all later long values whole. Callers get the
 * shared instance from GetInstance, so the isIgnoreAll flag lives on that instance and is reset at
 * the start of each import.
 */
using System;
using System.ComponentModel;
using System.Data;
using Intuit.Ipp.Data;
using System.Windows.Forms;
using DataProcessingBlocks;
using TransactionImporter;
using System.Threading;
using Attachable = Intuit.Ipp.Data.Attachable;

namespace OnlineDataProcessingsImportClass
{
    public class ImportOnlineAttachmentEntry
    {
        /// <summary>
        /// Holds the instance returned by GetInstance, which is created the first time it is
        /// requested.
        /// </summary>
        private static ImportOnlineAttachmentEntry m_ImportOnlineAttachmentEntry;

        /// <summary>
        /// When true, later DocNumbers over 21 characters are kept whole without a prompt. It is
        /// set by the Abort answer and cleared at the start of each ImportOnlineAttachmentData
        /// call.
        /// </summary>
        public bool isIgnoreAll = false;
        public bool isQuit = false;

        public ImportOnlineAttachmentEntry()
        {
        }

        public static ImportOnlineAttachmentEntry GetInstance()
        {
            if (m_ImportOnlineAttachmentEntry == null)
            {
                m_ImportOnlineAttachmentEntry = new ImportOnlineAttachmentEntry();
            }
            return m_ImportOnlineAttachmentEntry;
        }

        /// <summary>
        /// Returns null if the worker is cancelled or the user answers No to a DocNumber prompt.
        /// Otherwise it returns one entry for each row that is not fully null.
        /// </summary>
        public OnlineAttachmentQBEntryCollection ImportOnlineAttachmentData(DataTable dt, ref string logDirectory)
        {
            OnlineAttachmentQBEntryCollection AttachmententriesColl = new OnlineAttachmentQBEntryCollection();

            isIgnoreAll = false;
            isQuit = false;
            int rowcount = 1;
            // Finds the main form by its name and casts it, so this method depends on that form
            // being open.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            foreach (DataRow dr in dt.Rows)
            {
                if (!(bw.CancellationPending))
                {
                    // Waits 100 ms on every row, so a 50-row table takes at least 5 seconds.
                    Thread.Sleep(100);
                    // Gives an integer percentage of rows reached. For example, row 3 of 8 gives
                    // 300/8 = 37. The count is advanced before the blank check, so blank rows
                    // still move the progress bar.
                    bw.ReportProgress((((rowcount * 100) / dt.Rows.Count)));
                    CommonUtilities.GetInstance().ValidateRowCount = rowcount + " of " + dt.Rows.Count + " records";
                    rowcount = rowcount + 1;
                    try
                    {
                        int blankRowCount = 0;
                        bool isemptyRow = false;
                        // isemptyRow is reset to false unless every column counted so far is null.
                        // With 4 columns and 3 nulls, blankRowCount is 3 and the row is kept. Only
                        // DBNull counts as blank; empty strings do not.
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            isemptyRow = dr.IsNull(dt.Columns[i]);
                            if (isemptyRow)
                            {
                                blankRowCount = blankRowCount + 1;
                                if (blankRowCount != dt.Columns.Count)
                                {
                                    isemptyRow = false;
                                }
                            }
                        }
                        if ((isemptyRow) && (blankRowCount == dt.Columns.Count))
                        {
                            continue;
                        }
                    }
                    catch { }
                    OnlineAttachmentQBEntry addJournalEntry = new OnlineAttachmentQBEntry();

                    if ((dt.Columns.Contains("DocNumber")) && (dr["DocNumber"].ToString() != string.Empty))
                    {
                        // 21 characters is the length limit applied to DocNumber before it is
                        // stored.
                        if (dr["DocNumber"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result1 = CommonUtilities.ShowMessage("This DocNumber (" + dr["DocNumber"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                // Compares the name of the DialogResult as text against the four
                                // answers handled below.
                                if (Convert.ToString(result1) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(result1) == "No")
                                {
                                    // No throws away every entry built so far.
                                    return null;
                                }
                                else if (Convert.ToString(result1) == "Ignore")
                                {
                                    // Keeps the first 21 characters, so a 25-character number
                                    // loses its last 4.
                                    addJournalEntry.DocNumber = dr["DocNumber"].ToString().Substring(0, 21);
                                }
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    // Abort stops the prompts for the rest of this call and keeps
                                    // this value whole.
                                    isIgnoreAll = true;
                                    addJournalEntry.DocNumber = dr["DocNumber"].ToString();
                                }
                            }
                            else
                                addJournalEntry.DocNumber = dr["DocNumber"].ToString();
                        }
                        else
                            addJournalEntry.DocNumber = dr["DocNumber"].ToString();
                    }
                    // Each remaining column is copied only when the column exists and the cell is
                    // not empty. A missing column leaves that property unset.
                    if ((dt.Columns.Contains("FilePath")) && (dr["FilePath"].ToString() != string.Empty))
                    {
                        addJournalEntry.FilePath = dr["FilePath"].ToString();
                    }
                    
                    if ((dt.Columns.Contains("AttachmentNote")) && (dr["AttachmentNote"].ToString() != string.Empty))
                    {
                        addJournalEntry.AttachmentNote = dr["AttachmentNote"].ToString();
                    }
                    
                    if ((dt.Columns.Contains("EntityType")) && (dr["EntityType"].ToString() != string.Empty))
                    {
                        addJournalEntry.EntityType = dr["EntityType"].ToString();
                    }
                    if ((dt.Columns.Contains("FullName")) && (dr["FullName"].ToString() != string.Empty))
                    {
                        addJournalEntry.FullName = dr["FullName"].ToString();
                    }
                    if ((dt.Columns.Contains("IncludeOnSend")) && (dr["IncludeOnSend"].ToString() != string.Empty))
                    {
                        // Accepts true/false, yes/no and 1/0; any other text leaves the property
                        // unset.
                        string includeOnSend = dr["IncludeOnSend"].ToString().Trim().ToLowerInvariant();
                        bool includeValue;
                        // The value has already been trimmed and lowercased, so text such as "
                        // TRUE " parses here.
                        if (bool.TryParse(includeOnSend, out includeValue))
                            addJournalEntry.IncludeOnSend = includeValue;
                        else if (includeOnSend == "yes" || includeOnSend == "y" || includeOnSend == "1")
                            addJournalEntry.IncludeOnSend = true;
                        else if (includeOnSend == "no" || includeOnSend == "n" || includeOnSend == "0")
                            addJournalEntry.IncludeOnSend = false;
                    }
                    AttachmententriesColl.Add(addJournalEntry);
                }
                else
                {
                    // Cancellation drops every row converted so far.
                    return null;
                }
            }
            // Blank rows and rows skipped with Cancel leave no entry, so the count can be lower
            // than the number of rows.
            return AttachmententriesColl;
        }
    }
}
