/*
 * Turns the rows of a mapped data table into point-of-sale sales order entries, asking the user
 * what to do with each value that is too long or not a number. ImportPOSSalesOrderData walks the
 * rows on the importer form's background worker, reporting progress and returning null when the
 * run is cancelled. When a SalesOrderNumber column exists, rows that share a number are merged:
 * the first row builds the header, shipping block and one line item, and each later row only adds
 * another line item to that entry. Without that column, every row becomes its own order. Answering
 * Abort sets isIgnoreAll, which silences prompts for the rest of the run.
 */
using DataProcessingBlocks;
using QBPOSEntities;
using Streams;
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TransactionImporter;
using EDI.Constant;

namespace POSDataProcessingImportClass
{
    /// <summary>
    /// Holds the row-to-entry conversion for sales orders and two public flags that record the
    /// user's answers during one import run. GetInstance hands out a single shared instance, but
    /// the public constructor also allows separate ones.
    /// </summary>
    public class ImportPOSSalesOrderClass
    {
        #region Member Variables
        /// <summary>
        /// The shared instance returned by GetInstance. It stays null until the first call creates
        /// it, and from then on it lives as long as the static field does.
        /// </summary>
        private static ImportPOSSalesOrderClass m_ImportPOSSalesOrderClass;
        /// <summary>
        /// Becomes true when the user answers Abort to any prompt. From then on, every overlong or
        /// unparsable value in the same run is stored exactly as typed, with no further dialog.
        /// ImportPOSSalesOrderData clears it at the start of each run, so the answer never carries
        /// over into the next import.
        /// </summary>
        public bool isIgnoreAll;
        /// <summary>
        /// Cleared together with isIgnoreAll at the start of each import run.
        /// </summary>
        public bool isQuit;
        #endregion
        #region Constructor

        /// <summary>
        /// Creates an instance with both flags false. GetInstance calls it once and caches the
        /// result.
        /// </summary>
        public ImportPOSSalesOrderClass()
        {

        }

        #endregion

        /// <summary>
        /// Returns the cached instance and creates it on first use. Every caller of GetInstance
        /// therefore shares one isIgnoreAll flag, and reading that flag after an import shows the
        /// state the import left behind.
        /// </summary>
        public static ImportPOSSalesOrderClass GetInstance()
        {
            // Lazy creation: only the first call, which finds the field null, builds the object.
            // Every later call returns that same object.
            if (m_ImportPOSSalesOrderClass == null)
                m_ImportPOSSalesOrderClass = new ImportPOSSalesOrderClass();
            return m_ImportPOSSalesOrderClass;
        }
        #region functions

        /// <summary>
        /// Builds the entry collection from dt, or returns null when the user answers No to any
        /// prompt or the background worker is cancelled. Every field is guarded by a column-name
        /// test, so a table that lacks a column leaves that property unset instead of failing.
        /// QBFileName is passed on only to the ALU and UPC lookups. An empty table returns an empty
        /// collection and reports no progress.
        /// </summary>
        public POSSalesOrderQBEntryCollection ImportPOSSalesOrderData(string QBFileName, System.Data.DataTable dt, ref string logDirectory)
        {


            // Collects one entry per sales order. It also serves as the lookup set for grouping
            // rows by SalesOrderNumber, so a new entry can be found by later rows only once it has
            // been added here.
            POSSalesOrderQBEntryCollection coll = new POSSalesOrderQBEntryCollection();
            // Both flags are reset for each run, so an Abort answered in an earlier import does
            // not silence prompts in this one.
            isIgnoreAll = false;
            isQuit = false;
            // One-based row counter that drives the progress percentage and the "i of n records"
            // text. It is advanced before the blank-row test, so skipped blank rows still move the
            // progress bar forward.
            int i = 1;
            // Borrows the loader worker from the open TransactionImporter form. The loop below
            // checks that worker's cancellation flag and reports progress through it on each row.
            BackgroundWorker bw = (System.Windows.Forms.Application.OpenForms["TransactionImporter"] as TransactionImporter.TransactionImporter).backgroundWorkerProcessLoader;

            // Each row ends one of four ways: it is skipped, merged into an existing order as an
            // extra line item, turned into a new entry, or it ends the whole import with null.
            foreach (DataRow row in dt.Rows)
            {
                // Cancellation is checked once per row, before any work on that row. Once
                // cancellation is pending, the else branch at the bottom returns null and drops
                // the entries already built.
                if (!bw.CancellationPending)
                {
                    // Pauses for 100 ms on every row whatever its content, so a table of 600 rows
                    // spends at least 60 seconds sleeping.
                    Thread.Sleep(100);
                    // Reports an integer percentage of the rows reached so far. With three rows,
                    // row 1 reports 33, row 2 reports 66 and row 3 reports 100. The division never
                    // sees zero, because the loop body only runs when rows exist.
                    bw.ReportProgress(i * 100 / dt.Rows.Count);
                    // Publishes a status text such as "7 of 20 records" on the shared utilities
                    // object, where other code can show it.
                    CommonUtilities.GetInstance().ValidateRowCount = i + " of " + dt.Rows.Count + " records";
                    i++;
                    //validation for blank columns
                    try
                    {
                        // Counts the row's null cells to spot a row that is entirely empty. Only
                        // DBNull counts as null here, so a cell that holds an empty string keeps
                        // the row from being treated as blank.
                        int colCount = 0;
                        bool isBlank = false;
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            // isBlank describes only the current cell. The lines below force it
                            // back to false until the count of null cells reaches the total number
                            // of columns, so it can only end true after the last column.
                            isBlank = row.IsNull(dt.Columns[j]);
                            if (isBlank == true)
                            {
                                colCount++;
                                // Trace with three columns, all null: after column 0 the count is
                                // 1 and isBlank is forced to false; after column 1 the count is 2
                                // and it is forced to false again; after column 2 the count equals
                                // 3 and isBlank stays true. One non-null cell anywhere keeps the
                                // count below 3.
                                if (colCount != dt.Columns.Count)
                                    isBlank = false;
                            }
                        }
                        // Only a row whose cells are all null is skipped. The empty catch means
                        // any exception inside the test lets the row carry on to normal
                        // processing.
                        if (isBlank == true && colCount == dt.Columns.Count)
                            continue;
                    }
                    catch
                    {
                    }
                    // Per-row holders for the date text and its parsed value. They are declared
                    // inside the loop, so one row's date cannot leak into the next.
                    string strDate = string.Empty;
                    DateTime dateValue = new DateTime();

                    // Placeholder entity. In the grouping branch it is replaced at once by the
                    // search result or by a fresh entry; in the no-number branch it is replaced as
                    // well.
                    POSSalesOrderQBEntry entity = new POSSalesOrderQBEntry();
                    // With a SalesOrderNumber column, rows are grouped by that number. Without the
                    // column, the else branch near the end of the loop treats every row as a
                    // separate order.
                    if (dt.Columns.Contains("SalesOrderNumber"))
                    {
                        // Searches the entries built so far for this row's SalesOrderNumber text.
                        // A null result marks the first row of its order. A non-null result is the
                        // existing entry, and this row will add only a line item to it.
                        entity = coll.FindsalesOrderNumberEntry(row["SalesOrderNumber"].ToString());

                        #region Row doesn't exists
                        // First row of an order. The block fills the header fields, the date, the
                        // shipping details and the first line item, then adds the entry to coll at
                        // its very end. If a prompt inside the block is answered Cancel, the entry
                        // is never added, so the next row with the same number starts the order
                        // afresh.
                        if (entity == null)
                        {
                            entity = new POSSalesOrderQBEntry();
                            #region SalesOrder Header Information

                            // Associate header field, limited to 40 characters. An empty cell
                            // leaves the property unset, and a value of 40 characters or fewer is
                            // stored as is. A 45-character value raises a prompt, unless
                            // isIgnoreAll is already set, in which case it is stored whole.
                            if (dt.Columns.Contains("Associate"))
                            {
                                if (row["Associate"].ToString() != string.Empty)
                                {

                                    if (row["Associate"].ToString().Length > 40)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // ShowMessage returns a DialogResult, and its member
                                            // name is compared as text below. Cancel skips the
                                            // row, No abandons the import with null, Ignore keeps
                                            // the first 40 characters, and Abort keeps the full
                                            // value and sets isIgnoreAll. Any other result leaves
                                            // Associate unset and processing continues.
                                            DialogResult result = CommonUtilities.ShowMessage("This Associate (" + row["Associate"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            // continue moves on to the next row. Because this
                                            // entity has not been added to coll yet, everything
                                            // read from this row is discarded.
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                entity.Associate = row["Associate"].ToString().Substring(0, 40);
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                // From this point, every later overlong or
                                                // non-numeric value in the run, in any field and any
                                                // row, is stored unchanged without a prompt.
                                                isIgnoreAll = true;
                                                entity.Associate = row["Associate"].ToString();
                                            }

                                        }
                                        else
                                            entity.Associate = row["Associate"].ToString();
                                    }

                                    else
                                        entity.Associate = row["Associate"].ToString();
                                }
                            }
                            // Cashier header field, limited to 16 characters. A 20-character
                            // cashier name raises a prompt, and answering Ignore keeps its first
                            // 16 characters.
                            if (dt.Columns.Contains("Cashier"))
                            {
                                if (row["Cashier"].ToString() != string.Empty)
                                {

                                    if (row["Cashier"].ToString().Length > 16)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // The answers work as they do for Associate: Cancel
                                            // drops this new order's row, No returns null for the
                                            // whole run, Ignore truncates to 16 characters, and
                                            // Abort stores the value whole and stops later
                                            // prompts.
                                            DialogResult dr = CommonUtilities.ShowMessage("This Cashier (" + row["Cashier"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                entity.Cashier = row["Cashier"].ToString().Substring(0, 16);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                entity.Cashier = row["Cashier"].ToString();
                                            }

                                        }
                                        else
                                            entity.Cashier = row["Cashier"].ToString();
                                    }

                                    else
                                        entity.Cashier = row["Cashier"].ToString();
                                }
                            }
                            // The CustomerFullName column is stored in CustomerListID, limited to
                            // 31 characters. On Ignore, a 35-character name keeps its first 31
                            // characters. The value is used as given; the customer is not looked
                            // up.
                            if (dt.Columns.Contains("CustomerFullName"))
                            {
                                if (row["CustomerFullName"].ToString() != string.Empty)
                                {
                                    if (row["CustomerFullName"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // The customer prompt follows the same five-way
                                            // handling. An answer other than Cancel, No, Ignore or
                                            // Abort leaves CustomerListID empty for this order.
                                            DialogResult dr = CommonUtilities.ShowMessage("This Customer FullName (" + row["CustomerFullName"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                entity.CustomerListID = row["CustomerFullName"].ToString().Substring(0, 31);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                entity.CustomerListID = row["CustomerFullName"].ToString();
                                            }

                                        }
                                        else
                                            entity.CustomerListID = row["CustomerFullName"].ToString();
                                    }

                                    else
                                        entity.CustomerListID = row["CustomerFullName"].ToString();
                                }
                            }
                            if (dt.Columns.Contains("Discount"))
                            {
                                if (row["Discount"].ToString() != string.Empty)
                                {
                                    decimal n;
                                    // Examples with a dot as the decimal separator: "12.5" becomes
                                    // "00000012.500000", "1,234.5" becomes "00001234.500000", and
                                    // "123456789" keeps all nine integer digits as
                                    // "123456789.000000". Text that fails to parse goes to the
                                    // prompt instead.
                                    if (!decimal.TryParse(row["Discount"].ToString(), out n))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // For a non-numeric discount, both Ignore and Abort
                                            // store the text unchanged, since there is nothing to
                                            // truncate. Only Abort also silences later prompts.
                                            DialogResult dr = CommonUtilities.ShowMessage("This Discount( " + row["Discount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                entity.Discount = row["Discount"].ToString();
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                entity.Discount = row["Discount"].ToString();
                                            }

                                        }
                                        else
                                            entity.Discount = row["Discount"].ToString();
                                    }

                                    else
                                        entity.Discount = string.Format("{0:00000000.000000}", Convert.ToDouble(row["Discount"].ToString()));
                                }
                            }
                            // DiscountPercent uses the same numeric test and the same eight-by-six
                            // output pattern as Discount. For example, "15" becomes
                            // "00000015.000000" and "7.5" becomes "00000007.500000".
                            if (dt.Columns.Contains("DiscountPercent"))
                            {
                                if (row["DiscountPercent"].ToString() != string.Empty)
                                {
                                    decimal n;
                                    if (!decimal.TryParse(row["DiscountPercent"].ToString(), out n))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // A percent that is not a number, such as "10%", fails
                                            // decimal.TryParse and lands here. Ignore keeps the
                                            // text as typed.
                                            DialogResult dr = CommonUtilities.ShowMessage("This DiscountPercent( " + row["DiscountPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                entity.DiscountPercent = row["DiscountPercent"].ToString();
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                entity.DiscountPercent = row["DiscountPercent"].ToString();
                                            }

                                        }
                                        else
                                            entity.DiscountPercent = row["DiscountPercent"].ToString();
                                    }

                                    else
                                        entity.DiscountPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(row["DiscountPercent"].ToString()));
                                }
                            }
                            // Instructions header field, limited to 2000 characters. Longer text
                            // raises a prompt, and Ignore keeps the first 2000 characters.
                            if (dt.Columns.Contains("Instructions"))
                            {
                                if (row["Instructions"].ToString() != string.Empty)
                                {

                                    if (row["Instructions"].ToString().Length > 2000)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Instructions (" + row["Instructions"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                entity.Instructions = row["Instructions"].ToString().Substring(0, 2000);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                entity.Instructions = row["Instructions"].ToString();
                                            }

                                        }
                                        else
                                            entity.Instructions = row["Instructions"].ToString();
                                    }

                                    else
                                        entity.Instructions = row["Instructions"].ToString();
                                }
                            }
                            // PriceLevelNumber is checked only for length, up to 5 characters, and
                            // never for being numeric, so any text of 5 characters or fewer
                            // passes. On Ignore, a 7-character value keeps its first 5.
                            if (dt.Columns.Contains("PriceLevelNumber"))
                            {
                                if (row["PriceLevelNumber"].ToString() != string.Empty)
                                {

                                    if (row["PriceLevelNumber"].ToString().Length > 5)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This PriceLevelNumber(" + row["PriceLevelNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                entity.PriceLevelNumber = row["PriceLevelNumber"].ToString().Substring(0, 5);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                entity.PriceLevelNumber = row["PriceLevelNumber"].ToString();
                                            }

                                        }
                                        else
                                            entity.PriceLevelNumber = row["PriceLevelNumber"].ToString();
                                    }

                                    else
                                        entity.PriceLevelNumber = row["PriceLevelNumber"].ToString();
                                }
                            }
                            // PromoCode, limited to 10 characters. On Ignore, a 12-character code
                            // keeps its first 10.
                            if (dt.Columns.Contains("PromoCode"))
                            {
                                if (row["PromoCode"].ToString() != string.Empty)
                                {

                                    if (row["PromoCode"].ToString().Length > 10)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This PromoCode (" + row["PromoCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                entity.PromoCode = row["PromoCode"].ToString().Substring(0, 10);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                entity.PromoCode = row["PromoCode"].ToString();
                                            }

                                        }
                                        else
                                            entity.PromoCode = row["PromoCode"].ToString();
                                    }

                                    else
                                        entity.PromoCode = row["PromoCode"].ToString();
                                }
                            }
                            // SalesOrderNumber is also copied into the header, limited to 32
                            // characters. On Ignore, a 40-character number is stored as its first
                            // 32 characters.
                            if (dt.Columns.Contains("SalesOrderNumber"))
                            {
                                if (row["SalesOrderNumber"].ToString() != string.Empty)
                                {
                                    if (row["SalesOrderNumber"].ToString().Length > 32)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This SalesOrderNumber (" + row["SalesOrderNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                entity.SalesOrderNumber = row["SalesOrderNumber"].ToString().Substring(0, 32);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                entity.SalesOrderNumber = row["SalesOrderNumber"].ToString();
                                            }

                                        }
                                        else
                                            entity.SalesOrderNumber = row["SalesOrderNumber"].ToString();
                                    }

                                    else
                                        entity.SalesOrderNumber = row["SalesOrderNumber"].ToString();
                                }
                            }
                            // SalesOrderStatusDesc, limited to 10 characters. On Ignore, a
                            // 14-character status keeps its first 10 characters.
                            if (dt.Columns.Contains("SalesOrderStatusDesc"))
                            {
                                if (row["SalesOrderStatusDesc"].ToString() != string.Empty)
                                {

                                    if (row["SalesOrderStatusDesc"].ToString().Length > 10)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Order Status Desc (" + row["SalesOrderStatusDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                entity.SalesOrderStatusDesc = row["SalesOrderStatusDesc"].ToString().Substring(0, 10);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                entity.SalesOrderStatusDesc = row["SalesOrderStatusDesc"].ToString();
                                            }

                                        }
                                        else
                                            entity.SalesOrderStatusDesc = row["SalesOrderStatusDesc"].ToString();
                                    }

                                    else
                                        entity.SalesOrderStatusDesc = row["SalesOrderStatusDesc"].ToString();
                                }
                            }
                            // SalesOrderType is matched against the SalesOrderType enum instead of
                            // being checked for length, so it never raises a prompt.
                            if (dt.Columns.Contains("SalesOrderType"))
                            {
                                if (row["SalesOrderType"].ToString() != string.Empty)
                                {
                                    try
                                    {
                                        // Enum.Parse with ignoreCase true accepts a member name in
                                        // any letter case, and it also accepts numeric text.
                                        // Convert.ToString then returns the member name as the
                                        // enum declares it, or the bare number when no member has
                                        // that value.
                                        entity.SalesOrderType = Convert.ToString((SalesOrderType)Enum.Parse(typeof(SalesOrderType), row["SalesOrderType"].ToString(), true));
                                    }
                                    catch
                                    {
                                        // Text that is neither a member name nor a number makes
                                        // Enum.Parse throw. The raw cell text is then kept,
                                        // without asking the user.
                                        entity.SalesOrderType = row["SalesOrderType"].ToString();
                                    }
                                }
                            }
                            // TaxCategory, limited to 20 characters. On Ignore, a 25-character
                            // category keeps its first 20.
                            if (dt.Columns.Contains("TaxCategory"))
                            {
                                if (row["TaxCategory"].ToString() != string.Empty)
                                {

                                    if (row["TaxCategory"].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Tax Category(" + row["TaxCategory"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                entity.TaxCategory = row["TaxCategory"].ToString().Substring(0, 20);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                entity.TaxCategory = row["TaxCategory"].ToString();
                                            }

                                        }
                                        else
                                            entity.TaxCategory = row["TaxCategory"].ToString();
                                    }

                                    else
                                        entity.TaxCategory = row["TaxCategory"].ToString();
                                }
                            }
                            // TxnDate is stored in the year-month-day text form whenever the value
                            // can be read as a date. The literal text "<None>" and an empty cell
                            // both leave the date unset.
                            if (dt.Columns.Contains("TxnDate"))
                            {
                                if ((row["TxnDate"].ToString() != "<None>") && (row["TxnDate"].ToString() != string.Empty))
                                {
                                    strDate = row["TxnDate"].ToString();
                                    // The first attempt uses the current culture's date formats.
                                    // If it succeeds, the else branch below reads the text again
                                    // and writes it out as yyyy-MM-dd.
                                    if (!DateTime.TryParse(strDate, out dateValue))
                                    {
                                        #region Try Convert In dd/mm/yyyy
                                        DateTime dateConvert = new DateTime();
                                        bool ChkValidDate = false;
                                        try
                                        {
                                            // Fallback for day-first text when the current culture
                                            // reads the month first. A value whose day is 13 or
                                            // more fails the first parse, but this exact pattern
                                            // reads it as two-digit day, two-digit month and
                                            // four-digit year, using the invariant culture.
                                            dateConvert = DateTime.ParseExact(strDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                            ChkValidDate = true;
                                        }
                                        catch { ChkValidDate = false; }
                                        #endregion
                                        // Neither parse succeeded, so the user decides. Ignore and
                                        // Abort both store the original text unconverted, which
                                        // means the entry can carry a date that is not in
                                        // yyyy-MM-dd form.
                                        if (!ChkValidDate)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // The date prompt uses the same answers as the field
                                                // prompts: Cancel drops the row, No ends the import
                                                // with null, and Ignore or Abort keep the text.
                                                DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + strDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    entity.TxnDate = strDate;
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    entity.TxnDate = strDate;
                                                }
                                            }
                                            else
                                                entity.TxnDate = strDate;
                                        }
                                        else
                                        {
                                            // The day-first result is written in year-month-day
                                            // form, so both successful parse routes produce the
                                            // same text shape.
                                            dateValue = dateConvert;
                                            entity.TxnDate = dateConvert.ToString("yyyy-MM-dd");
                                        }
                                    }
                                    else
                                    {
                                        // Reads the same text again with the current culture,
                                        // which succeeded above, and stores year, month and day
                                        // separated by hyphens. Any time of day in the text is
                                        // dropped from the stored value.
                                        dateValue = Convert.ToDateTime(strDate);
                                        entity.TxnDate = DateTime.Parse(strDate).ToString("yyyy-MM-dd");
                                    }
                                }
                            }
                            #endregion
                            #region ShippingInformation
                            // Gathers this row's shipping fields into one block. The block is
                            // attached to the entry only if at least one of the name, address or
                            // phone fields below ends up set.
                            ShippingInformation SC = new ShippingInformation();
                            // ShipAddressName, limited to 32 characters. On Ignore, a 36-character
                            // name keeps its first 32.
                            if (dt.Columns.Contains("ShipAddressName"))
                            {
                                if (row["ShipAddressName"].ToString() != string.Empty)
                                {
                                    if (row["ShipAddressName"].ToString().Length > 32)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This ShipAddressName (" + row["ShipAddressName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            // Cancel here drops the whole row, including the
                                            // header fields already read, because the entity has
                                            // not been added to coll yet.
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SC.AddressName = row["ShipAddressName"].ToString().Substring(0, 32);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SC.AddressName = row["ShipAddressName"].ToString();
                                            }

                                        }
                                        else
                                            SC.AddressName = row["ShipAddressName"].ToString();
                                    }

                                    else
                                        SC.AddressName = row["ShipAddressName"].ToString();
                                }
                            }
                            // ShipCity, limited to 31 characters. On Ignore, a longer city keeps
                            // its first 31 characters.
                            if (dt.Columns.Contains("ShipCity"))
                            {
                                if (row["ShipCity"].ToString() != string.Empty)
                                {
                                    if (row["ShipCity"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This ShipCity (" + row["ShipCity"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SC.City = row["ShipCity"].ToString().Substring(0, 31);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SC.City = row["ShipCity"].ToString();
                                            }

                                        }
                                        else
                                            SC.City = row["ShipCity"].ToString();
                                    }

                                    else
                                        SC.City = row["ShipCity"].ToString();
                                }
                            }
                            // ShipCompanyName, limited to 41 characters. On Ignore, a 50-character
                            // company name keeps its first 41.
                            if (dt.Columns.Contains("ShipCompanyName"))
                            {
                                if (row["ShipCompanyName"].ToString() != string.Empty)
                                {

                                    if (row["ShipCompanyName"].ToString().Length > 41)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This ShipCompanyName (" + row["ShipCompanyName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SC.CompanyName = row["ShipCompanyName"].ToString().Substring(0, 41);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SC.CompanyName = row["ShipCompanyName"].ToString();
                                            }

                                        }
                                        else
                                            SC.CompanyName = row["ShipCompanyName"].ToString();
                                    }

                                    else
                                        SC.CompanyName = row["ShipCompanyName"].ToString();
                                }
                            }
                            // ShipCountry, limited to 32 characters. Only the length is checked;
                            // the text is not compared against a list of countries.
                            if (dt.Columns.Contains("ShipCountry"))
                            {
                                if (row["ShipCountry"].ToString() != string.Empty)
                                {

                                    if (row["ShipCountry"].ToString().Length > 32)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This ShipCountry (" + row["ShipCountry"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SC.Country = row["ShipCountry"].ToString().Substring(0, 32);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SC.Country = row["ShipCountry"].ToString();
                                            }

                                        }
                                        else
                                            SC.Country = row["ShipCountry"].ToString();
                                    }

                                    else
                                        SC.Country = row["ShipCountry"].ToString();
                                }
                            }
                            // ShipFullName, limited to 40 characters. On Ignore, a 44-character
                            // name keeps its first 40.
                            if (dt.Columns.Contains("ShipFullName"))
                            {
                                if (row["ShipFullName"].ToString() != string.Empty)
                                {

                                    if (row["ShipFullName"].ToString().Length > 40)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This ShipFullName (" + row["ShipFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SC.FullName = row["ShipFullName"].ToString().Substring(0, 40);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SC.FullName = row["ShipFullName"].ToString();
                                            }

                                        }
                                        else
                                            SC.FullName = row["ShipFullName"].ToString();
                                    }

                                    else
                                        SC.FullName = row["ShipFullName"].ToString();
                                }
                            }
                            // ShipPhone, limited to 40 characters. Only the length is checked, so
                            // letters, spaces and symbols are all accepted.
                            if (dt.Columns.Contains("ShipPhone"))
                            {
                                if (row["ShipPhone"].ToString() != string.Empty)
                                {

                                    if (row["ShipPhone"].ToString().Length > 40)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Ship Phone (" + row["ShipPhone"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SC.Phone = row["ShipPhone"].ToString().Substring(0, 40);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SC.Phone = row["ShipPhone"].ToString();
                                            }

                                        }
                                        else
                                            SC.Phone = row["ShipPhone"].ToString();
                                    }

                                    else
                                        SC.Phone = row["ShipPhone"].ToString();
                                }
                            }
                            // ShipPhone2, the same 40-character length check as ShipPhone, with no
                            // test of the format.
                            if (dt.Columns.Contains("ShipPhone2"))
                            {
                                if (row["ShipPhone2"].ToString() != string.Empty)
                                {

                                    if (row["ShipPhone2"].ToString().Length > 40)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Ship Phone2 (" + row["ShipPhone2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SC.Phone2 = row["ShipPhone2"].ToString().Substring(0, 40);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SC.Phone2 = row["ShipPhone2"].ToString();
                                            }

                                        }
                                        else
                                            SC.Phone2 = row["ShipPhone2"].ToString();
                                    }

                                    else
                                        SC.Phone2 = row["ShipPhone2"].ToString();
                                }
                            }
                            // ShipPhone3, checked for length against the same 40-character limit.
                            if (dt.Columns.Contains("ShipPhone3"))
                            {
                                if (row["ShipPhone3"].ToString() != string.Empty)
                                {

                                    if (row["ShipPhone3"].ToString().Length > 40)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Ship Phone3 (" + row["ShipPhone3"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SC.Phone3 = row["ShipPhone3"].ToString().Substring(0, 40);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SC.Phone3 = row["ShipPhone3"].ToString();
                                            }

                                        }
                                        else
                                            SC.Phone3 = row["ShipPhone3"].ToString();
                                    }

                                    else
                                        SC.Phone3 = row["ShipPhone3"].ToString();
                                }
                            }
                            // ShipPhone4, the last of the four phone slots, also limited to 40
                            // characters.
                            if (dt.Columns.Contains("ShipPhone4"))
                            {
                                if (row["ShipPhone4"].ToString() != string.Empty)
                                {

                                    if (row["ShipPhone4"].ToString().Length > 40)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Ship Phone4 (" + row["ShipPhone4"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SC.Phone4 = row["ShipPhone4"].ToString().Substring(0, 40);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SC.Phone4 = row["ShipPhone4"].ToString();
                                            }

                                        }
                                        else
                                            SC.Phone4 = row["ShipPhone4"].ToString();
                                    }

                                    else
                                        SC.Phone4 = row["ShipPhone4"].ToString();
                                }
                            }
                            // ShipPostalCode, limited to 10 characters. On Ignore, a 12-character
                            // code keeps its first 10. Digits are not required.
                            if (dt.Columns.Contains("ShipPostalCode"))
                            {
                                if (row["ShipPostalCode"].ToString() != string.Empty)
                                {

                                    if (row["ShipPostalCode"].ToString().Length > 10)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This ShipPostalCode (" + row["ShipPostalCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SC.PostalCode = row["ShipPostalCode"].ToString().Substring(0, 10);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SC.PostalCode = row["ShipPostalCode"].ToString();
                                            }

                                        }
                                        else
                                            SC.PostalCode = row["ShipPostalCode"].ToString();
                                    }

                                    else
                                        SC.PostalCode = row["ShipPostalCode"].ToString();
                                }
                            }
                            // ShipBy, limited to 50 characters. It is stored on the shipping block
                            // like the address fields.
                            if (dt.Columns.Contains("ShipBy"))
                            {
                                if (row["ShipBy"].ToString() != string.Empty)
                                {

                                    if (row["ShipBy"].ToString().Length > 50)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This ShipBy (" + row["ShipBy"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SC.ShipBy = row["ShipBy"].ToString().Substring(0, 50);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SC.ShipBy = row["ShipBy"].ToString();
                                            }

                                        }
                                        else
                                            SC.ShipBy = row["ShipBy"].ToString();
                                    }

                                    else
                                        SC.ShipBy = row["ShipBy"].ToString();
                                }
                            }
                            // The Shipping amount gets the numeric test and the eight-by-six
                            // output pattern. For example, "7.25" becomes "00000007.250000";
                            // non-numeric text goes to the prompt.
                            if (dt.Columns.Contains("Shipping"))
                            {
                                if (row["Shipping"].ToString() != string.Empty)
                                {
                                    decimal n;
                                    if (!decimal.TryParse(row["Shipping"].ToString(), out n))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Shipping ( " + row["Shipping"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SC.Shipping = row["Shipping"].ToString();
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SC.Shipping = row["Shipping"].ToString();
                                            }

                                        }
                                        else
                                            SC.Shipping = row["Shipping"].ToString();
                                    }

                                    else
                                        SC.Shipping = string.Format("{0:00000000.000000}", Convert.ToDouble(row["Shipping"].ToString()));
                                }
                            }
                            // ShipState, limited to 21 characters. On Ignore, a longer value keeps
                            // its first 21 characters.
                            if (dt.Columns.Contains("ShipState"))
                            {
                                if (row["ShipState"].ToString() != string.Empty)
                                {

                                    if (row["ShipState"].ToString().Length > 21)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This ShipState (" + row["ShipState"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SC.State = row["ShipState"].ToString().Substring(0, 21);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SC.State = row["ShipState"].ToString();
                                            }

                                        }
                                        else
                                            SC.State = row["ShipState"].ToString();
                                    }

                                    else
                                        SC.State = row["ShipState"].ToString();
                                }
                            }
                            // ShipStreet, limited to 41 characters. On Ignore, a 45-character
                            // street keeps its first 41.
                            if (dt.Columns.Contains("ShipStreet"))
                            {
                                if (row["ShipStreet"].ToString() != string.Empty)
                                {

                                    if (row["ShipStreet"].ToString().Length > 41)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This ShipStreet (" + row["ShipStreet"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SC.Street = row["ShipStreet"].ToString().Substring(0, 41);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SC.Street = row["ShipStreet"].ToString();
                                            }

                                        }
                                        else
                                            SC.Street = row["ShipStreet"].ToString();
                                    }

                                    else
                                        SC.Street = row["ShipStreet"].ToString();
                                }
                            }
                            // ShipStreet2, with the same 41-character limit as the first street
                            // line.
                            if (dt.Columns.Contains("ShipStreet2"))
                            {
                                if (row["ShipStreet2"].ToString() != string.Empty)
                                {

                                    if (row["ShipStreet2"].ToString().Length > 41)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This ShipStreet2 (" + row["ShipStreet2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SC.Street2 = row["ShipStreet2"].ToString().Substring(0, 41);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SC.Street2 = row["ShipStreet2"].ToString();
                                            }

                                        }
                                        else
                                            SC.Street2 = row["ShipStreet2"].ToString();
                                    }

                                    else
                                        SC.Street2 = row["ShipStreet2"].ToString();
                                }
                            }
                            // The block is attached only if one of 13 name, address or phone
                            // properties is non-null. ShipBy and Shipping are not among them, so a
                            // row that gives only those two values leaves the entry without
                            // shipping information.
                            if (SC.AddressName != null || SC.City != null || SC.CompanyName != null || SC.Country != null || SC.FullName != null || SC.Phone != null || SC.Phone2 != null || SC.Phone3 != null || SC.Phone4 != null || SC.PostalCode != null || SC.State != null || SC.Street != null || SC.Street2 != null)
                                entity.ShippingInformation.Add(SC);
                            #endregion
                            #region "SalesOrderItemAdd"
                            // Builds the order's first line item from this row. The same field
                            // handling appears again further down for rows that extend an existing
                            // order and for rows without a SalesOrderNumber column.
                            SalesOrderItemAdd SOI = new SalesOrderItemAdd();
                            // SalesALU, limited to 20 characters. The ALU lookup runs only for
                            // values within that limit; an overlong ALU, whether truncated or kept
                            // whole, is stored without a lookup.
                            if (dt.Columns.Contains("SalesALU"))
                            {
                                if (row["SalesALU"].ToString() != string.Empty)
                                {

                                    if (row["SalesALU"].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales ALU (" + row["SalesALU"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.ALU = row["SalesALU"].ToString().Substring(0, 20);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.ALU = row["SalesALU"].ToString();
                                            }

                                        }
                                        else
                                            SOI.ALU = row["SalesALU"].ToString();
                                    }

                                    else
                                    {
                                        // When ALU lookup is switched on in the shared settings,
                                        // the lookup result is stored in Desc1 in this branch. A
                                        // later ItemName value overwrites it, and a successful UPC
                                        // lookup clears it.
                                        SOI.ALU = row["SalesALU"].ToString();
                                        if (CommonUtilities.GetInstance().ALULookup)
                                        {
                                            // The ALU goes in the third argument and the UPC slot
                                            // is passed as null. The UPC blocks use the reverse
                                            // order.
                                            SOI.Desc1 = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, null, SOI.ALU);
                                        }
                                    }
                                }
                            }
                            // SalesAssociate, the associate for this line item, limited to 40
                            // characters. It is kept apart from the header Associate.
                            if (dt.Columns.Contains("SalesAssociate"))
                            {
                                if (row["SalesAssociate"].ToString() != string.Empty)
                                {

                                    if (row["SalesAssociate"].ToString().Length > 40)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Associate (" + row["SalesAssociate"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Associate = row["SalesAssociate"].ToString().Substring(0, 40);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Associate = row["SalesAssociate"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Associate = row["SalesAssociate"].ToString();
                                    }

                                    else
                                        SOI.Associate = row["SalesAssociate"].ToString();
                                }
                            }
                            // SalesAttribute, limited to 12 characters. On Ignore, a 15-character
                            // attribute keeps its first 12.
                            if (dt.Columns.Contains("SalesAttribute"))
                            {
                                if (row["SalesAttribute"].ToString() != string.Empty)
                                {

                                    if (row["SalesAttribute"].ToString().Length > 12)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Attribute (" + row["SalesAttribute"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Attribute = row["SalesAttribute"].ToString().Substring(0, 12);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Attribute = row["SalesAttribute"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Attribute = row["SalesAttribute"].ToString();
                                    }

                                    else
                                        SOI.Attribute = row["SalesAttribute"].ToString();
                                }
                            }
                            // SalesCommission gets the numeric test and the eight-by-six output
                            // pattern. For example, "3" becomes "00000003.000000".
                            if (dt.Columns.Contains("SalesCommission"))
                            {
                                if (row["SalesCommission"].ToString() != string.Empty)
                                {
                                    decimal n;
                                    if (!decimal.TryParse(row["SalesCommission"].ToString(), out n))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Commission( " + row["SalesCommission"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Commission = row["SalesCommission"].ToString();
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Commission = row["SalesCommission"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Commission = row["SalesCommission"].ToString();
                                    }

                                    else
                                        SOI.Commission = string.Format("{0:00000000.000000}", Convert.ToDouble(row["SalesCommission"].ToString()));
                                }
                            }
                            // ItemName is stored in Desc1 and limited to 31 characters. Because it
                            // runs after the ALU block, a non-empty ItemName replaces any
                            // description the ALU lookup put in Desc1.
                            if (dt.Columns.Contains("ItemName"))
                            {
                                if (row["ItemName"].ToString() != string.Empty)
                                {
                                    if (row["ItemName"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // On Ignore, a 40-character item name keeps its first
                                            // 30 characters. Abort keeps all 40 and turns off
                                            // later prompts.
                                            DialogResult dr = CommonUtilities.ShowMessage("This Item Name (" + row["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Desc1 = row["ItemName"].ToString().Substring(0, 30);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Desc1 = row["ItemName"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Desc1 = row["ItemName"].ToString();
                                    }

                                    else
                                        SOI.Desc1 = row["ItemName"].ToString();
                                }
                            }


                            // ItemInventoryDepartment is not stored on the line item but on the
                            // shared CommonUtilities instance, limited to 30 characters. The value
                            // outlives this row: a later row that lacks the column, or has an
                            // empty cell, leaves the previous row's department in place.
                            if (dt.Columns.Contains("ItemInventoryDepartment"))
                            {
                                if (row["ItemInventoryDepartment"].ToString() != string.Empty)
                                {

                                    if (row["ItemInventoryDepartment"].ToString().Length > 30)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This  ItemInventory Department (" + row["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                                            }

                                        }
                                        else
                                            CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                                    }

                                    else
                                        CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                                }
                            }
                            // SalesDesc2, the second description, limited to 500 characters. On
                            // Ignore, it keeps its first 500 characters.
                            if (dt.Columns.Contains("SalesDesc2"))
                            {
                                if (row["SalesDesc2"].ToString() != string.Empty)
                                {

                                    if (row["SalesDesc2"].ToString().Length > 500)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Desc2 (" + row["SalesDesc2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Desc2 = row["SalesDesc2"].ToString().Substring(0, 500);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Desc2 = row["SalesDesc2"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Desc2 = row["SalesDesc2"].ToString();
                                    }

                                    else
                                        SOI.Desc2 = row["SalesDesc2"].ToString();
                                }
                            }
                            // SalesDiscount gets the numeric test and the eight-by-six output
                            // pattern, as the header Discount does.
                            if (dt.Columns.Contains("SalesDiscount"))
                            {
                                if (row["SalesDiscount"].ToString() != string.Empty)
                                {
                                    decimal n;
                                    if (!decimal.TryParse(row["SalesDiscount"].ToString(), out n))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Discount( " + row["SalesDiscount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Discount = row["SalesDiscount"].ToString();
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Discount = row["SalesDiscount"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Discount = row["SalesDiscount"].ToString();
                                    }

                                    else
                                        SOI.Discount = string.Format("{0:00000000.000000}", Convert.ToDouble(row["SalesDiscount"].ToString()));
                                }
                            }
                            // SalesDiscountPercent is tested and formatted the same way. For
                            // example, "10" becomes "00000010.000000".
                            if (dt.Columns.Contains("SalesDiscountPercent"))
                            {
                                if (row["SalesDiscountPercent"].ToString() != string.Empty)
                                {
                                    decimal n;
                                    if (!decimal.TryParse(row["SalesDiscountPercent"].ToString(), out n))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Discount Percent( " + row["SalesDiscountPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.DiscountPercent = row["SalesDiscountPercent"].ToString();
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.DiscountPercent = row["SalesDiscountPercent"].ToString();
                                            }

                                        }
                                        else
                                            SOI.DiscountPercent = row["SalesDiscountPercent"].ToString();
                                    }

                                    else
                                        SOI.DiscountPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(row["SalesDiscountPercent"].ToString()));
                                }
                            }
                            // SalesDiscountType, limited to 32 characters. It is free text here
                            // and is not checked against any fixed set of types.
                            if (dt.Columns.Contains("SalesDiscountType"))
                            {
                                if (row["SalesDiscountType"].ToString() != string.Empty)
                                {

                                    if (row["SalesDiscountType"].ToString().Length > 32)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Discount Type (" + row["SalesDiscountType"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.DiscountType = row["SalesDiscountType"].ToString().Substring(0, 32);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.DiscountType = row["SalesDiscountType"].ToString();
                                            }

                                        }
                                        else
                                            SOI.DiscountType = row["SalesDiscountType"].ToString();
                                    }

                                    else
                                        SOI.DiscountType = row["SalesDiscountType"].ToString();
                                }
                            }
                            // SalesExtendedPrice gets the numeric test and formatting. It is
                            // stored as given and is not compared with price times quantity.
                            if (dt.Columns.Contains("SalesExtendedPrice"))
                            {
                                if (row["SalesExtendedPrice"].ToString() != string.Empty)
                                {
                                    decimal n;
                                    if (!decimal.TryParse(row["SalesExtendedPrice"].ToString(), out n))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Extended Price( " + row["SalesExtendedPrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.ExtendedPrice = row["SalesExtendedPrice"].ToString();
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.ExtendedPrice = row["SalesExtendedPrice"].ToString();
                                            }

                                        }
                                        else
                                            SOI.ExtendedPrice = row["SalesExtendedPrice"].ToString();
                                    }

                                    else
                                        SOI.ExtendedPrice = string.Format("{0:00000000.000000}", Convert.ToDouble(row["SalesExtendedPrice"].ToString()));
                                }
                            }
                            // SalesPrice gets the numeric test. For example, "19.99" becomes
                            // "00000019.990000".
                            if (dt.Columns.Contains("SalesPrice"))
                            {
                                if (row["SalesPrice"].ToString() != string.Empty)
                                {
                                    decimal n;
                                    if (!decimal.TryParse(row["SalesPrice"].ToString(), out n))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Price( " + row["SalesPrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Price = row["SalesPrice"].ToString();
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Price = row["SalesPrice"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Price = row["SalesPrice"].ToString();
                                    }

                                    else
                                        SOI.Price = string.Format("{0:00000000.000000}", Convert.ToDouble(row["SalesPrice"].ToString()));
                                }
                            }
                            // SalesQty is checked only for length, up to 40 characters, not for
                            // being a number. It is also stored without the eight-by-six
                            // formatting that the amounts receive.
                            if (dt.Columns.Contains("SalesQty"))
                            {
                                if (row["SalesQty"].ToString() != string.Empty)
                                {

                                    if (row["SalesQty"].ToString().Length > 40)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Qty (" + row["SalesQty"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Qty = row["SalesQty"].ToString().Substring(0, 40);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Qty = row["SalesQty"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Qty = row["SalesQty"].ToString();
                                    }

                                    else
                                        SOI.Qty = row["SalesQty"].ToString();
                                }
                            }
                            // SalesSerialNumber, limited to 25 characters. On Ignore, a longer
                            // serial number keeps its first 25.
                            if (dt.Columns.Contains("SalesSerialNumber"))
                            {
                                if (row["SalesSerialNumber"].ToString() != string.Empty)
                                {

                                    if (row["SalesSerialNumber"].ToString().Length > 25)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Serial Number (" + row["SalesSerialNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.SerialNumber = row["SalesSerialNumber"].ToString().Substring(0, 25);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.SerialNumber = row["SalesSerialNumber"].ToString();
                                            }

                                        }
                                        else
                                            SOI.SerialNumber = row["SalesSerialNumber"].ToString();
                                    }

                                    else
                                        SOI.SerialNumber = row["SalesSerialNumber"].ToString();
                                }
                            }
                            // SalesSize, limited to 12 characters, the same limit as
                            // SalesAttribute.
                            if (dt.Columns.Contains("SalesSize"))
                            {
                                if (row["SalesSize"].ToString() != string.Empty)
                                {

                                    if (row["SalesSize"].ToString().Length > 12)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Size (" + row["SalesSize"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Size = row["SalesSize"].ToString().Substring(0, 12);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Size = row["SalesSize"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Size = row["SalesSize"].ToString();
                                    }

                                    else
                                        SOI.Size = row["SalesSize"].ToString();
                                }
                            }
                            // SalesTaxCode, limited to 40 characters. It is free text and is not
                            // looked up.
                            if (dt.Columns.Contains("SalesTaxCode"))
                            {
                                if (row["SalesTaxCode"].ToString() != string.Empty)
                                {

                                    if (row["SalesTaxCode"].ToString().Length > 40)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales TaxCode (" + row["SalesTaxCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.TaxCode = row["SalesTaxCode"].ToString().Substring(0, 40);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.TaxCode = row["SalesTaxCode"].ToString();
                                            }

                                        }
                                        else
                                            SOI.TaxCode = row["SalesTaxCode"].ToString();
                                    }

                                    else
                                        SOI.TaxCode = row["SalesTaxCode"].ToString();
                                }
                            }
                            // SalesUnitOfMeasure, limited to 20 characters. On Ignore, a longer
                            // value keeps its first 20.
                            if (dt.Columns.Contains("SalesUnitOfMeasure"))
                            {
                                if (row["SalesUnitOfMeasure"].ToString() != string.Empty)
                                {

                                    if (row["SalesUnitOfMeasure"].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Unit Of Measure (" + row["SalesUnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.UnitOfMeasure = row["SalesUnitOfMeasure"].ToString().Substring(0, 20);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.UnitOfMeasure = row["SalesUnitOfMeasure"].ToString();
                                            }

                                        }
                                        else
                                            SOI.UnitOfMeasure = row["SalesUnitOfMeasure"].ToString();
                                    }

                                    else
                                        SOI.UnitOfMeasure = row["SalesUnitOfMeasure"].ToString();
                                }
                            }
                            // SalesUPC, limited to 18 characters. As with ALU, the lookup runs
                            // only for values within the limit. UPC is the last item field read,
                            // so its lookup has the final say over ListID and Desc1.
                            if (dt.Columns.Contains("SalesUPC"))
                            {
                                if (row["SalesUPC"].ToString() != string.Empty)
                                {

                                    if (row["SalesUPC"].ToString().Length > 18)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales UPC (" + row["SalesUPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.UPC = row["SalesUPC"].ToString().Substring(0, 18);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.UPC = row["SalesUPC"].ToString();
                                            }

                                        }
                                        else
                                            SOI.UPC = row["SalesUPC"].ToString();
                                    }

                                    else
                                    {
                                        SOI.UPC = row["SalesUPC"].ToString();
                                        // With UPC lookup switched on in the shared settings, the
                                        // result of the lookup becomes the item's ListID.
                                        if (CommonUtilities.GetInstance().UPCLookup)
                                        {
                                            // The UPC goes in the second argument and the ALU slot
                                            // is passed as null.
                                            SOI.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, SOI.UPC, null);
                                            if (SOI.ListID != null)
                                            {
                                                // A found ListID clears Desc1, discarding any
                                                // description set earlier by ItemName or by the ALU
                                                // lookup.
                                                SOI.Desc1 = null;
                                            }
                                        }
                                    }
                                }
                            }
                            // The item is attached only if at least one of the 17 listed
                            // properties is non-null. ListID is not among them. A row with none of
                            // these columns filled adds no line item, but the order header is
                            // still kept.
                            if (SOI.ALU != null || SOI.Associate != null || SOI.Attribute != null || SOI.Commission != null || SOI.Desc1 != null || SOI.Desc2 != null || SOI.Discount != null || SOI.DiscountPercent != null || SOI.DiscountType != null || SOI.ExtendedPrice != null || SOI.Price != null || SOI.Qty != null || SOI.SerialNumber != null || SOI.Size != null || SOI.TaxCode != null || SOI.UnitOfMeasure != null || SOI.UPC != null)
                                entity.SalesOrderItemAdd.Add(SOI);
                            #endregion
                            // Adding the entry here makes it findable by the next rows that carry
                            // the same SalesOrderNumber, which then only add line items.
                            coll.Add(entity);
                        }
                        #endregion
                        #region Row exists
                        else
                        {
                            // A later row of an order that already exists. Only line item columns
                            // are read; this row's header, date and shipping columns are not used
                            // at all, so the first row's values stand.
                            SalesOrderItemAdd SOI = new SalesOrderItemAdd();
                            // Same SalesALU limit of 20 characters. In this branch, a lookup
                            // result goes to ListID instead of Desc1.
                            if (dt.Columns.Contains("SalesALU"))
                            {
                                if (row["SalesALU"].ToString() != string.Empty)
                                {
                                    if (row["SalesALU"].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales ALU (" + row["SalesALU"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            // Cancel here drops only this line item. The order
                                            // entry built from an earlier row stays in coll with
                                            // its earlier items.
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.ALU = row["SalesALU"].ToString().Substring(0, 20);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.ALU = row["SalesALU"].ToString();
                                            }

                                        }
                                        else
                                            SOI.ALU = row["SalesALU"].ToString();
                                    }

                                    else
                                    {
                                        SOI.ALU = row["SalesALU"].ToString();
                                        // The ALU lookup result is stored as ListID. A later
                                        // successful UPC lookup on the same row overwrites it.
                                        if (CommonUtilities.GetInstance().ALULookup)
                                            SOI.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, null, SOI.ALU);
                                    }
                                }
                            }
                            // SalesAssociate for the added item, with the 40-character limit. An
                            // overlong value prompts unless Abort was chosen earlier in the run.
                            if (dt.Columns.Contains("SalesAssociate"))
                            {
                                if (row["SalesAssociate"].ToString() != string.Empty)
                                {
                                    if (row["SalesAssociate"].ToString().Length > 40)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // No ends the whole import with null, even though
                                            // earlier orders were already built; coll is then
                                            // discarded.
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Associate (" + row["SalesAssociate"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Associate = row["SalesAssociate"].ToString().Substring(0, 40);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Associate = row["SalesAssociate"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Associate = row["SalesAssociate"].ToString();
                                    }

                                    else
                                        SOI.Associate = row["SalesAssociate"].ToString();
                                }
                            }
                            // SalesAttribute, limited to 12 characters, on the additional item.
                            if (dt.Columns.Contains("SalesAttribute"))
                            {
                                if (row["SalesAttribute"].ToString() != string.Empty)
                                {
                                    if (row["SalesAttribute"].ToString().Length > 12)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Attribute (" + row["SalesAttribute"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Attribute = row["SalesAttribute"].ToString().Substring(0, 12);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Attribute = row["SalesAttribute"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Attribute = row["SalesAttribute"].ToString();
                                    }

                                    else
                                        SOI.Attribute = row["SalesAttribute"].ToString();
                                }
                            }
                            // SalesCommission on the additional item: numeric text is reformatted
                            // as at least eight integer digits and six decimals, so "2.5" becomes
                            // "00000002.500000".
                            if (dt.Columns.Contains("SalesCommission"))
                            {
                                if (row["SalesCommission"].ToString() != string.Empty)
                                {
                                    decimal n;
                                    if (!decimal.TryParse(row["SalesCommission"].ToString(), out n))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Commission( " + row["SalesCommission"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Commission = row["SalesCommission"].ToString();
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Commission = row["SalesCommission"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Commission = row["SalesCommission"].ToString();
                                    }

                                    else
                                        SOI.Commission = string.Format("{0:00000000.000000}", Convert.ToDouble(row["SalesCommission"].ToString()));
                                }
                            }
                            // ItemName fills Desc1 for the added item, limited to 31 characters.
                            // On Ignore, it keeps the first 30 characters.
                            if (dt.Columns.Contains("ItemName"))
                            {
                                if (row["ItemName"].ToString() != string.Empty)
                                {
                                    if (row["ItemName"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Item Name (" + row["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Desc1 = row["ItemName"].ToString().Substring(0, 30);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Desc1 = row["ItemName"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Desc1 = row["ItemName"].ToString();
                                    }

                                    else
                                        SOI.Desc1 = row["ItemName"].ToString();
                                }

                            }
                            // The department again goes to the shared CommonUtilities instance
                            // rather than to this item, replacing whatever value an earlier row
                            // left there.
                            if (dt.Columns.Contains("ItemInventoryDepartment"))
                            {
                                if (row["ItemInventoryDepartment"].ToString() != string.Empty)
                                {
                                    if (row["ItemInventoryDepartment"].ToString().Length > 30)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This  ItemInventory Department (" + row["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                                            }

                                        }
                                        else
                                            CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                                    }

                                    else
                                        CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                                }
                            }
                            // SalesDesc2 on the added item, limited to 500 characters.
                            if (dt.Columns.Contains("SalesDesc2"))
                            {
                                if (row["SalesDesc2"].ToString() != string.Empty)
                                {
                                    if (row["SalesDesc2"].ToString().Length > 500)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Desc2 (" + row["SalesDesc2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Desc2 = row["SalesDesc2"].ToString().Substring(0, 500);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Desc2 = row["SalesDesc2"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Desc2 = row["SalesDesc2"].ToString();
                                    }

                                    else
                                        SOI.Desc2 = row["SalesDesc2"].ToString();
                                }
                            }
                            // SalesDiscount on the added item gets the numeric test and
                            // formatting.
                            if (dt.Columns.Contains("SalesDiscount"))
                            {
                                if (row["SalesDiscount"].ToString() != string.Empty)
                                {
                                    decimal n;
                                    if (!decimal.TryParse(row["SalesDiscount"].ToString(), out n))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Discount( " + row["SalesDiscount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Discount = row["SalesDiscount"].ToString();
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Discount = row["SalesDiscount"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Discount = row["SalesDiscount"].ToString();
                                    }

                                    else
                                        SOI.Discount = string.Format("{0:00000000.000000}", Convert.ToDouble(row["SalesDiscount"].ToString()));
                                }

                            }
                            // SalesDiscountPercent on the added item: valid numbers are
                            // reformatted, and other text prompts.
                            if (dt.Columns.Contains("SalesDiscountPercent"))
                            {
                                if (row["SalesDiscountPercent"].ToString() != string.Empty)
                                {
                                    decimal n;
                                    if (!decimal.TryParse(row["SalesDiscountPercent"].ToString(), out n))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Discount Percent( " + row["SalesDiscountPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.DiscountPercent = row["SalesDiscountPercent"].ToString();
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.DiscountPercent = row["SalesDiscountPercent"].ToString();
                                            }

                                        }
                                        else
                                            SOI.DiscountPercent = row["SalesDiscountPercent"].ToString();
                                    }

                                    else
                                        SOI.DiscountPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(row["SalesDiscountPercent"].ToString()));
                                }
                            }
                            // SalesDiscountType on the added item, limited to 32 characters.
                            if (dt.Columns.Contains("SalesDiscountType"))
                            {
                                if (row["SalesDiscountType"].ToString() != string.Empty)
                                {
                                    if (row["SalesDiscountType"].ToString().Length > 32)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Discount Type (" + row["SalesDiscountType"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.DiscountType = row["SalesDiscountType"].ToString().Substring(0, 32);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.DiscountType = row["SalesDiscountType"].ToString();
                                            }

                                        }
                                        else
                                            SOI.DiscountType = row["SalesDiscountType"].ToString();
                                    }

                                    else
                                        SOI.DiscountType = row["SalesDiscountType"].ToString();
                                }
                            }
                            // SalesExtendedPrice on the added item gets the numeric test and the
                            // fixed decimal pattern.
                            if (dt.Columns.Contains("SalesExtendedPrice"))
                            {
                                if (row["SalesExtendedPrice"].ToString() != string.Empty)
                                {
                                    decimal n;
                                    if (!decimal.TryParse(row["SalesExtendedPrice"].ToString(), out n))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Extended Price( " + row["SalesExtendedPrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.ExtendedPrice = row["SalesExtendedPrice"].ToString();
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.ExtendedPrice = row["SalesExtendedPrice"].ToString();
                                            }

                                        }
                                        else
                                            SOI.ExtendedPrice = row["SalesExtendedPrice"].ToString();
                                    }

                                    else
                                        SOI.ExtendedPrice = string.Format("{0:00000000.000000}", Convert.ToDouble(row["SalesExtendedPrice"].ToString()));
                                }


                            }
                            // SalesPrice on the added item: "4" becomes "00000004.000000".
                            if (dt.Columns.Contains("SalesPrice"))
                            {
                                if (row["SalesPrice"].ToString() != string.Empty)
                                {
                                    decimal n;
                                    if (!decimal.TryParse(row["SalesPrice"].ToString(), out n))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Price( " + row["SalesPrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Price = row["SalesPrice"].ToString();
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Price = row["SalesPrice"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Price = row["SalesPrice"].ToString();
                                    }

                                    else
                                        SOI.Price = string.Format("{0:00000000.000000}", Convert.ToDouble(row["SalesPrice"].ToString()));
                                }

                            }
                            // SalesQty on the added item is checked for length only, up to 40
                            // characters, and stored as typed.
                            if (dt.Columns.Contains("SalesQty"))
                            {
                                if (row["SalesQty"].ToString() != string.Empty)
                                {
                                    if (row["SalesQty"].ToString().Length > 40)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Qty (" + row["SalesQty"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Qty = row["SalesQty"].ToString().Substring(0, 40);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Qty = row["SalesQty"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Qty = row["SalesQty"].ToString();
                                    }

                                    else
                                        SOI.Qty = row["SalesQty"].ToString();
                                }
                            }
                            // SalesSerialNumber on the added item, limited to 25 characters.
                            if (dt.Columns.Contains("SalesSerialNumber"))
                            {
                                if (row["SalesSerialNumber"].ToString() != string.Empty)
                                {
                                    if (row["SalesSerialNumber"].ToString().Length > 25)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Serial Number (" + row["SalesSerialNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.SerialNumber = row["SalesSerialNumber"].ToString().Substring(0, 25);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.SerialNumber = row["SalesSerialNumber"].ToString();
                                            }

                                        }
                                        else
                                            SOI.SerialNumber = row["SalesSerialNumber"].ToString();
                                    }

                                    else
                                        SOI.SerialNumber = row["SalesSerialNumber"].ToString();
                                }
                            }
                            // SalesSize on the added item, limited to 12 characters.
                            if (dt.Columns.Contains("SalesSize"))
                            {
                                if (row["SalesSize"].ToString() != string.Empty)
                                {
                                    if (row["SalesSize"].ToString().Length > 12)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Size (" + row["SalesSize"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.Size = row["SalesSize"].ToString().Substring(0, 12);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.Size = row["SalesSize"].ToString();
                                            }

                                        }
                                        else
                                            SOI.Size = row["SalesSize"].ToString();
                                    }

                                    else
                                        SOI.Size = row["SalesSize"].ToString();
                                }
                            }
                            // SalesTaxCode on the added item, limited to 40 characters.
                            if (dt.Columns.Contains("SalesTaxCode"))
                            {
                                if (row["SalesTaxCode"].ToString() != string.Empty)
                                {
                                    if (row["SalesTaxCode"].ToString().Length > 40)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales TaxCode (" + row["SalesTaxCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.TaxCode = row["SalesTaxCode"].ToString().Substring(0, 40);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.TaxCode = row["SalesTaxCode"].ToString();
                                            }

                                        }
                                        else
                                            SOI.TaxCode = row["SalesTaxCode"].ToString();
                                    }

                                    else
                                        SOI.TaxCode = row["SalesTaxCode"].ToString();
                                }
                            }
                            // SalesUnitOfMeasure on the added item, limited to 20 characters.
                            if (dt.Columns.Contains("SalesUnitOfMeasure"))
                            {
                                if (row["SalesUnitOfMeasure"].ToString() != string.Empty)
                                {
                                    if (row["SalesUnitOfMeasure"].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales Unit Of Measure (" + row["SalesUnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.UnitOfMeasure = row["SalesUnitOfMeasure"].ToString().Substring(0, 20);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.UnitOfMeasure = row["SalesUnitOfMeasure"].ToString();
                                            }

                                        }
                                        else
                                            SOI.UnitOfMeasure = row["SalesUnitOfMeasure"].ToString();
                                    }

                                    else
                                        SOI.UnitOfMeasure = row["SalesUnitOfMeasure"].ToString();
                                }
                            }
                            // SalesUPC on the added item, limited to 18 characters. The lookup
                            // runs only when the value fits.
                            if (dt.Columns.Contains("SalesUPC"))
                            {
                                if (row["SalesUPC"].ToString() != string.Empty)
                                {
                                    if (row["SalesUPC"].ToString().Length > 18)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr = CommonUtilities.ShowMessage("This Sales UPC (" + row["SalesUPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dr) == "No")
                                                return null;
                                            else if (Convert.ToString(dr) == "Ignore")
                                                SOI.UPC = row["SalesUPC"].ToString().Substring(0, 18);
                                            else if (Convert.ToString(dr) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                SOI.UPC = row["SalesUPC"].ToString();
                                            }

                                        }
                                        else
                                            SOI.UPC = row["SalesUPC"].ToString();
                                    }

                                    else
                                    {
                                        SOI.UPC = row["SalesUPC"].ToString();
                                        if (CommonUtilities.GetInstance().UPCLookup)
                                        {
                                            // A UPC match replaces any ListID the ALU lookup set
                                            // above, because UPC is read after ALU.
                                            SOI.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, SOI.UPC, null);
                                            if (SOI.ListID != null)
                                            {
                                                // A found ListID also clears a Desc1 taken from
                                                // ItemName on this row.
                                                SOI.Desc1 = null;
                                            }
                                        }
                                    }
                                }
                            }
                            // The item is appended to the existing order only if at least one of
                            // the 17 listed properties was set. Otherwise the row changes nothing,
                            // though it still counted toward progress.
                            if (SOI.ALU != null || SOI.Associate != null || SOI.Attribute != null || SOI.Commission != null || SOI.Desc1 != null || SOI.Desc2 != null || SOI.Discount != null || SOI.DiscountPercent != null || SOI.DiscountType != null || SOI.ExtendedPrice != null || SOI.Price != null || SOI.Qty != null || SOI.SerialNumber != null || SOI.Size != null || SOI.TaxCode != null || SOI.UnitOfMeasure != null || SOI.UPC != null)
                                entity.SalesOrderItemAdd.Add(SOI);
                            #endregion
                        }

                    }
                    else
                    {
                        // The table has no SalesOrderNumber column. Each non-blank row builds its
                        // own entry with header, shipping block and one line item, and is added to
                        // coll at the end. Two rows with identical values still become two
                        // separate orders.
                        entity = new POSSalesOrderQBEntry();
                        #region SalesOrder Header Information

                        // Associate header field for this standalone order, limited to 40
                        // characters.
                        if (dt.Columns.Contains("Associate"))
                        {
                            if (row["Associate"].ToString() != string.Empty)
                            {

                                if (row["Associate"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // The answers work as in the grouped branch. Cancel drops
                                        // this row's order entirely, because coll.Add comes only
                                        // at the end of the block.
                                        DialogResult result = CommonUtilities.ShowMessage("This Associate (" + row["Associate"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            entity.Associate = row["Associate"].ToString().Substring(0, 40);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            entity.Associate = row["Associate"].ToString();
                                        }

                                    }
                                    else
                                        entity.Associate = row["Associate"].ToString();
                                }

                                else
                                    entity.Associate = row["Associate"].ToString();
                            }
                        }
                        // Cashier for this standalone order, limited to 16 characters.
                        if (dt.Columns.Contains("Cashier"))
                        {
                            if (row["Cashier"].ToString() != string.Empty)
                            {

                                if (row["Cashier"].ToString().Length > 16)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Cashier (" + row["Cashier"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            entity.Cashier = row["Cashier"].ToString().Substring(0, 16);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            entity.Cashier = row["Cashier"].ToString();
                                        }

                                    }
                                    else
                                        entity.Cashier = row["Cashier"].ToString();
                                }

                                else
                                    entity.Cashier = row["Cashier"].ToString();
                            }
                        }
                        // CustomerFullName goes into CustomerListID, limited to 31 characters.
                        if (dt.Columns.Contains("CustomerFullName"))
                        {
                            if (row["CustomerFullName"].ToString() != string.Empty)
                            {
                                if (row["CustomerFullName"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Customer FullName (" + row["CustomerFullName"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            entity.CustomerListID = row["CustomerFullName"].ToString().Substring(0, 31);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            entity.CustomerListID = row["CustomerFullName"].ToString();
                                        }

                                    }
                                    else
                                        entity.CustomerListID = row["CustomerFullName"].ToString();
                                }

                                else
                                    entity.CustomerListID = row["CustomerFullName"].ToString();
                            }
                        }
                        // Discount for this standalone order gets the numeric test and the
                        // eight-by-six pattern.
                        if (dt.Columns.Contains("Discount"))
                        {
                            if (row["Discount"].ToString() != string.Empty)
                            {
                                decimal n;
                                if (!decimal.TryParse(row["Discount"].ToString(), out n))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Discount( " + row["Discount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            entity.Discount = row["Discount"].ToString();
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            entity.Discount = row["Discount"].ToString();
                                        }

                                    }
                                    else
                                        entity.Discount = row["Discount"].ToString();
                                }

                                else
                                    entity.Discount = string.Format("{0:00000000.000000}", Convert.ToDouble(row["Discount"].ToString()));
                            }
                        }
                        // DiscountPercent for this standalone order: numbers are reformatted, and
                        // other text prompts.
                        if (dt.Columns.Contains("DiscountPercent"))
                        {
                            if (row["DiscountPercent"].ToString() != string.Empty)
                            {
                                decimal n;
                                if (!decimal.TryParse(row["DiscountPercent"].ToString(), out n))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This DiscountPercent( " + row["DiscountPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            entity.DiscountPercent = row["DiscountPercent"].ToString();
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            entity.DiscountPercent = row["DiscountPercent"].ToString();
                                        }

                                    }
                                    else
                                        entity.DiscountPercent = row["DiscountPercent"].ToString();
                                }

                                else
                                    entity.DiscountPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(row["DiscountPercent"].ToString()));
                            }
                        }
                        // Instructions for this standalone order, limited to 2000 characters.
                        if (dt.Columns.Contains("Instructions"))
                        {
                            if (row["Instructions"].ToString() != string.Empty)
                            {

                                if (row["Instructions"].ToString().Length > 2000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Instructions (" + row["Instructions"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            entity.Instructions = row["Instructions"].ToString().Substring(0, 2000);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            entity.Instructions = row["Instructions"].ToString();
                                        }

                                    }
                                    else
                                        entity.Instructions = row["Instructions"].ToString();
                                }

                                else
                                    entity.Instructions = row["Instructions"].ToString();
                            }
                        }
                        // PriceLevelNumber, limited to 5 characters and checked for length only.
                        if (dt.Columns.Contains("PriceLevelNumber"))
                        {
                            if (row["PriceLevelNumber"].ToString() != string.Empty)
                            {

                                if (row["PriceLevelNumber"].ToString().Length > 5)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This PriceLevelNumber(" + row["PriceLevelNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            entity.PriceLevelNumber = row["PriceLevelNumber"].ToString().Substring(0, 5);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            entity.PriceLevelNumber = row["PriceLevelNumber"].ToString();
                                        }

                                    }
                                    else
                                        entity.PriceLevelNumber = row["PriceLevelNumber"].ToString();
                                }

                                else
                                    entity.PriceLevelNumber = row["PriceLevelNumber"].ToString();
                            }
                        }
                        // PromoCode, limited to 10 characters.
                        if (dt.Columns.Contains("PromoCode"))
                        {
                            if (row["PromoCode"].ToString() != string.Empty)
                            {

                                if (row["PromoCode"].ToString().Length > 10)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This PromoCode (" + row["PromoCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            entity.PromoCode = row["PromoCode"].ToString().Substring(0, 10);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            entity.PromoCode = row["PromoCode"].ToString();
                                        }

                                    }
                                    else
                                        entity.PromoCode = row["PromoCode"].ToString();
                                }

                                else
                                    entity.PromoCode = row["PromoCode"].ToString();
                            }
                        }
                        // This test always fails, because this branch runs only when the table has
                        // no SalesOrderNumber column, so SalesOrderNumber stays unset here.
                        if (dt.Columns.Contains("SalesOrderNumber"))
                        {
                            if (row["SalesOrderNumber"].ToString() != string.Empty)
                            {
                                if (row["SalesOrderNumber"].ToString().Length > 32)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This SalesOrderNumber (" + row["SalesOrderNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            entity.SalesOrderNumber = row["SalesOrderNumber"].ToString().Substring(0, 32);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            entity.SalesOrderNumber = row["SalesOrderNumber"].ToString();
                                        }

                                    }
                                    else
                                        entity.SalesOrderNumber = row["SalesOrderNumber"].ToString();
                                }

                                else
                                    entity.SalesOrderNumber = row["SalesOrderNumber"].ToString();
                            }
                        }
                        // SalesOrderStatusDesc, limited to 10 characters.
                        if (dt.Columns.Contains("SalesOrderStatusDesc"))
                        {
                            if (row["SalesOrderStatusDesc"].ToString() != string.Empty)
                            {

                                if (row["SalesOrderStatusDesc"].ToString().Length > 10)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales Order Status Desc (" + row["SalesOrderStatusDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            entity.SalesOrderStatusDesc = row["SalesOrderStatusDesc"].ToString().Substring(0, 10);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            entity.SalesOrderStatusDesc = row["SalesOrderStatusDesc"].ToString();
                                        }

                                    }
                                    else
                                        entity.SalesOrderStatusDesc = row["SalesOrderStatusDesc"].ToString();
                                }

                                else
                                    entity.SalesOrderStatusDesc = row["SalesOrderStatusDesc"].ToString();
                            }
                        }
                        // SalesOrderType is matched to the enum with letter case ignored. Text
                        // that matches nothing is kept raw, without a prompt.
                        if (dt.Columns.Contains("SalesOrderType"))
                        {
                            if (row["SalesOrderType"].ToString() != string.Empty)
                            {
                                try
                                {
                                    entity.SalesOrderType = Convert.ToString((SalesOrderType)Enum.Parse(typeof(SalesOrderType), row["SalesOrderType"].ToString(), true));
                                }
                                catch
                                {
                                    entity.SalesOrderType = row["SalesOrderType"].ToString();
                                }
                            }
                        }
                        // TaxCategory, limited to 20 characters.
                        if (dt.Columns.Contains("TaxCategory"))
                        {
                            if (row["TaxCategory"].ToString() != string.Empty)
                            {

                                if (row["TaxCategory"].ToString().Length > 20)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Tax Category(" + row["TaxCategory"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            entity.TaxCategory = row["TaxCategory"].ToString().Substring(0, 20);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            entity.TaxCategory = row["TaxCategory"].ToString();
                                        }

                                    }
                                    else
                                        entity.TaxCategory = row["TaxCategory"].ToString();
                                }

                                else
                                    entity.TaxCategory = row["TaxCategory"].ToString();
                            }
                        }
                        // TxnDate is handled as in the grouped branch: current-culture parse
                        // first, then the exact day-first pattern, then the prompt.
                        if (dt.Columns.Contains("TxnDate"))
                        {
                            if ((row["TxnDate"].ToString() != "<None>") && (row["TxnDate"].ToString() != string.Empty))
                            {
                                strDate = row["TxnDate"].ToString();
                                if (!DateTime.TryParse(strDate, out dateValue))
                                {
                                    #region Try Convert In dd/mm/yyyy
                                    DateTime dateConvert = new DateTime();
                                    bool ChkValidDate = false;
                                    try
                                    {
                                        // Day-first fallback read with the invariant culture. It
                                        // succeeds only for a two-digit day, a two-digit month and
                                        // a four-digit year separated by slashes.
                                        dateConvert = DateTime.ParseExact(strDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        ChkValidDate = true;
                                    }
                                    catch { ChkValidDate = false; }
                                    #endregion
                                    // Unreadable date: Ignore and Abort store the text as typed,
                                    // not in year-month-day form.
                                    if (!ChkValidDate)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + strDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                entity.TxnDate = strDate;
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                entity.TxnDate = strDate;
                                            }
                                        }
                                        else
                                            entity.TxnDate = strDate;
                                    }
                                    else
                                    {
                                        // The exact-pattern result is written as yyyy-MM-dd, the
                                        // same form the current-culture route produces.
                                        dateValue = dateConvert;
                                        entity.TxnDate = dateConvert.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    // The current-culture parse succeeded, so the text is read
                                    // again and written as year-month-day, with any time part
                                    // dropped.
                                    dateValue = Convert.ToDateTime(strDate);
                                    entity.TxnDate = DateTime.Parse(strDate).ToString("yyyy-MM-dd");
                                }
                            }
                        }
                        #endregion
                        #region ShippingInformation
                        // Shipping block for this standalone order. It is attached only if an
                        // address, name or phone field is set.
                        ShippingInformation SC = new ShippingInformation();
                        // ShipAddressName, limited to 32 characters.
                        if (dt.Columns.Contains("ShipAddressName"))
                        {
                            if (row["ShipAddressName"].ToString() != string.Empty)
                            {
                                if (row["ShipAddressName"].ToString().Length > 32)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This ShipAddressName (" + row["ShipAddressName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SC.AddressName = row["ShipAddressName"].ToString().Substring(0, 32);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SC.AddressName = row["ShipAddressName"].ToString();
                                        }

                                    }
                                    else
                                        SC.AddressName = row["ShipAddressName"].ToString();
                                }

                                else
                                    SC.AddressName = row["ShipAddressName"].ToString();
                            }
                        }
                        // ShipCity, limited to 31 characters.
                        if (dt.Columns.Contains("ShipCity"))
                        {
                            if (row["ShipCity"].ToString() != string.Empty)
                            {
                                if (row["ShipCity"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This ShipCity (" + row["ShipCity"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SC.City = row["ShipCity"].ToString().Substring(0, 31);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SC.City = row["ShipCity"].ToString();
                                        }

                                    }
                                    else
                                        SC.City = row["ShipCity"].ToString();
                                }

                                else
                                    SC.City = row["ShipCity"].ToString();
                            }
                        }
                        // ShipCompanyName, limited to 41 characters.
                        if (dt.Columns.Contains("ShipCompanyName"))
                        {
                            if (row["ShipCompanyName"].ToString() != string.Empty)
                            {

                                if (row["ShipCompanyName"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This ShipCompanyName (" + row["ShipCompanyName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SC.CompanyName = row["ShipCompanyName"].ToString().Substring(0, 41);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SC.CompanyName = row["ShipCompanyName"].ToString();
                                        }

                                    }
                                    else
                                        SC.CompanyName = row["ShipCompanyName"].ToString();
                                }

                                else
                                    SC.CompanyName = row["ShipCompanyName"].ToString();
                            }
                        }
                        // ShipCountry, limited to 32 characters.
                        if (dt.Columns.Contains("ShipCountry"))
                        {
                            if (row["ShipCountry"].ToString() != string.Empty)
                            {

                                if (row["ShipCountry"].ToString().Length > 32)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This ShipCountry (" + row["ShipCountry"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SC.Country = row["ShipCountry"].ToString().Substring(0, 32);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SC.Country = row["ShipCountry"].ToString();
                                        }

                                    }
                                    else
                                        SC.Country = row["ShipCountry"].ToString();
                                }

                                else
                                    SC.Country = row["ShipCountry"].ToString();
                            }
                        }
                        // ShipFullName, limited to 40 characters.
                        if (dt.Columns.Contains("ShipFullName"))
                        {
                            if (row["ShipFullName"].ToString() != string.Empty)
                            {

                                if (row["ShipFullName"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This ShipFullName (" + row["ShipFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SC.FullName = row["ShipFullName"].ToString().Substring(0, 40);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SC.FullName = row["ShipFullName"].ToString();
                                        }

                                    }
                                    else
                                        SC.FullName = row["ShipFullName"].ToString();
                                }

                                else
                                    SC.FullName = row["ShipFullName"].ToString();
                            }
                        }
                        // ShipPhone, limited to 40 characters, with no format check.
                        if (dt.Columns.Contains("ShipPhone"))
                        {
                            if (row["ShipPhone"].ToString() != string.Empty)
                            {

                                if (row["ShipPhone"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Ship Phone (" + row["ShipPhone"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SC.Phone = row["ShipPhone"].ToString().Substring(0, 40);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SC.Phone = row["ShipPhone"].ToString();
                                        }

                                    }
                                    else
                                        SC.Phone = row["ShipPhone"].ToString();
                                }

                                else
                                    SC.Phone = row["ShipPhone"].ToString();
                            }
                        }
                        // ShipPhone2, limited to 40 characters.
                        if (dt.Columns.Contains("ShipPhone2"))
                        {
                            if (row["ShipPhone2"].ToString() != string.Empty)
                            {

                                if (row["ShipPhone2"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Ship Phone2 (" + row["ShipPhone2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SC.Phone2 = row["ShipPhone2"].ToString().Substring(0, 40);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SC.Phone2 = row["ShipPhone2"].ToString();
                                        }

                                    }
                                    else
                                        SC.Phone2 = row["ShipPhone2"].ToString();
                                }

                                else
                                    SC.Phone2 = row["ShipPhone2"].ToString();
                            }
                        }
                        // ShipPhone3, limited to 40 characters.
                        if (dt.Columns.Contains("ShipPhone3"))
                        {
                            if (row["ShipPhone3"].ToString() != string.Empty)
                            {

                                if (row["ShipPhone3"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Ship Phone3 (" + row["ShipPhone3"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SC.Phone3 = row["ShipPhone3"].ToString().Substring(0, 40);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SC.Phone3 = row["ShipPhone3"].ToString();
                                        }

                                    }
                                    else
                                        SC.Phone3 = row["ShipPhone3"].ToString();
                                }

                                else
                                    SC.Phone3 = row["ShipPhone3"].ToString();
                            }
                        }
                        // ShipPhone4, limited to 40 characters.
                        if (dt.Columns.Contains("ShipPhone4"))
                        {
                            if (row["ShipPhone4"].ToString() != string.Empty)
                            {

                                if (row["ShipPhone4"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Ship Phone4 (" + row["ShipPhone4"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SC.Phone4 = row["ShipPhone4"].ToString().Substring(0, 40);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SC.Phone4 = row["ShipPhone4"].ToString();
                                        }

                                    }
                                    else
                                        SC.Phone4 = row["ShipPhone4"].ToString();
                                }

                                else
                                    SC.Phone4 = row["ShipPhone4"].ToString();
                            }
                        }
                        // ShipPostalCode, limited to 10 characters.
                        if (dt.Columns.Contains("ShipPostalCode"))
                        {
                            if (row["ShipPostalCode"].ToString() != string.Empty)
                            {

                                if (row["ShipPostalCode"].ToString().Length > 10)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This ShipPostalCode (" + row["ShipPostalCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SC.PostalCode = row["ShipPostalCode"].ToString().Substring(0, 10);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SC.PostalCode = row["ShipPostalCode"].ToString();
                                        }

                                    }
                                    else
                                        SC.PostalCode = row["ShipPostalCode"].ToString();
                                }

                                else
                                    SC.PostalCode = row["ShipPostalCode"].ToString();
                            }
                        }
                        // ShipBy, limited to 50 characters.
                        if (dt.Columns.Contains("ShipBy"))
                        {
                            if (row["ShipBy"].ToString() != string.Empty)
                            {

                                if (row["ShipBy"].ToString().Length > 50)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This ShipBy (" + row["ShipBy"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SC.ShipBy = row["ShipBy"].ToString().Substring(0, 50);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SC.ShipBy = row["ShipBy"].ToString();
                                        }

                                    }
                                    else
                                        SC.ShipBy = row["ShipBy"].ToString();
                                }

                                else
                                    SC.ShipBy = row["ShipBy"].ToString();
                            }
                        }
                        // The Shipping amount gets the numeric test; "7.25" becomes
                        // "00000007.250000".
                        if (dt.Columns.Contains("Shipping"))
                        {
                            if (row["Shipping"].ToString() != string.Empty)
                            {
                                decimal n;
                                if (!decimal.TryParse(row["Shipping"].ToString(), out n))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Shipping ( " + row["Shipping"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SC.Shipping = row["Shipping"].ToString();
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SC.Shipping = row["Shipping"].ToString();
                                        }

                                    }
                                    else
                                        SC.Shipping = row["Shipping"].ToString();
                                }

                                else
                                    SC.Shipping = string.Format("{0:00000000.000000}", Convert.ToDouble(row["Shipping"].ToString()));
                            }
                        }
                        // ShipState, limited to 21 characters.
                        if (dt.Columns.Contains("ShipState"))
                        {
                            if (row["ShipState"].ToString() != string.Empty)
                            {

                                if (row["ShipState"].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This ShipState (" + row["ShipState"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SC.State = row["ShipState"].ToString().Substring(0, 21);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SC.State = row["ShipState"].ToString();
                                        }

                                    }
                                    else
                                        SC.State = row["ShipState"].ToString();
                                }

                                else
                                    SC.State = row["ShipState"].ToString();
                            }
                        }
                        // ShipStreet, limited to 41 characters.
                        if (dt.Columns.Contains("ShipStreet"))
                        {
                            if (row["ShipStreet"].ToString() != string.Empty)
                            {

                                if (row["ShipStreet"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This ShipStreet (" + row["ShipStreet"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SC.Street = row["ShipStreet"].ToString().Substring(0, 41);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SC.Street = row["ShipStreet"].ToString();
                                        }

                                    }
                                    else
                                        SC.Street = row["ShipStreet"].ToString();
                                }

                                else
                                    SC.Street = row["ShipStreet"].ToString();
                            }
                        }
                        // ShipStreet2, limited to 41 characters.
                        if (dt.Columns.Contains("ShipStreet2"))
                        {
                            if (row["ShipStreet2"].ToString() != string.Empty)
                            {

                                if (row["ShipStreet2"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This ShipStreet2 (" + row["ShipStreet2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SC.Street2 = row["ShipStreet2"].ToString().Substring(0, 41);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SC.Street2 = row["ShipStreet2"].ToString();
                                        }

                                    }
                                    else
                                        SC.Street2 = row["ShipStreet2"].ToString();
                                }

                                else
                                    SC.Street2 = row["ShipStreet2"].ToString();
                            }
                        }
                        // The same 13-property test as in the grouped branch; ShipBy and Shipping
                        // alone do not attach the block.
                        if (SC.AddressName != null || SC.City != null || SC.CompanyName != null || SC.Country != null || SC.FullName != null || SC.Phone != null || SC.Phone2 != null || SC.Phone3 != null || SC.Phone4 != null || SC.PostalCode != null || SC.State != null || SC.Street != null || SC.Street2 != null)
                            entity.ShippingInformation.Add(SC);
                        #endregion
                        #region "SalesOrderItemAdd"
                        // The single line item of this standalone order.
                        SalesOrderItemAdd SOI = new SalesOrderItemAdd();
                        // SalesALU, limited to 20 characters. When the value fits and ALU lookup
                        // is on, the result becomes ListID.
                        if (dt.Columns.Contains("SalesALU"))
                        {
                            if (row["SalesALU"].ToString() != string.Empty)
                            {

                                if (row["SalesALU"].ToString().Length > 20)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales ALU (" + row["SalesALU"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.ALU = row["SalesALU"].ToString().Substring(0, 20);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.ALU = row["SalesALU"].ToString();
                                        }

                                    }
                                    else
                                        SOI.ALU = row["SalesALU"].ToString();
                                }

                                else
                                {
                                    SOI.ALU = row["SalesALU"].ToString();
                                    if (CommonUtilities.GetInstance().ALULookup)
                                    {
                                        // In this branch, as for existing orders, the ALU lookup
                                        // result is stored as ListID rather than Desc1.
                                        SOI.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, null, SOI.ALU);
                                    }
                                }
                            }
                        }
                        // SalesAssociate, limited to 40 characters.
                        if (dt.Columns.Contains("SalesAssociate"))
                        {
                            if (row["SalesAssociate"].ToString() != string.Empty)
                            {

                                if (row["SalesAssociate"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales Associate (" + row["SalesAssociate"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.Associate = row["SalesAssociate"].ToString().Substring(0, 40);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.Associate = row["SalesAssociate"].ToString();
                                        }

                                    }
                                    else
                                        SOI.Associate = row["SalesAssociate"].ToString();
                                }

                                else
                                    SOI.Associate = row["SalesAssociate"].ToString();
                            }
                        }
                        // SalesAttribute, limited to 12 characters.
                        if (dt.Columns.Contains("SalesAttribute"))
                        {
                            if (row["SalesAttribute"].ToString() != string.Empty)
                            {

                                if (row["SalesAttribute"].ToString().Length > 12)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales Attribute (" + row["SalesAttribute"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.Attribute = row["SalesAttribute"].ToString().Substring(0, 12);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.Attribute = row["SalesAttribute"].ToString();
                                        }

                                    }
                                    else
                                        SOI.Attribute = row["SalesAttribute"].ToString();
                                }

                                else
                                    SOI.Attribute = row["SalesAttribute"].ToString();
                            }
                        }
                        // SalesCommission gets the numeric test and the eight-by-six pattern.
                        if (dt.Columns.Contains("SalesCommission"))
                        {
                            if (row["SalesCommission"].ToString() != string.Empty)
                            {
                                decimal n;
                                if (!decimal.TryParse(row["SalesCommission"].ToString(), out n))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales Commission( " + row["SalesCommission"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.Commission = row["SalesCommission"].ToString();
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.Commission = row["SalesCommission"].ToString();
                                        }

                                    }
                                    else
                                        SOI.Commission = row["SalesCommission"].ToString();
                                }

                                else
                                    SOI.Commission = string.Format("{0:00000000.000000}", Convert.ToDouble(row["SalesCommission"].ToString()));
                            }
                        }
                        // ItemName fills Desc1, limited to 31 characters; on Ignore it keeps 30.
                        if (dt.Columns.Contains("ItemName"))
                        {
                            if (row["ItemName"].ToString() != string.Empty)
                            {
                                if (row["ItemName"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Item Name (" + row["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.Desc1 = row["ItemName"].ToString().Substring(0, 30);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.Desc1 = row["ItemName"].ToString();
                                        }

                                    }
                                    else
                                        SOI.Desc1 = row["ItemName"].ToString();
                                }

                                else
                                    SOI.Desc1 = row["ItemName"].ToString();
                            }
                        }


                        // The department is written to the shared CommonUtilities instance and
                        // persists there for later rows.
                        if (dt.Columns.Contains("ItemInventoryDepartment"))
                        {
                            if (row["ItemInventoryDepartment"].ToString() != string.Empty)
                            {

                                if (row["ItemInventoryDepartment"].ToString().Length > 30)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This  ItemInventory Department (" + row["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                                        }

                                    }
                                    else
                                        CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                                }

                                else
                                    CommonUtilities.GetInstance().Department = row["ItemInventoryDepartment"].ToString();
                            }
                        }
                        // SalesDesc2, limited to 500 characters.
                        if (dt.Columns.Contains("SalesDesc2"))
                        {
                            if (row["SalesDesc2"].ToString() != string.Empty)
                            {

                                if (row["SalesDesc2"].ToString().Length > 500)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales Desc2 (" + row["SalesDesc2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.Desc2 = row["SalesDesc2"].ToString().Substring(0, 500);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.Desc2 = row["SalesDesc2"].ToString();
                                        }

                                    }
                                    else
                                        SOI.Desc2 = row["SalesDesc2"].ToString();
                                }

                                else
                                    SOI.Desc2 = row["SalesDesc2"].ToString();
                            }
                        }
                        // SalesDiscount gets the numeric test and formatting.
                        if (dt.Columns.Contains("SalesDiscount"))
                        {
                            if (row["SalesDiscount"].ToString() != string.Empty)
                            {
                                decimal n;
                                if (!decimal.TryParse(row["SalesDiscount"].ToString(), out n))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales Discount( " + row["SalesDiscount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.Discount = row["SalesDiscount"].ToString();
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.Discount = row["SalesDiscount"].ToString();
                                        }

                                    }
                                    else
                                        SOI.Discount = row["SalesDiscount"].ToString();
                                }

                                else
                                    SOI.Discount = string.Format("{0:00000000.000000}", Convert.ToDouble(row["SalesDiscount"].ToString()));
                            }

                        }
                        // SalesDiscountPercent gets the numeric test and formatting.
                        if (dt.Columns.Contains("SalesDiscountPercent"))
                        {
                            if (row["SalesDiscountPercent"].ToString() != string.Empty)
                            {
                                decimal n;
                                if (!decimal.TryParse(row["SalesDiscountPercent"].ToString(), out n))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales Discount Percent( " + row["SalesDiscountPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.DiscountPercent = row["SalesDiscountPercent"].ToString();
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.DiscountPercent = row["SalesDiscountPercent"].ToString();
                                        }

                                    }
                                    else
                                        SOI.DiscountPercent = row["SalesDiscountPercent"].ToString();
                                }

                                else
                                    SOI.DiscountPercent = string.Format("{0:00000000.000000}", Convert.ToDouble(row["SalesDiscountPercent"].ToString()));
                            }
                        }
                        // SalesDiscountType, limited to 32 characters.
                        if (dt.Columns.Contains("SalesDiscountType"))
                        {
                            if (row["SalesDiscountType"].ToString() != string.Empty)
                            {

                                if (row["SalesDiscountType"].ToString().Length > 32)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales Discount Type (" + row["SalesDiscountType"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.DiscountType = row["SalesDiscountType"].ToString().Substring(0, 32);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.DiscountType = row["SalesDiscountType"].ToString();
                                        }

                                    }
                                    else
                                        SOI.DiscountType = row["SalesDiscountType"].ToString();
                                }

                                else
                                    SOI.DiscountType = row["SalesDiscountType"].ToString();
                            }
                        }
                        // SalesExtendedPrice gets the numeric test and formatting.
                        if (dt.Columns.Contains("SalesExtendedPrice"))
                        {
                            if (row["SalesExtendedPrice"].ToString() != string.Empty)
                            {
                                decimal n;
                                if (!decimal.TryParse(row["SalesExtendedPrice"].ToString(), out n))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales Extended Price( " + row["SalesExtendedPrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.ExtendedPrice = row["SalesExtendedPrice"].ToString();
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.ExtendedPrice = row["SalesExtendedPrice"].ToString();
                                        }

                                    }
                                    else
                                        SOI.ExtendedPrice = row["SalesExtendedPrice"].ToString();
                                }

                                else
                                    SOI.ExtendedPrice = string.Format("{0:00000000.000000}", Convert.ToDouble(row["SalesExtendedPrice"].ToString()));
                            }


                        }
                        // SalesPrice gets the numeric test and formatting.
                        if (dt.Columns.Contains("SalesPrice"))
                        {
                            if (row["SalesPrice"].ToString() != string.Empty)
                            {
                                decimal n;
                                if (!decimal.TryParse(row["SalesPrice"].ToString(), out n))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales Price( " + row["SalesPrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.Price = row["SalesPrice"].ToString();
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.Price = row["SalesPrice"].ToString();
                                        }

                                    }
                                    else
                                        SOI.Price = row["SalesPrice"].ToString();
                                }

                                else
                                    SOI.Price = string.Format("{0:00000000.000000}", Convert.ToDouble(row["SalesPrice"].ToString()));
                            }

                        }
                        // SalesQty is checked for length only, up to 40 characters.
                        if (dt.Columns.Contains("SalesQty"))
                        {
                            if (row["SalesQty"].ToString() != string.Empty)
                            {

                                if (row["SalesQty"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales Qty (" + row["SalesQty"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.Qty = row["SalesQty"].ToString().Substring(0, 40);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.Qty = row["SalesQty"].ToString();
                                        }

                                    }
                                    else
                                        SOI.Qty = row["SalesQty"].ToString();
                                }

                                else
                                    SOI.Qty = row["SalesQty"].ToString();
                            }
                        }
                        // SalesSerialNumber, limited to 25 characters.
                        if (dt.Columns.Contains("SalesSerialNumber"))
                        {
                            if (row["SalesSerialNumber"].ToString() != string.Empty)
                            {

                                if (row["SalesSerialNumber"].ToString().Length > 25)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales Serial Number (" + row["SalesSerialNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.SerialNumber = row["SalesSerialNumber"].ToString().Substring(0, 25);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.SerialNumber = row["SalesSerialNumber"].ToString();
                                        }

                                    }
                                    else
                                        SOI.SerialNumber = row["SalesSerialNumber"].ToString();
                                }

                                else
                                    SOI.SerialNumber = row["SalesSerialNumber"].ToString();
                            }
                        }
                        // SalesSize, limited to 12 characters.
                        if (dt.Columns.Contains("SalesSize"))
                        {
                            if (row["SalesSize"].ToString() != string.Empty)
                            {

                                if (row["SalesSize"].ToString().Length > 12)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales Size (" + row["SalesSize"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.Size = row["SalesSize"].ToString().Substring(0, 12);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.Size = row["SalesSize"].ToString();
                                        }

                                    }
                                    else
                                        SOI.Size = row["SalesSize"].ToString();
                                }

                                else
                                    SOI.Size = row["SalesSize"].ToString();
                            }
                        }
                        // SalesTaxCode, limited to 40 characters.
                        if (dt.Columns.Contains("SalesTaxCode"))
                        {
                            if (row["SalesTaxCode"].ToString() != string.Empty)
                            {

                                if (row["SalesTaxCode"].ToString().Length > 40)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales TaxCode (" + row["SalesTaxCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.TaxCode = row["SalesTaxCode"].ToString().Substring(0, 40);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.TaxCode = row["SalesTaxCode"].ToString();
                                        }

                                    }
                                    else
                                        SOI.TaxCode = row["SalesTaxCode"].ToString();
                                }

                                else
                                    SOI.TaxCode = row["SalesTaxCode"].ToString();
                            }
                        }
                        // SalesUnitOfMeasure, limited to 20 characters.
                        if (dt.Columns.Contains("SalesUnitOfMeasure"))
                        {
                            if (row["SalesUnitOfMeasure"].ToString() != string.Empty)
                            {

                                if (row["SalesUnitOfMeasure"].ToString().Length > 20)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales Unit Of Measure (" + row["SalesUnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.UnitOfMeasure = row["SalesUnitOfMeasure"].ToString().Substring(0, 20);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.UnitOfMeasure = row["SalesUnitOfMeasure"].ToString();
                                        }

                                    }
                                    else
                                        SOI.UnitOfMeasure = row["SalesUnitOfMeasure"].ToString();
                                }

                                else
                                    SOI.UnitOfMeasure = row["SalesUnitOfMeasure"].ToString();
                            }
                        }
                        // SalesUPC, limited to 18 characters. It is read last, so a successful
                        // lookup overrides both the ALU-derived ListID and Desc1.
                        if (dt.Columns.Contains("SalesUPC"))
                        {
                            if (row["SalesUPC"].ToString() != string.Empty)
                            {

                                if (row["SalesUPC"].ToString().Length > 18)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr = CommonUtilities.ShowMessage("This Sales UPC (" + row["SalesUPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dr) == "No")
                                            return null;
                                        else if (Convert.ToString(dr) == "Ignore")
                                            SOI.UPC = row["SalesUPC"].ToString().Substring(0, 18);
                                        else if (Convert.ToString(dr) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            SOI.UPC = row["SalesUPC"].ToString();
                                        }

                                    }
                                    else
                                        SOI.UPC = row["SalesUPC"].ToString();
                                }

                                else
                                {
                                    SOI.UPC = row["SalesUPC"].ToString();
                                    if (CommonUtilities.GetInstance().UPCLookup)
                                    {
                                        // The UPC lookup replaces ListID when UPC lookup is on.
                                        SOI.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, SOI.UPC, null);
                                        if (SOI.ListID != null)
                                        {
                                            // A found ListID clears the ItemName description for
                                            // this standalone item.
                                            SOI.Desc1 = null;
                                        }
                                    }
                                }
                            }
                        }
                        // The line item is attached only if at least one of the 17 listed
                        // properties is set.
                        if (SOI.ALU != null || SOI.Associate != null || SOI.Attribute != null || SOI.Commission != null || SOI.Desc1 != null || SOI.Desc2 != null || SOI.Discount != null || SOI.DiscountPercent != null || SOI.DiscountType != null || SOI.ExtendedPrice != null || SOI.Price != null || SOI.Qty != null || SOI.SerialNumber != null || SOI.Size != null || SOI.TaxCode != null || SOI.UnitOfMeasure != null || SOI.UPC != null)
                            entity.SalesOrderItemAdd.Add(SOI);
                        #endregion
                        // Each standalone order is added as soon as its row is complete. No lookup
                        // by number ever happens for these entries.
                        coll.Add(entity);
                    }

                }
                else
                {
                    // Cancellation is pending, so the method returns null instead of the partial
                    // collection, and the caller receives nothing from the cancelled run.
                    return null;
                }


            }


            // Reached after every row was processed, skipped or cancelled through a prompt. The
            // collection can be empty if every row was blank or answered with Cancel.
            return coll;
        }
        #endregion
    }
}
