/*
 * Converts the rows of a DataTable into a collection of list-merge entries, copying the
 * ListMergeType, MergeFrom, MergeTo and SameShipAddrOk columns when they are present. It runs
 * against the background worker of the open TransactionImporter form, reporting progress and a
 * row-count text, and returns null as soon as cancellation is pending. An invalid SameShipAddrOk
 * value prompts the user, whose answer can skip the row, end the import with null, keep the raw
 * text, or keep it and stop further prompts. A shared instance comes from GetInstance, and each
 * import call resets the isIgnoreAll and isQuit flags.
 */
using EDI.Constant;
using System;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using TransactionImporter;

namespace DataProcessingBlocks
{
    public class ImportListMergeClass
    {
        private int cnt = 0;
        /// <summary>
        /// Created on the first GetInstance call and returned by every later call.
        /// </summary>
        private static ImportListMergeClass m_ImportListMergeClass;
        /// <summary>
        /// Set when the user answers Abort; after that, invalid SameShipAddrOk text is stored
        /// without a prompt until the next import call resets it.
        /// </summary>
        public bool isIgnoreAll;
        public bool isQuit;
        public ListMergeQBEntryCollection ImportListMergeData(string QBFileName, System.Data.DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            ListMergeQBEntryCollection listMergeQBEntryCollection = new ListMergeQBEntryCollection();
            isIgnoreAll = false;
            isQuit = false;
            // One-based counters for progress: s for the conversion pass, e for the second pass.
            int s = 1;
            int e = 1;
            // Requires a form named "TransactionImporter" to be open; the cast and field access
            // fail otherwise.
            BackgroundWorker backgroundWorker = (((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader);
            foreach (System.Data.DataRow dataRow in dt.Rows)
            {
                if (!backgroundWorker.CancellationPending)
                {
                    Thread.Sleep(100);
                    try
                    {
                        // Integer percentage, e.g. row 3 of 12 gives 3*100/12 = 25; any exception
                        // from reporting is swallowed so progress problems never stop the import.
                        backgroundWorker.ReportProgress(s * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    { }
                    // s is incremented afterwards, so the text names the current row, e.g. "3 of
                    // 12 records".
                    CommonUtilities.GetInstance().ValidateRowCount = s + " of " + dt.Rows.Count + " records";
                    s++;
                    try
                    {
                        int r = 0;
                        bool colNull = false;

                        // r counts DBNull cells; colNull survives the loop only when the last cell
                        // is null and r equals the column count, i.e. every cell is null. Empty
                        // strings are not DBNull, and a table with no columns never counts as
                        // blank.
                        for (int col = 0; col < dt.Columns.Count; col++)
                        {
                            colNull = dataRow.IsNull(dt.Columns[col]);
                            if (colNull)
                            {
                                r++;
                                if (r == dt.Columns.Count)
                                    continue;
                                else
                                    colNull = false;
                            }
                        }
                        // Skips a completely blank row without adding an entry; it still counts
                        // toward the progress text.
                        if (colNull == true && r == dt.Columns.Count)
                            continue;
                    }
                    catch
                    {
                    }
                    string ErrMsg = string.Empty;
                    ListMergeQBEntry qbListMergeEntry = new ListMergeQBEntry();
                    // Each field is copied only if its column exists and its cell text is
                    // non-empty; otherwise the property keeps its default.
                    if (dt.Columns.Contains("ListMergeType"))
                    {
                        if (dataRow["ListMergeType"].ToString() != String.Empty)
                        {
                            qbListMergeEntry.ListMergeType = dataRow["ListMergeType"].ToString();
                            if (qbListMergeEntry.ListMergeType == null)
                                qbListMergeEntry.ListMergeType = null;
                        }
                    }

                    if (dt.Columns.Contains("MergeFrom"))
                    {
                        if (dataRow["MergeFrom"].ToString() != String.Empty)
                        {
                            qbListMergeEntry.MergeFrom = dataRow["MergeFrom"].ToString();

                            if (qbListMergeEntry.MergeFrom == null)
                                qbListMergeEntry.MergeFrom = null;
                        }
                    }
                    if (dt.Columns.Contains("MergeTo"))
                    {
                        if (dataRow["MergeTo"].ToString() != String.Empty)
                        {
                            qbListMergeEntry.MergeTo = dataRow["MergeTo"].ToString();

                            if (qbListMergeEntry.MergeTo == null)
                                qbListMergeEntry.MergeTo = null;
                        }
                    }

                    if (dt.Columns.Contains("SameShipAddrOk"))
                    {
                        // "<None>" and empty text leave SameShipAddrOk unset without error.
                        if (dataRow["SameShipAddrOk"].ToString() != "<None>" && dataRow["SameShipAddrOk"].ToString() != string.Empty)
                        {
                            int res = 0;
                            // Numbers map by sign, e.g. "2" gives "true" while "0" or "-1" give
                            // "false"; other text must be true or false in any case and is stored
                            // lowercased, e.g. "TRUE" becomes "true".
                            if (Int32.TryParse(dataRow["SameShipAddrOk"].ToString(), out res))
                            {
                                if (Convert.ToInt32(dataRow["SameShipAddrOk"].ToString()) > 0)
                                    qbListMergeEntry.SameShipAddrOk = "true";
                                else
                                    qbListMergeEntry.SameShipAddrOk = "false";
                            }
                            else if (dataRow["SameShipAddrOk"].ToString().ToLower() == "true")
                                qbListMergeEntry.SameShipAddrOk = dataRow["SameShipAddrOk"].ToString().ToLower();
                            else if (dataRow["SameShipAddrOk"].ToString().ToLower() == "false")
                                qbListMergeEntry.SameShipAddrOk = dataRow["SameShipAddrOk"].ToString().ToLower();
                            else
                                ErrMsg = "invalid";

                            // ErrMsg is declared per row, so only this row's invalid value
                            // triggers the prompt.
                            if (ErrMsg != String.Empty)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This SameShipAddrOk (" + dataRow["SameShipAddrOk"].ToString() + ") is invalid for this mapping." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    // The answer is matched by its enum name: Cancel skips the
                                    // row, No discards everything and returns null, Ignore keeps
                                    // the raw text, and Abort keeps it and suppresses later
                                    // prompts. Any other answer adds the entry without
                                    // SameShipAddrOk.
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        qbListMergeEntry.SameShipAddrOk = dataRow["SameShipAddrOk"].ToString();
                                    }
                                    else if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        qbListMergeEntry.SameShipAddrOk = dataRow["SameShipAddrOk"].ToString();
                                    }
                                }
                                else
                                    qbListMergeEntry.SameShipAddrOk = dataRow["SameShipAddrOk"].ToString();
                            }
                        }
                    }
                    // Added even when none of the columns were present, giving an entry with all
                    // fields at their defaults.
                    listMergeQBEntryCollection.Add(qbListMergeEntry);
                }
                else
                {
                    // Cancellation discards the entries collected so far.
                    return null;
                }
            }
            // A second pass over the same rows that only waits and reports progress again from the
            // start; it changes no entries, and under cancellation it just stops reporting and
            // still returns the collection.
            foreach (DataRow dtRow in dt.Rows)
            {
                if (!backgroundWorker.CancellationPending)
                {
                    Thread.Sleep(100);

                    try
                    {
                        backgroundWorker.ReportProgress(e * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    { }
                    e++;
                }
            }

            return listMergeQBEntryCollection;
        }
        /// <summary>
        /// Lazily creates the shared instance with no locking.
        /// </summary>
        public static ImportListMergeClass GetInstance()
        {
            if (m_ImportListMergeClass == null)
            {
                m_ImportListMergeClass = new ImportListMergeClass();
            }
            return m_ImportListMergeClass;
        }
    }
}
