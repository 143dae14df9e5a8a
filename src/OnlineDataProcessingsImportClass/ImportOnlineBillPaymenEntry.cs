/*
 * Builds a collection of bill payment entries from the rows of a DataTable. Each mapped column is
 * checked against a length limit or a number or date parse, and a message box asks the user how to
 * treat a bad value. When the collection's lookup returns an entry for a row's DocNumber, that
 * row's lines and references go into the found entry; otherwise a new entry is built and appended
 * once the row is done. Progress, a row counter and cancellation go through the background worker
 * of the open TransactionImporter form. The shared isIgnoreAll flag stops all prompting for the
 * rest of a run.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Data;
using OnlineEntities;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Globalization;

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Usually reached through GetInstance, so one object and its public flags serve every caller
    /// that uses it. ImportOnlineBillPaymentData resets the flags at the start of each call, which
    /// keeps one run's answers from carrying into the next run.
    /// </summary>
    public class ImportOnlineBillPaymenEntry
    {
        /// <summary>
        /// Set on the first GetInstance call and never cleared in this class. Every later caller of
        /// GetInstance gets this same object, with whatever flag values it last held.
        /// </summary>
        static ImportOnlineBillPaymenEntry m_ImportOnlineBillPaymenEntry;
        /// <summary>
        /// Turned on by an Abort answer to any prompt. While it is true, every check that would
        /// prompt skips the message box and keeps the full raw value, with no truncation. That
        /// holds for the rest of the current row and for all later rows of the run.
        /// </summary>
        public bool isIgnoreAll = false;
        public bool isQuit = false;

        /// <summary>
        /// Public, so a caller can also create a separate instance with its own flags instead of
        /// the shared one from GetInstance.
        /// </summary>
        public ImportOnlineBillPaymenEntry()
        {
        }
        /// <summary>
        /// Creates the instance only while the static field is still null, then returns the stored
        /// object. A later caller therefore sees the flags left by the previous run until the next
        /// import resets them.
        /// </summary>
        public static ImportOnlineBillPaymenEntry GetInstance()
        {
            if (m_ImportOnlineBillPaymenEntry == null)
            {
                m_ImportOnlineBillPaymenEntry = new ImportOnlineBillPaymenEntry();
            }
            return m_ImportOnlineBillPaymenEntry;
        }

        /// <summary>
        /// Walks the rows in order. It returns the built collection, an empty one when the table
        /// has no rows, or null when the worker is cancelled or the user answers No to any prompt.
        /// It needs a form named TransactionImporter in Application.OpenForms, because the worker
        /// is taken from it. With no such form the indexer yields null and the member access throws
        /// before any row is read.
        /// </summary>
        public OnlineBillPaymentQBEntryCollection ImportOnlineBillPaymentData(DataTable dt, ref string logDirectory)
        {
            // This is both the result and the index searched by DocNumber. An entry becomes
            // findable for later rows only after its first row finishes and the entry is added.
            OnlineBillPaymentQBEntryCollection billPaymentQBEntrys = new OnlineBillPaymentQBEntryCollection();
            // The flags live on a shared instance, so they are cleared here. Otherwise an Abort
            // answered in an earlier run would silence every prompt in this one.
            isIgnoreAll = false;
            isQuit = false;
            // One-based position of the row being read. It is raised before the blank-row test, so
            // skipped blank rows still move the progress percentage and the row text forward.
            int iRow = 1;
            // The worker comes from the open TransactionImporter form. Its CancellationPending
            // flag is polled once per row, and its ReportProgress raises the worker's
            // ProgressChanged event with the percentage computed below.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            // Rows are read in table order. With a DocNumber column, the first row of each
            // DocNumber creates the entry and later rows with that DocNumber add to it, so the
            // order of rows decides which row supplies the entry's first values.
            foreach (DataRow dr in dt.Rows)
            {
                // Cancellation is checked only at the start of each row. A row already being read
                // runs to its end, prompts included, before the cancel takes effect. The else
                // branch then returns null, and every entry built so far is discarded.
                if (!bw.CancellationPending)
                {
                    // Waits 100 milliseconds for every row, blank ones included, so the loop takes
                    // at least a tenth of a second per row. For example, 600 rows cost at least a
                    // minute in waiting alone.
                    Thread.Sleep(100);
                    // Integer percent of rows reached. With 3 rows the reports are 1*100/3 = 33,
                    // 2*100/3 = 66 and 3*100/3 = 100. The division cannot be by zero, because an
                    // empty table never enters the loop. ReportProgress throws if the worker was
                    // not set up to report progress.
                    bw.ReportProgress((iRow * 100) / dt.Rows.Count);
                    // Publishes text such as "2 of 5 records" through the shared CommonUtilities
                    // instance. It uses iRow before the next line raises it, so the first row
                    // reads "1 of".
                    DataProcessingBlocks.CommonUtilities.GetInstance().ValidateRowCount = iRow + " of " + dt.Rows.Count + " records";
                    iRow++;
                    // Any exception thrown while scanning the cells is swallowed by the empty
                    // catch below. The row then goes on to be processed as if it were not blank.
                    try
                    {
                        // count holds how many cells of this row are DBNull. isEmpty is only
                        // trusted after the loop, together with count.
                        int count = 0;
                        bool isEmpty = false;
                        // isEmpty stays true only when the last column is null and the count
                        // reaches the column total there. With three all-null columns, count goes
                        // 1, 2, 3; isEmpty is reset to false after the first two and kept after
                        // the third, so the row is skipped. With the middle cell filled, count
                        // ends at 2 and the row is kept.
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            // Only DBNull counts as empty; a cell holding an empty string does
                            // not. A row of empty strings is therefore processed, and without a
                            // DocNumber column it still yields an entry with no fields set.
                            isEmpty = dr.IsNull(dt.Columns[j]);
                            if (isEmpty)
                            {
                                count = count + 1;
                                if (count != dt.Columns.Count)
                                {
                                    isEmpty = false;
                                }

                            }
                        }
                        // Skips a fully null row without building anything. A table with no
                        // columns never enters the loop above, so isEmpty stays false and its rows
                        // are processed.
                        if (isEmpty && count == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch
                    {
                    }
                    // Holds the raw TxnDate text of this row, so the date prompt and the Ignore
                    // path can use it unchanged.
                    string tranDate = string.Empty;
                    // create object of BillPayment
                    BillPayment billPaymentEntry = new BillPayment();

                    #region Validation of DataTable row value and Adding BillPayment List

                    // Whether a DocNumber column exists picks the mode for every row of the table.
                    // With it, rows are grouped by their DocNumber through the collection lookup.
                    // Without it, the else branch far below makes each row its own entry.
                    if (dt.Columns.Contains("DocNumber"))
                    {
                        // Looks up an entry already in the collection under this row's full
                        // DocNumber text. This assignment discards the fresh object made just
                        // above. A DBNull cell gives an empty string through ToString, and that
                        // string is still passed to the lookup.
                        billPaymentEntry = billPaymentQBEntrys.FindPamentNumberEntry(dr["DocNumber"].ToString());
                        // A null result means this DocNumber has not been met in this run yet. A
                        // full new entry is then built and appended at the end of this branch. The
                        // else branch further down instead adds this row's data to the found
                        // entry.
                        if (billPaymentEntry == null)
                        {
                            // Needed because the lookup left the variable null; every field below
                            // writes into this object.
                            billPaymentEntry = new BillPayment();

                            // An empty DocNumber cell leaves the entry's DocNumber unset. The
                            // column test repeats the one above and is always true at this point.
                            if (dt.Columns.Contains("DocNumber") && dr["DocNumber"].ToString() != string.Empty)
                            {
                                // Values above 21 characters go to the prompt. A 25-character
                                // number answered Ignore keeps its first 21 characters. Answered
                                // Abort it keeps all 25, and once isIgnoreAll is set it keeps all
                                // 25 without asking.
                                if (dr["DocNumber"].ToString().Length > 21)
                                {
                                    // Prompts only while no earlier Abort has been given in this
                                    // run; otherwise the else below takes the value whole.
                                    if (!isIgnoreAll)
                                    {
                                        // ShowMessage returns a DialogResult, and its enum name is
                                        // compared as text below. Cancel skips the row, No stops
                                        // the whole import with null, Ignore truncates, and Abort
                                        // keeps the value and turns on isIgnoreAll. Any other
                                        // result leaves DocNumber unset and the row continues.
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This DocNumber (" + dr["DocNumber"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        // Convert.ToString on the DialogResult gives its enum
                                        // member name, so these comparisons match the exact names
                                        // Cancel, No, Ignore and Abort.
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // continue moves to the next row before the entry is
                                            // added to the collection. The half-built entry is
                                            // dropped, and a later row with the same DocNumber
                                            // starts a new one.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            // Returning null abandons the entries already
                                            // collected, not just this row. The caller sees the
                                            // same null as after a cancellation.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            // Truncation keeps characters 0 to 20, exactly the
                                            // 21-character limit. Later rows still pass their
                                            // untruncated DocNumber text to the lookup.
                                            billPaymentEntry.DocNumber = dr["DocNumber"].ToString().Substring(0, 21);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            // Abort acts as ignore-all here. The flag is set
                                            // before the value is stored, and every later
                                            // over-limit or unparsable value in this run is kept
                                            // as read without a prompt.
                                            isIgnoreAll = true;
                                            billPaymentEntry.DocNumber = dr["DocNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Reached only after an earlier Abort; the over-long
                                        // DocNumber is kept whole without a message box.
                                        billPaymentEntry.DocNumber = dr["DocNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    // Values of 21 characters or fewer are stored as read, with no
                                    // prompt.
                                    billPaymentEntry.DocNumber = dr["DocNumber"].ToString();
                                }

                            }

                            // The date is rewritten as yyyy-MM-dd when it can be read. Text that
                            // cannot be read is passed on unchanged, and only if the user lets it
                            // through.
                            if (dt.Columns.Contains("TxnDate"))
                            {
                                DateTime dtTxnDate = new DateTime();
                                // The literal <None> and an empty cell both mean no date. TxnDate
                                // is then left unset without a prompt.
                                if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                                {
                                    // The raw text is kept in tranDate so that the prompt shows it
                                    // and the Ignore and Abort paths can store it unchanged.
                                    tranDate = dr["TxnDate"].ToString();
                                    // The first try uses the current culture's date rules. Which
                                    // day-month order is accepted therefore depends on the
                                    // machine's regional settings.
                                    if (!DateTime.TryParse(tranDate, out dtTxnDate))
                                    {
                                        DateTime dtVal = new DateTime();
                                        bool isValid = false;
                                        try
                                        {
                                            // Fallback that reads the text in the fixed dd/MM/yyyy
                                            // pattern under the invariant culture, whatever the
                                            // machine's settings. A value that fits neither this
                                            // pattern nor the first try throws here and is caught
                                            // below.
                                            dtVal = DateTime.ParseExact(tranDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                            isValid = true;
                                        }
                                        catch
                                        {
                                            isValid = false;
                                        }

                                        // Both parses failed. Unlike the length checks, Ignore and
                                        // Abort here keep the raw text as TxnDate, so an
                                        // unreadable date reaches the entry in whatever form the
                                        // sheet held.
                                        if (!isValid)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnDate (" + tranDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                                    // The raw date text is stored as is, not
                                                    // reformatted.
                                                    billPaymentEntry.TxnDate = tranDate;
                                                }
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    billPaymentEntry.TxnDate = tranDate;
                                                }
                                            }
                                            else
                                            {
                                                // After an earlier Abort the unreadable date is
                                                // stored raw without asking, the same as an Ignore
                                                // answer.
                                                billPaymentEntry.TxnDate = tranDate;
                                            }
                                        }
                                        else
                                        {
                                            dtTxnDate = dtVal;
                                            // A value read by the fallback is written as
                                            // yyyy-MM-dd. A sheet in day-first order therefore
                                            // ends up in the same year-month-day form as one read
                                            // by the culture parse.
                                            billPaymentEntry.TxnDate = dtVal.ToString("yyyy-MM-dd");
                                        }
                                    }
                                    else
                                    {
                                        // TryParse has already succeeded, so this parse and the
                                        // one on the next line use the same current-culture rules
                                        // and give the same date.
                                        dtTxnDate = Convert.ToDateTime(tranDate);
                                        // Stores a culture-independent year-month-day text, so the
                                        // entry's TxnDate has one form however the sheet wrote it.
                                        billPaymentEntry.TxnDate = DateTime.Parse(tranDate).ToString("yyyy-MM-dd");
                                    }
                                }
                            }
                            // PrivateNote is limited to 4000 characters. A 4100-character note
                            // answered Ignore is cut to its first 4000; answered Abort it stays at
                            // 4100.
                            if (dt.Columns.Contains("PrivateNote") && dr["PrivateNote"].ToString() != string.Empty)
                            {
                                // The message box shows the whole over-long note, because the full
                                // text is placed into the message.
                                if (dr["PrivateNote"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This PrivateNote (" + dr["PrivateNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            // Ignore keeps characters 0 to 3999 of the note.
                                            billPaymentEntry.PrivateNote = dr["PrivateNote"].ToString().Substring(0, 4000);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billPaymentEntry.PrivateNote = dr["PrivateNote"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billPaymentEntry.PrivateNote = dr["PrivateNote"].ToString();
                                    }
                                }
                                else
                                {
                                    billPaymentEntry.PrivateNote = dr["PrivateNote"].ToString();
                                }
                            }

                            // A new DepartmentRef is made for each row. It is attached only when a
                            // name ends up set, so absent, blank or unresolved cells add nothing
                            // to the entry's DepartmentRef list.
                            DepartmentRef departRef = new DepartmentRef();
                            if (dt.Columns.Contains("DepartmentRef") && dr["DepartmentRef"].ToString() != string.Empty)
                            {
                                // Department names longer than 30 characters prompt. A
                                // 34-character name answered Ignore keeps its first 30.
                                if (dr["DepartmentRef"].ToString().Length > 30)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This DepartmentRef (" + dr["DepartmentRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            // Truncates to the 30-character limit tested above.
                                            departRef.Name = dr["DepartmentRef"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            departRef.Name = dr["DepartmentRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        departRef.Name = dr["DepartmentRef"].ToString();
                                    }
                                }
                                else
                                {
                                    departRef.Name = dr["DepartmentRef"].ToString();
                                }
                            }
                            // Name remains null when the column is absent, when the cell is empty,
                            // or when the prompt returned a result other than the four handled
                            // ones. Only a non-null name adds the reference.
                            if (departRef.Name != null)
                            {
                                billPaymentEntry.DepartmentRef.Add(departRef);
                            }

                            // Currency names have the shortest name limit in this method, 20
                            // characters. A 24-character name answered Ignore keeps its first 20.
                            CurrencyRef curRef = new CurrencyRef();
                            if (dt.Columns.Contains("CurrencyRef") && dr["CurrencyRef"].ToString() != string.Empty)
                            {
                                // Over 20 characters prompts; 20 or fewer is stored as read.
                                if (dr["CurrencyRef"].ToString().Length > 20)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This CurrencyRef (" + dr["CurrencyRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            // Cuts the name to 20 characters, the limit tested
                                            // above.
                                            curRef.Name = dr["CurrencyRef"].ToString().Substring(0, 20);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            curRef.Name = dr["CurrencyRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        curRef.Name = dr["CurrencyRef"].ToString();
                                    }
                                }
                                else
                                {
                                    curRef.Name = dr["CurrencyRef"].ToString();
                                }
                            }
                            // An unset currency adds nothing, so the entry's CurrencyRef list
                            // stays empty for rows without a currency.
                            if (curRef.Name != null)
                            {
                                billPaymentEntry.CurrencyRef.Add(curRef);
                            }

                            // ExchangeRate is checked by parsing, not by length. A value accepted
                            // by decimal.TryParse under the current culture is reformatted below.
                            // One that fails keeps its raw text only if the user lets it through.
                            if (dt.Columns.Contains("ExchangeRate") && dr["ExchangeRate"].ToString() != string.Empty)
                            {
                                decimal tamt;
                                // tamt only serves as the parse test; the stored value is produced
                                // separately from the text on the success path.
                                if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out tamt))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This ExchangeRate( " + dr["ExchangeRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            // The unparsable text is stored as read, so the entry
                                            // may carry a non-numeric exchange rate.
                                            billPaymentEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billPaymentEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // After an earlier Abort the unparsable rate is stored raw
                                        // with no prompt.
                                        billPaymentEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                }
                                else
                                {
                                    // Formats with at least 8 integer digits and exactly 6
                                    // decimals. 1.25 becomes 00000001.250000, and 123456789.5
                                    // becomes 123456789.500000, because extra integer digits are
                                    // kept. The value goes through double, and string.Format uses
                                    // the current culture's decimal separator.
                                    billPaymentEntry.ExchangeRate = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["ExchangeRate"].ToString()));
                                }
                            }

                            // This is the payment line for this row. It collects the amount and
                            // the bill link, and it is attached only when at least one of them is
                            // present.
                            Line line = new Line();

                            // A cell holding 250 passes the parse and becomes 00000250.000000. A
                            // cell holding text such as ten dollars fails and prompts.
                            if (dt.Columns.Contains("LinePaymentAmount") && dr["LinePaymentAmount"].ToString() != string.Empty)
                            {
                                decimal tamt;
                                if (!decimal.TryParse(dr["LinePaymentAmount"].ToString(), out tamt))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LinePaymentAmount( " + dr["LinePaymentAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            line.LineAmount = dr["LinePaymentAmount"].ToString();
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            line.LineAmount = dr["LinePaymentAmount"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        line.LineAmount = dr["LinePaymentAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    // The amount is stored as padded text, for example 99.9 as
                                    // 00000099.900000, not as a number.
                                    line.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LinePaymentAmount"].ToString()));
                                }
                            }
                            // This link to the bill the payment is applied to lives inside the
                            // payment line rather than directly on the entry.
                            Linkedtxn linkedTxn = new Linkedtxn();
                            if (dt.Columns.Contains("ApplytoBillRef") && dr["ApplytoBillRef"].ToString() != string.Empty)
                            {
                                // Bill references over 100 characters prompt. Ignore keeps the
                                // first 100, and Abort keeps the whole reference.
                                if (dr["ApplytoBillRef"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This ApplytoBillRef (" + dr["ApplytoBillRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            // Keeps characters 0 to 99, matching the 100-character
                                            // test above.
                                            linkedTxn.Applytobillref = dr["ApplytoBillRef"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            linkedTxn.Applytobillref = dr["ApplytoBillRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        linkedTxn.Applytobillref = dr["ApplytoBillRef"].ToString();
                                    }
                                }
                                else
                                {
                                    linkedTxn.Applytobillref = dr["ApplytoBillRef"].ToString();
                                }
                            }
                            // The line is attached when it has an amount, a bill reference, or
                            // both.
                            if (linkedTxn.Applytobillref != null || line.LineAmount != null)
                            {
                                // The link object is added even when only the amount was given;
                                // its Applytobillref is then null.
                                line.LinkedTxn.Add(linkedTxn);
                                billPaymentEntry.Line.Add(line);
                            }


                            // Discount detail for this row. It is filled from four columns and
                            // attached only if at least one of them produced a value.
                            DiscountLineDetail disDetail = new DiscountLineDetail();

                            // A second Line, separate from the payment line. A row with both an
                            // amount and a discount adds two lines to the entry, the payment line
                            // first.
                            Line pool = new Line();

                            // Same parse-and-format rule as the payment amount: 15 becomes
                            // 00000015.000000, and unparsable text is kept raw only after Ignore
                            // or Abort.
                            if (dt.Columns.Contains("LineDiscountAmount") && dr["LineDiscountAmount"].ToString() != string.Empty)
                            {
                                decimal tamt;
                                if (!decimal.TryParse(dr["LineDiscountAmount"].ToString(), out tamt))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountAmount( " + dr["LineDiscountAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            disDetail.LineDiscountAmount = dr["LineDiscountAmount"].ToString();
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            disDetail.LineDiscountAmount = dr["LineDiscountAmount"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        disDetail.LineDiscountAmount = dr["LineDiscountAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    // Passes through double before formatting, so the stored text
                                    // always has six decimals; for example 2.5 becomes
                                    // 00000002.500000.
                                    disDetail.LineDiscountAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineDiscountAmount"].ToString()));
                                }
                            }

                            // Accepts an integer or the words true and false in any letter case.
                            // <None> and empty cells leave PercentBased unset.
                            if (dt.Columns.Contains("LineDiscountPercentBased"))
                            {
                                // <None> is treated like an empty cell, so neither raises a
                                // prompt.
                                if (dr["LineDiscountPercentBased"].ToString() != "<None>" && dr["LineDiscountPercentBased"].ToString() != string.Empty)
                                {
                                    int intIsNum = 0;
                                    // The integer path is tried first, so a numeric cell never
                                    // reaches the true/false text comparison below.
                                    if (int.TryParse(dr["LineDiscountPercentBased"].ToString(), out intIsNum))
                                    {
                                        // Any integer maps to a flag: 1 or 7 give true, while 0 or
                                        // -3 give false. Convert.ToInt32 parses the text again and
                                        // accepts whatever int.TryParse accepted.
                                        disDetail.PercentBased = Convert.ToInt32(dr["LineDiscountPercentBased"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string strError = string.Empty;
                                        // Non-numeric text is compared in lower case: TRUE and
                                        // True both become true, and FALSE becomes false. Anything
                                        // else, such as yes, is marked as an error for the prompt
                                        // below.
                                        if (dr["LineDiscountPercentBased"].ToString().ToLower() == "true") disDetail.PercentBased = dr["LineDiscountPercentBased"].ToString().ToLower();
                                        else if (dr["LineDiscountPercentBased"].ToString().ToLower() != "false") strError = "LineDiscountPercentBased";
                                        else disDetail.PercentBased = dr["LineDiscountPercentBased"].ToString().ToLower();
                                        // strError is set only for text that is neither a number
                                        // nor true or false, so valid values skip the prompt.
                                        if (strError != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountPercentBased(" + dr["LineDiscountPercentBased"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                                    // Ignore stores the text as typed, not lower-cased,
                                                    // so a value such as Yes reaches the entry
                                                    // unchanged.
                                                    disDetail.PercentBased = dr["LineDiscountPercentBased"].ToString();
                                                }
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    disDetail.PercentBased = dr["LineDiscountPercentBased"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                disDetail.PercentBased = dr["LineDiscountPercentBased"].ToString();
                                            }
                                        }
                                    }
                                }
                            }

                            // Declared outside the block only to receive the parse result; the
                            // percent stored is taken from the cell text.
                            decimal tamt2;
                            // LineDiscountPercent follows the amount pattern, with one difference
                            // in the prompt handling below. A dialog result that is none of the
                            // four handled names still stores the raw text instead of leaving the
                            // field unset.
                            if (dt.Columns.Contains("LineDiscountPercent") && dr["LineDiscountPercent"].ToString() != string.Empty)
                            {

                                // A cell such as 8.5% fails this parse because of the percent
                                // sign, and it prompts.
                                if (!decimal.TryParse(dr["LineDiscountPercent"].ToString(), out tamt2))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountPercent( " + dr["LineDiscountPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            disDetail.DiscountPercent = dr["LineDiscountPercent"].ToString();
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            disDetail.DiscountPercent = dr["LineDiscountPercent"].ToString();
                                        }
                                        else
                                        {
                                            // Only in this field does an unhandled dialog result
                                            // store the value; in the other fields such a result
                                            // leaves the field null.
                                            disDetail.DiscountPercent = dr["LineDiscountPercent"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        disDetail.DiscountPercent = dr["LineDiscountPercent"].ToString();
                                    }
                                }
                                else
                                {
                                    // 8.5 becomes 00000008.500000. The stored text is the percent
                                    // figure itself, not a fraction.
                                    disDetail.DiscountPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineDiscountPercent"].ToString()));
                                }
                            }

                            // Discount account names longer than 100 characters prompt. A name
                            // that ends up set is added to the discount detail and counts toward
                            // attaching the discount line.
                            DiscountAccountRef disAccRef = new DiscountAccountRef();
                            if (dt.Columns.Contains("LineDiscountAccountRefName") && dr["LineDiscountAccountRefName"].ToString() != string.Empty)
                            {
                                if (dr["LineDiscountAccountRefName"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountAccountRefName (" + dr["LineDiscountAccountRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            // Keeps the first 100 characters of the account name.
                                            disAccRef.Name = dr["LineDiscountAccountRefName"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            disAccRef.Name = dr["LineDiscountAccountRefName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        disAccRef.Name = dr["LineDiscountAccountRefName"].ToString();
                                    }
                                }
                                else
                                {
                                    disAccRef.Name = dr["LineDiscountAccountRefName"].ToString();
                                }
                            }
                            // The account reference is attached to the discount detail, not to the
                            // entry, so it only reaches the entry through the discount line.
                            if (disAccRef.Name != null)
                            {
                                disDetail.DiscountAccountRef.Add(disAccRef);
                            }

                            // The discount line is attached when any one of the four discount
                            // values is present. For example, a row with only
                            // LineDiscountPercentBased set to 1 still adds a discount line whose
                            // other values are null.
                            if (disDetail.DiscountAccountRef.Count != 0 || disDetail.DiscountPercent != null || disDetail.LineDiscountAmount != null || disDetail.PercentBased != null)
                            {
                                // The detail goes into the separate pool line, which is then
                                // appended after any payment line added above.
                                pool.DiscountLineDetail.Add(disDetail);
                                billPaymentEntry.Line.Add(pool);
                            }

                            // Vendor names longer than 100 characters prompt, and Ignore keeps the
                            // first 100. Only a set name adds a VendorRef to the entry.
                            VendorRef venRef = new VendorRef();
                            if (dt.Columns.Contains("VendorRef") && dr["VendorRef"].ToString() != string.Empty)
                            {
                                if (dr["VendorRef"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This VendorRef (" + dr["VendorRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            venRef.Name = dr["VendorRef"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            venRef.Name = dr["VendorRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        venRef.Name = dr["VendorRef"].ToString();
                                    }
                                }
                                else
                                {
                                    venRef.Name = dr["VendorRef"].ToString();
                                }
                            }
                            // With no vendor name the entry's vendorRef list stays empty for this
                            // row.
                            if (venRef.Name != null)
                            {
                                billPaymentEntry.vendorRef.Add(venRef);
                            }

                            // Accounts payable names are limited to 30 characters. A 35-character
                            // name answered Ignore keeps its first 30.
                            APAccountRef apRef = new APAccountRef();
                            if (dt.Columns.Contains("APAccountRef") && dr["APAccountRef"].ToString() != string.Empty)
                            {
                                if (dr["APAccountRef"].ToString().Length > 30)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This APAccountRef (" + dr["APAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            apRef.Name = dr["APAccountRef"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            apRef.Name = dr["APAccountRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        apRef.Name = dr["APAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    apRef.Name = dr["APAccountRef"].ToString();
                                }
                            }
                            // Adds the accounts payable reference only when a name was read or let
                            // through.
                            if (apRef.Name != null)
                            {
                                billPaymentEntry.APAccountRef.Add(apRef);
                            }

                            // PayType is stored as free text with only a 4000-character limit; its
                            // content is not checked against any list here.
                            if (dt.Columns.Contains("PayType") && dr["PayType"].ToString() != string.Empty)
                            {
                                if (dr["PayType"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This PayType (" + dr["PayType"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            // Keeps the first 4000 characters of the pay type.
                                            billPaymentEntry.PayType = dr["PayType"].ToString().Substring(0, 4000);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billPaymentEntry.PayType = dr["PayType"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billPaymentEntry.PayType = dr["PayType"].ToString();
                                    }
                                }
                                else
                                {
                                    billPaymentEntry.PayType = dr["PayType"].ToString();
                                }
                            }
                            // The check payment and its bank account reference are built together.
                            // The rule for attaching them depends on whether a Printstatus column
                            // exists, as the comments further down state.
                            CheckPayment checkPayment = new CheckPayment();
                            BankAccountRef bankAccountRef = new BankAccountRef();
                            // An empty cell leaves the bank name null, and that alone keeps the
                            // check payment off the entry in both attach paths below.
                            if (dt.Columns.Contains("BankAccountRef") && dr["BankAccountRef"].ToString() != string.Empty)
                            {
                                if (dr["BankAccountRef"].ToString().Length > 30)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This BankAccountRef (" + dr["BankAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            // Keeps the first 30 characters of the bank account
                                            // name.
                                            bankAccountRef.Name = dr["BankAccountRef"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            bankAccountRef.Name = dr["BankAccountRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        bankAccountRef.Name = dr["BankAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    bankAccountRef.Name = dr["BankAccountRef"].ToString();
                                }
                            }
                            // Printstatus is only read onto the CheckPayment. A print status in a
                            // row with no bank account name therefore never reaches the entry.
                            if (dt.Columns.Contains("Printstatus"))
                            {
                                // With the column present but the cell empty, Printstatus stays
                                // unset, yet the check payment is still attached below if a bank
                                // name was read.
                                if (dr["Printstatus"].ToString() != string.Empty)
                                {
                                    if (dr["Printstatus"].ToString().Length > 4000)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Printstatus (" + dr["Printstatus"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                                // Keeps the first 4000 characters of the print
                                                // status.
                                                checkPayment.Printstatus = dr["Printstatus"].ToString().Substring(0, 4000);
                                            }
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                checkPayment.Printstatus = dr["Printstatus"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            checkPayment.Printstatus = dr["Printstatus"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        checkPayment.Printstatus = dr["Printstatus"].ToString();
                                    }
                                }
                                // When the Printstatus column exists, the CheckPayment is added
                                // here, and only if a bank account name was given.
                                if (!string.IsNullOrEmpty(bankAccountRef.Name))
                                {
                                    checkPayment.BankAccountRef.Add(bankAccountRef);
                                    billPaymentEntry.CheckPaymentRef.Add(checkPayment);
                                }

                            }
                            // This runs when the Printstatus column is absent. It attaches
                            // the CheckPayment whenever a bank account name was read.
                            if (bankAccountRef.Name != null && !dt.Columns.Contains("Printstatus"))
                            {
                                checkPayment.BankAccountRef.Add(bankAccountRef);
                                billPaymentEntry.CheckPaymentRef.Add(checkPayment);
                            }

                            // The credit card payment holds only the card account reference. It is
                            // attached whenever that name is set, apart from any check payment, so
                            // one row can add both.
                            CreditCardPayment creditCardPayment = new CreditCardPayment();
                            CCAccountRef ccAccountRef = new CCAccountRef();
                            // Card account names over 30 characters prompt, and Ignore keeps the
                            // first 30.
                            if (dt.Columns.Contains("CCAccountRef") && dr["CCAccountRef"].ToString() != string.Empty)
                            {
                                if (dr["CCAccountRef"].ToString().Length > 30)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This CCAccountRef (" + dr["CCAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            ccAccountRef.Name = dr["CCAccountRef"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ccAccountRef.Name = dr["CCAccountRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ccAccountRef.Name = dr["CCAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    ccAccountRef.Name = dr["CCAccountRef"].ToString();
                                }
                            }
                            // No card account name means no CreditCardPayment for this row.
                            if (ccAccountRef.Name != null)
                            {
                                creditCardPayment.CCAccountRef.Add(ccAccountRef);
                                // The reference is placed in the CreditCardPayment first, and that
                                // object is then added to the entry.
                                billPaymentEntry.CreditCardPaymentRef.Add(creditCardPayment);
                            }

                            if (dt.Columns.Contains("Totalamt") && dr["Totalamt"].ToString() != string.Empty)
                            {
                                decimal tamt;
                                if (!decimal.TryParse(dr["Totalamt"].ToString(), out tamt))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Totalamt( " + dr["Totalamt"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            // The unparsable total is stored as read, so the
                                            // entry's TotalAmt may hold non-numeric text.
                                            billPaymentEntry.TotalAmt = dr["Totalamt"].ToString();
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billPaymentEntry.TotalAmt = dr["Totalamt"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billPaymentEntry.TotalAmt = dr["Totalamt"].ToString();
                                    }
                                }
                                else
                                {
                                    // The total goes through double and the padded format, for
                                    // example 75 becomes 00000075.000000.
                                    billPaymentEntry.TotalAmt = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Totalamt"].ToString()));
                                }
                            }
                            // ProcessBillPayment is kept as free text up to 4000 characters; no
                            // value list is applied.
                            if (dt.Columns.Contains("ProcessBillPayment") && dr["ProcessBillPayment"].ToString() != string.Empty)
                            {
                                if (dr["ProcessBillPayment"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This ProcessBillPayment (" + dr["ProcessBillPayment"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            billPaymentEntry.ProcessBillPayment = dr["ProcessBillPayment"].ToString().Substring(0, 4000);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billPaymentEntry.ProcessBillPayment = dr["ProcessBillPayment"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billPaymentEntry.ProcessBillPayment = dr["ProcessBillPayment"].ToString();
                                    }
                                }
                                else
                                {
                                    billPaymentEntry.ProcessBillPayment = dr["ProcessBillPayment"].ToString();
                                }
                            }
                            // Added only after every field of the row passed or was let through. A
                            // row dropped by Cancel leaves no entry, and from here on the entry
                            // can be found by DocNumber for the following rows.
                            billPaymentQBEntrys.Add(billPaymentEntry);
                        }
                        else
                        {
                            // This branch updates the entry the lookup returned and never adds it
                            // to the collection again. Scalar fields such as TxnDate are
                            // overwritten, so the last row of a DocNumber group that carries a
                            // date decides the entry's date. References and lines are appended to
                            // the lists.
                            if (dt.Columns.Contains("TxnDate"))
                            {
                                DateTime dtTxnDate = new DateTime();
                                if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                                {
                                    tranDate = dr["TxnDate"].ToString();
                                    // Same two-step date read as for a new entry: culture rules
                                    // first, then the dd/MM/yyyy pattern.
                                    if (!DateTime.TryParse(tranDate, out dtTxnDate))
                                    {
                                        DateTime dtVal = new DateTime();
                                        bool isValid = false;
                                        try
                                        {
                                            // A mismatch throws, and the catch below turns it into
                                            // isValid false instead of ending the import.
                                            dtVal = DateTime.ParseExact(tranDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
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
                                                System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnDate (" + tranDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                if (Convert.ToString(result) == "Cancel")
                                                {
                                                    // Cancel skips the rest of this row. The date is the
                                                    // first field read in this branch, so nothing from
                                                    // this row has been written to the found entry yet.
                                                    continue;
                                                }
                                                else if (Convert.ToString(result) == "No")
                                                {
                                                    // No stops the import even though the found entry
                                                    // and others were already built; the caller gets
                                                    // null.
                                                    return null;
                                                }
                                                else if (Convert.ToString(result) == "Ignore")
                                                {
                                                    billPaymentEntry.TxnDate = tranDate;
                                                }
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    billPaymentEntry.TxnDate = tranDate;
                                                }
                                            }
                                            else
                                            {
                                                billPaymentEntry.TxnDate = tranDate;
                                            }
                                        }
                                        else
                                        {
                                            dtTxnDate = dtVal;
                                            billPaymentEntry.TxnDate = dtVal.ToString("yyyy-MM-dd");
                                        }

                                    }
                                    else
                                    {
                                        dtTxnDate = Convert.ToDateTime(tranDate);
                                        billPaymentEntry.TxnDate = DateTime.Parse(tranDate).ToString("yyyy-MM-dd");
                                    }
                                }
                            }
                            // A note on a later row replaces the note from earlier rows of the
                            // same DocNumber. An empty cell leaves the earlier note in place.
                            if (dt.Columns.Contains("PrivateNote") && dr["PrivateNote"].ToString() != string.Empty)
                            {
                                if (dr["PrivateNote"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This PrivateNote (" + dr["PrivateNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            billPaymentEntry.PrivateNote = dr["PrivateNote"].ToString().Substring(0, 4000);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billPaymentEntry.PrivateNote = dr["PrivateNote"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billPaymentEntry.PrivateNote = dr["PrivateNote"].ToString();
                                    }
                                }
                                else
                                {
                                    billPaymentEntry.PrivateNote = dr["PrivateNote"].ToString();
                                }
                            }

                            // Appends a further DepartmentRef to the found entry. Two rows of one
                            // DocNumber that both name a department give the entry two
                            // DepartmentRef items, even when the names are equal.
                            DepartmentRef departRef = new DepartmentRef();
                            if (dt.Columns.Contains("DepartmentRef") && dr["DepartmentRef"].ToString() != string.Empty)
                            {
                                if (dr["DepartmentRef"].ToString().Length > 30)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This DepartmentRef (" + dr["DepartmentRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            departRef.Name = dr["DepartmentRef"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            departRef.Name = dr["DepartmentRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        departRef.Name = dr["DepartmentRef"].ToString();
                                    }
                                }
                                else
                                {
                                    departRef.Name = dr["DepartmentRef"].ToString();
                                }
                            }
                            // Appended, not replaced, so the list grows by one for each row of the
                            // group that names a department.
                            if (departRef.Name != null)
                            {
                                billPaymentEntry.DepartmentRef.Add(departRef);
                            }

                            // Also appended, so a group of three rows repeating one currency name
                            // carries three CurrencyRef items.
                            CurrencyRef curRef = new CurrencyRef();
                            if (dt.Columns.Contains("CurrencyRef") && dr["CurrencyRef"].ToString() != string.Empty)
                            {
                                if (dr["CurrencyRef"].ToString().Length > 20)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This CurrencyRef (" + dr["CurrencyRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // Cancel stops reading this row, but values this row
                                            // already wrote, such as a replaced PrivateNote or an
                                            // appended DepartmentRef, stay on the found entry.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            curRef.Name = dr["CurrencyRef"].ToString().Substring(0, 20);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            curRef.Name = dr["CurrencyRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        curRef.Name = dr["CurrencyRef"].ToString();
                                    }
                                }
                                else
                                {
                                    curRef.Name = dr["CurrencyRef"].ToString();
                                }
                            }
                            // Each row with a currency name adds one more CurrencyRef to the
                            // shared entry.
                            if (curRef.Name != null)
                            {
                                billPaymentEntry.CurrencyRef.Add(curRef);
                            }

                            // Overwritten on the found entry, so the last rate in the group that
                            // parsed or was let through is kept.
                            if (dt.Columns.Contains("ExchangeRate") && dr["ExchangeRate"].ToString() != string.Empty)
                            {
                                decimal tamt;
                                if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out tamt))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This ExchangeRate( " + dr["ExchangeRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            billPaymentEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billPaymentEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billPaymentEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                }
                                else
                                {
                                    // Same padded format as for a new entry; a later row's 1.1
                                    // replaces an earlier rate with 00000001.100000.
                                    billPaymentEntry.ExchangeRate = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["ExchangeRate"].ToString()));
                                }
                            }

                            // Each row of a DocNumber group adds its own payment line, so one
                            // payment can be spread over several bills. Rows with amounts 100 and
                            // 50 applied to two bills give the entry two lines, carrying
                            // 00000100.000000 and 00000050.000000.
                            Line line = new Line();

                            if (dt.Columns.Contains("LinePaymentAmount") && dr["LinePaymentAmount"].ToString() != string.Empty)
                            {
                                decimal tamt;
                                if (!decimal.TryParse(dr["LinePaymentAmount"].ToString(), out tamt))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LinePaymentAmount( " + dr["LinePaymentAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            line.LineAmount = dr["LinePaymentAmount"].ToString();
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            line.LineAmount = dr["LinePaymentAmount"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        line.LineAmount = dr["LinePaymentAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    line.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LinePaymentAmount"].ToString()));
                                }
                            }
                            // The bill link built here belongs only to this row's new line, so
                            // each line points at the bill named on its own row.
                            Linkedtxn linkedTxn = new Linkedtxn();
                            if (dt.Columns.Contains("ApplytoBillRef") && dr["ApplytoBillRef"].ToString() != string.Empty)
                            {
                                if (dr["ApplytoBillRef"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This ApplytoBillRef (" + dr["ApplytoBillRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            linkedTxn.Applytobillref = dr["ApplytoBillRef"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            linkedTxn.Applytobillref = dr["ApplytoBillRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        linkedTxn.Applytobillref = dr["ApplytoBillRef"].ToString();
                                    }
                                }
                                else
                                {
                                    linkedTxn.Applytobillref = dr["ApplytoBillRef"].ToString();
                                }
                            }
                            // A row with neither amount nor bill reference adds no line, but it
                            // can still append references or overwrite fields on the found entry.
                            if (linkedTxn.Applytobillref != null || line.LineAmount != null)
                            {
                                line.LinkedTxn.Add(linkedTxn);
                                // Appended after the lines from earlier rows, so the lines keep
                                // the order of the rows.
                                billPaymentEntry.Line.Add(line);
                            }

                            // Vendor names are appended to the found entry, one VendorRef for each
                            // row that names a vendor, even when the name repeats the first row's.
                            VendorRef venRef = new VendorRef();
                            if (dt.Columns.Contains("VendorRefName") && dr["VendorRefName"].ToString() != string.Empty)
                            {
                                if (dr["VendorRefName"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This VendorRefName (" + dr["VendorRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            venRef.Name = dr["VendorRefName"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            venRef.Name = dr["VendorRefName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        venRef.Name = dr["VendorRefName"].ToString();
                                    }
                                }
                                else
                                {
                                    venRef.Name = dr["VendorRefName"].ToString();
                                }
                            }
                            // Each such row adds another VendorRef, so a group of two rows naming
                            // a vendor leaves two items.
                            if (venRef.Name != null)
                            {
                                billPaymentEntry.vendorRef.Add(venRef);
                            }

                            // Accounts payable names add one APAccountRef for each row that names
                            // one. The 30-character limit and the prompt are the same as when a
                            // new entry is built.
                            APAccountRef apRef = new APAccountRef();
                            if (dt.Columns.Contains("APAccountRefName") && dr["APAccountRefName"].ToString() != string.Empty)
                            {
                                if (dr["APAccountRefName"].ToString().Length > 30)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This APAccountRefName (" + dr["APAccountRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            apRef.Name = dr["APAccountRefName"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            apRef.Name = dr["APAccountRefName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        apRef.Name = dr["APAccountRefName"].ToString();
                                    }
                                }
                                else
                                {
                                    apRef.Name = dr["APAccountRefName"].ToString();
                                }
                            }
                            if (apRef.Name != null)
                            {
                                billPaymentEntry.APAccountRef.Add(apRef);
                            }

                            // PayType from a later row replaces the earlier one on the found
                            // entry, and an empty cell leaves it as it was.
                            if (dt.Columns.Contains("PayType") && dr["PayType"].ToString() != string.Empty)
                            {
                                if (dr["PayType"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This PayType (" + dr["PayType"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            billPaymentEntry.PayType = dr["PayType"].ToString().Substring(0, 4000);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billPaymentEntry.PayType = dr["PayType"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billPaymentEntry.PayType = dr["PayType"].ToString();
                                    }
                                }
                                else
                                {
                                    billPaymentEntry.PayType = dr["PayType"].ToString();
                                }
                            }
                            // Each row that names a bank account appends another CheckPayment to
                            // the found entry, each with its own bank account reference and print
                            // status.
                            CheckPayment checkPayment = new CheckPayment();
                            BankAccountRef bankAccountRef = new BankAccountRef();
                            if (dt.Columns.Contains("BankAccountRef") && dr["BankAccountRef"].ToString() != string.Empty)
                            {
                                if (dr["BankAccountRef"].ToString().Length > 30)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This BankAccountRef (" + dr["BankAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            bankAccountRef.Name = dr["BankAccountRef"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            bankAccountRef.Name = dr["BankAccountRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        bankAccountRef.Name = dr["BankAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    bankAccountRef.Name = dr["BankAccountRef"].ToString();
                                }
                            }
                            // With the Printstatus column present, an empty print status still
                            // lets the check payment through when a bank name was read.
                            if (dt.Columns.Contains("Printstatus"))
                            {
                                if (dr["Printstatus"].ToString() != string.Empty)
                                {
                                    if (dr["Printstatus"].ToString().Length > 4000)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Printstatus (" + dr["Printstatus"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                                checkPayment.Printstatus = dr["Printstatus"].ToString().Substring(0, 4000);
                                            }
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                checkPayment.Printstatus = dr["Printstatus"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            checkPayment.Printstatus = dr["Printstatus"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        checkPayment.Printstatus = dr["Printstatus"].ToString();
                                    }
                                }
                                // Added only with a bank account name, as in the new-entry branch.
                                if (!string.IsNullOrEmpty(bankAccountRef.Name))
                                {
                                    checkPayment.BankAccountRef.Add(bankAccountRef);
                                    billPaymentEntry.CheckPaymentRef.Add(checkPayment);
                                }

                            }
                            // Without a Printstatus column the only test is that a name was read.
                            // An empty cell never sets the name, so null and empty mean the same
                            // here.
                            if (bankAccountRef.Name != null && !dt.Columns.Contains("Printstatus"))
                            {
                                checkPayment.BankAccountRef.Add(bankAccountRef);
                                billPaymentEntry.CheckPaymentRef.Add(checkPayment);
                            }

                            // Credit card payments are appended per row too, separate from any
                            // check payments on the same entry.
                            CreditCardPayment creditCardPayment = new CreditCardPayment();
                            CCAccountRef ccAccountRef = new CCAccountRef();
                            if (dt.Columns.Contains("CCAccountRef") && dr["CCAccountRef"].ToString() != string.Empty)
                            {
                                if (dr["CCAccountRef"].ToString().Length > 30)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This CCAccountRef (" + dr["CCAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            ccAccountRef.Name = dr["CCAccountRef"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ccAccountRef.Name = dr["CCAccountRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ccAccountRef.Name = dr["CCAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    ccAccountRef.Name = dr["CCAccountRef"].ToString();
                                }
                            }
                            // A second row naming a card account adds a second CreditCardPayment
                            // to the found entry.
                            if (ccAccountRef.Name != null)
                            {
                                creditCardPayment.CCAccountRef.Add(ccAccountRef);
                                billPaymentEntry.CreditCardPaymentRef.Add(creditCardPayment);
                            }

                            // Totalamt is overwritten, not summed. If the first row gives 150 and
                            // the second 140, the entry keeps 00000140.000000, while each row's
                            // line amount stays on its own line.
                            if (dt.Columns.Contains("Totalamt") && dr["Totalamt"].ToString() != string.Empty)
                            {
                                decimal tamt;
                                if (!decimal.TryParse(dr["Totalamt"].ToString(), out tamt))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Totalamt( " + dr["Totalamt"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            billPaymentEntry.TotalAmt = dr["Totalamt"].ToString();
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billPaymentEntry.TotalAmt = dr["Totalamt"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billPaymentEntry.TotalAmt = dr["Totalamt"].ToString();
                                    }
                                }
                                else
                                {
                                    // The formatted total replaces whatever total an earlier row
                                    // of the group stored.
                                    billPaymentEntry.TotalAmt = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Totalamt"].ToString()));
                                }
                            }
                            // The last non-empty ProcessBillPayment of the group replaces earlier
                            // ones. This branch ends here without adding the entry again.
                            if (dt.Columns.Contains("ProcessBillPayment") && dr["ProcessBillPayment"].ToString() != string.Empty)
                            {
                                if (dr["ProcessBillPayment"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This ProcessBillPayment (" + dr["ProcessBillPayment"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            billPaymentEntry.ProcessBillPayment = dr["ProcessBillPayment"].ToString().Substring(0, 4000);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billPaymentEntry.ProcessBillPayment = dr["ProcessBillPayment"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billPaymentEntry.ProcessBillPayment = dr["ProcessBillPayment"].ToString();
                                    }
                                }
                                else
                                {
                                    billPaymentEntry.ProcessBillPayment = dr["ProcessBillPayment"].ToString();
                                }
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        // Check whether row value is valid based on QuickBooks
                        #region TxnDate

                        if (dt.Columns.Contains("TxnDate"))
                        {
                            // Without a DocNumber column every row yields its own entry. It is
                            // built from the fresh object made at the top of the loop and appended
                            // at the end of this branch. No lookup is done, so rows are never
                            // merged and the entries carry no DocNumber.
                            DateTime dtTxnDate = new DateTime();
                            if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                            {
                                tranDate = dr["TxnDate"].ToString();
                                // With a culture that reads the month first, a day-first value
                                // whose day is above 12 fails here and is picked up by the
                                // fallback below.
                                if (!DateTime.TryParse(tranDate, out dtTxnDate))
                                {
                                    DateTime dtVal = new DateTime();
                                    bool isValid = false;
                                    try
                                    {
                                        // ParseExact throws on text that does not fit the pattern;
                                        // the catch below records that as isValid false.
                                        dtVal = DateTime.ParseExact(tranDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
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
                                            System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnDate (" + tranDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                // Cancel drops this row's entry. It is added only at
                                                // the end of this branch, so no partial entry
                                                // remains.
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == "No")
                                            {
                                                // No ends the run here with null, dropping the
                                                // entries already built from earlier rows.
                                                return null;
                                            }
                                            else if (Convert.ToString(result) == "Ignore")
                                            {
                                                billPaymentEntry.TxnDate = tranDate;
                                            }
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                billPaymentEntry.TxnDate = tranDate;
                                            }
                                        }
                                        else
                                        {
                                            billPaymentEntry.TxnDate = tranDate;
                                        }
                                    }
                                    else
                                    {
                                        dtTxnDate = dtVal;
                                        billPaymentEntry.TxnDate = dtVal.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    dtTxnDate = Convert.ToDateTime(tranDate);
                                    // The date is reformatted from the parse, so a value already
                                    // written as year-month-day keeps that form.
                                    billPaymentEntry.TxnDate = DateTime.Parse(tranDate).ToString("yyyy-MM-dd");
                                }
                            }
                        }
                        #endregion

                        #region PrivateNote

                        // A 4000-character note is stored as read; a 4001-character note prompts.
                        if (dt.Columns.Contains("PrivateNote") && dr["PrivateNote"].ToString() != string.Empty)
                        {
                            if (dr["PrivateNote"].ToString().Length > 4000)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This PrivateNote (" + dr["PrivateNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        billPaymentEntry.PrivateNote = dr["PrivateNote"].ToString().Substring(0, 4000);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billPaymentEntry.PrivateNote = dr["PrivateNote"].ToString();
                                    }
                                }
                                else
                                {
                                    billPaymentEntry.PrivateNote = dr["PrivateNote"].ToString();
                                }
                            }
                            else
                            {
                                billPaymentEntry.PrivateNote = dr["PrivateNote"].ToString();
                            }
                        }
                        #endregion

                        #region DepartmentRef

                        // The department reference is built and attached only for this row's own
                        // entry, so each entry holds at most one DepartmentRef.
                        DepartmentRef departRef = new DepartmentRef();
                        if (dt.Columns.Contains("DepartmentRef") && dr["DepartmentRef"].ToString() != string.Empty)
                        {
                            if (dr["DepartmentRef"].ToString().Length > 30)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This DepartmentRef (" + dr["DepartmentRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        departRef.Name = dr["DepartmentRef"].ToString().Substring(0, 30);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        departRef.Name = dr["DepartmentRef"].ToString();
                                    }
                                }
                                else
                                {
                                    departRef.Name = dr["DepartmentRef"].ToString();
                                }
                            }
                            else
                            {
                                departRef.Name = dr["DepartmentRef"].ToString();
                            }
                        }
                        // Attached only when a name was read or let through.
                        if (departRef.Name != null)
                        {
                            billPaymentEntry.DepartmentRef.Add(departRef);
                        }

                        #endregion

                        #region CurrencyRef

                        // A currency name of exactly 20 characters passes without a prompt; 21
                        // characters prompts.
                        CurrencyRef curRef = new CurrencyRef();
                        if (dt.Columns.Contains("CurrencyRef") && dr["CurrencyRef"].ToString() != string.Empty)
                        {
                            if (dr["CurrencyRef"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This CurrencyRef (" + dr["CurrencyRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        curRef.Name = dr["CurrencyRef"].ToString().Substring(0, 20);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        curRef.Name = dr["CurrencyRef"].ToString();
                                    }
                                }
                                else
                                {
                                    curRef.Name = dr["CurrencyRef"].ToString();
                                }
                            }
                            else
                            {
                                curRef.Name = dr["CurrencyRef"].ToString();
                            }
                        }
                        if (curRef.Name != null)
                        {
                            billPaymentEntry.CurrencyRef.Add(curRef);
                        }
                        #endregion

                        #region ExchangeRate

                        // Parsing and formatting follow the current culture. In a culture with a
                        // comma decimal separator, 1,5 parses as 1.5 and is written as
                        // 00000001,500000.
                        if (dt.Columns.Contains("ExchangeRate") && dr["ExchangeRate"].ToString() != string.Empty)
                        {
                            decimal tamt;
                            if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out tamt))
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This ExchangeRate( " + dr["ExchangeRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        billPaymentEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billPaymentEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                }
                                else
                                {
                                    billPaymentEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                }
                            }
                            else
                            {
                                // The rate is stored as padded text with six decimals.
                                billPaymentEntry.ExchangeRate = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["ExchangeRate"].ToString()));
                            }
                        }
                        #endregion

                        #region LinePaymentAmount

                        // The payment line for this standalone entry; at most one is added per row
                        // here.
                        Line line = new Line();

                        if (dt.Columns.Contains("LinePaymentAmount") && dr["LinePaymentAmount"].ToString() != string.Empty)
                        {
                            decimal tamt;
                            if (!decimal.TryParse(dr["LinePaymentAmount"].ToString(), out tamt))
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LinePaymentAmount( " + dr["LinePaymentAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        line.LineAmount = dr["LinePaymentAmount"].ToString();
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        line.LineAmount = dr["LinePaymentAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    line.LineAmount = dr["LinePaymentAmount"].ToString();
                                }
                            }
                            else
                            {
                                line.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LinePaymentAmount"].ToString()));
                            }
                        }
                        #endregion

                        #region ApplytoBillRef

                        // The bill reference is limited to 100 characters and goes into the line's
                        // link, as when a new entry is built.
                        Linkedtxn linkedTxn = new Linkedtxn();
                        if (dt.Columns.Contains("ApplytoBillRef") && dr["ApplytoBillRef"].ToString() != string.Empty)
                        {
                            if (dr["ApplytoBillRef"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This ApplytoBillRef (" + dr["ApplytoBillRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        linkedTxn.Applytobillref = dr["ApplytoBillRef"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        linkedTxn.Applytobillref = dr["ApplytoBillRef"].ToString();
                                    }
                                }
                                else
                                {
                                    linkedTxn.Applytobillref = dr["ApplytoBillRef"].ToString();
                                }
                            }
                            else
                            {
                                linkedTxn.Applytobillref = dr["ApplytoBillRef"].ToString();
                            }
                        }
                        // A row with only a bill reference still gets a line whose LineAmount is
                        // null.
                        if (linkedTxn.Applytobillref != null || line.LineAmount != null)
                        {
                            line.LinkedTxn.Add(linkedTxn);
                            billPaymentEntry.Line.Add(line);
                        }

                        #endregion

                        #region Discount

                        // Discount handling here is the same as for a new entry in DocNumber mode.
                        // The detail is filled from four columns and attached through its own
                        // line.
                        DiscountLineDetail disDetail = new DiscountLineDetail();

                        // Separate line for the discount, appended after the payment line when
                        // both exist.
                        Line pool = new Line();

                        // A discount of 12.345 becomes 00000012.345000.
                        if (dt.Columns.Contains("LineDiscountAmount") && dr["LineDiscountAmount"].ToString() != string.Empty)
                        {
                            decimal tamt;
                            if (!decimal.TryParse(dr["LineDiscountAmount"].ToString(), out tamt))
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountAmount( " + dr["LineDiscountAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        disDetail.LineDiscountAmount = dr["LineDiscountAmount"].ToString();
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        disDetail.LineDiscountAmount = dr["LineDiscountAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    disDetail.LineDiscountAmount = dr["LineDiscountAmount"].ToString();
                                }
                            }
                            else
                            {
                                disDetail.LineDiscountAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineDiscountAmount"].ToString()));
                            }
                        }

                        // An integer 2 gives true, 0 gives false, and the text false in any case
                        // gives false.
                        if (dt.Columns.Contains("LineDiscountPercentBased"))
                        {
                            if (dr["LineDiscountPercentBased"].ToString() != "<None>" && dr["LineDiscountPercentBased"].ToString() != string.Empty)
                            {
                                int intIsNum = 0;
                                if (int.TryParse(dr["LineDiscountPercentBased"].ToString(), out intIsNum))
                                {
                                    // Any positive integer means true here, so 1 and 100 give the
                                    // same result.
                                    disDetail.PercentBased = Convert.ToInt32(dr["LineDiscountPercentBased"].ToString()) > 0 ? "true" : "false";
                                }
                                else
                                {
                                    string strError = string.Empty;
                                    // Only a lower-cased true or false is accepted on this path;
                                    // other text sets strError and prompts below.
                                    if (dr["LineDiscountPercentBased"].ToString().ToLower() == "true") disDetail.PercentBased = dr["LineDiscountPercentBased"].ToString().ToLower();
                                    else if (dr["LineDiscountPercentBased"].ToString().ToLower() != "false") strError = "LineDiscountPercentBased";
                                    else disDetail.PercentBased = dr["LineDiscountPercentBased"].ToString().ToLower();
                                    if (strError != string.Empty)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountPercentBased(" + dr["LineDiscountPercentBased"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                                disDetail.PercentBased = dr["LineDiscountPercentBased"].ToString();
                                            }
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                disDetail.PercentBased = dr["LineDiscountPercentBased"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            disDetail.PercentBased = dr["LineDiscountPercentBased"].ToString();
                                        }
                                    }
                                }
                            }
                        }

                        // Receives the parse result only; the percent stored comes from the cell
                        // text.
                        decimal tamt2;
                        if (dt.Columns.Contains("LineDiscountPercent") && dr["LineDiscountPercent"].ToString() != string.Empty)
                        {

                            // An empty cell never reaches this parse because of the test above.
                            if (!decimal.TryParse(dr["LineDiscountPercent"].ToString(), out tamt2))
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountPercent( " + dr["LineDiscountPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        disDetail.DiscountPercent = dr["LineDiscountPercent"].ToString();
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        disDetail.DiscountPercent = dr["LineDiscountPercent"].ToString();
                                    }
                                    else
                                    {
                                        // As in the DocNumber-mode version of this field, an
                                        // unhandled dialog result still stores the raw percent
                                        // text.
                                        disDetail.DiscountPercent = dr["LineDiscountPercent"].ToString();
                                    }
                                }
                                else
                                {
                                    disDetail.DiscountPercent = dr["LineDiscountPercent"].ToString();
                                }
                            }
                            else
                            {
                                disDetail.DiscountPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineDiscountPercent"].ToString()));
                            }
                        }

                        // Discount account names over 100 characters prompt; a name that is set is
                        // attached to the discount detail.
                        DiscountAccountRef disAccRef = new DiscountAccountRef();
                        if (dt.Columns.Contains("LineDiscountAccountRefName") && dr["LineDiscountAccountRefName"].ToString() != string.Empty)
                        {
                            if (dr["LineDiscountAccountRefName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDiscountAccountRefName (" + dr["LineDiscountAccountRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        disAccRef.Name = dr["LineDiscountAccountRefName"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        disAccRef.Name = dr["LineDiscountAccountRefName"].ToString();
                                    }
                                }
                                else
                                {
                                    disAccRef.Name = dr["LineDiscountAccountRefName"].ToString();
                                }
                            }
                            else
                            {
                                disAccRef.Name = dr["LineDiscountAccountRefName"].ToString();
                            }
                        }
                        if (disAccRef.Name != null)
                        {
                            disDetail.DiscountAccountRef.Add(disAccRef);
                        }

                        // With none of the four discount values present, neither the detail nor
                        // the pool line is added.
                        if (disDetail.DiscountAccountRef.Count != 0 || disDetail.DiscountPercent != null || disDetail.LineDiscountAmount != null || disDetail.PercentBased != null)
                        {
                            pool.DiscountLineDetail.Add(disDetail);
                            billPaymentEntry.Line.Add(pool);
                        }

                        #endregion

                        #region VendorRef

                        // Vendor names over 100 characters prompt. The reference is attached only
                        // when a name is set, so an entry without a vendor has an empty vendorRef
                        // list.
                        VendorRef venRef = new VendorRef();
                        if (dt.Columns.Contains("VendorRefName") && dr["VendorRefName"].ToString() != string.Empty)
                        {
                            if (dr["VendorRefName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This VendorRefName (" + dr["VendorRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        venRef.Name = dr["VendorRefName"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        venRef.Name = dr["VendorRefName"].ToString();
                                    }
                                }
                                else
                                {
                                    venRef.Name = dr["VendorRefName"].ToString();
                                }
                            }
                            else
                            {
                                venRef.Name = dr["VendorRefName"].ToString();
                            }
                        }
                        if (venRef.Name != null)
                        {
                            billPaymentEntry.vendorRef.Add(venRef);
                        }

                        #endregion

                        #region APAccountRef

                        // Accounts payable names over 30 characters prompt, and Ignore keeps the
                        // first 30.
                        APAccountRef apRef = new APAccountRef();
                        if (dt.Columns.Contains("APAccountRefName") && dr["APAccountRefName"].ToString() != string.Empty)
                        {
                            if (dr["APAccountRefName"].ToString().Length > 30)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This APAccountRefName (" + dr["APAccountRefName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        apRef.Name = dr["APAccountRefName"].ToString().Substring(0, 30);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        apRef.Name = dr["APAccountRefName"].ToString();
                                    }
                                }
                                else
                                {
                                    apRef.Name = dr["APAccountRefName"].ToString();
                                }
                            }
                            else
                            {
                                apRef.Name = dr["APAccountRefName"].ToString();
                            }
                        }
                        if (apRef.Name != null)
                        {
                            billPaymentEntry.APAccountRef.Add(apRef);
                        }

                        #endregion

                        #region PayType

                        // PayType is stored as free text up to 4000 characters.
                        if (dt.Columns.Contains("PayType") && dr["PayType"].ToString() != string.Empty)
                        {
                            if (dr["PayType"].ToString().Length > 4000)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This PayType (" + dr["PayType"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        billPaymentEntry.PayType = dr["PayType"].ToString().Substring(0, 4000);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billPaymentEntry.PayType = dr["PayType"].ToString();
                                    }
                                }
                                else
                                {
                                    billPaymentEntry.PayType = dr["PayType"].ToString();
                                }
                            }
                            else
                            {
                                billPaymentEntry.PayType = dr["PayType"].ToString();
                            }
                        }

                        #endregion

                        #region CheckPayment

                        // At most one CheckPayment is added to this standalone entry, and only
                        // when a bank account name was read.
                        CheckPayment checkPayment = new CheckPayment();
                        BankAccountRef bankAccountRef = new BankAccountRef();
                        if (dt.Columns.Contains("BankAccountRef") && dr["BankAccountRef"].ToString() != string.Empty)
                        {
                            if (dr["BankAccountRef"].ToString().Length > 30)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This BankAccountRef (" + dr["BankAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        bankAccountRef.Name = dr["BankAccountRef"].ToString().Substring(0, 30);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        bankAccountRef.Name = dr["BankAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    bankAccountRef.Name = dr["BankAccountRef"].ToString();
                                }
                            }
                            else
                            {
                                bankAccountRef.Name = dr["BankAccountRef"].ToString();
                            }
                        }
                        // A print status alone, with no bank name, is read onto the CheckPayment
                        // but does not reach the entry.
                        if (dt.Columns.Contains("Printstatus"))
                        {
                            if (dr["Printstatus"].ToString() != string.Empty)
                            {
                                if (dr["Printstatus"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Printstatus (" + dr["Printstatus"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                            checkPayment.Printstatus = dr["Printstatus"].ToString().Substring(0, 4000);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            checkPayment.Printstatus = dr["Printstatus"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        checkPayment.Printstatus = dr["Printstatus"].ToString();
                                    }
                                }
                                else
                                {
                                    checkPayment.Printstatus = dr["Printstatus"].ToString();
                                }
                            }
                            // With a Printstatus column, the CheckPayment is added here, and
                            // only if a bank account name was given.
                            if (!string.IsNullOrEmpty(bankAccountRef.Name))
                            {
                                checkPayment.BankAccountRef.Add(bankAccountRef);
                                billPaymentEntry.CheckPaymentRef.Add(checkPayment);
                            }

                        }
                        // Covers tables without a Printstatus column; the check payment then needs
                        // only the bank name.
                        if (bankAccountRef.Name != null && !dt.Columns.Contains("Printstatus"))
                        {
                            checkPayment.BankAccountRef.Add(bankAccountRef);
                            billPaymentEntry.CheckPaymentRef.Add(checkPayment);
                        }

                        #endregion

                        #region CreditCardPayment

                        // The card payment is added when a card account name is set, apart from
                        // the check payment.
                        CreditCardPayment creditCardPayment = new CreditCardPayment();
                        CCAccountRef ccAccountRef = new CCAccountRef();
                        if (dt.Columns.Contains("CCAccountRef") && dr["CCAccountRef"].ToString() != string.Empty)
                        {
                            if (dr["CCAccountRef"].ToString().Length > 30)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This CCAccountRef (" + dr["CCAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        ccAccountRef.Name = dr["CCAccountRef"].ToString().Substring(0, 30);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ccAccountRef.Name = dr["CCAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    ccAccountRef.Name = dr["CCAccountRef"].ToString();
                                }
                            }
                            else
                            {
                                ccAccountRef.Name = dr["CCAccountRef"].ToString();
                            }
                        }
                        // No card account name means no CreditCardPayment on this entry.
                        if (ccAccountRef.Name != null)
                        {
                            creditCardPayment.CCAccountRef.Add(ccAccountRef);
                            billPaymentEntry.CreditCardPaymentRef.Add(creditCardPayment);
                        }

                        // A total that fails decimal.TryParse prompts; one that passes is padded,
                        // for example 300 to 00000300.000000.
                        if (dt.Columns.Contains("Totalamt") && dr["Totalamt"].ToString() != string.Empty)
                        {
                            decimal tamt;
                            if (!decimal.TryParse(dr["Totalamt"].ToString(), out tamt))
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Totalamt( " + dr["Totalamt"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        billPaymentEntry.TotalAmt = dr["Totalamt"].ToString();
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billPaymentEntry.TotalAmt = dr["Totalamt"].ToString();
                                    }
                                }
                                else
                                {
                                    billPaymentEntry.TotalAmt = dr["Totalamt"].ToString();
                                }
                            }
                            else
                            {
                                // Six decimals are always written, so 300.1 becomes
                                // 00000300.100000.
                                billPaymentEntry.TotalAmt = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Totalamt"].ToString()));
                            }
                        }
                        // ProcessBillPayment is kept as free text up to 4000 characters.
                        if (dt.Columns.Contains("ProcessBillPayment") && dr["ProcessBillPayment"].ToString() != string.Empty)
                        {
                            if (dr["ProcessBillPayment"].ToString().Length > 4000)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This ProcessBillPayment (" + dr["ProcessBillPayment"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        billPaymentEntry.ProcessBillPayment = dr["ProcessBillPayment"].ToString().Substring(0, 4000);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billPaymentEntry.ProcessBillPayment = dr["ProcessBillPayment"].ToString();
                                    }
                                }
                                else
                                {
                                    billPaymentEntry.ProcessBillPayment = dr["ProcessBillPayment"].ToString();
                                }
                            }
                            else
                            {
                                billPaymentEntry.ProcessBillPayment = dr["ProcessBillPayment"].ToString();
                            }
                        }
                        // Reached only when no prompt on this row answered Cancel or No, so every
                        // entry added has passed or been let through on all its fields.
                        billPaymentQBEntrys.Add(billPaymentEntry);
                        #endregion

                    }
                }
                else
                {
                    // Reached when cancellation is pending at the top of a row. The caller gets
                    // null rather than the entries built before the cancel.
                    return null;
                }
            }
            // Reached after every row was read or skipped. An empty table, or one whose rows were
            // all skipped, gives an empty collection, not null.
            return billPaymentQBEntrys;
        }
    }
}
