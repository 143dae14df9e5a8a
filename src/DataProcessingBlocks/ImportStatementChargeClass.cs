using System;
using System.Linq;
using System.Windows.Forms;
using Streams;
using System.Globalization;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the import routine and the two public flags it resets on entry. GetInstance hands out
    /// one shared object, but the constructor is public, so separate instances with their own flags
    /// can also be created.
    /// </summary>
    class ImportStatementChargeClass
    {
        /// <summary>
        /// Backing field for GetInstance. It stays null until the first GetInstance call, then
        /// keeps that single object; nothing in this class clears it again.
        /// </summary>
        private static ImportStatementChargeClass m_ImportStatementChargeClass;

        #region Constructors

        /// <summary>
        /// Empty constructor. Both flags start false through their field initializers, and
        /// ImportStatementChargeData sets them false again on every call anyway.
        /// </summary>
        public ImportStatementChargeClass()
        {

        }

        #endregion


        #region Public Method
        /// <summary>
        ///  It will create a instance of ImportStatementChargeClass class,if the instance is null;
        /// </summary>
        /// <returns></returns>
        public static ImportStatementChargeClass GetInstance()
        {
            // Lazy creation: the first caller creates the object and every later call returns the
            // same one. Anyone holding it therefore sees the isIgnoreAll value left by the most
            // recent import until the next import resets it.
            if (m_ImportStatementChargeClass == null)
            {
                m_ImportStatementChargeClass = new ImportStatementChargeClass();
            }

            return m_ImportStatementChargeClass;
        }
        #endregion


        #region Local Variables

        /// <summary>
        /// Becomes true when the user answers Abort on any validation prompt. From then until this
        /// call returns, over-long or unparsable values are stored in full with no prompt and no
        /// truncation. It is cleared at the start of each ImportStatementChargeData call, so one
        /// run's choice never silences the next run.
        /// </summary>
        public bool isIgnoreAll = false;

        public bool isQuit = false;
        #endregion


        /// <summary>
        /// Preconditions: a form registered as TransactionImporter must be open, because its
        /// background worker drives cancellation and progress, and dt's column names must match the
        /// names tested below. Columns that are absent are simply left unset. defaultSettings may
        /// be null for the first pass and for customer creation, but the second pass returns null
        /// the first time a row carries an item name while it is null. QBFileName is only used to
        /// reopen sessions and for the tax lookups.
        /// </summary>
        public ChargeQBEntryCollection ImportStatementChargeData(string QBFileName, System.Data.DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            // This is the collection that is returned. A row's entry is appended only after all of
            // its field blocks have finished. A row abandoned midway by Cancel leaves nothing
            // behind here, and a No answer or a cancellation discards the whole collection.
            ChargeQBEntryCollection StatementChargeEntryCollection = new ChargeQBEntryCollection();
            // Reset here so that an Abort answer given during an earlier import does not suppress
            // the prompts of this one.
            isIgnoreAll = false;
            isQuit = false;

            // A 1-based counter for the first pass. It is increased before the row's fields are
            // checked, so rows later skipped as blank, duplicate or cancelled still move the
            // progress on. With 4 rows the reports are 25, 50, 75 and 100.
            int rowIndex = 1;
            // A separate counter for the second pass, so the progress bar starts again from the
            // low end when the customer and item checks begin. Each import therefore moves the bar
            // from its first step to 100 twice.
            int listRowIndex = 1;
            // Takes the BackgroundWorker field from the open form named TransactionImporter.
            // FormCollection's indexer returns null for a name it cannot find, so this line throws
            // when that form is closed. The worker supplies CancellationPending and ReportProgress
            // to both passes.
            System.ComponentModel.BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            //Check that our background worker object knows we want to be cancelled

            foreach (System.Data.DataRow tblRow in dt.Rows)
            {
                // Checked once per row, before any work on it. If cancellation is pending, the
                // else branch at the end of this loop returns null at once and drops every entry
                // built so far instead of returning the partial collection.
                if (!(worker.CancellationPending))
                {
                    // Waits 100 ms per row, so the first pass takes at least a tenth of a second
                    // per row: 600 rows add about a minute. The second pass waits the same amount
                    // again for each row.
                    System.Threading.Thread.Sleep(100);
                    // ReportProgress throws when the worker was not set up to report progress, and
                    // the empty catch keeps that from stopping the import. The division is integer
                    // division: row 1 of 3 reports 33, row 2 reports 66 and row 3 reports 100.
                    // Rows.Count cannot be zero inside this loop.
                    try
                    {
                        //Report progress as a percentage of the total task
                        worker.ReportProgress(rowIndex * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    {
                    }
                    // Stores a text counter such as "2 of 5 records" on the shared CommonUtilities
                    // instance. It is built from rowIndex before the increment below, so it
                    // matches the percentage just reported.
                    CommonUtilities.GetInstance().ValidateRowCount = rowIndex + " of " + dt.Rows.Count + " records";


                    rowIndex++;
                    // Skips rows in which every column is DBNull. IsNull tests only for DBNull, so
                    // a row of empty strings is not blank and still goes through the field blocks,
                    // where empty cells are ignored one by one. Any exception during this check is
                    // swallowed, and the row is then handled as if it were not blank.
                    try
                    {
                        int blankvalues = 0;
                        bool blank = false;
                        for (int columnsCount = 0; columnsCount < dt.Columns.Count; columnsCount++)
                        {
                            // The blank flag survives the loop only when the final null also
                            // brings the running count up to the number of columns. Every earlier
                            // null is reset to false, and a non-null cell makes it false directly.
                            blank = tblRow.IsNull(dt.Columns[columnsCount]);
                            if (blank)
                            {
                                blankvalues = blankvalues + 1;
                                // Example with three columns, all null: the count goes 1, 2, 3.
                                // blank is reset after the first two cells and kept after the
                                // third, because 3 equals the column count. With null, value, null
                                // the count stops at 2, so blank ends false.
                                if (blankvalues != dt.Columns.Count)
                                {

                                    blank = false;

                                }

                            }
                        }
                        // continue moves on to the next row without creating an entry. rowIndex
                        // has already been increased, so the progress text still counts the
                        // skipped row.
                        if (blank && blankvalues == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch
                    {

                    }
                    // Receives the parsed TxnDate for EstimateDate. It keeps DateTime's default
                    // (MinValue) when neither parse works, and that default is what EstimateDate
                    // receives if the user then accepts the raw TxnDate text.
                    DateTime newFormat = new DateTime();

                    // Declared inside the row loop, so each row starts with it empty. EstimateDate
                    // is assigned only after a TxnDate cell has been read into it.
                    string strDate = string.Empty;
                    string strDueDate = string.Empty;
                    string strBilledDate = string.Empty;

                    // When a RefNumber column exists, rows are grouped by reference number: only
                    // the first row with a given value creates an entry, and later rows with that
                    // value are passed over in this pass. Without the column, the else branch near
                    // the end of this loop turns every non-blank row into its own entry.
                    if (dt.Columns.Contains("RefNumber"))
                    {
                        StatementChargesQBEntry StatementChargeEntry = new StatementChargesQBEntry();

                        // The lookup key is the complete cell text. A non-null result means this
                        // row adds nothing to the collection here. Its customer and item names are
                        // still checked, and created if needed, in the second pass, which loops
                        // over all rows.
                        StatementChargeEntry = StatementChargeEntryCollection.FindChargeEntry(tblRow["RefNumber"].ToString());
                        // A null result means the reference number has not been seen yet. Only
                        // then are the fields read, and the new entry is appended at the bottom of
                        // this branch.
                        if (StatementChargeEntry == null)
                        {
                            // Fresh entry for a new reference number. Each field block below fills
                            // at most one property, and a field whose column is missing or whose
                            // cell is empty stays at the entry's default.
                            StatementChargeEntry = new StatementChargesQBEntry();
                            #region CustomerFullName xml tag
                            // The customer name goes into a CustomerRef, and names over 1000
                            // characters raise a prompt. Every checked field in this method uses
                            // the same prompt pattern: Cancel drops the row, No ends the import
                            // with null, Ignore stores a shortened or raw value, and Abort sets
                            // isIgnoreAll and stores the value unchanged.
                            if (dt.Columns.Contains("CustomerFullName") && tblRow["CustomerFullName"].ToString() != string.Empty)
                            {
                                if (tblRow["CustomerFullName"].ToString().Length > 1000)
                                {
                                    // Once isIgnoreAll is true, the else branch stores the full
                                    // over-long name directly and the user is not asked again.
                                    if (!isIgnoreAll)
                                    {
                                        // ShowMessage returns a DialogResult, and the branches
                                        // compare its ToString() text with the names of the enum
                                        // members. An answer other than Cancel, No, Ignore or
                                        // Abort leaves CustomerRef unset, and the method goes on
                                        // with the next field of the same row.
                                        DialogResult result = CommonUtilities.ShowMessage("This Customer fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                        {
                                            // Leaves the partly built entry behind without adding
                                            // it, so the collection is not touched. The row's
                                            // customer and item are still handled in the second
                                            // pass.
                                            continue;
                                        }
                                        if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                        {
                                            // Returning null here throws away every entry built so
                                            // far, and the second pass that creates customers and
                                            // items never runs.
                                            return null;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                        {
                                            // The reference is first built from the full text. If
                                            // that gives a non-null FullName, it is built again
                                            // from the first 1000 characters, so Ignore normally
                                            // stores a name of exactly 1000 characters; a
                                            // 1200-character name keeps its first 1000.
                                            StatementChargeEntry.CustomerRef = new QuickBookEntities.CustomerRef(tblRow["CustomerFullName"].ToString());
                                            if (StatementChargeEntry.CustomerRef.FullName == null)
                                            {
                                                StatementChargeEntry.CustomerRef.FullName = null;
                                            }
                                            else
                                                StatementChargeEntry.CustomerRef = new QuickBookEntities.CustomerRef(tblRow["CustomerFullName"].ToString().Substring(0, 1000));
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                        {
                                            // Abort keeps the whole over-long name and, through
                                            // isIgnoreAll, stops every later prompt in this call,
                                            // for all fields and rows.
                                            isIgnoreAll = true;
                                            StatementChargeEntry.CustomerRef = new QuickBookEntities.CustomerRef(tblRow["CustomerFullName"].ToString());
                                            if (StatementChargeEntry.CustomerRef.FullName == null)
                                            {
                                                StatementChargeEntry.CustomerRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        StatementChargeEntry.CustomerRef = new QuickBookEntities.CustomerRef(tblRow["CustomerFullName"].ToString());
                                        if (StatementChargeEntry.CustomerRef.FullName == null)
                                        {
                                            StatementChargeEntry.CustomerRef.FullName = null;
                                        }
                                    }

                                }
                                else
                                {
                                    // Names of 1000 characters or fewer are stored unchanged,
                                    // without any prompt.
                                    StatementChargeEntry.CustomerRef = new QuickBookEntities.CustomerRef(tblRow["CustomerFullName"].ToString());
                                    if (StatementChargeEntry.CustomerRef.FullName == null)
                                    {
                                        StatementChargeEntry.CustomerRef.FullName = null;
                                    }
                                }
                            }
                            #endregion

                            #region TxnDate xml tag
                            // Dates are tried three ways in order: DateTime.TryParse with the
                            // current culture, then the exact pattern dd/MM/yyyy with the
                            // invariant culture, then a prompt. Either successful parse is stored
                            // as yyyy-MM-dd text. A value the user accepts after both parses fail
                            // is stored exactly as typed.
                            if (dt.Columns.Contains("TxnDate") && tblRow["TxnDate"].ToString() != string.Empty)
                            {
                                strDate = tblRow["TxnDate"].ToString();
                                // The day-first fallback is only reached when the current culture
                                // rejects the text. A value that the current culture reads
                                // successfully, even with day and month swapped, keeps that
                                // reading and is never tried against dd/MM/yyyy.
                                if (!DateTime.TryParse(strDate, out newFormat))
                                {
                                    DateTime Txtdate = new DateTime();
                                    bool isOk = false;
                                    try
                                    {
                                        // ParseExact throws when the text does not match
                                        // dd/MM/yyyy exactly. The catch below turns that into isOk
                                        // false, which leads to the prompt. Single-digit days or
                                        // months without a leading zero do not match this pattern.
                                        Txtdate = DateTime.ParseExact(strDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        isOk = true;
                                    }
                                    catch { isOk = false; }
                                    // Neither parse worked. Ignore and Abort both store the
                                    // original text as TxnDate, and newFormat stays at its
                                    // default.
                                    if (!isOk)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + strDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                            if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                            {
                                                continue;
                                            }
                                            if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                            {
                                                return null;
                                            }
                                            else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                            {
                                                StatementChargeEntry.TxnDate = strDate;
                                            }
                                            else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                            {
                                                isIgnoreAll = true;
                                                StatementChargeEntry.TxnDate = strDate;
                                            }
                                        }
                                        else
                                        {
                                            StatementChargeEntry.TxnDate = strDate;
                                        }
                                    }
                                    else
                                    {
                                        // The exact day-first parse worked. newFormat takes this
                                        // value, so EstimateDate below agrees with the stored
                                        // TxnDate.
                                        newFormat = Txtdate;
                                        StatementChargeEntry.TxnDate = Txtdate.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    // Parses the same text again with the current culture.
                                    // TryParse has already accepted it with the same culture, so
                                    // this succeeds, and the result is written as yyyy-MM-dd.
                                    newFormat = Convert.ToDateTime(strDate);
                                    StatementChargeEntry.TxnDate = DateTime.Parse(strDate).ToString("yyyy-MM-dd");
                                }
                            }
                            #endregion

                            #region RefNumber xml tag
                            if (dt.Columns.Contains("RefNumber"))
                            {
                                // EstimateDate is copied from newFormat only when a TxnDate cell
                                // was read for this row. When the TxnDate column is missing or the
                                // cell is empty, EstimateDate keeps whatever value the entry
                                // started with.
                                if (strDate != string.Empty)
                                {
                                    StatementChargeEntry.EstimateDate = newFormat;
                                }
                                // An empty reference cell leaves RefNumber unset on the entry,
                                // although the row was still added under the empty key by the
                                // lookup above.
                                if (tblRow["RefNumber"].ToString() != string.Empty)
                                {
                                    // References longer than 11 characters raise a prompt. Ignore
                                    // keeps the first 11, so ABCDEFGHIJKLMN (14 characters)
                                    // becomes ABCDEFGHIJK. Abort, or an earlier Abort, keeps all
                                    // 14.
                                    if (tblRow["RefNumber"].ToString().Length > 11)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This Ref Number (" + tblRow["RefNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                            if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                            {
                                                continue;
                                            }
                                            if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                            {
                                                return null;
                                            }
                                            else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                            {
                                                // Only the stored value is shortened. The collection
                                                // lookup above used the full cell text, so a later
                                                // row with the same long reference still finds this
                                                // entry.
                                                StatementChargeEntry.RefNumber = tblRow["RefNumber"].ToString().Substring(0, 11);
                                            }
                                            else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                            {
                                                isIgnoreAll = true;
                                                StatementChargeEntry.RefNumber = tblRow["RefNumber"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            StatementChargeEntry.RefNumber = tblRow["RefNumber"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        StatementChargeEntry.RefNumber = tblRow["RefNumber"].ToString();
                                    }
                                }
                            }
                            #endregion

                            #region ItemFullName xml tag
                            // Item names are copied without a length check. The second pass later
                            // queries every colon-separated level of this name and adds any level
                            // that QuickBooks reports as missing.
                            if (dt.Columns.Contains("ItemFullName") && tblRow["ItemFullName"].ToString() != string.Empty)
                            {
                                StatementChargeEntry.ItemRef = new QuickBookEntities.ItemRef(tblRow["ItemFullName"].ToString());
                                if (StatementChargeEntry.ItemRef.FullName == null)
                                {
                                    StatementChargeEntry.ItemRef.FullName = null;
                                }
                            }
                            #endregion

                            #region InventorySiteFullName xml tag
                            // Site names longer than 31 characters raise a prompt. On Ignore the
                            // reference is first built from the full text, then built again from
                            // the first 31 characters whenever that first FullName is non-null.
                            if (dt.Columns.Contains("InventorySiteFullName") && tblRow["InventorySiteFullName"].ToString() != string.Empty)
                            {
                                if (tblRow["InventorySiteFullName"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Inventory Site Ref name (" + tblRow["InventorySiteFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                        {
                                            continue;
                                        }
                                        if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                        {
                                            return null;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                        {
                                            StatementChargeEntry.InventorySiteRef = new QuickBookEntities.InventorySiteRef(tblRow["InventorySiteFullName"].ToString());
                                            if (StatementChargeEntry.InventorySiteRef.FullName == null)
                                            {
                                                StatementChargeEntry.InventorySiteRef.FullName = null;
                                            }
                                            else
                                                StatementChargeEntry.InventorySiteRef = new QuickBookEntities.InventorySiteRef(tblRow["InventorySiteFullName"].ToString().Substring(0, 31));
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                        {
                                            isIgnoreAll = true;
                                            StatementChargeEntry.InventorySiteRef = new QuickBookEntities.InventorySiteRef(tblRow["InventorySiteFullName"].ToString());
                                            if (StatementChargeEntry.InventorySiteRef.FullName == null)
                                            {
                                                StatementChargeEntry.InventorySiteRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        StatementChargeEntry.InventorySiteRef = new QuickBookEntities.InventorySiteRef(tblRow["InventorySiteFullName"].ToString());
                                        if (StatementChargeEntry.InventorySiteRef.FullName == null)
                                        {
                                            StatementChargeEntry.InventorySiteRef.FullName = null;
                                        }
                                    }

                                }
                                else
                                {
                                    StatementChargeEntry.InventorySiteRef = new QuickBookEntities.InventorySiteRef(tblRow["InventorySiteFullName"].ToString());
                                    if (StatementChargeEntry.InventorySiteRef.FullName == null)
                                    {
                                        StatementChargeEntry.InventorySiteRef.FullName = null;
                                    }
                                }
                            }
                            #endregion

                            #region Quantity xml tag
                            // Quantity is stored as the raw cell text. Unlike Rate and Amount, it
                            // is neither checked nor reformatted, so any text in the cell reaches
                            // the entry.
                            if (dt.Columns.Contains("Quantity") && tblRow["Quantity"].ToString() != string.Empty)
                            {
                                string quantityString = tblRow["Quantity"].ToString();
                                StatementChargeEntry.Quantity = quantityString;
                            }
                            #endregion

                            #region UnitOfMeasure xml tag
                            // Units longer than 31 characters raise a prompt. Ignore keeps
                            // characters 0 to 30, while Abort or an earlier Abort keeps the whole
                            // text.
                            if (dt.Columns.Contains("UnitOfMeasure") && tblRow["UnitOfMeasure"].ToString() != string.Empty)
                            {
                                if (tblRow["UnitOfMeasure"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This UnitOfMeasure ( " + tblRow["UnitOfMeasure"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                        {
                                            continue;
                                        }
                                        if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                        {
                                            return null;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                        {
                                            string StrUnitOfMeasure = tblRow["UnitOfMeasure"].ToString().Substring(0, 31);
                                            StatementChargeEntry.UnitOfMeasure = StrUnitOfMeasure;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                        {
                                            isIgnoreAll = true;
                                            string StrUnitOfMeasure = tblRow["UnitOfMeasure"].ToString();
                                            StatementChargeEntry.UnitOfMeasure = StrUnitOfMeasure;
                                        }
                                    }
                                    else
                                    {
                                        string StrUnitOfMeasure = tblRow["UnitOfMeasure"].ToString();
                                        StatementChargeEntry.UnitOfMeasure = StrUnitOfMeasure;
                                    }
                                }
                                else
                                {
                                    string StrUnitOfMeasure = tblRow["UnitOfMeasure"].ToString();
                                    StatementChargeEntry.UnitOfMeasure = StrUnitOfMeasure;
                                }
                            }
                            #endregion

                            #region Rate xml tag
                            // Rate must parse as a decimal under the current culture. A parsable
                            // rate is rounded to five decimal places. An unparsable rate raises a
                            // prompt, and Ignore or Abort store the raw cell text.
                            if (dt.Columns.Contains("Rate") && tblRow["Rate"].ToString() != string.Empty)
                            {
                                decimal strRate;
                                strRate = 0;
                                if (!decimal.TryParse(tblRow["Rate"].ToString(), out strRate))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Rate ( " + tblRow["Rate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                        {
                                            continue;
                                        }
                                        if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                        {
                                            return null;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                        {
                                            StatementChargeEntry.Rate = tblRow["Rate"].ToString();
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                        {
                                            isIgnoreAll = true;
                                            StatementChargeEntry.Rate = tblRow["Rate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        StatementChargeEntry.Rate = tblRow["Rate"].ToString();
                                    }
                                }
                                else
                                {                                   
                                        // Both branches store the same text. Math.Round on a
                                        // decimal rounds halves to even: 12.3456789 becomes
                                        // 12.34568, 0.123445 becomes 0.12344 and 0.123455 becomes
                                        // 0.12346. Convert.ToString then writes the number with
                                        // the current culture's decimal separator.
                                        if (StatementChargeEntry.Rate == null)
                                        {
                                            StatementChargeEntry.Rate = Convert.ToString(Math.Round(Convert.ToDecimal(tblRow["Rate"]), 5));
                                        }
                                        else
                                        {
                                            StatementChargeEntry.Rate = Convert.ToString(Math.Round(Convert.ToDecimal(tblRow["Rate"]), 5));
                                        }                                               
                                }
                            }
                            #endregion

                            #region Amount xml tag
                            // Amount must also parse as a decimal under the current culture. Text
                            // that does not parse raises the usual prompt, and accepted text is
                            // stored unchanged.
                            if (dt.Columns.Contains("Amount") && tblRow["Amount"].ToString() != string.Empty)
                            {
                                decimal strAmount;
                                if (!decimal.TryParse(tblRow["Amount"].ToString(), out strAmount))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Amount ( " + tblRow["Amount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                        {
                                            continue;
                                        }
                                        if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                        {
                                            return null;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                        {
                                            string RateAmount = tblRow["Amount"].ToString();
                                            StatementChargeEntry.Amount = RateAmount;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                        {
                                            isIgnoreAll = true;
                                            string RateAmount = tblRow["Amount"].ToString();
                                            StatementChargeEntry.Amount = RateAmount;
                                        }
                                    }
                                    else
                                    {
                                        string RateAmount = tblRow["Amount"].ToString();
                                        StatementChargeEntry.Amount = RateAmount;
                                    }
                                }
                                else
                                {
                                    // A parsable amount is formatted with the custom pattern
                                    // 000000.00, which gives at least six integer digits and
                                    // exactly two decimals: 12.5 becomes 000012.50, 1234567.891
                                    // becomes 1234567.89 and -3 becomes -000003.00. With
                                    // GrossToNet "1" the amount is written only while the entry
                                    // has none yet. With null settings or any other GrossToNet
                                    // value it is always written.
                                    if (defaultSettings != null && defaultSettings.GrossToNet == "1")
                                    {
                                        if (StatementChargeEntry.Amount == null)
                                        {
                                            StatementChargeEntry.Amount = string.Format("{0:000000.00}", Convert.ToDouble(tblRow["Amount"].ToString()));
                                        }
                                    }
                                    else
                                        StatementChargeEntry.Amount = string.Format("{0:000000.00}", Convert.ToDouble(tblRow["Amount"].ToString()));
                                }

                            }
                            #endregion

                            #region Desc xml tag
                            // Descriptions longer than 4095 characters raise a prompt. Ignore
                            // keeps the first 4095, and Abort keeps everything.
                            if (dt.Columns.Contains("Desc") && tblRow["Desc"].ToString() != string.Empty)
                            {
                                if (tblRow["Desc"].ToString().Length > 4095)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Description ( " + tblRow["Desc"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                        {
                                            continue;
                                        }
                                        if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                        {
                                            return null;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                        {
                                            string StrDescription = tblRow["Desc"].ToString().Substring(0, 4095);
                                            StatementChargeEntry.Desc = StrDescription;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                        {
                                            isIgnoreAll = true;
                                            string StrDescription = tblRow["Desc"].ToString();
                                            StatementChargeEntry.Desc = StrDescription;
                                        }
                                    }
                                    else
                                    {
                                        StatementChargeEntry.Desc = tblRow["Desc"].ToString();
                                    }

                                }
                                else
                                {
                                    string StrDescription = tblRow["Desc"].ToString();
                                    StatementChargeEntry.Desc = StrDescription;
                                }
                            }
                            #endregion

                            #region ARaccountRef fullname tag
                            // Account names over 1000 characters raise a prompt. On Ignore, when
                            // the first build gives a non-null FullName, the reference is built
                            // again from the first 31 characters, not 1000, so a 1200-character
                            // name is stored as 31 characters.
                            if (dt.Columns.Contains("ARAccountFullName") && tblRow["ARAccountFullName"].ToString() != string.Empty)
                            {
                                if (tblRow["ARAccountFullName"].ToString().Length > 1000)
                                {
                                    if (!isIgnoreAll)
                                    {

                                        DialogResult result = CommonUtilities.ShowMessage("This ARAccount  name (" + tblRow["ARAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                        {
                                            continue;
                                        }
                                        if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                        {
                                            return null;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                        {
                                            StatementChargeEntry.ARAccountRef = new QuickBookEntities.ARAccountRef(tblRow["ARAccountFullName"].ToString());
                                            if (StatementChargeEntry.ARAccountRef.FullName == null)
                                            {
                                                StatementChargeEntry.ARAccountRef.FullName = null;
                                            }
                                            else
                                                StatementChargeEntry.ARAccountRef = new QuickBookEntities.ARAccountRef(tblRow["ARAccountFullName"].ToString().Substring(0, 31));
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                        {
                                            isIgnoreAll = true;
                                            StatementChargeEntry.ARAccountRef = new QuickBookEntities.ARAccountRef(tblRow["ARAccountFullName"].ToString());
                                            if (StatementChargeEntry.ARAccountRef.FullName == null)
                                            {
                                                StatementChargeEntry.ARAccountRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        StatementChargeEntry.ARAccountRef = new QuickBookEntities.ARAccountRef(tblRow["ARAccountFullName"].ToString());
                                        if (StatementChargeEntry.ARAccountRef.FullName == null)
                                        {
                                            StatementChargeEntry.ARAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    StatementChargeEntry.ARAccountRef = new QuickBookEntities.ARAccountRef(tblRow["ARAccountFullName"].ToString());
                                    if (StatementChargeEntry.ARAccountRef.FullName == null)
                                    {
                                        StatementChargeEntry.ARAccountRef.FullName = null;
                                    }
                                }
                            }
                            #endregion

                            #region ClassFullName xml tag
                            // The class reference is built with an empty first constructor
                            // argument and the name as the second. Names over 1000 characters
                            // raise a prompt, and on Ignore the reference is built again from the
                            // first 1000 characters unless the first build left both FullName and
                            // ListID null.
                            if (dt.Columns.Contains("ClassFullName") && tblRow["ClassFullName"].ToString() != string.Empty)
                            {
                                if (tblRow["ClassFullName"].ToString().Length > 1000)
                                {
                                    if (!isIgnoreAll)
                                    {

                                        DialogResult result = CommonUtilities.ShowMessage("This Class name (" + tblRow["ClassFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                        {
                                            continue;
                                        }
                                        if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                        {
                                            return null;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                        {
                                            StatementChargeEntry.ClassRef = new QuickBookEntities.ClassRef(string.Empty, tblRow["ClassFullName"].ToString());
                                            if (StatementChargeEntry.ClassRef.FullName == null && StatementChargeEntry.ClassRef.ListID == null)
                                            {
                                                StatementChargeEntry.ClassRef.FullName = null;
                                            }
                                            else
                                                StatementChargeEntry.ClassRef = new QuickBookEntities.ClassRef(string.Empty, tblRow["ClassFullName"].ToString().Substring(0, 1000));
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                        {
                                            isIgnoreAll = true;
                                            StatementChargeEntry.ClassRef = new QuickBookEntities.ClassRef(string.Empty, tblRow["ClassFullName"].ToString());
                                            if (StatementChargeEntry.ClassRef.FullName == null && StatementChargeEntry.ClassRef.ListID == null)
                                            {
                                                StatementChargeEntry.ClassRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        StatementChargeEntry.ClassRef = new QuickBookEntities.ClassRef(string.Empty, tblRow["ClassFullName"].ToString());
                                        if (StatementChargeEntry.ClassRef.FullName == null && StatementChargeEntry.ClassRef.ListID == null)
                                        {
                                            StatementChargeEntry.ClassRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    StatementChargeEntry.ClassRef = new QuickBookEntities.ClassRef(string.Empty, tblRow["ClassFullName"].ToString());
                                    if (StatementChargeEntry.ClassRef.FullName == null && StatementChargeEntry.ClassRef.ListID == null)
                                    {
                                        StatementChargeEntry.ClassRef.FullName = null;
                                    }
                                }

                            }
                            #endregion

                            #region ShipDate xml tag
                            // shipdate added as billeddate
                            DateTime newFormatShipDate = new DateTime();
                            // BilledDate is read from the BilledDate column and follows the same
                            // three steps as TxnDate: current culture, then dd/MM/yyyy, then a
                            // prompt. It is stored as yyyy-MM-dd text, or as the raw text once the
                            // user accepts it. EstimateDate was set earlier and does not change
                            // here.
                            if (dt.Columns.Contains("BilledDate") && tblRow["BilledDate"].ToString() != string.Empty)
                            {
                                strBilledDate = tblRow["BilledDate"].ToString();
                                if (!DateTime.TryParse(strBilledDate, out newFormatShipDate))
                                {
                                    DateTime Shipdate = new DateTime();
                                    bool isOk = false;
                                    try
                                    {
                                        // Only reached when the current culture rejected the text.
                                        // A failure here is caught and leads to the prompt below.
                                        Shipdate = DateTime.ParseExact(strBilledDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        isOk = true;
                                    }
                                    catch { isOk = false; }
                                    if (!isOk)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This BilledDate (" + strBilledDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                            if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                            {
                                                continue;
                                            }
                                            if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                            {
                                                return null;
                                            }
                                            else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                            {
                                                StatementChargeEntry.BilledDate = strBilledDate;
                                            }
                                            else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                            {
                                                isIgnoreAll = true;
                                                StatementChargeEntry.BilledDate = strBilledDate;
                                            }
                                        }
                                        else
                                        {
                                            StatementChargeEntry.BilledDate = strBilledDate;
                                        }
                                    }
                                    else
                                    {
                                        // The day-first parse worked. The stored BilledDate is the
                                        // normalized yyyy-MM-dd text.
                                        newFormatShipDate = Shipdate;
                                        StatementChargeEntry.BilledDate = Shipdate.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    newFormat = Convert.ToDateTime(strBilledDate);
                                    StatementChargeEntry.BilledDate = DateTime.Parse(strBilledDate).ToString("yyyy-MM-dd");
                                }
                            }
                            #endregion ShipDate

                            #region DueDate xmltag
                            DateTime newFormatDueDate = new DateTime();
                            // DueDate treats the literal text <None> like an empty cell and leaves
                            // the field unset. Any other value follows the same three parsing
                            // steps as TxnDate.
                            if (dt.Columns.Contains("DueDate"))
                            {
                                if (tblRow["DueDate"].ToString() != "<None>" && tblRow["DueDate"].ToString() != string.Empty)
                                {
                                    strDueDate = tblRow["DueDate"].ToString();

                                    // A successful TryParse here is followed by DateTime.Parse on
                                    // the same text in the else branch, which succeeds for the
                                    // same reason as it does for TxnDate.
                                    if (!DateTime.TryParse(strDueDate, out newFormatDueDate))
                                    {
                                        DateTime DueDate = new DateTime();
                                        bool isOk = false;
                                        try
                                        {
                                            DueDate = DateTime.ParseExact(strDueDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                            isOk = true;
                                        }
                                        catch { isOk = false; }
                                        if (!isOk)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                DialogResult result = CommonUtilities.ShowMessage("This DueDate (" + strDueDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                                if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                                {
                                                    continue;
                                                }
                                                if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                                {
                                                    return null;
                                                }
                                                else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                                {
                                                    StatementChargeEntry.DueDate = strDueDate;
                                                }
                                                else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                                {
                                                    isIgnoreAll = true;
                                                    StatementChargeEntry.DueDate = strDueDate;
                                                }
                                            }
                                            else
                                            {
                                                StatementChargeEntry.DueDate = strDueDate;
                                            }
                                        }
                                        else
                                        {
                                            // The day-first parse worked. The due date is stored
                                            // as yyyy-MM-dd text.
                                            StatementChargeEntry.DueDate = DueDate.ToString("yyyy-MM-dd");
                                        }
                                    }
                                    else
                                    {
                                        StatementChargeEntry.DueDate = DateTime.Parse(strDueDate).ToString("yyyy-MM-dd");
                                    }
                                }
                            }

                            #endregion

                            #region OverrideItemAccountFullName xml tag
                            // Override account names over 1000 characters raise a prompt. On
                            // Ignore the reference is built again from the first 1000 characters
                            // when the first build's FullName is non-null.
                            if (dt.Columns.Contains("OverrideItemAccountFullName") && tblRow["OverrideItemAccountFullName"].ToString() != string.Empty)
                            {
                                if (tblRow["OverrideItemAccountFullName"].ToString().Length > 1000)
                                {
                                    if (!isIgnoreAll)
                                    {

                                        DialogResult result = CommonUtilities.ShowMessage("This OverrideItemAccount name (" + tblRow["OverrideItemAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                        {
                                            continue;
                                        }
                                        if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                        {
                                            return null;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                        {
                                            StatementChargeEntry.OverrideItemAccountRef = new QuickBookEntities.OverrideItemAccountRef(tblRow["OverrideItemAccountFullName"].ToString());
                                            if (StatementChargeEntry.OverrideItemAccountRef.FullName == null)
                                            {
                                                StatementChargeEntry.OverrideItemAccountRef.FullName = null;
                                            }
                                            else
                                                StatementChargeEntry.OverrideItemAccountRef = new QuickBookEntities.OverrideItemAccountRef(tblRow["OverrideItemAccountFullName"].ToString().Substring(0, 1000));
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                        {
                                            isIgnoreAll = true;
                                            StatementChargeEntry.OverrideItemAccountRef = new QuickBookEntities.OverrideItemAccountRef(tblRow["OverrideItemAccountFullName"].ToString());
                                            if (StatementChargeEntry.OverrideItemAccountRef.FullName == null)
                                            {
                                                StatementChargeEntry.OverrideItemAccountRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        StatementChargeEntry.OverrideItemAccountRef = new QuickBookEntities.OverrideItemAccountRef(tblRow["OverrideItemAccountFullName"].ToString());
                                        if (StatementChargeEntry.OverrideItemAccountRef.FullName == null)
                                        {
                                            StatementChargeEntry.OverrideItemAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    StatementChargeEntry.OverrideItemAccountRef = new QuickBookEntities.OverrideItemAccountRef(tblRow["OverrideItemAccountFullName"].ToString());
                                    if (StatementChargeEntry.OverrideItemAccountRef.FullName == null)
                                    {
                                        StatementChargeEntry.OverrideItemAccountRef.FullName = null;
                                    }
                                }
                            }
                            #endregion

                            // Reached only when no prompt in this row ended with Cancel or No.
                            // From here on, later rows with the same reference number find this
                            // entry and are passed over.
                            StatementChargeEntryCollection.Add(StatementChargeEntry);

                        }
                    }
                    else
                    {
                        // No RefNumber column: nothing is grouped, so each non-blank row becomes
                        // its own entry under the same field rules as the branch above.
                        StatementChargesQBEntry StatementChargeEntry = new StatementChargesQBEntry();
                        #region CustomerFullName xml tag
                        // Same 1000-character limit for the customer name as in the grouped
                        // branch. Cancel on this prompt drops only the current row.
                        if (dt.Columns.Contains("CustomerFullName") && tblRow["CustomerFullName"].ToString() != string.Empty)
                        {
                            if (tblRow["CustomerFullName"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    // The prompt and its answers match the grouped branch. An
                                    // answer outside Cancel, No, Ignore and Abort leaves the
                                    // customer unset on this entry.
                                    DialogResult result = CommonUtilities.ShowMessage("This Customer fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    {
                                        // Ignore: the name is built in full first, then rebuilt
                                        // from its first 1000 characters when the first FullName
                                        // is non-null.
                                        StatementChargeEntry.CustomerRef = new QuickBookEntities.CustomerRef(tblRow["CustomerFullName"].ToString());
                                        if (StatementChargeEntry.CustomerRef.FullName == null)
                                        {
                                            StatementChargeEntry.CustomerRef.FullName = null;
                                        }
                                        else
                                            StatementChargeEntry.CustomerRef = new QuickBookEntities.CustomerRef(tblRow["CustomerFullName"].ToString().Substring(0, 1000));
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        StatementChargeEntry.CustomerRef = new QuickBookEntities.CustomerRef(tblRow["CustomerFullName"].ToString());
                                        if (StatementChargeEntry.CustomerRef.FullName == null)
                                        {
                                            StatementChargeEntry.CustomerRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    StatementChargeEntry.CustomerRef = new QuickBookEntities.CustomerRef(tblRow["CustomerFullName"].ToString());
                                    if (StatementChargeEntry.CustomerRef.FullName == null)
                                    {
                                        StatementChargeEntry.CustomerRef.FullName = null;
                                    }
                                }

                            }
                            else
                            {
                                StatementChargeEntry.CustomerRef = new QuickBookEntities.CustomerRef(tblRow["CustomerFullName"].ToString());
                                if (StatementChargeEntry.CustomerRef.FullName == null)
                                {
                                    StatementChargeEntry.CustomerRef.FullName = null;
                                }
                            }
                        }
                        #endregion

                        #region TxnDate xml tag
                        // The transaction date goes through the culture parse, then the dd/MM/yyyy
                        // parse, then a prompt. The parsed value also ends up in newFormat.
                        if (dt.Columns.Contains("TxnDate") && tblRow["TxnDate"].ToString() != string.Empty)
                        {
                            strDate = tblRow["TxnDate"].ToString();
                            if (!DateTime.TryParse(strDate, out newFormat))
                            {
                                DateTime Txtdate = new DateTime();
                                bool isOk = false;
                                try
                                {
                                    // Invariant-culture exact parse, tried only after the
                                    // culture-aware TryParse has failed. A mismatch throws and is
                                    // caught into isOk false.
                                    Txtdate = DateTime.ParseExact(strDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    isOk = true;
                                }
                                catch { isOk = false; }
                                if (!isOk)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + strDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                        {
                                            continue;
                                        }
                                        if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                        {
                                            return null;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                        {
                                            StatementChargeEntry.TxnDate = strDate;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                        {
                                            isIgnoreAll = true;
                                            StatementChargeEntry.TxnDate = strDate;
                                        }
                                    }
                                    else
                                    {
                                        StatementChargeEntry.TxnDate = strDate;
                                    }
                                }
                                else
                                {
                                    // Keeps the day-first result in newFormat as well, where
                                    // EstimateDate could read it.
                                    newFormat = Txtdate;
                                    StatementChargeEntry.TxnDate = Txtdate.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                // Text already accepted by TryParse is parsed again with the same
                                // culture and stored as yyyy-MM-dd.
                                newFormat = Convert.ToDateTime(strDate);
                                StatementChargeEntry.TxnDate = DateTime.Parse(strDate).ToString("yyyy-MM-dd");
                            }
                        }
                        #endregion

                        #region RefNumber xml tag
                        if (dt.Columns.Contains("RefNumber"))
                        {
                            if (strDate != string.Empty)
                            {
                                StatementChargeEntry.EstimateDate = newFormat;
                            }
                            if (tblRow["RefNumber"].ToString() != string.Empty)
                            {
                                if (tblRow["RefNumber"].ToString().Length > 11)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ref Number (" + tblRow["RefNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                        {
                                            continue;
                                        }
                                        if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                        {
                                            return null;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                        {
                                            StatementChargeEntry.RefNumber = tblRow["RefNumber"].ToString().Substring(0, 11);
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                        {
                                            isIgnoreAll = true;
                                            StatementChargeEntry.RefNumber = tblRow["RefNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        StatementChargeEntry.RefNumber = tblRow["RefNumber"].ToString();
                                    }

                                }
                                else
                                {
                                    StatementChargeEntry.RefNumber = tblRow["RefNumber"].ToString();
                                }
                            }
                        }
                        #endregion

                        #region ItemFullName xml tag
                        // The item name is stored without a length check. Creating any missing
                        // item in QuickBooks happens later, in the second pass.
                        if (dt.Columns.Contains("ItemFullName") && tblRow["ItemFullName"].ToString() != string.Empty)
                        {

                            StatementChargeEntry.ItemRef = new QuickBookEntities.ItemRef(tblRow["ItemFullName"].ToString());
                            if (StatementChargeEntry.ItemRef.FullName == null)
                            {
                                StatementChargeEntry.ItemRef.FullName = null;
                            }
                        }
                        #endregion

                        #region InventorySiteFullName xml tag
                        // The same 31-character limit for the inventory site as in the grouped
                        // branch, with Ignore building the reference again from the shortened
                        // text.
                        if (dt.Columns.Contains("InventorySiteFullName") && tblRow["InventorySiteFullName"].ToString() != string.Empty)
                        {
                            if (tblRow["InventorySiteFullName"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Inventory Site Ref name (" + tblRow["InventorySiteFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    {
                                        // The first build uses the full text. A non-null FullName
                                        // leads to a second build from characters 0 to 30.
                                        StatementChargeEntry.InventorySiteRef = new QuickBookEntities.InventorySiteRef(tblRow["InventorySiteFullName"].ToString());
                                        if (StatementChargeEntry.InventorySiteRef.FullName == null)
                                        {
                                            StatementChargeEntry.InventorySiteRef.FullName = null;
                                        }
                                        else
                                            StatementChargeEntry.InventorySiteRef = new QuickBookEntities.InventorySiteRef(tblRow["InventorySiteFullName"].ToString().Substring(0, 31));
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        StatementChargeEntry.InventorySiteRef = new QuickBookEntities.InventorySiteRef(tblRow["InventorySiteFullName"].ToString());
                                        if (StatementChargeEntry.InventorySiteRef.FullName == null)
                                        {
                                            StatementChargeEntry.InventorySiteRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    StatementChargeEntry.InventorySiteRef = new QuickBookEntities.InventorySiteRef(tblRow["InventorySiteFullName"].ToString());
                                    if (StatementChargeEntry.InventorySiteRef.FullName == null)
                                    {
                                        StatementChargeEntry.InventorySiteRef.FullName = null;
                                    }
                                }

                            }
                            else
                            {
                                StatementChargeEntry.InventorySiteRef = new QuickBookEntities.InventorySiteRef(tblRow["InventorySiteFullName"].ToString());
                                if (StatementChargeEntry.InventorySiteRef.FullName == null)
                                {
                                    StatementChargeEntry.InventorySiteRef.FullName = null;
                                }
                            }
                        }
                        #endregion

                        #region Quantity xml tag
                        // Raw quantity text, not validated or reformatted.
                        if (dt.Columns.Contains("Quantity") && tblRow["Quantity"].ToString() != string.Empty)
                        {
                            string quantityString = tblRow["Quantity"].ToString();
                            StatementChargeEntry.Quantity = quantityString;
                        }
                        #endregion

                        #region UnitOfMeasure xml tag
                        // Units over 31 characters raise the usual prompt. Ignore shortens the
                        // text, and Abort or an earlier Abort keeps it whole.
                        if (dt.Columns.Contains("UnitOfMeasure") && tblRow["UnitOfMeasure"].ToString() != string.Empty)
                        {
                            if (tblRow["UnitOfMeasure"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This UnitOfMeasure ( " + tblRow["UnitOfMeasure"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    {
                                        // Substring(0, 31) keeps exactly 31 characters. It runs
                                        // only when the text is longer, so it never reads past the
                                        // end.
                                        string StrUnitOfMeasure = tblRow["UnitOfMeasure"].ToString().Substring(0, 31);
                                        StatementChargeEntry.UnitOfMeasure = StrUnitOfMeasure;
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        string StrUnitOfMeasure = tblRow["UnitOfMeasure"].ToString();
                                        StatementChargeEntry.UnitOfMeasure = StrUnitOfMeasure;
                                    }
                                }
                                else
                                {
                                    string StrUnitOfMeasure = tblRow["UnitOfMeasure"].ToString();
                                    StatementChargeEntry.UnitOfMeasure = StrUnitOfMeasure;
                                }
                            }
                            else
                            {
                                string StrUnitOfMeasure = tblRow["UnitOfMeasure"].ToString();
                                StatementChargeEntry.UnitOfMeasure = StrUnitOfMeasure;
                            }
                        }
                        #endregion

                        #region Rate xml tag
                        // Rates must parse as a decimal under the current culture. Parsed rates
                        // are rounded to five places with halves going to even, and unparsable
                        // text is stored raw after the prompt.
                        if (dt.Columns.Contains("Rate") && tblRow["Rate"].ToString() != string.Empty)
                        {
                            decimal strRate;
                            strRate = 0;
                            if (!decimal.TryParse(tblRow["Rate"].ToString(), out strRate))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Rate ( " + tblRow["Rate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    {
                                        StatementChargeEntry.Rate = tblRow["Rate"].ToString();
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        StatementChargeEntry.Rate = tblRow["Rate"].ToString();
                                    }
                                }
                                else
                                {
                                    StatementChargeEntry.Rate = tblRow["Rate"].ToString();
                                }
                            }
                            else
                            {
                                    // Either branch reads the original cell through
                                    // Convert.ToDecimal rather than reusing strRate, so a numeric
                                    // cell is converted directly instead of through its text.
                                    if (StatementChargeEntry.Rate == null)
                                    {
                                        StatementChargeEntry.Rate = Convert.ToString(Math.Round(Convert.ToDecimal(tblRow["Rate"]), 5));
                                    }
                                    else
                                    {
                                        StatementChargeEntry.Rate = Convert.ToString(Math.Round(Convert.ToDecimal(tblRow["Rate"]), 5));
                                    }                                               
                            }
                        }
                        #endregion

                        #region Amount xml tag
                        // Amounts that do not parse raise a prompt, and accepted text is stored
                        // unchanged.
                        if (dt.Columns.Contains("Amount") && tblRow["Amount"].ToString() != string.Empty)
                        {
                            decimal strAmount;
                            if (!decimal.TryParse(tblRow["Amount"].ToString(), out strAmount))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Amount ( " + tblRow["Amount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    {
                                        string RateAmount = tblRow["Amount"].ToString();
                                        StatementChargeEntry.Amount = RateAmount;
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        string RateAmount = tblRow["Amount"].ToString();
                                        StatementChargeEntry.Amount = RateAmount;
                                    }
                                }
                                else
                                {
                                    string RateAmount = tblRow["Amount"].ToString();
                                    StatementChargeEntry.Amount = RateAmount;
                                }
                            }
                            else
                            {
                                // Parsed amounts use the pattern 000000.00, so 7 becomes
                                // 000007.00. With GrossToNet "1" a value is written only while the
                                // entry has no amount yet.
                                if (defaultSettings != null && defaultSettings.GrossToNet == "1")
                                {
                                    if (StatementChargeEntry.Amount == null)
                                    {
                                        StatementChargeEntry.Amount = string.Format("{0:000000.00}", Convert.ToDouble(tblRow["Amount"].ToString()));
                                    }
                                }
                                else
                                    StatementChargeEntry.Amount = string.Format("{0:000000.00}", Convert.ToDouble(tblRow["Amount"].ToString()));
                            }

                        }
                        #endregion

                        #region Desc xml tag
                        // Descriptions over 4095 characters raise a prompt. Ignore keeps the first
                        // 4095 characters.
                        if (dt.Columns.Contains("Desc") && tblRow["Desc"].ToString() != string.Empty)
                        {

                            if (tblRow["Desc"].ToString().Length > 4095)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Description ( " + tblRow["Desc"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    {
                                        // Substring(0, 4095) runs only for longer text, so the end
                                        // index always lies inside the string.
                                        string StrDescription = tblRow["Desc"].ToString().Substring(0, 4095);
                                        StatementChargeEntry.Desc = StrDescription;
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        string StrDescription = tblRow["Desc"].ToString();
                                        StatementChargeEntry.Desc = StrDescription;
                                    }
                                }
                                else
                                {
                                    StatementChargeEntry.Desc = tblRow["Desc"].ToString();
                                }

                            }
                            else
                            {
                                string StrDescription = tblRow["Desc"].ToString();
                                StatementChargeEntry.Desc = StrDescription;
                            }
                        }
                        #endregion

                        #region ARaccountRef fullname tag
                        // Account names over 1000 characters raise a prompt, as in the grouped
                        // branch.
                        if (dt.Columns.Contains("ARAccountFullName") && tblRow["ARAccountFullName"].ToString() != string.Empty)
                        {
                            if (tblRow["ARAccountFullName"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {

                                    DialogResult result = CommonUtilities.ShowMessage("This ARAccount  name (" + tblRow["ARAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    {
                                        // On Ignore the rebuilt reference uses the first 31
                                        // characters of the account name, not 1000. A
                                        // 1200-character name is stored as 31 characters.
                                        StatementChargeEntry.ARAccountRef = new QuickBookEntities.ARAccountRef(tblRow["ARAccountFullName"].ToString());
                                        if (StatementChargeEntry.ARAccountRef.FullName == null)
                                        {
                                            StatementChargeEntry.ARAccountRef.FullName = null;
                                        }
                                        else
                                            StatementChargeEntry.ARAccountRef = new QuickBookEntities.ARAccountRef(tblRow["ARAccountFullName"].ToString().Substring(0, 31));
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        StatementChargeEntry.ARAccountRef = new QuickBookEntities.ARAccountRef(tblRow["ARAccountFullName"].ToString());
                                        if (StatementChargeEntry.ARAccountRef.FullName == null)
                                        {
                                            StatementChargeEntry.ARAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    StatementChargeEntry.ARAccountRef = new QuickBookEntities.ARAccountRef(tblRow["ARAccountFullName"].ToString());
                                    if (StatementChargeEntry.ARAccountRef.FullName == null)
                                    {
                                        StatementChargeEntry.ARAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                StatementChargeEntry.ARAccountRef = new QuickBookEntities.ARAccountRef(tblRow["ARAccountFullName"].ToString());
                                if (StatementChargeEntry.ARAccountRef.FullName == null)
                                {
                                    StatementChargeEntry.ARAccountRef.FullName = null;
                                }
                            }
                        }
                        #endregion

                        #region ClassFullName xml tag
                        // The class reference is built with an empty first argument. Names over
                        // 1000 characters raise a prompt, and Ignore shortens the name to 1000
                        // characters.
                        if (dt.Columns.Contains("ClassFullName") && tblRow["ClassFullName"].ToString() != string.Empty)
                        {
                            if (tblRow["ClassFullName"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {

                                    DialogResult result = CommonUtilities.ShowMessage("This Class name (" + tblRow["ClassFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    {
                                        // The shortened rebuild happens unless both FullName and
                                        // ListID of the first build are null.
                                        StatementChargeEntry.ClassRef = new QuickBookEntities.ClassRef(string.Empty, tblRow["ClassFullName"].ToString());
                                        if (StatementChargeEntry.ClassRef.FullName == null && StatementChargeEntry.ClassRef.ListID == null)
                                        {
                                            StatementChargeEntry.ClassRef.FullName = null;
                                        }
                                        else
                                            StatementChargeEntry.ClassRef = new QuickBookEntities.ClassRef(string.Empty, tblRow["ClassFullName"].ToString().Substring(0, 1000));
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        StatementChargeEntry.ClassRef = new QuickBookEntities.ClassRef(string.Empty, tblRow["ClassFullName"].ToString());
                                        if (StatementChargeEntry.ClassRef.FullName == null && StatementChargeEntry.ClassRef.ListID == null)
                                        {
                                            StatementChargeEntry.ClassRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    StatementChargeEntry.ClassRef = new QuickBookEntities.ClassRef(string.Empty, tblRow["ClassFullName"].ToString());
                                    if (StatementChargeEntry.ClassRef.FullName == null && StatementChargeEntry.ClassRef.ListID == null)
                                    {
                                        StatementChargeEntry.ClassRef.FullName = null;
                                    }
                                }

                            }
                            else
                            {
                                StatementChargeEntry.ClassRef = new QuickBookEntities.ClassRef(string.Empty, tblRow["ClassFullName"].ToString());
                                if (StatementChargeEntry.ClassRef.FullName == null && StatementChargeEntry.ClassRef.ListID == null)
                                {
                                    StatementChargeEntry.ClassRef.FullName = null;
                                }
                            }
                        }
                        #endregion

                        #region ShipDate xml tag
                        // shipdate added as billeddate
                        DateTime newFormatShipDate = new DateTime();
                        // The billed date follows the same culture, then dd/MM/yyyy, then prompt
                        // steps, and is stored as yyyy-MM-dd text or as raw accepted text.
                        if (dt.Columns.Contains("BilledDate") && tblRow["BilledDate"].ToString() != string.Empty)
                        {
                            strBilledDate = tblRow["BilledDate"].ToString();
                            if (!DateTime.TryParse(strBilledDate, out newFormatShipDate))
                            {
                                DateTime Shipdate = new DateTime();
                                bool isOk = false;
                                try
                                {
                                    // Day-first fallback. A mismatch is caught just below and
                                    // leads to the prompt.
                                    Shipdate = DateTime.ParseExact(strBilledDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    isOk = true;
                                }
                                catch { isOk = false; }
                                if (!isOk)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This BilledDate (" + strBilledDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                        {
                                            continue;
                                        }
                                        if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                        {
                                            return null;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                        {
                                            StatementChargeEntry.BilledDate = strBilledDate;
                                        }
                                        else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                        {
                                            isIgnoreAll = true;
                                            StatementChargeEntry.BilledDate = strBilledDate;
                                        }
                                    }
                                    else
                                    {
                                        StatementChargeEntry.BilledDate = strBilledDate;
                                    }
                                }
                                else
                                {
                                    // Day-first parse succeeded. The stored BilledDate is the
                                    // yyyy-MM-dd text.
                                    newFormatShipDate = Shipdate;
                                    StatementChargeEntry.BilledDate = Shipdate.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                newFormat = Convert.ToDateTime(strBilledDate);
                                StatementChargeEntry.BilledDate = DateTime.Parse(strBilledDate).ToString("yyyy-MM-dd");
                            }
                        }
                        #endregion ShipDate

                        #region DueDate xmltag
                        DateTime newFormatDueDate = new DateTime();
                        // The due date ignores <None> and empty cells. Anything else is parsed the
                        // same three ways as the other dates.
                        if (dt.Columns.Contains("DueDate"))
                        {
                            // Comparing with the literal <None> lets a mapping send that
                            // placeholder without it being taken for an invalid date.
                            if (tblRow["DueDate"].ToString() != "<None>" && tblRow["DueDate"].ToString() != string.Empty)
                            {
                                strDueDate = tblRow["DueDate"].ToString();

                                if (!DateTime.TryParse(strDueDate, out newFormatDueDate))
                                {
                                    DateTime DueDate = new DateTime();
                                    bool isOk = false;
                                    try
                                    {
                                        // Exact day-first parse with the invariant culture. It is
                                        // reached only after the culture parse has failed.
                                        DueDate = DateTime.ParseExact(strDueDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        isOk = true;
                                    }
                                    catch { isOk = false; }
                                    if (!isOk)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This DueDate (" + strDueDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                            if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                            {
                                                continue;
                                            }
                                            if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                            {
                                                return null;
                                            }
                                            else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                            {
                                                StatementChargeEntry.DueDate = strDueDate;
                                            }
                                            else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                            {
                                                isIgnoreAll = true;
                                                StatementChargeEntry.DueDate = strDueDate;
                                            }
                                        }
                                        else
                                        {
                                            StatementChargeEntry.DueDate = strDueDate;
                                        }
                                    }
                                    else
                                    {
                                        // Normalized yyyy-MM-dd text from the day-first parse.
                                        StatementChargeEntry.DueDate = DueDate.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    StatementChargeEntry.DueDate = DateTime.Parse(strDueDate).ToString("yyyy-MM-dd");
                                }
                            }
                        }

                        #endregion

                        #region OverrideItemAccountFullName xml tag
                        // Override account names over 1000 characters raise a prompt. Ignore
                        // builds the reference again from the first 1000 characters.
                        if (dt.Columns.Contains("OverrideItemAccountFullName") && tblRow["OverrideItemAccountFullName"].ToString() != string.Empty)
                        {
                            if (tblRow["OverrideItemAccountFullName"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {

                                    DialogResult result = CommonUtilities.ShowMessage("This OverrideItemAccount name (" + tblRow["OverrideItemAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    {
                                        // The first build uses the full name. A non-null FullName
                                        // triggers the second, shortened build.
                                        StatementChargeEntry.OverrideItemAccountRef = new QuickBookEntities.OverrideItemAccountRef(tblRow["OverrideItemAccountFullName"].ToString());
                                        if (StatementChargeEntry.OverrideItemAccountRef.FullName == null)
                                        {
                                            StatementChargeEntry.OverrideItemAccountRef.FullName = null;
                                        }
                                        else
                                            StatementChargeEntry.OverrideItemAccountRef = new QuickBookEntities.OverrideItemAccountRef(tblRow["OverrideItemAccountFullName"].ToString().Substring(0, 1000));
                                    }
                                    else if (result.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        StatementChargeEntry.OverrideItemAccountRef = new QuickBookEntities.OverrideItemAccountRef(tblRow["OverrideItemAccountFullName"].ToString());
                                        if (StatementChargeEntry.OverrideItemAccountRef.FullName == null)
                                        {
                                            StatementChargeEntry.OverrideItemAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    StatementChargeEntry.OverrideItemAccountRef = new QuickBookEntities.OverrideItemAccountRef(tblRow["OverrideItemAccountFullName"].ToString());
                                    if (StatementChargeEntry.OverrideItemAccountRef.FullName == null)
                                    {
                                        StatementChargeEntry.OverrideItemAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                StatementChargeEntry.OverrideItemAccountRef = new QuickBookEntities.OverrideItemAccountRef(tblRow["OverrideItemAccountFullName"].ToString());
                                if (StatementChargeEntry.OverrideItemAccountRef.FullName == null)
                                {
                                    StatementChargeEntry.OverrideItemAccountRef.FullName = null;
                                }
                            }
                        }
                        #endregion

                        // Appended only when no prompt for this row ended in Cancel or No. Without
                        // a RefNumber column, duplicate rows give duplicate entries.
                        StatementChargeEntryCollection.Add(StatementChargeEntry);
                    }
                }
                else
                {
                    return null;
                }

            }

            // The second pass runs only when the first pass has finished. It goes through every
            // row again, including rows the first pass dropped through Cancel or passed over as
            // duplicates. Blank rows do nothing here because their name cells read as empty
            // strings.
            foreach (System.Data.DataRow tblRow in dt.Rows)
            {

                // Cancellation here also returns null and drops the finished collection. Customers
                // and items already sent to QuickBooks in earlier rows stay there, because nothing
                // here undoes them.
                if (!(worker.CancellationPending))
                {
                    System.Threading.Thread.Sleep(100);
                    // Same progress scheme as the first pass, now driven by listRowIndex.
                    // Exceptions from ReportProgress are swallowed.
                    try
                    {
                        //Report progress as a percentage of the total task

                        worker.ReportProgress(listRowIndex * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    {
                    }
                    // Increased after the report, so the first row of this pass reports 100
                    // divided by the row count, as in the first pass.
                    listRowIndex = listRowIndex + 1;
                    #region CustomerQueryAndCustomerAddAtDetailLevel
                    // When the shared SkipListFlag is set, customer checks are skipped entirely.
                    // The item section below does not test this flag and always runs for rows that
                    // have an item name.
                    if (!CommonUtilities.GetInstance().SkipListFlag)
                    {
                        if (dt.Columns.Contains("CustomerFullName") && tblRow["CustomerFullName"].ToString() != string.Empty)
                        {
                            // The name is split on ':'. Without a colon, the 15-slot array holds
                            // the name in slot 0 and nulls in every other slot, and the loop skips
                            // the nulls. Parent:Child gives [Parent, Child]. Split sizes its own
                            // array, so names with more than 15 levels are handled too.
                            string FullnameOfCustomer = tblRow["CustomerFullName"].ToString(); string[] parentSubname = new string[15];
                            if (FullnameOfCustomer.Contains(":"))
                            {
                                parentSubname = FullnameOfCustomer.Split(':');
                            }
                            else
                            {
                                parentSubname[0] = tblRow["CustomerFullName"].ToString();
                            }
                            // One query per level, from the top down, so a parent level is found
                            // or added before a child level names it as its ParentRef.
                            for (int i = 0; i < parentSubname.Length; i++)
                            {

                                int y = 0;
                                int u = 0;
                                // Empty segments are skipped. Examples are the one after a
                                // trailing colon in A:B: and the null slots of the single-name
                                // array.
                                if (parentSubname[i] != null && parentSubname[i] != string.Empty)
                                {
                                    System.Xml.XmlDocument CustomerQBXML = new System.Xml.XmlDocument();
                                    // Builds a qbXML request document: an XML declaration, a qbxml
                                    // processing instruction carrying the version held in
                                    // CommonUtilities.SuportedVersion, and a QBXML root element.
                                    CustomerQBXML.AppendChild(CustomerQBXML.CreateXmlDeclaration("1.0", null, null));
                                    CustomerQBXML.AppendChild(CustomerQBXML.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                    System.Xml.XmlElement QBXML = CustomerQBXML.CreateElement("QBXML");
                                    CustomerQBXML.AppendChild(QBXML);

                                    System.Xml.XmlElement QBXMLMsgsRq = CustomerQBXML.CreateElement("QBXMLMsgsRq");
                                    QBXML.AppendChild(QBXMLMsgsRq);
                                    // With stopOnError, QuickBooks stops at the first failing
                                    // request in the message set. Each document here carries a
                                    // single request.
                                    QBXMLMsgsRq.SetAttribute("onError", "stopOnError");

                                    System.Xml.XmlElement CustomerQueryRq = CustomerQBXML.CreateElement("CustomerQueryRq");
                                    QBXMLMsgsRq.AppendChild(CustomerQueryRq);
                                    CustomerQueryRq.SetAttribute("requestID", "1");

                                    // For level i above 0, FullName joins the trimmed levels 0 to
                                    // i, each followed by a colon. For Parent:Child:Grandchild the
                                    // queries are Parent, Parent:Child: and
                                    // Parent:Child:Grandchild:. Level 0 is sent untrimmed and with
                                    // no colon.
                                    if (i > 0)
                                    {
                                        if (parentSubname[i] != null && parentSubname[i] != string.Empty)
                                        {
                                            System.Xml.XmlElement FullName = CustomerQBXML.CreateElement("FullName");
                                            for (u = 0; u <= i; u++)
                                            {

                                                if (parentSubname[u].Trim() != string.Empty)
                                                {

                                                    FullName.InnerText += parentSubname[u].Trim() + ":";
                                                }
                                            }
                                            // If every level up to i trims to nothing, no FullName
                                            // element is added, and the query goes out with no
                                            // name filter.
                                            if (FullName.InnerText != string.Empty)
                                                CustomerQueryRq.AppendChild(FullName);
                                        }
                                    }
                                    else
                                    {
                                        // The top level is sent exactly as it appears in the cell,
                                        // including any surrounding spaces.
                                        System.Xml.XmlElement FullName = CustomerQBXML.CreateElement("FullName");
                                        FullName.InnerText = parentSubname[i];
                                        CustomerQueryRq.AppendChild(FullName);
                                    }

                                    // Starts empty so that a request that throws leaves it empty,
                                    // and the finally block then skips parsing.
                                    string customerqueryinput1 = CustomerQBXML.OuterXml;
                                    string customerqueryoutput1 = string.Empty;
                                    try
                                    {
                                        // In desktop mode (the static rdbdesktopbutton), the
                                        // current session is ended and a new one is started on
                                        // QBFileName with qbFileOpenDoNotCare before each request.
                                        // The new ticket is stored back on CommonUtilities.
                                        // Otherwise the request uses the existing ticketvalue.
                                        if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                        {
                                            CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                            customerqueryoutput1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, customerqueryinput1);
                                        }
                                        else
                                        {
                                            // Non-desktop path: the stored ticketvalue is reused
                                            // for every request, with no session restart.
                                            customerqueryoutput1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, customerqueryinput1);
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                        // A failed request is only logged. customerqueryoutput1
                                        // stays empty, so the finally block below does nothing,
                                        // and this level is neither confirmed nor added.
                                        CommonUtilities.WriteErrorLog(ex.Message);
                                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                                    }
                                    finally
                                    {
                                        // The finally block runs after either the try or the
                                        // catch. LoadXml sits outside that try, so a non-empty
                                        // response that is not well-formed XML throws out of the
                                        // whole method.
                                        if (customerqueryoutput1 != string.Empty)
                                        {
                                            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                                            // Parses QuickBooks' reply so that the CustomerQueryRs
                                            // status can be read by path.
                                            xmldoc.LoadXml(customerqueryoutput1);
                                            string statusSeverity = string.Empty;
                                            System.Xml.XmlNodeList CustomerQueryResponse = xmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerQueryRs");
                                            // Keeps the severity of the last CustomerQueryRs node,
                                            // and each document carries one query. When no node is
                                            // found, statusSeverity stays empty and no add is
                                            // attempted.
                                            foreach (System.Xml.XmlNode oNode in CustomerQueryResponse)
                                            {
                                                statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                                            }
                                            // The parsed reply is no longer needed once the
                                            // severity has been copied out.
                                            xmldoc.RemoveAll();
                                            // An Error or Warn answer to the query is taken to
                                            // mean the customer level does not exist, and a
                                            // CustomerAdd request is built for that level. Any
                                            // other severity means nothing is sent.
                                            if (statusSeverity == "Error" || statusSeverity == "Warn")
                                            {



                                                // The add request uses the same envelope as the
                                                // query: declaration, version instruction, QBXML,
                                                // and QBXMLMsgsRq with stopOnError.
                                                System.Xml.XmlDocument CustomerQBXMLAdd = new System.Xml.XmlDocument();
                                                CustomerQBXMLAdd.AppendChild(CustomerQBXMLAdd.CreateXmlDeclaration("1.0", null, null));
                                                CustomerQBXMLAdd.AppendChild(CustomerQBXMLAdd.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                                System.Xml.XmlElement QBXMLAdd = CustomerQBXMLAdd.CreateElement("QBXML");
                                                CustomerQBXMLAdd.AppendChild(QBXMLAdd);

                                                System.Xml.XmlElement QBXMLMsgsRqAdd = CustomerQBXMLAdd.CreateElement("QBXMLMsgsRq");
                                                QBXMLAdd.AppendChild(QBXMLMsgsRqAdd);
                                                QBXMLMsgsRqAdd.SetAttribute("onError", "stopOnError");

                                                System.Xml.XmlElement CustomerAddRq = CustomerQBXMLAdd.CreateElement("CustomerAddRq");
                                                QBXMLMsgsRqAdd.AppendChild(CustomerAddRq);
                                                CustomerAddRq.SetAttribute("requestID", "1");

                                                System.Xml.XmlElement CustomerAdd = CustomerQBXMLAdd.CreateElement("CustomerAdd");
                                                CustomerAddRq.AppendChild(CustomerAdd);

                                                System.Xml.XmlElement Name = CustomerQBXMLAdd.CreateElement("Name");
                                                // Name is the untrimmed level on its own. The parent
                                                // path built below comes from trimmed levels 0 to
                                                // i-1.
                                                Name.InnerText = parentSubname[i];
                                                CustomerAdd.AppendChild(Name);

                                                // For lower levels, ParentRef/FullName joins the
                                                // trimmed earlier levels with trailing colons.
                                                // Adding Grandchild under Parent:Child gives the
                                                // parent path Parent:Child:. If those levels trim to
                                                // nothing, no ParentRef is sent.
                                                if (i > 0 && parentSubname[i] != null && parentSubname[i] != string.Empty)
                                                {
                                                    System.Xml.XmlElement FullName = CustomerQBXMLAdd.CreateElement("FullName");
                                                    for (y = 0; y <= i - 1; y++)
                                                    {

                                                        if (parentSubname[y].Trim() != string.Empty)
                                                        {

                                                            FullName.InnerText += parentSubname[y].Trim() + ":";
                                                        }
                                                    }
                                                    if (FullName.InnerText != string.Empty)
                                                    {
                                                        System.Xml.XmlElement ParentRef = CustomerQBXMLAdd.CreateElement("ParentRef");
                                                        CustomerAdd.AppendChild(ParentRef);
                                                        ParentRef.AppendChild(FullName);
                                                    }
                                                }

                                                // BillAddress is appended when any bill column
                                                // exists in the table, even if every bill cell in
                                                // this row is empty, and then an empty BillAddress
                                                // element is sent. Its children are added in the
                                                // order Addr1 to Addr5, City, State, PostalCode,
                                                // Country, Note.
                                                if (dt.Columns.Contains("BillAddr1") || dt.Columns.Contains("BillAddr2") || dt.Columns.Contains("BillAddr3") || dt.Columns.Contains("BillAddr4") || dt.Columns.Contains("BillAddr5") || dt.Columns.Contains("BillCity") || dt.Columns.Contains("BillState") || dt.Columns.Contains("BillPostalCode") || dt.Columns.Contains("BillCountry") || dt.Columns.Contains("BillNote"))
                                                {
                                                    // Attached to CustomerAdd before its children are
                                                    // known. Each child below is added only when its
                                                    // column exists and the cell is non-empty.
                                                    System.Xml.XmlElement BillAddress = CustomerQBXMLAdd.CreateElement("BillAddress");
                                                    CustomerAdd.AppendChild(BillAddress);
                                                    if (dt.Columns.Contains("BillAddr1") && tblRow["BillAddr1"].ToString() != string.Empty)
                                                    {

                                                        System.Xml.XmlElement Addr1 = CustomerQBXMLAdd.CreateElement("Addr1");
                                                        Addr1.InnerText = tblRow["BillAddr1"].ToString();
                                                        BillAddress.AppendChild(Addr1);
                                                    }
                                                    if (dt.Columns.Contains("BillAddr2") && tblRow["BillAddr2"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Addr2 = CustomerQBXMLAdd.CreateElement("Addr2");
                                                        Addr2.InnerText = tblRow["BillAddr2"].ToString();
                                                        BillAddress.AppendChild(Addr2);
                                                    }
                                                    if (dt.Columns.Contains("BillAddr3") && tblRow["BillAddr3"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Addr3 = CustomerQBXMLAdd.CreateElement("Addr3");
                                                        Addr3.InnerText = tblRow["BillAddr3"].ToString();
                                                        BillAddress.AppendChild(Addr3);
                                                    }
                                                    if (dt.Columns.Contains("BillAddr4") && tblRow["BillAddr4"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Addr4 = CustomerQBXMLAdd.CreateElement("Addr4");
                                                        Addr4.InnerText = tblRow["BillAddr4"].ToString();
                                                        BillAddress.AppendChild(Addr4);
                                                    }
                                                    if (dt.Columns.Contains("BillAddr5") && tblRow["BillAddr5"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Addr5 = CustomerQBXMLAdd.CreateElement("Addr5");
                                                        Addr5.InnerText = tblRow["BillAddr5"].ToString();
                                                        BillAddress.AppendChild(Addr5);
                                                    }
                                                    if (dt.Columns.Contains("BillCity") && tblRow["BillCity"].ToString() != string.Empty)
                                                    {

                                                        System.Xml.XmlElement City = CustomerQBXMLAdd.CreateElement("City");
                                                        City.InnerText = tblRow["BillCity"].ToString();
                                                        BillAddress.AppendChild(City);
                                                    }
                                                    if (dt.Columns.Contains("BillState") && tblRow["BillState"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement State = CustomerQBXMLAdd.CreateElement("State");
                                                        State.InnerText = tblRow["BillState"].ToString();
                                                        BillAddress.AppendChild(State);

                                                    }
                                                    if (dt.Columns.Contains("BillPostalCode") && tblRow["BillPostalCode"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Postal = CustomerQBXMLAdd.CreateElement("PostalCode");
                                                        Postal.InnerText = tblRow["BillPostalCode"].ToString();
                                                        BillAddress.AppendChild(Postal);

                                                    }
                                                    if (dt.Columns.Contains("BillCountry") && tblRow["BillCountry"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Country = CustomerQBXMLAdd.CreateElement("Country");
                                                        Country.InnerText = tblRow["BillCountry"].ToString();
                                                        BillAddress.AppendChild(Country);
                                                    }
                                                    if (dt.Columns.Contains("BillNote") && tblRow["BillNote"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Note = CustomerQBXMLAdd.CreateElement("Note");
                                                        Note.InnerText = tblRow["BillNote"].ToString();
                                                        BillAddress.AppendChild(Note);
                                                    }
                                                }
                                                // ShipAddress follows the same rule: it is present
                                                // whenever any ship column exists, it may be empty,
                                                // and its children come in the same order as the
                                                // bill address.
                                                if (dt.Columns.Contains("ShipAddr1") || dt.Columns.Contains("ShipAddr2") || dt.Columns.Contains("ShipAddr3") || dt.Columns.Contains("ShipAddr4") || dt.Columns.Contains("ShipAddr5") || dt.Columns.Contains("ShipCity") || dt.Columns.Contains("ShipState") || dt.Columns.Contains("ShipPostalCode") || dt.Columns.Contains("ShipCountry") || dt.Columns.Contains("ShipNote"))
                                                {
                                                    System.Xml.XmlElement ShippingAddress = CustomerQBXMLAdd.CreateElement("ShipAddress");
                                                    CustomerAdd.AppendChild(ShippingAddress);
                                                    if (dt.Columns.Contains("ShipAddr1") && tblRow["ShipAddr1"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Addr1 = CustomerQBXMLAdd.CreateElement("Addr1");
                                                        Addr1.InnerText = tblRow["ShipAddr1"].ToString();
                                                        ShippingAddress.AppendChild(Addr1);
                                                    }
                                                    if (dt.Columns.Contains("ShipAddr2") && tblRow["ShipAddr2"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Addr2 = CustomerQBXMLAdd.CreateElement("Addr2");
                                                        Addr2.InnerText = tblRow["ShipAddr2"].ToString();
                                                        ShippingAddress.AppendChild(Addr2);
                                                    }
                                                    if (dt.Columns.Contains("ShipAddr3") && tblRow["ShipAddr3"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Addr3 = CustomerQBXMLAdd.CreateElement("Addr3");
                                                        Addr3.InnerText = tblRow["ShipAddr3"].ToString();
                                                        ShippingAddress.AppendChild(Addr3);
                                                    }
                                                    if (dt.Columns.Contains("ShipAddr4") && tblRow["ShipAddr4"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Addr4 = CustomerQBXMLAdd.CreateElement("Addr4");
                                                        Addr4.InnerText = tblRow["ShipAddr4"].ToString();
                                                        ShippingAddress.AppendChild(Addr4);
                                                    }
                                                    if (dt.Columns.Contains("ShipAddr5") && tblRow["ShipAddr5"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Addr5 = CustomerQBXMLAdd.CreateElement("Addr5");
                                                        Addr5.InnerText = tblRow["ShipAddr5"].ToString();
                                                        ShippingAddress.AppendChild(Addr5);
                                                    }
                                                    if (dt.Columns.Contains("ShipCity") && tblRow["ShipCity"].ToString() != string.Empty)
                                                    {

                                                        System.Xml.XmlElement City = CustomerQBXMLAdd.CreateElement("City");
                                                        City.InnerText = tblRow["ShipCity"].ToString();
                                                        ShippingAddress.AppendChild(City);

                                                    }
                                                    if (dt.Columns.Contains("ShipState") && tblRow["ShipState"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement State = CustomerQBXMLAdd.CreateElement("State");
                                                        State.InnerText = tblRow["ShipState"].ToString();
                                                        ShippingAddress.AppendChild(State);

                                                    }
                                                    if (dt.Columns.Contains("ShipPostalCode") && tblRow["ShipPostalCode"].ToString() != string.Empty)
                                                    {

                                                        System.Xml.XmlElement Postal = CustomerQBXMLAdd.CreateElement("PostalCode");
                                                        Postal.InnerText = tblRow["ShipPostalCode"].ToString();
                                                        ShippingAddress.AppendChild(Postal);

                                                    }
                                                    if (dt.Columns.Contains("ShipCountry") && tblRow["ShipCountry"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Country = CustomerQBXMLAdd.CreateElement("Country");
                                                        Country.InnerText = tblRow["ShipCountry"].ToString();
                                                        ShippingAddress.AppendChild(Country);

                                                    }
                                                    if (dt.Columns.Contains("ShipNote") && tblRow["ShipNote"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Note = CustomerQBXMLAdd.CreateElement("Note");
                                                        Note.InnerText = tblRow["ShipNote"].ToString();
                                                        ShippingAddress.AppendChild(Note);
                                                    }
                                                }

                                                // Phone, Fax and Email go directly under
                                                // CustomerAdd, after the addresses, each one only
                                                // when its cell is non-empty. Address cells come
                                                // from the same row that names the customer, so
                                                // every level added for a nested name gets the same
                                                // contact details.
                                                if (dt.Columns.Contains("Phone") || dt.Columns.Contains("Fax") || dt.Columns.Contains("Email"))
                                                {
                                                    if (dt.Columns.Contains("Phone") && tblRow["Phone"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Phone = CustomerQBXMLAdd.CreateElement("Phone");
                                                        Phone.InnerText = tblRow["Phone"].ToString();
                                                        CustomerAdd.AppendChild(Phone);
                                                    }
                                                    if (dt.Columns.Contains("Fax") && tblRow["Fax"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Fax = CustomerQBXMLAdd.CreateElement("Fax");
                                                        Fax.InnerText = tblRow["Fax"].ToString();
                                                        CustomerAdd.AppendChild(Fax);
                                                    }
                                                    if (dt.Columns.Contains("Email") && tblRow["Email"].ToString() != string.Empty)
                                                    {
                                                        System.Xml.XmlElement Email = CustomerQBXMLAdd.CreateElement("Email");
                                                        Email.InnerText = tblRow["Email"].ToString();
                                                        CustomerAdd.AppendChild(Email);
                                                    }
                                                }

                                                // The add request is sent the same way as the query.
                                                // In desktop mode the session is restarted first,
                                                // otherwise ticketvalue is used.
                                                string customerinput1 = CustomerQBXMLAdd.OuterXml;
                                                string customeroutput1 = string.Empty;
                                                try
                                                {
                                                    // Restarting the session here means the add runs on
                                                    // a session opened just for it.
                                                    if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                                    {
                                                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                                        CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                                        customeroutput1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, customerinput1);
                                                    }
                                                    else
                                                    {
                                                        customeroutput1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, customerinput1);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // A failed add request is only logged, and the loop
                                                    // goes on with the next level, which may then fail
                                                    // to find its parent.
                                                    CommonUtilities.WriteErrorLog(ex.Message);
                                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                }
                                                finally
                                                {
                                                    // This block also runs after a caught exception, but
                                                    // then the output is empty and it is skipped. As
                                                    // with the query, LoadXml here is outside the try.
                                                    if (customeroutput1 != string.Empty)
                                                    {
                                                        System.Xml.XmlDocument CustomerDoc = new System.Xml.XmlDocument();
                                                        CustomerDoc.LoadXml(customeroutput1);
                                                        System.Xml.XmlNodeList customeroutputresponse = CustomerDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerAddRs");
                                                        foreach (System.Xml.XmlNode oNode in customeroutputresponse)
                                                        {
                                                            // Only Error on CustomerAddRs opens the ErrorSummary
                                                            // dialog with QuickBooks' status message, and Warn
                                                            // is not reported. The dialog is modal, so the
                                                            // import waits until it is closed.
                                                            if (oNode.Attributes["statusSeverity"].Value.ToString() == "Error")
                                                            {
                                                                ErrorSummary errorSummary = new ErrorSummary("New Customer could not be created into QuickBooks \n " + oNode.Attributes["statusMessage"].Value.ToString() + "\n");
                                                                errorSummary.ShowDialog();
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
                    #endregion
                    #region SpecialItemQueryAndSpecialItemAddAtDetailLevel

                    // Every row with a non-empty item name is checked, whatever the SkipListFlag
                    // setting.
                    if (dt.Columns.Contains("ItemFullName") && tblRow["ItemFullName"].ToString() != string.Empty)
                    {
                        // Split the same way as customer names: hierarchical names become one
                        // entry per level, and a single name sits in slot 0 of a 15-slot array
                        // whose empty slots are skipped.
                        string FullNameOfItem = tblRow["ItemFullName"].ToString(); string[] parentSubName = new string[15];

                        if (FullNameOfItem.Contains(":"))
                        {
                            parentSubName = FullNameOfItem.Split(':');
                        }
                        else
                        {
                            parentSubName[0] = tblRow["ItemFullName"].ToString();

                        }

                        // Missing default settings end the import with null the first time a row
                        // names an item, even though the first pass finished. Customers added for
                        // earlier rows, or for this row above, stay in QuickBooks.
                        if (defaultSettings == null)
                        {
                            // The same message-code text is written to the error log and shown in
                            // a modal box, and the run then stops.
                            CommonUtilities.WriteErrorLog(MessageCodes.GetValue("Weltevia Axis MSG098"));
                            MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG098"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return null;
                        }

                        // These values are computed once per row, before the level loop. strRate
                        // becomes the price for every item level created from this row.
                        string strTaxRateTax = string.Empty;
                        string strTaxRateTaxInclude = string.Empty;
                        string strRate = string.Empty;
                        string strTaxCode = string.Empty;
                        // With GrossToNet "1", a rate that includes tax can be turned into a net
                        // price using the rate of the row's sales tax code.
                        if (defaultSettings.GrossToNet == "1")
                        {
                            // The tax code's full name and its rate are looked up through
                            // QBCommonUtilities with QBFileName. Without a SalesTaxCodeFullName
                            // cell, strTaxRateTax stays empty and no net conversion happens.
                            if (dt.Columns.Contains("SalesTaxCodeFullName") && tblRow["SalesTaxCodeFullName"].ToString() != string.Empty)
                            {
                                string st = tblRow["SalesTaxCodeFullName"].ToString();
                                strTaxCode = QBCommonUtilities.GetItemSaleTaxFullName(QBFileName, st);
                                strTaxRateTax = QBCommonUtilities.GetTaxRateFromSalesTaxCode(QBFileName, strTaxCode);
                            }

                            // IsTaxIncluded: an integer becomes "true" when above zero and "false"
                            // otherwise, so 2 gives "true" while 0 and -1 give "false". Other text
                            // is kept in lowercase, so TRUE gives "true" and Yes gives "yes".
                            // Empty and <None> leave it empty.
                            if (dt.Columns.Contains("IsTaxIncluded") && tblRow["IsTaxIncluded"].ToString() != string.Empty && tblRow["IsTaxIncluded"].ToString() != "<None>")
                            {
                                int number;
                                // Only the success of TryParse is used here. The value is
                                // converted again on the next line.
                                if (int.TryParse(tblRow["IsTaxIncluded"].ToString(), out number))
                                {
                                    strTaxRateTaxInclude = Convert.ToInt32(tblRow["IsTaxIncluded"].ToString()) > 0 ? "true" : "false";
                                }
                                else
                                {
                                    string strTaxRateTaxInclude01 = string.Empty;
                                    if (tblRow["IsTaxIncluded"].ToString().ToLower() == "true")
                                        strTaxRateTaxInclude = tblRow["IsTaxIncluded"].ToString().ToLower();
                                    else
                                        strTaxRateTaxInclude = tblRow["IsTaxIncluded"].ToString().ToLower();

                                }
                            }
                            if (dt.Columns.Contains("Rate") && tblRow["Rate"].ToString() != string.Empty)
                            {
                                decimal strrateAmount;
                                strrateAmount = 0;
                                // The net conversion runs only when both a tax rate and an
                                // inclusion flag were found and the flag reads "true". In every
                                // other case the fallback at the end of this block rounds the
                                // gross rate.
                                if (strTaxRateTax != string.Empty && strTaxRateTaxInclude != string.Empty)
                                {
                                    // Integer flags have already been turned into "true" or
                                    // "false" above, and only a "true" value enters here.
                                    if (strTaxRateTaxInclude == "true" || strTaxRateTaxInclude == "1")
                                    {
                                        // A rate that does not parse as a decimal is passed on as
                                        // its raw text and becomes the item's price as written.
                                        if (!decimal.TryParse(tblRow["Rate"].ToString(), out strrateAmount))
                                        {
                                            strRate = tblRow["Rate"].ToString();
                                        }
                                        else
                                        {
                                            decimal Rateamount = Convert.ToDecimal(tblRow["Rate"].ToString());

                                            // Only for CountryVersion AU, UK or CA is the rate
                                            // divided by one plus the tax percentage: a rate of
                                            // 110 with a tax rate of 10 gives 110 / 1.1 = 100. For
                                            // other country versions strrateAmount keeps the rate
                                            // parsed by TryParse above.
                                            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                                            {
                                                // The tax rate text is read with the invariant
                                                // culture, so it needs '.' as its decimal separator
                                                // no matter what the machine's culture is.
                                                decimal taxcalculation = Convert.ToDecimal(strTaxRateTax, CultureInfo.InvariantCulture);
                                                strrateAmount = Rateamount / (Decimal.One + taxcalculation / 100);
                                            }

                                            // Rounded to five places, halves going to even: 100 /
                                            // 1.15 gives 86.95652.
                                            strRate = Convert.ToString(Math.Round(strrateAmount, 5));
                                        }
                                    }
                                }
                                // Fallback for every case the net conversion did not set: a
                                // parsable rate is rounded to five places, and any other text is
                                // kept unchanged.
                                if (strRate == string.Empty)
                                {
                                    strRate = decimal.TryParse(tblRow["Rate"].ToString(), out strrateAmount) ? Convert.ToString(Math.Round(strrateAmount, 5)) : tblRow["Rate"].ToString();
                                }
                            }
                        }
                        else
                        {

                            // Without GrossToNet "1", the gross rate is only rounded, for example
                            // 3.1415926 becomes 3.14159. Unparsable text is kept unchanged, and
                            // with no Rate cell strRate stays empty.
                            if (dt.Columns.Contains("Rate") && tblRow["Rate"].ToString() != string.Empty)
                            {
                                decimal strrateAmount;
                                strRate = decimal.TryParse(tblRow["Rate"].ToString(), out strrateAmount) ? Convert.ToString(Math.Round(strrateAmount, 5)) : tblRow["Rate"].ToString();
                            }
                        }
                        // One query per level, from the top down, so that each parent item exists
                        // before its child refers to it.
                        for (int i = 0; i < parentSubName.Length; i++)
                        {
                            int y = 0;
                            int u = 0;
                            // Null slots and empty segments are skipped, as for customers.
                            if (parentSubName[i] != null && parentSubName[i] != string.Empty)
                            {
                                // Same envelope as the customer requests, with an ItemQueryRq that
                                // covers every item kind.
                                System.Xml.XmlDocument ItemQBXML = new System.Xml.XmlDocument();
                                ItemQBXML.AppendChild(ItemQBXML.CreateXmlDeclaration("1.0", null, null));
                                ItemQBXML.AppendChild(ItemQBXML.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                System.Xml.XmlElement QBXML = ItemQBXML.CreateElement("QBXML");
                                ItemQBXML.AppendChild(QBXML);

                                System.Xml.XmlElement QBXMLMsgsRq = ItemQBXML.CreateElement("QBXMLMsgsRq");
                                QBXML.AppendChild(QBXMLMsgsRq);
                                QBXMLMsgsRq.SetAttribute("onError", "stopOnError");

                                System.Xml.XmlElement ItemQueryRq = ItemQBXML.CreateElement("ItemQueryRq");
                                QBXMLMsgsRq.AppendChild(ItemQueryRq);
                                ItemQueryRq.SetAttribute("requestID", "1");


                                // For lower levels the query name joins the trimmed levels 0 to i
                                // with trailing colons. The top level is sent untrimmed and
                                // without a colon.
                                if (i > 0)
                                {
                                    if (parentSubName[i] != null && parentSubName[i] != string.Empty)
                                    {
                                        System.Xml.XmlElement FullName = ItemQBXML.CreateElement("FullName");
                                        for (u = 0; u <= i; u++)
                                        {

                                            if (parentSubName[u].Trim() != string.Empty)
                                            {

                                                FullName.InnerText += parentSubName[u].Trim() + ":";
                                            }
                                        }
                                        if (FullName.InnerText != string.Empty)
                                            ItemQueryRq.AppendChild(FullName);
                                    }
                                }
                                else
                                {
                                    System.Xml.XmlElement FullName = ItemQBXML.CreateElement("FullName");
                                    FullName.InnerText = parentSubName[i];
                                    ItemQueryRq.AppendChild(FullName);
                                }

                                // Kept empty until a reply arrives, so a request that throws
                                // leaves nothing for the finally block to parse.
                                string iteminput1 = ItemQBXML.OuterXml;
                                string itemoutput1 = string.Empty;
                                try
                                {
                                    // Desktop mode ends the session and starts a fresh one on
                                    // QBFileName before the query, then stores the new ticket.
                                    if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                    {
                                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                        CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                        itemoutput1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, iteminput1);
                                    }
                                    else
                                    {
                                        // Non-desktop mode sends the query with the stored
                                        // ticketvalue.
                                        itemoutput1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, iteminput1);
                                    }
                                }
                                catch (Exception ex)
                                {

                                    // A failed query is only logged, and this level is then
                                    // neither confirmed nor added.
                                    CommonUtilities.WriteErrorLog(ex.Message);
                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                }
                                finally
                                {
                                    // LoadXml runs in the finally block, outside the try, so a
                                    // malformed non-empty reply throws out of the method.
                                    if (itemoutput1 != string.Empty)
                                    {
                                        System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                                        xmldoc.LoadXml(itemoutput1);
                                        string statusSeverity = string.Empty;
                                        System.Xml.XmlNodeList ItemQueryResponse = xmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs");
                                        foreach (System.Xml.XmlNode oNode in ItemQueryResponse)
                                        {
                                            // The last ItemQueryRs node decides. An empty result
                                            // leaves statusSeverity empty and nothing is added.
                                            statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                                        }
                                        xmldoc.RemoveAll();
                                        // Error or Warn on the query is treated as a missing item
                                        // level, and an add request follows according to the
                                        // default item type.
                                        if (statusSeverity == "Error" || statusSeverity == "Warn")
                                        {
                                            #region SpecialItemAdd
                                            // The item kind comes from defaultSettings.Type. Only
                                            // NonInventoryPart, Service and InventoryPart are
                                            // handled, each by its own if, so any other value
                                            // means a missing item is not created.
                                            if (defaultSettings.Type == "NonInventoryPart")
                                            {
                                                // A non-inventory item request built with the same
                                                // declaration, version instruction and stopOnError
                                                // envelope as the queries.
                                                System.Xml.XmlDocument NonItemAddQBXML = new System.Xml.XmlDocument();
                                                NonItemAddQBXML.AppendChild(NonItemAddQBXML.CreateXmlDeclaration("1.0", null, null));
                                                NonItemAddQBXML.AppendChild(NonItemAddQBXML.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                                System.Xml.XmlElement NonItemAddQBXMLAdd = NonItemAddQBXML.CreateElement("QBXML");
                                                NonItemAddQBXML.AppendChild(NonItemAddQBXMLAdd);

                                                System.Xml.XmlElement NonItemAddQBXMLMsgsRqAdd = NonItemAddQBXML.CreateElement("QBXMLMsgsRq");
                                                NonItemAddQBXMLAdd.AppendChild(NonItemAddQBXMLMsgsRqAdd);
                                                NonItemAddQBXMLMsgsRqAdd.SetAttribute("onError", "stopOnError");

                                                // ItemNonInventoryAddRq wraps one
                                                // ItemNonInventoryAdd. Its response is read back as
                                                // ItemNonInventoryAddRs below.
                                                System.Xml.XmlElement NonItemAddRq = NonItemAddQBXML.CreateElement("ItemNonInventoryAddRq");
                                                NonItemAddQBXMLMsgsRqAdd.AppendChild(NonItemAddRq);
                                                NonItemAddRq.SetAttribute("requestID", "1");

                                                System.Xml.XmlElement ItemNonInventoryAdd = NonItemAddQBXML.CreateElement("ItemNonInventoryAdd");
                                                NonItemAddRq.AppendChild(ItemNonInventoryAdd);

                                                // Name is the untrimmed level text, and the parent
                                                // path below uses the trimmed earlier levels.
                                                System.Xml.XmlElement Name = NonItemAddQBXML.CreateElement("Name");
                                                Name.InnerText = parentSubName[i];
                                                ItemNonInventoryAdd.AppendChild(Name);

                                                // ParentRef/FullName lists levels 0 to i-1, each
                                                // followed by a colon. It is omitted for the top
                                                // level and when the earlier levels trim to nothing.
                                                if (i > 0 && parentSubName[i] != null && parentSubName[i] != string.Empty)
                                                {
                                                    System.Xml.XmlElement FullName = NonItemAddQBXML.CreateElement("FullName");
                                                    for (y = 0; y <= i - 1; y++)
                                                    {

                                                        if (parentSubName[y].Trim() != string.Empty)
                                                        {

                                                            FullName.InnerText += parentSubName[y].Trim() + ":";
                                                        }
                                                    }
                                                    if (FullName.InnerText != string.Empty)
                                                    {
                                                        System.Xml.XmlElement ParentRef = NonItemAddQBXML.CreateElement("ParentRef");
                                                        ItemNonInventoryAdd.AppendChild(ParentRef);
                                                        ParentRef.AppendChild(FullName);
                                                    }
                                                }

                                                // A default tax code is sent only when it is
                                                // non-empty and shorter than 4 characters. Codes of
                                                // 1 to 3 characters are included, and longer ones
                                                // are left out.
                                                if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                                {
                                                    System.Xml.XmlElement SalesTaxCodeRef = NonItemAddQBXML.CreateElement("SalesTaxCodeRef");
                                                    ItemNonInventoryAdd.AppendChild(SalesTaxCodeRef);
                                                    System.Xml.XmlElement FullName = NonItemAddQBXML.CreateElement("FullName");
                                                    FullName.InnerText = defaultSettings.TaxCode;
                                                    SalesTaxCodeRef.AppendChild(FullName);
                                                }
                                                // SalesOrPurchase gathers Desc, Price and
                                                // AccountRef, and it is appended only if at least
                                                // one of them was added, so an empty element is
                                                // never sent.
                                                System.Xml.XmlElement SalesOrPurchase = NonItemAddQBXML.CreateElement("SalesOrPurchase");
                                                bool nonititemsalesOrpurchase = false;
                                                // The item description comes from the Description
                                                // column, not the Desc column that fed the charge
                                                // entry, so the two can differ.
                                                if (dt.Columns.Contains("Description") && tblRow["Description"].ToString() != string.Empty)
                                                {
                                                    System.Xml.XmlElement Desc = NonItemAddQBXML.CreateElement("Desc");
                                                    Desc.InnerText = tblRow["Description"].ToString();
                                                    SalesOrPurchase.AppendChild(Desc);
                                                    nonititemsalesOrpurchase = true;
                                                }
                                                // The price is strRate from above. With GrossToNet
                                                // it may already be the net figure, and for
                                                // unparsable input it is the raw text.
                                                if (dt.Columns.Contains("Rate") && tblRow["Rate"].ToString() != string.Empty)
                                                {
                                                    System.Xml.XmlElement Price = NonItemAddQBXML.CreateElement("Price");
                                                    Price.InnerText = strRate;
                                                    SalesOrPurchase.AppendChild(Price);
                                                    nonititemsalesOrpurchase = true;
                                                }
                                                // The income account comes from the default
                                                // settings, not from the row.
                                                if (defaultSettings.IncomeAccount != string.Empty)
                                                {
                                                    System.Xml.XmlElement AccountRef = NonItemAddQBXML.CreateElement("AccountRef");
                                                    SalesOrPurchase.AppendChild(AccountRef);
                                                    System.Xml.XmlElement FullName = NonItemAddQBXML.CreateElement("FullName");
                                                    FullName.InnerText = defaultSettings.IncomeAccount;
                                                    AccountRef.AppendChild(FullName);
                                                    nonititemsalesOrpurchase = true;
                                                }
                                                // SalesOrPurchase was built without a parent, so
                                                // nothing reaches the request unless this append
                                                // runs.
                                                if (nonititemsalesOrpurchase)
                                                {
                                                    ItemNonInventoryAdd.AppendChild(SalesOrPurchase);
                                                }
                                                string item01 = NonItemAddQBXML.OuterXml;
                                                string output01 = string.Empty;
                                                try
                                                {
                                                    // Item adds go straight to QBSessionTicket, without
                                                    // the desktop-mode session restart used for the
                                                    // queries. Here LoadXml is inside the try, so a
                                                    // malformed reply is logged instead of thrown.
                                                    output01 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, item01);
                                                    System.Xml.XmlDocument xmldoc01 = new System.Xml.XmlDocument();
                                                    xmldoc01.LoadXml(output01);
                                                    string statusSeverity01 = string.Empty;
                                                    string statusMessage01 = string.Empty;
                                                    System.Xml.XmlNodeList ItemNonInventoryAddRs = xmldoc01.SelectNodes("/QBXML/QBXMLMsgsRs/ItemNonInventoryAddRs");
                                                    // Severity and message are both taken from the last
                                                    // ItemNonInventoryAddRs node. The statusMessage
                                                    // attribute is read together with the severity.
                                                    foreach (System.Xml.XmlNode oNode in ItemNonInventoryAddRs)
                                                    {
                                                        statusSeverity01 = oNode.Attributes["statusSeverity"].Value.ToString();
                                                        statusMessage01 = oNode.Attributes["statusMessage"].Value.ToString();
                                                    }
                                                    xmldoc01.RemoveAll();
                                                    // Error and Warn both show a modal ErrorSummary and
                                                    // are logged. This differs from the customer add,
                                                    // where only Error is shown.
                                                    if (statusSeverity01 == "Error" || statusSeverity01 == "Warn")
                                                    {
                                                        ErrorSummary exceptionView = new ErrorSummary(statusMessage01);
                                                        exceptionView.ShowDialog();
                                                        CommonUtilities.WriteErrorLog(statusMessage01);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    CommonUtilities.WriteErrorLog(ex.Message);
                                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                }
                                            }
                                            // Service items are built like non-inventory items,
                                            // under ItemServiceAddRq and ItemServiceAdd. The Type
                                            // tests are separate ifs on one string, so at most one
                                            // of them matches.
                                            if (defaultSettings.Type == "Service")
                                            {
                                                System.Xml.XmlDocument SerItemAddQBXML = new System.Xml.XmlDocument();
                                                SerItemAddQBXML.AppendChild(SerItemAddQBXML.CreateXmlDeclaration("1.0", null, null));
                                                SerItemAddQBXML.AppendChild(SerItemAddQBXML.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                                System.Xml.XmlElement SerItemAddQBXMLAdd = SerItemAddQBXML.CreateElement("QBXML");
                                                SerItemAddQBXML.AppendChild(SerItemAddQBXMLAdd);

                                                System.Xml.XmlElement SerItemAddQBXMLMsgsRqAdd = SerItemAddQBXML.CreateElement("QBXMLMsgsRq");
                                                SerItemAddQBXMLAdd.AppendChild(SerItemAddQBXMLMsgsRqAdd);
                                                SerItemAddQBXMLMsgsRqAdd.SetAttribute("onError", "stopOnError");

                                                // The reply for this request is read back as
                                                // ItemServiceAddRs.
                                                System.Xml.XmlElement SerItemAddRq = SerItemAddQBXML.CreateElement("ItemServiceAddRq");
                                                SerItemAddQBXMLMsgsRqAdd.AppendChild(SerItemAddRq);
                                                SerItemAddRq.SetAttribute("requestID", "1");

                                                System.Xml.XmlElement ItemServiceAdd = SerItemAddQBXML.CreateElement("ItemServiceAdd");
                                                SerItemAddRq.AppendChild(ItemServiceAdd);

                                                System.Xml.XmlElement Name = SerItemAddQBXML.CreateElement("Name");
                                                Name.InnerText = parentSubName[i];
                                                ItemServiceAdd.AppendChild(Name);

                                                if (i > 0 && parentSubName[i] != null && parentSubName[i] != string.Empty)
                                                {
                                                    System.Xml.XmlElement FullName = SerItemAddQBXML.CreateElement("FullName");
                                                    for (y = 0; y <= i - 1; y++)
                                                    {

                                                        if (parentSubName[y].Trim() != string.Empty)
                                                        {

                                                            FullName.InnerText += parentSubName[y].Trim() + ":";
                                                        }
                                                    }
                                                    if (FullName.InnerText != string.Empty)
                                                    {
                                                        System.Xml.XmlElement ParentRef = SerItemAddQBXML.CreateElement("ParentRef");
                                                        ItemServiceAdd.AppendChild(ParentRef);
                                                        ParentRef.AppendChild(FullName);
                                                    }

                                                }

                                                // The same 1-to-3-character rule applies to the
                                                // default tax code on service items.
                                                if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                                {
                                                    System.Xml.XmlElement SalesTaxCodeRef = SerItemAddQBXML.CreateElement("SalesTaxCodeRef");
                                                    ItemServiceAdd.AppendChild(SalesTaxCodeRef);
                                                    System.Xml.XmlElement FullName = SerItemAddQBXML.CreateElement("FullName");
                                                    FullName.InnerText = defaultSettings.TaxCode;
                                                    SalesTaxCodeRef.AppendChild(FullName);
                                                }

                                                System.Xml.XmlElement SalesOrPurchase = SerItemAddQBXML.CreateElement("SalesOrPurchase");
                                                bool ServiceItemSalesOrPurchase = false;
                                                if (dt.Columns.Contains("Description") && tblRow["Description"].ToString() != string.Empty)//Descsales<Desc>
                                                {
                                                    System.Xml.XmlElement Description = SerItemAddQBXML.CreateElement("Desc");
                                                    Description.InnerText = tblRow["Description"].ToString();
                                                    SalesOrPurchase.AppendChild(Description);
                                                    ServiceItemSalesOrPurchase = true;
                                                }
                                                // The service price is the same per-row strRate used
                                                // for the other item kinds.
                                                if (dt.Columns.Contains("Rate") && tblRow["Rate"].ToString() != string.Empty)
                                                {
                                                    System.Xml.XmlElement Price = SerItemAddQBXML.CreateElement("Price");
                                                    Price.InnerText = strRate;
                                                    SalesOrPurchase.AppendChild(Price);
                                                    ServiceItemSalesOrPurchase = true;
                                                }

                                                // The income account is the only account reference
                                                // sent for service items, and it sits inside
                                                // SalesOrPurchase.
                                                if (defaultSettings.IncomeAccount != string.Empty)
                                                {
                                                    System.Xml.XmlElement AccountRef = SerItemAddQBXML.CreateElement("AccountRef");
                                                    SalesOrPurchase.AppendChild(AccountRef);
                                                    System.Xml.XmlElement FullName = SerItemAddQBXML.CreateElement("FullName");
                                                    FullName.InnerText = defaultSettings.IncomeAccount;
                                                    AccountRef.AppendChild(FullName);
                                                    ServiceItemSalesOrPurchase = true;
                                                }
                                                // The wrapper is attached only when it received at
                                                // least one child.
                                                if (ServiceItemSalesOrPurchase)
                                                {
                                                    ItemServiceAdd.AppendChild(SalesOrPurchase);
                                                }
                                                string serviceitem = SerItemAddQBXML.OuterXml;
                                                string serviceitemoutput = string.Empty;
                                                try
                                                {
                                                    // Sent on QBSessionTicket without a session restart.
                                                    // Both the reply parsing and any exception stay
                                                    // inside this try.
                                                    serviceitemoutput = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, serviceitem);
                                                    System.Xml.XmlDocument xmldoc01 = new System.Xml.XmlDocument();
                                                    xmldoc01.LoadXml(serviceitemoutput);
                                                    string statusSeverity01 = string.Empty;
                                                    string statusMessage01 = string.Empty;
                                                    System.Xml.XmlNodeList ItemServiceAddRs = xmldoc01.SelectNodes("/QBXML/QBXMLMsgsRs/ItemServiceAddRs");
                                                    foreach (System.Xml.XmlNode oNode in ItemServiceAddRs)
                                                    {
                                                        statusSeverity01 = oNode.Attributes["statusSeverity"].Value.ToString();
                                                        statusMessage01 = oNode.Attributes["statusMessage"].Value.ToString();
                                                    }
                                                    xmldoc01.RemoveAll();
                                                    // Error or Warn shows the status message in a modal
                                                    // dialog and writes it to the error log.
                                                    if (statusSeverity01 == "Error" || statusSeverity01 == "Warn")
                                                    {
                                                        ErrorSummary exceptionView = new ErrorSummary(statusMessage01);
                                                        exceptionView.ShowDialog();
                                                        CommonUtilities.WriteErrorLog(statusMessage01);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    CommonUtilities.WriteErrorLog(ex.Message);
                                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                }
                                            }
                                            // Inventory parts put the description, price and
                                            // accounts directly under ItemInventoryAdd, as
                                            // SalesDesc, SalesPrice and the three account
                                            // references, with no SalesOrPurchase wrapper.
                                            if (defaultSettings.Type == "InventoryPart")
                                            {
                                                System.Xml.XmlDocument InvItemAddQBXML = new System.Xml.XmlDocument();
                                                InvItemAddQBXML.AppendChild(InvItemAddQBXML.CreateXmlDeclaration("1.0", null, null));
                                                InvItemAddQBXML.AppendChild(InvItemAddQBXML.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                                System.Xml.XmlElement InvItemAddQBXMLAdd = InvItemAddQBXML.CreateElement("QBXML");
                                                InvItemAddQBXML.AppendChild(InvItemAddQBXMLAdd);

                                                System.Xml.XmlElement InvItemAddQBXMLMsgsRqAdd = InvItemAddQBXML.CreateElement("QBXMLMsgsRq");
                                                InvItemAddQBXMLAdd.AppendChild(InvItemAddQBXMLMsgsRqAdd);
                                                InvItemAddQBXMLMsgsRqAdd.SetAttribute("onError", "stopOnError");

                                                // The reply for this request is read back as
                                                // ItemInventoryAddRs.
                                                System.Xml.XmlElement InvItemAddRq = InvItemAddQBXML.CreateElement("ItemInventoryAddRq");
                                                InvItemAddQBXMLMsgsRqAdd.AppendChild(InvItemAddRq);
                                                InvItemAddRq.SetAttribute("requestID", "1");

                                                System.Xml.XmlElement ItemInventoryAdd = InvItemAddQBXML.CreateElement("ItemInventoryAdd");
                                                InvItemAddRq.AppendChild(ItemInventoryAdd);

                                                System.Xml.XmlElement Name = InvItemAddQBXML.CreateElement("Name");
                                                Name.InnerText = parentSubName[i];
                                                ItemInventoryAdd.AppendChild(Name);

                                                if (i > 0 && parentSubName[i] != null && parentSubName[i] != string.Empty)
                                                {

                                                    System.Xml.XmlElement FullName = InvItemAddQBXML.CreateElement("FullName");
                                                    for (y = 0; y <= i - 1; y++)
                                                    {

                                                        if (parentSubName[y].Trim() != string.Empty)
                                                        {

                                                            FullName.InnerText += parentSubName[y].Trim() + ":";
                                                        }
                                                    }
                                                    if (FullName.InnerText != string.Empty)
                                                    {
                                                        System.Xml.XmlElement ParentRef = InvItemAddQBXML.CreateElement("ParentRef");
                                                        ItemInventoryAdd.AppendChild(ParentRef);
                                                        ParentRef.AppendChild(FullName);
                                                    }
                                                }

                                                if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                                {
                                                    System.Xml.XmlElement SalesTaxCodeRef = InvItemAddQBXML.CreateElement("SalesTaxCodeRef");
                                                    ItemInventoryAdd.AppendChild(SalesTaxCodeRef);
                                                    System.Xml.XmlElement FullName = InvItemAddQBXML.CreateElement("FullName");
                                                    FullName.InnerText = defaultSettings.TaxCode;
                                                    SalesTaxCodeRef.AppendChild(FullName);
                                                }
                                                // The sales description comes from the Description
                                                // column and is sent only when the cell is
                                                // non-empty.
                                                if (dt.Columns.Contains("Description") && tblRow["Description"].ToString() != string.Empty)
                                                {
                                                    System.Xml.XmlElement SalesDesc = InvItemAddQBXML.CreateElement("SalesDesc");
                                                    SalesDesc.InnerText = tblRow["Description"].ToString();
                                                    ItemInventoryAdd.AppendChild(SalesDesc);
                                                }

                                                // SalesPrice uses the per-row strRate, which is
                                                // rounded, or net of tax when GrossToNet applies.
                                                if (dt.Columns.Contains("Rate") && tblRow["Rate"].ToString() != string.Empty)
                                                {
                                                    System.Xml.XmlElement SalesPrice = InvItemAddQBXML.CreateElement("SalesPrice");
                                                    SalesPrice.InnerText = strRate;
                                                    ItemInventoryAdd.AppendChild(SalesPrice);
                                                }

                                                // Each account reference is added only when its
                                                // default setting is non-empty, so an inventory item
                                                // can be requested with some accounts missing.
                                                if (defaultSettings.IncomeAccount != string.Empty)
                                                {
                                                    System.Xml.XmlElement IncomeAccountRef = InvItemAddQBXML.CreateElement("IncomeAccountRef");
                                                    ItemInventoryAdd.AppendChild(IncomeAccountRef);
                                                    System.Xml.XmlElement FullName = InvItemAddQBXML.CreateElement("FullName");
                                                    FullName.InnerText = defaultSettings.IncomeAccount;
                                                    IncomeAccountRef.AppendChild(FullName);
                                                }
                                                // The cost of goods sold account comes from
                                                // defaultSettings.COGSAccount.
                                                if (defaultSettings.COGSAccount != string.Empty)
                                                {
                                                    System.Xml.XmlElement COGSAccountRef = InvItemAddQBXML.CreateElement("COGSAccountRef");
                                                    ItemInventoryAdd.AppendChild(COGSAccountRef);
                                                    System.Xml.XmlElement FullName = InvItemAddQBXML.CreateElement("FullName");
                                                    FullName.InnerText = defaultSettings.COGSAccount;
                                                    COGSAccountRef.AppendChild(FullName);
                                                }
                                                // The asset account comes from
                                                // defaultSettings.AssetAccount and comes last in the
                                                // request.
                                                if (defaultSettings.AssetAccount != string.Empty)
                                                {
                                                    System.Xml.XmlElement AssetAccountRef = InvItemAddQBXML.CreateElement("AssetAccountRef");
                                                    ItemInventoryAdd.AppendChild(AssetAccountRef);
                                                    System.Xml.XmlElement FullName = InvItemAddQBXML.CreateElement("FullName");
                                                    FullName.InnerText = defaultSettings.AssetAccount;
                                                    AssetAccountRef.AppendChild(FullName);
                                                }
                                                string item01 = InvItemAddQBXML.OuterXml;
                                                string output01 = string.Empty;
                                                try
                                                {
                                                    // Sent on QBSessionTicket with no session restart,
                                                    // like the other item adds.
                                                    output01 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, item01);
                                                    System.Xml.XmlDocument xmldoc01 = new System.Xml.XmlDocument();
                                                    xmldoc01.LoadXml(output01);
                                                    string statusSeverity01 = string.Empty;
                                                    string statusMessage01 = string.Empty;
                                                    System.Xml.XmlNodeList ItemInventoryAddRs = xmldoc01.SelectNodes("/QBXML/QBXMLMsgsRs/ItemInventoryAddRs");
                                                    foreach (System.Xml.XmlNode oNode in ItemInventoryAddRs)
                                                    {
                                                        statusSeverity01 = oNode.Attributes["statusSeverity"].Value.ToString();
                                                        statusMessage01 = oNode.Attributes["statusMessage"].Value.ToString();
                                                    }
                                                    xmldoc01.RemoveAll();
                                                    // Error or Warn shows a modal ErrorSummary with
                                                    // QuickBooks' message and logs it. The loop then
                                                    // goes on to the next level.
                                                    if (statusSeverity01 == "Error" || statusSeverity01 == "Warn")
                                                    {
                                                        ErrorSummary exceptionView = new ErrorSummary(statusMessage01);
                                                        exceptionView.ShowDialog();
                                                        CommonUtilities.WriteErrorLog(statusMessage01);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    CommonUtilities.WriteErrorLog(ex.Message);
                                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                }
                                            }
                                            #endregion
                                        }
                                    }
                                }

                            }
                        }
                    }
                    #endregion

                }
                else
                {
                    // Cancellation during the second pass also returns null, even though every
                    // charge entry was built.
                    return null;
                }
            }
            // Reached only after both passes ran through every row. It returns the charge entries
            // from the first pass, while the customers and items created in the second pass live
            // in QuickBooks, not in this collection.
            return StatementChargeEntryCollection;
        }

       
    }



}
