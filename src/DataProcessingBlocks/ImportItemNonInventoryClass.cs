/*
 * Turns the rows of an imported DataTable into QuickBooks non-inventory item entries, and makes
 * sure every parent item named in those rows exists in the open company file. A first pass reads
 * each known column of each row and checks its length or format. When a value fails, it asks the
 * user through a dialog, and the answer can skip the row, keep a cut or full value, stop prompting
 * for the rest of the run, or end the whole import with null. Prices can be turned from gross to
 * net using the rate of the row's sales tax code. A second pass walks each accepted row's
 * colon-separated parent path level by level: it sends a qbXML item query for each level and, when
 * QuickBooks answers with an error or warning, sends an add request that creates that level. Both
 * passes report progress to, and stop on cancellation of, the background worker of the open
 * importer form, and the shared isIgnoreAll flag carries the user's choice from one row to the
 * next.
 */
using System;
using System.Windows.Forms;
using System.Data;
using EDI.Constant;
using DataProcessingBlocks;
using System.Xml;
using Streams;
using System.Threading;
using QuickBookEntities;
using System.ComponentModel;
using System.Globalization;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the two-pass import routine together with the prompt state it keeps between rows.
    /// Callers normally reach it through GetInstance, so the flags below are shared by every caller
    /// of that instance.
    /// </summary>
    public class ImportItemNonInventoryClass
    {
        
        #region PrivateMembers
        /// <summary>
        /// Backing field for GetInstance. It stays null until the first call, and after that the
        /// same object is handed back on every call.
        /// </summary>
        static ImportItemNonInventoryClass m_ImportItemNonInventoryClass;
        /// <summary>
        /// When true, every length and format prompt is skipped and the raw, uncut value is kept.
        /// It is set by answering Abort to any prompt and cleared again at the start of each
        /// ImportItemNonInventoryData run, so the choice lasts for the remaining rows of one import
        /// only.
        /// </summary>
        public bool isIgnoreAll = false;
        public bool isQuit = false;
        #endregion

        #region Constructor
        public ImportItemNonInventoryClass()
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards, so
        /// isIgnoreAll set during one import stays visible through the instance until the next
        /// import resets it.
        /// </summary>
        public static ImportItemNonInventoryClass GetInstance()
        {
            if (m_ImportItemNonInventoryClass == null)
                m_ImportItemNonInventoryClass = new ImportItemNonInventoryClass();
            return m_ImportItemNonInventoryClass;
        }

        /// <summary>
        /// Builds one ItemNonInventoryQBEntry per accepted row and returns them in row order, after
        /// making sure the parent paths of those rows exist in the company file named by
        /// QBFileName. It returns null when the background worker is cancelled, when
        /// defaultSettings is null, or when the user answers No to any prompt; in each of these
        /// cases entries already built are dropped. logDirectory is taken by reference but is not
        /// read or written here.
        /// </summary>
        public ItemNonInventoryQBEntryCollection ImportItemNonInventoryData(string QBFileName, DataTable dt,
            ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            // Collects the finished entries in the order the rows are read. This is the value
            // returned when both passes finish without cancellation or a No answer.
            ItemNonInventoryQBEntryCollection itemCollections = new ItemNonInventoryQBEntryCollection();
            // Maps each row that produced an entry to the parent path stored on that entry. The
            // second pass reads it to decide which rows need their parent hierarchy checked, so
            // rows skipped by Cancel or by the empty-row test never reach that pass.
            System.Collections.Generic.Dictionary<DataRow, string> acceptedParentNames = new System.Collections.Generic.Dictionary<DataRow, string>();
            // Clears the ignore-all choice left over from an earlier run, so the user is prompted
            // again from the first row of this import.
            this.isIgnoreAll = false;
            this.isQuit = false;
            // Separate one-based counters drive the progress of the two passes, so each pass runs
            // from its first row up to 100 percent.
            int cnt = 1;
            int cnt1 = 1;
            // Looks up the open form named TransactionImporter and takes its background worker.
            // Progress reports and cancellation checks in both passes go through this worker, so
            // the form must be open while the import runs.
            BackgroundWorker backgroundWorkerProcessLoader = (Application.OpenForms["TransactionImporter"] as TransactionImporter.TransactionImporter).backgroundWorkerProcessLoader;

            // First pass: validates and maps every row into an entry. A row can be left out by
            // Cancel or by the empty-row test without stopping the loop.
            foreach (DataRow row in dt.Rows)
            {
                // A cancellation request from the worker ends the import at once through the else
                // branch, which returns null.
                if (!backgroundWorkerProcessLoader.CancellationPending)
                {
                    // Waits 100 milliseconds before each row, so 50 rows add about five seconds to
                    // the pass.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Reports the share of rows reached so far as a whole percent. For the 3rd
                        // of 8 rows this gives 300 / 8 = 37. Rows.Count cannot be zero here
                        // because the loop body only runs when a row exists. Errors from
                        // ReportProgress are swallowed so the import goes on.
                        backgroundWorkerProcessLoader.ReportProgress((cnt * 100) / dt.Rows.Count);
                    }
                    catch (Exception)
                    {
                    }
                    // Publishes a text such as "3 of 8 records" through the shared CommonUtilities
                    // instance. Since cnt has not yet been incremented, the number shown is the
                    // one-based position of this row.
                    CommonUtilities.GetInstance().ValidateRowCount = "" + cnt + " of " + dt.Rows.Count + " records";
                    cnt++;
                    #region For ItemNonInventory QBEntryCollection & Mapping..
                    try
                    {
                        // Detects a row whose every column is null. The flag stays true only when
                        // the null count reaches the column count, which can happen only when the
                        // last column checked is also null. With three columns that are all null,
                        // the count reaches 3 at the last column and the flag stays true. If any
                        // column holds a value, the count stays below 3 and the flag ends false.
                        int emptyrowcount = 0;
                        bool bvalue = false;
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            bvalue = row.IsNull(dt.Columns[j]);
                            if (bvalue == true)
                            {
                                emptyrowcount = emptyrowcount + 1;
                                if (emptyrowcount == dt.Columns.Count)
                                {
                                }
                                else
                                {
                                    bvalue = false;
                                }
                            }
                        }
                        // Skips wholly empty rows without prompting. Such rows add no entry and no
                        // parent record, and any exception during the test is ignored so the row
                        // is processed normally.
                        if (bvalue == true && emptyrowcount == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch
                    {

                    }

                    // Fresh entry for this row. Each field below is set only when its column
                    // exists and the cell is not empty, so absent columns leave the matching
                    // property at its default.
                    ItemNonInventoryQBEntry itemEntry = new ItemNonInventoryQBEntry();

                    // The name column is optional. A missing column or an empty cell leaves Name
                    // unset, and the entry is still added.
                    if (dt.Columns.Contains("Name") && row["Name"].ToString() != string.Empty)
                    {
                        // Names longer than 31 characters need a decision. Shorter names are
                        // copied as they are.
                        if (row["Name"].ToString().Length > 31)
                        {
                            if (!this.isIgnoreAll)
                            {
                                // ShowMessage returns the button the user pressed, and the
                                // branches below compare its enum name as a string. Cancel drops
                                // this row, No ends the whole import, Ignore keeps a cut value,
                                // and Abort keeps the full value and stops all later prompts. Any
                                // other result leaves Name unset and processing continues. The
                                // same four-way pattern is repeated for every checked field below.
                                DialogResult result = CommonUtilities.ShowMessage("This Name (" + row["Name"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                // Cancel moves straight to the next row. Fields already set on
                                // itemEntry are discarded with it, and the row gets no parent
                                // record.
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    // No abandons the import. The caller receives null rather than
                                    // the entries built so far.
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    // Ignore keeps the first 31 characters. For example, a
                                    // 40-character name is sent as its leading 31.
                                    itemEntry.Name = row["Name"].ToString().Substring(0, 31);
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    // Abort turns off every later prompt for this run and keeps
                                    // this name uncut. From then on the else branch below copies
                                    // over-long names unchanged.
                                    isIgnoreAll = true;
                                    itemEntry.Name = row["Name"].ToString();
                                }
                            }
                            else
                            {
                                // Prompts are switched off, so the over-long name is copied whole.
                                itemEntry.Name = row["Name"].ToString();
                            }
                        }
                        else
                        {
                            itemEntry.Name = row["Name"].ToString();
                        }

                    }
                    // Barcode values are limited to 50 characters and follow the same prompt
                    // pattern as the name.
                    if (dt.Columns.Contains("BarCodeValue") && row["BarCodeValue"].ToString() != string.Empty)
                    {
                        if (row["BarCodeValue"].ToString().Length > 50)
                        {

                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This BarCodeValue (" + row["BarCodeValue"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    // Ignore first builds the barcode from the full text. When its
                                    // BarCodeValue comes back non-null, it is rebuilt from the
                                    // first 50 characters of the cell.
                                    itemEntry.BarCode = new QuickBookEntities.BarCode(row["BarCodeValue"].ToString());
                                    if (itemEntry.BarCode.BarCodeValue == null)
                                    {
                                        itemEntry = null;
                                    }
                                    else
                                        itemEntry.BarCode = new QuickBookEntities.BarCode(row["BarCodeValue"].ToString().Substring(0, 50));
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;

                                    // Abort keeps the full barcode text and sets the flag that
                                    // turns off later prompts.
                                    itemEntry.BarCode = new QuickBookEntities.BarCode(row["BarCodeValue"].ToString());
                                    if (itemEntry.BarCode.BarCodeValue == null)
                                    {
                                        itemEntry = null;
                                    }
                                }
                            }
                            else
                            {
                                itemEntry.BarCode = new QuickBookEntities.BarCode(row["BarCodeValue"].ToString());
                            }
                        }
                        else
                        {
                            itemEntry.BarCode = new QuickBookEntities.BarCode(row["BarCodeValue"].ToString());
                        }
                    }
                    // IsActive accepts an integer or the words true and false. The marker "<None>"
                    // and an empty cell both leave the property unset.
                    if (dt.Columns.Contains("IsActive"))
                    {
                        if (row["IsActive"].ToString() != "<None>" && row["IsActive"].ToString() != string.Empty)
                        {
                            int num = 0;
                            // Integer input becomes a flag by its sign: "2" gives "true", while
                            // "0" or "-1" gives "false".
                            if (int.TryParse(row["IsActive"].ToString(), out num))
                                itemEntry.IsActive = (Convert.ToInt32(row["IsActive"].ToString()) > 0 ? "true" : "false");
                            else
                            {
                                string strValid = string.Empty; ;

                                // Word input is compared without regard to case and stored in
                                // lower case, so "TRUE" becomes "true". Anything else, such as
                                // "yes", is marked invalid.
                                if (row["IsActive"].ToString().ToLower() == "true")
                                    itemEntry.IsActive = row["IsActive"].ToString().ToLower();
                                else if (row["IsActive"].ToString().ToLower() == "false")
                                    itemEntry.IsActive = row["IsActive"].ToString().ToLower();
                                else
                                    strValid = "invalid";
                                // An invalid IsActive value prompts the user. Ignore and Abort
                                // store the raw text, for example "yes", unchanged on the entry.
                                if (strValid != string.Empty)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This IsActive (" + row["IsActive"].ToString() + ") is invalid for this mapping." + "If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        string results = Convert.ToString(result);
                                        if (results == System.Convert.ToString(DialogResult.Cancel))
                                        {
                                            continue;
                                        }
                                        else if (results == System.Convert.ToString(DialogResult.No))
                                        {
                                            return null;
                                        }
                                        else if (results == System.Convert.ToString(DialogResult.Ignore))
                                        {
                                            itemEntry.IsActive = row["IsActive"].ToString();
                                        }
                                        else if (results == System.Convert.ToString(DialogResult.Abort))
                                        {
                                            this.isIgnoreAll = true;
                                            itemEntry.IsActive = row["IsActive"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        itemEntry.IsActive = row["IsActive"].ToString();
                                    }
                                }
                            }

                        }
                    }
                    // Class paths are allowed up to 159 characters before a prompt.
                    if (dt.Columns.Contains("ClassRefFullName") && row["ClassRefFullName"].ToString() != string.Empty)
                    {
                        if (row["ClassRefFullName"].ToString().Length > 159)
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Class FullName (" + row["ClassRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    // Ignore builds the class reference from the full path. When
                                    // its FullName is non-null, it is rebuilt from the first 159
                                    // characters.
                                    itemEntry.ClassRef = new ClassRef(row["ClassRefFullName"].ToString());
                                    if (itemEntry.ClassRef.FullName == null)
                                    {
                                        itemEntry.ClassRef.FullName = null;
                                    }
                                    else
                                        itemEntry.ClassRef = new ClassRef(row["ClassRefFullName"].ToString().Substring(0, 159));
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;
                                    itemEntry.ClassRef = new ClassRef(row["ClassRefFullName"].ToString());
                                    if (itemEntry.ClassRef.FullName == null)
                                    {
                                        itemEntry.ClassRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                // Prompts are off, so the over-long class path is kept whole.
                                itemEntry.ClassRef = new ClassRef(row["ClassRefFullName"].ToString());
                                if (itemEntry.ClassRef.FullName == null)
                                {
                                    itemEntry.ClassRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            // Class paths within the limit are wrapped in a ClassRef as they are.
                            itemEntry.ClassRef = new ClassRef(row["ClassRefFullName"].ToString());
                            if (itemEntry.ClassRef.FullName == null)
                            {
                                itemEntry.ClassRef.FullName = null;
                            }
                        }
                    }
                    // Parent paths longer than 255 characters trigger the prompt. The path kept on
                    // the entry is later stored in acceptedParentNames and drives the hierarchy
                    // pass.
                    if (dt.Columns.Contains("ParentFullName") && row["ParentFullName"].ToString() != string.Empty)
                    {
                        if (row["ParentFullName"].ToString().Length > 255)
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Parent FullName (" + row["ParentFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    // Ignore keeps only the first 31 characters of the parent path
                                    // on the entry. The hierarchy pass then splits that shortened
                                    // text.
                                    itemEntry.ParentRef = new ParentRef(row["ParentFullName"].ToString());
                                    if (itemEntry.ParentRef.FullName == null)
                                    {
                                        itemEntry.ParentRef.FullName = null;
                                    }
                                    else
                                        itemEntry.ParentRef = new ParentRef(row["ParentFullName"].ToString().Substring(0, 31));
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;
                                    // Abort keeps the full parent path and sets the ignore-all
                                    // flag.
                                    itemEntry.ParentRef = new ParentRef(row["ParentFullName"].ToString());
                                    if (itemEntry.ParentRef.FullName == null)
                                    {
                                        itemEntry.ParentRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                itemEntry.ParentRef = new ParentRef(row["ParentFullName"].ToString());
                                if (itemEntry.ParentRef.FullName == null)
                                {
                                    itemEntry.ParentRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            // Paths within 255 characters are stored whole. For example,
                            // "Office:Supplies" later yields the two levels "Office" and
                            // "Supplies".
                            itemEntry.ParentRef = new ParentRef(row["ParentFullName"].ToString());
                            if (itemEntry.ParentRef.FullName == null)
                            {
                                itemEntry.ParentRef.FullName = null;
                            }
                        }
                    }
                    // The manufacturer part number is limited to 31 characters. Ignore keeps the
                    // leading 31.
                    if (dt.Columns.Contains("ManufacturerPartNumber") && row["ManufacturerPartNumber"].ToString() != string.Empty)
                    {
                        if (row["ManufacturerPartNumber"].ToString().Length > 31)
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This ManufacturerPartNumber (" + row["ManufacturerPartNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    itemEntry.ManufacturerPartNumber = row["ManufacturerPartNumber"].ToString().Substring(0, 31);
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;
                                    itemEntry.ManufacturerPartNumber = row["ManufacturerPartNumber"].ToString();
                                }
                            }
                            else
                            {
                                itemEntry.ManufacturerPartNumber = row["ManufacturerPartNumber"].ToString();
                            }
                        }
                        else
                        {
                            itemEntry.ManufacturerPartNumber = row["ManufacturerPartNumber"].ToString();
                        }
                    }
                    // The unit-of-measure set name is limited to 31 characters.
                    if (dt.Columns.Contains("UnitOfMeasureSetFullName") && row["UnitOfMeasureSetFullName"].ToString() != string.Empty)
                    {
                        if (row["UnitOfMeasureSetFullName"].ToString().Length > 31)
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This UnitOfMeasureSet Full Name (" + row["UnitOfMeasureSetFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    // Ignore rebuilds the reference from the first 31 characters
                                    // when the first reference's FullName is non-null.
                                    itemEntry.UnitOfMeasureSetRef = new UnitOfMeasureSetRef(row["UnitOfMeasureSetFullName"].ToString());
                                    if (itemEntry.UnitOfMeasureSetRef.FullName == null)
                                    {
                                        itemEntry.UnitOfMeasureSetRef.FullName = null;
                                    }
                                    else
                                        itemEntry.UnitOfMeasureSetRef = new UnitOfMeasureSetRef(row["UnitOfMeasureSetFullName"].ToString().Substring(0, 31));
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;
                                    itemEntry.UnitOfMeasureSetRef = new UnitOfMeasureSetRef(row["UnitOfMeasureSetFullName"].ToString());
                                    if (itemEntry.UnitOfMeasureSetRef.FullName == null)
                                    {
                                        itemEntry.UnitOfMeasureSetRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                itemEntry.UnitOfMeasureSetRef = new UnitOfMeasureSetRef(row["UnitOfMeasureSetFullName"].ToString());
                                if (itemEntry.UnitOfMeasureSetRef.FullName == null)
                                {
                                    itemEntry.UnitOfMeasureSetRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            itemEntry.UnitOfMeasureSetRef = new UnitOfMeasureSetRef(row["UnitOfMeasureSetFullName"].ToString());
                            if (itemEntry.UnitOfMeasureSetRef.FullName == null)
                            {
                                itemEntry.UnitOfMeasureSetRef.FullName = null;
                            }
                        }
                    }
                    // IsTaxInclude must be read before any price field. The gross-to-net steps
                    // below read itemEntry.IsTaxIncluded, so moving this block after them would
                    // leave every price at its gross value.
                    if (dt.Columns.Contains("IsTaxInclude"))
                    {
                        if (row["IsTaxInclude"].ToString() != "<None>" && row["IsTaxInclude"].ToString() != string.Empty)
                        {
                            int num = 0;
                            // As with IsActive, a positive integer maps to "true" and zero or a
                            // negative integer to "false". For example, "1" gives "true".
                            if (int.TryParse(row["IsTaxInclude"].ToString(), out num))
                                itemEntry.IsTaxIncluded = (Convert.ToInt32(row["IsTaxInclude"].ToString()) > 0 ? "true" : "false");
                            else
                            {
                                string strValid = string.Empty; ;

                                if (row["IsTaxInclude"].ToString().ToLower() == "true")
                                    itemEntry.IsTaxIncluded = row["IsTaxInclude"].ToString().ToLower();
                                else if (row["IsTaxInclude"].ToString().ToLower() == "false")
                                    itemEntry.IsTaxIncluded = row["IsTaxInclude"].ToString().ToLower();                                   
                                else
                                    strValid = "invalid";
                                // Text other than true or false prompts the user. Ignore and Abort
                                // store the raw text, which will not equal "true" or "1" in the
                                // price steps, so no net conversion happens for that row.
                                if (strValid != string.Empty)
                                {
                                    if (!this.isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This IsTaxInclude (" + row["IsTaxInclude"].ToString() + ") is invalid for this mapping." + "If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        string results = Convert.ToString(result);
                                        if (results == System.Convert.ToString(DialogResult.Cancel))
                                        {
                                            continue;
                                        }
                                        else if (results == System.Convert.ToString(DialogResult.No))
                                        {
                                            return null;
                                        }
                                        else if (results == System.Convert.ToString(DialogResult.Ignore))
                                        {
                                            itemEntry.IsTaxIncluded = row["IsTaxInclude"].ToString();
                                        }
                                        else if (results == System.Convert.ToString(DialogResult.Abort))
                                        {
                                            this.isIgnoreAll = true;
                                            itemEntry.IsTaxIncluded = row["IsTaxInclude"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        itemEntry.IsTaxIncluded = row["IsTaxInclude"].ToString();
                                    }
                                }
                            }

                        }
                    }
                    // Sales tax code names may be at most 3 characters. For example, a 5-character
                    // code prompts, and Ignore keeps its first 3.
                    if (dt.Columns.Contains("SalesTaxCodeFullName") && row["SalesTaxCodeFullName"].ToString() != string.Empty)
                    {
                        if (row["SalesTaxCodeFullName"].ToString().Length > 3)
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SalesTaxCode FullName (" + row["SalesTaxCodeFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    itemEntry.SalesTaxCodeRef = new SalesTaxCodeRef(row["SalesTaxCodeFullName"].ToString());
                                    if (itemEntry.SalesTaxCodeRef.FullName == null)
                                    {
                                        itemEntry.SalesTaxCodeRef.FullName = null;
                                    }
                                    else
                                        itemEntry.SalesTaxCodeRef = new SalesTaxCodeRef(row["SalesTaxCodeFullName"].ToString().Substring(0, 3));
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;
                                    itemEntry.SalesTaxCodeRef = new SalesTaxCodeRef(row["SalesTaxCodeFullName"].ToString());
                                    if (itemEntry.SalesTaxCodeRef.FullName == null)
                                    {
                                        itemEntry.SalesTaxCodeRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                itemEntry.SalesTaxCodeRef = new SalesTaxCodeRef(row["SalesTaxCodeFullName"].ToString());
                                if (itemEntry.SalesTaxCodeRef.FullName == null)
                                {
                                    itemEntry.SalesTaxCodeRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            itemEntry.SalesTaxCodeRef = new SalesTaxCodeRef(row["SalesTaxCodeFullName"].ToString());
                            if (itemEntry.SalesTaxCodeRef.FullName == null)
                            {
                                itemEntry.SalesTaxCodeRef.FullName = null;
                            }
                        }

                    }
                    // Settings are required. The check comes after the field steps, so the first
                    // row that gets this far logs the message, shows a warning and ends the import
                    // with null.
                    if (defaultSettings == null)
                    {
                        CommonUtilities.WriteErrorLog(MessageCodes.GetValue("Zed Axis MSG098"));
                        MessageBox.Show(MessageCodes.GetValue("Zed Axis MSG098"), "Zed Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
            
                    }
                    // ProfitLoss will hold the tax rate as text; it stays empty when gross-to-net
                    // is off or the row has no sales tax code. accNameTax holds the tax item name
                    // looked up from the code.
                    string ProfitLoss = string.Empty;
                    string accNameTax = string.Empty;
                    // With GrossToNet set to "1", the row's sales tax code is resolved to a tax
                    // item name, and that name to its rate, in the company file.
                    if (defaultSettings.GrossToNet == "1")
                    {
                        if (dt.Columns.Contains("SalesTaxCodeFullName") && row["SalesTaxCodeFullName"].ToString() != string.Empty)
                        {
                            string saletax = row["SalesTaxCodeFullName"].ToString();
                            accNameTax = Streams.QBCommonUtilities.GetItemSaleTaxFullName(QBFileName, saletax);
                            ProfitLoss = Streams.QBCommonUtilities.GetTaxRateFromSalesTaxCode(QBFileName, accNameTax);
                        }
                    }
                    // Collects the single-account price fields. It is attached to the entry only
                    // if at least one of its fields is set.
                    SalesOrPurchase salesandpurchase1 = new SalesOrPurchase();
                    if (dt.Columns.Contains("SalesOrPurchaseDesc") && row["SalesOrPurchaseDesc"].ToString() != string.Empty)
                    {
                        // Descriptions are limited to 4095 characters. Ignore keeps the leading
                        // 4095.
                        if (row["SalesOrPurchaseDesc"].ToString().Length > 4095)
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SalesOrPurchaseDesc (" + row["SalesOrPurchaseDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    salesandpurchase1.Desc = row["SalesOrPurchaseDesc"].ToString().Substring(0, 4095);
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;
                                    salesandpurchase1.Desc = row["SalesOrPurchaseDesc"].ToString();
                                }
                            }
                            else
                            {
                                salesandpurchase1.Desc = row["SalesOrPurchaseDesc"].ToString();
                            }
                        }
                        else
                        {
                            salesandpurchase1.Desc = row["SalesOrPurchaseDesc"].ToString();
                        }
                    }
                    // A price that does not parse as a decimal prompts the user. A parsed price is
                    // formatted or converted to net.
                    if (dt.Columns.Contains("SalesOrPurchasePrice") && row["SalesOrPurchasePrice"].ToString() != string.Empty)
                    {
                        decimal d;
                        // On Ignore, on Abort, or when prompts are off, the unparsed text is
                        // stored on Price unchanged. No length cut is applied to prices.
                        if (!decimal.TryParse(row["SalesOrPurchasePrice"].ToString(), out d))
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SalesOrPurchasePrice ( " + row["SalesOrPurchasePrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {

                                    string s = row["SalesOrPurchasePrice"].ToString(); ;
                                    salesandpurchase1.Price = s;
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;

                                    string s = row["SalesOrPurchasePrice"].ToString(); ;
                                    salesandpurchase1.Price = s;
                                }
                            }
                            else
                            {
                                string s = row["SalesOrPurchasePrice"].ToString(); ;
                                salesandpurchase1.Price = s;
                            }
                        }
                        else
                        {
                            // The net conversion applies only when gross-to-net is on, a tax rate
                            // was found, and the row marked tax as included.
                            if (defaultSettings.GrossToNet == "1")
                            {
                                if (ProfitLoss != string.Empty)
                                {
                                    if (itemEntry.IsTaxIncluded != null && itemEntry.IsTaxIncluded != string.Empty)
                                    {
                                        // Only the stored values "true" or "1" count as
                                        // tax-included. Numbers were already turned into "true" or
                                        // "false" above.
                                        if (itemEntry.IsTaxIncluded == "true" || itemEntry.IsTaxIncluded == "1")
                                        {
                                            decimal a = Convert.ToDecimal(row["SalesOrPurchasePrice"].ToString());
                                            // The rate is divided out only for the AU, UK and CA
                                            // country versions. For other versions d keeps the
                                            // parsed gross price, which is still rounded and
                                            // stored below.
                                            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                                            {
                                                decimal v = Convert.ToDecimal(ProfitLoss, CultureInfo.InvariantCulture);
                                                // The rate is parsed with the invariant culture and
                                                // treated as a percent. For example, a price of 110
                                                // with rate "10" gives 110 / (1 + 10/100) = 100.
                                                d = a / (decimal.One + (v / 100));
                                            }
                                            // Rounds to five decimal places, so a net price of
                                            // 45.4545454 is stored as 45.45455.
                                            salesandpurchase1.Price = Convert.ToString(Math.Round(d, 5));
                                        }
                                    }
                                    // Reached when tax was not marked included. The gross price is
                                    // formatted as in the other branches.
                                    if (salesandpurchase1.Price == null)
                                    {
                                        // The format pads to six integer digits and two decimals.
                                        // For example, 12.5 becomes "000012.50".
                                        salesandpurchase1.Price = string.Format("{0:000000.00}", Convert.ToDouble(row["SalesOrPurchasePrice"].ToString()));
                                    }
                                }
                                else
                                {
                                    salesandpurchase1.Price = string.Format("{0:000000.00}", Convert.ToDouble(row["SalesOrPurchasePrice"].ToString()));
                                }
                            }
                            else
                            {
                                salesandpurchase1.Price = string.Format("{0:000000.00}", Convert.ToDouble(row["SalesOrPurchasePrice"].ToString()));
                            }
                        }
                    }
                    // The price percent text is limited to 15 characters. Ignore keeps the leading
                    // 15, and no numeric check is made.
                    if (dt.Columns.Contains("SalesOrPurchasePricePercent") && row["SalesOrPurchasePricePercent"].ToString() != string.Empty)
                    {
                        if (row["SalesOrPurchasePricePercent"].ToString().Length > 15)
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SalesOrPurchase PricePercent (" + row["SalesOrPurchasePricePercent"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    salesandpurchase1.PricePercent = row["SalesOrPurchasePricePercent"].ToString().Substring(0, 15);
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;
                                    salesandpurchase1.PricePercent = row["SalesOrPurchasePricePercent"].ToString();
                                }
                            }
                            else
                            {
                                salesandpurchase1.PricePercent = row["SalesOrPurchasePricePercent"].ToString();
                            }
                        }
                        else
                        {
                            salesandpurchase1.PricePercent = row["SalesOrPurchasePricePercent"].ToString();
                        }

                    }
                    // Account paths are limited to 159 characters. Ignore keeps the leading 159
                    // when the first reference's FullName is non-null.
                    if (dt.Columns.Contains("SalesOrPurchaseAccountFullName") && row["SalesOrPurchaseAccountFullName"].ToString() != string.Empty)
                    {
                        if (row["SalesOrPurchaseAccountFullName"].ToString().Length > 159)
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SalesOrPurchase Account FullName (" + row["SalesOrPurchaseAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    salesandpurchase1.AccountRef = new AccountRef(row["SalesOrPurchaseAccountFullName"].ToString());
                                    if (salesandpurchase1.AccountRef.FullName == null)
                                    {
                                        salesandpurchase1.AccountRef.FullName = null;
                                    }
                                    else
                                        salesandpurchase1.AccountRef = new AccountRef(row["SalesOrPurchaseAccountFullName"].ToString().Substring(0, 159));
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;
                                    salesandpurchase1.AccountRef = new AccountRef(row["SalesOrPurchaseAccountFullName"].ToString());
                                    if (salesandpurchase1.AccountRef.FullName == null)
                                    {
                                        salesandpurchase1.AccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                salesandpurchase1.AccountRef = new AccountRef(row["SalesOrPurchaseAccountFullName"].ToString());
                                if (salesandpurchase1.AccountRef.FullName == null)
                                {
                                    salesandpurchase1.AccountRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            salesandpurchase1.AccountRef = new AccountRef(row["SalesOrPurchaseAccountFullName"].ToString());
                            if (salesandpurchase1.AccountRef.FullName == null)
                            {
                                salesandpurchase1.AccountRef.FullName = null;
                            }
                        }
                    }
                    // Attaches the single-account group only when at least one of its four fields
                    // was filled. A row with none of these columns adds nothing to
                    // SalesOrPurchase.
                    if (salesandpurchase1.AccountRef != null || salesandpurchase1.Desc != null
                        || salesandpurchase1.Price != null || salesandpurchase1.PricePercent != null)
                    {
                        itemEntry.SalesOrPurchase.Add(salesandpurchase1);
                    }

                    // Collects the separate sales and purchase fields, each with its own account.
                    // It is attached only if at least one field is set.
                    SalesAndPurchase salesandpurchase2 = new SalesAndPurchase();
                    // Sales descriptions follow the 4095-character rule used above.
                    if (dt.Columns.Contains("SalesAndPurchaseSalesDesc") && row["SalesAndPurchaseSalesDesc"].ToString() != string.Empty)
                    {
                        if (row["SalesAndPurchaseSalesDesc"].ToString().Length > 4095)
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SalesAndPurchaseSalesDesc (" + row["SalesAndPurchaseSalesDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    salesandpurchase2.SalesDesc = row["SalesAndPurchaseSalesDesc"].ToString().Substring(0, 4095);
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;
                                    salesandpurchase2.SalesDesc = row["SalesAndPurchaseSalesDesc"].ToString();
                                }
                            }
                            else
                            {
                                salesandpurchase2.SalesDesc = row["SalesAndPurchaseSalesDesc"].ToString();
                            }
                        }
                        else
                        {
                            salesandpurchase2.SalesDesc = row["SalesAndPurchaseSalesDesc"].ToString();
                        }
                    }
                    // The sales price follows the same parse, prompt and gross-to-net rules as
                    // SalesOrPurchasePrice, using the rate found earlier for this row.
                    if (dt.Columns.Contains("SalesAndPurchaseSalesPrice") && row["SalesAndPurchaseSalesPrice"].ToString() != string.Empty)
                    {
                        decimal d;
                        if (!decimal.TryParse(row["SalesAndPurchaseSalesPrice"].ToString(), out d))
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SalesAndPurchaseSalesPrice ( " + row["SalesAndPurchaseSalesPrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {

                                    string s = row["SalesAndPurchaseSalesPrice"].ToString(); 
                                    salesandpurchase2.SalesPrice = s;
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;

                                    string s = row["SalesAndPurchaseSalesPrice"].ToString(); 
                                    salesandpurchase2.SalesPrice = s;
                                }
                            }
                            else
                            {
                                string s = row["SalesAndPurchaseSalesPrice"].ToString(); 
                                salesandpurchase2.SalesPrice = s;
                            }
                        }
                        else
                        {
                            // With gross-to-net on, a rate present and tax included, the sales
                            // price is divided by one plus the rate percent for AU, UK and CA,
                            // then rounded to five decimals. Otherwise it is padded as
                            // "000000.00".
                            if (defaultSettings.GrossToNet == "1")
                            {
                                if (ProfitLoss != string.Empty)
                                {
                                    if (itemEntry.IsTaxIncluded != null && itemEntry.IsTaxIncluded != string.Empty)
                                    {
                                        if (itemEntry.IsTaxIncluded == "true" || itemEntry.IsTaxIncluded == "1")
                                        {
                                            decimal a = Convert.ToDecimal(row["SalesAndPurchaseSalesPrice"].ToString());
                                            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                                            {
                                                decimal v = Convert.ToDecimal(ProfitLoss, CultureInfo.InvariantCulture);
                                                d = a / (decimal.One + (v / 100));
                                            }
                                            salesandpurchase2.SalesPrice = Convert.ToString(Math.Round(d, 5));
                                        }
                                    }
                                    if (salesandpurchase2.SalesPrice == null)
                                    {
                                        salesandpurchase2.SalesPrice = string.Format("{0:000000.00}", Convert.ToDouble(row["SalesAndPurchaseSalesPrice"].ToString()));
                                    }
                                }
                                else
                                {
                                    salesandpurchase2.SalesPrice = string.Format("{0:000000.00}", Convert.ToDouble(row["SalesAndPurchaseSalesPrice"].ToString()));
                                }
                            }
                            else
                            {
                                salesandpurchase2.SalesPrice = string.Format("{0:000000.00}", Convert.ToDouble(row["SalesAndPurchaseSalesPrice"].ToString()));
                            }
                        }
                    }
                    // The income account path is limited to 159 characters.
                    if (dt.Columns.Contains("SalesAndPurchaseIncomeAccountFullName") && row["SalesAndPurchaseIncomeAccountFullName"].ToString() != string.Empty)
                    {
                        if (row["SalesAndPurchaseIncomeAccountFullName"].ToString().Length > 159)
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SalesAndPurchaseIncomeAccountFullName (" + row["SalesAndPurchaseIncomeAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    salesandpurchase2.IncomeAccountRef = new IncomeAccountRef(row["SalesAndPurchaseIncomeAccountFullName"].ToString());
                                    if (salesandpurchase2.IncomeAccountRef.FullName == null)
                                    {
                                        salesandpurchase2.IncomeAccountRef.FullName = null;
                                    }
                                    else
                                        salesandpurchase2.IncomeAccountRef = new IncomeAccountRef(row["SalesAndPurchaseIncomeAccountFullName"].ToString().Substring(0, 159));
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;
                                    salesandpurchase2.IncomeAccountRef = new IncomeAccountRef(row["SalesAndPurchaseIncomeAccountFullName"].ToString());
                                    if (salesandpurchase2.IncomeAccountRef.FullName == null)
                                    {
                                        salesandpurchase2.IncomeAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                salesandpurchase2.IncomeAccountRef = new IncomeAccountRef(row["SalesAndPurchaseIncomeAccountFullName"].ToString());
                                if (salesandpurchase2.IncomeAccountRef.FullName == null)
                                {
                                    salesandpurchase2.IncomeAccountRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            salesandpurchase2.IncomeAccountRef = new IncomeAccountRef(row["SalesAndPurchaseIncomeAccountFullName"].ToString());
                            if (salesandpurchase2.IncomeAccountRef.FullName == null)
                            {
                                salesandpurchase2.IncomeAccountRef.FullName = null;
                            }
                        }
                    }
                    // Purchase descriptions are limited to 4095 characters. Ignore keeps the
                    // leading 4095.
                    if (dt.Columns.Contains("SalesAndPurchasePurchaseDesc") && row["SalesAndPurchasePurchaseDesc"].ToString() != string.Empty)
                    {
                        if (row["SalesAndPurchasePurchaseDesc"].ToString().Length > 4095)
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SalesAndPurchasePurchaseDesc (" + row["SalesAndPurchasePurchaseDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    salesandpurchase2.PurchaseDesc = row["SalesAndPurchasePurchaseDesc"].ToString().Substring(0, 4095);
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;
                                    salesandpurchase2.PurchaseDesc = row["SalesAndPurchasePurchaseDesc"].ToString();
                                }
                            }
                            else
                            {
                                salesandpurchase2.PurchaseDesc = row["SalesAndPurchasePurchaseDesc"].ToString();
                            }
                        }
                        else
                        {
                            salesandpurchase2.PurchaseDesc = row["SalesAndPurchasePurchaseDesc"].ToString();
                        }
                    }
                    // The purchase cost uses the same decimal check and net conversion as the
                    // prices. For example, 55 at a rate of 10 becomes 50 for the listed countries.
                    if (dt.Columns.Contains("SalesAndPurchasePurchaseCost") && row["SalesAndPurchasePurchaseCost"].ToString() != string.Empty)
                    {
                        decimal d;
                        if (!decimal.TryParse(row["SalesAndPurchasePurchaseCost"].ToString(), out d))
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SalesAndPurchasePurchaseCost ( " + row["SalesAndPurchasePurchaseCost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {

                                    string s = row["SalesAndPurchasePurchaseCost"].ToString(); 
                                    salesandpurchase2.PurchaseCost = s;
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;

                                    string s = row["SalesAndPurchasePurchaseCost"].ToString(); 
                                    salesandpurchase2.PurchaseCost = s;
                                }
                            }
                            else
                            {
                                string s = row["SalesAndPurchasePurchaseCost"].ToString(); 
                                salesandpurchase2.PurchaseCost = s;
                            }
                        }
                        else
                        {
                            // The conversion reuses the sales tax rate and the IsTaxIncluded flag
                            // of the row. No separate purchase tax rate is looked up here.
                            if (defaultSettings.GrossToNet == "1")
                            {
                                if (ProfitLoss != string.Empty)
                                {
                                    if (itemEntry.IsTaxIncluded != null && itemEntry.IsTaxIncluded != string.Empty)
                                    {
                                        if (itemEntry.IsTaxIncluded == "true" || itemEntry.IsTaxIncluded == "1")
                                        {
                                            decimal a = Convert.ToDecimal(row["SalesAndPurchasePurchaseCost"].ToString());
                                            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                                            {
                                                decimal v = Convert.ToDecimal(ProfitLoss, CultureInfo.InvariantCulture);
                                                d = a / (decimal.One + (v / 100));
                                            }
                                            salesandpurchase2.PurchaseCost = Convert.ToString(Math.Round(d, 5));
                                        }
                                    }
                                    if (salesandpurchase2.PurchaseCost == null)
                                    {
                                        salesandpurchase2.PurchaseCost = string.Format("{0:000000.00}", Convert.ToDouble(row["SalesAndPurchasePurchaseCost"].ToString()));
                                    }
                                }
                                else
                                {
                                    salesandpurchase2.PurchaseCost = string.Format("{0:000000.00}", Convert.ToDouble(row["SalesAndPurchasePurchaseCost"].ToString()));
                                }
                            }
                            else
                            {
                                salesandpurchase2.PurchaseCost = string.Format("{0:000000.00}", Convert.ToDouble(row["SalesAndPurchasePurchaseCost"].ToString()));
                            }
                        }
                    }
                    // Purchase tax code names share the 3-character limit of the sales tax code.
                    if (dt.Columns.Contains("SalesAndPurchasePurchaseTaxCodeFullName") && row["SalesAndPurchasePurchaseTaxCodeFullName"].ToString() != string.Empty)
                    {
                        if (row["SalesAndPurchasePurchaseTaxCodeFullName"].ToString().Length > 3)
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SalesAndPurchasePurchaseTaxCodeFullName (" + row["SalesAndPurchasePurchaseTaxCodeFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    salesandpurchase2.PurchaseTaxCodeRef = new PurchaseTaxCodeRef(row["SalesAndPurchasePurchaseTaxCodeFullName"].ToString());
                                    if (salesandpurchase2.PurchaseTaxCodeRef.FullName == null)
                                    {
                                        salesandpurchase2.PurchaseTaxCodeRef.FullName = null;
                                    }
                                    else
                                        salesandpurchase2.PurchaseTaxCodeRef = new PurchaseTaxCodeRef(row["SalesAndPurchasePurchaseTaxCodeFullName"].ToString().Substring(0, 3));
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;
                                    salesandpurchase2.PurchaseTaxCodeRef = new PurchaseTaxCodeRef(row["SalesAndPurchasePurchaseTaxCodeFullName"].ToString());
                                    if (salesandpurchase2.PurchaseTaxCodeRef.FullName == null)
                                    {
                                        salesandpurchase2.PurchaseTaxCodeRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                salesandpurchase2.PurchaseTaxCodeRef = new PurchaseTaxCodeRef(row["SalesAndPurchasePurchaseTaxCodeFullName"].ToString());
                                if (salesandpurchase2.PurchaseTaxCodeRef.FullName == null)
                                {
                                    salesandpurchase2.PurchaseTaxCodeRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            salesandpurchase2.PurchaseTaxCodeRef = new PurchaseTaxCodeRef(row["SalesAndPurchasePurchaseTaxCodeFullName"].ToString());
                            if (salesandpurchase2.PurchaseTaxCodeRef.FullName == null)
                            {
                                salesandpurchase2.PurchaseTaxCodeRef.FullName = null;
                            }
                        }
                    }
                    // The expense account path is limited to 159 characters.
                    if (dt.Columns.Contains("SalesAndPurchaseExpenseAccountFullName") && row["SalesAndPurchaseExpenseAccountFullName"].ToString() != string.Empty)
                    {
                        if (row["SalesAndPurchaseExpenseAccountFullName"].ToString().Length > 159)
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SalesAndPurchaseExpenseAccountFullName (" + row["SalesAndPurchaseExpenseAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    salesandpurchase2.ExpenseAccountRef = new ExpenseAccountRef(row["SalesAndPurchaseExpenseAccountFullName"].ToString());
                                    if (salesandpurchase2.ExpenseAccountRef.FullName == null)
                                    {
                                        salesandpurchase2.ExpenseAccountRef.FullName = null;
                                    }
                                    else
                                        salesandpurchase2.ExpenseAccountRef = new ExpenseAccountRef(row["SalesAndPurchaseExpenseAccountFullName"].ToString().Substring(0, 159));
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;
                                    salesandpurchase2.ExpenseAccountRef = new ExpenseAccountRef(row["SalesAndPurchaseExpenseAccountFullName"].ToString());
                                    if (salesandpurchase2.ExpenseAccountRef.FullName == null)
                                    {
                                        salesandpurchase2.ExpenseAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                salesandpurchase2.ExpenseAccountRef = new ExpenseAccountRef(row["SalesAndPurchaseExpenseAccountFullName"].ToString());
                                if (salesandpurchase2.ExpenseAccountRef.FullName == null)
                                {
                                    salesandpurchase2.ExpenseAccountRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            salesandpurchase2.ExpenseAccountRef = new ExpenseAccountRef(row["SalesAndPurchaseExpenseAccountFullName"].ToString());
                            if (salesandpurchase2.ExpenseAccountRef.FullName == null)
                            {
                                salesandpurchase2.ExpenseAccountRef.FullName = null;
                            }
                        }
                    }
                    // Preferred vendor names are limited to 41 characters. Ignore keeps the
                    // leading 41.
                    if (dt.Columns.Contains("SalesAndPurchasePrefVendorFullName") && row["SalesAndPurchasePrefVendorFullName"].ToString() != string.Empty)
                    {
                        if (row["SalesAndPurchasePrefVendorFullName"].ToString().Length > 41)
                        {
                            if (!this.isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This SalesAndPurchasePrefVendorFullName (" + row["SalesAndPurchasePrefVendorFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                string results = Convert.ToString(result);
                                if (results == System.Convert.ToString(DialogResult.Cancel))
                                {
                                    continue;
                                }

                                else if (results == System.Convert.ToString(DialogResult.No))
                                {
                                    return null;
                                }
                                else if (results == System.Convert.ToString(DialogResult.Ignore))
                                {
                                    salesandpurchase2.PrefVendorRef = new PrefVendorRef(row["SalesAndPurchasePrefVendorFullName"].ToString());
                                    if (salesandpurchase2.PrefVendorRef.FullName == null)
                                    {
                                        salesandpurchase2.PrefVendorRef.FullName = null;
                                    }
                                    else
                                        salesandpurchase2.PrefVendorRef = new PrefVendorRef(row["SalesAndPurchasePrefVendorFullName"].ToString().Substring(0, 41));
                                }

                                else if (results == System.Convert.ToString(DialogResult.Abort))
                                {
                                    isIgnoreAll = true;
                                    salesandpurchase2.PrefVendorRef = new PrefVendorRef(row["SalesAndPurchasePrefVendorFullName"].ToString());
                                    if (salesandpurchase2.PrefVendorRef.FullName == null)
                                    {
                                        salesandpurchase2.PrefVendorRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                salesandpurchase2.PrefVendorRef = new PrefVendorRef(row["SalesAndPurchasePrefVendorFullName"].ToString());
                                if (salesandpurchase2.PrefVendorRef.FullName == null)
                                {
                                    salesandpurchase2.PrefVendorRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            salesandpurchase2.PrefVendorRef = new PrefVendorRef(row["SalesAndPurchasePrefVendorFullName"].ToString());
                            if (salesandpurchase2.PrefVendorRef.FullName == null)
                            {
                                salesandpurchase2.PrefVendorRef.FullName = null;
                            }
                        }
                    }

                    // Attaches the sales-and-purchase group only when any of its eight fields was
                    // filled.
                    if (salesandpurchase2.ExpenseAccountRef != null || salesandpurchase2.IncomeAccountRef != null
                        || salesandpurchase2.PrefVendorRef != null || salesandpurchase2.PurchaseCost != null || salesandpurchase2.PurchaseDesc != null
                        || salesandpurchase2.PurchaseTaxCodeRef != null || salesandpurchase2.SalesDesc != null || salesandpurchase2.SalesPrice != null)
                    {
                        itemEntry.SalesAndPurchase.Add(salesandpurchase2);
                    }

                    // Every row that reaches this point adds one entry, in the order of the table.
                    itemCollections.Add(itemEntry);
                    // Only entries with a parent path are recorded, keyed by their source row, for
                    // the hierarchy pass.
                    if (itemEntry.ParentRef != null && itemEntry.ParentRef.FullName != null)
                        acceptedParentNames[row] = itemEntry.ParentRef.FullName;
                }
                else
                {
                    // Cancellation during the first pass drops all entries and returns null.
                    return null;
                }
            }
            #endregion
            #region HeirarcyMapping
            // Second pass: walks the rows again and creates any missing levels of each recorded
            // parent path in QuickBooks before the entries are returned.
            foreach (DataRow row in dt.Rows)
            {
                if (!backgroundWorkerProcessLoader.CancellationPending)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Progress restarts from the first row. For example, the 2nd of 4 rows
                        // reports 50.
                        backgroundWorkerProcessLoader.ReportProgress((cnt1 * 100) / dt.Rows.Count);
                    }
                    catch (Exception)
                    {
                    }
                    cnt1++;
                    #region ParentMapping
                    // Rows with no recorded parent path, or that were skipped in the first pass,
                    // do nothing in this pass apart from progress.
                    if (dt.Columns.Contains("ParentFullName") && acceptedParentNames.ContainsKey(row))
                    {
                        string ParentFullName = acceptedParentNames[row];
                        // A path without a colon fills only the first of 15 slots, and the empty
                        // slots are passed over below. "A:B:C" is split into exactly three parts:
                        // A, B and C.
                        string[] Parts = new string[15];
                        if (ParentFullName.Contains(":"))
                        {
                            Parts = ParentFullName.Split(':');
                        }
                        else
                        {
                            Parts[0] = acceptedParentNames[row];
                        }
                        // Repeats the settings check, since TaxCode and IncomeAccount from
                        // defaultSettings are read when a missing level is added.
                        if (defaultSettings == null)
                        {
                            CommonUtilities.WriteErrorLog(MessageCodes.GetValue("Zed Axis MSG098"));
                            MessageBox.Show(MessageCodes.GetValue("Zed Axis MSG098"), "Zed Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return null;

                        }
                        string ProfitLoss = string.Empty;
                        string accName = string.Empty;
                        string txAccountname = string.Empty;
                        string taxValue = string.Empty;
                        // The account path of the single-account group, if any, decides whether a
                        // new parent level gets a SalesOrPurchase block.
                        if (dt.Columns.Contains("SalesOrPurchaseAccountFullName") && row["SalesOrPurchaseAccountFullName"].ToString() != string.Empty)
                        {
                            txAccountname = row["SalesOrPurchaseAccountFullName"].ToString();

                        }
                        // The income and expense account paths are used for a SalesAndPurchase
                        // block when no single-account path is given.
                        if (dt.Columns.Contains("SalesAndPurchaseIncomeAccountFullName") && row["SalesAndPurchaseIncomeAccountFullName"].ToString() != string.Empty)
                        {
                            accName = row["SalesAndPurchaseIncomeAccountFullName"].ToString();
                        }
                        if (dt.Columns.Contains("SalesAndPurchaseExpenseAccountFullName") && row["SalesAndPurchaseExpenseAccountFullName"].ToString() != string.Empty)
                        {
                            taxValue = row["SalesAndPurchaseExpenseAccountFullName"].ToString();
                        }

                        // Looks up the tax item name for the row's sales tax code through the same
                        // helpers as the first pass.
                        if (defaultSettings.GrossToNet == "1")
                        {
                            if (dt.Columns.Contains("SalesTaxCodeFullName") && row["SalesTaxCodeFullName"].ToString() != string.Empty)
                            {
                                string SalesTax = row["SalesTaxCodeFullName"].ToString();
                                ProfitLoss = Streams.QBCommonUtilities.GetItemSaleTaxFullName(QBFileName, SalesTax);
                                Streams.QBCommonUtilities.GetTaxRateFromSalesTaxCode(QBFileName, ProfitLoss);
                            }
                        }
                        // Handles each level of the path in order from the top. A level can only
                        // get a ParentRef to the levels above it, so the top level has to exist or
                        // be added first.
                        for (int i = 0; i < Parts.Length; i++)
                        {
                            int j = 0, k = 0;
                            // Null or empty parts are passed over. This includes the unused slots
                            // of the 15-element array and an empty segment produced by "A::B".
                            if (Parts[i] != null && Parts[i] != string.Empty)
                            {
                                #region ParentHeirarchyStatement
                                string strXMLString;
                                XmlDocument xmldoc = new System.Xml.XmlDocument();

                                //Step :01 Adding Parent XML Declaration
                                xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", null, null));
                                // The qbXML version comes from the shared CommonUtilities setting
                                // and is written as a processing instruction before the root
                                // element.
                                xmldoc.AppendChild(xmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                //Step :02 Adding XML Element for QBXML
                                XmlElement qbXML = xmldoc.CreateElement(QBXMLRP.QBXML.ToString());
                                xmldoc.AppendChild(qbXML);

                                //Step :03 Adding XML Element for QBXMLMsgsRq
                                XmlElement qbXMLMsgsRq = xmldoc.CreateElement(QBXMLRP.QBXMLMsgsRq.ToString());
                                qbXML.AppendChild(qbXMLMsgsRq);
                                // stopOnError tells QuickBooks to stop at the first failing
                                // request in the message set. Each set here holds a single
                                // request.
                                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

                                //Step :04 Adding XML Element for ItemQueryRq
                                XmlElement itemNonInventoryQueryRq = xmldoc.CreateElement("ItemQueryRq");
                                qbXMLMsgsRq.AppendChild(itemNonInventoryQueryRq);
                                itemNonInventoryQueryRq.SetAttribute("requestID", "1");

                                // Deeper levels query by the joined path of all levels up to this
                                // one, trimmed and each followed by a colon. For parts A, B, C and
                                // i = 1 the FullName is "A:B:".
                                if (i > 0)
                                {
                                    if (Parts[i] != null && Parts[i] != string.Empty)
                                    {
                                        XmlElement fullname = xmldoc.CreateElement("FullName");
                                        for (j = 0; j <= i; j++)
                                        {
                                            if (Parts[j].Trim() != String.Empty)
                                                fullname.InnerText = fullname.InnerText + Parts[j].Trim() + ":";
                                        }
                                        if (fullname.InnerText != string.Empty)
                                        {
                                            itemNonInventoryQueryRq.AppendChild(fullname);
                                        }
                                    }
                                }
                                else
                                {
                                    // The top level is queried by its own name without a trailing
                                    // colon, for example "A".
                                    XmlElement fullname = xmldoc.CreateElement("FullName");
                                    fullname.InnerText = Parts[i];
                                    itemNonInventoryQueryRq.AppendChild(fullname);
                                }

                                strXMLString = xmldoc.OuterXml;
                                string results = string.Empty;
                                try
                                {
                                    // In desktop mode, the current session is ended and a new one
                                    // begun on QBFileName before each query. The add request below
                                    // reuses that new ticket, so the two calls must stay in this
                                    // order.
                                    if(TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                    {
                                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                        CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                        results = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, strXMLString);
                                    }
                                    else
                                    {
                                        // In the other mode, the request goes through the existing
                                        // ticketvalue without opening a session.
                                        results = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, strXMLString);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failed request is logged with its stack trace. results
                                    // stays empty, so the finally block adds nothing for this
                                    // level.
                                    CommonUtilities.WriteErrorLog(ex.Message);
                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                }
                                finally
                                {                                    
                                    // Runs whether or not the request threw. Only a non-empty
                                    // response is parsed.
                                    if (results != string.Empty)
                                    {
                                        XmlDocument xdoc = new XmlDocument();
                                        xdoc.LoadXml(results);
                                        string statusseverity = string.Empty;
                                        foreach (XmlNode node in xdoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                                        {
                                            // Reads statusSeverity from each ItemQueryRs node.
                                            // When there are several, the last one decides.
                                            statusseverity = node.Attributes["statusSeverity"].Value.ToString();                                        
                                        }
                                        xdoc.RemoveAll();
                                        // An error or warning on the query is taken to mean the
                                        // level does not exist yet, and an add request is sent for
                                        // it. An Info status leaves the level as it is.
                                        if (statusseverity == "Error" || statusseverity == "Warn" || statusseverity == "Warning")
                                        {
                                            #region XmlCodeForAddItemNonInventory
                                            // Builds an ItemNonInventoryAdd request with the same
                                            // declaration, version and stopOnError settings as the
                                            // query.
                                            XmlDocument xmldocadd = new System.Xml.XmlDocument();
                                            xmldocadd.AppendChild(xmldocadd.CreateXmlDeclaration("1.0", null, null));
                                            xmldocadd.AppendChild(xmldocadd.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                            //Step :02 Adding XML Element for QBXML
                                            XmlElement qbXMLADD = xmldocadd.CreateElement(QBXMLRP.QBXML.ToString());
                                            xmldocadd.AppendChild(qbXMLADD);

                                            //Step :03 Adding XML Element for QBXMLMsgsRq
                                            XmlElement qbXMLMsgsRqADD = xmldocadd.CreateElement(QBXMLRP.QBXMLMsgsRq.ToString());
                                            qbXMLADD.AppendChild(qbXMLMsgsRqADD);
                                            qbXMLMsgsRqADD.SetAttribute("onError", "stopOnError");

                                            //Step :04 Adding XML Element for ItemNonInventoryAddRq
                                            XmlElement itemNonInventoryAddRq = xmldocadd.CreateElement("ItemNonInventoryAddRq");
                                            qbXMLMsgsRqADD.AppendChild(itemNonInventoryAddRq);
                                            itemNonInventoryAddRq.SetAttribute("requestID", "1");

                                            //Step :04 Adding XML Element for ItemNonInventoryAdd
                                            XmlElement itemNonInventoryAdd = xmldocadd.CreateElement("ItemNonInventoryAdd");
                                            itemNonInventoryAddRq.AppendChild(itemNonInventoryAdd);

                                            XmlElement NameAdd = xmldocadd.CreateElement("Name");
                                            // The new item's Name is just this level's own
                                            // segment, without trimming, such as "B" for the path
                                            // "A:B".
                                            NameAdd.InnerText = Parts[i];
                                            itemNonInventoryAdd.AppendChild(NameAdd);

                                            // Below the top level, the ParentRef is the joined
                                            // path of the levels above. For parts A, B, C and i =
                                            // 2 it is "A:B:".
                                            if (i > 0 && Parts[i] != null && Parts[i] != string.Empty)
                                            {
                                                XmlElement fullnameadd = xmldocadd.CreateElement("FullName");
                                                for (k = 0; k <= i - 1; k++)
                                                {
                                                    if (Parts[k].Trim() != String.Empty)
                                                        fullnameadd.InnerText = fullnameadd.InnerText + Parts[k].Trim() + ":";
                                                }
                                                if (fullnameadd.InnerText != string.Empty)
                                                {
                                                    XmlElement parentRef = xmldocadd.CreateElement("ParentRef");
                                                    itemNonInventoryAdd.AppendChild(parentRef);
                                                    parentRef.AppendChild(fullnameadd);
                                                }
                                            }
                                            // A default tax code is sent only when it is non-empty
                                            // and at most 3 characters long, matching the tax code
                                            // limit of the first pass.
                                            if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                            {
                                                XmlElement SalesTaxCodeRef = xmldocadd.CreateElement("SalesTaxCodeRef");
                                                itemNonInventoryAdd.AppendChild(SalesTaxCodeRef);
                                                XmlElement FullName = xmldocadd.CreateElement("FullName");
                                                FullName.InnerText = defaultSettings.TaxCode;
                                                SalesTaxCodeRef.AppendChild(FullName);
                                            }
                                            // A single-account path from the row takes precedence.
                                            // A SalesOrPurchase block is written only when the
                                            // default income account or the row's income account
                                            // is also non-empty.
                                            if (txAccountname != string.Empty)
                                            {
                                                if (defaultSettings.IncomeAccount != string.Empty || accName != string.Empty)
                                                {
                                                    XmlElement SalesOrPurchase = xmldocadd.CreateElement("SalesOrPurchase");
                                                    itemNonInventoryAdd.AppendChild(SalesOrPurchase);

                                                    XmlElement AccountRef = xmldocadd.CreateElement("AccountRef");
                                                    SalesOrPurchase.AppendChild(AccountRef);

                                                    XmlElement Account = xmldocadd.CreateElement("FullName");
                                                    if (txAccountname != string.Empty)
                                                    {
                                                        Account.InnerText = txAccountname;
                                                    }
                                                    else
                                                    {
                                                        Account.InnerText = defaultSettings.IncomeAccount;
                                                    }
                                                    AccountRef.AppendChild(Account);
                                                }
                                            }
                                            else if (taxValue != string.Empty || accName != string.Empty)
                                            {
                                                // Without a single-account path, a SalesAndPurchase
                                                // block is built from the row's income and expense
                                                // accounts.
                                                XmlElement SalesAndPurchase = xmldocadd.CreateElement("SalesAndPurchase");
                                                itemNonInventoryAdd.AppendChild(SalesAndPurchase);
                                                // The income account comes from the row when present
                                                // and otherwise from the default settings. For
                                                // example, with an empty row value and a default
                                                // income account, the default is sent.
                                                if (defaultSettings.IncomeAccount != string.Empty || accName != string.Empty)
                                                {
                                                    XmlElement IncomeAccountRef = xmldocadd.CreateElement("IncomeAccountRef");
                                                    SalesAndPurchase.AppendChild(IncomeAccountRef);

                                                    XmlElement IncomeAccountName = xmldocadd.CreateElement("FullName");
                                                    if (accName != string.Empty)
                                                    {
                                                        IncomeAccountName.InnerText = accName;
                                                    }
                                                    else
                                                    {
                                                        IncomeAccountName.InnerText = defaultSettings.IncomeAccount;
                                                    }
                                                    IncomeAccountRef.AppendChild(IncomeAccountName);
                                                }
                                                // The expense account is sent only when the row
                                                // provides one; there is no default for it.
                                                if (taxValue != string.Empty)
                                                {
                                                    XmlElement ExpenseAccountRef = xmldocadd.CreateElement("ExpenseAccountRef");
                                                    SalesAndPurchase.AppendChild(ExpenseAccountRef);

                                                    XmlElement ExpenseAccountName = xmldocadd.CreateElement("FullName");
                                                    if (taxValue != string.Empty)
                                                    {
                                                        ExpenseAccountName.InnerText = taxValue;
                                                    }
                                                    ExpenseAccountRef.AppendChild(ExpenseAccountName);
                                                }
                                            }
                                            // The finished add request is sent as one qbXML
                                            // string.
                                            string strXMLStringadd = xmldocadd.OuterXml;
                                            string results1 = string.Empty;
                                            try
                                            {
                                                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                                {
                                                    // Desktop mode sends through the session ticket
                                                    // opened for the query of this same level.
                                                    results1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, strXMLStringadd);
                                                }
                                                else
                                                {
                                                    results1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, strXMLStringadd);
                                                }
                                                XmlDocument xdocadd = new XmlDocument();
                                                xdocadd.LoadXml(results1);
                                                string statusseverityadd = string.Empty;
                                                string statusMessage = string.Empty;
                                                // Reads the severity and message of the add
                                                // response. If several nodes appear, the last one
                                                // wins.
                                                foreach (XmlNode node in xdocadd.SelectNodes("/QBXML/QBXMLMsgsRs/ItemNonInventoryAddRs"))
                                                {
                                                    statusseverityadd = node.Attributes["statusSeverity"].Value.ToString();
                                                    statusMessage = node.Attributes["statusMessage"].Value.ToString();
                                                }
                                                xdocadd.RemoveAll();
                                                // A failed add shows the QuickBooks message in an
                                                // ErrorSummary dialog and writes it to the error
                                                // log. The loop then goes on with the next level.
                                                if (statusseverityadd =="Error" || statusseverityadd=="Warn" || statusseverityadd =="Warning")
                                                {
                                                    ErrorSummary summary = new ErrorSummary(statusMessage);
                                                    summary.ShowDialog();
                                                    CommonUtilities.WriteErrorLog(statusMessage);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Failures while sending or parsing the add are
                                                // logged and do not stop the remaining levels or
                                                // rows.
                                                CommonUtilities.WriteErrorLog(ex.Message);
                                                CommonUtilities.WriteErrorLog(ex.StackTrace);
                                            }
                                            #endregion
                                        }
                                        }
                                }
                                #endregion
                            }
                        }
                    #endregion
                    }
                }
                else
                {
                    // Cancellation during the hierarchy pass also returns null, even though all
                    // entries were built. Levels already added in QuickBooks stay in the company
                    // file.
                    return null;
                }
            }
            #endregion
            // Returns the entries from the first pass once every recorded parent path has been
            // checked. The collection is empty when every row was empty or skipped.
            return itemCollections;
        }
        #endregion
    }
}
