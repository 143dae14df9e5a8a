/*
 * Turns each row of a DataTable into QuickBooks POS inventory cost adjustment entries and returns
 * them as one collection, or null if the import is stopped. Rows that share a RefNumber value are
 * grouped: the first such row creates an entry with its header fields and a line, and later rows
 * only add lines to that entry. Without a RefNumber column, every row becomes its own entry. Each
 * over-long or unparsable value opens a dialog whose answer skips the row, stops the whole import,
 * truncates the value, or keeps it and stops asking for the rest of the run. Progress and the "n
 * of m records" text go to the TransactionImporter form's background worker and the
 * CommonUtilities singleton while the rows are read.
 */
using System;
using System.Linq;
using DataProcessingBlocks;
using System.Windows.Forms;
using EDI.Constant;
using System.ComponentModel;

using System.Threading;
using System.Globalization;
using System.Data.OleDb;
using System.Data;


namespace POSDataProcessingImportClass
{
    /// <summary>
    /// Holds one shared import instance and the two run flags that the row loop reads and sets
    /// while it builds cost adjustment entries.
    /// </summary>
    public class ImportPOSInventoryCostAdjustClass
    {
        /// <summary>
        /// Backing field for GetInstance; it stays null until the first GetInstance call and then
        /// holds that same object for the life of the process.
        /// </summary>
        private static ImportPOSInventoryCostAdjustClass m_ImportPOSInventoryCostAdjustClass;
        /// <summary>
        /// isIgnoreAll becomes true when the user answers Abort in any validation dialog; from then
        /// on, for the rest of the current import call, over-long or invalid values are kept
        /// unchanged with no prompt. Both flags are reset at the start of every import call.
        /// </summary>
        public Boolean isIgnoreAll, isQuit;
        /// <summary>
        /// The constructor is public, so code that calls it directly gets an instance separate from
        /// the one GetInstance returns, with its own flags.
        /// </summary>
        public ImportPOSInventoryCostAdjustClass()
        {

        }

        /// <summary>
        /// Returns the shared instance, creating it on first use, so every caller of GetInstance
        /// sees the same isIgnoreAll and isQuit values.
        /// </summary>
        public static ImportPOSInventoryCostAdjustClass GetInstance()
        {
            // Only the first call finds the field null; every later call skips construction and
            // returns the stored object.
            if (m_ImportPOSInventoryCostAdjustClass == null)
                m_ImportPOSInventoryCostAdjustClass = new ImportPOSInventoryCostAdjustClass();
            return m_ImportPOSInventoryCostAdjustClass;
        }

        /// <summary>
        /// Loads the POSInventoryCostAdjust entries from the data table to POSInventoryCostAdjustmentQBEntryCollection
        /// </summary>
        /// <param name="QBFileName">Company file name</param>
        /// <param name="dt">datatable</param>
        /// <param name="logDirectory"> Log Directory</param>
        /// <returns>POSInventoryCostAdjustmentQBEntryCollection</returns>
        public POSInventoryCostAdjustmentQBEntryCollection ImportPOSInventoryCostAdjustmentData(string QBFileName, DataTable dt, ref string logDirectory)
        {
            // Entries are added here as rows are read; FindRefNumberEntry searches this same
            // collection, which is how later rows with a repeated RefNumber find their header.
            POSInventoryCostAdjustmentQBEntryCollection coll = new POSInventoryCostAdjustmentQBEntryCollection();
            // Resetting here means an Abort answer from an earlier import does not silence prompts
            // in this one.
            isIgnoreAll = false;
            isQuit = false;
            // One-based row counter used for the progress percentage and the "n of m" text; it
            // counts every row read, including blank rows skipped later.
            int rowno = 1;
            // Precondition: a form named TransactionImporter must be open; if it is not, the
            // OpenForms lookup yields null and reading backgroundWorkerProcessLoader throws before
            // any row is read.
            BackgroundWorker bwProcessLoader = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            #region Import Inventory Data
            // Each pass handles one row completely; a continue anywhere below drops only the
            // current row, while a return null ends the whole import and discards every entry
            // built so far.
            foreach (DataRow dr in dt.Rows)
            {
                #region Checking Cancellation Pending
                // Cancellation is checked once per row before any work; when it is pending, the
                // else branch at the bottom returns null rather than a partial collection.
                if (!bwProcessLoader.CancellationPending)
                {
                    // Each row waits 100 milliseconds before it is processed, so a table of 600
                    // rows takes at least 60 seconds whatever its content.
                    System.Threading.Thread.Sleep(100);
                    // Integer percentage of rows reached so far, e.g. row 3 of 12 gives 300 / 12 =
                    // 25, and the last row gives 100; BackgroundWorker throws here if its
                    // WorkerReportsProgress is false.
                    bwProcessLoader.ReportProgress((rowno * 100) / dt.Rows.Count);
                    // Shared status text read elsewhere, e.g. "3 of 12 records"; it is written
                    // before the blank-row check, so blank rows also advance it.
                    CommonUtilities.GetInstance().ValidateRowCount = rowno + " of " + dt.Rows.Count + " records";
                    // Incremented before the row is validated, so skipping the row later does not
                    // throw the count out of step with the row position.
                    rowno++;
                    #region Checking DataRow is not null
                    // Any exception from the blank-row scan is swallowed, and the row is then
                    // processed as if it had data.
                    try
                    {
                        int count = 0;
                        bool flag = false;
                        // iRow walks the column indexes; count tallies null cells and flag ends
                        // true only if the last column checked was null and brought count up to
                        // the full column count.
                        for (int iRow = 0; iRow < dt.Columns.Count; iRow++)
                        {
                            flag = dr.IsNull(dt.Columns[iRow]);
                            if (flag)
                            {
                                count += 1;
                                // Resets flag while nulls are still fewer than the columns; e.g.
                                // with three columns all null, flag is cleared after the first and
                                // second null and stays true only after the third.
                                if (count != dt.Columns.Count)
                                {
                                    flag = false;
                                }
                            }
                        }
                        // A row whose every cell is DBNull is skipped without creating an entry; a
                        // row with empty strings is not null and is still processed.
                        if (flag && count == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch
                    {
                    }
                    #endregion

                    // Declared inside the loop, so the date text from one row never carries over
                    // into the next.
                    string strTxnDate = string.Empty;
                    DateTime date1;

                    POSInventoryCostAdjustmentQBEntry inventoryRowEntry = new POSInventoryCostAdjustmentQBEntry();
	

                    // With a RefNumber column, rows are grouped by its value; without one, control
                    // goes to the else branch near the end, where each row becomes a separate
                    // entry.
                    if (dt.Columns.Contains("RefNumber"))
                    {
                        // Looks in the entries built so far for one whose RefNumber matches this
                        // row's text; null means this is the first row seen with that value.
                        inventoryRowEntry = coll.FindRefNumberEntry(dr["RefNumber"].ToString());
                        // First row for this RefNumber: it supplies every header field and the
                        // first line, and the new entry is added to the collection only once all
                        // fields have passed their checks.
                        if (inventoryRowEntry == null)
                        {
                            inventoryRowEntry = new POSInventoryCostAdjustmentQBEntry();

                            #region Checking BOMRowEntry.LineNumber from Datatable
                            QBPOSEntities.InventoryCostAdjustmentItemAdd BOMLineEntry = new QBPOSEntities.InventoryCostAdjustmentItemAdd();
                            // A missing column and an empty cell are treated the same: the
                            // Associate field is left unset.
                            if (dt.Columns.Contains("Associate") && dr["Associate"].ToString() != string.Empty)
                            {
                                // Associate values up to 31 characters are copied as they are;
                                // longer ones go through the dialog unless isIgnoreAll is already
                                // set.
                                if (dr["Associate"].ToString().Length > 31)
                                {
                                    // Once an earlier dialog was answered Abort, over-long values
                                    // are stored in full with no further prompt.
                                    if (!this.isIgnoreAll)
                                    {
                                        // The answer is compared by its DialogResult name: Cancel
                                        // skips the row, No stops the import, Ignore stores the
                                        // first 31 characters, Abort stores the full text and sets
                                        // isIgnoreAll; any other answer leaves Associate unset.
                                        DialogResult result = CommonUtilities.ShowMessage("This Associate (" + dr["Associate"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        // continue leaves this row before coll.Add is reached, so
                                        // the partly filled entry is dropped and no entry for this
                                        // RefNumber exists yet.
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            inventoryRowEntry.Associate = dr["Associate"].ToString().Substring(0, 31);
                                        // Abort is tested in a separate if, after the else-if
                                        // chain; only one DialogResult can match, so the result is
                                        // the same as one more else-if.
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            inventoryRowEntry.Associate = dr["Associate"].ToString();
                                        }
                                    }
                                    else
                                        inventoryRowEntry.Associate = dr["Associate"].ToString();
                                }
                                else
                                    inventoryRowEntry.Associate = dr["Associate"].ToString();

                            }
                            // Comments uses the same 31-character limit and the same dialog
                            // answers as Associate; Ignore keeps characters 0 to 30.
                            if (dt.Columns.Contains("Comments") && dr["Comments"].ToString() != string.Empty)
                            {
                                if (dr["Comments"].ToString().Length > 31)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Comments (" + dr["Comments"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            inventoryRowEntry.Comments = dr["Comments"].ToString().Substring(0, 31);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            inventoryRowEntry.Comments = dr["Comments"].ToString();
                                        }
                                    }
                                    else
                                        inventoryRowEntry.Comments = dr["Comments"].ToString();
                                }
                                else
                                    inventoryRowEntry.Comments = dr["Comments"].ToString();
                            }
                            // The text is matched against the InventoryAdjustmentSource enum
                            // names; a cell that matches none is still stored, unchanged.
                            if (dt.Columns.Contains("InventoryAdjustmentSource") && dr["InventoryAdjustmentSource"].ToString() != string.Empty)
                            {
                                try
                                {
                                    // Enum.Parse ignores case here, so any casing of a member name
                                    // is stored as that member's own spelling; a numeric string
                                    // also parses and is stored as the member's name if one has
                                    // that value, or as the number.
                                    inventoryRowEntry.InventoryAdjustmentSource = Convert.ToString((InventoryAdjustmentSource)Enum.Parse(typeof(InventoryAdjustmentSource), dr["InventoryAdjustmentSource"].ToString(), true));
                                }
                                catch
                                {
                                    // Any parse failure, such as an unknown name, falls back to
                                    // the raw cell text with no dialog.
                                    inventoryRowEntry.InventoryAdjustmentSource = dr["InventoryAdjustmentSource"].ToString();
                                }
                            }
                            // Same case-insensitive enum normalisation as above, against
                            // QuickBooksFlag, with the raw text kept when parsing fails.
                            if (dt.Columns.Contains("QuickBooksFlag") && dr["QuickBooksFlag"].ToString() != string.Empty)
                            {
                                try
                                {
                                    inventoryRowEntry.QuickBooksFlag = Convert.ToString((QuickBooksFlag)Enum.Parse(typeof(QuickBooksFlag), dr["QuickBooksFlag"].ToString(), true));
                                }
                                catch
                                {
                                    inventoryRowEntry.QuickBooksFlag = dr["QuickBooksFlag"].ToString();
                                }
                            }
                            // The RefNumber column is known to exist here; an empty cell leaves
                            // the entry's RefNumber unset.
                            if (dt.Columns.Contains("RefNumber") && dr["RefNumber"].ToString() != string.Empty)
                            {
                                inventoryRowEntry.RefNumber = dr["RefNumber"].ToString();
                            }
                            // Reason has a 20-character limit; Ignore keeps the first 20
                            // characters, e.g. a 25-character reason loses its last 5.
                            if (dt.Columns.Contains("Reason") && dr["Reason"].ToString() != string.Empty)
                            {
                                if (dr["Reason"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Reason(" + dr["Reason"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            inventoryRowEntry.Reason = dr["Reason"].ToString().Substring(0, 20);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            inventoryRowEntry.Reason = dr["Reason"].ToString();
                                        }
                                    }
                                    else
                                        inventoryRowEntry.Reason = dr["Reason"].ToString();
                                }
                                else
                                    inventoryRowEntry.Reason = dr["Reason"].ToString();
                            }
                            // StoreNumber is checked only by length (20 characters) as text;
                            // digits are not required.
                            if (dt.Columns.Contains("StoreNumber") && dr["StoreNumber"].ToString() != string.Empty)
                            {
                                if (dr["StoreNumber"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This StoreNumber(" + dr["StoreNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            inventoryRowEntry.StoreNumber = dr["StoreNumber"].ToString().Substring(0, 20);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            inventoryRowEntry.StoreNumber = dr["StoreNumber"].ToString();
                                        }
                                    }
                                    else
                                        inventoryRowEntry.StoreNumber = dr["StoreNumber"].ToString();
                                }
                                else
                                    inventoryRowEntry.StoreNumber = dr["StoreNumber"].ToString();
                            }
                            // A TxnDate cell holding "<None>" or nothing leaves TxnDate unset,
                            // with no dialog.
                            if (dt.Columns.Contains("TxnDate"))
                            {
                                // "<None>" is treated the same as an empty cell.
                                if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                                {
                                    strTxnDate = dr["TxnDate"].ToString();
                                    // First try: parse with the current culture's date rules;
                                    // success goes to the else branch, which rewrites the date as
                                    // yyyy-MM-dd.
                                    if (!DateTime.TryParse(strTxnDate, out date1))
                                    {
                                        DateTime parseDate;
                                        parseDate = new DateTime();
                                        bool dtfl = false;
                                        try
                                        {
                                            // Second try: day, month, four-digit year with slashes
                                            // in the invariant culture, which accepts a day-first
                                            // date even when the current culture reads the month
                                            // first.
                                            parseDate = DateTime.ParseExact(strTxnDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                            dtfl = true;
                                        }
                                        catch
                                        {
                                            dtfl = false;
                                        }
                                        // Neither format matched, so the dialog decides: Cancel
                                        // skips the row, No stops the import, and Ignore or Abort
                                        // store the original unconverted text.
                                        if (!dtfl)
                                        {
                                            if (!this.isIgnoreAll)
                                            {
                                                DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + strTxnDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    inventoryRowEntry.TxnDate = strTxnDate;
                                                if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    inventoryRowEntry.TxnDate = strTxnDate;
                                                }
                                            }
                                            else
                                                inventoryRowEntry.TxnDate = strTxnDate;
                                        }
                                        else
                                        {
                                            date1 = parseDate;
                                            // A date read by the day-first pattern is stored in
                                            // ISO order, year-month-day with zero padding.
                                            inventoryRowEntry.TxnDate = parseDate.ToString("yyyy-MM-dd");
                                        }
                                    }
                                    else
                                    {
                                        // The string is parsed again with the same current-culture
                                        // rules that TryParse already accepted, so these calls
                                        // cannot fail here; TxnDate gets the yyyy-MM-dd form.
                                        date1 = Convert.ToDateTime(strTxnDate);
                                        inventoryRowEntry.TxnDate = DateTime.Parse(strTxnDate).ToString("yyyy-MM-dd");
                                    }
                                }
                            }
                            // TxnState goes through the same case-insensitive enum match, keeping
                            // the raw text when the value names no member.
                            if (dt.Columns.Contains("TxnState") && dr["TxnState"].ToString() != string.Empty)
                            {
                                try
                                {
                                    inventoryRowEntry.TxnState = Convert.ToString((TxnState)Enum.Parse(typeof(TxnState), dr["TxnState"].ToString(), true));
                                }
                                catch
                                {
                                    inventoryRowEntry.TxnState = dr["TxnState"].ToString();
                                }
                            }
                            // Workstation shares the 20-character limit and the dialog answers
                            // used for Reason and StoreNumber.
                            if (dt.Columns.Contains("Workstation") && dr["Workstation"].ToString() != string.Empty)
                            {
                                if (dr["Workstation"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Workstation(" + dr["Workstation"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            inventoryRowEntry.Workstation = dr["Workstation"].ToString().Substring(0, 20);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            inventoryRowEntry.Workstation = dr["Workstation"].ToString();
                                        }
                                    }
                                    else
                                        inventoryRowEntry.Workstation = dr["Workstation"].ToString();
                                }
                                else
                                    inventoryRowEntry.Workstation = dr["Workstation"].ToString();
                            }

                            #region Checking BOMRowEntry.LineNumber from Datatable
                            // A fresh line object for this row's item fields; it is added to the
                            // entry only if at least one line field is filled below.
                            BOMLineEntry = new QBPOSEntities.InventoryCostAdjustmentItemAdd();

                            // The ItemName cell is stored in the line's ListID property, not in a
                            // name field.
                            if (dt.Columns.Contains("ItemName") && dr["ItemName"].ToString() != string.Empty)
                            {
                                // Names over 31 characters prompt; Ignore stores the first 30
                                // characters, so a 40-character name keeps 30.
                                if (dr["ItemName"].ToString().Length > 31)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ItemName(" + dr["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            BOMLineEntry.ListID = dr["ItemName"].ToString().Substring(0, 30);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BOMLineEntry.ListID = dr["ItemName"].ToString();
                                        }
                                    }
                                    else
                                        BOMLineEntry.ListID = dr["ItemName"].ToString();
                                }
                                else
                                    BOMLineEntry.ListID = dr["ItemName"].ToString();
                            }
                            // The department does not go on the line or the entry; it is written
                            // to the CommonUtilities singleton's Department, so each later row
                            // that has a department overwrites it, and rows without one leave the
                            // last value there.
                            if (dt.Columns.Contains("ItemInventoryDepartment") && dr["ItemInventoryDepartment"].ToString() != string.Empty)
                            {
                                // Department values over 30 characters prompt; Ignore writes the
                                // first 30 characters to the shared Department.
                                if (dr["ItemInventoryDepartment"].ToString().Length > 30)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This  ItemInventory Department (" + dr["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                        }
                                    }
                                    else
                                        CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                }
                                else
                                    CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                            }
                            // A parsable cost is reformatted with at least eight integer digits
                            // and exactly six decimals, e.g. 12.5 becomes "00000012.500000"; an
                            // invalid cost prompts, and Ignore or Abort store the raw text.
                            if (dt.Columns.Contains("NewCost") && dr["NewCost"].ToString() != string.Empty)
                            {
                                decimal outvalue;
                                // decimal.TryParse uses the current culture, so thousands
                                // separators are accepted, e.g. "1,234.5" under a culture with
                                // comma grouping becomes "00001234.500000".
                                if (!decimal.TryParse(dr["NewCost"].ToString(), out outvalue))
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This NewCost ( " + dr["NewCost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            BOMLineEntry.NewCost = dr["NewCost"].ToString();
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BOMLineEntry.NewCost = dr["NewCost"].ToString();
                                        }
                                    }
                                    else
                                        BOMLineEntry.NewCost = dr["NewCost"].ToString();
                                }
                                else
                                    BOMLineEntry.NewCost = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["NewCost"].ToString()));


                            }
                            // UnitOfMeasure is limited to 20 characters; Ignore keeps the first
                            // 20.
                            if (dt.Columns.Contains("UnitOfMeasure") && dr["UnitOfMeasure"].ToString() != string.Empty)
                            {
                                if (dr["UnitOfMeasure"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This UnitOfMeasure(" + dr["UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            BOMLineEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString().Substring(0, 20);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BOMLineEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                                        }
                                    }
                                    else
                                        BOMLineEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                                }
                                else
                                    BOMLineEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                            }
                            // A row with no item name, cost or unit of measure adds no line; a
                            // department alone does not count, since it is not stored on the line.
                            if (BOMLineEntry.ListID != null || BOMLineEntry.NewCost != null || BOMLineEntry.UnitOfMeasure != null)
                            {
                                inventoryRowEntry.InventoryCostAdjustmentItemAdd.Add(BOMLineEntry);
                            }

                            #endregion

                            #endregion

                            // Reached only when no dialog answer skipped the row, so the
                            // collection holds only entries whose first row passed all its checks.
                            coll.Add(inventoryRowEntry);
                        }
                        else
                        {
                            // A RefNumber already seen: only the line fields (item, department,
                            // cost, unit) are read; header values in this row, such as TxnDate or
                            // Comments, are ignored, so the first row's header stands.
                            QBPOSEntities.InventoryCostAdjustmentItemAdd BOMLineEntry = new QBPOSEntities.InventoryCostAdjustmentItemAdd();
                            // Same ItemName rule as for a new entry: prompt above 31 characters,
                            // and Ignore keeps 30.
                            if (dt.Columns.Contains("ItemName") && dr["ItemName"].ToString() != string.Empty)
                            {
                                if (dr["ItemName"].ToString().Length > 31)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ItemName(" + dr["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            BOMLineEntry.ListID = dr["ItemName"].ToString().Substring(0, 30);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BOMLineEntry.ListID = dr["ItemName"].ToString();
                                        }
                                    }
                                    else
                                        BOMLineEntry.ListID = dr["ItemName"].ToString();
                                }
                                else
                                    BOMLineEntry.ListID = dr["ItemName"].ToString();
                            }
                            // Here too the department goes only to the shared CommonUtilities
                            // value, replacing whatever an earlier row left there.
                            if (dt.Columns.Contains("ItemInventoryDepartment") && dr["ItemInventoryDepartment"].ToString() != string.Empty)
                            {
                                if (dr["ItemInventoryDepartment"].ToString().Length > 30)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This  ItemInventory Department (" + dr["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        // Cancel on this row drops only this line; the entry for
                                        // this RefNumber is already in the collection and keeps
                                        // its earlier lines.
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                        }
                                    }
                                    else
                                        CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                }
                                else
                                    CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                            }
                            // Same cost handling: a valid number becomes the zero-padded
                            // six-decimal form, and invalid text is kept raw only after Ignore,
                            // Abort or an earlier Abort.
                            if (dt.Columns.Contains("NewCost") && dr["NewCost"].ToString() != string.Empty)
                            {
                                decimal outvalue;
                                if (!decimal.TryParse(dr["NewCost"].ToString(), out outvalue))
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This NewCost ( " + dr["NewCost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            BOMLineEntry.NewCost = dr["NewCost"].ToString();
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BOMLineEntry.NewCost = dr["NewCost"].ToString();
                                        }
                                    }
                                    else
                                        BOMLineEntry.NewCost = dr["NewCost"].ToString();
                                }
                                else
                                    BOMLineEntry.NewCost = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["NewCost"].ToString()));


                            }
                            // Unit of measure for an added line, with the same 20-character limit.
                            if (dt.Columns.Contains("UnitOfMeasure") && dr["UnitOfMeasure"].ToString() != string.Empty)
                            {
                                if (dr["UnitOfMeasure"].ToString().Length > 20)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This UnitOfMeasure(" + dr["UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            BOMLineEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString().Substring(0, 20);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BOMLineEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                                        }
                                    }
                                    else
                                        BOMLineEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                                }
                                else
                                    BOMLineEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                            }
                            // The entry already sits in the collection, so adding the line to its
                            // InventoryCostAdjustmentItemAdd list is enough and no second coll.Add
                            // is needed.
                            if (BOMLineEntry.ListID != null || BOMLineEntry.NewCost != null || BOMLineEntry.UnitOfMeasure != null)
                            {
                                inventoryRowEntry.InventoryCostAdjustmentItemAdd.Add(BOMLineEntry);
                            }
                        }
                    }
                    else
                    {
                        // Without a RefNumber column, nothing is grouped: every non-blank row
                        // becomes its own entry with at most one line.
                        inventoryRowEntry = new POSInventoryCostAdjustmentQBEntry();


                        #region Checking BOMRowEntry.LineNumber from Datatable
                        QBPOSEntities.InventoryCostAdjustmentItemAdd BOMLineEntry = new QBPOSEntities.InventoryCostAdjustmentItemAdd();
                        // Associate handling matches the grouped branch: 31-character limit, with
                        // Ignore keeping 31 characters.
                        if (dt.Columns.Contains("Associate") && dr["Associate"].ToString() != string.Empty)
                        {
                            if (dr["Associate"].ToString().Length > 31)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Associate (" + dr["Associate"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        inventoryRowEntry.Associate = dr["Associate"].ToString().Substring(0, 31);
                                    if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        inventoryRowEntry.Associate = dr["Associate"].ToString();
                                    }
                                }
                                else
                                    inventoryRowEntry.Associate = dr["Associate"].ToString();
                            }
                            else
                                inventoryRowEntry.Associate = dr["Associate"].ToString();

                        }
                        // Comments over 31 characters follow the same dialog rules; Cancel drops
                        // this row's entry completely.
                        if (dt.Columns.Contains("Comments") && dr["Comments"].ToString() != string.Empty)
                        {
                            if (dr["Comments"].ToString().Length > 31)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Comments (" + dr["Comments"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        inventoryRowEntry.Comments = dr["Comments"].ToString().Substring(0, 31);
                                    if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        inventoryRowEntry.Comments = dr["Comments"].ToString();
                                    }
                                }
                                else
                                    inventoryRowEntry.Comments = dr["Comments"].ToString();
                            }
                            else
                                inventoryRowEntry.Comments = dr["Comments"].ToString();
                        }
                        // The adjustment source is normalised to the enum member's spelling when
                        // it parses, and kept as typed when it does not.
                        if (dt.Columns.Contains("InventoryAdjustmentSource") && dr["InventoryAdjustmentSource"].ToString() != string.Empty)
                        {
                            try
                            {
                                inventoryRowEntry.InventoryAdjustmentSource = Convert.ToString((InventoryAdjustmentSource)Enum.Parse(typeof(InventoryAdjustmentSource), dr["InventoryAdjustmentSource"].ToString(), true));
                            }
                            catch
                            {
                                inventoryRowEntry.InventoryAdjustmentSource = dr["InventoryAdjustmentSource"].ToString();
                            }
                        }
                        // QuickBooksFlag is normalised in the same way, with the raw text as
                        // fallback.
                        if (dt.Columns.Contains("QuickBooksFlag") && dr["QuickBooksFlag"].ToString() != string.Empty)
                        {
                            try
                            {
                                inventoryRowEntry.QuickBooksFlag = Convert.ToString((QuickBooksFlag)Enum.Parse(typeof(QuickBooksFlag), dr["QuickBooksFlag"].ToString(), true));
                            }
                            catch
                            {
                                inventoryRowEntry.QuickBooksFlag = dr["QuickBooksFlag"].ToString();
                            }
                        }
                        // RefNumber is checked again here; in this branch the column is absent, so
                        // the test is false and RefNumber is never set.
                        if (dt.Columns.Contains("RefNumber") && dr["RefNumber"].ToString() != string.Empty)
                        {
                            inventoryRowEntry.RefNumber = dr["RefNumber"].ToString();
                        }
                        // Reason over 20 characters prompts, and Ignore keeps the first 20.
                        if (dt.Columns.Contains("Reason") && dr["Reason"].ToString() != string.Empty)
                        {
                            if (dr["Reason"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Reason(" + dr["Reason"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        inventoryRowEntry.Reason = dr["Reason"].ToString().Substring(0, 20);
                                    if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        inventoryRowEntry.Reason = dr["Reason"].ToString();
                                    }
                                }
                                else
                                    inventoryRowEntry.Reason = dr["Reason"].ToString();
                            }
                            else
                                inventoryRowEntry.Reason = dr["Reason"].ToString();
                        }
                        // StoreNumber uses the same 20-character rule.
                        if (dt.Columns.Contains("StoreNumber") && dr["StoreNumber"].ToString() != string.Empty)
                        {
                            if (dr["StoreNumber"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This StoreNumber(" + dr["StoreNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        inventoryRowEntry.StoreNumber = dr["StoreNumber"].ToString().Substring(0, 20);
                                    if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        inventoryRowEntry.StoreNumber = dr["StoreNumber"].ToString();
                                    }
                                }
                                else
                                    inventoryRowEntry.StoreNumber = dr["StoreNumber"].ToString();
                            }
                            else
                                inventoryRowEntry.StoreNumber = dr["StoreNumber"].ToString();
                        }
                        // TxnDate is read in the same two steps as in the grouped branch: the
                        // current culture first, then the invariant day/month/year pattern.
                        if (dt.Columns.Contains("TxnDate"))
                        {
                            if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                            {

                                strTxnDate = dr["TxnDate"].ToString();
                                // When the current culture parses the text, the stored value is
                                // re-rendered as yyyy-MM-dd.
                                if (!DateTime.TryParse(strTxnDate, out date1))
                                {
                                    DateTime parseDate;
                                    parseDate = new DateTime();
                                    bool dtfl = false;
                                    try
                                    {
                                        // Fallback pattern for slash-separated day-first dates
                                        // with a four-digit year; any other layout falls through
                                        // to the dialog.
                                        parseDate = DateTime.ParseExact(strTxnDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        dtfl = true;

                                    }
                                    catch
                                    {
                                        dtfl = false;
                                    }
                                    if (!dtfl)
                                    {
                                        if (!this.isIgnoreAll)
                                        {
                                            // Cancel skips the row, No stops the import, and
                                            // Ignore or Abort keep the original text as the date.
                                            DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + strTxnDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                inventoryRowEntry.TxnDate = strTxnDate;
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                inventoryRowEntry.TxnDate = strTxnDate;
                                            }
                                        }
                                        else
                                            inventoryRowEntry.TxnDate = strTxnDate;
                                    }
                                    else
                                    {
                                        date1 = parseDate;
                                        inventoryRowEntry.TxnDate = parseDate.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    date1 = Convert.ToDateTime(strTxnDate);
                                    inventoryRowEntry.TxnDate = DateTime.Parse(strTxnDate).ToString("yyyy-MM-dd");
                                }
                            }
                        }
                        // TxnState follows the same enum normalisation with raw fallback.
                        if (dt.Columns.Contains("TxnState") && dr["TxnState"].ToString() != string.Empty)
                        {
                            try
                            {
                                inventoryRowEntry.TxnState = Convert.ToString((TxnState)Enum.Parse(typeof(TxnState), dr["TxnState"].ToString(), true));
                            }
                            catch
                            {
                                inventoryRowEntry.TxnState = dr["TxnState"].ToString();
                            }
                        }
                        // Workstation over 20 characters prompts, and Ignore keeps the first 20.
                        if (dt.Columns.Contains("Workstation") && dr["Workstation"].ToString() != string.Empty)
                        {
                            if (dr["Workstation"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Workstation(" + dr["Workstation"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        inventoryRowEntry.Workstation = dr["Workstation"].ToString().Substring(0, 20);
                                    if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        inventoryRowEntry.Workstation = dr["Workstation"].ToString();
                                    }
                                }
                                else
                                    inventoryRowEntry.Workstation = dr["Workstation"].ToString();
                            }
                            else
                                inventoryRowEntry.Workstation = dr["Workstation"].ToString();
                        }


                        // Starts a new line object for this row's item fields, which decide below
                        // whether the entry gets a line.
                        BOMLineEntry = new QBPOSEntities.InventoryCostAdjustmentItemAdd();

                        #region Checking BOMRowEntry.LineNumber from Datatable

                        // ItemName goes into ListID after the same length check: prompt above 31,
                        // and Ignore keeps 30 characters.
                        if (dt.Columns.Contains("ItemName") && dr["ItemName"].ToString() != string.Empty)
                        {
                            if (dr["ItemName"].ToString().Length > 31)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This ItemName(" + dr["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        BOMLineEntry.ListID = dr["ItemName"].ToString().Substring(0, 30);
                                    if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BOMLineEntry.ListID = dr["ItemName"].ToString();
                                    }
                                }
                                else
                                    BOMLineEntry.ListID = dr["ItemName"].ToString();
                            }
                            else
                                BOMLineEntry.ListID = dr["ItemName"].ToString();
                        }
                        // Again writes only the shared CommonUtilities Department, not this entry
                        // or its line.
                        if (dt.Columns.Contains("ItemInventoryDepartment") && dr["ItemInventoryDepartment"].ToString() != string.Empty)
                        {
                            if (dr["ItemInventoryDepartment"].ToString().Length > 30)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This  ItemInventory Department (" + dr["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                    if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                    }
                                }
                                else
                                    CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                            }
                            else
                                CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                        }
                        // Cost text becomes the fixed pattern of eight integer digits and six
                        // decimals when valid, e.g. -3.25 becomes "-00000003.250000"; a value with
                        // more than eight integer digits keeps all of them.
                        if (dt.Columns.Contains("NewCost") && dr["NewCost"].ToString() != string.Empty)
                        {
                            decimal outvalue;
                            if (!decimal.TryParse(dr["NewCost"].ToString(), out outvalue))
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This NewCost ( " + dr["NewCost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        BOMLineEntry.NewCost = dr["NewCost"].ToString();
                                    if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BOMLineEntry.NewCost = dr["NewCost"].ToString();
                                    }
                                }
                                else
                                    BOMLineEntry.NewCost = dr["NewCost"].ToString();
                            }
                            else
                                BOMLineEntry.NewCost = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["NewCost"].ToString()));


                        }
                        // Unit of measure is limited to 20 characters, as in the other branches.
                        if (dt.Columns.Contains("UnitOfMeasure") && dr["UnitOfMeasure"].ToString() != string.Empty)
                        {
                            if (dr["UnitOfMeasure"].ToString().Length > 20)
                            {
                                if (!this.isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This UnitOfMeasure(" + dr["UnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(result) == "No")
                                        return null;
                                    else if (Convert.ToString(result) == "Ignore")
                                        BOMLineEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString().Substring(0, 20);
                                    if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BOMLineEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                                    }
                                }
                                else
                                    BOMLineEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                            }
                            else
                                BOMLineEntry.UnitOfMeasure = dr["UnitOfMeasure"].ToString();
                        }
                        // The entry gets one line only if an item name, cost or unit was stored;
                        // otherwise it is added with no lines.
                        if (BOMLineEntry.ListID != null || BOMLineEntry.NewCost != null || BOMLineEntry.UnitOfMeasure != null)
                        {
                            inventoryRowEntry.InventoryCostAdjustmentItemAdd.Add(BOMLineEntry);
                        }
                        #endregion
                        // Each ungrouped row is added as a separate entry, even when two rows hold
                        // the same values.
                        coll.Add(inventoryRowEntry);
                    }
                    #endregion
                }
                else
                {
                    // A pending cancellation returns null instead of the entries built so far, so
                    // callers must check for null before using the result.
                    return null;
                }
                #endregion
            }
            #endregion
            // Normal end: every non-blank row that was not skipped has become an entry or a line
            // on an earlier entry; an empty or all-blank table gives an empty collection.
            return coll;
        }
    }
}
