/*
 * Converts the rows of a DataTable into a collection of QuickBooks POS transfer slip entries, each
 * holding header fields plus line items, and checks field lengths and formats along the way. The
 * one import method walks the rows in order. It reports progress to, and checks cancellation on,
 * the background worker of the open TransactionImporter form. When the table has a RefNumber
 * column, rows that share a RefNumber are merged: the first such row supplies the header and one
 * line, and later rows add only lines. Without that column, every row becomes its own entry. A bad
 * value raises a dialog whose answer can skip the row, end the import with null, truncate or keep
 * the value, or, through isIgnoreAll, stop further prompts for the rest of the call; department
 * text is written to the shared CommonUtilities instance rather than to the entries.
 */
namespace POSDataProcessingImportClass
{
    using Streams;
    using System;
    using System.Data;
    using System.Windows.Forms;

    /// <summary>
    /// Pairs the import routine with the prompt state it reads and writes while running.
    /// GetInstance hands out one shared object, so callers that use it share the isIgnoreAll flag
    /// between imports.
    /// </summary>
    public class ImportPOSTransferSlipClass
    {
        /// <summary>
        /// Backing field for GetInstance. It stays null until the first GetInstance call creates
        /// the object, and it keeps that object for every later call.
        /// </summary>
        private static ImportPOSTransferSlipClass m_ImportPOSTransferSlipClass;
        /// <summary>
        /// Becomes true when the user answers Abort to any validation dialog. While it is true,
        /// over-long, unparsable or unreadable values are kept exactly as they came, without
        /// asking. ImportPOSTransferSlipData resets it to false at its start, so an Abort choice
        /// lasts for one import only.
        /// </summary>
        public bool isIgnoreAll;
        public bool isQuit;

        /// <summary>
        /// Public as well, so a caller can create a separate instance whose isIgnoreAll flag is
        /// independent of the shared one returned by GetInstance.
        /// </summary>
        public ImportPOSTransferSlipClass()
        {
        }

        /// <summary>
        /// Creates the shared instance the first time it is called and returns that same object on
        /// every later call. Settings changed on it, such as isIgnoreAll, are therefore seen by all
        /// callers that go through this method.
        /// </summary>
        public static ImportPOSTransferSlipClass GetInstance()
        {
            if (m_ImportPOSTransferSlipClass == null)
            {
                m_ImportPOSTransferSlipClass = new ImportPOSTransferSlipClass();
            }
            return m_ImportPOSTransferSlipClass;
        }

        /// <summary>
        /// Builds transfer slip entries from dt and returns them in table order of first
        /// appearance. QBFileName is used only for the ALU and UPC item lookups. The method returns
        /// null when cancellation is pending or when the user answers No to any dialog; entries
        /// built before that point are then lost. An empty table returns an empty collection. A
        /// form named TransactionImporter, of that type, must be open, because the worker is read
        /// from it before any row is examined.
        /// </summary>
        public POSTransferSlipQBEntryCollection ImportPOSTransferSlipData(string QBFileName, DataTable dt, ref string logDirectory)
        {
            // Result collection. Depending on whether dt has a RefNumber column, it receives one
            // entry per row or one entry per distinct RefNumber.
            POSTransferSlipQBEntryCollection postransferslipqbentrycollection = new POSTransferSlipQBEntryCollection();
            // Clears the prompt state first, so an Abort answered during an earlier import does
            // not silently keep over-long values in this one.
            this.isIgnoreAll = false;
            this.isQuit = false;
            // One-based number of the row being handled, used both for the progress percentage and
            // for the row count text. It advances for every row examined, including all-null rows
            // that are skipped later.
            int num = 1;
            // Despite its name, this variable holds the importer form's BackgroundWorker itself;
            // its CancellationPending property is polled for each row, and ReportProgress is
            // called on it.
            var CancellationPending = ((TransactionImporter.TransactionImporter)(Application.OpenForms["TransactionImporter"])).backgroundWorkerProcessLoader;
            foreach (DataRow row in dt.Rows)
            {
                // Cancellation is checked before each row is read. Once it is pending, the else
                // branch at the bottom returns null at once, so a cancelled import produces no
                // partial result.
                if (!CancellationPending.CancellationPending)
                {
                    // Pauses 100 milliseconds for every row, so a table of 600 rows spends at
                    // least 60 seconds in these pauses alone, before any validation dialogs.
                    System.Threading.Thread.Sleep(100);
                    // Integer percentage of rows reached so far. With 3 rows this reports 33, then
                    // 66, then 100. The loop body runs only when at least one row exists, so the
                    // divisor is never zero here.
                    CancellationPending.ReportProgress((num * 100) / dt.Rows.Count);
                    // Publishes a readable counter such as "2 of 5 records" on the shared
                    // CommonUtilities instance, where other code can display it.
                    DataProcessingBlocks.CommonUtilities.GetInstance().ValidateRowCount = num + " of " + dt.Rows.Count + " records";
                    num++;
                    // Any exception raised while checking for blank cells is swallowed by the
                    // empty catch, and the row is then processed as if it had data.
                    try
                    {
                        // num2 counts DBNull cells in the row. flag is pushed back to false after
                        // each null cell until the count reaches the column total, so flag ends
                        // true only when every column, including the last one, is null. With 3
                        // columns and 2 nulls, num2 ends at 2, flag is false, and the row is kept.
                        // Cells holding empty strings are not DBNull, so a row of empty strings is
                        // still processed. A table with no columns leaves flag false.
                        int num2 = 0;
                        bool flag = false;
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            flag = row.IsNull(dt.Columns[i]);
                            if (flag)
                            {
                                num2++;
                                if (num2 != dt.Columns.Count)
                                {
                                    flag = false;
                                }
                            }
                        }
                        // Skips rows in which every cell is DBNull. Such a row has already
                        // advanced the progress counter and the row count text, but it adds
                        // nothing to the result.
                        if (flag && (num2 == dt.Columns.Count))
                        {
                            continue;
                        }
                    }
                    catch
                    {
                    }
                    // str receives the raw text of whichever date column is being parsed, and time
                    // receives the parsed value. Both are reused by the SlipETA and TxnDate steps
                    // of the same row.
                    string str = string.Empty;
                    DateTime time = new DateTime();
                    // A fresh entry for the row. In the grouped branch below, it is replaced by
                    // the result of FindRefNumberEntry.
                    POSTransferSlipQBEntry item = new POSTransferSlipQBEntry();
                    // Ungrouped branch: the table has no RefNumber column, so every non-blank row
                    // becomes its own entry with at most one line item, built from that row alone.
                    if (!dt.Columns.Contains("RefNumber"))
                    {
                        item = new POSTransferSlipQBEntry();
                        if (dt.Columns.Contains("RefNumber") && (row["RefNumber"].ToString() != string.Empty))
                        {
                            item.RefNumber = row["RefNumber"].ToString();
                        }
                        // Associate is kept as given when it is 31 characters or fewer (0x1f is
                        // 31). A 40-character value raises a dialog. Ignore keeps its first 31
                        // characters, and Abort keeps all 40 and stops every later prompt in this
                        // import.
                        if (dt.Columns.Contains("Associate") && (row["Associate"].ToString() != string.Empty))
                        {
                            if (row["Associate"].ToString().Length > 0x1f)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    // ShowMessage returns a DialogResult that is compared by its
                                    // enum name. Only Cancel, No, Ignore and Abort are acted on.
                                    // Any other answer leaves Associate unset, and processing
                                    // carries on with the next field.
                                    DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Associate (" + row["Associate"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    // Cancel moves straight to the next row. Because this row's
                                    // entry is added to the collection only at the end of the
                                    // branch, the whole row is left out of the result.
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    // No abandons the whole import. Returning null discards every
                                    // entry already built, not just this row.
                                    if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    // Ignore shortens the value to the 31-character limit and
                                    // carries on with the row.
                                    if (Convert.ToString(result) == "Ignore")
                                    {
                                        item.Associate = row["Associate"].ToString().Substring(0, 0x1f);
                                    }
                                    // Abort keeps the full value and sets isIgnoreAll. Every later
                                    // limit or parse failure in this call is then accepted without
                                    // a dialog.
                                    if (Convert.ToString(result) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        item.Associate = row["Associate"].ToString();
                                    }
                                }
                                else
                                {
                                    // Reached only after an earlier Abort: the over-long value is
                                    // stored untruncated and no dialog is shown.
                                    item.Associate = row["Associate"].ToString();
                                }
                            }
                            else
                            {
                                item.Associate = row["Associate"].ToString();
                            }
                        }
                        // Carrier follows the same 31-character rule and the same four dialog
                        // answers as Associate. For example, a 35-character carrier name answered
                        // with Ignore is cut to its first 31 characters.
                        if (dt.Columns.Contains("Carrier") && (row["Carrier"].ToString() != string.Empty))
                        {
                            if (row["Carrier"].ToString().Length > 0x1f)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result2 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Carrier (" + row["Carrier"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    // As with every dialog in this method, Cancel skips the row,
                                    // No ends the import with null, Ignore truncates, and Abort
                                    // keeps the value and silences later prompts.
                                    if (Convert.ToString(result2) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result2) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result2) == "Ignore")
                                    {
                                        item.Carrier = row["Carrier"].ToString().Substring(0, 0x1f);
                                    }
                                    if (Convert.ToString(result2) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        item.Carrier = row["Carrier"].ToString();
                                    }
                                }
                                else
                                {
                                    item.Carrier = row["Carrier"].ToString();
                                }
                            }
                            else
                            {
                                item.Carrier = row["Carrier"].ToString();
                            }
                        }
                        // Comments are limited to 31 characters like Associate and Carrier, so
                        // longer free text always triggers either a prompt or, after Abort, silent
                        // acceptance.
                        if (dt.Columns.Contains("Comments") && (row["Comments"].ToString() != string.Empty))
                        {
                            if (row["Comments"].ToString().Length > 0x1f)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result3 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Comments (" + row["Comments"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result3) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result3) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result3) == "Ignore")
                                    {
                                        item.Comments = row["Comments"].ToString().Substring(0, 0x1f);
                                    }
                                    if (Convert.ToString(result3) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        item.Comments = row["Comments"].ToString();
                                    }
                                }
                                else
                                {
                                    item.Comments = row["Comments"].ToString();
                                }
                            }
                            else
                            {
                                item.Comments = row["Comments"].ToString();
                            }
                        }
                        // Freight must be numeric. A value that decimal.TryParse accepts is
                        // reformatted, and one it rejects raises a dialog instead of being
                        // truncated.
                        if (dt.Columns.Contains("Freight") && (row["Freight"].ToString() != string.Empty))
                        {
                            decimal num6;
                            // TryParse uses the current culture, so whether a comma or a dot
                            // counts as the decimal separator depends on the machine's regional
                            // settings.
                            if (!decimal.TryParse(row["Freight"].ToString(), out num6))
                            {
                                if (!this.isIgnoreAll)
                                {
                                    // For an unparsable freight value, there is no shorter form to
                                    // fall back on, so Ignore and Abort both keep the original
                                    // text unchanged.
                                    DialogResult result4 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Freight ( " + row["Freight"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result4) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result4) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result4) == "Ignore")
                                    {
                                        // Ignore keeps the unparsed text as it was; it is not
                                        // reformatted or truncated.
                                        item.Freight = row["Freight"].ToString();
                                    }
                                    if (Convert.ToString(result4) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        item.Freight = row["Freight"].ToString();
                                    }
                                }
                                else
                                {
                                    item.Freight = row["Freight"].ToString();
                                }
                            }
                            else
                            {
                                // Pads to at least 8 integer digits and exactly 6 decimals. "12.5"
                                // becomes "00000012.500000", and 123456789 becomes
                                // "123456789.000000", because extra integer digits simply widen
                                // the result. The value passes through double, so a decimal with
                                // more significant digits than a double holds may be rounded here.
                                item.Freight = string.Format("{0:00000000.000000}", Convert.ToDouble(row["Freight"].ToString()));
                            }
                        }
                        // FromStoreNumber has a 20-character limit. For example, a 25-character
                        // value answered with Ignore keeps its first 20 characters.
                        if (dt.Columns.Contains("FromStoreNumber") && (row["FromStoreNumber"].ToString() != string.Empty))
                        {
                            if (row["FromStoreNumber"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result5 = DataProcessingBlocks.CommonUtilities.ShowMessage("This FromStoreNumber(" + row["FromStoreNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result5) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result5) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result5) == "Ignore")
                                    {
                                        item.FromStoreNumber = row["FromStoreNumber"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(result5) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        item.FromStoreNumber = row["FromStoreNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    item.FromStoreNumber = row["FromStoreNumber"].ToString();
                                }
                            }
                            else
                            {
                                item.FromStoreNumber = row["FromStoreNumber"].ToString();
                            }
                        }
                        // The literal "<None>" is treated like an empty cell, so SlipETA is left
                        // unset for either value.
                        if (dt.Columns.Contains("SlipETA") && ((row["SlipETA"].ToString() != "<None>") && (row["SlipETA"].ToString() != string.Empty)))
                        {
                            str = row["SlipETA"].ToString();
                            // First tries the current culture's parsing rules. If those fail, it
                            // tries an exact day/month/four-digit-year pattern in the invariant
                            // culture. So text with the day first, which a month-first culture
                            // rejects, can still be accepted by the second attempt.
                            if (!DateTime.TryParse(str, out time))
                            {
                                DateTime time2 = new DateTime();
                                bool flag2 = false;
                                try
                                {
                                    // ParseExact throws when the text does not match the pattern.
                                    // The catch turns that into flag2 = false, which leads to the
                                    // dialog below.
                                    time2 = DateTime.ParseExact(str, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    flag2 = true;
                                }
                                catch
                                {
                                    flag2 = false;
                                }
                                if (!flag2)
                                {
                                    // Neither parse succeeded. Ignore and Abort both store the raw
                                    // text as SlipETA, because there is no way to shorten a date
                                    // into validity.
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result6 = DataProcessingBlocks.CommonUtilities.ShowMessage("This SlipETA (" + str + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result6) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result6) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result6) == "Ignore")
                                        {
                                            item.SlipETA = str;
                                        }
                                        if (Convert.ToString(result6) == "Abort")
                                        {
                                            this.isIgnoreAll = true;
                                            item.SlipETA = str;
                                        }
                                    }
                                    else
                                    {
                                        item.SlipETA = str;
                                    }
                                }
                                else
                                {
                                    time = time2;
                                    // A date read through the day-first pattern is stored in
                                    // year-month-day form with hyphens, the same form used for
                                    // dates parsed through the current culture.
                                    item.SlipETA = time2.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                // Convert.ToDateTime and DateTime.Parse both re-read str under the
                                // current culture, which TryParse has just accepted. They
                                // therefore yield the same date already in time, and SlipETA is
                                // written as yyyy-MM-dd.
                                time = Convert.ToDateTime(str);
                                item.SlipETA = DateTime.Parse(str).ToString("yyyy-MM-dd");
                            }
                        }
                        // ToStoreNumber has the same 20-character limit as FromStoreNumber, with
                        // the same prompt and truncation rules.
                        if (dt.Columns.Contains("ToStoreNumber") && (row["ToStoreNumber"].ToString() != string.Empty))
                        {
                            if (row["ToStoreNumber"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result7 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ToStoreNumber(" + row["ToStoreNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result7) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result7) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result7) == "Ignore")
                                    {
                                        item.ToStoreNumber = row["ToStoreNumber"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(result7) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        item.ToStoreNumber = row["ToStoreNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    item.ToStoreNumber = row["ToStoreNumber"].ToString();
                                }
                            }
                            else
                            {
                                item.ToStoreNumber = row["ToStoreNumber"].ToString();
                            }
                        }
                        // TxnDate is validated exactly like SlipETA, independently of it. A bad
                        // SlipETA answered with Ignore does not change how TxnDate is checked.
                        if (dt.Columns.Contains("TxnDate") && ((row["TxnDate"].ToString() != "<None>") && (row["TxnDate"].ToString() != string.Empty)))
                        {
                            str = row["TxnDate"].ToString();
                            if (!DateTime.TryParse(str, out time))
                            {
                                DateTime time3 = new DateTime();
                                bool flag3 = false;
                                try
                                {
                                    // Second attempt, using a day-first pattern in the invariant
                                    // culture. Its failure is caught and recorded in flag3 rather
                                    // than raised.
                                    time3 = DateTime.ParseExact(str, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    flag3 = true;
                                }
                                catch
                                {
                                    flag3 = false;
                                }
                                if (!flag3)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result8 = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnDate (" + str + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result8) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result8) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result8) == "Ignore")
                                        {
                                            item.TxnDate = str;
                                        }
                                        if (Convert.ToString(result8) == "Abort")
                                        {
                                            this.isIgnoreAll = true;
                                            item.TxnDate = str;
                                        }
                                    }
                                    else
                                    {
                                        item.TxnDate = str;
                                    }
                                }
                                else
                                {
                                    time = time3;
                                    // Normalises a day-first date to year-month-day text before
                                    // storing it.
                                    item.TxnDate = time3.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                time = Convert.ToDateTime(str);
                                item.TxnDate = DateTime.Parse(str).ToString("yyyy-MM-dd");
                            }
                        }
                        // TxnState is matched case-insensitively against the TxnState enum and
                        // stored as the member's declared name, so differently cased input is
                        // normalised. A numeric string also parses; if no member has that value,
                        // it comes back as the same digits. Text that fails to parse is kept as
                        // typed, without any dialog.
                        if (dt.Columns.Contains("TxnState") && (row["TxnState"].ToString() != string.Empty))
                        {
                            try
                            {
                                item.TxnState = Convert.ToString((TxnState) Enum.Parse(typeof(TxnState), row["TxnState"].ToString(), true));
                            }
                            catch
                            {
                                item.TxnState = row["TxnState"].ToString();
                            }
                        }
                        // Workstation is limited to 20 characters, with the same prompt and
                        // truncation rules as the store numbers.
                        if (dt.Columns.Contains("Workstation") && (row["Workstation"].ToString() != string.Empty))
                        {
                            if (row["Workstation"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result9 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Workstation(" + row["Workstation"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result9) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result9) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result9) == "Ignore")
                                    {
                                        item.Workstation = row["Workstation"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(result9) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        item.Workstation = row["Workstation"].ToString();
                                    }
                                }
                                else
                                {
                                    item.Workstation = row["Workstation"].ToString();
                                }
                            }
                            else
                            {
                                item.Workstation = row["Workstation"].ToString();
                            }
                        }
                        // The single line item this row can contribute. Header fields were read
                        // above, and the fields below describe the line.
                        QBPOSEntities.TransferSlipItemAdd add = new QBPOSEntities.TransferSlipItemAdd();
                        // The item name is stored in ListID. The check allows 31 characters, while
                        // Ignore keeps only the first 30. So a 35-character name answered with
                        // Ignore becomes 30 characters long.
                        if (dt.Columns.Contains("ItemName") && (row["ItemName"].ToString() != string.Empty))
                        {
                            if (row["ItemName"].ToString().Length > 0x1f)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result10 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ItemName(" + row["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result10) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result10) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result10) == "Ignore")
                                    {
                                        add.ListID = row["ItemName"].ToString().Substring(0, 30);
                                    }
                                    if (Convert.ToString(result10) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        add.ListID = row["ItemName"].ToString();
                                    }
                                }
                                else
                                {
                                    add.ListID = row["ItemName"].ToString();
                                }
                            }
                            else
                            {
                                add.ListID = row["ItemName"].ToString();
                            }
                        }
                        // An ALU replaces whatever ListID the item name produced, but only when
                        // the ALU is at most 20 characters and the shared ALULookup setting is on.
                        // The ternary comparing 1 with 0 is equivalent to the plain condition. A
                        // null lookup result leaves ListID null even if ItemName was given.
                        if (((((dt.Columns.Contains("ALU") && (row["ALU"].ToString() != string.Empty)) && (row["ALU"].ToString().Length <= 20)) && DataProcessingBlocks.CommonUtilities.GetInstance().ALULookup) ? 1 : 0) != 0)
                        {
                            add.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, null, row["ALU"].ToString());
                        }
                        // The department is stored on the shared CommonUtilities instance rather
                        // than on the line, so each row overwrites the value the previous row left
                        // there. The limit is 30 characters, and Ignore keeps exactly 30.
                        if (dt.Columns.Contains("ItemInventoryDepartment") && (row["ItemInventoryDepartment"].ToString() != string.Empty))
                        {
                            if (row["ItemInventoryDepartment"].ToString().Length > 30)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result11 = DataProcessingBlocks.CommonUtilities.ShowMessage("This  ItemInventory Department (" + row["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result11) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result11) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result11) == "Ignore")
                                    {
                                        DataProcessingBlocks.CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                    }
                                    if (Convert.ToString(result11) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        DataProcessingBlocks.CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                                    }
                                }
                                else
                                {
                                    DataProcessingBlocks.CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                                }
                            }
                            else
                            {
                                DataProcessingBlocks.CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                            }
                        }
                        // Qty is handled as text, and only its length is checked against 20.
                        // "12.5" or even a non-numeric string shorter than 21 characters passes
                        // through unchanged.
                        if (dt.Columns.Contains("Qty") && (row["Qty"].ToString() != string.Empty))
                        {
                            if (row["Qty"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result12 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Qty(" + row["Qty"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result12) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result12) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result12) == "Ignore")
                                    {
                                        add.Qty = row["Qty"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(result12) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        add.Qty = row["Qty"].ToString();
                                    }
                                }
                                else
                                {
                                    add.Qty = row["Qty"].ToString();
                                }
                            }
                            else
                            {
                                add.Qty = row["Qty"].ToString();
                            }
                        }
                        // SerialNumber has a 20-character limit. The value does not count toward
                        // the test that decides whether the line is attached.
                        if (dt.Columns.Contains("SerialNumber") && (row["SerialNumber"].ToString() != string.Empty))
                        {
                            if (row["SerialNumber"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result13 = DataProcessingBlocks.CommonUtilities.ShowMessage("This SerialNumber(" + row["SerialNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result13) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result13) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result13) == "Ignore")
                                    {
                                        add.SerialNumber = row["SerialNumber"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(result13) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        add.SerialNumber = row["SerialNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    add.SerialNumber = row["SerialNumber"].ToString();
                                }
                            }
                            else
                            {
                                add.SerialNumber = row["SerialNumber"].ToString();
                            }
                        }
                        // UnitOfMeasure has a 20-character limit, and a non-empty value alone is
                        // enough to keep the line.
                        if (dt.Columns.Contains("UnitOfMeasure") && (row["UnitOfMeasure"].ToString() != string.Empty))
                        {
                            if (row["UnitOfMeasure"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result14 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure(" + row["UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result14) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result14) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result14) == "Ignore")
                                    {
                                        add.UnitOfMeasure = row["UnitOfMeasure"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(result14) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        add.UnitOfMeasure = row["UnitOfMeasure"].ToString();
                                    }
                                }
                                else
                                {
                                    add.UnitOfMeasure = row["UnitOfMeasure"].ToString();
                                }
                            }
                            else
                            {
                                add.UnitOfMeasure = row["UnitOfMeasure"].ToString();
                            }
                        }
                        // UPC lookup runs after the ALU lookup, so when both are enabled and
                        // present, the UPC result wins. It requires a UPC of at most 18 characters
                        // (0x12) and the UPCLookup setting. A non-null result clears Desc1 on the
                        // line.
                        if (((((dt.Columns.Contains("UPC") && (row["UPC"].ToString() != string.Empty)) && (row["UPC"].ToString().Length <= 0x12)) && DataProcessingBlocks.CommonUtilities.GetInstance().UPCLookup) ? 1 : 0) != 0)
                        {
                            add.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, row["UPC"].ToString(), null);
                            if (add.ListID != null)
                            {
                                add.Desc1 = null;
                            }
                        }
                        // The line is attached only if it has a ListID, a Qty or a UnitOfMeasure.
                        // A row carrying only a serial number still yields an entry, but one with
                        // no lines.
                        if (((add.ListID != null) || (add.Qty != null)) || (add.UnitOfMeasure != null))
                        {
                            item.TransferSlipItemAdd.Add(add);
                        }
                        // In the ungrouped branch, each row that survives its dialogs adds exactly
                        // one entry.
                        postransferslipqbentrycollection.Add(item);
                    }
                    else
                    {
                        // Grouped branch: looks for an entry already built from an earlier row
                        // with the same RefNumber, so later rows extend that entry instead of
                        // creating another.
                        item = postransferslipqbentrycollection.FindRefNumberEntry(row["RefNumber"].ToString());
                        // This is the first row for its RefNumber. Its header columns define the
                        // entry, and header columns in later rows with the same RefNumber are
                        // never read.
                        if (item == null)
                        {
                            item = new POSTransferSlipQBEntry();
                            // The key used for grouping is also copied into the entry here, so
                            // FindRefNumberEntry can match later rows against it.
                            if (dt.Columns.Contains("RefNumber") && (row["RefNumber"].ToString() != string.Empty))
                            {
                                item.RefNumber = row["RefNumber"].ToString();
                            }
                            // Associate for a new grouped entry: 31-character limit, and Ignore
                            // keeps the first 31 characters.
                            if (dt.Columns.Contains("Associate") && (row["Associate"].ToString() != string.Empty))
                            {
                                if (row["Associate"].ToString().Length > 0x1f)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result17 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Associate (" + row["Associate"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result17) == "Cancel")
                                        {
                                            // Cancel here means the entry was never added. A later
                                            // row with the same RefNumber is then treated as the
                                            // first one and supplies the header itself.
                                            continue;
                                        }
                                        if (Convert.ToString(result17) == "No")
                                        {
                                            // No discards every entry built so far, including
                                            // fully built groups from earlier rows.
                                            return null;
                                        }
                                        if (Convert.ToString(result17) == "Ignore")
                                        {
                                            item.Associate = row["Associate"].ToString().Substring(0, 0x1f);
                                        }
                                        if (Convert.ToString(result17) == "Abort")
                                        {
                                            // Abort sets isIgnoreAll for the remaining rows of
                                            // this call, not just for this group.
                                            this.isIgnoreAll = true;
                                            item.Associate = row["Associate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        item.Associate = row["Associate"].ToString();
                                    }
                                }
                                else
                                {
                                    item.Associate = row["Associate"].ToString();
                                }
                            }
                            // Carrier is read only from the first row of a group. A longer carrier
                            // given on a later row of the same RefNumber is never checked or used.
                            if (dt.Columns.Contains("Carrier") && (row["Carrier"].ToString() != string.Empty))
                            {
                                if (row["Carrier"].ToString().Length > 0x1f)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result18 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Carrier (" + row["Carrier"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result18) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result18) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result18) == "Ignore")
                                        {
                                            item.Carrier = row["Carrier"].ToString().Substring(0, 0x1f);
                                        }
                                        if (Convert.ToString(result18) == "Abort")
                                        {
                                            this.isIgnoreAll = true;
                                            item.Carrier = row["Carrier"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        item.Carrier = row["Carrier"].ToString();
                                    }
                                }
                                else
                                {
                                    item.Carrier = row["Carrier"].ToString();
                                }
                            }
                            // Comments for the group header, with the same 31-character rule.
                            // Comments on later rows of the group are ignored.
                            if (dt.Columns.Contains("Comments") && (row["Comments"].ToString() != string.Empty))
                            {
                                if (row["Comments"].ToString().Length > 0x1f)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result19 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Comments (" + row["Comments"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result19) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result19) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result19) == "Ignore")
                                        {
                                            item.Comments = row["Comments"].ToString().Substring(0, 0x1f);
                                        }
                                        if (Convert.ToString(result19) == "Abort")
                                        {
                                            this.isIgnoreAll = true;
                                            item.Comments = row["Comments"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        item.Comments = row["Comments"].ToString();
                                    }
                                }
                                else
                                {
                                    item.Comments = row["Comments"].ToString();
                                }
                            }
                            // Freight is also a header value, so only the first row of a group
                            // determines it. The parse and format rules match the ungrouped
                            // branch.
                            if (dt.Columns.Contains("Freight") && (row["Freight"].ToString() != string.Empty))
                            {
                                decimal num8;
                                if (!decimal.TryParse(row["Freight"].ToString(), out num8))
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result20 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Freight ( " + row["Freight"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result20) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result20) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result20) == "Ignore")
                                        {
                                            item.Freight = row["Freight"].ToString();
                                        }
                                        if (Convert.ToString(result20) == "Abort")
                                        {
                                            this.isIgnoreAll = true;
                                            item.Freight = row["Freight"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        item.Freight = row["Freight"].ToString();
                                    }
                                }
                                else
                                {
                                    // Freight is formatted with the same eight-integer-digit,
                                    // six-decimal pattern, so "7" becomes "00000007.000000".
                                    item.Freight = string.Format("{0:00000000.000000}", Convert.ToDouble(row["Freight"].ToString()));
                                }
                            }
                            // FromStoreNumber for the group header, with a 20-character limit.
                            if (dt.Columns.Contains("FromStoreNumber") && (row["FromStoreNumber"].ToString() != string.Empty))
                            {
                                if (row["FromStoreNumber"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result21 = DataProcessingBlocks.CommonUtilities.ShowMessage("This FromStoreNumber(" + row["FromStoreNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result21) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result21) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result21) == "Ignore")
                                        {
                                            item.FromStoreNumber = row["FromStoreNumber"].ToString().Substring(0, 20);
                                        }
                                        if (Convert.ToString(result21) == "Abort")
                                        {
                                            this.isIgnoreAll = true;
                                            item.FromStoreNumber = row["FromStoreNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        item.FromStoreNumber = row["FromStoreNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    item.FromStoreNumber = row["FromStoreNumber"].ToString();
                                }
                            }
                            // SlipETA for the group header, skipping "<None>" and empty cells. It
                            // goes through the same two-step parse as in the ungrouped branch.
                            if (dt.Columns.Contains("SlipETA") && ((row["SlipETA"].ToString() != "<None>") && (row["SlipETA"].ToString() != string.Empty)))
                            {
                                str = row["SlipETA"].ToString();
                                if (!DateTime.TryParse(str, out time))
                                {
                                    DateTime time4 = new DateTime();
                                    bool flag4 = false;
                                    try
                                    {
                                        // The fallback day-first pattern. A mismatch throws, and
                                        // the catch records it in flag4.
                                        time4 = DateTime.ParseExact(str, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        flag4 = true;
                                    }
                                    catch
                                    {
                                        flag4 = false;
                                    }
                                    if (!flag4)
                                    {
                                        if (!this.isIgnoreAll)
                                        {
                                            DialogResult result22 = DataProcessingBlocks.CommonUtilities.ShowMessage("This SlipETA (" + str + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result22) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (Convert.ToString(result22) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result22) == "Ignore")
                                            {
                                                item.SlipETA = str;
                                            }
                                            if (Convert.ToString(result22) == "Abort")
                                            {
                                                this.isIgnoreAll = true;
                                                item.SlipETA = str;
                                            }
                                        }
                                        else
                                        {
                                            item.SlipETA = str;
                                        }
                                    }
                                    else
                                    {
                                        time = time4;
                                        // A date accepted by the fallback pattern is stored as
                                        // year-month-day text.
                                        item.SlipETA = time4.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    time = Convert.ToDateTime(str);
                                    item.SlipETA = DateTime.Parse(str).ToString("yyyy-MM-dd");
                                }
                            }
                            // ToStoreNumber for the group header, with a 20-character limit.
                            if (dt.Columns.Contains("ToStoreNumber") && (row["ToStoreNumber"].ToString() != string.Empty))
                            {
                                if (row["ToStoreNumber"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result23 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ToStoreNumber(" + row["ToStoreNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result23) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result23) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result23) == "Ignore")
                                        {
                                            item.ToStoreNumber = row["ToStoreNumber"].ToString().Substring(0, 20);
                                        }
                                        if (Convert.ToString(result23) == "Abort")
                                        {
                                            this.isIgnoreAll = true;
                                            item.ToStoreNumber = row["ToStoreNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        item.ToStoreNumber = row["ToStoreNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    item.ToStoreNumber = row["ToStoreNumber"].ToString();
                                }
                            }
                            // TxnDate for the group header. It is parsed separately from SlipETA,
                            // though both reuse the str and time variables.
                            if (dt.Columns.Contains("TxnDate") && ((row["TxnDate"].ToString() != "<None>") && (row["TxnDate"].ToString() != string.Empty)))
                            {
                                str = row["TxnDate"].ToString();
                                if (!DateTime.TryParse(str, out time))
                                {
                                    DateTime time5 = new DateTime();
                                    bool flag5 = false;
                                    try
                                    {
                                        time5 = DateTime.ParseExact(str, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        flag5 = true;
                                    }
                                    catch
                                    {
                                        flag5 = false;
                                    }
                                    if (!flag5)
                                    {
                                        if (!this.isIgnoreAll)
                                        {
                                            DialogResult result24 = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnDate (" + str + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result24) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (Convert.ToString(result24) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result24) == "Ignore")
                                            {
                                                item.TxnDate = str;
                                            }
                                            if (Convert.ToString(result24) == "Abort")
                                            {
                                                this.isIgnoreAll = true;
                                                item.TxnDate = str;
                                            }
                                        }
                                        else
                                        {
                                            item.TxnDate = str;
                                        }
                                    }
                                    else
                                    {
                                        time = time5;
                                        item.TxnDate = time5.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    time = Convert.ToDateTime(str);
                                    item.TxnDate = DateTime.Parse(str).ToString("yyyy-MM-dd");
                                }
                            }
                            // TxnState for the group header. It is normalised through the enum
                            // when possible and otherwise kept as typed, without any dialog.
                            if (dt.Columns.Contains("TxnState") && (row["TxnState"].ToString() != string.Empty))
                            {
                                try
                                {
                                    item.TxnState = Convert.ToString((TxnState) Enum.Parse(typeof(TxnState), row["TxnState"].ToString(), true));
                                }
                                catch
                                {
                                    item.TxnState = row["TxnState"].ToString();
                                }
                            }
                            // Workstation for the group header, with a 20-character limit.
                            if (dt.Columns.Contains("Workstation") && (row["Workstation"].ToString() != string.Empty))
                            {
                                if (row["Workstation"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result25 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Workstation(" + row["Workstation"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result25) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result25) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result25) == "Ignore")
                                        {
                                            item.Workstation = row["Workstation"].ToString().Substring(0, 20);
                                        }
                                        if (Convert.ToString(result25) == "Abort")
                                        {
                                            this.isIgnoreAll = true;
                                            item.Workstation = row["Workstation"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        item.Workstation = row["Workstation"].ToString();
                                    }
                                }
                                else
                                {
                                    item.Workstation = row["Workstation"].ToString();
                                }
                            }
                            // First line of the new group. Later rows with the same RefNumber
                            // append theirs through the add2 path below.
                            QBPOSEntities.TransferSlipItemAdd add = new QBPOSEntities.TransferSlipItemAdd();
                            // ItemName becomes the line's ListID. The limit is checked at 31
                            // characters, but Ignore keeps 30.
                            if (dt.Columns.Contains("ItemName") && (row["ItemName"].ToString() != string.Empty))
                            {
                                if (row["ItemName"].ToString().Length > 0x1f)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result26 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ItemName(" + row["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result26) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result26) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result26) == "Ignore")
                                        {
                                            add.ListID = row["ItemName"].ToString().Substring(0, 30);
                                        }
                                        if (Convert.ToString(result26) == "Abort")
                                        {
                                            this.isIgnoreAll = true;
                                            add.ListID = row["ItemName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        add.ListID = row["ItemName"].ToString();
                                    }
                                }
                                else
                                {
                                    add.ListID = row["ItemName"].ToString();
                                }
                            }
                            // ALU lookup under the same conditions as the ungrouped branch. It
                            // overrides the ListID taken from ItemName.
                            if (((((dt.Columns.Contains("ALU") && (row["ALU"].ToString() != string.Empty)) && (row["ALU"].ToString().Length <= 20)) && DataProcessingBlocks.CommonUtilities.GetInstance().ALULookup) ? 1 : 0) != 0)
                            {
                                add.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, null, row["ALU"].ToString());
                            }
                            // Department goes to the shared CommonUtilities instance. Only the
                            // value from the last row processed survives the loop.
                            if (dt.Columns.Contains("ItemInventoryDepartment") && (row["ItemInventoryDepartment"].ToString() != string.Empty))
                            {
                                if (row["ItemInventoryDepartment"].ToString().Length > 30)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result27 = DataProcessingBlocks.CommonUtilities.ShowMessage("This  ItemInventory Department (" + row["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result27) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result27) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result27) == "Ignore")
                                        {
                                            DataProcessingBlocks.CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                        }
                                        if (Convert.ToString(result27) == "Abort")
                                        {
                                            this.isIgnoreAll = true;
                                            DataProcessingBlocks.CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        DataProcessingBlocks.CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                                    }
                                }
                                else
                                {
                                    DataProcessingBlocks.CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                                }
                            }
                            // Qty is length-checked only, not parsed.
                            if (dt.Columns.Contains("Qty") && (row["Qty"].ToString() != string.Empty))
                            {
                                if (row["Qty"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result28 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Qty(" + row["Qty"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result28) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result28) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result28) == "Ignore")
                                        {
                                            add.Qty = row["Qty"].ToString().Substring(0, 20);
                                        }
                                        if (Convert.ToString(result28) == "Abort")
                                        {
                                            this.isIgnoreAll = true;
                                            add.Qty = row["Qty"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        add.Qty = row["Qty"].ToString();
                                    }
                                }
                                else
                                {
                                    add.Qty = row["Qty"].ToString();
                                }
                            }
                            // SerialNumber has a 20-character limit and does not affect whether
                            // the line is attached.
                            if (dt.Columns.Contains("SerialNumber") && (row["SerialNumber"].ToString() != string.Empty))
                            {
                                if (row["SerialNumber"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result29 = DataProcessingBlocks.CommonUtilities.ShowMessage("This SerialNumber(" + row["SerialNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result29) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result29) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result29) == "Ignore")
                                        {
                                            add.SerialNumber = row["SerialNumber"].ToString().Substring(0, 20);
                                        }
                                        if (Convert.ToString(result29) == "Abort")
                                        {
                                            this.isIgnoreAll = true;
                                            add.SerialNumber = row["SerialNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        add.SerialNumber = row["SerialNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    add.SerialNumber = row["SerialNumber"].ToString();
                                }
                            }
                            // UnitOfMeasure has a 20-character limit.
                            if (dt.Columns.Contains("UnitOfMeasure") && (row["UnitOfMeasure"].ToString() != string.Empty))
                            {
                                if (row["UnitOfMeasure"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result30 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure(" + row["UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result30) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result30) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result30) == "Ignore")
                                        {
                                            add.UnitOfMeasure = row["UnitOfMeasure"].ToString().Substring(0, 20);
                                        }
                                        if (Convert.ToString(result30) == "Abort")
                                        {
                                            this.isIgnoreAll = true;
                                            add.UnitOfMeasure = row["UnitOfMeasure"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        add.UnitOfMeasure = row["UnitOfMeasure"].ToString();
                                    }
                                }
                                else
                                {
                                    add.UnitOfMeasure = row["UnitOfMeasure"].ToString();
                                }
                            }
                            // The UPC lookup overrides both ItemName and ALU, and it clears Desc1
                            // when it finds an item.
                            if (((((dt.Columns.Contains("UPC") && (row["UPC"].ToString() != string.Empty)) && (row["UPC"].ToString().Length <= 0x12)) && DataProcessingBlocks.CommonUtilities.GetInstance().UPCLookup) ? 1 : 0) != 0)
                            {
                                add.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, row["UPC"].ToString(), null);
                                if (add.ListID != null)
                                {
                                    add.Desc1 = null;
                                }
                            }
                            // The same attach rule as elsewhere: ListID, Qty or UnitOfMeasure must
                            // be set.
                            if (((add.ListID != null) || (add.Qty != null)) || (add.UnitOfMeasure != null))
                            {
                                item.TransferSlipItemAdd.Add(add);
                            }
                            // The new group's entry joins the collection only here, after all of
                            // its header dialogs have passed.
                            postransferslipqbentrycollection.Add(item);
                            // Ends this row so the add-line-only path below does not also run and
                            // attach the same row a second time.
                            continue;
                        }
                        // The RefNumber already has an entry. This row contributes only a line,
                        // and its header columns are not read at all.
                        QBPOSEntities.TransferSlipItemAdd add2 = new QBPOSEntities.TransferSlipItemAdd();
                        // ItemName checks and truncation match the other branches: the check is at
                        // 31 characters, while Ignore keeps 30.
                        if (dt.Columns.Contains("ItemName") && (row["ItemName"].ToString() != string.Empty))
                        {
                            if (row["ItemName"].ToString().Length > 0x1f)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result31 = DataProcessingBlocks.CommonUtilities.ShowMessage("This ItemName(" + row["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result31) == "Cancel")
                                    {
                                        // Cancel drops only this row's line. The entry is already
                                        // in the collection and keeps the lines added by earlier
                                        // rows.
                                        continue;
                                    }
                                    if (Convert.ToString(result31) == "No")
                                    {
                                        // No still abandons the whole import, including groups
                                        // that were complete.
                                        return null;
                                    }
                                    if (Convert.ToString(result31) == "Ignore")
                                    {
                                        add2.ListID = row["ItemName"].ToString().Substring(0, 30);
                                    }
                                    if (Convert.ToString(result31) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        add2.ListID = row["ItemName"].ToString();
                                    }
                                }
                                else
                                {
                                    add2.ListID = row["ItemName"].ToString();
                                }
                            }
                            else
                            {
                                add2.ListID = row["ItemName"].ToString();
                            }
                        }
                        // The ALU lookup may replace the ItemName-derived ListID for this added
                        // line.
                        if (((((dt.Columns.Contains("ALU") && (row["ALU"].ToString() != string.Empty)) && (row["ALU"].ToString().Length <= 20)) && DataProcessingBlocks.CommonUtilities.GetInstance().ALULookup) ? 1 : 0) != 0)
                        {
                            add2.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, null, row["ALU"].ToString());
                        }
                        // Even on append-only rows, the department overwrites the shared
                        // CommonUtilities value.
                        if (dt.Columns.Contains("ItemInventoryDepartment") && (row["ItemInventoryDepartment"].ToString() != string.Empty))
                        {
                            if (row["ItemInventoryDepartment"].ToString().Length > 30)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result32 = DataProcessingBlocks.CommonUtilities.ShowMessage("This  ItemInventory Department (" + row["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result32) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result32) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result32) == "Ignore")
                                    {
                                        DataProcessingBlocks.CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                    }
                                    if (Convert.ToString(result32) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        DataProcessingBlocks.CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                                    }
                                }
                                else
                                {
                                    DataProcessingBlocks.CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                                }
                            }
                            else
                            {
                                DataProcessingBlocks.CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                            }
                        }
                        // Qty for the added line is length-checked at 20 characters.
                        if (dt.Columns.Contains("Qty") && (row["Qty"].ToString() != string.Empty))
                        {
                            if (row["Qty"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result33 = DataProcessingBlocks.CommonUtilities.ShowMessage("This Qty(" + row["Qty"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result33) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result33) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result33) == "Ignore")
                                    {
                                        add2.Qty = row["Qty"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(result33) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        add2.Qty = row["Qty"].ToString();
                                    }
                                }
                                else
                                {
                                    add2.Qty = row["Qty"].ToString();
                                }
                            }
                            else
                            {
                                add2.Qty = row["Qty"].ToString();
                            }
                        }
                        // SerialNumber for the added line has a 20-character limit.
                        if (dt.Columns.Contains("SerialNumber") && (row["SerialNumber"].ToString() != string.Empty))
                        {
                            if (row["SerialNumber"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result34 = DataProcessingBlocks.CommonUtilities.ShowMessage("This SerialNumber(" + row["SerialNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result34) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result34) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result34) == "Ignore")
                                    {
                                        add2.SerialNumber = row["SerialNumber"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(result34) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        add2.SerialNumber = row["SerialNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    add2.SerialNumber = row["SerialNumber"].ToString();
                                }
                            }
                            else
                            {
                                add2.SerialNumber = row["SerialNumber"].ToString();
                            }
                        }
                        // UnitOfMeasure for the added line has a 20-character limit.
                        if (dt.Columns.Contains("UnitOfMeasure") && (row["UnitOfMeasure"].ToString() != string.Empty))
                        {
                            if (row["UnitOfMeasure"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result35 = DataProcessingBlocks.CommonUtilities.ShowMessage("This UnitOfMeasure(" + row["UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result35) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result35) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result35) == "Ignore")
                                    {
                                        add2.UnitOfMeasure = row["UnitOfMeasure"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(result35) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        add2.UnitOfMeasure = row["UnitOfMeasure"].ToString();
                                    }
                                }
                                else
                                {
                                    add2.UnitOfMeasure = row["UnitOfMeasure"].ToString();
                                }
                            }
                            else
                            {
                                add2.UnitOfMeasure = row["UnitOfMeasure"].ToString();
                            }
                        }
                        // The UPC lookup takes precedence over ALU for the added line, and it
                        // clears Desc1 when it returns an item.
                        if (((((dt.Columns.Contains("UPC") && (row["UPC"].ToString() != string.Empty)) && (row["UPC"].ToString().Length <= 0x12)) && DataProcessingBlocks.CommonUtilities.GetInstance().UPCLookup) ? 1 : 0) != 0)
                        {
                            add2.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, row["UPC"].ToString(), null);
                            if (add2.ListID != null)
                            {
                                add2.Desc1 = null;
                            }
                        }
                        // Appends the line to the existing entry. Three rows with RefNumber "A"
                        // yield one entry with up to three lines, depending on which lines pass
                        // this test.
                        if (((add2.ListID != null) || (add2.Qty != null)) || (add2.UnitOfMeasure != null))
                        {
                            item.TransferSlipItemAdd.Add(add2);
                        }
                    }
                }
                else
                {
                    // Cancellation was requested, so everything built so far is discarded and the
                    // caller receives null.
                    return null;
                }
            }
            // All rows were processed without a No answer or a cancellation, so the collection is
            // returned, possibly empty if every row was blank or skipped.
            return postransferslipqbentrycollection;
        }
    }
}
