/*
 * Turns the rows of an imported DataTable into a collection of Xero item entries, one per row that
 * is neither fully blank nor skipped by the user. Each row's Code and Description are copied onto
 * the item. Purchase and sales unit price and account code are gathered into two separate detail
 * objects. When a value is too long or not a valid decimal, a message box lets the user skip the
 * row, cut the value short, keep it, keep every later flagged value without asking, or stop the
 * whole import, which returns null. The background worker of the open TransactionImporter form is
 * used throughout to report progress and to watch for cancellation.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Xero.NetStandard.OAuth2.Model.Accounting;


namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the row-to-item conversion plus the two flags that carry the user's dialog choices
    /// from one row to the next within a single import.
    /// </summary>
    class ImportItemcClass
    {
        #region Member Variables

        /// <summary>
        /// Backing field for GetInstance, filled on the first call and shared by all later callers.
        /// </summary>
        private static ImportItemcClass m_ImportItemcClass;
        /// <summary>
        /// Once true, every later over-long or unparsable value is kept as read, without a prompt,
        /// until the next ImportItemData call resets it.
        /// </summary>
        public bool isIgnoreAll = false;
        public bool isQuit = false;
        #endregion
        #region Constructors

        public ImportItemcClass()
        {
        }

        /// <summary>
        /// Creates the shared instance on first use and hands back that same object on every later
        /// call, so the flag fields persist between callers.
        /// </summary>
        public static ImportItemcClass GetInstance()
        {
            if (m_ImportItemcClass == null)
                m_ImportItemcClass = new ImportItemcClass();
            return m_ImportItemcClass;
        }
        /// <summary>
        /// Reads every row in order and returns the built collection, or null when the user picks
        /// No in any prompt or the worker is cancelled mid-loop. The logDirectory argument is not
        /// read here. A form named TransactionImporter must be open, because its background worker
        /// is fetched by name.
        /// </summary>
        public ItemXeroEntryCollection ImportItemData(DataTable dt, ref string logDirectory)
        {
            ItemXeroEntryCollection coll = new ItemXeroEntryCollection();
            // Reset per call so choices made in an earlier import do not carry over.
            isIgnoreAll = false;
            isQuit = false;
            // cnt counts rows in the building pass and Totcnt counts them in the progress-only
            // pass. Both start at 1 so the first report is already above zero.
            int cnt = 1;
            int Totcnt = 1;
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            foreach (DataRow dr in dt.Rows)
            {

                // Cancellation is checked once per row, before any work on it. The else branch
                // abandons the whole import with null rather than returning the partial
                // collection.
                if (bw.CancellationPending != true)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer percent of rows reached, for example row 3 of 4 gives 300 / 4 =
                        // 75. An exception from ReportProgress, such as when the worker does not
                        // report progress, is swallowed so the import goes on.
                        bw.ReportProgress((cnt * 100) / dt.Rows.Count);
                    }
                    catch (Exception)
                    { }
                    // Progress text for display elsewhere, for example "3 of 10 records".
                    CommonUtilities.GetInstance().ValidateRowCount = cnt + " of " + dt.Rows.Count + " records";
                    cnt++;
                    #region Empty Row Check
                    // Skips rows where every cell is DBNull. isbreak is reset after each null cell
                    // until the count reaches the column count, so it stays true only when the
                    // last column completes an all-null row. With 3 columns all null, the count
                    // reaches 3 at the last column and the row is skipped. A row of empty strings
                    // is not DBNull, so it passes and yields an item with no fields set.
                    try
                    {
                        int blankcellcount = 0;
                        bool isbreak = false;
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            isbreak = dr.IsNull(dt.Columns[i]);
                            if (isbreak == true)
                            {
                                blankcellcount++;
                                if (blankcellcount != dt.Columns.Count)
                                {
                                    isbreak = false;
                                }
                            }

                        }
                        if (isbreak == true && blankcellcount == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch { }
                    #endregion
                    ItemXeroEntry dd = new ItemXeroEntry();
                    // A missing column or an empty cell leaves Code unset. Values up to 500
                    // characters are copied as is.
                    if (dt.Columns.Contains("Code") && dr["Code"].ToString() != string.Empty)
                    {
                        if (dr["Code"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                // The answer is compared by its enum name. Cancel skips only this
                                // row, No ends the import with null, Ignore keeps the first 100
                                // characters, and Abort keeps the full value and stops all further
                                // prompts.
                                DialogResult dlgrs = CommonUtilities.ShowMessage("This Code ( " + dr["Code"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlgrs) == "Cancel")
                                {
                                    continue;
                                }
                                if (Convert.ToString(dlgrs) == "No")
                                {
                                    return coll = null;
                                }
                                if (Convert.ToString(dlgrs) == "Ignore")
                                {
                                    // The Ignore choice stores just the leading 100 characters,
                                    // for example a 600-character code becomes its first 100.
                                    dd.Code = dr["Code"].ToString().Substring(0, 100);
                                }
                                if (Convert.ToString(dlgrs) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    dd.Code = dr["Code"].ToString();
                                }
                            }
                            else
                            {
                                // Once Abort has been chosen earlier, over-long values are stored
                                // whole without asking.
                                dd.Code = dr["Code"].ToString();
                            }
                        }
                        else
                        {
                            dd.Code = dr["Code"].ToString();
                        }
                    }
                    if (dt.Columns.Contains("Description") && dr["Description"].ToString() != string.Empty)
                    {
                        // Descriptions over 100 characters trigger the same prompt. Ignore keeps
                        // the first 50 characters here.
                        if (dr["Description"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgrs = CommonUtilities.ShowMessage("This Description (" + dr["Description"].ToString() + ") is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                if (Convert.ToString(dlgrs) == "Cancel")
                                {
                                    continue;
                                }
                                if (Convert.ToString(dlgrs) == "No")
                                {
                                    return coll = null;
                                }
                                if (Convert.ToString(dlgrs) == "Ignore")
                                {
                                    dd.Description = dr["Description"].ToString().Substring(0, 50);
                                }
                                if (Convert.ToString(dlgrs) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    dd.Description = dr["Description"].ToString();
                                }

                            }
                            else
                            {
                                dd.Description = dr["Description"].ToString();
                            }
                        }
                        else
                        {
                            dd.Description = dr["Description"].ToString();
                        }
                    }
                    // Both detail objects start empty for every row. Each is attached to the item
                    // only if one of its fields gets set, further down.
                    Purchase objPurchaseXeroEntry=new Purchase();
                    Purchase objSalesXeroEntry = new Purchase();
                                
                    // Only a present and non-empty price cell sets UnitPrice. A missing column or
                    // an empty cell leaves it null.
                    if (dt.Columns.Contains("PurchaseDetailsUnitPrice"))
                    {
                        double exchangerate = 0;

                        if (dr["PurchaseDetailsUnitPrice"].ToString() != string.Empty)
                        {
                            // The decimal parse is only a validity test. Its result is discarded
                            // and the stored value goes through double on both paths.
                            if (!decimal.TryParse(dr["PurchaseDetailsUnitPrice"].ToString(), out decimal exRate))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgrs = CommonUtilities.ShowMessage("This PurchaseDetailsUnitPrice ( " + dr["PurchaseDetailsUnitPrice"].ToString() + " ) is not valid .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(dlgrs) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(dlgrs) == "Ignore")
                                    {
                                        // After a failed decimal parse, double parsing may still
                                        // succeed because it accepts exponents. For example "1e3"
                                        // fails as a decimal but parses as 1000 and is stored. If
                                        // it fails too, UnitPrice stays unset.
                                        if (double.TryParse(dr["PurchaseDetailsUnitPrice"].ToString(), out exchangerate))
                                            objPurchaseXeroEntry.UnitPrice = Convert.ToDecimal(exchangerate);
                                    }
                                    if (Convert.ToString(dlgrs) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        if (double.TryParse(dr["PurchaseDetailsUnitPrice"].ToString(), out exchangerate))
                                            objPurchaseXeroEntry.UnitPrice = Convert.ToDecimal(exchangerate);
                                    }
                                    if (Convert.ToString(dlgrs) == "No")
                                    {
                                        return coll = null;
                                    }
                                }
                                else
                                {
                                    if (double.TryParse(dr["PurchaseDetailsUnitPrice"].ToString(), out exchangerate))
                                        objPurchaseXeroEntry.UnitPrice = Convert.ToDecimal(exchangerate);
                                }
                            }
                            else
                            {
                                // Reached only when the decimal parse succeeded, so the text is
                                // converted to double and back to decimal before storing.
                                exchangerate = Convert.ToDouble(dr["PurchaseDetailsUnitPrice"].ToString());
                                objPurchaseXeroEntry.UnitPrice = Convert.ToDecimal(exchangerate);
                            }
                        }
                    }
                    if (dt.Columns.Contains("PurchaseDetailsAccountCode") && dr["PurchaseDetailsAccountCode"].ToString() != string.Empty)
                    {
                        // Purchase account codes over 100 characters prompt the user. Ignore keeps
                        // the first 50 characters, and Abort keeps all of them.
                        if (dr["PurchaseDetailsAccountCode"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgrs = CommonUtilities.ShowMessage("This PurchaseDetailsAccountCode ( " + dr["PurchaseDetailsAccountCode"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlgrs) == "Cancel")
                                {
                                    continue;
                                }
                                if (Convert.ToString(dlgrs) == "No")
                                {
                                    return coll = null;
                                }
                                if (Convert.ToString(dlgrs) == "Ignore")
                                {
                                    objPurchaseXeroEntry.AccountCode = dr["PurchaseDetailsAccountCode"].ToString().Substring(0, 50);
                                }
                                if (Convert.ToString(dlgrs) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    objPurchaseXeroEntry.AccountCode = dr["PurchaseDetailsAccountCode"].ToString();
                                }
                            }
                            else {
                                objPurchaseXeroEntry.AccountCode = dr["PurchaseDetailsAccountCode"].ToString();
                            }
                        }
                        else
                        {
                            objPurchaseXeroEntry.AccountCode = dr["PurchaseDetailsAccountCode"].ToString();
                        }
                    }
                    // A purchase block is attached only when at least one of its two fields was
                    // set, so rows without purchase data leave PurchaseDetails unset.
                    if(objPurchaseXeroEntry.UnitPrice != null || objPurchaseXeroEntry.AccountCode != null)
                        dd.PurchaseDetails = objPurchaseXeroEntry;





                    // Sales price handling follows the purchase price rules exactly, but writes
                    // into the separate sales object.
                    if (dt.Columns.Contains("SalesDetailsUnitPrice"))
                    {
                        double exchangerate = 0;
                        if (dr["SalesDetailsUnitPrice"].ToString() != string.Empty)
                        {
                            // As with purchases, this parse only decides whether to prompt. The
                            // stored value comes from the double conversions below.
                            if (!decimal.TryParse(dr["SalesDetailsUnitPrice"].ToString(), out decimal exRate))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dlgrs = CommonUtilities.ShowMessage("This SalesDetailsUnitPrice ( " + dr["SalesDetailsUnitPrice"].ToString() + " ) is not valid .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(dlgrs) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(dlgrs) == "Ignore")
                                    {
                                        if (double.TryParse(dr["SalesDetailsUnitPrice"].ToString(), out exchangerate))
                                            objSalesXeroEntry.UnitPrice = Convert.ToDecimal(exchangerate);
                                    }
                                    if (Convert.ToString(dlgrs) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        if (double.TryParse(dr["SalesDetailsUnitPrice"].ToString(), out exchangerate))
                                            objSalesXeroEntry.UnitPrice = Convert.ToDecimal(exchangerate);
                                    }
                                    if (Convert.ToString(dlgrs) == "No")
                                    {
                                        return coll = null;
                                    }
                                }
                                else
                                {
                                    if (double.TryParse(dr["SalesDetailsUnitPrice"].ToString(), out exchangerate))
                                        objSalesXeroEntry.UnitPrice = Convert.ToDecimal(exchangerate);
                                }
                            }
                            else
                            {
                                exchangerate = Convert.ToDouble(dr["SalesDetailsUnitPrice"].ToString());
                                objSalesXeroEntry.UnitPrice = Convert.ToDecimal(exchangerate);
                            }
                        }
                    }
                    if (dt.Columns.Contains("SalesDetailsAccountCode") && dr["SalesDetailsAccountCode"].ToString() != string.Empty)
                    {
                        // Sales account codes over 100 characters follow the same prompt rules,
                        // with Ignore cutting them to 50 characters.
                        if (dr["SalesDetailsAccountCode"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlgrs = CommonUtilities.ShowMessage("This SalesDetailsAccountCode ( " + dr["SalesDetailsAccountCode"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlgrs) == "Cancel")
                                {
                                    continue;
                                }
                                if (Convert.ToString(dlgrs) == "No")
                                {
                                    return coll = null;
                                }
                                if (Convert.ToString(dlgrs) == "Ignore")
                                {
                                    objSalesXeroEntry.AccountCode = dr["SalesDetailsAccountCode"].ToString().Substring(0, 50);
                                }
                                if (Convert.ToString(dlgrs) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    objSalesXeroEntry.AccountCode = dr["SalesDetailsAccountCode"].ToString();
                                }
                            }
                            else
                            {
                                objSalesXeroEntry.AccountCode = dr["SalesDetailsAccountCode"].ToString();
                            }
                        }
                        else
                        {
                            objSalesXeroEntry.AccountCode = dr["SalesDetailsAccountCode"].ToString();
                        }
                    }
                    // As with purchases, SalesDetails is attached only if a sales unit price or
                    // account code was set.
                    if (objSalesXeroEntry.UnitPrice != null || objSalesXeroEntry.AccountCode != null)
                        dd.SalesDetails = objSalesXeroEntry;
                    // Reached only when no prompt chose Cancel or No for this row, so each added
                    // item matches one accepted, non-blank row.
                    coll.Add(dd);
                }
                else
                {
                    return coll = null;
                }
            }
            // Second pass over the same rows that changes no data. It only reports progress again
            // from the start, waiting 100 ms per row. If cancellation is pending here, rows are
            // passed over silently and the built collection is still returned.
            foreach (DataRow row in dt.Rows)
            {
                if (bw.CancellationPending != true)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Same percent formula as the first pass, restarting from the first row.
                        bw.ReportProgress((Totcnt * 100) / dt.Rows.Count);
                    }
                    catch (Exception)
                    { }
                   
                    Totcnt++;
                }
            }
            // Holds one entry per accepted row, in table order.
            return coll;
        }
        #endregion
    }
}
