/*
 * Turns each row of a mapped DataTable into an ItemSalesTaxQBEntry and gathers them in a
 * collection, checking Name, IsActive, ItemDesc, TaxRate, TaxVendorFullName and
 * SalesTaxReturnLineFullName against length or format limits. A value that is too long or invalid
 * opens a dialog. Cancel skips the row, No abandons the whole import with a null result, Ignore
 * truncates or keeps the raw text, and Abort keeps the raw text and silences every later dialog in
 * the run. The shared instance from GetInstance carries the isIgnoreAll flag, which the import
 * method resets on entry. Progress and cancellation go through the background worker of the open
 * TransactionImporter form.
 */
using System;
using System.Windows.Forms;

using DataProcessingBlocks;
using EDI.Constant;
using TransactionImporter;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Callers reach this class through GetInstance, which keeps one lazily created instance. Its
    /// public flags therefore persist between imports until the import method resets them at the
    /// start of the next run.
    /// </summary>
    public class ImportItemSalesTaxClass
    {
        #region Member Variables

        /// <summary>
        /// The single shared instance, created on the first GetInstance call and kept for the rest
        /// of the process.
        /// </summary>
        private static ImportItemSalesTaxClass m_ImportItemSalesTaxClass;
        /// <summary>
        /// When true, over-limit and invalid values are stored exactly as given with no dialog. An
        /// Abort answer sets it, and the start of each import clears it.
        /// </summary>
        public bool isIgnoreAll = false;
        public bool isQuit = false;

        #endregion

        #region Constructor

        public ImportItemSalesTaxClass()
        {

        }

        #endregion

        #region Public Methods

        #region GetInstance

        /// <summary>
        /// Returns the shared instance and creates it on the first call. Instances made through the
        /// public constructor are separate and keep their own flags.
        /// </summary>
        public static ImportItemSalesTaxClass GetInstance()
        {
            if (m_ImportItemSalesTaxClass == null)
            {
                m_ImportItemSalesTaxClass = new ImportItemSalesTaxClass();
            }
            return m_ImportItemSalesTaxClass;
        }

        #endregion

        #region ImportItemSalesTaxData
        /// <summary>
        /// Returns the collection of entries built from dt's rows in row order. Returns null when
        /// cancellation is pending during the first pass or when any dialog is answered No. Rows
        /// whose columns are all DBNull are skipped. A column absent from dt leaves the matching
        /// property of every entry unset.
        /// </summary>
        public ItemSalesTaxQBEntryCollection ImportItemSalesTaxData(string QBFileName,
                  System.Data.DataTable dt, ref string logDirectory,
                DefaultAccountSettings defaultSettings)
        {
            ItemSalesTaxQBEntryCollection itemsalestaxCollection = new ItemSalesTaxQBEntryCollection();

            // Reset per run so that an Abort answered in an earlier import does not silence the
            // dialogs of this one.
            isIgnoreAll = false;
            isQuit = false;

            #region Member Variables
            // 1-based number of the row being processed, used for the progress percentage and the
            // "n of m records" text. It advances before the blank-row check, so skipped rows still
            // count toward the progress.
            int i = 1;
            #endregion

            int icount = 1;
            // The form registered under the name TransactionImporter must be open, because its
            // worker is dereferenced with no check. That worker's CancellationPending is polled
            // once per row, and its ReportProgress feeds the progress display.
            System.ComponentModel.BackgroundWorker backgroundWorkerProcessLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                // Cancellation is checked before each row. Once it is pending, the method returns
                // null and everything built so far is discarded.
                if (!backgroundWorkerProcessLoader.CancellationPending)
                {
                    // Pauses 100 ms per row, so 50 rows add about five seconds to the first pass
                    // alone.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer percentage: with 3 rows the calls report 33, 66 and 100. The
                        // division sits inside the loop, so an empty table never divides by zero.
                        // Any exception from ReportProgress is swallowed, for example when the
                        // worker is not set to report progress, so the row is still processed.
                        backgroundWorkerProcessLoader.ReportProgress(i * 100 / dt.Rows.Count);
                    }
                    catch (Exception ex) { }
                    // Shared status text read through CommonUtilities, for example "2 of 5
                    // records" for the second of five rows.
                    CommonUtilities.GetInstance().ValidateRowCount = i + " of " + dt.Rows.Count + " records";
                    i++;
                    ItemSalesTaxQBEntry itemsalestaxEntry;

                    try
                    {
                        // A row counts as blank only when every column is DBNull. isempty is
                        // forced back to false until the null count reaches the column count, so
                        // after the loop it is true only if all columns were null. With (null,
                        // null, null), the third check leaves isempty true and the row is skipped.
                        // With (null, "x", null), the count stops at 2 and the row is kept. Empty
                        // strings are not DBNull, and a table with no columns never skips a row.
                        int emptyCount = 0;
                        bool isempty = false;
                        for (int k = 0; k < dt.Columns.Count; k++)
                        {
                            isempty = dr.IsNull(dt.Columns[k]);
                            if (isempty)
                            {
                                emptyCount += 1;
                                if (emptyCount != dt.Columns.Count)
                                {
                                    isempty = false;
                                }
                            }
                        }

                        if (isempty && emptyCount == dt.Columns.Count)
                        {
                            continue;
                        }
                    }

                    catch { }

                    // A fresh entry for each row. It reaches the collection only if the row gets
                    // to the end without a Cancel answer.
                    itemsalestaxEntry = new ItemSalesTaxQBEntry();

                    if (dt.Columns.Contains("Name"))
                    {
                        #region validations

                        // An empty Name leaves Name unset rather than storing an empty string.
                        if (dr["Name"].ToString() != string.Empty)
                        {
                            // The limit applied to Name is 31 characters: a 31-character name
                            // passes silently, and 32 characters prompts.
                            if (dr["Name"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    // The dialog answer is compared by its enum name, so only
                                    // Cancel, No, Ignore and Abort are acted on. Any other answer
                                    // leaves Name unset, and the row is still added.
                                    DialogResult result = CommonUtilities.ShowMessage("This Name (" + dr["Name"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        // continue moves on to the next row, so this entry is
                                        // dropped and nothing from the row reaches the collection.
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        // No abandons the whole import, and the caller receives
                                        // null instead of the rows gathered so far.
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        // Ignore truncates the value: a 40-character name keeps
                                        // only its first 31 characters.
                                        itemsalestaxEntry.Name = dr["Name"].ToString().Substring(0, 31);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        // Abort keeps the full text and sets isIgnoreAll. Every
                                        // later over-limit or invalid value in this run is then
                                        // stored unchanged without a prompt.
                                        isIgnoreAll = true;
                                        itemsalestaxEntry.Name = dr["Name"].ToString();
                                    }
                                }
                                else
                                {
                                    // After an earlier Abort, long names are stored untruncated,
                                    // which differs from the result of an Ignore answer.
                                    itemsalestaxEntry.Name = dr["Name"].ToString();
                                }
                            }
                            else
                            {
                                itemsalestaxEntry.Name = dr["Name"].ToString();
                            }
                        }
                        #endregion

                    }
                    if (dt.Columns.Contains("IsActive"))
                    {
                        #region validations
                        // Both "<None>" and an empty cell mean no value here, and IsActive stays
                        // unset.
                        if (dr["IsActive"].ToString() != "<None>" && dr["IsActive"].ToString() != string.Empty)
                        {
                            int isvalue = 0;
                            // Integers map by sign: "1" or "5" give "true", while "0" or "-3" give
                            // "false".
                            if (int.TryParse(dr["IsActive"].ToString(), out isvalue))
                            {
                                itemsalestaxEntry.IsActive = (Convert.ToInt32(dr["IsActive"].ToString()) > 0 ? "true" : "false");
                            }
                            else
                            {
                                string message = string.Empty;
                                // Non-numeric text is matched without regard to case. "TRUE" and
                                // "False" are stored lowercased as "true" and "false", and
                                // anything else, such as "yes", is flagged invalid.
                                if (dr["IsActive"].ToString().ToLower() == "true")
                                {
                                    itemsalestaxEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                }
                                else if (dr["IsActive"].ToString().ToLower() != "false")
                                {
                                    message = "invalid";
                                }
                                else
                                {
                                    itemsalestaxEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                }


                                // Only the invalid case reaches the dialog, because a valid true
                                // or false word has already been stored above.
                                if (message != string.Empty)
                                {
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This IsActive (" + dr["IsActive"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.",MessageBoxIcon.Exclamation);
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
                                                // Ignore and Abort both store the raw text
                                                // unchanged, for example "yes", because there is no
                                                // shortened form to fall back on.
                                                itemsalestaxEntry.IsActive = dr["IsActive"].ToString();
                                            }
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                itemsalestaxEntry.IsActive = dr["IsActive"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            itemsalestaxEntry.IsActive = dr["IsActive"].ToString();
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    if (dt.Columns.Contains("ItemDesc"))
                    {
                        #region validations
                        // ItemDesc follows the same pattern as Name but with a 4095-character
                        // limit. An empty value leaves the description unset.
                        if (dr["ItemDesc"].ToString() != string.Empty)
                        {
                            if (dr["ItemDesc"].ToString().Length > 4095)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This ItemDesc (" + dr["ItemDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        // Ignore keeps only the first 4095 characters of the
                                        // description.
                                        itemsalestaxEntry.ItemDesc = dr["ItemDesc"].ToString().Substring(0, 4095);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemsalestaxEntry.ItemDesc = dr["ItemDesc"].ToString();
                                    }
                                }
                                else
                                {
                                    itemsalestaxEntry.ItemDesc = dr["ItemDesc"].ToString();
                                }
                            }
                            else
                            {
                                itemsalestaxEntry.ItemDesc = dr["ItemDesc"].ToString();
                            }
                        }
                        #endregion
                    }
                    // Here the empty check is part of the outer condition, so an empty TaxRate
                    // never enters the validations and stays unset.
                    if (dt.Columns.Contains("TaxRate") && dr["TaxRate"].ToString() != string.Empty)
                    {
                        #region validations
                        // The length of the text is checked, not its numeric value:
                        // "12.3456789012345" has 16 characters and prompts. The rate is stored as
                        // text without parsing.
                        if (dr["TaxRate"].ToString().Length > 15)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This TaxRate (" + dr["TaxRate"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                    // Ignore keeps the first 15 characters of the rate text.
                                    itemsalestaxEntry.TaxRate = dr["TaxRate"].ToString().Substring(0, 15);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    itemsalestaxEntry.TaxRate = dr["TaxRate"].ToString();
                                }
                            }
                            else
                            {
                                itemsalestaxEntry.TaxRate = dr["TaxRate"].ToString();
                            }
                        }
                        else
                        {
                            itemsalestaxEntry.TaxRate = dr["TaxRate"].ToString();
                        }
                        #endregion
                    }
                    // The vendor name is wrapped in a TaxVendorRef built from the text, with a
                    // 41-character limit.
                    if (dt.Columns.Contains("TaxVendorFullName") && dr["TaxVendorFullName"].ToString() != string.Empty)
                    {
                        #region validations
                        if (dr["TaxVendorFullName"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This TaxVendor FullName (" + dr["TaxVendorFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                    // Ignore first builds the reference from the full text. When
                                    // that reference's FullName is non-null, it is replaced by one
                                    // built from the first 41 characters.
                                    itemsalestaxEntry.TaxVendorRef = new QuickBookEntities.TaxVendorRef(dr["TaxVendorFullName"].ToString());
                                    if (itemsalestaxEntry.TaxVendorRef.FullName == null)
                                    {
                                        itemsalestaxEntry.TaxVendorRef.FullName = null;
                                    }
                                    else
                                        itemsalestaxEntry.TaxVendorRef = new QuickBookEntities.TaxVendorRef(dr["TaxVendorFullName"].ToString().Substring(0, 41));

                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    // Abort wraps the full, untruncated vendor name and sets
                                    // isIgnoreAll.
                                    itemsalestaxEntry.TaxVendorRef = new QuickBookEntities.TaxVendorRef(dr["TaxVendorFullName"].ToString());
                                    if (itemsalestaxEntry.TaxVendorRef.FullName == null)
                                    {
                                        itemsalestaxEntry.TaxVendorRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                // After an earlier Abort, the full text goes into the reference
                                // untruncated.
                                itemsalestaxEntry.TaxVendorRef = new QuickBookEntities.TaxVendorRef(dr["TaxVendorFullName"].ToString());
                                if (itemsalestaxEntry.TaxVendorRef.FullName == null)
                                {
                                    itemsalestaxEntry.TaxVendorRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            itemsalestaxEntry.TaxVendorRef = new QuickBookEntities.TaxVendorRef(dr["TaxVendorFullName"].ToString());
                            if (itemsalestaxEntry.TaxVendorRef.FullName == null)
                            {
                                itemsalestaxEntry.TaxVendorRef.FullName = null;
                            }
                        }
                        #endregion
                    }
                    // The return line name becomes a SalesTaxReturnLineRef limited to 31
                    // characters. It is handled the same way as the vendor name, and an empty
                    // value leaves the reference unset.
                    if (dt.Columns.Contains("SalesTaxReturnLineFullName") && dr["SalesTaxReturnLineFullName"].ToString() != string.Empty)
                    {
                        #region validations
                        if (dr["SalesTaxReturnLineFullName"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SalesTaxReturnLine FullName (" + dr["SalesTaxReturnLineFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                    // Ignore builds the reference from the full text, then
                                    // rebuilds it from the first 31 characters when its FullName
                                    // is non-null.
                                    itemsalestaxEntry.SalesTaxReturnLineRef = new QuickBookEntities.SalesTaxReturnLineRef(dr["SalesTaxReturnLineFullName"].ToString());
                                    if (itemsalestaxEntry.SalesTaxReturnLineRef.FullName == null)
                                    {
                                        itemsalestaxEntry.SalesTaxReturnLineRef.FullName = null;
                                    }
                                    else
                                        itemsalestaxEntry.SalesTaxReturnLineRef = new QuickBookEntities.SalesTaxReturnLineRef(dr["SalesTaxReturnLineFullName"].ToString().Substring(0, 31));
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    itemsalestaxEntry.SalesTaxReturnLineRef = new QuickBookEntities.SalesTaxReturnLineRef(dr["SalesTaxReturnLineFullName"].ToString());
                                    if (itemsalestaxEntry.SalesTaxReturnLineRef.FullName == null)
                                    {
                                        itemsalestaxEntry.SalesTaxReturnLineRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                itemsalestaxEntry.SalesTaxReturnLineRef = new QuickBookEntities.SalesTaxReturnLineRef(dr["SalesTaxReturnLineFullName"].ToString());
                                if (itemsalestaxEntry.SalesTaxReturnLineRef.FullName == null)
                                {
                                    itemsalestaxEntry.SalesTaxReturnLineRef.FullName = null;
                                }
                            }

                        }
                        else
                        {
                            itemsalestaxEntry.SalesTaxReturnLineRef = new QuickBookEntities.SalesTaxReturnLineRef(dr["SalesTaxReturnLineFullName"].ToString());
                            if (itemsalestaxEntry.SalesTaxReturnLineRef.FullName == null)
                            {
                                itemsalestaxEntry.SalesTaxReturnLineRef.FullName = null;
                            }
                        }
                        #endregion
                    }

                    // Only rows that were neither skipped as blank nor cancelled in a dialog reach
                    // this point. The collection keeps the rows' original order.
                    itemsalestaxCollection.Add(itemsalestaxEntry);

                }
                else
                {
                    return null;
                }
            }
            // A second pass walks the rows again only to replay progress from the first row to 100
            // percent, with the same 100 ms pause; it validates nothing. Unlike the first pass,
            // cancellation here does not return null. It only stops the pauses and reports, and
            // the built collection is still returned.
            foreach (object obj in dt.Rows)
            {
                System.Data.DataRow dr = (System.Data.DataRow)obj;
                if (!backgroundWorkerProcessLoader.CancellationPending)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Same integer percentage as the first pass, counted by icount.
                        backgroundWorkerProcessLoader.ReportProgress(icount * 100 / dt.Rows.Count);
                    }
                    catch (Exception ex) { }
                    icount++;
                }
            }
            // The collection may be empty, for example when every row was blank or cancelled
            // through a dialog.
            return itemsalestaxCollection;
        }
        #endregion

        #endregion

    }
}
