/*
 * Turns each row of a loaded CSV table into a ClearedStatusQBEntry holding a transaction ID, a
 * line ID and a cleared status, and returns the entries as a collection. The background worker of
 * the open TransactionImporter form reports progress and can cancel the run, which returns null.
 * Rows whose every column is null are skipped. No dialogs are shown; a status that does not parse
 * is kept as raw text. A second pass over the rows reports progress again before the collection is
 * returned.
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
    /// Its used to import  mapped  cleared status datadataset from  csv file to quickbooks.
    /// </summary>
    public class ImportClearedStatus
    {
        #region Private Members

        /// <summary>
        /// Lazily created shared instance returned by GetInstance; the public constructor still
        /// allows separate instances.
        /// </summary>
        private static ImportClearedStatus m_ImportClearedStatus;
        public bool isIgnoreAll = false;
        #endregion

        #region Constructor

        public ImportClearedStatus()
        {

        }

        /// <summary>
        /// Static method Create Instance for Singleton class
        /// </summary>
        /// <returns></returns>
        public static ImportClearedStatus GetInstance()
        {
            // The first call creates the instance and later calls return the same one.
            if (m_ImportClearedStatus == null)
                m_ImportClearedStatus = new ImportClearedStatus();
            return m_ImportClearedStatus;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Import Cleared Status Data to Quickbooks
        /// </summary>
        /// <param name="QBFileName">Quickbooks File Path</param>
        /// <param name="dt">Datatable with a CSV file Loaded Data </param>
        /// <param name="logDirectory">To get Log Directory</param>
        /// <returns></returns>
        public ClearedStatusQBEntryCollection ImportClearedStatusData(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            ClearedStatusQBEntryCollection returnCollection = new ClearedStatusQBEntryCollection();
            isIgnoreAll = false;
            isQuit = false;
            int Counter = 1;
            int innerCounter = 1;
            // Requires the TransactionImporter form to be open; its worker supplies the
            // cancellation flag and receives progress.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            foreach (DataRow newRow in dt.Rows)
            {
                // A pending cancellation returns null, dropping the entries already built.
                if (!bw.CancellationPending)
                {
                #region try
                    Thread.Sleep(100);
                    try
                    {
                        // Integer percentage, so row 5 of 20 gives 25; exceptions from reporting
                        // are ignored.
                        bw.ReportProgress((Counter * 100) / dt.Rows.Count);


                    }
                    catch (Exception ex)
                    {

                    }
                    CommonUtilities.GetInstance().ValidateRowCount = Counter + " of " + dt.Rows.Count + " records";
                    Counter++;
                    try
                    {
                        int clcount = 0;
                        bool isEmptyRow = false;
                        // Skips the row only when every column is DBNull; blank strings keep it.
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
                    ClearedStatusQBEntry NewClearedStatusEntry = new ClearedStatusQBEntry();
                    // TxnID and TxnLineID are copied as text when the column is present and not
                    // blank; otherwise they are left unset.
                    if (dt.Columns.Contains("TxnID") && newRow["TxnID"].ToString() != string.Empty)
                    {
                    #region TxnID
                        NewClearedStatusEntry.TxnID = newRow["TxnID"].ToString(); ;
                        if (NewClearedStatusEntry.TxnID == null)
                        {

                            NewClearedStatusEntry.TxnID = null;

                        }
                    #endregion
                    }
                    if (dt.Columns.Contains("TxnLineID") && newRow["TxnLineID"].ToString() != string.Empty)
                    {
                    #region TxnLineID
                        NewClearedStatusEntry.TxnLineID = newRow["TxnLineID"].ToString();
                        if (NewClearedStatusEntry.TxnLineID == null)
                        {

                            NewClearedStatusEntry.TxnLineID = null;

                        }
                    #endregion
                    }
                    if (dt.Columns.Contains("ClearedStatus") && newRow["ClearedStatus"].ToString() != string.Empty)
                    {
                    #region ClearedStatus
                        try
                        {
                            // Parses the text case-insensitively against the ClearedStatus enum
                            // and converts it back to the enum's own member name, so differences
                            // in input case are normalised. Text that fails to parse throws, and
                            // the raw text is stored instead.
                            NewClearedStatusEntry.ClearedStatus = Convert.ToString((ClearedStatus)Enum.Parse(typeof(ClearedStatus), newRow["ClearedStatus"].ToString(), true));
                        }
                        catch
                        {
                            NewClearedStatusEntry.ClearedStatus = newRow["ClearedStatus"].ToString();
                        }
                    #endregion
                    }

                    // Added for every row that was not skipped, even if no column gave a value.
                    returnCollection.Add(NewClearedStatusEntry);
                }
                else
                    return null;

                #endregion
            }

            #region Importing To Quickbooks

            // The second pass only reports progress again, starting from 1/N with a 100 ms pause
            // per row; a pending cancellation passes over rows here rather than returning null.
            foreach (DataRow newRow in dt.Rows)
            {
                if (!bw.CancellationPending)
                {

                    #region try
                    try
                    {
                        Thread.Sleep(100);
                        bw.ReportProgress((innerCounter * 100) / dt.Rows.Count);

                    }
                    catch (Exception ex)
                    {

                    }
                    innerCounter++;

                    #endregion
                }
            }
            #endregion
            return returnCollection;
        }
        public bool isQuit = false;
        #endregion

     

        
    }
}
