/*
 * Converts the rows of a DataTable into a collection of point-of-sale voucher entries, each with
 * header fields and a list of line items. One import method walks the rows in table order, reports
 * progress and checks for cancellation through the importer form's background worker, and skips
 * rows whose cells are all null. Each other row either starts a new voucher or, when an
 * InvoiceNumber column exists and a matching entry is found, adds only an item to that entry. Each
 * over-long or unparsable value raises a warning whose answer skips the row, returns null,
 * truncates, or keeps the value and silences later warnings through the shared isIgnoreAll flag.
 */
using System;
using System.Data;
using System.Threading;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;

namespace POSDataProcessingImportClass
{
    /// <summary>
    /// Holds the per-import dialog state and the import routine. GetInstance hands out one shared
    /// instance, but the public constructor still allows separate instances, and each has its own
    /// pair of flags.
    /// </summary>
    public class ImportPOSVoucherClass
    {
        /// <summary>
        /// Shared instance returned by GetInstance. Because it is static, once it is set it lives
        /// for the rest of the process, together with the flag values it carries.
        /// </summary>
        private static ImportPOSVoucherClass m_ImportPOSVoucherClass;
        /// <summary>
        /// Becomes true when the user answers Abort to any warning. From then on, every later
        /// over-long or unparsable value in the same import is stored as it is, without a dialog,
        /// until the next call to ImportPOSVoucherData clears it again.
        /// </summary>
        public bool isIgnoreAll;
        /// <summary>
        /// Cleared together with isIgnoreAll at the start of each import.
        /// </summary>
        public bool isQuit;
        /// <summary>
        /// Empty constructor: both flags start false, and the import method sets them to false
        /// again on entry anyway.
        /// </summary>
        public ImportPOSVoucherClass()
        { }
        #region Singleton instance
        /// <summary>
        /// Following Singleton instance function of Import POS Voucher class
        /// 
        /// </summary>
        /// <returns>returns created singleton instance of  Import POS Voucher class</returns>
        /// 
        public static ImportPOSVoucherClass GetInstance()
        {
            // The instance is created on the first call only. Every later call returns the same
            // object, so flag values left by one import are visible to code that reads them before
            // the next import resets them.
            if (m_ImportPOSVoucherClass == null)
            {
                m_ImportPOSVoucherClass = new ImportPOSVoucherClass();
            }
            return m_ImportPOSVoucherClass;
        }
        #endregion

        /// <summary>
        /// Reads each row of dt and returns the built collection. It returns null when the user
        /// answers No to any warning or when the background worker has a cancellation pending, and
        /// in both cases everything built so far is discarded. QBFileName is used only for the
        /// optional ALU and UPC lookups. Rows are handled strictly in table order, and this
        /// matters: the first row seen for an invoice number fixes that voucher's header values.
        /// </summary>
        public POSVoucherQBEntryCollection ImportPOSVoucherData(string QBFileName, DataTable dt, ref string logDirectory)
        {
            // Vouchers are added in the order in which their first row is met. Rows grouped under
            // an invoice number that is already present add items to the existing entry and do not
            // add a new one.
            POSVoucherQBEntryCollection voucherCollection = new POSVoucherQBEntryCollection();
            // Both flags are cleared here. On the shared instance, this keeps an Abort answer
            // given during an earlier import from suppressing the dialogs of this one.
            isIgnoreAll = false; isQuit = false;
            // One-based counter of the rows visited, used for the progress figures. It also counts
            // rows that are later skipped as empty or dropped by a Cancel answer.
            int iLoop = 1;
            // Progress reporting and cancellation both go through the background worker of the
            // open form registered under the name TransactionImporter. The cast requires that form
            // to be of the TransactionImporter type.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            // Each row is visited once. A continue anywhere below drops the current row and moves
            // on to the next one.
            foreach (DataRow dr in dt.Rows)
            {
                // Cancellation is checked once per row, before any work is done on it. Once a
                // cancellation is pending, the next row returns null instead of a partial
                // collection.
                if (!bw.CancellationPending)
                {
                    // Pauses 100 milliseconds on every row, so a table of 300 rows takes at least
                    // 30 seconds however fast the rest of the work is.
                    Thread.Sleep(100);
                    // The percentage uses integer division after multiplying. Row 3 of 8 reports 3
                    // * 100 / 8 = 37, and the last row always reports exactly 100. Multiplying
                    // first keeps small tables from rounding every step down to zero.
                    bw.ReportProgress((iLoop * 100 / dt.Rows.Count));
                    // Publishes a text such as "3 of 8 records" on the shared utilities instance,
                    // built from the same counter as the percentage.
                    DataProcessingBlocks.CommonUtilities.GetInstance().ValidateRowCount = iLoop + " of " + dt.Rows.Count + " records";
                    // The counter is incremented before the empty-row check, so rows skipped below
                    // still advance both the count and the percentage.
                    iLoop++;
                    // Empty-row detection. Any exception inside it is swallowed, and the row is
                    // then processed as if it were not empty.
                    try
                    {
                        // iIsEmpty counts the null cells seen so far. isEmpty only stays true at
                        // the end when that count equals the total number of columns.
                        int iIsEmpty = 0; bool isEmpty = false;
                        for (int col = 0; col < dt.Columns.Count; col++)
                        {
                            // IsNull is true only for DBNull cells. A cell holding an empty string
                            // is not null, so it makes the row count as non-empty even though
                            // every field block below treats it as absent.
                            isEmpty = dr.IsNull(dt.Columns[col]);
                            if (isEmpty)
                            {
                                iIsEmpty++;
                                // Until every column seen so far has been null, the flag is pulled
                                // back to false, so after the loop it describes the whole row.
                                // With 4 columns that are all null, iIsEmpty reaches 4 on the last
                                // cell and isEmpty stays true. If any cell holds a value, the flag
                                // ends false.
                                if (iIsEmpty != dt.Columns.Count)
                                    isEmpty = false;
                            }
                        }
                        // A row whose every cell is null produces no voucher and no item. The
                        // continue inside the try block still moves the foreach loop on to the
                        // next row.
                        if (isEmpty)
                        {
                            if (iIsEmpty == dt.Columns.Count)
                                continue;
                        }
                    }
                    catch { }
                    // Per-row scratch values. strDate holds the raw text of whichever date column
                    // is being parsed, result receives parsed dates, and poQBEntry is replaced
                    // below by either the found entry or a new one.
                    string strDate = string.Empty; DateTime result = new DateTime(); POSVoucherQBEntry poQBEntry = new POSVoucherQBEntry();

                    #region for Voucher
                    // With an InvoiceNumber column present, rows that share an invoice number are
                    // grouped into one voucher. Without that column, the else branch further down
                    // turns every row into a voucher of its own.
                    if (dt.Columns.Contains("InvoiceNumber"))
                    {
                        // The row's InvoiceNumber text is passed to the lookup verbatim. This
                        // happens before the 15-character check further down, so a value truncated
                        // there under Ignore was looked up in its long form.
                        poQBEntry = voucherCollection.FindInvoiceNumberVocucherEntry(dr["InvoiceNumber"].ToString());
                        // A null result means no voucher exists yet for this number, so the header
                        // and the first item are built from this row. Any other result means the
                        // row only adds an item to the found voucher, and its header columns are
                        // not read at all.
                        if (poQBEntry == null)
                        {
                            // Fresh entry for a new invoice. It joins the collection only after
                            // every header and item check has passed, so a Cancel answer anywhere
                            // below leaves no trace of this row.
                            poQBEntry = new POSVoucherQBEntry();

                            // Stays null through the header checks and is created just before the
                            // item columns are read.
                            QBPOSEntities.VoucherItemAdd iitemQBEntry = null;

                            #region Voucher
                            // Associate: values of up to 40 characters pass straight through. An
                            // empty cell or a missing column leaves the field unset rather than
                            // empty. The same length-check pattern repeats for most text fields
                            // below, each with its own limit.
                            if (dt.Columns.Contains("Associate") && dr["Associate"].ToString() != string.Empty)
                            {
                                // Only a length above 40 leads to the warning. A value of exactly
                                // 40 characters is stored unchanged.
                                if (dr["Associate"].ToString().Length > 40)
                                {
                                    // The user is asked only while no earlier Abort answer has
                                    // been given during this import.
                                    if (!this.isIgnoreAll)
                                    {
                                        // ShowMessage returns a DialogResult, and the branches
                                        // below compare its name as text. Which buttons the user
                                        // is offered is decided inside ShowMessage.
                                        System.Windows.Forms.DialogResult Associate = DataProcessingBlocks.CommonUtilities.ShowMessage("This Associate (" + dr["Associate"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel skips the rest of the row, so this new voucher is
                                        // never added. No ends the whole import with null. An
                                        // answer other than the four names tested leaves Associate
                                        // unset and carries on with the row.
                                        if (Convert.ToString(Associate) == "Cancel")
                                        {
                                            // The continue jumps straight to the next row, past
                                            // the Add at the end of this branch.
                                            continue;
                                        }
                                        else if (Convert.ToString(Associate) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Associate) == "Ignore")
                                        {
                                            // Ignore keeps the first 40 characters, so a
                                            // 45-character name loses its last 5.
                                            poQBEntry.Associate = dr["Associate"].ToString().Substring(0, 40);
                                        }
                                        else if (Convert.ToString(Associate) == "Abort")
                                        {
                                            // Abort turns off every later dialog in this import
                                            // and keeps this value at full length, as the
                                            // no-dialog branch below then does for every later
                                            // over-long value.
                                            this.isIgnoreAll = true;
                                            poQBEntry.Associate = dr["Associate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Reached once isIgnoreAll is set: the over-long value is
                                        // stored whole, with no dialog.
                                        poQBEntry.Associate = dr["Associate"].ToString();
                                    }
                                }
                                else
                                {
                                    // Values of 1 to 40 characters are stored as read.
                                    poQBEntry.Associate = dr["Associate"].ToString();
                                }
                            }
                            // Comments may hold up to 2000 characters. As with Associate, an empty
                            // cell or an absent column leaves the field unset.
                            if (dt.Columns.Contains("Comments") && dr["Comments"].ToString() != string.Empty)
                            {
                                // Only text longer than 2000 characters triggers the warning, so a
                                // note of exactly 2000 characters passes unchanged.
                                if (dr["Comments"].ToString().Length > 2000)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        // The dialog text embeds the whole comment, so a very long
                                        // value produces a very long message.
                                        System.Windows.Forms.DialogResult Comments = DataProcessingBlocks.CommonUtilities.ShowMessage("This Comments (" + dr["Comments"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel discards this new voucher and moves to the next
                                        // row. No abandons the import and returns null. Any answer
                                        // other than these and Ignore or Abort leaves Comments
                                        // unset and continues with the row.
                                        if (Convert.ToString(Comments) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Comments) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Comments) == "Ignore")
                                        {
                                            // Ignore cuts the note down to its first 2000
                                            // characters, so a note of 2100 characters keeps 2000.
                                            poQBEntry.Comments = dr["Comments"].ToString().Substring(0, 2000);
                                        }
                                        else if (Convert.ToString(Comments) == "Abort")
                                        {
                                            // Abort stores the full note and silences every later
                                            // warning in this import.
                                            this.isIgnoreAll = true;
                                            poQBEntry.Comments = dr["Comments"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // With warnings silenced, over-long notes are kept whole.
                                        poQBEntry.Comments = dr["Comments"].ToString();
                                    }
                                }
                                else
                                {
                                    poQBEntry.Comments = dr["Comments"].ToString();
                                }
                            }
                            // Discount must parse as a decimal under the current culture. On
                            // success it is rewritten in a fixed pattern; on failure the user is
                            // warned.
                            if (dt.Columns.Contains("Discount") && dr["Discount"].ToString() != string.Empty)
                            {
                                decimal dcDiscount;
                                if (!decimal.TryParse(dr["Discount"].ToString(), out dcDiscount))
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        // The message shows the offending text exactly as read
                                        // from the cell.
                                        System.Windows.Forms.DialogResult Discount = DataProcessingBlocks.CommonUtilities.ShowMessage("This Discount( " + dr["Discount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row and its voucher, and No returns
                                        // null for the whole import.
                                        if (Convert.ToString(Discount) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Discount) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Discount) == "Ignore")
                                        {
                                            // Ignore keeps the unparsed text exactly as typed.
                                            // There is nothing to truncate for numeric fields.
                                            poQBEntry.Discount = dr["Discount"].ToString();
                                        }
                                        else if (Convert.ToString(Discount) == "Abort")
                                        {
                                            // Abort also keeps the raw text, and it stops every
                                            // later dialog.
                                            this.isIgnoreAll = true;
                                            poQBEntry.Discount = dr["Discount"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, unparsable text is stored
                                        // without asking.
                                        poQBEntry.Discount = dr["Discount"].ToString();
                                    }
                                }
                                else
                                {
                                    // The pattern pads the integer part to at least eight digits
                                    // and fixes the fraction at exactly six decimals. "12.5"
                                    // becomes "00000012.500000" and "-3" becomes
                                    // "-00000003.000000". A value with more than eight integer
                                    // digits keeps all of them. The decimal separator follows the
                                    // current culture.
                                    poQBEntry.Discount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Discount"].ToString()));
                                }
                            }
                            // DiscountPercent follows the same parse-then-format rule as Discount.
                            // No range check is made, so 150 is accepted and becomes
                            // "00000150.000000".
                            if (dt.Columns.Contains("DiscountPercent") && dr["DiscountPercent"].ToString() != string.Empty)
                            {
                                decimal dcDiscountPercent;
                                // A value written with a percent sign, such as "10%", fails
                                // TryParse because the default number style does not accept that
                                // sign, so it leads to the warning.
                                if (!decimal.TryParse(dr["DiscountPercent"].ToString(), out dcDiscountPercent))
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult DiscountPercent = DataProcessingBlocks.CommonUtilities.ShowMessage("This DiscountPercent( " + dr["DiscountPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row, and No returns null for the whole
                                        // import.
                                        if (Convert.ToString(DiscountPercent) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(DiscountPercent) == "No")
                                        { return null; }
                                        else if (Convert.ToString(DiscountPercent) == "Ignore")
                                        {
                                            // Ignore stores the text as read, for example "10%"
                                            // with its sign.
                                            poQBEntry.DiscountPercent = dr["DiscountPercent"].ToString();
                                        }
                                        else if (Convert.ToString(DiscountPercent) == "Abort")
                                        {
                                            // Abort keeps the raw text and silences later dialogs.
                                            this.isIgnoreAll = true;
                                            poQBEntry.DiscountPercent = dr["DiscountPercent"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, unparsable text is stored
                                        // without asking.
                                        poQBEntry.DiscountPercent = dr["DiscountPercent"].ToString();
                                    }
                                }
                                else
                                {
                                    // For example, "7.25" is stored as "00000007.250000".
                                    poQBEntry.DiscountPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["DiscountPercent"].ToString()));
                                }
                            }
                            // Fee uses the same numeric handling. A thousands separator is
                            // accepted: under an English culture, "1,200" parses and is stored as
                            // "00001200.000000".
                            if (dt.Columns.Contains("Fee") && dr["Fee"].ToString() != string.Empty)
                            {
                                decimal dcFee;
                                // Text that is not a number under the current culture, such as
                                // "n/a", fails here and leads to the warning.
                                if (!decimal.TryParse(dr["Fee"].ToString(), out dcFee))
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult Fee = DataProcessingBlocks.CommonUtilities.ShowMessage("This Fee( " + dr["Fee"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row, and No ends the import with null.
                                        if (Convert.ToString(Fee) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Fee) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Fee) == "Ignore")
                                        {
                                            // Ignore stores the unparsed fee text.
                                            poQBEntry.Fee = dr["Fee"].ToString();
                                        }
                                        else if (Convert.ToString(Fee) == "Abort")
                                        {
                                            // Abort stores the unparsed text and disables all
                                            // later warnings.
                                            this.isIgnoreAll = true;
                                            poQBEntry.Fee = dr["Fee"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the text goes in without
                                        // asking.
                                        poQBEntry.Fee = dr["Fee"].ToString();
                                    }
                                }
                                else
                                {
                                    // A parsed fee of 3 is stored as "00000003.000000".
                                    poQBEntry.Fee = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Fee"].ToString()));
                                }
                            }
                            // Freight uses the same numeric handling. Text carrying a currency
                            // symbol, such as "$5", fails to parse because the default number
                            // style does not allow the symbol, so the user is prompted.
                            if (dt.Columns.Contains("Freight") && dr["Freight"].ToString() != string.Empty)
                            {
                                decimal dcFreight;
                                // Only this validation decides whether the warning appears. The
                                // formatted value is produced separately on success.
                                if (!decimal.TryParse(dr["Freight"].ToString(), out dcFreight))
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult Freight = DataProcessingBlocks.CommonUtilities.ShowMessage("This Freight( " + dr["Freight"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row, and No returns null for the whole
                                        // import.
                                        if (Convert.ToString(Freight) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Freight) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Freight) == "Ignore")
                                        {
                                            // Ignore keeps the text as typed, symbol included.
                                            poQBEntry.Freight = dr["Freight"].ToString();
                                        }
                                        else if (Convert.ToString(Freight) == "Abort")
                                        {
                                            // Abort keeps the raw text and stops later dialogs.
                                            this.isIgnoreAll = true;
                                            poQBEntry.Freight = dr["Freight"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, unparsable freight text is
                                        // stored directly.
                                        poQBEntry.Freight = dr["Freight"].ToString();
                                    }
                                }
                                else
                                {
                                    // A parsed value of 0.5 becomes "00000000.500000".
                                    poQBEntry.Freight = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Freight"].ToString()));
                                }
                            }
                            // The column's presence alone opens this block. The cell must also be
                            // neither empty nor the literal <None> before any date handling
                            // happens.
                            if (dt.Columns.Contains("InvoiceDate"))
                            {
                                // <None> is treated like an empty cell: the date stays unset and
                                // no warning appears.
                                if (dr["InvoiceDate"].ToString() != "<None>" && dr["InvoiceDate"].ToString() != string.Empty)
                                {
                                    // strDate is shared by all three date fields and is reassigned
                                    // before each use.
                                    strDate = dr["InvoiceDate"].ToString();
                                    // The first attempt uses the current culture's date rules,
                                    // which also accept a time part after the date.
                                    if (!DateTime.TryParse(strDate, out result))
                                    {
                                        // Holds the outcome of the fallback day-first parse.
                                        DateTime receivedDateTime = new DateTime(); bool isParse = false;
                                        try
                                        {
                                            // The second attempt requires exactly a two-digit day,
                                            // a two-digit month and a four-digit year separated by
                                            // slashes, whatever the machine's culture, so
                                            // single-digit days or months fail here. ParseExact
                                            // throws rather than returning false, which is why it
                                            // sits in a try block.
                                            receivedDateTime = DateTime.ParseExact(strDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                            isParse = true;
                                        }
                                        catch { isParse = false; }
                                        // Both parses failed, so the user is asked, or the raw
                                        // text is kept when isIgnoreAll is set.
                                        if (!isParse)
                                        {
                                            if (!this.isIgnoreAll)
                                            {
                                                // The message quotes the raw date text.
                                                System.Windows.Forms.DialogResult InvoiceDate = DataProcessingBlocks.CommonUtilities.ShowMessage("This InvoiceDate (" + strDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                // Cancel drops the row and this new voucher, and No
                                                // returns null.
                                                if (Convert.ToString(InvoiceDate) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(InvoiceDate) == "No")
                                                { return null; }
                                                else if (Convert.ToString(InvoiceDate) == "Ignore")
                                                {
                                                    // Ignore stores the unparsed text unchanged. Unlike
                                                    // the text fields, dates are never truncated.
                                                    poQBEntry.InvoiceDate = strDate;
                                                }
                                                else if (Convert.ToString(InvoiceDate) == "Abort")
                                                {
                                                    // Abort keeps the raw text and silences every later
                                                    // warning.
                                                    this.isIgnoreAll = true;
                                                    poQBEntry.InvoiceDate = strDate;
                                                }
                                            }
                                            else
                                            {
                                                // Once isIgnoreAll is set, the unparsed date text is
                                                // stored without asking.
                                                poQBEntry.InvoiceDate = strDate;
                                            }
                                        }
                                        else
                                        {
                                            // Day-first text is normalised to year-month-day. Text
                                            // that puts a day above 12 first, which a month-first
                                            // culture rejects, still yields the year-month-day
                                            // form here.
                                            result = receivedDateTime;
                                            // The output pattern gives a four-digit year, a
                                            // two-digit month and a two-digit day, joined by
                                            // hyphens.
                                            poQBEntry.InvoiceDate = receivedDateTime.ToString("yyyy-MM-dd");
                                        }
                                    }
                                    else
                                    {
                                        // Reparses the text that TryParse has already accepted, so
                                        // result is overwritten with the same value.
                                        result = Convert.ToDateTime(strDate);
                                        // Stored without a time of day, because the yyyy-MM-dd
                                        // pattern drops any time part present in the cell.
                                        poQBEntry.InvoiceDate = DateTime.Parse(strDate).ToString("yyyy-MM-dd");
                                    }
                                }
                            }
                            // InvoiceDueDate goes through the same two-step parse as InvoiceDate,
                            // using the shared strDate and result variables.
                            if (dt.Columns.Contains("InvoiceDueDate"))
                            {
                                // An empty cell or the literal <None> leaves the due date unset,
                                // with no prompt.
                                if (dr["InvoiceDueDate"].ToString() != "<None>" && dr["InvoiceDueDate"].ToString() != string.Empty)
                                {
                                    // strDate now holds the due-date text; the invoice-date text
                                    // it held before is no longer needed.
                                    strDate = dr["InvoiceDueDate"].ToString();
                                    // A culture-aware parse comes first, so the same cell can give
                                    // different results on machines with different regional
                                    // settings.
                                    if (!DateTime.TryParse(strDate, out result))
                                    {
                                        // Holds the outcome of the fallback parse for this field.
                                        DateTime receivedDateTime = new DateTime(); bool isParse = false;
                                        try
                                        {
                                            // The fixed day/month/year form is tried under the
                                            // invariant culture, and its exception marks the
                                            // failure.
                                            receivedDateTime = DateTime.ParseExact(strDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                            isParse = true;
                                        }
                                        catch { isParse = false; }
                                        // Neither form matched, so the user decides what happens
                                        // to the row.
                                        if (!isParse)
                                        {
                                            if (!this.isIgnoreAll)
                                            {
                                                // The warning quotes the unparsed due-date text.
                                                System.Windows.Forms.DialogResult InvoiceDueDate = DataProcessingBlocks.CommonUtilities.ShowMessage("This InvoiceDueDate (" + strDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                // Cancel drops the row, and No aborts the import
                                                // with null.
                                                if (Convert.ToString(InvoiceDueDate) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(InvoiceDueDate) == "No")
                                                { return null; }
                                                else if (Convert.ToString(InvoiceDueDate) == "Ignore")
                                                {
                                                    // Ignore keeps the text as it was entered.
                                                    poQBEntry.InvoiceDueDate = strDate;
                                                }
                                                else if (Convert.ToString(InvoiceDueDate) == "Abort")
                                                {
                                                    // Abort keeps the text and turns off all later
                                                    // dialogs.
                                                    this.isIgnoreAll = true;
                                                    poQBEntry.InvoiceDueDate = strDate;
                                                }
                                            }
                                            else
                                            {
                                                // With warnings silenced, the raw text is stored as
                                                // it is.
                                                poQBEntry.InvoiceDueDate = strDate;
                                            }
                                        }
                                        else
                                        {
                                            // A successful day-first parse is stored as
                                            // year-month-day.
                                            result = receivedDateTime;
                                            // For example, a cell holding day 25, month 12 in
                                            // day/month/year order comes out with the year first,
                                            // then 12, then 25.
                                            poQBEntry.InvoiceDueDate = receivedDateTime.ToString("yyyy-MM-dd");
                                        }
                                    }
                                    else
                                    {
                                        // The text accepted by the culture-aware parse is parsed
                                        // again here to produce the stored value.
                                        result = Convert.ToDateTime(strDate);
                                        // Any time component is dropped by the output pattern.
                                        poQBEntry.InvoiceDueDate = DateTime.Parse(strDate).ToString("yyyy-MM-dd");
                                    }
                                }
                            }
                            // InvoiceNumber has a 15-character limit. In this branch the column is
                            // always present, because the grouping test above required it.
                            if (dt.Columns.Contains("InvoiceNumber") && dr["InvoiceNumber"].ToString() != string.Empty)
                            {
                                // Numbers up to 15 characters are stored unchanged; only a longer
                                // number leads to the warning.
                                if (dr["InvoiceNumber"].ToString().Length > 15)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        // The message quotes the full invoice number.
                                        System.Windows.Forms.DialogResult InvoiceNumber = DataProcessingBlocks.CommonUtilities.ShowMessage("This InvoiceNumber (" + dr["InvoiceNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row, and because the voucher has not
                                        // been added yet, a later row with the same number starts
                                        // a fresh voucher. No returns null.
                                        if (Convert.ToString(InvoiceNumber) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(InvoiceNumber) == "No")
                                        { return null; }
                                        else if (Convert.ToString(InvoiceNumber) == "Ignore")
                                        {
                                            // Ignore keeps the first 15 characters, so a
                                            // 20-character number loses its last 5.
                                            poQBEntry.InvoiceNumber = dr["InvoiceNumber"].ToString().Substring(0, 15);
                                        }
                                        else if (Convert.ToString(InvoiceNumber) == "Abort")
                                        {
                                            // Abort stores the full number and silences later
                                            // warnings.
                                            this.isIgnoreAll = true;
                                            poQBEntry.InvoiceNumber = dr["InvoiceNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long number is stored
                                        // whole.
                                        poQBEntry.InvoiceNumber = dr["InvoiceNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    // Numbers within the limit are stored as read.
                                    poQBEntry.InvoiceNumber = dr["InvoiceNumber"].ToString();
                                }
                            }
                            // PayeeListID has a 10-character limit. It is stored as given, with no
                            // lookup.
                            if (dt.Columns.Contains("PayeeListID") && dr["PayeeListID"].ToString() != string.Empty)
                            {
                                // Values longer than 10 characters lead to the warning.
                                if (dr["PayeeListID"].ToString().Length > 10)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult PayeeListID = DataProcessingBlocks.CommonUtilities.ShowMessage("This Purchase Order Status Desc (" + dr["PayeeListID"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row, and No returns null.
                                        if (Convert.ToString(PayeeListID) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(PayeeListID) == "No")
                                        { return null; }
                                        else if (Convert.ToString(PayeeListID) == "Ignore")
                                        {
                                            // Ignore keeps the first 10 characters, so a
                                            // 12-character value loses its last 2.
                                            poQBEntry.PayeeListID = dr["PayeeListID"].ToString().Substring(0, 10);
                                        }
                                        else if (Convert.ToString(PayeeListID) == "Abort")
                                        {
                                            // Abort keeps the whole value and stops later dialogs.
                                            this.isIgnoreAll = true;
                                            poQBEntry.PayeeListID = dr["PayeeListID"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long value goes in without
                                        // asking.
                                        poQBEntry.PayeeListID = dr["PayeeListID"].ToString();
                                    }
                                }
                                else
                                {
                                    // Values of 10 characters or fewer are kept as read.
                                    poQBEntry.PayeeListID = dr["PayeeListID"].ToString();
                                }
                            }
                            // The PurchaseOrderNumber column fills the PurchaseOrderTxnID field,
                            // with a 2000-character limit.
                            if (dt.Columns.Contains("PurchaseOrderNumber") && dr["PurchaseOrderNumber"].ToString() != string.Empty)
                            {
                                // Only values longer than 2000 characters are questioned.
                                if (dr["PurchaseOrderNumber"].ToString().Length > 2000)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult PurchaseOrderNumber = DataProcessingBlocks.CommonUtilities.ShowMessage("This Purchase Order Number (" + dr["PurchaseOrderNumber"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row, and No returns null for the
                                        // import.
                                        if (Convert.ToString(PurchaseOrderNumber) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(PurchaseOrderNumber) == "No")
                                        { return null; }
                                        else if (Convert.ToString(PurchaseOrderNumber) == "Ignore")
                                        {
                                            // Ignore keeps the first 2000 characters.
                                            poQBEntry.PurchaseOrderTxnID = dr["PurchaseOrderNumber"].ToString().Substring(0, 2000);
                                        }
                                        else if (Convert.ToString(PurchaseOrderNumber) == "Abort")
                                        {
                                            // Abort keeps every character and disables later
                                            // warnings.
                                            this.isIgnoreAll = true;
                                            poQBEntry.PurchaseOrderTxnID = dr["PurchaseOrderNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long value is stored as it
                                        // is.
                                        poQBEntry.PurchaseOrderTxnID = dr["PurchaseOrderNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    // Values within the limit are stored as read, in
                                    // PurchaseOrderTxnID.
                                    poQBEntry.PurchaseOrderTxnID = dr["PurchaseOrderNumber"].ToString();
                                }
                            }
                            // QuickBooksFlag is matched without regard to case against the names
                            // of the QuickBooksFlag enum. A match stores the name in the enum's
                            // own spelling; any failure stores the raw text with no warning and no
                            // dialog.
                            if (dt.Columns.Contains("QuickBooksFlag") && dr["QuickBooksFlag"].ToString() != string.Empty)
                            {
                                try
                                {
                                    // Enum.Parse also accepts numeric text. A digit string stores
                                    // the member name for that value, or the number itself when no
                                    // member has that value. Convert.ToString then yields the text
                                    // form that is stored.
                                    poQBEntry.QuickBooksFlag = Convert.ToString((QuickBooksFlag)Enum.Parse(typeof(QuickBooksFlag), dr["QuickBooksFlag"].ToString(), true));
                                }
                                catch { poQBEntry.QuickBooksFlag = dr["QuickBooksFlag"].ToString(); }
                            }
                            // StoreNumber has a 20-character limit.
                            if (dt.Columns.Contains("StoreNumber") && dr["StoreNumber"].ToString() != string.Empty)
                            {
                                // Values longer than 20 characters lead to the warning.
                                if (dr["StoreNumber"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult StoreNumber = DataProcessingBlocks.CommonUtilities.ShowMessage("This Tax Category(" + dr["StoreNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row, and No returns null.
                                        if (Convert.ToString(StoreNumber) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(StoreNumber) == "No")
                                        { return null; }
                                        else if (Convert.ToString(StoreNumber) == "Ignore")
                                        {
                                            // Ignore keeps the first 20 characters.
                                            poQBEntry.StoreNumber = dr["StoreNumber"].ToString().Substring(0, 20);
                                        }
                                        else if (Convert.ToString(StoreNumber) == "Abort")
                                        {
                                            // Abort keeps the full value and silences later
                                            // dialogs.
                                            this.isIgnoreAll = true;
                                            poQBEntry.StoreNumber = dr["StoreNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long value is stored
                                        // directly.
                                        poQBEntry.StoreNumber = dr["StoreNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    // Values within the limit are stored as read.
                                    poQBEntry.StoreNumber = dr["StoreNumber"].ToString();
                                }
                            }
                            // TermsDiscount uses the same decimal validation and zero-padded
                            // formatting as Discount.
                            if (dt.Columns.Contains("TermsDiscount") && dr["TermsDiscount"].ToString() != string.Empty)
                            {
                                decimal dcTermsDiscount;
                                // TryParse failure is the only path to the warning for this field.
                                if (!decimal.TryParse(dr["TermsDiscount"].ToString(), out dcTermsDiscount))
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult TermsDiscount = DataProcessingBlocks.CommonUtilities.ShowMessage("This Terms Discount( " + dr["TermsDiscount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row, and No returns null.
                                        if (Convert.ToString(TermsDiscount) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(TermsDiscount) == "No")
                                        { return null; }
                                        else if (Convert.ToString(TermsDiscount) == "Ignore")
                                        {
                                            // Ignore stores the unparsed text.
                                            poQBEntry.TermsDiscount = dr["TermsDiscount"].ToString();
                                        }
                                        else if (Convert.ToString(TermsDiscount) == "Abort")
                                        {
                                            // Abort stores the unparsed text and disables later
                                            // warnings.
                                            this.isIgnoreAll = true;
                                            poQBEntry.TermsDiscount = dr["TermsDiscount"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, unparsable text is kept without
                                        // asking.
                                        poQBEntry.TermsDiscount = dr["TermsDiscount"].ToString();
                                    }
                                }
                                else
                                {
                                    // A parsed 2 becomes "00000002.000000".
                                    poQBEntry.TermsDiscount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["TermsDiscount"].ToString()));
                                }
                            }
                            // TermsDiscountDays is only length-checked, up to 1000 characters. It
                            // is never parsed as a number, so non-numeric text passes unchanged.
                            if (dt.Columns.Contains("TermsDiscountDays") && dr["TermsDiscountDays"].ToString() != string.Empty)
                            {
                                // The warning appears only for text longer than 1000 characters.
                                if (dr["TermsDiscountDays"].ToString().Length > 1000)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult TermsDiscountDays = DataProcessingBlocks.CommonUtilities.ShowMessage("This Terms DiscountDays(" + dr["TermsDiscountDays"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row, and No returns null.
                                        if (Convert.ToString(TermsDiscountDays) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(TermsDiscountDays) == "No")
                                        { return null; }
                                        else if (Convert.ToString(TermsDiscountDays) == "Ignore")
                                        {
                                            // Ignore keeps the first 1000 characters.
                                            poQBEntry.TermsDiscountDays = dr["TermsDiscountDays"].ToString().Substring(0, 1000);
                                        }
                                        else if (Convert.ToString(TermsDiscountDays) == "Abort")
                                        {
                                            // Abort keeps the whole text and stops later dialogs.
                                            this.isIgnoreAll = true;
                                            poQBEntry.TermsDiscountDays = dr["TermsDiscountDays"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long text is kept whole.
                                        poQBEntry.TermsDiscountDays = dr["TermsDiscountDays"].ToString();
                                    }
                                }
                                else
                                {
                                    // Text within the limit is stored as read, with no numeric
                                    // conversion.
                                    poQBEntry.TermsDiscountDays = dr["TermsDiscountDays"].ToString();
                                }
                            }
                            // TermsNetDays follows the same rule as TermsDiscountDays: a length
                            // limit of 1000 characters and no numeric parsing.
                            if (dt.Columns.Contains("TermsNetDays") && dr["TermsNetDays"].ToString() != string.Empty)
                            {
                                // Only text longer than 1000 characters is questioned.
                                if (dr["TermsNetDays"].ToString().Length > 1000)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult TermsNetDays = DataProcessingBlocks.CommonUtilities.ShowMessage("This Terms DiscountDays(" + dr["TermsNetDays"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row, and No returns null.
                                        if (Convert.ToString(TermsNetDays) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(TermsNetDays) == "No")
                                        { return null; }
                                        else if (Convert.ToString(TermsNetDays) == "Ignore")
                                        {
                                            // Ignore keeps the first 1000 characters.
                                            poQBEntry.TermsNetDays = dr["TermsNetDays"].ToString().Substring(0, 1000);
                                        }
                                        else if (Convert.ToString(TermsNetDays) == "Abort")
                                        {
                                            // Abort keeps the full text and silences later
                                            // warnings.
                                            this.isIgnoreAll = true;
                                            poQBEntry.TermsNetDays = dr["TermsNetDays"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long text is stored without
                                        // asking.
                                        poQBEntry.TermsNetDays = dr["TermsNetDays"].ToString();
                                    }
                                }
                                else
                                {
                                    // Text within the limit is stored as read.
                                    poQBEntry.TermsNetDays = dr["TermsNetDays"].ToString();
                                }
                            }
                            // TxnDate is the third date field and goes through the same
                            // culture-aware parse followed by the fixed day/month/year fallback.
                            if (dt.Columns.Contains("TxnDate"))
                            {
                                // An empty cell or <None> leaves TxnDate unset, with no warning.
                                if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                                {
                                    // strDate is reloaded with the transaction-date text.
                                    strDate = dr["TxnDate"].ToString();
                                    // Success here depends on the current culture's date format.
                                    if (!DateTime.TryParse(strDate, out result))
                                    {
                                        // Holds the outcome of the fallback parse for this field.
                                        DateTime receivedDateTime = new DateTime(); bool isParse = false;
                                        try
                                        {
                                            // Only the exact two-digit day, two-digit month,
                                            // four-digit year form with slashes is accepted here.
                                            receivedDateTime = DateTime.ParseExact(strDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                            isParse = true;
                                        }
                                        catch { isParse = false; }
                                        // When both attempts fail, the user is asked unless
                                        // warnings are silenced.
                                        if (!isParse)
                                        {
                                            if (!this.isIgnoreAll)
                                            {
                                                // The warning quotes the text that could not be read
                                                // as a date.
                                                System.Windows.Forms.DialogResult TxnDate = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnDate (" + strDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                // Cancel drops the row and its voucher, and No
                                                // returns null.
                                                if (Convert.ToString(TxnDate) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(TxnDate) == "No")
                                                { return null; }
                                                else if (Convert.ToString(TxnDate) == "Ignore")
                                                {
                                                    // Ignore stores the text exactly as entered.
                                                    poQBEntry.TxnDate = strDate;
                                                }
                                                else if (Convert.ToString(TxnDate) == "Abort")
                                                {
                                                    // Abort stores the text and disables every later
                                                    // dialog.
                                                    this.isIgnoreAll = true;
                                                    poQBEntry.TxnDate = strDate;
                                                }
                                            }
                                            else
                                            {
                                                // Once isIgnoreAll is set, the raw text is kept.
                                                poQBEntry.TxnDate = strDate;
                                            }
                                        }
                                        else
                                        {
                                            // The day-first result is stored with the year first.
                                            result = receivedDateTime;
                                            // The stored form has exactly ten characters: a
                                            // four-digit year, a two-digit month and a two-digit
                                            // day, separated by hyphens.
                                            poQBEntry.TxnDate = receivedDateTime.ToString("yyyy-MM-dd");
                                        }
                                    }
                                    else
                                    {
                                        // The text that passed the culture-aware parse is
                                        // converted again.
                                        result = Convert.ToDateTime(strDate);
                                        // Only the date part survives the output pattern.
                                        poQBEntry.TxnDate = DateTime.Parse(strDate).ToString("yyyy-MM-dd");
                                    }
                                }
                            }
                            // TxnState uses the same case-insensitive enum matching as
                            // QuickBooksFlag, this time against the TxnState enum. Unknown text is
                            // stored raw with no warning.
                            if (dt.Columns.Contains("TxnState") && dr["TxnState"].ToString() != string.Empty)
                            {
                                try
                                {
                                    // On a match, the enum member's own spelling replaces the
                                    // spelling in the cell.
                                    poQBEntry.TxnState = Convert.ToString((TxnState)Enum.Parse(typeof(TxnState), dr["TxnState"].ToString(), true));
                                }
                                catch { poQBEntry.TxnState = dr["TxnState"].ToString(); }
                            }
                            // The VendorName column fills the VendorListID field, with a
                            // 40-character limit. No lookup turns the name into a list identifier
                            // here.
                            if (dt.Columns.Contains("VendorName") && dr["VendorName"].ToString() != string.Empty)
                            {
                                // Names longer than 40 characters lead to the warning.
                                if (dr["VendorName"].ToString().Length > 40)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult VendorName = DataProcessingBlocks.CommonUtilities.ShowMessage("This Vendor Name (" + dr["VendorName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row, and No returns null.
                                        if (Convert.ToString(VendorName) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(VendorName) == "No")
                                        { return null; }
                                        else if (Convert.ToString(VendorName) == "Ignore")
                                        {
                                            // Ignore keeps the first 40 characters of the name.
                                            poQBEntry.VendorListID = dr["VendorName"].ToString().Substring(0, 40);
                                        }
                                        else if (Convert.ToString(VendorName) == "Abort")
                                        {
                                            // Abort keeps the full name and silences later
                                            // dialogs.
                                            this.isIgnoreAll = true;
                                            poQBEntry.VendorListID = dr["VendorName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long name is stored as it
                                        // is.
                                        poQBEntry.VendorListID = dr["VendorName"].ToString();
                                    }
                                }
                                else
                                {
                                    // Names within the limit are stored as read, in VendorListID.
                                    poQBEntry.VendorListID = dr["VendorName"].ToString();
                                }
                            }
                            // VoucherType has a 40-character limit and is stored as text, with no
                            // enum check.
                            if (dt.Columns.Contains("VoucherType") && dr["VoucherType"].ToString() != string.Empty)
                            {
                                // Values longer than 40 characters lead to the warning.
                                if (dr["VoucherType"].ToString().Length > 40)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult VoucherType = DataProcessingBlocks.CommonUtilities.ShowMessage("This Voucher Type (" + dr["VoucherType"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row, and No returns null.
                                        if (Convert.ToString(VoucherType) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(VoucherType) == "No")
                                        { return null; }
                                        else if (Convert.ToString(VoucherType) == "Ignore")
                                        {
                                            // Ignore keeps the first 40 characters.
                                            poQBEntry.VoucherType = dr["VoucherType"].ToString().Substring(0, 40);
                                        }
                                        else if (Convert.ToString(VoucherType) == "Abort")
                                        {
                                            // Abort keeps the whole value and disables later
                                            // warnings.
                                            this.isIgnoreAll = true;
                                            poQBEntry.VoucherType = dr["VoucherType"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long value is stored
                                        // directly.
                                        poQBEntry.VoucherType = dr["VoucherType"].ToString();
                                    }
                                }
                                else
                                {
                                    // Values within the limit are stored as read.
                                    poQBEntry.VoucherType = dr["VoucherType"].ToString();
                                }
                            }
                            // Workstation has a 40-character limit. It is the last header field
                            // read for a new voucher.
                            if (dt.Columns.Contains("Workstation") && dr["Workstation"].ToString() != string.Empty)
                            {
                                // Values longer than 40 characters lead to the warning.
                                if (dr["Workstation"].ToString().Length > 40)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult Workstation = DataProcessingBlocks.CommonUtilities.ShowMessage("This Workstation (" + dr["Workstation"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row, and No returns null.
                                        if (Convert.ToString(Workstation) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Workstation) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Workstation) == "Ignore")
                                        {
                                            // Ignore keeps the first 40 characters.
                                            poQBEntry.Workstation = dr["Workstation"].ToString().Substring(0, 40);
                                        }
                                        else if (Convert.ToString(Workstation) == "Abort")
                                        {
                                            // Abort keeps the full value and stops later dialogs.
                                            this.isIgnoreAll = true;
                                            poQBEntry.Workstation = dr["Workstation"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long value goes in without
                                        // asking.
                                        poQBEntry.Workstation = dr["Workstation"].ToString();
                                    }
                                }
                                else
                                {
                                    // Values within the limit are stored as read.
                                    poQBEntry.Workstation = dr["Workstation"].ToString();
                                }
                            }
                            #endregion


                            #region Voucher Item Add
                            // One item is created per row. It is attached only if at least one of
                            // its fields ends up set, which the check after the UPC block decides.
                            iitemQBEntry = new QBPOSEntities.VoucherItemAdd();
                            // ALU has a 20-character limit and can trigger a description lookup.
                            if (dt.Columns.Contains("ALU") && dr["ALU"].ToString() != string.Empty)
                            {
                                // Values longer than 20 characters lead to the warning, and they
                                // are never looked up.
                                if (dr["ALU"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult ALU = DataProcessingBlocks.CommonUtilities.ShowMessage("This Purchase Order ALU (" + dr["ALU"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row together with the whole new
                                        // voucher, and No returns null.
                                        if (Convert.ToString(ALU) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(ALU) == "No")
                                        { return null; }
                                        else if (Convert.ToString(ALU) == "Ignore")
                                        {
                                            // Ignore keeps the first 20 characters, without a
                                            // lookup.
                                            iitemQBEntry.ALU = dr["ALU"].ToString().Substring(0, 20);
                                        }
                                        else if (Convert.ToString(ALU) == "Abort")
                                        {
                                            // Abort keeps the full ALU, skips the lookup and
                                            // silences later dialogs.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.ALU = dr["ALU"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long ALU is stored without
                                        // a lookup.
                                        iitemQBEntry.ALU = dr["ALU"].ToString();
                                    }
                                }
                                else
                                {
                                    // Only ALU values within the limit reach the optional lookup
                                    // below.
                                    iitemQBEntry.ALU = dr["ALU"].ToString();

                                    // When ALU lookup is switched on in the shared settings, the
                                    // item description is filled from the POS company file named
                                    // by QBFileName. An ItemName column processed later overwrites
                                    // it.
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().ALULookup)
                                    {
                                        // The call passes null as the UPC argument and the ALU as
                                        // the third argument. Whatever it returns, null included,
                                        // replaces Desc1.
                                        iitemQBEntry.Desc1 = Streams.QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, null, iitemQBEntry.ALU);
                                    }
                                }
                            }
                            // Attribute has a 12-character limit.
                            if (dt.Columns.Contains("Attribute") && dr["Attribute"].ToString() != string.Empty)
                            {
                                // Values longer than 12 characters lead to the warning.
                                if (dr["Attribute"].ToString().Length > 12)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult Attribute = DataProcessingBlocks.CommonUtilities.ShowMessage("This  Attribute (" + dr["Attribute"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row and its voucher, and No returns
                                        // null.
                                        if (Convert.ToString(Attribute) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Attribute) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Attribute) == "Ignore")
                                        {
                                            // Ignore keeps the first 12 characters, so a
                                            // 15-character attribute loses its last 3.
                                            iitemQBEntry.Attribute = dr["Attribute"].ToString().Substring(0, 12);
                                        }
                                        else if (Convert.ToString(Attribute) == "Abort")
                                        {
                                            // Abort keeps the whole attribute and silences later
                                            // dialogs.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.Attribute = dr["Attribute"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long attribute is stored as
                                        // it is.
                                        iitemQBEntry.Attribute = dr["Attribute"].ToString();
                                    }
                                }
                                else
                                {
                                    // Attributes within the limit are stored as read.
                                    iitemQBEntry.Attribute = dr["Attribute"].ToString();
                                }
                            }
                            // The item Cost uses the same decimal check and zero-padded pattern as
                            // the header amounts.
                            if (dt.Columns.Contains("Cost") && dr["Cost"].ToString() != string.Empty)
                            {
                                decimal dcCost;
                                // Failing to parse under the current culture is what triggers the
                                // warning.
                                if (!decimal.TryParse(dr["Cost"].ToString(), out dcCost))
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult Cost = DataProcessingBlocks.CommonUtilities.ShowMessage("This Purchase Order Cost( " + dr["Cost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row and its voucher, and No returns
                                        // null.
                                        if (Convert.ToString(Cost) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Cost) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Cost) == "Ignore")
                                        {
                                            // Ignore stores the unparsed cost text.
                                            iitemQBEntry.Cost = dr["Cost"].ToString();
                                        }
                                        else if (Convert.ToString(Cost) == "Abort")
                                        {
                                            // Abort stores the unparsed text and disables later
                                            // dialogs.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.Cost = dr["Cost"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the unparsed text is kept
                                        // without asking.
                                        iitemQBEntry.Cost = dr["Cost"].ToString();
                                    }
                                }
                                else
                                {
                                    // A parsed cost of 19.99 is stored as "00000019.990000".
                                    iitemQBEntry.Cost = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Cost"].ToString()));
                                }
                            }
                            // ItemName goes into Desc1, replacing any description set by the ALU
                            // lookup. The length test allows up to 31 characters.
                            if (dt.Columns.Contains("ItemName") && dr["ItemName"].ToString() != string.Empty)
                            {
                                // Names longer than 31 characters lead to the warning.
                                if (dr["ItemName"].ToString().Length > 31)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult Desc1 = DataProcessingBlocks.CommonUtilities.ShowMessage("This  ItemName (" + dr["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row and its voucher, and No returns
                                        // null.
                                        if (Convert.ToString(Desc1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Desc1) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Desc1) == "Ignore")
                                        {
                                            // Ignore keeps the first 30 characters, so a
                                            // 35-character name is stored as 30 characters.
                                            iitemQBEntry.Desc1 = dr["ItemName"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(Desc1) == "Abort")
                                        {
                                            // Abort stores the full name and silences later
                                            // warnings.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.Desc1 = dr["ItemName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long name is stored as it
                                        // is.
                                        iitemQBEntry.Desc1 = dr["ItemName"].ToString();
                                    }
                                }
                                else
                                {
                                    // Names within the limit replace Desc1 as read.
                                    iitemQBEntry.Desc1 = dr["ItemName"].ToString();
                                }
                            }
                            // The department is stored on the shared utilities instance, not on
                            // the item. Each row that has it therefore overwrites the value left
                            // by the previous row, and it plays no part in deciding whether the
                            // item is attached.
                            if (dt.Columns.Contains("ItemInventoryDepartment") && dr["ItemInventoryDepartment"].ToString() != string.Empty)
                            {
                                // Values longer than 30 characters lead to the warning.
                                if (dr["ItemInventoryDepartment"].ToString().Length > 30)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult Department = DataProcessingBlocks.CommonUtilities.ShowMessage("This  ItemInventory Department (" + dr["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row and its voucher, but a department
                                        // value already written for an earlier row stays in the
                                        // shared instance. No returns null.
                                        if (Convert.ToString(Department) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Department) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Department) == "Ignore")
                                        {
                                            // Ignore writes the first 30 characters into the
                                            // shared setting.
                                            DataProcessingBlocks.CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(Department) == "Abort")
                                        {
                                            // Abort writes the full value and silences later
                                            // dialogs.
                                            this.isIgnoreAll = true;
                                            DataProcessingBlocks.CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long value is written whole
                                        // to the shared setting.
                                        DataProcessingBlocks.CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                    }
                                }
                                else
                                {
                                    // Values within the limit overwrite the shared setting as
                                    // read.
                                    DataProcessingBlocks.CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                }
                            }
                            // Desc2 has a 500-character limit and is independent of the ALU and
                            // UPC lookups.
                            if (dt.Columns.Contains("Desc2") && dr["Desc2"].ToString() != string.Empty)
                            {
                                // Text longer than 500 characters leads to the warning.
                                if (dr["Desc2"].ToString().Length > 500)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult Desc2 = DataProcessingBlocks.CommonUtilities.ShowMessage("This  Desc2 (" + dr["Desc2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row and its voucher, and No returns
                                        // null.
                                        if (Convert.ToString(Desc2) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Desc2) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Desc2) == "Ignore")
                                        {
                                            // Ignore keeps the first 500 characters.
                                            iitemQBEntry.Desc2 = dr["Desc2"].ToString().Substring(0, 500);
                                        }
                                        else if (Convert.ToString(Desc2) == "Abort")
                                        {
                                            // Abort keeps the whole text and silences later
                                            // dialogs.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.Desc2 = dr["Desc2"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long text is stored
                                        // directly.
                                        iitemQBEntry.Desc2 = dr["Desc2"].ToString();
                                    }
                                }
                                else
                                {
                                    // Text within the limit is stored as read.
                                    iitemQBEntry.Desc2 = dr["Desc2"].ToString();
                                }
                            }
                            // ExtendedCost is validated and formatted like Cost. It is not
                            // compared with Cost or with the quantity.
                            if (dt.Columns.Contains("ExtendedCost") && dr["ExtendedCost"].ToString() != string.Empty)
                            {
                                decimal dcExtendedCost;
                                // A parse failure here leads to the warning.
                                if (!decimal.TryParse(dr["ExtendedCost"].ToString(), out dcExtendedCost))
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult ExtendedCost = DataProcessingBlocks.CommonUtilities.ShowMessage("This Extended Cost( " + dr["ExtendedCost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row and its voucher, and No returns
                                        // null.
                                        if (Convert.ToString(ExtendedCost) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(ExtendedCost) == "No")
                                        { return null; }
                                        else if (Convert.ToString(ExtendedCost) == "Ignore")
                                        {
                                            // Ignore stores the unparsed text.
                                            iitemQBEntry.ExtendedCost = dr["ExtendedCost"].ToString();
                                        }
                                        else if (Convert.ToString(ExtendedCost) == "Abort")
                                        {
                                            // Abort stores the unparsed text and disables later
                                            // warnings.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.ExtendedCost = dr["ExtendedCost"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the unparsed text is kept.
                                        iitemQBEntry.ExtendedCost = dr["ExtendedCost"].ToString();
                                    }
                                }
                                else
                                {
                                    // A parsed 120 becomes "00000120.000000".
                                    iitemQBEntry.ExtendedCost = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["ExtendedCost"].ToString()));
                                }
                            }
                            // QtyReceived is only length-checked, against 40 characters, and is
                            // not parsed as a number, so any text of that length passes.
                            if (dt.Columns.Contains("QtyReceived") && dr["QtyReceived"].ToString() != string.Empty)
                            {
                                // Text longer than 40 characters leads to the warning.
                                if (dr["QtyReceived"].ToString().Length > 40)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult QtyReceived = DataProcessingBlocks.CommonUtilities.ShowMessage("This  Quantity (" + dr["QtyReceived"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row and its voucher, and No returns
                                        // null.
                                        if (Convert.ToString(QtyReceived) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(QtyReceived) == "No")
                                        { return null; }
                                        else if (Convert.ToString(QtyReceived) == "Ignore")
                                        {
                                            // Ignore keeps the first 40 characters.
                                            iitemQBEntry.QtyReceived = dr["QtyReceived"].ToString().Substring(0, 40);
                                        }
                                        else if (Convert.ToString(QtyReceived) == "Abort")
                                        {
                                            // Abort keeps the full text and stops later dialogs.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.QtyReceived = dr["QtyReceived"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long text is stored as it
                                        // is.
                                        iitemQBEntry.QtyReceived = dr["QtyReceived"].ToString();
                                    }
                                }
                                else
                                {
                                    // Text within the limit is stored as read, with no numeric
                                    // conversion.
                                    iitemQBEntry.QtyReceived = dr["QtyReceived"].ToString();
                                }
                            }
                            // Size has a 12-character limit.
                            if (dt.Columns.Contains("Size") && dr["Size"].ToString() != string.Empty)
                            {
                                // Values longer than 12 characters lead to the warning.
                                if (dr["Size"].ToString().Length > 12)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult Size = DataProcessingBlocks.CommonUtilities.ShowMessage("This  Size (" + dr["Size"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row and its voucher, and No returns
                                        // null.
                                        if (Convert.ToString(Size) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Size) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Size) == "Ignore")
                                        {
                                            // Ignore keeps the first 12 characters.
                                            iitemQBEntry.Size = dr["Size"].ToString().Substring(0, 12);
                                        }
                                        else if (Convert.ToString(Size) == "Abort")
                                        {
                                            // Abort keeps the whole value and silences later
                                            // dialogs.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.Size = dr["Size"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long value is stored whole.
                                        iitemQBEntry.Size = dr["Size"].ToString();
                                    }
                                }
                                else
                                {
                                    // Values within the limit are stored as read.
                                    iitemQBEntry.Size = dr["Size"].ToString();
                                }
                            }
                            // UnitOfMeasure has a 20-character limit.
                            if (dt.Columns.Contains("UnitOfMeasure") && dr["UnitOfMeasure"].ToString() != string.Empty)
                            {
                                // Values longer than 20 characters lead to the warning.
                                if (dr["UnitOfMeasure"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult UnitOfMeasure = DataProcessingBlocks.CommonUtilities.ShowMessage("This  Unit Of Measure (" + dr["UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row and its voucher, and No returns
                                        // null.
                                        if (Convert.ToString(UnitOfMeasure) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(UnitOfMeasure) == "No")
                                        { return null; }
                                        else if (Convert.ToString(UnitOfMeasure) == "Ignore")
                                        {
                                            // Ignore keeps the first 20 characters.
                                            iitemQBEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString().Substring(0, 20);
                                        }
                                        else if (Convert.ToString(UnitOfMeasure) == "Abort")
                                        {
                                            // Abort keeps the full value and disables later
                                            // warnings.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long value is stored
                                        // directly.
                                        iitemQBEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                                    }
                                }
                                else
                                {
                                    // Values within the limit are stored as read.
                                    iitemQBEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                                }
                            }
                            // UPC has an 18-character limit and comes last, so its optional lookup
                            // can override the name set by the earlier steps.
                            if (dt.Columns.Contains("UPC") && dr["UPC"].ToString() != string.Empty)
                            {
                                // Values longer than 18 characters lead to the warning and are
                                // never looked up.
                                if (dr["UPC"].ToString().Length > 18)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult UPC = DataProcessingBlocks.CommonUtilities.ShowMessage("This  UPC (" + dr["UPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops the row and its voucher, and No returns
                                        // null.
                                        if (Convert.ToString(UPC) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(UPC) == "No")
                                        { return null; }
                                        else if (Convert.ToString(UPC) == "Ignore")
                                        {
                                            // Ignore keeps the first 18 characters, without a
                                            // lookup.
                                            iitemQBEntry.UPC = dr["UPC"].ToString().Substring(0, 18);
                                        }
                                        else if (Convert.ToString(UPC) == "Abort")
                                        {
                                            // Abort keeps the full UPC, skips the lookup and
                                            // silences later dialogs.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.UPC = dr["UPC"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long UPC is stored with no
                                        // lookup.
                                        iitemQBEntry.UPC = dr["UPC"].ToString();
                                    }
                                }
                                else
                                {
                                    // Only UPC values within the limit reach the optional lookup.
                                    iitemQBEntry.UPC = dr["UPC"].ToString();

                                    // With UPC lookup switched on, the UPC is resolved against the
                                    // POS company file into ListID.
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().UPCLookup)
                                    {
                                        // The UPC goes in the second argument and null in the
                                        // third, the reverse of the ALU call.
                                        iitemQBEntry.ListID = Streams.QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, iitemQBEntry.UPC, null);
                                        if (iitemQBEntry.ListID != null)
                                        {
                                            // A non-null ListID clears Desc1, so the item is
                                            // identified by ListID rather than by a name from the
                                            // ALU lookup or ItemName. A null result leaves Desc1
                                            // as it was.
                                            iitemQBEntry.Desc1 = null;
                                        }
                                    }
                                }
                            }
                            // The item is attached only if at least one of these eleven fields is
                            // non-null. A row holding only header columns produces a voucher with
                            // no items, and the department setting does not count.
                            if (iitemQBEntry.ListID != null || iitemQBEntry.ALU != null || iitemQBEntry.Attribute != null || iitemQBEntry.Cost != null || iitemQBEntry.Desc1 != null || iitemQBEntry.Desc2 != null || iitemQBEntry.ExtendedCost != null || iitemQBEntry.QtyReceived != null || iitemQBEntry.Size != null || iitemQBEntry.UnitOfMeasure != null || iitemQBEntry.UPC != null)
                            {
                                // The item is attached to the new voucher before the voucher joins
                                // the collection.
                                poQBEntry.VoucherItemAdd.Add(iitemQBEntry);
                            }

                            #endregion

                            // The voucher joins the collection only after every check in this row
                            // has passed or been accepted. Later rows with the same invoice number
                            // find it and add their items to it.
                            voucherCollection.Add(poQBEntry);
                        }
                        else
                        {
                            #region Voucher Item Add
                            // Row for an invoice number already in the collection. Its header
                            // columns are never read, so a differing value such as a later
                            // VendorName is ignored; only a new item is built.
                            QBPOSEntities.VoucherItemAdd iitemQBEntry = new QBPOSEntities.VoucherItemAdd();
                            // Same ALU rule as for a first row: a limit of 20 characters and an
                            // optional description lookup.
                            if (dt.Columns.Contains("ALU") && dr["ALU"].ToString() != string.Empty)
                            {
                                // An over-long ALU leads to the warning and skips the lookup.
                                if (dr["ALU"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult ALU = DataProcessingBlocks.CommonUtilities.ShowMessage("This Purchase Order ALU (" + dr["ALU"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Here Cancel drops only this row's item, and the voucher
                                        // keeps the items added from earlier rows. No still
                                        // discards the whole collection by returning null.
                                        if (Convert.ToString(ALU) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(ALU) == "No")
                                        { return null; }
                                        else if (Convert.ToString(ALU) == "Ignore")
                                        {
                                            // Ignore keeps the first 20 characters.
                                            iitemQBEntry.ALU = dr["ALU"].ToString().Substring(0, 20);
                                        }
                                        else if (Convert.ToString(ALU) == "Abort")
                                        {
                                            // Abort keeps the full ALU and silences later dialogs.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.ALU = dr["ALU"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long ALU is stored without
                                        // a lookup.
                                        iitemQBEntry.ALU = dr["ALU"].ToString();
                                    }
                                }
                                else
                                {
                                    // ALU values within the limit may be looked up next.
                                    iitemQBEntry.ALU = dr["ALU"].ToString();

                                    // The lookup depends only on the shared ALULookup setting, not
                                    // on anything in this row.
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().ALULookup)
                                    {
                                        // The returned name replaces Desc1, and a later ItemName
                                        // overwrites it again.
                                        iitemQBEntry.Desc1 = Streams.QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, null, iitemQBEntry.ALU);
                                    }
                                }
                            }
                            // Attribute for an added item, limited to 12 characters.
                            if (dt.Columns.Contains("Attribute") && dr["Attribute"].ToString() != string.Empty)
                            {
                                // Values longer than 12 characters lead to the warning.
                                if (dr["Attribute"].ToString().Length > 12)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult Attribute = DataProcessingBlocks.CommonUtilities.ShowMessage("This  Attribute (" + dr["Attribute"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops this item only, and No returns null.
                                        if (Convert.ToString(Attribute) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Attribute) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Attribute) == "Ignore")
                                        {
                                            // Ignore keeps the first 12 characters.
                                            iitemQBEntry.Attribute = dr["Attribute"].ToString().Substring(0, 12);
                                        }
                                        else if (Convert.ToString(Attribute) == "Abort")
                                        {
                                            // Abort keeps the full attribute and disables later
                                            // warnings.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.Attribute = dr["Attribute"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long attribute is kept.
                                        iitemQBEntry.Attribute = dr["Attribute"].ToString();
                                    }
                                }
                                else
                                {
                                    // Attributes within the limit are stored as read.
                                    iitemQBEntry.Attribute = dr["Attribute"].ToString();
                                }
                            }
                            // Cost for an added item: the decimal check, then the zero-padded
                            // pattern.
                            if (dt.Columns.Contains("Cost") && dr["Cost"].ToString() != string.Empty)
                            {
                                decimal dcCost;
                                // A parse failure leads to the warning.
                                if (!decimal.TryParse(dr["Cost"].ToString(), out dcCost))
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult Cost = DataProcessingBlocks.CommonUtilities.ShowMessage("This Purchase Order Cost( " + dr["Cost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops this item only, and No returns null.
                                        if (Convert.ToString(Cost) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Cost) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Cost) == "Ignore")
                                        {
                                            // Ignore stores the unparsed text.
                                            iitemQBEntry.Cost = dr["Cost"].ToString();
                                        }
                                        else if (Convert.ToString(Cost) == "Abort")
                                        {
                                            // Abort stores the unparsed text and silences later
                                            // dialogs.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.Cost = dr["Cost"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the unparsed text is kept.
                                        iitemQBEntry.Cost = dr["Cost"].ToString();
                                    }
                                }
                                else
                                {
                                    // A parsed "4" becomes "00000004.000000".
                                    iitemQBEntry.Cost = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Cost"].ToString()));
                                }
                            }
                            // ItemName for an added item goes into Desc1 with the same
                            // 31-character test.
                            if (dt.Columns.Contains("ItemName") && dr["ItemName"].ToString() != string.Empty)
                            {
                                // Names longer than 31 characters lead to the warning.
                                if (dr["ItemName"].ToString().Length > 31)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult ItemName = DataProcessingBlocks.CommonUtilities.ShowMessage("This  ItemName (" + dr["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops this item only, and No returns null.
                                        if (Convert.ToString(ItemName) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(ItemName) == "No")
                                        { return null; }
                                        else if (Convert.ToString(ItemName) == "Ignore")
                                        {
                                            // Ignore keeps the first 30 characters.
                                            iitemQBEntry.Desc1 = dr["ItemName"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(ItemName) == "Abort")
                                        {
                                            // Abort keeps the full name and stops later dialogs.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.Desc1 = dr["ItemName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long name is stored whole.
                                        iitemQBEntry.Desc1 = dr["ItemName"].ToString();
                                    }
                                }
                                else
                                {
                                    // Names within the limit are stored as read and replace any
                                    // ALU lookup result.
                                    iitemQBEntry.Desc1 = dr["ItemName"].ToString();
                                }
                            }
                            // The department again goes to the shared utilities instance,
                            // overwriting the value left by the previous row even though this row
                            // adds to an existing voucher.
                            if (dt.Columns.Contains("ItemInventoryDepartment") && dr["ItemInventoryDepartment"].ToString() != string.Empty)
                            {
                                // Values longer than 30 characters lead to the warning.
                                if (dr["ItemInventoryDepartment"].ToString().Length > 30)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult Department = DataProcessingBlocks.CommonUtilities.ShowMessage("This  ItemInventory Department (" + dr["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops this item, though no department is written
                                        // for this row before the answer. No returns null.
                                        if (Convert.ToString(Department) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Department) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Department) == "Ignore")
                                        {
                                            // Ignore writes the first 30 characters to the shared
                                            // setting.
                                            DataProcessingBlocks.CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(Department) == "Abort")
                                        {
                                            // Abort writes the full value and silences later
                                            // warnings.
                                            this.isIgnoreAll = true;
                                            DataProcessingBlocks.CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long value is written
                                        // whole.
                                        DataProcessingBlocks.CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                    }
                                }
                                else
                                {
                                    // Values within the limit overwrite the shared setting.
                                    DataProcessingBlocks.CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                }
                            }
                            // Desc2 for an added item, limited to 500 characters.
                            if (dt.Columns.Contains("Desc2") && dr["Desc2"].ToString() != string.Empty)
                            {
                                // Text longer than 500 characters leads to the warning.
                                if (dr["Desc2"].ToString().Length > 500)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult Desc2 = DataProcessingBlocks.CommonUtilities.ShowMessage("This  Desc2 (" + dr["Desc2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops this item only, and No returns null.
                                        if (Convert.ToString(Desc2) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Desc2) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Desc2) == "Ignore")
                                        {
                                            // Ignore keeps the first 500 characters.
                                            iitemQBEntry.Desc2 = dr["Desc2"].ToString().Substring(0, 500);
                                        }
                                        else if (Convert.ToString(Desc2) == "Abort")
                                        {
                                            // Abort keeps the full text and disables later
                                            // dialogs.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.Desc2 = dr["Desc2"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long text is stored.
                                        iitemQBEntry.Desc2 = dr["Desc2"].ToString();
                                    }
                                }
                                else
                                {
                                    // Text within the limit is stored as read.
                                    iitemQBEntry.Desc2 = dr["Desc2"].ToString();
                                }
                            }
                            // ExtendedCost for an added item, validated and formatted like Cost.
                            if (dt.Columns.Contains("ExtendedCost") && dr["ExtendedCost"].ToString() != string.Empty)
                            {
                                decimal dcExtendedCost;
                                // A parse failure leads to the warning.
                                if (!decimal.TryParse(dr["ExtendedCost"].ToString(), out dcExtendedCost))
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult ExtendedCost = DataProcessingBlocks.CommonUtilities.ShowMessage("This Extended Cost( " + dr["ExtendedCost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops this item only, and No returns null.
                                        if (Convert.ToString(ExtendedCost) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(ExtendedCost) == "No")
                                        { return null; }
                                        else if (Convert.ToString(ExtendedCost) == "Ignore")
                                        {
                                            // Ignore stores the unparsed text.
                                            iitemQBEntry.ExtendedCost = dr["ExtendedCost"].ToString();
                                        }
                                        else if (Convert.ToString(ExtendedCost) == "Abort")
                                        {
                                            // Abort stores the unparsed text and silences later
                                            // warnings.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.ExtendedCost = dr["ExtendedCost"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the unparsed text is kept.
                                        iitemQBEntry.ExtendedCost = dr["ExtendedCost"].ToString();
                                    }
                                }
                                else
                                {
                                    // A parsed "0.75" becomes "00000000.750000".
                                    iitemQBEntry.ExtendedCost = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["ExtendedCost"].ToString()));
                                }
                            }
                            // QtyReceived for an added item, checked only for length against 40
                            // characters.
                            if (dt.Columns.Contains("QtyReceived") && dr["QtyReceived"].ToString() != string.Empty)
                            {
                                // Text longer than 40 characters leads to the warning.
                                if (dr["QtyReceived"].ToString().Length > 40)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult QtyReceived = DataProcessingBlocks.CommonUtilities.ShowMessage("This  Quantity (" + dr["QtyReceived"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops this item only, and No returns null.
                                        if (Convert.ToString(QtyReceived) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(QtyReceived) == "No")
                                        { return null; }
                                        else if (Convert.ToString(QtyReceived) == "Ignore")
                                        {
                                            // Ignore keeps the first 40 characters.
                                            iitemQBEntry.QtyReceived = dr["QtyReceived"].ToString().Substring(0, 40);
                                        }
                                        else if (Convert.ToString(QtyReceived) == "Abort")
                                        {
                                            // Abort keeps the full text and stops later dialogs.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.QtyReceived = dr["QtyReceived"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long text is stored.
                                        iitemQBEntry.QtyReceived = dr["QtyReceived"].ToString();
                                    }
                                }
                                else
                                {
                                    // Text within the limit is stored as read.
                                    iitemQBEntry.QtyReceived = dr["QtyReceived"].ToString();
                                }
                            }
                            // Size for an added item, limited to 12 characters.
                            if (dt.Columns.Contains("Size") && dr["Size"].ToString() != string.Empty)
                            {
                                // Values longer than 12 characters lead to the warning.
                                if (dr["Size"].ToString().Length > 12)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult Size = DataProcessingBlocks.CommonUtilities.ShowMessage("This  Size (" + dr["Size"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops this item only, and No returns null.
                                        if (Convert.ToString(Size) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(Size) == "No")
                                        { return null; }
                                        else if (Convert.ToString(Size) == "Ignore")
                                        {
                                            // Ignore keeps the first 12 characters.
                                            iitemQBEntry.Size = dr["Size"].ToString().Substring(0, 12);
                                        }
                                        else if (Convert.ToString(Size) == "Abort")
                                        {
                                            // Abort keeps the full value and disables later
                                            // warnings.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.Size = dr["Size"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long value is stored.
                                        iitemQBEntry.Size = dr["Size"].ToString();
                                    }
                                }
                                else
                                {
                                    // Values within the limit are stored as read.
                                    iitemQBEntry.Size = dr["Size"].ToString();
                                }
                            }
                            // UnitOfMeasure for an added item, limited to 20 characters.
                            if (dt.Columns.Contains("UnitOfMeasure") && dr["UnitOfMeasure"].ToString() != string.Empty)
                            {
                                // Values longer than 20 characters lead to the warning.
                                if (dr["UnitOfMeasure"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult UnitOfMeasure = DataProcessingBlocks.CommonUtilities.ShowMessage("This  Unit Of Measure (" + dr["UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops this item only, and No returns null.
                                        if (Convert.ToString(UnitOfMeasure) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(UnitOfMeasure) == "No")
                                        { return null; }
                                        else if (Convert.ToString(UnitOfMeasure) == "Ignore")
                                        {
                                            // Ignore keeps the first 20 characters.
                                            iitemQBEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString().Substring(0, 20);
                                        }
                                        else if (Convert.ToString(UnitOfMeasure) == "Abort")
                                        {
                                            // Abort keeps the full value and silences later
                                            // dialogs.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long value is stored.
                                        iitemQBEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                                    }
                                }
                                else
                                {
                                    // Values within the limit are stored as read.
                                    iitemQBEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                                }
                            }
                            // UPC for an added item, limited to 18 characters, with the optional
                            // ListID lookup.
                            if (dt.Columns.Contains("UPC") && dr["UPC"].ToString() != string.Empty)
                            {
                                // Values longer than 18 characters lead to the warning and skip
                                // the lookup.
                                if (dr["UPC"].ToString().Length > 18)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult UPC = DataProcessingBlocks.CommonUtilities.ShowMessage("This  UPC (" + dr["UPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        // Cancel drops this item only, and No returns null.
                                        if (Convert.ToString(UPC) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(UPC) == "No")
                                        { return null; }
                                        else if (Convert.ToString(UPC) == "Ignore")
                                        {
                                            // Ignore keeps the first 18 characters.
                                            iitemQBEntry.UPC = dr["UPC"].ToString().Substring(0, 18);
                                        }
                                        else if (Convert.ToString(UPC) == "Abort")
                                        {
                                            // Abort keeps the full UPC and disables later
                                            // warnings.
                                            this.isIgnoreAll = true;
                                            iitemQBEntry.UPC = dr["UPC"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once isIgnoreAll is set, the long UPC is stored without
                                        // a lookup.
                                        iitemQBEntry.UPC = dr["UPC"].ToString();
                                    }
                                }
                                else
                                {
                                    // UPC values within the limit may be looked up next.
                                    iitemQBEntry.UPC = dr["UPC"].ToString();

                                    // The lookup runs only when the shared UPCLookup setting is
                                    // on.
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().UPCLookup)
                                    {
                                        // The returned value fills ListID, and it may be null.
                                        iitemQBEntry.ListID = Streams.QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, iitemQBEntry.UPC, null);
                                        if (iitemQBEntry.ListID != null)
                                        {
                                            // When ListID is found, the name set by the ALU lookup
                                            // or ItemName is cleared.
                                            iitemQBEntry.Desc1 = null;
                                        }
                                    }
                                }
                            }
                            // The same eleven-field test decides whether this row contributes an
                            // item. A row whose item columns are all empty adds nothing to the
                            // existing voucher.
                            if (iitemQBEntry.ListID != null || iitemQBEntry.ALU != null || iitemQBEntry.Attribute != null || iitemQBEntry.Cost != null || iitemQBEntry.Desc1 != null || iitemQBEntry.Desc2 != null || iitemQBEntry.ExtendedCost != null || iitemQBEntry.QtyReceived != null || iitemQBEntry.Size != null || iitemQBEntry.UnitOfMeasure != null || iitemQBEntry.UPC != null)
                            {
                                // The item is appended to a voucher that is already in the
                                // collection, so no Add to the collection follows.
                                poQBEntry.VoucherItemAdd.Add(iitemQBEntry);
                            }

                            #endregion
                        }
                    }
                    #endregion

                    else
                    {
                        // No InvoiceNumber column: every non-empty row becomes a voucher of its
                        // own, with at most one item, even when its header values equal those of
                        // the row before.
                        poQBEntry = new POSVoucherQBEntry();
                        // Stays null through the header checks and is created before the item
                        // columns are read.
                        QBPOSEntities.VoucherItemAdd iitemQBEntry = null;

                        #region Voucher
                        // Associate for a standalone voucher, with the same 40-character rule.
                        if (dt.Columns.Contains("Associate") && dr["Associate"].ToString() != string.Empty)
                        {
                            // Values longer than 40 characters lead to the warning.
                            if (dr["Associate"].ToString().Length > 40)
                            {
                                // The user is asked only while no Abort answer has been given.
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult Associate = DataProcessingBlocks.CommonUtilities.ShowMessage("This Associate (" + dr["Associate"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this row's voucher, and No returns null for the
                                    // whole import.
                                    if (Convert.ToString(Associate) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(Associate) == "No")
                                    { return null; }
                                    else if (Convert.ToString(Associate) == "Ignore")
                                    {
                                        // Ignore keeps the first 40 characters.
                                        poQBEntry.Associate = dr["Associate"].ToString().Substring(0, 40);
                                    }
                                    else if (Convert.ToString(Associate) == "Abort")
                                    {
                                        // Abort keeps the full value and silences later dialogs.
                                        this.isIgnoreAll = true;
                                        poQBEntry.Associate = dr["Associate"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long value is stored.
                                    poQBEntry.Associate = dr["Associate"].ToString();
                                }
                            }
                            else
                            {
                                // Values within the limit are stored as read.
                                poQBEntry.Associate = dr["Associate"].ToString();
                            }
                        }
                        // Comments for a standalone voucher, limited to 2000 characters.
                        if (dt.Columns.Contains("Comments") && dr["Comments"].ToString() != string.Empty)
                        {
                            // Text longer than 2000 characters leads to the warning.
                            if (dr["Comments"].ToString().Length > 2000)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult Comments = DataProcessingBlocks.CommonUtilities.ShowMessage("This Comments (" + dr["Comments"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(Comments) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(Comments) == "No")
                                    { return null; }
                                    else if (Convert.ToString(Comments) == "Ignore")
                                    {
                                        // Ignore keeps the first 2000 characters.
                                        poQBEntry.Comments = dr["Comments"].ToString().Substring(0, 2000);
                                    }
                                    else if (Convert.ToString(Comments) == "Abort")
                                    {
                                        // Abort keeps the full text and disables later warnings.
                                        this.isIgnoreAll = true;
                                        poQBEntry.Comments = dr["Comments"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long text is stored.
                                    poQBEntry.Comments = dr["Comments"].ToString();
                                }
                            }
                            else
                            {
                                // Text within the limit is stored as read.
                                poQBEntry.Comments = dr["Comments"].ToString();
                            }
                        }
                        // Discount for a standalone voucher: the decimal check, then the
                        // zero-padded pattern.
                        if (dt.Columns.Contains("Discount") && dr["Discount"].ToString() != string.Empty)
                        {
                            decimal dcDiscount;
                            // A parse failure leads to the warning.
                            if (!decimal.TryParse(dr["Discount"].ToString(), out dcDiscount))
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult Discount = DataProcessingBlocks.CommonUtilities.ShowMessage("This Discount( " + dr["Discount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(Discount) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(Discount) == "No")
                                    { return null; }
                                    else if (Convert.ToString(Discount) == "Ignore")
                                    {
                                        // Ignore keeps the raw text.
                                        poQBEntry.Discount = dr["Discount"].ToString();
                                    }
                                    else if (Convert.ToString(Discount) == "Abort")
                                    {
                                        // Abort keeps the raw text and silences later dialogs.
                                        this.isIgnoreAll = true;
                                        poQBEntry.Discount = dr["Discount"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the raw text is stored.
                                    poQBEntry.Discount = dr["Discount"].ToString();
                                }
                            }
                            else
                            {
                                // A parsed "5" becomes "00000005.000000".
                                poQBEntry.Discount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Discount"].ToString()));
                            }
                        }
                        // DiscountPercent for a standalone voucher, with no range limit.
                        if (dt.Columns.Contains("DiscountPercent") && dr["DiscountPercent"].ToString() != string.Empty)
                        {
                            decimal dcDiscountPercent;
                            // A parse failure, such as text with a percent sign, leads to the
                            // warning.
                            if (!decimal.TryParse(dr["DiscountPercent"].ToString(), out dcDiscountPercent))
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult DiscountPercent = DataProcessingBlocks.CommonUtilities.ShowMessage("This DiscountPercent( " + dr["DiscountPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(DiscountPercent) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(DiscountPercent) == "No")
                                    { return null; }
                                    else if (Convert.ToString(DiscountPercent) == "Ignore")
                                    {
                                        // Ignore keeps the raw text.
                                        poQBEntry.DiscountPercent = dr["DiscountPercent"].ToString();
                                    }
                                    else if (Convert.ToString(DiscountPercent) == "Abort")
                                    {
                                        // Abort keeps the raw text and disables later warnings.
                                        this.isIgnoreAll = true;
                                        poQBEntry.DiscountPercent = dr["DiscountPercent"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the raw text is stored.
                                    poQBEntry.DiscountPercent = dr["DiscountPercent"].ToString();
                                }
                            }
                            else
                            {
                                // A parsed "12.5" becomes "00000012.500000".
                                poQBEntry.DiscountPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["DiscountPercent"].ToString()));
                            }
                        }
                        // Fee for a standalone voucher, handled like Discount.
                        if (dt.Columns.Contains("Fee") && dr["Fee"].ToString() != string.Empty)
                        {
                            decimal dcFee;
                            // A parse failure leads to the warning.
                            if (!decimal.TryParse(dr["Fee"].ToString(), out dcFee))
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult Fee = DataProcessingBlocks.CommonUtilities.ShowMessage("This Fee( " + dr["Fee"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(Fee) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(Fee) == "No")
                                    { return null; }
                                    else if (Convert.ToString(Fee) == "Ignore")
                                    {
                                        // Ignore keeps the raw text.
                                        poQBEntry.Fee = dr["Fee"].ToString();
                                    }
                                    else if (Convert.ToString(Fee) == "Abort")
                                    {
                                        // Abort keeps the raw text and silences later dialogs.
                                        this.isIgnoreAll = true;
                                        poQBEntry.Fee = dr["Fee"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the raw text is stored.
                                    poQBEntry.Fee = dr["Fee"].ToString();
                                }
                            }
                            else
                            {
                                // A parsed value is stored with at least eight integer digits and
                                // six decimals.
                                poQBEntry.Fee = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Fee"].ToString()));
                            }
                        }
                        // Freight for a standalone voucher, handled like Discount.
                        if (dt.Columns.Contains("Freight") && dr["Freight"].ToString() != string.Empty)
                        {
                            decimal dcFreight;
                            // A parse failure, such as text with a currency symbol, leads to the
                            // warning.
                            if (!decimal.TryParse(dr["Freight"].ToString(), out dcFreight))
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult Freight = DataProcessingBlocks.CommonUtilities.ShowMessage("This Freight( " + dr["Freight"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(Freight) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(Freight) == "No")
                                    { return null; }
                                    else if (Convert.ToString(Freight) == "Ignore")
                                    {
                                        // Ignore keeps the raw text.
                                        poQBEntry.Freight = dr["Freight"].ToString();
                                    }
                                    else if (Convert.ToString(Freight) == "Abort")
                                    {
                                        // Abort keeps the raw text and disables later warnings.
                                        this.isIgnoreAll = true;
                                        poQBEntry.Freight = dr["Freight"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the raw text is stored.
                                    poQBEntry.Freight = dr["Freight"].ToString();
                                }
                            }
                            else
                            {
                                // A parsed "0" becomes "00000000.000000".
                                poQBEntry.Freight = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Freight"].ToString()));
                            }
                        }
                        // InvoiceDate can still be read in this branch even without an
                        // InvoiceNumber column, because the two columns are independent.
                        if (dt.Columns.Contains("InvoiceDate"))
                        {
                            // An empty cell or <None> leaves the date unset.
                            if (dr["InvoiceDate"].ToString() != "<None>" && dr["InvoiceDate"].ToString() != string.Empty)
                            {
                                // strDate takes this row's invoice-date text.
                                strDate = dr["InvoiceDate"].ToString();
                                // The culture-aware parse is tried first.
                                if (!DateTime.TryParse(strDate, out result))
                                {
                                    // Holds the outcome of the fixed-format fallback.
                                    DateTime receivedDateTime = new DateTime(); bool isParse = false;
                                    try
                                    {
                                        // Exactly two-digit day, two-digit month and four-digit
                                        // year, separated by slashes, under the invariant culture.
                                        receivedDateTime = DateTime.ParseExact(strDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        isParse = true;
                                    }
                                    catch { isParse = false; }
                                    // Both attempts failed, so the user is asked unless warnings
                                    // are silenced.
                                    if (!isParse)
                                    {
                                        if (!this.isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult InvoiceDate = DataProcessingBlocks.CommonUtilities.ShowMessage("This InvoiceDate (" + strDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            // Cancel drops this voucher, and No returns null.
                                            if (Convert.ToString(InvoiceDate) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(InvoiceDate) == "No")
                                            { return null; }
                                            else if (Convert.ToString(InvoiceDate) == "Ignore")
                                            {
                                                // Ignore stores the unparsed text.
                                                poQBEntry.InvoiceDate = strDate;
                                            }
                                            else if (Convert.ToString(InvoiceDate) == "Abort")
                                            {
                                                // Abort stores the unparsed text and silences later
                                                // dialogs.
                                                this.isIgnoreAll = true;
                                                poQBEntry.InvoiceDate = strDate;
                                            }
                                        }
                                        else
                                        {
                                            // Once isIgnoreAll is set, the unparsed text is kept.
                                            poQBEntry.InvoiceDate = strDate;
                                        }
                                    }
                                    else
                                    {
                                        // The day-first parse succeeded, and the date is
                                        // normalised.
                                        result = receivedDateTime;
                                        // Stored year first, with hyphens.
                                        poQBEntry.InvoiceDate = receivedDateTime.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    // Reparses the text that has already been accepted.
                                    result = Convert.ToDateTime(strDate);
                                    // The time of day, if present, is dropped.
                                    poQBEntry.InvoiceDate = DateTime.Parse(strDate).ToString("yyyy-MM-dd");
                                }
                            }
                        }
                        // InvoiceDueDate for a standalone voucher, using the same parsing steps.
                        if (dt.Columns.Contains("InvoiceDueDate"))
                        {
                            // An empty cell or <None> leaves the due date unset.
                            if (dr["InvoiceDueDate"].ToString() != "<None>" && dr["InvoiceDueDate"].ToString() != string.Empty)
                            {
                                // strDate takes the due-date text.
                                strDate = dr["InvoiceDueDate"].ToString();
                                // The culture-aware parse is tried first.
                                if (!DateTime.TryParse(strDate, out result))
                                {
                                    // Holds the outcome of the fallback parse.
                                    DateTime receivedDateTime = new DateTime(); bool isParse = false;
                                    try
                                    {
                                        // Fixed day/month/year form under the invariant culture.
                                        receivedDateTime = DateTime.ParseExact(strDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        isParse = true;
                                    }
                                    catch { isParse = false; }
                                    // Both attempts failed, so the user is asked unless warnings
                                    // are silenced.
                                    if (!isParse)
                                    {
                                        if (!this.isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult InvoiceDueDate = DataProcessingBlocks.CommonUtilities.ShowMessage("This InvoiceDueDate (" + strDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            // Cancel drops this voucher, and No returns null.
                                            if (Convert.ToString(InvoiceDueDate) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(InvoiceDueDate) == "No")
                                            { return null; }
                                            else if (Convert.ToString(InvoiceDueDate) == "Ignore")
                                            {
                                                // Ignore stores the unparsed text.
                                                poQBEntry.InvoiceDueDate = strDate;
                                            }
                                            else if (Convert.ToString(InvoiceDueDate) == "Abort")
                                            {
                                                // Abort stores the text and disables later warnings.
                                                this.isIgnoreAll = true;
                                                poQBEntry.InvoiceDueDate = strDate;
                                            }
                                        }
                                        else
                                        {
                                            // Once isIgnoreAll is set, the unparsed text is kept.
                                            poQBEntry.InvoiceDueDate = strDate;
                                        }
                                    }
                                    else
                                    {
                                        // The day-first result is normalised.
                                        result = receivedDateTime;
                                        // Stored as year-month-day.
                                        poQBEntry.InvoiceDueDate = receivedDateTime.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    // Reparses the accepted text.
                                    result = Convert.ToDateTime(strDate);
                                    // Only the date part is kept.
                                    poQBEntry.InvoiceDueDate = DateTime.Parse(strDate).ToString("yyyy-MM-dd");
                                }
                            }
                        }
                        if (dt.Columns.Contains("InvoiceNumber") && dr["InvoiceNumber"].ToString() != string.Empty)
                        {
                            if (dr["InvoiceNumber"].ToString().Length > 15)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult InvoiceNumber = DataProcessingBlocks.CommonUtilities.ShowMessage("This InvoiceNumber (" + dr["InvoiceNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    if (Convert.ToString(InvoiceNumber) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(InvoiceNumber) == "No")
                                    { return null; }
                                    else if (Convert.ToString(InvoiceNumber) == "Ignore")
                                    {
                                        poQBEntry.InvoiceNumber = dr["InvoiceNumber"].ToString().Substring(0, 15);
                                    }
                                    else if (Convert.ToString(InvoiceNumber) == "Abort")
                                    {
                                        this.isIgnoreAll = true;
                                        poQBEntry.InvoiceNumber = dr["InvoiceNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    poQBEntry.InvoiceNumber = dr["InvoiceNumber"].ToString();
                                }
                            }
                            else
                            {
                                poQBEntry.InvoiceNumber = dr["InvoiceNumber"].ToString();
                            }
                        }
                        // PayeeListID for a standalone voucher, limited to 10 characters.
                        if (dt.Columns.Contains("PayeeListID") && dr["PayeeListID"].ToString() != string.Empty)
                        {
                            // Values longer than 10 characters lead to the warning.
                            if (dr["PayeeListID"].ToString().Length > 10)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult PayeeListID = DataProcessingBlocks.CommonUtilities.ShowMessage("This Purchase Order Status Desc (" + dr["PayeeListID"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(PayeeListID) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(PayeeListID) == "No")
                                    { return null; }
                                    else if (Convert.ToString(PayeeListID) == "Ignore")
                                    {
                                        // Ignore keeps the first 10 characters.
                                        poQBEntry.PayeeListID = dr["PayeeListID"].ToString().Substring(0, 10);
                                    }
                                    else if (Convert.ToString(PayeeListID) == "Abort")
                                    {
                                        // Abort keeps the full value and silences later dialogs.
                                        this.isIgnoreAll = true;
                                        poQBEntry.PayeeListID = dr["PayeeListID"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long value is stored.
                                    poQBEntry.PayeeListID = dr["PayeeListID"].ToString();
                                }
                            }
                            else
                            {
                                // Values within the limit are stored as read.
                                poQBEntry.PayeeListID = dr["PayeeListID"].ToString();
                            }
                        }
                        // PurchaseOrderNumber for a standalone voucher, stored in
                        // PurchaseOrderTxnID with a 2000-character limit.
                        if (dt.Columns.Contains("PurchaseOrderNumber") && dr["PurchaseOrderNumber"].ToString() != string.Empty)
                        {
                            // Values longer than 2000 characters lead to the warning.
                            if (dr["PurchaseOrderNumber"].ToString().Length > 2000)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult PurchaseOrderNumber = DataProcessingBlocks.CommonUtilities.ShowMessage("This Purchase Order Number (" + dr["PurchaseOrderNumber"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(PurchaseOrderNumber) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(PurchaseOrderNumber) == "No")
                                    { return null; }
                                    else if (Convert.ToString(PurchaseOrderNumber) == "Ignore")
                                    {
                                        // Ignore keeps the first 2000 characters.
                                        poQBEntry.PurchaseOrderTxnID = dr["PurchaseOrderNumber"].ToString().Substring(0, 2000);
                                    }
                                    else if (Convert.ToString(PurchaseOrderNumber) == "Abort")
                                    {
                                        // Abort keeps the full value and disables later warnings.
                                        this.isIgnoreAll = true;
                                        poQBEntry.PurchaseOrderTxnID = dr["PurchaseOrderNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long value is stored.
                                    poQBEntry.PurchaseOrderTxnID = dr["PurchaseOrderNumber"].ToString();
                                }
                            }
                            else
                            {
                                // Values within the limit are stored as read.
                                poQBEntry.PurchaseOrderTxnID = dr["PurchaseOrderNumber"].ToString();
                            }
                        }
                        // QuickBooksFlag for a standalone voucher: a case-insensitive enum match,
                        // with the raw text kept on failure and no prompt.
                        if (dt.Columns.Contains("QuickBooksFlag") && dr["QuickBooksFlag"].ToString() != string.Empty)
                        {
                            try
                            {
                                // A match replaces the cell's spelling with the enum member's
                                // name.
                                poQBEntry.QuickBooksFlag = Convert.ToString((QuickBooksFlag)Enum.Parse(typeof(QuickBooksFlag), dr["QuickBooksFlag"].ToString(), true));
                            }
                            catch { poQBEntry.QuickBooksFlag = dr["QuickBooksFlag"].ToString(); }
                        }
                        // StoreNumber for a standalone voucher, limited to 20 characters.
                        if (dt.Columns.Contains("StoreNumber") && dr["StoreNumber"].ToString() != string.Empty)
                        {
                            // Values longer than 20 characters lead to the warning.
                            if (dr["StoreNumber"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult StoreNumber = DataProcessingBlocks.CommonUtilities.ShowMessage("This Tax Category(" + dr["StoreNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(StoreNumber) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(StoreNumber) == "No")
                                    { return null; }
                                    else if (Convert.ToString(StoreNumber) == "Ignore")
                                    {
                                        // Ignore keeps the first 20 characters.
                                        poQBEntry.StoreNumber = dr["StoreNumber"].ToString().Substring(0, 20);
                                    }
                                    else if (Convert.ToString(StoreNumber) == "Abort")
                                    {
                                        // Abort keeps the full value and silences later dialogs.
                                        this.isIgnoreAll = true;
                                        poQBEntry.StoreNumber = dr["StoreNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long value is stored.
                                    poQBEntry.StoreNumber = dr["StoreNumber"].ToString();
                                }
                            }
                            else
                            {
                                // Values within the limit are stored as read.
                                poQBEntry.StoreNumber = dr["StoreNumber"].ToString();
                            }
                        }
                        // TermsDiscount for a standalone voucher, handled like Discount.
                        if (dt.Columns.Contains("TermsDiscount") && dr["TermsDiscount"].ToString() != string.Empty)
                        {
                            decimal dcTermsDiscount;
                            // A parse failure leads to the warning.
                            if (!decimal.TryParse(dr["TermsDiscount"].ToString(), out dcTermsDiscount))
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult TermsDiscount = DataProcessingBlocks.CommonUtilities.ShowMessage("This Terms Discount( " + dr["TermsDiscount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(TermsDiscount) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(TermsDiscount) == "No")
                                    { return null; }
                                    else if (Convert.ToString(TermsDiscount) == "Ignore")
                                    {
                                        // Ignore keeps the raw text.
                                        poQBEntry.TermsDiscount = dr["TermsDiscount"].ToString();
                                    }
                                    else if (Convert.ToString(TermsDiscount) == "Abort")
                                    {
                                        // Abort keeps the raw text and disables later warnings.
                                        this.isIgnoreAll = true;
                                        poQBEntry.TermsDiscount = dr["TermsDiscount"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the raw text is stored.
                                    poQBEntry.TermsDiscount = dr["TermsDiscount"].ToString();
                                }
                            }
                            else
                            {
                                // A parsed "1.5" becomes "00000001.500000".
                                poQBEntry.TermsDiscount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["TermsDiscount"].ToString()));
                            }
                        }
                        // TermsDiscountDays for a standalone voucher, checked only for length
                        // against 1000 characters.
                        if (dt.Columns.Contains("TermsDiscountDays") && dr["TermsDiscountDays"].ToString() != string.Empty)
                        {
                            // Text longer than 1000 characters leads to the warning.
                            if (dr["TermsDiscountDays"].ToString().Length > 1000)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult TermsDiscountDays = DataProcessingBlocks.CommonUtilities.ShowMessage("This Terms DiscountDays(" + dr["TermsDiscountDays"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(TermsDiscountDays) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(TermsDiscountDays) == "No")
                                    { return null; }
                                    else if (Convert.ToString(TermsDiscountDays) == "Ignore")
                                    {
                                        // Ignore keeps the first 1000 characters.
                                        poQBEntry.TermsDiscountDays = dr["TermsDiscountDays"].ToString().Substring(0, 1000);
                                    }
                                    else if (Convert.ToString(TermsDiscountDays) == "Abort")
                                    {
                                        // Abort keeps the full text and silences later dialogs.
                                        this.isIgnoreAll = true;
                                        poQBEntry.TermsDiscountDays = dr["TermsDiscountDays"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long text is stored.
                                    poQBEntry.TermsDiscountDays = dr["TermsDiscountDays"].ToString();
                                }
                            }
                            else
                            {
                                // Text within the limit is stored as read.
                                poQBEntry.TermsDiscountDays = dr["TermsDiscountDays"].ToString();
                            }
                        }
                        // TermsNetDays for a standalone voucher, checked only for length against
                        // 1000 characters.
                        if (dt.Columns.Contains("TermsNetDays") && dr["TermsNetDays"].ToString() != string.Empty)
                        {
                            // Text longer than 1000 characters leads to the warning.
                            if (dr["TermsNetDays"].ToString().Length > 1000)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult TermsNetDays = DataProcessingBlocks.CommonUtilities.ShowMessage("This Terms DiscountDays(" + dr["TermsNetDays"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(TermsNetDays) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(TermsNetDays) == "No")
                                    { return null; }
                                    else if (Convert.ToString(TermsNetDays) == "Ignore")
                                    {
                                        // Ignore keeps the first 1000 characters.
                                        poQBEntry.TermsNetDays = dr["TermsNetDays"].ToString().Substring(0, 1000);
                                    }
                                    else if (Convert.ToString(TermsNetDays) == "Abort")
                                    {
                                        // Abort keeps the full text and disables later warnings.
                                        this.isIgnoreAll = true;
                                        poQBEntry.TermsNetDays = dr["TermsNetDays"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long text is stored.
                                    poQBEntry.TermsNetDays = dr["TermsNetDays"].ToString();
                                }
                            }
                            else
                            {
                                // Text within the limit is stored as read.
                                poQBEntry.TermsNetDays = dr["TermsNetDays"].ToString();
                            }
                        }
                        // TxnDate for a standalone voucher, using the same two-step parse.
                        if (dt.Columns.Contains("TxnDate"))
                        {
                            // An empty cell or <None> leaves TxnDate unset.
                            if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                            {
                                // strDate takes the transaction-date text.
                                strDate = dr["TxnDate"].ToString();
                                // The culture-aware parse is tried first.
                                if (!DateTime.TryParse(strDate, out result))
                                {
                                    // Holds the outcome of the fixed-format fallback.
                                    DateTime receivedDateTime = new DateTime(); bool isParse = false;
                                    try
                                    {
                                        // Exactly two-digit day, two-digit month and four-digit
                                        // year with slashes.
                                        receivedDateTime = DateTime.ParseExact(strDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        isParse = true;
                                    }
                                    catch { isParse = false; }
                                    // Both attempts failed, so the user is asked unless warnings
                                    // are silenced.
                                    if (!isParse)
                                    {
                                        if (!this.isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult TxnDate = DataProcessingBlocks.CommonUtilities.ShowMessage("This TxnDate (" + strDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            // Cancel drops this voucher, and No returns null.
                                            if (Convert.ToString(TxnDate) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(TxnDate) == "No")
                                            { return null; }
                                            else if (Convert.ToString(TxnDate) == "Ignore")
                                            {
                                                // Ignore stores the unparsed text.
                                                poQBEntry.TxnDate = strDate;
                                            }
                                            else if (Convert.ToString(TxnDate) == "Abort")
                                            {
                                                // Abort stores the text and silences later dialogs.
                                                this.isIgnoreAll = true;
                                                poQBEntry.TxnDate = strDate;
                                            }
                                        }
                                        else
                                        {
                                            // Once isIgnoreAll is set, the unparsed text is kept.
                                            poQBEntry.TxnDate = strDate;
                                        }
                                    }
                                    else
                                    {
                                        // The day-first result is normalised.
                                        result = receivedDateTime;
                                        // Stored as year-month-day.
                                        poQBEntry.TxnDate = receivedDateTime.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    // Reparses the accepted text.
                                    result = Convert.ToDateTime(strDate);
                                    // The time of day is dropped by the pattern.
                                    poQBEntry.TxnDate = DateTime.Parse(strDate).ToString("yyyy-MM-dd");
                                }
                            }
                        }
                        // TxnState for a standalone voucher: a case-insensitive enum match, with
                        // the raw text kept on failure.
                        if (dt.Columns.Contains("TxnState") && dr["TxnState"].ToString() != string.Empty)
                        {
                            try
                            {
                                // On success, the member name in its declared spelling is stored.
                                poQBEntry.TxnState = Convert.ToString((TxnState)Enum.Parse(typeof(TxnState), dr["TxnState"].ToString(), true));
                            }
                            catch { poQBEntry.TxnState = dr["TxnState"].ToString(); }
                        }
                        // VendorName for a standalone voucher, stored in VendorListID with a
                        // 40-character limit.
                        if (dt.Columns.Contains("VendorName") && dr["VendorName"].ToString() != string.Empty)
                        {
                            // Names longer than 40 characters lead to the warning.
                            if (dr["VendorName"].ToString().Length > 40)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult VendorName = DataProcessingBlocks.CommonUtilities.ShowMessage("This Vendor Name (" + dr["VendorName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(VendorName) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(VendorName) == "No")
                                    { return null; }
                                    else if (Convert.ToString(VendorName) == "Ignore")
                                    {
                                        // Ignore keeps the first 40 characters.
                                        poQBEntry.VendorListID = dr["VendorName"].ToString().Substring(0, 40);
                                    }
                                    else if (Convert.ToString(VendorName) == "Abort")
                                    {
                                        // Abort keeps the full name and disables later warnings.
                                        this.isIgnoreAll = true;
                                        poQBEntry.VendorListID = dr["VendorName"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long name is stored.
                                    poQBEntry.VendorListID = dr["VendorName"].ToString();
                                }
                            }
                            else
                            {
                                // Names within the limit are stored as read.
                                poQBEntry.VendorListID = dr["VendorName"].ToString();
                            }
                        }
                        // VoucherType for a standalone voucher, limited to 40 characters.
                        if (dt.Columns.Contains("VoucherType") && dr["VoucherType"].ToString() != string.Empty)
                        {
                            // Values longer than 40 characters lead to the warning.
                            if (dr["VoucherType"].ToString().Length > 40)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult VoucherType = DataProcessingBlocks.CommonUtilities.ShowMessage("This Voucher Type (" + dr["VoucherType"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(VoucherType) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(VoucherType) == "No")
                                    { return null; }
                                    else if (Convert.ToString(VoucherType) == "Ignore")
                                    {
                                        // Ignore keeps the first 40 characters.
                                        poQBEntry.VoucherType = dr["VoucherType"].ToString().Substring(0, 40);
                                    }
                                    else if (Convert.ToString(VoucherType) == "Abort")
                                    {
                                        // Abort keeps the full value and silences later dialogs.
                                        this.isIgnoreAll = true;
                                        poQBEntry.VoucherType = dr["VoucherType"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long value is stored.
                                    poQBEntry.VoucherType = dr["VoucherType"].ToString();
                                }
                            }
                            else
                            {
                                // Values within the limit are stored as read.
                                poQBEntry.VoucherType = dr["VoucherType"].ToString();
                            }
                        }
                        // Workstation for a standalone voucher, limited to 40 characters.
                        if (dt.Columns.Contains("Workstation") && dr["Workstation"].ToString() != string.Empty)
                        {
                            // Values longer than 40 characters lead to the warning.
                            if (dr["Workstation"].ToString().Length > 40)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult Workstation = DataProcessingBlocks.CommonUtilities.ShowMessage("This Workstation (" + dr["Workstation"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(Workstation) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(Workstation) == "No")
                                    { return null; }
                                    else if (Convert.ToString(Workstation) == "Ignore")
                                    {
                                        // Ignore keeps the first 40 characters.
                                        poQBEntry.Workstation = dr["Workstation"].ToString().Substring(0, 40);
                                    }
                                    else if (Convert.ToString(Workstation) == "Abort")
                                    {
                                        // Abort keeps the full value and disables later warnings.
                                        this.isIgnoreAll = true;
                                        poQBEntry.Workstation = dr["Workstation"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long value is stored.
                                    poQBEntry.Workstation = dr["Workstation"].ToString();
                                }
                            }
                            else
                            {
                                // Values within the limit are stored as read.
                                poQBEntry.Workstation = dr["Workstation"].ToString();
                            }
                        }
                        #endregion

                        #region Voucher Item Add
                        // The single item of this standalone voucher, attached only if one of its
                        // fields gets set.
                        iitemQBEntry = new QBPOSEntities.VoucherItemAdd();
                        // ALU with a 20-character limit and the optional description lookup.
                        if (dt.Columns.Contains("ALU") && dr["ALU"].ToString() != string.Empty)
                        {
                            // An over-long ALU leads to the warning and is never looked up.
                            if (dr["ALU"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult ALU = DataProcessingBlocks.CommonUtilities.ShowMessage("This Purchase Order ALU (" + dr["ALU"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher and its item, and No returns null.
                                    if (Convert.ToString(ALU) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(ALU) == "No")
                                    { return null; }
                                    else if (Convert.ToString(ALU) == "Ignore")
                                    {
                                        // Ignore keeps the first 20 characters.
                                        iitemQBEntry.ALU = dr["ALU"].ToString().Substring(0, 20);
                                    }
                                    else if (Convert.ToString(ALU) == "Abort")
                                    {
                                        // Abort keeps the full ALU and silences later dialogs.
                                        this.isIgnoreAll = true;
                                        iitemQBEntry.ALU = dr["ALU"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long ALU is stored without a
                                    // lookup.
                                    iitemQBEntry.ALU = dr["ALU"].ToString();
                                }
                            }
                            else
                            {
                                // ALU values within the limit may be looked up next.
                                iitemQBEntry.ALU = dr["ALU"].ToString();

                                // The lookup runs only when the shared ALULookup setting is on.
                                if (DataProcessingBlocks.CommonUtilities.GetInstance().ALULookup)
                                {
                                    // The result replaces Desc1, and an ItemName column processed
                                    // later overwrites it.
                                    iitemQBEntry.Desc1 = Streams.QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, null, iitemQBEntry.ALU);
                                }
                            }
                        }
                        // Attribute, limited to 12 characters.
                        if (dt.Columns.Contains("Attribute") && dr["Attribute"].ToString() != string.Empty)
                        {
                            // Values longer than 12 characters lead to the warning.
                            if (dr["Attribute"].ToString().Length > 12)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult Attribute = DataProcessingBlocks.CommonUtilities.ShowMessage("This  Attribute (" + dr["Attribute"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(Attribute) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(Attribute) == "No")
                                    { return null; }
                                    else if (Convert.ToString(Attribute) == "Ignore")
                                    {
                                        // Ignore keeps the first 12 characters.
                                        iitemQBEntry.Attribute = dr["Attribute"].ToString().Substring(0, 12);
                                    }
                                    else if (Convert.ToString(Attribute) == "Abort")
                                    {
                                        // Abort keeps the full attribute and disables later
                                        // warnings.
                                        this.isIgnoreAll = true;
                                        iitemQBEntry.Attribute = dr["Attribute"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long attribute is stored.
                                    iitemQBEntry.Attribute = dr["Attribute"].ToString();
                                }
                            }
                            else
                            {
                                // Attributes within the limit are stored as read.
                                iitemQBEntry.Attribute = dr["Attribute"].ToString();
                            }
                        }
                        // Cost: the decimal check, then the zero-padded pattern.
                        if (dt.Columns.Contains("Cost") && dr["Cost"].ToString() != string.Empty)
                        {
                            decimal dcCost;
                            // A parse failure leads to the warning.
                            if (!decimal.TryParse(dr["Cost"].ToString(), out dcCost))
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult Cost = DataProcessingBlocks.CommonUtilities.ShowMessage("This Purchase Order Cost( " + dr["Cost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(Cost) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(Cost) == "No")
                                    { return null; }
                                    else if (Convert.ToString(Cost) == "Ignore")
                                    {
                                        // Ignore keeps the raw text.
                                        iitemQBEntry.Cost = dr["Cost"].ToString();
                                    }
                                    else if (Convert.ToString(Cost) == "Abort")
                                    {
                                        // Abort keeps the raw text and silences later dialogs.
                                        this.isIgnoreAll = true;
                                        iitemQBEntry.Cost = dr["Cost"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the raw text is stored.
                                    iitemQBEntry.Cost = dr["Cost"].ToString();
                                }
                            }
                            else
                            {
                                // A parsed "8.1" becomes "00000008.100000".
                                iitemQBEntry.Cost = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Cost"].ToString()));
                            }
                        }
                        // ItemName goes into Desc1 with the 31-character test.
                        if (dt.Columns.Contains("ItemName") && dr["ItemName"].ToString() != string.Empty)
                        {
                            // Names longer than 31 characters lead to the warning.
                            if (dr["ItemName"].ToString().Length > 31)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult Desc1 = DataProcessingBlocks.CommonUtilities.ShowMessage("This  ItemName (" + dr["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(Desc1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(Desc1) == "No")
                                    { return null; }
                                    else if (Convert.ToString(Desc1) == "Ignore")
                                    {
                                        // Ignore keeps the first 30 characters.
                                        iitemQBEntry.Desc1 = dr["ItemName"].ToString().Substring(0, 30);
                                    }
                                    else if (Convert.ToString(Desc1) == "Abort")
                                    {
                                        // Abort keeps the full name and disables later warnings.
                                        this.isIgnoreAll = true;
                                        iitemQBEntry.Desc1 = dr["ItemName"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long name is stored.
                                    iitemQBEntry.Desc1 = dr["ItemName"].ToString();
                                }
                            }
                            else
                            {
                                // Names within the limit replace Desc1 as read.
                                iitemQBEntry.Desc1 = dr["ItemName"].ToString();
                            }
                        }
                        // The department goes to the shared utilities instance, overwriting
                        // whatever the previous row left there.
                        if (dt.Columns.Contains("ItemInventoryDepartment") && dr["ItemInventoryDepartment"].ToString() != string.Empty)
                        {
                            // Values longer than 30 characters lead to the warning.
                            if (dr["ItemInventoryDepartment"].ToString().Length > 30)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult Department = DataProcessingBlocks.CommonUtilities.ShowMessage("This  ItemInventory Department (" + dr["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(Department) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(Department) == "No")
                                    { return null; }
                                    else if (Convert.ToString(Department) == "Ignore")
                                    {
                                        // Ignore writes the first 30 characters to the shared
                                        // setting.
                                        DataProcessingBlocks.CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                    }
                                    else if (Convert.ToString(Department) == "Abort")
                                    {
                                        // Abort writes the full value and silences later dialogs.
                                        this.isIgnoreAll = true;
                                        DataProcessingBlocks.CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long value is written.
                                    DataProcessingBlocks.CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                }
                            }
                            else
                            {
                                // Values within the limit overwrite the shared setting.
                                DataProcessingBlocks.CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                            }
                        }
                        // Desc2, limited to 500 characters.
                        if (dt.Columns.Contains("Desc2") && dr["Desc2"].ToString() != string.Empty)
                        {
                            // Text longer than 500 characters leads to the warning.
                            if (dr["Desc2"].ToString().Length > 500)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult Desc2 = DataProcessingBlocks.CommonUtilities.ShowMessage("This  Desc2 (" + dr["Desc2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(Desc2) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(Desc2) == "No")
                                    { return null; }
                                    else if (Convert.ToString(Desc2) == "Ignore")
                                    {
                                        // Ignore keeps the first 500 characters.
                                        iitemQBEntry.Desc2 = dr["Desc2"].ToString().Substring(0, 500);
                                    }
                                    else if (Convert.ToString(Desc2) == "Abort")
                                    {
                                        // Abort keeps the full text and disables later warnings.
                                        this.isIgnoreAll = true;
                                        iitemQBEntry.Desc2 = dr["Desc2"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long text is stored.
                                    iitemQBEntry.Desc2 = dr["Desc2"].ToString();
                                }
                            }
                            else
                            {
                                // Text within the limit is stored as read.
                                iitemQBEntry.Desc2 = dr["Desc2"].ToString();
                            }
                        }
                        // ExtendedCost, validated and formatted like Cost.
                        if (dt.Columns.Contains("ExtendedCost") && dr["ExtendedCost"].ToString() != string.Empty)
                        {
                            decimal dcExtendedCost;
                            // A parse failure leads to the warning.
                            if (!decimal.TryParse(dr["ExtendedCost"].ToString(), out dcExtendedCost))
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult ExtendedCost = DataProcessingBlocks.CommonUtilities.ShowMessage("This Extended Cost( " + dr["ExtendedCost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(ExtendedCost) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(ExtendedCost) == "No")
                                    { return null; }
                                    else if (Convert.ToString(ExtendedCost) == "Ignore")
                                    {
                                        // Ignore keeps the raw text.
                                        iitemQBEntry.ExtendedCost = dr["ExtendedCost"].ToString();
                                    }
                                    else if (Convert.ToString(ExtendedCost) == "Abort")
                                    {
                                        // Abort keeps the raw text and silences later dialogs.
                                        this.isIgnoreAll = true;
                                        iitemQBEntry.ExtendedCost = dr["ExtendedCost"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the raw text is stored.
                                    iitemQBEntry.ExtendedCost = dr["ExtendedCost"].ToString();
                                }
                            }
                            else
                            {
                                // A parsed "250" becomes "00000250.000000".
                                iitemQBEntry.ExtendedCost = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["ExtendedCost"].ToString()));
                            }
                        }
                        // QtyReceived, checked only for length against 40 characters.
                        if (dt.Columns.Contains("QtyReceived") && dr["QtyReceived"].ToString() != string.Empty)
                        {
                            // Text longer than 40 characters leads to the warning.
                            if (dr["QtyReceived"].ToString().Length > 40)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult QtyReceived = DataProcessingBlocks.CommonUtilities.ShowMessage("This  Quantity (" + dr["QtyReceived"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(QtyReceived) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(QtyReceived) == "No")
                                    { return null; }
                                    else if (Convert.ToString(QtyReceived) == "Ignore")
                                    {
                                        // Ignore keeps the first 40 characters.
                                        iitemQBEntry.QtyReceived = dr["QtyReceived"].ToString().Substring(0, 40);
                                    }
                                    else if (Convert.ToString(QtyReceived) == "Abort")
                                    {
                                        // Abort keeps the full text and disables later warnings.
                                        this.isIgnoreAll = true;
                                        iitemQBEntry.QtyReceived = dr["QtyReceived"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long text is stored.
                                    iitemQBEntry.QtyReceived = dr["QtyReceived"].ToString();
                                }
                            }
                            else
                            {
                                // Text within the limit is stored as read.
                                iitemQBEntry.QtyReceived = dr["QtyReceived"].ToString();
                            }
                        }
                        // Size, limited to 12 characters.
                        if (dt.Columns.Contains("Size") && dr["Size"].ToString() != string.Empty)
                        {
                            // Values longer than 12 characters lead to the warning.
                            if (dr["Size"].ToString().Length > 12)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult Size = DataProcessingBlocks.CommonUtilities.ShowMessage("This  Size (" + dr["Size"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(Size) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(Size) == "No")
                                    { return null; }
                                    else if (Convert.ToString(Size) == "Ignore")
                                    {
                                        // Ignore keeps the first 12 characters.
                                        iitemQBEntry.Size = dr["Size"].ToString().Substring(0, 12);
                                    }
                                    else if (Convert.ToString(Size) == "Abort")
                                    {
                                        // Abort keeps the full value and silences later dialogs.
                                        this.isIgnoreAll = true;
                                        iitemQBEntry.Size = dr["Size"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long value is stored.
                                    iitemQBEntry.Size = dr["Size"].ToString();
                                }
                            }
                            else
                            {
                                // Values within the limit are stored as read.
                                iitemQBEntry.Size = dr["Size"].ToString();
                            }
                        }
                        // UnitOfMeasure, limited to 20 characters.
                        if (dt.Columns.Contains("UnitOfMeasure") && dr["UnitOfMeasure"].ToString() != string.Empty)
                        {
                            // Values longer than 20 characters lead to the warning.
                            if (dr["UnitOfMeasure"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult UnitOfMeasure = DataProcessingBlocks.CommonUtilities.ShowMessage("This  Unit Of Measure (" + dr["UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(UnitOfMeasure) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(UnitOfMeasure) == "No")
                                    { return null; }
                                    else if (Convert.ToString(UnitOfMeasure) == "Ignore")
                                    {
                                        // Ignore keeps the first 20 characters.
                                        iitemQBEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString().Substring(0, 20);
                                    }
                                    else if (Convert.ToString(UnitOfMeasure) == "Abort")
                                    {
                                        // Abort keeps the full value and disables later warnings.
                                        this.isIgnoreAll = true;
                                        iitemQBEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long value is stored.
                                    iitemQBEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                                }
                            }
                            else
                            {
                                // Values within the limit are stored as read.
                                iitemQBEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                            }
                        }
                        // UPC, limited to 18 characters, with the optional ListID lookup done last
                        // so that it can override the item name.
                        if (dt.Columns.Contains("UPC") && dr["UPC"].ToString() != string.Empty)
                        {
                            // Values longer than 18 characters lead to the warning and skip the
                            // lookup.
                            if (dr["UPC"].ToString().Length > 18)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult UPC = DataProcessingBlocks.CommonUtilities.ShowMessage("This  UPC (" + dr["UPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                    // Cancel drops this voucher, and No returns null.
                                    if (Convert.ToString(UPC) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(UPC) == "No")
                                    { return null; }
                                    else if (Convert.ToString(UPC) == "Ignore")
                                    {
                                        // Ignore keeps the first 18 characters.
                                        iitemQBEntry.UPC = dr["UPC"].ToString().Substring(0, 18);
                                    }
                                    else if (Convert.ToString(UPC) == "Abort")
                                    {
                                        // Abort keeps the full UPC and silences later dialogs.
                                        this.isIgnoreAll = true;
                                        iitemQBEntry.UPC = dr["UPC"].ToString();
                                    }
                                }
                                else
                                {
                                    // Once isIgnoreAll is set, the long UPC is stored without a
                                    // lookup.
                                    iitemQBEntry.UPC = dr["UPC"].ToString();
                                }
                            }
                            else
                            {
                                // UPC values within the limit may be looked up next.
                                iitemQBEntry.UPC = dr["UPC"].ToString();

                                // The lookup runs only when the shared UPCLookup setting is on.
                                if (DataProcessingBlocks.CommonUtilities.GetInstance().UPCLookup)
                                {
                                    // The UPC is passed as the second argument, and the result
                                    // fills ListID.
                                    iitemQBEntry.ListID = Streams.QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, iitemQBEntry.UPC, null);
                                    if (iitemQBEntry.ListID != null)
                                    {
                                        // A found ListID clears Desc1, leaving ListID to identify
                                        // the item.
                                        iitemQBEntry.Desc1 = null;
                                    }
                                }
                            }
                        }
                        // The item is attached only when at least one of the eleven fields is set.
                        // Otherwise the voucher is added with no items.
                        if (iitemQBEntry.ListID != null || iitemQBEntry.ALU != null || iitemQBEntry.Attribute != null || iitemQBEntry.Cost != null || iitemQBEntry.Desc1 != null || iitemQBEntry.Desc2 != null || iitemQBEntry.ExtendedCost != null || iitemQBEntry.QtyReceived != null || iitemQBEntry.Size != null || iitemQBEntry.UnitOfMeasure != null || iitemQBEntry.UPC != null)
                        {
                            // The item is attached before the voucher joins the collection.
                            poQBEntry.VoucherItemAdd.Add(iitemQBEntry);
                        }

                        #endregion

                        // Each row in this branch adds a separate voucher to the collection.
                        voucherCollection.Add(poQBEntry);
                    }
                }
                else
                {
                    // Cancellation discards every voucher built so far and returns null, the same
                    // result the caller gets when the user answers No.
                    return null;
                }
            }
            // Reached after every row has been visited without a No answer or a cancellation. The
            // collection may be empty if every row was blank or dropped by Cancel.
            return voucherCollection;
        }
    }
}
