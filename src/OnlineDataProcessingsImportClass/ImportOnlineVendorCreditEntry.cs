/*
 * Turns the rows of a DataTable into vendor credit entries for QuickBooks Online, reading each
 * known column by name and merging rows that share a DocNumber into one entry with several lines.
 * A single shared instance from GetInstance carries the isIgnoreAll flag, which
 * ImportOnlineVendorCreditData clears at the start of each call and checks whenever a value is too
 * long or does not parse. The method walks the rows in order and reports progress through the
 * background worker of the open TransactionImporter form. For each row it starts a new entry,
 * appends lines to an entry already collected under the same DocNumber, or, when the table has no
 * DocNumber column, starts a new entry for that row. A problem value opens a dialog whose answer
 * skips the row, abandons the import with a null result, truncates the value, or keeps it and
 * stops further prompts; worker cancellation also yields null, and otherwise the filled collection
 * is returned.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using EDI.Constant;
using Streams;
using System.Threading;


namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Holds the prompt state of one import run. Because isIgnoreAll lives on the instance and not
    /// inside the method, one answer matching BUTTON_ABORT silences prompts for every remaining row
    /// of the same call.
    /// </summary>
    public class ImportOnlineVendorCreditEntry
    {
        /// <summary>
        /// Backing field for GetInstance: null until the first call, then the instance handed to
        /// every caller, so flags left by one import stay visible on it until the next import
        /// clears them.
        /// </summary>
        static ImportOnlineVendorCreditEntry m_ImportOnlineVendorCreditEntry;
        /// <summary>
        /// Becomes true once a prompt is answered with BUTTON_ABORT. While true, over-long or
        /// unparsable values are stored exactly as read, untruncated, with no dialog. Cleared at
        /// the start of each ImportOnlineVendorCreditData call.
        /// </summary>
        public Boolean isIgnoreAll;
        /// <summary>
        /// Cleared together with isIgnoreAll at the start of each import.
        /// </summary>
        public bool isQuit;
        #region Constructors
        /// <summary>
        /// Public, so callers may also create independent instances besides the shared one; each
        /// such instance keeps its own isIgnoreAll.
        /// </summary>
        public ImportOnlineVendorCreditEntry() { }
        #endregion
        #region Getter Methods
        /// <summary>
        /// Create the instance of ImportVendorCreditEntry
        /// </summary>
        /// <returns></returns>
        public static ImportOnlineVendorCreditEntry GetInstance()
        {

            // The instance is created on the first call and reused afterwards; nothing in this
            // class sets the field back to null.
            if (m_ImportOnlineVendorCreditEntry == null)
            {
                m_ImportOnlineVendorCreditEntry = new ImportOnlineVendorCreditEntry();

            }
            return m_ImportOnlineVendorCreditEntry;

        }
        #endregion
        #region Public Methods
        /// <summary>
        /// This method import the data from datatable and add into VendorCreditCollection
        /// and which is used add to QuickBooks
        /// </summary>
        /// <param name="dt">Datatable</param>
        /// <param name="logDirectory">This is log file directory</param>
        /// <returns>VendorCreditCollection</returns>
        public OnlineVendorCreditQBEntryCollection ImportOnlineVendorCreditData(DataTable dt, ref string logDirectory)
        {
            // Entries are added in the order their first row is met. A row whose DocNumber lookup
            // returns an entry already added extends that entry instead of creating a new one.
            OnlineVendorCreditQBEntryCollection onlineVendorCreditQBEntryCollection = new OnlineVendorCreditQBEntryCollection();
            // Clearing here keeps a BUTTON_ABORT answer from an earlier import from carrying over,
            // so the first problem value of this run always opens a prompt.
            this.isIgnoreAll = false;
            this.isQuit = false;

            // One-based index of the row about to be reported. It is post-incremented inside the
            // progress call, so from that point on it is one ahead of the row being processed.
            Int32 rowNumber = 1;

            // Progress and cancellation go through the worker of the form found under the name
            // TransactionImporter in Application.OpenForms. That form must be open: if it is
            // missing or is not a TransactionImporter.TransactionImporter, the as cast gives null
            // and reading backgroundWorkerProcessLoader throws NullReferenceException before any
            // row is read.
            BackgroundWorker bw = (Application.OpenForms["TransactionImporter"] as TransactionImporter.TransactionImporter).backgroundWorkerProcessLoader;

            // Rows are handled strictly in table order, so the earliest row with a given DocNumber
            // supplies the entry's header fields and later rows with that DocNumber only add
            // lines.
            foreach (DataRow dr in dt.Rows)
            {
                // Checked once per row before any work on it. When cancellation is pending the
                // method returns null at that point, discarding every entry built from earlier
                // rows.
                if (!bw.CancellationPending)
                {
                    // Blocks the worker thread for 100 milliseconds per row, so 600 rows spend at
                    // least a minute here no matter how fast the fields are processed.
                    System.Threading.Thread.Sleep(100);
                    // The percentage uses integer arithmetic on the one-based row index: with 3
                    // rows the reports are 100/3 = 33, 200/3 = 66 and 300/3 = 100. Inside the loop
                    // Rows.Count is at least one, so the division is never by zero. ReportProgress
                    // throws InvalidOperationException unless the worker has WorkerReportsProgress
                    // enabled.
                    bw.ReportProgress((rowNumber++) * 100 / dt.Rows.Count);
                    // rowNumber was already incremented, so rowNumber - 1 is the current row; the
                    // second of 5 rows gives the text 2 of 5 records. The subtraction is done as
                    // integer arithmetic before any string joining because it stands leftmost.
                    DataProcessingBlocks.CommonUtilities.GetInstance().ValidateRowCount = rowNumber - 1 + " of " + dt.Rows.Count + " records";

                    // Skips a row whose every cell is DBNull. The progress report has already been
                    // made, so blank rows still count toward the percentage. Any exception thrown
                    // by the check is swallowed and the row is then processed normally.
                    try
                    {
                        // Counts DBNull cells seen so far; it can reach Columns.Count only when
                        // every cell of the row is null.
                        int nullvalueinrow = 0;
                        bool validrow = false;
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            // validrow is overwritten for each column, so after the loop it
                            // describes only the last column, as corrected by the count check
                            // below.
                            validrow = dr.IsNull(dt.Columns[i]);
                            if (validrow)
                            {
                                nullvalueinrow++;
                                // Until every column has been counted as null, validrow is forced
                                // back to false. With 3 all-null columns the count runs 1, 2, 3
                                // and validrow stays true only after the third; a single non-null
                                // cell keeps the count below 3 for good.
                                if (nullvalueinrow != dt.Columns.Count)
                                {
                                    validrow = false;
                                }
                            }
                        }
                        // Both conditions hold only for an all-DBNull row, which continue then
                        // skips. Empty strings are not DBNull, so a row of empty strings is not
                        // skipped here; it passes through the field checks, where empty values
                        // leave fields unset. A table with no columns never enters the check loop,
                        // so its rows are never skipped.
                        if (validrow && nullvalueinrow == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch
                    {
                    }

                    // Holds the raw TxnDate text so the prompt and the fallback assignments can
                    // reuse it; it is reset to empty for each row.
                    string strDate = string.Empty;

                    // This fresh entry survives only when the table lacks a DocNumber column; it
                    // is then non-null, so the first two branches are not taken and the last
                    // branch replaces it with another new entry.
                    OnlineVendorCreditQBEntry onlineVendorCreditQBEntry = new OnlineVendorCreditQBEntry();
                    if (dt.Columns.Contains("DocNumber"))
                    {
                        // A null result sends the row to the new-entry branch. A non-null result
                        // is the entry that earlier rows already built for this DocNumber, and the
                        // row's lines are appended to it in the continuation branch. An empty
                        // DocNumber text is looked up like any other value.
                        onlineVendorCreditQBEntry = onlineVendorCreditQBEntryCollection.FindVendorCreditNumberEntry(dr["DocNumber"].ToString());
                    }
                    // New-entry branch. Header fields and this row's lines are read into a fresh
                    // entry that joins the collection only after every field has been handled, so
                    // a Cancel answer anywhere in this branch leaves no trace of the row.
                    if (onlineVendorCreditQBEntry == null)
                    {
                        // Replaces the null lookup result; this entry is not in the collection
                        // yet.
                        onlineVendorCreditQBEntry = new OnlineVendorCreditQBEntry();

                        #region Validate the row fields and add into VendorCreditEntry


                        #region DocNumber

                        // DocNumber is limited to 21 characters. A missing column or an empty cell
                        // leaves the entry without a DocNumber.
                        if (dt.Columns.Contains("DocNumber"))
                        {
                            // A DBNull cell converts to an empty string, so null and empty cells
                            // are treated alike and leave the field unset.
                            if (dr["DocNumber"].ToString() != string.Empty)
                            {

                                // Exactly 21 characters passes unchanged; a 25-character number
                                // exceeds the limit by 4 and goes to the prompt or, with
                                // isIgnoreAll set, is kept whole.
                                if (dr["DocNumber"].ToString().Length > 21)
                                {

                                    // The prompt appears only while isIgnoreAll is false;
                                    // otherwise the else below stores the over-long value
                                    // silently.
                                    if (!this.isIgnoreAll)
                                    {

                                        // The answer is compared as text with the
                                        // TransactionImporterConstant button names. An answer
                                        // matching none of the four handled ones leaves DocNumber
                                        // unset and processing of the row carries on.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This DocNumber (" + dr["DocNumber"].ToString() +

                                            ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks." +
                                            "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips this row only: continue moves to the
                                            // next DataRow, and the half-built entry, never added
                                            // to the collection, is discarded.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No abandons the import: the method returns null and
                                            // every entry collected from earlier rows is lost to
                                            // the caller.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 21 characters, so a
                                            // 25-character number loses its last 4. Substring
                                            // cannot throw here because the value is known to be
                                            // longer than 21.
                                            onlineVendorCreditQBEntry.DocNumber = dr["DocNumber"].ToString().Substring(0, 21);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full value and sets isIgnoreAll, so
                                            // this field and every later over-long or unparsable
                                            // field in this call is stored as read without another
                                            // prompt.
                                            this.isIgnoreAll = true;
                                            onlineVendorCreditQBEntry.DocNumber = dr["DocNumber"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Reached when an earlier answer set isIgnoreAll: the
                                        // value is stored at its full length, beyond 21
                                        // characters.
                                        onlineVendorCreditQBEntry.DocNumber = dr["DocNumber"].ToString();
                                    }


                                }
                                else
                                    onlineVendorCreditQBEntry.DocNumber = dr["DocNumber"].ToString();
                            }
                        }



                        #endregion




                        #region TxnDate
                        // TxnDate is stored as yyyy-MM-dd text when it parses, or as the raw text
                        // when the user accepts a value that does not parse.
                        if (dt.Columns.Contains("TxnDate"))
                        {
                            DateTime txnDate = new DateTime();
                            // The literal text <None> is treated like an empty cell; both leave
                            // TxnDate unset.
                            if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                            {
                                strDate = dr["TxnDate"].ToString();
                                // The first attempt uses the current culture, so whether a
                                // day-first or month-first value is accepted here depends on the
                                // machine's regional settings.
                                if (!DateTime.TryParse(strDate, out txnDate))
                                {
                                    // dae keeps DateTime's default value unless ParseExact
                                    // succeeds, and it is read only when isConvert is true.
                                    DateTime dae = new DateTime();
                                    bool isConvert = false;
                                    try
                                    {
                                        // Fallback that reads the text as two-digit day, two-digit
                                        // month and four-digit year separated by slashes, using
                                        // the invariant culture; text the current culture rejected
                                        // can still be accepted here when it has exactly that
                                        // shape.
                                        dae = DateTime.ParseExact(strDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        isConvert = true;
                                    }
                                    catch { isConvert = false; }
                                    // Both parses failed. The text is offered to the user, and
                                    // every accepting answer stores it exactly as read, not
                                    // reformatted.
                                    if (!isConvert)
                                    {
                                        // With isIgnoreAll set, the unparsable text is kept
                                        // without asking.
                                        if (!this.isIgnoreAll)
                                        {
                                            // An answer matching none of the four handled ones
                                            // leaves TxnDate unset while the row continues.
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnDate (" + strDate +

                                            ") is not valid for this mapping." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                            if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                            {
                                                // Cancel drops the row before its entry is added; a
                                                // DocNumber set above goes with it.
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                            {
                                                // No ends the whole import with a null result.
                                                return null;
                                            }
                                            else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                            {
                                                // Ignore stores the unparsed text unchanged, since
                                                // there is nothing to shorten for a date.
                                                onlineVendorCreditQBEntry.TxnDate = strDate;

                                            }
                                            else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                            {
                                                // Abort stores the raw text and turns off prompts
                                                // for the rest of this call.
                                                this.isIgnoreAll = true;
                                                onlineVendorCreditQBEntry.TxnDate = strDate;

                                            }
                                        }
                                        else
                                        {
                                            // Silent path taken after an earlier Abort answer: the
                                            // unparsed text is stored.
                                            onlineVendorCreditQBEntry.TxnDate = strDate;
                                        }
                                    }
                                    else
                                    {
                                        // The day-first fallback succeeded; the date is written
                                        // back with the four-digit year first, then month and day,
                                        // joined by hyphens.
                                        txnDate = dae;
                                        onlineVendorCreditQBEntry.TxnDate = dae.ToString("yyyy-MM-dd");

                                    }
                                }
                                else
                                {
                                    txnDate = System.Convert.ToDateTime(strDate);
                                    // Parse repeats the current-culture rules that TryParse just
                                    // accepted, so it succeeds here; formatting with yyyy-MM-dd
                                    // drops any time of day present in the input.
                                    onlineVendorCreditQBEntry.TxnDate = (DateTime.Parse(strDate)).ToString("yyyy-MM-dd");
                                }
                            }
                        }

                        #endregion


                        #region PrivateNote
                        // PrivateNote allows up to 4000 characters; shorter non-empty notes are
                        // copied unchanged.
                        if (dt.Columns.Contains("PrivateNote"))
                        {
                            if (dr["PrivateNote"].ToString() != string.Empty)
                            {

                                // A 4005-character note breaks the limit; a note of exactly 4000
                                // passes.
                                if (dr["PrivateNote"].ToString().Length > 4000)
                                {

                                    // After an Abort answer the note is kept at full length
                                    // without a prompt.
                                    if (!this.isIgnoreAll)
                                    {

                                        // The whole over-long note is placed in the message text
                                        // shown to the user.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This PrivateNote (" + dr["PrivateNote"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel discards this row and the entry being built
                                            // for it, including any TxnDate and DocNumber already
                                            // set.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps characters 0 through 3999, so a
                                            // 4005-character note loses its last 5.
                                            onlineVendorCreditQBEntry.PrivateNote = dr["PrivateNote"].ToString().Substring(0, 4000);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full note and suppresses later
                                            // prompts in this call.
                                            this.isIgnoreAll = true;
                                            onlineVendorCreditQBEntry.PrivateNote = dr["PrivateNote"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path: the note goes in at full length.
                                        onlineVendorCreditQBEntry.PrivateNote = dr["PrivateNote"].ToString();
                                    }


                                }
                                else
                                    onlineVendorCreditQBEntry.PrivateNote = dr["PrivateNote"].ToString();
                            }
                        }



                        #endregion




                        #region DepartmentRef


                        // The department reference is built whether or not the column exists and
                        // is attached only if its Name was set, so no nameless department
                        // reference reaches the entry.
                        OnlineEntities.DepartmentRef depRef = new OnlineEntities.DepartmentRef();


                        #region DepartmentRef
                        // DepartmentRef carries a name of up to 4000 characters.
                        if (dt.Columns.Contains("DepartmentRef"))
                        {
                            if (dr["DepartmentRef"].ToString() != string.Empty)
                            {

                                // A 4001-character name breaks the limit by one and prompts.
                                if (dr["DepartmentRef"].ToString().Length > 4000)
                                {

                                    // With isIgnoreAll set, the long name is used as it is.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An answer outside the four handled ones leaves Name
                                        // null, and then no department reference is attached.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This DepartmentRef (" + dr["DepartmentRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row; PrivateNote, TxnDate and
                                            // DocNumber already read are discarded with the
                                            // unadded entry.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No abandons the import and returns null.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 4000 characters of the name.
                                            depRef.Name = dr["DepartmentRef"].ToString().Substring(0, 4000);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and stops later prompts.
                                            this.isIgnoreAll = true;
                                            depRef.Name = dr["DepartmentRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path after Abort: the full-length name is used.
                                        depRef.Name = dr["DepartmentRef"].ToString();
                                    }


                                }
                                else
                                    depRef.Name = dr["DepartmentRef"].ToString();
                            }
                        }


                        #endregion
                        // Name is still null when the column is missing, the cell is empty or the
                        // prompt answer was unhandled; only in those cases is the department list
                        // left unchanged.
                        if (depRef.Name != null)
                        {
                            onlineVendorCreditQBEntry.DepartmentRef.Add(depRef);
                        }

                        #endregion

                        #region Line

                        #region ItemBasedExpenseLineDetail

                        #region Line
                        // Item-based line detail for this row. Its reference objects are created
                        // block by block below and attached only after all item columns have been
                        // read.
                        OnlineEntities.ItemBasedExpenseLineDetail itemexpenselinedetail = new OnlineEntities.ItemBasedExpenseLineDetail();
                        // The item Line also carries LineDescription and LineAmount, so those two
                        // values reach the entry only when the line check below adds this Line.
                        OnlineEntities.Line line = new OnlineEntities.Line();

                        #region LineDescription


                        // LineDescription allows up to 4000 characters and is set on the item Line
                        // itself.
                        if (dt.Columns.Contains("LineDescription"))
                        {
                            if (dr["LineDescription"].ToString() != string.Empty)
                            {

                                // A 4200-character description prompts; Ignore would drop the last
                                // 200.
                                if (dr["LineDescription"].ToString().Length > 4000)
                                {

                                    // After an Abort answer the description is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An answer outside the handled four leaves the
                                        // description unset and the row continues.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDescription (" + dr["LineDescription"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row; the department and header
                                            // values read so far are discarded with it.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Substring is safe because the value is known to be
                                            // longer than 4000.
                                            line.LineDescription = dr["LineDescription"].ToString().Substring(0, 4000);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full description and silences later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            line.LineDescription = dr["LineDescription"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent full-length path after an earlier Abort.
                                        line.LineDescription = dr["LineDescription"].ToString();
                                    }


                                }
                                else
                                    line.LineDescription = dr["LineDescription"].ToString();
                            }
                        }


                        #endregion



                        #region LineAmount
                        // LineAmount must parse as a decimal under the current culture. A valid
                        // value is rewritten in a fixed-width layout; an invalid one is offered to
                        // the user and, if accepted, stored as its raw text.
                        if (dt.Columns.Contains("LineAmount"))
                        {
                            if (dr["LineAmount"].ToString() != string.Empty)
                            {
                                // Receives the parsed value, which serves only as a validity test;
                                // the text is converted again as a double below.
                                decimal res;
                                if (!decimal.TryParse(dr["LineAmount"].ToString(), out res))
                                {
                                    // Amounts have no length rule, only the parse rule; with
                                    // isIgnoreAll set the invalid text is stored silently.
                                    if (!this.isIgnoreAll)
                                    {

                                        // Unlike the text fields, no answer shortens the value:
                                        // Ignore and Abort both store the original text.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAmount( " + dr["LineAmount"].ToString() +

                                            " ) is not valid for quickbooks ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row, dropping the description
                                            // already placed on the item Line.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore stores the unparsable text, for example N/A,
                                            // exactly as typed.
                                            line.LineAmount = dr["LineAmount"].ToString();

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort stores the raw text and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            line.LineAmount = dr["LineAmount"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path: the raw text is stored.
                                        line.LineAmount = dr["LineAmount"].ToString();
                                    }

                                }
                                else
                                {
                                    // The pattern 00000000.000000 pads to at least eight integer
                                    // digits and exactly six decimals: 12.5 becomes
                                    // 00000012.500000, -3 becomes -00000003.000000, and 123456789
                                    // keeps all nine digits as 123456789.000000. Digits past the
                                    // sixth decimal are rounded, so 1.2345678 becomes
                                    // 00000001.234568. The decimal separator follows the current
                                    // culture.
                                    line.LineAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineAmount"].ToString()));
                                }

                            }
                        }

                        #endregion



                        #endregion


                        #region ItemRef

                        // Item reference for the item detail; LineItemRef fills its Name and SKU
                        // fills its SKU, each limited to 100 characters.
                        OnlineEntities.ItemRef itemreflinedetail = new OnlineEntities.ItemRef();
                        #region LineItemRef

                        // A missing column or empty cell leaves Name null; the SKU can still make
                        // the reference count.
                        if (dt.Columns.Contains("LineItemRef"))
                        {
                            if (dr["LineItemRef"].ToString() != string.Empty)
                            {

                                // A 101-character item name breaks the limit by one and prompts.
                                if (dr["LineItemRef"].ToString().Length > 100)
                                {

                                    // After Abort the item name is kept at full length.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An unhandled answer leaves the item name unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineItemRef (" + dr["LineItemRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row, dropping the description and
                                            // amount already placed on the item Line.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters of the item
                                            // name.
                                            itemreflinedetail.Name = dr["LineItemRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and stops later prompts.
                                            this.isIgnoreAll = true;
                                            itemreflinedetail.Name = dr["LineItemRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path after Abort.
                                        itemreflinedetail.Name = dr["LineItemRef"].ToString();
                                    }


                                }
                                else
                                    itemreflinedetail.Name = dr["LineItemRef"].ToString();
                            }
                        }



                        #endregion

                        // SKU fills the same item reference as LineItemRef, so a row with only a
                        // SKU still yields an item reference.
                        if (dt.Columns.Contains("SKU"))
                        {
                            if (dr["SKU"].ToString() != string.Empty)
                            {

                                // A SKU over 100 characters prompts; exactly 100 passes.
                                if (dr["SKU"].ToString().Length > 100)
                                {

                                    // After Abort the SKU is kept at full length.
                                    if (!this.isIgnoreAll)
                                    {

                                        // The whole SKU is placed in the message text.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This SKU (" + dr["SKU"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel here also throws away an item name accepted
                                            // just above, since the whole row is dropped.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters of the SKU.
                                            itemreflinedetail.SKU = dr["SKU"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full SKU and silences later prompts.
                                            this.isIgnoreAll = true;
                                            itemreflinedetail.SKU = dr["SKU"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent full-length SKU.
                                        itemreflinedetail.SKU = dr["SKU"].ToString();
                                    }


                                }
                                else
                                    itemreflinedetail.SKU = dr["SKU"].ToString();
                            }
                        }


                        #endregion



                        #region classref



                        // Class reference for the item detail, limit 40 characters.
                        OnlineEntities.ClassRef classref = new OnlineEntities.ClassRef();
                        #region LineClassRef
                        // Only a non-empty LineClassRef sets the class name.
                        if (dt.Columns.Contains("LineClassRef"))
                        {
                            if (dr["LineClassRef"].ToString() != string.Empty)
                            {

                                // A 45-character class name prompts; Ignore would keep 40 and drop
                                // 5.
                                if (dr["LineClassRef"].ToString().Length > 40)
                                {

                                    // With isIgnoreAll set, the class name is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // Unhandled answers leave the class name null, so no class
                                        // is attached.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineClassRef (" + dr["LineClassRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 40 characters.
                                            classref.Name = dr["LineClassRef"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full class name and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            classref.Name = dr["LineClassRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path after Abort.
                                        classref.Name = dr["LineClassRef"].ToString();
                                    }


                                }
                                else
                                    classref.Name = dr["LineClassRef"].ToString();
                            }
                        }


                        #endregion


                        #endregion

                        #region LineItemQty
                        // Quantity follows the LineAmount rules: decimal check first, fixed-width
                        // text when valid, raw text when the user accepts an invalid value.
                        if (dt.Columns.Contains("LineItemQty"))
                        {
                            if (dr["LineItemQty"].ToString() != string.Empty)
                            {
                                decimal res;
                                // A value such as 2.5 passes; text such as two does not.
                                if (!decimal.TryParse(dr["LineItemQty"].ToString(), out res))
                                {
                                    // After Abort the invalid quantity is stored as raw text
                                    // without asking.
                                    if (!this.isIgnoreAll)
                                    {

                                        // The dialog offers no truncation here; accepting keeps
                                        // the text as typed.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineItemQty( " + dr["LineItemQty"].ToString() +

                                            " ) is not valid for quickbooks ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore stores the unparsable quantity text
                                            // unchanged.
                                            itemexpenselinedetail.Qty = dr["LineItemQty"].ToString();

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort stores it unchanged and stops later prompts.
                                            this.isIgnoreAll = true;
                                            itemexpenselinedetail.Qty = dr["LineItemQty"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path: raw quantity text.
                                        itemexpenselinedetail.Qty = dr["LineItemQty"].ToString();
                                    }

                                }
                                else
                                {
                                    // Quantity 3 becomes 00000003.000000 and 0.5 becomes
                                    // 00000000.500000.
                                    itemexpenselinedetail.Qty = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineItemQty"].ToString()));

                                }

                            }
                        }

                        #endregion

                        #region LineItemUnitPrice
                        // Unit price uses the same validation and fixed-width format as quantity
                        // and amount.
                        if (dt.Columns.Contains("LineItemUnitPrice"))
                        {
                            if (dr["LineItemUnitPrice"].ToString() != string.Empty)
                            {
                                decimal res;
                                // The decimal check accepts the current culture's thousands
                                // separators, so 1,200.50 passes under a culture that groups with
                                // commas and becomes 00001200.500000 below.
                                if (!decimal.TryParse(dr["LineItemUnitPrice"].ToString(), out res))
                                {
                                    // After Abort the invalid price is stored silently.
                                    if (!this.isIgnoreAll)
                                    {

                                        // Accepting answers keep the price text unchanged.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineItemUnitPrice( " + dr["LineItemUnitPrice"].ToString() +

                                            " ) is not valid for quickbooks ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore stores the unparsable price text as typed.
                                            itemexpenselinedetail.UnitPrice = dr["LineItemUnitPrice"].ToString();

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort stores it as typed and stops later prompts.
                                            this.isIgnoreAll = true;
                                            itemexpenselinedetail.UnitPrice = dr["LineItemUnitPrice"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path: raw price text.
                                        itemexpenselinedetail.UnitPrice = dr["LineItemUnitPrice"].ToString();
                                    }

                                }
                                else
                                {
                                    // A price of 19.999 becomes 00000019.999000.
                                    itemexpenselinedetail.UnitPrice=String.Format("{0:00000000.000000}",Convert.ToDouble(dr["LineItemUnitPrice"].ToString()));

                                }

                            }
                        }

                        #endregion


                        #region TaxCodeRef


                        // Tax code reference for the item detail, limit 40 characters; it is
                        // attached later only if a name was set.
                        OnlineEntities.TaxCodeRef taxcoderef = new OnlineEntities.TaxCodeRef();
                        #region LineItemTaxCodeRef

                        if (dt.Columns.Contains("LineItemTaxCodeRef"))
                        {
                            if (dr["LineItemTaxCodeRef"].ToString() != string.Empty)
                            {

                                // A 41-character tax code name breaks the limit by one.
                                if (dr["LineItemTaxCodeRef"].ToString().Length > 40)
                                {

                                    // After Abort the tax code name is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // Unhandled answers leave the tax code unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineItemTaxCodeRef (" + dr["LineItemTaxCodeRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 40 characters.
                                            taxcoderef.Name = dr["LineItemTaxCodeRef"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            taxcoderef.Name = dr["LineItemTaxCodeRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent full-length path.
                                        taxcoderef.Name = dr["LineItemTaxCodeRef"].ToString();
                                    }


                                }
                                else
                                    taxcoderef.Name = dr["LineItemTaxCodeRef"].ToString();
                            }
                        }

                        #endregion





                        #endregion

                        #region customerref



                        // Customer reference for the item detail; in this branch the limit is 100
                        // characters.
                        OnlineEntities.CustomerRef custref = new OnlineEntities.CustomerRef();

                        #region LineCustomerRef

                        // Only a non-empty LineCustomerRef sets the customer.
                        if (dt.Columns.Contains("LineCustomerRef"))
                        {
                            if (dr["LineCustomerRef"].ToString() != string.Empty)
                            {

                                // A 120-character customer name prompts; Ignore would keep 100.
                                if (dr["LineCustomerRef"].ToString().Length > 100)
                                {

                                    // After Abort the customer name is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An unhandled answer leaves the customer unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineCustomerRef (" + dr["LineCustomerRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters.
                                            custref.Name = dr["LineCustomerRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and silences later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            custref.Name = dr["LineCustomerRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path after Abort.
                                        custref.Name = dr["LineCustomerRef"].ToString();
                                    }


                                }
                                else
                                    custref.Name = dr["LineCustomerRef"].ToString();
                            }
                        }


                        #endregion
                        #endregion

                        #region ItemBasedExpenseLineDetail
                        #region LineBillableStatus
                        // Billable status is stored straight on the item detail, not in a
                        // reference object; limit 40 characters.
                        if (dt.Columns.Contains("LineBillableStatus"))
                        {
                            if (dr["LineBillableStatus"].ToString() != string.Empty)
                            {

                                // A 50-character status prompts; Ignore keeps 40.
                                if (dr["LineBillableStatus"].ToString().Length > 40)
                                {

                                    // After Abort the status is stored whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // Unhandled answers leave the status unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineBillableStatus (" + dr["LineBillableStatus"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 40 characters.
                                            itemexpenselinedetail.BillableStatus = dr["LineBillableStatus"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full status and stops later prompts.
                                            this.isIgnoreAll = true;
                                            itemexpenselinedetail.BillableStatus = dr["LineBillableStatus"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        itemexpenselinedetail.BillableStatus = dr["LineBillableStatus"].ToString();
                                    }


                                }
                                else
                                    itemexpenselinedetail.BillableStatus = dr["LineBillableStatus"].ToString();
                            }
                        }
                        #endregion




                        // References are attached only when filled, so empty objects never reach
                        // the detail's lists. The item reference counts as filled if either its
                        // Name or its SKU was set.
                        if (itemreflinedetail.Name != null || itemreflinedetail.SKU !=null)
                        {
                            itemexpenselinedetail.ItemRef.Add(itemreflinedetail);
                        }
                        // The tax code reference joins the detail only with a name.
                        if (taxcoderef.Name != null)
                        {
                            itemexpenselinedetail.TaxCodeRef.Add(taxcoderef);
                        }
                        // The class joins the detail only with a name.
                        if (classref.Name != null)
                        {
                            itemexpenselinedetail.ClassRef.Add(classref);
                        }
                        // The customer joins the detail only with a name.
                        if (custref.Name != null)
                        {
                            itemexpenselinedetail.CustomerRef.Add(custref);
                        }
                        // The item detail joins the Line when it carries an item, quantity, price,
                        // customer, class or tax code. BillableStatus is not part of this test, so
                        // a row whose only item field is LineBillableStatus adds no item detail.
                        if (itemexpenselinedetail.ItemRef.Count != 0 || itemexpenselinedetail.Qty != null || itemexpenselinedetail.UnitPrice != null || itemexpenselinedetail.CustomerRef.Count != 0 || itemexpenselinedetail.ClassRef.Count != 0 || itemexpenselinedetail.TaxCodeRef.Count != 0)
                        {

                            // After this, line.ItemBasedExpenseLineDetail holds zero or one
                            // detail, which the line check below inspects.
                            line.ItemBasedExpenseLineDetail.Add(itemexpenselinedetail);

                        }
                        #endregion

                        #endregion

                        #region AccountBasedExpenseLineDetail

                        // Account-based detail for this row, read from the LineAccount columns.
                        OnlineEntities.AccountBasedExpenseLineDetail accountexpenselinedetail = new OnlineEntities.AccountBasedExpenseLineDetail();
                        // Separate Line for the account detail; it gets no description or amount
                        // of its own, because LineDescription and LineAmount went to the item
                        // Line.
                        OnlineEntities.Line accountline = new OnlineEntities.Line();

                        #region LineAccountDescription
                        // The account description is limited to 40 characters, much tighter than
                        // the 4000 allowed for LineDescription.
                        if (dt.Columns.Contains("LineAccountDescription"))
                        {
                            if (dr["LineAccountDescription"].ToString() != string.Empty)
                            {

                                // A 50-character account description prompts; Ignore keeps the
                                // first 40.
                                if (dr["LineAccountDescription"].ToString().Length > 40)
                                {

                                    // After Abort the description is stored whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An unhandled answer leaves the description unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountDescription (" + dr["LineAccountDescription"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row, including every item-side
                                            // value already gathered.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 40 characters.
                                            accountexpenselinedetail.Description = dr["LineAccountDescription"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full description and stops later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            accountexpenselinedetail.Description = dr["LineAccountDescription"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountexpenselinedetail.Description = dr["LineAccountDescription"].ToString();
                                    }


                                }
                                else
                                    accountexpenselinedetail.Description = dr["LineAccountDescription"].ToString();
                            }
                        }
                        #endregion


                        #region LineAccountAmount
                        // The account amount uses the same decimal check and fixed-width layout as
                        // LineAmount.
                        if (dt.Columns.Contains("LineAccountAmount"))
                        {
                            if (dr["LineAccountAmount"].ToString() != string.Empty)
                            {
                                decimal res;
                                // A value such as 250 passes; empty cells never reach this check.
                                if (!decimal.TryParse(dr["LineAccountAmount"].ToString(), out res))
                                {
                                    // After Abort the invalid amount is stored as raw text.
                                    if (!this.isIgnoreAll)
                                    {

                                        // Accepting answers keep the amount text unchanged.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountAmount( " + dr["LineAccountAmount"].ToString() +

                                            " ) is not valid for quickbooks ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore stores the unparsable text as typed.
                                            accountexpenselinedetail.AccountAmount = dr["LineAccountAmount"].ToString();

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort stores it as typed and stops later prompts.
                                            this.isIgnoreAll = true;
                                            accountexpenselinedetail.AccountAmount = dr["LineAccountAmount"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path: raw text.
                                        accountexpenselinedetail.AccountAmount = dr["LineAccountAmount"].ToString();
                                    }

                                }
                                else
                                {
                                    // 250 becomes 00000250.000000 and 0.125 becomes
                                    // 00000000.125000.
                                    accountexpenselinedetail.AccountAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineAccountAmount"].ToString()));

                                }

                            }
                        }
                        #endregion


                        #region CustomerRef



                        // Customer for the account detail. It goes into the detail's lower-case
                        // customerRef list, a different member from the CustomerRef list used on
                        // the item detail.
                        OnlineEntities.CustomerRef accountcustref = new OnlineEntities.CustomerRef();

                        #region LineAccountCustomerRef

                        // Limit 100 characters.
                        if (dt.Columns.Contains("LineAccountCustomerRef"))
                        {
                            if (dr["LineAccountCustomerRef"].ToString() != string.Empty)
                            {

                                // A 101-character name prompts.
                                if (dr["LineAccountCustomerRef"].ToString().Length > 100)
                                {

                                    // After Abort the name is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An unhandled answer leaves the customer unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountCustomerRef (" + dr["LineAccountCustomerRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters.
                                            accountcustref.Name = dr["LineAccountCustomerRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            accountcustref.Name = dr["LineAccountCustomerRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountcustref.Name = dr["LineAccountCustomerRef"].ToString();
                                    }


                                }
                                else
                                    accountcustref.Name = dr["LineAccountCustomerRef"].ToString();
                            }
                        }


                        #endregion
                        // Attached only with a name, so the customerRef count stays zero for rows
                        // without one.
                        if (accountcustref.Name != null)
                        {
                            accountexpenselinedetail.customerRef.Add(accountcustref);
                        }

                        #endregion

                        #region classref


                        // Class for the account detail; its limit here is 100 characters, against
                        // 40 for the item-line class.
                        OnlineEntities.ClassRef accountclassref = new OnlineEntities.ClassRef();

                        #region LineAccountClassRef


                        // Only a non-empty LineAccountClassRef sets the class.
                        if (dt.Columns.Contains("LineAccountClassRef"))
                        {
                            if (dr["LineAccountClassRef"].ToString() != string.Empty)
                            {

                                // A 110-character class name prompts; Ignore keeps 100.
                                if (dr["LineAccountClassRef"].ToString().Length > 100)
                                {

                                    // After Abort the class name is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An unhandled answer leaves the class unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountClassRef (" + dr["LineAccountClassRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 100 characters.
                                            accountclassref.Name = dr["LineAccountClassRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and stops later prompts.
                                            this.isIgnoreAll = true;
                                            accountclassref.Name = dr["LineAccountClassRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountclassref.Name = dr["LineAccountClassRef"].ToString();
                                    }


                                }
                                else
                                    accountclassref.Name = dr["LineAccountClassRef"].ToString();
                            }
                        }


                        #endregion

                        // Attached only with a name; a class alone is enough for the account
                        // detail to count.
                        if (accountclassref.Name != null)
                        {
                            accountexpenselinedetail.ClassRef.Add(accountclassref);
                        }

                        #endregion

                        #region AccountRef

                        // Account reference for the account detail, limit 100 characters.
                        OnlineEntities.AccountRef accountref = new OnlineEntities.AccountRef();

                        #region LineAccountRef

                        // Only a non-empty LineAccountRef sets it.
                        if (dt.Columns.Contains("LineAccountRef"))
                        {
                            if (dr["LineAccountRef"].ToString() != string.Empty)
                            {

                                // A 130-character name prompts; Ignore keeps 100.
                                if (dr["LineAccountRef"].ToString().Length > 100)
                                {

                                    // After Abort the name is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An unhandled answer leaves the account unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountRef (" + dr["LineAccountRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters.
                                            accountref.Name = dr["LineAccountRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and silences later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            accountref.Name = dr["LineAccountRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountref.Name = dr["LineAccountRef"].ToString();
                                    }


                                }
                                else
                                    accountref.Name = dr["LineAccountRef"].ToString();
                            }
                        }





                        #endregion
                        // Attached only with a name; an account reference alone is enough for the
                        // account detail to count.
                        if (accountref.Name != null)
                        {
                            accountexpenselinedetail.AccountRef.Add(accountref);
                        }

                        #endregion

                        #region LineAccountBillableStatus

                        // The account billable status is limited to 20 characters, half the 40
                        // allowed for the item-line status.
                        if (dt.Columns.Contains("LineAccountBillableStatus"))
                        {
                            if (dr["LineAccountBillableStatus"].ToString() != string.Empty)
                            {

                                // A 24-character status prompts; Ignore keeps 20.
                                if (dr["LineAccountBillableStatus"].ToString().Length > 20)
                                {

                                    // After Abort it is stored whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An unhandled answer leaves the status unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountBillableStatus (" + dr["LineAccountBillableStatus"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 20 characters.
                                            accountexpenselinedetail.BillableStatus = dr["LineAccountBillableStatus"].ToString().Substring(0, 20);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full status and stops later prompts.
                                            this.isIgnoreAll = true;
                                            accountexpenselinedetail.BillableStatus = dr["LineAccountBillableStatus"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountexpenselinedetail.BillableStatus = dr["LineAccountBillableStatus"].ToString();
                                    }


                                }
                                else
                                    accountexpenselinedetail.BillableStatus = dr["LineAccountBillableStatus"].ToString();
                            }
                        }



                        #endregion

                        #region LineAccountTaxCodeRef


                        // Tax code for the account detail, limit 100 characters.
                        OnlineEntities.TaxCodeRef accounttaxcode = new OnlineEntities.TaxCodeRef();
                        #region LineAccountTaxCodeRef
                        // Only a non-empty LineAccountTaxCodeRef sets it.
                        if (dt.Columns.Contains("LineAccountTaxCodeRef"))
                        {
                            if (dr["LineAccountTaxCodeRef"].ToString() != string.Empty)
                            {

                                // A 101-character tax code name prompts.
                                if (dr["LineAccountTaxCodeRef"].ToString().Length > 100)
                                {

                                    // After Abort it is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An unhandled answer leaves the tax code unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountTaxCodeRef (" + dr["LineAccountTaxCodeRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters.
                                            accounttaxcode.Name = dr["LineAccountTaxCodeRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            accounttaxcode.Name = dr["LineAccountTaxCodeRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accounttaxcode.Name = dr["LineAccountTaxCodeRef"].ToString();
                                    }


                                }
                                else
                                    accounttaxcode.Name = dr["LineAccountTaxCodeRef"].ToString();
                            }
                        }

                        #endregion
                        // Attached here, but the test below does not look at TaxCodeRef, so a tax
                        // code alone does not make the account detail count.
                        if (accounttaxcode.Name != null)
                        {
                            accountexpenselinedetail.TaxCodeRef.Add(accounttaxcode);
                        }

                        #endregion
                        #region  AccountBasedExpenseLineDetail
                        // Any of account, class, customer, billable status, description or amount
                        // makes the account detail part of its Line.
                        if (accountexpenselinedetail.AccountRef.Count != 0 || accountexpenselinedetail.ClassRef.Count != 0 || accountexpenselinedetail.customerRef.Count != 0 || accountexpenselinedetail.BillableStatus != null || accountexpenselinedetail.Description != null || accountexpenselinedetail.AccountAmount != null)
                        {

                            accountline.AccountBasedExpenseLineDetail.Add(accountexpenselinedetail);

                        }
                        #endregion

                        #region Line Check
                        // Every processed row adds at least one Line. With both details the
                        // account line goes first, then the item line; with one detail only that
                        // line is added; with neither, both lines are added, item line first, each
                        // without a detail, and the item line may still carry LineDescription and
                        // LineAmount.
                        if (accountline.AccountBasedExpenseLineDetail.Count > 0 && line.ItemBasedExpenseLineDetail.Count > 0)
                        {
                            onlineVendorCreditQBEntry.Line.Add(accountline);
                            onlineVendorCreditQBEntry.Line.Add(line);
                        }
                        else if ((accountline.AccountBasedExpenseLineDetail.Count > 0 && line.ItemBasedExpenseLineDetail.Count == 0))
                        {
                            // The item Line is not added here, so a LineDescription or LineAmount
                            // read for this row does not reach the entry when only account fields
                            // made a detail.
                            onlineVendorCreditQBEntry.Line.Add(accountline);
                        }
                        else if ((accountline.AccountBasedExpenseLineDetail.Count == 0 && line.ItemBasedExpenseLineDetail.Count > 0))
                        {
                            // Only the item line is added, together with its description and
                            // amount.
                            onlineVendorCreditQBEntry.Line.Add(line);
                        }
                        else if (line.ItemBasedExpenseLineDetail.Count == 0 && accountline.AccountBasedExpenseLineDetail.Count == 0)
                        {
                            // Neither detail exists, yet two Lines are still appended, item line
                            // first.
                            onlineVendorCreditQBEntry.Line.Add(line);
                            onlineVendorCreditQBEntry.Line.Add(accountline);
                        }
                        #endregion

                        #endregion

                        #endregion

                        #region TxnTax


                        #region VendorRef

                        OnlineEntities.TxnTaxDetail txntaxdetail = new OnlineEntities.TxnTaxDetail();
                        OnlineEntities.TaxLineDetail taxlinedetail = new OnlineEntities.TaxLineDetail();


                        #region TxnTaxCodeRef



                        // Transaction-level tax code name, limit 100 characters, kept in the
                        // entry's TxnTaxCodeRef list.
                        OnlineEntities.TxnTaxCodeRef txntaxcode = new OnlineEntities.TxnTaxCodeRef();
                        OnlineEntities.TaxLine taxline = new OnlineEntities.TaxLine();

                        #region TxnTaxCodeRefName


                        // Read from the TxnTaxCodeRefName column.
                        if (dt.Columns.Contains("TxnTaxCodeRefName"))
                        {
                            if (dr["TxnTaxCodeRefName"].ToString() != string.Empty)
                            {

                                // A 150-character name prompts; Ignore keeps 100.
                                if (dr["TxnTaxCodeRefName"].ToString().Length > 100)
                                {

                                    // After Abort the name is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An unhandled answer leaves the tax code unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnTaxCodeRefName (" + dr["TxnTaxCodeRefName"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row; the Lines already appended to
                                            // the unadded entry are discarded with it.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 100 characters.
                                            txntaxcode.Name = dr["TxnTaxCodeRefName"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and stops later prompts.
                                            this.isIgnoreAll = true;
                                            txntaxcode.Name = dr["TxnTaxCodeRefName"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        txntaxcode.Name = dr["TxnTaxCodeRefName"].ToString();
                                    }


                                }
                                else
                                    txntaxcode.Name = dr["TxnTaxCodeRefName"].ToString();
                            }
                        }


                        #endregion
                        // A new entry gets at most one transaction tax code from its first row;
                        // continuation rows can add more.
                        if (txntaxcode.Name != null)
                        {

                            onlineVendorCreditQBEntry.TxnTaxCodeRef.Add(txntaxcode);
                        }
                        #endregion

                        // Vendor reference, limit 40 characters, kept in the entry's VendorRef
                        // list.
                        OnlineEntities.VendorRef vendref = new OnlineEntities.VendorRef();


                        #region VendorRef
                        // Only a non-empty VendorRef cell sets it; continuation rows do not read
                        // this column.
                        if (dt.Columns.Contains("VendorRef"))
                        {
                            if (dr["VendorRef"].ToString() != string.Empty)
                            {

                                // A 60-character vendor name prompts; Ignore keeps 40.
                                if (dr["VendorRef"].ToString().Length > 40)
                                {

                                    // After Abort the name is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An unhandled answer leaves the vendor unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This VendorRef (" + dr["VendorRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 40 characters.
                                            vendref.Name = dr["VendorRef"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            vendref.Name = dr["VendorRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        vendref.Name = dr["VendorRef"].ToString();
                                    }


                                }
                                else
                                    vendref.Name = dr["VendorRef"].ToString();
                            }
                        }


                        #endregion
                        // Attached only with a name.
                        if (vendref.Name != null)
                        {
                            onlineVendorCreditQBEntry.VendorRef.Add(vendref);
                        }

                        #endregion
                        #region APAccountRef

                        // APAccountRef name, limit 40 characters, kept in the entry's APAccountRef
                        // list.
                        OnlineEntities.APAccountRef apref = new OnlineEntities.APAccountRef();


                        #region APAccountRef
                        // Only a non-empty APAccountRef cell sets it.
                        if (dt.Columns.Contains("APAccountRef"))
                        {
                            if (dr["APAccountRef"].ToString() != string.Empty)
                            {

                                // A 41-character name breaks the limit by one.
                                if (dr["APAccountRef"].ToString().Length > 40)
                                {

                                    // After Abort it is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An unhandled answer leaves it unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This APAccountRef (" + dr["APAccountRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 40 characters.
                                            apref.Name = dr["APAccountRef"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and stops later prompts.
                                            this.isIgnoreAll = true;
                                            apref.Name = dr["APAccountRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        apref.Name = dr["APAccountRef"].ToString();
                                    }


                                }
                                else
                                    apref.Name = dr["APAccountRef"].ToString();
                            }
                        }


                        #endregion
                        // Attached only with a name.
                        if (apref.Name != null)
                        {
                            onlineVendorCreditQBEntry.APAccountRef.Add(apref);
                        }

                        #endregion

                        #region GlobalTaxCalculation

                        // GlobalTaxCalculation is stored straight on the entry, limit 20
                        // characters.
                        if (dt.Columns.Contains("GlobalTaxCalculation"))
                        {
                            if (dr["GlobalTaxCalculation"].ToString() != string.Empty)
                            {

                                // A 25-character value prompts; Ignore keeps 20.
                                if (dr["GlobalTaxCalculation"].ToString().Length > 20)
                                {

                                    // After Abort it is stored whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An unhandled answer leaves it unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This GlobalTaxCalculation (" + dr["GlobalTaxCalculation"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 20 characters.
                                            onlineVendorCreditQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString().Substring(0, 20);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full value and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            onlineVendorCreditQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        onlineVendorCreditQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();
                                    }


                                }
                                else
                                    onlineVendorCreditQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();
                            }
                        }


                        #endregion
                        #region TransactionLocationType


                        // TransactionLocationType is stored straight on the entry, limit 4000
                        // characters.
                        if (dt.Columns.Contains("TransactionLocationType"))
                        {
                            if (dr["TransactionLocationType"].ToString() != string.Empty)
                            {

                                // A 4100-character value prompts; Ignore keeps 4000.
                                if (dr["TransactionLocationType"].ToString().Length > 4000)
                                {

                                    // After Abort it is stored whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An unhandled answer leaves it unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This TransactionLocationType (" + dr["TransactionLocationType"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel at this last prompt of the branch still
                                            // discards the whole row and everything built for it.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 4000 characters.
                                            onlineVendorCreditQBEntry.TransactionLocationType = dr["TransactionLocationType"].ToString().Substring(0, 4000);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full value and stops later prompts.
                                            this.isIgnoreAll = true;
                                            onlineVendorCreditQBEntry.TransactionLocationType = dr["TransactionLocationType"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        onlineVendorCreditQBEntry.TransactionLocationType = dr["TransactionLocationType"].ToString();
                                    }


                                }
                                else
                                    onlineVendorCreditQBEntry.TransactionLocationType = dr["TransactionLocationType"].ToString();
                            }
                        }



                        #endregion



                        #endregion
                        // Reached only when no prompt in this branch answered Cancel or No. Later
                        // rows whose DocNumber lookup returns this entry go to the continuation
                        // branch and add lines to it.
                        onlineVendorCreditQBEntryCollection.Add(onlineVendorCreditQBEntry);
                        #endregion
                    }

                    else if (dt.Columns.Contains("DocNumber"))
                    {
                        #region Add the row lines into the existing VendorCreditEntry

                        #region ItemBasedExpenseLineDetail

                        // Continuation branch: only line columns and TxnTaxCodeRefName are read.
                        // TxnDate, PrivateNote, DepartmentRef, VendorRef, APAccountRef,
                        // GlobalTaxCalculation and TransactionLocationType in this row are not
                        // read, so the entry keeps the header values of its first row. The
                        // item-side objects are created together here rather than block by block.
                        OnlineEntities.ItemBasedExpenseLineDetail itemexpenselinedetail = new OnlineEntities.ItemBasedExpenseLineDetail();
                        // New item Line for this row; as in the new-entry branch it holds
                        // LineDescription and LineAmount.
                        OnlineEntities.Line line = new OnlineEntities.Line();
                        // Filled from LineItemRef and SKU below and attached only if either is
                        // set.
                        OnlineEntities.ItemRef itemreflinedetail = new OnlineEntities.ItemRef();
                        // Item-line class, limit 40 characters.
                        OnlineEntities.ClassRef classref = new OnlineEntities.ClassRef();
                        // Item-line customer, limit 100 characters in this branch.
                        OnlineEntities.CustomerRef custref = new OnlineEntities.CustomerRef();
                        // Item-line tax code, limit 40 characters.
                        OnlineEntities.TaxCodeRef taxcoderef = new OnlineEntities.TaxCodeRef();

                        #region LineDescription

                        // LineDescription, limit 4000 characters, as in the new-entry branch.
                        if (dt.Columns.Contains("LineDescription"))
                        {
                            if (dr["LineDescription"].ToString() != string.Empty)
                            {

                                // A 4010-character description prompts; Ignore keeps 4000.
                                if (dr["LineDescription"].ToString().Length > 4000)
                                {

                                    // After Abort the description is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        // An unhandled answer leaves the description unset.
                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDescription (" + dr["LineDescription"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel leaves the existing entry untouched:
                                            // everything read so far sits in local objects, and
                                            // nothing is added to the entry until after the last
                                            // prompt of this branch.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null even though earlier rows were
                                            // already merged; the caller receives nothing.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 4000 characters.
                                            line.LineDescription = dr["LineDescription"].ToString().Substring(0, 4000);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full text and silences later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            line.LineDescription = dr["LineDescription"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        line.LineDescription = dr["LineDescription"].ToString();
                                    }


                                }
                                else
                                    line.LineDescription = dr["LineDescription"].ToString();
                            }
                        }

                        #endregion

                        #region LineAmount
                        // LineAmount: decimal check, then fixed-width text or, if accepted by the
                        // user, raw text.
                        if (dt.Columns.Contains("LineAmount"))
                        {
                            if (dr["LineAmount"].ToString() != string.Empty)
                            {
                                decimal res;
                                // Same current-culture decimal rule as in the new-entry branch.
                                if (!decimal.TryParse(dr["LineAmount"].ToString(), out res))
                                {
                                    // After Abort the invalid text is stored silently.
                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAmount( " + dr["LineAmount"].ToString() +

                                            " ) is not valid for quickbooks ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row; the existing entry keeps its
                                            // earlier lines unchanged.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the raw text.
                                            line.LineAmount = dr["LineAmount"].ToString();

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the raw text and stops later prompts.
                                            this.isIgnoreAll = true;
                                            line.LineAmount = dr["LineAmount"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        line.LineAmount = dr["LineAmount"].ToString();
                                    }

                                }
                                else
                                {
                                    // 7.25 becomes 00000007.250000.
                                    line.LineAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineAmount"].ToString()));
                                }

                            }
                        }

                        #endregion

                        #region LineItemRef

                        // LineItemRef, limit 100 characters.
                        if (dt.Columns.Contains("LineItemRef"))
                        {
                            if (dr["LineItemRef"].ToString() != string.Empty)
                            {

                                // A 105-character item name prompts; Ignore keeps 100.
                                if (dr["LineItemRef"].ToString().Length > 100)
                                {

                                    // After Abort it is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineItemRef (" + dr["LineItemRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row without touching the existing
                                            // entry.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters.
                                            itemreflinedetail.Name = dr["LineItemRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            itemreflinedetail.Name = dr["LineItemRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        itemreflinedetail.Name = dr["LineItemRef"].ToString();
                                    }


                                }
                                else
                                    itemreflinedetail.Name = dr["LineItemRef"].ToString();
                            }
                        }

                        #endregion

                        #region SKU

                        // SKU, limit 100 characters, on the same item reference as the name.
                        if (dt.Columns.Contains("SKU"))
                        {
                            if (dr["SKU"].ToString() != string.Empty)
                            {

                                // A SKU over 100 characters prompts.
                                if (dr["SKU"].ToString().Length > 100)
                                {

                                    // After Abort it is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This SKU (" + dr["SKU"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters.
                                            itemreflinedetail.SKU = dr["SKU"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full SKU and stops later prompts.
                                            this.isIgnoreAll = true;
                                            itemreflinedetail.SKU = dr["SKU"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        itemreflinedetail.SKU = dr["SKU"].ToString();
                                    }


                                }
                                else
                                    itemreflinedetail.SKU = dr["SKU"].ToString();
                            }
                        }

                        #endregion

                        #region LineClassRef
                        // LineClassRef, limit 40 characters.
                        if (dt.Columns.Contains("LineClassRef"))
                        {
                            if (dr["LineClassRef"].ToString() != string.Empty)
                            {

                                // A 42-character class name prompts; Ignore keeps 40.
                                if (dr["LineClassRef"].ToString().Length > 40)
                                {

                                    // After Abort it is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineClassRef (" + dr["LineClassRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 40 characters.
                                            classref.Name = dr["LineClassRef"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and stops later prompts.
                                            this.isIgnoreAll = true;
                                            classref.Name = dr["LineClassRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        classref.Name = dr["LineClassRef"].ToString();
                                    }


                                }
                                else
                                    classref.Name = dr["LineClassRef"].ToString();
                            }
                        }

                        #endregion

                        #region LineItemQty
                        // LineItemQty, with the same decimal rule and fixed-width format as
                        // LineAmount.
                        if (dt.Columns.Contains("LineItemQty"))
                        {
                            if (dr["LineItemQty"].ToString() != string.Empty)
                            {
                                decimal res;
                                // Valid values such as 4 become 00000004.000000 below.
                                if (!decimal.TryParse(dr["LineItemQty"].ToString(), out res))
                                {
                                    // After Abort the invalid text is stored silently.
                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineItemQty( " + dr["LineItemQty"].ToString() +

                                            " ) is not valid for quickbooks ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore stores the raw text.
                                            itemexpenselinedetail.Qty = dr["LineItemQty"].ToString();

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort stores the raw text and stops later prompts.
                                            this.isIgnoreAll = true;
                                            itemexpenselinedetail.Qty = dr["LineItemQty"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        itemexpenselinedetail.Qty = dr["LineItemQty"].ToString();
                                    }

                                }
                                else
                                {
                                    // 10 becomes 00000010.000000.
                                    itemexpenselinedetail.Qty = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineItemQty"].ToString()));

                                }

                            }
                        }

                        #endregion

                        #region LineItemUnitPrice
                        // LineItemUnitPrice, with the same rules as quantity.
                        if (dt.Columns.Contains("LineItemUnitPrice"))
                        {
                            if (dr["LineItemUnitPrice"].ToString() != string.Empty)
                            {
                                decimal res;
                                // Decimal check only; the parsed value is not kept.
                                if (!decimal.TryParse(dr["LineItemUnitPrice"].ToString(), out res))
                                {
                                    // After Abort the invalid text is stored silently.
                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineItemUnitPrice( " + dr["LineItemUnitPrice"].ToString() +

                                            " ) is not valid for quickbooks ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore stores the raw text.
                                            itemexpenselinedetail.UnitPrice = dr["LineItemUnitPrice"].ToString();

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort stores the raw text and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            itemexpenselinedetail.UnitPrice = dr["LineItemUnitPrice"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        itemexpenselinedetail.UnitPrice = dr["LineItemUnitPrice"].ToString();
                                    }

                                }
                                else
                                {
                                    // 0.99 becomes 00000000.990000.
                                    itemexpenselinedetail.UnitPrice = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineItemUnitPrice"].ToString()));

                                }

                            }
                        }

                        #endregion

                        #region LineItemTaxCodeRef

                        // LineItemTaxCodeRef, limit 40 characters.
                        if (dt.Columns.Contains("LineItemTaxCodeRef"))
                        {
                            if (dr["LineItemTaxCodeRef"].ToString() != string.Empty)
                            {

                                // A 48-character name prompts; Ignore keeps 40.
                                if (dr["LineItemTaxCodeRef"].ToString().Length > 40)
                                {

                                    // After Abort it is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineItemTaxCodeRef (" + dr["LineItemTaxCodeRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 40 characters.
                                            taxcoderef.Name = dr["LineItemTaxCodeRef"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and stops later prompts.
                                            this.isIgnoreAll = true;
                                            taxcoderef.Name = dr["LineItemTaxCodeRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        taxcoderef.Name = dr["LineItemTaxCodeRef"].ToString();
                                    }


                                }
                                else
                                    taxcoderef.Name = dr["LineItemTaxCodeRef"].ToString();
                            }
                        }

                        #endregion

                        #region LineCustomerRef

                        // LineCustomerRef, limit 100 characters in this branch.
                        if (dt.Columns.Contains("LineCustomerRef"))
                        {
                            if (dr["LineCustomerRef"].ToString() != string.Empty)
                            {

                                // A 101-character name prompts.
                                if (dr["LineCustomerRef"].ToString().Length > 100)
                                {

                                    // After Abort it is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineCustomerRef (" + dr["LineCustomerRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters.
                                            custref.Name = dr["LineCustomerRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and silences later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            custref.Name = dr["LineCustomerRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        custref.Name = dr["LineCustomerRef"].ToString();
                                    }


                                }
                                else
                                    custref.Name = dr["LineCustomerRef"].ToString();
                            }
                        }

                        #endregion

                        #region LineBillableStatus
                        // LineBillableStatus, limit 40 characters, stored on the item detail.
                        if (dt.Columns.Contains("LineBillableStatus"))
                        {
                            if (dr["LineBillableStatus"].ToString() != string.Empty)
                            {

                                // A 41-character status prompts.
                                if (dr["LineBillableStatus"].ToString().Length > 40)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineBillableStatus (" + dr["LineBillableStatus"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 40 characters.
                                            itemexpenselinedetail.BillableStatus = dr["LineBillableStatus"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full status and stops later prompts.
                                            this.isIgnoreAll = true;
                                            itemexpenselinedetail.BillableStatus = dr["LineBillableStatus"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        itemexpenselinedetail.BillableStatus = dr["LineBillableStatus"].ToString();
                                    }


                                }
                                else
                                    itemexpenselinedetail.BillableStatus = dr["LineBillableStatus"].ToString();
                            }
                        }
                        #endregion

                        // Same attach rules as in the new-entry branch: the item reference counts
                        // if it has a name or a SKU.
                        if (itemreflinedetail.Name != null || itemreflinedetail.SKU != null)
                        {
                            itemexpenselinedetail.ItemRef.Add(itemreflinedetail);
                        }
                        if (taxcoderef.Name != null)
                        {
                            itemexpenselinedetail.TaxCodeRef.Add(taxcoderef);
                        }
                        if (classref.Name != null)
                        {
                            itemexpenselinedetail.ClassRef.Add(classref);
                        }
                        if (custref.Name != null)
                        {
                            itemexpenselinedetail.CustomerRef.Add(custref);
                        }
                        // Same inclusion test as before; a row with only a billable status adds no
                        // item detail.
                        if (itemexpenselinedetail.ItemRef.Count != 0 || itemexpenselinedetail.Qty != null || itemexpenselinedetail.UnitPrice != null || itemexpenselinedetail.CustomerRef.Count != 0 || itemexpenselinedetail.ClassRef.Count != 0 || itemexpenselinedetail.TaxCodeRef.Count != 0)
                        {

                            line.ItemBasedExpenseLineDetail.Add(itemexpenselinedetail);

                        }
                        #endregion

                        #region AccountBasedExpenseLineDetail

                        // Account-based detail for this continuation row.
                        OnlineEntities.AccountBasedExpenseLineDetail accountexpenselinedetail = new OnlineEntities.AccountBasedExpenseLineDetail();
                        // Its own Line, added by the line check only when the detail qualifies or
                        // when neither detail does.
                        OnlineEntities.Line accountline = new OnlineEntities.Line();

                        #region LineAccountDescription
                        // LineAccountDescription, limit 40 characters.
                        if (dt.Columns.Contains("LineAccountDescription"))
                        {
                            if (dr["LineAccountDescription"].ToString() != string.Empty)
                            {

                                // A 44-character description prompts; Ignore keeps 40.
                                if (dr["LineAccountDescription"].ToString().Length > 40)
                                {

                                    // After Abort it is kept whole.
                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountDescription (" + dr["LineAccountDescription"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 40 characters.
                                            accountexpenselinedetail.Description = dr["LineAccountDescription"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full text and stops later prompts.
                                            this.isIgnoreAll = true;
                                            accountexpenselinedetail.Description = dr["LineAccountDescription"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountexpenselinedetail.Description = dr["LineAccountDescription"].ToString();
                                    }


                                }
                                else
                                    accountexpenselinedetail.Description = dr["LineAccountDescription"].ToString();
                            }
                        }
                        #endregion

                        #region LineAccountAmount
                        // LineAccountAmount, with the same decimal rule and format as LineAmount.
                        if (dt.Columns.Contains("LineAccountAmount"))
                        {
                            if (dr["LineAccountAmount"].ToString() != string.Empty)
                            {
                                decimal res;
                                // Decimal check under the current culture.
                                if (!decimal.TryParse(dr["LineAccountAmount"].ToString(), out res))
                                {
                                    // After Abort the invalid text is stored silently.
                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountAmount( " + dr["LineAccountAmount"].ToString() +

                                            " ) is not valid for quickbooks ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore stores the raw text.
                                            accountexpenselinedetail.AccountAmount = dr["LineAccountAmount"].ToString();

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort stores the raw text and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            accountexpenselinedetail.AccountAmount = dr["LineAccountAmount"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountexpenselinedetail.AccountAmount = dr["LineAccountAmount"].ToString();
                                    }

                                }
                                else
                                {
                                    // 1000 becomes 00001000.000000.
                                    accountexpenselinedetail.AccountAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineAccountAmount"].ToString()));

                                }

                            }
                        }
                        #endregion

                        #region LineAccountCustomerRef

                        // Customer for the account detail, limit 100 characters, stored in the
                        // lower-case customerRef list.
                        OnlineEntities.CustomerRef accountcustref = new OnlineEntities.CustomerRef();

                        if (dt.Columns.Contains("LineAccountCustomerRef"))
                        {
                            if (dr["LineAccountCustomerRef"].ToString() != string.Empty)
                            {

                                // A 101-character name prompts.
                                if (dr["LineAccountCustomerRef"].ToString().Length > 100)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountCustomerRef (" + dr["LineAccountCustomerRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters.
                                            accountcustref.Name = dr["LineAccountCustomerRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and stops later prompts.
                                            this.isIgnoreAll = true;
                                            accountcustref.Name = dr["LineAccountCustomerRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountcustref.Name = dr["LineAccountCustomerRef"].ToString();
                                    }


                                }
                                else
                                    accountcustref.Name = dr["LineAccountCustomerRef"].ToString();
                            }
                        }

                        // Attached only with a name.
                        if (accountcustref.Name != null)
                        {
                            accountexpenselinedetail.customerRef.Add(accountcustref);
                        }

                        #endregion

                        #region LineAccountClassRef

                        // Class for the account detail, limit 100 characters.
                        OnlineEntities.ClassRef accountclassref = new OnlineEntities.ClassRef();

                        if (dt.Columns.Contains("LineAccountClassRef"))
                        {
                            if (dr["LineAccountClassRef"].ToString() != string.Empty)
                            {

                                // A 102-character name prompts; Ignore keeps 100.
                                if (dr["LineAccountClassRef"].ToString().Length > 100)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountClassRef (" + dr["LineAccountClassRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 100 characters.
                                            accountclassref.Name = dr["LineAccountClassRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            accountclassref.Name = dr["LineAccountClassRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountclassref.Name = dr["LineAccountClassRef"].ToString();
                                    }


                                }
                                else
                                    accountclassref.Name = dr["LineAccountClassRef"].ToString();
                            }
                        }

                        // Attached only with a name.
                        if (accountclassref.Name != null)
                        {
                            accountexpenselinedetail.ClassRef.Add(accountclassref);
                        }

                        #endregion

                        #region LineAccountRef

                        // Account reference for the account detail, limit 100 characters.
                        OnlineEntities.AccountRef accountref = new OnlineEntities.AccountRef();

                        if (dt.Columns.Contains("LineAccountRef"))
                        {
                            if (dr["LineAccountRef"].ToString() != string.Empty)
                            {

                                // A 140-character name prompts.
                                if (dr["LineAccountRef"].ToString().Length > 100)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountRef (" + dr["LineAccountRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters.
                                            accountref.Name = dr["LineAccountRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and stops later prompts.
                                            this.isIgnoreAll = true;
                                            accountref.Name = dr["LineAccountRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountref.Name = dr["LineAccountRef"].ToString();
                                    }


                                }
                                else
                                    accountref.Name = dr["LineAccountRef"].ToString();
                            }
                        }

                        // Attached only with a name.
                        if (accountref.Name != null)
                        {
                            accountexpenselinedetail.AccountRef.Add(accountref);
                        }

                        #endregion

                        #region LineAccountBillableStatus

                        // LineAccountBillableStatus, limit 20 characters.
                        if (dt.Columns.Contains("LineAccountBillableStatus"))
                        {
                            if (dr["LineAccountBillableStatus"].ToString() != string.Empty)
                            {

                                // A 22-character status prompts; Ignore keeps 20.
                                if (dr["LineAccountBillableStatus"].ToString().Length > 20)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountBillableStatus (" + dr["LineAccountBillableStatus"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 20 characters.
                                            accountexpenselinedetail.BillableStatus = dr["LineAccountBillableStatus"].ToString().Substring(0, 20);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full status and silences later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            accountexpenselinedetail.BillableStatus = dr["LineAccountBillableStatus"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountexpenselinedetail.BillableStatus = dr["LineAccountBillableStatus"].ToString();
                                    }


                                }
                                else
                                    accountexpenselinedetail.BillableStatus = dr["LineAccountBillableStatus"].ToString();
                            }
                        }

                        #endregion

                        #region LineAccountTaxCodeRef

                        // Tax code for the account detail, limit 100 characters; here it is
                        // attached only after the transaction tax code is handled.
                        OnlineEntities.TaxCodeRef accounttaxcode = new OnlineEntities.TaxCodeRef();

                        if (dt.Columns.Contains("LineAccountTaxCodeRef"))
                        {
                            if (dr["LineAccountTaxCodeRef"].ToString() != string.Empty)
                            {

                                // A 101-character name prompts.
                                if (dr["LineAccountTaxCodeRef"].ToString().Length > 100)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountTaxCodeRef (" + dr["LineAccountTaxCodeRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters.
                                            accounttaxcode.Name = dr["LineAccountTaxCodeRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and stops later prompts.
                                            this.isIgnoreAll = true;
                                            accounttaxcode.Name = dr["LineAccountTaxCodeRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accounttaxcode.Name = dr["LineAccountTaxCodeRef"].ToString();
                                    }


                                }
                                else
                                    accounttaxcode.Name = dr["LineAccountTaxCodeRef"].ToString();
                            }
                        }

                        #endregion

                        #region TxnTaxCodeRef

                        OnlineEntities.TxnTaxDetail txntaxdetail = new OnlineEntities.TxnTaxDetail();
                        OnlineEntities.TaxLineDetail taxlinedetail = new OnlineEntities.TaxLineDetail();
                        OnlineEntities.TxnTaxCodeRef txntaxcode = new OnlineEntities.TxnTaxCodeRef();
                        OnlineEntities.TaxLine taxline = new OnlineEntities.TaxLine();

                        // TxnTaxCodeRefName is also read on continuation rows, and each non-empty
                        // one appends another reference to the existing entry; three rows sharing
                        // a DocNumber, each with a tax code name, leave three references on it,
                        // repeated names included.
                        if (dt.Columns.Contains("TxnTaxCodeRefName"))
                        {
                            if (dr["TxnTaxCodeRefName"].ToString() != string.Empty)
                            {

                                // A 110-character name prompts; Ignore keeps 100.
                                if (dr["TxnTaxCodeRefName"].ToString().Length > 100)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnTaxCodeRefName (" + dr["TxnTaxCodeRefName"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel at this last prompt of the branch still
                                            // leaves the existing entry unchanged.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 100 characters.
                                            txntaxcode.Name = dr["TxnTaxCodeRefName"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            txntaxcode.Name = dr["TxnTaxCodeRefName"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        txntaxcode.Name = dr["TxnTaxCodeRefName"].ToString();
                                    }


                                }
                                else
                                    txntaxcode.Name = dr["TxnTaxCodeRefName"].ToString();
                            }
                        }

                        // First change made to the existing entry in this branch; every prompt has
                        // already been answered by this point.
                        if (txntaxcode.Name != null)
                        {
                            onlineVendorCreditQBEntry.TxnTaxCodeRef.Add(txntaxcode);
                        }
                        #endregion

                        // Attached after the transaction tax code; the account detail ends up with
                        // the same contents as in the other branches.
                        if (accounttaxcode.Name != null)
                        {
                            accountexpenselinedetail.TaxCodeRef.Add(accounttaxcode);
                        }

                        // Same inclusion test; a tax code alone does not qualify the account
                        // detail.
                        if (accountexpenselinedetail.AccountRef.Count != 0 || accountexpenselinedetail.ClassRef.Count != 0 || accountexpenselinedetail.customerRef.Count != 0 || accountexpenselinedetail.BillableStatus != null || accountexpenselinedetail.Description != null || accountexpenselinedetail.AccountAmount != null)
                        {

                            accountline.AccountBasedExpenseLineDetail.Add(accountexpenselinedetail);

                        }
                        #endregion

                        #region Line Check
                        // New Lines are appended after those of earlier rows, so the entry's Line
                        // list follows row order; each continuation row adds one or two Lines by
                        // the same four cases as the new-entry branch.
                        if (accountline.AccountBasedExpenseLineDetail.Count > 0 && line.ItemBasedExpenseLineDetail.Count > 0)
                        {
                            onlineVendorCreditQBEntry.Line.Add(accountline);
                            onlineVendorCreditQBEntry.Line.Add(line);
                        }
                        else if ((accountline.AccountBasedExpenseLineDetail.Count > 0 && line.ItemBasedExpenseLineDetail.Count == 0))
                        {
                            onlineVendorCreditQBEntry.Line.Add(accountline);
                        }
                        else if ((accountline.AccountBasedExpenseLineDetail.Count == 0 && line.ItemBasedExpenseLineDetail.Count > 0))
                        {
                            onlineVendorCreditQBEntry.Line.Add(line);
                        }
                        else if (line.ItemBasedExpenseLineDetail.Count == 0 && accountline.AccountBasedExpenseLineDetail.Count == 0)
                        {
                            onlineVendorCreditQBEntry.Line.Add(line);
                            onlineVendorCreditQBEntry.Line.Add(accountline);
                        }
                        #endregion

                        #endregion
                    }

                    else
                    {
                        // No-DocNumber branch: every non-blank row becomes its own entry without a
                        // DocNumber. Header and line fields are read as in the new-entry branch,
                        // and the entry joins the collection only at the end, so a Cancel answer
                        // again leaves nothing behind.
                        onlineVendorCreditQBEntry = new OnlineVendorCreditQBEntry();
                        onlineVendorCreditQBEntry = new OnlineVendorCreditQBEntry();

                        #region Validate the row fields and add into VendorCreditEntry



                        #region TxnDate
                        // TxnDate follows the same rules as in the new-entry branch: current
                        // culture first, then day-first fallback, then prompt.
                        if (dt.Columns.Contains("TxnDate"))
                        {
                            DateTime txnDate = new DateTime();
                            // <None> and empty cells leave TxnDate unset.
                            if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                            {
                                strDate = dr["TxnDate"].ToString();
                                // The current-culture attempt depends on regional settings.
                                if (!DateTime.TryParse(strDate, out txnDate))
                                {
                                    DateTime dae = new DateTime();
                                    bool isConvert = false;
                                    try
                                    {
                                        // Day-first fallback with the invariant culture.
                                        dae = DateTime.ParseExact(strDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        isConvert = true;
                                    }
                                    catch { isConvert = false; }
                                    // Both parses failed; the prompt decides.
                                    if (!isConvert)
                                    {
                                        if (!this.isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnDate (" + strDate +

                                            ") is not valid for this mapping." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                            if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                            {
                                                // Cancel skips the row; there is no DocNumber to
                                                // lose in this branch.
                                                continue;
                                            }
                                            else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                            {
                                                // No returns null for the whole import.
                                                return null;
                                            }
                                            else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                            {
                                                // Ignore stores the raw text.
                                                onlineVendorCreditQBEntry.TxnDate = strDate;

                                            }
                                            else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                            {
                                                // Abort stores the raw text and stops later prompts.
                                                this.isIgnoreAll = true;
                                                onlineVendorCreditQBEntry.TxnDate = strDate;

                                            }
                                        }
                                        else
                                        {
                                            // Silent path.
                                            onlineVendorCreditQBEntry.TxnDate = strDate;
                                        }
                                    }
                                    else
                                    {
                                        txnDate = dae;
                                        // Rewritten as year, month and day joined by hyphens.
                                        onlineVendorCreditQBEntry.TxnDate = dae.ToString("yyyy-MM-dd");

                                    }
                                }
                                else
                                {
                                    txnDate = System.Convert.ToDateTime(strDate);
                                    // Parse repeats the accepted current-culture parse; any time
                                    // of day is dropped by the format.
                                    onlineVendorCreditQBEntry.TxnDate = (DateTime.Parse(strDate)).ToString("yyyy-MM-dd");
                                }
                            }
                        }

                        #endregion


                        #region PrivateNote
                        // PrivateNote, limit 4000 characters.
                        if (dt.Columns.Contains("PrivateNote"))
                        {
                            if (dr["PrivateNote"].ToString() != string.Empty)
                            {

                                // A 4001-character note prompts.
                                if (dr["PrivateNote"].ToString().Length > 4000)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This PrivateNote (" + dr["PrivateNote"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row and drops the entry being
                                            // built.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 4000 characters.
                                            onlineVendorCreditQBEntry.PrivateNote = dr["PrivateNote"].ToString().Substring(0, 4000);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full note and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            onlineVendorCreditQBEntry.PrivateNote = dr["PrivateNote"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        onlineVendorCreditQBEntry.PrivateNote = dr["PrivateNote"].ToString();
                                    }


                                }
                                else
                                    onlineVendorCreditQBEntry.PrivateNote = dr["PrivateNote"].ToString();
                            }
                        }



                        #endregion




                        #region DepartmentRef


                        // Department reference, attached only if a name was set.
                        OnlineEntities.DepartmentRef depRef = new OnlineEntities.DepartmentRef();


                        #region DepartmentRef
                        if (dt.Columns.Contains("DepartmentRef"))
                        {
                            if (dr["DepartmentRef"].ToString() != string.Empty)
                            {

                                // A 4002-character name prompts; Ignore keeps 4000.
                                if (dr["DepartmentRef"].ToString().Length > 4000)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This DepartmentRef (" + dr["DepartmentRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 4000 characters.
                                            depRef.Name = dr["DepartmentRef"].ToString().Substring(0, 4000);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and stops later prompts.
                                            this.isIgnoreAll = true;
                                            depRef.Name = dr["DepartmentRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        depRef.Name = dr["DepartmentRef"].ToString();
                                    }


                                }
                                else
                                    depRef.Name = dr["DepartmentRef"].ToString();
                            }
                        }


                        #endregion
                        // Name stays null for a missing column, empty cell or unhandled answer.
                        if (depRef.Name != null)
                        {
                            onlineVendorCreditQBEntry.DepartmentRef.Add(depRef);
                        }

                        #endregion

                        #region Line

                        #region ItemBasedExpenseLineDetail

                        #region Line
                        // Item detail for this row, filled below and attached only if it carries
                        // something.
                        OnlineEntities.ItemBasedExpenseLineDetail itemexpenselinedetail = new OnlineEntities.ItemBasedExpenseLineDetail();
                        // Item Line that also receives LineDescription and LineAmount.
                        OnlineEntities.Line line = new OnlineEntities.Line();

                        #region LineDescription


                        // LineDescription, limit 4000 characters.
                        if (dt.Columns.Contains("LineDescription"))
                        {
                            if (dr["LineDescription"].ToString() != string.Empty)
                            {

                                // A 4050-character description prompts; Ignore keeps 4000.
                                if (dr["LineDescription"].ToString().Length > 4000)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineDescription (" + dr["LineDescription"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 4000 characters.
                                            line.LineDescription = dr["LineDescription"].ToString().Substring(0, 4000);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full text and silences later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            line.LineDescription = dr["LineDescription"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        line.LineDescription = dr["LineDescription"].ToString();
                                    }


                                }
                                else
                                    line.LineDescription = dr["LineDescription"].ToString();
                            }
                        }


                        #endregion



                        #region LineAmount
                        // LineAmount: decimal check, then fixed-width text or accepted raw text.
                        if (dt.Columns.Contains("LineAmount"))
                        {
                            if (dr["LineAmount"].ToString() != string.Empty)
                            {
                                decimal res;
                                // Current-culture decimal rule.
                                if (!decimal.TryParse(dr["LineAmount"].ToString(), out res))
                                {
                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAmount( " + dr["LineAmount"].ToString() +

                                            " ) is not valid for quickbooks ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore stores the raw text.
                                            line.LineAmount = dr["LineAmount"].ToString();

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort stores the raw text and stops later prompts.
                                            this.isIgnoreAll = true;
                                            line.LineAmount = dr["LineAmount"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        line.LineAmount = dr["LineAmount"].ToString();
                                    }

                                }
                                else
                                {
                                    // 42 becomes 00000042.000000.
                                    line.LineAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineAmount"].ToString()));
                                }

                            }
                        }

                        #endregion


                        #endregion


                        #region ItemRef

                        // Item reference named by LineItemRef and optionally given a SKU, each
                        // limited to 100 characters.
                        OnlineEntities.ItemRef itemreflinedetail = new OnlineEntities.ItemRef();
                        #region LineItemRef

                        if (dt.Columns.Contains("LineItemRef"))
                        {
                            if (dr["LineItemRef"].ToString() != string.Empty)
                            {

                                // A 103-character name prompts.
                                if (dr["LineItemRef"].ToString().Length > 100)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineItemRef (" + dr["LineItemRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters.
                                            itemreflinedetail.Name = dr["LineItemRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            itemreflinedetail.Name = dr["LineItemRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        itemreflinedetail.Name = dr["LineItemRef"].ToString();
                                    }


                                }
                                else
                                    itemreflinedetail.Name = dr["LineItemRef"].ToString();
                            }
                        }



                        #endregion

                        // SKU on the same item reference, limit 100 characters.
                        if (dt.Columns.Contains("SKU"))
                        {
                            if (dr["SKU"].ToString() != string.Empty)
                            {

                                // A SKU over 100 characters prompts.
                                if (dr["SKU"].ToString().Length > 100)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This SKU (" + dr["SKU"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters.
                                            itemreflinedetail.SKU = dr["SKU"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full SKU and stops later prompts.
                                            this.isIgnoreAll = true;
                                            itemreflinedetail.SKU = dr["SKU"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        itemreflinedetail.SKU = dr["SKU"].ToString();
                                    }


                                }
                                else
                                    itemreflinedetail.SKU = dr["SKU"].ToString();
                            }
                        }


                        #endregion



                        #region classref



                        // Item-line class, limit 40 characters.
                        OnlineEntities.ClassRef classref = new OnlineEntities.ClassRef();
                        #region LineClassRef
                        if (dt.Columns.Contains("LineClassRef"))
                        {
                            if (dr["LineClassRef"].ToString() != string.Empty)
                            {

                                // A 46-character name prompts; Ignore keeps 40.
                                if (dr["LineClassRef"].ToString().Length > 40)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineClassRef (" + dr["LineClassRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 40 characters.
                                            classref.Name = dr["LineClassRef"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and silences later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            classref.Name = dr["LineClassRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        classref.Name = dr["LineClassRef"].ToString();
                                    }


                                }
                                else
                                    classref.Name = dr["LineClassRef"].ToString();
                            }
                        }


                        #endregion


                        #endregion

                        #region LineItemQty
                        // LineItemQty, same decimal rule and format as the amounts.
                        if (dt.Columns.Contains("LineItemQty"))
                        {
                            if (dr["LineItemQty"].ToString() != string.Empty)
                            {
                                decimal res;
                                // Decimal check under the current culture.
                                if (!decimal.TryParse(dr["LineItemQty"].ToString(), out res))
                                {
                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineItemQty( " + dr["LineItemQty"].ToString() +

                                            " ) is not valid for quickbooks ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore stores the raw text.
                                            itemexpenselinedetail.Qty = dr["LineItemQty"].ToString();

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort stores the raw text and stops later prompts.
                                            this.isIgnoreAll = true;
                                            itemexpenselinedetail.Qty = dr["LineItemQty"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        itemexpenselinedetail.Qty = dr["LineItemQty"].ToString();
                                    }

                                }
                                else
                                {
                                    // 1.5 becomes 00000001.500000.
                                    itemexpenselinedetail.Qty = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineItemQty"].ToString()));

                                }

                            }
                        }

                        #endregion

                        #region LineItemUnitPrice
                        // LineItemUnitPrice, same rules as quantity.
                        if (dt.Columns.Contains("LineItemUnitPrice"))
                        {
                            if (dr["LineItemUnitPrice"].ToString() != string.Empty)
                            {
                                decimal res;
                                // Decimal check under the current culture.
                                if (!decimal.TryParse(dr["LineItemUnitPrice"].ToString(), out res))
                                {
                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineItemUnitPrice( " + dr["LineItemUnitPrice"].ToString() +

                                            " ) is not valid for quickbooks ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore stores the raw text.
                                            itemexpenselinedetail.UnitPrice = dr["LineItemUnitPrice"].ToString();

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort stores the raw text and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            itemexpenselinedetail.UnitPrice = dr["LineItemUnitPrice"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        itemexpenselinedetail.UnitPrice = dr["LineItemUnitPrice"].ToString();
                                    }

                                }
                                else
                                {
                                    // 5 becomes 00000005.000000.
                                    itemexpenselinedetail.UnitPrice = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineItemUnitPrice"].ToString()));

                                }

                            }
                        }

                        #endregion


                        #region TaxCodeRef


                        // Item-line tax code, limit 40 characters.
                        OnlineEntities.TaxCodeRef taxcoderef = new OnlineEntities.TaxCodeRef();
                        #region LineItemTaxCodeRef

                        if (dt.Columns.Contains("LineItemTaxCodeRef"))
                        {
                            if (dr["LineItemTaxCodeRef"].ToString() != string.Empty)
                            {

                                // A 43-character name prompts.
                                if (dr["LineItemTaxCodeRef"].ToString().Length > 40)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineItemTaxCodeRef (" + dr["LineItemTaxCodeRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 40 characters.
                                            taxcoderef.Name = dr["LineItemTaxCodeRef"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and stops later prompts.
                                            this.isIgnoreAll = true;
                                            taxcoderef.Name = dr["LineItemTaxCodeRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        taxcoderef.Name = dr["LineItemTaxCodeRef"].ToString();
                                    }


                                }
                                else
                                    taxcoderef.Name = dr["LineItemTaxCodeRef"].ToString();
                            }
                        }
                        #endregion





                        #endregion

                        #region customerref



                        // Item-line customer; in this branch the limit is 40 characters.
                        OnlineEntities.CustomerRef custref = new OnlineEntities.CustomerRef();

                        #region LineCustomerRef

                        if (dt.Columns.Contains("LineCustomerRef"))
                        {
                            if (dr["LineCustomerRef"].ToString() != string.Empty)
                            {

                                // A 60-character customer name prompts here, and Ignore keeps 40.
                                if (dr["LineCustomerRef"].ToString().Length > 40)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineCustomerRef (" + dr["LineCustomerRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 40 characters.
                                            custref.Name = dr["LineCustomerRef"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and silences later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            custref.Name = dr["LineCustomerRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        custref.Name = dr["LineCustomerRef"].ToString();
                                    }


                                }
                                else
                                    custref.Name = dr["LineCustomerRef"].ToString();
                            }
                        }


                        #endregion
                        #endregion

                        #region ItemBasedExpenseLineDetail
                        #region LineBillableStatus
                        // LineBillableStatus, limit 40 characters, stored on the item detail.
                        if (dt.Columns.Contains("LineBillableStatus"))
                        {
                            if (dr["LineBillableStatus"].ToString() != string.Empty)
                            {

                                // A 47-character status prompts; Ignore keeps 40.
                                if (dr["LineBillableStatus"].ToString().Length > 40)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineBillableStatus (" + dr["LineBillableStatus"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 40 characters.
                                            itemexpenselinedetail.BillableStatus = dr["LineBillableStatus"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full status and stops later prompts.
                                            this.isIgnoreAll = true;
                                            itemexpenselinedetail.BillableStatus = dr["LineBillableStatus"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        itemexpenselinedetail.BillableStatus = dr["LineBillableStatus"].ToString();
                                    }


                                }
                                else
                                    itemexpenselinedetail.BillableStatus = dr["LineBillableStatus"].ToString();
                            }
                        }
                        #endregion



                        // The item reference is attached if it has a name or a SKU.
                        if (itemreflinedetail.Name != null || itemreflinedetail.SKU !=null)
                        {
                            itemexpenselinedetail.ItemRef.Add(itemreflinedetail);
                        }

                        if (taxcoderef.Name != null)
                        {
                            itemexpenselinedetail.TaxCodeRef.Add(taxcoderef);
                        }
                        if (classref.Name != null)
                        {
                            itemexpenselinedetail.ClassRef.Add(classref);
                        }
                        if (custref.Name != null)
                        {
                            itemexpenselinedetail.CustomerRef.Add(custref);
                        }
                        // Same inclusion test as the other branches; a billable status alone does
                        // not qualify.
                        if (itemexpenselinedetail.ItemRef.Count != 0 || itemexpenselinedetail.Qty != null || itemexpenselinedetail.UnitPrice != null || itemexpenselinedetail.CustomerRef.Count != 0 || itemexpenselinedetail.ClassRef.Count != 0 || itemexpenselinedetail.TaxCodeRef.Count != 0)
                        {

                            line.ItemBasedExpenseLineDetail.Add(itemexpenselinedetail);

                        }
                        #endregion

                        #endregion

                        #region AccountBasedExpenseLineDetail

                        // Account-based detail for this row.
                        OnlineEntities.AccountBasedExpenseLineDetail accountexpenselinedetail = new OnlineEntities.AccountBasedExpenseLineDetail();
                        // Separate Line for the account detail.
                        OnlineEntities.Line accountline = new OnlineEntities.Line();

                        #region LineAccountDescription
                        // LineAccountDescription, limit 40 characters.
                        if (dt.Columns.Contains("LineAccountDescription"))
                        {
                            if (dr["LineAccountDescription"].ToString() != string.Empty)
                            {

                                // A 55-character description prompts; Ignore keeps 40.
                                if (dr["LineAccountDescription"].ToString().Length > 40)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountDescription (" + dr["LineAccountDescription"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 40 characters.
                                            accountexpenselinedetail.Description = dr["LineAccountDescription"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full text and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            accountexpenselinedetail.Description = dr["LineAccountDescription"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountexpenselinedetail.Description = dr["LineAccountDescription"].ToString();
                                    }


                                }
                                else
                                    accountexpenselinedetail.Description = dr["LineAccountDescription"].ToString();
                            }
                        }
                        #endregion


                        #region LineAccountAmount
                        // LineAccountAmount, with the same decimal rule and format as LineAmount.
                        if (dt.Columns.Contains("LineAccountAmount"))
                        {
                            if (dr["LineAccountAmount"].ToString() != string.Empty)
                            {
                                decimal res;
                                // Decimal check under the current culture.
                                if (!decimal.TryParse(dr["LineAccountAmount"].ToString(), out res))
                                {
                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountAmount( " + dr["LineAccountAmount"].ToString() +

                                            " ) is not valid for quickbooks ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore stores the raw text.
                                            accountexpenselinedetail.AccountAmount = dr["LineAccountAmount"].ToString();

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort stores the raw text and stops later prompts.
                                            this.isIgnoreAll = true;
                                            accountexpenselinedetail.AccountAmount = dr["LineAccountAmount"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountexpenselinedetail.AccountAmount = dr["LineAccountAmount"].ToString();
                                    }

                                }
                                else
                                {
                                    // 75.5 becomes 00000075.500000.
                                    accountexpenselinedetail.AccountAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["LineAccountAmount"].ToString()));

                                }

                            }
                        }
                        #endregion


                        #region CustomerRef



                        // Account-detail customer, limit 100 characters, stored in the lower-case
                        // customerRef list.
                        OnlineEntities.CustomerRef accountcustref = new OnlineEntities.CustomerRef();

                        #region LineAccountCustomerRef

                        if (dt.Columns.Contains("LineAccountCustomerRef"))
                        {
                            if (dr["LineAccountCustomerRef"].ToString() != string.Empty)
                            {

                                // A 101-character name prompts.
                                if (dr["LineAccountCustomerRef"].ToString().Length > 100)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountCustomerRef (" + dr["LineAccountCustomerRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters.
                                            accountcustref.Name = dr["LineAccountCustomerRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and silences later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            accountcustref.Name = dr["LineAccountCustomerRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountcustref.Name = dr["LineAccountCustomerRef"].ToString();
                                    }


                                }
                                else
                                    accountcustref.Name = dr["LineAccountCustomerRef"].ToString();
                            }
                        }


                        #endregion
                        // Attached only with a name.
                        if (accountcustref.Name != null)
                        {
                            accountexpenselinedetail.customerRef.Add(accountcustref);
                        }

                        #endregion

                        #region classref


                        // Account-detail class, limit 100 characters.
                        OnlineEntities.ClassRef accountclassref = new OnlineEntities.ClassRef();

                        #region LineAccountClassRef


                        if (dt.Columns.Contains("LineAccountClassRef"))
                        {
                            if (dr["LineAccountClassRef"].ToString() != string.Empty)
                            {

                                // A 120-character name prompts; Ignore keeps 100.
                                if (dr["LineAccountClassRef"].ToString().Length > 100)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountClassRef (" + dr["LineAccountClassRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 100 characters.
                                            accountclassref.Name = dr["LineAccountClassRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and stops later prompts.
                                            this.isIgnoreAll = true;
                                            accountclassref.Name = dr["LineAccountClassRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountclassref.Name = dr["LineAccountClassRef"].ToString();
                                    }


                                }
                                else
                                    accountclassref.Name = dr["LineAccountClassRef"].ToString();
                            }
                        }


                        #endregion

                        // Attached only with a name.
                        if (accountclassref.Name != null)
                        {
                            accountexpenselinedetail.ClassRef.Add(accountclassref);
                        }

                        #endregion

                        #region AccountRef

                        // Account reference, limit 100 characters.
                        OnlineEntities.AccountRef accountref = new OnlineEntities.AccountRef();

                        #region LineAccountRef

                        if (dt.Columns.Contains("LineAccountRef"))
                        {
                            if (dr["LineAccountRef"].ToString() != string.Empty)
                            {

                                // A 101-character name prompts.
                                if (dr["LineAccountRef"].ToString().Length > 100)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountRef (" + dr["LineAccountRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters.
                                            accountref.Name = dr["LineAccountRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            accountref.Name = dr["LineAccountRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountref.Name = dr["LineAccountRef"].ToString();
                                    }


                                }
                                else
                                    accountref.Name = dr["LineAccountRef"].ToString();
                            }
                        }




                        #endregion
                        // Attached only with a name.
                        if (accountref.Name != null)
                        {
                            accountexpenselinedetail.AccountRef.Add(accountref);
                        }

                        #endregion

                        #region LineAccountBillableStatus

                        // LineAccountBillableStatus, limit 20 characters.
                        if (dt.Columns.Contains("LineAccountBillableStatus"))
                        {
                            if (dr["LineAccountBillableStatus"].ToString() != string.Empty)
                            {

                                // A 21-character status prompts.
                                if (dr["LineAccountBillableStatus"].ToString().Length > 20)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountBillableStatus (" + dr["LineAccountBillableStatus"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 20 characters.
                                            accountexpenselinedetail.BillableStatus = dr["LineAccountBillableStatus"].ToString().Substring(0, 20);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full status and stops later prompts.
                                            this.isIgnoreAll = true;
                                            accountexpenselinedetail.BillableStatus = dr["LineAccountBillableStatus"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accountexpenselinedetail.BillableStatus = dr["LineAccountBillableStatus"].ToString();
                                    }


                                }
                                else
                                    accountexpenselinedetail.BillableStatus = dr["LineAccountBillableStatus"].ToString();
                            }
                        }



                        #endregion

                        #region LineAccountTaxCodeRef


                        // Account-detail tax code, limit 100 characters.
                        OnlineEntities.TaxCodeRef accounttaxcode = new OnlineEntities.TaxCodeRef();
                        #region LineAccountTaxCodeRef
                        if (dt.Columns.Contains("LineAccountTaxCodeRef"))
                        {
                            if (dr["LineAccountTaxCodeRef"].ToString() != string.Empty)
                            {

                                // A 105-character name prompts; Ignore keeps 100.
                                if (dr["LineAccountTaxCodeRef"].ToString().Length > 100)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This LineAccountTaxCodeRef (" + dr["LineAccountTaxCodeRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 100 characters.
                                            accounttaxcode.Name = dr["LineAccountTaxCodeRef"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and silences later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            accounttaxcode.Name = dr["LineAccountTaxCodeRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        accounttaxcode.Name = dr["LineAccountTaxCodeRef"].ToString();
                                    }


                                }
                                else
                                    accounttaxcode.Name = dr["LineAccountTaxCodeRef"].ToString();
                            }
                        }

                        #endregion
                        // Attached only with a name, and ignored by the inclusion test below.
                        if (accounttaxcode.Name != null)
                        {
                            accountexpenselinedetail.TaxCodeRef.Add(accounttaxcode);
                        }

                        #endregion
                        #region  AccountBasedExpenseLineDetail
                        // Account, class, customer, billable status, description or amount
                        // qualifies the account detail.
                        if (accountexpenselinedetail.AccountRef.Count != 0 || accountexpenselinedetail.ClassRef.Count != 0 || accountexpenselinedetail.customerRef.Count != 0 || accountexpenselinedetail.BillableStatus != null || accountexpenselinedetail.Description != null || accountexpenselinedetail.AccountAmount != null)
                        {

                            accountline.AccountBasedExpenseLineDetail.Add(accountexpenselinedetail);

                        }
                        #endregion

                        #region Line Check
                        // Same four cases as the other branches: both details, account first; one
                        // detail, that line only; none, two empty-detail lines, item first.
                        if (accountline.AccountBasedExpenseLineDetail.Count > 0 && line.ItemBasedExpenseLineDetail.Count > 0)
                        {
                            onlineVendorCreditQBEntry.Line.Add(accountline);
                            onlineVendorCreditQBEntry.Line.Add(line);
                        }
                        else if ((accountline.AccountBasedExpenseLineDetail.Count > 0 && line.ItemBasedExpenseLineDetail.Count == 0))
                        {
                            onlineVendorCreditQBEntry.Line.Add(accountline);
                        }
                        else if ((accountline.AccountBasedExpenseLineDetail.Count == 0 && line.ItemBasedExpenseLineDetail.Count > 0))
                        {
                            onlineVendorCreditQBEntry.Line.Add(line);
                        }
                        else if (line.ItemBasedExpenseLineDetail.Count == 0 && accountline.AccountBasedExpenseLineDetail.Count == 0)
                        {
                            onlineVendorCreditQBEntry.Line.Add(line);
                            onlineVendorCreditQBEntry.Line.Add(accountline);
                        }
                        #endregion

                        #endregion

                        #endregion

                        #region TxnTax


                        #region VendorRef

                        OnlineEntities.TxnTaxDetail txntaxdetail = new OnlineEntities.TxnTaxDetail();
                        OnlineEntities.TaxLineDetail taxlinedetail = new OnlineEntities.TaxLineDetail();


                        #region TxnTaxCodeRef



                        // Transaction tax code, limit 100 characters, kept in the entry's
                        // TxnTaxCodeRef list.
                        OnlineEntities.TxnTaxCodeRef txntaxcode = new OnlineEntities.TxnTaxCodeRef();
                        OnlineEntities.TaxLine taxline = new OnlineEntities.TaxLine();

                        #region TxnTaxCodeRefName


                        if (dt.Columns.Contains("TxnTaxCodeRefName"))
                        {
                            if (dr["TxnTaxCodeRefName"].ToString() != string.Empty)
                            {

                                // A 160-character name prompts; Ignore keeps 100.
                                if (dr["TxnTaxCodeRefName"].ToString().Length > 100)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnTaxCodeRefName (" + dr["TxnTaxCodeRefName"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row, discarding the Lines already
                                            // appended to this unadded entry.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 100 characters.
                                            txntaxcode.Name = dr["TxnTaxCodeRefName"].ToString().Substring(0, 100);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and stops later prompts.
                                            this.isIgnoreAll = true;
                                            txntaxcode.Name = dr["TxnTaxCodeRefName"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        txntaxcode.Name = dr["TxnTaxCodeRefName"].ToString();
                                    }


                                }
                                else
                                    txntaxcode.Name = dr["TxnTaxCodeRefName"].ToString();
                            }
                        }


                        #endregion
                        // At most one transaction tax code per entry in this branch, since each
                        // row has its own entry.
                        if (txntaxcode.Name != null)
                        {

                            onlineVendorCreditQBEntry.TxnTaxCodeRef.Add(txntaxcode);
                        }
                        #endregion

                        // Vendor reference, limit 40 characters.
                        OnlineEntities.VendorRef vendref = new OnlineEntities.VendorRef();


                        #region VendorRef
                        if (dt.Columns.Contains("VendorRef"))
                        {
                            if (dr["VendorRef"].ToString() != string.Empty)
                            {

                                // A 50-character vendor name prompts; Ignore keeps 40.
                                if (dr["VendorRef"].ToString().Length > 40)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This VendorRef (" + dr["VendorRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 40 characters.
                                            vendref.Name = dr["VendorRef"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and suppresses later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            vendref.Name = dr["VendorRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        vendref.Name = dr["VendorRef"].ToString();
                                    }


                                }
                                else
                                    vendref.Name = dr["VendorRef"].ToString();
                            }
                        }


                        #endregion
                        // Attached only with a name.
                        if (vendref.Name != null)
                        {
                            onlineVendorCreditQBEntry.VendorRef.Add(vendref);
                        }

                        #endregion
                        #region APAccountRef

                        // APAccountRef name, limit 40 characters.
                        OnlineEntities.APAccountRef apref = new OnlineEntities.APAccountRef();


                        #region APAccountRef
                        if (dt.Columns.Contains("APAccountRef"))
                        {
                            if (dr["APAccountRef"].ToString() != string.Empty)
                            {

                                // A 44-character name prompts.
                                if (dr["APAccountRef"].ToString().Length > 40)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This APAccountRef (" + dr["APAccountRef"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore keeps the first 40 characters.
                                            apref.Name = dr["APAccountRef"].ToString().Substring(0, 40);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full name and stops later prompts.
                                            this.isIgnoreAll = true;
                                            apref.Name = dr["APAccountRef"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        apref.Name = dr["APAccountRef"].ToString();
                                    }


                                }
                                else
                                    apref.Name = dr["APAccountRef"].ToString();
                            }
                        }


                        #endregion
                        // Attached only with a name.
                        if (apref.Name != null)
                        {
                            onlineVendorCreditQBEntry.APAccountRef.Add(apref);
                        }

                        #endregion

                        #region GlobalTaxCalculation

                        // GlobalTaxCalculation on the entry, limit 20 characters.
                        if (dt.Columns.Contains("GlobalTaxCalculation"))
                        {
                            if (dr["GlobalTaxCalculation"].ToString() != string.Empty)
                            {

                                // A 30-character value prompts; Ignore keeps 20.
                                if (dr["GlobalTaxCalculation"].ToString().Length > 20)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This GlobalTaxCalculation (" + dr["GlobalTaxCalculation"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel skips the row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 20 characters.
                                            onlineVendorCreditQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString().Substring(0, 20);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full value and silences later
                                            // prompts.
                                            this.isIgnoreAll = true;
                                            onlineVendorCreditQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        onlineVendorCreditQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();
                                    }


                                }
                                else
                                    onlineVendorCreditQBEntry.GlobalTaxCalculation = dr["GlobalTaxCalculation"].ToString();
                            }
                        }


                        #endregion
                        #region TransactionLocationType


                        // TransactionLocationType on the entry, limit 4000 characters.
                        if (dt.Columns.Contains("TransactionLocationType"))
                        {
                            if (dr["TransactionLocationType"].ToString() != string.Empty)
                            {

                                // A 4020-character value prompts; Ignore keeps 4000.
                                if (dr["TransactionLocationType"].ToString().Length > 4000)
                                {

                                    if (!this.isIgnoreAll)
                                    {

                                        DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This TransactionLocationType (" + dr["TransactionLocationType"].ToString() +

                                            ") is exceeded maximum length of quickbooks online ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_CANCEL)
                                        {
                                            // Cancel at this last prompt still discards the whole
                                            // row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_NO)
                                        {
                                            // No returns null for the whole import.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_IGNORE)
                                        {
                                            // Ignore truncates to 4000 characters.
                                            onlineVendorCreditQBEntry.TransactionLocationType = dr["TransactionLocationType"].ToString().Substring(0, 4000);

                                        }
                                        else if (Convert.ToString(result) == TransactionImporterConstant.BUTTON_ABORT)
                                        {
                                            // Abort keeps the full value and stops later prompts.
                                            this.isIgnoreAll = true;
                                            onlineVendorCreditQBEntry.TransactionLocationType = dr["TransactionLocationType"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        // Silent path.
                                        onlineVendorCreditQBEntry.TransactionLocationType = dr["TransactionLocationType"].ToString();
                                    }


                                }
                                else
                                    onlineVendorCreditQBEntry.TransactionLocationType = dr["TransactionLocationType"].ToString();
                            }
                        }



                        #endregion



                        #endregion

                        #endregion

                        // Each row in this branch yields its own entry; two rows describing the
                        // same credit produce two entries because there is no DocNumber to group
                        // them.
                        onlineVendorCreditQBEntryCollection.Add(onlineVendorCreditQBEntry);
                    }
                }
                else
                {
                    // Cancellation: null is returned even when some rows have already been
                    // converted.
                    return null;
                }

            }
            // Reached only when every row was handled without cancellation or a No answer; an
            // empty table returns an empty collection.
            return onlineVendorCreditQBEntryCollection;
        }
        #endregion
    }
}
