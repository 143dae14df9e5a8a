/*
 * Turns the rows of an imported DataTable into inventory quantity adjustment entries for
 * QuickBooks POS and returns them as a POSInventoryQtyAdjustmentQBEntryCollection. The import
 * method runs on the caller's background worker: for each row it reports progress, skips the row
 * if every cell is DBNull, and builds a header entry plus one line item. If the table has a
 * RefNumber column, rows with the same RefNumber are merged: the first row supplies the header and
 * later rows only add lines. Over-length text and unreadable dates raise a prompt, and the answer
 * decides whether the row is skipped, the import returns null, the value is truncated, or it is
 * kept and later prompts are silenced.
 */
using System;
using System.Globalization;
using System.Threading;
using QBPOSEntities;
using System.Data;
using System.Windows.Forms;
using Streams;

namespace POSDataProcessingImportClass
{
    /// <summary>
    /// Holds the prompt state for one import (isIgnoreAll, isQuit) and the conversion method.
    /// Callers normally reach it through GetInstance, so the same object and its flags are reused
    /// from one import to the next.
    /// </summary>
    public class ImportPOSInventoryQtyAdjustmentClass
    {
        // constructor
        private static  ImportPOSInventoryQtyAdjustmentClass m_ImportPOSInventoryQtyAdjustmentClass = null;
        /// <summary>
        /// The constructor is public and empty, so other code can still create separate instances.
        /// Such an instance has its own isIgnoreAll and isQuit flags, not those of the object
        /// GetInstance returns.
        /// </summary>
        public ImportPOSInventoryQtyAdjustmentClass()
        {

        }
        /// <summary>
        /// Becomes true when the user answers Abort to any prompt during an import. After that,
        /// over-length values are kept at full length and unreadable TxnDate text is kept raw, with
        /// no further dialogs. The next call to ImportPOSInventoryQtyAdjustData resets it to false.
        /// </summary>
        public bool isIgnoreAll = false;
        /// <summary>
        /// Cleared to false at the start of each import together with isIgnoreAll. Being public, it
        /// can be read by any code that holds this instance.
        /// </summary>
        public bool isQuit = false;
        /// <summary>
        /// Returns the shared instance and creates it only on the first call. Because the object is
        /// reused, its public flags outlive a single import, which is why the import method resets
        /// them before its loop.
        /// </summary>
        public static ImportPOSInventoryQtyAdjustmentClass GetInstance()
        {
            if (m_ImportPOSInventoryQtyAdjustmentClass == null)
            {
                m_ImportPOSInventoryQtyAdjustmentClass = new ImportPOSInventoryQtyAdjustmentClass();
            }
            return m_ImportPOSInventoryQtyAdjustmentClass;
        }

        /// <summary>
        /// Converts each row of dt into entries and returns the collection once every row has been
        /// handled. It returns null instead when the background worker is cancelled or the user
        /// answers No to any prompt, so callers must treat null as a stopped import, not an empty
        /// one. QBFileName is used only for the ALU and UPC item lookups. Columns are matched by
        /// exact name, and an absent column is simply skipped: a table without StoreNumber gives
        /// entries with StoreNumber unset.
        /// </summary>
        public POSInventoryQtyAdjustmentQBEntryCollection ImportPOSInventoryQtyAdjustData(string QBFileName, DataTable dt, ref string logDirectory)
        {
           // Collects the finished entries and also serves as the index FindRefNumberEntry
           // searches. Rows are therefore grouped only with entries added earlier in this same
           // call, never with anything from a previous import.
           POSInventoryQtyAdjustmentQBEntryCollection coll = new POSInventoryQtyAdjustmentQBEntryCollection();
            // Resets the prompt flags so that an Abort answered during an earlier import on this
            // shared instance does not silence the prompts of this one.
            isIgnoreAll = false;
            isQuit = false;
            // One-based position of the current row, used for both the progress percentage and the
            // status text. It is advanced before the blank-row test, so blank rows still move the
            // progress bar forward.
            int i = 1;
            // Reads the background worker from the open form named TransactionImporter. If that
            // form is not open, the lookup gives null and reading backgroundWorkerProcessLoader
            // throws before any row is touched.
            System.ComponentModel.BackgroundWorker bw = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            // Rows are handled strictly in table order. The order matters because the first row of
            // each RefNumber decides all header fields of its entry; later rows with that
            // RefNumber only add lines.
            foreach (DataRow tempRow in dt.Rows)
            {
                // Cancellation is checked once per row, before any work on it. A pending cancel
                // goes to the outer else branch, which returns null and drops everything collected
                // so far, including fully built entries.
                if (!bw.CancellationPending)
                {
                    // Pauses the worker thread for 100 ms on every row, blank ones included, so
                    // the import takes at least Rows.Count × 100 ms. A 300-row table spends 30
                    // seconds in this sleep alone.
                    Thread.Sleep(100);
                    // The percentage uses integer arithmetic on the one-based index: with 3 rows
                    // it reports 33, 66 and 100. The divisor is never zero, because the loop body
                    // runs only when the table has at least one row.
                    bw.ReportProgress(i * 100 / dt.Rows.Count);
                    // Publishes a status string on the shared CommonUtilities instance. While the
                    // second of three rows is being handled it reads "2 of 3 records".
                    DataProcessingBlocks.CommonUtilities.GetInstance().ValidateRowCount = i + " of " + dt.Rows.Count + " records";
                    i++;
                    // Any exception raised by the blank-row test is swallowed, and the row is then
                    // processed as if it held data.
                    try
                    {
                       
                        // emptyColumnCount counts DBNull cells in this row. isEmptyColumn ends
                        // true only if that count reaches the number of columns.
                        int emptyColumnCount = 0;
                        bool isEmptyColumn = false;
                        // Each null cell sets the flag, which is then forced back to false unless
                        // this null brings the count up to the column total. That can only happen
                        // on the last column, and only if every earlier column was also null. With
                        // 3 all-null columns the counts go 1, 2, 3 and the flag ends false, false,
                        // true. If only the first two are null, the last cell is not null and the
                        // flag stays false.
                        for (int l = 0; l < dt.Columns.Count; l++)
                        {
                            isEmptyColumn = tempRow.IsNull(dt.Columns[l]);
                            if (isEmptyColumn == true)
                            {
                                emptyColumnCount++;
                                if (emptyColumnCount != dt.Columns.Count)
                                {
                                    isEmptyColumn = false;
                                }
                            }

                        }
                        // True only when every cell in the row is DBNull. Cells holding an empty
                        // string or spaces are not DBNull, so such rows are still processed. A
                        // table with no columns never matches, because the flag starts false and
                        // the inner loop never runs.
                        if (isEmptyColumn == true && emptyColumnCount == dt.Columns.Count)
                        {
                            // Skips the blank row without creating an entry. The counter i has
                            // already been advanced for it, so numbering and progress stay in step
                            // with the table.
                            continue;
                        }

                    }
                    catch
                    {

                    }
                    // item keeps the raw TxnDate text of this row. It is used for parsing and is
                    // also what gets stored when the user accepts a date that cannot be parsed.
                    string item = string.Empty;
                    DateTime convertedDate = new DateTime();
                    // Placeholder only: every branch below replaces it, either with the entry
                    // already collected for this RefNumber or with a fresh entry.
                    POSInventoryQtyAdjustmentQBEntry poSInventoryQtyAdjustmentQB = new POSInventoryQtyAdjustmentQBEntry();

                    // Whether a RefNumber column exists chooses between two modes. With it, rows
                    // with the same RefNumber value are merged into one entry with several lines.
                    // Without it, the final else branch turns each row into its own separate
                    // entry.
                    if (dt.Columns.Contains("RefNumber"))
                    {
                        // Looks up an entry already in coll by this row's RefNumber text; a DBNull
                        // cell reads as an empty string here. A hit returns the very object held
                        // in coll, so lines added to it later change the collected entry without
                        // adding it again.
                        poSInventoryQtyAdjustmentQB = coll.FindRefNumberEntry((tempRow["RefNumber"]).ToString());
                        // No earlier entry has this RefNumber. This row supplies the header fields
                        // and the first line, and the entry is added to coll only at the end of
                        // this block.
                        if (poSInventoryQtyAdjustmentQB == null)
                        {
                            poSInventoryQtyAdjustmentQB = new POSInventoryQtyAdjustmentQBEntry();


                            // Associate is capped at 31 characters. Values of up to 31 are stored
                            // directly, and longer ones raise a prompt unless isIgnoreAll is
                            // already set. Empty or DBNull cells leave Associate unset.
                            if (dt.Columns.Contains("Associate"))
                            {
                                if (tempRow["Associate"].ToString() != string.Empty)
                                {
                                    if (tempRow["Associate"].ToString().Length > 31)
                                    {
                                        // If an earlier Abort set isIgnoreAll, the else branch
                                        // below keeps the full over-length text without asking.
                                        if (!isIgnoreAll)
                                        {
                                            // The answer is compared by its enum name ("Cancel",
                                            // "No", "Ignore", "Abort"). Any other result matches
                                            // none of the tests below, so Associate stays unset
                                            // and processing of the row continues.
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Associate (" + tempRow["Associate"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                // Cancel abandons the rest of this row through
                                                // continue. Because coll.Add comes only at the end
                                                // of this block, nothing from the row is kept, and a
                                                // later row with the same RefNumber will find no
                                                // entry and start a new one.
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                // No ends the whole import: the method returns null
                                                // and discards every entry gathered so far,
                                                // including those from rows that were already
                                                // accepted.
                                                return null;
                                            }
                                            // Ignore and Abort are tested separately from Cancel
                                            // and No, so exactly one of these branches can act on
                                            // a given answer.
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore keeps the first 31 characters: a
                                                // 40-character associate is stored as its first 31
                                                // characters and the other 9 are lost.
                                                poSInventoryQtyAdjustmentQB.Associate = (tempRow["Associate"].ToString()).Substring(0, 31);

                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                // Abort keeps the whole value and sets isIgnoreAll.
                                                // Every later over-length value or bad date in this
                                                // import is then accepted as is, with no dialog.
                                                isIgnoreAll = true;
                                                poSInventoryQtyAdjustmentQB.Associate = tempRow["Associate"].ToString();

                                            }
                                        }
                                        else
                                        {
                                            // Over-length, but an earlier Abort already set
                                            // isIgnoreAll: the full value is stored with no
                                            // dialog, so it can be longer than 31 characters.
                                            poSInventoryQtyAdjustmentQB.Associate = tempRow["Associate"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // A value of 31 characters or fewer, including exactly 31,
                                        // is stored unchanged.
                                        poSInventoryQtyAdjustmentQB.Associate = tempRow["Associate"].ToString();
                                    }
                                }
                            }
                            // Comments follows the same 31-character limit and the same four
                            // prompt answers as Associate.
                            if (dt.Columns.Contains("Comments"))
                            {
                                if (tempRow["Comments"].ToString() != string.Empty)
                                {
                                    if (tempRow["Comments"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Comments (" + tempRow["Comments"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                // Cancel on Comments abandons the row after
                                                // Associate may already be set on the entry. That
                                                // partial entry was never added to coll, so it is
                                                // simply dropped.
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore trims Comments to 31 characters. A comment
                                                // of exactly 31 characters never reaches this
                                                // prompt, because only lengths above 31 are tested.
                                                poSInventoryQtyAdjustmentQB.Comments = (tempRow["Comments"].ToString()).Substring(0, 31);

                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                poSInventoryQtyAdjustmentQB.Comments = tempRow["Comments"].ToString();

                                            }
                                        }
                                        else
                                        {
                                            poSInventoryQtyAdjustmentQB.Comments = tempRow["Comments"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        poSInventoryQtyAdjustmentQB.Comments = tempRow["Comments"].ToString();
                                    }
                                }

                            }

                            // InventoryAdjustmentSource text is normalised against the
                            // InventoryAdjustmentSource enum when possible and otherwise passed
                            // through unchanged. This field never prompts.
                            if (dt.Columns.Contains("InventoryAdjustmentSource"))
                            {
                                if (tempRow["InventoryAdjustmentSource"].ToString() != string.Empty)
                                {

                                    try
                                    {
                                        // Enum.Parse with ignoreCase true accepts any casing of a
                                        // member name, and Convert.ToString returns the member's
                                        // declared spelling. A numeric string also parses: it
                                        // becomes the member name if that value is defined, or
                                        // stays as the digits otherwise.
                                        poSInventoryQtyAdjustmentQB.InventoryAdjustmentSource = Convert.ToString((InventoryAdjustmentSource)System.Enum.Parse(typeof(InventoryAdjustmentSource), tempRow["InventoryAdjustmentSource"].ToString(), true));

                                    }
                                    catch
                                    {
                                        // Text that is neither a member name nor a number makes
                                        // Enum.Parse throw. The raw cell text is then stored as it
                                        // is, without a prompt.
                                        poSInventoryQtyAdjustmentQB.InventoryAdjustmentSource = tempRow["InventoryAdjustmentSource"].ToString();
                                    }
                                }
                            }
                            // QuickBooksFlag uses the same parse-or-keep rule against the
                            // QuickBooksFlag enum: casing is corrected and unknown text passes
                            // through unchanged.
                            if (dt.Columns.Contains("QuickBooksFlag"))
                            {
                                if (tempRow["QuickBooksFlag"].ToString() != string.Empty)
                                {

                                    try
                                    {

                                        poSInventoryQtyAdjustmentQB.QuickBooksFlag = Convert.ToString((QuickBooksFlag)System.Enum.Parse(typeof(QuickBooksFlag), tempRow["QuickBooksFlag"].ToString(), true));

                                    }
                                    catch
                                    {
                                        poSInventoryQtyAdjustmentQB.QuickBooksFlag = tempRow["QuickBooksFlag"].ToString();
                                    }
                                }
                            }
                            // Reason is limited to 20 characters and is checked and prompted in
                            // the same way as Associate.
                            if (dt.Columns.Contains("Reason"))
                            {
                                if (tempRow["Reason"].ToString() != string.Empty)
                                {
                                    if (tempRow["Reason"].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Reason(" + tempRow["Reason"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore cuts Reason to 20 characters, so a
                                                // 25-character reason loses its last 5.
                                                poSInventoryQtyAdjustmentQB.Reason = (tempRow["Reason"].ToString()).Substring(0, 20);

                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                poSInventoryQtyAdjustmentQB.Reason = tempRow["Reason"].ToString();

                                            }
                                        }
                                        else
                                        {
                                            poSInventoryQtyAdjustmentQB.Reason = tempRow["Reason"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        poSInventoryQtyAdjustmentQB.Reason = tempRow["Reason"].ToString();
                                    }
                                }

                            }
                            // RefNumber is copied onto the new entry only when it is non-empty. A
                            // row with an empty RefNumber cell still went through
                            // FindRefNumberEntry above with an empty key, and its entry keeps
                            // RefNumber unset.
                            if (dt.Columns.Contains("RefNumber"))
                            {
                                if (tempRow["RefNumber"].ToString() != string.Empty)
                                {
                                    poSInventoryQtyAdjustmentQB.RefNumber = tempRow["RefNumber"].ToString();

                                }
                            }

                            // StoreNumber is treated as text with a 20-character limit. It is not
                            // checked to be numeric.
                            if (dt.Columns.Contains("StoreNumber"))
                            {
                                if (tempRow["StoreNumber"].ToString() != string.Empty)
                                {
                                    if (tempRow["StoreNumber"].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This StoreNumber(" + tempRow["StoreNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore keeps the first 20 characters of the store
                                                // number.
                                                poSInventoryQtyAdjustmentQB.StoreNumber = (tempRow["StoreNumber"].ToString()).Substring(0, 20);

                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                poSInventoryQtyAdjustmentQB.StoreNumber = tempRow["StoreNumber"].ToString();

                                            }
                                        }
                                        else
                                        {
                                            poSInventoryQtyAdjustmentQB.StoreNumber = tempRow["StoreNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        poSInventoryQtyAdjustmentQB.StoreNumber = tempRow["StoreNumber"].ToString();
                                    }
                                }

                            }

                            // TxnDate is normalised to yyyy-MM-dd when it can be parsed. Otherwise
                            // the user decides whether to keep the raw text, skip the row, or stop
                            // the import.
                            if (dt.Columns.Contains("TxnDate"))
                            {
                                


                                // The literal text "<None>" is treated like an empty cell: TxnDate
                                // stays unset and no prompt appears.
                                if (tempRow["TxnDate"].ToString() != "<None>")
                                {
                                    if ((tempRow["TxnDate"].ToString() != string.Empty))
                                    {
                                        item = tempRow["TxnDate"].ToString();
                                        // The first attempt uses DateTime.TryParse with the
                                        // current culture, so the same text can parse differently
                                        // on machines set to day-first or month-first order.
                                        if (!DateTime.TryParse(item, out convertedDate))
                                        {
                                            DateTime dateValue = new DateTime();
                                            bool isValid = false;
                                            try
                                            {
                                                // Fallback for text the current culture rejects: an
                                                // exact pattern of day, month and four-digit year
                                                // separated by slashes, read with the invariant
                                                // culture. A day-first value whose day is above 12
                                                // fails the first step on a month-first machine and
                                                // succeeds here.
                                                dateValue = DateTime.ParseExact(item, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                                isValid = true;
                                            }
                                            catch
                                            {
                                                isValid = false;
                                            }
                                            // Neither parse worked, so the text is not a date this
                                            // code can read.
                                            if (!isValid)
                                            {
                                                if (!isIgnoreAll)
                                                {

                                                    // The same four answers as the length prompts,
                                                    // except that Ignore and Abort both store the
                                                    // unparsed text rather than a shortened one.
                                                    DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnDate (" + item + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                    if (Convert.ToString(result) == "Cancel")
                                                    {
                                                        continue;
                                                    }
                                                    else if (Convert.ToString(result) == "No")
                                                    {
                                                        return null;
                                                    }
                                                    if (Convert.ToString(result) == "Ignore")
                                                    {

                                                        // Ignore stores the raw text unchanged, not in
                                                        // yyyy-MM-dd form.
                                                        poSInventoryQtyAdjustmentQB.TxnDate = item;
                                                    }
                                                    if (Convert.ToString(result) == "Abort")
                                                    {
                                                        isIgnoreAll = true;
                                                        poSInventoryQtyAdjustmentQB.TxnDate = item;
                                                    }

                                                }
                                                else
                                                {
                                                    // After an earlier Abort, unreadable dates are
                                                    // stored as raw text with no dialog.
                                                    poSInventoryQtyAdjustmentQB.TxnDate = item;
                                                }
                                            }
                                            else
                                            {
                                                convertedDate = dateValue;
                                                // The exact-pattern parse succeeded. The date is
                                                // rewritten as yyyy-MM-dd, so a day-first value with
                                                // slashes comes out year-first with dashes.
                                                poSInventoryQtyAdjustmentQB.TxnDate = dateValue.ToString("yyyy-MM-dd");
                                            }

                                            
                                        }
                                        else
                                        {
                                            convertedDate = Convert.ToDateTime(item);
                                            // TryParse already succeeded, so parsing the same text
                                            // again with the current culture also succeeds. The
                                            // result is stored as yyyy-MM-dd, and any time part in
                                            // the text is dropped.
                                            poSInventoryQtyAdjustmentQB.TxnDate = DateTime.Parse(item).ToString("yyyy-MM-dd");
                                        }

                                    }
                                }

                            }

                            // TxnState follows the same parse-or-keep rule against the TxnState
                            // enum, with no prompt.
                            if (dt.Columns.Contains("TxnState"))
                            {
                                if (tempRow["TxnState"].ToString() != string.Empty)
                                {

                                    try
                                    {

                                        poSInventoryQtyAdjustmentQB.TxnState = Convert.ToString((TxnState)System.Enum.Parse(typeof(TxnState), tempRow["TxnState"].ToString(), true));

                                    }
                                    catch
                                    {
                                        poSInventoryQtyAdjustmentQB.TxnState = tempRow["TxnState"].ToString();
                                    }
                                }
                            }
                            // Workstation is the last header field. It has a 20-character limit
                            // and is handled like Reason.
                            if (dt.Columns.Contains("Workstation"))
                            {
                                if (tempRow["Workstation"].ToString() != string.Empty)
                                {
                                    if (tempRow["Workstation"].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Workstation(" + tempRow["Workstation"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                poSInventoryQtyAdjustmentQB.Workstation = (tempRow["Workstation"].ToString()).Substring(0, 20);

                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                poSInventoryQtyAdjustmentQB.Workstation = tempRow["Workstation"].ToString();

                                            }
                                        }
                                        else
                                        {
                                            poSInventoryQtyAdjustmentQB.Workstation = tempRow["Workstation"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        poSInventoryQtyAdjustmentQB.Workstation = tempRow["Workstation"].ToString();
                                    }
                                }
                            }

                            // The row's line item. Only the item fields below go on it, and it is
                            // attached to the entry only if the test at the end of this block
                            // passes.
                            QBPOSEntities.InventoryQtyAdjustmentItemAdd inventoryQtyAdjustmentItemAdd = new QBPOSEntities.InventoryQtyAdjustmentItemAdd();
                            // ItemName becomes Desc1 on the line. Names longer than 31 characters
                            // raise a prompt, but Ignore keeps only 30: a 35-character name is
                            // stored as its first 30, while a name of exactly 31 passes untouched.
                            if (dt.Columns.Contains("ItemName"))
                            {
                                if (tempRow["ItemName"].ToString() != string.Empty)
                                {
                                    if (tempRow["ItemName"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Item Name(" + tempRow["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                inventoryQtyAdjustmentItemAdd.Desc1 = (tempRow["ItemName"].ToString()).Substring(0, 30);

                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                inventoryQtyAdjustmentItemAdd.Desc1 = tempRow["ItemName"].ToString();

                                            }
                                        }
                                        else
                                        {
                                            inventoryQtyAdjustmentItemAdd.Desc1 = tempRow["ItemName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        inventoryQtyAdjustmentItemAdd.Desc1 = tempRow["ItemName"].ToString();
                                    }
                                }

                            }

                            // ALU is used only as a lookup key. If it is non-empty, at most 20
                            // characters long, and ALU lookup is switched on in CommonUtilities,
                            // the result of searching QBFileName is stored as ListID. The ALU text
                            // itself is never stored, and longer ALUs are dropped without a
                            // prompt.
                            if (dt.Columns.Contains("ALU"))
                            {
                                if (tempRow["ALU"].ToString() != string.Empty)
                                {
                                    if (tempRow["ALU"].ToString().Length <= 20 && DataProcessingBlocks.CommonUtilities.GetInstance().ALULookup)
                                    {
                                        inventoryQtyAdjustmentItemAdd.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, null, tempRow["ALU"].ToString());
                                    }
                                }
                            }

                            // ItemInventoryDepartment is stored neither on the entry nor on the
                            // line. It is written to the shared CommonUtilities instance, so each
                            // row overwrites it, and after the loop it holds the value of the last
                            // row that had one. The limit is 30 characters.
                            if (dt.Columns.Contains("ItemInventoryDepartment"))
                            {
                                if (tempRow["ItemInventoryDepartment"].ToString() != string.Empty)
                                {
                                    if (tempRow["ItemInventoryDepartment"].ToString().Length > 30)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This  ItemInventory Department (" + tempRow["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore writes the first 30 characters of the
                                                // department to the shared instance.
                                                DataProcessingBlocks.CommonUtilities.GetInstance().Department = (tempRow["ItemInventoryDepartment"].ToString()).Substring(0, 30);
                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                DataProcessingBlocks.CommonUtilities.GetInstance().Department = tempRow["ItemInventoryDepartment"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            DataProcessingBlocks.CommonUtilities.GetInstance().Department = tempRow["ItemInventoryDepartment"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        DataProcessingBlocks.CommonUtilities.GetInstance().Department = tempRow["ItemInventoryDepartment"].ToString();
                                    }
                                }
                            }
                            // NewQuantity is kept as text with a 20-character limit and no numeric
                            // check. Ignore simply cuts the string, so a 22-character value keeps
                            // its first 20 characters.
                            if (dt.Columns.Contains("NewQuantity"))
                            {
                                if (tempRow["NewQuantity"].ToString() != string.Empty)
                                {

                                    if (tempRow["NewQuantity"].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This NewQuantity(" + tempRow["NewQuantity"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                inventoryQtyAdjustmentItemAdd.NewQuantity = (tempRow["NewQuantity"].ToString()).Substring(0, 20);

                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                inventoryQtyAdjustmentItemAdd.NewQuantity = tempRow["NewQuantity"].ToString();

                                            }
                                        }
                                        else
                                        {
                                            inventoryQtyAdjustmentItemAdd.NewQuantity = tempRow["NewQuantity"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        inventoryQtyAdjustmentItemAdd.NewQuantity = tempRow["NewQuantity"].ToString();
                                    }
                                }

                            }
                            // SerialNumber goes on the line, with a 20-character limit and the
                            // usual prompt answers. A serial number alone does not get the line
                            // attached.
                            if (dt.Columns.Contains("SerialNumber"))
                            {
                                if (tempRow["SerialNumber"].ToString() != string.Empty)
                                {
                                    if (tempRow["SerialNumber"].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This SerialNumber(" + tempRow["SerialNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                inventoryQtyAdjustmentItemAdd.SerialNumber = (tempRow["SerialNumber"].ToString()).Substring(0, 20);

                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                inventoryQtyAdjustmentItemAdd.SerialNumber = tempRow["SerialNumber"].ToString();

                                            }
                                        }
                                        else
                                        {
                                            inventoryQtyAdjustmentItemAdd.SerialNumber = tempRow["SerialNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        inventoryQtyAdjustmentItemAdd.SerialNumber = tempRow["SerialNumber"].ToString();
                                    }
                                }

                            }
                            // UnitOfMeasure goes on the line, with a 20-character limit. A value
                            // here is enough on its own to get the line attached.
                            if (dt.Columns.Contains("UnitOfMeasure"))
                            {
                                if (tempRow["UnitOfMeasure"].ToString() != string.Empty)
                                {

                                    if (tempRow["UnitOfMeasure"].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure(" + tempRow["UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                inventoryQtyAdjustmentItemAdd.UnitOfMeasure = (tempRow["UnitOfMeasure"].ToString()).Substring(0, 20);

                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                inventoryQtyAdjustmentItemAdd.UnitOfMeasure = tempRow["UnitOfMeasure"].ToString();

                                            }
                                        }
                                        else
                                        {
                                            inventoryQtyAdjustmentItemAdd.UnitOfMeasure = tempRow["UnitOfMeasure"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        inventoryQtyAdjustmentItemAdd.UnitOfMeasure = tempRow["UnitOfMeasure"].ToString();
                                    }
                                }

                            }

                            // UPC is stored on the line only when it is at most 18 characters
                            // long. Longer UPCs are dropped without a prompt.
                            if (dt.Columns.Contains("UPC"))
                            {
                                if (tempRow["UPC"].ToString() != string.Empty)
                                {
                                    if (tempRow["UPC"].ToString().Length <= 18)
                                    {
                                        inventoryQtyAdjustmentItemAdd.UPC = tempRow["UPC"].ToString();
                                        // With UPC lookup switched on, the result of the UPC
                                        // lookup replaces ListID, including any ListID the ALU
                                        // lookup found above. If the UPC search yields null,
                                        // ListID becomes null even when the ALU search had found
                                        // an item.
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().UPCLookup)
                                        {
                                            inventoryQtyAdjustmentItemAdd.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, tempRow["UPC"].ToString(), null);
                                            if (inventoryQtyAdjustmentItemAdd.ListID != null)
                                            {
                                                // Once an item is identified by ListID, the Desc1
                                                // taken from ItemName is cleared, so the line
                                                // carries the identifier rather than the name.
                                                inventoryQtyAdjustmentItemAdd.Desc1 = null;
                                            }
                                        }
                                    }
                                }
                            }
                            // The line is attached only if it has a ListID, a NewQuantity or a
                            // UnitOfMeasure. A row with only an item name, serial number or UPC
                            // adds no line, but its header entry is still collected.
                            if (inventoryQtyAdjustmentItemAdd.ListID != null || inventoryQtyAdjustmentItemAdd.NewQuantity != null || inventoryQtyAdjustmentItemAdd.UnitOfMeasure != null)
                            {
                                poSInventoryQtyAdjustmentQB.InventoryQtyAdjustmentItemAdd.Add(inventoryQtyAdjustmentItemAdd);
                            }
                            // Adds the new entry to coll. This is reached only when no prompt on
                            // this row was answered Cancel or No, so an abandoned row never
                            // appears in the result.
                            coll.Add(poSInventoryQtyAdjustmentQB);

                        }
                        else
                        {
                            // A later row for a RefNumber already in coll. Its header columns
                            // (Associate, Comments, TxnDate and the rest) are ignored, and only
                            // one more line item is built from it.
                            QBPOSEntities.InventoryQtyAdjustmentItemAdd inventoryQtyAdjustmentItemAdd = new QBPOSEntities.InventoryQtyAdjustmentItemAdd();
                            if (dt.Columns.Contains("ItemName"))
                            {
                                if (tempRow["ItemName"].ToString() != string.Empty)
                                {
                                    if (tempRow["ItemName"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Item Name(" + tempRow["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                // Cancel here drops only this row's line. The entry
                                                // found for this RefNumber stays in coll with the
                                                // lines from earlier rows.
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                // No still ends the whole import with null, even
                                                // though the entry for this RefNumber was already
                                                // collected.
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // The same 30-character cut applies as on a first
                                                // row.
                                                inventoryQtyAdjustmentItemAdd.Desc1 = (tempRow["ItemName"].ToString()).Substring(0, 30);

                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                inventoryQtyAdjustmentItemAdd.Desc1 = tempRow["ItemName"].ToString();

                                            }
                                        }
                                        else
                                        {
                                            inventoryQtyAdjustmentItemAdd.Desc1 = tempRow["ItemName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        inventoryQtyAdjustmentItemAdd.Desc1 = tempRow["ItemName"].ToString();
                                    }
                                }

                            }

                            // The same ALU lookup as for a first row. It may set the ListID that
                            // qualifies this line to be attached.
                            if (dt.Columns.Contains("ALU"))
                            {
                                if (tempRow["ALU"].ToString() != string.Empty)
                                {
                                    if (tempRow["ALU"].ToString().Length <= 20 && DataProcessingBlocks.CommonUtilities.GetInstance().ALULookup)
                                    {
                                        inventoryQtyAdjustmentItemAdd.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, null, tempRow["ALU"].ToString());
                                    }
                                }
                            }

                            // A department on a later row also overwrites the shared
                            // CommonUtilities value, even though this row adds no header.
                            if (dt.Columns.Contains("ItemInventoryDepartment"))
                            {
                                if (tempRow["ItemInventoryDepartment"].ToString() != string.Empty)
                                {
                                    if (tempRow["ItemInventoryDepartment"].ToString().Length > 30)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This  ItemInventory Department (" + tempRow["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                DataProcessingBlocks.CommonUtilities.GetInstance().Department = (tempRow["ItemInventoryDepartment"].ToString()).Substring(0, 30);
                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                DataProcessingBlocks.CommonUtilities.GetInstance().Department = tempRow["ItemInventoryDepartment"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            DataProcessingBlocks.CommonUtilities.GetInstance().Department = tempRow["ItemInventoryDepartment"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        DataProcessingBlocks.CommonUtilities.GetInstance().Department = tempRow["ItemInventoryDepartment"].ToString();
                                    }
                                }
                            }
                            // NewQuantity for the added line, under the same 20-character rule.
                            if (dt.Columns.Contains("NewQuantity"))
                            {
                                if (tempRow["NewQuantity"].ToString() != string.Empty)
                                {

                                    if (tempRow["NewQuantity"].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This NewQuantity(" + tempRow["NewQuantity"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                inventoryQtyAdjustmentItemAdd.NewQuantity = (tempRow["NewQuantity"].ToString()).Substring(0, 20);

                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                inventoryQtyAdjustmentItemAdd.NewQuantity = tempRow["NewQuantity"].ToString();

                                            }
                                        }
                                        else
                                        {
                                            inventoryQtyAdjustmentItemAdd.NewQuantity = tempRow["NewQuantity"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        inventoryQtyAdjustmentItemAdd.NewQuantity = tempRow["NewQuantity"].ToString();
                                    }
                                }

                            }
                            // SerialNumber for the added line, with the same 20-character limit
                            // and prompt.
                            if (dt.Columns.Contains("SerialNumber"))
                            {
                                if (tempRow["SerialNumber"].ToString() != string.Empty)
                                {
                                    if (tempRow["SerialNumber"].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This SerialNumber(" + tempRow["SerialNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                inventoryQtyAdjustmentItemAdd.SerialNumber = (tempRow["SerialNumber"].ToString()).Substring(0, 20);

                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                inventoryQtyAdjustmentItemAdd.SerialNumber = tempRow["SerialNumber"].ToString();

                                            }
                                        }
                                        else
                                        {
                                            inventoryQtyAdjustmentItemAdd.SerialNumber = tempRow["SerialNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        inventoryQtyAdjustmentItemAdd.SerialNumber = tempRow["SerialNumber"].ToString();
                                    }
                                }
                            }
                            // UnitOfMeasure for the added line. It alone is enough to attach the
                            // line.
                            if (dt.Columns.Contains("UnitOfMeasure"))
                            {
                                if (tempRow["UnitOfMeasure"].ToString() != string.Empty)
                                {
                                    if (tempRow["UnitOfMeasure"].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure(" + tempRow["UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                inventoryQtyAdjustmentItemAdd.UnitOfMeasure = (tempRow["UnitOfMeasure"].ToString()).Substring(0, 20);

                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                inventoryQtyAdjustmentItemAdd.UnitOfMeasure = tempRow["UnitOfMeasure"].ToString();

                                            }
                                        }
                                        else
                                        {
                                            inventoryQtyAdjustmentItemAdd.UnitOfMeasure = tempRow["UnitOfMeasure"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        inventoryQtyAdjustmentItemAdd.UnitOfMeasure = tempRow["UnitOfMeasure"].ToString();
                                    }
                                }
                            }

                            // UPC handling matches the first-row path, including the ListID
                            // overwrite and the clearing of Desc1.
                            if (dt.Columns.Contains("UPC"))
                            {
                                if (tempRow["UPC"].ToString() != string.Empty)
                                {
                                    if (tempRow["UPC"].ToString().Length <= 18)
                                    {
                                        inventoryQtyAdjustmentItemAdd.UPC = tempRow["UPC"].ToString();
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().UPCLookup)
                                        {
                                            inventoryQtyAdjustmentItemAdd.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, tempRow["UPC"].ToString(), null);
                                            if (inventoryQtyAdjustmentItemAdd.ListID != null)
                                            {
                                                inventoryQtyAdjustmentItemAdd.Desc1 = null;
                                            }
                                        }
                                    }
                                }
                            }
                            // The line qualifies under the same three-field test as a first row's
                            // line.
                            if (inventoryQtyAdjustmentItemAdd.ListID != null || inventoryQtyAdjustmentItemAdd.NewQuantity != null || inventoryQtyAdjustmentItemAdd.UnitOfMeasure != null)
                            {
                                // Appends to the entry found in coll. No coll.Add follows, because
                                // that entry object is already in the collection.
                                poSInventoryQtyAdjustmentQB.InventoryQtyAdjustmentItemAdd.Add(inventoryQtyAdjustmentItemAdd);
                            }

                        }
                    }
                    else
                    {
                        // No RefNumber column: each non-blank row becomes its own entry with at
                        // most one line, and no rows are merged.
                        poSInventoryQtyAdjustmentQB = new POSInventoryQtyAdjustmentQBEntry();


                        // Associate follows the same rules as in the grouped path: 31 characters,
                        // with a prompt on overflow.
                        if (dt.Columns.Contains("Associate"))
                        {
                            if (tempRow["Associate"].ToString() != string.Empty)
                            {
                                if (tempRow["Associate"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Associate (" + tempRow["Associate"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // Cancel drops this row's entry entirely, since
                                            // coll.Add happens only at the end of this branch.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            // No returns null and ends the import, just as in the
                                            // grouped path.
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            poSInventoryQtyAdjustmentQB.Associate = (tempRow["Associate"].ToString()).Substring(0, 31);

                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            poSInventoryQtyAdjustmentQB.Associate = tempRow["Associate"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        poSInventoryQtyAdjustmentQB.Associate = tempRow["Associate"].ToString();

                                    }
                                }
                                else
                                {
                                    poSInventoryQtyAdjustmentQB.Associate = tempRow["Associate"].ToString();
                                }
                            }
                        }
                        // Comments again has the 31-character limit, with truncation on Ignore.
                        if (dt.Columns.Contains("Comments"))
                        {
                            if (tempRow["Comments"].ToString() != string.Empty)
                            {
                                if (tempRow["Comments"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Comments (" + tempRow["Comments"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            poSInventoryQtyAdjustmentQB.Comments = (tempRow["Comments"].ToString()).Substring(0, 31);

                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            poSInventoryQtyAdjustmentQB.Comments = tempRow["Comments"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        poSInventoryQtyAdjustmentQB.Comments = tempRow["Comments"].ToString();

                                    }
                                }
                                else
                                {
                                    poSInventoryQtyAdjustmentQB.Comments = tempRow["Comments"].ToString();
                                }
                            }

                        }

                        // The same parse-or-keep enum handling for InventoryAdjustmentSource as in
                        // the grouped path.
                        if (dt.Columns.Contains("InventoryAdjustmentSource"))
                        {
                            if (tempRow["InventoryAdjustmentSource"].ToString() != string.Empty)
                            {

                                try
                                {
                                    poSInventoryQtyAdjustmentQB.InventoryAdjustmentSource = Convert.ToString((InventoryAdjustmentSource)System.Enum.Parse(typeof(InventoryAdjustmentSource), tempRow["InventoryAdjustmentSource"].ToString(), true));

                                }
                                catch
                                {
                                    poSInventoryQtyAdjustmentQB.InventoryAdjustmentSource = tempRow["InventoryAdjustmentSource"].ToString();
                                }
                            }
                        }
                        // QuickBooksFlag is parsed against its enum, or kept raw if the parse
                        // fails.
                        if (dt.Columns.Contains("QuickBooksFlag"))
                        {
                            if (tempRow["QuickBooksFlag"].ToString() != string.Empty)
                            {

                                try
                                {

                                    poSInventoryQtyAdjustmentQB.QuickBooksFlag = Convert.ToString((QuickBooksFlag)System.Enum.Parse(typeof(QuickBooksFlag), tempRow["QuickBooksFlag"].ToString(), true));

                                }
                                catch
                                {
                                    poSInventoryQtyAdjustmentQB.QuickBooksFlag = tempRow["QuickBooksFlag"].ToString();
                                }
                            }
                        }
                        // Reason keeps its 20-character limit in this path too.
                        if (dt.Columns.Contains("Reason"))
                        {
                            if (tempRow["Reason"].ToString() != string.Empty)
                            {
                                if (tempRow["Reason"].ToString().Length > 20)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Reason(" + tempRow["Reason"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            poSInventoryQtyAdjustmentQB.Reason = (tempRow["Reason"].ToString()).Substring(0, 20);

                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            poSInventoryQtyAdjustmentQB.Reason = tempRow["Reason"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        poSInventoryQtyAdjustmentQB.Reason = tempRow["Reason"].ToString();
                                    }
                                }
                                else
                                {
                                    poSInventoryQtyAdjustmentQB.Reason = tempRow["Reason"].ToString();
                                }
                            }

                        }
                        if (dt.Columns.Contains("RefNumber"))
                        {
                            if (tempRow["RefNumber"].ToString() != string.Empty)
                            {
                                poSInventoryQtyAdjustmentQB.RefNumber = tempRow["RefNumber"].ToString();

                            }
                        }

                        // StoreNumber keeps its 20-character limit in this path too.
                        if (dt.Columns.Contains("StoreNumber"))
                        {
                            if (tempRow["StoreNumber"].ToString() != string.Empty)
                            {
                                if (tempRow["StoreNumber"].ToString().Length > 20)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This StoreNumber(" + tempRow["StoreNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            poSInventoryQtyAdjustmentQB.StoreNumber = (tempRow["StoreNumber"].ToString()).Substring(0, 20);

                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            poSInventoryQtyAdjustmentQB.StoreNumber = tempRow["StoreNumber"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        poSInventoryQtyAdjustmentQB.StoreNumber = tempRow["StoreNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    poSInventoryQtyAdjustmentQB.StoreNumber = tempRow["StoreNumber"].ToString();
                                }
                            }

                        }

                        // The same date handling as in the grouped path: culture parse first, then
                        // the exact day-first pattern, then a prompt.
                        if (dt.Columns.Contains("TxnDate"))
                        {

                            // "<None>" again leaves TxnDate unset without a prompt.
                            if (tempRow["TxnDate"].ToString() != "<None>")
                            {

                                if ((tempRow["TxnDate"].ToString() != string.Empty))
                                {
                                    item = tempRow["TxnDate"].ToString();
                                    if (!DateTime.TryParse(item, out convertedDate))
                                    {
                                        DateTime dateValue = new DateTime();
                                        bool isValid = false;
                                        try
                                        {
                                            // Invariant-culture fallback for day-first text with
                                            // slashes that the current culture rejected.
                                            dateValue = DateTime.ParseExact(item, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                            isValid = true;
                                        }
                                        catch
                                        {
                                            isValid = false;
                                        }
                                        if (!isValid)
                                        {
                                            if (!isIgnoreAll)
                                            {

                                                // Prompt for an unreadable date. Ignore and Abort
                                                // keep the raw text.
                                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnDate (" + item + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                if (Convert.ToString(result) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result) == "No")
                                                {
                                                    return null;
                                                }
                                                if (Convert.ToString(result) == "Ignore")
                                                {

                                                    poSInventoryQtyAdjustmentQB.TxnDate = item;
                                                }
                                                if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    poSInventoryQtyAdjustmentQB.TxnDate = item;
                                                }

                                            }
                                            else
                                            {
                                                poSInventoryQtyAdjustmentQB.TxnDate = item;
                                            }
                                        }
                                        else
                                        {
                                            convertedDate = dateValue;
                                            // Stored in yyyy-MM-dd form after the exact-pattern
                                            // parse.
                                            poSInventoryQtyAdjustmentQB.TxnDate = dateValue.ToString("yyyy-MM-dd");
                                        }

                                        
                                    }
                                    else
                                    {
                                        convertedDate = Convert.ToDateTime(item);
                                        // Stored in yyyy-MM-dd form after the culture parse; any
                                        // time part is lost.
                                        poSInventoryQtyAdjustmentQB.TxnDate = DateTime.Parse(item).ToString("yyyy-MM-dd");
                                    }

                                }
                            }

                        }

                        // TxnState is parsed against its enum, or kept raw if the parse fails.
                        if (dt.Columns.Contains("TxnState"))
                        {
                            if (tempRow["TxnState"].ToString() != string.Empty)
                            {

                                try
                                {

                                    poSInventoryQtyAdjustmentQB.TxnState = Convert.ToString((TxnState)System.Enum.Parse(typeof(TxnState), tempRow["TxnState"].ToString(), true));

                                }
                                catch
                                {
                                    poSInventoryQtyAdjustmentQB.TxnState = tempRow["TxnState"].ToString();
                                }
                            }
                        }
                        // Workstation is capped at 20 characters in this path as well.
                        if (dt.Columns.Contains("Workstation"))
                        {
                            if (tempRow["Workstation"].ToString() != string.Empty)
                            {
                                if (tempRow["Workstation"].ToString().Length > 20)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Workstation(" + tempRow["Workstation"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            poSInventoryQtyAdjustmentQB.Workstation = (tempRow["Workstation"].ToString()).Substring(0, 20);

                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            poSInventoryQtyAdjustmentQB.Workstation = tempRow["Workstation"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        poSInventoryQtyAdjustmentQB.Workstation = tempRow["Workstation"].ToString();
                                    }
                                }
                                else
                                {
                                    poSInventoryQtyAdjustmentQB.Workstation = tempRow["Workstation"].ToString();
                                }
                            }
                        }

                        // This row's single line item, attached only if it passes the three-field
                        // test below.
                        QBPOSEntities.InventoryQtyAdjustmentItemAdd inventoryQtyAdjustmentItemAdd = new QBPOSEntities.InventoryQtyAdjustmentItemAdd();
                        // ItemName goes to Desc1. The check is for more than 31 characters, but
                        // Ignore keeps 30.
                        if (dt.Columns.Contains("ItemName"))
                        {
                            if (tempRow["ItemName"].ToString() != string.Empty)
                            {
                                if (tempRow["ItemName"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Item Name(" + tempRow["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            inventoryQtyAdjustmentItemAdd.Desc1 = (tempRow["ItemName"].ToString()).Substring(0, 30);

                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            inventoryQtyAdjustmentItemAdd.Desc1 = tempRow["ItemName"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        inventoryQtyAdjustmentItemAdd.Desc1 = tempRow["ItemName"].ToString();
                                    }
                                }
                                else
                                {
                                    inventoryQtyAdjustmentItemAdd.Desc1 = tempRow["ItemName"].ToString();
                                }
                            }

                        }

                        // Optional ALU lookup into ListID, under the same length and switch
                        // conditions as before.
                        if (dt.Columns.Contains("ALU"))
                        {
                            if (tempRow["ALU"].ToString() != string.Empty)
                            {
                                if (tempRow["ALU"].ToString().Length <= 20 && DataProcessingBlocks.CommonUtilities.GetInstance().ALULookup)
                                {
                                    inventoryQtyAdjustmentItemAdd.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, null, tempRow["ALU"].ToString());
                                }
                            }
                        }

                        // The department is written to the shared CommonUtilities instance, not to
                        // this entry.
                        if (dt.Columns.Contains("ItemInventoryDepartment"))
                        {
                            if (tempRow["ItemInventoryDepartment"].ToString() != string.Empty)
                            {
                                if (tempRow["ItemInventoryDepartment"].ToString().Length > 30)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This  ItemInventory Department (" + tempRow["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            DataProcessingBlocks.CommonUtilities.GetInstance().Department = (tempRow["ItemInventoryDepartment"].ToString()).Substring(0, 30);
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            DataProcessingBlocks.CommonUtilities.GetInstance().Department = tempRow["ItemInventoryDepartment"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        DataProcessingBlocks.CommonUtilities.GetInstance().Department = tempRow["ItemInventoryDepartment"].ToString();
                                    }
                                }
                                else
                                {
                                    DataProcessingBlocks.CommonUtilities.GetInstance().Department = tempRow["ItemInventoryDepartment"].ToString();
                                }
                            }
                        }
                        // NewQuantity is kept as text, limited to 20 characters.
                        if (dt.Columns.Contains("NewQuantity"))
                        {
                            if (tempRow["NewQuantity"].ToString() != string.Empty)
                            {

                                if (tempRow["NewQuantity"].ToString().Length > 20)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This NewQuantity(" + tempRow["NewQuantity"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            inventoryQtyAdjustmentItemAdd.NewQuantity = (tempRow["NewQuantity"].ToString()).Substring(0, 20);

                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            inventoryQtyAdjustmentItemAdd.NewQuantity = tempRow["NewQuantity"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        inventoryQtyAdjustmentItemAdd.NewQuantity = tempRow["NewQuantity"].ToString();
                                    }
                                }
                                else
                                {
                                    inventoryQtyAdjustmentItemAdd.NewQuantity = tempRow["NewQuantity"].ToString();
                                }
                            }

                        }
                        // SerialNumber goes on the line, limited to 20 characters.
                        if (dt.Columns.Contains("SerialNumber"))
                        {
                            if (tempRow["SerialNumber"].ToString() != string.Empty)
                            {
                                if (tempRow["SerialNumber"].ToString().Length > 20)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This SerialNumber(" + tempRow["SerialNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            inventoryQtyAdjustmentItemAdd.SerialNumber = (tempRow["SerialNumber"].ToString()).Substring(0, 20);

                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            inventoryQtyAdjustmentItemAdd.SerialNumber = tempRow["SerialNumber"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        inventoryQtyAdjustmentItemAdd.SerialNumber = tempRow["SerialNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    inventoryQtyAdjustmentItemAdd.SerialNumber = tempRow["SerialNumber"].ToString();
                                }
                            }

                        }

                        // UnitOfMeasure goes on the line, limited to 20 characters.
                        if (dt.Columns.Contains("UnitOfMeasure"))
                        {
                            if (tempRow["UnitOfMeasure"].ToString() != string.Empty)
                            {

                                if (tempRow["UnitOfMeasure"].ToString().Length > 20)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure(" + tempRow["UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            inventoryQtyAdjustmentItemAdd.UnitOfMeasure = (tempRow["UnitOfMeasure"].ToString()).Substring(0, 20);

                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            inventoryQtyAdjustmentItemAdd.UnitOfMeasure = tempRow["UnitOfMeasure"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        inventoryQtyAdjustmentItemAdd.UnitOfMeasure = tempRow["UnitOfMeasure"].ToString();
                                    }
                                }
                                else
                                {
                                    inventoryQtyAdjustmentItemAdd.UnitOfMeasure = tempRow["UnitOfMeasure"].ToString();
                                }
                            }
                        }

                        // A UPC of up to 18 characters is stored. With lookup on, it replaces
                        // ListID and clears Desc1 when an item is found.
                        if (dt.Columns.Contains("UPC"))
                        {
                            if (tempRow["UPC"].ToString() != string.Empty)
                            {
                                if (tempRow["UPC"].ToString().Length <= 18)
                                {
                                    inventoryQtyAdjustmentItemAdd.UPC = tempRow["UPC"].ToString();
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().UPCLookup)
                                    {
                                        inventoryQtyAdjustmentItemAdd.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, tempRow["UPC"].ToString(), null);
                                        if (inventoryQtyAdjustmentItemAdd.ListID != null)
                                        {
                                            inventoryQtyAdjustmentItemAdd.Desc1 = null;
                                        }
                                    }
                                }
                            }
                        }
                        // The line is attached only if it has a ListID, NewQuantity or
                        // UnitOfMeasure.
                        if (inventoryQtyAdjustmentItemAdd.ListID != null || inventoryQtyAdjustmentItemAdd.NewQuantity != null || inventoryQtyAdjustmentItemAdd.UnitOfMeasure != null)
                        {
                            poSInventoryQtyAdjustmentQB.InventoryQtyAdjustmentItemAdd.Add(inventoryQtyAdjustmentItemAdd);
                        }

                        // Collects this row's entry. In this mode every accepted row adds exactly
                        // one entry, with or without a line.
                        coll.Add(poSInventoryQtyAdjustmentQB);
                    }

                }
                else
                {

                    // The background worker was cancelled. Returning null discards all entries
                    // built so far, so a cancelled import yields nothing, not a partial
                    // collection.
                    return null;
                }
            }
            // Every row was handled. An empty table gives an empty collection, not null.
            return coll;
        }
        
    }
}
