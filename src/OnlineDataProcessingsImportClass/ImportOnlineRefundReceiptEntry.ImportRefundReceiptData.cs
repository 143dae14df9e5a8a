/*
 * Turns the rows of a mapped DataTable into RefundReceipt objects and groups rows that share a
 * DocNumber into one receipt. ImportOnlineRefundReceiptData walks the rows, reports progress to
 * the TransactionImporter form's BackgroundWorker and returns null if that worker is cancelled. A
 * row with a new DocNumber builds a full receipt; a row whose DocNumber matches an earlier receipt
 * only appends an item line and a shipping line. Each over-long or unparsable value goes through
 * CommonUtilities.ShowMessage, whose answer skips the row, ends the import with null, truncates or
 * keeps the value, or sets the static isIgnoreAll flag that silences later prompts until the next
 * call.
 */
namespace OnlineDataProcessingsImportClass
{
    using OnlineEntities;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;
    using TransactionImporter;
    using DataProcessingBlocks;

    public partial class ImportOnlineRefundReceiptEntry
    {
        /// <summary>
        /// MethodImplOptions.NoOptimization tells the runtime not to apply optimizations such as
        /// inlining when it compiles this method to native code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public ImportOnlineRefundReceiptQBEntryCollection ImportOnlineRefundReceiptData(DataTable dt, ref string logDirectory)
        {
            // Holds the receipts in the order their first row appears, and also acts as the lookup
            // table for later rows that repeat a DocNumber, so a row can only join a receipt that
            // an earlier row already added here.
            ImportOnlineRefundReceiptQBEntryCollection onlineRefundReceiptQBEntryCollection = new ImportOnlineRefundReceiptQBEntryCollection();
            // isIgnoreAll is static and is read below through the type name, so it outlives a
            // single call; resetting it here keeps an Abort answer given during a previous import
            // from silencing the prompts of this one.
            isIgnoreAll = false;
            isQuit = false;
            // 1-based position of the row being handled; it is advanced for every row, blank or
            // not, so the progress text counts table rows rather than receipts.
            int num1 = 1;
            // The progress reporter and cancel flag come from the open form named
            // TransactionImporter; that form must be open, because the looked-up form is cast and
            // its worker used without a null check.
            BackgroundWorker backgroundWorkerProcessLoader = ((TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            // Rows are handled strictly in table order, and grouping relies on that: a row can
            // join only a receipt created by a row above it, never one created further down.
            foreach (DataRow row in dt.Rows)
            {
                // Polled once per row before any work, so a cancel request takes effect at the
                // next row boundary and discards every receipt built so far by returning null.
                if (backgroundWorkerProcessLoader.CancellationPending)
                {
                    return null;
                }
                // Each row waits 100 ms before it is processed, so a table of 600 rows spends at
                // least 60 seconds in this pause alone, whatever the content of the rows.
                Thread.Sleep(100);
                // Percent complete multiplies before the integer division: row 3 of 8 reports 300
                // / 8 = 37, and the last row always reports exactly 100. An empty table never
                // enters the loop, so no division by a zero row count can happen.
                backgroundWorkerProcessLoader.ReportProgress(num1 * 100 / dt.Rows.Count);
                // The post-increment builds the text from the current row number first, so while
                // row 3 is processed the label reads "3 of 8 records" and num1 already holds 4.
                CommonUtilities.GetInstance().ValidateRowCount = (num1++) + " of " + dt.Rows.Count + " records";
                // Detects rows in which every column is DBNull so they can be skipped; any
                // exception thrown during the check is swallowed and the row is then processed as
                // a normal row.
                try
                {
                    // Counts DBNull cells in this row; compared with the column count after the
                    // loop.
                    int nullColumnCount = 0;
                    bool flag = false;
                    // Scans every column even after a non-null one has been found, because the
                    // decision depends on the final count and on the state of the last column.
                    for (int columnIndex = 0; columnIndex < dt.Columns.Count; columnIndex++)
                    {
                        // IsNull is true only for DBNull; a cell holding an empty string counts as
                        // filled here.
                        flag = row.IsNull(dt.Columns[columnIndex]);
                        if (flag)
                        {
                            nullColumnCount++;
                            // Resets the flag on every null except the one that brings the count
                            // up to the column total. With three columns all null, the count goes
                            // 1, 2, 3 and the flag is cleared after the first two, staying true
                            // only after the third.
                            if (nullColumnCount != dt.Columns.Count)
                            {
                                flag = false;
                            }
                        }
                    }
                    // Skips only rows where every column is DBNull. A row of empty strings is not
                    // skipped; it reaches the field blocks, where each empty cell is ignored. A
                    // table with zero columns leaves the flag false, so nothing is skipped.
                    if (flag && nullColumnCount == dt.Columns.Count)
                    {
                        continue;
                    }
                }
                catch
                {
                }
                // Scratch text shared by the TxnDate, LineSalesItemServiceDate and ShipDate
                // blocks; each block assigns it before reading it, so no date value carries over
                // from one block to another.
                string txnDate;
                // Stays null unless an earlier row with the same DocNumber already produced a
                // receipt; the null check below chooses between building a new receipt and
                // appending lines to an existing one.
                RefundReceipt refundReceipt = null;
                // Computed once and reused later: it controls the DocNumber lookup, whether a
                // class or tax code on its own is enough to attach the first sales line detail,
                // and the length limit applied to DepositToAccountRef.
                bool hasDocNumberColumn = dt.Columns.Contains("DocNumber");
                if (hasDocNumberColumn)
                {
                    // Looks up a receipt already in the collection using the raw cell text, where
                    // a DBNull cell reads as an empty string. When a receipt comes back, this row
                    // contributes only an item line and a shipping line to it and all its header
                    // columns are ignored.
                    refundReceipt = onlineRefundReceiptQBEntryCollection.FindRefundReceiptNumberEntry(row["DocNumber"].ToString());
                }
                // New-receipt branch: the receipt is added to the collection only at the very end,
                // so a Cancel answer anywhere in between drops this row completely and nothing of
                // it reaches the result.
                if (refundReceipt == null)
                {
                    // A fresh receipt owned by this row; fields whose cells are empty stay at
                    // whatever the RefundReceipt object holds by default.
                    refundReceipt = new RefundReceipt();
                    // An empty DocNumber cell leaves the property unset, so such a receipt carries
                    // no document number at all.
                    if (dt.Columns.Contains("DocNumber") && row["DocNumber"].ToString() != string.Empty)
                    {
                        // Values longer than 21 characters go through the prompt; 21 characters or
                        // fewer are stored unchanged in the else branch below.
                        if (row["DocNumber"].ToString().Length > 21)
                        {
                            // Once isIgnoreAll is set, no further prompts appear for any field in
                            // this import, and over-long values are stored in full instead of
                            // being truncated.
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                // The message quotes the offending value; the returned
                                // DialogResult is compared below by its enum name as text, such as
                                // "Cancel" or "Ignore".
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This DocNumber (" + row["DocNumber"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                // Cancel skips the whole row with continue; because the receipt is
                                // not yet in the collection, all values already read from this row
                                // are dropped with it.
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    // No ends the entire import and returns null, which also
                                    // throws away every receipt collected from earlier rows.
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    // Ignore truncates to the limit: a 25-character number keeps
                                    // its first 21 characters and loses the last 4.
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        refundReceipt.DocNumber = row["DocNumber"].ToString().Substring(0, 21);
                                    }
                                    // Abort keeps the full value and sets isIgnoreAll, so every
                                    // later problem in this call is accepted without asking. Any
                                    // other answer, such as Yes or OK, matches none of these
                                    // checks, leaves DocNumber unset and lets the row carry on.
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        refundReceipt.DocNumber = row["DocNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // Reached only after an earlier Abort in this import: the
                                // over-long value is kept whole without a prompt.
                                refundReceipt.DocNumber = row["DocNumber"].ToString();
                            }
                        }
                        else
                        {
                            // Within the limit; stored exactly as given, with no trimming of
                            // leading or trailing spaces.
                            refundReceipt.DocNumber = row["DocNumber"].ToString();
                        }
                    }
                    // TxnDate is normalised to yyyy-MM-dd text when it parses; the column's
                    // presence alone does nothing when the cell is empty.
                    if (dt.Columns.Contains("TxnDate"))
                    {
                        DateTime result10 = new DateTime();
                        // The literal "<None>" is treated like an empty cell, and a DBNull cell
                        // also reads as empty, so all three leave TxnDate unset without a prompt.
                        if (row["TxnDate"].ToString() != "<None>" && row["TxnDate"].ToString() != string.Empty)
                        {
                            txnDate = row["TxnDate"].ToString();
                            // The first attempt uses the current culture's date rules; only when
                            // that fails is a fixed day/month/year pattern tried.
                            if (!DateTime.TryParse(txnDate, out result10))
                            {
                                DateTime dateTime = new DateTime();
                                bool result11 = false;
                                try
                                {
                                    // ParseExact with dd/MM/yyyy and the invariant culture accepts
                                    // only a two-digit day, two-digit month and four-digit year
                                    // separated by slashes; any other shape throws, and the catch
                                    // below turns that into a failed parse.
                                    dateTime = DateTime.ParseExact(txnDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                    result11 = true;
                                }
                                catch
                                {
                                    result11 = false;
                                }
                                // Neither parse succeeded: the text is offered to the user and, if
                                // kept, stored exactly as typed instead of being reformatted.
                                if (!result11)
                                {
                                    if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This TxnDate (" + txnDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        // Cancel again drops the entire row, including the
                                        // DocNumber already set on the unsaved receipt.
                                        if (Convert.ToString(dialogResult) != "Cancel")
                                        {
                                            if (Convert.ToString(dialogResult) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(dialogResult) == "Ignore")
                                            {
                                                // Ignore and Abort both store the unparsed text,
                                                // because there is nothing to truncate in a date.
                                                refundReceipt.TxnDate = txnDate;
                                            }
                                            if (Convert.ToString(dialogResult) == "Abort")
                                            {
                                                ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                                refundReceipt.TxnDate = txnDate;
                                            }
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        // With isIgnoreAll already set, the unparsed date text is
                                        // stored without asking.
                                        refundReceipt.TxnDate = txnDate;
                                    }
                                }
                                else
                                {
                                    // The day-first fallback succeeded, so the value is rewritten
                                    // as yyyy-MM-dd: a slash-separated day/month/year cell becomes
                                    // year-month-day text.
                                    result10 = dateTime;
                                    refundReceipt.TxnDate = dateTime.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                // TryParse has already succeeded with the current culture, so
                                // Convert.ToDateTime and DateTime.Parse read the same text the
                                // same way; the stored value is its yyyy-MM-dd form, and any time
                                // of day in the cell is dropped by that format.
                                result10 = Convert.ToDateTime(txnDate);
                                refundReceipt.TxnDate = DateTime.Parse(txnDate).ToString("yyyy-MM-dd");
                            }
                        }
                    }
                    // PrivateNote allows up to 4000 characters; an empty cell leaves the property
                    // null rather than an empty string.
                    if (dt.Columns.Contains("PrivateNote") && row["PrivateNote"].ToString() != string.Empty)
                    {
                        if (row["PrivateNote"].ToString().Length > 4000)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This PrivateNote (" + row["PrivateNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the first 4000 characters, so a
                                        // 4500-character note loses its last 500.
                                        refundReceipt.PrivateNote = row["PrivateNote"].ToString().Substring(0, 4000);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        refundReceipt.PrivateNote = row["PrivateNote"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // Only reached after Abort earlier in this import; the full note,
                                // beyond 4000 characters, is stored.
                                refundReceipt.PrivateNote = row["PrivateNote"].ToString();
                            }
                        }
                        else
                        {
                            refundReceipt.PrivateNote = row["PrivateNote"].ToString();
                        }
                    }
                    // Each of the three custom field slots gets its own object, filled from a Name
                    // column and a Value column and attached only if at least one of the two was
                    // set.
                    CustomField customField1 = new CustomField();
                    if (dt.Columns.Contains("CustomFieldName1") && row["CustomFieldName1"].ToString() != string.Empty)
                    {
                        // The name is capped at 40 characters; a 45-character name prompts and, on
                        // Ignore, keeps its first 40.
                        if (row["CustomFieldName1"].ToString().Length > 40)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldName1 (" + row["CustomFieldName1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        customField1.Name = row["CustomFieldName1"].ToString().Substring(0, 40);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        customField1.Name = row["CustomFieldName1"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                customField1.Name = row["CustomFieldName1"].ToString();
                            }
                        }
                        else
                        {
                            customField1.Name = row["CustomFieldName1"].ToString();
                        }
                    }
                    // The value is checked independently of the name, so a slot may end up with a
                    // value but no name, or the reverse; both cases still count as present below.
                    if (dt.Columns.Contains("CustomFieldValue1") && row["CustomFieldValue1"].ToString() != string.Empty)
                    {
                        if (row["CustomFieldValue1"].ToString().Length > 40)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldValue1 (" + row["CustomFieldValue1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the first 40 characters of the value.
                                        customField1.Value = row["CustomFieldValue1"].ToString().Substring(0, 40);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        customField1.Value = row["CustomFieldValue1"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                customField1.Value = row["CustomFieldValue1"].ToString();
                            }
                        }
                        else
                        {
                            customField1.Value = row["CustomFieldValue1"].ToString();
                        }
                    }
                    // A slot is attached when either part is non-null. Slots are appended in order
                    // 1, 2, 3 but empty ones are skipped, so if only slot 3 has data the list
                    // holds a single entry at index 0.
                    if (customField1.Value != null || customField1.Name != null)
                    {
                        refundReceipt.CustomField.Add(customField1);
                    }
                    // Second slot, read from CustomFieldName2 and CustomFieldValue2 with the same
                    // 40-character limits as the first.
                    CustomField customField2 = new CustomField();
                    if (dt.Columns.Contains("CustomFieldName2") && row["CustomFieldName2"].ToString() != string.Empty)
                    {
                        if (row["CustomFieldName2"].ToString().Length > 40)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldName2 (" + row["CustomFieldName2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        customField2.Name = row["CustomFieldName2"].ToString().Substring(0, 40);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        customField2.Name = row["CustomFieldName2"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                customField2.Name = row["CustomFieldName2"].ToString();
                            }
                        }
                        else
                        {
                            customField2.Name = row["CustomFieldName2"].ToString();
                        }
                    }
                    // Value for slot 2; a Cancel here discards the row even if slot 1 was already
                    // attached, because the receipt itself is discarded.
                    if (dt.Columns.Contains("CustomFieldValue2") && row["CustomFieldValue2"].ToString() != string.Empty)
                    {
                        if (row["CustomFieldValue2"].ToString().Length > 40)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldValue2 (" + row["CustomFieldValue2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        customField2.Value = row["CustomFieldValue2"].ToString().Substring(0, 40);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        customField2.Value = row["CustomFieldValue2"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                customField2.Value = row["CustomFieldValue2"].ToString();
                            }
                        }
                        else
                        {
                            customField2.Value = row["CustomFieldValue2"].ToString();
                        }
                    }
                    // Attached after slot 1 when present; with slots 1 and 2 filled the list holds
                    // two entries in that order.
                    if (customField2.Value != null || customField2.Name != null)
                    {
                        refundReceipt.CustomField.Add(customField2);
                    }
                    // Third and last slot; columns numbered above 3 are never read by this method.
                    CustomField customField3 = new CustomField();
                    if (dt.Columns.Contains("CustomFieldName3") && row["CustomFieldName3"].ToString() != string.Empty)
                    {
                        if (row["CustomFieldName3"].ToString().Length > 40)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldName3 (" + row["CustomFieldName3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        customField3.Name = row["CustomFieldName3"].ToString().Substring(0, 40);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        customField3.Name = row["CustomFieldName3"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                customField3.Name = row["CustomFieldName3"].ToString();
                            }
                        }
                        else
                        {
                            customField3.Name = row["CustomFieldName3"].ToString();
                        }
                    }
                    // Value for slot 3, limited to 40 characters like the other custom values.
                    if (dt.Columns.Contains("CustomFieldValue3") && row["CustomFieldValue3"].ToString() != string.Empty)
                    {
                        if (row["CustomFieldValue3"].ToString().Length > 40)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomFieldValue3 (" + row["CustomFieldValue3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        customField3.Value = row["CustomFieldValue3"].ToString().Substring(0, 40);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        customField3.Value = row["CustomFieldValue3"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                customField3.Value = row["CustomFieldValue3"].ToString();
                            }
                        }
                        else
                        {
                            customField3.Value = row["CustomFieldValue3"].ToString();
                        }
                    }
                    // Completes the custom fields; the receipt now holds zero to three entries,
                    // one per slot that had a name or a value.
                    if (customField3.Value != null || customField3.Name != null)
                    {
                        refundReceipt.CustomField.Add(customField3);
                    }
                    // TxnStatus is checked only against a 2000-character length; its content is
                    // not compared against any list of statuses, so any text within the limit is
                    // stored.
                    if (dt.Columns.Contains("TxnStatus") && row["TxnStatus"].ToString() != string.Empty)
                    {
                        if (row["TxnStatus"].ToString().Length > 2000)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This TxnStatus (" + row["TxnStatus"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the first 2000 characters of the status
                                        // text.
                                        refundReceipt.TxnStatus = row["TxnStatus"].ToString().Substring(0, 2000);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        refundReceipt.TxnStatus = row["TxnStatus"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                refundReceipt.TxnStatus = row["TxnStatus"].ToString();
                            }
                        }
                        else
                        {
                            refundReceipt.TxnStatus = row["TxnStatus"].ToString();
                        }
                    }
                    // Objects for the first line: line1 carries the description and amount,
                    // salesItemLineDetail1 carries item, class, price, quantity, tax code and
                    // service date, and each reference is attached to the detail only if it
                    // received a value.
                    SalesItemLineDetail salesItemLineDetail1 = new SalesItemLineDetail();
                    Line line1 = new Line();
                    ItemRef itemRef1 = new ItemRef();
                    TaxCodeRef taxCodeRef1 = new TaxCodeRef();
                    // The description is stored on the Line itself, not on the sales detail, so a
                    // description alone still reaches the receipt through the line-selection
                    // branch further down.
                    if (dt.Columns.Contains("LineDescription") && row["LineDescription"].ToString() != string.Empty)
                    {
                        // LineDescription may be up to 4000 characters; longer text prompts.
                        if (row["LineDescription"].ToString().Length > 4000)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineDescription (" + row["LineDescription"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the first 4000 characters of the
                                        // description.
                                        line1.LineDescription = row["LineDescription"].ToString().Substring(0, 4000);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        line1.LineDescription = row["LineDescription"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                line1.LineDescription = row["LineDescription"].ToString();
                            }
                        }
                        else
                        {
                            line1.LineDescription = row["LineDescription"].ToString();
                        }
                    }
                    // LineAmount must parse as a decimal in the current culture; a valid value is
                    // reformatted, and an invalid one can only be kept as raw text after a prompt.
                    if (dt.Columns.Contains("LineAmount") && row["LineAmount"].ToString() != string.Empty)
                    {
                        decimal result;
                        if (!decimal.TryParse(row["LineAmount"].ToString(), out result))
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineAmount( " + row["LineAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the unparsed text as the amount; numbers
                                        // are never truncated, so Ignore and Abort store the same
                                        // text here.
                                        line1.LineAmount = row["LineAmount"].ToString();
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        line1.LineAmount = row["LineAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                line1.LineAmount = row["LineAmount"].ToString();
                            }
                        }
                        else
                        {
                            // The custom format pads the integer part to at least eight digits and
                            // fixes six decimals: 12.5 becomes 00000012.500000, -3 becomes
                            // -00000003.000000 and 123456789 keeps all nine digits as
                            // 123456789.000000. Extra decimals are rounded, so 1.23456789 becomes
                            // 00000001.234568. The decimal separator follows the current culture.
                            line1.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(row["LineAmount"].ToString()));
                        }
                    }
                    // The item name is capped at 100 characters and goes on itemRef1; together
                    // with the SKU it decides whether an ItemRef is attached to the line detail.
                    if (dt.Columns.Contains("LineSalesItemRefName") && row["LineSalesItemRefName"].ToString() != string.Empty)
                    {
                        if (row["LineSalesItemRefName"].ToString().Length > 100)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineSalesItemRefName (" + row["LineSalesItemRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the first 100 characters of the item name.
                                        itemRef1.Name = row["LineSalesItemRefName"].ToString().Substring(0, 100);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        itemRef1.Name = row["LineSalesItemRefName"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                itemRef1.Name = row["LineSalesItemRefName"].ToString();
                            }
                        }
                        else
                        {
                            itemRef1.Name = row["LineSalesItemRefName"].ToString();
                        }
                    }
                    // The SKU shares itemRef1 with the name, so one ItemRef can carry both; either
                    // alone is enough to attach it.
                    if (dt.Columns.Contains("SKU") && row["SKU"].ToString() != string.Empty)
                    {
                        if (row["SKU"].ToString().Length > 100)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This SKU (" + row["SKU"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the first 100 characters of the SKU.
                                        itemRef1.SKU = row["SKU"].ToString().Substring(0, 100);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        itemRef1.SKU = row["SKU"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                itemRef1.SKU = row["SKU"].ToString();
                            }
                        }
                        else
                        {
                            itemRef1.SKU = row["SKU"].ToString();
                        }
                    }
                    // Class for the line detail; it is separate from the receipt-level ClassRef
                    // read later, which is limited to 20 characters instead of 100.
                    ClassRef classRef1 = new ClassRef();
                    if (dt.Columns.Contains("LineSalesItemClassRef") && row["LineSalesItemClassRef"].ToString() != string.Empty)
                    {
                        if (row["LineSalesItemClassRef"].ToString().Length > 100)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineSalesItemClassRef (" + row["LineSalesItemClassRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the first 100 characters of the line class
                                        // name.
                                        classRef1.Name = row["LineSalesItemClassRef"].ToString().Substring(0, 100);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        classRef1.Name = row["LineSalesItemClassRef"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                classRef1.Name = row["LineSalesItemClassRef"].ToString();
                            }
                        }
                        else
                        {
                            classRef1.Name = row["LineSalesItemClassRef"].ToString();
                        }
                    }
                    // The unit price is checked only for length (40 characters), not parsed, so
                    // non-numeric text within the limit is stored unchanged and receives none of
                    // the zero-padded formatting applied to the quantity below.
                    if (dt.Columns.Contains("LineSalesItemUnitPrice") && row["LineSalesItemUnitPrice"].ToString() != string.Empty)
                    {
                        if (row["LineSalesItemUnitPrice"].ToString().Length > 40)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineSalesItemUnitPrice (" + row["LineSalesItemUnitPrice"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the first 40 characters of the price text.
                                        salesItemLineDetail1.LineUnitPrice = row["LineSalesItemUnitPrice"].ToString().Substring(0, 40);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        salesItemLineDetail1.LineUnitPrice = row["LineSalesItemUnitPrice"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                salesItemLineDetail1.LineUnitPrice = row["LineSalesItemUnitPrice"].ToString();
                            }
                        }
                        else
                        {
                            salesItemLineDetail1.LineUnitPrice = row["LineSalesItemUnitPrice"].ToString();
                        }
                    }
                    // Quantity must parse as a decimal; a valid value gets the same eight-digit,
                    // six-decimal format as amounts, so 2 becomes 00000002.000000 and 0.5 becomes
                    // 00000000.500000.
                    if (dt.Columns.Contains("LineSalesItemQty") && row["LineSalesItemQty"].ToString() != string.Empty)
                    {
                        decimal result;
                        if (!decimal.TryParse(row["LineSalesItemQty"].ToString(), out result))
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineSalesItemQty( " + row["LineSalesItemQty"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore stores the unparsed quantity text, since there is
                                        // no length limit to enforce on it.
                                        salesItemLineDetail1.LineQty = row["LineSalesItemQty"].ToString();
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        salesItemLineDetail1.LineQty = row["LineSalesItemQty"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                salesItemLineDetail1.LineQty = row["LineSalesItemQty"].ToString();
                            }
                        }
                        else
                        {
                            salesItemLineDetail1.LineQty = string.Format("{0:00000000.000000}", Convert.ToDouble(row["LineSalesItemQty"].ToString()));
                        }
                    }
                    // The tax code for the item line is read from the LineSalesItemTaxCodeRefValue
                    // column but stored in TaxCodeRef.Name, with a 2000-character limit.
                    if (dt.Columns.Contains("LineSalesItemTaxCodeRefValue") && row["LineSalesItemTaxCodeRefValue"].ToString() != string.Empty)
                    {
                        if (row["LineSalesItemTaxCodeRefValue"].ToString().Length > 2000)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineSalesItemTaxCodeRefValue (" + row["LineSalesItemTaxCodeRefValue"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the first 2000 characters of the tax code.
                                        taxCodeRef1.Name = row["LineSalesItemTaxCodeRefValue"].ToString().Substring(0, 2000);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        taxCodeRef1.Name = row["LineSalesItemTaxCodeRefValue"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                taxCodeRef1.Name = row["LineSalesItemTaxCodeRefValue"].ToString();
                            }
                        }
                        else
                        {
                            taxCodeRef1.Name = row["LineSalesItemTaxCodeRefValue"].ToString();
                        }
                    }
                    // Same two-step parsing as TxnDate (current culture, then day/month/year),
                    // writing to the line detail's ServiceDate instead.
                    if (dt.Columns.Contains("LineSalesItemServiceDate"))
                    {
                        DateTime result10 = new DateTime();
                        if (row["LineSalesItemServiceDate"].ToString() != "<None>" && row["LineSalesItemServiceDate"].ToString() != string.Empty)
                        {
                            // Reuses the shared txnDate text; the TxnDate value read earlier is
                            // overwritten here, which is harmless because that block has finished
                            // with it.
                            txnDate = row["LineSalesItemServiceDate"].ToString();
                            if (!DateTime.TryParse(txnDate, out result10))
                            {
                                DateTime dateTime = new DateTime();
                                bool result11 = false;
                                try
                                {
                                    dateTime = DateTime.ParseExact(txnDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                    result11 = true;
                                }
                                catch
                                {
                                    result11 = false;
                                }
                                if (!result11)
                                {
                                    if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineSalesItemServiceDate (" + txnDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dialogResult) != "Cancel")
                                        {
                                            if (Convert.ToString(dialogResult) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(dialogResult) == "Ignore")
                                            {
                                                // An unparsed service date is stored as typed when
                                                // the user keeps it.
                                                salesItemLineDetail1.ServiceDate = txnDate;
                                            }
                                            if (Convert.ToString(dialogResult) == "Abort")
                                            {
                                                ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                                salesItemLineDetail1.ServiceDate = txnDate;
                                            }
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        salesItemLineDetail1.ServiceDate = txnDate;
                                    }
                                }
                                else
                                {
                                    result10 = dateTime;
                                    // Day-first fallback result, rewritten as yyyy-MM-dd for
                                    // ServiceDate.
                                    salesItemLineDetail1.ServiceDate = dateTime.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                result10 = Convert.ToDateTime(txnDate);
                                // Parsed with the current culture and stored as yyyy-MM-dd.
                                salesItemLineDetail1.ServiceDate = DateTime.Parse(txnDate).ToString("yyyy-MM-dd");
                            }
                        }
                    }
                    // References are attached only when their text was set, so an untouched
                    // ClassRef, ItemRef or TaxCodeRef never appears as an empty entry in the
                    // detail.
                    if (classRef1.Name != null)
                    {
                        salesItemLineDetail1.ClassRef.Add(classRef1);
                    }
                    // An item reference with only a SKU still counts, because either part attaches
                    // it.
                    if (itemRef1.Name != null || itemRef1.SKU != null)
                    {
                        salesItemLineDetail1.ItemRef.Add(itemRef1);
                    }
                    if (taxCodeRef1.Name != null)
                    {
                        salesItemLineDetail1.TaxCodeRef.Add(taxCodeRef1);
                    }
                    // Decides whether the sales detail belongs on line1. An item reference,
                    // quantity, unit price or service date always qualifies; a class or tax code
                    // counts only when the table has a DocNumber column. Example: in a table
                    // without DocNumber, a row giving only LineSalesItemClassRef leaves line1
                    // without a detail even though the class was collected.
                    if ((hasDocNumberColumn && salesItemLineDetail1.ClassRef.Count != 0) || salesItemLineDetail1.ItemRef.Count != 0 || salesItemLineDetail1.LineQty != null || salesItemLineDetail1.LineUnitPrice != null || (hasDocNumberColumn && salesItemLineDetail1.TaxCodeRef.Count != 0) || salesItemLineDetail1.ServiceDate != null)
                    {
                        line1.SalesItemLineDetail.Add(salesItemLineDetail1);
                    }
                    // Discount data goes on its own line, line2, through a DiscountLineDetail;
                    // that line reaches the receipt only when at least one discount column gave a
                    // value.
                    DiscountLineDetail discountLineDetail1 = new DiscountLineDetail();
                    Line line2 = new Line();
                    // The discount amount follows the same decimal check and zero-padded format as
                    // LineAmount.
                    if (dt.Columns.Contains("LineDiscountAmount") && row["LineDiscountAmount"].ToString() != string.Empty)
                    {
                        decimal result;
                        if (!decimal.TryParse(row["LineDiscountAmount"].ToString(), out result))
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineDiscountAmount( " + row["LineDiscountAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the unparsed discount text.
                                        discountLineDetail1.LineDiscountAmount = row["LineDiscountAmount"].ToString();
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        discountLineDetail1.LineDiscountAmount = row["LineDiscountAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                discountLineDetail1.LineDiscountAmount = row["LineDiscountAmount"].ToString();
                            }
                        }
                        else
                        {
                            // A valid discount such as 10 becomes 00000010.000000.
                            discountLineDetail1.LineDiscountAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(row["LineDiscountAmount"].ToString()));
                        }
                    }
                    // PercentBased accepts an integer, where any value above zero means true, or
                    // the words true and false in any letter case. Examples: "1" and "5" give
                    // "true", "0" and "-1" give "false", "TRUE" gives "true".
                    if (dt.Columns.Contains("LineDiscountPercentBased"))
                    {
                        if (row["LineDiscountPercentBased"].ToString() != "<None>" && row["LineDiscountPercentBased"].ToString() != string.Empty)
                        {
                            int result11 = 0;
                            if (int.TryParse(row["LineDiscountPercentBased"].ToString(), out result11))
                            {
                                // TryParse has already proved the text is an int, so
                                // Convert.ToInt32 cannot throw here; the result is only compared
                                // with zero.
                                discountLineDetail1.PercentBased = Convert.ToInt32(row["LineDiscountPercentBased"].ToString()) <= 0 ? "false" : "true";
                            }
                            else
                            {
                                // columnName doubles as an error marker: it becomes non-empty only
                                // when the text is neither an integer nor true/false, and that is
                                // what triggers the prompt below.
                                string columnName = string.Empty;
                                if (row["LineDiscountPercentBased"].ToString().ToLower() == "true")
                                {
                                    // Stored lowercased, so "True" and "TRUE" both become "true".
                                    discountLineDetail1.PercentBased = row["LineDiscountPercentBased"].ToString().ToLower();
                                }
                                else if (row["LineDiscountPercentBased"].ToString().ToLower() != "false")
                                {
                                    columnName = "LineDiscountPercentBased";
                                }
                                else
                                {
                                    discountLineDetail1.PercentBased = row["LineDiscountPercentBased"].ToString().ToLower();
                                }
                                if (columnName != string.Empty)
                                {
                                    if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineDiscountPercentBased(" + row["LineDiscountPercentBased"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dialogResult) != "Cancel")
                                        {
                                            if (Convert.ToString(dialogResult) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(dialogResult) == "Ignore")
                                            {
                                                // Kept as the original text, neither lowercased nor
                                                // converted, so a value such as "yes" reaches
                                                // PercentBased unchanged.
                                                discountLineDetail1.PercentBased = row["LineDiscountPercentBased"].ToString();
                                            }
                                            if (Convert.ToString(dialogResult) == "Abort")
                                            {
                                                ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                                discountLineDetail1.PercentBased = row["LineDiscountPercentBased"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            // Cancel drops the row, including any item line
                                            // already prepared, since the receipt has not been
                                            // added yet.
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        discountLineDetail1.PercentBased = row["LineDiscountPercentBased"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    // The discount percentage must parse as a decimal and is stored in the padded
                    // format, so 15 becomes 00000015.000000.
                    if (dt.Columns.Contains("LineDiscountPercent") && row["LineDiscountPercent"].ToString() != string.Empty)
                    {
                        decimal result;
                        if (!decimal.TryParse(row["LineDiscountPercent"].ToString(), out result))
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineDiscountPercent( " + row["LineDiscountPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the unparsed percentage text.
                                        discountLineDetail1.DiscountPercent = row["LineDiscountPercent"].ToString();
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        discountLineDetail1.DiscountPercent = row["LineDiscountPercent"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                discountLineDetail1.DiscountPercent = row["LineDiscountPercent"].ToString();
                            }
                        }
                        else
                        {
                            discountLineDetail1.DiscountPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(row["LineDiscountPercent"].ToString()));
                        }
                    }
                    // The discount account is given by name, capped at 100 characters, and is
                    // attached to the discount detail only if set.
                    DiscountAccountRef discountAccountRef1 = new DiscountAccountRef();
                    if (dt.Columns.Contains("LineDiscountAccountRefName") && row["LineDiscountAccountRefName"].ToString() != string.Empty)
                    {
                        if (row["LineDiscountAccountRefName"].ToString().Length > 100)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineDiscountAccountRefName (" + row["LineDiscountAccountRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the first 100 characters of the account
                                        // name.
                                        discountAccountRef1.Name = row["LineDiscountAccountRefName"].ToString().Substring(0, 100);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        discountAccountRef1.Name = row["LineDiscountAccountRefName"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                discountAccountRef1.Name = row["LineDiscountAccountRefName"].ToString();
                            }
                        }
                        else
                        {
                            discountAccountRef1.Name = row["LineDiscountAccountRefName"].ToString();
                        }
                    }
                    if (discountAccountRef1.Name != null)
                    {
                        discountLineDetail1.DiscountAccountRef.Add(discountAccountRef1);
                    }
                    // Any of the four discount values is enough; a percent-based flag on its own
                    // still produces a discount line.
                    if (discountLineDetail1.DiscountAccountRef.Count != 0 || discountLineDetail1.DiscountPercent != null || discountLineDetail1.LineDiscountAmount != null || discountLineDetail1.PercentBased != null)
                    {
                        line2.DiscountLineDetail.Add(discountLineDetail1);
                    }
                    // Line order on the receipt: when both lines exist the discount line is added
                    // before the sales line. With only a discount, line1 is left off even if it
                    // has a description or amount; with only a sales detail, line2 is left off.
                    if (line2.DiscountLineDetail.Count > 0 && line1.SalesItemLineDetail.Count > 0)
                    {
                        refundReceipt.Line.Add(line2);
                        refundReceipt.Line.Add(line1);
                    }
                    else if (line2.DiscountLineDetail.Count > 0 && line1.SalesItemLineDetail.Count == 0)
                    {
                        refundReceipt.Line.Add(line2);
                    }
                    else if (line2.DiscountLineDetail.Count == 0 && line1.SalesItemLineDetail.Count > 0)
                    {
                        refundReceipt.Line.Add(line1);
                    }
                    else if (line1.SalesItemLineDetail.Count == 0)
                    {
                        // Reached when neither line has a detail; line1 is still added, so every
                        // new receipt gets a first line, possibly holding just a description or
                        // amount, unless the discount-only case applied.
                        refundReceipt.Line.Add(line1);
                    }
                    // Tax objects nest three deep: TaxLineDetail inside TaxLine inside
                    // TxnTaxDetail, with TxnTaxCodeRef beside TaxLine; each level is attached only
                    // if something beneath it was set.
                    TxnTaxDetail txnTaxDetail1 = new TxnTaxDetail();
                    TaxLineDetail taxLineDetail1 = new TaxLineDetail();
                    TxnTaxCodeRef txnTaxCodeRef1 = new TxnTaxCodeRef();
                    TaxLine taxLine1 = new TaxLine();
                    // The transaction tax code is given by name and capped at 100 characters.
                    if (dt.Columns.Contains("TxnTaxCodeRefName") && row["TxnTaxCodeRefName"].ToString() != string.Empty)
                    {
                        if (row["TxnTaxCodeRefName"].ToString().Length > 100)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This TxnTaxCodeRefName (" + row["TxnTaxCodeRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the first 100 characters of the tax code
                                        // name.
                                        txnTaxCodeRef1.Name = row["TxnTaxCodeRefName"].ToString().Substring(0, 100);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        txnTaxCodeRef1.Name = row["TxnTaxCodeRefName"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                txnTaxCodeRef1.Name = row["TxnTaxCodeRefName"].ToString();
                            }
                        }
                        else
                        {
                            txnTaxCodeRef1.Name = row["TxnTaxCodeRefName"].ToString();
                        }
                    }
                    // TotalTax must parse as a decimal; a valid value is stored in the padded
                    // format, so 8.25 becomes 00000008.250000.
                    if (dt.Columns.Contains("TotalTax") && row["TotalTax"].ToString() != string.Empty)
                    {
                        decimal result1;
                        if (!decimal.TryParse(row["TotalTax"].ToString(), out result1))
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This TotalTax( " + row["TotalTax"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        txnTaxDetail1.TotalTax = row["TotalTax"].ToString();
                                    }
                                    // Here the Abort check ends in an else, so every answer other
                                    // than Cancel and No stores the raw text, and Abort also sets
                                    // isIgnoreAll; Ignore assigns the value and the else assigns
                                    // it again.
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        txnTaxDetail1.TotalTax = row["TotalTax"].ToString();
                                    }
                                    else
                                    {
                                        txnTaxDetail1.TotalTax = row["TotalTax"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                txnTaxDetail1.TotalTax = row["TotalTax"].ToString();
                            }
                        }
                        else
                        {
                            txnTaxDetail1.TotalTax = string.Format("{0:00000000.000000}", Convert.ToDouble(row["TotalTax"].ToString()));
                        }
                    }
                    // The amount of the single tax line, parsed and padded like the other amounts.
                    if (dt.Columns.Contains("TaxLineAmount") && row["TaxLineAmount"].ToString() != string.Empty)
                    {
                        decimal result10;
                        if (!decimal.TryParse(row["TaxLineAmount"].ToString(), out result10))
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This TaxLineAmount( " + row["TaxLineAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the unparsed tax amount text.
                                        taxLine1.Amount = row["TaxLineAmount"].ToString();
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        taxLine1.Amount = row["TaxLineAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                taxLine1.Amount = row["TaxLineAmount"].ToString();
                            }
                        }
                        else
                        {
                            taxLine1.Amount = string.Format("{0:00000000.000000}", Convert.ToDouble(row["TaxLineAmount"].ToString()));
                        }
                    }
                    // Same integer-or-true/false rules as LineDiscountPercentBased, written to the
                    // tax line detail.
                    if (dt.Columns.Contains("TaxPercentBased"))
                    {
                        if (row["TaxPercentBased"].ToString() != "<None>" && row["TaxPercentBased"].ToString() != string.Empty)
                        {
                            int result10 = 0;
                            if (int.TryParse(row["TaxPercentBased"].ToString(), out result10))
                            {
                                // A positive integer such as 1 gives "true"; 0 or a negative
                                // number gives "false".
                                taxLineDetail1.PercentBased = Convert.ToInt32(row["TaxPercentBased"].ToString()) <= 0 ? "false" : "true";
                            }
                            else
                            {
                                string str = string.Empty;
                                if (row["TaxPercentBased"].ToString().ToLower() == "true")
                                {
                                    taxLineDetail1.PercentBased = row["TaxPercentBased"].ToString().ToLower();
                                }
                                else if (row["TaxPercentBased"].ToString().ToLower() != "false")
                                {
                                    // str is set only for text that is neither an integer nor
                                    // true/false, and that alone triggers the prompt.
                                    str = "TaxPercentBased";
                                }
                                else
                                {
                                    taxLineDetail1.PercentBased = row["TaxPercentBased"].ToString().ToLower();
                                }
                                if (str != string.Empty)
                                {
                                    if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This TaxPercentBased(" + row["TaxPercentBased"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dialogResult) != "Cancel")
                                        {
                                            if (Convert.ToString(dialogResult) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(dialogResult) == "Ignore")
                                            {
                                                // The invalid text is kept as given when the user
                                                // chooses Ignore.
                                                taxLineDetail1.PercentBased = row["TaxPercentBased"].ToString();
                                            }
                                            if (Convert.ToString(dialogResult) == "Abort")
                                            {
                                                ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                                taxLineDetail1.PercentBased = row["TaxPercentBased"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        taxLineDetail1.PercentBased = row["TaxPercentBased"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    // The tax percentage must parse as a decimal; 7 becomes 00000007.000000.
                    if (dt.Columns.Contains("TaxPercent") && row["TaxPercent"].ToString() != string.Empty)
                    {
                        decimal result10;
                        if (!decimal.TryParse(row["TaxPercent"].ToString(), out result10))
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This TaxPercent( " + row["TaxPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the unparsed percentage text.
                                        taxLineDetail1.TaxPercent = row["TaxPercent"].ToString();
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        taxLineDetail1.TaxPercent = row["TaxPercent"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                taxLineDetail1.TaxPercent = row["TaxPercent"].ToString();
                            }
                        }
                        else
                        {
                            taxLineDetail1.TaxPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(row["TaxPercent"].ToString()));
                        }
                    }
                    // The detail is attached when any of its four parts holds data; of those four,
                    // this method fills only PercentBased and TaxPercent.
                    if (taxLineDetail1.NetAmountTaxable != null || taxLineDetail1.PercentBased != null || taxLineDetail1.TaxPercent != null || taxLineDetail1.TaxRateRef.Count > 0)
                    {
                        taxLine1.TaxLineDetail.Add(taxLineDetail1);
                    }
                    if (txnTaxCodeRef1.Name != null)
                    {
                        txnTaxDetail1.TxnTaxCodeRef.Add(txnTaxCodeRef1);
                    }
                    // A TaxLine needs an amount or a detail; TotalTax lives on TxnTaxDetail and is
                    // not a reason to create a TaxLine.
                    if (taxLine1.Amount != null || taxLine1.TaxLineDetail.Count != 0)
                    {
                        txnTaxDetail1.TaxLine.Add(taxLine1);
                    }
                    // TxnTaxDetail is attached only for a tax line or a tax code name. A row that
                    // gives only TotalTax fills txnTaxDetail1.TotalTax, but with no tax line and
                    // no code the detail is not added to the receipt.
                    if (txnTaxDetail1.TaxLine.Count > 0 || txnTaxCodeRef1.Name != null)
                    {
                        refundReceipt.TxnTaxDetail.Add(txnTaxDetail1);
                    }
                    // Shipping is modelled as a third line, line3, with its own sales detail, item
                    // reference and tax code.
                    SalesItemLineDetail salesItemLineDetail2 = new SalesItemLineDetail();
                    Line line3 = new Line();
                    ItemRef itemRef2 = new ItemRef();
                    TaxCodeRef taxCodeRef2 = new TaxCodeRef();
                    // The mere presence of a Shipping column names the item "SHIPPING_ITEM_ID",
                    // even when the cell is empty, so every new receipt in such a table gets a
                    // shipping line, possibly without an amount.
                    if (dt.Columns.Contains("Shipping"))
                    {
                        if (row["Shipping"].ToString() != string.Empty)
                        {
                            decimal result10;
                            if (!decimal.TryParse(row["Shipping"].ToString(), out result10))
                            {
                                if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This Shipping( " + row["Shipping"].ToString() + " ) is not valid for quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(dialogResult) != "Cancel")
                                    {
                                        if (Convert.ToString(dialogResult) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                        {
                                            // Ignore keeps the unparsed shipping text as the line
                                            // amount.
                                            line3.LineAmount = row["Shipping"].ToString();
                                        }
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                            line3.LineAmount = row["Shipping"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    line3.LineAmount = row["Shipping"].ToString();
                                }
                            }
                            else
                            {
                                // A valid shipping amount uses the same padded format: 7.5 becomes
                                // 00000007.500000.
                                line3.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(row["Shipping"].ToString()));
                            }
                        }
                        itemRef2.Name = "SHIPPING_ITEM_ID";
                    }
                    // The shipping tax code is capped at 2000 characters; on its own it is enough
                    // to create the shipping detail.
                    if (dt.Columns.Contains("ShippingTaxCode") && row["ShippingTaxCode"].ToString() != string.Empty)
                    {
                        if (row["ShippingTaxCode"].ToString().Length > 2000)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ShippingTaxCode (" + row["ShippingTaxCode"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the first 2000 characters of the shipping
                                        // tax code.
                                        taxCodeRef2.Name = row["ShippingTaxCode"].ToString().Substring(0, 2000);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        taxCodeRef2.Name = row["ShippingTaxCode"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                taxCodeRef2.Name = row["ShippingTaxCode"].ToString();
                            }
                        }
                        else
                        {
                            taxCodeRef2.Name = row["ShippingTaxCode"].ToString();
                        }
                    }
                    if (itemRef2.Name != null)
                    {
                        salesItemLineDetail2.ItemRef.Add(itemRef2);
                    }
                    if (taxCodeRef2.Name != null)
                    {
                        salesItemLineDetail2.TaxCodeRef.Add(taxCodeRef2);
                    }
                    // The detail joins line3 when it has the shipping item or the tax code; an
                    // amount alone does not create it.
                    if (salesItemLineDetail2.ItemRef.Count != 0 || salesItemLineDetail2.TaxCodeRef.Count != 0)
                    {
                        line3.SalesItemLineDetail.Add(salesItemLineDetail2);
                    }
                    // Added after the item and discount lines, so for a new receipt the shipping
                    // line is always last in the Line list.
                    if (line3.SalesItemLineDetail.Count != 0)
                    {
                        refundReceipt.Line.Add(line3);
                    }
                    // The customer name is stored as the CustomerRef name, capped at 100
                    // characters; with an empty cell the receipt gets no CustomerRef entry at all.
                    CustomerRef customerRef1 = new CustomerRef();
                    if (dt.Columns.Contains("CustomerFullyQualifiedName") && row["CustomerFullyQualifiedName"].ToString() != string.Empty)
                    {
                        if (row["CustomerFullyQualifiedName"].ToString().Length > 100)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomerFullyQualifiedName (" + row["CustomerFullyQualifiedName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the first 100 characters of the customer
                                        // name.
                                        customerRef1.Name = row["CustomerFullyQualifiedName"].ToString().Substring(0, 100);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        customerRef1.Name = row["CustomerFullyQualifiedName"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                customerRef1.Name = row["CustomerFullyQualifiedName"].ToString();
                            }
                        }
                        else
                        {
                            customerRef1.Name = row["CustomerFullyQualifiedName"].ToString();
                        }
                    }
                    if (customerRef1.Name != null)
                    {
                        refundReceipt.CustomerRef.Add(customerRef1);
                    }
                    // The customer memo allows up to 1000 characters and is stored directly on the
                    // receipt.
                    if (dt.Columns.Contains("CustomerMemo") && row["CustomerMemo"].ToString() != string.Empty)
                    {
                        if (row["CustomerMemo"].ToString().Length > 1000)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This CustomerMemo (" + row["CustomerMemo"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the first 1000 characters of the memo.
                                        refundReceipt.CustomerMemo = row["CustomerMemo"].ToString().Substring(0, 1000);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        refundReceipt.CustomerMemo = row["CustomerMemo"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                refundReceipt.CustomerMemo = row["CustomerMemo"].ToString();
                            }
                        }
                        else
                        {
                            refundReceipt.CustomerMemo = row["CustomerMemo"].ToString();
                        }
                    }
                    BillAddr billAddr = new BillAddr();
                    if (dt.Columns.Contains("BillAddrLine1") && row["BillAddrLine1"].ToString() != string.Empty)
                    {
                        // A 600-character first line prompts; Ignore keeps 500 characters.
                        if (row["BillAddrLine1"].ToString().Length > 500)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This BillAddrLine1 (" + row["BillAddrLine1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        billAddr.BillLine1 = row["BillAddrLine1"].ToString().Substring(0, 500);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        billAddr.BillLine1 = row["BillAddrLine1"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                billAddr.BillLine1 = row["BillAddrLine1"].ToString();
                            }
                        }
                        else
                        {
                            billAddr.BillLine1 = row["BillAddrLine1"].ToString();
                        }
                    }
                    // Second address line, same 500-character limit, stored as BillLine2.
                    if (dt.Columns.Contains("BillAddrLine2") && row["BillAddrLine2"].ToString() != string.Empty)
                    {
                        if (row["BillAddrLine2"].ToString().Length > 500)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This BillAddrLine2 (" + row["BillAddrLine2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        billAddr.BillLine2 = row["BillAddrLine2"].ToString().Substring(0, 500);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        billAddr.BillLine2 = row["BillAddrLine2"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                billAddr.BillLine2 = row["BillAddrLine2"].ToString();
                            }
                        }
                        else
                        {
                            billAddr.BillLine2 = row["BillAddrLine2"].ToString();
                        }
                    }
                    // Third address line, stored as BillLine3.
                    if (dt.Columns.Contains("BillAddrLine3") && row["BillAddrLine3"].ToString() != string.Empty)
                    {
                        if (row["BillAddrLine3"].ToString().Length > 500)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This BillAddrLine3 (" + row["BillAddrLine3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        billAddr.BillLine3 = row["BillAddrLine3"].ToString().Substring(0, 500);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        billAddr.BillLine3 = row["BillAddrLine3"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                billAddr.BillLine3 = row["BillAddrLine3"].ToString();
                            }
                        }
                        else
                        {
                            billAddr.BillLine3 = row["BillAddrLine3"].ToString();
                        }
                    }
                    // City allows 255 characters; a 300-character value on Ignore keeps 255.
                    if (dt.Columns.Contains("BillAddrCity") && row["BillAddrCity"].ToString() != string.Empty)
                    {
                        if (row["BillAddrCity"].ToString().Length > 255)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This BillAddrCity (" + row["BillAddrCity"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        billAddr.BillCity = row["BillAddrCity"].ToString().Substring(0, 255);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        billAddr.BillCity = row["BillAddrCity"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                billAddr.BillCity = row["BillAddrCity"].ToString();
                            }
                        }
                        else
                        {
                            billAddr.BillCity = row["BillAddrCity"].ToString();
                        }
                    }
                    // Country is free text up to 255 characters; no code list is checked.
                    if (dt.Columns.Contains("BillAddrCountry") && row["BillAddrCountry"].ToString() != string.Empty)
                    {
                        if (row["BillAddrCountry"].ToString().Length > 255)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This BillAddrCountry (" + row["BillAddrCountry"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        billAddr.BillCountry = row["BillAddrCountry"].ToString().Substring(0, 255);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        billAddr.BillCountry = row["BillAddrCountry"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                billAddr.BillCountry = row["BillAddrCountry"].ToString();
                            }
                        }
                        else
                        {
                            billAddr.BillCountry = row["BillAddrCountry"].ToString();
                        }
                    }
                    // The column is BillAddrSubDivisionCode while the property is
                    // BillCountrySubDivisionCode; the limit is 255 characters.
                    if (dt.Columns.Contains("BillAddrSubDivisionCode") && row["BillAddrSubDivisionCode"].ToString() != string.Empty)
                    {
                        if (row["BillAddrSubDivisionCode"].ToString().Length > 255)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This BillAddrSubDivisionCode (" + row["BillAddrSubDivisionCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        billAddr.BillCountrySubDivisionCode = row["BillAddrSubDivisionCode"].ToString().Substring(0, 255);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        billAddr.BillCountrySubDivisionCode = row["BillAddrSubDivisionCode"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                billAddr.BillCountrySubDivisionCode = row["BillAddrSubDivisionCode"].ToString();
                            }
                        }
                        else
                        {
                            billAddr.BillCountrySubDivisionCode = row["BillAddrSubDivisionCode"].ToString();
                        }
                    }
                    // The postal code allows 31 characters; a 40-character value prompts and, on
                    // Ignore, keeps the first 31.
                    if (dt.Columns.Contains("BillAddrPostalCode") && row["BillAddrPostalCode"].ToString() != string.Empty)
                    {
                        if (row["BillAddrPostalCode"].ToString().Length > 31)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This BillAddrPostalCode (" + row["BillAddrPostalCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        billAddr.BillPostalCode = row["BillAddrPostalCode"].ToString().Substring(0, 31);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        billAddr.BillPostalCode = row["BillAddrPostalCode"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                billAddr.BillPostalCode = row["BillAddrPostalCode"].ToString();
                            }
                        }
                        else
                        {
                            billAddr.BillPostalCode = row["BillAddrPostalCode"].ToString();
                        }
                    }
                    // The address note allows 1000 characters.
                    if (dt.Columns.Contains("BillAddrNote") && row["BillAddrNote"].ToString() != string.Empty)
                    {
                        if (row["BillAddrNote"].ToString().Length > 1000)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This BillAddrNote (" + row["BillAddrNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        billAddr.BillNote = row["BillAddrNote"].ToString().Substring(0, 1000);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        billAddr.BillNote = row["BillAddrNote"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                billAddr.BillNote = row["BillAddrNote"].ToString();
                            }
                        }
                        else
                        {
                            billAddr.BillNote = row["BillAddrNote"].ToString();
                        }
                    }
                    if (dt.Columns.Contains("BillAddrLine4") && row["BillAddrLine4"].ToString() != string.Empty)
                    {
                        if (row["BillAddrLine4"].ToString().Length > 500)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This BillAddrLine4 (" + row["BillAddrLine4"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        billAddr.BillLine4 = row["BillAddrLine4"].ToString().Substring(0, 500);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        billAddr.BillLine4 = row["BillAddrLine4"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                billAddr.BillLine4 = row["BillAddrLine4"].ToString();
                            }
                        }
                        else
                        {
                            billAddr.BillLine4 = row["BillAddrLine4"].ToString();
                        }
                    }
                    // Fifth address line, stored as BillLine5.
                    if (dt.Columns.Contains("BillAddrLine5") && row["BillAddrLine5"].ToString() != string.Empty)
                    {
                        if (row["BillAddrLine5"].ToString().Length > 500)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This BillAddrLine5 (" + row["BillAddrLine5"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        billAddr.BillLine5 = row["BillAddrLine5"].ToString().Substring(0, 500);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        billAddr.BillLine5 = row["BillAddrLine5"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                billAddr.BillLine5 = row["BillAddrLine5"].ToString();
                            }
                        }
                        else
                        {
                            billAddr.BillLine5 = row["BillAddrLine5"].ToString();
                        }
                    }
                    // Latitude and longitude are handled as text with a 1000-character limit; they
                    // are not parsed as numbers.
                    if (dt.Columns.Contains("BillAddrLat") && row["BillAddrLat"].ToString() != string.Empty)
                    {
                        if (row["BillAddrLat"].ToString().Length > 1000)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This BillAddrLat (" + row["BillAddrLat"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        billAddr.BillAddrLat = row["BillAddrLat"].ToString().Substring(0, 1000);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        billAddr.BillAddrLat = row["BillAddrLat"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                billAddr.BillAddrLat = row["BillAddrLat"].ToString();
                            }
                        }
                        else
                        {
                            billAddr.BillAddrLat = row["BillAddrLat"].ToString();
                        }
                    }
                    // Longitude follows the same text-only rule as latitude.
                    if (dt.Columns.Contains("BillAddrLong") && row["BillAddrLong"].ToString() != string.Empty)
                    {
                        if (row["BillAddrLong"].ToString().Length > 1000)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This BillAddrLong (" + row["BillAddrLong"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        billAddr.BillAddrLong = row["BillAddrLong"].ToString().Substring(0, 1000);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        billAddr.BillAddrLong = row["BillAddrLong"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                billAddr.BillAddrLong = row["BillAddrLong"].ToString();
                            }
                        }
                        else
                        {
                            billAddr.BillAddrLong = row["BillAddrLong"].ToString();
                        }
                    }
                    // Any one filled part attaches the whole address; with none, the receipt has
                    // no BillAddr entry.
                    if (billAddr.BillLine1 != null || billAddr.BillLine2 != null || billAddr.BillLine3 != null || billAddr.BillLine4 != null || billAddr.BillLine5 != null || billAddr.BillCity != null || billAddr.BillCountry != null || billAddr.BillCountrySubDivisionCode != null || billAddr.BillNote != null || billAddr.BillAddrLat != null || billAddr.BillAddrLong != null || billAddr.BillPostalCode != null)
                    {
                        refundReceipt.BillAddr.Add(billAddr);
                    }
                    // Shipping address, read the same way as the billing address from ShipAddr
                    // columns with the same twelve parts and limits.
                    ShipAddr shipAddr = new ShipAddr();
                    if (dt.Columns.Contains("ShipAddrLine1") && row["ShipAddrLine1"].ToString() != string.Empty)
                    {
                        // The first shipping line allows 500 characters.
                        if (row["ShipAddrLine1"].ToString().Length > 500)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ShipAddrLine1 (" + row["ShipAddrLine1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        shipAddr.ShipLine1 = row["ShipAddrLine1"].ToString().Substring(0, 500);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        shipAddr.ShipLine1 = row["ShipAddrLine1"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                shipAddr.ShipLine1 = row["ShipAddrLine1"].ToString();
                            }
                        }
                        else
                        {
                            shipAddr.ShipLine1 = row["ShipAddrLine1"].ToString();
                        }
                    }
                    // Second shipping line, stored as ShipLine2.
                    if (dt.Columns.Contains("ShipAddrLine2") && row["ShipAddrLine2"].ToString() != string.Empty)
                    {
                        if (row["ShipAddrLine2"].ToString().Length > 500)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ShipAddrLine2 (" + row["ShipAddrLine2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        shipAddr.ShipLine2 = row["ShipAddrLine2"].ToString().Substring(0, 500);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        shipAddr.ShipLine2 = row["ShipAddrLine2"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                shipAddr.ShipLine2 = row["ShipAddrLine2"].ToString();
                            }
                        }
                        else
                        {
                            shipAddr.ShipLine2 = row["ShipAddrLine2"].ToString();
                        }
                    }
                    // Third shipping line, stored as ShipLine3.
                    if (dt.Columns.Contains("ShipAddrLine3") && row["ShipAddrLine3"].ToString() != string.Empty)
                    {
                        if (row["ShipAddrLine3"].ToString().Length > 500)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ShipAddrLine3 (" + row["ShipAddrLine3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        shipAddr.ShipLine3 = row["ShipAddrLine3"].ToString().Substring(0, 500);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        shipAddr.ShipLine3 = row["ShipAddrLine3"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                shipAddr.ShipLine3 = row["ShipAddrLine3"].ToString();
                            }
                        }
                        else
                        {
                            shipAddr.ShipLine3 = row["ShipAddrLine3"].ToString();
                        }
                    }
                    // Shipping city, limit 255.
                    if (dt.Columns.Contains("ShipAddrCity") && row["ShipAddrCity"].ToString() != string.Empty)
                    {
                        if (row["ShipAddrCity"].ToString().Length > 255)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ShipAddrCity (" + row["ShipAddrCity"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        shipAddr.ShipCity = row["ShipAddrCity"].ToString().Substring(0, 255);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        shipAddr.ShipCity = row["ShipAddrCity"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                shipAddr.ShipCity = row["ShipAddrCity"].ToString();
                            }
                        }
                        else
                        {
                            shipAddr.ShipCity = row["ShipAddrCity"].ToString();
                        }
                    }
                    // Shipping country, free text up to 255 characters.
                    if (dt.Columns.Contains("ShipAddrCountry") && row["ShipAddrCountry"].ToString() != string.Empty)
                    {
                        if (row["ShipAddrCountry"].ToString().Length > 255)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ShipAddrCountry (" + row["ShipAddrCountry"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        shipAddr.ShipCountry = row["ShipAddrCountry"].ToString().Substring(0, 255);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        shipAddr.ShipCountry = row["ShipAddrCountry"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                shipAddr.ShipCountry = row["ShipAddrCountry"].ToString();
                            }
                        }
                        else
                        {
                            shipAddr.ShipCountry = row["ShipAddrCountry"].ToString();
                        }
                    }
                    // The column ShipAddrSubDivisionCode maps to ShipCountrySubDivisionCode.
                    if (dt.Columns.Contains("ShipAddrSubDivisionCode") && row["ShipAddrSubDivisionCode"].ToString() != string.Empty)
                    {
                        if (row["ShipAddrSubDivisionCode"].ToString().Length > 255)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ShipAddrSubDivisionCode (" + row["ShipAddrSubDivisionCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        shipAddr.ShipCountrySubDivisionCode = row["ShipAddrSubDivisionCode"].ToString().Substring(0, 255);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        shipAddr.ShipCountrySubDivisionCode = row["ShipAddrSubDivisionCode"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                shipAddr.ShipCountrySubDivisionCode = row["ShipAddrSubDivisionCode"].ToString();
                            }
                        }
                        else
                        {
                            shipAddr.ShipCountrySubDivisionCode = row["ShipAddrSubDivisionCode"].ToString();
                        }
                    }
                    // The shipping postal code allows 31 characters, like the billing one.
                    if (dt.Columns.Contains("ShipAddrPostalCode") && row["ShipAddrPostalCode"].ToString() != string.Empty)
                    {
                        if (row["ShipAddrPostalCode"].ToString().Length > 31)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ShipAddrPostalCode (" + row["ShipAddrPostalCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        shipAddr.ShipPostalCode = row["ShipAddrPostalCode"].ToString().Substring(0, 31);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        shipAddr.ShipPostalCode = row["ShipAddrPostalCode"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                shipAddr.ShipPostalCode = row["ShipAddrPostalCode"].ToString();
                            }
                        }
                        else
                        {
                            shipAddr.ShipPostalCode = row["ShipAddrPostalCode"].ToString();
                        }
                    }
                    // The shipping address note allows 1000 characters.
                    if (dt.Columns.Contains("ShipAddrNote") && row["ShipAddrNote"].ToString() != string.Empty)
                    {
                        if (row["ShipAddrNote"].ToString().Length > 1000)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ShipAddrNote (" + row["ShipAddrNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        shipAddr.ShipNote = row["ShipAddrNote"].ToString().Substring(0, 1000);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        shipAddr.ShipNote = row["ShipAddrNote"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                shipAddr.ShipNote = row["ShipAddrNote"].ToString();
                            }
                        }
                        else
                        {
                            shipAddr.ShipNote = row["ShipAddrNote"].ToString();
                        }
                    }
                    // Fourth and fifth shipping lines are read after the note, 500 characters
                    // each.
                    if (dt.Columns.Contains("ShipAddrLine4") && row["ShipAddrLine4"].ToString() != string.Empty)
                    {
                        if (row["ShipAddrLine4"].ToString().Length > 500)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ShipAddrLine4 (" + row["ShipAddrLine4"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        shipAddr.ShipLine4 = row["ShipAddrLine4"].ToString().Substring(0, 500);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        shipAddr.ShipLine4 = row["ShipAddrLine4"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                shipAddr.ShipLine4 = row["ShipAddrLine4"].ToString();
                            }
                        }
                        else
                        {
                            shipAddr.ShipLine4 = row["ShipAddrLine4"].ToString();
                        }
                    }
                    if (dt.Columns.Contains("ShipAddrLine5") && row["ShipAddrLine5"].ToString() != string.Empty)
                    {
                        if (row["ShipAddrLine5"].ToString().Length > 500)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ShipAddrLine5 (" + row["ShipAddrLine5"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        shipAddr.ShipLine5 = row["ShipAddrLine5"].ToString().Substring(0, 500);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        shipAddr.ShipLine5 = row["ShipAddrLine5"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                shipAddr.ShipLine5 = row["ShipAddrLine5"].ToString();
                            }
                        }
                        else
                        {
                            shipAddr.ShipLine5 = row["ShipAddrLine5"].ToString();
                        }
                    }
                    // Shipping latitude as text, up to 1000 characters.
                    if (dt.Columns.Contains("ShipAddrLat") && row["ShipAddrLat"].ToString() != string.Empty)
                    {
                        if (row["ShipAddrLat"].ToString().Length > 1000)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ShipAddrLat (" + row["ShipAddrLat"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        shipAddr.ShipAddrLat = row["ShipAddrLat"].ToString().Substring(0, 1000);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        shipAddr.ShipAddrLat = row["ShipAddrLat"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                shipAddr.ShipAddrLat = row["ShipAddrLat"].ToString();
                            }
                        }
                        else
                        {
                            shipAddr.ShipAddrLat = row["ShipAddrLat"].ToString();
                        }
                    }
                    // Shipping longitude as text, up to 1000 characters.
                    if (dt.Columns.Contains("ShipAddrLong") && row["ShipAddrLong"].ToString() != string.Empty)
                    {
                        if (row["ShipAddrLong"].ToString().Length > 1000)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ShipAddrLong (" + row["ShipAddrLong"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        shipAddr.ShipAddrLong = row["ShipAddrLong"].ToString().Substring(0, 1000);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        shipAddr.ShipAddrLong = row["ShipAddrLong"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                shipAddr.ShipAddrLong = row["ShipAddrLong"].ToString();
                            }
                        }
                        else
                        {
                            shipAddr.ShipAddrLong = row["ShipAddrLong"].ToString();
                        }
                    }
                    // Any filled part attaches the shipping address; otherwise the receipt has no
                    // ShipAddr entry.
                    if (shipAddr.ShipLine1 != null || shipAddr.ShipLine2 != null || shipAddr.ShipLine3 != null || shipAddr.ShipLine4 != null || shipAddr.ShipLine5 != null || shipAddr.ShipCity != null || shipAddr.ShipCountry != null || shipAddr.ShipCountrySubDivisionCode != null || shipAddr.ShipNote != null || shipAddr.ShipAddrLat != null || shipAddr.ShipAddrLong != null || shipAddr.ShipPostalCode != null)
                    {
                        refundReceipt.ShipAddr.Add(shipAddr);
                    }
                    // Receipt-level class, limited to 20 characters, separate from the
                    // 100-character class on the item line.
                    ClassRef classRef2 = new ClassRef();
                    if (dt.Columns.Contains("ClassRef") && row["ClassRef"].ToString() != string.Empty)
                    {
                        if (row["ClassRef"].ToString().Length > 20)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ClassRef (" + row["ClassRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the first 20 characters of the class name.
                                        classRef2.Name = row["ClassRef"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        classRef2.Name = row["ClassRef"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                classRef2.Name = row["ClassRef"].ToString();
                            }
                        }
                        else
                        {
                            classRef2.Name = row["ClassRef"].ToString();
                        }
                    }
                    if (classRef2.Name != null)
                    {
                        refundReceipt.ClassRef.Add(classRef2);
                    }
                    // Shipping method by name, capped at 20 characters.
                    ShipMethodRef shipMethodRef = new ShipMethodRef();
                    if (dt.Columns.Contains("ShipMethodRef") && row["ShipMethodRef"].ToString() != string.Empty)
                    {
                        if (row["ShipMethodRef"].ToString().Length > 20)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ShipMethodRef (" + row["ShipMethodRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        shipMethodRef.Name = row["ShipMethodRef"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        shipMethodRef.Name = row["ShipMethodRef"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                shipMethodRef.Name = row["ShipMethodRef"].ToString();
                            }
                        }
                        else
                        {
                            shipMethodRef.Name = row["ShipMethodRef"].ToString();
                        }
                    }
                    if (shipMethodRef.Name != null)
                    {
                        refundReceipt.ShipMethodRef.Add(shipMethodRef);
                    }
                    // The ship date uses the same current-culture then day/month/year parsing as
                    // TxnDate and is stored as yyyy-MM-dd when either succeeds.
                    if (dt.Columns.Contains("ShipDate"))
                    {
                        DateTime result1 = new DateTime();
                        if (row["ShipDate"].ToString() != "<None>" && row["ShipDate"].ToString() != string.Empty)
                        {
                            // The shared txnDate text is reloaded from ShipDate, so the prompt
                            // below quotes the ship date, not the transaction date.
                            txnDate = row["ShipDate"].ToString();
                            if (!DateTime.TryParse(txnDate, out result1))
                            {
                                DateTime dateTime = new DateTime();
                                bool result10 = false;
                                try
                                {
                                    dateTime = DateTime.ParseExact(txnDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                    result10 = true;
                                }
                                catch
                                {
                                    result10 = false;
                                }
                                if (!result10)
                                {
                                    if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This ShipDate (" + txnDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dialogResult) != "Cancel")
                                        {
                                            if (Convert.ToString(dialogResult) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(dialogResult) == "Ignore")
                                            {
                                                // An unparsed ship date is kept as typed.
                                                refundReceipt.ShipDate = txnDate;
                                            }
                                            if (Convert.ToString(dialogResult) == "Abort")
                                            {
                                                ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                                refundReceipt.ShipDate = txnDate;
                                            }
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        refundReceipt.ShipDate = txnDate;
                                    }
                                }
                                else
                                {
                                    result1 = dateTime;
                                    refundReceipt.ShipDate = dateTime.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                result1 = Convert.ToDateTime(txnDate);
                                refundReceipt.ShipDate = DateTime.Parse(txnDate).ToString("yyyy-MM-dd");
                            }
                        }
                    }
                    // The tracking number allows 30 characters; a 35-character value on Ignore
                    // keeps 30.
                    if (dt.Columns.Contains("TrackingNum") && row["TrackingNum"].ToString() != string.Empty)
                    {
                        if (row["TrackingNum"].ToString().Length > 30)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This Tracking Number (" + row["TrackingNum"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        refundReceipt.TrackingNum = row["TrackingNum"].ToString().Substring(0, 30);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        refundReceipt.TrackingNum = row["TrackingNum"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                refundReceipt.TrackingNum = row["TrackingNum"].ToString();
                            }
                        }
                        else
                        {
                            refundReceipt.TrackingNum = row["TrackingNum"].ToString();
                        }
                    }
                    // The print status is checked only for length (20 characters); its content is
                    // not compared against any list of statuses.
                    if (dt.Columns.Contains("PrintStatus") && row["PrintStatus"].ToString() != string.Empty)
                    {
                        if (row["PrintStatus"].ToString().Length > 20)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This PrintStatus (" + row["PrintStatus"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        refundReceipt.PrintStatus = row["PrintStatus"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        refundReceipt.PrintStatus = row["PrintStatus"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                refundReceipt.PrintStatus = row["PrintStatus"].ToString();
                            }
                        }
                        else
                        {
                            refundReceipt.PrintStatus = row["PrintStatus"].ToString();
                        }
                    }
                    // The email status follows the same 20-character, length-only rule.
                    if (dt.Columns.Contains("EmailStatus") && row["EmailStatus"].ToString() != string.Empty)
                    {
                        if (row["EmailStatus"].ToString().Length > 20)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This EmailStatus (" + row["EmailStatus"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        refundReceipt.EmailStatus = row["EmailStatus"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        refundReceipt.EmailStatus = row["EmailStatus"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                refundReceipt.EmailStatus = row["EmailStatus"].ToString();
                            }
                        }
                        else
                        {
                            refundReceipt.EmailStatus = row["EmailStatus"].ToString();
                        }
                    }
                    // The billing email is checked only for length (100 characters); no address
                    // format check is made.
                    if (dt.Columns.Contains("BillEmail") && row["BillEmail"].ToString() != string.Empty)
                    {
                        if (row["BillEmail"].ToString().Length > 100)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This BillEmail (" + row["BillEmail"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        refundReceipt.BillEmail = row["BillEmail"].ToString().Substring(0, 100);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        refundReceipt.BillEmail = row["BillEmail"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                refundReceipt.BillEmail = row["BillEmail"].ToString();
                            }
                        }
                        else
                        {
                            refundReceipt.BillEmail = row["BillEmail"].ToString();
                        }
                    }
                    // The payment reference number allows 20 characters and is stored as text, so
                    // leading zeros survive.
                    if (dt.Columns.Contains("PaymentRefNumber") && row["PaymentRefNumber"].ToString() != string.Empty)
                    {
                        if (row["PaymentRefNumber"].ToString().Length > 20)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This PaymentRefNumber (" + row["PaymentRefNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        refundReceipt.PaymentRefNumber = row["PaymentRefNumber"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        refundReceipt.PaymentRefNumber = row["PaymentRefNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                refundReceipt.PaymentRefNumber = row["PaymentRefNumber"].ToString();
                            }
                        }
                        else
                        {
                            refundReceipt.PaymentRefNumber = row["PaymentRefNumber"].ToString();
                        }
                    }
                    // Payment method by name, capped at 20 characters.
                    PaymentMethodRef paymentMethodRef = new PaymentMethodRef();
                    if (dt.Columns.Contains("PaymentMethodRef") && row["PaymentMethodRef"].ToString() != string.Empty)
                    {
                        if (row["PaymentMethodRef"].ToString().Length > 20)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This PaymentMethodRef (" + row["PaymentMethodRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        paymentMethodRef.Name = row["PaymentMethodRef"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        paymentMethodRef.Name = row["PaymentMethodRef"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                paymentMethodRef.Name = row["PaymentMethodRef"].ToString();
                            }
                        }
                        else
                        {
                            paymentMethodRef.Name = row["PaymentMethodRef"].ToString();
                        }
                    }
                    if (paymentMethodRef.Name != null)
                    {
                        refundReceipt.PaymentMethodRef.Add(paymentMethodRef);
                    }
                    // The limit depends on the table: 100 characters when it has a DocNumber
                    // column, 20 otherwise.
                    DepositToAccountRef depositToAccountRef = new DepositToAccountRef();
                    if (dt.Columns.Contains("DepositToAccountRef") && row["DepositToAccountRef"].ToString() != string.Empty)
                    {
                        if (row["DepositToAccountRef"].ToString().Length > (hasDocNumberColumn ? 100 : 20))
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This DepositToAccountRef (" + row["DepositToAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore always keeps 20 characters: with a DocNumber
                                        // column, a 150-character name prompts and keeps its first
                                        // 20; a 50-character name is under that table's limit and
                                        // is stored in full.
                                        depositToAccountRef.Name = row["DepositToAccountRef"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        depositToAccountRef.Name = row["DepositToAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                depositToAccountRef.Name = row["DepositToAccountRef"].ToString();
                            }
                        }
                        else
                        {
                            depositToAccountRef.Name = row["DepositToAccountRef"].ToString();
                        }
                    }
                    if (depositToAccountRef.Name != null)
                    {
                        refundReceipt.DepositToAccountRef.Add(depositToAccountRef);
                    }
                    // Same integer-or-true/false rules as the percent-based flags: "2" gives
                    // "true", "0" gives "false", "False" gives "false".
                    if (dt.Columns.Contains("ApplyTaxAfterDiscount"))
                    {
                        if (row["ApplyTaxAfterDiscount"].ToString() != "<None>" && row["ApplyTaxAfterDiscount"].ToString() != string.Empty)
                        {
                            int result10 = 0;
                            if (int.TryParse(row["ApplyTaxAfterDiscount"].ToString(), out result10))
                            {
                                refundReceipt.ApplyTaxAfterDiscount = Convert.ToInt32(row["ApplyTaxAfterDiscount"].ToString()) <= 0 ? "false" : "true";
                            }
                            else
                            {
                                string columnName = string.Empty;
                                if (row["ApplyTaxAfterDiscount"].ToString().ToLower() == "true")
                                {
                                    refundReceipt.ApplyTaxAfterDiscount = row["ApplyTaxAfterDiscount"].ToString().ToLower();
                                }
                                else if (row["ApplyTaxAfterDiscount"].ToString().ToLower() != "false")
                                {
                                    // Marks text that is neither a number nor true/false, which
                                    // leads to the prompt below.
                                    columnName = "ApplyTaxAfterDiscount";
                                }
                                else
                                {
                                    refundReceipt.ApplyTaxAfterDiscount = row["ApplyTaxAfterDiscount"].ToString().ToLower();
                                }
                                if (columnName != string.Empty)
                                {
                                    if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This ApplyTaxAfterDiscount(" + row["ApplyTaxAfterDiscount"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dialogResult) != "Cancel")
                                        {
                                            if (Convert.ToString(dialogResult) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(dialogResult) == "Ignore")
                                            {
                                                refundReceipt.ApplyTaxAfterDiscount = row["ApplyTaxAfterDiscount"].ToString();
                                            }
                                            if (Convert.ToString(dialogResult) == "Abort")
                                            {
                                                ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                                refundReceipt.ApplyTaxAfterDiscount = row["ApplyTaxAfterDiscount"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        refundReceipt.ApplyTaxAfterDiscount = row["ApplyTaxAfterDiscount"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    // Currency by name, capped at 20 characters.
                    CurrencyRef currencyRef = new CurrencyRef();
                    if (dt.Columns.Contains("CurrencyRef") && row["CurrencyRef"].ToString() != string.Empty)
                    {
                        if (row["CurrencyRef"].ToString().Length > 20)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This CurrencyRef (" + row["CurrencyRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        currencyRef.Name = row["CurrencyRef"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        currencyRef.Name = row["CurrencyRef"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                currencyRef.Name = row["CurrencyRef"].ToString();
                            }
                        }
                        else
                        {
                            currencyRef.Name = row["CurrencyRef"].ToString();
                        }
                    }
                    if (currencyRef.Name != null)
                    {
                        refundReceipt.CurrencyRef.Add(currencyRef);
                    }
                    // The exchange rate must parse as a decimal; 0.75 becomes 00000000.750000 and
                    // 1.2345678 is rounded to 00000001.234568.
                    if (dt.Columns.Contains("ExchangeRate") && row["ExchangeRate"].ToString() != string.Empty)
                    {
                        decimal result10;
                        if (!decimal.TryParse(row["ExchangeRate"].ToString(), out result10))
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ExchangeRate( " + row["ExchangeRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the unparsed rate text.
                                        refundReceipt.ExchangeRate = row["ExchangeRate"].ToString();
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        refundReceipt.ExchangeRate = row["ExchangeRate"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                refundReceipt.ExchangeRate = row["ExchangeRate"].ToString();
                            }
                        }
                        else
                        {
                            refundReceipt.ExchangeRate = string.Format("{0:00000000.000000}", Convert.ToDouble(row["ExchangeRate"].ToString()));
                        }
                    }
                    // GlobalTaxCalculation is length-checked only (20 characters); its value is
                    // not compared against a fixed list.
                    if (dt.Columns.Contains("GlobalTaxCalculation") && row["GlobalTaxCalculation"].ToString() != string.Empty)
                    {
                        if (row["GlobalTaxCalculation"].ToString().Length > 20)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This GlobalTaxCalculation (" + row["GlobalTaxCalculation"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        refundReceipt.GlobalTaxCalculation = row["GlobalTaxCalculation"].ToString().Substring(0, 20);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        refundReceipt.GlobalTaxCalculation = row["GlobalTaxCalculation"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                refundReceipt.GlobalTaxCalculation = row["GlobalTaxCalculation"].ToString();
                            }
                        }
                        else
                        {
                            refundReceipt.GlobalTaxCalculation = row["GlobalTaxCalculation"].ToString();
                        }
                    }
                    // The receipt joins the collection only here, after every field has been read;
                    // from now on it can be returned by FindRefundReceiptNumberEntry for later
                    // rows with the same DocNumber.
                    onlineRefundReceiptQBEntryCollection.Add(refundReceipt);
                }
                else
                {
                    // Existing-receipt branch: only the item line and the shipping line are read;
                    // the header, discount, tax, customer, address and payment columns of this row
                    // are ignored even if they differ from the first row's.
                    SalesItemLineDetail salesItemLineDetail = new SalesItemLineDetail();
                    Line line1 = new Line();
                    ItemRef itemRef = new ItemRef();
                    TaxCodeRef taxCodeRef = new TaxCodeRef();
                    // Same 4000-character rule for the description as on the first row of the
                    // receipt.
                    if (dt.Columns.Contains("LineDescription") && row["LineDescription"].ToString() != string.Empty)
                    {
                        if (row["LineDescription"].ToString().Length > 4000)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineDescription (" + row["LineDescription"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        line1.LineDescription = row["LineDescription"].ToString().Substring(0, 4000);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        line1.LineDescription = row["LineDescription"].ToString();
                                    }
                                }
                                else
                                {
                                    // Cancel here skips only this row's additions; the receipt
                                    // already in the collection keeps everything added by earlier
                                    // rows.
                                    continue;
                                }
                            }
                            else
                            {
                                line1.LineDescription = row["LineDescription"].ToString();
                            }
                        }
                        else
                        {
                            line1.LineDescription = row["LineDescription"].ToString();
                        }
                    }
                    if (dt.Columns.Contains("LineAmount") && row["LineAmount"].ToString() != string.Empty)
                    {
                        decimal result;
                        if (!decimal.TryParse(row["LineAmount"].ToString(), out result))
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineAmount( " + row["LineAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        line1.LineAmount = row["LineAmount"].ToString();
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        line1.LineAmount = row["LineAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                line1.LineAmount = row["LineAmount"].ToString();
                            }
                        }
                        else
                        {
                            // Valid amounts get the same eight-digit, six-decimal format as on a
                            // new receipt.
                            line1.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(row["LineAmount"].ToString()));
                        }
                    }
                    // The item name for the appended line, capped at 100 characters.
                    if (dt.Columns.Contains("LineSalesItemRefName") && row["LineSalesItemRefName"].ToString() != string.Empty)
                    {
                        if (row["LineSalesItemRefName"].ToString().Length > 100)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineSalesItemRefName (" + row["LineSalesItemRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        itemRef.Name = row["LineSalesItemRefName"].ToString().Substring(0, 100);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        itemRef.Name = row["LineSalesItemRefName"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                itemRef.Name = row["LineSalesItemRefName"].ToString();
                            }
                        }
                        else
                        {
                            itemRef.Name = row["LineSalesItemRefName"].ToString();
                        }
                    }
                    // SKU for the appended line, sharing itemRef with the name.
                    if (dt.Columns.Contains("SKU") && row["SKU"].ToString() != string.Empty)
                    {
                        if (row["SKU"].ToString().Length > 100)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This SKU (" + row["SKU"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        itemRef.SKU = row["SKU"].ToString().Substring(0, 100);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        itemRef.SKU = row["SKU"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                itemRef.SKU = row["SKU"].ToString();
                            }
                        }
                        else
                        {
                            itemRef.SKU = row["SKU"].ToString();
                        }
                    }
                    // Line class for the appended line; limit 100.
                    ClassRef classRef = new ClassRef();
                    if (dt.Columns.Contains("LineSalesItemClassRef") && row["LineSalesItemClassRef"].ToString() != string.Empty)
                    {
                        if (row["LineSalesItemClassRef"].ToString().Length > 100)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineSalesItemClassRef (" + row["LineSalesItemClassRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        classRef.Name = row["LineSalesItemClassRef"].ToString().Substring(0, 100);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        classRef.Name = row["LineSalesItemClassRef"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                classRef.Name = row["LineSalesItemClassRef"].ToString();
                            }
                        }
                        else
                        {
                            classRef.Name = row["LineSalesItemClassRef"].ToString();
                        }
                    }
                    // Unit price for the appended line, length-checked only.
                    if (dt.Columns.Contains("LineSalesItemUnitPrice") && row["LineSalesItemUnitPrice"].ToString() != string.Empty)
                    {
                        if (row["LineSalesItemUnitPrice"].ToString().Length > 40)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineSalesItemUnitPrice (" + row["LineSalesItemUnitPrice"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        salesItemLineDetail.LineUnitPrice = row["LineSalesItemUnitPrice"].ToString().Substring(0, 40);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        salesItemLineDetail.LineUnitPrice = row["LineSalesItemUnitPrice"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                salesItemLineDetail.LineUnitPrice = row["LineSalesItemUnitPrice"].ToString();
                            }
                        }
                        else
                        {
                            salesItemLineDetail.LineUnitPrice = row["LineSalesItemUnitPrice"].ToString();
                        }
                    }
                    // Quantity for the appended line, parsed and padded like on a new receipt.
                    if (dt.Columns.Contains("LineSalesItemQty") && row["LineSalesItemQty"].ToString() != string.Empty)
                    {
                        decimal result;
                        if (!decimal.TryParse(row["LineSalesItemQty"].ToString(), out result))
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineSalesItemQty( " + row["LineSalesItemQty"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        salesItemLineDetail.LineQty = row["LineSalesItemQty"].ToString();
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        salesItemLineDetail.LineQty = row["LineSalesItemQty"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                salesItemLineDetail.LineQty = row["LineSalesItemQty"].ToString();
                            }
                        }
                        else
                        {
                            salesItemLineDetail.LineQty = string.Format("{0:00000000.000000}", Convert.ToDouble(row["LineSalesItemQty"].ToString()));
                        }
                    }
                    // Line tax code for the appended line, limit 2000.
                    if (dt.Columns.Contains("LineSalesItemTaxCodeRefValue") && row["LineSalesItemTaxCodeRefValue"].ToString() != string.Empty)
                    {
                        if (row["LineSalesItemTaxCodeRefValue"].ToString().Length > 2000)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This LineSalesItemTaxCodeRefValue (" + row["LineSalesItemTaxCodeRefValue"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        taxCodeRef.Name = row["LineSalesItemTaxCodeRefValue"].ToString().Substring(0, 2000);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        taxCodeRef.Name = row["LineSalesItemTaxCodeRefValue"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                taxCodeRef.Name = row["LineSalesItemTaxCodeRefValue"].ToString();
                            }
                        }
                        else
                        {
                            taxCodeRef.Name = row["LineSalesItemTaxCodeRefValue"].ToString();
                        }
                    }
                    // Service date for the appended line, parsed the same two ways and stored as
                    // yyyy-MM-dd when either succeeds.
                    if (dt.Columns.Contains("LineSalesItemServiceDate"))
                    {
                        DateTime result10 = new DateTime();
                        if (row["LineSalesItemServiceDate"].ToString() != "<None>" && row["LineSalesItemServiceDate"].ToString() != string.Empty)
                        {
                            txnDate = row["LineSalesItemServiceDate"].ToString();
                            if (!DateTime.TryParse(txnDate, out result10))
                            {
                                DateTime dateTime = new DateTime();
                                bool result11 = false;
                                try
                                {
                                    dateTime = DateTime.ParseExact(txnDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                    result11 = true;
                                }
                                catch
                                {
                                    result11 = false;
                                }
                                if (!result11)
                                {
                                    if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                                    {
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This LineSalesItemServiceDate (" + txnDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dialogResult) != "Cancel")
                                        {
                                            if (Convert.ToString(dialogResult) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(dialogResult) == "Ignore")
                                            {
                                                salesItemLineDetail.ServiceDate = txnDate;
                                            }
                                            if (Convert.ToString(dialogResult) == "Abort")
                                            {
                                                ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                                salesItemLineDetail.ServiceDate = txnDate;
                                            }
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        salesItemLineDetail.ServiceDate = txnDate;
                                    }
                                }
                                else
                                {
                                    result10 = dateTime;
                                    salesItemLineDetail.ServiceDate = dateTime.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                result10 = Convert.ToDateTime(txnDate);
                                salesItemLineDetail.ServiceDate = DateTime.Parse(txnDate).ToString("yyyy-MM-dd");
                            }
                        }
                    }
                    if (classRef.Name != null)
                    {
                        salesItemLineDetail.ClassRef.Add(classRef);
                    }
                    if (itemRef.Name != null || itemRef.SKU != null)
                    {
                        salesItemLineDetail.ItemRef.Add(itemRef);
                    }
                    if (taxCodeRef.Name != null)
                    {
                        salesItemLineDetail.TaxCodeRef.Add(taxCodeRef);
                    }
                    // Unlike the new-receipt branch there is no DocNumber-dependent class or tax
                    // condition: only an item reference, quantity, unit price or service date
                    // attaches the detail, so a class or tax code alone stays off the line.
                    if (salesItemLineDetail.ItemRef.Count != 0 || salesItemLineDetail.LineQty != null || salesItemLineDetail.LineUnitPrice != null || salesItemLineDetail.ItemRef.Count != 0 || salesItemLineDetail.ServiceDate != null)
                    {
                        line1.SalesItemLineDetail.Add(salesItemLineDetail);
                    }
                    // line1 is always appended here, even with no detail, description or amount; a
                    // Cancel answer in the shipping blocks below skips only the shipping line,
                    // because this line is already on the receipt.
                    refundReceipt.Line.Add(line1);
                    SalesItemLineDetail salesItemLineDetail2 = new SalesItemLineDetail();
                    Line line2 = new Line();
                    ItemRef itemRef2 = new ItemRef();
                    TaxCodeRef taxCodeRef2 = new TaxCodeRef();
                    // As for a new receipt, a Shipping column alone names the shipping item, so
                    // each repeated row also adds a shipping line.
                    if (dt.Columns.Contains("Shipping"))
                    {
                        if (row["Shipping"].ToString() != string.Empty)
                        {
                            decimal result10;
                            if (!decimal.TryParse(row["Shipping"].ToString(), out result10))
                            {
                                if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This Shipping( " + row["Shipping"].ToString() + " ) is not valid for quickbooks. If you press cancel this record will not be added to QuickBooks. If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(dialogResult) != "Cancel")
                                    {
                                        if (Convert.ToString(dialogResult) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(dialogResult) == "Ignore")
                                        {
                                            line2.LineAmount = row["Shipping"].ToString();
                                        }
                                        if (Convert.ToString(dialogResult) == "Abort")
                                        {
                                            ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                            line2.LineAmount = row["Shipping"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    line2.LineAmount = row["Shipping"].ToString();
                                }
                            }
                            else
                            {
                                // A valid shipping amount is padded to eight integer digits and
                                // six decimals.
                                line2.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(row["Shipping"].ToString()));
                            }
                        }
                        itemRef2.Name = "SHIPPING_ITEM_ID";
                    }
                    // The shipping tax code for the appended shipping line, limit 2000.
                    if (dt.Columns.Contains("ShippingTaxCode") && row["ShippingTaxCode"].ToString() != string.Empty)
                    {
                        if (row["ShippingTaxCode"].ToString().Length > 2000)
                        {
                            if (!ImportOnlineRefundReceiptEntry.isIgnoreAll)
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This ShippingTaxCode (" + row["ShippingTaxCode"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult) != "Cancel")
                                {
                                    if (Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        taxCodeRef2.Name = row["ShippingTaxCode"].ToString().Substring(0, 2000);
                                    }
                                    if (Convert.ToString(dialogResult) == "Abort")
                                    {
                                        ImportOnlineRefundReceiptEntry.isIgnoreAll = true;
                                        taxCodeRef2.Name = row["ShippingTaxCode"].ToString();
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                taxCodeRef2.Name = row["ShippingTaxCode"].ToString();
                            }
                        }
                        else
                        {
                            taxCodeRef2.Name = row["ShippingTaxCode"].ToString();
                        }
                    }
                    if (itemRef2.Name != null)
                    {
                        salesItemLineDetail2.ItemRef.Add(itemRef2);
                    }
                    if (taxCodeRef2.Name != null)
                    {
                        salesItemLineDetail2.TaxCodeRef.Add(taxCodeRef2);
                    }
                    if (salesItemLineDetail2.ItemRef.Count != 0 || salesItemLineDetail2.TaxCodeRef.Count != 0)
                    {
                        line2.SalesItemLineDetail.Add(salesItemLineDetail2);
                    }
                    // Appended right after this row's item line, so with a Shipping column and no
                    // discount, two rows sharing a DocNumber produce the line order: item 1,
                    // shipping 1, item 2, shipping 2.
                    if (line2.SalesItemLineDetail.Count != 0)
                    {
                        refundReceipt.Line.Add(line2);
                    }
                }
            }
            // Reached only when the worker was not cancelled and no prompt was answered No; rows
            // answered Cancel and rows that were entirely DBNull are simply absent from the
            // result.
            return onlineRefundReceiptQBEntryCollection;
        }
    }
}
