/*
 * Builds a collection of DataExtQBEntry objects from the rows of a DataTable, one per kept row,
 * while reporting progress through the background worker of the open TransactionImporter form.
 * ImportDataExt reads the optional columns DataExtName, ListDataExtType, FullName and
 * DataExtValue, skips rows whose every field is null, and asks the user about any of the name,
 * type or value longer than 31 characters. The answer can skip a row, keep or cut the value, or
 * end the import with null. GetInstance hands out one shared instance, so an Abort answer in one
 * call turns off the prompts for later calls on that instance. A second pass over the rows only
 * repeats the progress reports.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DataProcessingBlocks;
using System.Data.OleDb;
using System.Data;

namespace DataProcessingBlocks
{
    public class ImportDataExtClass
    {
        /// <summary>
        /// Backing field for GetInstance; it stays null until the first call.
        /// </summary>
        private static ImportDataExtClass m_ImportDataExtClass;
        /// <summary>
        /// When true, over-long values are kept whole without a prompt. An Abort answer sets it,
        /// and it stays set on the shared instance until some caller clears it.
        /// </summary>
        public bool isIgnoreAll;
        public bool isQuit;

        public ImportDataExtClass()
        {

        }
        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards. The
        /// public constructor still allows separate instances, each with its own flags.
        /// </summary>
        public static ImportDataExtClass GetInstance()
        {
            if (m_ImportDataExtClass == null)
            {
                m_ImportDataExtClass = new ImportDataExtClass();
            }
            return m_ImportDataExtClass;
        }
        /// <summary>
        /// Returns entries in table order. It returns null if the user answers No to a length
        /// prompt, and the entries built up to then are dropped.
        /// </summary>
        public DataExtQBEntryCollection ImportDataExt(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            #region ImportDataExt
            //Save the data in the collections

            DataExtQBEntryCollection qbEntryCollection = new DataExtQBEntryCollection();

            // row_count drives the first pass's progress and counter text, and rowIndex drives the
            // second pass. Both start at 1 so that the last row reports 100.
            int row_count = 1;
            int rowIndex = 1;

            // Expects a form registered under this name among the open forms. Its worker supplies
            // the cancellation flag and receives the progress.
            TransactionImporter.TransactionImporter trans = (TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"];
            BackgroundWorker bw = trans.backgroundWorkerProcessLoader;
            foreach (DataRow dr in dt.Rows)
            {
                // Once cancellation is pending, the remaining rows are passed over unread, and the
                // entries built so far are still returned.
                if (!bw.CancellationPending)
                {
                    System.Threading.Thread.Sleep(100);

                    try
                    {
                        // Integer percentage: with 4 rows this reports 25, 50, 75, 100. An empty
                        // table never enters the loop, so there is no division by zero. Exceptions
                        // from ReportProgress, for example when the worker does not report
                        // progress, are ignored.
                        bw.ReportProgress(row_count * 100 / dt.Rows.Count);
                    }
                    catch (Exception Ex)
                    { }

                    // Produces text such as "3 of 10 records". The counter goes up before the
                    // blank check, so skipped rows are still counted.
                    CommonUtilities.GetInstance().ValidateRowCount = row_count + " of " + dt.Rows.Count + " records";
                    row_count++;

                    #region For each row in dataTable
                    try
                    {
                        int blankFieldCount = 0;
                        bool isRowBlank = false;

                        // isRowBlank is forced back to false on every null column except the one
                        // that brings the count up to the column total. Tracing 3 all-null
                        // columns: after column 0 the count is 1 and the flag is false, after
                        // column 1 it is 2 and false, and after column 2 it is 3 and stays true.
                        // Any non-null column keeps the count below the total, so the row is kept.
                        for (int l = 0; l < dt.Columns.Count; l++)
                        {
                            isRowBlank = dr.IsNull(dt.Columns[l]);
                            if (isRowBlank)
                            {
                                blankFieldCount++;
                                if (blankFieldCount != dt.Columns.Count)
                                {
                                    isRowBlank = false;
                                }
                            }
                        }
                        // Skips the row without creating an entry. Any exception in this check is
                        // swallowed, and the row is then processed as normal.
                        if (isRowBlank && blankFieldCount == dt.Columns.Count)
                            continue;
                    }
                    catch
                    {

                    }

                    DataExtQBEntry dataEntry = new DataExtQBEntry();
                    // Every entry built here gets OwnerID "0".
                    dataEntry.OwnerID = "0";


                    // A missing column or empty text leaves DataExtName unset. The other columns
                    // below follow the same rule.
                    if (dt.Columns.Contains("DataExtName"))
                        if (dr["DataExtName"].ToString() != "")
                        {
                            #region length check


                            // Names over 31 characters prompt the user. The answer is matched by
                            // its enum name: Cancel skips the row, No abandons the import and
                            // returns null, Abort sets isIgnoreAll and keeps the value, and Ignore
                            // keeps the first 31 characters. Any other answer leaves DataExtName
                            // unset while the row is still added.
                            if (dr["DataExtName"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Name (" + dr["DataExtName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    // The DialogResult is turned into its enum name, so the checks
                                    // below compare strings such as "Cancel".
                                    string printresult = System.Convert.ToString(result);
                                    if (printresult == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (printresult == "No")
                                    {
                                        return null;
                                    }
                                    else if (printresult == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        dataEntry.DataExtName = dr["DataExtName"].ToString().Trim();
                                    }
                                    else if (printresult == "Ignore")
                                    {
                                        // Trim runs after the cut, so a 40-character name whose
                                        // 31st character is a space ends up shorter than 31
                                        // characters.
                                        dataEntry.DataExtName = dr["DataExtName"].ToString().Substring(0, 31).Trim();
                                    }
                                }
                                else
                                {
                                    // isIgnoreAll may come from an answer given earlier, even in
                                    // an earlier call. The value is kept whole with no prompt.
                                    dataEntry.DataExtName = dr["DataExtName"].ToString().Trim();
                                }
                            }
                            else
                            {
                                dataEntry.DataExtName = dr["DataExtName"].ToString().Trim();
                            }

                            #endregion

                        }

                    if (dt.Columns.Contains("ListDataExtType"))
                        if (dr["ListDataExtType"].ToString() != "")
                        {
                            #region length check


                            // Uses the same 31-character rule and answers as DataExtName. Cancel
                            // here drops the row even if DataExtName was already filled. An Abort
                            // on the name makes this check silent for the same row.
                            if (dr["ListDataExtType"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {

                                    DialogResult result = CommonUtilities.ShowMessage("This Name (" + dr["ListDataExtType"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    string printresult = System.Convert.ToString(result);
                                    if (printresult == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (printresult == "No")
                                    {
                                        return null;
                                    }
                                    else if (printresult == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        dataEntry.ListDataExtType = dr["ListDataExtType"].ToString().Trim();
                                    }
                                    else if (printresult == "Ignore")
                                    {
                                        dataEntry.ListDataExtType = dr["ListDataExtType"].ToString().Substring(0, 31).Trim();
                                    }
                                }
                                else
                                {
                                    dataEntry.ListDataExtType = dr["ListDataExtType"].ToString().Trim();
                                }
                            }
                            else
                            {
                                dataEntry.ListDataExtType = dr["ListDataExtType"].ToString().Trim();
                            }

                            #endregion

                        }


                    // One ListObjRef is added to every entry that reaches this point, whether or
                    // not FullName is present. An empty FullName leaves the reference's FullName
                    // unset.
                    QuickBookEntities.ListObjRef rptListObjRef = new QuickBookEntities.ListObjRef();

                    if (dt.Columns.Contains("FullName"))
                        if (dr["FullName"].ToString() != "")
                            rptListObjRef.FullName = dr["FullName"].ToString().Trim();

                    dataEntry.ListObjRef.Add(rptListObjRef);


                    if (dt.Columns.Contains("DataExtValue"))
                        if (dr["DataExtValue"].ToString() != "")
                        {
                            #region length check


                            // Uses the same prompt for the value. Cancel drops the row after its
                            // name, type and reference were already filled.
                            if (dr["DataExtValue"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {

                                    DialogResult result = CommonUtilities.ShowMessage("This Name (" + dr["DataExtValue"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    string printresult = System.Convert.ToString(result);
                                    if (printresult == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (printresult == "No")
                                    {
                                        return null;
                                    }
                                    else if (printresult == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        dataEntry.DataExtValue = dr["DataExtValue"].ToString().Trim();
                                    }
                                    else if (printresult == "Ignore")
                                    {
                                        dataEntry.DataExtValue = dr["DataExtValue"].ToString().Substring(0, 31).Trim();
                                    }
                                }
                                else
                                {
                                    dataEntry.DataExtValue = dr["DataExtValue"].ToString().Trim();
                                }
                            }
                            else
                            {
                                dataEntry.DataExtValue = dr["DataExtValue"].ToString().Trim();
                            }


                            #endregion

                        }

                    // Only rows that pass the blank check and every length prompt get here.
                    qbEntryCollection.Add(dataEntry);
                    #endregion
                }
            }

            // This pass reads no data. It reports progress again from the first row upward with
            // another 100 ms pause per row, so the progress bar restarts and each row costs about
            // 200 ms in total. After cancellation it still iterates but does nothing.
            foreach (DataRow dr in dt.Rows)
            {
                if (!bw.CancellationPending)
                {
                    System.Threading.Thread.Sleep(100);

                    try
                    {
                        bw.ReportProgress(rowIndex * 100 / dt.Rows.Count);
                    }
                    catch (Exception Ex)
                    { }
                    rowIndex = rowIndex + 1;
                }
            }
            // Entries are returned even when cancellation stopped the first pass early.
            return qbEntryCollection;
            #endregion
        }



    }

}
