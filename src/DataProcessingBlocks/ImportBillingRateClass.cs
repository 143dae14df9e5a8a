/*
 * Turns the rows of a DataTable into a collection of billing-rate entries, merging rows that share
 * a BillingRateName into one entry that gets one per-item line for each such row.
 * ImportBillingRateData runs through the importer form's background worker. It checks for
 * cancellation and reports progress for each row, and it skips rows whose columns are all null.
 * Over-long names and text that is not a number raise a warning dialog. The user's answer decides
 * whether to skip the row, stop the whole import with a null result, truncate or keep the value,
 * or keep raw values without asking again. Numbers that parse are reformatted to a fixed count of
 * decimals before they are stored.
 */
using System;
using System.Windows.Forms;
using EDI.Constant;
using Streams;
using System.Data;
using QuickBookEntities;
using DataProcessingBlocks;
using System.Threading;
using System.Data.SqlTypes;
using System.ComponentModel;


namespace DataProcessingBlocks
{
    /// <summary>
    /// GetInstance hands out one shared importer, and the constructor allows separate ones; each
    /// instance keeps its own two flags, which ImportBillingRateData clears at its start.
    /// </summary>
    public class ImportBillingRateClass
    {
        /// <summary>
        /// The shared instance returned by GetInstance, created on the first request and reused
        /// after that.
        /// </summary>
        static private ImportBillingRateClass m_ImportBillingRateClass;
        /// <summary>
        /// When true, bad values are kept as typed with no dialog; an Abort answer to any warning
        /// sets it, and it stays set until the next call to ImportBillingRateData.
        /// </summary>
        public bool isIgnoreAll = false;
        /// <summary>
        /// Cleared together with isIgnoreAll at the start of each import.
        /// </summary>
        public bool isQuit = false;
        public ImportBillingRateClass()
        {

        }
        /// <summary>
        /// The first call creates the shared instance and every later call returns that same
        /// object; the check and the creation are two separate steps with no lock around them.
        /// </summary>
        public static ImportBillingRateClass GetInstance()
        {
            if (m_ImportBillingRateClass == null)
            {
                m_ImportBillingRateClass = new ImportBillingRateClass();
            }

            return m_ImportBillingRateClass;
        }

        /// <summary>
        /// Returns the built collection, or null when the worker is cancelled during either pass
        /// over the rows or when the user answers No to any warning dialog; in both cases the
        /// entries built so far are dropped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public BillingRateQBEntryCollection ImportBillingRateData(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {

            // This collection is both the result and the lookup used to merge rows by name, so
            // each new entry is added as soon as its row is read and later rows can find it.
            BillingRateQBEntryCollection billingRateQBEntryCollection = new BillingRateQBEntryCollection();
            // Clearing the flags here means an Abort answer given in an earlier import does not
            // silence the warnings in this one.
            isIgnoreAll = false;
            isQuit = false;
            // intCount numbers the rows of the first pass from 1 for progress and status text;
            // multiCount does the same for the second pass.
            int intCount = 1;
            int multiCount = 1;

            // The form named TransactionImporter must be open; if it is not, OpenForms returns
            // null and reading its worker throws a NullReferenceException before any row is read.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            // Each pass of this loop reads one row and either creates an entry, adds a line to an
            // existing entry, skips the row, or ends the whole method.
            foreach (DataRow dr in dt.Rows)//Create iteams row to Data Collection...
            {
                // The cancellation check comes before any work on the row, so a cancel stops the
                // import at the next row and returns null rather than a partial collection.
                if (!bw.CancellationPending)
                {
                    // Each row waits 100 ms here, so the first pass alone takes at least a tenth
                    // of a second per row.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer division gives a whole percentage; for example, row 3 of 8
                        // reports 300 / 8 = 37, and the last row always reports 100. The loop body
                        // only runs when there is at least one row, so the count is never zero
                        // here. Any exception from reporting is swallowed so that progress
                        // problems do not stop the import.
                        bw.ReportProgress((intCount * 100) / dt.Rows.Count);
                    }
                    catch (Exception ex)
                    { }
                    // The status text reads, for example, "3 of 8 records". The counter moves on
                    // before the blank-row check, so skipped rows still count toward the progress.
                    CommonUtilities.GetInstance().ValidateRowCount = "" + intCount + " of " + dt.Rows.Count + " records";
                    intCount++;
                    try
                    {
                        // Counts null columns. isvar is forced back to false on every null column
                        // except the one that brings the count to the full column total. For three
                        // columns that are all null, the count goes 1, 2, 3 and isvar stays true
                        // only after the third. A row whose columns hold empty strings rather than
                        // DBNull is not treated as blank.
                        int isAllEmpty = 0;
                        bool isvar = false;
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            isvar = dr.IsNull(dt.Columns[i]);
                            if (isvar == true)
                            {
                                isAllEmpty = isAllEmpty + 1;
                                if (isAllEmpty != dt.Columns.Count)
                                {
                                    isvar = false;
                                }
                            }
                        }
                        // Only a row where every column is DBNull is skipped; it makes no entry
                        // and raises no dialog.
                        if ((isvar == true) && isAllEmpty == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch
                    { }

                    // With a BillingRateName column, rows are grouped by name. Without one, each
                    // row becomes its own unnamed entry in the else branch further down.
                    if (dt.Columns.Contains("BillingRateName"))
                    {
                        BillingRateQBEntry billingRateQBEntry = new BillingRateQBEntry();

                        // The lookup uses the raw cell text. A null result means no earlier row in
                        // this import produced an entry that the collection's lookup matches to
                        // this name.
                        billingRateQBEntry = billingRateQBEntryCollection.FindBillingRateEntry(dr["BillingRateName"].ToString());

                        // New-name path. The entry joins the collection only after all fields have
                        // been read, so a Cancel answer on any field of this row leaves no entry
                        // at all for it.
                        if (billingRateQBEntry == null)
                        {
                            billingRateQBEntry = new BillingRateQBEntry();
                            BillingRatePerItem billingRatePerItem;
                            //If not Null
                            if (dt.Columns.Contains("BillingRateName") && dr["BillingRateName"].ToString() != string.Empty)
                            {

                                // 31 characters is the limit this code enforces. For example, a
                                // 40-character name answered with Ignore keeps only its first 31
                                // characters.
                                if (dr["BillingRateName"].ToString().Length > 31)
                                {
                                    // Once isIgnoreAll is set, the dialog is skipped and the full
                                    // over-long name is stored as is.
                                    if (!isIgnoreAll)
                                    {
                                        // The answer is compared by the name of its DialogResult
                                        // value. A result that matches none of the four names
                                        // below leaves Name unset, and the row still goes on.
                                        DialogResult result = CommonUtilities.ShowMessage("This BillingRateName is exceeded maximum length of quickbooks.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // continue moves on to the next row of the outer
                                            // foreach, so everything already read from this row is
                                            // thrown away.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            // A No answer ends the whole import with null, and the
                                            // entries already collected are lost.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            // Ignore keeps the row and stores the name cut to its
                                            // first 31 characters.
                                            billingRateQBEntry.Name = dr["BillingRateName"].ToString().Substring(0, 31);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            // Abort stops all later dialogs in this call and
                                            // stores this name at full length, not truncated.
                                            isIgnoreAll = true;
                                            billingRateQBEntry.Name = dr["BillingRateName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Prompts are off, so the over-long name is kept whole.
                                        billingRateQBEntry.Name = dr["BillingRateName"].ToString();
                                    }
                                }
                                else
                                {
                                    // Names of 31 characters or fewer are stored unchanged.
                                    billingRateQBEntry.Name = dr["BillingRateName"].ToString();
                                }
                            }

                            //If not Null
                            if (dt.Columns.Contains("FixedBillingRate") && dr["FixedBillingRate"].ToString() != string.Empty)
                            {
                                decimal tempinumber;
                                // decimal.TryParse uses the current culture, so a value like
                                // "12,50" may or may not parse, depending on the machine's
                                // settings.
                                if (!decimal.TryParse(dr["FixedBillingRate"].ToString(), out tempinumber))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This FixedBillingRate ( " + dr["FixedBillingRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // A Cancel here also drops the name already set on
                                            // this entry, because the entry has not yet been added
                                            // to the collection.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            string tempFixedBillingRate = dr["FixedBillingRate"].ToString();
                                            // Ignore stores the text as typed, so a non-numeric
                                            // string can reach FixedBillingRate.
                                            billingRateQBEntry.FixedBillingRate = (tempFixedBillingRate);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string tempFixedBillingRate = dr["FixedBillingRate"].ToString();
                                            // After Abort, this and all later bad numbers in the
                                            // call are stored as typed with no dialog.
                                            billingRateQBEntry.FixedBillingRate = (tempFixedBillingRate);
                                        }
                                    }
                                    else
                                    {
                                        // With prompts off, the unparsable text is kept unchanged.
                                        string tempFixedBillingRate = dr["FixedBillingRate"].ToString();
                                        billingRateQBEntry.FixedBillingRate = (tempFixedBillingRate);
                                    }
                                }
                                else
                                {
                                    // A value that parses is converted to double and written with
                                    // exactly five decimals: "12.5" becomes "12.50000" and "0.5"
                                    // becomes ".50000", because the format has no digit
                                    // placeholder before the point. Extra digits are rounded, so
                                    // "1.234567" becomes "1.23457".
                                    billingRateQBEntry.FixedBillingRate = string.Format("{0:.00000}", (Convert.ToDouble(dr["FixedBillingRate"].ToString())));
                                }
                            }


                            // Each row gets its own fresh per-item line, so fields from one row
                            // never leak into the line for another.
                            billingRatePerItem = new BillingRatePerItem();

                            //If not Null
                            if (dt.Columns.Contains("ItemRefFullName") && dr["ItemRefFullName"].ToString() != string.Empty)
                            {
                                // The item is referenced only by the full name text from the cell;
                                // the row does not check whether such an item exists.
                                billingRatePerItem.ItemRef = new ItemRef(dr["ItemRefFullName"].ToString());
                                if (billingRatePerItem.ItemRef.FullName == null)
                                {
                                    billingRatePerItem.ItemRef.FullName = null;
                                }
                            }

                            //If not Null
                            if (dt.Columns.Contains("CustomRate") && dr["CustomRate"].ToString() != string.Empty)
                            {

                                decimal tempinumber;
                                // CustomRate follows the same parse, prompt and reformat rules as
                                // FixedBillingRate but is stored on the per-item line.
                                if (!decimal.TryParse(dr["CustomRate"].ToString(), out tempinumber))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This CustomRate ( " + dr["CustomRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // A Cancel here drops the whole new entry, including
                                            // the name and fixed rate already read from this row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            // A No answer on any per-item field also ends the
                                            // import with null.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            string tempCustomRate = dr["CustomRate"].ToString();
                                            // Ignore keeps the unparsable text in CustomRate.
                                            billingRatePerItem.CustomRate = (tempCustomRate);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string tempCustomRate = dr["CustomRate"].ToString();
                                            // Abort keeps the text and turns off the dialog for
                                            // every later value in this call.
                                            billingRatePerItem.CustomRate = (tempCustomRate);
                                        }
                                    }
                                    else
                                    {
                                        string tempCustomRate = dr["CustomRate"].ToString();
                                        billingRatePerItem.CustomRate = (tempCustomRate);
                                    }
                                }
                                else
                                {
                                    // Five decimals, as for the fixed rate: "3" becomes "3.00000".
                                    billingRatePerItem.CustomRate = string.Format("{0:.00000}", (Convert.ToDouble(dr["CustomRate"].ToString())));
                                }
                            }


                            //If not Null
                            if (dt.Columns.Contains("CustomRatePercent") && dr["CustomRatePercent"].ToString() != string.Empty)
                            {

                                decimal tempinumber;
                                if (!decimal.TryParse(dr["CustomRatePercent"].ToString(), out tempinumber))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This CustomRatePercent ( " + dr["CustomRatePercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // Cancel again discards the whole new entry for this
                                            // row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            string tempCustomRatePercent = dr["CustomRatePercent"].ToString();
                                            // Ignore stores the raw percent text.
                                            billingRatePerItem.CustomRatePercent = (tempCustomRatePercent);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string tempCustomRatePercent = dr["CustomRatePercent"].ToString();
                                            // Abort stores the raw text and stops all later
                                            // dialogs.
                                            billingRatePerItem.CustomRatePercent = (tempCustomRatePercent);
                                        }
                                    }
                                    else
                                    {
                                        string tempCustomRatePercent = dr["CustomRatePercent"].ToString();
                                        billingRatePerItem.CustomRatePercent = (tempCustomRatePercent);
                                    }
                                }
                                else
                                {
                                    // Two decimals with rounding: "12.3456" becomes "12.35", and
                                    // "0.25" becomes ".25".
                                    billingRatePerItem.CustomRatePercent = string.Format("{0:.00}", (Convert.ToDouble(dr["CustomRatePercent"].ToString())));
                                }
                            }


                            //If not Null
                            if (dt.Columns.Contains("AdjustPercentage") && dr["AdjustPercentage"].ToString() != string.Empty)
                            {
                                decimal tempinumber;
                                if (!decimal.TryParse(dr["AdjustPercentage"].ToString(), out tempinumber))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This AdjustPercentage ( " + dr["AdjustPercentage"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // Cancel discards the new entry for this row.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            string tempAdjustPercentage = dr["AdjustPercentage"].ToString();
                                            // Ignore keeps the unparsable text as typed.
                                            billingRatePerItem.AdjustPercentage = (tempAdjustPercentage);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string tempAdjustPercentage = dr["AdjustPercentage"].ToString();
                                            // Abort keeps the text and turns off the dialog for
                                            // the rest of the import.
                                            billingRatePerItem.AdjustPercentage = (tempAdjustPercentage);
                                        }
                                    }
                                    else
                                    {
                                        string tempAdjustPercentage = dr["AdjustPercentage"].ToString();
                                        billingRatePerItem.AdjustPercentage = (tempAdjustPercentage);
                                    }
                                }
                                else
                                {
                                    // For example, "-10" becomes "-10.00".
                                    billingRatePerItem.AdjustPercentage = string.Format("{0:.00}", (Convert.ToDouble(dr["AdjustPercentage"].ToString())));
                                }
                            }

                            //If not Null
                            if (dt.Columns.Contains("AdjustBillingRateRelativeTo") && dr["AdjustBillingRateRelativeTo"].ToString() != string.Empty)
                            {
                                try
                                {
                                    // The parse ignores case and stores the declared member name,
                                    // so any casing of a member name is saved with its declared
                                    // casing. A numeric string is also accepted by Enum.Parse and
                                    // is stored as the matching member's name when one exists.
                                    billingRatePerItem.AdjustBillingRateRelativeTo = Convert.ToString((AdjustBillingRateRelative)Enum.Parse(typeof(AdjustBillingRateRelative), dr["AdjustBillingRateRelativeTo"].ToString(), true));
                                }
                                catch { billingRatePerItem.AdjustBillingRateRelativeTo = (dr["AdjustBillingRateRelativeTo"].ToString()); }
                            }

                            // The per-item line is attached only if at least one of its five
                            // fields was filled. A row holding only a name and a fixed rate makes
                            // an entry with no per-item lines.
                            if (billingRatePerItem.ItemRef != null || billingRatePerItem.CustomRate != null || billingRatePerItem.CustomRatePercent != null || billingRatePerItem.AdjustPercentage != null || billingRatePerItem.AdjustBillingRateRelativeTo != null)
                                billingRateQBEntry.BillingRatePerItem.Add(billingRatePerItem);

                            // From here on, later rows with a name that the lookup matches add
                            // their lines to this entry instead of creating a new one.
                            billingRateQBEntryCollection.Add(billingRateQBEntry);
                        }
                        else
                        {
                            // Existing-name path. Only the per-item columns of this row are read;
                            // its FixedBillingRate cell is not read, so the entry keeps the fixed
                            // rate from the row that created it.
                            BillingRatePerItem billingRatePerItem = new BillingRatePerItem();

                            //If not Null
                            if (dt.Columns.Contains("ItemRefFullName") && dr["ItemRefFullName"].ToString() != string.Empty)
                            {
                                // Same item-reference handling as on the new-entry path.
                                billingRatePerItem.ItemRef = new ItemRef(dr["ItemRefFullName"].ToString());
                                if (billingRatePerItem.ItemRef.FullName == null)
                                {
                                    billingRatePerItem.ItemRef.FullName = null;
                                }
                            }

                            //If not Null
                            if (dt.Columns.Contains("CustomRate") && dr["CustomRate"].ToString() != string.Empty)
                            {

                                decimal tempinumber;
                                // CustomRate is checked here just as on the new-entry path.
                                if (!decimal.TryParse(dr["CustomRate"].ToString(), out tempinumber))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This CustomRate ( " + dr["CustomRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // Here a Cancel drops only this row's per-item line;
                                            // the entry made by an earlier row stays in the
                                            // collection.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            // A No answer still ends the whole import with null,
                                            // even though entries from earlier rows exist.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            string tempCustomRate = dr["CustomRate"].ToString();
                                            // Ignore keeps the raw rate text on this line.
                                            billingRatePerItem.CustomRate = (tempCustomRate);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string tempCustomRate = dr["CustomRate"].ToString();
                                            // Abort keeps the text and stops all later dialogs.
                                            billingRatePerItem.CustomRate = (tempCustomRate);
                                        }
                                    }
                                    else
                                    {
                                        string tempCustomRate = dr["CustomRate"].ToString();
                                        billingRatePerItem.CustomRate = (tempCustomRate);
                                    }
                                }
                                else
                                {
                                    // Five decimals, as on the new-entry path.
                                    billingRatePerItem.CustomRate = string.Format("{0:.00000}", (Convert.ToDouble(dr["CustomRate"].ToString())));
                                }
                            }


                            //If not Null
                            if (dt.Columns.Contains("CustomRatePercent") && dr["CustomRatePercent"].ToString() != string.Empty)
                            {

                                decimal tempinumber;
                                // The percent is checked with two-decimal formatting, just as on
                                // the new-entry path.
                                if (!decimal.TryParse(dr["CustomRatePercent"].ToString(), out tempinumber))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This CustomRatePercent ( " + dr["CustomRatePercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // Cancel skips only this row's line.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            string tempCustomRatePercent = dr["CustomRatePercent"].ToString();
                                            // Ignore keeps the raw percent text.
                                            billingRatePerItem.CustomRatePercent = (tempCustomRatePercent);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string tempCustomRatePercent = dr["CustomRatePercent"].ToString();
                                            // Abort keeps the text and turns off the dialog from
                                            // here on.
                                            billingRatePerItem.CustomRatePercent = (tempCustomRatePercent);
                                        }
                                    }
                                    else
                                    {
                                        string tempCustomRatePercent = dr["CustomRatePercent"].ToString();
                                        billingRatePerItem.CustomRatePercent = (tempCustomRatePercent);
                                    }
                                }
                                else
                                {
                                    // For example, "7.5" becomes "7.50".
                                    billingRatePerItem.CustomRatePercent = string.Format("{0:.00}", (Convert.ToDouble(dr["CustomRatePercent"].ToString())));
                                }
                            }


                            //If not Null
                            if (dt.Columns.Contains("AdjustPercentage") && dr["AdjustPercentage"].ToString() != string.Empty)
                            {
                                decimal tempinumber;
                                // AdjustPercentage checks for an existing entry.
                                if (!decimal.TryParse(dr["AdjustPercentage"].ToString(), out tempinumber))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This AdjustPercentage ( " + dr["AdjustPercentage"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // Cancel skips only this row's line.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            string tempAdjustPercentage = dr["AdjustPercentage"].ToString();
                                            // Ignore keeps the raw text.
                                            billingRatePerItem.AdjustPercentage = (tempAdjustPercentage);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            string tempAdjustPercentage = dr["AdjustPercentage"].ToString();
                                            // Abort keeps the text and stops all later dialogs.
                                            billingRatePerItem.AdjustPercentage = (tempAdjustPercentage);
                                        }
                                    }
                                    else
                                    {
                                        string tempAdjustPercentage = dr["AdjustPercentage"].ToString();
                                        billingRatePerItem.AdjustPercentage = (tempAdjustPercentage);
                                    }
                                }
                                else
                                {
                                    // Two decimals, with rounding.
                                    billingRatePerItem.AdjustPercentage = string.Format("{0:.00}", (Convert.ToDouble(dr["AdjustPercentage"].ToString())));
                                }
                            }

                            //If not Null
                            if (dt.Columns.Contains("AdjustBillingRateRelativeTo") && dr["AdjustBillingRateRelativeTo"].ToString() != string.Empty)
                            {
                                try
                                {
                                    // The same case-insensitive enum handling as on the new-entry
                                    // path.
                                    billingRatePerItem.AdjustBillingRateRelativeTo = Convert.ToString((AdjustBillingRateRelative)Enum.Parse(typeof(AdjustBillingRateRelative), dr["AdjustBillingRateRelativeTo"].ToString(), true));
                                }
                                catch { billingRatePerItem.AdjustBillingRateRelativeTo = (dr["AdjustBillingRateRelativeTo"].ToString()); }
                            }

                            // The line is added to the entry the lookup returned; the collection
                            // itself is not added to again on this path.
                            if (billingRatePerItem.ItemRef != null || billingRatePerItem.CustomRate != null || billingRatePerItem.CustomRatePercent != null || billingRatePerItem.AdjustPercentage != null || billingRatePerItem.AdjustBillingRateRelativeTo != null)
                                billingRateQBEntry.BillingRatePerItem.Add(billingRatePerItem);
                        }


                    }
                    else//Create iteams row to Data Collection...
                    {
                        // No BillingRateName column: every non-blank row becomes a separate entry,
                        // with no merging and no name lookup.
                        BillingRateQBEntry billingRateQBEntry = new BillingRateQBEntry();
                        BillingRatePerItem billingRatePerItem;
                        //If not Null
                        if (dt.Columns.Contains("BillingRateName") && dr["BillingRateName"].ToString() != string.Empty)
                        {

                            // Length rule as above; it can only be reached if the column check
                            // above passes.
                            if (dr["BillingRateName"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BillingRateName is exceeded maximum length of quickbooks.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        // Cancel discards this row's entry.
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        // A No answer returns null for the whole import.
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        // Truncation to 31 characters, as on the grouped path.
                                        billingRateQBEntry.Name = dr["BillingRateName"].ToString().Substring(0, 31);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        // Abort keeps the full name and stops all later dialogs.
                                        billingRateQBEntry.Name = dr["BillingRateName"].ToString();
                                    }
                                }
                                else
                                {
                                    billingRateQBEntry.Name = dr["BillingRateName"].ToString();
                                }
                            }
                            else
                            {
                                billingRateQBEntry.Name = dr["BillingRateName"].ToString();
                            }
                        }

                        //If not Null
                        if (dt.Columns.Contains("FixedBillingRate") && dr["FixedBillingRate"].ToString() != string.Empty)
                        {
                            decimal tempinumber;
                            // FixedBillingRate is parsed with the same rules as on the grouped
                            // path.
                            if (!decimal.TryParse(dr["FixedBillingRate"].ToString(), out tempinumber))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This FixedBillingRate ( " + dr["FixedBillingRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        // Cancel leaves this row out of the result.
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        string tempFixedBillingRate = dr["FixedBillingRate"].ToString();
                                        // Ignore stores the raw text.
                                        billingRateQBEntry.FixedBillingRate = (tempFixedBillingRate);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string tempFixedBillingRate = dr["FixedBillingRate"].ToString();
                                        // Abort stores the raw text and disables later dialogs.
                                        billingRateQBEntry.FixedBillingRate = (tempFixedBillingRate);
                                    }
                                }
                                else
                                {
                                    // With prompts off, the raw text is stored.
                                    string tempFixedBillingRate = dr["FixedBillingRate"].ToString();
                                    billingRateQBEntry.FixedBillingRate = (tempFixedBillingRate);
                                }
                            }
                            else
                            {
                                // Five decimals: "100" becomes "100.00000".
                                billingRateQBEntry.FixedBillingRate = string.Format("{0:.00000}", (Convert.ToDouble(dr["FixedBillingRate"].ToString())));
                            }
                        }


                        // The per-item line for this row's entry; it is the entry's only line,
                        // since no other row can join it.
                        billingRatePerItem = new BillingRatePerItem();

                        //If not Null
                        if (dt.Columns.Contains("ItemRefFullName") && dr["ItemRefFullName"].ToString() != string.Empty)
                        {
                            // The item reference comes from the cell text alone.
                            billingRatePerItem.ItemRef = new ItemRef(dr["ItemRefFullName"].ToString());
                            if (billingRatePerItem.ItemRef.FullName == null)
                            {
                                billingRatePerItem.ItemRef.FullName = null;
                            }
                        }

                        //If not Null
                        if (dt.Columns.Contains("CustomRate") && dr["CustomRate"].ToString() != string.Empty)
                        {

                            decimal tempinumber;
                            // CustomRate uses the same rules as the other paths.
                            if (!decimal.TryParse(dr["CustomRate"].ToString(), out tempinumber))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This CustomRate ( " + dr["CustomRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        // Cancel drops this row's entry.
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        string tempCustomRate = dr["CustomRate"].ToString();
                                        // Ignore keeps the raw text.
                                        billingRatePerItem.CustomRate = (tempCustomRate);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string tempCustomRate = dr["CustomRate"].ToString();
                                        // Abort keeps the raw text and stops all later dialogs.
                                        billingRatePerItem.CustomRate = (tempCustomRate);
                                    }
                                }
                                else
                                {
                                    string tempCustomRate = dr["CustomRate"].ToString();
                                    billingRatePerItem.CustomRate = (tempCustomRate);
                                }
                            }
                            else
                            {
                                // Five decimals, with rounding.
                                billingRatePerItem.CustomRate = string.Format("{0:.00000}", (Convert.ToDouble(dr["CustomRate"].ToString())));
                            }
                        }


                        //If not Null
                        if (dt.Columns.Contains("CustomRatePercent") && dr["CustomRatePercent"].ToString() != string.Empty)
                        {

                            decimal tempinumber;
                            // CustomRatePercent uses two-decimal formatting, as on the other
                            // paths.
                            if (!decimal.TryParse(dr["CustomRatePercent"].ToString(), out tempinumber))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This CustomRatePercent ( " + dr["CustomRatePercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        // Cancel drops this row's entry.
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        string tempCustomRatePercent = dr["CustomRatePercent"].ToString();
                                        // Ignore keeps the raw text.
                                        billingRatePerItem.CustomRatePercent = (tempCustomRatePercent);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string tempCustomRatePercent = dr["CustomRatePercent"].ToString();
                                        // Abort keeps the raw text and stops all later dialogs.
                                        billingRatePerItem.CustomRatePercent = (tempCustomRatePercent);
                                    }
                                }
                                else
                                {
                                    string tempCustomRatePercent = dr["CustomRatePercent"].ToString();
                                    billingRatePerItem.CustomRatePercent = (tempCustomRatePercent);
                                }
                            }
                            else
                            {
                                // Two decimals, for example "12.3456" becomes "12.35".
                                billingRatePerItem.CustomRatePercent = string.Format("{0:.00}", (Convert.ToDouble(dr["CustomRatePercent"].ToString())));
                            }
                        }


                        //If not Null
                        if (dt.Columns.Contains("AdjustPercentage") && dr["AdjustPercentage"].ToString() != string.Empty)
                        {
                            decimal tempinumber;
                            // AdjustPercentage is checked the same way.
                            if (!decimal.TryParse(dr["AdjustPercentage"].ToString(), out tempinumber))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This AdjustPercentage ( " + dr["AdjustPercentage"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        // Cancel drops this row's entry.
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        string tempAdjustPercentage = dr["AdjustPercentage"].ToString();
                                        // Ignore keeps the raw text.
                                        billingRatePerItem.AdjustPercentage = (tempAdjustPercentage);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string tempAdjustPercentage = dr["AdjustPercentage"].ToString();
                                        // Abort keeps the raw text and stops all later dialogs.
                                        billingRatePerItem.AdjustPercentage = (tempAdjustPercentage);
                                    }
                                }
                                else
                                {
                                    string tempAdjustPercentage = dr["AdjustPercentage"].ToString();
                                    billingRatePerItem.AdjustPercentage = (tempAdjustPercentage);
                                }
                            }
                            else
                            {
                                // Two decimals, with rounding.
                                billingRatePerItem.AdjustPercentage = string.Format("{0:.00}", (Convert.ToDouble(dr["AdjustPercentage"].ToString())));
                            }
                        }

                        //If not Null
                        if (dt.Columns.Contains("AdjustBillingRateRelativeTo") && dr["AdjustBillingRateRelativeTo"].ToString() != string.Empty)
                        {
                            try
                            {
                                // Case-insensitive enum match, falling back to the raw text when
                                // no member matches.
                                billingRatePerItem.AdjustBillingRateRelativeTo = Convert.ToString((AdjustBillingRateRelative)Enum.Parse(typeof(AdjustBillingRateRelative), dr["AdjustBillingRateRelativeTo"].ToString(), true));
                            }
                            catch { billingRatePerItem.AdjustBillingRateRelativeTo = (dr["AdjustBillingRateRelativeTo"].ToString()); }
                        }

                        // A line with all five fields empty is left off the entry.
                        if (billingRatePerItem.ItemRef != null || billingRatePerItem.CustomRate != null || billingRatePerItem.CustomRatePercent != null || billingRatePerItem.AdjustPercentage != null || billingRatePerItem.AdjustBillingRateRelativeTo != null)
                            billingRateQBEntry.BillingRatePerItem.Add(billingRatePerItem);

                        // The entry is added even without a name or per-item lines, as long as the
                        // row was not skipped or cancelled.
                        billingRateQBEntryCollection.Add(billingRateQBEntry);
                    }
                }
                else
                {
                    // Cancelling during the first pass returns null at once.
                    return null;
                }
            }

            // The second pass changes nothing in the collection. It only waits 100 ms per row and
            // reports progress again from 1 to 100 percent, so 50 rows add about 5 more seconds on
            // top of the 5 seconds spent in the first pass.
            foreach (DataRow dataRow in dt.Rows)
            {
                if (!bw.CancellationPending)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // The same integer percentage as in the first pass; for example, row 4 of
                        // 8 reports 50.
                        bw.ReportProgress((multiCount * 100) / dt.Rows.Count);
                    }
                    catch (Exception ex)
                    { }
                    multiCount++;
                }
                else
                {
                    // Cancelling during the second pass also returns null, even though every entry
                    // has already been built.
                    return null;
                }
            }
            // Reached only when both passes finish without a cancel and no dialog was answered
            // with No.
            return billingRateQBEntryCollection;
        }
    }
}
