/*
 * Converts the rows of a DataTable into an OnlineDepositeQBEntryCollection of deposit entries for
 * QuickBooks Online. Each known column is read by name and checked for length or number format.
 * When the table has a DocNumber column, rows sharing a DocNumber are grouped: the first such row
 * builds a new entry with header fields and one line, and each later row only appends another line
 * to that entry. Without that column, every row becomes its own entry. ImportOnlineDepositData
 * runs against the main form's background worker, reporting progress per row and skipping the
 * remaining rows once cancellation is pending. Any over-long or unparsable value raises a dialog
 * whose answer skips the row, abandons the import with null, truncates the value, or keeps it and
 * silences later prompts through isIgnoreAll.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TransactionImporter;
using DataProcessingBlocks;


namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Holds the prompt state for one import run together with the import routine. isIgnoreAll and
    /// isQuit are instance fields, so callers that share the object from GetInstance also share
    /// whatever values the previous import left, until ImportOnlineDepositData resets them at its
    /// start.
    /// </summary>
    public class ImportOnlineDepositEntry
    {
        #region Member variables

        /// <summary>
        /// Lazily created shared instance handed out by GetInstance. Once created it stays for the
        /// life of the process, so its public flags persist between imports except where
        /// ImportOnlineDepositData clears them.
        /// </summary>
        private static ImportOnlineDepositEntry m_ImportOnlineDepositEntry;
        /// <summary>
        /// Becomes true when the user answers Abort on any validation dialog. From then on, every
        /// over-long or unparsable value is stored exactly as read, with no further dialogs, for
        /// the rest of the current ImportOnlineDepositData call. It is reset to false at the start
        /// of each call, so one run's Abort does not carry into the next.
        /// </summary>
        public Boolean isIgnoreAll = false;
        /// <summary>
        /// Cleared to false at the start of each ImportOnlineDepositData call, alongside
        /// isIgnoreAll.
        /// </summary>
        public Boolean isQuit = false;


        #endregion

        #region Constructor

        /// <summary>
        /// Public constructor, so instances other than the shared one can be created. Each such
        /// instance keeps its own isIgnoreAll and isQuit, separate from the object GetInstance
        /// returns.
        /// </summary>
        public ImportOnlineDepositEntry()
        {
        }

        /// <summary>
        /// Returns the shared instance, creating it on first use. Every later call returns that
        /// same object, so isIgnoreAll as left by one caller's import is what the next caller sees
        /// until a new import resets it.
        /// </summary>
        public static ImportOnlineDepositEntry GetInstance()
        {
            // The object is created by the first call that finds the field null. Every later call
            // goes straight to the return with the existing object.
            if (m_ImportOnlineDepositEntry == null)
                m_ImportOnlineDepositEntry = new ImportOnlineDepositEntry();
            return m_ImportOnlineDepositEntry;
        }

        #endregion

        /// <summary>
        /// Builds one deposit entry per DocNumber, or one per row when there is no DocNumber
        /// column, and returns them in a new collection. It returns null if the user answers No to
        /// any validation dialog. Rows are read in table order. If the background worker is
        /// cancelled, the remaining rows are skipped and the entries built so far are returned.
        /// </summary>
        public OnlineDepositeQBEntryCollection ImportOnlineDepositData(System.Data.DataTable dt,ref string logDirectory)
        {
            // Result collection. A new entry is added only after all of its row's header and
            // first-line fields have been read. Later rows search this collection for their
            // DocNumber to decide whether to extend an existing entry.
            OnlineDepositeQBEntryCollection onlinedepositeQBEntryCollections = new OnlineDepositeQBEntryCollection();
            // Resetting here stops an Abort answer from an earlier import on the shared instance
            // from suppressing prompts in this one.
            isIgnoreAll = false;
            isQuit = false;
            // One-based count of rows reached, used for the progress percentage and the 'n of m
            // records' text. It advances before the empty-row test and before any dialog, so
            // skipped and cancelled rows still move it forward.
            int currentIndex = 1;
            // Requires an open form registered under the name TransactionImporter whose type is
            // TransactionImporter.TransactionImporter. The OpenForms string indexer returns null
            // when no form matches, and reading backgroundWorkerProcessLoader through null would
            // throw before any row is processed.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            // For a table with no rows the body never runs: Rows.Count is never used as a divisor,
            // and an empty collection is returned.
            foreach (DataRow dr in dt.Rows)
            {
                // Once cancellation is requested, every remaining row fails this test and is
                // skipped. The loop still runs to the end, and the method returns the partly built
                // collection rather than null.
                if (!worker.CancellationPending)
                {
                    // Pauses 100 milliseconds for every processed row, so run time grows with row
                    // count regardless of content. For example, 600 rows spend at least a minute
                    // sleeping. The pause happens even for rows that turn out to be empty.
                    System.Threading.Thread.Sleep(100);
                    // Integer percentage of rows reached, rounded down. For the 3rd of 8 rows, 3 *
                    // 100 / 8 = 300 / 8 = 37, and the last row always gives exactly 100.
                    // BackgroundWorker.ReportProgress throws InvalidOperationException unless the
                    // worker was created with WorkerReportsProgress set to true.
                    worker.ReportProgress((currentIndex * 100) / dt.Rows.Count);
                    // Status text placed on the shared CommonUtilities instance. For the third row
                    // of eight it reads '3 of 8 records'. It uses the same pre-increment counter
                    // as the percentage above.
                    CommonUtilities.GetInstance().ValidateRowCount = currentIndex + " of " + dt.Rows.Count +" records";
                    // The counter advances before validation, so a row later dropped by Cancel or
                    // by the empty-row test still counts toward progress.
                    currentIndex++;
                    // Any exception raised during the empty-row scan is swallowed by the empty
                    // catch that follows. The row is then processed as if it held data.
                    try
                    {
                        // A row is skipped only when every column holds DBNull. A cell holding an
                        // empty string is not null, so a row of blank strings is still processed
                        // and produces an entry with an empty line and an empty cash back.
                        int emptyColumns = 0;
                        bool isEmpty = false;
                        for (int col = 0; col < dt.Columns.Count; col++)
                        {
                            // isEmpty is overwritten on every column and forced back to false
                            // while the null count is still short of the column total. After the
                            // loop it is true only if the final column was null and the count
                            // reached dt.Columns.Count. With 4 columns all DBNull, emptyColumns
                            // climbs 1, 2, 3, 4 and isEmpty ends true. If any one column is
                            // filled, the count stops at 3 or less and the row is kept.
                            isEmpty = dr.IsNull(dt.Columns[col]);
                            if (isEmpty)
                            {
                                emptyColumns++;
                                if (emptyColumns != dt.Columns.Count)
                                    isEmpty = false;
                            }
                        }
                        // A table with no columns never enters the scan, so isEmpty stays false
                        // and no row is treated as empty.
                        if (isEmpty && emptyColumns == dt.Columns.Count)
                            continue;
                    }
                    catch { }
                    // Despite its name, this variable is reused below to hold the raw TxnDate text
                    // before it is parsed.
                    string strDecimal = string.Empty;

                    #region CheckDepositeEntry Online based on DepositeEntry

                    // Holds the entry this row contributes to. Both branches below replace it: one
                    // with the lookup result (or a fresh entry when the lookup finds nothing), the
                    // other with a fresh entry.
                    OnlineDepositeQBEntry onlinedepositeQBEntry = new OnlineDepositeQBEntry();

                    // Chooses the grouping mode. With a DocNumber column, rows sharing a DocNumber
                    // merge into one deposit. Without it, each row becomes its own deposit in the
                    // final else branch.
                    if (dt.Columns.Contains("DocNumber"))
                    {
                        // A DBNull cell becomes an empty string through ToString, so a row with no
                        // DocNumber looks up the empty string. Any non-null result is treated as
                        // an existing entry, and the row then contributes only a line to it.
                        onlinedepositeQBEntry = onlinedepositeQBEntryCollections.FindDepositeNumberEntry(dr["DocNumber"].ToString());

                        // Null means the collection has no entry with this DocNumber yet. In that
                        // case this row starts a new deposit with header fields and its first
                        // line. Otherwise control goes to the else branch, which reads only line
                        // columns.
                        if (onlinedepositeQBEntry == null)
                        {
                            // The new entry joins the collection only at the end of this block.
                            // Any Cancel answer before then discards it completely, and a later
                            // row with the same DocNumber will start a fresh entry of its own.
                            onlinedepositeQBEntry = new OnlineDepositeQBEntry();

                            #region Validations for onlineed DepositE

                            OnlineEntities.DepartmentRef onlineDepartmentRef = new OnlineEntities.DepartmentRef();
                            // The empty-string test also filters DBNull cells, because
                            // DBNull.ToString returns an empty string. An absent or empty
                            // DocNumber leaves the entry's DocNumber unset.
                            if (dt.Columns.Contains("DocNumber") && dr["DocNumber"].ToString() != string.Empty)
                            {
                                // 21 characters is the DocNumber limit. Values of 21 characters or
                                // fewer are copied unchanged; only longer ones reach the dialog.
                                if (dr["DocNumber"].ToString().Length > 21)
                                {
                                    // When an earlier Abort has already set isIgnoreAll, the else
                                    // branch further down keeps the full over-long value without
                                    // asking.
                                    if (!isIgnoreAll)
                                    {
                                        // The dialog answer is compared by its enum name. Cancel
                                        // runs continue, dropping the rest of this row. No returns
                                        // null, discarding every entry built so far. Ignore keeps
                                        // the first 21 characters. Abort keeps the whole value and
                                        // sets isIgnoreAll. Any other answer leaves DocNumber
                                        // unset, and processing of the row carries on. Every later
                                        // validation block follows this same four-answer pattern.
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DocNumber (" + dr["DocNumber"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        // continue jumps to the next DataRow. The entry under
                                        // construction has not been added to the collection yet,
                                        // so it is lost together with any fields already read.
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        // Returning null ends the whole import at this point. The
                                        // caller receives no collection at all, not even the
                                        // entries completed from earlier rows.
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        // Example: a 25-character DocNumber is cut to its first 21
                                        // characters, and the last 4 are dropped.
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinedepositeQBEntry.DocNumber = dr["DocNumber"].ToString().Substring(0, 21);
                                        // Abort keeps this value whole and also turns off every
                                        // later prompt in this call by setting isIgnoreAll.
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinedepositeQBEntry.DocNumber = dr["DocNumber"].ToString();
                                        }
                                    }
                                    else
                                        onlinedepositeQBEntry.DocNumber = dr["DocNumber"].ToString();

                                }
                                else
                                    onlinedepositeQBEntry.DocNumber = dr["DocNumber"].ToString();
                            }

                            // The mere presence of the TxnDate column is enough to enter this
                            // block. The cell is then tested for the '<None>' marker and for
                            // emptiness, and either case leaves TxnDate unset.
                            if (dt.Columns.Contains("TxnDate"))
                            {
                                DateTime dtTxnDate;
                                dtTxnDate = new DateTime();
                                // The literal text '<None>' is handled exactly like an empty or
                                // DBNull cell.
                                if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != String.Empty)
                                {
                                    strDecimal = dr["TxnDate"].ToString();
                                    // First attempt: DateTime.TryParse with the current culture.
                                    // On success, the else branch below stores the date as
                                    // yyyy-MM-dd. On failure, the code tries a fixed day-first
                                    // pattern before asking the user.
                                    if (!DateTime.TryParse(strDecimal, out dtTxnDate))
                                    {
                                        DateTime tempDateValue = new DateTime();
                                        bool success = false;
                                        try
                                        {
                                            // Day-first fallback: an exact 'dd/MM/yyyy' match
                                            // under the invariant culture. It needs two-digit day
                                            // and month and a four-digit year, so text with a
                                            // single-digit day or month, or with a time part,
                                            // fails this pattern too.
                                            tempDateValue = DateTime.ParseExact(strDecimal, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                            success = true;
                                        }
                                        catch
                                        {
                                            // ParseExact throws FormatException when the text does
                                            // not match. The catch turns that into success =
                                            // false, so the warning dialog handles the value
                                            // instead of the exception escaping.
                                            success = false;
                                        }

                                        // Reached only when neither the culture parse nor the
                                        // day-first pattern accepted the text.
                                        if (!success)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // The same four answers apply as for DocNumber,
                                                // except that Ignore and Abort both store the
                                                // unparsed text unchanged, not a reformatted date.
                                                DialogResult dialogResult = CommonUtilities.ShowMessage("This TxnDate (" + strDecimal + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(dialogResult) == "Cancel")
                                                    continue;
                                                if (Convert.ToString(dialogResult) == "No")
                                                    return null;
                                                if (Convert.ToString(dialogResult) == "Ignore")
                                                    onlinedepositeQBEntry.TxnDate = strDecimal;
                                                if (Convert.ToString(dialogResult) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    onlinedepositeQBEntry.TxnDate = strDecimal;
                                                }

                                            }
                                            else
                                                onlinedepositeQBEntry.TxnDate = strDecimal;
                                        }
                                        else
                                        {
                                            // A day-first value that the current culture could not
                                            // read is normalised here to the same yyyy-MM-dd form
                                            // as the TryParse path. For example, a dd/MM/yyyy
                                            // value with day 25 and month 12 is stored with -12-25
                                            // at its end.
                                            dtTxnDate = tempDateValue;
                                            onlinedepositeQBEntry.TxnDate = tempDateValue.ToString("yyyy-MM-dd");
                                        }

                                    }
                                    else
                                    {
                                        // Both lines parse the same text again with the current
                                        // culture. This succeeds because TryParse just did. The
                                        // stored TxnDate keeps only the date part in yyyy-MM-dd
                                        // form, so any time of day in the source is dropped.
                                        dtTxnDate = Convert.ToDateTime(strDecimal);
                                        onlinedepositeQBEntry.TxnDate = DateTime.Parse(strDecimal).ToString("yyyy-MM-dd");

                                    }
                                }
                            }
                           

                            //=========================For DepartmentRef================
                            onlineDepartmentRef = new OnlineEntities.DepartmentRef();
                            // Department name. Values of up to 2000 characters are kept as they
                            // are. Longer ones go through the dialog, where Ignore keeps the first
                            // 2000.
                            if (dt.Columns.Contains("DepartmentRefName") && dr["DepartmentRefName"].ToString() != string.Empty)
                            {
                                if (dr["DepartmentRefName"].ToString().Length > 2000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepartmentRefName (" + dr["DepartmentRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineDepartmentRef.Name = dr["DepartmentRefName"].ToString().Substring(0, 2000);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineDepartmentRef.Name = dr["DepartmentRefName"].ToString();
                                        }
                                    }
                                    else
                                        onlineDepartmentRef.Name = dr["DepartmentRefName"].ToString();
                                }
                                else
                                    onlineDepartmentRef.Name = dr["DepartmentRefName"].ToString();
                            }
                            // A DepartmentRef is attached only when a name was assigned. A missing
                            // column, an empty cell, or a dialog answer other than Ignore or Abort
                            // leaves Name null, and nothing is added.
                            if (onlineDepartmentRef.Name != null)
                                onlinedepositeQBEntry.DepartmentRef.Add(onlineDepartmentRef);

                            //=========================For CurrencyRef================
                            OnlineEntities.CurrencyRef onlineCurrencyRef = new OnlineEntities.CurrencyRef();
                            // Currency name. It is attached through CurrencyRef below only when
                            // some name was assigned.
                            if (dt.Columns.Contains("CurrencyRefName") && dr["CurrencyRefName"].ToString() != string.Empty)
                            {
                                if (dr["CurrencyRefName"].ToString().Length > 200)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This CurrencyRefName (" + dr["CurrencyRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineCurrencyRef.Name = dr["CurrencyRefName"].ToString().Substring(0, 20);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineCurrencyRef.Name = dr["CurrencyRefName"].ToString();
                                        }
                                    }
                                    else
                                        onlineCurrencyRef.Name = dr["CurrencyRefName"].ToString();
                                }
                                else
                                    onlineCurrencyRef.Name = dr["CurrencyRefName"].ToString();
                            }
                            // Without a currency name, the entry's CurrencyRef collection stays as
                            // the entry created it.
                            if (onlineCurrencyRef.Name != null)
                                onlinedepositeQBEntry.CurrencyRef.Add(onlineCurrencyRef);

                            
                            
                            // PrivateNote allows up to 4000 characters. Ignore keeps the first
                            // 4000 characters of a longer note, and Abort keeps all of it.
                            if (dt.Columns.Contains("PrivateNote") && dr["PrivateNote"].ToString() != string.Empty)
                            {
                                if (dr["PrivateNote"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This PrivateNote (" + dr["PrivateNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinedepositeQBEntry.PrivateNote = dr["PrivateNote"].ToString().Substring(0, 4000);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinedepositeQBEntry.PrivateNote = dr["PrivateNote"].ToString();
                                        }
                                    }
                                    else
                                        onlinedepositeQBEntry.PrivateNote = dr["PrivateNote"].ToString();
                                }
                                else
                                    onlinedepositeQBEntry.PrivateNote = dr["PrivateNote"].ToString();
                            }

                            // TxnStatus is read as free text with the same 4000-character limit as
                            // PrivateNote. No list of allowed statuses is checked here.
                            if (dt.Columns.Contains("TxnStatus") && dr["TxnStatus"].ToString() != string.Empty)
                            {
                                if (dr["TxnStatus"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This TxnStatus (" + dr["TxnStatus"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinedepositeQBEntry.TxnStatus = dr["TxnStatus"].ToString().Substring(0, 4000);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinedepositeQBEntry.TxnStatus = dr["TxnStatus"].ToString();
                                        }
                                    }
                                    else
                                        onlinedepositeQBEntry.TxnStatus = dr["TxnStatus"].ToString();
                                }
                                else
                                    onlinedepositeQBEntry.TxnStatus = dr["TxnStatus"].ToString();
                            }
                            //=========================For CustomField================
                            OnlineEntities.CustomField onlinetrnCustomField = new OnlineEntities.CustomField();
                            // Header custom field slot 1. Name and value are read independently,
                            // each limited to 40 characters, with Ignore keeping the first 40. A
                            // 45-character name becomes its first 40 characters.
                            if (dt.Columns.Contains("CustomFieldName1") && dr["CustomFieldName1"].ToString() != string.Empty)
                            {
                                if (dr["CustomFieldName1"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldName1 (" + dr["CustomFieldName1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinetrnCustomField.Name = dr["CustomFieldName1"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinetrnCustomField.Name = dr["CustomFieldName1"].ToString();
                                        }
                                    }
                                    else
                                        onlinetrnCustomField.Name = dr["CustomFieldName1"].ToString();
                                }
                                else
                                    onlinetrnCustomField.Name = dr["CustomFieldName1"].ToString();
                            }
                            // A value without a name, or a name without a value, still counts: the
                            // field object is attached further down if either part is set.
                            if (dt.Columns.Contains("CustomFieldValue1") && dr["CustomFieldValue1"].ToString() != string.Empty)
                            {
                                if (dr["CustomFieldValue1"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldValue1 (" + dr["CustomFieldValue1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinetrnCustomField.Value = dr["CustomFieldValue1"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinetrnCustomField.Value = dr["CustomFieldValue1"].ToString();
                                        }
                                    }
                                    else
                                        onlinetrnCustomField.Value = dr["CustomFieldValue1"].ToString();
                                }
                                else
                                    onlinetrnCustomField.Value = dr["CustomFieldValue1"].ToString();
                            }


                            // Slot 2 gets its own CustomField object, so the three slots never
                            // overwrite each other's name or value.
                            OnlineEntities.CustomField onlinetrnCustomField1 = new OnlineEntities.CustomField();
                            if (dt.Columns.Contains("CustomFieldName2") && dr["CustomFieldName2"].ToString() != string.Empty)
                            {
                                if (dr["CustomFieldName2"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldName2 (" + dr["CustomFieldName2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinetrnCustomField1.Name = dr["CustomFieldName2"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinetrnCustomField1.Name = dr["CustomFieldName2"].ToString();
                                        }
                                    }
                                    else
                                        onlinetrnCustomField1.Name = dr["CustomFieldName2"].ToString();
                                }
                                else
                                    onlinetrnCustomField1.Name = dr["CustomFieldName2"].ToString();
                            }
                            if (dt.Columns.Contains("CustomFieldValue2") && dr["CustomFieldValue2"].ToString() != string.Empty)
                            {
                                if (dr["CustomFieldValue2"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldValue2 (" + dr["CustomFieldValue2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinetrnCustomField1.Value = dr["CustomFieldValue2"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinetrnCustomField1.Value = dr["CustomFieldValue2"].ToString();
                                        }
                                    }
                                    else
                                        onlinetrnCustomField1.Value = dr["CustomFieldValue2"].ToString();
                                }
                                else
                                    onlinetrnCustomField1.Value = dr["CustomFieldValue2"].ToString();
                            }
                            

                            // Slot 3 is read exactly like slots 1 and 2, with the same
                            // 40-character rule for name and value.
                            OnlineEntities.CustomField onlinetrnCustomField2 = new OnlineEntities.CustomField();
                            if (dt.Columns.Contains("CustomFieldName3") && dr["CustomFieldName3"].ToString() != string.Empty)
                            {
                                if (dr["CustomFieldName3"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldName3 (" + dr["CustomFieldName3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinetrnCustomField2.Name = dr["CustomFieldName3"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinetrnCustomField2.Name = dr["CustomFieldName3"].ToString();
                                        }
                                    }
                                    else
                                        onlinetrnCustomField2.Name = dr["CustomFieldName3"].ToString();
                                }
                                else
                                    onlinetrnCustomField2.Name = dr["CustomFieldName3"].ToString();
                            }
                            if (dt.Columns.Contains("CustomFieldValue3") && dr["CustomFieldValue3"].ToString() != string.Empty)
                            {
                                if (dr["CustomFieldValue3"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldValue3 (" + dr["CustomFieldValue3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinetrnCustomField2.Value = dr["CustomFieldValue3"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinetrnCustomField2.Value = dr["CustomFieldValue3"].ToString();
                                        }
                                    }
                                    else
                                        onlinetrnCustomField2.Value = dr["CustomFieldValue3"].ToString();
                                }
                                else
                                    onlinetrnCustomField2.Value = dr["CustomFieldValue3"].ToString();
                            }
                            // Attachment order is slot 3, then slot 1, then slot 2, so the entry's
                            // CustomField collection lists them in that order. A slot with neither
                            // name nor value is left out, and the remaining ones keep their
                            // relative order.
                            if (onlinetrnCustomField2.Value != null || onlinetrnCustomField2.Name != null)
                                onlinedepositeQBEntry.CustomField.Add(onlinetrnCustomField2);
                            if (onlinetrnCustomField.Value != null || onlinetrnCustomField.Name != null)
                                onlinedepositeQBEntry.CustomField.Add(onlinetrnCustomField);
                            if (onlinetrnCustomField1.Value != null || onlinetrnCustomField1.Name != null)
                                onlinedepositeQBEntry.CustomField.Add(onlinetrnCustomField1);

                            // Per-line objects for this row's first line. The deposit line detail
                            // carries account, class, entity, payment method, check number, type
                            // and tax values. The Line carries description, amount, links and line
                            // custom fields. The Linkedtxn carries one linked transaction.
                            OnlineEntities.DepositLineDetails onlineTaxLine = new OnlineEntities.DepositLineDetails();
                            OnlineEntities.Line onlineLine = new OnlineEntities.Line();
                            OnlineEntities.Linkedtxn onlineLinkedTxn = new OnlineEntities.Linkedtxn();

                            // Line description allows 4000 characters. Ignore keeps the first
                            // 4000, and Abort keeps the full text.
                            if (dt.Columns.Contains("LineDescription") && dr["LineDescription"].ToString() != string.Empty)
                            {
                                if (dr["LineDescription"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineDescription (" + dr["LineDescription"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineLine.LineDescription = dr["LineDescription"].ToString().Substring(0, 4000);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineLine.LineDescription = dr["LineDescription"].ToString();
                                        }
                                    }
                                    else
                                        onlineLine.LineDescription = dr["LineDescription"].ToString();
                                }
                                else
                                    onlineLine.LineDescription = dr["LineDescription"].ToString();
                            }
                            if (dt.Columns.Contains("LineAmount") && dr["LineAmount"].ToString() != string.Empty)
                            {
                                decimal tempDecimal;
                                // An unparsable amount prompts the user. Both Ignore and Abort
                                // store the raw text unchanged, because a number check has nothing
                                // to truncate.
                                if (!decimal.TryParse(dr["LineAmount"].ToString(), out tempDecimal))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineAmount( " + dr["LineAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineLine.LineAmount = dr["LineAmount"].ToString();
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineLine.LineAmount = dr["LineAmount"].ToString();
                                        }
                                    }
                                    else
                                        onlineLine.LineAmount = dr["LineAmount"].ToString();

                                }
                                else
                                    onlineLine.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineAmount"].ToString()));
                            }

                            // Linked transaction id, read from the LinkedtxnDocNumber column. Like
                            // DocNumber, it is limited to 21 characters, and Ignore keeps the
                            // first 21.
                            if (dt.Columns.Contains("LinkedtxnDocNumber") && dr["LinkedtxnDocNumber"].ToString() != string.Empty)
                            {
                                if (dr["LinkedtxnDocNumber"].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LinkedToTxn DocNumber (" + dr["LinkedtxnDocNumber"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineLinkedTxn.ID = dr["LinkedtxnDocNumber"].ToString().Substring(0, 21);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineLinkedTxn.ID = dr["LinkedtxnDocNumber"].ToString();
                                        }
                                    }
                                    else
                                        onlineLinkedTxn.ID = dr["LinkedtxnDocNumber"].ToString();
                                }
                                else
                                    onlineLinkedTxn.ID = dr["LinkedtxnDocNumber"].ToString();
                            }
                            // Linked transaction type, also limited to 21 characters, with Ignore
                            // keeping the first 21.
                            if (dt.Columns.Contains("LinkedtxnTxnType") && dr["LinkedtxnTxnType"].ToString() != string.Empty)
                            {
                                if (dr["LinkedtxnTxnType"].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This Linkedtxn TxnType (" + dr["LinkedtxnTxnType"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineLinkedTxn.Type = dr["LinkedtxnTxnType"].ToString().Substring(0, 21);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineLinkedTxn.Type = dr["LinkedtxnTxnType"].ToString();
                                        }
                                    }
                                    else
                                        onlineLinkedTxn.Type = dr["LinkedtxnTxnType"].ToString();
                                }
                                else
                                    onlineLinkedTxn.Type = dr["LinkedtxnTxnType"].ToString();
                            }
                            // A link is attached only when both id and type were set. An id
                            // without a type, or a type without an id, is dropped without a
                            // prompt.
                            if (onlineLinkedTxn.ID != null && onlineLinkedTxn.Type != null)
                                onlineLine.LinkedTxn.Add(onlineLinkedTxn);

                            // One Entity object receives both the entity type and the entity name
                            // from this row.
                            OnlineEntities.Entity onlinetrnssEntityRef = new OnlineEntities.Entity();
                            // Entity type is limited to 100 characters, and Ignore keeps the first
                            // 100.
                            if (dt.Columns.Contains("DepositLineEntityType") && dr["DepositLineEntityType"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineEntityType"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineEntityType (" + dr["DepositLineEntityType"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinetrnssEntityRef.Type = dr["DepositLineEntityType"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinetrnssEntityRef.Type = dr["DepositLineEntityType"].ToString();
                                        }
                                    }
                                    else
                                        onlinetrnssEntityRef.Type = dr["DepositLineEntityType"].ToString();
                                }
                                else
                                    onlinetrnssEntityRef.Type = dr["DepositLineEntityType"].ToString();
                            }
                            // Entity name has the same 100-character limit as the type.
                            if (dt.Columns.Contains("DepositLineEntityName") && dr["DepositLineEntityName"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineEntityName"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineEntityName (" + dr["DepositLineEntityName"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinetrnssEntityRef.Name = dr["DepositLineEntityName"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinetrnssEntityRef.Name = dr["DepositLineEntityName"].ToString();
                                        }
                                    }
                                    else
                                        onlinetrnssEntityRef.Name = dr["DepositLineEntityName"].ToString();
                                }
                                else
                                    onlinetrnssEntityRef.Name = dr["DepositLineEntityName"].ToString();
                            }
                            // The entity is attached only when a name was set. In this branch, a
                            // row that has an entity type but no name contributes no EntityRef.
                            if (onlinetrnssEntityRef.Name != null)
                                onlineTaxLine.EntityRef.Add(onlinetrnssEntityRef);

                            //==========================for Class Ref
                            OnlineEntities.ClassRef onlineclassRef = new OnlineEntities.ClassRef();
                            // Class name on the line detail, limited to 100 characters. It is
                            // attached below only when set.
                            if (dt.Columns.Contains("DepositLineClassRefName") && dr["DepositLineClassRefName"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineClassRefName"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineClassRefName (" + dr["DepositLineClassRefName"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineclassRef.Name = dr["DepositLineClassRefName"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineclassRef.Name = dr["DepositLineClassRefName"].ToString();
                                        }
                                    }
                                    else
                                        onlineclassRef.Name = dr["DepositLineClassRefName"].ToString();
                                }
                                else
                                    onlineclassRef.Name = dr["DepositLineClassRefName"].ToString();
                            }
                            if (onlineclassRef.Name != null)
                                onlineTaxLine.ClassRef.Add(onlineclassRef);
                            // Account reference for the line detail. It decides whether the detail
                            // is attached at all, because further down only a detail holding at
                            // least one AccountRef is added to the line.
                            OnlineEntities.AccountRef onlineAccDeposit = new OnlineEntities.AccountRef();
                            if (dt.Columns.Contains("DepositLineAccountRefName") && dr["DepositLineAccountRefName"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineAccountRefName"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineAccountRefName (" + dr["DepositLineAccountRefName"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineAccDeposit.Name = dr["DepositLineAccountRefName"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineAccDeposit.Name = dr["DepositLineAccountRefName"].ToString();
                                        }
                                    }
                                    else
                                        onlineAccDeposit.Name = dr["DepositLineAccountRefName"].ToString();
                                }
                                else
                                    onlineAccDeposit.Name = dr["DepositLineAccountRefName"].ToString();
                            }
                            if (onlineAccDeposit.Name != null)
                                onlineTaxLine.AccountRef.Add(onlineAccDeposit);

                            // Payment method name, limited to 100 characters and attached only
                            // when set.
                            OnlineEntities.PaymentMethodRef onlinePaymentMethodRef = new OnlineEntities.PaymentMethodRef();
                            if (dt.Columns.Contains("DepositLinePaymentMethodRefName") && dr["DepositLinePaymentMethodRefName"].ToString() != string.Empty)
                            {
                                if (dr["DepositLinePaymentMethodRefName"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLinePaymentMethodRefName (" + dr["DepositLinePaymentMethodRefName"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinePaymentMethodRef.Name = dr["DepositLinePaymentMethodRefName"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinePaymentMethodRef.Name = dr["DepositLinePaymentMethodRefName"].ToString();
                                        }
                                    }
                                    else
                                        onlinePaymentMethodRef.Name = dr["DepositLinePaymentMethodRefName"].ToString();
                                }
                                else
                                    onlinePaymentMethodRef.Name = dr["DepositLinePaymentMethodRefName"].ToString();
                            }
                            if (onlinePaymentMethodRef.Name != null)
                                onlineTaxLine.PaymentMethodRef.Add(onlinePaymentMethodRef);

                            // The check number is read as text with a 4000-character limit. It is
                            // not parsed as a number, so letters and punctuation pass unchanged.
                            if (dt.Columns.Contains("DepositLineCheckNum") && dr["DepositLineCheckNum"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineCheckNum"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineCheckNum (" + dr["DepositLineCheckNum"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineTaxLine.CheckNum = dr["DepositLineCheckNum"].ToString().Substring(0, 4000);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineTaxLine.CheckNum = dr["DepositLineCheckNum"].ToString();
                                        }
                                    }
                                    else
                                        onlineTaxLine.CheckNum = dr["DepositLineCheckNum"].ToString();
                                }
                                else
                                    onlineTaxLine.CheckNum = dr["DepositLineCheckNum"].ToString();
                            }
                           
                            // Line transaction type is free text with a 4000-character limit. No
                            // set of allowed types is checked.
                            if (dt.Columns.Contains("DepositLineTxnType") && dr["DepositLineTxnType"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineTxnType"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineTxnType (" + dr["DepositLineTxnType"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineTaxLine.TxnType = dr["DepositLineTxnType"].ToString().Substring(0, 4000);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineTaxLine.TxnType = dr["DepositLineTxnType"].ToString();
                                        }
                                    }
                                    else
                                        onlineTaxLine.TxnType = dr["DepositLineTxnType"].ToString();
                                }
                                else
                                    onlineTaxLine.TxnType = dr["DepositLineTxnType"].ToString();
                            }


                            // Line tax code reference is stored as plain text on the detail,
                            // limited to 100 characters.
                            if (dt.Columns.Contains("DepositLineTaxCodeRef") && dr["DepositLineTaxCodeRef"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineTaxCodeRef"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineTaxCodeRef (" + dr["DepositLineTaxCodeRef"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineTaxLine.TaxCodeRef = dr["DepositLineTaxCodeRef"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineTaxLine.TaxCodeRef = dr["DepositLineTaxCodeRef"].ToString();
                                        }
                                    }
                                    else
                                        onlineTaxLine.TaxCodeRef = dr["DepositLineTaxCodeRef"].ToString();
                                }
                                else
                                    onlineTaxLine.TaxCodeRef = dr["DepositLineTaxCodeRef"].ToString();
                            }
                            // The tax-applicable-on value is stored as text with a 100-character
                            // limit. Its content is not checked against any set of values.
                            if (dt.Columns.Contains("DepositLineTaxApplicableOn") && dr["DepositLineTaxApplicableOn"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineTaxApplicableOn"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineTaxApplicableOn (" + dr["DepositLineTaxApplicableOn"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineTaxLine.TaxApplicableOn = dr["DepositLineTaxApplicableOn"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineTaxLine.TaxApplicableOn = dr["DepositLineTaxApplicableOn"].ToString();
                                        }
                                    }
                                    else
                                        onlineTaxLine.TaxApplicableOn = dr["DepositLineTaxApplicableOn"].ToString();
                                }
                                else
                                    onlineTaxLine.TaxApplicableOn = dr["DepositLineTaxApplicableOn"].ToString();
                            }

                            if (onlineTaxLine.ClassRef != null || onlineTaxLine.EntityRef != null || onlineTaxLine.PaymentMethodRef != null || onlineTaxLine.AccountRef != null || onlineTaxLine.CheckNum != null || onlineTaxLine.TxnType != null)
                            {
                                // The detail is attached only when it has at least one account
                                // reference. On a row without DepositLineAccountRefName, any
                                // class, entity, payment method, check number, type or tax values
                                // are discarded with the detail.
                                if (onlineTaxLine.AccountRef.Count > 0)
                                    onlineLine.DepositLineDetail.Add(onlineTaxLine);  
                            }
                            

                            // The line is added to the entry unconditionally, so even a row with
                            // no line columns yields one Line with nothing set.
                            onlinedepositeQBEntry.Line.Add(onlineLine);

                            //=========================For Line CustomField================
                            OnlineEntities.CustomField onlineDepositeLnCustomField = new OnlineEntities.CustomField();
                            // Line custom field slot 1, with name and value each limited to 40
                            // characters. These are read after the Line has already been added to
                            // the entry, and the CustomField objects attach to that same Line
                            // object.
                            if (dt.Columns.Contains("LineCustomFieldName1") && dr["LineCustomFieldName1"].ToString() != string.Empty)
                            {
                                if (dr["LineCustomFieldName1"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldName1 (" + dr["LineCustomFieldName1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineDepositeLnCustomField.Name = dr["LineCustomFieldName1"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineDepositeLnCustomField.Name = dr["LineCustomFieldName1"].ToString();
                                        }
                                    }
                                    else
                                        onlineDepositeLnCustomField.Name = dr["LineCustomFieldName1"].ToString();
                                }
                                else
                                    onlineDepositeLnCustomField.Name = dr["LineCustomFieldName1"].ToString();
                            }
                            if (dt.Columns.Contains("LineCustomFieldValue1") && dr["LineCustomFieldValue1"].ToString() != string.Empty)
                            {
                                if (dr["LineCustomFieldValue1"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldValue1 (" + dr["LineCustomFieldValue1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineDepositeLnCustomField.Value = dr["LineCustomFieldValue1"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineDepositeLnCustomField.Value = dr["LineCustomFieldValue1"].ToString();
                                        }
                                    }
                                    else
                                        onlineDepositeLnCustomField.Value = dr["LineCustomFieldValue1"].ToString();
                                }
                                else
                                    onlineDepositeLnCustomField.Value = dr["LineCustomFieldValue1"].ToString();
                            }
                            // The slot is attached when either its name or its value is set.
                            // Unlike the header slots, line slots are attached in order 1, 2, 3.
                            if (onlineDepositeLnCustomField.Value != null || onlineDepositeLnCustomField.Name != null)
                                onlineLine.LineCustomField.Add(onlineDepositeLnCustomField);

                            // Line custom field slot 2, with its own object and the same
                            // 40-character rule.
                            OnlineEntities.CustomField onlineDepositeLnCustomField1 = new OnlineEntities.CustomField();
                            if (dt.Columns.Contains("LineCustomFieldName2") && dr["LineCustomFieldName2"].ToString() != string.Empty)
                            {
                                if (dr["LineCustomFieldName2"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldName2 (" + dr["LineCustomFieldName2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineDepositeLnCustomField1.Name = dr["LineCustomFieldName2"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineDepositeLnCustomField1.Name = dr["LineCustomFieldName2"].ToString();
                                        }
                                    }
                                    else
                                        onlineDepositeLnCustomField1.Name = dr["LineCustomFieldName2"].ToString();
                                }
                                else
                                    onlineDepositeLnCustomField1.Name = dr["LineCustomFieldName2"].ToString();
                            }
                            if (dt.Columns.Contains("LineCustomFieldValue2") && dr["LineCustomFieldValue2"].ToString() != string.Empty)
                            {
                                if (dr["LineCustomFieldValue2"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldValue2 (" + dr["LineCustomFieldValue2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineDepositeLnCustomField1.Value = dr["LineCustomFieldValue2"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineDepositeLnCustomField1.Value = dr["LineCustomFieldValue2"].ToString();
                                        }
                                    }
                                    else
                                        onlineDepositeLnCustomField1.Value = dr["LineCustomFieldValue2"].ToString();
                                }
                                else
                                    onlineDepositeLnCustomField1.Value = dr["LineCustomFieldValue2"].ToString();
                            }
                            if (onlineDepositeLnCustomField1.Name != null || onlineDepositeLnCustomField1.Value != null)
                                onlineLine.LineCustomField.Add(onlineDepositeLnCustomField1);

                            // Line custom field slot 3, read the same way.
                            OnlineEntities.CustomField onlineDepositeLnCustomField2 = new OnlineEntities.CustomField();
                            if (dt.Columns.Contains("LineCustomFieldName3") && dr["LineCustomFieldName3"].ToString() != string.Empty)
                            {
                                if (dr["LineCustomFieldName3"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldName3 (" + dr["LineCustomFieldName3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineDepositeLnCustomField2.Name = dr["LineCustomFieldName3"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineDepositeLnCustomField2.Name = dr["LineCustomFieldName3"].ToString();
                                        }
                                    }
                                    else
                                        onlineDepositeLnCustomField2.Name = dr["LineCustomFieldName3"].ToString();
                                }
                                else
                                    onlineDepositeLnCustomField2.Name = dr["LineCustomFieldName3"].ToString();
                            }
                            if (dt.Columns.Contains("LineCustomFieldValue3") && dr["LineCustomFieldValue3"].ToString() != string.Empty)
                            {
                                if (dr["LineCustomFieldValue3"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldValue3 (" + dr["LineCustomFieldValue3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineDepositeLnCustomField2.Value = dr["LineCustomFieldValue3"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineDepositeLnCustomField2.Value = dr["LineCustomFieldValue3"].ToString();
                                        }
                                    }
                                    else
                                        onlineDepositeLnCustomField2.Value = dr["LineCustomFieldValue3"].ToString();
                                }
                                else
                                    onlineDepositeLnCustomField2.Value = dr["LineCustomFieldValue3"].ToString();
                            }
                            if (onlineDepositeLnCustomField2.Value != null || onlineDepositeLnCustomField2.Name != null)
                                onlineLine.LineCustomField.Add(onlineDepositeLnCustomField2);

                            if (((onlineDepositeLnCustomField2.Value != null || onlineDepositeLnCustomField2.Name != null) || (onlineDepositeLnCustomField1.Name != null || onlineDepositeLnCustomField1.Value != null) || (onlineDepositeLnCustomField.Value != null || onlineDepositeLnCustomField.Name != null)) && !onlinedepositeQBEntry.Line.Contains(onlineLine))
                                onlinedepositeQBEntry.Line.Add(onlineLine); 

                            //=========================For Line CustomField End================

                            OnlineEntities.DepositToAccountRef onlineTxnDepositAccountRef = new OnlineEntities.DepositToAccountRef();
                            // Deposit-to account name for the header. It is attached through
                            // DepositToAccountRef only when a name was assigned.
                            if (dt.Columns.Contains("DepositToAccountRefName") && dr["DepositToAccountRefName"].ToString() != string.Empty)
                            {
                                if (dr["DepositToAccountRefName"].ToString().Length > 1000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This Deposit To Account RefName (" + dr["DepositToAccountRefName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineTxnDepositAccountRef.Name = dr["DepositToAccountRefName"].ToString().Substring(0, 10);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineTxnDepositAccountRef.Name = dr["DepositToAccountRefName"].ToString();
                                        }
                                    }
                                    else
                                        onlineTxnDepositAccountRef.Name = dr["DepositToAccountRefName"].ToString();
                                }
                                else
                                    onlineTxnDepositAccountRef.Name = dr["DepositToAccountRefName"].ToString();
                            }
                            // If no name was assigned, this code sets no deposit-to account on the
                            // entry.
                            if (onlineTxnDepositAccountRef.Name != null)
                                onlinedepositeQBEntry.DepositToAccountRef.Add(onlineTxnDepositAccountRef);

                            // Header tax detail. Only a TxnTaxCodeRef name is read from the row,
                            // and no tax lines are created here.
                            OnlineEntities.TxnTaxDetail onlinetrnTaxDetail = new OnlineEntities.TxnTaxDetail();
                            OnlineEntities.TxnTaxCodeRef onlineTrnTaxCodeRef = new OnlineEntities.TxnTaxCodeRef();
                            // Transaction tax code name, limited to 100 characters, with Ignore
                            // keeping the first 100.
                            if (dt.Columns.Contains("TxnTaxCodeRef") && dr["TxnTaxCodeRef"].ToString() != string.Empty)
                            {
                                if (dr["TxnTaxCodeRef"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This TxnTaxCodeRef (" + dr["TxnTaxCodeRef"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineTrnTaxCodeRef.Name = dr["TxnTaxCodeRef"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineTrnTaxCodeRef.Name = dr["TxnTaxCodeRef"].ToString();
                                        }
                                    }
                                    else
                                        onlineTrnTaxCodeRef.Name = dr["TxnTaxCodeRef"].ToString();
                                }
                                else
                                    onlineTrnTaxCodeRef.Name = dr["TxnTaxCodeRef"].ToString();
                            }
                            if (onlineTrnTaxCodeRef.Name != null)
                                onlinetrnTaxDetail.TxnTaxCodeRef.Add(onlineTrnTaxCodeRef);
                            // The tax detail is attached when it already has tax lines or a tax
                            // code name was read. Otherwise the entry's TxnTaxDetail stays as
                            // constructed.
                            if (onlinetrnTaxDetail.TaxLine.Count != 0 || onlineTrnTaxCodeRef.Name != null)
                                onlinedepositeQBEntry.TxnTaxDetail.Add(onlinetrnTaxDetail);

                            // Cash back block: an AccountRef for the cash back account, plus
                            // amount and memo on a CashBack object.
                            OnlineEntities.CashBack onlinecashbk = new OnlineEntities.CashBack();
                            OnlineEntities.AccountRef onlinecashbkaccRef = new OnlineEntities.AccountRef();
                            // Cash back account name, limited to 100 characters.
                            if (dt.Columns.Contains("CashBackAccountRef") && dr["CashBackAccountRef"].ToString() != string.Empty)
                            {
                                if (dr["CashBackAccountRef"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This CashBackAccountRef (" + dr["CashBackAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinecashbkaccRef.Name = dr["CashBackAccountRef"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinecashbkaccRef.Name = dr["CashBackAccountRef"].ToString();
                                        }
                                    }
                                    else
                                        onlinecashbkaccRef.Name = dr["CashBackAccountRef"].ToString();
                                }
                                else
                                    onlinecashbkaccRef.Name = dr["CashBackAccountRef"].ToString();
                            }
                            if (onlinecashbkaccRef.Name != null)
                                onlinecashbk.AccountRef.Add(onlinecashbkaccRef);

                            // The cash back account number is written to the same AccountRef
                            // object as the account name. It is limited to 15 characters, and
                            // Ignore keeps the first 15.
                            if (dt.Columns.Contains("CashBackAcctNum") && dr["CashBackAcctNum"].ToString() != string.Empty)
                            {
                                if (dr["CashBackAcctNum"].ToString().Length > 15)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This CashBackAcctNum (" + dr["CashBackAcctNum"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinecashbkaccRef.AcctNum = dr["CashBackAcctNum"].ToString().Substring(0, 15);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinecashbkaccRef.AcctNum = dr["CashBackAcctNum"].ToString();
                                        }
                                    }
                                    else
                                        onlinecashbkaccRef.AcctNum = dr["CashBackAcctNum"].ToString();
                                }
                                else
                                    onlinecashbkaccRef.AcctNum = dr["CashBackAcctNum"].ToString();
                            }
                            if (onlinecashbkaccRef.AcctNum != null)
                                onlinecashbk.AccountRef.Add(onlinecashbkaccRef);

                            // CashBackAmount is checked only for length, not parsed as a number,
                            // and is stored as the raw text. A value over 100 characters prompts
                            // in the same way as a text field.
                            if (dt.Columns.Contains("CashBackAmount") && dr["CashBackAmount"].ToString() != string.Empty)
                            {
                                if (dr["CashBackAmount"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This CashbackAmount (" + dr["CashBackAmount"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinecashbk.Amount = dr["CashBackAmount"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinecashbk.Amount = dr["CashBackAmount"].ToString();
                                        }
                                    }
                                    else
                                        onlinecashbk.Amount = dr["CashBackAmount"].ToString();
                                }
                                else
                                    onlinecashbk.Amount = dr["CashBackAmount"].ToString();
                            }
                            // Cash back memo, limited to 100 characters, with Ignore keeping the
                            // first 100.
                            if (dt.Columns.Contains("CashBackMemo") && dr["CashBackMemo"].ToString() != string.Empty)
                            {
                                if (dr["CashBackMemo"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This CashbackMemo (" + dr["CashBackMemo"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinecashbk.Memo = dr["CashBackMemo"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinecashbk.Memo = dr["CashBackMemo"].ToString();
                                        }
                                    }
                                    else
                                        onlinecashbk.Memo = dr["CashBackMemo"].ToString();
                                }
                                else
                                    onlinecashbk.Memo = dr["CashBackMemo"].ToString();
                            }
                            
                            // The CashBack object is always attached, even when no cash back
                            // column is present or filled.
                            onlinedepositeQBEntry.CashBack.Add(onlinecashbk);


                            // TxnSource is limited to 20 characters, and Ignore keeps the first
                            // 20.
                            if (dt.Columns.Contains("TxnSource") && dr["TxnSource"].ToString() != string.Empty)
                            {
                                if (dr["TxnSource"].ToString().Length > 20)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This TxnSource (" + dr["TxnSource"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinedepositeQBEntry.TxnSource = dr["TxnSource"].ToString().Substring(0, 20);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinedepositeQBEntry.TxnSource = dr["TxnSource"].ToString();
                                        }
                                    }
                                    else
                                        onlinedepositeQBEntry.TxnSource = dr["TxnSource"].ToString();
                                }
                                else
                                    onlinedepositeQBEntry.TxnSource = dr["TxnSource"].ToString();
                            }
                            // TotalAmt uses the same decimal check and 00000000.000000 formatting
                            // as LineAmount: 250 becomes '00000250.000000'. Text that does not
                            // parse prompts, and Ignore or Abort store it unchanged.
                            if (dt.Columns.Contains("TotalAmt") && dr["TotalAmt"].ToString() != string.Empty)
                            {
                                decimal tempDecimal;
                                if (!decimal.TryParse(dr["TotalAmt"].ToString(), out tempDecimal))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This TotalAmt ( " + dr["TotalAmt"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinedepositeQBEntry.TotalAmt = dr["TotalAmt"].ToString();
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinedepositeQBEntry.TotalAmt = dr["TotalAmt"].ToString();
                                        }
                                    }
                                    else
                                        onlinedepositeQBEntry.TotalAmt = dr["TotalAmt"].ToString();

                                }
                                else
                                    onlinedepositeQBEntry.TotalAmt = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["TotalAmt"].ToString()));
                            }
                            // ExchangeRate is validated and formatted like the amounts. 1.25
                            // becomes '00000001.250000', and 0.123456789 rounds to
                            // '00000000.123457'.
                            if (dt.Columns.Contains("ExchangeRate") && dr["ExchangeRate"].ToString() != string.Empty)
                            {
                                decimal tempDecimal;
                                if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out tempDecimal))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This ExchangeRate( " + dr["ExchangeRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinedepositeQBEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinedepositeQBEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                        }
                                    }
                                    else
                                        onlinedepositeQBEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                }
                                else
                                    onlinedepositeQBEntry.ExchangeRate = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["ExchangeRate"].ToString()));
                            }

                            // GlobalTaxCalculation is free text of up to 20 characters. No allowed
                            // values are checked here.
                            if (dt.Columns.Contains("GlobalTaxCalculation") && dr["GlobalTaxCalculation"].ToString() != string.Empty)
                            {
                                if (dr["GlobalTaxCalculation"].ToString().Length > 20)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This GlobalTaxCalculation (" + dr["GlobalTaxCalculation"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinedepositeQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString().Substring(0, 20);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinedepositeQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();
                                        }
                                    }
                                    else
                                        onlinedepositeQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();
                                }
                                else
                                    onlinedepositeQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();
                            }
                            #endregion
                            // Only at this point does the new entry join the collection. From now
                            // on, rows with the same DocNumber find it and take the else branch
                            // below.
                            onlinedepositeQBEntryCollections.Add(onlinedepositeQBEntry);

                        }
                        else//==============If Already Added==================
                        {
                            #region for Add TaxLine
                            // Branch for a row whose DocNumber already has an entry. Header
                            // columns such as TxnDate, PrivateNote, currency, totals and cash back
                            // are not read at all, so a later row can only add a line.
                            OnlineEntities.DepositLineDetails onlineTaxLine = new OnlineEntities.DepositLineDetails();
                            OnlineEntities.Line onlineLine = new OnlineEntities.Line();
                            OnlineEntities.Linkedtxn onlineLinkedTxn = new OnlineEntities.Linkedtxn();

                            // Description for the additional line, following the same
                            // 4000-character rule as the first row's line.
                            if (dt.Columns.Contains("LineDescription") && dr["LineDescription"].ToString() != string.Empty)
                            {
                                if (dr["LineDescription"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineDescription (" + dr["LineDescription"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineLine.LineDescription = dr["LineDescription"].ToString().Substring(0, 4000);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineLine.LineDescription = dr["LineDescription"].ToString();
                                        }
                                    }
                                    else
                                        onlineLine.LineDescription = dr["LineDescription"].ToString();
                                }
                                else
                                    onlineLine.LineDescription = dr["LineDescription"].ToString();
                            }
                            // The additional line's amount is parsed and formatted exactly as for
                            // the first line.
                            if (dt.Columns.Contains("LineAmount") && dr["LineAmount"].ToString() != string.Empty)
                            {
                                decimal tempDecimal;
                                if (!decimal.TryParse(dr["LineAmount"].ToString(), out tempDecimal))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineAmount( " + dr["LineAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineLine.LineAmount = dr["LineAmount"].ToString();
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineLine.LineAmount = dr["LineAmount"].ToString();
                                        }
                                    }
                                    else
                                        onlineLine.LineAmount = dr["LineAmount"].ToString();

                                }
                                else
                                    onlineLine.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineAmount"].ToString()));
                            }

                            // Linked transaction id for this line, limited to 21 characters.
                            if (dt.Columns.Contains("LinkedtxnDocNumber") && dr["LinkedtxnDocNumber"].ToString() != string.Empty)
                            {
                                if (dr["LinkedtxnDocNumber"].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LinkedToTxn DocNumber (" + dr["LinkedtxnDocNumber"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineLinkedTxn.ID = dr["LinkedtxnDocNumber"].ToString().Substring(0, 21);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineLinkedTxn.ID = dr["LinkedtxnDocNumber"].ToString();
                                        }
                                    }
                                    else
                                        onlineLinkedTxn.ID = dr["LinkedtxnDocNumber"].ToString();
                                }
                                else
                                    onlineLinkedTxn.ID = dr["LinkedtxnDocNumber"].ToString();
                            }
                            // Linked transaction type, limited to 21 characters.
                            if (dt.Columns.Contains("LinkedtxnTxnType") && dr["LinkedtxnTxnType"].ToString() != string.Empty)
                            {
                                if (dr["LinkedtxnTxnType"].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This Linkedtxn TxnType (" + dr["LinkedtxnTxnType"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineLinkedTxn.Type = dr["LinkedtxnTxnType"].ToString().Substring(0, 21);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineLinkedTxn.Type = dr["LinkedtxnTxnType"].ToString();
                                        }
                                    }
                                    else
                                        onlineLinkedTxn.Type = dr["LinkedtxnTxnType"].ToString();
                                }
                                else
                                    onlineLinkedTxn.Type = dr["LinkedtxnTxnType"].ToString();
                            }
                            // The link is attached only when both its id and its type were set.
                            if (onlineLinkedTxn.ID != null && onlineLinkedTxn.Type != null)
                                onlineLine.LinkedTxn.Add(onlineLinkedTxn);

                            // In this branch the entity name is read before the entity type.
                            OnlineEntities.Entity onlinetrnssEntityRef = new OnlineEntities.Entity();

                            // Entity name, limited to 100 characters.
                            if (dt.Columns.Contains("DepositLineEntityName") && dr["DepositLineEntityName"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineEntityName"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineEntityName (" + dr["DepositLineEntityName"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinetrnssEntityRef.Name = dr["DepositLineEntityName"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinetrnssEntityRef.Name = dr["DepositLineEntityName"].ToString();
                                        }
                                    }
                                    else
                                        onlinetrnssEntityRef.Name = dr["DepositLineEntityName"].ToString();
                                }
                                else
                                    onlinetrnssEntityRef.Name = dr["DepositLineEntityName"].ToString();
                            }
                            if (onlinetrnssEntityRef.Name != null)
                                onlineTaxLine.EntityRef.Add(onlinetrnssEntityRef);

                            // Entity type, limited to 100 characters, written to the same Entity
                            // object as the name.
                            if (dt.Columns.Contains("DepositLineEntityType") && dr["DepositLineEntityType"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineEntityType"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineEntityType (" + dr["DepositLineEntityType"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinetrnssEntityRef.Type = dr["DepositLineEntityType"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinetrnssEntityRef.Type = dr["DepositLineEntityType"].ToString();
                                        }
                                    }
                                    else
                                        onlinetrnssEntityRef.Type = dr["DepositLineEntityType"].ToString();
                                }
                                else
                                    onlinetrnssEntityRef.Type = dr["DepositLineEntityType"].ToString();
                            }
                            if (onlinetrnssEntityRef.Type != null)
                                onlineTaxLine.EntityRef.Add(onlinetrnssEntityRef);

                            //==========================for Class Ref
                            OnlineEntities.ClassRef onlineclassRef = new OnlineEntities.ClassRef();
                            // Class name, attached only when set.
                            if (dt.Columns.Contains("DepositLineClassRefName") && dr["DepositLineClassRefName"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineClassRefName"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineClassRefName (" + dr["DepositLineClassRefName"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineclassRef.Name = dr["DepositLineClassRefName"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineclassRef.Name = dr["DepositLineClassRefName"].ToString();
                                        }
                                    }
                                    else
                                        onlineclassRef.Name = dr["DepositLineClassRefName"].ToString();
                                }
                                else
                                    onlineclassRef.Name = dr["DepositLineClassRefName"].ToString();
                            }
                            if (onlineclassRef.Name != null)
                                onlineTaxLine.ClassRef.Add(onlineclassRef);
                            // Account reference for this line detail. It determines whether the
                            // detail is attached below.
                            OnlineEntities.AccountRef onlineAccDeposit = new OnlineEntities.AccountRef();
                            if (dt.Columns.Contains("DepositLineAccountRefName") && dr["DepositLineAccountRefName"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineAccountRefName"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineAccountRefName (" + dr["DepositLineAccountRefName"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineAccDeposit.Name = dr["DepositLineAccountRefName"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineAccDeposit.Name = dr["DepositLineAccountRefName"].ToString();
                                        }
                                    }
                                    else
                                        onlineAccDeposit.Name = dr["DepositLineAccountRefName"].ToString();
                                }
                                else
                                    onlineAccDeposit.Name = dr["DepositLineAccountRefName"].ToString();
                            }
                            if (onlineAccDeposit.Name != null)
                                onlineTaxLine.AccountRef.Add(onlineAccDeposit);

                            // Account number, written to the same AccountRef object as the account
                            // name. It is limited to 15 characters, and Ignore keeps the first 15.
                            if (dt.Columns.Contains("DepositLineAcctNum") && dr["DepositLineAcctNum"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineAcctNum"].ToString().Length > 15)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineAcctNum (" + dr["DepositLineAcctNum"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineAccDeposit.AcctNum = dr["DepositLineAcctNum"].ToString().Substring(0, 15);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineAccDeposit.AcctNum = dr["DepositLineAcctNum"].ToString();
                                        }
                                    }
                                    else
                                        onlineAccDeposit.AcctNum = dr["DepositLineAcctNum"].ToString();
                                }
                                else
                                    onlineAccDeposit.AcctNum = dr["DepositLineAcctNum"].ToString();
                            }
                            if (onlineAccDeposit.AcctNum != null)
                                onlineTaxLine.AccountRef.Add(onlineAccDeposit);
                            // Payment method name, limited to 100 characters.
                            OnlineEntities.PaymentMethodRef onlinePaymentMethodRef = new OnlineEntities.PaymentMethodRef();
                            if (dt.Columns.Contains("DepositLinePaymentMethodRefName") && dr["DepositLinePaymentMethodRefName"].ToString() != string.Empty)
                            {
                                if (dr["DepositLinePaymentMethodRefName"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLinePaymentMethodRefName (" + dr["DepositLinePaymentMethodRefName"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlinePaymentMethodRef.Name = dr["DepositLinePaymentMethodRefName"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlinePaymentMethodRef.Name = dr["DepositLinePaymentMethodRefName"].ToString();
                                        }
                                    }
                                    else
                                        onlinePaymentMethodRef.Name = dr["DepositLinePaymentMethodRefName"].ToString();
                                }
                                else
                                    onlinePaymentMethodRef.Name = dr["DepositLinePaymentMethodRefName"].ToString();
                            }
                            if (onlinePaymentMethodRef.Name != null)
                                onlineTaxLine.PaymentMethodRef.Add(onlinePaymentMethodRef);

                            // Check number as text, limited to 4000 characters.
                            if (dt.Columns.Contains("DepositLineCheckNum") && dr["DepositLineCheckNum"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineCheckNum"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineCheckNum (" + dr["DepositLineCheckNum"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineTaxLine.CheckNum = dr["DepositLineCheckNum"].ToString().Substring(0, 4000);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineTaxLine.CheckNum = dr["DepositLineCheckNum"].ToString();
                                        }
                                    }
                                    else
                                        onlineTaxLine.CheckNum = dr["DepositLineCheckNum"].ToString();
                                }
                                else
                                    onlineTaxLine.CheckNum = dr["DepositLineCheckNum"].ToString();
                            }
                           
                            // Line transaction type, limited to 4000 characters.
                            if (dt.Columns.Contains("DepositLineTxnType") && dr["DepositLineTxnType"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineTxnType"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineTxnType (" + dr["DepositLineTxnType"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineTaxLine.TxnType = dr["DepositLineTxnType"].ToString().Substring(0, 4000);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineTaxLine.TxnType = dr["DepositLineTxnType"].ToString();
                                        }
                                    }
                                    else
                                        onlineTaxLine.TxnType = dr["DepositLineTxnType"].ToString();

                                }
                                else
                                    onlineTaxLine.TxnType = dr["DepositLineTxnType"].ToString();
                            }
                            

                            // Line tax code reference, limited to 100 characters.
                            if (dt.Columns.Contains("DepositLineTaxCodeRef") && dr["DepositLineTaxCodeRef"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineTaxCodeRef"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineTaxCodeRef (" + dr["DepositLineTaxCodeRef"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineTaxLine.TaxCodeRef = dr["DepositLineTaxCodeRef"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineTaxLine.TaxCodeRef = dr["DepositLineTaxCodeRef"].ToString();
                                        }
                                    }
                                    else
                                        onlineTaxLine.TaxCodeRef = dr["DepositLineTaxCodeRef"].ToString();
                                }
                                else
                                    onlineTaxLine.TaxCodeRef = dr["DepositLineTaxCodeRef"].ToString();
                            }
                            // Tax-applicable-on text, limited to 100 characters.
                            if (dt.Columns.Contains("DepositLineTaxApplicableOn") && dr["DepositLineTaxApplicableOn"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineTaxApplicableOn"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineTaxApplicableOn (" + dr["DepositLineTaxApplicableOn"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineTaxLine.TaxApplicableOn = dr["DepositLineTaxApplicableOn"].ToString().Substring(0, 100);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineTaxLine.TaxApplicableOn = dr["DepositLineTaxApplicableOn"].ToString();
                                        }
                                    }
                                    else
                                        onlineTaxLine.TaxApplicableOn = dr["DepositLineTaxApplicableOn"].ToString();
                                }
                                else
                                    onlineTaxLine.TaxApplicableOn = dr["DepositLineTaxApplicableOn"].ToString();
                            }
                           
                            if (onlineTaxLine.ClassRef != null || onlineTaxLine.EntityRef != null || onlineTaxLine.PaymentMethodRef != null || onlineTaxLine.AccountRef != null || onlineTaxLine.CheckNum != null || onlineTaxLine.TxnType != null)
                            {
                                // As for the first line, the detail is kept only when it has at
                                // least one account reference.
                                if (onlineTaxLine.AccountRef.Count > 0)
                                    onlineLine.DepositLineDetail.Add(onlineTaxLine);  
                            }
                            

                            // The line is appended to the entry the lookup returned, before the
                            // line custom fields are read. A Cancel answer on those fields
                            // therefore skips the rest of the row but leaves this line on that
                            // entry.
                            onlinedepositeQBEntry.Line.Add(onlineLine);

                            //=========================For Line CustomField================
                            OnlineEntities.CustomField onlineDepositeLnCustomField = new OnlineEntities.CustomField();
                            // Line custom field slot 1 for the added line.
                            if (dt.Columns.Contains("LineCustomFieldName1") && dr["LineCustomFieldName1"].ToString() != string.Empty)
                            {
                                if (dr["LineCustomFieldName1"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldName1 (" + dr["LineCustomFieldName1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineDepositeLnCustomField.Name = dr["LineCustomFieldName1"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineDepositeLnCustomField.Name = dr["LineCustomFieldName1"].ToString();
                                        }
                                    }
                                    else
                                        onlineDepositeLnCustomField.Name = dr["LineCustomFieldName1"].ToString();
                                }
                                else
                                    onlineDepositeLnCustomField.Name = dr["LineCustomFieldName1"].ToString();
                            }
                            if (dt.Columns.Contains("LineCustomFieldValue1") && dr["LineCustomFieldValue1"].ToString() != string.Empty)
                            {
                                if (dr["LineCustomFieldValue1"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldValue1 (" + dr["LineCustomFieldValue1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineDepositeLnCustomField.Value = dr["LineCustomFieldValue1"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineDepositeLnCustomField.Value = dr["LineCustomFieldValue1"].ToString();
                                        }
                                    }
                                    else
                                        onlineDepositeLnCustomField.Value = dr["LineCustomFieldValue1"].ToString();
                                }
                                else
                                    onlineDepositeLnCustomField.Value = dr["LineCustomFieldValue1"].ToString();
                            }
                            // This attaches to the line already placed on the entry, because the
                            // Line object itself is shared.
                            if (onlineDepositeLnCustomField.Value != null || onlineDepositeLnCustomField.Name != null)
                                onlineLine.LineCustomField.Add(onlineDepositeLnCustomField);

                            // Line custom field slot 2.
                            OnlineEntities.CustomField onlineDepositeLnCustomField1 = new OnlineEntities.CustomField();
                            if (dt.Columns.Contains("LineCustomFieldName2") && dr["LineCustomFieldName2"].ToString() != string.Empty)
                            {
                                if (dr["LineCustomFieldName2"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldName2 (" + dr["LineCustomFieldName2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineDepositeLnCustomField1.Name = dr["LineCustomFieldName2"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineDepositeLnCustomField1.Name = dr["LineCustomFieldName2"].ToString();
                                        }
                                    }
                                    else
                                        onlineDepositeLnCustomField1.Name = dr["LineCustomFieldName2"].ToString();
                                }
                                else
                                    onlineDepositeLnCustomField1.Name = dr["LineCustomFieldName2"].ToString();
                            }
                            if (dt.Columns.Contains("LineCustomFieldValue2") && dr["LineCustomFieldValue2"].ToString() != string.Empty)
                            {
                                if (dr["LineCustomFieldValue2"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldValue2 (" + dr["LineCustomFieldValue2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineDepositeLnCustomField1.Value = dr["LineCustomFieldValue2"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineDepositeLnCustomField1.Value = dr["LineCustomFieldValue2"].ToString();
                                        }
                                    }
                                    else
                                        onlineDepositeLnCustomField1.Value = dr["LineCustomFieldValue2"].ToString();
                                }
                                else
                                    onlineDepositeLnCustomField1.Value = dr["LineCustomFieldValue2"].ToString();
                            }
                            if (onlineDepositeLnCustomField1.Name != null || onlineDepositeLnCustomField1.Value != null)
                                onlineLine.LineCustomField.Add(onlineDepositeLnCustomField1);

                            // Line custom field slot 3.
                            OnlineEntities.CustomField onlineDepositeLnCustomField2 = new OnlineEntities.CustomField();
                            if (dt.Columns.Contains("LineCustomFieldName3") && dr["LineCustomFieldName3"].ToString() != string.Empty)
                            {
                                if (dr["LineCustomFieldName3"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldName3 (" + dr["LineCustomFieldName3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineDepositeLnCustomField2.Name = dr["LineCustomFieldName3"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineDepositeLnCustomField2.Name = dr["LineCustomFieldName3"].ToString();
                                        }
                                    }
                                    else
                                        onlineDepositeLnCustomField2.Name = dr["LineCustomFieldName3"].ToString();
                                }
                                else
                                    onlineDepositeLnCustomField2.Name = dr["LineCustomFieldName3"].ToString();
                            }
                            if (dt.Columns.Contains("LineCustomFieldValue3") && dr["LineCustomFieldValue3"].ToString() != string.Empty)
                            {
                                if (dr["LineCustomFieldValue3"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldValue3 (" + dr["LineCustomFieldValue3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dialogResult) == "Cancel")
                                            continue;
                                        if (Convert.ToString(dialogResult) == "No")
                                            return null;
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                            onlineDepositeLnCustomField2.Value = dr["LineCustomFieldValue3"].ToString().Substring(0, 40);
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            onlineDepositeLnCustomField2.Value = dr["LineCustomFieldValue3"].ToString();
                                        }
                                    }
                                    else
                                        onlineDepositeLnCustomField2.Value = dr["LineCustomFieldValue3"].ToString();
                                }
                                else
                                    onlineDepositeLnCustomField2.Value = dr["LineCustomFieldValue3"].ToString();
                            }
                            if (onlineDepositeLnCustomField2.Value != null || onlineDepositeLnCustomField2.Name != null)
                                onlineLine.LineCustomField.Add(onlineDepositeLnCustomField2);

                            if (((onlineDepositeLnCustomField2.Value != null || onlineDepositeLnCustomField2.Name != null) || (onlineDepositeLnCustomField1.Name != null || onlineDepositeLnCustomField1.Value != null) || (onlineDepositeLnCustomField.Value != null || onlineDepositeLnCustomField.Name != null)) && !onlinedepositeQBEntry.Line.Contains(onlineLine))
                                onlinedepositeQBEntry.Line.Add(onlineLine);
                            #endregion
                        }
                        

                        
                        #endregion
                    }
                    else
                    {

                        #region New DepositEntry

                        // There is no DocNumber column, so each row becomes a separate deposit. It
                        // is built from all header and line columns below and added to the
                        // collection at the end of this block.
                        onlinedepositeQBEntry = new OnlineDepositeQBEntry();
                        #region Validations for onlineed DepositE

                        if (dt.Columns.Contains("DocNumber") && dr["DocNumber"].ToString() != string.Empty)
                        {
                            if (dr["DocNumber"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This DocNumber (" + dr["DocNumber"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinedepositeQBEntry.DocNumber = dr["DocNumber"].ToString().Substring(0, 21);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinedepositeQBEntry.DocNumber = dr["DocNumber"].ToString();
                                    }
                                }
                                else
                                    onlinedepositeQBEntry.DocNumber = dr["DocNumber"].ToString();
                            }
                            else
                                onlinedepositeQBEntry.DocNumber = dr["DocNumber"].ToString();
                        }

                        // TxnDate parsing follows the same order as in the grouped branch:
                        // current-culture TryParse, then exact dd/MM/yyyy, then a dialog.
                        if (dt.Columns.Contains("TxnDate"))
                        {
                            DateTime dtTxnDate;
                            dtTxnDate = new DateTime();
                            if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != String.Empty)
                            {
                                strDecimal = dr["TxnDate"].ToString();
                                if (!DateTime.TryParse(strDecimal, out dtTxnDate))
                                {
                                    DateTime tempDateValue = new DateTime();
                                    bool success = false;
                                    try
                                    {
                                        // Day-first fallback using the invariant culture.
                                        tempDateValue = DateTime.ParseExact(strDecimal, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        success = true;
                                    }
                                    catch
                                    {
                                        success = false;
                                    }

                                    // Neither parse worked. Ignore and Abort keep the original
                                    // text as it is.
                                    if (!success)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dialogResult = CommonUtilities.ShowMessage("This TxnDate (" + strDecimal + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(dialogResult) == "Cancel")
                                                continue;
                                            if (Convert.ToString(dialogResult) == "No")
                                                return null;
                                            if (Convert.ToString(dialogResult) == "Ignore")
                                                onlinedepositeQBEntry.TxnDate = strDecimal;
                                            if (Convert.ToString(dialogResult) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                onlinedepositeQBEntry.TxnDate = strDecimal;
                                            }

                                        }
                                        else
                                            onlinedepositeQBEntry.TxnDate = strDecimal;
                                    }
                                    else
                                    {
                                        // The fallback result is stored as yyyy-MM-dd.
                                        dtTxnDate = tempDateValue;
                                        onlinedepositeQBEntry.TxnDate = tempDateValue.ToString("yyyy-MM-dd");
                                    }

                                }
                                else
                                {
                                    // The current-culture parse succeeded, and only the date
                                    // portion is kept, in yyyy-MM-dd form.
                                    dtTxnDate = Convert.ToDateTime(strDecimal);
                                    onlinedepositeQBEntry.TxnDate = DateTime.Parse(strDecimal).ToString("yyyy-MM-dd");

                                }
                            }
                        }
                        
                        //=========================For DepartmentRef================
                        OnlineEntities.DepartmentRef onlineDepartmentRef = new OnlineEntities.DepartmentRef();
                        // Department name, limited to 2000 characters, with Ignore keeping the
                        // first 2000.
                        if (dt.Columns.Contains("DepartmentRefName") && dr["DepartmentRefName"].ToString() != string.Empty)
                        {
                            if (dr["DepartmentRefName"].ToString().Length > 2000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This DepartmentRefName (" + dr["DepartmentRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineDepartmentRef.Name = dr["DepartmentRefName"].ToString().Substring(0, 2000);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineDepartmentRef.Name = dr["DepartmentRefName"].ToString();
                                    }
                                }
                                else
                                    onlineDepartmentRef.Name = dr["DepartmentRefName"].ToString();
                            }
                            else
                                onlineDepartmentRef.Name = dr["DepartmentRefName"].ToString();
                        }
                        if (onlineDepartmentRef.Name != null)
                            onlinedepositeQBEntry.DepartmentRef.Add(onlineDepartmentRef);

                        //=========================For CurrencyRef================
                        OnlineEntities.CurrencyRef onlineCurrencyRef = new OnlineEntities.CurrencyRef();
                        // In this branch, currency names over 20 characters prompt the user, and
                        // Ignore keeps the first 20.
                        if (dt.Columns.Contains("CurrencyRefName") && dr["CurrencyRefName"].ToString() != string.Empty)
                        {
                            if (dr["CurrencyRefName"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This CurrencyRefName (" + dr["CurrencyRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineCurrencyRef.Name = dr["CurrencyRefName"].ToString().Substring(0, 20);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineCurrencyRef.Name = dr["CurrencyRefName"].ToString();
                                    }
                                }
                                else
                                    onlineCurrencyRef.Name = dr["CurrencyRefName"].ToString();
                            }
                            else
                                onlineCurrencyRef.Name = dr["CurrencyRefName"].ToString();
                        }
                        if (onlineCurrencyRef.Name != null)
                            onlinedepositeQBEntry.CurrencyRef.Add(onlineCurrencyRef);


                        // PrivateNote, limited to 4000 characters.
                        if (dt.Columns.Contains("PrivateNote") && dr["PrivateNote"].ToString() != string.Empty)
                        {
                            if (dr["PrivateNote"].ToString().Length > 4000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This PrivateNote (" + dr["PrivateNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinedepositeQBEntry.PrivateNote = dr["PrivateNote"].ToString().Substring(0, 4000);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinedepositeQBEntry.PrivateNote = dr["PrivateNote"].ToString();
                                    }
                                }
                                else
                                    onlinedepositeQBEntry.PrivateNote = dr["PrivateNote"].ToString();
                            }
                            else
                                onlinedepositeQBEntry.PrivateNote = dr["PrivateNote"].ToString();
                        }

                        // TxnStatus as free text, limited to 4000 characters.
                        if (dt.Columns.Contains("TxnStatus") && dr["TxnStatus"].ToString() != string.Empty)
                        {
                            if (dr["TxnStatus"].ToString().Length > 4000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This TxnStatus (" + dr["TxnStatus"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinedepositeQBEntry.TxnStatus = dr["TxnStatus"].ToString().Substring(0, 4000);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinedepositeQBEntry.TxnStatus = dr["TxnStatus"].ToString();
                                    }
                                }
                                else
                                    onlinedepositeQBEntry.TxnStatus = dr["TxnStatus"].ToString();
                            }
                            else
                                onlinedepositeQBEntry.TxnStatus = dr["TxnStatus"].ToString();
                        }
                        //=========================For CustomField================
                        OnlineEntities.CustomField onlineCustomField = new OnlineEntities.CustomField();
                        // Header custom field slot 1, with name and value limited to 40 characters
                        // each.
                        if (dt.Columns.Contains("CustomFieldName1") && dr["CustomFieldName1"].ToString() != string.Empty)
                        {
                            if (dr["CustomFieldName1"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldName1 (" + dr["CustomFieldName1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineCustomField.Name = dr["CustomFieldName1"].ToString().Substring(0, 40);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineCustomField.Name = dr["CustomFieldName1"].ToString();
                                    }
                                }
                                else
                                    onlineCustomField.Name = dr["CustomFieldName1"].ToString();
                            }
                            else
                                onlineCustomField.Name = dr["CustomFieldName1"].ToString();
                        }
                        if (dt.Columns.Contains("CustomFieldValue1") && dr["CustomFieldValue1"].ToString() != string.Empty)
                        {
                            if (dr["CustomFieldValue1"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldValue1 (" + dr["CustomFieldValue1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineCustomField.Value = dr["CustomFieldValue1"].ToString().Substring(0, 40);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineCustomField.Value = dr["CustomFieldValue1"].ToString();
                                    }
                                }
                                else
                                    onlineCustomField.Value = dr["CustomFieldValue1"].ToString();
                            }
                            else
                                onlineCustomField.Value = dr["CustomFieldValue1"].ToString();
                        }


                        // Header custom field slot 2.
                        OnlineEntities.CustomField onlineCustomField1 = new OnlineEntities.CustomField();
                        if (dt.Columns.Contains("CustomFieldName2") && dr["CustomFieldName2"].ToString() != string.Empty)
                        {
                            if (dr["CustomFieldName2"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldName2 (" + dr["CustomFieldName2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineCustomField1.Name = dr["CustomFieldName2"].ToString().Substring(0, 40);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineCustomField1.Name = dr["CustomFieldName2"].ToString();
                                    }
                                }
                                else
                                    onlineCustomField1.Name = dr["CustomFieldName2"].ToString();
                            }
                            else
                                onlineCustomField1.Name = dr["CustomFieldName2"].ToString();
                        }
                        if (dt.Columns.Contains("CustomFieldValue2") && dr["CustomFieldValue2"].ToString() != string.Empty)
                        {
                            if (dr["CustomFieldValue2"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldValue2 (" + dr["CustomFieldValue2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineCustomField1.Value = dr["CustomFieldValue2"].ToString().Substring(0, 40);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineCustomField1.Value = dr["CustomFieldValue2"].ToString();
                                    }
                                }
                                else
                                    onlineCustomField1.Value = dr["CustomFieldValue2"].ToString();
                            }
                            else
                                onlineCustomField1.Value = dr["CustomFieldValue2"].ToString();
                        }



                        // Header custom field slot 3.
                        OnlineEntities.CustomField onlineCustomField2 = new OnlineEntities.CustomField();
                        if (dt.Columns.Contains("CustomFieldName3") && dr["CustomFieldName3"].ToString() != string.Empty)
                        {
                            if (dr["CustomFieldName3"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldName3 (" + dr["CustomFieldName3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineCustomField2.Name = dr["CustomFieldName3"].ToString().Substring(0, 40);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineCustomField2.Name = dr["CustomFieldName3"].ToString();
                                    }
                                }
                                else
                                    onlineCustomField2.Name = dr["CustomFieldName3"].ToString();
                            }
                            else
                                onlineCustomField2.Name = dr["CustomFieldName3"].ToString();
                        }
                        if (dt.Columns.Contains("CustomFieldValue3") && dr["CustomFieldValue3"].ToString() != string.Empty)
                        {
                            if (dr["CustomFieldValue3"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldValue3 (" + dr["CustomFieldValue3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineCustomField2.Value = dr["CustomFieldValue3"].ToString().Substring(0, 40);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineCustomField2.Value = dr["CustomFieldValue3"].ToString();
                                    }
                                }
                                else
                                    onlineCustomField2.Value = dr["CustomFieldValue3"].ToString();
                            }
                            else
                                onlineCustomField2.Value = dr["CustomFieldValue3"].ToString();
                        }
                        // Attachment order is slot 3, slot 1, slot 2, the same as in the grouped
                        // branch. Empty slots are skipped.
                        if (onlineCustomField2.Value != null || onlineCustomField2.Name != null)
                            onlinedepositeQBEntry.CustomField.Add(onlineCustomField2);
                        if (onlineCustomField.Value != null || onlineCustomField.Name != null)
                            onlinedepositeQBEntry.CustomField.Add(onlineCustomField);
                        if (onlineCustomField1.Value != null || onlineCustomField1.Name != null)
                            onlinedepositeQBEntry.CustomField.Add(onlineCustomField1);

                        // Per-row line objects for this standalone deposit.
                        OnlineEntities.DepositLineDetails onlinettaxLine = new OnlineEntities.DepositLineDetails();
                        OnlineEntities.Line line = new OnlineEntities.Line();
                        OnlineEntities.Linkedtxn linktxn = new OnlineEntities.Linkedtxn();


                        // Line description, limited to 4000 characters.
                        if (dt.Columns.Contains("LineDescription") && dr["LineDescription"].ToString() != string.Empty)
                        {
                            if (dr["LineDescription"].ToString().Length > 4000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This LineDescription (" + dr["LineDescription"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        line.LineDescription = dr["LineDescription"].ToString().Substring(0, 4000);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        line.LineDescription = dr["LineDescription"].ToString();
                                    }
                                }
                                else
                                    line.LineDescription = dr["LineDescription"].ToString();
                            }
                            else
                                line.LineDescription = dr["LineDescription"].ToString();
                        }
                        // Line amount: a decimal check, then fixed-width formatting. For example,
                        // 7 becomes '00000007.000000'.
                        if (dt.Columns.Contains("LineAmount") && dr["LineAmount"].ToString() != string.Empty)
                        {
                            decimal tempDecimal;
                            if (!decimal.TryParse(dr["LineAmount"].ToString(), out tempDecimal))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This LineAmount( " + dr["LineAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        line.LineAmount = dr["LineAmount"].ToString();
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        line.LineAmount = dr["LineAmount"].ToString();
                                    }
                                }
                                else
                                    line.LineAmount = dr["LineAmount"].ToString();

                            }
                            else
                                line.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineAmount"].ToString()));
                        }

                        // Linked transaction id, limited to 21 characters.
                        if (dt.Columns.Contains("LinkedtxnDocNumber") && dr["LinkedtxnDocNumber"].ToString() != string.Empty)
                        {
                            if (dr["LinkedtxnDocNumber"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This LinkedToTxn DocNumber (" + dr["LinkedtxnDocNumber"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        linktxn.ID = dr["LinkedtxnDocNumber"].ToString().Substring(0, 21);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        linktxn.ID = dr["LinkedtxnDocNumber"].ToString();
                                    }
                                }
                                else
                                    linktxn.ID = dr["LinkedtxnDocNumber"].ToString();
                            }
                            else
                                linktxn.ID = dr["LinkedtxnDocNumber"].ToString();
                        }
                        // Linked transaction type, limited to 21 characters.
                        if (dt.Columns.Contains("LinkedtxnTxnType") && dr["LinkedtxnTxnType"].ToString() != string.Empty)
                        {
                            if (dr["LinkedtxnTxnType"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This Linkedtxn TxnType (" + dr["LinkedtxnTxnType"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        linktxn.Type = dr["LinkedtxnTxnType"].ToString().Substring(0, 21);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        linktxn.Type = dr["LinkedtxnTxnType"].ToString();
                                    }
                                }
                                else
                                    linktxn.Type = dr["LinkedtxnTxnType"].ToString();
                            }
                            else
                                linktxn.Type = dr["LinkedtxnTxnType"].ToString();
                        }
                        // The link is attached only when both parts are set.
                        if (linktxn.ID != null && linktxn.Type != null)
                            line.LinkedTxn.Add(linktxn);

                        //=========================For DepositLineEntityRef================
                        OnlineEntities.Entity onlinettrnssEntityRef = new OnlineEntities.Entity();

                        // The entity name is read first, then the type, as in the grouped
                        // additional-line branch.
                        if (dt.Columns.Contains("DepositLineEntityName") && dr["DepositLineEntityName"].ToString() != string.Empty)
                        {
                            if (dr["DepositLineEntityName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineEntityName (" + dr["DepositLineEntityName"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinettrnssEntityRef.Name = dr["DepositLineEntityName"].ToString().Substring(0, 100);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinettrnssEntityRef.Name = dr["DepositLineEntityName"].ToString();
                                    }
                                }
                                else
                                    onlinettrnssEntityRef.Name = dr["DepositLineEntityName"].ToString();
                            }
                            else
                                onlinettrnssEntityRef.Name = dr["DepositLineEntityName"].ToString();
                        }
                        if (onlinettrnssEntityRef.Name != null)
                            onlinettaxLine.EntityRef.Add(onlinettrnssEntityRef);

                        // Entity type, limited to 100 characters.
                        if (dt.Columns.Contains("DepositLineEntityType") && dr["DepositLineEntityType"].ToString() != string.Empty)
                        {
                            if (dr["DepositLineEntityType"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineEntityType (" + dr["DepositLineEntityType"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinettrnssEntityRef.Type = dr["DepositLineEntityType"].ToString().Substring(0, 100);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinettrnssEntityRef.Type = dr["DepositLineEntityType"].ToString();
                                    }
                                }
                                else
                                    onlinettrnssEntityRef.Type = dr["DepositLineEntityType"].ToString();
                            }
                            else
                                onlinettrnssEntityRef.Type = dr["DepositLineEntityType"].ToString();
                        }
                        if (onlinettrnssEntityRef.Type != null)
                            onlinettaxLine.EntityRef.Add(onlinettrnssEntityRef);

                        //==========================for Class Ref
                        OnlineEntities.ClassRef onlineclassRef = new OnlineEntities.ClassRef();
                        // Class name, limited to 100 characters.
                        if (dt.Columns.Contains("DepositLineClassRefName") && dr["DepositLineClassRefName"].ToString() != string.Empty)
                        {
                            if (dr["DepositLineClassRefName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineClassRefName (" + dr["DepositLineClassRefName"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineclassRef.Name = dr["DepositLineClassRefName"].ToString().Substring(0, 100);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineclassRef.Name = dr["DepositLineClassRefName"].ToString();
                                    }
                                }
                                else
                                    onlineclassRef.Name = dr["DepositLineClassRefName"].ToString();
                            }
                            else
                                onlineclassRef.Name = dr["DepositLineClassRefName"].ToString();
                        }
                        if (onlineclassRef.Name != null)
                            onlinettaxLine.ClassRef.Add(onlineclassRef);
                        // Account name. It decides whether the detail is attached.
                        OnlineEntities.AccountRef onlineAccDeposit = new OnlineEntities.AccountRef();
                        if (dt.Columns.Contains("DepositLineAccountRefName") && dr["DepositLineAccountRefName"].ToString() != string.Empty)
                        {
                            if (dr["DepositLineAccountRefName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineAccountRefName (" + dr["DepositLineAccountRefName"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineAccDeposit.Name = dr["DepositLineAccountRefName"].ToString().Substring(0, 100);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineAccDeposit.Name = dr["DepositLineAccountRefName"].ToString();
                                    }
                                }
                                else
                                    onlineAccDeposit.Name = dr["DepositLineAccountRefName"].ToString();
                            }
                            else
                                onlineAccDeposit.Name = dr["DepositLineAccountRefName"].ToString();
                        }
                        if (onlineAccDeposit.Name != null)
                            onlinettaxLine.AccountRef.Add(onlineAccDeposit);

                        // Account number on the same AccountRef object, limited to 15 characters.
                        if (dt.Columns.Contains("DepositLineAcctNum") && dr["DepositLineAcctNum"].ToString() != string.Empty)
                        {
                            if (dr["DepositLineAcctNum"].ToString().Length > 15)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineAcctNum (" + dr["DepositLineAcctNum"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineAccDeposit.AcctNum = dr["DepositLineAcctNum"].ToString().Substring(0, 15);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineAccDeposit.AcctNum = dr["DepositLineAcctNum"].ToString();
                                    }
                                }
                                else
                                    onlineAccDeposit.AcctNum = dr["DepositLineAcctNum"].ToString();
                            }
                            else
                                onlineAccDeposit.AcctNum = dr["DepositLineAcctNum"].ToString();
                        }
                        if (onlineAccDeposit.AcctNum != null)
                            onlinettaxLine.AccountRef.Add(onlineAccDeposit);
                        // Payment method name, limited to 100 characters.
                        OnlineEntities.PaymentMethodRef onlinePaymentMethodRef = new OnlineEntities.PaymentMethodRef();
                        if (dt.Columns.Contains("DepositLinePaymentMethodRefName") && dr["DepositLinePaymentMethodRefName"].ToString() != string.Empty)
                        {
                            if (dr["DepositLinePaymentMethodRefName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLinePaymentMethodRefName (" + dr["DepositLinePaymentMethodRefName"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinePaymentMethodRef.Name = dr["DepositLinePaymentMethodRefName"].ToString().Substring(0, 100);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinePaymentMethodRef.Name = dr["DepositLinePaymentMethodRefName"].ToString();
                                    }
                                }
                                else
                                    onlinePaymentMethodRef.Name = dr["DepositLinePaymentMethodRefName"].ToString();
                            }
                            else
                                onlinePaymentMethodRef.Name = dr["DepositLinePaymentMethodRefName"].ToString();
                        }
                        if (onlinePaymentMethodRef.Name != null)
                            onlinettaxLine.PaymentMethodRef.Add(onlinePaymentMethodRef);

                        // Check number as text, limited to 4000 characters.
                        if (dt.Columns.Contains("DepositLineCheckNum") && dr["DepositLineCheckNum"].ToString() != string.Empty)
                        {
                            if (dr["DepositLineCheckNum"].ToString().Length > 4000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineCheckNum (" + dr["DepositLineCheckNum"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinettaxLine.CheckNum = dr["DepositLineCheckNum"].ToString().Substring(0, 4000);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinettaxLine.CheckNum = dr["DepositLineCheckNum"].ToString();
                                    }
                                }
                                else
                                    onlinettaxLine.CheckNum = dr["DepositLineCheckNum"].ToString();
                            }
                            else
                                onlinettaxLine.CheckNum = dr["DepositLineCheckNum"].ToString();
                        }
                        
                        // Line transaction type, limited to 4000 characters.
                        if (dt.Columns.Contains("DepositLineTxnType") && dr["DepositLineTxnType"].ToString() != string.Empty)
                        {
                            if (dr["DepositLineTxnType"].ToString().Length > 4000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineTxnType (" + dr["DepositLineTxnType"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinettaxLine.TxnType = dr["DepositLineTxnType"].ToString().Substring(0, 4000);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinettaxLine.TxnType = dr["DepositLineTxnType"].ToString();
                                    }
                                }
                                else
                                    onlinettaxLine.TxnType = dr["DepositLineTxnType"].ToString();

                            }
                            else
                                onlinettaxLine.TxnType = dr["DepositLineTxnType"].ToString();
                        }
                        
                        // Tax code reference, limited to 100 characters.
                        if (dt.Columns.Contains("DepositLineTaxCodeRef") && dr["DepositLineTaxCodeRef"].ToString() != string.Empty)
                        {
                            if (dr["DepositLineTaxCodeRef"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineTaxCodeRef (" + dr["DepositLineTaxCodeRef"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinettaxLine.TaxCodeRef = dr["DepositLineTaxCodeRef"].ToString().Substring(0, 100);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinettaxLine.TaxCodeRef = dr["DepositLineTaxCodeRef"].ToString();
                                    }
                                }
                                else
                                    onlinettaxLine.TaxCodeRef = dr["DepositLineTaxCodeRef"].ToString();
                            }
                            else
                                onlinettaxLine.TaxCodeRef = dr["DepositLineTaxCodeRef"].ToString();
                        }
                        // Tax-applicable-on text, limited to 100 characters.
                        if (dt.Columns.Contains("DepositLineTaxApplicableOn") && dr["DepositLineTaxApplicableOn"].ToString() != string.Empty)
                        {
                            if (dr["DepositLineTaxApplicableOn"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositLineTaxApplicableOn (" + dr["DepositLineTaxApplicableOn"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinettaxLine.TaxApplicableOn = dr["DepositLineTaxApplicableOn"].ToString().Substring(0, 100);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinettaxLine.TaxApplicableOn = dr["DepositLineTaxApplicableOn"].ToString();
                                    }
                                }
                                else
                                    onlinettaxLine.TaxApplicableOn = dr["DepositLineTaxApplicableOn"].ToString();
                            }
                            else
                                onlinettaxLine.TaxApplicableOn = dr["DepositLineTaxApplicableOn"].ToString();
                        }
                       
                        if (onlinettaxLine.ClassRef != null || onlinettaxLine.EntityRef != null || onlinettaxLine.PaymentMethodRef != null || onlinettaxLine.AccountRef != null || onlinettaxLine.CheckNum != null || onlinettaxLine.TxnType != null)
                        {
                            // The detail is attached only when it has at least one account
                            // reference.
                            if (onlinettaxLine.AccountRef.Count > 0)
                                line.DepositLineDetail.Add(onlinettaxLine);  
                        }
                       
                        // The line is always added, even when all of its fields are empty.
                        onlinedepositeQBEntry.Line.Add(line);

                        //=========================For Line CustomField================
                        OnlineEntities.CustomField onlineDepositeLnCustomField = new OnlineEntities.CustomField();
                        // Line custom field slot 1, with a 40-character limit on name and value.
                        if (dt.Columns.Contains("LineCustomFieldName1") && dr["LineCustomFieldName1"].ToString() != string.Empty)
                        {
                            if (dr["LineCustomFieldName1"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldName1 (" + dr["LineCustomFieldName1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineDepositeLnCustomField.Name = dr["LineCustomFieldName1"].ToString().Substring(0, 40);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineDepositeLnCustomField.Name = dr["LineCustomFieldName1"].ToString();
                                    }
                                }
                                else
                                    onlineDepositeLnCustomField.Name = dr["LineCustomFieldName1"].ToString();
                            }
                            else
                                onlineDepositeLnCustomField.Name = dr["LineCustomFieldName1"].ToString();
                        }
                        if (dt.Columns.Contains("LineCustomFieldValue1") && dr["LineCustomFieldValue1"].ToString() != string.Empty)
                        {
                            if (dr["LineCustomFieldValue1"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldValue1 (" + dr["LineCustomFieldValue1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineDepositeLnCustomField.Value = dr["LineCustomFieldValue1"].ToString().Substring(0, 40);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineDepositeLnCustomField.Value = dr["LineCustomFieldValue1"].ToString();
                                    }
                                }
                                else
                                    onlineDepositeLnCustomField.Value = dr["LineCustomFieldValue1"].ToString();
                            }
                            else
                                onlineDepositeLnCustomField.Value = dr["LineCustomFieldValue1"].ToString();
                        }
                        // Attached when either the name or the value is set.
                        if (onlineDepositeLnCustomField.Value != null || onlineDepositeLnCustomField.Name != null)
                            line.LineCustomField.Add(onlineDepositeLnCustomField);

                        // Line custom field slot 2.
                        OnlineEntities.CustomField onlineDepositeLnCustomField1 = new OnlineEntities.CustomField();
                        if (dt.Columns.Contains("LineCustomFieldName2") && dr["LineCustomFieldName2"].ToString() != string.Empty)
                        {
                            if (dr["LineCustomFieldName2"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldName2 (" + dr["LineCustomFieldName2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineDepositeLnCustomField1.Name = dr["LineCustomFieldName2"].ToString().Substring(0, 40);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineDepositeLnCustomField1.Name = dr["LineCustomFieldName2"].ToString();
                                    }
                                }
                                else
                                    onlineDepositeLnCustomField1.Name = dr["LineCustomFieldName2"].ToString();
                            }
                            else
                                onlineDepositeLnCustomField1.Name = dr["LineCustomFieldName2"].ToString();
                        }
                        if (dt.Columns.Contains("LineCustomFieldValue2") && dr["LineCustomFieldValue2"].ToString() != string.Empty)
                        {
                            if (dr["LineCustomFieldValue2"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldValue2 (" + dr["LineCustomFieldValue2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineDepositeLnCustomField1.Value = dr["LineCustomFieldValue2"].ToString().Substring(0, 40);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineDepositeLnCustomField1.Value = dr["LineCustomFieldValue2"].ToString();
                                    }
                                }
                                else
                                    onlineDepositeLnCustomField1.Value = dr["LineCustomFieldValue2"].ToString();
                            }
                            else
                                onlineDepositeLnCustomField1.Value = dr["LineCustomFieldValue2"].ToString();
                        }
                        if (onlineDepositeLnCustomField1.Name != null || onlineDepositeLnCustomField1.Value != null)
                            line.LineCustomField.Add(onlineDepositeLnCustomField1);

                        // Line custom field slot 3.
                        OnlineEntities.CustomField onlineDepositeLnCustomField2 = new OnlineEntities.CustomField();
                        if (dt.Columns.Contains("LineCustomFieldName3") && dr["LineCustomFieldName3"].ToString() != string.Empty)
                        {
                            if (dr["LineCustomFieldName3"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldName3 (" + dr["LineCustomFieldName3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineDepositeLnCustomField2.Name = dr["LineCustomFieldName3"].ToString().Substring(0, 40);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineDepositeLnCustomField2.Name = dr["LineCustomFieldName3"].ToString();
                                    }
                                }
                                else
                                    onlineDepositeLnCustomField2.Name = dr["LineCustomFieldName3"].ToString();
                            }
                            else
                                onlineDepositeLnCustomField2.Name = dr["LineCustomFieldName3"].ToString();
                        }
                        if (dt.Columns.Contains("LineCustomFieldValue3") && dr["LineCustomFieldValue3"].ToString() != string.Empty)
                        {
                            if (dr["LineCustomFieldValue3"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This LineCustomFieldValue3 (" + dr["LineCustomFieldValue3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineDepositeLnCustomField2.Value = dr["LineCustomFieldValue3"].ToString().Substring(0, 40);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineDepositeLnCustomField2.Value = dr["LineCustomFieldValue3"].ToString();
                                    }
                                }
                                else
                                    onlineDepositeLnCustomField2.Value = dr["LineCustomFieldValue3"].ToString();
                            }
                            else
                                onlineDepositeLnCustomField2.Value = dr["LineCustomFieldValue3"].ToString();
                        }
                        if (onlineDepositeLnCustomField2.Value != null || onlineDepositeLnCustomField2.Name != null)
                            line.LineCustomField.Add(onlineDepositeLnCustomField2); 
                        
                        if (((onlineDepositeLnCustomField2.Value != null || onlineDepositeLnCustomField2.Name != null) || (onlineDepositeLnCustomField1.Name != null || onlineDepositeLnCustomField1.Value != null) || (onlineDepositeLnCustomField.Value != null || onlineDepositeLnCustomField.Name != null)) && !onlinedepositeQBEntry.Line.Contains(line))
                             onlinedepositeQBEntry.Line.Add(line); 

                        //=========================For Line CustomField End================

                        OnlineEntities.DepositToAccountRef onlineTxnDepositAccountRef = new OnlineEntities.DepositToAccountRef();
                        // Deposit-to account name, attached only when set.
                        if (dt.Columns.Contains("DepositToAccountRefName") && dr["DepositToAccountRefName"].ToString() != string.Empty)
                        {
                            if (dr["DepositToAccountRefName"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This Deposit To Account RefName (" + dr["DepositToAccountRefName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineTxnDepositAccountRef.Name = dr["DepositToAccountRefName"].ToString().Substring(0, 10);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineTxnDepositAccountRef.Name = dr["DepositToAccountRefName"].ToString();
                                    }
                                }
                                else
                                    onlineTxnDepositAccountRef.Name = dr["DepositToAccountRefName"].ToString();
                            }
                            else
                                onlineTxnDepositAccountRef.Name = dr["DepositToAccountRefName"].ToString();
                        }
                        if (onlineTxnDepositAccountRef.Name != null)
                            onlinedepositeQBEntry.DepositToAccountRef.Add(onlineTxnDepositAccountRef);

                        // Tax detail holding only a tax code name.
                        OnlineEntities.TxnTaxDetail onlinetrnTaxDetail = new OnlineEntities.TxnTaxDetail();
                        OnlineEntities.TxnTaxCodeRef onlineTrnTaxCodeRef = new OnlineEntities.TxnTaxCodeRef();
                        if (dt.Columns.Contains("TxnTaxCodeRef") && dr["TxnTaxCodeRef"].ToString() != string.Empty)
                        {
                            if (dr["TxnTaxCodeRef"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This TxnTaxCodeRef (" + dr["TxnTaxCodeRef"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlineTrnTaxCodeRef.Name = dr["TxnTaxCodeRef"].ToString().Substring(0, 100);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlineTrnTaxCodeRef.Name = dr["TxnTaxCodeRef"].ToString();
                                    }
                                }
                                else
                                    onlineTrnTaxCodeRef.Name = dr["TxnTaxCodeRef"].ToString();
                            }
                            else
                                onlineTrnTaxCodeRef.Name = dr["TxnTaxCodeRef"].ToString();
                        }
                        if (onlineTrnTaxCodeRef.Name != null)
                            onlinetrnTaxDetail.TxnTaxCodeRef.Add(onlineTrnTaxCodeRef);
                        // Attached when tax lines exist or a code name was read.
                        if (onlinetrnTaxDetail.TaxLine.Count != 0 || onlineTrnTaxCodeRef.Name != null)
                            onlinedepositeQBEntry.TxnTaxDetail.Add(onlinetrnTaxDetail);

                        // Cash back account, amount and memo for this deposit.
                        OnlineEntities.CashBack onlinecashbk = new OnlineEntities.CashBack();
                        OnlineEntities.AccountRef onlinecashbkaccRef = new OnlineEntities.AccountRef();
                        if (dt.Columns.Contains("CashBackAccountRef") && dr["CashBackAccountRef"].ToString() != string.Empty)
                        {
                            if (dr["CashBackAccountRef"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This CashBackAccountRef (" + dr["CashBackAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinecashbkaccRef.Name = dr["CashBackAccountRef"].ToString().Substring(0, 100);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinecashbkaccRef.Name = dr["CashBackAccountRef"].ToString();
                                    }
                                }
                                else
                                    onlinecashbkaccRef.Name = dr["CashBackAccountRef"].ToString();
                            }
                            else
                                onlinecashbkaccRef.Name = dr["CashBackAccountRef"].ToString();
                        }
                        if (onlinecashbkaccRef.Name != null)
                            onlinecashbk.AccountRef.Add(onlinecashbkaccRef);

                        // Cash back account number on the same AccountRef object, limited to 15
                        // characters.
                        if (dt.Columns.Contains("CashBackAcctNum") && dr["CashBackAcctNum"].ToString() != string.Empty)
                        {
                            if (dr["CashBackAcctNum"].ToString().Length > 15)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This CashBackAcctNum (" + dr["CashBackAcctNum"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinecashbkaccRef.AcctNum = dr["CashBackAcctNum"].ToString().Substring(0, 15);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinecashbkaccRef.AcctNum = dr["CashBackAcctNum"].ToString();
                                    }
                                }
                                else
                                    onlinecashbkaccRef.AcctNum = dr["CashBackAcctNum"].ToString();
                            }
                            else
                                onlinecashbkaccRef.AcctNum = dr["CashBackAcctNum"].ToString();
                        }
                        if (onlinecashbkaccRef.AcctNum != null)
                            onlinecashbk.AccountRef.Add(onlinecashbkaccRef);

                        // The cash back amount is checked for length only and stored as raw text.
                        if (dt.Columns.Contains("CashBackAmount") && dr["CashBackAmount"].ToString() != string.Empty)
                        {
                            if (dr["CashBackAmount"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This CashbackAmount (" + dr["CashBackAmount"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinecashbk.Amount = dr["CashBackAmount"].ToString().Substring(0, 100);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinecashbk.Amount = dr["CashBackAmount"].ToString();
                                    }
                                }
                                else
                                    onlinecashbk.Amount = dr["CashBackAmount"].ToString();
                            }
                            else
                                onlinecashbk.Amount = dr["CashBackAmount"].ToString();
                        }
                        // Cash back memo, limited to 100 characters.
                        if (dt.Columns.Contains("CashBackMemo") && dr["CashBackMemo"].ToString() != string.Empty)
                        {
                            if (dr["CashBackMemo"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This CashbackMemo (" + dr["CashBackMemo"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinecashbk.Memo = dr["CashBackMemo"].ToString().Substring(0, 100);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinecashbk.Memo = dr["CashBackMemo"].ToString();
                                    }
                                }
                                else
                                    onlinecashbk.Memo = dr["CashBackMemo"].ToString();
                            }
                            else
                                onlinecashbk.Memo = dr["CashBackMemo"].ToString();
                        }
                        
                        // The CashBack object is always attached, even when it is empty.
                        onlinedepositeQBEntry.CashBack.Add(onlinecashbk);


                        // TxnSource, limited to 20 characters.
                        if (dt.Columns.Contains("TxnSource") && dr["TxnSource"].ToString() != string.Empty)
                        {
                            if (dr["TxnSource"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This TxnSource (" + dr["TxnSource"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinedepositeQBEntry.TxnSource = dr["TxnSource"].ToString().Substring(0, 20);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinedepositeQBEntry.TxnSource = dr["TxnSource"].ToString();
                                    }
                                }
                                else
                                    onlinedepositeQBEntry.TxnSource = dr["TxnSource"].ToString();
                            }
                            else
                                onlinedepositeQBEntry.TxnSource = dr["TxnSource"].ToString();
                        }
                        // TotalAmt is validated as a decimal and then fixed-width formatted.
                        if (dt.Columns.Contains("TotalAmt") && dr["TotalAmt"].ToString() != string.Empty)
                        {
                            decimal tempDecimal;
                            if (!decimal.TryParse(dr["TotalAmt"].ToString(), out tempDecimal))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This TotalAmt ( " + dr["TotalAmt"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinedepositeQBEntry.TotalAmt = dr["TotalAmt"].ToString();
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinedepositeQBEntry.TotalAmt = dr["TotalAmt"].ToString();
                                    }
                                }
                                else
                                    onlinedepositeQBEntry.TotalAmt = dr["TotalAmt"].ToString();

                            }
                            else
                                onlinedepositeQBEntry.TotalAmt = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["TotalAmt"].ToString()));
                        }
                        // ExchangeRate is validated as a decimal and then fixed-width formatted.
                        if (dt.Columns.Contains("ExchangeRate") && dr["ExchangeRate"].ToString() != string.Empty)
                        {
                            decimal tempDecimal;
                            if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out tempDecimal))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This ExchangeRate( " + dr["ExchangeRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinedepositeQBEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinedepositeQBEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                }
                                else
                                    onlinedepositeQBEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                            }
                            else
                                onlinedepositeQBEntry.ExchangeRate = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["ExchangeRate"].ToString()));
                        }

                        // GlobalTaxCalculation as free text, limited to 20 characters.
                        if (dt.Columns.Contains("GlobalTaxCalculation") && dr["GlobalTaxCalculation"].ToString() != string.Empty)
                        {
                            if (dr["GlobalTaxCalculation"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This GlobalTaxCalculation (" + dr["GlobalTaxCalculation"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dialogResult) == "Cancel")
                                        continue;
                                    if (Convert.ToString(dialogResult) == "No")
                                        return null;
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                        onlinedepositeQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString().Substring(0, 20);
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        onlinedepositeQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();
                                    }
                                }
                                else
                                    onlinedepositeQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();
                            }
                            else
                                onlinedepositeQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();
                        }
                        #endregion

                        // The standalone deposit joins the collection only after every field has
                        // been read. A Cancel answer earlier in the row drops it.
                        onlinedepositeQBEntryCollections.Add(onlinedepositeQBEntry);
                        #endregion
                    }
                }
            }
            // Reached after all rows, including rows skipped after cancellation. Any No answer
            // returned null earlier instead.
            return onlinedepositeQBEntryCollections;
        }
       

    }
}
