/*
 * Turns the rows of a mapped DataTable into a TransferInventoryQBEntryCollection of QuickBooks
 * inventory-transfer entries, then checks that the items named in the ItemRefFullName column exist
 * in the company file and adds any that the query reports missing. ImportTransferInventoryData
 * makes two passes over the rows on the TransactionImporter form's background worker, reporting
 * progress per row and returning null as soon as cancellation is pending. The first pass builds
 * entries: with a RefNumber column, rows sharing a RefNumber become lines of one entry; without
 * it, each row is its own entry. Values over a length limit, and dates that cannot be parsed,
 * prompt the user through CommonUtilities.ShowMessage. The isIgnoreAll field carries an Abort
 * answer across all later rows of the same call, and the second pass is skipped when the shared
 * SkipListFlag is set.
 */
using System;
using System.Linq;
using QuickBookEntities;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using System.ComponentModel;
using System.Threading;
using System.Xml;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds one shared instance plus the isIgnoreAll prompt state. Callers that reuse the object
    /// from GetInstance therefore share that field, but ImportTransferInventoryData resets it at
    /// its start, so an Abort given in one import does not carry into the next.
    /// </summary>
    public class ImportTransferInventory
    {
        /// <summary>
        /// Filled lazily by GetInstance. Being public and static, any code can read or replace it,
        /// and GetInstance hands back whatever it holds as long as it is not null.
        /// </summary>
        public static ImportTransferInventory m_ImportTransferInventory;
        /// <summary>
        /// Becomes true when the user answers a length or date prompt with Abort. From then on, in
        /// the same call, every over-limit value is stored in full and every unparsable TxnDate is
        /// stored as its raw text, with no further prompts. It is reset to false at the start of
        /// each ImportTransferInventoryData call.
        /// </summary>
        public Boolean isIgnoreAll;
        /// <summary>
        /// Public and empty, so instances can also be created outside GetInstance; each such
        /// instance has its own isIgnoreAll field.
        /// </summary>
        public ImportTransferInventory()
        {
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on every
        /// later call, so callers going through this method work with one isIgnoreAll field.
        /// </summary>
        public static ImportTransferInventory GetInstance()
        {
            if (m_ImportTransferInventory == null)
            {
                m_ImportTransferInventory = new ImportTransferInventory();
            }
            return m_ImportTransferInventory;
        }

        /// <summary>
        /// Builds and returns the entry collection, or returns null when the worker is cancelled in
        /// either pass or the user answers No to any prompt; in both cases everything built so far
        /// is discarded. Columns are looked up by name, and a missing or empty column just leaves
        /// that field unset. QBFileName is used only in desktop mode to begin a fresh session, and
        /// defaultSettings only in the second pass, to choose the kind of item to add and its tax
        /// code and accounts.
        /// </summary>
        public TransferInventoryQBEntryCollection ImportTransferInventoryData(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            // Entries are added to this collection only after all their header fields and first
            // line have been read, so a row skipped by Cancel partway through never leaves a
            // half-built new entry behind.
            TransferInventoryQBEntryCollection QBEntryCollection = new TransferInventoryQBEntryCollection();
            // Requires the open form named TransactionImporter; its backgroundWorkerProcessLoader
            // is used for progress reports and cancellation checks in both passes. If that form is
            // not open, the lookup yields null and reading the member throws before any row is
            // touched.
            BackgroundWorker bgWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            // Cleared on every call, so an Abort answered during an earlier import does not
            // silence the prompts of this one.
            isIgnoreAll = false;
            // i counts rows in the first pass and m in the second. Both start at 1, so the first
            // report of each pass is already a nonzero share: with 4 rows each pass reports 25,
            // 50, 75 and then 100.
            int i = 1; int m = 1;
            // First pass, one iteration per row, building a new entry or extending an existing
            // one. With zero rows neither pass runs and an empty collection is returned, so the
            // divisions by Rows.Count are never reached.
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                // Checked before each row. Once cancellation is pending, the else branch returns
                // null at once and drops every entry built so far.
                if (!bgWorker.CancellationPending)
                {
                    // Pauses 100 ms on the worker thread for every row; since the second pass
                    // pauses again, each row costs at least 200 ms over the whole call.
                    Thread.Sleep(100);
                    try
                    {
                        // Integer percentage of rows reached so far: row 2 of 3 gives 200 / 3 =
                        // 66, and the last row always gives 100. Any exception thrown by the
                        // report is swallowed, so a progress failure cannot stop the import.
                        bgWorker.ReportProgress((i * 100) / dt.Rows.Count);
                    }
                    catch (Exception ex)
                    {
                    }
                    // Publishes an "i of N records" text through the shared CommonUtilities
                    // instance before i advances, so the first row shows as 1 of N. All-null rows
                    // skipped just below are still counted here.
                    CommonUtilities.GetInstance().ValidateRowCount = (i + " of " + dt.Rows.Count + " records");
                    i++;
                    try
                    {
                        // Detects a row whose every cell is DBNull and skips it. Any exception
                        // raised during this check is swallowed and the row is then processed as a
                        // normal row.
                        int cntr = 0; Boolean colvalues = false;
                        for (int x = 0; x < dt.Columns.Count; x++)
                        {
                            // colvalues is overwritten for each column and forced back to false
                            // while the null count is still below the column count, so it ends
                            // true only when every column, the last included, is null. With 3
                            // columns holding null, null and a value, cntr reaches 2, colvalues
                            // ends false and the row is kept.
                            colvalues = dt.Rows[j].IsNull(dt.Columns[x]);
                            if (colvalues)
                            {
                                cntr = cntr + 1;
                                if (cntr != dt.Columns.Count)
                                {
                                    colvalues = false;
                                }
                            }

                        }
                        // Empty strings are not DBNull, so a row of blank text cells is not
                        // skipped here; a table with no columns never skips either, because
                        // colvalues stays false.
                        if ((colvalues) && (cntr == dt.Columns.Count))
                            continue;
                    }
                    catch { }
                    // A RefNumber column switches to grouped mode, where rows with the same
                    // RefNumber become lines of one entry. Without that column, the else branch
                    // makes a separate entry from every row.
                    if (dt.Columns.Contains("RefNumber"))//master with LineItems
                    {
                        TransferInventoryQBEntry QBEntry = new TransferInventoryQBEntry();
                        // Passes this row's RefNumber text to FindTransferInventoryQBEntry on the
                        // collection; the object created on the line above is replaced by the
                        // lookup result. A null result means this row starts a new entry, and its
                        // header columns are read.
                        QBEntry = QBEntryCollection.FindTransferInventoryQBEntry(dt.Rows[j]["RefNumber"].ToString());
                        // New-entry path. Header fields (date, RefNumber, memo, sites and site
                        // location) are read only here, from the first row of a RefNumber group;
                        // later rows of the group go to the else branch, which reads line columns
                        // only, so header values on those rows have no effect.
                        if (QBEntry == null)
                        {
                            QBEntry = new TransferInventoryQBEntry();
                            DateTime transactionDate = new DateTime();
                            String strTxnDate = string.Empty;
                            // TxnDate is optional: when the column is missing, the entry's TxnDate
                            // is left unset and no prompt is shown.
                            if (dt.Columns.Contains("TxnDate"))
                            {
                                // Both the literal text <None> and empty text mean no date, so
                                // TxnDate stays unset on the entry.
                                if ((dt.Rows[j]["TxnDate"].ToString() != "<None>") && (dt.Rows[j]["TxnDate"].ToString() != string.Empty))
                                {
                                    strTxnDate = dt.Rows[j]["TxnDate"].ToString();
                                    // First tries the current culture's date rules. When they
                                    // succeed, the else branch below parses the same text again
                                    // and stores it as yyyy-MM-dd, so dates accepted here reach
                                    // the entry in one fixed layout whatever layout they were
                                    // typed in.
                                    if (!DateTime.TryParse(strTxnDate, out transactionDate))
                                    {
                                        //Try to parse strTxndate to dd/MM/yyyy
                                        DateTime resultDate = new DateTime();
                                        bool isSuccess = false;
                                        try
                                        {
                                            // Fallback for day-first text written as two-digit
                                            // day, two-digit month and four-digit year separated
                                            // by slashes, read with the invariant culture. Any
                                            // other layout throws, the catch marks the attempt as
                                            // failed, and the prompt below decides what happens.
                                            resultDate = DateTime.ParseExact(strTxnDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                            isSuccess = true;
                                        }
                                        catch { isSuccess = false; }
                                        if (isSuccess == false)
                                        {
                                            // An unparsable date prompts only while isIgnoreAll is
                                            // false; after an earlier Abort in this call the raw
                                            // text is stored without asking.
                                            if (!isIgnoreAll)
                                            {
                                                // The returned DialogResult is compared by its enum
                                                // name. Cancel skips this row, No abandons the whole
                                                // import with null, Ignore stores the raw text, and
                                                // Abort stores it and turns on isIgnoreAll. Any
                                                // other result stores nothing, so the row carries on
                                                // with TxnDate unset.
                                                DialogResult result1 = CommonUtilities.ShowMessage("This TxnDate (" + strTxnDate + ") is not valid for this mapping." +
                                                            "If you press cancel this record will not be added to QuickBooks." +
                                                            "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    // Skips the rest of this row before the new entry is
                                                    // added, so nothing from this row reaches the
                                                    // collection, neither its header fields nor its
                                                    // line.
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    // Returning null here also skips the second pass, so
                                                    // no item query or item add is sent by this call.
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    // Ignore keeps the date text exactly as typed,
                                                    // without converting it to yyyy-MM-dd.
                                                    QBEntry.TxnDate = strTxnDate;                                                    
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    // Abort does not stop the import: it stores the raw
                                                    // date like Ignore and additionally turns off every
                                                    // later prompt for the rest of this call.
                                                    isIgnoreAll = true;
                                                    QBEntry.TxnDate = strTxnDate;
                                                }
                                            }
                                            else
                                            {
                                                // Silent path after an earlier Abort: the raw,
                                                // unparsed text is stored, just as an Ignore answer
                                                // would store it.
                                                QBEntry.TxnDate = strTxnDate;
                                            }
                                        }
                                        else
                                        {
                                            // The day-first parse succeeded, so the date is
                                            // rewritten in year-month-day order, giving day-first
                                            // input the same yyyy-MM-dd layout as text the current
                                            // culture accepted.
                                            transactionDate = resultDate;
                                            QBEntry.TxnDate = resultDate.ToString("yyyy-MM-dd");
                                        }
                                    }
                                    else
                                    {
                                        // TryParse has already succeeded with the current culture,
                                        // so Convert.ToDateTime and DateTime.Parse read the same
                                        // text the same way. The stored string keeps only the date
                                        // part; any time of day in the input is dropped by the
                                        // yyyy-MM-dd format.
                                        transactionDate = Convert.ToDateTime(strTxnDate);
                                        QBEntry.TxnDate = DateTime.Parse(strTxnDate).ToString("yyyy-MM-dd");
                                    }
                                }
                            }
                            // An empty RefNumber cell leaves the entry's RefNumber unset and
                            // raises no prompt.
                            if (dt.Columns.Contains("RefNumber") && dt.Rows[j]["RefNumber"].ToString() != string.Empty)
                            {
                               
                                // RefNumber may hold up to 11 characters without a prompt. For a
                                // 14-character value, Ignore keeps the first 11 and drops the last
                                // 3, while Abort and the silent path after an Abort keep all 14.
                                if (dt.Rows[j]["RefNumber"].ToString().Length > 11)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // The prompt shows the full over-long value so the user
                                        // can see what would be cut before answering.
                                        DialogResult result1 = CommonUtilities.ShowMessage("This Ref Number (" + dt.Rows[j]["RefNumber"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                     "If you press cancel this record will not be added to QuickBooks." +
                                                     "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            // Cancel leaves this new entry unadded, so the row is
                                            // dropped together with the date already read for it.
                                            continue;
                                        }
                                        else if (Convert.ToString(result1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result1) == "Ignore")
                                        {
                                            // Substring is safe here because this branch is
                                            // reached only when the text is longer than 11
                                            // characters.
                                            QBEntry.RefNumber = dt.Rows[j]["RefNumber"].ToString().Substring(0, 11);
                                        }
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            // Abort keeps the full over-long value and stops all
                                            // further prompts in this call.
                                            QBEntry.RefNumber = dt.Rows[j]["RefNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Reached after an earlier Abort: the over-long value is
                                        // stored in full without a prompt.
                                        QBEntry.RefNumber = dt.Rows[j]["RefNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    // Values of 11 characters or fewer are stored unchanged.
                                    QBEntry.RefNumber = dt.Rows[j]["RefNumber"].ToString();
                                }
                            }
                           
                            // The memo is optional; an empty cell leaves Memo unset and raises no
                            // prompt.
                            if (dt.Columns.Contains("Memo") && dt.Rows[j]["Memo"].ToString() != string.Empty)
                            {
                                // Memo allows up to 4095 characters without a prompt. Ignore on a
                                // longer memo keeps only the first 4000, so a 5000-character memo
                                // is stored as 4000 characters, while a 4095-character memo passes
                                // unchanged.
                                if (dt.Rows[j]["Memo"].ToString().Length > 4095)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result1 = CommonUtilities.ShowMessage("This Memo ( " + dt.Rows[j]["Memo"].ToString() + " ) is exceeded maximum length of quickbooks ." +
                                                                "If you press cancel this record will not be added to QuickBooks." +
                                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result1) == "Ignore")
                                        {
                                            // Substring(0, 4000) cannot fail here, because this
                                            // branch is reached only when the memo has more than
                                            // 4095 characters.
                                            string fav = dt.Rows[j]["Memo"].ToString().Substring(0, 4000);
                                            QBEntry.Memo = fav;
                                        }
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            // Abort stores the whole memo, whatever its length,
                                            // and turns off prompting for the rest of this call.
                                            isIgnoreAll = true;
                                            string fav = dt.Rows[j]["Memo"].ToString();
                                            QBEntry.Memo = fav;
                                        }
                                    }
                                    else
                                    {
                                        // After an earlier Abort, an over-long memo is stored in
                                        // full without asking.
                                        string fav = dt.Rows[j]["Memo"].ToString();
                                        QBEntry.Memo = fav;
                                    }
                                }
                                else
                                {
                                    // Memos of 4095 characters or fewer are stored as they are.
                                    string fav = dt.Rows[j]["Memo"].ToString();
                                    QBEntry.Memo = fav;
                                }
                            }
                            // Source site of the transfer, stored on the entry header. It is read
                            // only when the column exists and the cell has text; otherwise the
                            // entry has no source site reference.
                            if (dt.Columns.Contains("FromInventorySiteRefFullName") && dt.Rows[j]["FromInventorySiteRefFullName"].ToString() != string.Empty)
                            {
                                // More than 31 characters prompts. On Ignore, the reference is
                                // first built from the full text and then, if the constructor left
                                // FullName non-null, rebuilt from the first 31 characters, so a
                                // 40-character name ends up as 31.
                                if (dt.Rows[j]["FromInventorySiteRefFullName"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result1 = CommonUtilities.ShowMessage("This Item full name (" + dt.Rows[j]["FromInventorySiteRefFullName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                     "If you press cancel this record will not be added to QuickBooks." +
                                                     "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result1) == "Ignore")
                                        {
                                            QBEntry.FromInventorySiteRef = new FromInventorySiteRef(dt.Rows[j]["FromInventorySiteRefFullName"].ToString());
                                            // Assigning null when FullName is already null changes
                                            // nothing; the reference object itself stays attached
                                            // to the entry either way.
                                            if (QBEntry.FromInventorySiteRef.FullName == null)
                                            {
                                                QBEntry.FromInventorySiteRef.FullName = null;
                                            }
                                            else
                                            {
                                                // Replaces the reference built just above with one
                                                // holding only the first 31 characters.
                                                QBEntry.FromInventorySiteRef = new FromInventorySiteRef(dt.Rows[j]["FromInventorySiteRefFullName"].ToString().Substring(0, 31));
                                            }
                                        }
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            // Abort keeps the full site name and turns on
                                            // isIgnoreAll, so later over-long values in this call
                                            // are stored in full without asking.
                                            QBEntry.FromInventorySiteRef = new FromInventorySiteRef(dt.Rows[j]["FromInventorySiteRefFullName"].ToString());
                                            if (QBEntry.FromInventorySiteRef.FullName == null)
                                            {
                                                QBEntry.FromInventorySiteRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Silent path after an earlier Abort: the full over-long
                                        // site name is stored.
                                        QBEntry.FromInventorySiteRef = new FromInventorySiteRef(dt.Rows[j]["FromInventorySiteRefFullName"].ToString());
                                        if (QBEntry.FromInventorySiteRef.FullName == null)
                                        {
                                            QBEntry.FromInventorySiteRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    // Site names of 31 characters or fewer are stored unchanged.
                                    QBEntry.FromInventorySiteRef = new FromInventorySiteRef(dt.Rows[j]["FromInventorySiteRefFullName"].ToString());
                                    if (QBEntry.FromInventorySiteRef.FullName == null)
                                    {
                                        QBEntry.FromInventorySiteRef.FullName = null;
                                    }
                                }
                            }
                            // Destination site of the transfer, stored on the entry header with
                            // the same 31-character limit and the same Ignore truncation as the
                            // source site above.
                            if (dt.Columns.Contains("ToInventorySiteRefFullName") && dt.Rows[j]["ToInventorySiteRefFullName"].ToString() != string.Empty)
                            {
                                // A 40-character destination name becomes 31 characters on Ignore,
                                // but stays 40 on Abort or after an earlier Abort.
                                if (dt.Rows[j]["ToInventorySiteRefFullName"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result1 = CommonUtilities.ShowMessage("This Item full name (" + dt.Rows[j]["ToInventorySiteRefFullName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                     "If you press cancel this record will not be added to QuickBooks." +
                                                     "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result1) == "Ignore")
                                        {
                                            QBEntry.ToInventorySiteRef = new ToInventorySiteRef(dt.Rows[j]["ToInventorySiteRefFullName"].ToString());
                                            if (QBEntry.ToInventorySiteRef.FullName == null)
                                            {
                                                QBEntry.ToInventorySiteRef.FullName = null;
                                            }
                                            else
                                            {
                                                // Rebuilds the destination reference from the first
                                                // 31 characters, replacing the full-length one built
                                                // just above.
                                                QBEntry.ToInventorySiteRef = new ToInventorySiteRef(dt.Rows[j]["ToInventorySiteRefFullName"].ToString().Substring(0, 31));
                                            }
                                        }
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            // Abort keeps the full destination name and silences
                                            // every later prompt in this call.
                                            QBEntry.ToInventorySiteRef = new ToInventorySiteRef(dt.Rows[j]["ToInventorySiteRefFullName"].ToString());
                                            if (QBEntry.ToInventorySiteRef.FullName == null)
                                            {
                                                QBEntry.ToInventorySiteRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        QBEntry.ToInventorySiteRef = new ToInventorySiteRef(dt.Rows[j]["ToInventorySiteRefFullName"].ToString());
                                        if (QBEntry.ToInventorySiteRef.FullName == null)
                                        {
                                            QBEntry.ToInventorySiteRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    // Destination names of 31 characters or fewer are stored as
                                    // they are.
                                    QBEntry.ToInventorySiteRef = new ToInventorySiteRef(dt.Rows[j]["ToInventorySiteRefFullName"].ToString());
                                    if (QBEntry.ToInventorySiteRef.FullName == null)
                                    {
                                        QBEntry.ToInventorySiteRef.FullName = null;
                                    }
                                }
                            }
                            // Site location for the whole entry, kept on the header rather than on
                            // a line. Its over-31 prompt stores the full text on Ignore as well as
                            // on Abort; only Abort also sets isIgnoreAll.
                            if (dt.Columns.Contains("InventorySiteLocationRef") && dt.Rows[j]["InventorySiteLocationRef"].ToString() != string.Empty)
                            {
                                if (dt.Rows[j]["InventorySiteLocationRef"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // The prompt wording is shared with the line-level
                                        // location checks further down.
                                        DialogResult result1 = CommonUtilities.ShowMessage("This Inventory Site Ref Full Name (" + dt.Rows[j]["InventorySiteLocationRef"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                     "If you press cancel this record will not be added to QuickBooks." +
                                                     "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result1) == "Ignore")
                                        {
                                            // Ignore stores the full-length location text here; no
                                            // characters are cut.
                                            QBEntry.InventorySiteLocationRef = new InventorySiteLocationRef(dt.Rows[j]["InventorySiteLocationRef"].ToString());
                                            if (QBEntry.InventorySiteLocationRef.FullName == null)
                                            {
                                                QBEntry.InventorySiteLocationRef.FullName = null;
                                            }
                                        }
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            // Abort stores the same full text as Ignore and, in
                                            // addition, turns off every later prompt.
                                            QBEntry.InventorySiteLocationRef = new InventorySiteLocationRef(dt.Rows[j]["InventorySiteLocationRef"].ToString());
                                            if (QBEntry.InventorySiteLocationRef.FullName == null)
                                            {
                                                QBEntry.InventorySiteLocationRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        QBEntry.InventorySiteLocationRef = new InventorySiteLocationRef(dt.Rows[j]["InventorySiteLocationRef"].ToString());
                                        if (QBEntry.InventorySiteLocationRef.FullName == null)
                                        {
                                            QBEntry.InventorySiteLocationRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    // Location names of 31 characters or fewer are stored
                                    // unchanged.
                                    QBEntry.InventorySiteLocationRef = new InventorySiteLocationRef(dt.Rows[j]["InventorySiteLocationRef"].ToString());
                                    if (QBEntry.InventorySiteLocationRef.FullName == null)
                                    {
                                        QBEntry.InventorySiteLocationRef.FullName = null;
                                    }
                                }
                            }
                            
                            // First line of the new entry, built from the same row as the header.
                            // Later rows of the same RefNumber group add further lines through the
                            // else branch below.
                            TransferInventoryLineAdd InventoryLineAdd = new TransferInventoryLineAdd();

                            // Item on the line. The same column is read again in the second pass,
                            // where the name is checked level by level and missing levels are
                            // added.
                            if (dt.Columns.Contains("ItemRefFullName") && dt.Rows[j]["ItemRefFullName"].ToString() != string.Empty)
                            {
                                // Item full names may hold 209 characters without a prompt. Ignore
                                // rebuilds the ItemRef from the first 209 characters when FullName
                                // came out non-null, so a 250-character name becomes 209.
                                if (dt.Rows[j]["ItemRefFullName"].ToString().Length > 209)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Cancel on this prompt drops the whole row, header fields
                                        // included, because the new entry has not been added yet.
                                        DialogResult result1 = CommonUtilities.ShowMessage("This Item full name (" + dt.Rows[j]["ItemRefFullName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                     "If you press cancel this record will not be added to QuickBooks." +
                                                     "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result1) == "Ignore")
                                        {
                                            InventoryLineAdd.ItemRef = new ItemRef(dt.Rows[j]["ItemRefFullName"].ToString());
                                            if (InventoryLineAdd.ItemRef.FullName == null)
                                            {
                                                InventoryLineAdd.ItemRef.FullName = null;
                                            }
                                            else
                                            {
                                                // Substring(0, 209) is safe because this branch
                                                // needs a name longer than 209 characters.
                                                InventoryLineAdd.ItemRef = new ItemRef(dt.Rows[j]["ItemRefFullName"].ToString().Substring(0, 209));
                                            }
                                        }
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            // Abort keeps the full item name on the line and stops
                                            // further prompts; the second pass still splits and
                                            // checks that full name.
                                            InventoryLineAdd.ItemRef = new ItemRef(dt.Rows[j]["ItemRefFullName"].ToString());
                                            if (InventoryLineAdd.ItemRef.FullName == null)
                                            {
                                                InventoryLineAdd.ItemRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        InventoryLineAdd.ItemRef = new ItemRef(dt.Rows[j]["ItemRefFullName"].ToString());
                                        if (InventoryLineAdd.ItemRef.FullName == null)
                                        {
                                            InventoryLineAdd.ItemRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    // Item names of 209 characters or fewer are stored unchanged.
                                    InventoryLineAdd.ItemRef = new ItemRef(dt.Rows[j]["ItemRefFullName"].ToString());
                                    if (InventoryLineAdd.ItemRef.FullName == null)
                                    {
                                        InventoryLineAdd.ItemRef.FullName = null;
                                    }
                                } 
                            }
                            // Line-level source location with a 31-character limit. On Ignore the
                            // full text is stored, just as on Abort.
                            if (dt.Columns.Contains("FromInventorySiteLocationRef") && dt.Rows[j]["FromInventorySiteLocationRef"].ToString() != string.Empty)
                            {
                                // Only a value longer than 31 characters prompts; shorter values
                                // go straight onto the line.
                                if (dt.Rows[j]["FromInventorySiteLocationRef"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result1 = CommonUtilities.ShowMessage("This Inventory Site Ref Full Name (" + dt.Rows[j]["FromInventorySiteLocationRef"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                     "If you press cancel this record will not be added to QuickBooks." +
                                                     "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result1) == "Ignore")
                                        {
                                            // Ignore keeps every character of the over-long
                                            // location.
                                            InventoryLineAdd.FromInventorySiteLocationRef = new FromInventorySiteLocationRef(dt.Rows[j]["FromInventorySiteLocationRef"].ToString());
                                            if (InventoryLineAdd.FromInventorySiteLocationRef.FullName == null)
                                            {
                                                InventoryLineAdd.FromInventorySiteLocationRef.FullName = null;
                                            }
                                        }
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            InventoryLineAdd.FromInventorySiteLocationRef = new FromInventorySiteLocationRef(dt.Rows[j]["FromInventorySiteLocationRef"].ToString());
                                            if (InventoryLineAdd.FromInventorySiteLocationRef.FullName == null)
                                            {
                                                InventoryLineAdd.FromInventorySiteLocationRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        InventoryLineAdd.FromInventorySiteLocationRef = new FromInventorySiteLocationRef(dt.Rows[j]["FromInventorySiteLocationRef"].ToString());
                                        if (InventoryLineAdd.FromInventorySiteLocationRef.FullName == null)
                                        {
                                            InventoryLineAdd.FromInventorySiteLocationRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    InventoryLineAdd.FromInventorySiteLocationRef = new FromInventorySiteLocationRef(dt.Rows[j]["FromInventorySiteLocationRef"].ToString());
                                    if (InventoryLineAdd.FromInventorySiteLocationRef.FullName == null)
                                    {
                                        InventoryLineAdd.FromInventorySiteLocationRef.FullName = null;
                                    }
                                }
                            }
                            // Line-level destination location, following the same 31-character
                            // rule and full-text Ignore as the source location above.
                            if (dt.Columns.Contains("ToInventorySiteLocationRef") && dt.Rows[j]["ToInventorySiteLocationRef"].ToString() != string.Empty)
                            {
                                if (dt.Rows[j]["ToInventorySiteLocationRef"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result1 = CommonUtilities.ShowMessage("This Inventory Site Ref Full Name (" + dt.Rows[j]["ToInventorySiteLocationRef"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                     "If you press cancel this record will not be added to QuickBooks." +
                                                     "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result1) == "Ignore")
                                        {
                                            // As with the source location, Ignore stores the
                                            // destination location in full.
                                            InventoryLineAdd.ToInventorySiteLocationRef = new ToInventorySiteLocationRef(dt.Rows[j]["ToInventorySiteLocationRef"].ToString());
                                            if (InventoryLineAdd.ToInventorySiteLocationRef.FullName == null)
                                            {
                                                InventoryLineAdd.ToInventorySiteLocationRef.FullName = null;
                                            }
                                        }
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            InventoryLineAdd.ToInventorySiteLocationRef = new ToInventorySiteLocationRef(dt.Rows[j]["ToInventorySiteLocationRef"].ToString());
                                            if (InventoryLineAdd.ToInventorySiteLocationRef.FullName == null)
                                            {
                                                InventoryLineAdd.ToInventorySiteLocationRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        InventoryLineAdd.ToInventorySiteLocationRef = new ToInventorySiteLocationRef(dt.Rows[j]["ToInventorySiteLocationRef"].ToString());
                                        if (InventoryLineAdd.ToInventorySiteLocationRef.FullName == null)
                                        {
                                            InventoryLineAdd.ToInventorySiteLocationRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    InventoryLineAdd.ToInventorySiteLocationRef = new ToInventorySiteLocationRef(dt.Rows[j]["ToInventorySiteLocationRef"].ToString());
                                    if (InventoryLineAdd.ToInventorySiteLocationRef.FullName == null)
                                    {
                                        InventoryLineAdd.ToInventorySiteLocationRef.FullName = null;
                                    }
                                }
                            }
                            // The quantity is copied as text, with no numeric check and no length
                            // limit applied here.
                            if (dt.Columns.Contains("QuantityToTransfer") && dt.Rows[j]["QuantityToTransfer"].ToString() != string.Empty)
                            {
                                String str3varQuantity = dt.Rows[j]["QuantityToTransfer"].ToString();
                                InventoryLineAdd.QuantityToTransfer = str3varQuantity;
                            }
                            // Serial numbers may hold 4095 characters without a prompt; Ignore
                            // keeps exactly the first 4095, so a 5000-character value loses 905
                            // characters.
                            if (dt.Columns.Contains("SerialNumber") && dt.Rows[j]["SerialNumber"].ToString() != string.Empty)
                            {
                                if (dt.Rows[j]["SerialNumber"].ToString().Length > 4095)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result1 = CommonUtilities.ShowMessage("This SerialNumber (" + dt.Rows[j]["SerialNumber"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                     "If you press cancel this record will not be added to QuickBooks." +
                                                     "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result1) == "Ignore")
                                        {
                                            // The cut length here equals the limit itself, unlike
                                            // Memo, whose Ignore keeps 4000.
                                            InventoryLineAdd.SerialNumber = dt.Rows[j]["SerialNumber"].ToString().Substring(0, 4095);
                                        }
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            InventoryLineAdd.SerialNumber = dt.Rows[j]["SerialNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        InventoryLineAdd.SerialNumber = dt.Rows[j]["SerialNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    InventoryLineAdd.SerialNumber = dt.Rows[j]["SerialNumber"].ToString();
                                }
                            }
                            // Lot numbers may hold 40 characters without a prompt; Ignore keeps
                            // the first 40, so a 45-character value loses its last 5.
                            if (dt.Columns.Contains("LotNumber") && dt.Rows[j]["LotNumber"].ToString() != string.Empty)
                            {
                                if (dt.Rows[j]["LotNumber"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result1 = CommonUtilities.ShowMessage("This LotNumber (" + dt.Rows[j]["LotNumber"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                     "If you press cancel this record will not be added to QuickBooks." +
                                                     "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result1) == "Ignore")
                                        {
                                            // Safe to cut because this branch needs more than 40
                                            // characters.
                                            InventoryLineAdd.LotNumber = dt.Rows[j]["LotNumber"].ToString().Substring(0, 40);
                                        }
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            InventoryLineAdd.LotNumber = dt.Rows[j]["LotNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        InventoryLineAdd.LotNumber = dt.Rows[j]["LotNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    InventoryLineAdd.LotNumber = dt.Rows[j]["LotNumber"].ToString();
                                }
                            }

                            // The line is attached before the entry is added, so a Cancel at any
                            // field above leaves neither the line nor the entry in the collection.
                            QBEntry.TransferInventoryLineAdd.Add(InventoryLineAdd);
                            // Added once, after its first line; following rows of the group pass
                            // their RefNumber to FindTransferInventoryQBEntry on this collection
                            // and extend this entry.
                            QBEntryCollection.Add(QBEntry);
                        }
                        else
                        {
                            // Continuation row of an existing RefNumber group: any header columns
                            // in this row are not read, and only one new line is built.
                            TransferInventoryLineAdd InventoryLineAdd = new TransferInventoryLineAdd();

                            // Item name check with the same 209-character limit and Ignore
                            // truncation as in the new-entry path.
                            if (dt.Columns.Contains("ItemRefFullName") && dt.Rows[j]["ItemRefFullName"].ToString() != string.Empty)
                            {
                                if (dt.Rows[j]["ItemRefFullName"].ToString().Length > 209)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Answering this prompt affects only the line being built;
                                        // the entry found above is already in the collection.
                                        DialogResult result1 = CommonUtilities.ShowMessage("This Item full name (" + dt.Rows[j]["ItemRefFullName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                     "If you press cancel this record will not be added to QuickBooks." +
                                                     "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            // Cancel here drops only this row's line; the existing
                                            // entry keeps its earlier lines and stays in the
                                            // collection.
                                            continue;
                                        }
                                        else if (Convert.ToString(result1) == "No")
                                        {
                                            // No still abandons everything, including entries
                                            // completed on earlier rows.
                                            return null;
                                        }
                                        else if (Convert.ToString(result1) == "Ignore")
                                        {
                                            InventoryLineAdd.ItemRef = new ItemRef(dt.Rows[j]["ItemRefFullName"].ToString());
                                            if (InventoryLineAdd.ItemRef.FullName == null)
                                            {
                                                InventoryLineAdd.ItemRef.FullName = null;
                                            }
                                            else
                                            {
                                                // Cuts the item name to its first 209 characters,
                                                // replacing the full-length ItemRef built just
                                                // above.
                                                InventoryLineAdd.ItemRef = new ItemRef(dt.Rows[j]["ItemRefFullName"].ToString().Substring(0, 209));
                                            }
                                        }
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            InventoryLineAdd.ItemRef = new ItemRef(dt.Rows[j]["ItemRefFullName"].ToString());
                                            if (InventoryLineAdd.ItemRef.FullName == null)
                                            {
                                                InventoryLineAdd.ItemRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        InventoryLineAdd.ItemRef = new ItemRef(dt.Rows[j]["ItemRefFullName"].ToString());
                                        if (InventoryLineAdd.ItemRef.FullName == null)
                                        {
                                            InventoryLineAdd.ItemRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    InventoryLineAdd.ItemRef = new ItemRef(dt.Rows[j]["ItemRefFullName"].ToString());
                                    if (InventoryLineAdd.ItemRef.FullName == null)
                                    {
                                        InventoryLineAdd.ItemRef.FullName = null;
                                    }
                                }
                            }
                            // Line source location for the continuation row; over 31 characters
                            // prompts, and Ignore stores the full text.
                            if (dt.Columns.Contains("FromInventorySiteLocationRef") && dt.Rows[j]["FromInventorySiteLocationRef"].ToString() != string.Empty)
                            {
                                if (dt.Rows[j]["FromInventorySiteLocationRef"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result1 = CommonUtilities.ShowMessage("This Inventory Site Ref Full Name (" + dt.Rows[j]["FromInventorySiteLocationRef"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                     "If you press cancel this record will not be added to QuickBooks." +
                                                     "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result1) == "Ignore")
                                        {
                                            // Ignore keeps the whole location text, exactly as
                                            // Abort does.
                                            InventoryLineAdd.FromInventorySiteLocationRef = new FromInventorySiteLocationRef(dt.Rows[j]["FromInventorySiteLocationRef"].ToString());
                                            if (InventoryLineAdd.FromInventorySiteLocationRef.FullName == null)
                                            {
                                                InventoryLineAdd.FromInventorySiteLocationRef.FullName = null;
                                            }
                                        }
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            InventoryLineAdd.FromInventorySiteLocationRef = new FromInventorySiteLocationRef(dt.Rows[j]["FromInventorySiteLocationRef"].ToString());
                                            if (InventoryLineAdd.FromInventorySiteLocationRef.FullName == null)
                                            {
                                                InventoryLineAdd.FromInventorySiteLocationRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        InventoryLineAdd.FromInventorySiteLocationRef = new FromInventorySiteLocationRef(dt.Rows[j]["FromInventorySiteLocationRef"].ToString());
                                        if (InventoryLineAdd.FromInventorySiteLocationRef.FullName == null)
                                        {
                                            InventoryLineAdd.FromInventorySiteLocationRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    InventoryLineAdd.FromInventorySiteLocationRef = new FromInventorySiteLocationRef(dt.Rows[j]["FromInventorySiteLocationRef"].ToString());
                                    if (InventoryLineAdd.FromInventorySiteLocationRef.FullName == null)
                                    {
                                        InventoryLineAdd.FromInventorySiteLocationRef.FullName = null;
                                    }
                                }
                            }
                            // Line destination location for the continuation row, with the same
                            // 31-character rule.
                            if (dt.Columns.Contains("ToInventorySiteLocationRef") && dt.Rows[j]["ToInventorySiteLocationRef"].ToString() != string.Empty)
                            {
                                if (dt.Rows[j]["ToInventorySiteLocationRef"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result1 = CommonUtilities.ShowMessage("This Inventory Site Ref Full Name (" + dt.Rows[j]["ToInventorySiteLocationRef"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                     "If you press cancel this record will not be added to QuickBooks." +
                                                     "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result1) == "Ignore")
                                        {
                                            // Ignore stores the full text; no truncation is
                                            // applied.
                                            InventoryLineAdd.ToInventorySiteLocationRef = new ToInventorySiteLocationRef(dt.Rows[j]["ToInventorySiteLocationRef"].ToString());
                                            if (InventoryLineAdd.ToInventorySiteLocationRef.FullName == null)
                                            {
                                                InventoryLineAdd.ToInventorySiteLocationRef.FullName = null;
                                            }
                                        }
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            InventoryLineAdd.ToInventorySiteLocationRef = new ToInventorySiteLocationRef(dt.Rows[j]["ToInventorySiteLocationRef"].ToString());
                                            if (InventoryLineAdd.ToInventorySiteLocationRef.FullName == null)
                                            {
                                                InventoryLineAdd.ToInventorySiteLocationRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        InventoryLineAdd.ToInventorySiteLocationRef = new ToInventorySiteLocationRef(dt.Rows[j]["ToInventorySiteLocationRef"].ToString());
                                        if (InventoryLineAdd.ToInventorySiteLocationRef.FullName == null)
                                        {
                                            InventoryLineAdd.ToInventorySiteLocationRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    InventoryLineAdd.ToInventorySiteLocationRef = new ToInventorySiteLocationRef(dt.Rows[j]["ToInventorySiteLocationRef"].ToString());
                                    if (InventoryLineAdd.ToInventorySiteLocationRef.FullName == null)
                                    {
                                        InventoryLineAdd.ToInventorySiteLocationRef.FullName = null;
                                    }
                                }
                            }
                            // Quantity copied as text, as in the new-entry path, with no numeric
                            // check.
                            if (dt.Columns.Contains("QuantityToTransfer") && dt.Rows[j]["QuantityToTransfer"].ToString() != string.Empty)
                            {
                                String str3varQuantity = dt.Rows[j]["QuantityToTransfer"].ToString();
                                InventoryLineAdd.QuantityToTransfer = str3varQuantity;
                            }
                            // Serial number on the continuation line; Ignore keeps the first 4095
                            // characters.
                            if (dt.Columns.Contains("SerialNumber") && dt.Rows[j]["SerialNumber"].ToString() != string.Empty)
                            {
                                if (dt.Rows[j]["SerialNumber"].ToString().Length > 4095)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result1 = CommonUtilities.ShowMessage("This SerialNumber (" + dt.Rows[j]["SerialNumber"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                     "If you press cancel this record will not be added to QuickBooks." +
                                                     "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result1) == "Ignore")
                                        {
                                            // Safe to cut, since this branch is reached only above
                                            // 4095 characters.
                                            InventoryLineAdd.SerialNumber = dt.Rows[j]["SerialNumber"].ToString().Substring(0, 4095);
                                        }
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            InventoryLineAdd.SerialNumber = dt.Rows[j]["SerialNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        InventoryLineAdd.SerialNumber = dt.Rows[j]["SerialNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    InventoryLineAdd.SerialNumber = dt.Rows[j]["SerialNumber"].ToString();
                                }
                            }
                            // Lot number on the continuation line; Ignore keeps the first 40
                            // characters.
                            if (dt.Columns.Contains("LotNumber") && dt.Rows[j]["LotNumber"].ToString() != string.Empty)
                            {
                                if (dt.Rows[j]["LotNumber"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result1 = CommonUtilities.ShowMessage("This LotNumber (" + dt.Rows[j]["LotNumber"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                     "If you press cancel this record will not be added to QuickBooks." +
                                                     "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result1) == "Ignore")
                                        {
                                            // Safe to cut, since this branch is reached only above
                                            // 40 characters.
                                            InventoryLineAdd.LotNumber = dt.Rows[j]["LotNumber"].ToString().Substring(0, 40);
                                        }
                                        if (Convert.ToString(result1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            InventoryLineAdd.LotNumber = dt.Rows[j]["LotNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        InventoryLineAdd.LotNumber = dt.Rows[j]["LotNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    InventoryLineAdd.LotNumber = dt.Rows[j]["LotNumber"].ToString();
                                }
                            }
                            // Adds the line to the entry that is already in the collection, so the
                            // entry is not added a second time.
                            QBEntry.TransferInventoryLineAdd.Add(InventoryLineAdd);
                        }
                    }
                    else
                    {
                        // Ungrouped mode: every row that is not entirely null becomes its own
                        // entry with exactly one line.
                        TransferInventoryQBEntry QBEntry = new TransferInventoryQBEntry();
                        DateTime transactionDate = new DateTime();
                        String strTxnDate = string.Empty;
                        // Same date handling as the grouped path: current-culture parse first,
                        // then the day-first pattern, then a prompt.
                        if (dt.Columns.Contains("TxnDate"))
                        {
                            if ((dt.Rows[j]["TxnDate"].ToString() != "<None>") && (dt.Rows[j]["TxnDate"].ToString() != string.Empty))
                            {
                                strTxnDate = dt.Rows[j]["TxnDate"].ToString();
                                // Text the current culture accepts is stored as yyyy-MM-dd by the
                                // else branch below.
                                if (!DateTime.TryParse(strTxnDate, out transactionDate))
                                {
                                    //Try to parse strTxndate to dd/MM/yyyy
                                    DateTime resultDate = new DateTime();
                                    bool isSuccess = false;
                                    try
                                    {
                                        // Day-first fallback read with the invariant culture; any
                                        // other layout throws and is caught as a failed parse.
                                        resultDate = DateTime.ParseExact(strTxnDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        isSuccess = true;
                                    }
                                    catch { isSuccess = false; }
                                    if (isSuccess == false)
                                    {
                                        // The prompt appears only until some answer of Abort in
                                        // this call sets isIgnoreAll.
                                        if (!isIgnoreAll)
                                        {
                                            // Cancel skips this row, No returns null for the whole
                                            // import, Ignore stores the raw text, and Abort stores
                                            // it and stops later prompts; any other result leaves
                                            // TxnDate unset.
                                            DialogResult result1 = CommonUtilities.ShowMessage("This TxnDate (" + strTxnDate + ") is not valid for this mapping." +
                                                        "If you press cancel this record will not be added to QuickBooks." +
                                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result1) == "Cancel")
                                            {
                                                // The entry for this row is created but never added,
                                                // so the row leaves nothing in the collection.
                                                continue;
                                            }
                                            else if (Convert.ToString(result1) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result1) == "Ignore")
                                            {
                                                QBEntry.TxnDate = strTxnDate;                                               
                                            }
                                            if (Convert.ToString(result1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                QBEntry.TxnDate = strTxnDate;
                                            }
                                        }
                                        else
                                        {
                                            // Silent path after an earlier Abort: the raw date
                                            // text is stored.
                                            QBEntry.TxnDate = strTxnDate;
                                        }
                                    }
                                    else
                                    {
                                        transactionDate = resultDate;
                                        // The day-first parse worked, so the date is stored in
                                        // year-month-day order.
                                        QBEntry.TxnDate = resultDate.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    transactionDate = Convert.ToDateTime(strTxnDate);
                                    // The current-culture parse succeeded; the stored form keeps
                                    // only the date part.
                                    QBEntry.TxnDate = DateTime.Parse(strTxnDate).ToString("yyyy-MM-dd");
                                }
                            }
                        }
                        if (dt.Columns.Contains("RefNumber") && dt.Rows[j]["RefNumber"].ToString() != string.Empty)
                        {
                           
                            if (dt.Rows[j]["RefNumber"].ToString().Length > 11)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Ref Number (" + dt.Rows[j]["RefNumber"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        QBEntry.RefNumber = dt.Rows[j]["RefNumber"].ToString().Substring(0, 11);
                                    }
                                    if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        QBEntry.RefNumber = dt.Rows[j]["RefNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    QBEntry.RefNumber = dt.Rows[j]["RefNumber"].ToString();
                                }
                            }
                            else
                            {
                                QBEntry.RefNumber = dt.Rows[j]["RefNumber"].ToString();
                            }
                        }
                        
                        // Memo with the same limits as the grouped path: more than 4095 characters
                        // prompts, and Ignore keeps the first 4000.
                        if (dt.Columns.Contains("Memo") && dt.Rows[j]["Memo"].ToString() != string.Empty)
                        {
                            if (dt.Rows[j]["Memo"].ToString().Length > 4095)
                            {
                                if (!isIgnoreAll)
                                {
                                    // The whole memo is shown in the prompt text, however long it
                                    // is.
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Memo ( " + dt.Rows[j]["Memo"].ToString() + " ) is exceeded maximum length of quickbooks ." +
                                                            "If you press cancel this record will not be added to QuickBooks." +
                                                            "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        // Cancel drops the row; the entry is not added to the
                                        // collection.
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        // Keeps 4000 characters, fewer than the 4095 that pass
                                        // without a prompt.
                                        string fav = dt.Rows[j]["Memo"].ToString().Substring(0, 4000);
                                        QBEntry.Memo = fav;
                                    }
                                    if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string fav = dt.Rows[j]["Memo"].ToString();
                                        QBEntry.Memo = fav;
                                    }
                                }
                                else
                                {
                                    string fav = dt.Rows[j]["Memo"].ToString();
                                    QBEntry.Memo = fav;
                                }
                            }
                            else
                            {
                                string fav = dt.Rows[j]["Memo"].ToString();
                                QBEntry.Memo = fav;
                            }
                        }
                        // Source site on the entry header, 31-character limit; Ignore truncates to
                        // 31 when the reference's FullName is non-null.
                        if (dt.Columns.Contains("FromInventorySiteRefFullName") && dt.Rows[j]["FromInventorySiteRefFullName"].ToString() != string.Empty)
                        {
                            // For a 40-character site name, Ignore gives 31 characters, while
                            // Abort or the silent path gives all 40.
                            if (dt.Rows[j]["FromInventorySiteRefFullName"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Item full name (" + dt.Rows[j]["FromInventorySiteRefFullName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        QBEntry.FromInventorySiteRef = new FromInventorySiteRef(dt.Rows[j]["FromInventorySiteRefFullName"].ToString());
                                        if (QBEntry.FromInventorySiteRef.FullName == null)
                                        {
                                            QBEntry.FromInventorySiteRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Rebuilds the reference from the first 31 characters,
                                            // replacing the one built from the full text.
                                            QBEntry.FromInventorySiteRef = new FromInventorySiteRef(dt.Rows[j]["FromInventorySiteRefFullName"].ToString().Substring(0, 31));
                                        }
                                    }
                                    if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        QBEntry.FromInventorySiteRef = new FromInventorySiteRef(dt.Rows[j]["FromInventorySiteRefFullName"].ToString());
                                        if (QBEntry.FromInventorySiteRef.FullName == null)
                                        {
                                            QBEntry.FromInventorySiteRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    QBEntry.FromInventorySiteRef = new FromInventorySiteRef(dt.Rows[j]["FromInventorySiteRefFullName"].ToString());
                                    if (QBEntry.FromInventorySiteRef.FullName == null)
                                    {
                                        QBEntry.FromInventorySiteRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                QBEntry.FromInventorySiteRef = new FromInventorySiteRef(dt.Rows[j]["FromInventorySiteRefFullName"].ToString());
                                if (QBEntry.FromInventorySiteRef.FullName == null)
                                {
                                    QBEntry.FromInventorySiteRef.FullName = null;
                                }
                            }
                        }
                        // Destination site on the entry header, handled exactly like the source
                        // site above.
                        if (dt.Columns.Contains("ToInventorySiteRefFullName") && dt.Rows[j]["ToInventorySiteRefFullName"].ToString() != string.Empty)
                        {
                            if (dt.Rows[j]["ToInventorySiteRefFullName"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Item full name (" + dt.Rows[j]["ToInventorySiteRefFullName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        QBEntry.ToInventorySiteRef = new ToInventorySiteRef(dt.Rows[j]["ToInventorySiteRefFullName"].ToString());
                                        if (QBEntry.ToInventorySiteRef.FullName == null)
                                        {
                                            QBEntry.ToInventorySiteRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Rebuilds the destination reference from the first 31
                                            // characters.
                                            QBEntry.ToInventorySiteRef = new ToInventorySiteRef(dt.Rows[j]["ToInventorySiteRefFullName"].ToString().Substring(0, 31));
                                        }
                                    }
                                    if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        QBEntry.ToInventorySiteRef = new ToInventorySiteRef(dt.Rows[j]["ToInventorySiteRefFullName"].ToString());
                                        if (QBEntry.ToInventorySiteRef.FullName == null)
                                        {
                                            QBEntry.ToInventorySiteRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    QBEntry.ToInventorySiteRef = new ToInventorySiteRef(dt.Rows[j]["ToInventorySiteRefFullName"].ToString());
                                    if (QBEntry.ToInventorySiteRef.FullName == null)
                                    {
                                        QBEntry.ToInventorySiteRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                QBEntry.ToInventorySiteRef = new ToInventorySiteRef(dt.Rows[j]["ToInventorySiteRefFullName"].ToString());
                                if (QBEntry.ToInventorySiteRef.FullName == null)
                                {
                                    QBEntry.ToInventorySiteRef.FullName = null;
                                }
                            }
                        }

                        // Header site location; over 31 characters prompts, and Ignore keeps the
                        // full text as Abort does.
                        if (dt.Columns.Contains("InventorySiteLocationRef") && dt.Rows[j]["InventorySiteLocationRef"].ToString() != string.Empty)
                        {
                            if (dt.Rows[j]["InventorySiteLocationRef"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Inventory Site Ref Full Name (" + dt.Rows[j]["InventorySiteLocationRef"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        // Ignore stores the location without cutting it.
                                        QBEntry.InventorySiteLocationRef = new InventorySiteLocationRef(dt.Rows[j]["InventorySiteLocationRef"].ToString());
                                        if (QBEntry.InventorySiteLocationRef.FullName == null)
                                        {
                                            QBEntry.InventorySiteLocationRef.FullName = null;
                                        }
                                    }
                                    if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        QBEntry.InventorySiteLocationRef = new InventorySiteLocationRef(dt.Rows[j]["InventorySiteLocationRef"].ToString());
                                        if (QBEntry.InventorySiteLocationRef.FullName == null)
                                        {
                                            QBEntry.InventorySiteLocationRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    QBEntry.InventorySiteLocationRef = new InventorySiteLocationRef(dt.Rows[j]["InventorySiteLocationRef"].ToString());
                                    if (QBEntry.InventorySiteLocationRef.FullName == null)
                                    {
                                        QBEntry.InventorySiteLocationRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                // Locations of 31 characters or fewer are stored unchanged.
                                QBEntry.InventorySiteLocationRef = new InventorySiteLocationRef(dt.Rows[j]["InventorySiteLocationRef"].ToString());
                                if (QBEntry.InventorySiteLocationRef.FullName == null)
                                {
                                    QBEntry.InventorySiteLocationRef.FullName = null;
                                }
                            }
                        }
                        // Like the grouped branch, this branch reads the site-location columns
                        // for the line.
                        TransferInventoryLineAdd InventoryLineAdd = new TransferInventoryLineAdd();

                        // Item on the single line of this entry; 209-character limit, with Ignore
                        // truncation when FullName is non-null.
                        if (dt.Columns.Contains("ItemRefFullName") && dt.Rows[j]["ItemRefFullName"].ToString() != string.Empty)
                        {
                            if (dt.Rows[j]["ItemRefFullName"].ToString().Length > 209)
                            {
                                if (!isIgnoreAll)
                                {
                                    // Cancel on this prompt drops the whole row, since its entry
                                    // has not been added yet.
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Item full name (" + dt.Rows[j]["ItemRefFullName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        InventoryLineAdd.ItemRef = new ItemRef(dt.Rows[j]["ItemRefFullName"].ToString());
                                        if (InventoryLineAdd.ItemRef.FullName == null)
                                        {
                                            InventoryLineAdd.ItemRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Cuts the item name to its first 209 characters.
                                            InventoryLineAdd.ItemRef = new ItemRef(dt.Rows[j]["ItemRefFullName"].ToString().Substring(0, 209));
                                        }
                                    }
                                    if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        InventoryLineAdd.ItemRef = new ItemRef(dt.Rows[j]["ItemRefFullName"].ToString());
                                        if (InventoryLineAdd.ItemRef.FullName == null)
                                        {
                                            InventoryLineAdd.ItemRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    InventoryLineAdd.ItemRef = new ItemRef(dt.Rows[j]["ItemRefFullName"].ToString());
                                    if (InventoryLineAdd.ItemRef.FullName == null)
                                    {
                                        InventoryLineAdd.ItemRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                InventoryLineAdd.ItemRef = new ItemRef(dt.Rows[j]["ItemRefFullName"].ToString());
                                if (InventoryLineAdd.ItemRef.FullName == null)
                                {
                                    InventoryLineAdd.ItemRef.FullName = null;
                                }
                            } 
                        }
                        // Line source location in ungrouped mode. The reference is stored without
                        // the FullName null check used in the grouped paths, and on Ignore the
                        // full text is kept, as on Abort.
                        if (dt.Columns.Contains("FromInventorySiteLocationRef") && dt.Rows[j]["FromInventorySiteLocationRef"].ToString() != string.Empty)
                        {
                            if (dt.Rows[j]["FromInventorySiteLocationRef"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Inventory Site Ref Full Name (" + dt.Rows[j]["FromInventorySiteLocationRef"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        // Ignore keeps the location in full.
                                        InventoryLineAdd.FromInventorySiteLocationRef = new FromInventorySiteLocationRef(dt.Rows[j]["FromInventorySiteLocationRef"].ToString());
                                    }
                                    if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        InventoryLineAdd.FromInventorySiteLocationRef = new FromInventorySiteLocationRef(dt.Rows[j]["FromInventorySiteLocationRef"].ToString());
                                    }
                                }
                                else
                                {
                                    InventoryLineAdd.FromInventorySiteLocationRef = new FromInventorySiteLocationRef(dt.Rows[j]["FromInventorySiteLocationRef"].ToString());
                                }
                            }
                            else
                            {
                                InventoryLineAdd.FromInventorySiteLocationRef = new FromInventorySiteLocationRef(dt.Rows[j]["FromInventorySiteLocationRef"].ToString());
                            }
                        }
                        // Line destination location in ungrouped mode, with the same 31-character
                        // rule and full-text Ignore.
                        if (dt.Columns.Contains("ToInventorySiteLocationRef") && dt.Rows[j]["ToInventorySiteLocationRef"].ToString() != string.Empty)
                        {
                            if (dt.Rows[j]["ToInventorySiteLocationRef"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Inventory Site Ref Full Name (" + dt.Rows[j]["ToInventorySiteLocationRef"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        // Ignore keeps the destination location in full.
                                        InventoryLineAdd.ToInventorySiteLocationRef = new ToInventorySiteLocationRef(dt.Rows[j]["ToInventorySiteLocationRef"].ToString());
                                    }
                                    if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        InventoryLineAdd.ToInventorySiteLocationRef = new ToInventorySiteLocationRef(dt.Rows[j]["ToInventorySiteLocationRef"].ToString());
                                    }
                                }
                                else
                                {
                                    InventoryLineAdd.ToInventorySiteLocationRef = new ToInventorySiteLocationRef(dt.Rows[j]["ToInventorySiteLocationRef"].ToString());
                                }
                            }
                            else
                            {
                                InventoryLineAdd.ToInventorySiteLocationRef = new ToInventorySiteLocationRef(dt.Rows[j]["ToInventorySiteLocationRef"].ToString());
                            }
                        }
                        // Quantity copied as text with no numeric check.
                        if (dt.Columns.Contains("QuantityToTransfer") && dt.Rows[j]["QuantityToTransfer"].ToString() != string.Empty)
                        {
                            String str3varQuantity = dt.Rows[j]["QuantityToTransfer"].ToString();
                            InventoryLineAdd.QuantityToTransfer = str3varQuantity;
                        }
                        // Serial number on the ungrouped line; Ignore keeps exactly the first 4095
                        // characters.
                        if (dt.Columns.Contains("SerialNumber") && dt.Rows[j]["SerialNumber"].ToString() != string.Empty)
                        {
                            if (dt.Rows[j]["SerialNumber"].ToString().Length > 4095)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This SerialNumber (" + dt.Rows[j]["SerialNumber"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        // Safe to cut, since the value is longer than 4095
                                        // characters here.
                                        InventoryLineAdd.SerialNumber = dt.Rows[j]["SerialNumber"].ToString().Substring(0, 4095);
                                    }
                                    if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        InventoryLineAdd.SerialNumber = dt.Rows[j]["SerialNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    InventoryLineAdd.SerialNumber = dt.Rows[j]["SerialNumber"].ToString();
                                }
                            }
                            else
                            {
                                InventoryLineAdd.SerialNumber = dt.Rows[j]["SerialNumber"].ToString();
                            }
                        }
                        // Lot number on the ungrouped line; Ignore keeps the first 40 characters.
                        if (dt.Columns.Contains("LotNumber") && dt.Rows[j]["LotNumber"].ToString() != string.Empty)
                        {
                            if (dt.Rows[j]["LotNumber"].ToString().Length > 40)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This LotNumber (" + dt.Rows[j]["LotNumber"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        // Safe to cut, since the value is longer than 40
                                        // characters here.
                                        InventoryLineAdd.LotNumber = dt.Rows[j]["LotNumber"].ToString().Substring(0, 40);
                                    }
                                    if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        InventoryLineAdd.LotNumber = dt.Rows[j]["LotNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    InventoryLineAdd.LotNumber = dt.Rows[j]["LotNumber"].ToString();
                                }
                            }
                            else
                            {
                                InventoryLineAdd.LotNumber = dt.Rows[j]["LotNumber"].ToString();
                            }
                        }
                        // The line and then the entry are added together at the very end, so a
                        // Cancel anywhere above leaves nothing of this row in the collection.
                        QBEntry.TransferInventoryLineAdd.Add(InventoryLineAdd);
                        // Each row adds its own entry here; this path never calls
                        // FindTransferInventoryQBEntry.
                        QBEntryCollection.Add(QBEntry);
                    }
                }
                else
                {
                    // Cancellation during the first pass returns null without running the
                    // item-checking pass.
                    return null;
                }
            }
            // Second pass: for each row, every level of the colon-separated item name is queried,
            // and levels that the query reports with an error or warning are added. It covers all
            // rows, including rows dropped by Cancel in the first pass; rows with no item text are
            // passed over.
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                if (!bgWorker.CancellationPending)
                {
                    Thread.Sleep(100);
                    try
                    {
                        // Progress starts again from the first row, so with 4 rows the bar runs
                        // 25, 50, 75, 100 a second time.
                        bgWorker.ReportProgress((m * 100) / dt.Rows.Count);
                    }
                    catch (Exception ex)
                    {
                    }
                    m++;
                    // When the shared SkipListFlag is set, no queries or adds are made and this
                    // pass only reports progress.
                    if (!CommonUtilities.GetInstance().SkipListFlag)
                    {
                        // An all-null row gives empty text for this cell, so it is passed over
                        // here like a row without an item.
                        if (dt.Columns.Contains("ItemRefFullName") && dt.Rows[j]["ItemRefFullName"].ToString() != string.Empty)
                        {
                            string Name = dt.Rows[j]["ItemRefFullName"].ToString();
                            // Fifteen fixed slots are used for a name without colons: only slot 0
                            // is filled, and the null slots are passed over below. A name with
                            // colons is replaced by Split's array, sized to its own number of
                            // parts.
                            string[] splName = new string[15];
                            if (Name.Contains(":"))
                            {
                                splName = Name.Split(':');
                            }
                            else
                            {
                                splName[0] = dt.Rows[j]["ItemRefFullName"].ToString();
                            }
                            // Walks the name from the top level down: for A:B:C it handles A, then
                            // A:B, then A:B:C, so a parent level is queried, and added if reported
                            // missing, before any child that names it as parent.
                            for (int m1 = 0; m1 < splName.Length; m1++)
                            {
                                // iLoop is shared by the query join and the ParentRef join below
                                // and is reset by each of those loops.
                                int iLoop = 0;
                                // Empty parts, such as the middle of A::B, are skipped, so no
                                // query or add is built for them.
                                if (splName[m1] != null && splName[m1] != string.Empty)
                                {
                                    // Builds a fresh qbXML ItemQueryRq for this one level.
                                    XmlDocument doc = new XmlDocument();
                                    doc.AppendChild(doc.CreateXmlDeclaration("1.0", null, null));
                                    // The qbxml processing instruction carries the version held in
                                    // CommonUtilities.SuportedVersion, the same one used for every
                                    // request in this pass.
                                    doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                    XmlElement outer = doc.CreateElement("QBXML");
                                    doc.AppendChild(outer);
                                    XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
                                    outer.AppendChild(inner);
                                    // stopOnError on the message set; each document here holds a
                                    // single request, tagged requestID 1.
                                    inner.SetAttribute("onError", "stopOnError");
                                    XmlElement ItemQueryRq = doc.CreateElement("ItemQueryRq");
                                    inner.AppendChild(ItemQueryRq);
                                    ItemQueryRq.SetAttribute("requestID", "1");

                                    // Deeper levels join parts 0 through m1 after trimming, each
                                    // followed by a colon, so for A:B:C at m1 = 2 the query
                                    // FullName is A:B:C: with a trailing colon. Blank parts are
                                    // left out of the join.
                                    if (m1 > 0)
                                    {
                                        if (splName[m1] != null && splName[m1] != string.Empty)
                                        {
                                            XmlElement FullName = doc.CreateElement("FullName");
                                            for (iLoop = 0; iLoop <= m1; iLoop++)
                                            {
                                                if (splName[iLoop].Trim() != string.Empty)
                                                {
                                                    FullName.InnerText = FullName.InnerText + splName[iLoop].Trim() + ":";
                                                }
                                            }
                                            // If every joined part was blank, no FullName is
                                            // attached and the query is sent without a name
                                            // filter.
                                            if (FullName.InnerText != string.Empty)
                                            {
                                                ItemQueryRq.AppendChild(FullName);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        XmlElement FullName = doc.CreateElement("FullName");
                                        // The top level is sent as it appears in the cell, without
                                        // trimming, unlike the deeper levels.
                                        FullName.InnerText = splName[m1];
                                        ItemQueryRq.AppendChild(FullName);
                                    }
                                    // numberOfInventories holds the raw response text rather than
                                    // a count; it stays empty if the request throws.
                                    String getInventoryinXML = doc.OuterXml;
                                    String numberOfInventories = string.Empty;

                                    try
                                    {
                                        // Desktop mode ends the current session and begins a new
                                        // one on QBFileName before every query, storing the new
                                        // ticket in CommonUtilities. Other modes send the query
                                        // with ticketvalue instead.
                                        if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                        {
                                            CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                            // qbFileOpenDoNotCare asks QuickBooks to open the file
                                            // in whatever mode is available.
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                            numberOfInventories = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, getInventoryinXML);
                                        }
                                        else
                                        {
                                            // Non-desktop query; the add requests below still use
                                            // QBSessionTicket in every mode.
                                            numberOfInventories = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, getInventoryinXML);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Request failures are only logged. The response then
                                        // stays empty, the add step is skipped, and the loop moves
                                        // on to the next level.
                                        CommonUtilities.WriteErrorLog(ex.Message);
                                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                                    }
                                    finally
                                    {
                                        // Runs even after a failed request, but only a non-empty
                                        // response is parsed. If the text is not well-formed XML,
                                        // LoadXml throws here outside any catch and the exception
                                        // leaves this method.
                                        if (numberOfInventories != string.Empty)
                                        {
                                            XmlDocument outputXMLDocOfInventories = new XmlDocument();
                                            outputXMLDocOfInventories.LoadXml(numberOfInventories);
                                            string statusSeverity = string.Empty;

                                            // If several ItemQueryRs nodes come back, only the
                                            // last one's status counts; with none, statusSeverity
                                            // stays empty and no item is added.
                                            foreach (XmlNode eachNode in outputXMLDocOfInventories.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                                            {
                                                statusSeverity = eachNode.Attributes["statusSeverity"].Value.ToString();

                                            }
                                            // The response document is emptied once its status has
                                            // been read.
                                            outputXMLDocOfInventories.RemoveAll();
                                            // An Error or Warn status is taken to mean this level
                                            // does not exist, and an add request is built
                                            // according to defaultSettings.Type. Any other Type
                                            // value adds nothing.
                                            if (statusSeverity == "Error" || statusSeverity == "Warn")
                                            {
                                                // NonInventoryPart: this level's own text becomes
                                                // Name, and its ancestors become ParentRef.
                                                if (defaultSettings.Type == "NonInventoryPart")
                                                {
                                                    // A separate qbXML document is built for the add,
                                                    // with the same declaration, version and stopOnError
                                                    // setting as the query.
                                                    XmlDocument itemdoc1 = new XmlDocument();
                                                    itemdoc1.AppendChild(itemdoc1.CreateXmlDeclaration("1.0", null, null));
                                                    itemdoc1.AppendChild(itemdoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                                    XmlElement itemouter1 = itemdoc1.CreateElement("QBXML");
                                                    itemdoc1.AppendChild(itemouter1);
                                                    XmlElement iteminner1 = itemdoc1.CreateElement("QBXMLMsgsRq");
                                                    itemouter1.AppendChild(iteminner1);
                                                    iteminner1.SetAttribute("onError", "stopOnError");
                                                    XmlElement ItemNonInventoryAddRq = itemdoc1.CreateElement("ItemNonInventoryAddRq");
                                                    iteminner1.AppendChild(ItemNonInventoryAddRq);
                                                    ItemNonInventoryAddRq.SetAttribute("requestID", "1");
                                                    XmlElement ItemNonInventoryAdd = itemdoc1.CreateElement("ItemNonInventoryAdd");
                                                    ItemNonInventoryAddRq.AppendChild(ItemNonInventoryAdd);
                                                    XmlElement itmname1 = itemdoc1.CreateElement("Name");
                                                    // Name is only the part at this level, untrimmed;
                                                    // the path above it goes into ParentRef.
                                                    itmname1.InnerText = splName[m1];
                                                    ItemNonInventoryAdd.AppendChild(itmname1);

                                                    // At m1 = 0 no ParentRef is written, so the top
                                                    // level is added without a parent.
                                                    if (m1 > 0)
                                                    {
                                                        if (splName[m1] != null && splName[m1] != string.Empty)
                                                        {
                                                            XmlElement FullName = itemdoc1.CreateElement("FullName");
                                                            // ParentRef joins only parts 0 through m1 - 1, each
                                                            // followed by a colon, so for A:B:C at m1 = 2 the
                                                            // new item is Name C under ParentRef A:B:.
                                                            for (iLoop = 0; iLoop <= m1 - 1; iLoop++)
                                                            {
                                                                if (splName[iLoop].Trim() != string.Empty)
                                                                {
                                                                    FullName.InnerText = FullName.InnerText + splName[iLoop].Trim() + ":";
                                                                }
                                                            }

                                                            if (FullName.InnerText != string.Empty)
                                                            {
                                                                // ParentRef is attached only when at least one
                                                                // ancestor part had text after trimming.
                                                                XmlElement ParentRef = itemdoc1.CreateElement("ParentRef");
                                                                ItemNonInventoryAdd.AppendChild(ParentRef);
                                                                ParentRef.AppendChild(FullName);
                                                            }
                                                        }
                                                    }
                                                    // The tax code is sent only when it has 1 to 3
                                                    // characters; an empty or longer code is left off.
                                                    if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                                    {
                                                        XmlElement Taxcode = itemdoc1.CreateElement("SalesTaxCodeRef");
                                                        ItemNonInventoryAdd.AppendChild(Taxcode);
                                                        XmlElement Fullname1 = itemdoc1.CreateElement("FullName");
                                                        Fullname1.InnerText = defaultSettings.TaxCode;
                                                        Taxcode.AppendChild(Fullname1);
                                                    }
                                                    // SalesOrPurchase is attached only when at least one
                                                    // of Desc, Price or AccountRef went into it;
                                                    // otherwise the item is added without that block.
                                                    XmlElement SalesOrPurchase = itemdoc1.CreateElement("SalesOrPurchase");
                                                    bool isAppend = false;
                                                    // Description and CustomPrice come from the same row
                                                    // whose item is being checked.
                                                    if (dt.Columns.Contains("Description") && dt.Rows[j]["Description"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Desc = itemdoc1.CreateElement("Desc");
                                                        Desc.InnerText = dt.Rows[j]["Description"].ToString();
                                                        SalesOrPurchase.AppendChild(Desc);
                                                        isAppend = true;
                                                    }
                                                    // Price is the CustomPrice cell copied as text, with
                                                    // no numeric check.
                                                    if (dt.Columns.Contains("CustomPrice") && dt.Rows[j]["CustomPrice"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Price = itemdoc1.CreateElement("Price");
                                                        Price.InnerText = dt.Rows[j]["CustomPrice"].ToString();
                                                        SalesOrPurchase.AppendChild(Price);
                                                        isAppend = true;
                                                    }
                                                    // The income account from the settings becomes the
                                                    // AccountRef inside SalesOrPurchase.
                                                    if (defaultSettings.IncomeAccount != string.Empty)
                                                    {
                                                        XmlElement AccRef = itemdoc1.CreateElement("AccountRef");
                                                        SalesOrPurchase.AppendChild(AccRef);
                                                        XmlElement Fullname1 = itemdoc1.CreateElement("FullName");
                                                        Fullname1.InnerText = defaultSettings.IncomeAccount;
                                                        AccRef.AppendChild(Fullname1);
                                                        isAppend = true;
                                                    }
                                                    if (isAppend)
                                                    {
                                                        ItemNonInventoryAdd.AppendChild(SalesOrPurchase);
                                                    }
                                                    string querypurchase = itemdoc1.OuterXml;
                                                    string resXMLNonInventory = string.Empty;
                                                    try
                                                    {
                                                        // The add is sent with QBSessionTicket whichever
                                                        // mode is active.
                                                        resXMLNonInventory = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, querypurchase);
                                                        XmlDocument NonInventoryAdderrorDoc = new XmlDocument();
                                                        NonInventoryAdderrorDoc.LoadXml(resXMLNonInventory);
                                                        string statSeverity = string.Empty;
                                                        string statlistname = string.Empty;
                                                        // Status and message come from the last
                                                        // ItemNonInventoryAddRs node. A missing attribute
                                                        // throws and lands in the catch below.
                                                        foreach (XmlNode childNode in NonInventoryAdderrorDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemNonInventoryAddRs"))
                                                        {
                                                            statSeverity = childNode.Attributes["statusSeverity"].Value.ToString();
                                                            statlistname = childNode.Attributes["statusMessage"].Value.ToString();
                                                        }
                                                        NonInventoryAdderrorDoc.RemoveAll();
                                                        // On Error or Warn, the message is shown in an
                                                        // ErrorSummary through ShowDialog, which blocks
                                                        // until it is closed, and then logged; the pass then
                                                        // continues with the next level.
                                                        if (statSeverity == "Error" || statSeverity == "Warn")
                                                        {
                                                            ErrorSummary duplicateEntry = new ErrorSummary(statlistname);
                                                            duplicateEntry.ShowDialog();
                                                            CommonUtilities.WriteErrorLog(statlistname);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // Failures in sending or parsing the add are logged,
                                                        // and the loop carries on.
                                                        CommonUtilities.WriteErrorLog(ex.Message);
                                                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                    }
                                                }
                                                else if (defaultSettings.Type == "Service")
                                                {
                                                    // Service: same request shape as the non-inventory
                                                    // branch, with Name, ParentRef, a short tax code and
                                                    // an optional SalesOrPurchase block.
                                                    XmlDocument itemdoc1 = new XmlDocument();
                                                    itemdoc1.AppendChild(itemdoc1.CreateXmlDeclaration("1.0", null, null));
                                                    itemdoc1.AppendChild(itemdoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                                    XmlElement itemouter1 = itemdoc1.CreateElement("QBXML");
                                                    itemdoc1.AppendChild(itemouter1);
                                                    XmlElement iteminner1 = itemdoc1.CreateElement("QBXMLMsgsRq");
                                                    itemouter1.AppendChild(iteminner1);
                                                    iteminner1.SetAttribute("onError", "stopOnError");
                                                    XmlElement ItemServiceAddRq = itemdoc1.CreateElement("ItemServiceAddRq");
                                                    iteminner1.AppendChild(ItemServiceAddRq);
                                                    ItemServiceAddRq.SetAttribute("requestID", "1");
                                                    XmlElement ItemServiceAdd = itemdoc1.CreateElement("ItemServiceAdd");
                                                    ItemServiceAddRq.AppendChild(ItemServiceAdd);
                                                    XmlElement itmname1 = itemdoc1.CreateElement("Name");
                                                    itmname1.InnerText = splName[m1];
                                                    ItemServiceAdd.AppendChild(itmname1);

                                                    // As above, ParentRef holds the trimmed ancestor
                                                    // parts, each followed by a colon, and is left out
                                                    // for the top level.
                                                    if (m1 > 0)
                                                    {
                                                        if (splName[m1] != null && splName[m1] != string.Empty)
                                                        {
                                                            XmlElement FullName = itemdoc1.CreateElement("FullName");
                                                            for (iLoop = 0; iLoop <= m1 - 1; iLoop++)
                                                            {
                                                                if (splName[iLoop].Trim() != string.Empty)
                                                                {
                                                                    FullName.InnerText = FullName.InnerText + splName[iLoop].Trim() + ":";
                                                                }
                                                            }

                                                            if (FullName.InnerText != string.Empty)
                                                            {
                                                                XmlElement ParentRef = itemdoc1.CreateElement("ParentRef");
                                                                ItemServiceAdd.AppendChild(ParentRef);
                                                                ParentRef.AppendChild(FullName);
                                                            }
                                                        }
                                                    }
                                                    // The same 1-to-3-character rule decides whether the
                                                    // tax code is sent.
                                                    if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                                    {
                                                        XmlElement Taxcode = itemdoc1.CreateElement("SalesTaxCodeRef");
                                                        ItemServiceAdd.AppendChild(Taxcode);
                                                        XmlElement Fullname1 = itemdoc1.CreateElement("FullName");
                                                        Fullname1.InnerText = defaultSettings.TaxCode;
                                                        Taxcode.AppendChild(Fullname1);
                                                    }

                                                    // Again, SalesOrPurchase is attached only when Desc,
                                                    // Price or AccountRef was added to it.
                                                    XmlElement SalesOrPurchase = itemdoc1.CreateElement("SalesOrPurchase");
                                                    bool isAppend = false;
                                                    if (dt.Columns.Contains("Description") && dt.Rows[j]["Description"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Desc = itemdoc1.CreateElement("Desc");
                                                        Desc.InnerText = dt.Rows[j]["Description"].ToString();
                                                        SalesOrPurchase.AppendChild(Desc);
                                                        isAppend = true;
                                                    }
                                                    if (dt.Columns.Contains("CustomPrice") && dt.Rows[j]["CustomPrice"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Price = itemdoc1.CreateElement("Price");
                                                        Price.InnerText = dt.Rows[j]["CustomPrice"].ToString();
                                                        SalesOrPurchase.AppendChild(Price);
                                                        isAppend = true;
                                                    }
                                                    if (defaultSettings.IncomeAccount != string.Empty)
                                                    {
                                                        XmlElement AccRef = itemdoc1.CreateElement("AccountRef");
                                                        SalesOrPurchase.AppendChild(AccRef);
                                                        XmlElement Fullname1 = itemdoc1.CreateElement("FullName");
                                                        Fullname1.InnerText = defaultSettings.IncomeAccount;
                                                        AccRef.AppendChild(Fullname1);
                                                        isAppend = true;
                                                    }
                                                    if (isAppend)
                                                    {
                                                        ItemServiceAdd.AppendChild(SalesOrPurchase);
                                                    }
                                                    string querypurchase = itemdoc1.OuterXml;
                                                    string resXMLServiceitem = string.Empty;
                                                    try
                                                    {
                                                        // Sent with QBSessionTicket; the last
                                                        // ItemServiceAddRs node decides whether the error
                                                        // summary is shown and logged.
                                                        resXMLServiceitem = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, querypurchase);
                                                        XmlDocument ServiceadderrorDoc = new XmlDocument();
                                                        ServiceadderrorDoc.LoadXml(resXMLServiceitem);
                                                        string statSeverity = string.Empty;
                                                        string statlistname = string.Empty;
                                                        foreach (XmlNode childNode in ServiceadderrorDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemServiceAddRs"))
                                                        {
                                                            statSeverity = childNode.Attributes["statusSeverity"].Value.ToString();
                                                            statlistname = childNode.Attributes["statusMessage"].Value.ToString();
                                                        }
                                                        ServiceadderrorDoc.RemoveAll();
                                                        if (statSeverity == "Error" || statSeverity == "Warn")
                                                        {
                                                            ErrorSummary duplicateEntry = new ErrorSummary(statlistname);
                                                            duplicateEntry.ShowDialog();
                                                            CommonUtilities.WriteErrorLog(statlistname);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        CommonUtilities.WriteErrorLog(ex.Message);
                                                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                    }
                                                }
                                                else if (defaultSettings.Type == "InventoryPart")
                                                {
                                                    // InventoryPart: description, price and accounts go
                                                    // directly on ItemInventoryAdd instead of inside a
                                                    // SalesOrPurchase block.
                                                    XmlDocument itemdoc1 = new XmlDocument();
                                                    itemdoc1.AppendChild(itemdoc1.CreateXmlDeclaration("1.0", null, null));
                                                    itemdoc1.AppendChild(itemdoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                                    XmlElement itemouter1 = itemdoc1.CreateElement("QBXML");
                                                    itemdoc1.AppendChild(itemouter1);
                                                    XmlElement iteminner1 = itemdoc1.CreateElement("QBXMLMsgsRq");
                                                    itemouter1.AppendChild(iteminner1);
                                                    iteminner1.SetAttribute("onError", "stopOnError");
                                                    XmlElement ItemInventoryAddRq = itemdoc1.CreateElement("ItemInventoryAddRq");
                                                    iteminner1.AppendChild(ItemInventoryAddRq);
                                                    ItemInventoryAddRq.SetAttribute("requestID", "1");
                                                    XmlElement ItemInventoryAdd = itemdoc1.CreateElement("ItemInventoryAdd");
                                                    ItemInventoryAddRq.AppendChild(ItemInventoryAdd);
                                                    XmlElement itmname1 = itemdoc1.CreateElement("Name");
                                                    // Name is this level's part, with the ancestors in
                                                    // ParentRef, as in the other item types.
                                                    itmname1.InnerText = splName[m1];
                                                    ItemInventoryAdd.AppendChild(itmname1);

                                                    // ParentRef is built from the parts before this
                                                    // level and is omitted for the top level.
                                                    if (m1 > 0)
                                                    {
                                                        if (splName[m1] != null && splName[m1] != string.Empty)
                                                        {
                                                            XmlElement FullName = itemdoc1.CreateElement("FullName");
                                                            for (iLoop = 0; iLoop <= m1 - 1; iLoop++)
                                                            {
                                                                if (splName[iLoop].Trim() != string.Empty)
                                                                {
                                                                    FullName.InnerText = FullName.InnerText + splName[iLoop].Trim() + ":";
                                                                }
                                                            }

                                                            if (FullName.InnerText != string.Empty)
                                                            {
                                                                XmlElement ParentRef = itemdoc1.CreateElement("ParentRef");
                                                                ItemInventoryAdd.AppendChild(ParentRef);
                                                                ParentRef.AppendChild(FullName);
                                                            }
                                                        }
                                                    }
                                                    // Short tax codes only, as for the other item types.
                                                    if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                                    {
                                                        XmlElement Taxcode = itemdoc1.CreateElement("SalesTaxCodeRef");
                                                        ItemInventoryAdd.AppendChild(Taxcode);
                                                        XmlElement Fullname1 = itemdoc1.CreateElement("FullName");
                                                        Fullname1.InnerText = defaultSettings.TaxCode;
                                                        Taxcode.AppendChild(Fullname1);
                                                    }

                                                    // Description becomes SalesDesc and CustomPrice
                                                    // becomes SalesPrice, each only when the cell has
                                                    // text.
                                                    if (dt.Columns.Contains("Description") && dt.Rows[j]["Description"].ToString() != string.Empty)
                                                    {
                                                        XmlElement SalesDesc = itemdoc1.CreateElement("SalesDesc");
                                                        SalesDesc.InnerText = dt.Rows[j]["Description"].ToString();
                                                        ItemInventoryAdd.AppendChild(SalesDesc);
                                                    }
                                                    if (dt.Columns.Contains("CustomPrice") && dt.Rows[j]["CustomPrice"].ToString() != string.Empty)
                                                    {
                                                        XmlElement SalesPrice = itemdoc1.CreateElement("SalesPrice");
                                                        SalesPrice.InnerText = dt.Rows[j]["CustomPrice"].ToString();
                                                        ItemInventoryAdd.AppendChild(SalesPrice);
                                                    }
                                                    // Income, COGS and asset accounts are each written
                                                    // only when the matching setting is non-empty.
                                                    if (defaultSettings.IncomeAccount != string.Empty)
                                                    {
                                                        XmlElement IncomeAccRef = itemdoc1.CreateElement("IncomeAccountRef");
                                                        ItemInventoryAdd.AppendChild(IncomeAccRef);
                                                        XmlElement IncomeFullname = itemdoc1.CreateElement("FullName");
                                                        IncomeFullname.InnerText = defaultSettings.IncomeAccount;
                                                        IncomeAccRef.AppendChild(IncomeFullname);
                                                    }
                                                    if (defaultSettings.COGSAccount != string.Empty)
                                                    {
                                                        XmlElement COGSAccRef = itemdoc1.CreateElement("COGSAccountRef");
                                                        ItemInventoryAdd.AppendChild(COGSAccRef);
                                                        XmlElement COGSFullname = itemdoc1.CreateElement("FullName");
                                                        COGSFullname.InnerText = defaultSettings.COGSAccount;
                                                        COGSAccRef.AppendChild(COGSFullname);
                                                    }
                                                    if (defaultSettings.AssetAccount != string.Empty)
                                                    {
                                                        XmlElement AssetAccRef = itemdoc1.CreateElement("AssetAccountRef");
                                                        ItemInventoryAdd.AppendChild(AssetAccRef);
                                                        XmlElement AssetFullname = itemdoc1.CreateElement("FullName");
                                                        AssetFullname.InnerText = defaultSettings.AssetAccount;
                                                        AssetAccRef.AppendChild(AssetFullname);
                                                    }
                                                    // The add request text is sent as a single document
                                                    // with requestID 1.
                                                    string querypurchase = itemdoc1.OuterXml;
                                                    string resXMLInventoryItem = string.Empty;
                                                    try
                                                    {
                                                        // Handled as in the other branches: the last
                                                        // ItemInventoryAddRs status decides whether the
                                                        // error summary is shown and the message logged.
                                                        resXMLInventoryItem = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, querypurchase);
                                                        XmlDocument InventoryAdderrorDoc = new XmlDocument();
                                                        InventoryAdderrorDoc.LoadXml(resXMLInventoryItem);
                                                        string statSeverity = string.Empty;
                                                        string statlistname = string.Empty;
                                                        foreach (XmlNode childNode in InventoryAdderrorDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemInventoryAddRs"))
                                                        {
                                                            statSeverity = childNode.Attributes["statusSeverity"].Value.ToString();
                                                            statlistname = childNode.Attributes["statusMessage"].Value.ToString();
                                                        }
                                                        InventoryAdderrorDoc.RemoveAll();
                                                        if (statSeverity == "Error" || statSeverity == "Warn")
                                                        {
                                                            ErrorSummary duplicateEntry = new ErrorSummary(statlistname);
                                                            duplicateEntry.ShowDialog();
                                                            CommonUtilities.WriteErrorLog(statlistname);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // A failed inventory add is logged only; the next
                                                        // level or row is still processed.
                                                        CommonUtilities.WriteErrorLog(ex.Message);
                                                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Cancellation during the second pass also returns null, discarding the first
                    // pass's entries even though some items may already have been added.
                    return null;
                }
            }

            // Reached only when neither pass was cancelled and no prompt was answered No. The
            // collection holds the entries built in the first pass, without the rows dropped by
            // Cancel; items added in the second pass do not change it.
            return QBEntryCollection;
        }
    }
}
