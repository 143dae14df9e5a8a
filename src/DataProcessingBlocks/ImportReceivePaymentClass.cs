/*
 * Turns the rows of an imported DataTable into a collection of receive-payment entries and makes
 * sure each customer they name exists in the open QuickBooks company file. A first pass skips
 * all-null rows and checks and normalises each mapped column, asking the user what to do with
 * over-long or unparsable values. It groups rows that share a RefNumber into one entry, with one
 * applied-transaction line per row. Unless CommonUtilities.SkipListFlag is set, a second pass
 * queries each level of every customer full name through the qbXML request processor held by
 * CommonUtilities, and adds any level the query reports as Error or Warn. Both passes report
 * progress through the importer form's BackgroundWorker, and every prompt shares the isIgnoreAll
 * flag, which is reset at the start of each call.
 */
using System;
using EDI.Constant;
using System.Collections;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using QuickBookEntities;
using System.Xml;
using System.ComponentModel;
using Interop.QBXMLRP2Lib;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Globalization;


namespace DataProcessingBlocks
{
    /// <summary>
    /// Apart from the isIgnoreAll flag it keeps no state between calls. Callers normally reach it
    /// through GetInstance, so the flag lives on one shared object. ImportReceivePaymentData is its
    /// only operation and returns either the filled collection or null.
    /// </summary>
    public class ImportReceivePaymentClass
    {
        /// <summary>
        /// Backing field for GetInstance. It stays null until the first call creates the shared
        /// object, and every later call returns that same object for the life of the process.
        /// </summary>
        private static ImportReceivePaymentClass m_ImportReceivePaymentClass;       
        /// <summary>
        /// Set to true when the user answers a validation prompt with Abort. While it is true,
        /// every later over-long or unparsable value in the same import is kept as typed instead of
        /// prompting, including later fields of the current row. ImportReceivePaymentData resets it
        /// to false at its start, so the choice lasts for one call only.
        /// </summary>
        public bool isIgnoreAll = false;

        /// <summary>
        /// The constructor is public, so code can also build separate instances. Each such instance
        /// carries its own isIgnoreAll flag, apart from the shared object that GetInstance returns.
        /// </summary>
        public ImportReceivePaymentClass()
        {

        }
        /// <summary>
        /// Returns the shared instance and creates it on the first call. Later calls get the same
        /// object, so every caller that goes through here sees and changes one isIgnoreAll flag.
        /// </summary>
        public static ImportReceivePaymentClass GetInstance()
        {
            // The field is only filled while it is still null, so an instance created here is
            // never replaced.
            if (m_ImportReceivePaymentClass == null)
            {
                m_ImportReceivePaymentClass = new ImportReceivePaymentClass();

            }

            return m_ImportReceivePaymentClass;
        }
     
        /// <summary>
        /// NoOptimization makes the JIT compile this method without optimizations. The method
        /// returns the filled collection. It returns null when the user answers No, when
        /// cancellation is pending in the first pass, when a credit memo lookup finds nothing, when
        /// an invoice popup is cancelled, or when list checking is on and the table lacks a
        /// CustomerRefFullName column. Exceptions caught by the outer try are logged, and the
        /// collection built so far is still returned. AppName is used only to begin qbXML sessions
        /// in the customer pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public ReceivePaymentQBEntryCollection ImportReceivePaymentData(DataTable dt, ref string logDirectory, string AppName)
        {
            // The run starts with a separator and a START header in the receive-payment error log.
            // The logpath variable is then reused for each caught exception's message and stack
            // trace, so every later entry in that log for this call follows this header.
            string logpath = string.Empty;
            logpath += "\r\n------------------------------------- ";
            logpath += "\r\nSTART  :  ImportReceivePaymentData_1: RecievePayment Importing";
            CommonUtilities.GetInstance().writeReceivePaymentErrorLog(logpath);
            // Result of the whole call. The first pass groups rows into it by RefNumber. The
            // second pass only talks to QuickBooks and never adds to or changes this collection.
            ReceivePaymentQBEntryCollection RecievePaymentCollection = new ReceivePaymentQBEntryCollection();
            // Holds the last answer from a prompt. Each check turns it into text with
            // Convert.ToString and compares it with Cancel, No, Ignore or Abort. In the length and
            // format checks, an answer other than these four leaves the field unset and processing
            // goes on with the next field.
            DialogResult result1;
            // Progress and cancellation go through the BackgroundWorker of the open form named
            // TransactionImporter. This line runs before the try, so the form must be in
            // Application.OpenForms: if it is not, the lookup yields null and the member access
            // throws to the caller instead of being logged.
            System.ComponentModel.BackgroundWorker backgroundWorkerTool = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            // Each import starts with prompting switched on, whatever an earlier run chose through
            // Abort.
            isIgnoreAll = false;
            // i counts rows in the first pass and j counts rows in the second. Both start at 1, so
            // the percentage for the last row of either pass works out to exactly 100.
            int i = 1;
            int j = 1;
            // Anything thrown outside the per-row try blocks reaches the catch at the end of the
            // method. That catch logs it and falls through to return the collection as it stands.
            try
            {
                // First pass: one iteration per table row, in table order, building new
                // ReceivePaymentQBEntry objects or extending existing ones. A row can leave early
                // through continue, which drops what the row had not yet added, or through return
                // null, which abandons the whole import.
                foreach (DataRow rowItem in dt.Rows)
                {
                    // Checked before each row. Once the worker has a cancellation pending, the
                    // matching else branch returns null, and every entry built so far is
                    // discarded.
                    if (!backgroundWorkerTool.CancellationPending)
                    {
                        // Pauses 100 ms per row. The first pass therefore takes at least rows ×
                        // 0.1 s, so 50 rows cost at least 5 seconds, and the second pass adds the
                        // same again.
                        System.Threading.Thread.Sleep(100);
                        // Percent is i × 100 / row count in integer division. For row 3 of 8 that
                        // is 300 / 8 = 37. An empty table never enters the loop, so the division
                        // never sees zero. BackgroundWorker.ReportProgress throws
                        // InvalidOperationException when the worker was not set to report
                        // progress; the catch logs that and the row still runs.
                        try
                        {
                            //Add Thread to Report Progress
                            backgroundWorkerTool.ReportProgress(((i) * 100) / (dt.Rows.Count));
                        }
                        catch (Exception Ex)
                        {
                            // Logged under its own tag so this failure can be told apart from the
                            // row-conversion failures tagged _4 and _5.
                            logpath = "\r\nImportReceivePaymentData_class_3  " + Ex.Message + "\r\n" + Ex.StackTrace;
                            CommonUtilities.GetInstance().writeReceivePaymentErrorLog(logpath);
                        }
                        // Shared status text for the interface, for example "3 of 8 records". It
                        // is set before the empty-row test, so rows that are skipped still move
                        // the count on.
                        CommonUtilities.GetInstance().ValidateRowCount = i + " of " + dt.Rows.Count + " records";
                        // Incremented before the empty-row check, so progress keeps advancing over
                        // rows that turn out to be skipped.
                        i++;
                        try
                        {
                            // loopflag counts null cells. Whenever a null cell is seen before
                            // every column has been null, emptyFlag is forced back to false. It
                            // can therefore end true only when the last column is null and
                            // loopflag has reached the column count, which means every cell in the
                            // row is DBNull. With three columns all null, loopflag goes 1, 2, 3,
                            // and only the third step leaves emptyFlag true.
                            int loopflag = 0;
                            bool emptyFlag = false;
                            for (int columnIndex = 0; columnIndex < dt.Columns.Count; columnIndex++)
                            {
                                emptyFlag = rowItem.IsNull(dt.Columns[columnIndex]);
                                if (emptyFlag)
                                {
                                    loopflag = loopflag + 1;
                                    if (loopflag != dt.Columns.Count)
                                    {
                                        emptyFlag = false;
                                    }
                                }
                            }
                            // Only a row whose cells are all DBNull is skipped. A row of empty
                            // strings is not null, so it goes on to validation. A table with no
                            // columns never sets emptyFlag, so none of its rows are skipped here.
                            if (emptyFlag && loopflag == dt.Columns.Count)
                            {
                                continue;
                            }
                        }
                        catch (Exception Ex)
                        {
                            // A failure in the empty-row test is logged, and the row is still
                            // processed as if it were not empty.
                            logpath = "\r\nImportReceivePaymentData_class_4  " + Ex.Message + "\r\n" + Ex.StackTrace;
                            CommonUtilities.GetInstance().writeReceivePaymentErrorLog(logpath);
                        }

                        // Per-row guard. An exception while converting this row is logged by the
                        // catch that follows the else branch, and the loop moves on to the next
                        // row. Anything this row had already added to the collection stays there,
                        // and anything not yet added is lost.
                        try
                        {
                            // With a RefNumber column, rows that share a RefNumber become one
                            // entry. The first such row supplies the header fields and its own
                            // applied-transaction line, and later rows only add further lines.
                            // Without that column, each row becomes its own entry in the else
                            // branch further down.
                            if (dt.Columns.Contains("RefNumber"))
                            {
                                ReceivePaymentQBEntry ReceivePayment = new ReceivePaymentQBEntry();
                                // Looks up an entry already collected under this row's RefNumber
                                // text. A null result means this is the first row for that number,
                                // so a new header is built. Otherwise the found entry receives
                                // only this row's applied line.
                                ReceivePayment = RecievePaymentCollection.FindReceivePaymentEntry(rowItem["RefNumber"].ToString());
                                // New-entry branch. It fills the header fields, then one applied
                                // line, and adds the entry to the collection only at the very end.
                                // A continue anywhere before that point therefore drops the whole
                                // row.
                                if (ReceivePayment == null)
                                {
                                    ReceivePayment = new ReceivePaymentQBEntry();
                                    // refDate is filled only when TxnDate parses, and dateString
                                    // keeps the raw date text. The RefNumber block reads both
                                    // later to set ReceivePaymentDate.
                                    DateTime refDate = new DateTime();
                                    string dateString = string.Empty;
                                    //Customer
                                    if (dt.Columns.Contains("CustomerRefFullName") && rowItem["CustomerRefFullName"].ToString() != string.Empty)
                                    {
                                        // Customer full names longer than 209 characters trigger
                                        // the prompt, and names of 209 or fewer are taken as they
                                        // are. Every length or format check follows the same
                                        // pattern: unless isIgnoreAll is set, Cancel skips the
                                        // row, No abandons the import, Ignore goes on (names are
                                        // cut to the limit), and Abort goes on and switches off
                                        // all further prompts.
                                        if (rowItem["CustomerRefFullName"].ToString().Length > 209)
                                        {
                                            // With isIgnoreAll still false the user is asked; once
                                            // it is true, the else branch below keeps the full
                                            // name without asking.
                                            if (!isIgnoreAll)
                                            {
                                                // The message carries no name, only the warning.
                                                // Cancel and No stop this row before a customer is
                                                // set. Ignore keeps a reference cut to the first 209
                                                // characters. Abort keeps the full text and sets
                                                // isIgnoreAll, so every later check in this import
                                                // keeps values untouched.
                                                result1 = CommonUtilities.ShowMessage("This Customer fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    // continue jumps to the next table row, so nothing
                                                    // from this row reaches the collection.
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    // Returning null ends the import. Entries already
                                                    // collected are discarded along with this row, and
                                                    // the second pass never runs.
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    // A CustomerRef is first built from the full text.
                                                    // When its FullName is present, it is rebuilt from
                                                    // Substring(0, 209), so a 250-character name is sent
                                                    // with its first 209 characters.
                                                    ReceivePayment.CustomerRef = new CustomerRef(rowItem["CustomerRefFullName"].ToString());
                                                    if (ReceivePayment.CustomerRef.FullName == null)
                                                    { ReceivePayment.CustomerRef.FullName = null; }
                                                    else
                                                    {
                                                        ReceivePayment.CustomerRef = new CustomerRef(rowItem["CustomerRefFullName"].ToString().Substring(0, 209));
                                                    }
                                                }
                                                // Abort differs from Ignore in two ways: it keeps
                                                // the whole name, and it switches off prompting for
                                                // the rest of this call.
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    ReceivePayment.CustomerRef = new CustomerRef(rowItem["CustomerRefFullName"].ToString());
                                                    if (ReceivePayment.CustomerRef.FullName == null)
                                                    { ReceivePayment.CustomerRef.FullName = null; }
                                                }

                                            }
                                            else
                                            {
                                                // With isIgnoreAll already set, an over-long name is
                                                // kept whole without asking.
                                                ReceivePayment.CustomerRef = new CustomerRef(rowItem["CustomerRefFullName"].ToString());
                                                if (ReceivePayment.CustomerRef.FullName == null)
                                                { ReceivePayment.CustomerRef.FullName = null; }
                                            }
                                        }
                                        else
                                        {
                                            // Names within the limit go straight into a
                                            // CustomerRef, with no trimming or case change.
                                            ReceivePayment.CustomerRef = new CustomerRef(rowItem["CustomerRefFullName"].ToString());
                                            if (ReceivePayment.CustomerRef.FullName == null)
                                            { ReceivePayment.CustomerRef.FullName = null; }
                                        }
                                    }
                                    //TxnDate
                                    if (dt.Columns.Contains("TxnDate"))
                                    {
                                        // Only a TxnDate other than "<None>" and non-empty is
                                        // processed. Otherwise the entry gets no TxnDate and
                                        // dateString stays empty, which also leaves
                                        // ReceivePaymentDate unset below.
                                        if (rowItem["TxnDate"].ToString() != "<None>" && rowItem["TxnDate"].ToString() != String.Empty)
                                        {
                                            dateString = rowItem["TxnDate"].ToString();

                                            DateTime orderDate1;
                                            // First tries the current culture's date rules. If
                                            // they accept the text, the else branch below stores
                                            // the date as yyyy-MM-dd.
                                            if (!DateTime.TryParse(dateString, out  orderDate1))
                                            {
                                                DateTime txnDate = new DateTime();
                                                bool isvalDate = false;
                                                try
                                                {
                                                    // Fallback for day-first text. The invariant pattern
                                                    // dd/MM/yyyy needs a two-digit day and month and a
                                                    // four-digit year. Text with a day above 12, which a
                                                    // month-first culture rejects, is accepted here; a
                                                    // single-digit day or a two-digit year is not.
                                                    txnDate = System.DateTime.ParseExact(dateString, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                                    isvalDate = true;
                                                }
                                                catch
                                                {
                                                    // ParseExact throws FormatException on a mismatch.
                                                    // The catch turns that into isvalDate = false, so
                                                    // the row is not lost to the row-level catch.
                                                    isvalDate = false;

                                                }
                                                // Text that neither parser accepts goes through the
                                                // usual prompt. The Ignore and Abort answers and the
                                                // isIgnoreAll path all store the raw text as TxnDate
                                                // and leave refDate at its default value.
                                                if (!isvalDate)
                                                {
                                                    if (!isIgnoreAll)
                                                    {
                                                        // The prompt quotes the raw date text so the user
                                                        // can see which value failed.
                                                        result1 = CommonUtilities.ShowMessage("This TxnDate (" + dateString + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                        if (Convert.ToString(result1) == "Cancel")
                                                        {
                                                            continue;
                                                        }
                                                        else if (Convert.ToString(result1) == "No")
                                                        {
                                                            return null;
                                                        }
                                                        else if (Convert.ToString(result1) == "Ignore")
                                                        {
                                                            // The unparsed text is stored unchanged, so TxnDate
                                                            // is not always in yyyy-MM-dd form.
                                                            ReceivePayment.TxnDate = dateString;
                                                        }
                                                        if (Convert.ToString(result1) == "Abort")
                                                        {
                                                            isIgnoreAll = true;
                                                            // Abort stores the same raw text as Ignore and also
                                                            // switches off prompting for the rest of the import.
                                                            ReceivePayment.TxnDate = dateString;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With prompting switched off, bad date text is kept
                                                        // silently.
                                                        ReceivePayment.TxnDate = dateString;
                                                    }
                                                }
                                                else
                                                {
                                                    // A day-first date becomes the entry's date and is
                                                    // rewritten in the yyyy-MM-dd form used for TxnDate.
                                                    refDate = txnDate;
                                                    ReceivePayment.TxnDate = txnDate.ToString("yyyy-MM-dd");
                                                }
                                            }
                                            else
                                            {
                                                // Text the current culture accepts is converted
                                                // twice, once for refDate and once for the
                                                // yyyy-MM-dd string. Both conversions use the same
                                                // culture, so they give the same date.
                                                refDate = Convert.ToDateTime(dateString);
                                                ReceivePayment.TxnDate = DateTime.Parse(dateString).ToString("yyyy-MM-dd");
                                            }
                                        }
                                    }
                                    //RefNumber
                                    if (dt.Columns.Contains("RefNumber"))
                                    {
                                        // ReceivePaymentDate is set whenever date text was
                                        // present. It holds the parsed date, or DateTime's default
                                        // value when the raw text was kept after a prompt.
                                        if (dateString != string.Empty) { ReceivePayment.ReceivePaymentDate = refDate; }
                                        if (rowItem["RefNumber"].ToString() != string.Empty)
                                        {
                                            // Reference numbers over 20 characters trigger the
                                            // prompt. Ignore keeps Substring(0, 20), so a
                                            // 25-character number is stored with its first 20
                                            // characters, while Abort and the isIgnoreAll path
                                            // keep all 25. An empty RefNumber cell leaves
                                            // RefNumber unset.
                                            if (rowItem["RefNumber"].ToString().Length > 20)
                                            {
                                                if (!isIgnoreAll)
                                                {
                                                    // The prompt quotes the full reference number.
                                                    result1 = CommonUtilities.ShowMessage("This Ref Number (" + rowItem["RefNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                    if (Convert.ToString(result1) == "Cancel")
                                                    {
                                                        continue;
                                                    }
                                                    else if (Convert.ToString(result1) == "No")
                                                    {
                                                        return null;
                                                    }
                                                    else if (Convert.ToString(result1) == "Ignore")
                                                    {
                                                        ReceivePayment.RefNumber = rowItem["RefNumber"].ToString().Substring(0, 20);
                                                    }
                                                    if (Convert.ToString(result1) == "Abort")
                                                    {
                                                        // Abort sets isIgnoreAll before storing the value,
                                                        // so every later field in this same row is also kept
                                                        // without asking.
                                                        isIgnoreAll = true;
                                                        ReceivePayment.RefNumber = rowItem["RefNumber"].ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    ReceivePayment.RefNumber = rowItem["RefNumber"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                // References of 20 characters or fewer are stored
                                                // exactly as typed.
                                                ReceivePayment.RefNumber = rowItem["RefNumber"].ToString();
                                            }
                                        }
                                    }
                                    //ARAccountRef
                                    if (dt.Columns.Contains("ARAccountRefFullName") && rowItem["ARAccountRefFullName"].ToString() != string.Empty)
                                    {
                                        // Accounts receivable account names are limited to 159
                                        // characters. Ignore rebuilds the reference from the first
                                        // 159 characters, and Abort keeps the full name.
                                        if (rowItem["ARAccountRefFullName"].ToString().Length > 159)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This ARAccountRef full name (" + rowItem["ARAccountRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    ReceivePayment.ARAccountRef = new ARAccountRef(rowItem["ARAccountRefFullName"].ToString());
                                                    if (ReceivePayment.ARAccountRef.FullName == null)
                                                    { ReceivePayment.ARAccountRef.FullName = null; }
                                                    else
                                                    {
                                                        // For a 200-character account name this keeps
                                                        // characters 0 to 158.
                                                        ReceivePayment.ARAccountRef = new ARAccountRef(rowItem["ARAccountRefFullName"].ToString().Substring(0, 159));
                                                    }
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    ReceivePayment.ARAccountRef = new ARAccountRef(rowItem["ARAccountRefFullName"].ToString());
                                                    if (ReceivePayment.ARAccountRef.FullName == null)
                                                    { ReceivePayment.ARAccountRef.FullName = null; }
                                                }
                                            }
                                            else
                                            {
                                                ReceivePayment.ARAccountRef = new ARAccountRef(rowItem["ARAccountRefFullName"].ToString());
                                                if (ReceivePayment.ARAccountRef.FullName == null)
                                                { ReceivePayment.ARAccountRef.FullName = null; }
                                            }
                                        }
                                        else
                                        {
                                            // Names within the limit are passed to ARAccountRef
                                            // unchanged.
                                            ReceivePayment.ARAccountRef = new ARAccountRef(rowItem["ARAccountRefFullName"].ToString());
                                            if (ReceivePayment.ARAccountRef.FullName == null)
                                            { ReceivePayment.ARAccountRef.FullName = null; }
                                        }
                                    }
                                    //TotalAmount
                                    if (dt.Columns.Contains("TotalAmount") && rowItem["TotalAmount"].ToString() != string.Empty)
                                    {
                                        decimal dem;
                                        // TotalAmount must parse as a decimal under the current
                                        // culture. Unparsable text goes through the prompt and,
                                        // when kept, is stored as typed, so this field can hold
                                        // text that is not a number.
                                        if (!decimal.TryParse(rowItem["TotalAmount"].ToString(), out dem))
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This TotalAmount ( " + rowItem["TotalAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    string dblNOTValid = rowItem["TotalAmount"].ToString();
                                                    // Unparsed text goes into TotalAmount as is, so "12
                                                    // USD" stays "12 USD".
                                                    ReceivePayment.TotalAmount = dblNOTValid;
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    string dblNOTValid = rowItem["TotalAmount"].ToString();
                                                    ReceivePayment.TotalAmount = dblNOTValid;
                                                }
                                            }
                                            else
                                            {
                                                string dblNOTValid = rowItem["TotalAmount"].ToString();
                                                ReceivePayment.TotalAmount = dblNOTValid;
                                            }
                                        }
                                        else
                                        {
                                            // Parsed amounts are made positive and padded to at
                                            // least six integer digits with two decimals. "-12.5"
                                            // becomes "000012.50", and "1234567.891" becomes
                                            // "1234567.89". Formatting uses the current culture,
                                            // so a culture with a comma decimal separator gives
                                            // "000012,50".
                                            ReceivePayment.TotalAmount = String.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(rowItem["TotalAmount"].ToString())));
                                        }
                                    }
                                    #region multicurrency
                                    //ExchangeRate
                                    if (dt.Columns.Contains("ExchangeRate") && rowItem["ExchangeRate"].ToString() != string.Empty)
                                    {
                                        decimal dem;
                                        // Exchange rates follow the same parse-or-prompt rule as
                                        // TotalAmount. Unparsable text is kept as typed when the
                                        // user goes on.
                                        if (!decimal.TryParse(rowItem["ExchangeRate"].ToString(), out dem))
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This ExchangeRate ( " + rowItem["ExchangeRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    string dblNOTValid = rowItem["ExchangeRate"].ToString();
                                                    ReceivePayment.ExchangeRate = dblNOTValid;
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    string dblNOTValid = rowItem["ExchangeRate"].ToString();
                                                    ReceivePayment.ExchangeRate = dblNOTValid;
                                                }
                                            }
                                            else
                                            {
                                                string dblNOTValid = rowItem["ExchangeRate"].ToString();
                                                ReceivePayment.ExchangeRate = dblNOTValid;
                                            }
                                        }
                                        else
                                        {
                                            // Valid rates are rounded to six decimal places with
                                            // Math.Round's default banker's rounding and printed
                                            // without padding. "0.8123456789" becomes "0.812346",
                                            // and a rate with fewer decimals keeps its own scale,
                                            // so "1.5" stays "1.5". Unlike the amounts, the sign
                                            // is kept.
                                            ReceivePayment.ExchangeRate = Math.Round(Convert.ToDecimal(rowItem["ExchangeRate"].ToString()), 6).ToString();
                                        }
                                    }

                                    #endregion

                                    //PaymentMethodRef
                                    if (dt.Columns.Contains("PaymentMethodRefFullName") && rowItem["PaymentMethodRefFullName"].ToString() != string.Empty)
                                    {
                                        // Payment method names are limited to 31 characters.
                                        // Ignore keeps the first 31 characters, and Abort and the
                                        // isIgnoreAll path keep the whole text.
                                        if (rowItem["PaymentMethodRefFullName"].ToString().Length > 31)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This PaymentMethodRefFullNumber (" + rowItem["PaymentMethodRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    ReceivePayment.PaymentMethodRef = new PaymentMethodRef(rowItem["PaymentMethodRefFullName"].ToString());
                                                    if (ReceivePayment.PaymentMethodRef.FullName == null)
                                                    { ReceivePayment.PaymentMethodRef.FullName = null; }
                                                    else
                                                    {
                                                        // A 40-character method name is sent with characters
                                                        // 0 to 30.
                                                        ReceivePayment.PaymentMethodRef = new PaymentMethodRef(rowItem["PaymentMethodRefFullName"].ToString().Substring(0, 31));
                                                    }
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    ReceivePayment.PaymentMethodRef = new PaymentMethodRef(rowItem["PaymentMethodRefFullName"].ToString());
                                                    if (ReceivePayment.PaymentMethodRef.FullName == null)
                                                    { ReceivePayment.PaymentMethodRef.FullName = null; }
                                                }
                                            }
                                            else
                                            {
                                                ReceivePayment.PaymentMethodRef = new PaymentMethodRef(rowItem["PaymentMethodRefFullName"].ToString());
                                                if (ReceivePayment.PaymentMethodRef.FullName == null)
                                                { ReceivePayment.PaymentMethodRef.FullName = null; }
                                            }
                                        }
                                        else
                                        {
                                            ReceivePayment.PaymentMethodRef = new PaymentMethodRef(rowItem["PaymentMethodRefFullName"].ToString());
                                            if (ReceivePayment.PaymentMethodRef.FullName == null)
                                            { ReceivePayment.PaymentMethodRef.FullName = null; }
                                        }

                                    }
                                    // DepositToAccountRefFullName                    
                                    if (dt.Columns.Contains("DepositToAccountRefFullName") && rowItem["DepositToAccountRefFullName"].ToString() != string.Empty)
                                    {
                                        // Deposit account names share the 159-character limit of
                                        // the other account references, with the same truncation
                                        // on Ignore.
                                        if (rowItem["DepositToAccountRefFullName"].ToString().Length > 159)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This DepositToAccountRef FullName (" + rowItem["DepositToAccountRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    ReceivePayment.DepositToAccountRef = new DepositToAccountRef(rowItem["DepositToAccountRefFullName"].ToString());
                                                    if (ReceivePayment.DepositToAccountRef.FullName == null)
                                                    { ReceivePayment.DepositToAccountRef.FullName = null; }
                                                    else
                                                    {
                                                        // Truncation happens only on the Ignore answer.
                                                        // Abort and the isIgnoreAll path pass the full name
                                                        // on.
                                                        ReceivePayment.DepositToAccountRef = new DepositToAccountRef(rowItem["DepositToAccountRefFullName"].ToString().Substring(0, 159));
                                                    }
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    ReceivePayment.DepositToAccountRef = new DepositToAccountRef(rowItem["DepositToAccountRefFullName"].ToString());
                                                    if (ReceivePayment.DepositToAccountRef.FullName == null)
                                                    { ReceivePayment.DepositToAccountRef.FullName = null; }
                                                }
                                            }
                                            else
                                            {
                                                ReceivePayment.DepositToAccountRef = new DepositToAccountRef(rowItem["DepositToAccountRefFullName"].ToString());
                                                if (ReceivePayment.DepositToAccountRef.FullName == null)
                                                { ReceivePayment.DepositToAccountRef.FullName = null; }
                                            }
                                        }
                                        else
                                        {
                                            ReceivePayment.DepositToAccountRef = new DepositToAccountRef(rowItem["DepositToAccountRefFullName"].ToString());
                                            if (ReceivePayment.DepositToAccountRef.FullName == null)
                                            { ReceivePayment.DepositToAccountRef.FullName = null; }
                                        }
                                    }
                                    //Memo                     
                                    if (dt.Columns.Contains("Memo") && rowItem["Memo"].ToString() != string.Empty)
                                    {
                                        // Memos may be up to 4095 characters long. Ignore keeps
                                        // the first 4095 characters, and Abort keeps the full
                                        // text.
                                        if (rowItem["Memo"].ToString().Length > 4095)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // The prompt quotes the whole memo, however long it
                                                // is.
                                                result1 = CommonUtilities.ShowMessage("This Memo ( " + rowItem["Memo"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    string strMemo = rowItem["Memo"].ToString().Substring(0, 4095);
                                                    ReceivePayment.Memo = strMemo;
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    string strMemo = rowItem["Memo"].ToString();
                                                    ReceivePayment.Memo = strMemo;
                                                }
                                            }
                                            else
                                            {
                                                string strMemo = rowItem["Memo"].ToString();
                                                ReceivePayment.Memo = strMemo;
                                            }

                                        }
                                        else
                                        {
                                            // Memos within the limit are stored unchanged,
                                            // including any line breaks they contain.
                                            string strMemo = rowItem["Memo"].ToString();
                                            ReceivePayment.Memo = strMemo;
                                        }
                                    }
                                    // Only "<None>" skips this field, not empty text. An empty
                                    // cell fails both the integer parse and the true/false test,
                                    // so it goes through the invalid-value prompt.
                                    if (dt.Columns.Contains("IsAutoApply") && rowItem["IsAutoApply"].ToString() != "<None>")
                                    {
                                        int intErrNumeric = 0;
                                        if (Int32.TryParse(rowItem["IsAutoApply"].ToString(), out intErrNumeric))
                                        {
                                            // Any integer becomes a flag: a positive number gives
                                            // "true", and zero or a negative number gives "false".
                                            // "2" becomes "true" and "-1" becomes "false".
                                            // Int32.TryParse accepts surrounding spaces, so " 1 "
                                            // also gives "true".
                                            ReceivePayment.IsAutoApply = Convert.ToInt32(rowItem["IsAutoApply"].ToString()) > 0 ? "true" : "false";
                                        }
                                        else
                                        {
                                            string strType = string.Empty;
                                            // Text that is not a number is accepted as true or
                                            // false in any letter case and stored in lower case,
                                            // so "TRUE" is stored as "true".
                                            if (rowItem["IsAutoApply"].ToString().ToLower() == "true")
                                            { ReceivePayment.IsAutoApply = rowItem["IsAutoApply"].ToString().ToLower(); }
                                            else if (rowItem["IsAutoApply"].ToString().ToLower() == "false")
                                            { ReceivePayment.IsAutoApply = rowItem["IsAutoApply"].ToString().ToLower(); }
                                            else
                                            {
                                                // Anything else, such as "yes", is marked invalid
                                                // and goes through the prompt. If the value is kept,
                                                // the original text is stored unchanged.
                                                strType = "invalid";
                                            }
                                            if (strType != string.Empty)
                                            {
                                                if (!isIgnoreAll)
                                                {
                                                    result1 = CommonUtilities.ShowMessage("This IsAutoApply(" + rowItem["IsAutoApply"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                    if (Convert.ToString(result1) == "Cancel")
                                                    {
                                                        continue;
                                                    }
                                                    else if (Convert.ToString(result1) == "No")
                                                    {
                                                        return null;
                                                    }
                                                    else if (Convert.ToString(result1) == "Ignore")
                                                    {
                                                        ReceivePayment.IsAutoApply = rowItem["IsAutoApply"].ToString();
                                                    }
                                                    if (Convert.ToString(result1) == "Abort")
                                                    {
                                                        isIgnoreAll = true;
                                                        ReceivePayment.IsAutoApply = rowItem["IsAutoApply"].ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    ReceivePayment.IsAutoApply = rowItem["IsAutoApply"].ToString();
                                                }
                                            }
                                        }
                                    }
                                    // One AppliedToTxnAdd per row gathers the transaction the
                                    // payment applies to, plus payment and discount details. It is
                                    // attached to the entry only if at least one of those fields
                                    // ends up set.
                                    AppliedToTxnAdd ApTA = new AppliedToTxnAdd();
                                    //AppliedToId
                                    if (dt.Columns.Contains("AppliedToId") && rowItem["AppliedToId"].ToString() != string.Empty)
                                    {
                                        // Transaction ids over 31 characters trigger the prompt.
                                        // Unlike the name fields, both Ignore and Abort keep the
                                        // whole id, and Abort also switches off prompting.
                                        if (rowItem["AppliedToId"].ToString().Length > 31)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This AppliedToId ( " + rowItem["AppliedToId"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    string strAppliedToId = rowItem["AppliedToId"].ToString();
                                                    ApTA.TxnID = strAppliedToId;
                                                }
                                                else if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    string strAppliedToId = rowItem["AppliedToId"].ToString();
                                                    ApTA.TxnID = strAppliedToId;
                                                }
                                            }
                                            else
                                            {
                                                string strAppliedToId = rowItem["AppliedToId"].ToString();
                                                ApTA.TxnID = strAppliedToId;
                                            }
                                        }
                                        else
                                        {
                                            string strAppliedToId = rowItem["AppliedToId"].ToString();
                                            // Ids of 31 characters or fewer are stored as typed.
                                            // The invoice lookup below may still replace this
                                            // value.
                                            ApTA.TxnID = strAppliedToId;
                                        }
                                    }
                                    //ApplyToInvoiceRef
                                    if (dt.Columns.Contains("ApplyToInvoiceRef") && rowItem["ApplyToInvoiceRef"].ToString() != string.Empty)
                                    {
                                        System.Collections.Hashtable refTxnIDPairSaV = new System.Collections.Hashtable();
                                        // Asks CommonUtilities for invoices that match this
                                        // reference in the current company file, and gets back a
                                        // table whose values are transaction ids. This runs after
                                        // AppliedToId, so a found invoice's id replaces any id
                                        // taken from that column.
                                        refTxnIDPairSaV = CommonUtilities.GetInstance().CheckAndGetRefNoExistInQucikBookForApplyToInvoiceRef("Invoice", rowItem["ApplyToInvoiceRef"].ToString(), CommonUtilities.GetInstance().CompanyFile);
                                        if (refTxnIDPairSaV.Count == 0)
                                        {
                                            // When no invoice matches, a popup appears, and
                                            // isIgnoreAll does not suppress it. Ignore marks the
                                            // whole entry with ApplyToInvoiceRef "Skip", Cancel
                                            // abandons the import, and any other answer goes on
                                            // with no invoice id set by this step.
                                            result1 = CommonUtilities.ShowMessagePopup(MessageCodes.GetValue("Zed Axis MSG0144") + " \"" + rowItem["ApplyToInvoiceRef"].ToString() + "\".", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result1) == "Ignore")
                                            {
                                                ReceivePayment.ApplyToInvoiceRef = "Skip";
                                            }
                                            if (Convert.ToString(result1) == "Cancel")
                                            {
                                                return null;
                                            }
                                        }
                                        else
                                        {
                                            // Each hashtable entry overwrites TxnID in turn. With
                                            // several matches, the id kept is whichever comes last
                                            // in Hashtable enumeration order, and that order is
                                            // not defined.
                                            foreach (DictionaryEntry ele in refTxnIDPairSaV)
                                            {
                                                ApTA.TxnID = ele.Value.ToString();
                                            }
                                        }
                                    }
                                    //DiscountAccountRefFullName
                                    if (dt.Columns.Contains("DiscountAccountRefFullName") && rowItem["DiscountAccountRefFullName"].ToString() != string.Empty)
                                    {
                                        // Discount account names are limited to 159 characters,
                                        // and Ignore rebuilds the reference from the first 159.
                                        if (rowItem["DiscountAccountRefFullName"].ToString().Length > 159)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This DiscountAccountRef (" + rowItem["DiscountAccountRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    // The discount account reference is built with an
                                                    // empty first argument and the full name as the
                                                    // second. The shorter rebuild just below keeps the
                                                    // same argument order.
                                                    ApTA.DiscountAccountRef = new DiscountAccountRef(string.Empty, rowItem["DiscountAccountRefFullName"].ToString());
                                                    if (ApTA.DiscountAccountRef.FullName == null)
                                                    { ApTA.DiscountAccountRef.FullName = null; }
                                                    else
                                                    {
                                                        ApTA.DiscountAccountRef = new DiscountAccountRef(string.Empty, rowItem["DiscountAccountRefFullName"].ToString().Substring(0, 159));
                                                    }
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    ApTA.DiscountAccountRef = new DiscountAccountRef(string.Empty, rowItem["DiscountAccountRefFullName"].ToString());
                                                    if (ApTA.DiscountAccountRef.FullName == null)
                                                    { ApTA.DiscountAccountRef.FullName = null; }
                                                }
                                            }
                                            else
                                            {
                                                ApTA.DiscountAccountRef = new DiscountAccountRef(string.Empty, rowItem["DiscountAccountRefFullName"].ToString());
                                                if (ApTA.DiscountAccountRef.FullName == null)
                                                { ApTA.DiscountAccountRef.FullName = null; }
                                            }
                                        }
                                        else
                                        {
                                            ApTA.DiscountAccountRef = new DiscountAccountRef(string.Empty, rowItem["DiscountAccountRefFullName"].ToString());
                                            if (ApTA.DiscountAccountRef.FullName == null)
                                            { ApTA.DiscountAccountRef.FullName = null; }
                                        }
                                    }
                                    //PaymentAmount
                                    if (dt.Columns.Contains("PaymentAmount") && rowItem["PaymentAmount"].ToString() != string.Empty)
                                    {
                                        decimal dePayAmount;
                                        // PaymentAmount gets the same decimal check as
                                        // TotalAmount, but a valid value keeps its sign, because
                                        // it is formatted without Math.Abs.
                                        if (!decimal.TryParse(rowItem["PaymentAmount"].ToString(), out dePayAmount))
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This PaymentAmount ( " + rowItem["PaymentAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    string strPayAmount = rowItem["PaymentAmount"].ToString();
                                                    // Kept as typed when unparsable, so the amount sent
                                                    // may not be numeric.
                                                    ApTA.PaymentAmount = strPayAmount;
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    string strPayAmount = rowItem["PaymentAmount"].ToString();
                                                    ApTA.PaymentAmount = strPayAmount;
                                                }
                                            }
                                            else
                                            {
                                                string strPayAmount = rowItem["PaymentAmount"].ToString();
                                                ApTA.PaymentAmount = strPayAmount;
                                            }
                                        }
                                        else
                                        {
                                            // Valid payment amounts are padded to six integer
                                            // digits and two decimals, with their sign. "-5"
                                            // becomes "-000005.00" and "250.5" becomes
                                            // "000250.50".
                                            ApTA.PaymentAmount = String.Format("{0:000000.00}", Convert.ToDouble(rowItem["PaymentAmount"].ToString()));
                                        }
                                    }
                                    //DiscountAmount
                                    if (dt.Columns.Contains("DiscountAmount") && rowItem["DiscountAmount"].ToString() != string.Empty)
                                    {
                                        decimal deDiscAmount;
                                        // DiscountAmount follows the PaymentAmount rules.
                                        // Unparsable text triggers the prompt and is kept as
                                        // typed, and parsed values keep their sign.
                                        if (!decimal.TryParse(rowItem["DiscountAmount"].ToString(), out deDiscAmount))
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This DiscountAmount ( " + rowItem["DiscountAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    string strDisctAmount = rowItem["DiscountAmount"].ToString();
                                                    ApTA.DiscountAmount = strDisctAmount;
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    string strDisctAmount = rowItem["DiscountAmount"].ToString();
                                                    ApTA.DiscountAmount = strDisctAmount;
                                                }
                                            }
                                            else
                                            {
                                                string strDisctAmount = rowItem["DiscountAmount"].ToString();
                                                ApTA.DiscountAmount = strDisctAmount;
                                            }

                                        }
                                        else
                                        {
                                            // For example, "7.25" is stored as "000007.25", and a
                                            // negative discount keeps its minus sign.
                                            ApTA.DiscountAmount = String.Format("{0:000000.00}", Convert.ToDouble(rowItem["DiscountAmount"].ToString()));
                                        }
                                    }
                                    // Collects credit-memo details for this applied line. It is
                                    // attached only if one of its fields is set and the applied
                                    // line itself is kept.
                                    SetCredit SC = new SetCredit();
                                    //SetCreditMemoRef  
                                    if (dt.Columns.Contains("SetCreditMemoRef") && rowItem["SetCreditMemoRef"].ToString() != string.Empty)
                                    {
                                        System.Collections.Hashtable refTxnIDPairSaV = new System.Collections.Hashtable();

                                        // Looks up credit memos that match the reference for this
                                        // row's customer in the company file. The customer text is
                                        // read straight from the CustomerRefFullName cell.
                                        refTxnIDPairSaV = CommonUtilities.GetInstance().CheckAndGetRefNoExistInQucikBookForSetCreditMemoRef("CreditMemo", rowItem["SetCreditMemoRef"].ToString(), rowItem["CustomerRefFullName"].ToString(), CommonUtilities.GetInstance().CompanyFile);
                                        if (refTxnIDPairSaV.Count == 0)
                                        {
                                            // A missing credit memo offers no choice. After a
                                            // warning with only an OK button, the whole import
                                            // returns null, with no option to skip or ignore.
                                            MessageBox.Show(MessageCodes.GetValue("Zed Axis MSG125"), "Zed Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            return null;
                                        }
                                        else
                                        {
                                            // As with invoices, several matches leave the last id
                                            // enumerated in CreditTxnID.
                                            foreach (DictionaryEntry ele in refTxnIDPairSaV)
                                            {
                                                SC.CreditTxnID = ele.Value.ToString();
                                            }
                                        }
                                    }

                                    //AppliedAmount
                                    if (dt.Columns.Contains("SetCreditAmount") && rowItem["SetCreditAmount"].ToString() != string.Empty)
                                    {
                                        decimal decredit;
                                        // Credit amounts that are not decimals trigger the prompt
                                        // and are kept as typed when the user goes on.
                                        if (!decimal.TryParse(rowItem["SetCreditAmount"].ToString(), out decredit))
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This SetCreditAmount ( " + rowItem["SetCreditAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    string strPayAmount = rowItem["SetCreditAmount"].ToString();
                                                    SC.AppliedAmount = strPayAmount;

                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    string strPayAmount = rowItem["SetCreditAmount"].ToString();
                                                    SC.AppliedAmount = strPayAmount;
                                                }
                                            }
                                            else
                                            {
                                                string strPayAmount = rowItem["SetCreditAmount"].ToString();
                                                SC.AppliedAmount = strPayAmount;
                                            }
                                        }
                                        else
                                        {
                                            // Parsed credit amounts are made positive like
                                            // TotalAmount, so "-40" is stored as "000040.00".
                                            SC.AppliedAmount = String.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(rowItem["SetCreditAmount"].ToString())));
                                        }
                                    }
                                    //SetCreditOverride
                                    if (dt.Columns.Contains("SetCreditOverride") && rowItem["SetCreditOverride"].ToString() != "<None>")
                                    {
                                        // SetCreditOverride uses the IsAutoApply rules. An integer
                                        // above zero means true and any other integer means false,
                                        // true or false text is stored in lower case, and anything
                                        // else triggers the prompt. Only "<None>" skips the field.
                                        int intErrNumeric = 0;
                                        if (Int32.TryParse(rowItem["SetCreditOverride"].ToString(), out intErrNumeric))
                                        {
                                            // For example "1" gives "true" and "0" gives "false".
                                            SC.Override = Convert.ToInt32(rowItem["SetCreditOverride"].ToString()) > 0 ? "true" : "false";
                                        }
                                        else
                                        {
                                            string strType = string.Empty;
                                            if (rowItem["SetCreditOverride"].ToString().ToLower() == "true")
                                            { SC.Override = rowItem["SetCreditOverride"].ToString().ToLower(); }
                                            else if (rowItem["SetCreditOverride"].ToString().ToLower() == "false")
                                            { SC.Override = rowItem["SetCreditOverride"].ToString().ToLower(); }
                                            else
                                            {
                                                strType = "invalid";
                                            }
                                            if (strType != string.Empty)
                                            {
                                                if (!isIgnoreAll)
                                                {
                                                    // The prompt quotes the override text that was
                                                    // rejected.
                                                    result1 = CommonUtilities.ShowMessage("This SetCreditOverride (" + rowItem["SetCreditOverride"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                    if (Convert.ToString(result1) == "Cancel")
                                                    {
                                                        continue;
                                                    }
                                                    else if (Convert.ToString(result1) == "No")
                                                    {
                                                        return null;
                                                    }
                                                    else if (Convert.ToString(result1) == "Ignore")
                                                    {
                                                        SC.Override = rowItem["SetCreditOverride"].ToString();
                                                    }
                                                    if (Convert.ToString(result1) == "Abort")
                                                    {
                                                        isIgnoreAll = true;
                                                        SC.Override = rowItem["SetCreditOverride"].ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    SC.Override = rowItem["SetCreditOverride"].ToString();
                                                }
                                            }
                                        }
                                    }
                                    // DiscountClassRefFullName
                                    if (dt.Columns.Contains("DiscountClassRefFullName") && rowItem["DiscountClassRefFullName"].ToString() != string.Empty)
                                    {
                                        // Discount class names are limited to 159 characters, and
                                        // Ignore rebuilds the reference from the first 159.
                                        if (rowItem["DiscountClassRefFullName"].ToString().Length > 159)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This DiscountClassRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    ApTA.DiscountClassRef = new DiscountClassRef(rowItem["DiscountClassRefFullName"].ToString());
                                                    if (ApTA.DiscountClassRef.FullName == null)
                                                    { ApTA.DiscountClassRef.FullName = null; }
                                                    else
                                                    {
                                                        // Only the Ignore answer truncates; Abort keeps the
                                                        // full class name.
                                                        ApTA.DiscountClassRef = new DiscountClassRef(rowItem["DiscountClassRefFullName"].ToString().Substring(0, 159));
                                                    }
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    ApTA.DiscountClassRef = new DiscountClassRef(rowItem["DiscountClassRefFullName"].ToString());
                                                    if (ApTA.DiscountClassRef.FullName == null)
                                                    { ApTA.DiscountClassRef.FullName = null; }
                                                }
                                            }
                                            else
                                            {
                                                ApTA.DiscountClassRef = new DiscountClassRef(rowItem["DiscountClassRefFullName"].ToString());
                                                if (ApTA.DiscountClassRef.FullName == null)
                                                { ApTA.DiscountClassRef.FullName = null; }
                                            }
                                        }
                                        else
                                        {
                                            ApTA.DiscountClassRef = new DiscountClassRef(rowItem["DiscountClassRefFullName"].ToString());
                                            if (ApTA.DiscountClassRef.FullName == null)
                                            { ApTA.DiscountClassRef.FullName = null; }
                                        }
                                    }
                                    // The applied line is kept only if it names a transaction or
                                    // carries an amount or a discount reference. A row whose only
                                    // content is credit-memo data therefore adds no applied line,
                                    // and its SetCredit is dropped with it.
                                    if (ApTA.TxnID != null || ApTA.DiscountAmount != null || ApTA.PaymentAmount != null || ApTA.DiscountAccountRef != null || ApTA.DiscountClassRef != null)
                                    {
                                        // A SetCredit is attached only when its id, amount or
                                        // override is set. A row with PaymentAmount and
                                        // SetCreditAmount keeps both parts, while a row with
                                        // PaymentAmount alone gets an applied line with no credit.
                                        if (SC.CreditTxnID != null || SC.AppliedAmount != null || SC.Override != null)
                                        {
                                            ApTA.SetCredit.Add(SC);
                                        }

                                        // The applied line joins the new entry's list as its first
                                        // line. Later rows with the same RefNumber append to this
                                        // list.
                                        ReceivePayment.AppliedToTxnAdd.Add(ApTA);
                                    }

                                    // The new entry joins the collection only after all its checks
                                    // have passed, which is why an earlier continue leaves no
                                    // trace of the row.
                                    RecievePaymentCollection.Add(ReceivePayment);
                                }
                                else
                                {
                                    // Follow-up row for a RefNumber already collected. The header
                                    // cells in this row are not read. Only the applied-transaction
                                    // and credit columns are, and the resulting line is added to
                                    // the existing entry.
                                    AppliedToTxnAdd ApTA = new AppliedToTxnAdd();
                                    //AppliedToId
                                    if (dt.Columns.Contains("AppliedToId") && rowItem["AppliedToId"].ToString() != string.Empty)
                                    {
                                        // Same 31-character check on the transaction id as for the
                                        // first row of the group.
                                        if (rowItem["AppliedToId"].ToString().Length > 31)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This AppliedToId ( " + rowItem["AppliedToId"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    // Here continue drops only this row's applied line.
                                                    // The existing entry stays in the collection
                                                    // unchanged.
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    // No still discards the whole collection, including
                                                    // entries completed by earlier rows.
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    string strAppliedToId = rowItem["AppliedToId"].ToString();
                                                    ApTA.TxnID = strAppliedToId;
                                                }
                                                else if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    string strAppliedToId = rowItem["AppliedToId"].ToString();
                                                    ApTA.TxnID = strAppliedToId;
                                                }
                                            }
                                            else
                                            {
                                                string strAppliedToId = rowItem["AppliedToId"].ToString();
                                                ApTA.TxnID = strAppliedToId;
                                            }
                                        }
                                        else
                                        {
                                            string strAppliedToId = rowItem["AppliedToId"].ToString();
                                            ApTA.TxnID = strAppliedToId;
                                        }
                                    }
                                    //ApplyToInvoiceRef
                                    if (dt.Columns.Contains("ApplyToInvoiceRef") && rowItem["ApplyToInvoiceRef"].ToString() != string.Empty)
                                    {
                                        System.Collections.Hashtable refTxnIDPairSaV = new System.Collections.Hashtable();

                                        // Same invoice lookup as for the first row. A match again
                                        // replaces any AppliedToId from this row.
                                        refTxnIDPairSaV = CommonUtilities.GetInstance().CheckAndGetRefNoExistInQucikBookForApplyToInvoiceRef("Invoice", rowItem["ApplyToInvoiceRef"].ToString(), CommonUtilities.GetInstance().CompanyFile);
                                        if (refTxnIDPairSaV.Count == 0)
                                        {
                                            result1 = CommonUtilities.ShowMessagePopup(MessageCodes.GetValue("Zed Axis MSG0144") + " \"" + rowItem["ApplyToInvoiceRef"].ToString() + "\".", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result1) == "Ignore")
                                            {
                                                // ReceivePayment here is the entry found earlier, so
                                                // Ignore marks that shared entry with "Skip". The
                                                // mark applies to the whole entry, including lines
                                                // from earlier rows.
                                                ReceivePayment.ApplyToInvoiceRef = "Skip";
                                            }
                                            if (Convert.ToString(result1) == "Cancel")
                                            {
                                                return null;
                                            }
                                        }
                                        else
                                        {
                                            foreach (DictionaryEntry ele in refTxnIDPairSaV)
                                            {
                                                // The last match enumerated wins, as in the
                                                // first-row branch.
                                                ApTA.TxnID = ele.Value.ToString();
                                            }
                                        }
                                    }
                                    //DiscountAccountRefFullName
                                    if (dt.Columns.Contains("DiscountAccountRefFullName") && rowItem["DiscountAccountRefFullName"].ToString() != string.Empty)
                                    {
                                        // Discount account for this follow-up line, with the
                                        // 159-character limit.
                                        if (rowItem["DiscountAccountRefFullName"].ToString().Length > 159)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This DiscountAccountRef (" + rowItem["DiscountAccountRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    ApTA.DiscountAccountRef = new DiscountAccountRef(string.Empty, rowItem["DiscountAccountRefFullName"].ToString());
                                                    if (ApTA.DiscountAccountRef.FullName == null)
                                                    { ApTA.DiscountAccountRef.FullName = null; }
                                                    else
                                                    {
                                                        ApTA.DiscountAccountRef = new DiscountAccountRef(string.Empty, rowItem["DiscountAccountRefFullName"].ToString().Substring(0, 159));
                                                    }
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    ApTA.DiscountAccountRef = new DiscountAccountRef(string.Empty, rowItem["DiscountAccountRefFullName"].ToString());
                                                    if (ApTA.DiscountAccountRef.FullName == null)
                                                    { ApTA.DiscountAccountRef.FullName = null; }
                                                }
                                            }
                                            else
                                            {
                                                ApTA.DiscountAccountRef = new DiscountAccountRef(string.Empty, rowItem["DiscountAccountRefFullName"].ToString());
                                                if (ApTA.DiscountAccountRef.FullName == null)
                                                { ApTA.DiscountAccountRef.FullName = null; }
                                            }
                                        }
                                        else
                                        {
                                            ApTA.DiscountAccountRef = new DiscountAccountRef(string.Empty, rowItem["DiscountAccountRefFullName"].ToString());
                                            if (ApTA.DiscountAccountRef.FullName == null)
                                            { ApTA.DiscountAccountRef.FullName = null; }
                                        }
                                    }
                                    //PaymentAmount
                                    if (dt.Columns.Contains("PaymentAmount") && rowItem["PaymentAmount"].ToString() != string.Empty)
                                    {
                                        decimal dePayAmount;
                                        // Follow-up payment amount, with the same decimal check
                                        // and signed six-digit formatting as the first row.
                                        if (!decimal.TryParse(rowItem["PaymentAmount"].ToString(), out dePayAmount))
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This PaymentAmount ( " + rowItem["PaymentAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    string strPayAmount = rowItem["PaymentAmount"].ToString();
                                                    ApTA.PaymentAmount = strPayAmount;
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    string strPayAmount = rowItem["PaymentAmount"].ToString();
                                                    ApTA.PaymentAmount = strPayAmount;
                                                }
                                            }
                                            else
                                            {
                                                string strPayAmount = rowItem["PaymentAmount"].ToString();
                                                ApTA.PaymentAmount = strPayAmount;
                                            }
                                        }
                                        else
                                        {
                                            // For example, "1200" becomes "001200.00".
                                            ApTA.PaymentAmount = String.Format("{0:000000.00}", Convert.ToDouble(rowItem["PaymentAmount"].ToString()));

                                        }
                                    }
                                    //DiscountAmount
                                    if (dt.Columns.Contains("DiscountAmount") && rowItem["DiscountAmount"].ToString() != string.Empty)
                                    {
                                        decimal deDiscAmount;
                                        // Follow-up discount amount, checked and formatted the
                                        // same way.
                                        if (!decimal.TryParse(rowItem["DiscountAmount"].ToString(), out deDiscAmount))
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This DiscountAmount ( " + rowItem["DiscountAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    string strDisctAmount = rowItem["DiscountAmount"].ToString();
                                                    ApTA.DiscountAmount = strDisctAmount;
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    string strDisctAmount = rowItem["DiscountAmount"].ToString();
                                                    ApTA.DiscountAmount = strDisctAmount;
                                                }
                                            }
                                            else
                                            {
                                                string strDisctAmount = rowItem["DiscountAmount"].ToString();
                                                ApTA.DiscountAmount = strDisctAmount;
                                            }
                                        }
                                        else
                                        {
                                            ApTA.DiscountAmount = String.Format("{0:000000.00}", Convert.ToDouble(rowItem["DiscountAmount"].ToString()));

                                        }
                                    }
                                    // Credit details for the follow-up line, attached under the
                                    // same conditions as for the first row.
                                    SetCredit SC = new SetCredit();
                                    //SetCreditMemoRef  
                                    if (dt.Columns.Contains("SetCreditMemoRef") && rowItem["SetCreditMemoRef"].ToString() != string.Empty)
                                    {
                                        System.Collections.Hashtable refTxnIDPairSaV = new System.Collections.Hashtable();

                                        // Reads this row's CustomerRefFullName cell for the
                                        // credit-memo lookup, even though follow-up rows take no
                                        // other header fields.
                                        refTxnIDPairSaV = CommonUtilities.GetInstance().CheckAndGetRefNoExistInQucikBookForSetCreditMemoRef("CreditMemo", rowItem["SetCreditMemoRef"].ToString(), rowItem["CustomerRefFullName"].ToString(), CommonUtilities.GetInstance().CompanyFile);
                                        if (refTxnIDPairSaV.Count == 0)
                                        {
                                            MessageBox.Show(MessageCodes.GetValue("Zed Axis MSG125"), "Zed Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            // A missing credit memo on a follow-up row also
                                            // abandons the whole import.
                                            return null;
                                        }
                                        else
                                        {
                                            foreach (DictionaryEntry ele in refTxnIDPairSaV)
                                            {
                                                SC.CreditTxnID = ele.Value.ToString();
                                            }
                                        }
                                    }

                                    //AppliedAmount
                                    if (dt.Columns.Contains("SetCreditAmount") && rowItem["SetCreditAmount"].ToString() != string.Empty)
                                    {
                                        decimal decredit;
                                        // Follow-up credit amount, made positive when it parses.
                                        if (!decimal.TryParse(rowItem["SetCreditAmount"].ToString(), out decredit))
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This SetCreditAmount ( " + rowItem["SetCreditAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    string strPayAmount = rowItem["SetCreditAmount"].ToString();
                                                    SC.AppliedAmount = strPayAmount;

                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    string strPayAmount = rowItem["SetCreditAmount"].ToString();
                                                    SC.AppliedAmount = strPayAmount;
                                                }
                                            }
                                            else
                                            {
                                                string strPayAmount = rowItem["SetCreditAmount"].ToString();
                                                SC.AppliedAmount = strPayAmount;
                                            }
                                        }
                                        else
                                        {
                                            // For example, "-15.5" is stored as "000015.50".
                                            SC.AppliedAmount = String.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(rowItem["SetCreditAmount"].ToString())));
                                        }
                                    }
                                    //SetCreditOverride
                                    if (dt.Columns.Contains("SetCreditOverride") && rowItem["SetCreditOverride"].ToString() != "<None>")
                                    {
                                        int intErrNumeric = 0;
                                        // Override flag for the follow-up credit, using the same
                                        // integer and true/false rules.
                                        if (Int32.TryParse(rowItem["SetCreditOverride"].ToString(), out intErrNumeric))
                                        {
                                            SC.Override = Convert.ToInt32(rowItem["SetCreditOverride"].ToString()) > 0 ? "true" : "false";
                                        }
                                        else
                                        {
                                            string strType = string.Empty;
                                            if (rowItem["SetCreditOverride"].ToString().ToLower() == "true")
                                            { SC.Override = rowItem["SetCreditOverride"].ToString().ToLower(); }
                                            else if (rowItem["SetCreditOverride"].ToString().ToLower() == "false")
                                            { SC.Override = rowItem["SetCreditOverride"].ToString().ToLower(); }
                                            else
                                            {
                                                strType = "invalid";
                                            }
                                            if (strType != string.Empty)
                                            {
                                                if (!isIgnoreAll)
                                                {
                                                    result1 = CommonUtilities.ShowMessage("This SetCreditOverride (" + rowItem["SetCreditOverride"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                    if (Convert.ToString(result1) == "Cancel")
                                                    {
                                                        continue;
                                                    }
                                                    else if (Convert.ToString(result1) == "No")
                                                    {
                                                        return null;
                                                    }
                                                    else if (Convert.ToString(result1) == "Ignore")
                                                    {
                                                        SC.Override = rowItem["SetCreditOverride"].ToString();
                                                    }
                                                    if (Convert.ToString(result1) == "Abort")
                                                    {
                                                        isIgnoreAll = true;
                                                        SC.Override = rowItem["SetCreditOverride"].ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    SC.Override = rowItem["SetCreditOverride"].ToString();
                                                }
                                            }
                                        }
                                    }
                                    // DiscountClassRefFullName
                                    if (dt.Columns.Contains("DiscountClassRefFullName") && rowItem["DiscountClassRefFullName"].ToString() != string.Empty)
                                    {
                                        // Follow-up discount class, with the 159-character limit
                                        // and truncation on Ignore.
                                        if (rowItem["DiscountClassRefFullName"].ToString().Length > 159)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This DiscountClassRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    ApTA.DiscountClassRef = new DiscountClassRef(rowItem["DiscountClassRefFullName"].ToString());
                                                    if (ApTA.DiscountClassRef.FullName == null)
                                                    { ApTA.DiscountClassRef.FullName = null; }
                                                    else
                                                    {
                                                        ApTA.DiscountClassRef = new DiscountClassRef(rowItem["DiscountClassRefFullName"].ToString().Substring(0, 159));
                                                    }
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    ApTA.DiscountClassRef = new DiscountClassRef(rowItem["DiscountClassRefFullName"].ToString());
                                                    if (ApTA.DiscountClassRef.FullName == null)
                                                    { ApTA.DiscountClassRef.FullName = null; }
                                                }
                                            }
                                            else
                                            {
                                                ApTA.DiscountClassRef = new DiscountClassRef(rowItem["DiscountClassRefFullName"].ToString());
                                                if (ApTA.DiscountClassRef.FullName == null)
                                                { ApTA.DiscountClassRef.FullName = null; }
                                            }
                                        }
                                        else
                                        {
                                            ApTA.DiscountClassRef = new DiscountClassRef(rowItem["DiscountClassRefFullName"].ToString());
                                            if (ApTA.DiscountClassRef.FullName == null)
                                            { ApTA.DiscountClassRef.FullName = null; }
                                        }
                                    }
                                    // Same keep-or-drop rule as for the first row. An applied line
                                    // with nothing set adds nothing to the existing entry.
                                    if (ApTA.TxnID != null || ApTA.DiscountAmount != null || ApTA.PaymentAmount != null || ApTA.DiscountAccountRef != null || ApTA.DiscountClassRef != null)
                                    {
                                        if (SC.CreditTxnID != null || SC.AppliedAmount != null || SC.Override != null)
                                        {
                                            ApTA.SetCredit.Add(SC);
                                        }

                                        // Appends to the existing entry's list, so an entry ends
                                        // with one applied line per contributing row, in table
                                        // order.
                                        ReceivePayment.AppliedToTxnAdd.Add(ApTA);
                                    }
                                }


                            }
                            else
                            {
                                // Without a RefNumber column, each row becomes a complete entry of
                                // its own with at most one applied line, and rows are never
                                // merged.
                                ReceivePaymentQBEntry ReceivePayment = new ReceivePaymentQBEntry();
                                DateTime refDate = new DateTime();
                                string dateString = string.Empty;
                                //Customer
                                if (dt.Columns.Contains("CustomerRefFullName") && rowItem["CustomerRefFullName"].ToString() != string.Empty)
                                {
                                    // Same 209-character customer limit as in the grouped path.
                                    if (rowItem["CustomerRefFullName"].ToString().Length > 209)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            result1 = CommonUtilities.ShowMessage("This Customer fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result1) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result1) == "Ignore")
                                            {
                                                ReceivePayment.CustomerRef = new CustomerRef(rowItem["CustomerRefFullName"].ToString());
                                                if (ReceivePayment.CustomerRef.FullName == null)
                                                { ReceivePayment.CustomerRef.FullName = null; }
                                                else
                                                {
                                                    // As before, Ignore keeps characters 0 to 208 of the
                                                    // customer name.
                                                    ReceivePayment.CustomerRef = new CustomerRef(rowItem["CustomerRefFullName"].ToString().Substring(0, 209));
                                                }
                                            }
                                            if (Convert.ToString(result1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                ReceivePayment.CustomerRef = new CustomerRef(rowItem["CustomerRefFullName"].ToString());
                                                if (ReceivePayment.CustomerRef.FullName == null)
                                                { ReceivePayment.CustomerRef.FullName = null; }
                                            }

                                        }
                                        else
                                        {
                                            ReceivePayment.CustomerRef = new CustomerRef(rowItem["CustomerRefFullName"].ToString());
                                            if (ReceivePayment.CustomerRef.FullName == null)
                                            { ReceivePayment.CustomerRef.FullName = null; }
                                        }
                                    }
                                    else
                                    {
                                        // A customer name within the limit is stored unchanged.
                                        ReceivePayment.CustomerRef = new CustomerRef(rowItem["CustomerRefFullName"].ToString());
                                        if (ReceivePayment.CustomerRef.FullName == null)
                                        { ReceivePayment.CustomerRef.FullName = null; }
                                    }
                                }
                                //TxnDate
                                if (dt.Columns.Contains("TxnDate"))
                                {
                                    if (rowItem["TxnDate"].ToString() != "<None>" && rowItem["TxnDate"].ToString() != String.Empty)
                                    {
                                        dateString = rowItem["TxnDate"].ToString();

                                        DateTime orderDate1;
                                        // Dates are handled as in the grouped path: the current
                                        // culture first, then dd/MM/yyyy, then the prompt.
                                        if (!DateTime.TryParse(dateString, out  orderDate1))
                                        {
                                            DateTime txnDate = new DateTime();
                                            bool isvalDate = false;
                                            try
                                            {
                                                txnDate = System.DateTime.ParseExact(dateString, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                                isvalDate = true;
                                            }
                                            catch
                                            {
                                                isvalDate = false;

                                            }
                                            if (!isvalDate)
                                            {
                                                if (!isIgnoreAll)
                                                {
                                                    result1 = CommonUtilities.ShowMessage("This TxnDate (" + dateString + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                    if (Convert.ToString(result1) == "Cancel")
                                                    {
                                                        continue;
                                                    }
                                                    else if (Convert.ToString(result1) == "No")
                                                    {
                                                        return null;
                                                    }
                                                    else if (Convert.ToString(result1) == "Ignore")
                                                    {
                                                        // Raw text is kept when the user chooses Ignore.
                                                        ReceivePayment.TxnDate = dateString;
                                                    }
                                                    if (Convert.ToString(result1) == "Abort")
                                                    {
                                                        isIgnoreAll = true;
                                                        ReceivePayment.TxnDate = dateString;
                                                    }
                                                }
                                                else
                                                {
                                                    ReceivePayment.TxnDate = dateString;
                                                }
                                            }
                                            else
                                            {
                                                refDate = txnDate;
                                                // A day-first date is stored as yyyy-MM-dd, as in
                                                // the grouped path.
                                                ReceivePayment.TxnDate = txnDate.ToString("yyyy-MM-dd");
                                            }
                                        }
                                        else
                                        {
                                            refDate = Convert.ToDateTime(dateString);
                                            ReceivePayment.TxnDate = DateTime.Parse(dateString).ToString("yyyy-MM-dd");
                                        }
                                    }
                                }
                                //RefNumber
                                if (dt.Columns.Contains("RefNumber"))
                                {
                                    if (dateString != string.Empty) { ReceivePayment.ReceivePaymentDate = refDate; }
                                    if (rowItem["RefNumber"].ToString() != string.Empty)
                                    {
                                        if (rowItem["RefNumber"].ToString().Length > 20)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This Ref Number (" + rowItem["RefNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    ReceivePayment.RefNumber = rowItem["RefNumber"].ToString().Substring(0, 20);
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    ReceivePayment.RefNumber = rowItem["RefNumber"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                ReceivePayment.RefNumber = rowItem["RefNumber"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            ReceivePayment.RefNumber = rowItem["RefNumber"].ToString();
                                        }
                                    }
                                }
                                //ARAccountRef
                                if (dt.Columns.Contains("ARAccountRefFullName") && rowItem["ARAccountRefFullName"].ToString() != string.Empty)
                                {
                                    // Accounts receivable name, limited to 159 characters.
                                    if (rowItem["ARAccountRefFullName"].ToString().Length > 159)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            result1 = CommonUtilities.ShowMessage("This ARAccountRef full name (" + rowItem["ARAccountRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result1) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result1) == "Ignore")
                                            {
                                                ReceivePayment.ARAccountRef = new ARAccountRef(rowItem["ARAccountRefFullName"].ToString());
                                                if (ReceivePayment.ARAccountRef.FullName == null)
                                                { ReceivePayment.ARAccountRef.FullName = null; }
                                                else
                                                {
                                                    ReceivePayment.ARAccountRef = new ARAccountRef(rowItem["ARAccountRefFullName"].ToString().Substring(0, 159));
                                                }
                                            }
                                            if (Convert.ToString(result1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                ReceivePayment.ARAccountRef = new ARAccountRef(rowItem["ARAccountRefFullName"].ToString());
                                                if (ReceivePayment.ARAccountRef.FullName == null)
                                                { ReceivePayment.ARAccountRef.FullName = null; }
                                            }
                                        }
                                        else
                                        {
                                            ReceivePayment.ARAccountRef = new ARAccountRef(rowItem["ARAccountRefFullName"].ToString());
                                            if (ReceivePayment.ARAccountRef.FullName == null)
                                            { ReceivePayment.ARAccountRef.FullName = null; }
                                        }
                                    }
                                    else
                                    {
                                        ReceivePayment.ARAccountRef = new ARAccountRef(rowItem["ARAccountRefFullName"].ToString());
                                        if (ReceivePayment.ARAccountRef.FullName == null)
                                        { ReceivePayment.ARAccountRef.FullName = null; }
                                    }
                                }
                                //TotalAmount
                                if (dt.Columns.Contains("TotalAmount") && rowItem["TotalAmount"].ToString() != string.Empty)
                                {
                                    decimal dem;
                                    // TotalAmount for a standalone entry, checked and formatted as
                                    // above.
                                    if (!decimal.TryParse(rowItem["TotalAmount"].ToString(), out dem))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            result1 = CommonUtilities.ShowMessage("This TotalAmount ( " + rowItem["TotalAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result1) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result1) == "Ignore")
                                            {
                                                string dblNOTValid = rowItem["TotalAmount"].ToString();
                                                ReceivePayment.TotalAmount = dblNOTValid;
                                            }
                                            if (Convert.ToString(result1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                string dblNOTValid = rowItem["TotalAmount"].ToString();
                                                ReceivePayment.TotalAmount = dblNOTValid;
                                            }
                                        }
                                        else
                                        {
                                            string dblNOTValid = rowItem["TotalAmount"].ToString();
                                            ReceivePayment.TotalAmount = dblNOTValid;
                                        }
                                    }
                                    else
                                    {
                                        // Made positive and padded to six digits, so "99.9"
                                        // becomes "000099.90".
                                        ReceivePayment.TotalAmount = String.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(rowItem["TotalAmount"].ToString())));
                                    }
                                }
                                #region multicurrency
                                //ExchangeRate
                                if (dt.Columns.Contains("ExchangeRate") && rowItem["ExchangeRate"].ToString() != string.Empty)
                                {
                                    decimal dem;
                                    // Exchange rate for a standalone entry. Unparsable text is
                                    // stored straight from the cell when kept.
                                    if (!decimal.TryParse(rowItem["ExchangeRate"].ToString(), out dem))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            result1 = CommonUtilities.ShowMessage("This ExchangeRate ( " + rowItem["ExchangeRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result1) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result1) == "Ignore")
                                            {
                                                ReceivePayment.ExchangeRate = rowItem["ExchangeRate"].ToString();
                                            }
                                            if (Convert.ToString(result1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                ReceivePayment.ExchangeRate = rowItem["ExchangeRate"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            ReceivePayment.ExchangeRate = rowItem["ExchangeRate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Rounded to six decimals, as in the grouped path.
                                        ReceivePayment.ExchangeRate = Math.Round(Convert.ToDecimal(rowItem["ExchangeRate"].ToString()), 6).ToString();
                                    }
                                }

                                #endregion

                                //PaymentMethodRef
                                if (dt.Columns.Contains("PaymentMethodRefFullName") && rowItem["PaymentMethodRefFullName"].ToString() != string.Empty)
                                {
                                    // Payment method name, limited to 31 characters, with
                                    // truncation on Ignore.
                                    if (rowItem["PaymentMethodRefFullName"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            result1 = CommonUtilities.ShowMessage("This PaymentMethodRefFullNumber (" + rowItem["PaymentMethodRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result1) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result1) == "Ignore")
                                            {
                                                ReceivePayment.PaymentMethodRef = new PaymentMethodRef(rowItem["PaymentMethodRefFullName"].ToString());
                                                if (ReceivePayment.PaymentMethodRef.FullName == null)
                                                { ReceivePayment.PaymentMethodRef.FullName = null; }
                                                else
                                                {
                                                    ReceivePayment.PaymentMethodRef = new PaymentMethodRef(rowItem["PaymentMethodRefFullName"].ToString().Substring(0, 31));
                                                }
                                            }
                                            if (Convert.ToString(result1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                ReceivePayment.PaymentMethodRef = new PaymentMethodRef(rowItem["PaymentMethodRefFullName"].ToString());
                                                if (ReceivePayment.PaymentMethodRef.FullName == null)
                                                { ReceivePayment.PaymentMethodRef.FullName = null; }
                                            }
                                        }
                                        else
                                        {
                                            ReceivePayment.PaymentMethodRef = new PaymentMethodRef(rowItem["PaymentMethodRefFullName"].ToString());
                                            if (ReceivePayment.PaymentMethodRef.FullName == null)
                                            { ReceivePayment.PaymentMethodRef.FullName = null; }
                                        }
                                    }
                                    else
                                    {
                                        ReceivePayment.PaymentMethodRef = new PaymentMethodRef(rowItem["PaymentMethodRefFullName"].ToString());
                                        if (ReceivePayment.PaymentMethodRef.FullName == null)
                                        { ReceivePayment.PaymentMethodRef.FullName = null; }
                                    }

                                }
                                // DepositToAccountRefFullName                    
                                if (dt.Columns.Contains("DepositToAccountRefFullName") && rowItem["DepositToAccountRefFullName"].ToString() != string.Empty)
                                {
                                    // Deposit account name, limited to 159 characters.
                                    if (rowItem["DepositToAccountRefFullName"].ToString().Length > 159)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            result1 = CommonUtilities.ShowMessage("This DepositToAccountRef FullName (" + rowItem["DepositToAccountRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result1) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result1) == "Ignore")
                                            {
                                                ReceivePayment.DepositToAccountRef = new DepositToAccountRef(rowItem["DepositToAccountRefFullName"].ToString());
                                                if (ReceivePayment.DepositToAccountRef.FullName == null)
                                                { ReceivePayment.DepositToAccountRef.FullName = null; }
                                                else
                                                {
                                                    ReceivePayment.DepositToAccountRef = new DepositToAccountRef(rowItem["DepositToAccountRefFullName"].ToString().Substring(0, 159));
                                                }
                                            }
                                            if (Convert.ToString(result1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                ReceivePayment.DepositToAccountRef = new DepositToAccountRef(rowItem["DepositToAccountRefFullName"].ToString());
                                                if (ReceivePayment.DepositToAccountRef.FullName == null)
                                                { ReceivePayment.DepositToAccountRef.FullName = null; }
                                            }
                                        }
                                        else
                                        {
                                            ReceivePayment.DepositToAccountRef = new DepositToAccountRef(rowItem["DepositToAccountRefFullName"].ToString());
                                            if (ReceivePayment.DepositToAccountRef.FullName == null)
                                            { ReceivePayment.DepositToAccountRef.FullName = null; }
                                        }
                                    }
                                    else
                                    {
                                        ReceivePayment.DepositToAccountRef = new DepositToAccountRef(rowItem["DepositToAccountRefFullName"].ToString());
                                        if (ReceivePayment.DepositToAccountRef.FullName == null)
                                        { ReceivePayment.DepositToAccountRef.FullName = null; }
                                    }
                                }
                                //Memo                     
                                if (dt.Columns.Contains("Memo") && rowItem["Memo"].ToString() != string.Empty)
                                {
                                    // Memo, limited to 4095 characters.
                                    if (rowItem["Memo"].ToString().Length > 4095)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            result1 = CommonUtilities.ShowMessage("This Memo ( " + rowItem["Memo"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result1) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result1) == "Ignore")
                                            {
                                                string strMemo = rowItem["Memo"].ToString().Substring(0, 4095);
                                                ReceivePayment.Memo = strMemo;
                                            }
                                            if (Convert.ToString(result1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                string strMemo = rowItem["Memo"].ToString();
                                                ReceivePayment.Memo = strMemo;
                                            }
                                        }
                                        else
                                        {
                                            string strMemo = rowItem["Memo"].ToString();
                                            ReceivePayment.Memo = strMemo;
                                        }

                                    }
                                    else
                                    {
                                        string strMemo = rowItem["Memo"].ToString();
                                        ReceivePayment.Memo = strMemo;
                                    }
                                }
                                // IsAutoApply for a standalone entry. An empty cell again reaches
                                // the invalid-value prompt.
                                if (dt.Columns.Contains("IsAutoApply") && rowItem["IsAutoApply"].ToString() != "<None>")
                                {
                                    int intErrNumeric = 0;
                                    if (Int32.TryParse(rowItem["IsAutoApply"].ToString(), out intErrNumeric))
                                    {
                                        // Any positive integer gives "true", and zero or a
                                        // negative integer gives "false".
                                        ReceivePayment.IsAutoApply = Convert.ToInt32(rowItem["IsAutoApply"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string strType = string.Empty;
                                        if (rowItem["IsAutoApply"].ToString().ToLower() == "true")
                                        { ReceivePayment.IsAutoApply = rowItem["IsAutoApply"].ToString().ToLower(); }
                                        else if (rowItem["IsAutoApply"].ToString().ToLower() == "false")
                                        { ReceivePayment.IsAutoApply = rowItem["IsAutoApply"].ToString().ToLower(); }
                                        else
                                        {
                                            strType = "invalid";
                                        }
                                        if (strType != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This IsAutoApply(" + rowItem["IsAutoApply"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    ReceivePayment.IsAutoApply = rowItem["IsAutoApply"].ToString();
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    ReceivePayment.IsAutoApply = rowItem["IsAutoApply"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                ReceivePayment.IsAutoApply = rowItem["IsAutoApply"].ToString();
                                            }
                                        }
                                    }
                                }
                                // The row's single applied line.
                                AppliedToTxnAdd ApTA = new AppliedToTxnAdd();
                                //AppliedToId
                                if (dt.Columns.Contains("AppliedToId") && rowItem["AppliedToId"].ToString() != string.Empty)
                                {
                                    // Transaction id, limited to 31 characters, kept whole on
                                    // Ignore or Abort.
                                    if (rowItem["AppliedToId"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            result1 = CommonUtilities.ShowMessage("This AppliedToId ( " + rowItem["AppliedToId"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result1) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result1) == "Ignore")
                                            {
                                                string strAppliedToId = rowItem["AppliedToId"].ToString();
                                                ApTA.TxnID = strAppliedToId;
                                            }
                                            else if (Convert.ToString(result1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                string strAppliedToId = rowItem["AppliedToId"].ToString();
                                                ApTA.TxnID = strAppliedToId;
                                            }
                                        }
                                        else
                                        {
                                            string strAppliedToId = rowItem["AppliedToId"].ToString();
                                            ApTA.TxnID = strAppliedToId;
                                        }
                                    }
                                    else
                                    {
                                        string strAppliedToId = rowItem["AppliedToId"].ToString();
                                        ApTA.TxnID = strAppliedToId;
                                    }
                                }
                                //ApplyToInvoiceRef
                                if (dt.Columns.Contains("ApplyToInvoiceRef") && rowItem["ApplyToInvoiceRef"].ToString() != string.Empty)
                                {
                                    System.Collections.Hashtable refTxnIDPairSaV = new System.Collections.Hashtable();

                                    // Invoice lookup for the standalone entry. A match replaces
                                    // any AppliedToId.
                                    refTxnIDPairSaV = CommonUtilities.GetInstance().CheckAndGetRefNoExistInQucikBookForApplyToInvoiceRef("Invoice", rowItem["ApplyToInvoiceRef"].ToString(), CommonUtilities.GetInstance().CompanyFile);
                                    if (refTxnIDPairSaV.Count == 0)
                                    {
                                        result1 = CommonUtilities.ShowMessagePopup(MessageCodes.GetValue("Zed Axis MSG0144") + " \"" + rowItem["ApplyToInvoiceRef"].ToString() + "\".", MessageBoxIcon.Warning);
                                        // In this path the entry is marked "Skip" whatever the
                                        // answer to the popup, before Cancel is checked. Cancel
                                        // then abandons the import.
                                        ReceivePayment.ApplyToInvoiceRef = "Skip";
                                        if (Convert.ToString(result1) == "Cancel")
                                        {
                                            return null;
                                        }
                                    }
                                    else
                                    {
                                        foreach (DictionaryEntry ele in refTxnIDPairSaV)
                                        {
                                            // The last invoice id enumerated wins.
                                            ApTA.TxnID = ele.Value.ToString();
                                        }
                                    }
                                }
                                //DiscountAccountRefFullName
                                if (dt.Columns.Contains("DiscountAccountRefFullName") && rowItem["DiscountAccountRefFullName"].ToString() != string.Empty)
                                {
                                    // Discount account name, limited to 159 characters.
                                    if (rowItem["DiscountAccountRefFullName"].ToString().Length > 159)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            result1 = CommonUtilities.ShowMessage("This DiscountAccountRef (" + rowItem["DiscountAccountRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result1) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result1) == "Ignore")
                                            {
                                                ApTA.DiscountAccountRef = new DiscountAccountRef(string.Empty, rowItem["DiscountAccountRefFullName"].ToString());
                                                if (ApTA.DiscountAccountRef.FullName == null)
                                                { ApTA.DiscountAccountRef.FullName = null; }
                                                else
                                                {
                                                    ApTA.DiscountAccountRef = new DiscountAccountRef(string.Empty, rowItem["DiscountAccountRefFullName"].ToString().Substring(0, 159));
                                                }
                                            }
                                            if (Convert.ToString(result1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                ApTA.DiscountAccountRef = new DiscountAccountRef(string.Empty, rowItem["DiscountAccountRefFullName"].ToString());
                                                if (ApTA.DiscountAccountRef.FullName == null)
                                                { ApTA.DiscountAccountRef.FullName = null; }
                                            }
                                        }
                                        else
                                        {
                                            ApTA.DiscountAccountRef = new DiscountAccountRef(string.Empty, rowItem["DiscountAccountRefFullName"].ToString());
                                            if (ApTA.DiscountAccountRef.FullName == null)
                                            { ApTA.DiscountAccountRef.FullName = null; }
                                        }
                                    }
                                    else
                                    {
                                        ApTA.DiscountAccountRef = new DiscountAccountRef(string.Empty, rowItem["DiscountAccountRefFullName"].ToString());
                                        if (ApTA.DiscountAccountRef.FullName == null)
                                        { ApTA.DiscountAccountRef.FullName = null; }
                                    }
                                }
                                //PaymentAmount
                                if (dt.Columns.Contains("PaymentAmount") && rowItem["PaymentAmount"].ToString() != string.Empty)
                                {
                                    decimal dePayAmount;
                                    // Payment amount for the standalone line, which keeps its sign
                                    // when it parses.
                                    if (!decimal.TryParse(rowItem["PaymentAmount"].ToString(), out dePayAmount))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            result1 = CommonUtilities.ShowMessage("This PaymentAmount ( " + rowItem["PaymentAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result1) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result1) == "Ignore")
                                            {
                                                string strPayAmount = rowItem["PaymentAmount"].ToString();
                                                ApTA.PaymentAmount = strPayAmount;
                                            }
                                            if (Convert.ToString(result1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                string strPayAmount = rowItem["PaymentAmount"].ToString();
                                                ApTA.PaymentAmount = strPayAmount;
                                            }
                                        }
                                        else
                                        {
                                            string strPayAmount = rowItem["PaymentAmount"].ToString();
                                            ApTA.PaymentAmount = strPayAmount;
                                        }
                                    }
                                    else
                                    {
                                        // For example, "-3" becomes "-000003.00".
                                        ApTA.PaymentAmount = String.Format("{0:000000.00}", Convert.ToDouble(rowItem["PaymentAmount"].ToString()));
                                    }
                                }
                                //DiscountAmount
                                if (dt.Columns.Contains("DiscountAmount") && rowItem["DiscountAmount"].ToString() != string.Empty)
                                {
                                    decimal deDiscAmount;
                                    // Discount amount for the standalone line.
                                    if (!decimal.TryParse(rowItem["DiscountAmount"].ToString(), out deDiscAmount))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            result1 = CommonUtilities.ShowMessage("This DiscountAmount ( " + rowItem["DiscountAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(result1) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(result1) == "Ignore")
                                            {
                                                string strDisctAmount = rowItem["DiscountAmount"].ToString();
                                                ApTA.DiscountAmount = strDisctAmount;
                                            }
                                            if (Convert.ToString(result1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                string strDisctAmount = rowItem["DiscountAmount"].ToString();
                                                ApTA.DiscountAmount = strDisctAmount;
                                            }
                                        }
                                        else
                                        {
                                            string strDisctAmount = rowItem["DiscountAmount"].ToString();
                                            ApTA.DiscountAmount = strDisctAmount;
                                        }
                                    }
                                    else
                                    {
                                        // Signed and padded like PaymentAmount.
                                        ApTA.DiscountAmount = String.Format("{0:000000.00}", Convert.ToDouble(rowItem["DiscountAmount"].ToString()));

                                    }
                                }
                                {
                                    // The extra braces only give SC and the attach step their own
                                    // scope. The standalone entry is added to the collection
                                    // inside them.
                                    SetCredit SC = new SetCredit();
                                    //SetCreditMemoRef  
                                    if (dt.Columns.Contains("SetCreditMemoRef") && rowItem["SetCreditMemoRef"].ToString() != string.Empty)
                                    {
                                        System.Collections.Hashtable refTxnIDPairSaV = new System.Collections.Hashtable();

                                        // Credit-memo lookup by reference and by this row's
                                        // customer.
                                        refTxnIDPairSaV = CommonUtilities.GetInstance().CheckAndGetRefNoExistInQucikBookForSetCreditMemoRef("CreditMemo", rowItem["SetCreditMemoRef"].ToString(), rowItem["CustomerRefFullName"].ToString(), CommonUtilities.GetInstance().CompanyFile);
                                        if (refTxnIDPairSaV.Count == 0)
                                        {
                                            MessageBox.Show(MessageCodes.GetValue("Zed Axis MSG125"), "Zed Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            // When no credit memo is found, a warning with only an
                                            // OK button appears, and then the import returns null.
                                            return null;
                                        }
                                        else
                                        {
                                            foreach (DictionaryEntry ele in refTxnIDPairSaV)
                                            {
                                                SC.CreditTxnID = ele.Value.ToString();
                                            }
                                        }
                                    }

                                    //AppliedAmount
                                    if (dt.Columns.Contains("SetCreditAmount") && rowItem["SetCreditAmount"].ToString() != string.Empty)
                                    {
                                        decimal decredit;
                                        // Credit amount for the standalone line.
                                        if (!decimal.TryParse(rowItem["SetCreditAmount"].ToString(), out decredit))
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This SetCreditAmount ( " + rowItem["SetCreditAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    string strPayAmount = rowItem["SetCreditAmount"].ToString();
                                                    SC.AppliedAmount = strPayAmount;

                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    string strPayAmount = rowItem["SetCreditAmount"].ToString();
                                                    SC.AppliedAmount = strPayAmount;
                                                }
                                            }
                                            else
                                            {
                                                string strPayAmount = rowItem["SetCreditAmount"].ToString();
                                                SC.AppliedAmount = strPayAmount;
                                            }
                                        }
                                        else
                                        {
                                            // Made positive and padded, as in the other paths.
                                            SC.AppliedAmount = String.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(rowItem["SetCreditAmount"].ToString())));
                                        }
                                    }
                                    //SetCreditOverride
                                    if (dt.Columns.Contains("SetCreditOverride") && rowItem["SetCreditOverride"].ToString() != "<None>")
                                    {
                                        int intErrNumeric = 0;
                                        // Override flag for the standalone credit.
                                        if (Int32.TryParse(rowItem["SetCreditOverride"].ToString(), out intErrNumeric))
                                        {
                                            SC.Override = Convert.ToInt32(rowItem["SetCreditOverride"].ToString()) > 0 ? "true" : "false";
                                        }
                                        else
                                        {
                                            string strType = string.Empty;
                                            if (rowItem["SetCreditOverride"].ToString().ToLower() == "true")
                                            { SC.Override = rowItem["SetCreditOverride"].ToString().ToLower(); }
                                            else if (rowItem["SetCreditOverride"].ToString().ToLower() == "false")
                                            { SC.Override = rowItem["SetCreditOverride"].ToString().ToLower(); }
                                            else
                                            {
                                                strType = "invalid";
                                            }
                                            if (strType != string.Empty)
                                            {
                                                if (!isIgnoreAll)
                                                {
                                                    result1 = CommonUtilities.ShowMessage("This SetCreditOverride (" + rowItem["SetCreditOverride"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                    if (Convert.ToString(result1) == "Cancel")
                                                    {
                                                        continue;
                                                    }
                                                    else if (Convert.ToString(result1) == "No")
                                                    {
                                                        return null;
                                                    }
                                                    else if (Convert.ToString(result1) == "Ignore")
                                                    {
                                                        SC.Override = rowItem["SetCreditOverride"].ToString();
                                                    }
                                                    if (Convert.ToString(result1) == "Abort")
                                                    {
                                                        isIgnoreAll = true;
                                                        SC.Override = rowItem["SetCreditOverride"].ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    SC.Override = rowItem["SetCreditOverride"].ToString();
                                                }
                                            }
                                        }
                                    }
                                    // DiscountClassRefFullName
                                    if (dt.Columns.Contains("DiscountClassRefFullName") && rowItem["DiscountClassRefFullName"].ToString() != string.Empty)
                                    {
                                        // Discount class name, limited to 159 characters.
                                        if (rowItem["DiscountClassRefFullName"].ToString().Length > 159)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                result1 = CommonUtilities.ShowMessage("This DiscountClassRef fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(result1) == "No")
                                                {
                                                    return null;
                                                }
                                                else if (Convert.ToString(result1) == "Ignore")
                                                {
                                                    ApTA.DiscountClassRef = new DiscountClassRef(rowItem["DiscountClassRefFullName"].ToString());
                                                    if (ApTA.DiscountClassRef.FullName == null)
                                                    { ApTA.DiscountClassRef.FullName = null; }
                                                    else
                                                    {
                                                        ApTA.DiscountClassRef = new DiscountClassRef(rowItem["DiscountClassRefFullName"].ToString().Substring(0, 159));
                                                    }
                                                }
                                                if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    ApTA.DiscountClassRef = new DiscountClassRef(rowItem["DiscountClassRefFullName"].ToString());
                                                    if (ApTA.DiscountClassRef.FullName == null)
                                                    { ApTA.DiscountClassRef.FullName = null; }
                                                }
                                            }
                                            else
                                            {
                                                ApTA.DiscountClassRef = new DiscountClassRef(rowItem["DiscountClassRefFullName"].ToString());
                                                if (ApTA.DiscountClassRef.FullName == null)
                                                { ApTA.DiscountClassRef.FullName = null; }
                                            }
                                        }
                                        else
                                        {
                                            ApTA.DiscountClassRef = new DiscountClassRef(rowItem["DiscountClassRefFullName"].ToString());
                                            if (ApTA.DiscountClassRef.FullName == null)
                                            { ApTA.DiscountClassRef.FullName = null; }
                                        }
                                    }
                                    // The applied line is kept only when it has content, and the
                                    // credit is attached under it only when the credit has content
                                    // too.
                                    if (ApTA.TxnID != null || ApTA.DiscountAmount != null || ApTA.PaymentAmount != null || ApTA.DiscountAccountRef != null || ApTA.DiscountClassRef != null)
                                    {
                                        if (SC.CreditTxnID != null || SC.AppliedAmount != null || SC.Override != null)
                                        {
                                            ApTA.SetCredit.Add(SC);
                                        }

                                        ReceivePayment.AppliedToTxnAdd.Add(ApTA);
                                    }

                                    // Every standalone row that gets this far becomes one entry,
                                    // even when it has no applied line.
                                    RecievePaymentCollection.Add(ReceivePayment);
                                }
                            }
                        }
                        catch (Exception Ex)
                        {
                            // Any exception thrown while converting the row is logged here, and
                            // the loop continues with the next row.
                            logpath = "\r\nImportReceivePaymentData_class_5  " + Ex.Message + "\r\n" + Ex.StackTrace;
                            CommonUtilities.GetInstance().writeReceivePaymentErrorLog(logpath);
                        }

                    }
                    else
                    {
                        // Cancellation during the first pass discards all the work and returns
                        // null.
                        return null;
                    }
                }

                // Second pass: for each row, make sure every level of the customer's full name
                // exists in QuickBooks, and add the missing ones. It runs over every table row
                // again, including rows the user skipped with Cancel; all-null rows have an empty
                // customer cell and add nothing.
                foreach (DataRow dr in dt.Rows)
                {
                    // Unlike in the first pass, a pending cancellation here has no else branch.
                    // The remaining rows are passed over without work, and the collection is still
                    // returned.
                    if (!backgroundWorkerTool.CancellationPending)
                    {
                        System.Threading.Thread.Sleep(100);
                        // Progress starts again from row 1, so the bar runs from 0 to 100 a second
                        // time.
                        try
                        {

                            //Add Thread to Report Progress
                            backgroundWorkerTool.ReportProgress(((j) * 100) / (dt.Rows.Count));
                        }
                        catch (Exception Ex)
                        {
                            logpath = "\r\nImportReceivePaymentData_class_6  " + Ex.Message + "\r\n" + Ex.StackTrace;
                            CommonUtilities.GetInstance().writeReceivePaymentErrorLog(logpath);
                        }
                        j++;
                        //Customer
                        if (!CommonUtilities.GetInstance().SkipListFlag)
                        {
                            // With list checking on, the table must have a CustomerRefFullName
                            // column. Otherwise the else branch returns null on the first row and
                            // discards the collection from the first pass.
                            if (dt.Columns.Contains("CustomerRefFullName"))
                            {
                                // Rows with an empty customer cell send no requests.
                                if (dr["CustomerRefFullName"].ToString() != string.Empty)
                                {
                                    string Customer = dr["CustomerRefFullName"].ToString();
                                    // Holds the level names of the customer hierarchy. A name with
                                    // no colon fills slot 0 of this 15-slot array and leaves the
                                    // rest null. A name with colons is replaced by the array from
                                    // Split, whatever its length.
                                    string[] parentCustArr = new string[15];

                                    if (Customer.Contains(":"))
                                    { parentCustArr = Customer.Split(':'); }
                                    else
                                    {
                                        parentCustArr[0] = dr["CustomerRefFullName"].ToString();
                                    }



                                    // Checks each level, starting from the top. For
                                    // "Parent:Child:Job" the queries ask for "Parent", then
                                    // "Parent:Child", then "Parent:Child:Job", so a parent is in
                                    // place before its child is added.
                                    for (int k = 0; k < parentCustArr.Length; k++)
                                    {
                                        int c = 0;
                                        int z = 0;
                                        // Null slots and empty parts are skipped. For "A::B",
                                        // level 1 is passed over and level 2 queries "A:B".
                                        if (parentCustArr[k] != null && parentCustArr[k] != string.Empty)
                                        {
                                            // Builds a CustomerQueryRq by hand: an XML
                                            // declaration, a qbxml processing instruction carrying
                                            // the version from CommonUtilities.SuportedVersion,
                                            // then QBXML, QBXMLMsgsRq and CustomerQueryRq.
                                            XmlDocument inventoryDoc = new XmlDocument();
                                            inventoryDoc.AppendChild(inventoryDoc.CreateXmlDeclaration("1.0", null, null));
                                            inventoryDoc.AppendChild(inventoryDoc.CreateProcessingInstruction("qbxml",
                                                                     "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                            XmlElement inventoryElement = inventoryDoc.CreateElement("QBXML");
                                            inventoryDoc.AppendChild(inventoryElement);
                                            XmlElement inventoryMsgsRqElement = inventoryDoc.CreateElement("QBXMLMsgsRq");
                                            inventoryElement.AppendChild(inventoryMsgsRqElement);
                                            // stopOnError tells QuickBooks to stop processing the
                                            // message set at the first failing request. This set
                                            // holds only one request.
                                            inventoryMsgsRqElement.SetAttribute("onError", "stopOnError");
                                            XmlElement inventoryAddRqElement = inventoryDoc.CreateElement("CustomerQueryRq");
                                            inventoryMsgsRqElement.AppendChild(inventoryAddRqElement);
                                            inventoryAddRqElement.SetAttribute("requestID", "1");
                                            // Below the top level, the FullName filter joins
                                            // levels 0 to k, each trimmed, with colons, and skips
                                            // blank parts.
                                            if (k > 0)
                                            {
                                                if (parentCustArr[k] != null && parentCustArr[k] != string.Empty)
                                                {
                                                    XmlElement inventoryAddElement = inventoryDoc.CreateElement("FullName");
                                                    z = 0;
                                                    for (; z <= k; z++)
                                                    {
                                                        if (parentCustArr[z].Trim() != string.Empty)
                                                        { inventoryAddElement.InnerText = inventoryAddElement.InnerText + parentCustArr[z].Trim() + ":"; }
                                                    }

                                                    if (inventoryAddElement.InnerText != string.Empty)
                                                    {
                                                        // Drops the trailing colon left by the loop, so
                                                        // "Parent:Child:" becomes "Parent:Child". If every
                                                        // part was blank, no FullName element is added.
                                                        inventoryAddElement.InnerText = inventoryAddElement.InnerText.TrimEnd(':');
                                                        inventoryAddRqElement.AppendChild(inventoryAddElement);
                                                    }
                                                }

                                            }
                                            else
                                            {
                                                // The top level is queried with the untrimmed cell
                                                // text, unlike the deeper levels.
                                                XmlElement inventoryAddElement = inventoryDoc.CreateElement("FullName");
                                                inventoryAddElement.InnerText = parentCustArr[k];
                                                inventoryAddRqElement.AppendChild(inventoryAddElement);

                                            }

                                            // Serialized request. resp1 will hold the response
                                            // XML, or stay empty if the call throws.
                                            string resp = inventoryDoc.OuterXml;

                                            string resp1 = string.Empty;
                                            try
                                            {
                                                // When TransactionImporter.rdbdesktopbutton is set,
                                                // the current session is ended and a new one begun
                                                // with AppName in qbFileOpenDoNotCare mode before
                                                // each request, whichever of the two branches runs.
                                                // Otherwise the request goes out on
                                                // CommonUtilities.ticketvalue, and sessions are not
                                                // touched.
                                                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                                {
                                                    if ((CommonUtilities.GetInstance().QBSessionTicket != null) && (CommonUtilities.GetInstance().ticketvalue != null))
                                                    {
                                                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                                        CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                                                    }
                                                    else
                                                    {
                                                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                                        CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                                                    }
                                                    // ProcessRequest sends the qbXML text on the fresh
                                                    // session and returns the response as a string.
                                                    resp1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, resp);
                                                }
                                                else
                                                {
                                                    resp1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, resp);
                                                }

                                            }
                                            catch (Exception Ex)
                                            {
                                                // A failed request is written to both logs and
                                                // leaves resp1 empty, so the finally block below
                                                // does nothing for this level and the loop goes on.
                                                logpath = "\r\nImportReceivePaymentData_class_7  " + Ex.Message + "\r\n" + Ex.StackTrace;
                                                CommonUtilities.GetInstance().writeReceivePaymentErrorLog(logpath);
                                                CommonUtilities.WriteErrorLog(Ex.Message);
                                                CommonUtilities.WriteErrorLog(Ex.StackTrace);
                                                // Exception messages that mention a dialog box are
                                                // also shown to the user in a message box.
                                                if ((Ex.Message.Contains("modal dialog box")) || (Ex.Message.Contains("dialog box")))
                                                {
                                                    System.Windows.Forms.MessageBox.Show(Ex.Message, "Zed Axis");
                                                }

                                            }
                                            finally
                                            {
                                                // Runs after a success or a caught failure. With an
                                                // empty response, nothing is checked.
                                                if (resp1 != string.Empty)
                                                {
                                                    XmlDocument outputInvXMLDocList = new XmlDocument();
                                                    outputInvXMLDocList.LoadXml(resp1);
                                                    string strstatusSeverity = string.Empty;

                                                    // Reads statusSeverity from each CustomerQueryRs.
                                                    // With one request there is one response, and its
                                                    // value decides whether this level is added.
                                                    foreach (XmlNode oNodeList in outputInvXMLDocList.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerQueryRs"))
                                                    {

                                                        strstatusSeverity = oNodeList.Attributes["statusSeverity"].Value.ToString();

                                                    }
                                                    // Clears the parsed response before the add request
                                                    // is built.
                                                    outputInvXMLDocList.RemoveAll();
                                                    // Error or Warn is taken to mean that this customer
                                                    // level is absent. Any other severity means it
                                                    // exists, and nothing is sent.
                                                    if (strstatusSeverity == "Error" || strstatusSeverity == "Warn")
                                                    {
                                                        XmlDocument inventoryCustomerDoc = new XmlDocument();
                                                        inventoryCustomerDoc.AppendChild(inventoryCustomerDoc.CreateXmlDeclaration("1.0", null, null));
                                                        inventoryCustomerDoc.AppendChild(inventoryCustomerDoc.CreateProcessingInstruction("qbxml",
                                                                 "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                                        XmlElement inventorCustomerElement = inventoryCustomerDoc.CreateElement("QBXML");
                                                        inventoryCustomerDoc.AppendChild(inventorCustomerElement);
                                                        XmlElement inventoryCustomerMsgsRqElement = inventoryCustomerDoc.CreateElement("QBXMLMsgsRq");
                                                        inventorCustomerElement.AppendChild(inventoryCustomerMsgsRqElement);
                                                        inventoryCustomerMsgsRqElement.SetAttribute("onError", "stopOnError");
                                                        // A CustomerAddRq whose CustomerAdd holds the
                                                        // level's own name and, below the top level, a
                                                        // ParentRef naming the levels above.
                                                        XmlElement inventoryCustomerAddRqElement = inventoryCustomerDoc.CreateElement("CustomerAddRq");
                                                        inventoryCustomerMsgsRqElement.AppendChild(inventoryCustomerAddRqElement);
                                                        inventoryCustomerAddRqElement.SetAttribute("requestID", "1");
                                                        XmlElement inventoryCustomerAddElement = inventoryCustomerDoc.CreateElement("CustomerAdd");
                                                        inventoryCustomerAddRqElement.AppendChild(inventoryCustomerAddElement);
                                                        XmlElement inventoryNameElement = inventoryCustomerDoc.CreateElement("Name");
                                                        // Name is the untrimmed part, so " Child" is sent
                                                        // with its leading space.
                                                        inventoryNameElement.InnerText = parentCustArr[k];
                                                        inventoryCustomerAddElement.AppendChild(inventoryNameElement);

                                                        // ParentRef FullName joins levels 0 to k-1, so for
                                                        // "Parent:Child:Job" at k = 2 it is "Parent:Child".
                                                        // The top level gets no ParentRef.
                                                        if (k > 0 && parentCustArr[k] != null && parentCustArr[k] != string.Empty)
                                                        {
                                                            XmlElement inventoryAddElement = inventoryCustomerDoc.CreateElement("FullName");
                                                            c = 0;
                                                            for (; c <= k - 1; c++)
                                                            {
                                                                if (parentCustArr[c].Trim() != string.Empty)
                                                                { inventoryAddElement.InnerText = inventoryAddElement.InnerText + parentCustArr[c].Trim() + ":"; }
                                                            }

                                                            if (inventoryAddElement.InnerText != string.Empty)
                                                            {
                                                                inventoryAddElement.InnerText = inventoryAddElement.InnerText.TrimEnd(':');
                                                                // FullName goes inside a ParentRef element, which is
                                                                // appended to CustomerAdd after Name.
                                                                XmlElement inventoryParentElement = inventoryCustomerDoc.CreateElement("ParentRef");
                                                                inventoryCustomerAddElement.AppendChild(inventoryParentElement);
                                                                inventoryParentElement.AppendChild(inventoryAddElement);
                                                            }
                                                        }

                                                        string resp2 = inventoryCustomerDoc.OuterXml;

                                                        string resp3 = string.Empty;
                                                        try
                                                        {
                                                            // Same session handling as for the query: a fresh
                                                            // session per request when rdbdesktopbutton is set,
                                                            // otherwise ticketvalue.
                                                            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                                            {
                                                                if ((CommonUtilities.GetInstance().QBSessionTicket != null) && (CommonUtilities.GetInstance().ticketvalue != null))
                                                                {
                                                                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                                                                }
                                                                else
                                                                {
                                                                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                                                                }
                                                                resp3 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, resp2);
                                                            }
                                                            else
                                                            {
                                                                resp3 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, resp2);
                                                            }

                                                        }
                                                        catch (Exception Ex)
                                                        {
                                                            // A failed add is logged to both logs, and resp3
                                                            // stays empty, so no add result is checked.
                                                            logpath = "\r\nImportReceivePaymentData_class_8  " + Ex.Message + "\r\n" + Ex.StackTrace;
                                                            CommonUtilities.GetInstance().writeReceivePaymentErrorLog(logpath);
                                                            CommonUtilities.WriteErrorLog(Ex.Message);
                                                            CommonUtilities.WriteErrorLog(Ex.StackTrace);
                                                            if ((Ex.Message.Contains("modal dialog box")) || (Ex.Message.Contains("dialog box")))
                                                            {
                                                                System.Windows.Forms.MessageBox.Show(Ex.Message, "Zed Axis");
                                                            }

                                                        }
                                                        finally
                                                        {
                                                            // Checks each CustomerAddRs. Only severity Error is
                                                            // reported, so a Warn result passes without a
                                                            // message.
                                                            if (resp3 != string.Empty)
                                                            {
                                                                XmlDocument outputInvXMLDocCustomer = new XmlDocument();
                                                                outputInvXMLDocCustomer.LoadXml(resp3);
                                                                foreach (XmlNode oNodeLCustomer in outputInvXMLDocCustomer.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerAddRs"))
                                                                {
                                                                    if (oNodeLCustomer.Attributes["statusSeverity"].Value.ToString() == "Error")
                                                                    {
                                                                        // The status message is shown in a modal
                                                                        // ErrorSummary dialog and written to the error log,
                                                                        // and the loop then goes on to the next level.
                                                                        string resultStr = "New Customer could not be created into QuickBooks \n " + oNodeLCustomer.Attributes["statusMessage"].Value.ToString() + "\n";
                                                                        ErrorSummary ES = new ErrorSummary(resultStr);
                                                                        ES.ShowDialog();
                                                                        CommonUtilities.WriteErrorLog(resultStr);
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
                            else
                            {
                                return null;
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Logged as the outermost failure. Control then falls through to return whatever
                // the collection holds.
                logpath = "\r\nImportReceivePaymentData_class_2  " + Ex.Message + "\r\n" + Ex.StackTrace;
                CommonUtilities.GetInstance().writeReceivePaymentErrorLog(logpath);
            }

            // Reached after both passes, or after an outer exception. The collection is returned
            // with every entry the first pass completed.
            return RecievePaymentCollection;
        }


    }
}
