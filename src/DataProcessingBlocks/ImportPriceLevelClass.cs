/*
 * Builds QuickBooks price level entries from the rows of a DataTable, then checks that the items
 * those rows name exist in QuickBooks and creates missing ones through qbXML requests.
 * ImportPriceLevelData makes two passes over the same rows. The first pass validates each column
 * and uses warning dialogs to ask the user how to treat bad values. It groups rows by Name into
 * one entry, with one per-item line per row. The second pass queries each level of each item path
 * and sends an add request, of the type set in the default settings, when the query answers Error
 * or Warn. Both passes report progress to the TransactionImporter form's background worker, return
 * null when it is cancelled, and share the isIgnoreAll flag that silences prompts.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using System.Threading;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Import all data of pricelevel from a data table
    /// and insert data in quickbooks.
    /// </summary>
    public class ImportPriceLevelClass
    {
        /// <summary>
        /// Holds the single shared instance that GetInstance hands out. It is created on the first
        /// call and reused afterwards, so isIgnoreAll on it is visible to every caller that goes
        /// through GetInstance.
        /// </summary>
        private static ImportPriceLevelClass m_ImportPriceLevelClass;
        /// <summary>
        /// Set when the user answers Abort to any warning. While it is true, later warnings in the
        /// same import are not shown and the raw value is kept: names and currency names stay
        /// untruncated and unparsable numbers are stored as typed. It is cleared at the start of
        /// each ImportPriceLevelData call, and because it is public a caller can read it afterwards
        /// to learn whether prompting was switched off.
        /// </summary>
        public bool isIgnoreAll;

        /// <summary>
        /// Does no setup. A directly constructed instance behaves like the shared one except that
        /// it has its own isIgnoreAll flag.
        /// </summary>
        public  ImportPriceLevelClass()
        {

        }
        /// <summary>
        /// Returns the shared instance, building it lazily on first use. Later calls return that
        /// same object, so state set on it persists from one import to the next.
        /// </summary>
        public static ImportPriceLevelClass GetInstance()
        {
            if (m_ImportPriceLevelClass == null)
            {
                m_ImportPriceLevelClass = new ImportPriceLevelClass();
            }
            return m_ImportPriceLevelClass;
        }
        #region PriceLevel Inport function
        /// <summary>
        /// Reads every row of dt in two passes. It returns the price level entries built from them,
        /// or null if the background worker is cancelled or the user answers No to any warning.
        /// Rows sharing the same Name value become one entry whose PriceLevelPerItem list gains one
        /// line per row. The second pass does not change the returned collection; it only sends
        /// item queries and item adds through the shared QuickBooks request processor, using
        /// defaultSettings for item type, tax code and accounts. The form named TransactionImporter
        /// must be open, because its background worker is fetched from Application.OpenForms.
        /// </summary>
        public PriceLevelCollection ImportPriceLevelData(DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            // Collects one entry per distinct Name. FindPriceLevelEntry is consulted on it before
            // a new entry is created, so later rows with the same name add item lines to the
            // existing entry instead of creating another.
            PriceLevelCollection priceLevelcollection = new PriceLevelCollection();
            // Reset on every call so that an Abort given during a previous import does not silence
            // the warnings of this one.
            isIgnoreAll = false;
            // 1-based counter of the row being processed in the first pass. It feeds both the
            // progress percentage and the 'n of m records' text. It is incremented before the
            // blank-row test, so skipped rows still count toward progress.
            int Row_No = 1;
            // Separate 1-based counter for the second pass, so the progress value restarts near
            // zero and climbs to 100 again while items are checked.
            int XmlRow_No = 1;

            // Fetches the background worker from the open TransactionImporter form. If that form
            // is not open, the indexer yields null and the field access throws before any row is
            // read. The same worker supplies progress reporting and cancellation for both passes.
            BackgroundWorker BgWorker = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            // First pass. Each iteration either skips the row, adds an item line to an existing
            // entry, adds a new entry, or leaves the whole method with null.
            foreach (DataRow dtrow in dt.Rows)
            {
                // Cancellation is checked once per row before any work. A cancel request therefore
                // stops the import at the next row boundary, and the method returns null,
                // discarding the entries already built.
                if (!BgWorker.CancellationPending)
                {
                    // Pauses 100 ms per row. With 50 rows the first pass alone waits 5 seconds,
                    // and the second pass adds the same delay again.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer percentage: on row 3 of 8 this is 300 / 8 = 37, and the last row
                        // gives exactly 100. The divisor cannot be zero, because the loop body
                        // only runs when at least one row exists. Any exception from
                        // ReportProgress, such as one from a worker not set to report progress, is
                        // swallowed so that it cannot end the import.
                        BgWorker.ReportProgress((Row_No * 100) / dt.Rows.Count);
                    }
                    catch (Exception ex)
                    {
                    }
                    // Publishes text such as '3 of 8 records' through the shared CommonUtilities
                    // instance.
                    CommonUtilities.GetInstance().ValidateRowCount = Row_No + " of " + dt.Rows.Count + " records";
                    Row_No++;
                    try
                    {
                        // Counts DBNull cells in the row to detect a completely blank row.
                        int iBlankCnt = 0;
                        bool isNull = false;
                        // isNull is forced back to false whenever fewer than all columns have been
                        // found null so far. After the loop it is therefore true only when the
                        // last column is null and the count has reached the column total. With 4
                        // columns and nulls only in columns 0, 1 and 3, iBlankCnt ends at 3 and
                        // isNull at false, so the row is kept. A table with no columns never
                        // enters the loop and never skips a row.
                        for (int iCnt = 0; iCnt < dt.Columns.Count; iCnt++)
                        {
                            isNull = dtrow.IsNull(dt.Columns[iCnt]);
                            if (isNull)
                            {
                                iBlankCnt = iBlankCnt + 1;
                                if (iBlankCnt != dt.Columns.Count)
                                {
                                    isNull = false;
                                }

                            }
                        }
                        // Skips a fully blank row; continue inside the try still moves to the next
                        // DataRow. Any exception thrown while checking is swallowed, and the row
                        // is then processed normally.
                        if (isNull)
                        {
                            if (iBlankCnt == dt.Columns.Count)
                                continue;
                        }
                    }
                    catch
                    {
                    }

                    #region Adding price level
                    // When a Name column exists, rows are grouped by name. Without it, every
                    // non-blank row becomes its own entry with no Name set; that case is handled
                    // in the else branch far below.
                    if (dt.Columns.Contains("Name"))
                    {
                        PriceLevelAddEntry PriceLevelAdd = new PriceLevelAddEntry();
                        // Looks up an entry already collected for this row's Name text. DBNull
                        // becomes an empty string through ToString, so a blank name is looked up
                        // as empty text.
                        PriceLevelAdd = priceLevelcollection.FindPriceLevelEntry(dtrow["Name"].ToString());
                        // A second lookup, using the first 31 characters, lets this row find an
                        // entry whose long name was cut to 31 characters by an earlier Ignore
                        // answer. For example, if a 40-character name appears on two rows, the
                        // second row matches the 31-character entry from the first row and is not
                        // prompted again.
                        if (PriceLevelAdd == null && dtrow["Name"].ToString().Length > 31)
                        {
                            PriceLevelAdd = priceLevelcollection.FindPriceLevelEntry(dtrow["Name"].ToString().Substring(0, 31));
                        }
                        // No match, so a new entry is built. Its name, one item line and its
                        // currency all come from this row. The entry is added to the collection
                        // only if no prompt below ends the row with Cancel.
                        if (PriceLevelAdd == null)
                        {
                            PriceLevelAdd = new PriceLevelAddEntry();
                            #region Checking properties of PriceLevelAdd Feilds
                            if (dt.Columns.Contains("Name") && dtrow["Name"].ToString() != string.Empty)
                            {
                                // 31 characters is the limit checked for the price level name.
                                // Cancel drops this row, No abandons the whole import and returns
                                // null, Ignore stores the first 31 characters, and Abort keeps the
                                // full name and turns off further prompts. If prompts are already
                                // off, the full untruncated name is stored.
                                if (dtrow["Name"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result_msg1 = CommonUtilities.ShowMessage("This Name is exceeded maximum length of quickbooks." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        // Convert.ToString on a DialogResult gives its member
                                        // name, so DialogResult.Cancel becomes 'Cancel'. A result
                                        // other than the four names tested leaves Name unset, and
                                        // processing carries on.
                                        if (Convert.ToString(result_msg1) == "Cancel")
                                        {
                                            // continue leaves this row before the entry is added
                                            // to the collection, so the partly filled
                                            // PriceLevelAdd is discarded. The row still takes part
                                            // in the second pass.
                                            continue;
                                        }
                                        else if (Convert.ToString(result_msg1) == "No")
                                        {
                                            // Returning null here throws away every entry
                                            // collected so far, and the item pass never runs.
                                            return null;
                                        }
                                        else if (Convert.ToString(result_msg1) == "Ignore")
                                        {
                                            PriceLevelAdd.Name = dtrow["Name"].ToString().Substring(0, 31);
                                        }
                                        else if (Convert.ToString(result_msg1) == "Abort")
                                        {
                                            // Abort accepts the over-long name as it is and also
                                            // sets isIgnoreAll, so every later warning in this
                                            // call takes the silent branch.
                                            isIgnoreAll = true;
                                            PriceLevelAdd.Name = dtrow["Name"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        PriceLevelAdd.Name = dtrow["Name"].ToString();
                                    }
                                }
                                else
                                {
                                    PriceLevelAdd.Name = dtrow["Name"].ToString();
                                }
                            }

                            // One item line per row. It is attached to the entry only if at least
                            // one of its four fields gets a value below.
                            PriceLevelPerItem PriceLevelPerItem = new PriceLevelPerItem();

                            // ItemRefFullName is stored whole, including any colon-separated path.
                            // The second pass later splits this same column to check each level in
                            // QuickBooks.
                            if (dt.Columns.Contains("ItemRefFullName") && dtrow["ItemRefFullName"].ToString() != string.Empty)
                            {
                                PriceLevelPerItem.ItemRef = new ItemRef(dtrow["ItemRefFullName"].ToString());
                                if (PriceLevelPerItem.ItemRef.FullName == null) { PriceLevelPerItem.ItemRef.FullName = null; }
                            }
                            // CustomPrice is validated with Decimal.TryParse under the current
                            // culture. Invalid text such as 'abc' triggers the prompt. Ignore,
                            // Abort or silenced prompts then store the text unchanged, while
                            // Cancel and No behave as they do for Name.
                            if (dt.Columns.Contains("CustomPrice") && dtrow["CustomPrice"].ToString() != string.Empty)
                            {
                                Decimal strDecimalvalue;
                                if (! Decimal.TryParse(dtrow["CustomPrice"].ToString(), out strDecimalvalue))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result_msg1 = CommonUtilities.ShowMessage("This CustomPrice ( " + dtrow["CustomPrice"].ToString() + " ) is not valid for quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result_msg1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result_msg1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result_msg1) == "Ignore")
                                        {
                                            String Custom = dtrow["CustomPrice"].ToString();
                                            PriceLevelPerItem.CustomPrice = Custom;
                                        }
                                        else if (Convert.ToString(result_msg1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            String Custom = dtrow["CustomPrice"].ToString();
                                            PriceLevelPerItem.CustomPrice = Custom;
                                        }

                                    }
                                    else
                                    {
                                        String Custom = dtrow["CustomPrice"].ToString();
                                        PriceLevelPerItem.CustomPrice = Custom;
                                    }
                                }
                                else
                                {
                                    // Valid text is parsed again as a double and formatted to five
                                    // decimals with no forced leading digit: '12.5' becomes
                                    // '12.50000' and '0.5' becomes '.50000'.
                                    PriceLevelPerItem.CustomPrice = String.Format("{0:.00000}", Convert.ToDouble(Convert.ToDouble(dtrow["CustomPrice"].ToString())));
                                }
                            }
                            // AdjustPercentage follows the same prompt rules as CustomPrice.
                            if (dt.Columns.Contains("AdjustPercentage") && dtrow["AdjustPercentage"].ToString() != string.Empty)
                            {
                                Decimal strDecimalvalue;
                                if (!Decimal.TryParse(dtrow["AdjustPercentage"].ToString(), out strDecimalvalue))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result_msg1 = CommonUtilities.ShowMessage("This AdjustPercentage ( " + dtrow["AdjustPercentage"].ToString() + " ) is not valid for quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result_msg1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result_msg1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result_msg1) == "Ignore")
                                        {
                                            String Adjust = dtrow["AdjustPercentage"].ToString();
                                            PriceLevelPerItem.AdjustPercentage = Adjust;
                                        }
                                        else if (Convert.ToString(result_msg1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            String Adjust = dtrow["AdjustPercentage"].ToString();
                                            PriceLevelPerItem.AdjustPercentage = Adjust;
                                        }
                                    }
                                    else
                                    {
                                        String Adjust = dtrow["AdjustPercentage"].ToString();
                                        PriceLevelPerItem.AdjustPercentage = Adjust;
                                    }
                                }
                                else
                                {
                                    // Formatted to two decimals with no forced leading digit:
                                    // '15.5' becomes '15.50', '-10' becomes '-10.00' and '0.25'
                                    // becomes '.25'.
                                    PriceLevelPerItem.AdjustPercentage = String.Format("{0:.00}", Convert.ToDouble(Convert.ToDouble(dtrow["AdjustPercentage"].ToString())));

                                }
                            }
                            // Only StandardPrice, Cost and CurrentCustomPrice are accepted without
                            // a prompt. The comparison is case-sensitive, so 'cost' or 'Standard
                            // Price' goes to the warning. Each accepted value is stored exactly as
                            // typed.
                            if (dt.Columns.Contains("AdjustRelativeTo") && dtrow["AdjustRelativeTo"].ToString() != string.Empty)
                            {
                                String Adjust = dtrow["AdjustRelativeTo"].ToString();
                                if (Adjust == "StandardPrice")
                                {
                                    PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                                }
                                else if (Adjust == "Cost")
                                {
                                    PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                                }
                                else if (Adjust == "CurrentCustomPrice")
                                {
                                    PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                                }
                                else
                                {
                                    // An unrecognised value is still stored as typed on Ignore, on
                                    // Abort, or when prompts are off. Only Cancel and No keep it
                                    // out.
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result_msg1 = CommonUtilities.ShowMessage("This AdjustRelativeTo (" + dtrow["AdjustRelativeTo"].ToString() + ") is not valid for quickbooks." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result_msg1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result_msg1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result_msg1) == "Ignore")
                                        {
                                            PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                                        }
                                        else if (Convert.ToString(result_msg1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                                    }
                                }
                            }

                            // An item line with all four fields null is left out, so a row that
                            // only names a price level adds the entry with no item lines.
                            if (PriceLevelPerItem.ItemRef != null || PriceLevelPerItem.CustomPrice != null || PriceLevelPerItem.AdjustPercentage != null || PriceLevelPerItem.AdjustRelativeTo != null)
                            {
                                PriceLevelAdd.PriceLevelPerItem.Add(PriceLevelPerItem);
                            }

                            // Currency names are checked against a 64-character limit. The
                            // currency is read only for a row that creates a new entry; rows that
                            // join an existing entry never change its currency.
                            if (dt.Columns.Contains("CurrencyRefFullName") && dtrow["CurrencyRefFullName"].ToString() != string.Empty)
                            {
                                if (dtrow["CurrencyRefFullName"].ToString().Length > 64)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result_msg1 = CommonUtilities.ShowMessage("This CurrencyRefFullName is exceeded maximum length of quickbooks." +
                                       "If you press cancel this record will not be added to QuickBooks." +
                                       "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result_msg1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result_msg1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result_msg1) == "Ignore")
                                        {
                                            // Ignore first builds a reference from the full text
                                            // and drops it if the constructor leaves FullName
                                            // null. Otherwise it rebuilds the reference from the
                                            // first 64 characters, so a 70-character name is cut
                                            // to 64.
                                            PriceLevelAdd.CurrencyRef = new CurrencyRef(dtrow["CurrencyRefFullName"].ToString());
                                            if (PriceLevelAdd.CurrencyRef.FullName == null)
                                            {
                                                PriceLevelAdd.CurrencyRef = null;
                                            }
                                            else
                                            {
                                                PriceLevelAdd.CurrencyRef = new CurrencyRef(dtrow["CurrencyRefFullName"].ToString().Substring(0, 64));
                                            }
                                        }
                                        else if (Convert.ToString(result_msg1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            // Abort keeps the over-long currency name whole, with
                                            // the same null FullName check, and silences later
                                            // prompts.
                                            PriceLevelAdd.CurrencyRef = new CurrencyRef(dtrow["CurrencyRefFullName"].ToString());
                                            if (PriceLevelAdd.CurrencyRef.FullName == null)
                                            {
                                                PriceLevelAdd.CurrencyRef = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Prompts are off, so the full text is used unchanged.
                                        PriceLevelAdd.CurrencyRef = new CurrencyRef(dtrow["CurrencyRefFullName"].ToString());
                                        if (PriceLevelAdd.CurrencyRef.FullName == null)
                                        {
                                            PriceLevelAdd.CurrencyRef = null;
                                        }
                                    }
                                }
                                else
                                {
                                    // A name of 64 characters or fewer goes straight into a
                                    // CurrencyRef, which is discarded if its FullName comes out
                                    // null.
                                    PriceLevelAdd.CurrencyRef = new CurrencyRef(dtrow["CurrencyRefFullName"].ToString());
                                    if (PriceLevelAdd.CurrencyRef.FullName == null)
                                    {
                                        PriceLevelAdd.CurrencyRef = null;
                                    }
                                }
                            }
                            //NOTE: Price Level Name is a mandatory field so it should contain value so In checking qbXMLRP2 condition is not written here

                            priceLevelcollection.Add(PriceLevelAdd);
                            #endregion
                        }
                        else
                        {
                            // Existing-entry path: only an item line is built from this row. Name
                            // and CurrencyRefFullName in this row are not looked at, so the entry
                            // keeps the values of the row that created it. The field rules and
                            // prompts match those of the new-entry path.
                            PriceLevelPerItem PriceLevelPerItem = new PriceLevelPerItem();

                            if (dt.Columns.Contains("ItemRefFullName") && dtrow["ItemRefFullName"].ToString() != string.Empty)
                            {
                                PriceLevelPerItem.ItemRef = new ItemRef(dtrow["ItemRefFullName"].ToString());
                                if (PriceLevelPerItem.ItemRef.FullName == null) { PriceLevelPerItem.ItemRef.FullName = null; }
                            }
                            if (dt.Columns.Contains("CustomPrice") && dtrow["CustomPrice"].ToString() != string.Empty)
                            {
                                Decimal strDecimalvalue;
                                if (!Decimal.TryParse(dtrow["CustomPrice"].ToString(), out strDecimalvalue))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result_msg1 = CommonUtilities.ShowMessage("This CustomPrice ( " + dtrow["CustomPrice"].ToString() + " ) is not valid for quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result_msg1) == "Cancel")
                                        {
                                            // Here Cancel skips only this row's item line. The
                                            // entry found earlier stays in the collection with the
                                            // lines it already has.
                                            continue;
                                        }
                                        else if (Convert.ToString(result_msg1) == "No")
                                        {
                                            // No still abandons the whole import, including
                                            // entries built from earlier rows.
                                            return null;
                                        }
                                        else if (Convert.ToString(result_msg1) == "Ignore")
                                        {
                                            String Custom = dtrow["CustomPrice"].ToString();
                                            PriceLevelPerItem.CustomPrice = Custom;
                                        }
                                        else if (Convert.ToString(result_msg1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            String Custom = dtrow["CustomPrice"].ToString();
                                            PriceLevelPerItem.CustomPrice = Custom;
                                        }

                                    }
                                    else
                                    {
                                        String Custom = dtrow["CustomPrice"].ToString();
                                        PriceLevelPerItem.CustomPrice = Custom;
                                    }
                                }
                                else
                                {
                                    // Same five-decimal formatting as on the new-entry path, so
                                    // merged lines store prices in one consistent form.
                                    PriceLevelPerItem.CustomPrice = String.Format("{0:.00000}", Convert.ToDouble(Convert.ToDouble(dtrow["CustomPrice"].ToString())));
                                }
                            }
                            if (dt.Columns.Contains("AdjustPercentage") && dtrow["AdjustPercentage"].ToString() != string.Empty)
                            {
                                Decimal strDecimalvalue;
                                if (!Decimal.TryParse(dtrow["AdjustPercentage"].ToString(), out strDecimalvalue))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result_msg1 = CommonUtilities.ShowMessage("This AdjustPercentage ( " + dtrow["AdjustPercentage"].ToString() + " ) is not valid for quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result_msg1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result_msg1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result_msg1) == "Ignore")
                                        {
                                            String Adjust = dtrow["AdjustPercentage"].ToString();
                                            PriceLevelPerItem.AdjustPercentage = Adjust;
                                        }
                                        else if (Convert.ToString(result_msg1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            String Adjust = dtrow["AdjustPercentage"].ToString();
                                            PriceLevelPerItem.AdjustPercentage = Adjust;
                                        }
                                    }
                                    else
                                    {
                                        String Adjust = dtrow["AdjustPercentage"].ToString();
                                        PriceLevelPerItem.AdjustPercentage = Adjust;
                                    }
                                }
                                else
                                {
                                    PriceLevelPerItem.AdjustPercentage = String.Format("{0:.00}", Convert.ToDouble(Convert.ToDouble(dtrow["AdjustPercentage"].ToString())));

                                }
                            }
                            // The same three values are accepted. A row whose AdjustRelativeTo is
                            // rejected and then cancelled adds no line to the shared entry.
                            if (dt.Columns.Contains("AdjustRelativeTo") && dtrow["AdjustRelativeTo"].ToString() != string.Empty)
                            {
                                String Adjust = dtrow["AdjustRelativeTo"].ToString();
                                if (Adjust == "StandardPrice")
                                {
                                    PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                                }
                                else if (Adjust == "Cost")
                                {
                                    PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                                }
                                else if (Adjust == "CurrentCustomPrice")
                                {
                                    PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                                }
                                else
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result_msg1 = CommonUtilities.ShowMessage("This AdjustRelativeTo (" + dtrow["AdjustRelativeTo"].ToString() + ") is not valid for quickbooks." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result_msg1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result_msg1) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result_msg1) == "Ignore")
                                        {
                                            PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                                        }
                                        else if (Convert.ToString(result_msg1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                                    }
                                }
                            }

                            // The line is appended to the entry already held in the collection, so
                            // no further Add on the collection is needed. With three rows named
                            // 'Wholesale', that entry ends up with up to three lines.
                            if (PriceLevelPerItem.ItemRef != null || PriceLevelPerItem.CustomPrice != null || PriceLevelPerItem.AdjustPercentage != null || PriceLevelPerItem.AdjustRelativeTo != null)
                            {
                                PriceLevelAdd.PriceLevelPerItem.Add(PriceLevelPerItem);
                            }
                        }
                    }
                    else
                    {
                        // No Name column: each non-blank row becomes a separate entry that is
                        // never merged with others. Its Name stays unset because the column test
                        // inside fails.
                        PriceLevelAddEntry PriceLevelAdd = new PriceLevelAddEntry();
                        #region Checking properties of PriceLevelAdd Feilds
                        if (dt.Columns.Contains("Name") && dtrow["Name"].ToString() != string.Empty)
                        {
                            if (dtrow["Name"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result_msg1 = CommonUtilities.ShowMessage("This Name is exceeded maximum length of quickbooks." +
                                    "If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result_msg1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result_msg1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result_msg1) == "Ignore")
                                    {
                                        PriceLevelAdd.Name = dtrow["Name"].ToString().Substring(0, 31);
                                    }
                                    else if (Convert.ToString(result_msg1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        PriceLevelAdd.Name = dtrow["Name"].ToString();
                                    }
                                }
                                else
                                {
                                    PriceLevelAdd.Name = dtrow["Name"].ToString();
                                }
                            }
                            else
                            {
                                PriceLevelAdd.Name = dtrow["Name"].ToString();
                            }
                        }

                        // The item-line and currency handling repeats the new-entry rules above.
                        // Cancel at any prompt drops the row's whole entry.
                        PriceLevelPerItem PriceLevelPerItem = new PriceLevelPerItem();

                        if (dt.Columns.Contains("ItemRefFullName") && dtrow["ItemRefFullName"].ToString() != string.Empty)
                        {
                            PriceLevelPerItem.ItemRef = new ItemRef(dtrow["ItemRefFullName"].ToString());
                            if (PriceLevelPerItem.ItemRef.FullName == null) { PriceLevelPerItem.ItemRef.FullName = null; }
                        }
                        if (dt.Columns.Contains("CustomPrice") && dtrow["CustomPrice"].ToString() != string.Empty)
                        {
                            Decimal strDecimalvalue;
                            if (!Decimal.TryParse(dtrow["CustomPrice"].ToString(), out strDecimalvalue))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result_msg1 = CommonUtilities.ShowMessage("This CustomPrice ( " + dtrow["CustomPrice"].ToString() + " ) is not valid for quickbooks ." +
                                    "If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result_msg1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result_msg1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result_msg1) == "Ignore")
                                    {
                                        String Custom = dtrow["CustomPrice"].ToString();
                                        PriceLevelPerItem.CustomPrice = Custom;
                                    }
                                    else if (Convert.ToString(result_msg1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        String Custom = dtrow["CustomPrice"].ToString();
                                        PriceLevelPerItem.CustomPrice = Custom;
                                    }

                                }
                                else
                                {
                                    String Custom = dtrow["CustomPrice"].ToString();
                                    PriceLevelPerItem.CustomPrice = Custom;
                                }
                            }
                            else
                            {
                                PriceLevelPerItem.CustomPrice = String.Format("{0:.00000}", Convert.ToDouble(Convert.ToDouble(dtrow["CustomPrice"].ToString())));
                            }
                        }
                        if (dt.Columns.Contains("AdjustPercentage") && dtrow["AdjustPercentage"].ToString() != string.Empty)
                        {
                            Decimal strDecimalvalue;
                            if (!Decimal.TryParse(dtrow["AdjustPercentage"].ToString(), out strDecimalvalue))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result_msg1 = CommonUtilities.ShowMessage("This AdjustPercentage ( " + dtrow["AdjustPercentage"].ToString() + " ) is not valid for quickbooks ." +
                                    "If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result_msg1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result_msg1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result_msg1) == "Ignore")
                                    {
                                        String Adjust = dtrow["AdjustPercentage"].ToString();
                                        PriceLevelPerItem.AdjustPercentage = Adjust;
                                    }
                                    else if (Convert.ToString(result_msg1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        String Adjust = dtrow["AdjustPercentage"].ToString();
                                        PriceLevelPerItem.AdjustPercentage = Adjust;
                                    }
                                }
                                else
                                {
                                    String Adjust = dtrow["AdjustPercentage"].ToString();
                                    PriceLevelPerItem.AdjustPercentage = Adjust;
                                }
                            }
                            else
                            {
                                PriceLevelPerItem.AdjustPercentage = String.Format("{0:.00}", Convert.ToDouble(Convert.ToDouble(dtrow["AdjustPercentage"].ToString())));

                            }
                        }
                        if (dt.Columns.Contains("AdjustRelativeTo") && dtrow["AdjustRelativeTo"].ToString() != string.Empty)
                        {
                            String Adjust = dtrow["AdjustRelativeTo"].ToString();
                            if (Adjust == "StandardPrice")
                            {
                                PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                            }
                            else if (Adjust == "Cost")
                            {
                                PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                            }
                            else if (Adjust == "CurrentCustomPrice")
                            {
                                PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                            }
                            else
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result_msg1 = CommonUtilities.ShowMessage("This AdjustRelativeTo (" + dtrow["AdjustRelativeTo"].ToString() + ") is not valid for quickbooks." +
                                    "If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result_msg1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result_msg1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result_msg1) == "Ignore")
                                    {
                                        PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                                    }
                                    else if (Convert.ToString(result_msg1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                                    }
                                }
                                else
                                {
                                    PriceLevelPerItem.AdjustRelativeTo = dtrow["AdjustRelativeTo"].ToString();
                                }
                            }
                        }

                        // Without a Name column, the entry can still be added holding only an item
                        // line and a currency.
                        if (PriceLevelPerItem.ItemRef != null || PriceLevelPerItem.CustomPrice != null || PriceLevelPerItem.AdjustPercentage != null || PriceLevelPerItem.AdjustRelativeTo != null)
                        {
                            PriceLevelAdd.PriceLevelPerItem.Add(PriceLevelPerItem);
                        }

                        // Currency handling mirrors the grouped path: a name over 64 characters
                        // prompts, Ignore truncates, and Abort or silenced prompts keep the full
                        // text.
                        if (dt.Columns.Contains("CurrencyRefFullName") && dtrow["CurrencyRefFullName"].ToString() != string.Empty)
                        {
                            if (dtrow["CurrencyRefFullName"].ToString().Length > 64)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result_msg1 = CommonUtilities.ShowMessage("This CurrencyRefFullName is exceeded maximum length of quickbooks." +
                                    "If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result_msg1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result_msg1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result_msg1) == "Ignore")
                                    {
                                        PriceLevelAdd.CurrencyRef = new CurrencyRef(dtrow["CurrencyRefFullName"].ToString());
                                        if (PriceLevelAdd.CurrencyRef.FullName == null)
                                        {
                                            PriceLevelAdd.CurrencyRef = null;
                                        }
                                        else
                                        {
                                            PriceLevelAdd.CurrencyRef = new CurrencyRef(dtrow["CurrencyRefFullName"].ToString().Substring(0, 64));
                                        }
                                    }
                                    else if (Convert.ToString(result_msg1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        PriceLevelAdd.CurrencyRef = new CurrencyRef(dtrow["CurrencyRefFullName"].ToString());
                                        if (PriceLevelAdd.CurrencyRef.FullName == null)
                                        {
                                            PriceLevelAdd.CurrencyRef = null;
                                        }
                                    }
                                }
                                else
                                {
                                    PriceLevelAdd.CurrencyRef = new CurrencyRef(dtrow["CurrencyRefFullName"].ToString());
                                    if (PriceLevelAdd.CurrencyRef.FullName == null)
                                    {
                                        PriceLevelAdd.CurrencyRef = null;
                                    }
                                }
                            }
                            else
                            {
                                PriceLevelAdd.CurrencyRef = new CurrencyRef(dtrow["CurrencyRefFullName"].ToString());
                                if (PriceLevelAdd.CurrencyRef.FullName == null)
                                {
                                    PriceLevelAdd.CurrencyRef = null;
                                }
                            }
                        }
                        //NOTE: Price Level Name is a mandatory field so it should contain value so In checking qbXMLRP2 condition is not written here

                        priceLevelcollection.Add(PriceLevelAdd);
                        #endregion
                    }
                    #endregion
                }
                else
                {
                    // Cancellation during the first pass returns null before any item is queried
                    // or created in QuickBooks.
                    return null;
                }
            }
            #region Add Items in quickbooks functionality

            // Second pass. It runs over every row again, including blank rows and rows dropped by
            // Cancel above, and checks each level of each ItemRefFullName against QuickBooks. Rows
            // with a blank or missing item name produce no request.
            foreach (DataRow dtrow in dt.Rows)
            {
                if (!BgWorker.CancellationPending)
                {
                    // Same 100 ms pause per row as in the first pass.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Progress restarts here: with 8 rows, row 1 reports 12 and row 8 reports
                        // 100.
                        BgWorker.ReportProgress((XmlRow_No * 100) / dt.Rows.Count);
                    }
                    catch (Exception ex)
                    {
                    }
                    XmlRow_No++;
                    #region Adding items in item not exists
                    // A DBNull cell gives an empty string, so rows without an item name send
                    // nothing.
                    if (dt.Columns.Contains("ItemRefFullName") && dtrow["ItemRefFullName"].ToString() != string.Empty)
                    {
                        String temp_itemRef = dtrow["ItemRefFullName"].ToString();
                        // Without a colon, the name fills slot 0 of a 15-slot array and slots 1 to
                        // 14 stay null; the loop below skips those. With colons, Split returns
                        // exactly one slot per segment, so 'Parts:Bolts:Hex' gives 'Parts',
                        // 'Bolts' and 'Hex'. These are checked in order from the top level down,
                        // so a parent is queried and created before its child.
                        string[] sublevel = new string[15];
                        if (temp_itemRef.Contains(":"))
                        {
                            sublevel = temp_itemRef.Split(':');
                        }
                        else
                        {
                            sublevel[0] = dtrow["ItemRefFullName"].ToString();
                        }
                        // Each level i gets its own ItemQueryRq. Empty segments, as in
                        // 'Parts::Hex', are skipped.
                        for (int i = 0; i < sublevel.Length; i++)
                        {
                            int Index_Int = 0, j = 0;
                            if (sublevel[i] != null && sublevel[i] != string.Empty)
                            {
                                // Builds a qbXML document with an XML declaration, a version
                                // processing instruction taken from SuportedVersion, a QBXML root,
                                // and a QBXMLMsgsRq set to stopOnError that holds one ItemQueryRq.
                                var GetItemQueryBuilder = new XmlDocument();
                                GetItemQueryBuilder.AppendChild(GetItemQueryBuilder.CreateXmlDeclaration("1.0", null, null));
                                GetItemQueryBuilder.AppendChild(GetItemQueryBuilder.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                XmlElement QBXML = GetItemQueryBuilder.CreateElement("QBXML");
                                GetItemQueryBuilder.AppendChild(QBXML);
                                XmlElement QBXMLMsgsRq = GetItemQueryBuilder.CreateElement("QBXMLMsgsRq");
                                QBXML.AppendChild(QBXMLMsgsRq);
                                QBXMLMsgsRq.SetAttribute("onError", "stopOnError");
                                XmlElement ItemQueryRq = GetItemQueryBuilder.CreateElement("ItemQueryRq");
                                QBXMLMsgsRq.AppendChild(ItemQueryRq);
                                ItemQueryRq.SetAttribute("requestID", "1");
                                // For deeper levels, the FullName is built from every non-empty
                                // trimmed segment up to and including i, each followed by a colon.
                                // For 'Parts:Bolts:Hex' at i = 2 the text sent is
                                // 'Parts:Bolts:Hex:'. Empty segments are left out, so 'Parts::Hex'
                                // at i = 2 queries 'Parts:Hex:'.
                                if (i > 0)
                                {
                                    if (sublevel[i] != null && sublevel[i] != string.Empty)
                                    {
                                        XmlElement Itemfull = GetItemQueryBuilder.CreateElement("FullName");
                                        Index_Int = 0;
                                        for (j = 0; j <= i; j++)
                                        {
                                            if (sublevel[j].Trim() != string.Empty)
                                            {
                                                Itemfull.InnerText = Itemfull.InnerText + sublevel[j].Trim() + ":";
                                            }
                                        }
                                        if (Itemfull.InnerText != string.Empty)
                                        {
                                            ItemQueryRq.AppendChild(Itemfull);
                                        }
                                    }
                                }
                                else
                                {
                                    // The top level is queried by its untrimmed text alone, with
                                    // no trailing colon.
                                    XmlElement Itemfull = GetItemQueryBuilder.CreateElement("FullName");
                                    Itemfull.InnerText = sublevel[i];
                                    ItemQueryRq.AppendChild(Itemfull);
                                }
                                string inputXMLDoc_Itemquery = GetItemQueryBuilder.OuterXml;
                                string outputXMLDoc_ItemQuery = string.Empty;
                                try
                                {
                                    // Sent with the shared session ticket. A failure is only
                                    // logged and leaves the response empty, so this level is
                                    // neither confirmed nor created.
                                    outputXMLDoc_ItemQuery = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDoc_Itemquery);
                                }
                                catch (Exception ex)
                                {
                                    CommonUtilities.WriteErrorLog(ex.Message);
                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                }
                                finally
                                {
                                    // Parsing sits in finally, so it runs whether or not the
                                    // request threw. An empty response skips it.
                                    if (outputXMLDoc_ItemQuery != string.Empty)
                                    {
                                        XmlDocument outputXMLDocGetItem = new XmlDocument();
                                        outputXMLDocGetItem.LoadXml(outputXMLDoc_ItemQuery);
                                        string statusSeverityItem = string.Empty;
                                        // If several ItemQueryRs nodes exist, the last one's
                                        // statusSeverity is used. A missing node leaves the value
                                        // empty, and the item is then treated as existing.
                                        foreach (XmlNode oNodeItem in outputXMLDocGetItem.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                                        {
                                            statusSeverityItem = oNodeItem.Attributes["statusSeverity"].Value.ToString();
                                        }
                                        outputXMLDocGetItem.RemoveAll();
                                        // An Error or Warn answer to the query is taken to mean
                                        // the item is missing, and an add request is built for the
                                        // item type in defaultSettings.Type. The three type tests
                                        // are separate ifs on exact text, so any other Type value
                                        // sends no add.
                                        if (statusSeverityItem == "Error" || statusSeverityItem == "Warn")
                                        {
                                            // NonInventoryPart add. Name is this level's segment,
                                            // untrimmed.
                                            if (defaultSettings.Type == "NonInventoryPart")
                                            {
                                                XmlDocument Itemaddquery = new XmlDocument();
                                                Itemaddquery.AppendChild(Itemaddquery.CreateXmlDeclaration("1.0", null, null));
                                                Itemaddquery.AppendChild(Itemaddquery.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                                XmlElement ItemAddQBXML = Itemaddquery.CreateElement("QBXML");
                                                Itemaddquery.AppendChild(ItemAddQBXML);
                                                XmlElement ItemAddQBXMLMsgsRq = Itemaddquery.CreateElement("QBXMLMsgsRq");
                                                ItemAddQBXML.AppendChild(ItemAddQBXMLMsgsRq);
                                                ItemAddQBXMLMsgsRq.SetAttribute("onError", "stopOnError");
                                                XmlElement ItemNonInventoryAddRq = Itemaddquery.CreateElement("ItemNonInventoryAddRq");
                                                ItemAddQBXMLMsgsRq.AppendChild(ItemNonInventoryAddRq);
                                                ItemNonInventoryAddRq.SetAttribute("requestID", "1");
                                                XmlElement ItemNonInventoryAdd = Itemaddquery.CreateElement("ItemNonInventoryAdd");
                                                ItemNonInventoryAddRq.AppendChild(ItemNonInventoryAdd);

                                                XmlElement Name = Itemaddquery.CreateElement("Name");
                                                Name.InnerText = sublevel[i];
                                                ItemNonInventoryAdd.AppendChild(Name);

                                                // ParentRef carries segments 0 to i-1, trimmed and
                                                // colon-terminated. Creating 'Hex' from
                                                // 'Parts:Bolts:Hex' sends ParentRef FullName
                                                // 'Parts:Bolts:'. A top-level item gets no
                                                // ParentRef.
                                                if (i > 0 && sublevel[i] != null && sublevel[i] != string.Empty)
                                                {
                                                    XmlElement IParentfullname = Itemaddquery.CreateElement("FullName");
                                                    Index_Int = 0;
                                                    for (j = 0; j <= i - 1; j++)
                                                    {
                                                        if (sublevel[j].Trim() != string.Empty)
                                                        {
                                                            IParentfullname.InnerText = IParentfullname.InnerText + sublevel[j].Trim() + ":";
                                                        }
                                                    }
                                                    if (IParentfullname.InnerText != string.Empty)
                                                    {
                                                        XmlElement paentRef = Itemaddquery.CreateElement("ParentRef");
                                                        ItemNonInventoryAdd.AppendChild(paentRef);
                                                        paentRef.AppendChild(IParentfullname);
                                                    }
                                                }
                                                // The default tax code is sent only when it is one
                                                // to three characters long. An empty or longer value
                                                // leaves SalesTaxCodeRef out.
                                                if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                                {
                                                    XmlElement SalesTaxCodeRef = Itemaddquery.CreateElement("SalesTaxCodeRef");
                                                    ItemNonInventoryAdd.AppendChild(SalesTaxCodeRef);
                                                    XmlElement FullName = Itemaddquery.CreateElement("FullName");
                                                    FullName.InnerText = defaultSettings.TaxCode;
                                                    SalesTaxCodeRef.AppendChild(FullName);
                                                }
                                                // SalesOrPurchase is filled from the row's
                                                // Description, its CustomPrice as typed (not the
                                                // formatted text from the first pass), and the
                                                // default income account. It is appended only when
                                                // at least one of these was added, so an empty
                                                // SalesOrPurchase element is never sent.
                                                XmlElement SalesOrPurchase = Itemaddquery.CreateElement("SalesOrPurchase");
                                                bool isSalesOrPurchase = false;
                                                if (dt.Columns.Contains("Description") && dtrow["Description"].ToString() != string.Empty)
                                                {
                                                    XmlElement Desc = Itemaddquery.CreateElement("Desc");
                                                    Desc.InnerText = dtrow["Description"].ToString();
                                                    SalesOrPurchase.AppendChild(Desc);
                                                    isSalesOrPurchase = true;
                                                }
                                                if (dt.Columns.Contains("CustomPrice") && dtrow["CustomPrice"].ToString() != string.Empty)
                                                {
                                                    XmlElement price = Itemaddquery.CreateElement("Price");
                                                    price.InnerText = dtrow["CustomPrice"].ToString();
                                                    SalesOrPurchase.AppendChild(price);
                                                    isSalesOrPurchase = true;
                                                }
                                                if (defaultSettings.IncomeAccount != string.Empty)
                                                {
                                                    XmlElement AccountRef = Itemaddquery.CreateElement("AccountRef");
                                                    SalesOrPurchase.AppendChild(AccountRef);
                                                    XmlElement AccFullName = Itemaddquery.CreateElement("FullName");
                                                    AccFullName.InnerText = defaultSettings.IncomeAccount;
                                                    AccountRef.AppendChild(AccFullName);
                                                    isSalesOrPurchase = true;
                                                }
                                                if (isSalesOrPurchase)
                                                {
                                                    ItemNonInventoryAdd.AppendChild(SalesOrPurchase);
                                                }

                                                // The add request uses the same session ticket, and
                                                // its result is read from ItemNonInventoryAddRs.
                                                string inputXMLDoc_ItemAdd = Itemaddquery.OuterXml;
                                                try
                                                {
                                                    string outputXMLDoc_ItemAdd = string.Empty;
                                                    outputXMLDoc_ItemAdd = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDoc_ItemAdd);
                                                    XmlDocument outputXMLDocAdd = new XmlDocument();
                                                    outputXMLDocAdd.LoadXml(outputXMLDoc_ItemAdd);
                                                    string statusSeverity = string.Empty;
                                                    string statusMessage = string.Empty;
                                                    foreach (XmlNode oNode in outputXMLDocAdd.SelectNodes("/QBXML/QBXMLMsgsRs/ItemNonInventoryAddRs"))
                                                    {
                                                        statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                                                        statusMessage = oNode.Attributes["statusMessage"].Value.ToString();
                                                    }
                                                    outputXMLDocAdd.RemoveAll();
                                                    // An Error or Warn reply opens a modal ErrorSummary
                                                    // that shows the status message and blocks this loop
                                                    // until it is closed; the message is then written to
                                                    // the error log. The loop goes on to the next level
                                                    // even if this one could not be created.
                                                    if (statusSeverity == "Error" || statusSeverity == "Warn")
                                                    {
                                                        ErrorSummary obForm = new ErrorSummary(statusMessage);
                                                        obForm.ShowDialog();
                                                        CommonUtilities.WriteErrorLog(statusMessage);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // An exception from sending or parsing is logged
                                                    // with its stack trace and does not stop the pass.
                                                    CommonUtilities.WriteErrorLog(ex.Message);
                                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                }
                                            }
                                            // Service add: it has the same shape as the
                                            // non-inventory request, wrapped in ItemServiceAddRq,
                                            // with the response read from ItemServiceAddRs.
                                            if (defaultSettings.Type == "Service")
                                            {
                                                // Create the XML document
                                                XmlDocument Itemaddquery = new XmlDocument();
                                                // Create the XML declaration section
                                                Itemaddquery.AppendChild(Itemaddquery.CreateXmlDeclaration("1.0", null, null));
                                                // Create the qbxml or qbposxml aggregate in the form of an XML processing instruction
                                                Itemaddquery.AppendChild(Itemaddquery.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                                // Create the outer most or root aggregate, QBXML or QBPOSXML 
                                                XmlElement ItemAddQBXML = Itemaddquery.CreateElement("QBXML");
                                                Itemaddquery.AppendChild(ItemAddQBXML);
                                                // Create the QBXMLMsgsRq aggregate
                                                XmlElement ItemAddQBXMLMsgsRq = Itemaddquery.CreateElement("QBXMLMsgsRq");
                                                ItemAddQBXML.AppendChild(ItemAddQBXMLMsgsRq);
                                                //Set the OnError attribute
                                                ItemAddQBXMLMsgsRq.SetAttribute("onError", "stopOnError");
                                                //Create the ItemServiceAddRq aggregate
                                                XmlElement ItemServiceAddRq = Itemaddquery.CreateElement("ItemServiceAddRq");
                                                ItemAddQBXMLMsgsRq.AppendChild(ItemServiceAddRq);
                                                ItemServiceAddRq.SetAttribute("requestID", "1");

                                                XmlElement ItemServiceAdd = Itemaddquery.CreateElement("ItemServiceAdd");
                                                ItemServiceAddRq.AppendChild(ItemServiceAdd);

                                                // Name, ParentRef, tax code and SalesOrPurchase
                                                // follow the same rules as for NonInventoryPart.
                                                XmlElement Name = Itemaddquery.CreateElement("Name");
                                                Name.InnerText = sublevel[i];
                                                ItemServiceAdd.AppendChild(Name);

                                                if (i > 0 && sublevel[i] != null && sublevel[i] != string.Empty)
                                                {
                                                    XmlElement IParentfullname = Itemaddquery.CreateElement("FullName");
                                                    Index_Int = 0;
                                                    for (j = 0; j <= i - 1; j++)
                                                    {
                                                        if (sublevel[j].Trim() != string.Empty)
                                                        {
                                                            IParentfullname.InnerText = IParentfullname.InnerText + sublevel[j].Trim() + ":";
                                                        }
                                                    }
                                                    if (IParentfullname.InnerText != string.Empty)
                                                    {
                                                        XmlElement paentRef = Itemaddquery.CreateElement("ParentRef");
                                                        ItemServiceAdd.AppendChild(paentRef);
                                                        paentRef.AppendChild(IParentfullname);
                                                    }
                                                }
                                                if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                                {
                                                    XmlElement SalesTaxCodeRef = Itemaddquery.CreateElement("SalesTaxCodeRef");
                                                    ItemServiceAdd.AppendChild(SalesTaxCodeRef);
                                                    XmlElement FullName = Itemaddquery.CreateElement("FullName");
                                                    FullName.InnerText = defaultSettings.TaxCode;
                                                    SalesTaxCodeRef.AppendChild(FullName);
                                                }
                                                XmlElement SalesOrPurchase = Itemaddquery.CreateElement("SalesOrPurchase");
                                                bool isSalesOrPurchase = false;
                                                if (dt.Columns.Contains("Description") && dtrow["Description"].ToString() != string.Empty)
                                                {
                                                    XmlElement Desc = Itemaddquery.CreateElement("Desc");
                                                    Desc.InnerText = dtrow["Description"].ToString();
                                                    SalesOrPurchase.AppendChild(Desc);
                                                    isSalesOrPurchase = true;
                                                }
                                                if (dt.Columns.Contains("CustomPrice") && dtrow["CustomPrice"].ToString() != string.Empty)
                                                {
                                                    XmlElement price = Itemaddquery.CreateElement("Price");
                                                    price.InnerText = dtrow["CustomPrice"].ToString();
                                                    SalesOrPurchase.AppendChild(price);
                                                    isSalesOrPurchase = true;
                                                }
                                                if (defaultSettings.IncomeAccount != string.Empty)
                                                {
                                                    XmlElement AccountRef = Itemaddquery.CreateElement("AccountRef");
                                                    SalesOrPurchase.AppendChild(AccountRef);
                                                    XmlElement AccFullName = Itemaddquery.CreateElement("FullName");
                                                    AccFullName.InnerText = defaultSettings.IncomeAccount;
                                                    AccountRef.AppendChild(AccFullName);
                                                    isSalesOrPurchase = true;
                                                }
                                                if (isSalesOrPurchase)
                                                {
                                                    ItemServiceAdd.AppendChild(SalesOrPurchase);
                                                }
                                                string inputXMLDoc_ItemAdd = Itemaddquery.OuterXml;
                                                try
                                                {
                                                    string outputXMLDoc_ItemAdd = string.Empty;
                                                    outputXMLDoc_ItemAdd = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDoc_ItemAdd);
                                                    XmlDocument outputXMLDocAdd = new XmlDocument();
                                                    outputXMLDocAdd.LoadXml(outputXMLDoc_ItemAdd);
                                                    string statusSeverity = string.Empty;
                                                    string statusMessage = string.Empty;
                                                    foreach (XmlNode oNode in outputXMLDocAdd.SelectNodes("/QBXML/QBXMLMsgsRs/ItemServiceAddRs"))
                                                    {
                                                        statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                                                        statusMessage = oNode.Attributes["statusMessage"].Value.ToString();
                                                    }
                                                    outputXMLDocAdd.RemoveAll();
                                                    // An Error or Warn reply shows the message in a
                                                    // modal dialog and logs it, and the next level is
                                                    // still tried.
                                                    if (statusSeverity == "Error" || statusSeverity == "Warn")
                                                    {
                                                        ErrorSummary obForm = new ErrorSummary(statusMessage);
                                                        obForm.ShowDialog();
                                                        CommonUtilities.WriteErrorLog(statusMessage);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    CommonUtilities.WriteErrorLog(ex.Message);
                                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                }

                                            }
                                            // InventoryPart add. Unlike the other two types, it
                                            // has no SalesOrPurchase wrapper: description, price
                                            // and accounts go directly on ItemInventoryAdd.
                                            if (defaultSettings.Type == "InventoryPart")
                                            {
                                                // Create the XML document
                                                XmlDocument Itemaddquery = new XmlDocument();
                                                // Create the XML declaration section
                                                Itemaddquery.AppendChild(Itemaddquery.CreateXmlDeclaration("1.0", null, null));
                                                // Create the qbxml or qbposxml aggregate in the form of an XML processing instruction
                                                Itemaddquery.AppendChild(Itemaddquery.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                                // Create the outer most or root aggregate, QBXML or QBPOSXML 
                                                XmlElement ItemAddQBXML = Itemaddquery.CreateElement("QBXML");
                                                Itemaddquery.AppendChild(ItemAddQBXML);
                                                // Create the QBXMLMsgsRq aggregate
                                                XmlElement ItemAddQBXMLMsgsRq = Itemaddquery.CreateElement("QBXMLMsgsRq");
                                                ItemAddQBXML.AppendChild(ItemAddQBXMLMsgsRq);
                                                //Set the OnError attribute
                                                ItemAddQBXMLMsgsRq.SetAttribute("onError", "stopOnError");
                                                //Create the ItemInventoryAddRq aggregate
                                                XmlElement ItemInventoryAddRq = Itemaddquery.CreateElement("ItemInventoryAddRq");
                                                ItemAddQBXMLMsgsRq.AppendChild(ItemInventoryAddRq);
                                                ItemInventoryAddRq.SetAttribute("requestID", "1");

                                                XmlElement ItemInventoryAdd = Itemaddquery.CreateElement("ItemInventoryAdd");
                                                ItemInventoryAddRq.AppendChild(ItemInventoryAdd);

                                                XmlElement Name = Itemaddquery.CreateElement("Name");
                                                Name.InnerText = sublevel[i];
                                                ItemInventoryAdd.AppendChild(Name);
                                                // The parent path is built the same way as for the
                                                // other types, from segments 0 to i-1 with trailing
                                                // colons.
                                                if (i > 0 && sublevel[i] != null && sublevel[i] != string.Empty)
                                                {
                                                    XmlElement IParentfullname = Itemaddquery.CreateElement("FullName");
                                                    Index_Int = 0;
                                                    for (j = 0; j <= i - 1; j++)
                                                    {
                                                        if (sublevel[j].Trim() != string.Empty)
                                                        {
                                                            IParentfullname.InnerText = IParentfullname.InnerText + sublevel[j].Trim() + ":";
                                                        }
                                                    }

                                                    if (IParentfullname.InnerText != string.Empty)
                                                    {
                                                        XmlElement paentRef = Itemaddquery.CreateElement("ParentRef");
                                                        ItemInventoryAdd.AppendChild(paentRef);
                                                        paentRef.AppendChild(IParentfullname);
                                                    }
                                                }
                                                if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                                {
                                                    XmlElement SalesTaxCodeRef = Itemaddquery.CreateElement("SalesTaxCodeRef");
                                                    ItemInventoryAdd.AppendChild(SalesTaxCodeRef);
                                                    XmlElement FullName = Itemaddquery.CreateElement("FullName");
                                                    FullName.InnerText = defaultSettings.TaxCode;
                                                    SalesTaxCodeRef.AppendChild(FullName);
                                                }
                                                // Description becomes SalesDesc, and CustomPrice, as
                                                // typed, becomes SalesPrice.
                                                if (dt.Columns.Contains("Description") && dtrow["Description"].ToString() != string.Empty)
                                                {
                                                    XmlElement Desc = Itemaddquery.CreateElement("SalesDesc");
                                                    Desc.InnerText = dtrow["Description"].ToString();
                                                    ItemInventoryAdd.AppendChild(Desc);
                                                }
                                                if (dt.Columns.Contains("CustomPrice") && dtrow["CustomPrice"].ToString() != string.Empty)
                                                {
                                                    XmlElement price = Itemaddquery.CreateElement("SalesPrice");
                                                    price.InnerText = dtrow["CustomPrice"].ToString();
                                                    ItemInventoryAdd.AppendChild(price);
                                                }
                                                // The income, cost-of-goods-sold and asset accounts
                                                // each come from defaultSettings and are left out
                                                // when empty.
                                                if (defaultSettings.IncomeAccount != string.Empty)
                                                {
                                                    XmlElement AccountRef = Itemaddquery.CreateElement("IncomeAccountRef");
                                                    ItemInventoryAdd.AppendChild(AccountRef);
                                                    XmlElement AccFullName = Itemaddquery.CreateElement("FullName");
                                                    AccFullName.InnerText = defaultSettings.IncomeAccount;
                                                    AccountRef.AppendChild(AccFullName);
                                                }
                                                if (defaultSettings.COGSAccount != string.Empty)
                                                {
                                                    XmlElement COGSAccountRef = Itemaddquery.CreateElement("COGSAccountRef");
                                                    ItemInventoryAdd.AppendChild(COGSAccountRef);
                                                    XmlElement COGSAccFullName = Itemaddquery.CreateElement("FullName");
                                                    COGSAccFullName.InnerText = defaultSettings.COGSAccount;
                                                    COGSAccountRef.AppendChild(COGSAccFullName);
                                                }
                                                if (defaultSettings.AssetAccount != string.Empty)
                                                {
                                                    XmlElement AssetAccountRef = Itemaddquery.CreateElement("AssetAccountRef");
                                                    ItemInventoryAdd.AppendChild(AssetAccountRef);
                                                    XmlElement AssetAccFullName = Itemaddquery.CreateElement("FullName");
                                                    AssetAccFullName.InnerText = defaultSettings.AssetAccount;
                                                    AssetAccountRef.AppendChild(AssetAccFullName);
                                                }

                                                string inputXMLDoc_ItemAdd = Itemaddquery.OuterXml;
                                                try
                                                {
                                                    string outputXMLDoc_ItemAdd = string.Empty;
                                                    // The result is read from ItemInventoryAddRs, and a
                                                    // failure is shown and logged as for the other
                                                    // types.
                                                    outputXMLDoc_ItemAdd = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDoc_ItemAdd);
                                                    XmlDocument outputXMLDocAdd = new XmlDocument();
                                                    outputXMLDocAdd.LoadXml(outputXMLDoc_ItemAdd);
                                                    string statusSeverity = string.Empty;
                                                    string statusMessage = string.Empty;
                                                    foreach (XmlNode oNode in outputXMLDocAdd.SelectNodes("/QBXML/QBXMLMsgsRs/ItemInventoryAddRs"))
                                                    {
                                                        statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                                                        statusMessage = oNode.Attributes["statusMessage"].Value.ToString();
                                                    }
                                                    outputXMLDocAdd.RemoveAll();
                                                    if (statusSeverity == "Error" || statusSeverity == "Warn")
                                                    {
                                                        ErrorSummary obForm = new ErrorSummary(statusMessage);
                                                        obForm.ShowDialog();
                                                        CommonUtilities.WriteErrorLog(statusMessage);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    CommonUtilities.WriteErrorLog(ex.Message);
                                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                }
                                            }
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
                    // Cancellation in the second pass also returns null, even though all entries
                    // were built and some items may already have been added to QuickBooks.
                    return null;
                }
            }

            #endregion
            // Returns every entry built in the first pass. This method sends no price level
            // itself; only the items are added here.
            return priceLevelcollection;
        }
        #endregion
    }
}
