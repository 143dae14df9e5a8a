/*
 * Turns DataTable rows into QuickBooks deposit entries, then makes sure the customers they name
 * exist. A first pass fills a DepositQBEntryCollection: a row whose TxnID matches a collected
 * entry only adds a deposit line to it, while other rows start a new deposit. Over-long or
 * unparsable values raise a warning whose answer drops the row, abandons the import, trims the
 * value or keeps it, and an Abort answer sets isIgnoreAll so later checks pass silently. Unless
 * shared skip flags are set, a second pass queries each EntityRefFullName level and adds a
 * customer when its query reports an error or warning.
 */
using System;
using System.Data;
using EDI.Constant;
using Streams;
using QuickBookEntities;
using System.Xml;
using Interop.QBXMLRP2Lib;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Globalization;
namespace DataProcessingBlocks
{
    /// <summary>
    /// The only state kept between calls is isIgnoreAll, and ImportDepositData resets it on entry.
    /// Everything else a call needs lives in locals of that method, so one instance can serve
    /// repeated imports as long as two calls do not run at the same time and share the flag.
    /// </summary>
    public class ImportDepositClass
    {
        /// <summary>
        /// Shared instance handed out by GetInstance. It stays null until the first call creates
        /// it, and nothing in this class sets it back to null afterwards.
        /// </summary>
        private static ImportDepositClass m_ImportDepositClass;

        /// <summary>
        /// Set by an Abort answer to any warning dialog and reset at the start of each
        /// ImportDepositData call. While it is true, every check that would show a dialog skips the
        /// dialog and keeps the value exactly as read, including over-length text, unparsable
        /// numbers and unparsable dates, and the row carries on to the next column.
        /// </summary>
        public bool isIgnoreAll;
        public ImportDepositClass()
        {

        }
        /// <summary>
        /// Creates the shared instance on first use and returns that same object on every later
        /// call. The public constructor still lets callers build separate instances, and each of
        /// those keeps its own isIgnoreAll flag.
        /// </summary>
        public static ImportDepositClass GetInstance()
        {
            if (m_ImportDepositClass == null)
            {
                m_ImportDepositClass = new ImportDepositClass();
            }
            return m_ImportDepositClass;
        }
        /// <summary>
        /// Builds the deposit collection from dt in a first pass, then runs the customer check over
        /// the same rows in a second. Returns null when the BackgroundWorker is cancelled during
        /// the first pass or when any warning is answered No; otherwise returns the collection,
        /// even if the second pass was cut short by cancellation. QBFileName is used only when a
        /// desktop session has to be opened for a customer request.
        /// </summary>
        public DepositQBEntryCollection ImportDepositData(string QBFileName, DataTable dt, ref string logDirectory)
        {
            // Accumulates the new deposits. It is also searched by TxnID, so a later row carrying
            // the same TxnID can add its line to a deposit already stored here instead of creating
            // a second one.
            DepositQBEntryCollection Coll = new DepositQBEntryCollection();
            // Starting each call with dialogs enabled means an Abort answer given during an
            // earlier import does not silence the warnings of this one.
            isIgnoreAll = false;

            // rowcount drives the progress percentage and status text of the first pass, and
            // countlist does the same for the second. Both start at 1, so the last row of a pass
            // reports 100 percent: with 8 rows, row 8 gives 8*100/8 = 100.
            int rowcount = 1;
            int countlist = 1;
            // Takes the BackgroundWorker from the open form named TransactionImporter, so that
            // form must be open: Application.OpenForms returns null for a name it does not hold,
            // and the member access then throws before any row is read. The same worker is checked
            // for cancellation and receives progress in both passes.
            System.ComponentModel.BackgroundWorker backgroundWorker = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            // First pass: each row is turned into collection data, and the presence of a TxnID
            // column decides whether a row can extend an existing deposit or always starts a new
            // one.
            foreach (DataRow dr in dt.Rows)
            {
                // A cancellation request ends the whole import at once with a null result (the
                // else branch at the end of this loop), and every entry built so far is discarded
                // along with the collection.
                if (!backgroundWorker.CancellationPending)
                {
                    // Pauses 100 milliseconds per row, so a 50-row table spends at least five
                    // seconds sleeping in this pass and another five in the second pass.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer percentage of rows reached: with 8 rows, row 3 reports 3*100/8 =
                        // 37, since the fraction is dropped. Exceptions from ReportProgress, such
                        // as the one a worker raises when it is not set to report progress, are
                        // swallowed so the import carries on without progress updates.
                        backgroundWorker.ReportProgress((rowcount * 100) / dt.Rows.Count);
                    }
                    catch (Exception ex)
                    {
                    }
                    // Status text stored on the shared CommonUtilities instance, for example "3 of
                    // 8 records". rowcount is advanced before the blank-row test below, so rows
                    // that turn out to be empty still move both this count and the progress bar.
                    CommonUtilities.GetInstance().ValidateRowCount = rowcount + " of " + dt.Rows.Count + " records";
                    rowcount++;
                    try
                    {
                        // Detects a row whose every column is DBNull. isnullrow ends true only
                        // when the last column is null and columncount has reached the column
                        // total: with three columns all null the count goes 1, 2, 3 and the flag
                        // survives; if the middle column holds a value the count stops at 2 and
                        // the flag is false. Empty strings are not DBNull, so a row of empty text
                        // is not treated as blank here.
                        int columncount = 0;
                        bool isnullrow = false;
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            isnullrow = dr.IsNull(dt.Columns[j]);
                            if (isnullrow)
                            {
                                columncount++;
                                if (columncount != dt.Columns.Count)
                                    isnullrow = false;
                            }
                        }

                        // Fully null rows are skipped before any entry is built. Any exception
                        // thrown while testing the row is swallowed by the empty catch, and the
                        // row is then processed as a normal one.
                        if (isnullrow && columncount == dt.Columns.Count)
                            continue;
                    }
                    catch { }
                    // Starts as a fresh entry. In the TxnID branch it is replaced by the result of
                    // FindDepositEntry, or by another fresh entry when that lookup finds nothing;
                    // in the branch without a TxnID column this object is the deposit the row
                    // becomes.
                    DepositQBEntry ent = new DepositQBEntry();

                    DateTime result = new DateTime();
                    string strTimeDate = string.Empty;
                    // With a TxnID column, rows are grouped by TxnID: the first row for an ID
                    // carries the deposit header, cash-back data and one line, and later rows for
                    // that ID add lines only. Without the column, each row that gets through its
                    // checks becomes a separate deposit.
                    if (dt.Columns.Contains("TxnID"))
                    {
                        // Looks up a deposit already collected under this row's TxnID. A null
                        // result means this row opens a new deposit and its header columns are
                        // read; a found entry sends the row to the line-only branch further down.
                        ent = Coll.FindDepositEntry(dr["TxnID"].ToString());
                        if (ent == null)
                        {
                            ent = new DepositQBEntry();
                            // An empty TxnID leaves ent.TxnID unset, but the row still goes on to
                            // become a deposit with the rest of its data.
                            if (dr["TxnID"].ToString() != string.Empty)
                            {
                                // TxnIDs of up to 36 characters are stored as they are; longer
                                // ones go through the warning below unless isIgnoreAll is already
                                // set, in which case they are stored untrimmed.
                                if (dr["TxnID"].ToString().Length > 36)
                                {

                                    // The dialog answer is compared by its enum name. Cancel skips
                                    // the row, No ends the import with null, Ignore keeps the
                                    // first 36 characters, and Abort keeps the full ID and
                                    // silences later warnings. Any other answer matches no branch,
                                    // so TxnID stays unset while the row carries on. Every warning
                                    // below follows this same pattern of four answers.
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult res = CommonUtilities.ShowMessage("This TxnID ( " + dr["TxnID"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        // continue leaves this row before Coll.Add is reached, so
                                        // nothing from it enters the collection, and the rows
                                        // after it are processed as usual.
                                        if (Convert.ToString(res) == "Cancel")
                                            continue;
                                        if (Convert.ToString(res) == "No")
                                        {
                                            // Returning null here abandons every entry built so
                                            // far, and the customer check of the second pass never
                                            // runs.
                                            return null;
                                        }
                                        if (Convert.ToString(res) == "Ignore")
                                        {
                                            // Truncation example: a 40-character TxnID keeps
                                            // characters 0 through 35 and loses the last four.
                                            string acc = dr["TxnID"].ToString().Substring(0, 36);
                                            ent.TxnID = acc;
                                        }
                                        if (Convert.ToString(res) == "Abort")
                                        {
                                            // From here on, this row and all later rows in this
                                            // call skip every warning, and this TxnID is kept at
                                            // its full length.
                                            isIgnoreAll = true;
                                            string acc = dr["TxnID"].ToString();
                                            ent.TxnID = acc;
                                        }
                                    }
                                    else
                                    {
                                        // With isIgnoreAll set, an over-long TxnID is stored
                                        // untrimmed without asking.
                                        string acc = dr["TxnID"].ToString();
                                        ent.TxnID = acc;
                                    }
                                }
                                else
                                {
                                    string acc = dr["TxnID"].ToString();
                                    ent.TxnID = acc;
                                }
                            }

                            // TxnDate is read only on the first row of a TxnID group; dates
                            // written on later rows of the same group are not read at all.
                            if (dt.Columns.Contains("TxnDate"))
                            {
                                // The literal text <None> is treated like an empty cell, leaving
                                // TxnDate unset on the entry.
                                if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                                {
                                    strTimeDate = dr["TxnDate"].ToString();
                                    // Parses with the current culture first; only text that fails
                                    // there is tried against the fixed day/month/year pattern
                                    // below, so an ambiguous value such as one with day and month
                                    // both at or below 12 is read in the machine's order.
                                    if (!DateTime.TryParse(strTimeDate, out result))
                                    {
                                        DateTime dateResult = new DateTime();

                                        bool success = false;
                                        try
                                        {
                                            // Invariant-culture exact match on dd/MM/yyyy: a
                                            // day-first value whose day is above 12 fails a
                                            // month-first culture parse and is read here instead.
                                            // Text that matches neither parse makes ParseExact
                                            // throw, which is caught and marks the date as
                                            // invalid.
                                            dateResult = DateTime.ParseExact(strTimeDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                            success = true;
                                        }
                                        catch
                                        {
                                            success = false;
                                        }
                                        if (!success)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // An unparsable date raises a warning. Ignore and
                                                // Abort both store the raw cell text rather than a
                                                // formatted date, so the TxnDate handed on in those
                                                // cases is not in the yyyy-MM-dd form the successful
                                                // paths produce.
                                                DialogResult res = CommonUtilities.ShowMessage("This TxnDate (" + strTimeDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(res) == "Cancel")
                                                    continue;
                                                if (Convert.ToString(res) == "No")
                                                {
                                                    return null;
                                                }
                                                if (Convert.ToString(res) == "Ignore")
                                                {
                                                    ent.TxnDate = strTimeDate;
                                                }
                                                if (Convert.ToString(res) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    ent.TxnDate = strTimeDate;
                                                }
                                            }
                                            else
                                            {
                                                // Under isIgnoreAll the unparsable text is stored as
                                                // it is, with no dialog.
                                                ent.TxnDate = strTimeDate;
                                            }
                                        }
                                        else
                                        {
                                            result = dateResult;
                                            // A day-first match is written as yyyy-MM-dd, the same
                                            // shape the culture-parsed branch produces.
                                            ent.TxnDate = dateResult.ToString("yyyy-MM-dd");
                                        }


                                    }
                                    else
                                    {
                                        // The culture parse succeeded, so the text is parsed again
                                        // and written as yyyy-MM-dd. Every date that parses
                                        // therefore leaves this code in one form, whatever format
                                        // the cell used.
                                        result = Convert.ToDateTime(strTimeDate);
                                        ent.TxnDate = DateTime.Parse(strTimeDate).ToString("yyyy-MM-dd");
                                    }
                                }
                            }


                            // Deposit-to account name, checked against 159 characters; like the
                            // other header columns it is read only for a row that opens a deposit.
                            if (dt.Columns.Contains("DepositToAccountRefFullName"))
                            {
                                if (dr["DepositToAccountRefFullName"].ToString() != string.Empty)
                                {
                                    // Names of 159 characters or fewer go straight to the else
                                    // branch below; longer ones get the warning unless isIgnoreAll
                                    // is set.
                                    if (dr["DepositToAccountRefFullName"].ToString().Length > 159)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This DepositToAccountRef full name (" + dr["DepositToAccountRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {


                                                // Ignore answer: the reference is first built from
                                                // the whole name, and when it carries a FullName it
                                                // is rebuilt from the first 159 characters, so a
                                                // 200-character name is stored as characters 0 to
                                                // 158.
                                                ent.DepositToAccountRef = new DepositToAccountRef(dr["DepositToAccountRefFullName"].ToString());
                                                if (ent.DepositToAccountRef.FullName == null)
                                                {
                                                    ent.DepositToAccountRef.FullName = null;
                                                }
                                                else
                                                {
                                                    ent.DepositToAccountRef = new DepositToAccountRef(dr["DepositToAccountRefFullName"].ToString().Substring(0, 159));
                                                }

                                            }
                                            // Abort keeps the whole name and disables warnings for
                                            // the rest of this call.
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;

                                                ent.DepositToAccountRef = new DepositToAccountRef(dr["DepositToAccountRefFullName"].ToString());
                                                if (ent.DepositToAccountRef.FullName == null)
                                                {
                                                    ent.DepositToAccountRef.FullName = null;
                                                }

                                            }

                                        }
                                        else
                                        {
                                            // Under isIgnoreAll the over-long name is stored
                                            // without trimming.
                                            ent.DepositToAccountRef = new DepositToAccountRef(dr["DepositToAccountRefFullName"].ToString());
                                            if (ent.DepositToAccountRef.FullName == null)
                                            {
                                                ent.DepositToAccountRef.FullName = null;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        ent.DepositToAccountRef = new DepositToAccountRef(dr["DepositToAccountRefFullName"].ToString());
                                        if (ent.DepositToAccountRef.FullName == null)
                                        {
                                            ent.DepositToAccountRef.FullName = null;
                                        }
                                    }
                                }
                            }

                            // Deposit memo, limited to 4095 characters and read only for the first
                            // row of a TxnID group.
                            if (dt.Columns.Contains("Memo"))
                            {
                                if (dr["Memo"].ToString() != string.Empty)
                                {
                                    if (dr["Memo"].ToString().Length > 4095)
                                    {

                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This Memo ( " + dr["Memo"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                // Ignore keeps the first 4095 characters: a
                                                // 5000-character memo loses its last 905.
                                                string Memo = dr["Memo"].ToString().Substring(0, 4095);
                                                ent.Memo = Memo;
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                string Memo = dr["Memo"].ToString();
                                                ent.Memo = Memo;
                                            }
                                        }
                                        else
                                        {
                                            string Memo = dr["Memo"].ToString();
                                            ent.Memo = Memo;
                                        }

                                    }
                                    else
                                    {
                                        string Memo = dr["Memo"].ToString();
                                        ent.Memo = Memo;
                                    }
                                }
                            }





                            // Cash-back details are gathered into a separate object and attached
                            // to the entry only if at least one of its three fields ends up with a
                            // value.
                            CashBackInfoAdd cash = new CashBackInfoAdd();
                            if (dt.Columns.Contains("CashBackAccountRefFullName"))
                            {
                                if (dr["CashBackAccountRefFullName"].ToString() != string.Empty)
                                {
                                    if (dr["CashBackAccountRefFullName"].ToString().Length > 159)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This CashBackAccountRef Full name (" + dr["CashBackAccountRefFullName"].ToString() + " is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                // AccountRef is built with an empty first argument
                                                // and the name as the second; every AccountRef,
                                                // ClassRef and EntityRef built in this method uses
                                                // that same form. On Ignore it is rebuilt from the
                                                // first 159 characters when it carries a FullName.
                                                cash.AccountRef = new AccountRef(string.Empty, dr["CashBackAccountRefFullName"].ToString());
                                                if (cash.AccountRef.FullName == null)
                                                {
                                                    cash.AccountRef.FullName = null;
                                                }
                                                else
                                                {
                                                    cash.AccountRef = new AccountRef(string.Empty, dr["CashBackAccountRefFullName"].ToString().Substring(0, 159));
                                                }
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                // Abort keeps the whole cash-back account name and
                                                // turns off later warnings.
                                                cash.AccountRef = new AccountRef(string.Empty, dr["CashBackAccountRefFullName"].ToString());
                                                if (cash.AccountRef.FullName == null)
                                                {
                                                    cash.AccountRef.FullName = null;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            cash.AccountRef = new AccountRef(string.Empty, dr["CashBackAccountRefFullName"].ToString());
                                            if (cash.AccountRef.FullName == null)
                                            {
                                                cash.AccountRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        cash.AccountRef = new AccountRef(string.Empty, dr["CashBackAccountRefFullName"].ToString());
                                        if (cash.AccountRef.FullName == null)
                                        {
                                            cash.AccountRef.FullName = null;
                                        }
                                    }
                                }
                            }

                            if (dt.Columns.Contains("CashBackMemo"))
                            {
                                if (dr["CashBackMemo"].ToString() != string.Empty)
                                {
                                    // Cash-back memo, checked against the same 4095-character
                                    // limit as the deposit memo.
                                    if (dr["CashBackMemo"].ToString().Length > 4095)
                                    {

                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This CashBackInfo ( " + dr["CashBackMemo"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                string Memo = dr["CashBackMemo"].ToString().Substring(0, 4095);
                                                cash.Memo = Memo;
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                string Memo = dr["CashBackMemo"].ToString();
                                                cash.Memo = Memo;
                                            }
                                        }
                                        else
                                        {
                                            string Memo = dr["CashBackMemo"].ToString();
                                            cash.Memo = Memo;
                                        }

                                    }
                                    else
                                    {
                                        string Memo = dr["CashBackMemo"].ToString();
                                        cash.Memo = Memo;
                                    }
                                }
                            }

                            // Cash-back amount is validated as a decimal but stored on the entry
                            // as text.
                            if (dt.Columns.Contains("CashBackAmount"))
                            {
                                if (dr["CashBackAmount"].ToString() != string.Empty)
                                {
                                    decimal isNumeric;
                                    // decimal.TryParse uses the current culture, so whether text
                                    // such as 1.234,50 is accepted depends on the machine's number
                                    // settings.
                                    if (!decimal.TryParse(dr["CashBackAmount"].ToString(), out isNumeric))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This CashBack amount ( " + dr["CashBackAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                // Ignore stores the rejected text unchanged, for
                                                // example 12abc, with no number formatting applied.
                                                string Amount = dr["CashBackAmount"].ToString();
                                                cash.Amount = Amount;
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                string Amount = dr["CashBackAmount"].ToString();
                                                cash.Amount = Amount;
                                            }
                                        }
                                        else
                                        {
                                            string Amount = dr["CashBackAmount"].ToString();
                                            cash.Amount = Amount;
                                        }
                                    }
                                    else
                                    {
                                        // Valid amounts go through double and the custom format
                                        // 000000.00: 12.5 becomes 000012.50, -3 becomes
                                        // -000003.00, and 1234567.891 becomes 1234567.89, because
                                        // the format pads the integer part but does not cut extra
                                        // digits.
                                        cash.Amount = string.Format("{0:000000.00}", Convert.ToDouble(dr["CashBackAmount"].ToString()));
                                    }
                                }
                            }

                            // A row with no cash-back account, amount or memo adds no
                            // CashBackInfoAdd, so the entry's cash-back list gets nothing from
                            // that row.
                            if (cash.AccountRef != null || cash.Amount != null || cash.Memo != null)
                            {
                                ent.CashBankInfoAdd.Add(cash);
                            }

                            // Currency name, limited to 64 characters and read only on the row
                            // that opens a deposit.
                            if (dt.Columns.Contains("CurrencyRefFullName"))
                            {
                                if (dr["CurrencyRefFullName"].ToString() != string.Empty)
                                {
                                    if (dr["CurrencyRefFullName"].ToString().Length > 64)
                                    {

                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This Currency full name (" + dr["CurrencyRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                // Unlike the other references, a CurrencyRef without
                                                // a FullName is dropped to null; one that has a
                                                // FullName is rebuilt from the first 64 characters
                                                // of the cell.
                                                ent.CurrencyRef = new CurrencyRef(dr["CurrencyRefFullName"].ToString());
                                                if (ent.CurrencyRef.FullName == null)
                                                {
                                                    ent.CurrencyRef = null;
                                                }
                                                else
                                                {
                                                    ent.CurrencyRef = new CurrencyRef(dr["CurrencyRefFullName"].ToString().Substring(0, 64));
                                                }

                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                // Abort keeps the whole currency name, still
                                                // clearing the reference when it carries no
                                                // FullName.
                                                ent.CurrencyRef = new CurrencyRef(dr["CurrencyRefFullName"].ToString());
                                                if (ent.CurrencyRef.FullName == null)
                                                {
                                                    ent.CurrencyRef = null;
                                                }

                                            }

                                        }
                                        else
                                        {
                                            // Under isIgnoreAll the full currency name is kept,
                                            // and the reference is cleared only when it carries no
                                            // FullName.
                                            ent.CurrencyRef = new CurrencyRef(dr["CurrencyRefFullName"].ToString());
                                            if (ent.CurrencyRef.FullName == null)
                                            {
                                                ent.CurrencyRef = null;
                                            }
                                        }


                                    }
                                    else
                                    {
                                        // Names of 64 characters or fewer are used as they are,
                                        // with the same FullName test.
                                        ent.CurrencyRef = new CurrencyRef(dr["CurrencyRefFullName"].ToString());
                                        if (ent.CurrencyRef.FullName == null)
                                        {
                                            ent.CurrencyRef = null;
                                        }
                                    }

                                }
                            }

                            // The exchange rate must parse as a decimal; text that does not goes
                            // through the usual warning.
                            if (dt.Columns.Contains("ExchangeRate"))
                            {
                                if (dr["ExchangeRate"].ToString() != string.Empty)
                                {
                                    decimal num;
                                    if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out num))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This ExchangeRate( " + dr["ExchangeRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                // Ignore stores the rejected text exactly as the
                                                // cell held it.
                                                ent.ExchangeRate = dr["ExchangeRate"].ToString();
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                ent.ExchangeRate = dr["ExchangeRate"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            ent.ExchangeRate = dr["ExchangeRate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Parsable rates are rounded to six decimals with the
                                        // default midpoint rule for decimal, which rounds to even:
                                        // 1.2345675 becomes 1.234568 and 0.1234565 becomes
                                        // 0.123456.
                                        ent.ExchangeRate = Math.Round(Convert.ToDecimal(dr["ExchangeRate"].ToString()), 6).ToString();
                                    }
                                }
                            }





                            // Line data for this row; it is attached to the deposit only when at
                            // least one line field is set.
                            DepositLineAdd line = new DepositLineAdd();
                            if (dt.Columns.Contains("ClassRefFullName"))
                            {
                                if (dr["ClassRefFullName"].ToString() != string.Empty)
                                {
                                    if (dr["ClassRefFullName"].ToString().Length > 159)
                                    {

                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This Class name (" + dr["ClassRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                line.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                                // ClassRef is the only reference whose emptiness
                                                // test also looks at ListID. A class name that
                                                // builds a reference with a FullName or ListID is
                                                // rebuilt from its first 159 characters on Ignore.
                                                if (line.ClassRef.FullName == null && line.ClassRef.ListID == null)
                                                {
                                                    line.ClassRef.FullName = null;
                                                }
                                                else
                                                {
                                                    line.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString().Substring(0, 159));
                                                }
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                line.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                                if (line.ClassRef.FullName == null && line.ClassRef.ListID == null)
                                                {
                                                    line.ClassRef.FullName = null;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            line.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                            if (line.ClassRef.FullName == null && line.ClassRef.ListID == null)
                                            {
                                                line.ClassRef.FullName = null;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        line.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                        if (line.ClassRef.FullName == null && line.ClassRef.ListID == null)
                                        {
                                            line.ClassRef.FullName = null;
                                        }
                                    }
                                }
                            }

                            // Check number, limited to 11 characters: on Ignore, 123456789012
                            // becomes 12345678901.
                            if (dt.Columns.Contains("CheckNumber"))
                            {
                                if (dr["CheckNumber"].ToString() != string.Empty)
                                {
                                    if (dr["CheckNumber"].ToString().Length > 11)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This CheckNumber (" + dr["CheckNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                line.CheckNumber = dr["CheckNumber"].ToString().Substring(0, 11);
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                line.CheckNumber = dr["CheckNumber"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            line.CheckNumber = dr["CheckNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        line.CheckNumber = dr["CheckNumber"].ToString();
                                    }
                                }
                            }

                            // Entity name on the line, limited to 209 characters. The same column
                            // drives the customer check in the second pass, which splits it on
                            // colons into levels.
                            if (dt.Columns.Contains("EntityRefFullName"))
                            {
                                if (dr["EntityRefFullName"].ToString() != string.Empty)
                                {
                                    if (dr["EntityRefFullName"].ToString().Length > 209)
                                    {

                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This Entity name (" + dr["EntityRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                line.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                                                if (line.EntityRef.FullName == null)
                                                {
                                                    line.EntityRef.FullName = null;
                                                }
                                                else
                                                {
                                                    // Ignore keeps the first 209 characters of the
                                                    // entity name; the second pass still reads the full
                                                    // cell text, not this trimmed value.
                                                    line.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString().Substring(0, 209));
                                                }
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                line.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                                                if (line.EntityRef.FullName == null)
                                                {
                                                    line.EntityRef.FullName = null;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            line.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                                            if (line.EntityRef.FullName == null)
                                            {
                                                line.EntityRef.FullName = null;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        line.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                                        if (line.EntityRef.FullName == null)
                                        {
                                            line.EntityRef.FullName = null;
                                        }
                                    }
                                }
                            }

                            // Line account, limited to 159 characters like the other account
                            // names.
                            if (dt.Columns.Contains("AccountRefFullName"))
                            {
                                if (dr["AccountRefFullName"].ToString() != string.Empty)
                                {
                                    if (dr["AccountRefFullName"].ToString().Length > 159)
                                    {

                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This AccountRef name (" + dr["AccountRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                line.AccountRef = new AccountRef(string.Empty, dr["AccountRefFullName"].ToString());
                                                if (line.AccountRef.FullName == null)
                                                {
                                                    line.AccountRef.FullName = null;
                                                }
                                                else
                                                {
                                                    line.AccountRef = new AccountRef(string.Empty, dr["AccountRefFullName"].ToString().Substring(0, 159));
                                                }
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                line.AccountRef = new AccountRef(string.Empty, dr["AccountRefFullName"].ToString());
                                                if (line.AccountRef.FullName == null)
                                                {
                                                    line.AccountRef.FullName = null;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            line.AccountRef = new AccountRef(string.Empty, dr["AccountRefFullName"].ToString());
                                            if (line.AccountRef.FullName == null)
                                            {
                                                line.AccountRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        line.AccountRef = new AccountRef(string.Empty, dr["AccountRefFullName"].ToString());
                                        if (line.AccountRef.FullName == null)
                                        {
                                            line.AccountRef.FullName = null;
                                        }
                                    }
                                }
                            }

                            // Payment method name, limited to 31 characters; Ignore keeps the
                            // first 31.
                            if (dt.Columns.Contains("PaymentMethodRefFullName"))
                            {
                                if (dr["PaymentMethodRefFullName"].ToString() != string.Empty)
                                {
                                    if (dr["PaymentMethodRefFullName"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This PaymentMethodRef name (" + dr["PaymentMethodRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                line.PaymentMethodRef = new PaymentMethodRef(dr["PaymentMethodRefFullName"].ToString());
                                                if (line.PaymentMethodRef.FullName == null)
                                                {
                                                    line.PaymentMethodRef.FullName = null;
                                                }
                                                else
                                                {
                                                    line.PaymentMethodRef = new PaymentMethodRef(dr["PaymentMethodRefFullName"].ToString().Substring(0, 31));
                                                }
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                line.PaymentMethodRef = new PaymentMethodRef(dr["PaymentMethodRefFullName"].ToString());
                                                if (line.PaymentMethodRef.FullName == null)
                                                {
                                                    line.PaymentMethodRef.FullName = null;
                                                }
                                            }

                                        }
                                        else
                                        {
                                            line.PaymentMethodRef = new PaymentMethodRef(dr["PaymentMethodRefFullName"].ToString());
                                            if (line.PaymentMethodRef.FullName == null)
                                            {
                                                line.PaymentMethodRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        line.PaymentMethodRef = new PaymentMethodRef(dr["PaymentMethodRefFullName"].ToString());
                                        if (line.PaymentMethodRef.FullName == null)
                                        {
                                            line.PaymentMethodRef.FullName = null;
                                        }
                                    }
                                }
                            }
                           

                            // Line amount follows the same decimal check and 000000.00 formatting
                            // as the cash-back amount.
                            if (dt.Columns.Contains("Amount"))
                            {
                                if (dr["Amount"].ToString() != string.Empty)
                                {
                                    decimal isNumeric;
                                    if (!decimal.TryParse(dr["Amount"].ToString(), out isNumeric))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This Amount ( " + dr["Amount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                string Amount = dr["Amount"].ToString();
                                                line.Amount = Amount;
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                string Amount = dr["Amount"].ToString();
                                                line.Amount = Amount;
                                            }
                                        }
                                        else
                                        {
                                            string Amount = dr["Amount"].ToString();
                                            line.Amount = Amount;
                                        }
                                    }
                                    else
                                    {
                                        // For example, 250 is stored as 000250.00 and 0.5 as
                                        // 000000.50.
                                        line.Amount = string.Format("{0:000000.00}", Convert.ToDouble(dr["Amount"].ToString()));
                                    }
                                }
                            }
                            // Line memo, limited to 4095 characters like the deposit memo.
                            if (dt.Columns.Contains("DepositLineMemo"))
                            {
                                if (dr["DepositLineMemo"].ToString() != string.Empty)
                                {
                                    if (dr["DepositLineMemo"].ToString().Length > 4095)
                                    {

                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This Memo ( " + dr["DepositLineMemo"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                string Memo = dr["DepositLineMemo"].ToString().Substring(0, 4095);
                                                line.Memo = Memo;
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                string Memo = dr["DepositLineMemo"].ToString();
                                                line.Memo = Memo;
                                            }
                                        }
                                        else
                                        {
                                            string Memo = dr["DepositLineMemo"].ToString();
                                            line.Memo = Memo;
                                        }

                                    }
                                    else
                                    {
                                        string Memo = dr["DepositLineMemo"].ToString();
                                        line.Memo = Memo;
                                    }
                                }
                            }
                            
                            // A row with none of the seven line fields set adds no line, so a
                            // deposit can be collected with header data only.
                            if (line.AccountRef != null || line.PaymentMethodRef != null || line.Memo != null || line.EntityRef != null || line.ClassRef!=null || line.Amount != null || line.CheckNumber != null)
                            {
                                ent.DepositLineAdd.Add(line);
                            }

                            // Only new deposits are added to the collection; rows that extend an
                            // existing deposit do not call Add again.
                            Coll.Add(ent);

                        }
                        else
                        {

                            // Follow-on row for a TxnID already collected: only the line columns
                            // are read, and the date, account, memo, cash-back, currency and
                            // exchange-rate columns on this row are not read.
                            DepositLineAdd line = new DepositLineAdd();
                            if (dt.Columns.Contains("ClassRefFullName"))
                            {
                                if (dr["ClassRefFullName"].ToString() != string.Empty)
                                {
                                    if (dr["ClassRefFullName"].ToString().Length > 159)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This Class name (" + dr["ClassRefFullName"].ToString() + " is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            // Cancel here drops just this row's line; the deposit
                                            // found earlier keeps the lines it already has.
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                // No still abandons the whole import and returns
                                                // null, even though earlier rows of this deposit
                                                // were accepted.
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                line.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                                if (line.ClassRef.FullName == null && line.ClassRef.ListID == null)
                                                {
                                                    line.ClassRef.FullName = null;
                                                }
                                                else
                                                {
                                                    // Ignore trims the class name to 159 characters, as
                                                    // on the first row of the group.
                                                    line.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString().Substring(0, 159));
                                                }
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                line.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                                if (line.ClassRef.FullName == null && line.ClassRef.ListID == null)
                                                {
                                                    line.ClassRef.FullName = null;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            line.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                            if (line.ClassRef.FullName == null && line.ClassRef.ListID == null)
                                            {
                                                line.ClassRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        line.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                        if (line.ClassRef.FullName == null && line.ClassRef.ListID == null)
                                        {
                                            line.ClassRef.FullName = null;
                                        }
                                    }
                                }
                            }

                            if (dt.Columns.Contains("CheckNumber"))
                            {
                                if (dr["CheckNumber"].ToString() != string.Empty)
                                {
                                    // Check numbers on follow-on rows are held to the same
                                    // 11-character limit.
                                    if (dr["CheckNumber"].ToString().Length > 11)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This CheckNumber (" + dr["CheckNumber"].ToString() + " is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                line.CheckNumber = dr["CheckNumber"].ToString().Substring(0, 11);
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                line.CheckNumber = dr["CheckNumber"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            line.CheckNumber = dr["CheckNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        line.CheckNumber = dr["CheckNumber"].ToString();
                                    }
                                }
                            }

                            if (dt.Columns.Contains("EntityRefFullName"))
                            {
                                if (dr["EntityRefFullName"].ToString() != string.Empty)
                                {
                                    // Entity names on follow-on rows are held to the same
                                    // 209-character limit.
                                    if (dr["EntityRefFullName"].ToString().Length > 209)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This Entity name (" + dr["EntityRefFullName"].ToString() + " is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                line.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                                                if (line.EntityRef.FullName == null)
                                                {
                                                    line.EntityRef.FullName = null;
                                                }
                                                else
                                                {
                                                    line.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString().Substring(0, 209));
                                                }
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                line.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                                                if (line.EntityRef.FullName == null)
                                                {
                                                    line.EntityRef.FullName = null;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            line.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                                            if (line.EntityRef.FullName == null)
                                            {
                                                line.EntityRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        line.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                                        if (line.EntityRef.FullName == null)
                                        {
                                            line.EntityRef.FullName = null;
                                        }
                                    }
                                }
                            }

                            if (dt.Columns.Contains("AccountRefFullName"))
                            {
                                if (dr["AccountRefFullName"].ToString() != string.Empty)
                                {
                                    // Account names on follow-on rows are held to the same
                                    // 159-character limit.
                                    if (dr["AccountRefFullName"].ToString().Length > 159)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This AccountRef name (" + dr["AccountRefFullName"].ToString() + " is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                line.AccountRef = new AccountRef(string.Empty, dr["AccountRefFullName"].ToString());
                                                if (line.AccountRef.FullName == null)
                                                {
                                                    line.AccountRef.FullName = null;
                                                }
                                                else
                                                {
                                                    line.AccountRef = new AccountRef(string.Empty, dr["AccountRefFullName"].ToString().Substring(0, 159));
                                                }
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                line.AccountRef = new AccountRef(string.Empty, dr["AccountRefFullName"].ToString());
                                                if (line.AccountRef.FullName == null)
                                                {
                                                    line.AccountRef.FullName = null;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            line.AccountRef = new AccountRef(string.Empty, dr["AccountRefFullName"].ToString());
                                            if (line.AccountRef.FullName == null)
                                            {
                                                line.AccountRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        line.AccountRef = new AccountRef(string.Empty, dr["AccountRefFullName"].ToString());
                                        if (line.AccountRef.FullName == null)
                                        {
                                            line.AccountRef.FullName = null;
                                        }
                                    }
                                }
                            }

                            if (dt.Columns.Contains("PaymentMethodRefFullName"))
                            {
                                if (dr["PaymentMethodRefFullName"].ToString() != string.Empty)
                                {
                                    // Payment method names on follow-on rows are held to the same
                                    // 31-character limit.
                                    if (dr["PaymentMethodRefFullName"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This PaymentMethodRef name (" + dr["PaymentMethodRefFullName"].ToString() + " is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                line.PaymentMethodRef = new PaymentMethodRef(dr["PaymentMethodRefFullName"].ToString());
                                                if (line.PaymentMethodRef.FullName == null)
                                                {
                                                    line.PaymentMethodRef.FullName = null;
                                                }
                                                else
                                                {
                                                    line.PaymentMethodRef = new PaymentMethodRef(dr["PaymentMethodRefFullName"].ToString().Substring(0, 31));
                                                }
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                line.PaymentMethodRef = new PaymentMethodRef(dr["PaymentMethodRefFullName"].ToString());
                                                if (line.PaymentMethodRef.FullName == null)
                                                {
                                                    line.PaymentMethodRef.FullName = null;
                                                }
                                            }

                                        }
                                        else
                                        {
                                            line.PaymentMethodRef = new PaymentMethodRef(dr["PaymentMethodRefFullName"].ToString());
                                            if (line.PaymentMethodRef.FullName == null)
                                            {
                                                line.PaymentMethodRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        line.PaymentMethodRef = new PaymentMethodRef(dr["PaymentMethodRefFullName"].ToString());
                                        if (line.PaymentMethodRef.FullName == null)
                                        {
                                            line.PaymentMethodRef.FullName = null;
                                        }
                                    }
                                }
                            }

                            if (dt.Columns.Contains("Amount"))
                            {
                                if (dr["Amount"].ToString() != string.Empty)
                                {
                                    decimal isNumeric;
                                    // Amounts on follow-on rows get the same decimal check and
                                    // 000000.00 formatting.
                                    if (!decimal.TryParse(dr["Amount"].ToString(), out isNumeric))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This Amount ( " + dr["Amount"].ToString() + "  is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                string Amount = dr["Amount"].ToString();
                                                line.Amount = Amount;
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                string Amount = dr["Amount"].ToString();
                                                line.Amount = Amount;
                                            }
                                        }
                                        else
                                        {
                                            string Amount = dr["Amount"].ToString();
                                            line.Amount = Amount;
                                        }
                                    }
                                    else
                                    {
                                        line.Amount = string.Format("{0:000000.00}", Convert.ToDouble(dr["Amount"].ToString()));
                                    }
                                }
                            }
                            if (dt.Columns.Contains("DepositLineMemo"))
                            {
                                if (dr["DepositLineMemo"].ToString() != string.Empty)
                                {
                                    // Line memos on follow-on rows are held to the same
                                    // 4095-character limit.
                                    if (dr["DepositLineMemo"].ToString().Length > 4095)
                                    {

                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This Memo ( " + dr["DepositLineMemo"].ToString() + "  is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                string Memo = dr["DepositLineMemo"].ToString().Substring(0, 4095);
                                                line.Memo = Memo;
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                string Memo = dr["DepositLineMemo"].ToString();
                                                line.Memo = Memo;
                                            }
                                        }
                                        else
                                        {
                                            string Memo = dr["DepositLineMemo"].ToString();
                                            line.Memo = Memo;
                                        }

                                    }
                                    else
                                    {
                                        string Memo = dr["DepositLineMemo"].ToString();
                                        line.Memo = Memo;
                                    }
                                }
                            }
                           
                            // Unlike the first-row path, the line is appended even when none of
                            // its fields is set, so a follow-on row with only header columns
                            // filled still adds an empty line to its deposit.
                            ent.DepositLineAdd.Add(line);
                        }


                    }
                    else
                    {


                        // No TxnID column: this row is a deposit of its own. The deposit account
                        // is read before the date here, and this path reads no Memo,
                        // CurrencyRefFullName or ExchangeRate columns.
                        if (dt.Columns.Contains("DepositToAccountRefFullName"))
                        {
                            if (dr["DepositToAccountRefFullName"].ToString() != string.Empty)
                            {
                                if (dr["DepositToAccountRefFullName"].ToString().Length > 159)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult res = CommonUtilities.ShowMessage("This DepositToAccountRef full name (" + dr["DepositToAccountRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        // Cancel skips the row, so no deposit is created for it.
                                        if (Convert.ToString(res) == "Cancel")
                                            continue;
                                        if (Convert.ToString(res) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(res) == "Ignore")
                                        {

                                            ent.DepositToAccountRef = new DepositToAccountRef(dr["DepositToAccountRefFullName"].ToString());
                                            if (ent.DepositToAccountRef.FullName == null)
                                            {
                                                ent.DepositToAccountRef.FullName = null;
                                            }
                                            else
                                            {
                                                ent.DepositToAccountRef = new DepositToAccountRef(dr["DepositToAccountRefFullName"].ToString().Substring(0, 159));
                                            }

                                        }
                                        if (Convert.ToString(res) == "Abort")
                                        {
                                            isIgnoreAll = true;

                                            ent.DepositToAccountRef = new DepositToAccountRef(dr["DepositToAccountRefFullName"].ToString());
                                            if (ent.DepositToAccountRef.FullName == null)
                                            {
                                                ent.DepositToAccountRef.FullName = null;
                                            }

                                        }

                                    }
                                    else
                                    {
                                        ent.DepositToAccountRef = new DepositToAccountRef(dr["DepositToAccountRefFullName"].ToString());
                                        if (ent.DepositToAccountRef.FullName == null)
                                        {
                                            ent.DepositToAccountRef.FullName = null;
                                        }
                                    }

                                }
                                else
                                {
                                    ent.DepositToAccountRef = new DepositToAccountRef(dr["DepositToAccountRefFullName"].ToString());
                                    if (ent.DepositToAccountRef.FullName == null)
                                    {
                                        ent.DepositToAccountRef.FullName = null;
                                    }
                                }
                            }
                        }


                        // Same date handling as in the TxnID path: culture parse first, then the
                        // exact dd/MM/yyyy pattern, then the warning.
                        if (dt.Columns.Contains("TxnDate"))
                        {
                            if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                            {
                                strTimeDate = dr["TxnDate"].ToString();
                                if (!DateTime.TryParse(strTimeDate, out result))
                                {
                                    DateTime dateResult = new DateTime();

                                    bool success = false;
                                    try
                                    {
                                        dateResult = DateTime.ParseExact(strTimeDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        success = true;
                                    }
                                    catch
                                    {
                                        success = false;
                                    }
                                    if (!success)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult res = CommonUtilities.ShowMessage("This TxnDate (" + strTimeDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            // Cancel on the date skips the whole row, including
                                            // the deposit account already read above.
                                            if (Convert.ToString(res) == "Cancel")
                                                continue;
                                            if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(res) == "Ignore")
                                            {
                                                ent.TxnDate = strTimeDate;
                                            }
                                            if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                ent.TxnDate = strTimeDate;
                                            }
                                        }
                                        else
                                        {
                                            ent.TxnDate = strTimeDate;

                                        }
                                    }
                                    else
                                    {
                                        result = dateResult;
                                        ent.TxnDate = dateResult.ToString("yyyy-MM-dd");
                                    }


                                }
                                else
                                {
                                    result = Convert.ToDateTime(strTimeDate);
                                    ent.TxnDate = DateTime.Parse(strTimeDate).ToString("yyyy-MM-dd");
                                }
                            }
                        }





                        // Cash-back fields are gathered as in the TxnID path and attached only
                        // when one of them is set.
                        CashBackInfoAdd cash = new CashBackInfoAdd();
                        if (dt.Columns.Contains("CashBackAccountRefFullName"))
                        {
                            if (dr["CashBackAccountRefFullName"].ToString() != string.Empty)
                            {
                                if (dr["CashBackAccountRefFullName"].ToString().Length > 159)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult res = CommonUtilities.ShowMessage("This CashBackAccountRef Full name (" + dr["CashBackAccountRefFullName"].ToString() + " is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(res) == "Cancel")
                                            continue;
                                        if (Convert.ToString(res) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(res) == "Ignore")
                                        {
                                            cash.AccountRef = new AccountRef(string.Empty, dr["CashBackAccountRefFullName"].ToString());
                                            if (cash.AccountRef.FullName == null)
                                            {
                                                cash.AccountRef.FullName = null;
                                            }
                                            else
                                            {
                                                cash.AccountRef = new AccountRef(string.Empty, dr["CashBackAccountRefFullName"].ToString().Substring(0, 159));
                                            }
                                        }
                                        if (Convert.ToString(res) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            cash.AccountRef = new AccountRef(string.Empty, dr["CashBackAccountRefFullName"].ToString());
                                            if (cash.AccountRef.FullName == null)
                                            {
                                                cash.AccountRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        cash.AccountRef = new AccountRef(string.Empty, dr["CashBackAccountRefFullName"].ToString());
                                        if (cash.AccountRef.FullName == null)
                                        {
                                            cash.AccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    cash.AccountRef = new AccountRef(string.Empty, dr["CashBackAccountRefFullName"].ToString());
                                    if (cash.AccountRef.FullName == null)
                                    {
                                        cash.AccountRef.FullName = null;
                                    }
                                }
                            }
                        }

                        if (dt.Columns.Contains("CashBackMemo"))
                        {
                            if (dr["CashBackMemo"].ToString() != string.Empty)
                            {
                                if (dr["CashBackMemo"].ToString().Length > 4095)
                                {

                                    if (!isIgnoreAll)
                                    {
                                        DialogResult res = CommonUtilities.ShowMessage("This CashBackInfo ( " + dr["CashBackMemo"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(res) == "Cancel")
                                            continue;
                                        if (Convert.ToString(res) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(res) == "Ignore")
                                        {
                                            string Memo = dr["CashBackMemo"].ToString().Substring(0, 4095);
                                            cash.Memo = Memo;
                                        }
                                        if (Convert.ToString(res) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string Memo = dr["CashBackMemo"].ToString();
                                            cash.Memo = Memo;
                                        }
                                    }
                                    else
                                    {
                                        string Memo = dr["CashBackMemo"].ToString();
                                        cash.Memo = Memo;
                                    }

                                }
                                else
                                {
                                    string Memo = dr["CashBackMemo"].ToString();
                                    cash.Memo = Memo;
                                }
                            }
                        }

                        if (dt.Columns.Contains("CashBackAmount"))
                        {
                            if (dr["CashBackAmount"].ToString() != string.Empty)
                            {
                                decimal isNumeric;
                                // The same culture-dependent decimal test decides whether the
                                // cash-back amount is formatted or warned about.
                                if (!decimal.TryParse(dr["CashBackAmount"].ToString(), out isNumeric))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult res = CommonUtilities.ShowMessage("This CashBack amount ( " + dr["CashBackAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(res) == "Cancel")
                                            continue;
                                        if (Convert.ToString(res) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(res) == "Ignore")
                                        {
                                            string Amount = dr["CashBackAmount"].ToString();
                                            cash.Amount = Amount;
                                        }
                                        if (Convert.ToString(res) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string Amount = dr["CashBackAmount"].ToString();
                                            cash.Amount = Amount;
                                        }
                                    }
                                    else
                                    {
                                        string Amount = dr["CashBackAmount"].ToString();
                                        cash.Amount = Amount;
                                    }
                                }
                                else
                                {
                                    cash.Amount = string.Format("{0:000000.00}", Convert.ToDouble(dr["CashBackAmount"].ToString()));
                                }
                            }
                        }

                        // No cash-back object is added when its account, amount and memo are all
                        // unset.
                        if (cash.AccountRef != null || cash.Amount != null || cash.Memo != null)
                        {
                            ent.CashBankInfoAdd.Add(cash);
                        }





                        
                      

                        // Line fields for the single line of this deposit.
                        DepositLineAdd line = new DepositLineAdd();
                        if (dt.Columns.Contains("ClassRefFullName"))
                        {
                            if (dr["ClassRefFullName"].ToString() != string.Empty)
                            {
                                if (dr["ClassRefFullName"].ToString().Length > 159)
                                {

                                    if (!isIgnoreAll)
                                    {
                                        DialogResult res = CommonUtilities.ShowMessage("This Class name (" + dr["ClassRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(res) == "Cancel")
                                            continue;
                                        if (Convert.ToString(res) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(res) == "Ignore")
                                        {
                                            line.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                            if (line.ClassRef.FullName == null && line.ClassRef.ListID == null)
                                            {
                                                line.ClassRef.FullName = null;
                                            }
                                            else
                                            {
                                                line.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString().Substring(0, 159));
                                            }
                                        }
                                        if (Convert.ToString(res) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            line.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                            if (line.ClassRef.FullName == null && line.ClassRef.ListID == null)
                                            {
                                                line.ClassRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        line.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                        if (line.ClassRef.FullName == null && line.ClassRef.ListID == null)
                                        {
                                            line.ClassRef.FullName = null;
                                        }
                                    }

                                }
                                else
                                {
                                    line.ClassRef = new ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                    if (line.ClassRef.FullName == null && line.ClassRef.ListID == null)
                                    {
                                        line.ClassRef.FullName = null;
                                    }
                                }
                            }
                        }

                        if (dt.Columns.Contains("CheckNumber"))
                        {
                            if (dr["CheckNumber"].ToString() != string.Empty)
                            {
                                // On Ignore the check number is cut to 11 characters.
                                if (dr["CheckNumber"].ToString().Length > 11)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult res = CommonUtilities.ShowMessage("This CheckNumber (" + dr["CheckNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(res) == "Cancel")
                                            continue;
                                        if (Convert.ToString(res) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(res) == "Ignore")
                                        {
                                            line.CheckNumber = dr["CheckNumber"].ToString().Substring(0, 11);
                                        }
                                        if (Convert.ToString(res) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            line.CheckNumber = dr["CheckNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        line.CheckNumber = dr["CheckNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    line.CheckNumber = dr["CheckNumber"].ToString();
                                }
                            }
                        }

                        if (dt.Columns.Contains("EntityRefFullName"))
                        {
                            if (dr["EntityRefFullName"].ToString() != string.Empty)
                            {
                                // Entity names over 209 characters are warned about here too.
                                if (dr["EntityRefFullName"].ToString().Length > 209)
                                {

                                    if (!isIgnoreAll)
                                    {
                                        DialogResult res = CommonUtilities.ShowMessage("This Entity name (" + dr["EntityRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(res) == "Cancel")
                                            continue;
                                        if (Convert.ToString(res) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(res) == "Ignore")
                                        {
                                            line.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                                            if (line.EntityRef.FullName == null)
                                            {
                                                line.EntityRef.FullName = null;
                                            }
                                            else
                                            {
                                                line.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString().Substring(0, 209));
                                            }
                                        }
                                        if (Convert.ToString(res) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            line.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                                            if (line.EntityRef.FullName == null)
                                            {
                                                line.EntityRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        line.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                                        if (line.EntityRef.FullName == null)
                                        {
                                            line.EntityRef.FullName = null;
                                        }
                                    }

                                }
                                else
                                {
                                    line.EntityRef = new EntityRef(string.Empty, dr["EntityRefFullName"].ToString());
                                    if (line.EntityRef.FullName == null)
                                    {
                                        line.EntityRef.FullName = null;
                                    }
                                }
                            }
                        }

                        if (dt.Columns.Contains("AccountRefFullName"))
                        {
                            if (dr["AccountRefFullName"].ToString() != string.Empty)
                            {
                                if (dr["AccountRefFullName"].ToString().Length > 159)
                                {

                                    if (!isIgnoreAll)
                                    {
                                        DialogResult res = CommonUtilities.ShowMessage("This AccountRef name (" + dr["AccountRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(res) == "Cancel")
                                            continue;
                                        if (Convert.ToString(res) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(res) == "Ignore")
                                        {
                                            line.AccountRef = new AccountRef(string.Empty, dr["AccountRefFullName"].ToString());
                                            if (line.AccountRef.FullName == null)
                                            {
                                                line.AccountRef.FullName = null;
                                            }
                                            else
                                            {
                                                line.AccountRef = new AccountRef(string.Empty, dr["AccountRefFullName"].ToString().Substring(0, 159));
                                            }
                                        }
                                        if (Convert.ToString(res) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            line.AccountRef = new AccountRef(string.Empty, dr["AccountRefFullName"].ToString());
                                            if (line.AccountRef.FullName == null)
                                            {
                                                line.AccountRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        line.AccountRef = new AccountRef(string.Empty, dr["AccountRefFullName"].ToString());
                                        if (line.AccountRef.FullName == null)
                                        {
                                            line.AccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    line.AccountRef = new AccountRef(string.Empty, dr["AccountRefFullName"].ToString());
                                    if (line.AccountRef.FullName == null)
                                    {
                                        line.AccountRef.FullName = null;
                                    }
                                }
                            }
                        }

                        if (dt.Columns.Contains("PaymentMethodRefFullName"))
                        {
                            if (dr["PaymentMethodRefFullName"].ToString() != string.Empty)
                            {
                                if (dr["PaymentMethodRefFullName"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult res = CommonUtilities.ShowMessage("This PaymentMethodRef name (" + dr["PaymentMethodRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(res) == "Cancel")
                                            continue;
                                        if (Convert.ToString(res) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(res) == "Ignore")
                                        {
                                            line.PaymentMethodRef = new PaymentMethodRef(dr["PaymentMethodRefFullName"].ToString());
                                            if (line.PaymentMethodRef.FullName == null)
                                            {
                                                line.PaymentMethodRef.FullName = null;
                                            }
                                            else
                                            {
                                                line.PaymentMethodRef = new PaymentMethodRef(dr["PaymentMethodRefFullName"].ToString().Substring(0, 31));
                                            }
                                        }
                                        if (Convert.ToString(res) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            line.PaymentMethodRef = new PaymentMethodRef(dr["PaymentMethodRefFullName"].ToString());
                                            if (line.PaymentMethodRef.FullName == null)
                                            {
                                                line.PaymentMethodRef.FullName = null;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        line.PaymentMethodRef = new PaymentMethodRef(dr["PaymentMethodRefFullName"].ToString());
                                        if (line.PaymentMethodRef.FullName == null)
                                        {
                                            line.PaymentMethodRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    line.PaymentMethodRef = new PaymentMethodRef(dr["PaymentMethodRefFullName"].ToString());
                                    if (line.PaymentMethodRef.FullName == null)
                                    {
                                        line.PaymentMethodRef.FullName = null;
                                    }
                                }
                            }
                        }

                        if (dt.Columns.Contains("Amount"))
                        {
                            if (dr["Amount"].ToString() != string.Empty)
                            {
                                decimal isNumeric;
                                // The line amount is checked and formatted as in the other paths.
                                if (!decimal.TryParse(dr["Amount"].ToString(), out isNumeric))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult res = CommonUtilities.ShowMessage("This Amount ( " + dr["Amount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(res) == "Cancel")
                                            continue;
                                        if (Convert.ToString(res) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(res) == "Ignore")
                                        {
                                            string Amount = dr["Amount"].ToString();
                                            line.Amount = Amount;
                                        }
                                        if (Convert.ToString(res) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string Amount = dr["Amount"].ToString();
                                            line.Amount = Amount;
                                        }
                                    }
                                    else
                                    {
                                        string Amount = dr["Amount"].ToString();
                                        line.Amount = Amount;
                                    }
                                }
                                else
                                {
                                    line.Amount = string.Format("{0:000000.00}", Convert.ToDouble(dr["Amount"].ToString()));
                                }
                            }
                        }
                        if (dt.Columns.Contains("DepositLineMemo"))
                        {
                            if (dr["DepositLineMemo"].ToString() != string.Empty)
                            {
                                if (dr["DepositLineMemo"].ToString().Length > 4095)
                                {

                                    if (!isIgnoreAll)
                                    {
                                        DialogResult res = CommonUtilities.ShowMessage("This DepositLineMemo ( " + dr["DepositLineMemo"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(res) == "Cancel")
                                            continue;
                                        if (Convert.ToString(res) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(res) == "Ignore")
                                        {
                                            string Memo = dr["DepositLineMemo"].ToString().Substring(0, 4095);
                                            line.Memo = Memo;
                                        }
                                        if (Convert.ToString(res) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string Memo = dr["DepositLineMemo"].ToString();
                                            line.Memo = Memo;
                                        }
                                    }
                                    else
                                    {
                                        string Memo = dr["DepositLineMemo"].ToString();
                                        line.Memo = Memo;
                                    }

                                }
                                else
                                {
                                    string Memo = dr["DepositLineMemo"].ToString();
                                    line.Memo = Memo;
                                }
                            }
                        }

                        // The line is attached only when at least one of its seven fields is set.
                        if (line.AccountRef != null || line.PaymentMethodRef != null || line.Memo != null || line.EntityRef != null || line.ClassRef!=null || line.Amount != null || line.CheckNumber != null)
                        {
                            ent.DepositLineAdd.Add(line);
                        }

                        // Every row that reaches this point becomes its own collection entry, even
                        // when two rows carry identical data.
                        Coll.Add(ent);
                    }
                }
                else
                {
                    return null;
                }
            }
            // Second pass over all rows of dt, including rows skipped as blank or cancelled in the
            // first pass, to make sure the customers named in EntityRefFullName exist in
            // QuickBooks.
            foreach (DataRow dtRow in dt.Rows)
            {
                // Cancellation here only skips the remaining rows; the loop runs to its end and
                // the collection from the first pass is still returned.
                if (!backgroundWorker.CancellationPending)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Progress restarts from the first row for this pass, with the same
                        // integer arithmetic as the first pass.
                        backgroundWorker.ReportProgress((countlist * 100) / dt.Rows.Count);
                    }
                    catch (Exception ex)
                    {
                    }
                    countlist++;

                    // The customer check runs only when neither the shared SkipListFlag nor
                    // is_statement_preview is set; otherwise this pass does nothing but sleep and
                    // report progress.
                    if (!CommonUtilities.GetInstance().SkipListFlag && !CommonUtilities.GetInstance().is_statement_preview)
                    {
                        if (dt.Columns.Contains("EntityRefFullName"))
                        {
                            if (dtRow["EntityRefFullName"].ToString() != string.Empty)
                            {

                                string EntityRefFullName = dtRow["EntityRefFullName"].ToString();


                                // Fifteen slots cover the no-colon case, where only slot 0 is
                                // filled and the null slots are passed over below. A name with
                                // colons is replaced by the Split result, whose length matches its
                                // number of parts.
                                string[] strEntityFollName = new string[15];
                                // Example: A:B:C splits into A, B and C, and A::C into A, an empty
                                // part and C.
                                if (EntityRefFullName.Contains(":"))
                                    strEntityFollName = EntityRefFullName.Split(':');
                                else
                                    strEntityFollName[0] = dtRow["EntityRefFullName"].ToString();

                                // Levels are checked in order from the top, so a parent is
                                // queried, and added if needed, before its children.
                                for (int k = 0; k < strEntityFollName.Length; k++)
                                {

                                    int m = 0;
                                    int j = 0;
                                    // Empty or null levels are skipped: for A::C only levels 0 and
                                    // 2 send requests.
                                    if (strEntityFollName[k] != null && strEntityFollName[k] != string.Empty)
                                    {
                                        XmlDocument doc11 = new XmlDocument();
                                        XmlDocument docout1 = new XmlDocument();
                                        // Builds a qbXML CustomerQueryRq for one level, using the
                                        // qbXML version held by CommonUtilities.
                                        doc11.AppendChild(doc11.CreateXmlDeclaration("1.0", null, null));
                                        doc11.AppendChild(doc11.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                        XmlElement outer11 = doc11.CreateElement("QBXML");
                                        doc11.AppendChild(outer11);

                                        XmlElement inner11 = doc11.CreateElement("QBXMLMsgsRq");
                                        outer11.AppendChild(inner11);
                                        // stopOnError tells QuickBooks to stop processing the
                                        // message set at the first failing request; this message
                                        // holds only one request.
                                        inner11.SetAttribute("onError", "stopOnError");

                                        XmlElement CustomerQueryRq = doc11.CreateElement("CustomerQueryRq");
                                        inner11.AppendChild(CustomerQueryRq);

                                        CustomerQueryRq.SetAttribute("requestID", "1");
                                        // Below the top level the query FullName joins trimmed
                                        // levels 0 through k, each followed by a colon: for A:B:C
                                        // at k = 1 it is A:B:, and for A::C at k = 2 it is A:C:,
                                        // because the empty level adds nothing.
                                        if (k > 0)
                                        {
                                            if (strEntityFollName[k] != null && strEntityFollName[k] != string.Empty)
                                            {
                                                XmlElement FullName = doc11.CreateElement("FullName");
                                                j = 0;
                                                for (; j <= k; j++)
                                                {
                                                    if (strEntityFollName[j].Trim() != string.Empty)
                                                        FullName.InnerText = FullName.InnerText + strEntityFollName[j].Trim() + ":";
                                                }
                                                if (FullName.InnerText != string.Empty)
                                                    CustomerQueryRq.AppendChild(FullName);

                                            }
                                        }
                                        else
                                        {
                                            // Top level: the part is used untrimmed and without a
                                            // trailing colon, so A:B:C queries A.
                                            XmlElement FullName = doc11.CreateElement("FullName");
                                            FullName.InnerText = strEntityFollName[k];
                                            CustomerQueryRq.AppendChild(FullName);
                                        }

                                        string input11 = doc11.OuterXml;
                                        string output11 = string.Empty;
                                        try
                                        {
                                            // Desktop mode uses a session ticket held on
                                            // CommonUtilities and opens a session when none is
                                            // held; the other mode sends the request with
                                            // ticketvalue and begins no session here.
                                            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                            {
                                                if (CommonUtilities.GetInstance().QBSessionTicket == null || CommonUtilities.GetInstance().QBSessionTicket == "")
                                                {
                                                    // With no ticket held, EndSession is called with
                                                    // that empty ticket and BeginSession opens
                                                    // QBFileName with qbFileOpenDoNotCare. The new
                                                    // ticket is stored on the shared instance, so later
                                                    // requests in this loop reuse it.
                                                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                                                }
                                                output11 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, input11);
                                            }
                                            else
                                            {
                                                output11 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, input11);
                                            }
                                        }
                                        catch (Exception exc)
                                        {
                                            // A failed request is logged with its message and
                                            // stack trace and otherwise ignored; output stays
                                            // empty, so the finally block adds nothing and the
                                            // next level is tried.
                                            CommonUtilities.WriteErrorLog(exc.Message);

                                            CommonUtilities.WriteErrorLog(exc.StackTrace);
                                        }
                                        finally
                                        {
                                            // Runs whether or not the request threw; with an empty
                                            // reply the level needs no further action.
                                            if (output11 != string.Empty)
                                            {
                                                docout1.LoadXml(output11);
                                                string rslt11 = string.Empty;


                                                // Reads statusSeverity from the CustomerQueryRs
                                                // node; if several such nodes appeared, the value
                                                // from the last one would stand.
                                                foreach (XmlNode res11 in docout1.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerQueryRs"))
                                                {
                                                    rslt11 = res11.Attributes["statusSeverity"].Value.ToString();

                                                }
                                                docout1.RemoveAll();
                                                // A query that returns Error, Warn or Warning leads
                                                // to an add request for this level; an Info result,
                                                // or any other value, leaves the level alone.
                                                if (rslt11 == "Error" || rslt11 == "Warn" || rslt11 == "Warning")
                                                {
                                                    XmlDocument docin = new XmlDocument();
                                                    XmlDocument docout = new XmlDocument();
                                                    docin.AppendChild(docin.CreateXmlDeclaration("1.0", null, null));
                                                    docin.AppendChild(docin.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                                    XmlElement outer = docin.CreateElement("QBXML");
                                                    docin.AppendChild(outer);

                                                    XmlElement inner = docin.CreateElement("QBXMLMsgsRq");
                                                    outer.AppendChild(inner);
                                                    inner.SetAttribute("onError", "stopOnError");
                                                    // Builds a CustomerAddRq whose Name is this level's
                                                    // part, placed under its parent path when the level
                                                    // is below the top.
                                                    XmlElement CustomerAddRq = docin.CreateElement("CustomerAddRq");
                                                    inner.AppendChild(CustomerAddRq);
                                                    CustomerAddRq.SetAttribute("requestID", "1");
                                                    XmlElement CustomerAdd = docin.CreateElement("CustomerAdd");
                                                    CustomerAddRq.AppendChild(CustomerAdd);
                                                    XmlElement Name = docin.CreateElement("Name");
                                                    // Name uses the untrimmed part, while the parent
                                                    // path below is built from trimmed parts.
                                                    Name.InnerText = strEntityFollName[k];
                                                    CustomerAdd.AppendChild(Name);
                                                    // The parent path is levels 0 through k-1, trimmed
                                                    // and each followed by a colon: adding C from A:B:C
                                                    // gives Name C under ParentRef A:B:. At k = 0 no
                                                    // ParentRef is written, so the customer is created
                                                    // at the top level.
                                                    if (k > 0)
                                                    {
                                                        if (strEntityFollName[k] != null && strEntityFollName[k] != string.Empty)
                                                        {
                                                            XmlElement FullName = docin.CreateElement("FullName");
                                                            m = 0;
                                                            for (; m <= (k - 1); m++)
                                                            {
                                                                if (strEntityFollName[m].Trim() != string.Empty)
                                                                    FullName.InnerText = FullName.InnerText + strEntityFollName[m].Trim() + ":";
                                                            }
                                                            if (FullName.InnerText != string.Empty)
                                                            {
                                                                // ParentRef is written only when the parent path is
                                                                // non-empty; if every earlier level is blank the
                                                                // customer is added without a parent.
                                                                XmlElement ParentRef = docin.CreateElement("ParentRef");
                                                                CustomerAdd.AppendChild(ParentRef);
                                                                ParentRef.AppendChild(FullName);
                                                            }

                                                        }
                                                    }


                                                    string input = docin.OuterXml;
                                                    string output = string.Empty;
                                                    try
                                                    {
                                                        // Sends the add with the same ticket logic as the
                                                        // query, so a desktop session begun above is reused.
                                                        if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                                        {
                                                            if (CommonUtilities.GetInstance().QBSessionTicket == null || CommonUtilities.GetInstance().QBSessionTicket == "")
                                                            {
                                                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                                                CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                                                            }
                                                            output = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, input);
                                                        }
                                                        else
                                                        {
                                                            output = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, input);
                                                        }
                                                    }
                                                    catch (Exception exc)
                                                    {
                                                        // A failed add request is logged and the loop moves
                                                        // on to the next level.
                                                        CommonUtilities.WriteErrorLog(exc.Message);

                                                        CommonUtilities.WriteErrorLog(exc.StackTrace);
                                                    }
                                                    finally
                                                    {
                                                        // Only a non-empty reply is inspected, and only an
                                                        // Error severity on CustomerAddRs is reported;
                                                        // warnings from the add pass silently.
                                                        if (output != string.Empty)
                                                        {
                                                            docout.LoadXml(output);
                                                            foreach (XmlNode res in docout.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerAddRs"))
                                                            {
                                                                if (res.Attributes["statusSeverity"].Value.ToString() == "Error")
                                                                {
                                                                    // A failed add shows a modal ErrorSummary with the
                                                                    // statusMessage QuickBooks returned and logs the
                                                                    // same message. The loop resumes once the dialog
                                                                    // closes, and the deposit entries built earlier are
                                                                    // not changed.
                                                                    ErrorSummary Summary = new ErrorSummary("New Customer could not be created into QuickBooks" + " \n " + res.Attributes["statusMessage"].Value.ToString() + "\n");
                                                                    Summary.ShowDialog();
                                                                    CommonUtilities.WriteErrorLog(res.Attributes["statusMessage"].Value.ToString());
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
                        }
                    }
                }
            }
            // Returns the first-pass collection, whatever the customer checks of the second pass
            // found or failed to do.
            return Coll;
        }



    }
}
