/*
 * Converts the rows of a DataTable into a collection of credit-card bill payment entries. Each
 * mapped column is checked against a length, number or date rule, and a dialog asks the user what
 * to do with any value that fails. ImportBillPaymentCreditCardData walks the rows once to build
 * entries, reporting progress through the background worker of the open TransactionImporter form,
 * then walks them a second time only to report progress again. When the table has a RefNumber
 * column, rows sharing a RefNumber are folded into one entry: the first row sets the header fields
 * and each later row only adds an applied-transaction line. A No answer or a cancellation request
 * during the first pass makes the method return null instead of a partial collection.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DataProcessingBlocks;
using EDI.Constant;
using Streams;
using QuickBookEntities;
using TransactionImporter;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the bill payment import routine and a shared instance. The shared instance is created
    /// once and kept in a static field, so its isIgnoreAll value stays on the object between
    /// imports until the next import clears it.
    /// </summary>
    public class ImportBillPaymentCreditCardClass
    {
        /// <summary>
        /// The constructor sets nothing. Because it is public, code can also build separate
        /// instances, each with its own isIgnoreAll flag, alongside the shared one from
        /// GetInstance.
        /// </summary>
        public ImportBillPaymentCreditCardClass()
        {

        }

        /// <summary>
        /// Backing field for GetInstance. It stays null until the first call and then refers to the
        /// same object, because nothing in this class assigns it again.
        /// </summary>
        private static ImportBillPaymentCreditCardClass m_ImportBillPaymentCreditCardClass = null;


        /// <summary>
        /// When true, the length, number and date checks below accept the row's value as it stands
        /// instead of showing a dialog. The DiscountAccountRefFullName check is the exception and
        /// prompts regardless. An Abort answer sets the flag to true, and
        /// ImportBillPaymentCreditCardData clears it on entry, so one Abort lasts only for the rest
        /// of that import.
        /// </summary>
        public bool isIgnoreAll = false;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static ImportBillPaymentCreditCardClass GetInstance()
        {
            if (m_ImportBillPaymentCreditCardClass == null)
            {
                m_ImportBillPaymentCreditCardClass = new ImportBillPaymentCreditCardClass();

            }
            return m_ImportBillPaymentCreditCardClass;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="logDirectory"></param>
        /// <returns></returns>
        public BillPaymentCreditCardQBEntryCollection ImportBillPaymentCreditCardData(DataTable dt, ref string logDirectory)
        {

            // Reads each row's mapped columns into a BillPaymentCreditCardQBEntry, together with
            // its AppliedToTxnAdd line and that line's SetCredit item, and adds the entry to this
            // collection. Every read is guarded by dt.Columns.Contains, so columns missing from
            // the table leave the matching field unset. The method returns null, dropping all rows
            // gathered so far, when the user answers No to any prompt or when the worker has a
            // cancellation pending in the first pass. A table with no rows, or only blank rows,
            // yields an empty collection.
            BillPaymentCreditCardQBEntryCollection coll = new BillPaymentCreditCardQBEntryCollection();

            // Cleared at the start of every call, so an Abort answered during an earlier import
            // does not silence the prompts of this one.
            isIgnoreAll = false;

            // i drives the first pass's progress and status text and starts at 1, so the first row
            // reports "1 of N". count plays the same role for the second pass.
            int i = 1;
            int count = 1;

            // The worker is taken from the open form registered under the name
            // TransactionImporter, so that form must be open. Application.OpenForms returns null
            // for a name it does not find, and reading the worker field would then throw a
            // NullReferenceException.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            // First pass. Each row is skipped as blank, becomes a new entry, adds a line to an
            // existing entry, or ends the import, depending on its values and the user's answers.
            foreach (DataRow dr in dt.Rows)
            {
                // Cancellation is checked before each row. Once it is pending, the else branch
                // returns null and the entries already built are dropped.
                if (!bw.CancellationPending)
                {
                    // Each row waits 100 milliseconds before it is processed. For 100 rows the
                    // first pass alone therefore takes at least 10 seconds, and the second pass
                    // below adds as much again.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Percent done uses integer division and is reported before any row work.
                        // With 8 rows, the third row reports 3 * 100 / 8 = 37 and the last reports
                        // 100. Any exception from ReportProgress is caught and dropped, so a
                        // failure to report progress does not stop the import.
                        bw.ReportProgress(i * 100 / dt.Rows.Count);

                    }
                    catch (Exception ex)
                    {
                    }
                    // The status text reads like "3 of 8 records". i is advanced here, before the
                    // blank-row test, so skipped rows still count toward both the text and the
                    // percentage.
                    CommonUtilities.GetInstance().ValidateRowCount = i + " of " + dt.Rows.Count + " records";
                    i++;


                    try
                    {
                        // A row is treated as blank only when every column holds DBNull. isRowNull
                        // is forced back to false until the null count reaches the column count.
                        // With 3 columns all null, the count goes 1, 2, 3 and isRowNull stays true
                        // only after the third. If any column holds a value, even an empty string,
                        // the row is processed. A table with zero columns never sets isRowNull, so
                        // its rows are processed.
                        int nullFieldRow = 0;
                        bool isRowNull = false;
                        for (int c = 0; c < dt.Columns.Count; c++)
                        {
                            isRowNull = dr.IsNull(dt.Columns[c]);
                            if (isRowNull)
                            {
                                nullFieldRow++;
                                if (nullFieldRow != dt.Columns.Count)
                                {
                                    isRowNull = false;
                                }
                            }
                        }
                        // Blank rows are skipped without a prompt. Any exception raised by this
                        // test is swallowed by the empty catch, and the row is then processed as
                        // usual.
                        if (isRowNull && nullFieldRow == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch
                    {
                    }
                    // Both values are reset for each row. strDate stays empty unless the TxnDate
                    // column gives a usable value. parsedDate starts as the current time but is
                    // overwritten as soon as TxnDate text is parsed or a parse is attempted.
                    DateTime parsedDate = DateTime.Now;
                    string strDate = string.Empty;

                    // With a RefNumber column present, rows are grouped by their RefNumber text.
                    // Without it, every row becomes its own entry in the else branch further down.
                    if (dt.Columns.Contains("RefNumber"))
                    {
                        #region parent insert
                        BillPaymentCreditCardQBEntry BillPaymentCreditCardQBEntryAlreadyExist = new BillPaymentCreditCardQBEntry();
                        // Looks up an entry already added for this row's raw RefNumber text; the
                        // object created on the line above is replaced by the lookup result at
                        // once. A null result sends the row down the new-entry path. Any other
                        // result means the row only contributes an applied line to that entry.
                        BillPaymentCreditCardQBEntryAlreadyExist = coll.FindBillPaymentCreditCardQBEntry(dr["RefNumber"].ToString());
                        if (BillPaymentCreditCardQBEntryAlreadyExist == null)
                        {
                            // New-entry path. Header fields come from this row only, and the entry
                            // is added to coll only after every check below has passed or been
                            // answered. A Cancel anywhere in this path therefore leaves nothing of
                            // the row behind.
                            BillPaymentCreditCardQBEntry BillPaymentCreditCardQBEntryAddInColl = new BillPaymentCreditCardQBEntry();

                            #region validation

                            // A payee name longer than 209 characters needs an answer unless
                            // isIgnoreAll is set. A name of exactly 209 characters passes, because
                            // the test is strictly greater-than. An empty cell leaves
                            // PayeeEntityRef unset.
                            if (dt.Columns.Contains("PayeeEntityRefFullName") && dr["PayeeEntityRefFullName"].ToString() != string.Empty)
                            {
                                if (dr["PayeeEntityRefFullName"].ToString().Length > 209)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // The answer is matched by its enum name. Cancel skips
                                        // this row, No ends the whole import with null, Ignore
                                        // keeps the value shortened to the limit, and Abort keeps
                                        // the full value and sets isIgnoreAll. An answer with any
                                        // other name matches no branch, so the field is left unset
                                        // and the row carries on.
                                        DialogResult result = CommonUtilities.ShowMessage("This PayeeEntityRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            // continue moves straight to the next row. This entry
                                            // has not been added to coll yet, so the row is
                                            // dropped entirely.
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            // Returning null drops coll together with every row
                                            // already built, not just this one.
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {

                                            // Ignore keeps the first 209 characters, so a
                                            // 215-character name is rebuilt from its 209-character
                                            // prefix. The Substring call runs only when the
                                            // reference built first reports a non-null FullName.
                                            BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());
                                            if (BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName == null)
                                            {
                                                BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName = null;
                                            }
                                            else
                                            {
                                                BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString().Substring(0, 209));

                                            }
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            // Abort stores the name uncut and sets isIgnoreAll.
                                            // From then on in this import, the length and format
                                            // checks (other than the discount account check)
                                            // accept values without a dialog.
                                            isIgnoreAll = true;
                                            BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());
                                            if (BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName == null)
                                            {
                                                BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With isIgnoreAll already set, the oversized name is kept
                                        // at full length and no dialog is shown.
                                        BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());
                                        if (BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName == null)
                                        {
                                            BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName = null;
                                        }

                                    }
                                }
                                else
                                {
                                    // A name within the limit is stored as given.
                                    BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());
                                    if (BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName == null)
                                    {
                                        BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName = null;
                                    }
                                }
                            }
                            // Accounts payable account names have a 159-character limit and follow
                            // the same answer rules as the payee name.
                            if (dt.Columns.Contains("APAccountRefFullName") && dr["APAccountRefFullName"].ToString() != string.Empty)
                            {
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

                                            BillPaymentCreditCardQBEntryAddInColl.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());
                                            if (BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName == null)
                                            {
                                                BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName = null;
                                            }
                                            else
                                            {
                                                // Ignore cuts the account name to its first 159
                                                // characters, so a 170-character name loses its last
                                                // 11.
                                                BillPaymentCreditCardQBEntryAddInColl.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString().Substring(0, 159));

                                            }
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BillPaymentCreditCardQBEntryAddInColl.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());
                                            if (BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName == null)
                                            {
                                                BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        BillPaymentCreditCardQBEntryAddInColl.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());
                                        if (BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName == null)
                                        {
                                            BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName = null;
                                        }

                                    }
                                }
                                else
                                {
                                    BillPaymentCreditCardQBEntryAddInColl.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());
                                    if (BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName == null)
                                    {
                                        BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName = null;
                                    }
                                }
                            }
                            // TxnDate becomes yyyy-MM-dd text when it parses. Otherwise the user's
                            // answer decides whether the raw text is sent as it is.
                            if (dt.Columns.Contains("TxnDate"))
                            {
                                // The literal text <None> and an empty cell both mean no date.
                                // TxnDate stays unset and strDate stays empty, so BillDate below
                                // is not set either.
                                if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                                {
                                    #region validation

                                    strDate = dr["TxnDate"].ToString();


                                    // The first attempt is DateTime.TryParse with the current
                                    // culture. On failure TryParse leaves parsedDate at
                                    // DateTime.MinValue, which replaces the current-time default.
                                    if (!DateTime.TryParse(strDate, out parsedDate))
                                    {
                                        {
                                            {
                                                DateTime resultDate = new DateTime();
                                                bool success = false;


                                                try
                                                {
                                                    // The second attempt is a strict day/month/year
                                                    // pattern with slashes and a four-digit year under
                                                    // the invariant culture. It accepts day-first dates
                                                    // that a month-first culture rejects, such as one
                                                    // whose day is 25. ParseExact throws on a mismatch,
                                                    // and the catch turns that into success being false.
                                                    resultDate = DateTime.ParseExact(strDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                                    success = true;
                                                }
                                                catch
                                                {
                                                    success = false;
                                                }

                                                // Neither format matched, so the prompt decides
                                                // whether the unparsed text is sent as TxnDate.
                                                if (!success)
                                                {
                                                    if (!isIgnoreAll)
                                                    {
                                                        DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + strDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                                            // Ignore stores the original text unchanged in
                                                            // TxnDate. parsedDate keeps the MinValue left by
                                                            // TryParse, and that value later becomes BillDate.
                                                            BillPaymentCreditCardQBEntryAddInColl.TxnDate = strDate;
                                                        }
                                                        else if (System.Convert.ToString(result) == "Abort")
                                                        {
                                                            isIgnoreAll = true;
                                                            BillPaymentCreditCardQBEntryAddInColl.TxnDate = strDate;
                                                        }

                                                    }
                                                    else
                                                    {
                                                        // With isIgnoreAll set, an unparseable date is
                                                        // passed through as raw text without a dialog.
                                                        BillPaymentCreditCardQBEntryAddInColl.TxnDate = strDate;
                                                    }
                                                }
                                                else
                                                {
                                                    // The day-first parse succeeded, so BillDate
                                                    // (through parsedDate) and TxnDate both use that
                                                    // reading. TxnDate is written as year, month and day
                                                    // joined by dashes.
                                                    parsedDate = resultDate;
                                                    BillPaymentCreditCardQBEntryAddInColl.TxnDate = resultDate.ToString("yyyy-MM-dd");
                                                }


                                            }
                                        }
                                    }
                                    else
                                    {
                                        // TryParse accepted the text, so it is parsed again with
                                        // the same current culture and reformatted as yyyy-MM-dd.
                                        // This drops any time of day the cell held.
                                        parsedDate = Convert.ToDateTime(strDate);
                                        BillPaymentCreditCardQBEntryAddInColl.TxnDate =  DateTime.Parse(strDate).ToString("yyyy-MM-dd");

                                    }

                                    #endregion
                                }
                            }

                            if (dt.Columns.Contains("RefNumber"))
                            {
                                // BillDate is set whenever TxnDate supplied text, even text that
                                // failed both parses, in which case it is DateTime.MinValue. When
                                // there was no date, BillDate is left unset rather than taking the
                                // current-time default.
                                if (strDate != string.Empty)
                                {
                                    BillPaymentCreditCardQBEntryAddInColl.BillDate = parsedDate;

                                }
                                if (dr["RefNumber"].ToString() != string.Empty)
                                {
                                    // A RefNumber longer than 11 characters needs an answer unless
                                    // isIgnoreAll is set. Ignore keeps the first 11 characters of
                                    // a 14-character value.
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
                                                BillPaymentCreditCardQBEntryAddInColl.RefNumber = dr["RefNumber"].ToString().Substring(0, 11);
                                            }
                                            else if (System.Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                // Abort keeps every character of the RefNumber,
                                                // unlike Ignore, and sets isIgnoreAll for the rest
                                                // of the import.
                                                BillPaymentCreditCardQBEntryAddInColl.RefNumber = dr["RefNumber"].ToString();
                                            }

                                        }
                                        else
                                        {
                                            BillPaymentCreditCardQBEntryAddInColl.RefNumber = dr["RefNumber"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        BillPaymentCreditCardQBEntryAddInColl.RefNumber = dr["RefNumber"].ToString();
                                    }
                                }
                            }
                            // Credit card account names share the 159-character limit and the same
                            // answer rules as the accounts payable account.
                            if (dt.Columns.Contains("CreditCardAccountRefFullName") && dr["CreditCardAccountRefFullName"].ToString() != string.Empty)
                            {
                                if (dr["CreditCardAccountRefFullName"].ToString().Length > 159)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This CreditCardAccountRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                            BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef = new QuickBookEntities.CreditCardAccountRef(dr["CreditCardAccountRefFullName"].ToString());
                                            if (BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName == null)
                                            {
                                                BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName = null;
                                            }
                                            else
                                            {
                                                // Ignore keeps the first 159 characters of the
                                                // credit card account name.
                                                BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef = new QuickBookEntities.CreditCardAccountRef(dr["CreditCardAccountRefFullName"].ToString().Substring(0, 159));

                                            }
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef = new QuickBookEntities.CreditCardAccountRef(dr["CreditCardAccountRefFullName"].ToString());
                                            if (BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName == null)
                                            {
                                                BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef = new QuickBookEntities.CreditCardAccountRef(dr["CreditCardAccountRefFullName"].ToString());
                                        if (BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName == null)
                                        {
                                            BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName = null;
                                        }

                                    }
                                }
                                else
                                {
                                    BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef = new QuickBookEntities.CreditCardAccountRef(dr["CreditCardAccountRefFullName"].ToString());
                                    if (BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName == null)
                                    {
                                        BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName = null;
                                    }
                                }
                            }
                            // A memo may be up to 4000 characters long. The dialog for a longer
                            // memo quotes the whole memo text.
                            if (dt.Columns.Contains("Memo") && dr["Memo"].ToString() != string.Empty)
                            {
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

                                            // Ignore keeps the first 4000 characters, so a
                                            // 4100-character memo loses its final 100.
                                            string _Memo = dr["Memo"].ToString().Substring(0, 4000);
                                            BillPaymentCreditCardQBEntryAddInColl.Memo = _Memo;
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string _Memo = dr["Memo"].ToString();
                                            BillPaymentCreditCardQBEntryAddInColl.Memo = _Memo;
                                        }
                                    }
                                    else
                                    {
                                        string _Memo = dr["Memo"].ToString();
                                        BillPaymentCreditCardQBEntryAddInColl.Memo = _Memo;
                                    }
                                }
                                else
                                {
                                    string _Memo = dr["Memo"].ToString();
                                    BillPaymentCreditCardQBEntryAddInColl.Memo = _Memo;
                                }
                            }
                            // ExchangeRate must parse as a decimal in the current culture. A valid
                            // value is rounded to six places; an invalid one is kept only if the
                            // user lets it through.
                            if (dt.Columns.Contains("ExchangeRate") && dr["ExchangeRate"].ToString() != string.Empty)
                            {
                                decimal result1;
                                if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out result1))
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

                                            // Ignore keeps the unparsed text as the exchange rate.
                                            BillPaymentCreditCardQBEntryAddInColl.ExchangeRate = dr["ExchangeRate"].ToString();
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BillPaymentCreditCardQBEntryAddInColl.ExchangeRate = dr["ExchangeRate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        BillPaymentCreditCardQBEntryAddInColl.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                }
                                else
                                {
                                    // Math.Round on a decimal rounds halves to the even digit, so
                                    // 1.23456789 becomes 1.234568 and 0.0000125 becomes 0.000012.
                                    // The result is written with the current culture's decimal
                                    // separator.
                                    BillPaymentCreditCardQBEntryAddInColl.ExchangeRate = Math.Round(Convert.ToDecimal(dr["ExchangeRate"].ToString()), 6).ToString();
                                }
                            }

                            #endregion
                            // Each row supplies at most one credit item. It is attached below only
                            // if this row's applied line is attached too.
                            SetCredit SetCreditAddInAppliedTxn = new SetCredit();
                            // CreditTxnID is copied without any length or format check.
                            if (dt.Columns.Contains("CreditTxnID") && dr["CreditTxnID"].ToString() != string.Empty)
                            {
                                SetCreditAddInAppliedTxn.CreditTxnID = dr["CreditTxnID"].ToString();
                                if (SetCreditAddInAppliedTxn.CreditTxnID == null)
                                {
                                    SetCreditAddInAppliedTxn.CreditTxnID = null;
                                }
                            }
                            // AppliedAmount must parse as a decimal. A valid value is stored as
                            // positive text zero-padded to at least six integer digits with
                            // exactly two decimals. An invalid value is stored as raw text, and
                            // only after the user allows it.
                            if (dt.Columns.Contains("AppliedAmount") && dr["AppliedAmount"].ToString() != string.Empty)
                            {
                                #region validation

                                decimal resultperVehicleValue;
                                if (!decimal.TryParse(dr["AppliedAmount"].ToString(), out resultperVehicleValue))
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
                                            string _AppliedAmount = dr["AppliedAmount"].ToString();
                                            SetCreditAddInAppliedTxn.AppliedAmount = _AppliedAmount;

                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string _AppliedAmount = dr["AppliedAmount"].ToString();
                                            SetCreditAddInAppliedTxn.AppliedAmount = _AppliedAmount;
                                        }
                                    }
                                    else
                                    {
                                        string _AppliedAmount = dr["AppliedAmount"].ToString();
                                        SetCreditAddInAppliedTxn.AppliedAmount = _AppliedAmount;
                                    }
                                }
                                else
                                {
                                    // The sign is dropped and the text padded: -12.5 becomes
                                    // 000012.50 and 0 becomes 000000.00. 1234567.891 becomes
                                    // 1234567.89, because the pattern sets only a minimum of six
                                    // integer digits. The value passes through double, and the
                                    // separator follows the current culture.
                                    SetCreditAddInAppliedTxn.AppliedAmount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["AppliedAmount"].ToString())));
                                }
                                #endregion
                            }
                            // The applied-to line collects this row's bill reference and amounts.
                            // ApplyToBillRef is copied into TxnID as it stands, with no check.
                            AppliedToTxnAdd AppliedToTxnAddInColl = new AppliedToTxnAdd();
                            if (dt.Columns.Contains("ApplyToBillRef") && dr["ApplyToBillRef"].ToString() != string.Empty)
                            {

                                AppliedToTxnAddInColl.TxnID = dr["ApplyToBillRef"].ToString();
                                if (AppliedToTxnAddInColl.TxnID == null)
                                {
                                    AppliedToTxnAddInColl.TxnID = null;
                                }

                            }
                            // PaymentAmount follows the same number rule and formatting as
                            // AppliedAmount.
                            if (dt.Columns.Contains("PaymentAmount") && dr["PaymentAmount"].ToString() != string.Empty)
                            {
                                #region validation

                                decimal resultperVehicleValue;
                                if (!decimal.TryParse(dr["PaymentAmount"].ToString(), out resultperVehicleValue))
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
                                            string _PaymentAmount = dr["PaymentAmount"].ToString();
                                            AppliedToTxnAddInColl.PaymentAmount = _PaymentAmount;

                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string _PaymentAmount = dr["PaymentAmount"].ToString();
                                            AppliedToTxnAddInColl.PaymentAmount = _PaymentAmount;
                                        }
                                    }
                                    else
                                    {
                                        string _PaymentAmount = dr["PaymentAmount"].ToString();
                                        AppliedToTxnAddInColl.PaymentAmount = _PaymentAmount;
                                    }
                                }
                                else
                                {
                                    // A payment of 250 becomes 000250.00, and a negative payment
                                    // of -250 gives the same text.
                                    AppliedToTxnAddInColl.PaymentAmount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["PaymentAmount"].ToString())));
                                }
                                #endregion
                            }
                            // DiscountAmount is checked and formatted the same way as the other
                            // amounts.
                            if (dt.Columns.Contains("DiscountAmount") && dr["DiscountAmount"].ToString() != string.Empty)
                            {
                                #region validation

                                decimal resultperVehicleValue;
                                if (!decimal.TryParse(dr["DiscountAmount"].ToString(), out resultperVehicleValue))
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
                                            string _DiscountAmount = dr["DiscountAmount"].ToString();
                                            AppliedToTxnAddInColl.DiscountAmount = _DiscountAmount;

                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string _DiscountAmount = dr["DiscountAmount"].ToString();
                                            AppliedToTxnAddInColl.DiscountAmount = _DiscountAmount;
                                        }
                                    }
                                    else
                                    {
                                        string _DiscountAmount = dr["DiscountAmount"].ToString();
                                        AppliedToTxnAddInColl.DiscountAmount = _DiscountAmount;
                                    }
                                }
                                else
                                {
                                    // A discount of 3.456 becomes 000003.46 after two-place
                                    // formatting.
                                    AppliedToTxnAddInColl.DiscountAmount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["DiscountAmount"].ToString())));
                                }
                                #endregion
                            }

                            // No isIgnoreAll test surrounds this dialog, so the discount account
                            // name prompts even after an Abort. The limit is 159 characters, as
                            // for the other accounts.
                            if (dt.Columns.Contains("DiscountAccountRefFullName") && dr["DiscountAccountRefFullName"].ToString() != string.Empty)
                            {
                                if (dr["DiscountAccountRefFullName"].ToString().Length > 159)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This DiscountAccountRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(result) == "Cancel")
                                    {
                                        // Cancel drops the row, because the entry under
                                        // construction has not reached coll yet.
                                        continue;
                                    }
                                    else if (System.Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(result) == "Ignore")
                                    {
                                        AppliedToTxnAddInColl.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                        if (AppliedToTxnAddInColl.DiscountAccountRef.FullName == null)
                                        {
                                            AppliedToTxnAddInColl.DiscountAccountRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore shortens the discount account name to 159
                                            // characters.
                                            AppliedToTxnAddInColl.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString().Substring(0, 159));

                                        }
                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        // Abort sets isIgnoreAll and keeps the full name, but the
                                        // next oversized discount account name still raises this
                                        // dialog.
                                        isIgnoreAll = true;
                                        AppliedToTxnAddInColl.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                        if (AppliedToTxnAddInColl.DiscountAccountRef.FullName == null)
                                        {
                                            AppliedToTxnAddInColl.DiscountAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    AppliedToTxnAddInColl.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                    if (AppliedToTxnAddInColl.DiscountAccountRef.FullName == null)
                                    {
                                        AppliedToTxnAddInColl.DiscountAccountRef.FullName = null;
                                    }

                                }
                            }

                            // The applied line is kept only if at least one of its four fields was
                            // set. A row that supplies only CreditTxnID or AppliedAmount therefore
                            // adds no credit, because the credit item can travel only inside an
                            // applied line.
                            if (AppliedToTxnAddInColl.TxnID != null || AppliedToTxnAddInColl.PaymentAmount != null || AppliedToTxnAddInColl.DiscountAmount != null || AppliedToTxnAddInColl.DiscountAccountRef != null)
                            {
                                // The credit item is added only when it has an ID or an amount, so
                                // an empty credit item is never attached.
                                if (SetCreditAddInAppliedTxn.CreditTxnID != null || SetCreditAddInAppliedTxn.AppliedAmount != null)
                                {
                                    AppliedToTxnAddInColl.SetCredit.Add(SetCreditAddInAppliedTxn);
                                }
                                BillPaymentCreditCardQBEntryAddInColl.AppliedToTxnAdd.Add(AppliedToTxnAddInColl);
                            }

                            // The entry joins coll only at this point, after all prompts for the
                            // row. From now on, later rows with the same RefNumber can find it
                            // through the lookup.
                            coll.Add(BillPaymentCreditCardQBEntryAddInColl);
                        }
                        else
                        {
                            // Existing-entry path. This row's header columns (payee, accounts,
                            // date, memo and exchange rate) are not read at all. Only its credit
                            // and applied-to columns are read, and they become one more line on
                            // the entry found above.
                            SetCredit SetCreditAddInAppliedTxn = new SetCredit();
                            if (dt.Columns.Contains("CreditTxnID") && dr["CreditTxnID"].ToString() != string.Empty)
                            {
                                SetCreditAddInAppliedTxn.CreditTxnID = dr["CreditTxnID"].ToString();
                                if (SetCreditAddInAppliedTxn.CreditTxnID == null)
                                {
                                    SetCreditAddInAppliedTxn.CreditTxnID = null;
                                }
                            }
                            if (dt.Columns.Contains("AppliedAmount") && dr["AppliedAmount"].ToString() != string.Empty)
                            {
                                #region validation

                                decimal resultperVehicleValue;
                                if (!decimal.TryParse(dr["AppliedAmount"].ToString(), out resultperVehicleValue))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // A Cancel here drops only this row's line. The entry and
                                        // the lines added by earlier rows stay in coll.
                                        DialogResult result = CommonUtilities.ShowMessage("This AppliedAmount ( " + dr["AppliedAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            // No still discards the whole import, including the
                                            // entry this row would have extended.
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            string _AppliedAmount = dr["AppliedAmount"].ToString();
                                            SetCreditAddInAppliedTxn.AppliedAmount = _AppliedAmount;

                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string _AppliedAmount = dr["AppliedAmount"].ToString();
                                            SetCreditAddInAppliedTxn.AppliedAmount = _AppliedAmount;
                                        }
                                    }
                                    else
                                    {
                                        string _AppliedAmount = dr["AppliedAmount"].ToString();
                                        SetCreditAddInAppliedTxn.AppliedAmount = _AppliedAmount;
                                    }
                                }
                                else
                                {
                                    // Formatting matches the new-entry path, so 7.5 becomes
                                    // 000007.50.
                                    SetCreditAddInAppliedTxn.AppliedAmount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["AppliedAmount"].ToString())));
                                }
                                #endregion
                            }
                            // A fresh applied-to line for this row. It is appended to the existing
                            // entry only if the checks below leave at least one of its fields set.
                            AppliedToTxnAdd AppliedToTxnAddInColl = new AppliedToTxnAdd();
                            if (dt.Columns.Contains("ApplyToBillRef") && dr["ApplyToBillRef"].ToString() != string.Empty)
                            {

                                AppliedToTxnAddInColl.TxnID = dr["ApplyToBillRef"].ToString();
                                if (AppliedToTxnAddInColl.TxnID == null)
                                {
                                    AppliedToTxnAddInColl.TxnID = null;
                                }

                            }
                            // A PaymentAmount on a later row adds a separate payment line; it is
                            // not added to the first row's amount.
                            if (dt.Columns.Contains("PaymentAmount") && dr["PaymentAmount"].ToString() != string.Empty)
                            {
                                #region validation

                                decimal resultperVehicleValue;
                                if (!decimal.TryParse(dr["PaymentAmount"].ToString(), out resultperVehicleValue))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PaymentAmount ( " + dr["PaymentAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(result) == "Cancel")
                                        {
                                            // continue abandons only this line, and the grouped
                                            // entry keeps what earlier rows gave it.
                                            continue;
                                        }
                                        else if (System.Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(result) == "Ignore")
                                        {
                                            string _PaymentAmount = dr["PaymentAmount"].ToString();
                                            AppliedToTxnAddInColl.PaymentAmount = _PaymentAmount;

                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string _PaymentAmount = dr["PaymentAmount"].ToString();
                                            AppliedToTxnAddInColl.PaymentAmount = _PaymentAmount;
                                        }
                                    }
                                    else
                                    {
                                        string _PaymentAmount = dr["PaymentAmount"].ToString();
                                        AppliedToTxnAddInColl.PaymentAmount = _PaymentAmount;
                                    }
                                }
                                else
                                {
                                    // -99.999 becomes 000100.00: the sign is dropped and the value
                                    // rounded to two places.
                                    AppliedToTxnAddInColl.PaymentAmount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["PaymentAmount"].ToString())));
                                }
                                #endregion
                            }
                            if (dt.Columns.Contains("DiscountAmount") && dr["DiscountAmount"].ToString() != string.Empty)
                            {
                                #region validation

                                decimal resultperVehicleValue;
                                if (!decimal.TryParse(dr["DiscountAmount"].ToString(), out resultperVehicleValue))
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
                                            string _DiscountAmount = dr["DiscountAmount"].ToString();
                                            AppliedToTxnAddInColl.DiscountAmount = _DiscountAmount;

                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string _DiscountAmount = dr["DiscountAmount"].ToString();
                                            AppliedToTxnAddInColl.DiscountAmount = _DiscountAmount;
                                        }
                                    }
                                    else
                                    {
                                        string _DiscountAmount = dr["DiscountAmount"].ToString();
                                        AppliedToTxnAddInColl.DiscountAmount = _DiscountAmount;
                                    }
                                }
                                else
                                {
                                    // A discount of -0.1 is stored as 000000.10.
                                    AppliedToTxnAddInColl.DiscountAmount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["DiscountAmount"].ToString())));
                                }
                                #endregion
                            }
                            // As on the new-entry path, the discount account prompt here does not
                            // consult isIgnoreAll.
                            if (dt.Columns.Contains("DiscountAccountRefFullName") && dr["DiscountAccountRefFullName"].ToString() != string.Empty)
                            {
                                if (dr["DiscountAccountRefFullName"].ToString().Length > 159)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This DiscountAccountRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(result) == "Cancel")
                                    {
                                        // continue abandons only this line, and the existing entry
                                        // keeps its earlier lines.
                                        continue;
                                    }
                                    else if (System.Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(result) == "Ignore")
                                    {
                                        AppliedToTxnAddInColl.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                        if (AppliedToTxnAddInColl.DiscountAccountRef.FullName == null)
                                        {
                                            AppliedToTxnAddInColl.DiscountAccountRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore keeps the first 159 characters of the
                                            // discount account name on this added line.
                                            AppliedToTxnAddInColl.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString().Substring(0, 159));

                                        }
                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        AppliedToTxnAddInColl.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                        if (AppliedToTxnAddInColl.DiscountAccountRef.FullName == null)
                                        {
                                            AppliedToTxnAddInColl.DiscountAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    AppliedToTxnAddInColl.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                    if (AppliedToTxnAddInColl.DiscountAccountRef.FullName == null)
                                    {
                                        AppliedToTxnAddInColl.DiscountAccountRef.FullName = null;
                                    }

                                }
                            }

                            // The same attach rule as for a new entry applies, so an empty applied
                            // line adds nothing to the existing entry.
                            if (AppliedToTxnAddInColl.TxnID != null || AppliedToTxnAddInColl.PaymentAmount != null || AppliedToTxnAddInColl.DiscountAmount != null || AppliedToTxnAddInColl.DiscountAccountRef != null)
                            {
                                if (SetCreditAddInAppliedTxn.CreditTxnID != null || SetCreditAddInAppliedTxn.AppliedAmount != null)
                                {
                                    AppliedToTxnAddInColl.SetCredit.Add(SetCreditAddInAppliedTxn);
                                }
                                // The line is appended to the entry found by RefNumber. One entry
                                // thus collects one line per row sharing that RefNumber, in table
                                // order.
                                BillPaymentCreditCardQBEntryAlreadyExist.AppliedToTxnAdd.Add(AppliedToTxnAddInColl);
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        // Without a RefNumber column there is no grouping. Each non-blank row that
                        // survives the prompts becomes its own entry with at most one applied
                        // line.
                        BillPaymentCreditCardQBEntry BillPaymentCreditCardQBEntryAddInColl = new BillPaymentCreditCardQBEntry();

                        #region validation
                        // The payee check repeats the grouped path's rule: names over 209
                        // characters prompt unless isIgnoreAll is set.
                        if (dt.Columns.Contains("PayeeEntityRefFullName") && dr["PayeeEntityRefFullName"].ToString() != string.Empty)
                        {
                            if (dr["PayeeEntityRefFullName"].ToString().Length > 209)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PayeeEntityRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(result) == "Cancel")
                                    {
                                        // continue here drops this row only; earlier rows already
                                        // in coll stay.
                                        continue;
                                    }
                                    else if (System.Convert.ToString(result) == "No")
                                    {
                                        // No ends the import, and the entries built from earlier
                                        // rows are lost with the collection.
                                        return null;
                                    }
                                    else if (System.Convert.ToString(result) == "Ignore")
                                    {

                                        BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());
                                        if (BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName == null)
                                        {
                                            BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore keeps the first 209 characters of the payee
                                            // name.
                                            BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString().Substring(0, 209));

                                        }
                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());
                                        if (BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName == null)
                                        {
                                            BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());
                                    if (BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName == null)
                                    {
                                        BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName = null;
                                    }

                                }
                            }
                            else
                            {
                                BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef = new PayeeEntityRef(dr["PayeeEntityRefFullName"].ToString());
                                if (BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName == null)
                                {
                                    BillPaymentCreditCardQBEntryAddInColl.PayeeEntityRef.FullName = null;
                                }
                            }
                        }
                        // The accounts payable account check uses the 159-character limit, with
                        // the same answers as above.
                        if (dt.Columns.Contains("APAccountRefFullName") && dr["APAccountRefFullName"].ToString() != string.Empty)
                        {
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

                                        BillPaymentCreditCardQBEntryAddInColl.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());
                                        if (BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName == null)
                                        {
                                            BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore shortens the accounts payable account name to
                                            // 159 characters.
                                            BillPaymentCreditCardQBEntryAddInColl.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString().Substring(0, 159));

                                        }
                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BillPaymentCreditCardQBEntryAddInColl.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());
                                        if (BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName == null)
                                        {
                                            BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    BillPaymentCreditCardQBEntryAddInColl.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());
                                    if (BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName == null)
                                    {
                                        BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName = null;
                                    }

                                }
                            }
                            else
                            {
                                BillPaymentCreditCardQBEntryAddInColl.APAccountRef = new QuickBookEntities.APAccountRef(dr["APAccountRefFullName"].ToString());
                                if (BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName == null)
                                {
                                    BillPaymentCreditCardQBEntryAddInColl.APAccountRef.FullName = null;
                                }
                            }
                        }
                        // Date handling matches the grouped path: a current-culture parse, then
                        // the day-first fallback, then a prompt.
                        if (dt.Columns.Contains("TxnDate"))
                        {
                            if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                            {
                                #region validation

                                strDate = dr["TxnDate"].ToString();


                                // On failure TryParse sets parsedDate to DateTime.MinValue before
                                // the fallback is tried.
                                if (!DateTime.TryParse(strDate, out parsedDate))
                                {
                                    {
                                        {
                                            DateTime resultDate = new DateTime();
                                            bool success = false;


                                            try
                                            {
                                                // When this day-first parse succeeds, TxnDate is
                                                // rewritten in year-month-day order, swapping the
                                                // leading day and month.
                                                resultDate = DateTime.ParseExact(strDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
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
                                                    // The dialog shows the rejected text so the user can
                                                    // judge it before choosing.
                                                    DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + strDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                    if (System.Convert.ToString(result) == "Cancel")
                                                    {
                                                        continue;
                                                    }
                                                    else if (System.Convert.ToString(result) == "No")
                                                    {


                                                        // No here ends the import; rows already added are
                                                        // lost with the collection.
                                                        return null;
                                                    }
                                                    else if (System.Convert.ToString(result) == "Ignore")
                                                    {
                                                        // Ignore passes the unparsed text through as
                                                        // TxnDate.
                                                        BillPaymentCreditCardQBEntryAddInColl.TxnDate = strDate;
                                                    }
                                                    else if (System.Convert.ToString(result) == "Abort")
                                                    {
                                                        isIgnoreAll = true;
                                                        BillPaymentCreditCardQBEntryAddInColl.TxnDate = strDate;
                                                    }

                                                }
                                                else
                                                {
                                                    // With isIgnoreAll set, the raw date text is kept
                                                    // without a dialog.
                                                    BillPaymentCreditCardQBEntryAddInColl.TxnDate = strDate;
                                                }
                                            }
                                            else
                                            {
                                                parsedDate = resultDate;
                                                BillPaymentCreditCardQBEntryAddInColl.TxnDate = resultDate.ToString("yyyy-MM-dd");
                                            }


                                        }
                                    }
                                }
                                else
                                {
                                    parsedDate = Convert.ToDateTime(strDate);
                                    // Reformatting to yyyy-MM-dd here also drops any time-of-day
                                    // part the cell held.
                                    BillPaymentCreditCardQBEntryAddInColl.TxnDate = DateTime.Parse(strDate).ToString("yyyy-MM-dd");

                                }

                                #endregion
                            }
                        }

                        if (dt.Columns.Contains("RefNumber"))
                        {
                            if (strDate != string.Empty)
                            {
                                BillPaymentCreditCardQBEntryAddInColl.BillDate = parsedDate;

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
                                            BillPaymentCreditCardQBEntryAddInColl.RefNumber = dr["RefNumber"].ToString().Substring(0, 11);
                                        }
                                        else if (System.Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BillPaymentCreditCardQBEntryAddInColl.RefNumber = dr["RefNumber"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        BillPaymentCreditCardQBEntryAddInColl.RefNumber = dr["RefNumber"].ToString();

                                    }
                                }
                                else
                                {
                                    BillPaymentCreditCardQBEntryAddInColl.RefNumber = dr["RefNumber"].ToString();
                                }
                            }
                        }
                        // The credit card account check uses the 159-character limit, with the
                        // same answers as above.
                        if (dt.Columns.Contains("CreditCardAccountRefFullName") && dr["CreditCardAccountRefFullName"].ToString() != string.Empty)
                        {
                            if (dr["CreditCardAccountRefFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This CreditCardAccountRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                        BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef = new QuickBookEntities.CreditCardAccountRef(dr["CreditCardAccountRefFullName"].ToString());
                                        if (BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName == null)
                                        {
                                            BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore keeps the first 159 characters of the credit
                                            // card account name.
                                            BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef = new QuickBookEntities.CreditCardAccountRef(dr["CreditCardAccountRefFullName"].ToString().Substring(0, 159));

                                        }
                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef = new QuickBookEntities.CreditCardAccountRef(dr["CreditCardAccountRefFullName"].ToString());
                                        if (BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName == null)
                                        {
                                            BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef = new QuickBookEntities.CreditCardAccountRef(dr["CreditCardAccountRefFullName"].ToString());
                                    if (BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName == null)
                                    {
                                        BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName = null;
                                    }

                                }
                            }
                            else
                            {
                                BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef = new QuickBookEntities.CreditCardAccountRef(dr["CreditCardAccountRefFullName"].ToString());
                                if (BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName == null)
                                {
                                    BillPaymentCreditCardQBEntryAddInColl.CreditCardAccountRef.FullName = null;
                                }
                            }
                        }
                        // The memo check allows 4000 characters, and Ignore keeps the first 4000.
                        if (dt.Columns.Contains("Memo") && dr["Memo"].ToString() != string.Empty)
                        {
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

                                        // The memo is cut to 4000 characters; text beyond that is
                                        // lost.
                                        string _Memo = dr["Memo"].ToString().Substring(0, 4000);
                                        BillPaymentCreditCardQBEntryAddInColl.Memo = _Memo;
                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string _Memo = dr["Memo"].ToString();
                                        BillPaymentCreditCardQBEntryAddInColl.Memo = _Memo;
                                    }
                                }
                                else
                                {
                                    string _Memo = dr["Memo"].ToString();
                                    BillPaymentCreditCardQBEntryAddInColl.Memo = _Memo;
                                }
                            }
                            else
                            {
                                string _Memo = dr["Memo"].ToString();
                                BillPaymentCreditCardQBEntryAddInColl.Memo = _Memo;
                            }
                        }
                        // The exchange rate uses the same decimal parse and six-place rounding as
                        // on the grouped path.
                        if (dt.Columns.Contains("ExchangeRate") && dr["ExchangeRate"].ToString() != string.Empty)
                        {
                            decimal result1;
                            if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out result1))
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

                                        BillPaymentCreditCardQBEntryAddInColl.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BillPaymentCreditCardQBEntryAddInColl.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                }
                                else
                                {
                                    BillPaymentCreditCardQBEntryAddInColl.ExchangeRate = dr["ExchangeRate"].ToString();
                                }
                            }
                            else
                            {
                                // A rate of 83.1234567 is stored as 83.123457.
                                BillPaymentCreditCardQBEntryAddInColl.ExchangeRate = Math.Round(Convert.ToDecimal(dr["ExchangeRate"].ToString()), 6).ToString();
                            }
                        }

                        #endregion
                        // Credit and applied-to columns are read once per row here, so each entry
                        // gets at most one applied line.
                        SetCredit SetCreditAddInAppliedTxn = new SetCredit();
                        if (dt.Columns.Contains("CreditTxnID") && dr["CreditTxnID"].ToString() != string.Empty)
                        {
                            SetCreditAddInAppliedTxn.CreditTxnID = dr["CreditTxnID"].ToString();
                            if (SetCreditAddInAppliedTxn.CreditTxnID == null)
                            {
                                SetCreditAddInAppliedTxn.CreditTxnID = null;
                            }
                        }
                        if (dt.Columns.Contains("AppliedAmount") && dr["AppliedAmount"].ToString() != string.Empty)
                        {
                            #region validation

                            decimal resultperVehicleValue;
                            if (!decimal.TryParse(dr["AppliedAmount"].ToString(), out resultperVehicleValue))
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
                                        string _AppliedAmount = dr["AppliedAmount"].ToString();
                                        SetCreditAddInAppliedTxn.AppliedAmount = _AppliedAmount;

                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string _AppliedAmount = dr["AppliedAmount"].ToString();
                                        SetCreditAddInAppliedTxn.AppliedAmount = _AppliedAmount;
                                    }
                                }
                                else
                                {
                                    string _AppliedAmount = dr["AppliedAmount"].ToString();
                                    SetCreditAddInAppliedTxn.AppliedAmount = _AppliedAmount;
                                }
                            }
                            else
                            {
                                // An applied amount of 1000 is stored as 001000.00.
                                SetCreditAddInAppliedTxn.AppliedAmount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["AppliedAmount"].ToString())));
                            }
                            #endregion
                        }
                        // ApplyToBillRef becomes the line's TxnID unchanged.
                        AppliedToTxnAdd AppliedToTxnAddInColl = new AppliedToTxnAdd();
                        if (dt.Columns.Contains("ApplyToBillRef") && dr["ApplyToBillRef"].ToString() != string.Empty)
                        {

                            AppliedToTxnAddInColl.TxnID = dr["ApplyToBillRef"].ToString();
                            if (AppliedToTxnAddInColl.TxnID == null)
                            {
                                AppliedToTxnAddInColl.TxnID = null;
                            }

                        }
                        if (dt.Columns.Contains("PaymentAmount") && dr["PaymentAmount"].ToString() != string.Empty)
                        {
                            #region validation

                            decimal resultperVehicleValue;
                            if (!decimal.TryParse(dr["PaymentAmount"].ToString(), out resultperVehicleValue))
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
                                        string _PaymentAmount = dr["PaymentAmount"].ToString();
                                        AppliedToTxnAddInColl.PaymentAmount = _PaymentAmount;

                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string _PaymentAmount = dr["PaymentAmount"].ToString();
                                        AppliedToTxnAddInColl.PaymentAmount = _PaymentAmount;
                                    }
                                }
                                else
                                {
                                    string _PaymentAmount = dr["PaymentAmount"].ToString();
                                    AppliedToTxnAddInColl.PaymentAmount = _PaymentAmount;
                                }
                            }
                            else
                            {
                                // A payment of 0.5 becomes 000000.50.
                                AppliedToTxnAddInColl.PaymentAmount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["PaymentAmount"].ToString())));
                            }
                            #endregion
                        }
                        if (dt.Columns.Contains("DiscountAmount") && dr["DiscountAmount"].ToString() != string.Empty)
                        {
                            #region validation

                            decimal resultperVehicleValue;
                            if (!decimal.TryParse(dr["DiscountAmount"].ToString(), out resultperVehicleValue))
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
                                        string _DiscountAmount = dr["DiscountAmount"].ToString();
                                        AppliedToTxnAddInColl.DiscountAmount = _DiscountAmount;

                                    }
                                    else if (System.Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string _DiscountAmount = dr["DiscountAmount"].ToString();
                                        AppliedToTxnAddInColl.DiscountAmount = _DiscountAmount;
                                    }
                                }
                                else
                                {
                                    string _DiscountAmount = dr["DiscountAmount"].ToString();
                                    AppliedToTxnAddInColl.DiscountAmount = _DiscountAmount;
                                }
                            }
                            else
                            {
                                // A discount of 12 is stored as 000012.00.
                                AppliedToTxnAddInColl.DiscountAmount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["DiscountAmount"].ToString())));
                            }
                            #endregion
                        }
                        // The discount account dialog appears here too, whether or not isIgnoreAll
                        // is set.
                        if (dt.Columns.Contains("DiscountAccountRefFullName") && dr["DiscountAccountRefFullName"].ToString() != string.Empty)
                        {
                            if (dr["DiscountAccountRefFullName"].ToString().Length > 159)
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
                                    AppliedToTxnAddInColl.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                    if (AppliedToTxnAddInColl.DiscountAccountRef.FullName == null)
                                    {
                                        AppliedToTxnAddInColl.DiscountAccountRef.FullName = null;
                                    }
                                    else
                                    {
                                        // Ignore keeps the first 159 characters of the discount
                                        // account name.
                                        AppliedToTxnAddInColl.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString().Substring(0, 159));

                                    }
                                }
                                else if (System.Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    AppliedToTxnAddInColl.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                    if (AppliedToTxnAddInColl.DiscountAccountRef.FullName == null)
                                    {
                                        AppliedToTxnAddInColl.DiscountAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                AppliedToTxnAddInColl.DiscountAccountRef = new QuickBookEntities.DiscountAccountRef(dr["DiscountAccountRefFullName"].ToString());
                                if (AppliedToTxnAddInColl.DiscountAccountRef.FullName == null)
                                {
                                    AppliedToTxnAddInColl.DiscountAccountRef.FullName = null;
                                }

                            }
                        }

                        // The applied line is attached only when one of its fields is set, and the
                        // credit item only inside such a line.
                        if (AppliedToTxnAddInColl.TxnID != null || AppliedToTxnAddInColl.PaymentAmount != null || AppliedToTxnAddInColl.DiscountAmount != null || AppliedToTxnAddInColl.DiscountAccountRef != null)
                        {
                            if (SetCreditAddInAppliedTxn.CreditTxnID != null || SetCreditAddInAppliedTxn.AppliedAmount != null)
                            {
                                AppliedToTxnAddInColl.SetCredit.Add(SetCreditAddInAppliedTxn);
                            }
                            BillPaymentCreditCardQBEntryAddInColl.AppliedToTxnAdd.Add(AppliedToTxnAddInColl);
                        }

                        // Every surviving row is added as its own entry, so two rows with
                        // identical values become two entries.
                        coll.Add(BillPaymentCreditCardQBEntryAddInColl);
                    }

                }
                else
                {
                    // A pending cancellation returns null even if many rows were already built.
                    return null;
                }
            }
            // Second pass. It builds nothing and reads no cell; it steps through the rows again
            // only to pause and report progress, so the progress bar runs from the start a second
            // time.
            foreach (DataRow dr in dt.Rows)
            {
                // In this pass a cancellation only skips the remaining rows' delay and progress
                // report, and the collection is still returned.
                if (!bw.CancellationPending)
                {
                    // Another 100 milliseconds per row, whether or not the row was blank or
                    // skipped in the first pass.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // count starts at 1 and mirrors i, so with 4 rows the reports are 25, 50,
                        // 75 and 100.
                        bw.ReportProgress(count * 100 / dt.Rows.Count);

                    }
                    catch (Exception ex)
                    {
                    }
                    count++;
                }
            }
            // coll is returned even if a cancellation arrived during the second pass.
            return coll;
        }
    }
}
