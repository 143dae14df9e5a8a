/*
 * Turns the rows of an imported DataTable into bill-payment-by-check entries for QuickBooks. Each
 * mapped column is checked against length or format limits as it is copied.
 * ImportBillPaymentChequeData walks the rows on the importer form's background worker, reporting
 * progress and honouring cancellation. Rows that share a RefNumber are merged into one entry whose
 * applied-to lines build up across those rows. Each over-long or unparsable value raises a dialog
 * whose answer skips the row, returns null for the whole import, keeps a trimmed value, or keeps
 * the raw value and silences later dialogs through the isIgnoreAll flag held by the one instance
 * GetInstance hands out.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;
using DataProcessingBlocks;
using System.Linq;
using EDI.Constant;
using QuickBookEntities;


namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the import routine together with the isIgnoreAll flag its dialogs consult. Callers can
    /// use the shared object from GetInstance, and the public constructor also allows separate
    /// copies with their own flag.
    /// </summary>
    public class ImportBillPaymentChequeClass
    {
        #region Private Members
        #region Constructor

        /// <summary>
        /// Does no setup of its own. isIgnoreAll starts false from its field initializer and is
        /// cleared again at the start of every import, so a new instance and a reused one behave
        /// the same.
        /// </summary>
        public ImportBillPaymentChequeClass()
        {
        }
        #endregion

        /// <summary>
        /// Backing store for GetInstance. It stays null until the first call, after which the same
        /// object is returned for the rest of the process, so its isIgnoreAll value is shared by
        /// every caller going through GetInstance.
        /// </summary>
        private static ImportBillPaymentChequeClass m_ImportBillPaymentChequeClass;
        /// <summary>
        /// Once true, every later length or format problem in the same import is accepted with its
        /// raw, untrimmed value and no dialog is shown. It becomes true only when a dialog returns
        /// Abort, and ImportBillPaymentChequeData clears it on entry, so one import's choice does
        /// not reach the next.
        /// </summary>
        public bool isIgnoreAll = false;
        #endregion

        #region Public Methods
        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call;
        /// code that keeps the result therefore sees isIgnoreAll as left by the most recent import.
        /// </summary>
        public static ImportBillPaymentChequeClass GetInstance()
        {
            if (m_ImportBillPaymentChequeClass == null)
            {
                m_ImportBillPaymentChequeClass = new ImportBillPaymentChequeClass();
            }
            return m_ImportBillPaymentChequeClass;
        }

        
        /// <summary>
        /// Returns one BillPaymentCheckQBEntry per distinct RefNumber, or one per row when the
        /// table has no RefNumber column. It returns null instead when the background worker is
        /// cancelled, when any dialog is answered No, or when an ApplyToBillRef cannot be found in
        /// the company file. The TransactionImporter form must be open, because its background
        /// worker drives both progress and cancellation here.
        /// </summary>
        public BillPaymentCheckQBEntryCollection ImportBillPaymentChequeData(DataTable dt, ref string logDirectory)
        {
            // The result, which also serves as the lookup table during the loop.
            // FindBillPaymentCheckQBEntry searches it by RefNumber, so a row can only join an
            // entry that an earlier row has already completed and added.
            BillPaymentCheckQBEntryCollection BillPaymentCheckQBCollectionEntries = new BillPaymentCheckQBEntryCollection();
            // Cleared on every call so that an Abort chosen during an earlier import does not
            // silently accept bad values in this one; from here on only an Abort answered during
            // this call can set it.
            isIgnoreAll = false;
            // One-based row counter for the progress percentage and the "n of m records" text. It
            // advances for every row reached, including blank rows and rows later dropped by a
            // dialog, so the percentage follows table position, not accepted rows.
            int intRowCount = 1;
            // Separate counter for the second pass at the end, which reports progress from the
            // beginning again.
            int progress = 1;
            // Per-row date state, reset at the top of each row. A non-empty strTxnDate later tells
            // the RefNumber block that outDateTime belongs to this row and may be copied into
            // BillDate.
            DateTime outDateTime = new DateTime();
            string strTxnDate = string.Empty;
            #region 
            // Borrows the worker from the open TransactionImporter form. If that form is not open,
            // the OpenForms indexer yields null and reading backgroundWorkerProcessLoader throws
            // before any row is processed.
            BackgroundWorker objBGWorkerBillPaymentCheckQBEntrie = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            // Rows are handled strictly in table order. That order matters: the first accepted row
            // of each RefNumber supplies the header fields, and later rows with that RefNumber
            // only contribute applied-to and credit data.
            foreach (DataRow dr in dt.Rows)
            {
                // Checked once per row. A pending cancellation sends control to the else branch at
                // the bottom, which returns null and discards everything built so far rather than
                // returning a partial collection.
                if (!objBGWorkerBillPaymentCheckQBEntrie.CancellationPending)
                {
                    // Pauses 100 ms per row on the worker thread. A 50-row table therefore spends
                    // at least five seconds in this loop, and the second pass at the end adds
                    // about the same again.
                    System.Threading.Thread.Sleep(100);
                    // Any exception from ReportProgress is swallowed, for example the
                    // InvalidOperationException a BackgroundWorker raises when
                    // WorkerReportsProgress is off, so a progress failure never stops the import.
                    try
                    {
                        // Percentage of rows reached so far. With 4 rows the reports are 25, 50,
                        // 75 and 100. Integer division truncates, so with 3 rows they are 33, 66
                        // and 100.
                        objBGWorkerBillPaymentCheckQBEntrie.ReportProgress(intRowCount * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    {
                    }

                    // Status text kept on the shared CommonUtilities instance, e.g. "2 of 10
                    // records". It is set before the row is validated, so it names the current row
                    // even if that row is then skipped or triggers a dialog.
                    CommonUtilities.GetInstance().ValidateRowCount = intRowCount + " of " + dt.Rows.Count.ToString() + " records";
                    // Advancing the counter here, before any continue further down, keeps the
                    // count correct for blank rows and dialog-cancelled rows alike.
                    intRowCount++;

                    #region To check for empty row

                    // A row is skipped only when every column holds DBNull. An empty string is not
                    // DBNull, so a row of blank text still goes on to the field checks. Any
                    // exception inside this block is swallowed and the row is then processed
                    // normally.
                    try
                    {
                        int NullCount = 0;
                        Boolean blRowNull = false;
                        // blRowNull ends true only if the last column is null and NullCount has
                        // reached the column count by then. With 3 all-null columns: after column
                        // 0 NullCount is 1 and the flag is reset, after column 1 it is 2 and reset
                        // again, after column 2 it is 3 and stays true.
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            blRowNull = dr.IsNull(dt.Columns[j]);
                            if (blRowNull == true)
                            {
                                NullCount = NullCount + 1;
                                if (NullCount != dt.Columns.Count)
                                {
                                    blRowNull = false;
                                }
                            }
                        }
                        // Both tests are required. A single non-null column leaves NullCount short
                        // of the column count, and a non-null last column also leaves blRowNull
                        // false.
                        if (blRowNull == true && NullCount == dt.Columns.Count)
                        {
                            // Skips the blank row. Nothing is added and no dialog appears, but
                            // intRowCount and the status text have already moved on.
                            continue;
                        }
                    }
                    catch
                    {
                    }

                    #endregion

                    // Reset so that a date parsed for the previous row cannot leak into this row's
                    // BillDate when this row has no TxnDate.
                    outDateTime = new DateTime();
                    strTxnDate = string.Empty;


                    #region GetData

                    #region Section Header
                    // With a RefNumber column, rows are grouped. The first row with a given
                    // RefNumber creates the entry and its header fields, and each later row with
                    // that RefNumber only appends credit and applied-to data. Without the column,
                    // the else branch far below makes a separate entry for every row.
                    if (dt.Columns.Contains("RefNumber"))
                    {
                        // Placeholder object. The lookup on the next line replaces it with the
                        // entry already collected for this RefNumber, or with null when none
                        // exists yet.
                        BillPaymentCheckQBEntry billPaymentCheckQBEntry = new BillPaymentCheckQBEntry();
                        // Searches by the cell's full text, compared against entries already added
                        // to the collection earlier in this loop.
                        billPaymentCheckQBEntry = BillPaymentCheckQBCollectionEntries.FindBillPaymentCheckQBEntry(dr["RefNumber"].ToString());
                        // No entry yet for this RefNumber, so this row supplies the header: payee,
                        // AP and bank accounts, date, print flag, RefNumber, memo and exchange
                        // rate, plus its own applied-to line.
                        if (billPaymentCheckQBEntry == null)
                        {
                            #region 
                            // Fresh entry for a RefNumber not seen yet, or one whose earlier rows
                            // were all dropped by Cancel. It joins the collection only at the end
                            // of this block, after every field check has passed.
                            billPaymentCheckQBEntry = new BillPaymentCheckQBEntry();

                            // : PayeeEntityRefFullName
                            if (dt.Columns.Contains("PayeeEntityRefFullName") && dr["PayeeEntityRefFullName"].ToString() != string.Empty)
                            {
                                // Payee names over 209 characters go through the shared dialog
                                // rules. Cancel drops this row and its unfinished entry, No ends
                                // the whole import with null, Ignore keeps the name cut to 209
                                // characters, and Abort keeps the full name and sets isIgnoreAll.
                                // Any other answer leaves PayeeEntityRef unset and the row carries
                                // on.
                                if (dr["PayeeEntityRefFullName"].ToString().Length > 209)
                                {
                                    // After an earlier Abort in this import, no dialog is shown
                                    // and the full-length name is stored, as the else branch below
                                    // does.
                                    if (!isIgnoreAll)
                                    {
                                        // The answer is compared by its enum name, since
                                        // converting a DialogResult to a string gives the member
                                        // name; the branches below match Cancel, No, Ignore and
                                        // Abort.
                                        DialogResult result = CommonUtilities.ShowMessage("This PayeeEntityRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            // Moves to the next row. The entry being built here
                                            // was never added, so nothing from this row survives,
                                            // and isIgnoreAll is left as it was.
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            // Returns null to the caller and abandons every entry
                                            // gathered so far, not only this row.
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            // The reference is first built from the full name.
                                            // When its FullName is not null, it is rebuilt below
                                            // from the first 209 characters, so a 300-character
                                            // payee keeps 209 characters and loses the other 91.
                                            billPaymentCheckQBEntry.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());

                                            if (billPaymentCheckQBEntry.PayeeEntityRef.FullName == null)
                                            {
                                                billPaymentCheckQBEntry.PayeeEntityRef.FullName = null;
                                            }

                                            else
                                            {
                                                billPaymentCheckQBEntry.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString().Substring(0, 209));
                                            }

                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            // Records the Abort for the rest of this import. From
                                            // here on every over-length or unparsable value in any
                                            // column is stored as read, without another dialog.
                                            isIgnoreAll = true;
                                            // Unlike Ignore, Abort keeps the whole over-length
                                            // name rather than trimming it.
                                            billPaymentCheckQBEntry.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());

                                            if (billPaymentCheckQBEntry.PayeeEntityRef.FullName == null)
                                            {
                                                billPaymentCheckQBEntry.PayeeEntityRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // isIgnoreAll is already set, so the long name is accepted
                                        // whole and no prompt is shown.
                                        billPaymentCheckQBEntry.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());
                                        if (billPaymentCheckQBEntry.PayeeEntityRef.FullName == null)
                                        {
                                            billPaymentCheckQBEntry.PayeeEntityRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    // Names of 209 characters or fewer are stored unchanged.
                                    billPaymentCheckQBEntry.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());
                                    if (billPaymentCheckQBEntry.PayeeEntityRef.FullName == null)
                                    {
                                        billPaymentCheckQBEntry.PayeeEntityRef.FullName = null;
                                    }
                                }
                            }

                            // :APAccountRefFullName
                            if (dt.Columns.Contains("APAccountRefFullName") && dr["APAccountRefFullName"].ToString() != string.Empty)
                            {
                                // Accounts-payable account names are capped at 159 characters
                                // under the same rules as the payee. Ignore trims to 159, Abort or
                                // an earlier Abort keeps the full text, Cancel skips the row and
                                // No abandons the import.
                                if (dr["APAccountRefFullName"].ToString().Length > 159)
                                {
                                    if (!isIgnoreAll)
                                    {
                                       DialogResult result = CommonUtilities.ShowMessage("This APAccountRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            // Dropping the row here also discards the payee
                                            // already set on this unfinished entry.
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            // No at any field returns null, so entries completed
                                            // for earlier RefNumbers are lost as well.
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            billPaymentCheckQBEntry.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());
                                            if (billPaymentCheckQBEntry.APAccountRef.FullName == null)
                                            {
                                                billPaymentCheckQBEntry.APAccountRef.FullName = null;
                                            }

                                            else
                                            {
                                                // Ignore trims to 159 characters, e.g. a
                                                // 200-character account name keeps its first 159.
                                                billPaymentCheckQBEntry.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString().Substring(0, 159));
                                            }

                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            // Abort keeps the full account name and suppresses
                                            // every later dialog in this import.
                                            isIgnoreAll = true;
                                            billPaymentCheckQBEntry.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());

                                            if (billPaymentCheckQBEntry.APAccountRef.FullName == null)
                                            {
                                                billPaymentCheckQBEntry.APAccountRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With isIgnoreAll set, an over-long AP account name
                                        // passes untrimmed.
                                        billPaymentCheckQBEntry.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());
                                        if (billPaymentCheckQBEntry.APAccountRef.FullName == null)
                                        {
                                            billPaymentCheckQBEntry.APAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    billPaymentCheckQBEntry.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());
                                    if (billPaymentCheckQBEntry.APAccountRef.FullName == null)
                                    {
                                        billPaymentCheckQBEntry.APAccountRef.FullName = null;
                                    }
                                }
                            }

                            // :TxnDate
                            if (dt.Columns.Contains("TxnDate"))
                            {
                                // The literal "<None>" and blank cells leave TxnDate unset and
                                // strTxnDate empty, which in turn leaves BillDate unset below.
                                if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                                {

                                    strTxnDate = dr["TxnDate"].ToString();
                                    // First tries the current culture's date parsing, and on
                                    // success rewrites the date as yyyy-MM-dd. On failure it falls
                                    // back to the fixed day/month/year layout in the invariant
                                    // culture, so a day-first value whose day is above 12 can
                                    // still be read on a month-first system.
                                    if (!DateTime.TryParse(strTxnDate, out outDateTime))
                                    {
                                        // Holds the fallback result. blTryResult records whether
                                        // the exact-format parse worked, since ParseExact reports
                                        // failure by throwing.
                                        DateTime dtTry = new DateTime();
                                        bool blTryResult = false;
                                        try
                                        {
                                            // ParseExact accepts only two-digit day, two-digit
                                            // month and four-digit year separated by slashes. A
                                            // single-digit day without its leading zero fails here
                                            // and ends up at the dialog.
                                            dtTry = DateTime.ParseExact(strTxnDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                            blTryResult = true;
                                        }
                                        catch
                                        {
                                            // Turns the parse exception into a flag so the dialog
                                            // logic below can run instead of an unhandled error.
                                            blTryResult = false;
                                        }

                                        // Neither parse worked, so the dialog decides. Ignore or
                                        // Abort store the text exactly as typed, not in yyyy-MM-dd
                                        // form.
                                        if (!blTryResult)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                               DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + strTxnDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                if (System.Convert.ToString(result) == "Cancel")
                                                {
                                                    // Skips the whole row, so its payee and account
                                                    // values, already set, go with it.
                                                    continue;
                                                }
                                                else if (System.Convert.ToString(result) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (System.Convert.ToString(result) == "Ignore")
                                                {
                                                    // The raw text goes out as TxnDate. outDateTime
                                                    // still holds the DateTime.MinValue left by the
                                                    // failed TryParse, and that is the value BillDate
                                                    // receives in the RefNumber block.
                                                    billPaymentCheckQBEntry.TxnDate = strTxnDate;
                                                }
                                                else if (System.Convert.ToString(result) == "Abort")
                                                {
                                                    // Abort also stores the raw date text and silences
                                                    // all later dialogs in this import.
                                                    isIgnoreAll = true;
                                                    billPaymentCheckQBEntry.TxnDate = strTxnDate;
                                                }
                                            }
                                            else
                                            {
                                                // After an earlier Abort, an unreadable date is
                                                // passed through without asking.
                                                billPaymentCheckQBEntry.TxnDate = strTxnDate;
                                            }
                                        }
                                        else
                                        {
                                            // Keeps outDateTime in step with the parsed value, so
                                            // BillDate below matches the yyyy-MM-dd TxnDate.
                                            outDateTime = dtTry;
                                            billPaymentCheckQBEntry.TxnDate = dtTry.ToString("yyyy-MM-dd");
                                        }

                                       
                                    }
                                    else
                                    {
                                        // TryParse has already filled outDateTime. This converts
                                        // again with the same current culture and gives the same
                                        // value, and the entry gets the normalised yyyy-MM-dd
                                        // form.
                                        outDateTime = System.Convert.ToDateTime(strTxnDate);
                                        billPaymentCheckQBEntry.TxnDate = DateTime.Parse(strTxnDate).ToString("yyyy-MM-dd");
                                        
                                    }

                                }
                            }

                            // :IsToBePrinted
                            if (dt.Columns.Contains("IsToBePrinted") && dr["IsToBePrinted"].ToString() != "<None>")
                            {
                                // Accepts an integer or the words true or false in any letter
                                // case. Integers map by sign: "1" or "5" give "true", "0" or "-3"
                                // give "false", and "TRUE" becomes "true". Anything else goes to
                                // the dialog, including an empty cell, since only "<None>" is
                                // excluded above.
                                int ConvertedIsToBePrinted = 0;
                                if (int.TryParse(dr["IsToBePrinted"].ToString(), out ConvertedIsToBePrinted))
                                {
                                    // Any value above zero counts as true, and zero or below as
                                    // false.
                                    billPaymentCheckQBEntry.IsToBePrinted = (System.Convert.ToInt32(dr["IsToBePrinted"].ToString()) > 0 ? "true" : "false");
                                }
                                else
                                {
                                    // Stays empty when the text was a recognised true or false. It
                                    // is set to "invalid" otherwise, and that is what triggers the
                                    // dialog below.
                                    string strIsToBePrinted = string.Empty;
                                    if (dr["IsToBePrinted"].ToString().ToLower() == "true")
                                    {
                                        billPaymentCheckQBEntry.IsToBePrinted = dr["IsToBePrinted"].ToString().ToLower();
                                    }
                                    else if (dr["IsToBePrinted"].ToString().ToLower() == "false")
                                        billPaymentCheckQBEntry.IsToBePrinted = dr["IsToBePrinted"].ToString().ToLower();

                                    else
                                        strIsToBePrinted = "invalid";
                                    // Only unrecognised text reaches this check, because numbers
                                    // were handled in the branch above.
                                    if (strIsToBePrinted != string.Empty)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This IsToBePrinted (" + dr["IsToBePrinted"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (System.Convert.ToString(result) == "Cancel")
                                            {
                                                // Skips the row and drops its unfinished entry, like
                                                // every other Cancel.
                                                continue;
                                            }
                                            else if (System.Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            else if (System.Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore sends the unrecognised text as typed; no
                                                // conversion to true or false is attempted.
                                                billPaymentCheckQBEntry.IsToBePrinted = dr["IsToBePrinted"].ToString();
                                            }
                                            else if (System.Convert.ToString(result) == "Abort")
                                            {
                                                // Abort stores the raw text too, and later invalid
                                                // values in any column pass without a prompt.
                                                isIgnoreAll = true;
                                                billPaymentCheckQBEntry.IsToBePrinted = dr["IsToBePrinted"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            // With isIgnoreAll set, unrecognised print flags are
                                            // passed through untouched.
                                            billPaymentCheckQBEntry.IsToBePrinted = dr["IsToBePrinted"].ToString();
                                        }
                                    }
                                }
                            }

                            // :RefNumber
                            if (dt.Columns.Contains("RefNumber"))
                            {
                                // Copies this row's date into BillDate only when a TxnDate was
                                // actually read. For a date kept raw by Ignore or Abort,
                                // outDateTime is still DateTime.MinValue at this point.
                                if (strTxnDate != string.Empty)
                                {
                                    billPaymentCheckQBEntry.BillDate = outDateTime;
                                }

                                // An empty RefNumber cell leaves the entry's RefNumber unset,
                                // although the row still starts a group keyed by the empty string.
                                if (dr["RefNumber"].ToString() != string.Empty)
                                {
                                    // RefNumber is limited to 11 characters. Ignore trims it, so
                                    // "PAY-000012345" (13 characters) becomes "PAY-0000123".
                                    // Abort, or an earlier Abort, keeps all 13 characters.
                                    if (dr["RefNumber"].ToString().Length > 11)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                           DialogResult result = CommonUtilities.ShowMessage("This Ref Number (" + dr["RefNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (System.Convert.ToString(result) == "Cancel")
                                            {
                                                // Skipping here drops the entry, so a later row with
                                                // the same RefNumber finds nothing and builds a new
                                                // header from its own cells.
                                                continue;
                                            }
                                            else if (System.Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            else if (System.Convert.ToString(result) == "Ignore")
                                            {
                                                // The stored value is the first 11 characters, while
                                                // the grouping lookup above keeps using the full
                                                // cell text.
                                                billPaymentCheckQBEntry.RefNumber = dr["RefNumber"].ToString().Substring(0, 11);
                                            }
                                            else if (System.Convert.ToString(result) == "Abort")
                                            {
                                                // Abort keeps the full RefNumber and stops all later
                                                // prompts in this import.
                                                isIgnoreAll = true;
                                                billPaymentCheckQBEntry.RefNumber = dr["RefNumber"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            billPaymentCheckQBEntry.RefNumber = dr["RefNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // References of 11 characters or fewer are stored as read.
                                        billPaymentCheckQBEntry.RefNumber = dr["RefNumber"].ToString();
                                    }
                                }
                            }

                            // : BankAccountRefFullName
                            if (dt.Columns.Contains("BankAccountRefFullName") && dr["BankAccountRefFullName"].ToString() != string.Empty)
                            {
                                // Bank account names share the 159-character cap and the dialog
                                // handling of the other account references.
                                if (dr["BankAccountRefFullName"].ToString().Length > 159)
                                {
                                    if (!isIgnoreAll)
                                    {
                                       DialogResult result = CommonUtilities.ShowMessage("This BankAccountRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            // Cancel on the bank account discards everything this
                                            // row has filled in so far.
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            billPaymentCheckQBEntry.BankAccountRef = new QuickBookEntities.BankAccountRef(dr["BankAccountRefFullName"].ToString());
                                            if (billPaymentCheckQBEntry.BankAccountRef.FullName == null)
                                            {
                                                billPaymentCheckQBEntry.BankAccountRef.FullName = null;
                                            }

                                            else
                                            {
                                                // Ignore keeps the first 159 characters of the bank
                                                // account name.
                                                billPaymentCheckQBEntry.BankAccountRef = new QuickBookEntities.BankAccountRef(dr["BankAccountRefFullName"].ToString().Substring(0, 159));
                                            }

                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            // Abort keeps the full bank account name and sets
                                            // isIgnoreAll for the rest of the import.
                                            isIgnoreAll = true;
                                            billPaymentCheckQBEntry.BankAccountRef = new QuickBookEntities.BankAccountRef(dr["BankAccountRefFullName"].ToString());

                                            if (billPaymentCheckQBEntry.BankAccountRef.FullName == null)
                                            {
                                                billPaymentCheckQBEntry.BankAccountRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        billPaymentCheckQBEntry.BankAccountRef = new QuickBookEntities.BankAccountRef(dr["BankAccountRefFullName"].ToString());
                                        if (billPaymentCheckQBEntry.BankAccountRef.FullName == null)
                                        {
                                            billPaymentCheckQBEntry.BankAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    billPaymentCheckQBEntry.BankAccountRef = new QuickBookEntities.BankAccountRef(dr["BankAccountRefFullName"].ToString());
                                    if (billPaymentCheckQBEntry.BankAccountRef.FullName == null)
                                    {
                                        billPaymentCheckQBEntry.BankAccountRef.FullName = null;
                                    }
                                }
                            }

                            // : Memo
                            if (dt.Columns.Contains("Memo") && dr["Memo"].ToString() != string.Empty)
                            {
                                // Memos over 4000 characters go through the dialog, and the whole
                                // memo text is placed in the message. Ignore keeps the first 4000
                                // characters, and Abort or an earlier Abort keeps all of them.
                                if (dr["Memo"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                       DialogResult result = CommonUtilities.ShowMessage("This Memo ( " + dr["Memo"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            // Cuts to exactly 4000 characters, e.g. a
                                            // 4500-character memo loses its last 500.
                                            string Memo = dr["Memo"].ToString().Substring(0, 4000);
                                            billPaymentCheckQBEntry.Memo = Memo;
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string Memo = dr["Memo"].ToString();
                                            billPaymentCheckQBEntry.Memo = Memo;
                                        }
                                    }
                                    else
                                    {
                                        string Memo = dr["Memo"].ToString();
                                        billPaymentCheckQBEntry.Memo = Memo;
                                    }
                                }
                                else
                                {
                                    // Memos of 4000 characters or fewer are copied unchanged.
                                    string Memo = dr["Memo"].ToString();
                                    billPaymentCheckQBEntry.Memo = Memo;
                                }
                            }

                            // :ExchangeRate
                            if (dt.Columns.Contains("ExchangeRate") && dr["ExchangeRate"].ToString() != string.Empty)
                            {
                                decimal outExchangeRate;
                                // Parsed with the current culture. A valid rate is rounded to six
                                // decimal places using Math.Round's default banker's rounding, so
                                // with "." as the decimal separator, "1.23456789" becomes
                                // "1.234568". An unparsable rate is sent as typed if the user
                                // chooses Ignore or Abort.
                                if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out outExchangeRate))
                                {
                                    if (!isIgnoreAll)
                                    {
                                       DialogResult result = CommonUtilities.ShowMessage("This ExchangeRate ( " + dr["ExchangeRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            // An unreadable exchange rate with Cancel drops the
                                            // row, including every header field read before it.
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            // Ignore forwards the unparsed text unchanged; no
                                            // rounding is possible for it.
                                            billPaymentCheckQBEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billPaymentCheckQBEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billPaymentCheckQBEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                }
                                else
                                {
                                    // Short rates keep their own precision: "1.5" stays "1.5",
                                    // because rounding to six places adds no digits.
                                    billPaymentCheckQBEntry.ExchangeRate = Math.Round(System.Convert.ToDecimal(dr["ExchangeRate"].ToString()), 6).ToString();
                                }
                            }
                            #endregion

                            #region AppliedToTxnAdd / SetCredit
                            // :CreditTxnID

                            SetCredit SetCreditEntry = new SetCredit();
                            // Each row can carry one credit: CreditTxnID is copied as text. The
                            // credit is kept only if this row also produces an applied-to line, as
                            // checked near the end of this section.
                            if (dt.Columns.Contains("CreditTxnID") && dr["CreditTxnID"].ToString() != string.Empty)
                            {
                                SetCreditEntry.CreditTxnID = System.Convert.ToString(dr["CreditTxnID"]);
                                if (SetCreditEntry.CreditTxnID == null)
                                {

                                    SetCreditEntry.CreditTxnID = null;
                                }
                            }

                            // :AppliedAmount
                            if (dt.Columns.Contains("AppliedAmount") && dr["AppliedAmount"].ToString() != string.Empty)
                            {
                                // AppliedAmount is checked as a decimal but written as its
                                // absolute value with at least six integer digits and two
                                // decimals. "-12.5" becomes "000012.50" and "1234567.891" becomes
                                // "1234567.89". Text that cannot be parsed is kept as typed on
                                // Ignore or Abort.
                                decimal outAppliedAmount;
                                if (!decimal.TryParse(dr["AppliedAmount"].ToString(), out outAppliedAmount))
                                {
                                    if (!isIgnoreAll)
                                    {
                                       // Answering Cancel here drops the whole row, including the
                                       // header fields already filled in for this new entry.
                                       DialogResult result = CommonUtilities.ShowMessage("This AppliedAmount ( " + dr["AppliedAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            // Ignore stores the unparsed amount verbatim, with no
                                            // padding or sign change.
                                            string AppliedAmount = dr["AppliedAmount"].ToString();
                                            SetCreditEntry.AppliedAmount = AppliedAmount;
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string AppliedAmount = dr["AppliedAmount"].ToString();
                                            SetCreditEntry.AppliedAmount = AppliedAmount;
                                        }
                                    }
                                    else
                                    {
                                        string AppliedAmount = dr["AppliedAmount"].ToString();
                                        SetCreditEntry.AppliedAmount = AppliedAmount;
                                    }
                                }
                                else
                                {
                                    // Math.Abs drops the sign, so a negative amount is sent as
                                    // positive. The value goes through double before formatting,
                                    // and the format rounds to two places.
                                    SetCreditEntry.AppliedAmount = string.Format("{0:000000.00}", Math.Abs(System.Convert.ToDouble(dr["AppliedAmount"].ToString())));
                                }
                            }

                            // One applied-to line per row. Its TxnID comes from AppliedToTxnID, or
                            // from an ApplyToBillRef lookup that takes precedence when both are
                            // present.
                            AppliedToTxnAdd AppliedToJournalTransactionLineEntry = new AppliedToTxnAdd();
                            // :TxnID
                            if (dt.Columns.Contains("AppliedToTxnID") && dr["AppliedToTxnID"].ToString() != string.Empty)
                            {
                                AppliedToJournalTransactionLineEntry.TxnID = System.Convert.ToString(dr["AppliedToTxnID"]);
                                if (AppliedToJournalTransactionLineEntry.TxnID == null)
                                {

                                    AppliedToJournalTransactionLineEntry.TxnID = null;
                                }
                            }
                            
                            // Resolves a bill reference number to a transaction ID by querying the
                            // company file. An empty result shows a message box and ends the whole
                            // import with null, not just this row. A found ID overwrites any
                            // AppliedToTxnID set above.
                            if (dt.Columns.Contains("ApplyToBillRef") && dr["ApplyToBillRef"].ToString() != string.Empty)
                            {
                                Hashtable htinfo = new Hashtable();
                                // The Hashtable created on the line above is replaced by the one
                                // the lookup returns; only its count and values are used here.
                                htinfo = CommonUtilities.GetInstance().CheckAndGetRefNoExistInQucikBookForApplyToInvoiceRef("Bill", dr["ApplyToBillRef"].ToString(), CommonUtilities.GetInstance().CompanyFile);
                                if (htinfo.Count == 0)
                                {
                                    MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG126"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return null;
                                }
                                // Takes the value of each entry in turn, so with several matches
                                // the last one enumerated wins, and Hashtable enumeration order is
                                // not defined.
                                foreach (DictionaryEntry e in htinfo)
                                {
                                    AppliedToJournalTransactionLineEntry.TxnID = e.Value.ToString();
                                }
                            }

                            // :PaymentAmount
                            if (dt.Columns.Contains("PaymentAmount") && dr["PaymentAmount"].ToString() != string.Empty)
                            {
                                // PaymentAmount follows the AppliedAmount rules: a decimal check,
                                // then the absolute value in the "000000.00" layout, so "250"
                                // becomes "000250.00".
                                decimal outPaymentAmount;
                                if (!decimal.TryParse(dr["PaymentAmount"].ToString(), out outPaymentAmount))
                                {
                                    if (!isIgnoreAll)
                                    {
                                       DialogResult result = CommonUtilities.ShowMessage("This PaymentAmount ( " + dr["PaymentAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            // Ignore keeps the payment text exactly as typed.
                                            string PaymentAmount = dr["PaymentAmount"].ToString();
                                            AppliedToJournalTransactionLineEntry.PaymentAmount = PaymentAmount;
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string PaymentAmount = dr["PaymentAmount"].ToString();
                                            AppliedToJournalTransactionLineEntry.PaymentAmount = PaymentAmount;
                                        }
                                    }
                                    else
                                    {
                                        string PaymentAmount = dr["PaymentAmount"].ToString();
                                        AppliedToJournalTransactionLineEntry.PaymentAmount = PaymentAmount;
                                    }
                                }
                                else
                                {
                                    // Example: "-1500.255" is parsed as a double, its sign
                                    // removed, and it is written with two decimals padded to six
                                    // integer digits.
                                    AppliedToJournalTransactionLineEntry.PaymentAmount = string.Format("{0:000000.00}", Math.Abs(System.Convert.ToDouble(dr["PaymentAmount"].ToString())));
                                }
                            }

                            // :DiscountAmount
                            if (dt.Columns.Contains("DiscountAmount") && dr["DiscountAmount"].ToString() != string.Empty)
                            {
                                // DiscountAmount is handled like PaymentAmount: "-3.456" becomes
                                // "000003.46" once the format rounds to two places.
                                decimal outDiscountAmount;
                                if (!decimal.TryParse(dr["DiscountAmount"].ToString(), out outDiscountAmount))
                                {
                                    if (!isIgnoreAll)
                                    {
                                       DialogResult result = CommonUtilities.ShowMessage("This DiscountAmount ( " + dr["DiscountAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            string DiscountAmount = dr["DiscountAmount"].ToString();
                                            AppliedToJournalTransactionLineEntry.DiscountAmount = DiscountAmount;
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string DiscountAmount = dr["DiscountAmount"].ToString();
                                            AppliedToJournalTransactionLineEntry.DiscountAmount = DiscountAmount;
                                        }
                                    }
                                    else
                                    {
                                        string DiscountAmount = dr["DiscountAmount"].ToString();
                                        AppliedToJournalTransactionLineEntry.DiscountAmount = DiscountAmount;
                                    }
                                }
                                else
                                {
                                    // Formatting is applied only to values that passed the decimal
                                    // check above.
                                    AppliedToJournalTransactionLineEntry.DiscountAmount = string.Format("{0:000000.00}", Math.Abs(System.Convert.ToDouble(dr["DiscountAmount"].ToString())));
                                }
                            }

                            // :DiscountAccountRefFullName
                            if (dt.Columns.Contains("DiscountAccountRefFullName") && dr["DiscountAccountRefFullName"].ToString() != string.Empty)
                            {
                                // Discount account names are capped at 159 characters like the
                                // other account references. Ignore trims them, and Abort keeps the
                                // full text.
                                if (dr["DiscountAccountRefFullName"].ToString().Length > 159)
                                {
                                    if (!isIgnoreAll)
                                    {
                                       DialogResult result = CommonUtilities.ShowMessage("This DiscountAccountRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            AppliedToJournalTransactionLineEntry.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                            if (AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName == null)
                                            {
                                                AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName = null;
                                            }

                                            else
                                            {
                                                // Ignore keeps the first 159 characters of the
                                                // discount account name.
                                                AppliedToJournalTransactionLineEntry.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString().Substring(0, 159));
                                            }

                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            // Abort keeps the full discount account name and
                                            // silences later prompts.
                                            isIgnoreAll = true;
                                            AppliedToJournalTransactionLineEntry.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());

                                            if (AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName == null)
                                            {
                                                AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        AppliedToJournalTransactionLineEntry.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                        if (AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName == null)
                                        {
                                            AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    AppliedToJournalTransactionLineEntry.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                    if (AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName == null)
                                    {
                                        AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName = null;
                                    }
                                }
                            }

                            // The applied-to line is attached only when it has at least one of
                            // TxnID, PaymentAmount, DiscountAmount or DiscountAccountRef. The
                            // credit travels only inside such a line, so a row with credit data
                            // but none of these four fields contributes no credit.
                            if (AppliedToJournalTransactionLineEntry.TxnID != null || AppliedToJournalTransactionLineEntry.PaymentAmount != null || AppliedToJournalTransactionLineEntry.DiscountAmount != null || AppliedToJournalTransactionLineEntry.DiscountAccountRef != null)
                            {
                                // The credit is added only when it has a CreditTxnID or an
                                // AppliedAmount, so an empty SetCredit is not attached.
                                if (SetCreditEntry.CreditTxnID != null || SetCreditEntry.AppliedAmount != null)
                                {
                                    AppliedToJournalTransactionLineEntry.SetCredit.Add(SetCreditEntry);
                                }
                                // The header row's own applied-to line becomes the first in this
                                // entry's list; later rows with the same RefNumber append after
                                // it.
                                billPaymentCheckQBEntry.AppliedToTxnAdd.Add(AppliedToJournalTransactionLineEntry);
                            }
                            #endregion

                            // Reached only when every field survived its checks, so a Cancel
                            // anywhere above leaves this RefNumber out of the collection. A later
                            // row with the same RefNumber then builds the header from its own
                            // cells.
                            BillPaymentCheckQBCollectionEntries.Add(billPaymentCheckQBEntry);
                        }
                        else
                        {
                            // A follow-up row for a RefNumber already collected. Its header
                            // columns (payee, accounts, date, memo, rate and so on) are ignored;
                            // only its credit and applied-to data are read and appended to the
                            // existing entry.
                            SetCredit SetCreditEntry = new SetCredit();
                            if (dt.Columns.Contains("CreditTxnID") && dr["CreditTxnID"].ToString() != string.Empty)
                            {
                                // The credit ID is taken as text with no length or format check.
                                SetCreditEntry.CreditTxnID = System.Convert.ToString(dr["CreditTxnID"]);
                                if (SetCreditEntry.CreditTxnID == null)
                                {

                                    SetCreditEntry.CreditTxnID = null;
                                }
                            }

                            // :AppliedAmount
                            if (dt.Columns.Contains("AppliedAmount") && dr["AppliedAmount"].ToString() != string.Empty)
                            {
                                decimal outAppliedAmount;
                                // Same AppliedAmount rules as for a first row. Cancel here drops
                                // only this row's additions, and the entry already in the
                                // collection keeps whatever earlier rows gave it.
                                if (!decimal.TryParse(dr["AppliedAmount"].ToString(), out outAppliedAmount))
                                {
                                    if (!isIgnoreAll)
                                    {
                                       DialogResult result = CommonUtilities.ShowMessage("This AppliedAmount ( " + dr["AppliedAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            // No abandons the entire import here too, even though
                                            // earlier rows for this RefNumber were already
                                            // accepted.
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            string AppliedAmount = dr["AppliedAmount"].ToString();
                                            SetCreditEntry.AppliedAmount = AppliedAmount;
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string AppliedAmount = dr["AppliedAmount"].ToString();
                                            SetCreditEntry.AppliedAmount = AppliedAmount;
                                        }
                                    }
                                    else
                                    {
                                        string AppliedAmount = dr["AppliedAmount"].ToString();
                                        SetCreditEntry.AppliedAmount = AppliedAmount;
                                    }
                                }
                                else
                                {
                                    // Same padded absolute-value layout as for a first row, so
                                    // "-75" becomes "000075.00".
                                    SetCreditEntry.AppliedAmount = string.Format("{0:000000.00}", Math.Abs(System.Convert.ToDouble(dr["AppliedAmount"].ToString())));
                                }
                            }

                            // A fresh applied-to line for this follow-up row; it is independent of
                            // the lines earlier rows added.
                            AppliedToTxnAdd AppliedToJournalTransactionLineEntry = new AppliedToTxnAdd();
                            // :TxnID
                            if (dt.Columns.Contains("AppliedToTxnID") && dr["AppliedToTxnID"].ToString() != string.Empty)
                            {
                                AppliedToJournalTransactionLineEntry.TxnID = System.Convert.ToString(dr["AppliedToTxnID"]);
                                if (AppliedToJournalTransactionLineEntry.TxnID == null)
                                {

                                    AppliedToJournalTransactionLineEntry.TxnID = null;
                                }
                            }

                            // Same bill-reference lookup as for a first row. A miss ends the whole
                            // import with null, even though the group itself already exists.
                            if (dt.Columns.Contains("ApplyToBillRef") && dr["ApplyToBillRef"].ToString() != string.Empty)
                            {
                                Hashtable htinfo = new Hashtable();
                                htinfo = CommonUtilities.GetInstance().CheckAndGetRefNoExistInQucikBookForApplyToInvoiceRef("Bill", dr["ApplyToBillRef"].ToString(), CommonUtilities.GetInstance().CompanyFile);
                                if (htinfo.Count == 0)
                                {
                                    MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG126"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return null;
                                }
                                // With several matches, the value enumerated last becomes the
                                // TxnID.
                                foreach (DictionaryEntry e in htinfo)
                                {
                                    AppliedToJournalTransactionLineEntry.TxnID = e.Value.ToString();
                                }
                            }

                            // :PaymentAmount
                            if (dt.Columns.Contains("PaymentAmount") && dr["PaymentAmount"].ToString() != string.Empty)
                            {
                                // Same PaymentAmount validation and "000000.00" formatting as for
                                // a first row.
                                decimal outPaymentAmount;
                                if (!decimal.TryParse(dr["PaymentAmount"].ToString(), out outPaymentAmount))
                                {
                                    if (!isIgnoreAll)
                                    {
                                       DialogResult result = CommonUtilities.ShowMessage("This PaymentAmount ( " + dr["PaymentAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            // Cancel here discards only this row's credit and
                                            // applied-to line; the group's header and earlier
                                            // lines remain.
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            string PaymentAmount = dr["PaymentAmount"].ToString();
                                            AppliedToJournalTransactionLineEntry.PaymentAmount = PaymentAmount;
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string PaymentAmount = dr["PaymentAmount"].ToString();
                                            AppliedToJournalTransactionLineEntry.PaymentAmount = PaymentAmount;
                                        }
                                    }
                                    else
                                    {
                                        string PaymentAmount = dr["PaymentAmount"].ToString();
                                        AppliedToJournalTransactionLineEntry.PaymentAmount = PaymentAmount;
                                    }
                                }
                                else
                                {
                                    // The sign is dropped as for the first row of the group.
                                    AppliedToJournalTransactionLineEntry.PaymentAmount = string.Format("{0:000000.00}", Math.Abs(System.Convert.ToDouble(dr["PaymentAmount"].ToString())));
                                }
                            }

                            // :DiscountAmount
                            if (dt.Columns.Contains("DiscountAmount") && dr["DiscountAmount"].ToString() != string.Empty)
                            {
                                // Same DiscountAmount handling as for a first row.
                                decimal outDiscountAmount;
                                if (!decimal.TryParse(dr["DiscountAmount"].ToString(), out outDiscountAmount))
                                {
                                    if (!isIgnoreAll)
                                    {
                                       DialogResult result = CommonUtilities.ShowMessage("This DiscountAmount ( " + dr["DiscountAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            string DiscountAmount = dr["DiscountAmount"].ToString();
                                            AppliedToJournalTransactionLineEntry.DiscountAmount = DiscountAmount;
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string DiscountAmount = dr["DiscountAmount"].ToString();
                                            AppliedToJournalTransactionLineEntry.DiscountAmount = DiscountAmount;
                                        }
                                    }
                                    else
                                    {
                                        string DiscountAmount = dr["DiscountAmount"].ToString();
                                        AppliedToJournalTransactionLineEntry.DiscountAmount = DiscountAmount;
                                    }
                                }
                                else
                                {
                                    AppliedToJournalTransactionLineEntry.DiscountAmount = string.Format("{0:000000.00}", Math.Abs(System.Convert.ToDouble(dr["DiscountAmount"].ToString())));
                                }
                            }

                            // :DiscountAccountRefFullName
                            if (dt.Columns.Contains("DiscountAccountRefFullName") && dr["DiscountAccountRefFullName"].ToString() != string.Empty)
                            {
                                // Same 159-character discount account rule as for a first row.
                                if (dr["DiscountAccountRefFullName"].ToString().Length > 159)
                                {
                                    if (!isIgnoreAll)
                                    {
                                       DialogResult result = CommonUtilities.ShowMessage("This DiscountAccountRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            AppliedToJournalTransactionLineEntry.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                            if (AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName == null)
                                            {
                                                AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName = null;
                                            }

                                            else
                                            {
                                                // Ignore trims to 159 characters here as well.
                                                AppliedToJournalTransactionLineEntry.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString().Substring(0, 159));
                                            }

                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            AppliedToJournalTransactionLineEntry.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());

                                            if (AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName == null)
                                            {
                                                AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        AppliedToJournalTransactionLineEntry.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                        if (AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName == null)
                                        {
                                            AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    AppliedToJournalTransactionLineEntry.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                    if (AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName == null)
                                    {
                                        AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName = null;
                                    }
                                }
                            }

                            // Same attachment rule as for a first row: no applied-to field means
                            // neither this line nor its credit is kept.
                            if (AppliedToJournalTransactionLineEntry.TxnID != null || AppliedToJournalTransactionLineEntry.PaymentAmount != null || AppliedToJournalTransactionLineEntry.DiscountAmount != null || AppliedToJournalTransactionLineEntry.DiscountAccountRef != null)
                            {
                                if (SetCreditEntry.CreditTxnID != null || SetCreditEntry.AppliedAmount != null)
                                {
                                    AppliedToJournalTransactionLineEntry.SetCredit.Add(SetCreditEntry);
                                }
                                // The entry already sits in the collection, so appending to its
                                // AppliedToTxnAdd list is enough and no second Add is made.
                                billPaymentCheckQBEntry.AppliedToTxnAdd.Add(AppliedToJournalTransactionLineEntry);
                            }
                        }
                        
                    }
                    else
                    {
                        // Table without a RefNumber column: nothing can be grouped, so every
                        // non-blank row becomes its own entry with its own header and at most one
                        // applied-to line.
                        BillPaymentCheckQBEntry billPaymentCheckQBEntry = new BillPaymentCheckQBEntry();

                        #region
                        // : PayeeEntityRefFullName
                        if (dt.Columns.Contains("PayeeEntityRefFullName") && dr["PayeeEntityRefFullName"].ToString() != string.Empty)
                        {
                            // Same 209-character payee rule as in the grouped path: Ignore trims,
                            // Abort keeps the full name, Cancel skips the row, No abandons the
                            // import.
                            if (dr["PayeeEntityRefFullName"].ToString().Length > 209)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PayeeEntityRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(result) == "Cancel")
                                    {
                                        // Cancel drops the entry under construction, so this row
                                        // contributes nothing.
                                        continue;
                                    }
                                    else if (System.Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(result) == "Ignore")
                                    {
                                        billPaymentCheckQBEntry.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());

                                        if (billPaymentCheckQBEntry.PayeeEntityRef.FullName == null)
                                        {
                                            billPaymentCheckQBEntry.PayeeEntityRef.FullName = null;
                                        }

                                        else
                                        {
                                            // Ignore keeps the first 209 characters of the payee
                                            // name.
                                            billPaymentCheckQBEntry.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString().Substring(0, 209));
                                        }

                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        // Abort sets isIgnoreAll for every later row and field in
                                        // this import.
                                        isIgnoreAll = true;
                                        billPaymentCheckQBEntry.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());

                                        if (billPaymentCheckQBEntry.PayeeEntityRef.FullName == null)
                                        {
                                            billPaymentCheckQBEntry.PayeeEntityRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    billPaymentCheckQBEntry.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());
                                    if (billPaymentCheckQBEntry.PayeeEntityRef.FullName == null)
                                    {
                                        billPaymentCheckQBEntry.PayeeEntityRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                billPaymentCheckQBEntry.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());
                                if (billPaymentCheckQBEntry.PayeeEntityRef.FullName == null)
                                {
                                    billPaymentCheckQBEntry.PayeeEntityRef.FullName = null;
                                }
                            }
                        }

                        // :APAccountRefFullName
                        if (dt.Columns.Contains("APAccountRefFullName") && dr["APAccountRefFullName"].ToString() != string.Empty)
                        {
                            // AP account names are capped at 159 characters as in the grouped
                            // path.
                            if (dr["APAccountRefFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This APAccountRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(result) == "Ignore")
                                    {
                                        billPaymentCheckQBEntry.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());
                                        if (billPaymentCheckQBEntry.APAccountRef.FullName == null)
                                        {
                                            billPaymentCheckQBEntry.APAccountRef.FullName = null;
                                        }

                                        else
                                        {
                                            // Ignore trims the AP account name to 159 characters.
                                            billPaymentCheckQBEntry.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString().Substring(0, 159));
                                        }

                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billPaymentCheckQBEntry.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());

                                        if (billPaymentCheckQBEntry.APAccountRef.FullName == null)
                                        {
                                            billPaymentCheckQBEntry.APAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    billPaymentCheckQBEntry.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());
                                    if (billPaymentCheckQBEntry.APAccountRef.FullName == null)
                                    {
                                        billPaymentCheckQBEntry.APAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                billPaymentCheckQBEntry.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());
                                if (billPaymentCheckQBEntry.APAccountRef.FullName == null)
                                {
                                    billPaymentCheckQBEntry.APAccountRef.FullName = null;
                                }
                            }
                        }

                        // :TxnDate
                        if (dt.Columns.Contains("TxnDate"))
                        {
                            // Same date handling as the grouped path: current-culture parse, then
                            // the day/month/year fallback, then the dialog.
                            if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                            {

                                strTxnDate = dr["TxnDate"].ToString();
                                if (!DateTime.TryParse(strTxnDate, out outDateTime))
                                {
                                    DateTime dtTry = new DateTime();
                                    bool blTryResult = false;
                                    try
                                    {
                                        // The fallback accepts only the two-digit day, two-digit
                                        // month, four-digit year layout with slashes.
                                        dtTry = DateTime.ParseExact(strTxnDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        blTryResult = true;
                                    }
                                    catch
                                    {
                                        blTryResult = false;
                                    }

                                    if (!blTryResult)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + strTxnDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (System.Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (System.Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            else if (System.Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore keeps the unreadable date text as typed.
                                                billPaymentCheckQBEntry.TxnDate = strTxnDate;
                                            }
                                            else if (System.Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                billPaymentCheckQBEntry.TxnDate = strTxnDate;
                                            }
                                        }
                                        else
                                        {
                                            billPaymentCheckQBEntry.TxnDate = strTxnDate;
                                        }
                                    }
                                    else
                                    {
                                        outDateTime = dtTry;
                                        // A date read by the fallback is normalised to yyyy-MM-dd
                                        // just like one read by TryParse.
                                        billPaymentCheckQBEntry.TxnDate = dtTry.ToString("yyyy-MM-dd");
                                    }


                                }
                                else
                                {
                                    outDateTime = System.Convert.ToDateTime(strTxnDate);
                                    // The normalised yyyy-MM-dd form is what the entry carries.
                                    billPaymentCheckQBEntry.TxnDate = DateTime.Parse(strTxnDate).ToString("yyyy-MM-dd");

                                }

                            }
                        }

                        // :IsToBePrinted
                        if (dt.Columns.Contains("IsToBePrinted") && dr["IsToBePrinted"].ToString() != "<None>")
                        {
                            int ConvertedIsToBePrinted = 0;
                            // Same print-flag rules as the grouped path: integers by sign, true or
                            // false in any case, anything else to the dialog.
                            if (int.TryParse(dr["IsToBePrinted"].ToString(), out ConvertedIsToBePrinted))
                            {
                                billPaymentCheckQBEntry.IsToBePrinted = (System.Convert.ToInt32(dr["IsToBePrinted"].ToString()) > 0 ? "true" : "false");
                            }
                            else
                            {
                                string strIsToBePrinted = string.Empty;
                                if (dr["IsToBePrinted"].ToString().ToLower() == "true")
                                {
                                    billPaymentCheckQBEntry.IsToBePrinted = dr["IsToBePrinted"].ToString().ToLower();
                                }
                                else if (dr["IsToBePrinted"].ToString().ToLower() == "false")
                                    billPaymentCheckQBEntry.IsToBePrinted = dr["IsToBePrinted"].ToString().ToLower();

                                else
                                    strIsToBePrinted = "invalid";
                                // Only unrecognised text reaches the dialog check.
                                if (strIsToBePrinted != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This IsToBePrinted (" + dr["IsToBePrinted"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            billPaymentCheckQBEntry.IsToBePrinted = dr["IsToBePrinted"].ToString();
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billPaymentCheckQBEntry.IsToBePrinted = dr["IsToBePrinted"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billPaymentCheckQBEntry.IsToBePrinted = dr["IsToBePrinted"].ToString();
                                    }
                                }
                            }
                        }

                        // :RefNumber
                        if (dt.Columns.Contains("RefNumber"))
                        {
                            if (strTxnDate != string.Empty)
                            {
                                billPaymentCheckQBEntry.BillDate = outDateTime;
                            }

                            if (dr["RefNumber"].ToString() != string.Empty)
                            {
                                if (dr["RefNumber"].ToString().Length > 11)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ref Number (" + dr["RefNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            billPaymentCheckQBEntry.RefNumber = dr["RefNumber"].ToString().Substring(0, 11);
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            billPaymentCheckQBEntry.RefNumber = dr["RefNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        billPaymentCheckQBEntry.RefNumber = dr["RefNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    billPaymentCheckQBEntry.RefNumber = dr["RefNumber"].ToString();
                                }
                            }
                        }

                        // : BankAccountRefFullName
                        if (dt.Columns.Contains("BankAccountRefFullName") && dr["BankAccountRefFullName"].ToString() != string.Empty)
                        {
                            // Bank account names are capped at 159 characters as in the grouped
                            // path.
                            if (dr["BankAccountRefFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BankAccountRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(result) == "Ignore")
                                    {
                                        billPaymentCheckQBEntry.BankAccountRef = new QuickBookEntities.BankAccountRef(dr["BankAccountRefFullName"].ToString());
                                        if (billPaymentCheckQBEntry.BankAccountRef.FullName == null)
                                        {
                                            billPaymentCheckQBEntry.BankAccountRef.FullName = null;
                                        }

                                        else
                                        {
                                            // Ignore trims the bank account name to 159
                                            // characters.
                                            billPaymentCheckQBEntry.BankAccountRef = new QuickBookEntities.BankAccountRef(dr["BankAccountRefFullName"].ToString().Substring(0, 159));
                                        }

                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billPaymentCheckQBEntry.BankAccountRef = new QuickBookEntities.BankAccountRef(dr["BankAccountRefFullName"].ToString());

                                        if (billPaymentCheckQBEntry.BankAccountRef.FullName == null)
                                        {
                                            billPaymentCheckQBEntry.BankAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    billPaymentCheckQBEntry.BankAccountRef = new QuickBookEntities.BankAccountRef(dr["BankAccountRefFullName"].ToString());
                                    if (billPaymentCheckQBEntry.BankAccountRef.FullName == null)
                                    {
                                        billPaymentCheckQBEntry.BankAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                billPaymentCheckQBEntry.BankAccountRef = new QuickBookEntities.BankAccountRef(dr["BankAccountRefFullName"].ToString());
                                if (billPaymentCheckQBEntry.BankAccountRef.FullName == null)
                                {
                                    billPaymentCheckQBEntry.BankAccountRef.FullName = null;
                                }
                            }
                        }

                        // : Memo
                        if (dt.Columns.Contains("Memo") && dr["Memo"].ToString() != string.Empty)
                        {
                            // Memos over 4000 characters follow the grouped-path rules; Ignore
                            // keeps the first 4000.
                            if (dr["Memo"].ToString().Length > 4000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Memo ( " + dr["Memo"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(result) == "Ignore")
                                    {
                                        string Memo = dr["Memo"].ToString().Substring(0, 4000);
                                        billPaymentCheckQBEntry.Memo = Memo;
                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string Memo = dr["Memo"].ToString();
                                        billPaymentCheckQBEntry.Memo = Memo;
                                    }
                                }
                                else
                                {
                                    string Memo = dr["Memo"].ToString();
                                    billPaymentCheckQBEntry.Memo = Memo;
                                }
                            }
                            else
                            {
                                string Memo = dr["Memo"].ToString();
                                billPaymentCheckQBEntry.Memo = Memo;
                            }
                        }

                        // :ExchangeRate
                        if (dt.Columns.Contains("ExchangeRate") && dr["ExchangeRate"].ToString() != string.Empty)
                        {
                            decimal outExchangeRate;
                            // Valid rates are rounded to six places; invalid ones go to the
                            // dialog.
                            if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out outExchangeRate))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This ExchangeRate ( " + dr["ExchangeRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(result) == "Ignore")
                                    {
                                        billPaymentCheckQBEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        billPaymentCheckQBEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                }
                                else
                                {
                                    billPaymentCheckQBEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                }
                            }
                            else
                            {
                                // Rounding uses Math.Round's default banker's rounding for
                                // decimals.
                                billPaymentCheckQBEntry.ExchangeRate = Math.Round(System.Convert.ToDecimal(dr["ExchangeRate"].ToString()), 6).ToString();
                            }
                        }
                        #endregion

                        #region AppliedToTxnAdd / SetCredit
                        // :CreditTxnID

                        SetCredit SetCreditEntry = new SetCredit();
                        // The credit fields are read exactly as in the grouped path.
                        if (dt.Columns.Contains("CreditTxnID") && dr["CreditTxnID"].ToString() != string.Empty)
                        {
                            SetCreditEntry.CreditTxnID = System.Convert.ToString(dr["CreditTxnID"]);
                            if (SetCreditEntry.CreditTxnID == null)
                            {

                                SetCreditEntry.CreditTxnID = null;
                            }
                        }

                        // :AppliedAmount
                        if (dt.Columns.Contains("AppliedAmount") && dr["AppliedAmount"].ToString() != string.Empty)
                        {
                            decimal outAppliedAmount;
                            // AppliedAmount: decimal check, then absolute value padded to
                            // "000000.00".
                            if (!decimal.TryParse(dr["AppliedAmount"].ToString(), out outAppliedAmount))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This AppliedAmount ( " + dr["AppliedAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(result) == "Ignore")
                                    {
                                        string AppliedAmount = dr["AppliedAmount"].ToString();
                                        SetCreditEntry.AppliedAmount = AppliedAmount;
                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string AppliedAmount = dr["AppliedAmount"].ToString();
                                        SetCreditEntry.AppliedAmount = AppliedAmount;
                                    }
                                }
                                else
                                {
                                    string AppliedAmount = dr["AppliedAmount"].ToString();
                                    SetCreditEntry.AppliedAmount = AppliedAmount;
                                }
                            }
                            else
                            {
                                SetCreditEntry.AppliedAmount = string.Format("{0:000000.00}", Math.Abs(System.Convert.ToDouble(dr["AppliedAmount"].ToString())));
                            }
                        }

                        // This row's single applied-to line, filled from the columns that follow.
                        AppliedToTxnAdd AppliedToJournalTransactionLineEntry = new AppliedToTxnAdd();
                        // :TxnID
                        if (dt.Columns.Contains("AppliedToTxnID") && dr["AppliedToTxnID"].ToString() != string.Empty)
                        {
                            AppliedToJournalTransactionLineEntry.TxnID = System.Convert.ToString(dr["AppliedToTxnID"]);
                            if (AppliedToJournalTransactionLineEntry.TxnID == null)
                            {

                                AppliedToJournalTransactionLineEntry.TxnID = null;
                            }
                        }

                        // A bill reference that cannot be found ends the whole import with null
                        // here as well.
                        if (dt.Columns.Contains("ApplyToBillRef") && dr["ApplyToBillRef"].ToString() != string.Empty)
                        {
                            Hashtable htinfo = new Hashtable();
                            htinfo = CommonUtilities.GetInstance().CheckAndGetRefNoExistInQucikBookForApplyToInvoiceRef("Bill", dr["ApplyToBillRef"].ToString(), CommonUtilities.GetInstance().CompanyFile);
                            if (htinfo.Count == 0)
                            {
                                MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG126"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return null;
                            }
                            foreach (DictionaryEntry e in htinfo)
                            {
                                AppliedToJournalTransactionLineEntry.TxnID = e.Value.ToString();
                            }
                        }

                        // :PaymentAmount
                        if (dt.Columns.Contains("PaymentAmount") && dr["PaymentAmount"].ToString() != string.Empty)
                        {
                            decimal outPaymentAmount;
                            // PaymentAmount follows the same validation and formatting as
                            // elsewhere.
                            if (!decimal.TryParse(dr["PaymentAmount"].ToString(), out outPaymentAmount))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PaymentAmount ( " + dr["PaymentAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(result) == "Ignore")
                                    {
                                        string PaymentAmount = dr["PaymentAmount"].ToString();
                                        AppliedToJournalTransactionLineEntry.PaymentAmount = PaymentAmount;
                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string PaymentAmount = dr["PaymentAmount"].ToString();
                                        AppliedToJournalTransactionLineEntry.PaymentAmount = PaymentAmount;
                                    }
                                }
                                else
                                {
                                    string PaymentAmount = dr["PaymentAmount"].ToString();
                                    AppliedToJournalTransactionLineEntry.PaymentAmount = PaymentAmount;
                                }
                            }
                            else
                            {
                                AppliedToJournalTransactionLineEntry.PaymentAmount = string.Format("{0:000000.00}", Math.Abs(System.Convert.ToDouble(dr["PaymentAmount"].ToString())));
                            }
                        }

                        // :DiscountAmount
                        if (dt.Columns.Contains("DiscountAmount") && dr["DiscountAmount"].ToString() != string.Empty)
                        {
                            decimal outDiscountAmount;
                            // DiscountAmount follows the same validation and formatting as
                            // elsewhere.
                            if (!decimal.TryParse(dr["DiscountAmount"].ToString(), out outDiscountAmount))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This DiscountAmount ( " + dr["DiscountAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(result) == "Ignore")
                                    {
                                        string DiscountAmount = dr["DiscountAmount"].ToString();
                                        AppliedToJournalTransactionLineEntry.DiscountAmount = DiscountAmount;
                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string DiscountAmount = dr["DiscountAmount"].ToString();
                                        AppliedToJournalTransactionLineEntry.DiscountAmount = DiscountAmount;
                                    }
                                }
                                else
                                {
                                    string DiscountAmount = dr["DiscountAmount"].ToString();
                                    AppliedToJournalTransactionLineEntry.DiscountAmount = DiscountAmount;
                                }
                            }
                            else
                            {
                                AppliedToJournalTransactionLineEntry.DiscountAmount = string.Format("{0:000000.00}", Math.Abs(System.Convert.ToDouble(dr["DiscountAmount"].ToString())));
                            }
                        }

                        // :DiscountAccountRefFullName
                        if (dt.Columns.Contains("DiscountAccountRefFullName") && dr["DiscountAccountRefFullName"].ToString() != string.Empty)
                        {
                            // Discount account names are capped at 159 characters here too.
                            if (dr["DiscountAccountRefFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This DiscountAccountRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(result) == "Ignore")
                                    {
                                        AppliedToJournalTransactionLineEntry.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                        if (AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName == null)
                                        {
                                            AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName = null;
                                        }

                                        else
                                        {
                                            AppliedToJournalTransactionLineEntry.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString().Substring(0, 159));
                                        }

                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        AppliedToJournalTransactionLineEntry.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());

                                        if (AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName == null)
                                        {
                                            AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    AppliedToJournalTransactionLineEntry.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                    if (AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName == null)
                                    {
                                        AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                AppliedToJournalTransactionLineEntry.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                if (AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName == null)
                                {
                                    AppliedToJournalTransactionLineEntry.DiscountAccountRef.FullName = null;
                                }
                            }
                        }

                        // Same attachment rule: the credit is kept only inside an applied-to line
                        // that has at least one applied-to field.
                        if (AppliedToJournalTransactionLineEntry.TxnID != null || AppliedToJournalTransactionLineEntry.PaymentAmount != null || AppliedToJournalTransactionLineEntry.DiscountAmount != null || AppliedToJournalTransactionLineEntry.DiscountAccountRef != null)
                        {
                            if (SetCreditEntry.CreditTxnID != null || SetCreditEntry.AppliedAmount != null)
                            {
                                AppliedToJournalTransactionLineEntry.SetCredit.Add(SetCreditEntry);
                            }
                            billPaymentCheckQBEntry.AppliedToTxnAdd.Add(AppliedToJournalTransactionLineEntry);
                        }
                        #endregion

                        // Each accepted row adds a separate entry, so two rows with identical data
                        // yield two entries.
                        BillPaymentCheckQBCollectionEntries.Add(billPaymentCheckQBEntry);
                    }
                    #endregion
                    #endregion
                }
                else
                {
                    // Cancellation returns null even if most rows were already converted, so the
                    // caller never receives a partial collection.
                    return null;
                }
            }
            #endregion END
            #region 
            // Second pass over the same rows that only sleeps and reports progress, again 100 ms
            // per row, so the progress bar runs up to 100 percent a second time. A cancellation
            // during this pass skips the remaining waits, but the collection built above is still
            // returned.
            foreach (DataRow dr in dt.Rows)
            {
                if (!objBGWorkerBillPaymentCheckQBEntrie.CancellationPending)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Uses its own counter, so the percentages start over: with 4 rows they
                        // are 25, 50, 75 and 100 again. Report failures are swallowed as in the
                        // first pass.
                        objBGWorkerBillPaymentCheckQBEntrie.ReportProgress(progress * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    {
                    }
                    progress++;
                }
            }
            #endregion
            // Entries were added in the order their first accepted row appeared in the table.
            return BillPaymentCheckQBCollectionEntries;
        }
        #endregion
    }

}
