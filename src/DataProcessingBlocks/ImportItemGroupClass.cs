/*
 * Turns the rows of a DataTable into a collection of item group entries, each with a list of group
 * lines, for import into QuickBooks. The single method walks the rows once to build entries. A row
 * whose Name is new starts a group and supplies its header fields and a first line, while a row
 * whose Name matches an existing group only adds a line to it. Over-long or invalid values raise a
 * warning dialog whose answer skips the row, abandons the import, truncates the value, or accepts
 * every value from then on. Progress and cancellation go through the loader background worker on
 * the open importer form, and a second pass over the rows only reports progress.
 */
using System;
using System.Windows.Forms;
using System.Data;
using EDI.Constant;
using System.ComponentModel;
using System.Threading;
using TransactionImporter;

using System.Resources;

using DataProcessingBlocks;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Reached through GetInstance, so every caller shares one object and with it the isIgnoreAll
    /// and isQuit flags.
    /// </summary>
    public class ImportItemGroupClass
    {
        #region Variables
        /// <summary>
        /// Holds the shared instance, created on the first GetInstance call and kept from then on.
        /// </summary>
        static ImportItemGroupClass m_ImportItemGroupClass;
        /// <summary>
        /// Set when the user answers Abort to any warning. While it is true, later over-long or
        /// invalid values in the same import are accepted unchanged without a prompt. It is reset
        /// to false at the start of each ImportItemGroupData call.
        /// </summary>
        public bool isIgnoreAll;
        /// <summary>
        /// Public flag reset to false at the start of each import, alongside isIgnoreAll.
        /// </summary>
        public bool isQuit;


        #endregion
        #region Functions
        #region GetInstance
        /// <summary>
        /// Function to get instance of the ImportItemGroupClass
        /// </summary>
        /// <returns></returns>
        public static ImportItemGroupClass GetInstance()
        {

            // Lazy creation: the first call builds the instance, and later calls return that same
            // object.
            if (m_ImportItemGroupClass == null)
                m_ImportItemGroupClass = new ImportItemGroupClass();
            return m_ImportItemGroupClass;
        }
        #endregion
        #region ImportItemGroupData
        /// <summary>
        /// Function to import item group data to collection
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="dt"></param>
        /// <param name="logDirectory"></param>
        /// <returns></returns>
        public ItemGroupQBEntryCollection ImportItemGroupData(string QBFileName, DataTable dt, ref string logDirectory,DefaultAccountSettings defaultSettings)
        {
            // Entries for the whole table gather here and are returned at the end. A null return
            // means the import was cancelled through the worker or abandoned by a No answer, so
            // callers get either the whole collection or nothing.
            ItemGroupQBEntryCollection itemGroupCollection = new ItemGroupQBEntryCollection();
            // Both flags are cleared so that an Abort answered during an earlier import does not
            // silence warnings in this one.
            isIgnoreAll = false;
            isQuit = false;
            // myCount drives progress in the row-building pass and m drives it in the later
            // progress-only pass. Both start at 1, so the first row already reports a nonzero
            // share.
            int myCount = 1;
            int m = 1;
            // Precondition: a form registered under the name TransactionImporter must be open,
            // because its backgroundWorkerProcessLoader is the worker used for every cancellation
            // check and progress report below. If no such form is open, the lookup yields null and
            // this line throws before any row is read.
            BackgroundWorker bgWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            // Rows are processed in table order. Prompts, the isIgnoreAll switch and group lookups
            // all depend on that order, so a row answered with Abort changes how every following
            // row is checked.
            foreach (DataRow dr in dt.Rows)
            {
                // Cancellation is checked once per row, before any of that row's work. A pending
                // cancel discards everything built so far by returning null rather than a partial
                // collection.
                if (bgWorker.CancellationPending == true)
                {
                    return null;
                }
                else
                {
                    // Every row costs at least 100 ms here. For example, 50 rows take about five
                    // seconds in this pass alone, plus about five more in the closing progress
                    // pass.
                    Thread.Sleep(100);
                    // The percentage multiplies by 100 before the integer division. With 8 rows,
                    // row 1 reports 12, row 3 reports 37 and row 8 reports 100. Exceptions are
                    // swallowed so that a worker rejecting progress reports does not stop the
                    // import; BackgroundWorker throws InvalidOperationException when
                    // WorkerReportsProgress is false.
                    try
                    {
                        bgWorker.ReportProgress(myCount * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    { }

                    // Shared status text, for example "3 of 10 records". It is set before myCount
                    // is incremented, so it names the row about to be processed.
                    CommonUtilities.GetInstance().ValidateRowCount = myCount + " of " + dt.Rows.Count + " records";
                    myCount++;
                }
                // Skips rows in which every column is DBNull. count tallies the null cells, and
                // blank is forced back to false whenever the tally has not yet reached the column
                // count. blank can therefore stay true only when the last column checked brings
                // the tally to the full count.
                try
                {
                    int count = 0; bool blank = false;
                    // Trace with three columns, all null: count goes 1, 2, 3, and blank is reset
                    // after the first two but left true after the third, so the row is skipped. If
                    // only the last column holds a value, IsNull sets blank to false there and the
                    // row is kept. Cells holding an empty string are not DBNull, so such rows
                    // count as non-blank.
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        blank = dr.IsNull(dt.Columns[i]);

                        if (blank)
                        {
                            count++;
                            if (count != dt.Columns.Count)
                            {
                                blank = false;
                            }
                        }
                    }
                    // continue moves on to the next DataRow. An exception raised during the check
                    // leaves the row in play, since the empty catch falls through to normal
                    // processing.
                    if (blank == true && count == dt.Columns.Count) { continue; }
                }
                catch
                {

                }
                string message = string.Empty;

                // Rows are processed only when the table has a Name column. Without it every row
                // passes through without producing an entry, and the method returns an empty
                // collection.
                if (dt.Columns.Contains("Name"))
                {
                    ItemGroupQBEntry itemGroupQBEntry = new ItemGroupQBEntry();
                    // Looks for a group already built from an earlier row with this Name. A match
                    // sends the row to the else branch, where it contributes only a line and none
                    // of its header columns are read.
                    itemGroupQBEntry = itemGroupCollection.FindItemGroupEntry(dr["Name"].ToString());
                    if (itemGroupQBEntry == null && dr["Name"].ToString().Length > 31)
                    {
                        // A second lookup with the first 31 characters catches a group whose name
                        // was stored truncated after an Ignore answer. For example, a 40-character
                        // Name cut to 31 characters on its first row still matches here on later
                        // rows, so their lines join that group rather than opening a new one.
                        itemGroupQBEntry = itemGroupCollection.FindItemGroupEntry(dr["Name"].ToString().Substring(0, 31));
                    }

                    // New group: header fields come from this row. The entry is added to the
                    // collection only after every field and the first line are processed, so a
                    // Cancel answer anywhere in this branch drops the whole group, and a later row
                    // with the same Name starts it afresh.
                    if (itemGroupQBEntry == null)
                    {
                            itemGroupQBEntry = new ItemGroupQBEntry();
                            ItemGroupLine ItemGroupLine;
                            // An empty Name leaves the entry's Name unset, but the entry is still
                            // built and added below.
                            if (dt.Columns.Contains("Name") && dr["Name"].ToString() != string.Empty)
                            {

                                // 31 characters is the limit checked for the group Name; names of
                                // that length or shorter are copied as they are.
                                if (dr["Name"].ToString().Length > 31)
                                {
                                    // The warning pattern used for every field below compares the
                                    // dialog answer by its enum name. Cancel skips this row, No
                                    // abandons the whole import by returning null, Ignore stores
                                    // the value cut to the limit, and Abort turns on isIgnoreAll
                                    // and stores the full value. Any other answer leaves the field
                                    // unset and processing goes on.
                                    if (!isIgnoreAll)
                                    {

                                        DialogResult result = CommonUtilities.ShowMessage("This Name (" + dr["Name"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // continue targets the outer foreach over rows, since
                                            // no inner loop is open at this point, so the new
                                            // entry is discarded before it reaches the collection.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            // No ends the import at once, and entries built from
                                            // earlier rows are dropped along with this one.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            // Example: a 40-character name is stored as its first
                                            // 31 characters, and later rows carrying the full name
                                            // find this group through the truncated lookup above.
                                            itemGroupQBEntry.Name = dr["Name"].ToString().Substring(0, 31);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            itemGroupQBEntry.Name = dr["Name"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        // With isIgnoreAll already on, the over-long name is kept
                                        // in full with no prompt.
                                        itemGroupQBEntry.Name = dr["Name"].ToString();
                                    }
                                }
                                else
                                {
                                    itemGroupQBEntry.Name = dr["Name"].ToString();
                                }

                            }


                            // Bar code values longer than 50 characters trigger the same warning.
                            // Shorter ones are wrapped in a BarCode as they are.
                            if (dt.Columns.Contains("BarCodeValue") && dr["BarCodeValue"].ToString() != string.Empty)
                            {
                                if (dr["BarCodeValue"].ToString().Length > 50)
                                {
                                    if (!isIgnoreAll)
                                    {

                                        DialogResult result = CommonUtilities.ShowMessage("This BarCodeValue (" + dr["BarCodeValue"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // On Ignore, a BarCode is first built from the full
                                            // value. When its BarCodeValue comes back non-null, it
                                            // is replaced by one built from the first 50
                                            // characters.
                                            itemGroupQBEntry.BarCode = new QuickBookEntities.BarCode(dr["BarCodeValue"].ToString());

                                            if (itemGroupQBEntry.BarCode.BarCodeValue == null)
                                            {
                                                itemGroupQBEntry = null;
                                            }
                                            else {
                                                itemGroupQBEntry.BarCode = new QuickBookEntities.BarCode(dr["BarCodeValue"].ToString().Substring(0,50));
                                            }
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            // Abort keeps the full bar code value and switches off
                                            // further prompts for the rest of this import.
                                            itemGroupQBEntry.BarCode = new QuickBookEntities.BarCode(dr["BarCodeValue"].ToString());


                                            if (itemGroupQBEntry.BarCode.BarCodeValue == null)
                                            {
                                                itemGroupQBEntry = null;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        itemGroupQBEntry.BarCode = new QuickBookEntities.BarCode(dr["BarCodeValue"].ToString());
                                    }
                                }
                                else
                                {
                                    itemGroupQBEntry.BarCode = new QuickBookEntities.BarCode(dr["BarCodeValue"].ToString());
                                }


                            }
                            // IsActive is set only when the column exists and the cell is neither
                            // empty nor the literal <None>. Otherwise the entry's IsActive stays
                            // as constructed.
                            if (dt.Columns.Contains("IsActive"))
                            {
                                if (dr["IsActive"].ToString() != "<None>" && dr["IsActive"].ToString() != string.Empty)
                                {

                                    int a = 0;
                                    // Whole numbers map to a boolean string by sign: "2" gives
                                    // "true", while "0" and "-1" give "false". Text that does not
                                    // parse as an int, such as "1.0" or "yes", falls through to
                                    // the word check below.
                                    if (int.TryParse(dr["IsActive"].ToString(), out a))
                                    {
                                        // TryParse has already shown that the text is an int, so
                                        // this conversion of the same text succeeds.
                                        itemGroupQBEntry.IsActive = Convert.ToInt32(dr["IsActive"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string message1 = string.Empty;
                                        // Only true and false, in any letter case, are accepted as
                                        // words, and they are stored in lower case, so "TRUE"
                                        // becomes "true". Anything else marks the value invalid.
                                        if (dr["IsActive"].ToString().ToLower() == "true")
                                        {
                                            itemGroupQBEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                        }
                                        else if (dr["IsActive"].ToString().ToLower() == "false")
                                        {
                                            itemGroupQBEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                        }
                                        else
                                        {
                                            message1 = "invalid";
                                        }

                                        // An invalid flag prompts like an over-long field. Because
                                        // there is nothing to truncate, Ignore and Abort both
                                        // store the raw text unchanged, so "yes" is stored as
                                        // "yes".
                                        if (message1 != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {

                                                DialogResult result = CommonUtilities.ShowMessage("This IsActive (" + dr["IsActive"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                                    itemGroupQBEntry.IsActive = dr["IsActive"].ToString();
                                                }
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    itemGroupQBEntry.IsActive = dr["IsActive"].ToString();
                                                }

                                            }
                                            else
                                            {
                                                itemGroupQBEntry.IsActive = dr["IsActive"].ToString();
                                            }
                                        }

                                    }
                                }
                            }


                            // The description limit is 4095 characters, and Ignore keeps exactly
                            // the first 4095.
                            if (dt.Columns.Contains("ItemDesc") && dr["ItemDesc"].ToString() != string.Empty)
                            {
                                if (dr["ItemDesc"].ToString().Length > 4095)
                                {
                                    if (!isIgnoreAll)
                                    {

                                        DialogResult result = CommonUtilities.ShowMessage("This ItemDesc (" + dr["ItemDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            itemGroupQBEntry.ItemDesc= dr["ItemDesc"].ToString().Substring(0, 4095);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            itemGroupQBEntry.ItemDesc = dr["ItemDesc"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        itemGroupQBEntry.ItemDesc = dr["ItemDesc"].ToString();
                                    }
                                }
                                else
                                {
                                    itemGroupQBEntry.ItemDesc = dr["ItemDesc"].ToString();
                                }

                            }

                            // The unit of measure set is referenced by full name, with a
                            // 31-character limit.
                            if (dt.Columns.Contains("UnitOfMeasureSetFullName") && dr["UnitOfMeasureSetFullName"].ToString() != string.Empty)
                            {
                                if (dr["UnitOfMeasureSetFullName"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {

                                        DialogResult result = CommonUtilities.ShowMessage("This UnitOfMeasureSet Full Name (" + dr["UnitOfMeasureSetFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // As with the bar code, Ignore builds the reference
                                            // from the full name. When its FullName is non-null,
                                            // it is replaced by one built from the first 31
                                            // characters.
                                            itemGroupQBEntry.UnitOfMeasureSetRef = new QuickBookEntities.UnitOfMeasureSetRef(dr["UnitOfMeasureSetFullName"].ToString());

                                            if (itemGroupQBEntry.UnitOfMeasureSetRef.FullName == null)
                                            {
                                                itemGroupQBEntry.UnitOfMeasureSetRef.FullName = null;
                                            }
                                            else
                                            {
                                                itemGroupQBEntry.UnitOfMeasureSetRef = new QuickBookEntities.UnitOfMeasureSetRef(dr["UnitOfMeasureSetFullName"].ToString().Substring(0, 31));
                                            }
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            itemGroupQBEntry.UnitOfMeasureSetRef = new QuickBookEntities.UnitOfMeasureSetRef(dr["UnitOfMeasureSetFullName"].ToString());
                                            if (itemGroupQBEntry.UnitOfMeasureSetRef.FullName == null)
                                            {
                                                itemGroupQBEntry.UnitOfMeasureSetRef.FullName = null;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // Under isIgnoreAll, the full set name is kept without a
                                        // prompt.
                                        itemGroupQBEntry.UnitOfMeasureSetRef = new QuickBookEntities.UnitOfMeasureSetRef(dr["UnitOfMeasureSetFullName"].ToString());
                                        if (itemGroupQBEntry.UnitOfMeasureSetRef.FullName == null)
                                        {
                                            itemGroupQBEntry.UnitOfMeasureSetRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    itemGroupQBEntry.UnitOfMeasureSetRef = new QuickBookEntities.UnitOfMeasureSetRef(dr["UnitOfMeasureSetFullName"].ToString());
                                    if (itemGroupQBEntry.UnitOfMeasureSetRef.FullName == null)
                                    {
                                        itemGroupQBEntry.UnitOfMeasureSetRef.FullName = null;
                                    }
                                }
                            }

                            // IsPrintItemsInGroup follows the same rules as IsActive. It is
                            // skipped when empty or <None>, integers map by sign to "true" or
                            // "false", and the words true and false are lower-cased. Anything else
                            // is prompted and, on Ignore or Abort, stored as written.
                            if (dt.Columns.Contains("IsPrintItemsInGroup"))
                            {
                                if (dr["IsPrintItemsInGroup"].ToString() != "<None>" && dr["IsPrintItemsInGroup"].ToString() != string.Empty)
                                {

                                    int a = 0;
                                    if (int.TryParse(dr["IsPrintItemsInGroup"].ToString(), out a))
                                    {
                                        // Same sign rule as IsActive: "5" gives "true" and "0"
                                        // gives "false".
                                        itemGroupQBEntry.IsPrintItemsInGroup = Convert.ToInt32(dr["IsPrintItemsInGroup"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string message1 = string.Empty;
                                        if (dr["IsPrintItemsInGroup"].ToString().ToLower() == "true")
                                        {
                                            itemGroupQBEntry.IsPrintItemsInGroup = dr["IsPrintItemsInGroup"].ToString().ToLower();
                                        }
                                        else if (dr["IsPrintItemsInGroup"].ToString().ToLower() == "false")
                                        {
                                            itemGroupQBEntry.IsPrintItemsInGroup = dr["IsPrintItemsInGroup"].ToString().ToLower();
                                        }
                                        else
                                        {
                                            message1 = "invalid";
                                        }

                                        if (message1 != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {

                                                DialogResult result = CommonUtilities.ShowMessage("This IsPrintItemsInGroup (" + dr["IsPrintItemsInGroup"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                                    itemGroupQBEntry.IsPrintItemsInGroup = dr["IsPrintItemsInGroup"].ToString();
                                                }
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    itemGroupQBEntry.IsPrintItemsInGroup = dr["IsPrintItemsInGroup"].ToString();
                                                }

                                            }
                                            else
                                            {
                                                itemGroupQBEntry.IsPrintItemsInGroup = dr["IsPrintItemsInGroup"].ToString();
                                            }
                                        }

                                    }
                                }
                            }

                            // The group's first line is built from the same row after the header
                            // fields, using the three ItemGroupLine columns.
                            ItemGroupLine = new ItemGroupLine();



                            // Line item full names are limited to 100 characters, and the ItemRef
                            // is built from the cell text.
                            if (dt.Columns.Contains("ItemGroupLineItemFullName") && dr["ItemGroupLineItemFullName"].ToString() != string.Empty)
                        {

                                if (dr["ItemGroupLineItemFullName"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {

                                        DialogResult result = CommonUtilities.ShowMessage("This ItemGroupLineItem FullName (" + dr["ItemGroupLineItemFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // Ignore builds the ItemRef from the full text, then
                                            // swaps in one built from the first 100 characters
                                            // when its FullName is non-null.
                                            ItemGroupLine.ItemRef = new QuickBookEntities.ItemRef(dr["ItemGroupLineItemFullName"].ToString());

                                            if (ItemGroupLine.ItemRef.FullName == null)
                                            {
                                                ItemGroupLine.ItemRef.FullName = null;
                                            }
                                            else
                                            {
                                                ItemGroupLine.ItemRef = new QuickBookEntities.ItemRef(dr["ItemGroupLineItemFullName"].ToString().Substring(0, 100));
                                            }
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ItemGroupLine.ItemRef = new QuickBookEntities.ItemRef(dr["ItemGroupLineItemFullName"].ToString());
                                            if (ItemGroupLine.ItemRef.FullName == null)
                                            {
                                                ItemGroupLine.ItemRef.FullName = null;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        ItemGroupLine.ItemRef = new QuickBookEntities.ItemRef(dr["ItemGroupLineItemFullName"].ToString());
                                        if (ItemGroupLine.ItemRef.FullName == null)
                                        {
                                            ItemGroupLine.ItemRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    ItemGroupLine.ItemRef = new QuickBookEntities.ItemRef(dr["ItemGroupLineItemFullName"].ToString());
                                    if (ItemGroupLine.ItemRef.FullName == null)
                                    {
                                        ItemGroupLine.ItemRef.FullName = null;
                                    }
                                }
                                
                            }


                            // Quantity is kept as text and checked only for length, with a
                            // 100-character limit. No numeric parsing happens here.
                            if (dt.Columns.Contains("ItemGroupLineQuantity") && dr["ItemGroupLineQuantity"].ToString() != string.Empty)
                        {
                                if (dr["ItemGroupLineQuantity"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {

                                        DialogResult result = CommonUtilities.ShowMessage("This ItemGroupLine Quantity (" + dr["ItemGroupLineQuantity"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // Example: a quantity of 120 characters keeps only its
                                            // first 100 characters on Ignore.
                                            ItemGroupLine.Quantity = dr["ItemGroupLineQuantity"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ItemGroupLine.Quantity = dr["ItemGroupLineQuantity"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        ItemGroupLine.Quantity = dr["ItemGroupLineQuantity"].ToString();
                                    }
                                }
                                else
                                {
                                    ItemGroupLine.Quantity = dr["ItemGroupLineQuantity"].ToString();
                                }
                                
                            }


                            // Unit of measure on the line has a 31-character limit, the same as
                            // the group Name.
                            if (dt.Columns.Contains("ItemGroupLineUnitOfMeasure") && dr["ItemGroupLineUnitOfMeasure"].ToString() != string.Empty)

                        {
                                if (dr["ItemGroupLineUnitOfMeasure"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {

                                        DialogResult result = CommonUtilities.ShowMessage("This ItemGroupLine UnitOfMeasure (" + dr["ItemGroupLineUnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            ItemGroupLine.UnitOfMeasure = dr["ItemGroupLineUnitOfMeasure"].ToString().Substring(0, 31);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ItemGroupLine.UnitOfMeasure = dr["ItemGroupLineUnitOfMeasure"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        ItemGroupLine.UnitOfMeasure = dr["ItemGroupLineUnitOfMeasure"].ToString();
                                    }
                                }
                                else
                                {
                                    ItemGroupLine.UnitOfMeasure = dr["ItemGroupLineUnitOfMeasure"].ToString();
                                }
                                
                            }

                            // The line is attached only when at least one of ItemRef,
                            // UnitOfMeasure or Quantity is non-null at this point. A new group
                            // whose row fills none of the line columns therefore has no lines.
                            if (ItemGroupLine.ItemRef != null || ItemGroupLine.UnitOfMeasure != null || ItemGroupLine.Quantity != null)
                                itemGroupQBEntry.ItemGroupLine.Add(ItemGroupLine);

                            // Reached only after all header fields and the first line were
                            // processed; the continue and return statements above bypass this
                            // call.
                            itemGroupCollection.Add(itemGroupQBEntry);
                            
                        }
                        else
                        {
                            // Continuation row for an existing group. Only the three line columns
                            // are read, with the same limits and prompts as the first line, and
                            // the resulting line is appended to the group found above. Header
                            // columns on this row, such as ItemDesc or IsActive, are not read.
                            ItemGroupLine Itemgrpline = new ItemGroupLine();

                            if (dt.Columns.Contains("ItemGroupLineItemFullName") && dr["ItemGroupLineItemFullName"].ToString() != string.Empty)
                            {

                                if (dr["ItemGroupLineItemFullName"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {

                                        DialogResult result = CommonUtilities.ShowMessage("This ItemGroupLineItem FullName (" + dr["ItemGroupLineItemFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // Cancel here drops only this row's line. The group
                                            // and the lines added from earlier rows stay in the
                                            // collection.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            Itemgrpline.ItemRef = new QuickBookEntities.ItemRef(dr["ItemGroupLineItemFullName"].ToString());

                                            if (Itemgrpline.ItemRef.FullName == null)
                                            {
                                                Itemgrpline.ItemRef.FullName = null;
                                            }
                                            else
                                            {
                                                // Truncation on Ignore keeps the first 100
                                                // characters of the item full name.
                                                Itemgrpline.ItemRef = new QuickBookEntities.ItemRef(dr["ItemGroupLineItemFullName"].ToString().Substring(0, 100));
                                            }
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Itemgrpline.ItemRef = new QuickBookEntities.ItemRef(dr["ItemGroupLineItemFullName"].ToString());
                                            if (Itemgrpline.ItemRef.FullName == null)
                                            {
                                                Itemgrpline.ItemRef.FullName = null;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        Itemgrpline.ItemRef = new QuickBookEntities.ItemRef(dr["ItemGroupLineItemFullName"].ToString());
                                        if (Itemgrpline.ItemRef.FullName == null)
                                        {
                                            Itemgrpline.ItemRef.FullName = null;
                                        }
                                    }
                                    
                                }
                                else
                                {
                                    Itemgrpline.ItemRef = new QuickBookEntities.ItemRef(dr["ItemGroupLineItemFullName"].ToString());
                                    if (Itemgrpline.ItemRef.FullName == null)
                                    {
                                        Itemgrpline.ItemRef.FullName = null;
                                    }
                                }
                            }


                            // Quantity on a continuation line is only length-checked, as on the
                            // first line.
                            if (dt.Columns.Contains("ItemGroupLineQuantity") && dr["ItemGroupLineQuantity"].ToString() != string.Empty)
                            {
                                if (dr["ItemGroupLineQuantity"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {

                                        DialogResult result = CommonUtilities.ShowMessage("This ItemGroupLine Quantity (" + dr["ItemGroupLineQuantity"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            Itemgrpline.Quantity = dr["ItemGroupLineQuantity"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Itemgrpline.Quantity = dr["ItemGroupLineQuantity"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        Itemgrpline.Quantity = dr["ItemGroupLineQuantity"].ToString();
                                    }
                                }
                                else
                                {
                                    Itemgrpline.Quantity = dr["ItemGroupLineQuantity"].ToString();
                                }

                            }


                            // Same 31-character limit as on the first line. An Abort answered here
                            // also silences prompts for the rest of the import, including the
                            // header fields of later new groups.
                            if (dt.Columns.Contains("ItemGroupLineUnitOfMeasure") && dr["ItemGroupLineUnitOfMeasure"].ToString() != string.Empty)
                            {
                                if (dr["ItemGroupLineUnitOfMeasure"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {

                                        DialogResult result = CommonUtilities.ShowMessage("This ItemGroupLine UnitOfMeasure (" + dr["ItemGroupLineUnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // Example: a 40-character unit name keeps its first 31
                                            // characters.
                                            Itemgrpline.UnitOfMeasure = dr["ItemGroupLineUnitOfMeasure"].ToString().Substring(0, 31);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Itemgrpline.UnitOfMeasure = dr["ItemGroupLineUnitOfMeasure"].ToString();
                                        }

                                    }
                                    else
                                    {
                                        Itemgrpline.UnitOfMeasure = dr["ItemGroupLineUnitOfMeasure"].ToString();
                                    }
                                }
                                else
                                {
                                    Itemgrpline.UnitOfMeasure = dr["ItemGroupLineUnitOfMeasure"].ToString();
                                }
                            }

                            // The line is appended to the entry returned by FindItemGroupEntry,
                            // and only when one of its three fields is non-null.
                            if (Itemgrpline.ItemRef != null || Itemgrpline.UnitOfMeasure != null || Itemgrpline.Quantity != null)
                                itemGroupQBEntry.ItemGroupLine.Add(Itemgrpline);
                           
                        }

                    }
                }
           
            // The second pass rebuilds nothing and only reports progress. It sleeps 100 ms per row
            // and reports m * 100 / row count, for example 25, 50, 75 and 100 for four rows. When
            // cancellation is pending, each row is passed over without sleeping, and the
            // collection is still returned.
            foreach (DataRow dr in dt.Rows)
            {
                if (!bgWorker.CancellationPending)
                {
                    Thread.Sleep(100);
                    // Progress errors are swallowed here just as in the first pass.
                    try
                    {
                        bgWorker.ReportProgress(m * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    { }
                    m++;
                }
            }
            // Returns every group built in the first pass, including groups without lines. An
            // empty table, or a table without a Name column, gives an empty collection.
            return itemGroupCollection;
        }
        #endregion
        #endregion
    }
}
