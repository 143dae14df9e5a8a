/*
 * Turns the rows of a mapped DataTable into inventory item entries, then makes sure every parent
 * item named in those rows exists in the company file. The first pass reads each row column by
 * column. It checks text lengths, numbers, flags and dates, and for each bad value it asks the
 * user whether to skip the row, stop the import, shorten or keep the value, or stop asking. Where
 * tax-inclusive amounts are in use, it turns gross prices into net. The second pass takes each
 * accepted parent path and splits it on colons. For each level it sends a qbXML item query and,
 * when the query reports Error or Warn status, an ItemInventoryAdd request. Both passes report
 * progress through, and stop on cancellation from, the BackgroundWorker on the open
 * TransactionImporter form.
 */
using Streams;
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Class to process the import of item inventory records
    /// </summary>
    public class ImportItemInventoryClass
    {
        #region Constructor

        /// <summary>
        /// Set by the Abort choice in any validation prompt. Once true, later invalid values in the
        /// same run are kept without asking the user. ImportItemInventoryData resets it to false at
        /// the start of each run, so the choice lasts only for that import.
        /// </summary>
        public bool isIgnoreAll;
        public bool isQuit;
        /// <summary>
        /// Holds the shared instance handed out by GetInstance. It is created on first use and then
        /// reused, so the public flags keep their values from one run to the next until
        /// ImportItemInventoryData resets them.
        /// </summary>
        static ImportItemInventoryClass m_ImportItemInventoryClass;
        /// <summary>
        /// default constructor
        /// </summary>
        public ImportItemInventoryClass()
        {
        }

        /// <summary>
        /// To check singleton object for iteminventory 
        /// </summary>
        /// <returns>retun object of  itemiventory class</returns>      
        public static ImportItemInventoryClass GetInstance()
        {
            // Creates the instance lazily on the first call; every later call returns that same
            // object rather than a new one.
            if (m_ImportItemInventoryClass == null)
            {
                m_ImportItemInventoryClass = new ImportItemInventoryClass();
            }
            return m_ImportItemInventoryClass;
        }
        #endregion
        #region Proceess
        /// <summary>
        /// Builds and returns one ItemInventoryQBEntry for each accepted row of dt. It returns null
        /// if the user cancels the background work, if the user picks No in any validation prompt,
        /// or if defaultSettings is null. QBFileName is used to open sessions and look up tax
        /// rates, and defaultSettings supplies the gross-to-net switch, the default tax code and
        /// the default accounts. logDirectory is not read or written in this method.
        /// </summary>
        public ItemInventoryQBEntryCollection ImportItemInventoryData(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            // Collects the entries from the first pass. The method returns this collection only
            // after both passes finish without cancellation.
            ItemInventoryQBEntryCollection itemInventoryColln = new ItemInventoryQBEntryCollection();
            // Maps each accepted source row to the parent full name its entry carries. The second
            // pass uses it to decide which rows need their parent chain checked and created. Keys
            // are the DataRow objects themselves, so lookups only match rows from this same table.
            System.Collections.Generic.Dictionary<DataRow, string> acceptedParentNames = new System.Collections.Generic.Dictionary<DataRow, string>();
            // Clears the flags left over from any earlier run of the shared instance, so the user
            // is prompted again for invalid values.
            this.isIgnoreAll = false;
            this.isQuit = false;
            // The row counter is 1-based. It drives both the progress percentage and the "n of m
            // records" text.
            int row = 1;
            int progress = 1;
            // Fetches the BackgroundWorker that belongs to the open form named
            // TransactionImporter. That form must be open when this runs, because a missing form
            // leaves nothing to read the worker from. The worker supplies both CancellationPending
            // and ReportProgress for the two passes.
            BackgroundWorker backgroundWorkerProcessLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            // First pass: converts each row into an entry. Once a row reaches the end without
            // being skipped, its entry is added to the collection.
            foreach (DataRow dr in dt.Rows)
            {
                // Checked once per row. When cancellation is pending, the else branch abandons the
                // whole import and returns null, throwing away the entries already built.
                if (!backgroundWorkerProcessLoader.CancellationPending)
                {
                    // Adds a fixed 100 ms pause per row, so a table of 200 rows spends at least 20
                    // seconds in this pass on sleeping alone.
                    Thread.Sleep(100);
                    try
                    {
                        // Uses integer division for the percentage. Row 3 of 8 gives 300 / 8 = 37.
                        // The empty catch keeps a failed progress report from stopping the import.
                        backgroundWorkerProcessLoader.ReportProgress(row * 100 / dt.Rows.Count);
                    }
                    catch (Exception ex)
                    {
                    }
                    // Publishes a text status such as "3 of 8 records" through the shared
                    // utilities instance, where other code can read it.
                    CommonUtilities.GetInstance().ValidateRowCount = row + " of " + dt.Rows.Count + " records";
                    // The counter moves forward before the empty-row check, so rows that are
                    // skipped still count towards progress.
                    row++;
                    try
                    {
                        // Skips rows in which every column is DBNull. A cell holding an empty
                        // string is not DBNull, so a row of blank strings is still processed. Any
                        // exception raised during the check is swallowed, and processing goes on
                        // with the row.
                        int emptyfield = 0;
                        bool isEmpty = false;
                        for (int col = 0; col < dt.Columns.Count; col++)
                        {
                            isEmpty = dr.IsNull(dt.Columns[col]);
                            if (isEmpty)
                            {
                                emptyfield++;

                                // isEmpty is forced back to false for a null cell unless that cell
                                // brings the null count up to the column count. With 3 columns all
                                // null, the third cell makes emptyfield 3, so isEmpty stays true.
                                // If only the last cell is null, emptyfield is 1, so isEmpty ends
                                // false.
                                if (emptyfield != dt.Columns.Count)
                                {
                                    isEmpty = false;
                                }
                            }
                        }
                        // True only when the last column is null and all earlier columns were null
                        // too, so the row holds no data at all.
                        if (isEmpty == true && emptyfield == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch
                    {
                    }
                    // These hold the InventoryDate value while it is parsed near the end of the
                    // row. The default DateTime is only a placeholder until a parse succeeds.
                    DateTime dtInvDate = new DateTime();
                    string strInvDate = string.Empty;
                    // A new entry is made for each row. Every `continue` below drops it without
                    // adding it to the collection.
                    ItemInventoryQBEntry itemInventoryQBEntry = new ItemInventoryQBEntry();
                    // Name is checked against a 31-character limit. An empty cell or a missing
                    // column leaves Name unset on the entry.
                    if (dt.Columns.Contains("Name"))
                    {
                        if (dr["Name"].ToString() != string.Empty)
                        {
                            if (dr["Name"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    // The prompt's DialogResult decides the outcome. Cancel skips
                                    // this row, No ends the import with null, Ignore shortens the
                                    // value to the limit, and Abort keeps the full value and sets
                                    // isIgnoreAll so later problems are not prompted. Any other
                                    // result leaves the field unset and the row goes on. The same
                                    // pattern repeats for each validated field below.
                                    DialogResult diagres = CommonUtilities.ShowMessage("This Name (" + dr["Name"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        // A name of 40 characters keeps only its first 31 here.
                                        itemInventoryQBEntry.Name = dr["Name"].ToString().Substring(0, 31);
                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemInventoryQBEntry.Name = dr["Name"].ToString();
                                    }


                                }
                                else
                                {
                                    // Once the user has chosen Abort earlier in this run, an
                                    // over-long name is kept whole without asking again.
                                    itemInventoryQBEntry.Name = dr["Name"].ToString();
                                }
                            }
                            else
                                itemInventoryQBEntry.Name = dr["Name"].ToString();
                        }
                    }
                    // BarCodeValue is checked against a 50-character limit and wrapped in a
                    // BarCode object, never stored as a bare string.
                    if (dt.Columns.Contains("BarCodeValue"))
                    {
                        if (dr["BarCodeValue"].ToString() != string.Empty)
                        {
                            if (dr["BarCodeValue"].ToString().Length > 50)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This BarCodeValue (" + dr["BarCodeValue"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        itemInventoryQBEntry.BarCode = new BarCode(dr["BarCodeValue"].ToString());
                                        // Under Ignore, if the BarCode built from the full text
                                        // reports a null BarCodeValue, the whole entry reference
                                        // is set to null. Otherwise the barcode is built again
                                        // from the first 50 characters.
                                        if (itemInventoryQBEntry.BarCode.BarCodeValue == null)
                                        {
                                            itemInventoryQBEntry = null;
                                        }
                                        else
                                            itemInventoryQBEntry.BarCode = new BarCode(dr["BarCodeValue"].ToString().Substring(0, 50));
                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemInventoryQBEntry.BarCode = new BarCode(dr["BarCodeValue"].ToString());
                                        // Under Abort the full text is kept. If the resulting
                                        // BarCode has a null value, the entry reference is again
                                        // set to null.
                                        if (itemInventoryQBEntry.BarCode.BarCodeValue == null)
                                        {
                                            itemInventoryQBEntry = null;
                                        }

                                    }


                                }
                                else
                                {
                                    itemInventoryQBEntry.BarCode = new BarCode(dr["BarCodeValue"].ToString());
                                }
                            }
                            else
                                itemInventoryQBEntry.BarCode = new BarCode(dr["BarCodeValue"].ToString());
                        }
                    }
                    // IsActive is written as the string "true" or "false". The placeholder
                    // "<None>" and empty cells are ignored, which leaves the field unset.
                    if (dt.Columns.Contains("IsActive"))
                    {
                        if (dr["IsActive"].ToString() != "<None>" && dr["IsActive"].ToString() != string.Empty)
                        {
                            int resultIsActive = 0;
                            // Numeric text counts as a flag. "2" becomes "true", while "0" and
                            // "-1" become "false", because only values above zero count as active.
                            if (int.TryParse(dr["IsActive"].ToString(), out resultIsActive))
                                itemInventoryQBEntry.IsActive = Convert.ToInt32(dr["IsActive"].ToString()) > 0 ? "true" : "false";
                            else
                            {
                                string invalidblnvalue = string.Empty;
                                // Text is compared in lower case, so "TRUE" or "False" is stored
                                // as "true" or "false". Any other text, such as "yes", is marked
                                // invalid and prompts the user.
                                if (dr["IsActive"].ToString().ToLower() == "true")
                                {
                                    itemInventoryQBEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                }
                                else if (dr["IsActive"].ToString().ToLower() != "false")
                                {
                                    invalidblnvalue = "invalid";
                                }
                                else
                                    itemInventoryQBEntry.IsActive = dr["IsActive"].ToString().ToLower();

                                // For an invalid flag, both Ignore and Abort store the original
                                // text unchanged, for example "yes", and do not shorten it.
                                if (invalidblnvalue != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult diagres = CommonUtilities.ShowMessage("This IsActive (" + dr["IsActive"].ToString() + ") is invalid for this mapping." + "If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(diagres) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(diagres) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(diagres) == "Ignore")
                                        {
                                            itemInventoryQBEntry.IsActive = dr["IsActive"].ToString();
                                        }
                                        else if (Convert.ToString(diagres) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            itemInventoryQBEntry.IsActive = dr["IsActive"].ToString();
                                        }


                                    }
                                    else
                                    {
                                        itemInventoryQBEntry.IsActive = dr["IsActive"].ToString();
                                    }
                                }

                            }
                        }
                    }
                    // ParentFullName has a 255-character limit and becomes the entry's ParentRef.
                    // The second pass later reads it back to create any missing parent items.
                    if (dt.Columns.Contains("ParentFullName"))
                    {
                        if (dr["ParentFullName"].ToString() != string.Empty)
                        {
                            if (dr["ParentFullName"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This Parent FullName (" + dr["ParentFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        itemInventoryQBEntry.ParentRef = new ParentRef(dr["ParentFullName"].ToString());
                                        if (itemInventoryQBEntry.ParentRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.ParentRef.FullName = null;
                                        }
                                        else
                                            itemInventoryQBEntry.ParentRef = new ParentRef(dr["ParentFullName"].ToString().Substring(0, 31));

                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemInventoryQBEntry.ParentRef = new ParentRef(dr["ParentFullName"].ToString());
                                        if (itemInventoryQBEntry.ParentRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.ParentRef.FullName = null;
                                        }
                                    }


                                }
                                else
                                {
                                    // When isIgnoreAll is set, an over-long parent name is wrapped
                                    // in full without asking.
                                    itemInventoryQBEntry.ParentRef = new ParentRef(dr["ParentFullName"].ToString());
                                    if (itemInventoryQBEntry.ParentRef.FullName == null)
                                    {
                                        itemInventoryQBEntry.ParentRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                // A name within the limit is wrapped as it is. Its colon-separated
                                // levels are handled later in the second pass.
                                itemInventoryQBEntry.ParentRef = new ParentRef(dr["ParentFullName"].ToString());
                                if (itemInventoryQBEntry.ParentRef.FullName == null)
                                {
                                    itemInventoryQBEntry.ParentRef.FullName = null;
                                }
                            }
                        }
                    }
                    // ClassRefFullName has a 159-character limit. Ignore rebuilds the reference
                    // from the first 159 characters.
                    if (dt.Columns.Contains("ClassRefFullName"))
                    {
                        if (dr["ClassRefFullName"].ToString() != string.Empty)
                        {
                            if (dr["ClassRefFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This Class FullName (" + dr["ClassRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        itemInventoryQBEntry.ClassRef = new ClassRef(dr["ClassRefFullName"].ToString());
                                        if (itemInventoryQBEntry.ClassRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.ClassRef.FullName = null;
                                        }
                                        else
                                            itemInventoryQBEntry.ClassRef = new ClassRef(dr["ClassRefFullName"].ToString().Substring(0, 159));
                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemInventoryQBEntry.ClassRef = new ClassRef(dr["ClassRefFullName"].ToString());
                                        if (itemInventoryQBEntry.ClassRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.ClassRef.FullName = null;
                                        }
                                    }


                                }
                                else
                                {
                                    itemInventoryQBEntry.ClassRef = new ClassRef(dr["ClassRefFullName"].ToString());
                                    if (itemInventoryQBEntry.ClassRef.FullName == null)
                                    {
                                        itemInventoryQBEntry.ClassRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                itemInventoryQBEntry.ClassRef = new ClassRef(dr["ClassRefFullName"].ToString());
                                if (itemInventoryQBEntry.ClassRef.FullName == null)
                                {
                                    itemInventoryQBEntry.ClassRef.FullName = null;
                                }
                            }
                        }
                    }
                    // Max must parse as a decimal in the current culture. A valid value is stored
                    // as its original text, not reformatted.
                    if (dt.Columns.Contains("Max"))
                    {
                        if (dr["Max"].ToString() != string.Empty)
                        {
                            decimal tryparsevalue;
                            tryparsevalue = new decimal();
                            if (!decimal.TryParse(dr["Max"].ToString(), out tryparsevalue))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This Max ( " + dr["Max"].ToString() + " ) is not valid for quickbooks ."
                                        + "If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        // Under Ignore or Abort, the text that failed to parse is
                                        // stored unchanged.
                                        string indian = dr["Max"].ToString();
                                        itemInventoryQBEntry.Max = indian;
                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string invalidmax = dr["Max"].ToString();
                                        itemInventoryQBEntry.Max = invalidmax;
                                    }


                                }
                                else
                                {
                                    itemInventoryQBEntry.Max = dr["Max"].ToString();
                                }
                            }
                            else
                            {
                                itemInventoryQBEntry.Max = dr["Max"].ToString();
                            }
                        }
                    }
                    // ManufacturerPartNumber has a 31-character limit. Ignore keeps the first 31
                    // characters.
                    if (dt.Columns.Contains("ManufacturerPartNumber"))
                    {
                        if (dr["ManufacturerPartNumber"].ToString() != string.Empty)
                        {
                            if (dr["ManufacturerPartNumber"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This ManufacturerPartNumber (" + dr["ManufacturerPartNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;

                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        itemInventoryQBEntry.ManufacturerPartNumber = dr["ManufacturerPartNumber"].ToString().Substring(0, 31);
                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemInventoryQBEntry.ManufacturerPartNumber = dr["ManufacturerPartNumber"].ToString();
                                    }

                                }
                                else
                                {
                                    itemInventoryQBEntry.ManufacturerPartNumber = dr["ManufacturerPartNumber"].ToString();
                                }
                            }
                            else
                                itemInventoryQBEntry.ManufacturerPartNumber = dr["ManufacturerPartNumber"].ToString();
                        }
                    }
                    // UnitOfMeasureSetFullName has a 31-character limit and is wrapped in a
                    // UnitOfMeasureSetRef. Ignore rebuilds the reference from the first 31
                    // characters.
                    if (dt.Columns.Contains("UnitOfMeasureSetFullName"))
                    {
                        if (dr["UnitOfMeasureSetFullName"].ToString() != string.Empty)
                        {
                            if (dr["UnitOfMeasureSetFullName"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This UnitOfMeasureSet FullName (" + dr["UnitOfMeasureSetFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;

                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        itemInventoryQBEntry.UnitOfMeasureSetRef = new UnitOfMeasureSetRef(dr["UnitOfMeasureSetFullName"].ToString());
                                        if (itemInventoryQBEntry.UnitOfMeasureSetRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.UnitOfMeasureSetRef.FullName = null;
                                        }
                                        else
                                            itemInventoryQBEntry.UnitOfMeasureSetRef = new UnitOfMeasureSetRef(dr["UnitOfMeasureSetFullName"].ToString().Substring(0, 31));

                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemInventoryQBEntry.UnitOfMeasureSetRef = new UnitOfMeasureSetRef(dr["UnitOfMeasureSetFullName"].ToString());
                                        if (itemInventoryQBEntry.UnitOfMeasureSetRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.UnitOfMeasureSetRef.FullName = null;
                                        }
                                    }


                                }
                                else
                                {
                                    itemInventoryQBEntry.UnitOfMeasureSetRef = new UnitOfMeasureSetRef(dr["UnitOfMeasureSetFullName"].ToString());
                                    if (itemInventoryQBEntry.UnitOfMeasureSetRef.FullName == null)
                                    {
                                        itemInventoryQBEntry.UnitOfMeasureSetRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                itemInventoryQBEntry.UnitOfMeasureSetRef = new UnitOfMeasureSetRef(dr["UnitOfMeasureSetFullName"].ToString());
                                if (itemInventoryQBEntry.UnitOfMeasureSetRef.FullName == null)
                                {
                                    itemInventoryQBEntry.UnitOfMeasureSetRef.FullName = null;
                                }
                            }
                        }
                    }
                    // IsTaxInclude is parsed the same way as IsActive and is stored in
                    // IsTaxIncluded. The gross-to-net steps for SalesPrice, PurchaseCost and
                    // TotalValue read this value later, so it must be set before them.
                    if (dt.Columns.Contains("IsTaxInclude"))
                    {
                        if (dr["IsTaxInclude"].ToString() != "<None>" && dr["IsTaxInclude"].ToString() != string.Empty)
                        {
                            int resultIsTaxInclude = 0;
                            if (int.TryParse(dr["IsTaxInclude"].ToString(), out resultIsTaxInclude))
                                itemInventoryQBEntry.IsTaxIncluded = Convert.ToInt32(dr["IsTaxInclude"].ToString()) > 0 ? "true" : "false";
                            else
                            {
                                string invalidblnvalue = string.Empty;
                                if (dr["IsTaxInclude"].ToString().ToLower() == "true")
                                {
                                    itemInventoryQBEntry.IsTaxIncluded = dr["IsTaxInclude"].ToString().ToLower();
                                }
                                else if (dr["IsTaxInclude"].ToString().ToLower() != "false")
                                {
                                    invalidblnvalue = "invalid";
                                }
                                else
                                    itemInventoryQBEntry.IsTaxIncluded = dr["IsTaxInclude"].ToString().ToLower();

                                if (invalidblnvalue != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult diagres = CommonUtilities.ShowMessage("This IsTaxInclude (" + dr["IsTaxInclude"].ToString() + ") is invalid for this mapping." + "If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(diagres) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(diagres) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(diagres) == "Ignore")
                                        {
                                            itemInventoryQBEntry.IsTaxIncluded = dr["IsTaxInclude"].ToString();
                                        }
                                        else if (Convert.ToString(diagres) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            itemInventoryQBEntry.IsTaxIncluded = dr["IsTaxInclude"].ToString();
                                        }


                                    }
                                    else
                                    {
                                        itemInventoryQBEntry.IsTaxIncluded = dr["IsTaxInclude"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    // The sales tax code is only read in desktop mode, where it has a 3-character
                    // limit. In the other mode the column is skipped here.
                    if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                    {
                        if (dt.Columns.Contains("SalesTaxCodeFullName"))
                        {
                            if (dr["SalesTaxCodeFullName"].ToString() != string.Empty)
                            {
                                if (dr["SalesTaxCodeFullName"].ToString().Length > 3)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult diagres = CommonUtilities.ShowMessage("This SalesTaxCode FullName (" + dr["SalesTaxCodeFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(diagres) == "Cancel")
                                        {
                                            continue;

                                        }
                                        else if (Convert.ToString(diagres) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(diagres) == "Ignore")
                                        {
                                            // Ignore builds the reference from the full text
                                            // first. When that has a name, it is built again from
                                            // the first 3 characters, so "GSTX" becomes "GST".
                                            itemInventoryQBEntry.SalesTaxCodeRef = new SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                                            if (itemInventoryQBEntry.SalesTaxCodeRef.FullName == null)
                                            {
                                                itemInventoryQBEntry.SalesTaxCodeRef.FullName = null;
                                            }
                                            else
                                                itemInventoryQBEntry.SalesTaxCodeRef = new SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString().Substring(0, 3));

                                        }
                                        else if (Convert.ToString(diagres) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            itemInventoryQBEntry.SalesTaxCodeRef = new SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                                            if (itemInventoryQBEntry.SalesTaxCodeRef.FullName == null)
                                            {
                                                itemInventoryQBEntry.SalesTaxCodeRef.FullName = null;
                                            }
                                        }


                                    }
                                    else
                                    {
                                        itemInventoryQBEntry.SalesTaxCodeRef = new SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                                        if (itemInventoryQBEntry.SalesTaxCodeRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.SalesTaxCodeRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    itemInventoryQBEntry.SalesTaxCodeRef = new SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                                    if (itemInventoryQBEntry.SalesTaxCodeRef.FullName == null)
                                    {
                                        itemInventoryQBEntry.SalesTaxCodeRef.FullName = null;
                                    }
                                }
                            }
                        }
                    }
                    // This check runs for each row that was not skipped, after that row's earlier
                    // fields are validated. So the user may already have seen prompts before the
                    // import stops here with null.
                    if (defaultSettings == null)
                    {
                        CommonUtilities.WriteErrorLog(MessageCodes.GetValue("Weltevia Axis MSG098"));
                        MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG098"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }
                    // tax holds the rate looked up for the row's sales tax code. It stays empty
                    // unless desktop mode and GrossToNet "1" both apply, and while it is empty,
                    // every gross-to-net conversion below is bypassed.
                    string tax = string.Empty;
                    string SalesTaxCode = string.Empty;
                    if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                    {
                        if (defaultSettings.GrossToNet == "1")
                        {
                            if (dt.Columns.Contains("SalesTaxCodeFullName"))
                            {
                                if (dr["SalesTaxCodeFullName"].ToString() != string.Empty)
                                {

                                    string invSalesTaxFullName = dr["SalesTaxCodeFullName"].ToString();
                                    // The row's tax code text is first resolved to the item sales
                                    // tax full name. That name is then used to fetch the tax rate
                                    // as a string, which is parsed later with the invariant
                                    // culture.
                                    SalesTaxCode = QBCommonUtilities.GetItemSaleTaxFullName(QBFileName, invSalesTaxFullName);
                                    tax = QBCommonUtilities.GetTaxRateFromSalesTaxCode(QBFileName, SalesTaxCode);
                                }
                            }

                        }
                    }


                    // SalesDesc has a 4095-character limit. Ignore keeps the first 4095
                    // characters.
                    if (dt.Columns.Contains("SalesDesc"))
                    {
                        if (dr["SalesDesc"].ToString() != string.Empty)
                        {
                            if (dr["SalesDesc"].ToString().Length > 4095)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This SalesDesc (" + dr["SalesDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;

                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        itemInventoryQBEntry.SalesDesc = dr["SalesDesc"].ToString().Substring(0, 4095);
                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemInventoryQBEntry.SalesDesc = dr["SalesDesc"].ToString();
                                    }

                                }
                                else
                                {
                                    itemInventoryQBEntry.SalesDesc = dr["SalesDesc"].ToString();
                                }
                            }
                            else
                                itemInventoryQBEntry.SalesDesc = dr["SalesDesc"].ToString();
                        }
                    }
                    // SalesPrice may be converted from gross to net. Invalid text goes through the
                    // usual prompt, while valid numbers are either converted or formatted,
                    // depending on GrossToNet.
                    if (dt.Columns.Contains("SalesPrice"))
                    {
                        if (dr["SalesPrice"].ToString() != string.Empty)
                        {
                            decimal tryparsevalue;
                            tryparsevalue = new decimal();
                            // tryparsevalue keeps the parsed amount. The country-specific
                            // conversion below overwrites it, and otherwise it is rounded as it
                            // is.
                            if (!decimal.TryParse(dr["SalesPrice"].ToString(), out tryparsevalue))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This SalesPrice ( " + dr["SalesPrice"].ToString() + " ) is not valid for quickbooks ."
                                        + "If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        string india = dr["SalesPrice"].ToString();
                                        itemInventoryQBEntry.SalesPrice = india;
                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string invalidsprice = dr["SalesPrice"].ToString();
                                        itemInventoryQBEntry.SalesPrice = invalidsprice;
                                    }


                                }
                                else
                                {
                                    // When isIgnoreAll is set, invalid price text is stored as it
                                    // is.
                                    string salsrate = dr["SalesPrice"].ToString();

                                    itemInventoryQBEntry.SalesPrice = salsrate;
                                }
                            }
                            else
                            {
                                // With GrossToNet "1", a price is treated as tax-inclusive only
                                // when a tax rate was found and IsTaxIncluded reads "true" or "1".
                                // The numeric and text paths above only ever store "true" or
                                // "false", so "1" can only come from a raw value kept under Ignore
                                // or Abort.
                                if (defaultSettings.GrossToNet == "1")
                                {

                                    if (tax != string.Empty && itemInventoryQBEntry.IsTaxIncluded != null && itemInventoryQBEntry.IsTaxIncluded != string.Empty)
                                    {
                                        if (itemInventoryQBEntry.IsTaxIncluded == "true" || itemInventoryQBEntry.IsTaxIncluded == "1")
                                        {
                                            decimal SPrice = Convert.ToDecimal(dr["SalesPrice"].ToString());
                                            // Only the AU, UK and CA country versions divide out
                                            // the tax. For other versions, tryparsevalue keeps the
                                            // parsed gross amount, which is then rounded
                                            // unchanged.
                                            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                                            {
                                                decimal taxRate = Convert.ToDecimal(tax, CultureInfo.InvariantCulture);
                                                // Net equals gross / (1 + rate / 100). A price of
                                                // 110 with a rate of "10" gives 110 / 1.1 = 100.
                                                tryparsevalue = SPrice / (1 + (taxRate / 100));
                                            }

                                            // Rounding to five places turns 12.3456789 into
                                            // 12.34568. The result is written with the current
                                            // culture's decimal separator.
                                            itemInventoryQBEntry.SalesPrice = Convert.ToString(Math.Round(tryparsevalue, 5));
                                        }

                                    }
                                    // Applies when no conversion took place. Because a numeric
                                    // format string has no effect on a string argument, the raw
                                    // cell text is stored as it is.
                                    if (itemInventoryQBEntry.SalesPrice == null)
                                    {
                                        string salsrate = string.Format("{0:#0.00000}", dr["SalesPrice"].ToString());
                                        itemInventoryQBEntry.SalesPrice = salsrate;
                                    }
                                }

                                else
                                {
                                    // Without GrossToNet, the parsed decimal is formatted with
                                    // five decimal places, so 12.5 becomes "12.50000" in the
                                    // current culture.
                                    decimal SPrice = tryparsevalue;
                                    string salsrate = string.Format("{0:#0.00000}", SPrice);

                                    itemInventoryQBEntry.SalesPrice = salsrate;
                                }
                            }
                        }
                    }
                    // IncomeAccountFullName has a 159-character limit. The second pass also reads
                    // this column so it can use the same account on any parent items it creates.
                    if (dt.Columns.Contains("IncomeAccountFullName"))
                    {
                        if (dr["IncomeAccountFullName"].ToString() != string.Empty)
                        {
                            if (dr["IncomeAccountFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This IncomeAccount FullName (" + dr["IncomeAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        itemInventoryQBEntry.IncomeAccountRef = new IncomeAccountRef(dr["IncomeAccountFullName"].ToString());
                                        if (itemInventoryQBEntry.IncomeAccountRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.IncomeAccountRef.FullName = null;
                                        }
                                        else
                                            itemInventoryQBEntry.IncomeAccountRef = new IncomeAccountRef(dr["IncomeAccountFullName"].ToString().Substring(0, 159));

                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemInventoryQBEntry.IncomeAccountRef = new IncomeAccountRef(dr["IncomeAccountFullName"].ToString());
                                        if (itemInventoryQBEntry.IncomeAccountRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.IncomeAccountRef.FullName = null;
                                        }
                                    }

                                }
                                else
                                {
                                    itemInventoryQBEntry.IncomeAccountRef = new IncomeAccountRef(dr["IncomeAccountFullName"].ToString());
                                    if (itemInventoryQBEntry.IncomeAccountRef.FullName == null)
                                    {
                                        itemInventoryQBEntry.IncomeAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                itemInventoryQBEntry.IncomeAccountRef = new IncomeAccountRef(dr["IncomeAccountFullName"].ToString());
                                if (itemInventoryQBEntry.IncomeAccountRef.FullName == null)
                                {
                                    itemInventoryQBEntry.IncomeAccountRef.FullName = null;
                                }
                            }
                        }
                    }
                    // PurchaseDesc has a 4095-character limit. Ignore keeps the first 4095
                    // characters.
                    if (dt.Columns.Contains("PurchaseDesc"))
                    {
                        if (dr["PurchaseDesc"].ToString() != string.Empty)
                        {
                            if (dr["PurchaseDesc"].ToString().Length > 4095)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This PurchaseDesc (" + dr["PurchaseDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        itemInventoryQBEntry.PurchaseDesc = dr["PurchaseDesc"].ToString().Substring(0, 4095);
                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemInventoryQBEntry.PurchaseDesc = dr["PurchaseDesc"].ToString();
                                    }

                                }
                                else
                                {
                                    itemInventoryQBEntry.PurchaseDesc = dr["PurchaseDesc"].ToString();
                                }
                            }
                            else
                                itemInventoryQBEntry.PurchaseDesc = dr["PurchaseDesc"].ToString();
                        }
                    }
                    // PurchaseCost follows the same parse, prompt and gross-to-net steps as
                    // SalesPrice, using the same tax rate and the same IsTaxIncluded value.
                    if (dt.Columns.Contains("PurchaseCost"))
                    {
                        if (dr["PurchaseCost"].ToString() != string.Empty)
                        {
                            decimal tryparsevalue;
                            tryparsevalue = new decimal();
                            if (!decimal.TryParse(dr["PurchaseCost"].ToString(), out tryparsevalue))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This PurchaseCost ( " + dr["PurchaseCost"].ToString() + " ) is not valid for quickbooks ."
                                        + "If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        string indian = dr["PurchaseCost"].ToString();
                                        itemInventoryQBEntry.PurchaseCost = indian;
                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string invalidpcost = dr["PurchaseCost"].ToString();
                                        itemInventoryQBEntry.PurchaseCost = invalidpcost;
                                    }


                                }
                                else
                                {
                                    string invalidpcost = dr["PurchaseCost"].ToString();
                                    itemInventoryQBEntry.PurchaseCost = invalidpcost;
                                }
                            }
                            else
                            {
                                if (defaultSettings.GrossToNet == "1")
                                {

                                    if (tax != string.Empty && itemInventoryQBEntry.IsTaxIncluded != null && itemInventoryQBEntry.IsTaxIncluded != string.Empty)
                                    {
                                        if (itemInventoryQBEntry.IsTaxIncluded == "true" || itemInventoryQBEntry.IsTaxIncluded == "1")
                                        {
                                            decimal PCost = Convert.ToDecimal(dr["PurchaseCost"].ToString());
                                            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                                            {
                                                decimal taxRate = Convert.ToDecimal(tax, CultureInfo.InvariantCulture);
                                                // A cost of 55 with a rate of "10" gives 55 / 1.1 =
                                                // 50. That value is then rounded to five places.
                                                tryparsevalue = PCost / (1 + (taxRate / 100));
                                            }

                                            itemInventoryQBEntry.PurchaseCost = Convert.ToString(Math.Round(tryparsevalue, 5));
                                        }

                                    }
                                    // When no conversion happened, the raw cell text is stored,
                                    // because the numeric format leaves a string argument
                                    // unchanged.
                                    if (itemInventoryQBEntry.PurchaseCost == null)
                                    {
                                        string pcost = string.Format("{0:#0.00000}", dr["PurchaseCost"].ToString());
                                        itemInventoryQBEntry.PurchaseCost = pcost;
                                    }
                                }

                                else
                                {
                                    // Without GrossToNet, 7.25 is stored as "7.25000".
                                    decimal PCost = tryparsevalue;
                                    string pcost = string.Format("{0:#0.00000}", PCost);

                                    itemInventoryQBEntry.PurchaseCost = pcost;
                                }
                            }
                        }
                    }
                    // PurchaseTaxCodeFullName has a 3-character limit. Unlike the sales tax code,
                    // it is checked in both modes.
                    if (dt.Columns.Contains("PurchaseTaxCodeFullName"))
                    {
                        if (dr["PurchaseTaxCodeFullName"].ToString() != string.Empty)
                        {
                            if (dr["PurchaseTaxCodeFullName"].ToString().Length > 3)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This PurchaseTaxCode FullName (" + dr["PurchaseTaxCodeFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;

                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        itemInventoryQBEntry.PurchaseTaxCodeRef = new PurchaseTaxCodeRef(dr["PurchaseTaxCodeFullName"].ToString());
                                        if (itemInventoryQBEntry.PurchaseTaxCodeRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.PurchaseTaxCodeRef.FullName = null;
                                        }
                                        else
                                            itemInventoryQBEntry.PurchaseTaxCodeRef = new PurchaseTaxCodeRef(dr["PurchaseTaxCodeFullName"].ToString().Substring(0, 3));

                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemInventoryQBEntry.PurchaseTaxCodeRef = new PurchaseTaxCodeRef(dr["PurchaseTaxCodeFullName"].ToString());
                                        if (itemInventoryQBEntry.PurchaseTaxCodeRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.PurchaseTaxCodeRef.FullName = null;
                                        }
                                    }


                                }
                                else
                                {
                                    itemInventoryQBEntry.PurchaseTaxCodeRef = new PurchaseTaxCodeRef(dr["PurchaseTaxCodeFullName"].ToString());
                                    if (itemInventoryQBEntry.PurchaseTaxCodeRef.FullName == null)
                                    {
                                        itemInventoryQBEntry.PurchaseTaxCodeRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                itemInventoryQBEntry.PurchaseTaxCodeRef = new PurchaseTaxCodeRef(dr["PurchaseTaxCodeFullName"].ToString());
                                if (itemInventoryQBEntry.PurchaseTaxCodeRef.FullName == null)
                                {
                                    itemInventoryQBEntry.PurchaseTaxCodeRef.FullName = null;
                                }
                            }
                        }
                    }
                    // COGSAccountFullName has a 159-character limit. The second pass also uses
                    // this value for any parent items it creates.
                    if (dt.Columns.Contains("COGSAccountFullName"))
                    {
                        if (dr["COGSAccountFullName"].ToString() != string.Empty)
                        {
                            if (dr["COGSAccountFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This COGSAccount FullName (" + dr["COGSAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        itemInventoryQBEntry.COGSAccountRef = new COGSAccountRef(dr["COGSAccountFullName"].ToString());
                                        if (itemInventoryQBEntry.COGSAccountRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.COGSAccountRef.FullName = null;
                                        }
                                        else
                                            itemInventoryQBEntry.COGSAccountRef = new COGSAccountRef(dr["COGSAccountFullName"].ToString().Substring(0, 159));

                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemInventoryQBEntry.COGSAccountRef = new COGSAccountRef(dr["COGSAccountFullName"].ToString());
                                        if (itemInventoryQBEntry.COGSAccountRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.COGSAccountRef.FullName = null;
                                        }
                                    }

                                }
                                else
                                {
                                    itemInventoryQBEntry.COGSAccountRef = new COGSAccountRef(dr["COGSAccountFullName"].ToString());
                                    if (itemInventoryQBEntry.COGSAccountRef.FullName == null)
                                    {
                                        itemInventoryQBEntry.COGSAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                itemInventoryQBEntry.COGSAccountRef = new COGSAccountRef(dr["COGSAccountFullName"].ToString());
                                if (itemInventoryQBEntry.COGSAccountRef.FullName == null)
                                {
                                    itemInventoryQBEntry.COGSAccountRef.FullName = null;
                                }
                            }
                        }
                    }
                    // PrefVendorFullName has a 41-character limit. Ignore rebuilds the reference
                    // from the first 41 characters.
                    if (dt.Columns.Contains("PrefVendorFullName"))
                    {
                        if (dr["PrefVendorFullName"].ToString() != string.Empty)
                        {
                            if (dr["PrefVendorFullName"].ToString().Length > 41)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This PrefVendor FullName (" + dr["PrefVendorFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        itemInventoryQBEntry.PrefVendorRef = new PrefVendorRef(dr["PrefVendorFullName"].ToString());
                                        if (itemInventoryQBEntry.PrefVendorRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.PrefVendorRef.FullName = null;
                                        }
                                        else
                                            itemInventoryQBEntry.PrefVendorRef = new PrefVendorRef(dr["PrefVendorFullName"].ToString().Substring(0, 41));

                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemInventoryQBEntry.PrefVendorRef = new PrefVendorRef(dr["PrefVendorFullName"].ToString());
                                        if (itemInventoryQBEntry.PrefVendorRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.PrefVendorRef.FullName = null;
                                        }
                                    }

                                }
                                else
                                {
                                    itemInventoryQBEntry.PrefVendorRef = new PrefVendorRef(dr["PrefVendorFullName"].ToString());
                                    if (itemInventoryQBEntry.PrefVendorRef.FullName == null)
                                    {
                                        itemInventoryQBEntry.PrefVendorRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                itemInventoryQBEntry.PrefVendorRef = new PrefVendorRef(dr["PrefVendorFullName"].ToString());
                                if (itemInventoryQBEntry.PrefVendorRef.FullName == null)
                                {
                                    itemInventoryQBEntry.PrefVendorRef.FullName = null;
                                }
                            }
                        }
                    }
                    // AssetAccountFullName has a 159-character limit. The second pass also uses
                    // this value for any parent items it creates.
                    if (dt.Columns.Contains("AssetAccountFullName"))
                    {
                        if (dr["AssetAccountFullName"].ToString() != string.Empty)
                        {
                            if (dr["AssetAccountFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This AssetAccountRef FullName (" + dr["AssetAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        itemInventoryQBEntry.AssetAccountRef = new AssetAccountRef(dr["AssetAccountFullName"].ToString());
                                        if (itemInventoryQBEntry.AssetAccountRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.AssetAccountRef.FullName = null;
                                        }
                                        else
                                            itemInventoryQBEntry.AssetAccountRef = new AssetAccountRef(dr["AssetAccountFullName"].ToString().Substring(0, 159));

                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemInventoryQBEntry.AssetAccountRef = new AssetAccountRef(dr["AssetAccountFullName"].ToString());
                                        if (itemInventoryQBEntry.AssetAccountRef.FullName == null)
                                        {
                                            itemInventoryQBEntry.AssetAccountRef.FullName = null;
                                        }
                                    }

                                }
                                else
                                {
                                    itemInventoryQBEntry.AssetAccountRef = new AssetAccountRef(dr["AssetAccountFullName"].ToString());
                                    if (itemInventoryQBEntry.AssetAccountRef.FullName == null)
                                    {
                                        itemInventoryQBEntry.AssetAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                itemInventoryQBEntry.AssetAccountRef = new AssetAccountRef(dr["AssetAccountFullName"].ToString());
                                if (itemInventoryQBEntry.AssetAccountRef.FullName == null)
                                {
                                    itemInventoryQBEntry.AssetAccountRef.FullName = null;
                                }
                            }
                        }
                    }
                    // ReorderPoint is copied as text with no numeric check.
                    if (dt.Columns.Contains("ReorderPoint"))
                    {
                        if (dr["ReorderPoint"].ToString() != string.Empty)
                        {
                            string reorderpoint = dr["ReorderPoint"].ToString();
                            itemInventoryQBEntry.ReorderPoint = reorderpoint;
                        }
                    }
                    // QuantityOnHand is copied as text with no numeric check.
                    if (dt.Columns.Contains("QuantityOnHand"))
                    {
                        if (dr["QuantityOnHand"].ToString() != string.Empty)
                        {
                            string quntityonhand = dr["QuantityOnHand"].ToString();
                            itemInventoryQBEntry.QuantityOnHand = quntityonhand;
                        }
                    }
                    // TotalValue follows the same parse and gross-to-net steps as the price
                    // fields, but it is formatted with a fixed six-digit integer part when not
                    // converted.
                    if (dt.Columns.Contains("TotalValue"))
                    {
                        if (dr["TotalValue"].ToString() != string.Empty)
                        {
                            decimal tryparsevalue;
                            tryparsevalue = new decimal();
                            if (!decimal.TryParse(dr["TotalValue"].ToString(), out tryparsevalue))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult diagres = CommonUtilities.ShowMessage("This TotalValue ( " + dr["TotalValue"].ToString() + " ) is not valid for quickbooks ."
                                        + "If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(diagres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(diagres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(diagres) == "Ignore")
                                    {
                                        string ignval = dr["TotalValue"].ToString();
                                        itemInventoryQBEntry.TotalValue = ignval;
                                    }
                                    else if (Convert.ToString(diagres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string invalidtvalue = dr["TotalValue"].ToString();
                                        itemInventoryQBEntry.TotalValue = invalidtvalue;
                                    }


                                }
                                else
                                {
                                    string totalvalue = dr["TotalValue"].ToString();
                                    itemInventoryQBEntry.TotalValue = totalvalue;

                                }
                            }
                            else
                            {
                                if (defaultSettings.GrossToNet == "1")
                                {
                                    if (tax != string.Empty && itemInventoryQBEntry.IsTaxIncluded != null && itemInventoryQBEntry.IsTaxIncluded != string.Empty)
                                    {
                                        if (itemInventoryQBEntry.IsTaxIncluded == "true" || itemInventoryQBEntry.IsTaxIncluded == "1")
                                        {
                                            decimal total = Convert.ToDecimal(dr["TotalValue"].ToString());
                                            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                                            {
                                                decimal taxRate = Convert.ToDecimal(tax, CultureInfo.InvariantCulture);
                                                // A total of 220 with a rate of "10" gives 200
                                                // before rounding.
                                                tryparsevalue = total / (1 + (taxRate / 100));
                                            }

                                            itemInventoryQBEntry.TotalValue = Convert.ToString(Math.Round(tryparsevalue, 5));
                                        }
                                    }
                                    if (itemInventoryQBEntry.TotalValue == null)
                                    {
                                        // The "000000.00" pattern pads and rounds, so 123.4
                                        // becomes "000123.40" and 1234567.891 becomes "1234567.89"
                                        // in the current culture.
                                        itemInventoryQBEntry.TotalValue = string.Format("{0:000000.00}", Convert.ToDouble(dr["TotalValue"].ToString()));
                                    }
                                }
                                else
                                {
                                    itemInventoryQBEntry.TotalValue = string.Format("{0:000000.00}", Convert.ToDouble(dr["TotalValue"].ToString()));

                                }
                            }
                        }
                    }
                    // InventoryDate is normalised to yyyy-MM-dd when it can be parsed. Otherwise
                    // the user is prompted, and the raw text is kept under Ignore or Abort.
                    if (dt.Columns.Contains("InventoryDate"))
                    {
                        if (dr["InventoryDate"].ToString() != string.Empty)
                        {
                            strInvDate = dr["InventoryDate"].ToString();
                            // The value is tried first with the current culture's date rules. Only
                            // when that fails is the fixed day/month/year pattern tried.
                            if (!DateTime.TryParse(strInvDate, out dtInvDate))
                            {


                                dtInvDate = new DateTime();
                                bool IsDateTime = false;
                                try
                                {
                                    // The fallback accepts exactly two-digit day, two-digit month
                                    // and four-digit year separated by slashes. The exception from
                                    // a mismatch is caught and only clears IsDateTime.
                                    dtInvDate = DateTime.ParseExact(strInvDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    IsDateTime = true;
                                }
                                catch { IsDateTime = false; }
                                if (!IsDateTime)
                                {

                                    if (!isIgnoreAll)
                                    {

                                        DialogResult diagres = CommonUtilities.ShowMessage("This InventoryDate (" + strInvDate + ") is not valid for this mapping."
                                            + "If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(diagres) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(diagres) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(diagres) == "Ignore")
                                        {
                                            itemInventoryQBEntry.InventoryDate = strInvDate;
                                        }
                                        else if (Convert.ToString(diagres) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            itemInventoryQBEntry.InventoryDate = strInvDate;
                                        }
                                    }
                                    else
                                    {
                                        itemInventoryQBEntry.InventoryDate = strInvDate;
                                    }
                                }
                                else
                                {
                                    // A date from the day/month/year fallback is stored in ISO
                                    // yyyy-MM-dd form.
                                    itemInventoryQBEntry.InventoryDate = dtInvDate.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                // The date parsed in the current culture is parsed again and
                                // stored in the same yyyy-MM-dd form.
                                dtInvDate = Convert.ToDateTime(strInvDate);
                                itemInventoryQBEntry.InventoryDate = DateTime.Parse(strInvDate).ToString("yyyy-MM-dd");
                            }
                        }
                    }
                    {
                        // The entry is added only when no `continue` skipped the row. Rows with a
                        // parent name are recorded so the second pass can create that parent
                        // chain.
                        itemInventoryColln.Add(itemInventoryQBEntry);
                        if (itemInventoryQBEntry.ParentRef != null && itemInventoryQBEntry.ParentRef.FullName != null)
                            acceptedParentNames[dr] = itemInventoryQBEntry.ParentRef.FullName;
                    }
                }
                else
                {
                    return null;
                }
            }

            // Second pass: for each row whose entry kept a parent name, each level of that name is
            // queried and added if missing. The row counter and progress start again from the
            // beginning.
            int row_Par = 1;
            foreach (DataRow dr in dt.Rows)
            {

                // Cancelling during this pass also returns null. The collection built in the first
                // pass is lost, but any parent items already added stay added.
                if (!backgroundWorkerProcessLoader.CancellationPending)
                {
                    Thread.Sleep(100);
                    try
                    {
                        backgroundWorkerProcessLoader.ReportProgress(row_Par * 100 / dt.Rows.Count);
                    }
                    catch (Exception ex)
                    {
                    }
                    row_Par++;
                    // Rows that were skipped in the first pass, or that had no parent name, are
                    // not in the dictionary and are passed over here.
                    if (dt.Columns.Contains("ParentFullName"))
                    {
                        if (acceptedParentNames.ContainsKey(dr))
                        {
                            String strName = acceptedParentNames[dr];

                            // A name with colons is split into its levels, so "Tools:Hand:Saws"
                            // gives three parts. A name without a colon uses the preallocated
                            // 15-slot array with only slot 0 filled, and the null slots are
                            // skipped in the loop below.
                            String[] split = new string[15];
                            if (strName.Contains(":"))
                                split = strName.Split(new Char[] { ':' });
                            else
                                split[0] = acceptedParentNames[dr];
                            // Checks defaultSettings again, since the add requests below read its
                            // tax code and default accounts.
                            if (defaultSettings == null)
                            {
                                CommonUtilities.WriteErrorLog(MessageCodes.GetValue("Weltevia Axis MSG098"));
                                MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG098"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return null;
                            }
                            string tax = string.Empty;
                            string taxCodeFullName = string.Empty, strIncomeAccountFullName = string.Empty, strAssetAccountFullName = string.Empty, strCOGSAccountFullName = string.Empty;
                            // The row's own account names are picked up here. They take priority
                            // over the defaults when a missing parent item is added.
                            if (dt.Columns.Contains("IncomeAccountFullName"))
                            {
                                if (dr["IncomeAccountFullName"].ToString() != string.Empty)
                                {
                                    strIncomeAccountFullName = dr["IncomeAccountFullName"].ToString();
                                }
                            }
                            if (dt.Columns.Contains("AssetAccountFullName"))
                            {
                                if (dr["AssetAccountFullName"].ToString() != string.Empty)
                                {
                                    strAssetAccountFullName = dr["AssetAccountFullName"].ToString();
                                }
                            }
                            if (dt.Columns.Contains("COGSAccountFullName"))
                            {
                                if (dr["COGSAccountFullName"].ToString() != string.Empty)
                                {
                                    strCOGSAccountFullName = dr["COGSAccountFullName"].ToString();
                                }
                            }
                            // Repeats the first pass's tax-code lookup for this row under the same
                            // mode and GrossToNet conditions.
                            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                            {
                                if (defaultSettings.GrossToNet == "1")
                                {
                                    if (dt.Columns.Contains("SalesTaxCodeFullName"))
                                    {
                                        if (dr["SalesTaxCodeFullName"].ToString() != string.Empty)
                                        {

                                            string invSalesTaxFullName = dr["SalesTaxCodeFullName"].ToString();
                                            taxCodeFullName = QBCommonUtilities.GetItemSaleTaxFullName(QBFileName, invSalesTaxFullName);
                                            tax = QBCommonUtilities.GetTaxRateFromSalesTaxCode(QBFileName, taxCodeFullName);
                                        }
                                    } 
                                }
                            }
                            // Levels are walked from the top down, so each parent exists before
                            // its child is queried or added. For "A:B:C", A is handled first, then
                            // A:B:, then A:B:C:.
                            for (int i = 0; i < split.Length; i++)
                            {

                                int j = 0;
                                int k = 0;
                                // Skips the unused null slots of the fixed-size array, as well as
                                // empty parts such as the one produced by a leading colon.
                                if (split[i] != null && split[i] != string.Empty)
                                {


                                    // Builds a fresh ItemQueryRq document for this level,
                                    // containing a single FullName filter.
                                    XmlDocument doc = new XmlDocument();
                                    XmlDeclaration decl = doc.CreateXmlDeclaration("1.0", null, null);
                                    doc.AppendChild(decl);
                                    // The qbxml processing instruction carries the version string
                                    // taken from the shared utilities instance.
                                    XmlNode docNode = doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"");
                                    doc.AppendChild(docNode);

                                    XmlElement qbXML = doc.CreateElement("QBXML");
                                    doc.AppendChild(qbXML);
                                    XmlElement qbXMLMsgsRq = doc.CreateElement("QBXMLMsgsRq");
                                    qbXML.AppendChild(qbXMLMsgsRq);
                                    // stopOnError tells the processor to stop handling the message
                                    // set at the first failed request.
                                    qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
                                    XmlElement ItemQueryRq = doc.CreateElement("ItemQueryRq");
                                    qbXMLMsgsRq.AppendChild(ItemQueryRq);
                                    ItemQueryRq.SetAttribute("requestID", "1");


                                    // Below the top level, the query name is the trimmed levels 0
                                    // to i joined with colons, each followed by a colon. For
                                    // "A:B:C" at i = 1 that is "A:B:".
                                    if (i > 0)
                                    {
                                        if (split[i] != null && split[i] != string.Empty)
                                        {
                                            XmlElement FullName1 = doc.CreateElement("FullName");
                                            for (j = 0; j <= i; j++)
                                            {
                                                if (split[j].Trim() != string.Empty)
                                                {
                                                    FullName1.InnerText = FullName1.InnerText + split[j].Trim() + ":";
                                                }
                                            }

                                            if (FullName1.InnerText != string.Empty)
                                                ItemQueryRq.AppendChild(FullName1);
                                        }
                                    }
                                    else
                                    {
                                        // At the top level, the first part is used as it is,
                                        // without trimming.
                                        XmlElement FullName1 = doc.CreateElement("FullName");
                                        FullName1.InnerText = split[i];
                                        ItemQueryRq.AppendChild(FullName1);
                                    }

                                    String inputXML = doc.OuterXml;
                                    string resultXML = string.Empty;

                                    try
                                    {
                                        // In desktop mode, the current session is ended and a new
                                        // one is begun on QBFileName before each query. The new
                                        // ticket is stored for the add request that may follow.
                                        if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                        {
                                            CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                            resultXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXML);
                                        }
                                        else
                                        {
                                            // In the other mode, the ticket already held in
                                            // ticketvalue is used, with no session change.
                                            resultXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXML);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed query is only logged. resultXML stays empty, so
                                        // the finally block does nothing for this level.
                                        CommonUtilities.WriteErrorLog(ex.Message);
                                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                                    }
                                    finally
                                    {
                                        // The response is read in the finally block, so it is
                                        // handled both after a successful call and after a logged
                                        // failure that left resultXML empty.
                                        if (resultXML != string.Empty)
                                        {
                                            XmlDocument xlmDoc = new XmlDocument();
                                            xlmDoc.LoadXml(resultXML);
                                            string statusSeverity = string.Empty;


                                            string statusMsg = string.Empty;
                                            // Takes statusSeverity from each ItemQueryRs node, and
                                            // the last one read wins. Only one query is sent per
                                            // document here.
                                            foreach (XmlNode oNodeINV in xlmDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                                            {

                                                statusSeverity = oNodeINV.Attributes["statusSeverity"].Value.ToString();
                                            }
                                            xlmDoc.RemoveAll();
                                            // An Error or Warn status on the query is what
                                            // triggers an ItemInventoryAdd for this level.
                                            if (statusSeverity == "Error" || statusSeverity == "Warn" || statusSeverity == "Warning")
                                            {
                                                XmlDocument doc1 = new XmlDocument();
                                                XmlDeclaration decl1 = doc1.CreateXmlDeclaration("1.0", null, null);
                                                doc1.AppendChild(decl1);
                                                XmlNode docNode1 = doc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"");
                                                doc1.AppendChild(docNode1);

                                                XmlElement qbXML1 = doc1.CreateElement("QBXML");
                                                doc1.AppendChild(qbXML1);
                                                XmlElement qbXMLMsgsRq1 = doc1.CreateElement("QBXMLMsgsRq");
                                                qbXML1.AppendChild(qbXMLMsgsRq1);
                                                qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");
                                                XmlElement itemInventoryAddRq = doc1.CreateElement("ItemInventoryAddRq");
                                                qbXMLMsgsRq1.AppendChild(itemInventoryAddRq);
                                                itemInventoryAddRq.SetAttribute("requestID", "1");
                                                XmlElement itemInventoryAdd = doc1.CreateElement("ItemInventoryAdd");
                                                itemInventoryAddRq.AppendChild(itemInventoryAdd);


                                                // The new item's Name is just this level's part. Its
                                                // place in the hierarchy comes from the ParentRef
                                                // added below.
                                                XmlElement name = doc1.CreateElement("Name");
                                                name.InnerText = split[i];
                                                itemInventoryAdd.AppendChild(name);
                                                // The parent path is built from levels 0 to i - 1,
                                                // each trimmed and followed by a colon. For "A:B:C"
                                                // at i = 2 that is "A:B:". The top level gets no
                                                // ParentRef.
                                                if (i > 0)
                                                {
                                                    if (split[i] != null && split[i] != string.Empty)
                                                    {
                                                        XmlElement FullName1 = doc1.CreateElement("FullName");
                                                        for (k = 0; k <= i - 1; k++)
                                                        {
                                                            if (split[k].Trim() != string.Empty)
                                                            {
                                                                FullName1.InnerText = FullName1.InnerText + split[k].Trim() + ":";
                                                            }
                                                        }
                                                        if (FullName1.InnerText != string.Empty)
                                                        {
                                                            XmlElement PRef = doc1.CreateElement("ParentRef");
                                                            itemInventoryAdd.AppendChild(PRef);
                                                            PRef.AppendChild(FullName1);
                                                        }
                                                    }
                                                }
                                                // The default tax code is added only when it is
                                                // non-empty and shorter than 4 characters. Longer
                                                // codes are left out of the request.
                                                if (defaultSettings.TaxCode != string.Empty)
                                                    if (defaultSettings.TaxCode.Length < 4)
                                                    {
                                                        XmlElement SalesTaxRef = doc1.CreateElement("SalesTaxCodeRef");
                                                        itemInventoryAdd.AppendChild(SalesTaxRef);
                                                        XmlElement sTax = doc1.CreateElement("FullName");
                                                        sTax.InnerText = defaultSettings.TaxCode;
                                                        SalesTaxRef.AppendChild(sTax);
                                                    }
                                                // IncomeAccountRef uses the row's account when one
                                                // was given and otherwise the default. The element
                                                // is omitted when both are empty.
                                                if (defaultSettings.IncomeAccount != string.Empty || strIncomeAccountFullName != string.Empty)
                                                {
                                                    XmlElement IAcRef = doc1.CreateElement("IncomeAccountRef");
                                                    itemInventoryAdd.AppendChild(IAcRef);
                                                    XmlElement IAccount = doc1.CreateElement("FullName");
                                                    if (strIncomeAccountFullName != string.Empty)
                                                        IAccount.InnerText = strIncomeAccountFullName;
                                                    else
                                                        IAccount.InnerText = defaultSettings.IncomeAccount;
                                                    IAcRef.AppendChild(IAccount);
                                                }
                                                // COGSAccountRef follows the same rule: the row's
                                                // value first, then the default, and no element when
                                                // both are empty.
                                                if (defaultSettings.COGSAccount != string.Empty || strCOGSAccountFullName != string.Empty)
                                                {
                                                    XmlElement AcRef = doc1.CreateElement("COGSAccountRef");
                                                    itemInventoryAdd.AppendChild(AcRef);
                                                    XmlElement Account = doc1.CreateElement("FullName");
                                                    if (strCOGSAccountFullName != string.Empty)
                                                        Account.InnerText = strCOGSAccountFullName;
                                                    else
                                                        Account.InnerText = defaultSettings.COGSAccount;
                                                    AcRef.AppendChild(Account);
                                                }
                                                // AssetAccountRef follows the same rule: the row's
                                                // value first, then the default, and no element when
                                                // both are empty.
                                                if (defaultSettings.AssetAccount != string.Empty || strAssetAccountFullName != string.Empty)
                                                {
                                                    XmlElement AAcRef = doc1.CreateElement("AssetAccountRef");
                                                    itemInventoryAdd.AppendChild(AAcRef);
                                                    XmlElement AAccount = doc1.CreateElement("FullName");
                                                    if (strAssetAccountFullName != string.Empty)
                                                        AAccount.InnerText = strAssetAccountFullName;
                                                    else
                                                        AAccount.InnerText = defaultSettings.AssetAccount;
                                                    AAcRef.AppendChild(AAccount);
                                                }
                                                String inputXML1 = doc1.OuterXml;
                                                string resultXML1 = string.Empty;

                                                try
                                                {
                                                    // In desktop mode, the add is sent on the session
                                                    // ticket just opened for the query.
                                                    if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                                    {
                                                        resultXML1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXML1);
                                                    }
                                                    else
                                                    {
                                                        resultXML1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXML1);
                                                    }
                                                    XmlDocument xlmDoc1 = new XmlDocument();
                                                    xlmDoc1.LoadXml(resultXML1);
                                                    string statusSeverity1 = string.Empty;

                                                    string statusMessage1 = string.Empty;
                                                    // Reads statusSeverity and statusMessage from the
                                                    // ItemInventoryAddRs node. The message is what is
                                                    // shown and logged on failure.
                                                    foreach (XmlNode oNodeINV1 in xlmDoc1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemInventoryAddRs"))
                                                    {
                                                        statusSeverity1 = oNodeINV1.Attributes["statusSeverity"].Value.ToString();
                                                        statusMessage1 = oNodeINV1.Attributes["statusMessage"].Value.ToString();
                                                    }
                                                    xlmDoc1.RemoveAll();
                                                    // A failed add opens a modal ErrorSummary with the
                                                    // message, which blocks until the user closes it,
                                                    // and then logs the message. The loop then goes on
                                                    // to the next level.
                                                    if (statusSeverity1 == "Error" || statusSeverity1 == "Warn" || statusSeverity1 == "Warning")
                                                    {
                                                        ErrorSummary dlgErrorSummary = new ErrorSummary(statusMessage1);
                                                        dlgErrorSummary.ShowDialog();
                                                        CommonUtilities.WriteErrorLog(statusMessage1);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Any exception from sending or parsing the add is
                                                    // logged, and processing moves on to the next level.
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
                }
                else
                {
                    return null;
                }
            }

            // Reached only when both passes finished without cancellation or a No choice. Returns
            // the entries from the first pass, while any missing parent items have already been
            // added.
            return itemInventoryColln;
        }


            #endregion
        }
}
