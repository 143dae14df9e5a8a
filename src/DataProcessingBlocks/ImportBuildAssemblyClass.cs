/*
 * Turns the rows of a DataTable into a collection of build-assembly entries, one per row that is
 * not entirely null, while running under a background worker owned by the open TransactionImporter
 * form. Each mapped column is copied into a property of a new entry. Three kinds of problem raise
 * a warning dialog: text longer than a fixed limit, a date neither parser accepts, and an
 * unrecognised flag value. The user's answer decides whether the value is truncated, the value is
 * kept, the row is skipped or the whole import ends. The isIgnoreAll flag carries across rows, so
 * after an Abort answer, later problems in the same run are accepted without prompts. A cancelled
 * worker or a No answer makes the method return null instead of a partial collection.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using EDI.Constant;
using System.Threading;
using QuickBookEntities;
namespace DataProcessingBlocks
{
    /// <summary>
    /// This class read data from the excel file and create collection of BuildAssemblyQBEntry entities
    /// and return it.
    /// </summary>
    public class ImportBuildAssemblyClass
    {
        #region Member Variables
        /// <summary>
        /// The single shared instance handed out by GetInstance. It is created on the first call
        /// and then kept for the rest of the process.
        /// </summary>
        private static ImportBuildAssemblyClass m_ImportBuildAssemblyClass;
        /// <summary>
        /// Set when the user answers Abort to any warning. While it is true, every later oversize
        /// or invalid value in this import is stored as is, with no dialog. It is reset to false at
        /// the start of each ImportBuildAssemblyData call, so its effect lasts for one import only.
        /// </summary>
        public Boolean isIgnoreAll;
        /// <summary>
        /// Reset to false at the start of each import, together with isIgnoreAll.
        /// </summary>
        public Boolean isQuit;
        #endregion

        /// <summary>
        /// The constructor is public, so callers may create their own instances besides the shared
        /// one from GetInstance; each instance keeps its own flags.
        /// </summary>
        public ImportBuildAssemblyClass() { }

        /// <summary>
        /// Returns the shared instance and creates it on first use, so every caller that goes
        /// through here shares the same isIgnoreAll and isQuit flags.
        /// </summary>
        public static ImportBuildAssemblyClass GetInstance()
        {
            if (m_ImportBuildAssemblyClass == null)
            {
                m_ImportBuildAssemblyClass = new ImportBuildAssemblyClass();
            }
            return m_ImportBuildAssemblyClass;
        }

        /// <summary>
        /// Walks dt row by row and builds one entry for each row that is not entirely null and is
        /// not skipped by the user. Columns are looked up by fixed names; a missing column or an
        /// empty cell leaves that property unset. Returns the filled collection, or null when the
        /// worker is cancelled or the user answers No to any warning.
        /// </summary>
        public BuildAssemblyQBEntryCollection ImportBuildAssemblyData(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            BuildAssemblyQBEntryCollection BuildAssemblyQBEntryCollections = new BuildAssemblyQBEntryCollection();
            isIgnoreAll = false;
            isQuit = false;
            // intCounter drives the progress value and the row-count text in the first pass;
            // iCount does the same for the second pass over the rows.
            int intCounter = 1;
            int iCount = 1;
            // The worker is taken from the open form named TransactionImporter, so that form must
            // be open when this runs. Its CancellationPending flag and its ReportProgress method
            // are what tie this loop to the UI.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            // Holds the last parsed TxnDate. It is declared outside the loop, so its value carries
            // over from one row to the next.
            DateTime resultDate = new DateTime();

            #region  Import BuildAssembly
            foreach (DataRow row in dt.Rows)
            {
                // Checked once per row. If cancellation has been requested, the else branch
                // returns null and drops every entry built so far.
                if (!bw.CancellationPending)
                {
                    // Each row waits 100 ms, so a table of 200 rows spends at least 20 seconds in
                    // this loop before any field work is counted.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // The percentage uses integer division on the one-based counter: for the
                        // third of 12 rows, 3 * 100 / 12 gives 25, and the last row gives 100. Any
                        // exception from reporting is discarded, so progress reporting cannot stop
                        // the import.
                        bw.ReportProgress((intCounter * 100) / dt.Rows.Count);
                    }
                    catch (Exception) { }
                    // Publishes text such as "3 of 12 records" through the shared CommonUtilities
                    // instance. The counter advances before the blank-row test, so rows that are
                    // later skipped still count toward progress.
                    CommonUtilities.GetInstance().ValidateRowCount = intCounter + " of " + dt.Rows.Count + " records";
                    intCounter++;
                    #region Validations of BuildAssembly

                    try
                    {
                        // Detects a row in which every cell is DBNull. isRowNull is forced back to
                        // false until the null count equals the column count, so it ends true only
                        // when all columns are null. With 3 null columns the count goes 1, 2, 3,
                        // and only the last step leaves the flag true. A single non-null cell
                        // anywhere means the row is processed.
                        int rowCount = 0;
                        bool isRowNull = false;
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            isRowNull = row.IsNull(dt.Columns[j]);
                            if (isRowNull)
                            {
                                rowCount++;
                                if (rowCount != dt.Columns.Count)
                                {
                                    isRowNull = false;
                                }
                            }
                        }
                        if (isRowNull && (rowCount == dt.Columns.Count))
                        {
                            // A fully null row is skipped before any entry is created, so it adds
                            // nothing to the collection.
                            continue;
                        }
                    }
                    catch
                    { }
                    // Holds the raw TxnDate text while it is being parsed.
                    string sValue = string.Empty;
                    // A fresh entry is made for each row. It is added to the collection only if
                    // the row reaches the end without a Cancel answer.
                    BuildAssemblyQBEntry buildAssemblyQBEntry = new BuildAssemblyQBEntry();

                    // The assembly item reference allows at most 50 characters. Every oversize
                    // field in this method follows the same dialog pattern: Cancel skips the whole
                    // row, No abandons the import and returns null, Ignore truncates, and Abort
                    // keeps the full value and stops further prompts. Any other answer leaves the
                    // property unset and processing continues.
                    if (dt.Columns.Contains("ItemInventoryAssemblyRef") && row["ItemInventoryAssemblyRef"].ToString() != string.Empty)
                    {
                        if (row["ItemInventoryAssemblyRef"].ToString().Length > 50)
                        {
                            if (!isIgnoreAll)
                            {
                                // The answer is compared by its DialogResult name as text. The
                                // branches below therefore rely on ShowMessage returning a result
                                // whose name is exactly Cancel, No, Ignore or Abort.
                                DialogResult result = CommonUtilities.ShowMessage("This ItemInventoryAssemblyRef (" + row["ItemInventoryAssemblyRef"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks" + ".If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // The reference is first built from the full text. If that
                                    // yields a non-null FullName, it is rebuilt from the first 50
                                    // characters, so a 60-character name keeps only its first 50.
                                    buildAssemblyQBEntry.ItemInventoryAssemblyRef = new QuickBookEntities.ItemInventoryAssemblyRef(row["ItemInventoryAssemblyRef"].ToString());
                                    if (buildAssemblyQBEntry.ItemInventoryAssemblyRef.FullName == null)
                                    { buildAssemblyQBEntry.ItemInventoryAssemblyRef.FullName = null; }
                                    else
                                    {
                                        buildAssemblyQBEntry.ItemInventoryAssemblyRef = new QuickBookEntities.ItemInventoryAssemblyRef(row["ItemInventoryAssemblyRef"].ToString().Substring(0, 50));
                                    }
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    // From here on the run stops prompting, and this row keeps the
                                    // untruncated value.
                                    isIgnoreAll = true;
                                    buildAssemblyQBEntry.ItemInventoryAssemblyRef = new QuickBookEntities.ItemInventoryAssemblyRef(row["ItemInventoryAssemblyRef"].ToString());
                                    if (buildAssemblyQBEntry.ItemInventoryAssemblyRef.FullName == null)
                                    { buildAssemblyQBEntry.ItemInventoryAssemblyRef.FullName = null; }
                                }
                            }
                            else
                            {
                                // Because isIgnoreAll is already set, the oversize value is stored
                                // whole without asking.
                                buildAssemblyQBEntry.ItemInventoryAssemblyRef = new QuickBookEntities.ItemInventoryAssemblyRef(row["ItemInventoryAssemblyRef"].ToString());
                                if (buildAssemblyQBEntry.ItemInventoryAssemblyRef.FullName == null)
                                { buildAssemblyQBEntry.ItemInventoryAssemblyRef.FullName = null; }
                            }
                        }
                        else
                        {
                            // Values within the 50-character limit are wrapped in a reference
                            // object unchanged.
                            buildAssemblyQBEntry.ItemInventoryAssemblyRef = new QuickBookEntities.ItemInventoryAssemblyRef(row["ItemInventoryAssemblyRef"].ToString());
                            if (buildAssemblyQBEntry.ItemInventoryAssemblyRef.FullName == null)
                            { buildAssemblyQBEntry.ItemInventoryAssemblyRef.FullName = null; }
                        }
                    }

                    // The site reference uses a 15-character limit and the same dialog handling as
                    // the assembly reference.
                    if (dt.Columns.Contains("InventorySiteRef") && row["InventorySiteRef"].ToString() != string.Empty)
                    {
                        if (row["InventorySiteRef"].ToString().Length > 15)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This InventorySiteRef (" + row["InventorySiteRef"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks" + ".If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    buildAssemblyQBEntry.InventorySiteRef = new QuickBookEntities.InventorySiteRef(row["InventorySiteRef"].ToString());
                                    if (buildAssemblyQBEntry.InventorySiteRef.FullName == null)
                                    { buildAssemblyQBEntry.InventorySiteRef.FullName = null; }
                                    else
                                    {
                                        // Under Ignore, the reference is replaced with one built
                                        // from the first 15 characters; a 20-character site name
                                        // keeps its first 15.
                                        buildAssemblyQBEntry.InventorySiteRef = new QuickBookEntities.InventorySiteRef(row["InventorySiteRef"].ToString().Substring(0, 15));
                                    }
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    buildAssemblyQBEntry.InventorySiteRef = new QuickBookEntities.InventorySiteRef(row["InventorySiteRef"].ToString());
                                    if (buildAssemblyQBEntry.InventorySiteRef.FullName == null)
                                    { buildAssemblyQBEntry.InventorySiteRef.FullName = null; }
                                }
                            }
                            else
                            {
                                buildAssemblyQBEntry.InventorySiteRef = new QuickBookEntities.InventorySiteRef(row["InventorySiteRef"].ToString());
                                if (buildAssemblyQBEntry.InventorySiteRef.FullName == null)
                                { buildAssemblyQBEntry.InventorySiteRef.FullName = null; }
                            }
                        }
                        else
                        {
                            buildAssemblyQBEntry.InventorySiteRef = new QuickBookEntities.InventorySiteRef(row["InventorySiteRef"].ToString());
                            if (buildAssemblyQBEntry.InventorySiteRef.FullName == null)
                            { buildAssemblyQBEntry.InventorySiteRef.FullName = null; }
                        }
                    }

                    // The site location reference is also limited to 15 characters and is handled
                    // like the site reference.
                    if (dt.Columns.Contains("InventorySiteLocationRef") && row["InventorySiteLocationRef"].ToString() != string.Empty)
                    {
                        if (row["InventorySiteLocationRef"].ToString().Length > 15)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This InventorySiteLocationRef (" + row["InventorySiteLocationRef"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks" + ".If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    buildAssemblyQBEntry.InventorySiteLocationRef = new QuickBookEntities.InventorySiteLocationRef(row["InventorySiteLocationRef"].ToString());
                                    if (buildAssemblyQBEntry.InventorySiteLocationRef.FullName == null)
                                    { buildAssemblyQBEntry.InventorySiteLocationRef.FullName = null; }
                                    else
                                    {
                                        buildAssemblyQBEntry.InventorySiteLocationRef = new QuickBookEntities.InventorySiteLocationRef(row["InventorySiteLocationRef"].ToString().Substring(0, 15));
                                    }
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    buildAssemblyQBEntry.InventorySiteLocationRef = new QuickBookEntities.InventorySiteLocationRef(row["InventorySiteLocationRef"].ToString());
                                    if (buildAssemblyQBEntry.InventorySiteLocationRef.FullName == null)
                                    { buildAssemblyQBEntry.InventorySiteLocationRef.FullName = null; }
                                }
                            }
                            else
                            {
                                buildAssemblyQBEntry.InventorySiteLocationRef = new QuickBookEntities.InventorySiteLocationRef(row["InventorySiteLocationRef"].ToString());
                                if (buildAssemblyQBEntry.InventorySiteLocationRef.FullName == null)
                                { buildAssemblyQBEntry.InventorySiteLocationRef.FullName = null; }
                            }
                        }
                        else
                        {
                            buildAssemblyQBEntry.InventorySiteLocationRef = new QuickBookEntities.InventorySiteLocationRef(row["InventorySiteLocationRef"].ToString());
                            if (buildAssemblyQBEntry.InventorySiteLocationRef.FullName == null)
                            { buildAssemblyQBEntry.InventorySiteLocationRef.FullName = null; }
                        }
                    }

                    // The serial number is stored as plain text rather than as a reference object,
                    // so Ignore truncates the string directly.
                    if (dt.Columns.Contains("SerialNumber") && row["SerialNumber"].ToString() != string.Empty)
                    {
                        if (row["SerialNumber"].ToString().Length > 15)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SerialNumber (" + row["SerialNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks" + ".If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // A 20-character serial number stored under Ignore keeps
                                    // characters 0 through 14.
                                    buildAssemblyQBEntry.SerialNumber = row["SerialNumber"].ToString().Substring(0, 15);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    buildAssemblyQBEntry.SerialNumber = row["SerialNumber"].ToString();
                                }
                            }
                            else
                            {
                                buildAssemblyQBEntry.SerialNumber = row["SerialNumber"].ToString();
                            }
                        }
                        else
                        {
                            buildAssemblyQBEntry.SerialNumber = row["SerialNumber"].ToString();
                        }
                    }

                    // The lot number follows the same 15-character rule and dialog handling as the
                    // serial number.
                    if (dt.Columns.Contains("LotNumber") && row["LotNumber"].ToString() != string.Empty)
                    {
                        if (row["LotNumber"].ToString().Length > 15)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This LotNumber (" + row["LotNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks" + ".If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    buildAssemblyQBEntry.LotNumber = row["LotNumber"].ToString().Substring(0, 15);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    buildAssemblyQBEntry.LotNumber = row["LotNumber"].ToString();
                                }
                            }
                            else
                            {
                                buildAssemblyQBEntry.LotNumber = row["LotNumber"].ToString();
                            }
                        }
                        else
                        {
                            buildAssemblyQBEntry.LotNumber = row["LotNumber"].ToString();
                        }
                    }
                    // The date is first parsed with the current culture's rules. If that fails, a
                    // strict day/month/four-digit-year pattern in the invariant culture is tried.
                    // Either success stores the date as yyyy-MM-dd, so different input formats
                    // reach the entry in one normalized form.
                    if (dt.Columns.Contains("TxnDate") && row["TxnDate"].ToString() != string.Empty)
                    {
                        sValue = row["TxnDate"].ToString();
                        if (!DateTime.TryParse(sValue, out resultDate))
                        {
                            DateTime resultDate2 = new DateTime();
                            bool result = false;
                            try
                            {
                                // ParseExact throws on any mismatch, so the catch turns a failure
                                // into result = false instead of letting the exception escape.
                                resultDate2 = DateTime.ParseExact(sValue, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                result = true;
                            }
                            catch
                            { result = false; }
                            if (!result)
                            {
                                // Only a value that neither parser accepts reaches this dialog.
                                // Ignore and Abort store the raw text unchanged, not a normalized
                                // date.
                                if (!isIgnoreAll)
                                {
                                    DialogResult dResult = CommonUtilities.ShowMessage("This TxnDate (" + sValue + ") is not valid for this mapping" + ".If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(dResult) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dResult) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dResult) == "Ignore")
                                    {
                                        buildAssemblyQBEntry.TxnDate = sValue;
                                    }
                                    else if (Convert.ToString(dResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        buildAssemblyQBEntry.TxnDate = sValue;
                                    }
                                }
                                else
                                {
                                    buildAssemblyQBEntry.TxnDate = sValue;

                                }
                            }
                            else
                            {
                                // The day-first parse succeeded, so resultDate is updated and the
                                // normalized form is stored.
                                resultDate = resultDate2;
                                buildAssemblyQBEntry.TxnDate = resultDate2.ToString("yyyy-MM-dd");
                            }
                        }
                        else
                        {
                            // The culture-aware parse succeeded. The text is parsed again to
                            // produce the yyyy-MM-dd string.
                            resultDate = Convert.ToDateTime(sValue);
                            buildAssemblyQBEntry.TxnDate = DateTime.Parse(sValue).ToString("yyyy-MM-dd");
                        }
                    }

                    // The reference number is limited to 15 characters and uses the usual dialog
                    // handling.
                    if (dt.Columns.Contains("RefNumber") && row["RefNumber"].ToString() != string.Empty)
                    {
                        if (row["RefNumber"].ToString().Length > 15)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This RefNumber (" + row["RefNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks" + ".If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    buildAssemblyQBEntry.RefNumber = row["RefNumber"].ToString().Substring(0, 15);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    buildAssemblyQBEntry.RefNumber = row["RefNumber"].ToString();
                                }
                            }
                            else
                            {
                                buildAssemblyQBEntry.RefNumber = row["RefNumber"].ToString();
                            }
                        }
                        else
                        {
                            buildAssemblyQBEntry.RefNumber = row["RefNumber"].ToString();
                        }
                    }
                    // The memo allows up to 4095 characters; Ignore keeps the first 4095.
                    if (dt.Columns.Contains("Memo") && row["Memo"].ToString() != string.Empty)
                    {
                        if (row["Memo"].ToString().Length > 4095)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Memo (" + row["Memo"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks" + ".If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    buildAssemblyQBEntry.Memo = row["Memo"].ToString().Substring(0, 4095);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    buildAssemblyQBEntry.Memo = row["Memo"].ToString();
                                }
                            }
                            else
                            {
                                buildAssemblyQBEntry.Memo = row["Memo"].ToString();
                            }
                        }
                        else
                        {
                            buildAssemblyQBEntry.Memo = row["Memo"].ToString();
                        }
                    }

                    // The quantity is kept as text, and only its length is checked against 15
                    // characters. No numeric parsing happens here.
                    if (dt.Columns.Contains("QuantityToBuild") && row["QuantityToBuild"].ToString() != string.Empty)
                    {
                        if (row["QuantityToBuild"].ToString().Length > 15)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This QuantityToBuild (" + row["QuantityToBuild"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks" + ".If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    buildAssemblyQBEntry.QuantityToBuild = row["QuantityToBuild"].ToString().Substring(0, 15);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    buildAssemblyQBEntry.QuantityToBuild = row["QuantityToBuild"].ToString();
                                }
                            }
                            else
                            {
                                buildAssemblyQBEntry.QuantityToBuild = row["QuantityToBuild"].ToString();
                            }
                        }
                        else
                        {
                            buildAssemblyQBEntry.QuantityToBuild = row["QuantityToBuild"].ToString();
                        }
                    }

                    // Only the literal "<None>" marks this column as unmapped. Any other cell
                    // text, including an empty cell, is evaluated below.
                    if (dt.Columns.Contains("MarkPendingIfRequired") && row["MarkPendingIfRequired"].ToString() != "<None>")
                    {
                        int tempnumber = 0;

                        // Integer input maps to a boolean by sign: "2" becomes "true", while "0"
                        // or "-5" becomes "false".
                        if (int.TryParse(row["MarkPendingIfRequired"].ToString(), out tempnumber))
                        {
                            buildAssemblyQBEntry.MarkPendingIfRequired = Convert.ToInt32(row["MarkPendingIfRequired"].ToString()) > 0 ? "true" : "false";
                        }
                        else
                        {
                            string errorstr = string.Empty;
                            // Non-numeric text is accepted only when it reads true or false in any
                            // letter case. It is stored lowercased, so "TRUE" becomes "true".
                            if (row["MarkPendingIfRequired"].ToString().ToLower() == "true")
                            {
                                buildAssemblyQBEntry.MarkPendingIfRequired = row["MarkPendingIfRequired"].ToString().ToLower();
                            }
                            else if (row["MarkPendingIfRequired"].ToString().ToLower() == "false")
                            {
                                buildAssemblyQBEntry.MarkPendingIfRequired = row["MarkPendingIfRequired"].ToString().ToLower();
                            }
                            else
                            {
                                // Any other text, including an empty cell, marks the value invalid
                                // and leads to the warning dialog.
                                errorstr = "invalid";
                            }
                            if (errorstr != string.Empty)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This MarkPendingIfRequired (" + row["MarkPendingIfRequired"].ToString() + ") is invalid for this mapping" + ".If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        // Ignore and Abort store the original text unchanged
                                        // rather than a true/false value.
                                        buildAssemblyQBEntry.MarkPendingIfRequired = row["MarkPendingIfRequired"].ToString();
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        buildAssemblyQBEntry.MarkPendingIfRequired = row["MarkPendingIfRequired"].ToString();
                                    }
                                }
                                else
                                {
                                    buildAssemblyQBEntry.MarkPendingIfRequired = row["MarkPendingIfRequired"].ToString();
                                }
                            }
                        }
                    }

                    // Reached only when no dialog answer skipped the row or ended the import.
                    BuildAssemblyQBEntryCollections.Add(buildAssemblyQBEntry);
                    #endregion
                }
                else
                {
                    // Cancellation returns null at once, dropping every entry collected so far.
                    return null;
                }
            }
            #endregion
            // A second pass over the same rows reports progress again from the first row up to 100
            // percent, waiting 100 ms per row. Once cancellation is pending it passes over rows
            // without reporting. It does not change the collection.
            foreach (DataRow row in dt.Rows)
            {
                if (!bw.CancellationPending)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        bw.ReportProgress((iCount * 100) / dt.Rows.Count);
                    }
                    catch (Exception) { }
                    iCount++;
                }
            }
            // Reached only when the first pass finished without a cancellation or a No answer.
            return BuildAssemblyQBEntryCollections;
        }
    }
}
