/*
 * Turns the rows of an imported DataTable into service-item entries for QuickBooks, then makes
 * sure each parent item named in those rows exists in the company file. ImportItemServiceData
 * walks the rows twice. The first pass checks each mapped column against a length or format rule,
 * asks the user what to do with each bad value, and builds one ItemServiceQBEntry per accepted
 * row. The second pass splits each accepted parent path on colons and, level by level, queries
 * QuickBooks and sends an add request for any level the query reports as missing. Progress and
 * cancellation come from the importer form's background worker, and one shared instance holds the
 * prompt state.
 */
namespace DataProcessingBlocks
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using System.Xml;
    using Streams;
    using System.Globalization;

    /// <summary>
    /// Class to import service item data.
    /// </summary>
    public class ImportItemServiceClass
    {
        /// <summary>
        /// Holds the one shared instance that GetInstance hands out. It stays null until the first
        /// call.
        /// </summary>
        static ImportItemServiceClass m_ImportItemServiceClass;
        /// <summary>
        /// Set to true when the user picks Abort in any field prompt. After that, every later
        /// over-length or invalid value in the same import is kept unchanged, without a prompt and
        /// without truncation. ImportItemServiceData resets it to false at its start, so an Abort
        /// never carries into the next import.
        /// </summary>
        public bool isIgnoreAll = false;
        /// <summary>
        /// Reset to false together with isIgnoreAll at the start of each import.
        /// </summary>
        public bool isQuit = false;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public ImportItemServiceClass()
        {
        }

        /// <summary>
        /// Get Instance of Import ItemService Class Object
        /// </summary>
        /// <returns></returns>
        public static ImportItemServiceClass GetInstance()
        {
            // Creates the instance on the first call only. Every later call returns the same
            // object, so its isIgnoreAll and isQuit flags are shared by all callers that go
            // through this method rather than through the public constructor.
            if (m_ImportItemServiceClass == null)
            {
                m_ImportItemServiceClass = new ImportItemServiceClass();
            }
            return m_ImportItemServiceClass;
        }

        /// <summary>
        ///This function creates service item data and imports it to Quickbooks.
        /// </summary>
        /// <param name="QBFileName">QBFileName is name of Company File</param>
        /// <param name="dt">dt is object of datatset which holds imported data</param>
        /// <param name="logDirectory">logDirectory value will be set if any error occurred during import </param>
        /// <param name="defaultSettings">defaultSettings holds the default account settings</param>
        public ItemServiceQBEntryCollection ImportItemServiceData(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            // Collects one entry per row that survives the first pass. This collection is the
            // method's result whenever the run is not abandoned with null.
            ItemServiceQBEntryCollection coll = new ItemServiceQBEntryCollection();
            // Maps each accepted row to the parent path it ended up with, after any truncation.
            // Only rows that were added to coll with a non-null ParentRef name get an entry. The
            // second pass uses this map, not the raw column, to decide which rows need parent
            // items created. Because the key is the DataRow, two rows with the same path are both
            // processed.
            System.Collections.Generic.Dictionary<DataRow, string> acceptedParentNames = new System.Collections.Generic.Dictionary<DataRow, string>();
            // Both flags are reset here so that an Abort choice from an earlier import on the
            // shared instance does not silence this import's prompts.
            isIgnoreAll = false;
            isQuit = false;

            // count is 1-based and advances once per row before any validation. It drives both the
            // progress percentage and the "n of m records" text, so rows later skipped as empty or
            // cancelled still move the counter.
            int count = 1;
            // Used only for the progress reports of the second pass.
            int parentCount = 1;

            // Reaches the background worker of the open form registered under the name
            // TransactionImporter, to report progress and to read cancellation requests. That form
            // must be open: the OpenForms indexer returns null for a name it does not find, and
            // the member access would then throw before any row is read.
            BackgroundWorker m_ProcessLoader = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            // First pass. Each row ends in one of three ways. It is skipped if all its columns are
            // DBNull or the user picks Cancel in one of its prompts. It ends the whole import with
            // null if the user picks No, the default settings are missing, or cancellation is
            // requested. Otherwise it becomes one entry in coll.
            foreach (DataRow dr in dt.Rows)
            {
                //create new ItemServiceEntry Item 

                if (m_ProcessLoader.CancellationPending == false)
                {
                    // Pauses 100 ms per row, so a 40-row table spends at least four seconds
                    // sleeping in this pass alone.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Reports an integer percentage of rows reached. Row 3 of 8 reports 3 *
                        // 100 / 8 = 37, and the last row reports 100. An empty table never enters
                        // the loop, so the division by zero rows cannot happen here. Any exception
                        // from reporting is swallowed so that a progress failure does not stop the
                        // import.
                        m_ProcessLoader.ReportProgress(count * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    {
                    }
                    // Publishes the position as text on the shared utilities object, for example
                    // "3 of 8 records" for the third row of eight.
                    CommonUtilities.GetInstance().ValidateRowCount = count + " of " + dt.Rows.Count + " records";
                    count++;

                    try
                    {
                        // Detects a row in which every column is DBNull. isEmpty is forced back to
                        // false after each null column until the null count equals the column
                        // total. It therefore ends true only when the last column is null and all
                        // the others were null too. With three columns all null, the count runs 1,
                        // 2, 3 and the row is skipped. An empty string is not DBNull, so a row of
                        // empty strings is not treated as empty here.
                        int EmptyCols = 0;
                        bool isEmpty = false;
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            isEmpty = dr.IsNull(dt.Columns[i]);
                            if (isEmpty)
                            {
                                EmptyCols++;
                                // While some columns remain unchecked, a single null column is not
                                // enough to call the row empty.
                                if (EmptyCols != dt.Columns.Count)
                                {
                                    isEmpty = false;
                                    continue;
                                }
                            }
                        }
                        // An all-null row is dropped without an entry or a prompt. If the check
                        // itself throws, the exception is swallowed and the row is processed
                        // normally.
                        if (isEmpty && EmptyCols == dt.Columns.Count) continue;
                    }
                    catch
                    {
                    }

                    // A fresh entry is built for each row. Fields are filled only from columns
                    // that exist in the table and hold a non-empty value, so a missing column
                    // leaves the matching property at its default.
                    ItemServiceQBEntry itemServiceEntryAdd = new ItemServiceQBEntry();
                    // Name is limited to 31 characters. An over-length value prompts unless
                    // isIgnoreAll is set, and the result is matched by its enum name. Cancel drops
                    // this row, No abandons the whole import with null, Ignore keeps the first 31
                    // characters, and Abort keeps the full value and turns off all later prompts.
                    // A result other than these four leaves Name unset and the row continues.
                    if (dt.Columns.Contains("Name"))
                    {
                        if (dr["Name"].ToString() != string.Empty)
                        {
                            if (dr["Name"].ToString().Length > 31)
                            {
                                // The same four-way prompt pattern repeats for every checked field
                                // below. Only the limit, the target property and the truncation
                                // length change.
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This Name (" + dr["Name"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        // Skips to the next row. The entry built so far is
                                        // discarded and never reaches coll or the parent map.
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        // Returning here discards every entry collected so far,
                                        // not just this row, and the parent-creation pass never
                                        // runs.
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        // Example: a 40-character name keeps its first 31
                                        // characters, and the other 9 are dropped without further
                                        // notice.
                                        itemServiceEntryAdd.Name = dr["Name"].ToString().Substring(0, 31);
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        // From this point on, over-length or invalid values in all
                                        // remaining fields and rows are kept as they are, without
                                        // asking.
                                        isIgnoreAll = true;
                                        itemServiceEntryAdd.Name = dr["Name"].ToString();
                                    }
                                }
                                else
                                {
                                    // With isIgnoreAll already set, the full over-length name is
                                    // stored untouched.
                                    itemServiceEntryAdd.Name = dr["Name"].ToString();
                                }
                            }
                            else
                            {
                                itemServiceEntryAdd.Name = dr["Name"].ToString();
                            }
                        }
                    }

                    // Bar code values follow the same prompt rules with a 50-character limit. They
                    // are wrapped in a BarCode object rather than stored as plain text.
                    if (dt.Columns.Contains("BarCodeValue"))
                    {
                        if (dr["BarCodeValue"].ToString() != string.Empty)
                        {
                            if (dr["BarCodeValue"].ToString().Length > 50)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This BarCodeValue (" + dr["BarCodeValue"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                            "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        // Cancel here abandons only this row. Fields already read
                                        // for it, such as Name, go with it.
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        itemServiceEntryAdd.BarCode = new QuickBookEntities.BarCode(dr["BarCodeValue"].ToString());
                                        if (itemServiceEntryAdd.BarCode.BarCodeValue == null)
                                        {
                                            itemServiceEntryAdd = null;
                                        }
                                        else
                                        {
                                            // Under Ignore, the bar code is rebuilt from the first
                                            // 50 characters. A 60-character value loses its last
                                            // 10.
                                            itemServiceEntryAdd.BarCode = new QuickBookEntities.BarCode(dr["BarCodeValue"].ToString().Substring(0, 50));
                                        }
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        // Abort keeps the full-length bar code and switches
                                        // prompting off for the rest of the import.
                                        itemServiceEntryAdd.BarCode = new QuickBookEntities.BarCode(dr["BarCodeValue"].ToString());
                                        if (itemServiceEntryAdd.BarCode.BarCodeValue == null)
                                        {
                                            itemServiceEntryAdd = null;
                                        }
                                    }
                                }
                                else
                                {
                                    // With prompts already off, the over-length bar code is kept
                                    // whole.
                                    itemServiceEntryAdd.BarCode = new QuickBookEntities.BarCode(dr["BarCodeValue"].ToString());
                                }
                            }
                            else
                            {
                                itemServiceEntryAdd.BarCode = new QuickBookEntities.BarCode(dr["BarCodeValue"].ToString());
                            }
                        }
                    }

                    // IsActive accepts an integer, or the words true and false in any letter case.
                    // The marker "<None>" and empty text leave the field unset.
                    if (dt.Columns.Contains("IsActive"))
                    {
                        if (dr["IsActive"].ToString() != "<None>" && dr["IsActive"].ToString() != string.Empty)
                        {
                            int num = 0;
                            if (int.TryParse(dr["IsActive"].ToString(), out num))
                            {
                                // Any integer above zero maps to "true", and zero or a negative
                                // number maps to "false". For example, "2" gives "true", while "0"
                                // and "-1" give "false". The text has already parsed as an
                                // integer, so this second conversion sees the same valid text.
                                itemServiceEntryAdd.IsActive = (Convert.ToInt32(dr["IsActive"].ToString()) > 0 ? "true" : "false");
                            }
                            else
                            {
                                // Stays empty when the text is a recognised word. In that case the
                                // value has already been stored in lower case, so "TRUE" becomes
                                // "true". Any other text, such as "yes", is marked invalid and
                                // leads to the prompt.
                                string TempStringIsActive = string.Empty;
                                if (dr["IsActive"].ToString().ToLower() == "true")
                                {
                                    itemServiceEntryAdd.IsActive = dr["IsActive"].ToString().ToLower();
                                }
                                else if (dr["IsActive"].ToString().ToLower() == "false")
                                {
                                    itemServiceEntryAdd.IsActive = dr["IsActive"].ToString().ToLower();
                                }
                                else
                                {
                                    TempStringIsActive = "invalid";
                                }

                                // Only unrecognised text reaches the prompt. Integers and
                                // true/false words never do.
                                if (TempStringIsActive != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {

                                        DialogResult dialog = CommonUtilities.ShowMessage("This IsActive (" + dr["IsActive"].ToString() + ") is invalid for this mapping." +
                                                                                                "If you press cancel this record will not be added to QuickBooks." +
                                                                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(dialog) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(dialog) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(dialog) == "Ignore")
                                        {
                                            // Ignore stores the unrecognised text exactly as
                                            // typed, without lower-casing it.
                                            itemServiceEntryAdd.IsActive = dr["IsActive"].ToString();
                                        }
                                        else if (Convert.ToString(dialog) == "Abort")
                                        {
                                            // Abort also stores the raw text and stops all further
                                            // prompts for this import.
                                            isIgnoreAll = true;
                                            itemServiceEntryAdd.IsActive = dr["IsActive"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // With prompts off, unrecognised text such as "yes" goes
                                        // into IsActive unchanged.
                                        itemServiceEntryAdd.IsActive = dr["IsActive"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    // Class full name is limited to 159 characters, with the same prompt choices
                    // as Name. Ignore rebuilds the reference from the first 159 characters.
                    if (dt.Columns.Contains("ClassRefFullName"))
                    {
                        if (dr["ClassRefFullName"].ToString() != string.Empty)
                        {
                            if (dr["ClassRefFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This Class FullName (" + dr["ClassRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        itemServiceEntryAdd.ClassRef = new QuickBookEntities.ClassRef(dr["ClassRefFullName"].ToString());
                                        if (itemServiceEntryAdd.ClassRef.FullName == null)
                                        {
                                            itemServiceEntryAdd.ClassRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Example: a 170-character class path keeps characters
                                            // 0 to 158 and loses the last 11.
                                            itemServiceEntryAdd.ClassRef = new QuickBookEntities.ClassRef(dr["ClassRefFullName"].ToString().Substring(0, 159));
                                        }
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemServiceEntryAdd.ClassRef = new QuickBookEntities.ClassRef(dr["ClassRefFullName"].ToString());
                                        if (itemServiceEntryAdd.ClassRef.FullName == null)
                                        {
                                            itemServiceEntryAdd.ClassRef.FullName = null;
                                        }
                                    }

                                }
                                else
                                {
                                    // Prompts are off, so the reference is built from the full
                                    // over-length path.
                                    itemServiceEntryAdd.ClassRef = new QuickBookEntities.ClassRef(dr["ClassRefFullName"].ToString());
                                    if (itemServiceEntryAdd.ClassRef.FullName == null)
                                    {
                                        itemServiceEntryAdd.ClassRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                // A path within the limit is wrapped in a ClassRef as it stands.
                                itemServiceEntryAdd.ClassRef = new QuickBookEntities.ClassRef(dr["ClassRefFullName"].ToString());
                                if (itemServiceEntryAdd.ClassRef.FullName == null)
                                {
                                    itemServiceEntryAdd.ClassRef.FullName = null;
                                }
                            }
                        }
                    }
                    // Parent full name is held to 31 characters. Whatever ends up in ParentRef
                    // here is what the second pass turns into parent items, so truncating at this
                    // step also truncates the created hierarchy.
                    if (dt.Columns.Contains("ParentFullName"))
                    {
                        if (dr["ParentFullName"].ToString() != string.Empty)
                        {
                            if (dr["ParentFullName"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This Parent FullName (" + dr["ParentFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        itemServiceEntryAdd.ParentRef = new QuickBookEntities.ParentRef(dr["ParentFullName"].ToString());
                                        if (itemServiceEntryAdd.ParentRef.FullName == null)
                                        {
                                            itemServiceEntryAdd.ParentRef.FullName = null;
                                        }
                                        else
                                        {
                                            // A truncated path can end in the middle of a segment.
                                            // For a 35-character path, the last 4 characters are
                                            // lost, including any part of a colon-separated level
                                            // that falls past character 31.
                                            itemServiceEntryAdd.ParentRef = new QuickBookEntities.ParentRef(dr["ParentFullName"].ToString().Substring(0, 31));
                                        }
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        // Abort keeps the full parent path, so the second pass
                                        // will try to create every level of it.
                                        itemServiceEntryAdd.ParentRef = new QuickBookEntities.ParentRef(dr["ParentFullName"].ToString());
                                        if (itemServiceEntryAdd.ParentRef.FullName == null)
                                        {
                                            itemServiceEntryAdd.ParentRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    itemServiceEntryAdd.ParentRef = new QuickBookEntities.ParentRef(dr["ParentFullName"].ToString());
                                    if (itemServiceEntryAdd.ParentRef.FullName == null)
                                    {
                                        itemServiceEntryAdd.ParentRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                // A parent path within the limit is stored whole and later split
                                // on its colons.
                                itemServiceEntryAdd.ParentRef = new QuickBookEntities.ParentRef(dr["ParentFullName"].ToString());
                                if (itemServiceEntryAdd.ParentRef.FullName == null)
                                {
                                    itemServiceEntryAdd.ParentRef.FullName = null;
                                }
                            }
                        }
                    }
                    // The unit of measure set name has a 31-character limit and the same prompt
                    // choices.
                    if (dt.Columns.Contains("UnitOfMeasureSetFullName"))
                    {
                        if (dr["UnitOfMeasureSetFullName"].ToString() != string.Empty)
                        {
                            if (dr["UnitOfMeasureSetFullName"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This UnitOfMeasureSet Full Name (" + dr["UnitOfMeasureSetFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                    "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        itemServiceEntryAdd.UnitOfMeasureSetRef = new QuickBookEntities.UnitOfMeasureSetRef(dr["UnitOfMeasureSetFullName"].ToString());
                                        if (itemServiceEntryAdd.UnitOfMeasureSetRef.FullName == null)
                                        {
                                            itemServiceEntryAdd.UnitOfMeasureSetRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore keeps the first 31 characters of the set
                                            // name.
                                            itemServiceEntryAdd.UnitOfMeasureSetRef = new QuickBookEntities.UnitOfMeasureSetRef(dr["UnitOfMeasureSetFullName"].ToString().Substring(0, 31));
                                        }
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        itemServiceEntryAdd.UnitOfMeasureSetRef = new QuickBookEntities.UnitOfMeasureSetRef(dr["UnitOfMeasureSetFullName"].ToString());
                                        if (itemServiceEntryAdd.UnitOfMeasureSetRef.FullName == null)
                                        {
                                            itemServiceEntryAdd.UnitOfMeasureSetRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    itemServiceEntryAdd.UnitOfMeasureSetRef = new QuickBookEntities.UnitOfMeasureSetRef(dr["UnitOfMeasureSetFullName"].ToString());
                                    if (itemServiceEntryAdd.UnitOfMeasureSetRef.FullName == null)
                                    {
                                        itemServiceEntryAdd.UnitOfMeasureSetRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                // A set name of 31 characters or fewer is stored as given.
                                itemServiceEntryAdd.UnitOfMeasureSetRef = new QuickBookEntities.UnitOfMeasureSetRef(dr["UnitOfMeasureSetFullName"].ToString());
                                if (itemServiceEntryAdd.UnitOfMeasureSetRef.FullName == null)
                                {
                                    itemServiceEntryAdd.UnitOfMeasureSetRef.FullName = null;
                                }
                            }
                        }
                    }
                    // IsTaxInclude is read exactly like IsActive and stored in IsTaxIncluded. That
                    // value later decides whether the prices in this row are converted from gross
                    // to net.
                    if (dt.Columns.Contains("IsTaxInclude"))
                    {
                        if (dr["IsTaxInclude"].ToString() != "<None>" && dr["IsTaxInclude"].ToString() != string.Empty)
                        {
                            int num = 0;
                            if (int.TryParse(dr["IsTaxInclude"].ToString(), out num))
                            {
                                // Example: "1" becomes "true", so the tax-inclusive prices on this
                                // row can be netted down further on. "0" becomes "false" and
                                // leaves them alone.
                                itemServiceEntryAdd.IsTaxIncluded = (Convert.ToInt32(dr["IsTaxInclude"].ToString()) > 0 ? "true" : "false");
                            }
                            else
                            {
                                string TempStringIsTaxInclude = string.Empty;
                                if (dr["IsTaxInclude"].ToString().ToLower() == "true")
                                {
                                    itemServiceEntryAdd.IsTaxIncluded = dr["IsTaxInclude"].ToString().ToLower();
                                }
                                else if (dr["IsTaxInclude"].ToString().ToLower() == "false")
                                {
                                    itemServiceEntryAdd.IsTaxIncluded = dr["IsTaxInclude"].ToString().ToLower();
                                }
                                else
                                {
                                    // Text that is neither an integer nor true/false is flagged
                                    // here and leads to the prompt.
                                    TempStringIsTaxInclude = "invalid";
                                }

                                if (TempStringIsTaxInclude != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dialog = CommonUtilities.ShowMessage("This IsTaxInclude (" + dr["IsTaxInclude"].ToString() + ") is invalid for this mapping." +
                                                                                                    "If you press cancel this record will not be added to QuickBooks." +
                                                                                            "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(dialog) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(dialog) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(dialog) == "Ignore")
                                        {
                                            // Kept as typed. The later gross-to-net test looks
                                            // only for "true" or "1", so a value kept this way,
                                            // such as "yes", leaves the prices untouched.
                                            itemServiceEntryAdd.IsTaxIncluded = dr["IsTaxInclude"].ToString();
                                        }
                                        else if (Convert.ToString(dialog) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            itemServiceEntryAdd.IsTaxIncluded = dr["IsTaxInclude"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // With prompts off, the raw text is stored, and
                                        // gross-to-net conversion is skipped for this row.
                                        itemServiceEntryAdd.IsTaxIncluded = dr["IsTaxInclude"].ToString();
                                    }
                                }
                            }
                        }
                    }

                    // The sales tax code is checked only when the static desktop flag on the
                    // importer form is set. Otherwise the column is ignored here and
                    // SalesTaxCodeRef stays unset. The limit is 3 characters.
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
                                        DialogResult dialog = CommonUtilities.ShowMessage("This SalesTaxCode FullName (" + dr["SalesTaxCodeFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        if (Convert.ToString(dialog) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(dialog) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(dialog) == "Ignore")
                                        {
                                            itemServiceEntryAdd.SalesTaxCodeRef = new QuickBookEntities.SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                                            if (itemServiceEntryAdd.SalesTaxCodeRef.FullName == null)
                                            {
                                                itemServiceEntryAdd.SalesTaxCodeRef.FullName = null;
                                            }
                                            else
                                            {
                                                // Example: under Ignore, a 5-character code keeps
                                                // only its first 3 characters.
                                                itemServiceEntryAdd.SalesTaxCodeRef = new QuickBookEntities.SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString().Substring(0, 3));
                                            }
                                        }
                                        else if (Convert.ToString(dialog) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            itemServiceEntryAdd.SalesTaxCodeRef = new QuickBookEntities.SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                                            if (itemServiceEntryAdd.SalesTaxCodeRef.FullName == null)
                                            {
                                                itemServiceEntryAdd.SalesTaxCodeRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Prompts are off, so the over-length code is stored
                                        // whole.
                                        itemServiceEntryAdd.SalesTaxCodeRef = new QuickBookEntities.SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                                        if (itemServiceEntryAdd.SalesTaxCodeRef.FullName == null)
                                        {
                                            itemServiceEntryAdd.SalesTaxCodeRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    // A code of up to 3 characters is stored without any prompt.
                                    itemServiceEntryAdd.SalesTaxCodeRef = new QuickBookEntities.SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                                    if (itemServiceEntryAdd.SalesTaxCodeRef.FullName == null)
                                    {
                                        itemServiceEntryAdd.SalesTaxCodeRef.FullName = null;
                                    }
                                }
                            }
                        }
                    }


                    // This check runs for each row after that row's fields are parsed. The prompts
                    // for the first non-empty row can therefore appear before the run stops. A
                    // null defaultSettings makes the method log the message stored under a fixed
                    // code, show it in a warning box, and abandon the import with null.
                    if (defaultSettings == null)
                    {
                        CommonUtilities.WriteErrorLog(MessageCodes.GetValue("Weltevia Axis MSG098"));
                        MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG098"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }

                    //create new ItemServiceEntry Item SalesOrPurchase

                    string taxRate = string.Empty;
                    // taxRate and salesTaxCode stay empty unless the desktop flag is set,
                    // GrossToNet is "1", and the row names a sales tax code. An empty taxRate
                    // later turns off the net-price conversion for every price column.
                    string salesTaxCode = string.Empty;
                    //for defaultsettings
                    if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                    {
                        if (defaultSettings.GrossToNet == "1")
                        {
                            //get the tax rate of the row's sales tax code
                            if (dt.Columns.Contains("SalesTaxCodeFullName"))
                            {
                                if (dr["SalesTaxCodeFullName"].ToString() != string.Empty)
                                {
                                    string strSalesTax = dr["SalesTaxCodeFullName"].ToString();
                                    // Resolves the row's code to a full name through QuickBooks,
                                    // then reads that code's rate as text. Both calls query the
                                    // company file named by QBFileName, once per row.
                                    salesTaxCode = QBCommonUtilities.GetItemSaleTaxFullName(QBFileName, strSalesTax);
                                    taxRate = QBCommonUtilities.GetTaxRateFromSalesTaxCode(QBFileName, salesTaxCode);
                                }
                            }

                        }
                    }

                    // Gathers the single-account (SalesOrPurchase) fields. The block is attached
                    // to the entry only if at least one of them ends up set.
                    SalesOrPurchase coll2 = new SalesOrPurchase();
                    if (dt.Columns.Contains("SalesOrPurchaseDesc"))
                    {
                        if (dr["SalesOrPurchaseDesc"].ToString() != string.Empty)
                        {
                            // The description is limited to 4095 characters, and Ignore keeps the
                            // first 4095.
                            if (dr["SalesOrPurchaseDesc"].ToString().Length > 4095)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This SalesOrPurchaseDesc (" + dr["SalesOrPurchaseDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        // Example: a 5000-character description loses its last 905
                                        // characters.
                                        coll2.Desc = dr["SalesOrPurchaseDesc"].ToString().Substring(0, 4095);
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        coll2.Desc = dr["SalesOrPurchaseDesc"].ToString();
                                    }
                                }
                                else
                                {
                                    coll2.Desc = dr["SalesOrPurchaseDesc"].ToString();
                                }
                            }
                            else
                            {
                                // A description within the limit is stored as given.
                                coll2.Desc = dr["SalesOrPurchaseDesc"].ToString();
                            }
                        }
                    }
                    // Price is checked by parsing, not by length. Text that does not parse as a
                    // decimal in the current culture leads to a prompt. Ignore, Abort and the
                    // no-prompt path all store that raw text unchanged.
                    if (dt.Columns.Contains("SalesOrPurchasePrice"))
                    {
                        if (dr["SalesOrPurchasePrice"].ToString() != string.Empty)
                        {
                            decimal outPrice = 0;
                            // On success, outPrice holds the parsed amount. The rounding step
                            // below relies on this when the country test does not convert the
                            // price.
                            if (!decimal.TryParse(dr["SalesOrPurchasePrice"].ToString(), out outPrice))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This SalesOrPurchase Price ( " + dr["SalesOrPurchasePrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                            "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        // The unparsable text is passed on as the price without
                                        // any formatting.
                                        string tempPrice = dr["SalesOrPurchasePrice"].ToString();
                                        coll2.Price = tempPrice;
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string tempPrice = dr["SalesOrPurchasePrice"].ToString();
                                        coll2.Price = tempPrice;
                                    }
                                }
                                else
                                {
                                    string tempPrice = dr["SalesOrPurchasePrice"].ToString();
                                    coll2.Price = tempPrice;
                                }
                            }
                            else
                            {
                                // Gross-to-net applies only when GrossToNet is "1", a tax rate was
                                // found for the row, and the row's IsTaxIncluded is "true" or "1".
                                // Every other case falls through to the zero-padded format.
                                if (defaultSettings.GrossToNet == "1")
                                {
                                    if (taxRate != string.Empty && itemServiceEntryAdd.IsTaxIncluded != null && itemServiceEntryAdd.IsTaxIncluded != string.Empty)
                                    {
                                        if (itemServiceEntryAdd.IsTaxIncluded == "true" || itemServiceEntryAdd.IsTaxIncluded == "1")
                                        {
                                            decimal price = Convert.ToDecimal(dr["SalesOrPurchasePrice"].ToString());
                                            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                                            {
                                                // The rate text is read with the invariant culture,
                                                // so it must use a dot as its decimal separator. The
                                                // price itself was read with the current culture.
                                                decimal taxrate = Convert.ToDecimal(taxRate, CultureInfo.InvariantCulture);
                                                // Takes the tax out of a gross price. A price of 110
                                                // with a rate of "10" gives 110 / (1 + 10 / 100) =
                                                // 110 / 1.1 = 100.
                                                outPrice = price / (1 + taxrate / 100);
                                            }
                                            // For country versions other than AU, UK and CA,
                                            // outPrice is still the parsed price, so it is only
                                            // rounded to 5 decimals, not converted. For example,
                                            // 12.3456789 becomes 12.34568. This string has no zero
                                            // padding, unlike the fallback format.
                                            coll2.Price = Convert.ToString(Math.Round(outPrice, 5));
                                        }
                                    }
                                    if (coll2.Price == null)
                                    {
                                        // Fallback when no net conversion happened. The format
                                        // gives at least six integer digits and exactly two
                                        // decimals, so 12.5 becomes "000012.50" and 1234567.891
                                        // becomes "1234567.89". The decimal separator follows the
                                        // current culture.
                                        coll2.Price = String.Format("{0:000000.00}", Convert.ToDouble(dr["SalesOrPurchasePrice"].ToString()));
                                    }
                                }
                                else
                                {
                                    // Without gross-to-net, the same zero-padded two-decimal
                                    // format is used. For example, 7 becomes "000007.00".
                                    coll2.Price = String.Format("{0:000000.00}", Convert.ToDouble(dr["SalesOrPurchasePrice"].ToString()));
                                }
                            }
                        }
                    }
                    // Price percent is checked only for length, at most 15 characters. Its text is
                    // never tested for being numeric.
                    if (dt.Columns.Contains("SalesOrPurchasePricePercent"))
                    {
                        if (dr["SalesOrPurchasePricePercent"].ToString() != string.Empty)
                        {
                            if (dr["SalesOrPurchasePricePercent"].ToString().Length > 15)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This SalesOrPurchase PricePercent (" + dr["SalesOrPurchasePricePercent"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        // Example: a 20-character percent text keeps its first 15
                                        // characters.
                                        coll2.PricePercent = dr["SalesOrPurchasePricePercent"].ToString().Substring(0, 15);
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        coll2.PricePercent = dr["SalesOrPurchasePricePercent"].ToString();
                                    }
                                }
                                else
                                {
                                    coll2.PricePercent = dr["SalesOrPurchasePricePercent"].ToString();
                                }
                            }
                            else
                            {
                                coll2.PricePercent = dr["SalesOrPurchasePricePercent"].ToString();
                            }
                        }
                    }
                    // The account full name is limited to 159 characters, like the class
                    // reference.
                    if (dt.Columns.Contains("SalesOrPurchaseAccountFullName"))
                    {
                        if (dr["SalesOrPurchaseAccountFullName"].ToString() != string.Empty)
                        {
                            if (dr["SalesOrPurchaseAccountFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This SalesOrPurchase Account FullName (" + dr["SalesOrPurchaseAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        coll2.AccountRef = new QuickBookEntities.AccountRef(dr["SalesOrPurchaseAccountFullName"].ToString());
                                        if (coll2.AccountRef.FullName == null)
                                        {
                                            coll2.AccountRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore keeps the first 159 characters of the account
                                            // path.
                                            coll2.AccountRef = new QuickBookEntities.AccountRef(dr["SalesOrPurchaseAccountFullName"].ToString().Substring(0, 159));
                                        }
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        coll2.AccountRef = new QuickBookEntities.AccountRef(dr["SalesOrPurchaseAccountFullName"].ToString());
                                        if (coll2.AccountRef.FullName == null)
                                        {
                                            coll2.AccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    coll2.AccountRef = new QuickBookEntities.AccountRef(dr["SalesOrPurchaseAccountFullName"].ToString());
                                    if (coll2.AccountRef.FullName == null)
                                    {
                                        coll2.AccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                // An account name within the limit is wrapped in an AccountRef as
                                // given.
                                coll2.AccountRef = new QuickBookEntities.AccountRef(dr["SalesOrPurchaseAccountFullName"].ToString());
                                if (coll2.AccountRef.FullName == null)
                                {
                                    coll2.AccountRef.FullName = null;
                                }
                            }
                        }
                    }
                    // A SalesOrPurchase block with nothing set is left out, so the entry does not
                    // carry an empty group. One non-null field, even a raw unparsed price, is
                    // enough to attach it.
                    if (coll2.AccountRef != null || coll2.Desc != null || coll2.Price != null || coll2.PricePercent != null)
                        itemServiceEntryAdd.SalesOrPurchase.Add(coll2);

                    //create new ItemServiceEntry Item SalesAndPurchase
                    SalesAndPurchase coll3 = new SalesAndPurchase();
                    // Starts the two-account (SalesAndPurchase) block, gathered in coll3. The
                    // sales description here has a 4095-character limit.
                    if (dt.Columns.Contains("SalesAndPurchaseSalesDesc"))
                    {
                        if (dr["SalesAndPurchaseSalesDesc"].ToString() != string.Empty)
                        {
                            if (dr["SalesAndPurchaseSalesDesc"].ToString().Length > 4095)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This SalesAndPurchaseSalesDesc (" + dr["SalesAndPurchaseSalesDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        // Example: a 4100-character sales description loses its
                                        // last 5 characters under Ignore.
                                        coll3.SalesDesc = dr["SalesAndPurchaseSalesDesc"].ToString().Substring(0, 4095);
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        coll3.SalesDesc = dr["SalesAndPurchaseSalesDesc"].ToString();
                                    }
                                }
                                else
                                {
                                    coll3.SalesDesc = dr["SalesAndPurchaseSalesDesc"].ToString();
                                }
                            }
                            else
                            {
                                coll3.SalesDesc = dr["SalesAndPurchaseSalesDesc"].ToString();
                            }
                        }
                    }
                    // The sales price in this block follows the same parse, prompt and
                    // gross-to-net rules as the single-account price. It uses the same taxRate and
                    // IsTaxIncluded values from this row.
                    if (dt.Columns.Contains("SalesAndPurchaseSalesPrice"))
                    {
                        if (dr["SalesAndPurchaseSalesPrice"].ToString() != string.Empty)
                        {
                            decimal outPrice = 0;
                            if (!decimal.TryParse(dr["SalesAndPurchaseSalesPrice"].ToString(), out outPrice))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This SalesAndPurchase SalesPrice ( " + dr["SalesAndPurchaseSalesPrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                            "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        string tempSalesPrice = dr["SalesAndPurchaseSalesPrice"].ToString();
                                        coll3.SalesPrice = tempSalesPrice;
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string tempSalesPrice = dr["SalesAndPurchaseSalesPrice"].ToString();
                                        coll3.SalesPrice = tempSalesPrice;
                                    }
                                }
                                else
                                {
                                    // Prompts are off, so unparsable sales price text is stored as
                                    // it is.
                                    string tempSalesPrice = dr["SalesAndPurchaseSalesPrice"].ToString();
                                    coll3.SalesPrice = tempSalesPrice;
                                }
                            }
                            else
                            {
                                if (defaultSettings.GrossToNet == "1")
                                {
                                    if (taxRate != string.Empty && itemServiceEntryAdd.IsTaxIncluded != null && itemServiceEntryAdd.IsTaxIncluded != string.Empty)
                                    {
                                        if (itemServiceEntryAdd.IsTaxIncluded == "true" || itemServiceEntryAdd.IsTaxIncluded == "1")
                                        {
                                            decimal price = Convert.ToDecimal(dr["SalesAndPurchaseSalesPrice"].ToString());
                                            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                                            {
                                                decimal taxrate = Convert.ToDecimal(taxRate, CultureInfo.InvariantCulture);
                                                // Example: 115 at a rate of "15" becomes 115 / 1.15
                                                // = 100.
                                                outPrice = price / (1 + taxrate / 100);
                                            }
                                            // The net sales price is rounded to 5 decimals and
                                            // kept without zero padding.
                                            coll3.SalesPrice = Convert.ToString(Math.Round(outPrice, 5));
                                        }
                                    }
                                    if (coll3.SalesPrice == null)
                                    {
                                        // In the fallback format, 0.5 is stored as "000000.50".
                                        coll3.SalesPrice = String.Format("{0:000000.00}", Convert.ToDouble(dr["SalesAndPurchaseSalesPrice"].ToString()));
                                    }
                                }
                                else
                                {
                                    coll3.SalesPrice = String.Format("{0:000000.00}", Convert.ToDouble(dr["SalesAndPurchaseSalesPrice"].ToString()));
                                }
                            }
                        }
                    }
                    // The income account is limited to 159 characters.
                    if (dt.Columns.Contains("SalesAndPurchaseIncomeAccountFullName"))
                    {
                        if (dr["SalesAndPurchaseIncomeAccountFullName"].ToString() != string.Empty)
                        {
                            if (dr["SalesAndPurchaseIncomeAccountFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This SalesAndPurchaseIncomeAccountFullName (" + dr["SalesAndPurchaseIncomeAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        coll3.IncomeAccountRef = new QuickBookEntities.IncomeAccountRef(dr["SalesAndPurchaseIncomeAccountFullName"].ToString());
                                        if (coll3.IncomeAccountRef.FullName == null)
                                        {
                                            coll3.IncomeAccountRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore rebuilds the income account from its first
                                            // 159 characters.
                                            coll3.IncomeAccountRef = new QuickBookEntities.IncomeAccountRef(dr["SalesAndPurchaseIncomeAccountFullName"].ToString().Substring(0, 159));
                                        }
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        coll3.IncomeAccountRef = new QuickBookEntities.IncomeAccountRef(dr["SalesAndPurchaseIncomeAccountFullName"].ToString());
                                        if (coll3.IncomeAccountRef.FullName == null)
                                        {
                                            coll3.IncomeAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    coll3.IncomeAccountRef = new QuickBookEntities.IncomeAccountRef(dr["SalesAndPurchaseIncomeAccountFullName"].ToString());
                                    if (coll3.IncomeAccountRef.FullName == null)
                                    {
                                        coll3.IncomeAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                // An income account within the limit is stored as given.
                                coll3.IncomeAccountRef = new QuickBookEntities.IncomeAccountRef(dr["SalesAndPurchaseIncomeAccountFullName"].ToString());
                                if (coll3.IncomeAccountRef.FullName == null)
                                {
                                    coll3.IncomeAccountRef.FullName = null;
                                }
                            }
                        }
                    }

                    // The purchase description has a 4095-character limit, like the sales
                    // description.
                    if (dt.Columns.Contains("SalesAndPurchasePurchaseDesc"))
                    {
                        if (dr["SalesAndPurchasePurchaseDesc"].ToString() != string.Empty)
                        {
                            if (dr["SalesAndPurchasePurchaseDesc"].ToString().Length > 4095)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This SalesAndPurchasePurchaseDesc (" + dr["SalesAndPurchasePurchaseDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        // Ignore keeps the first 4095 characters of the purchase
                                        // description.
                                        coll3.PurchaseDesc = dr["SalesAndPurchasePurchaseDesc"].ToString().Substring(0, 4095);
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        coll3.PurchaseDesc = dr["SalesAndPurchasePurchaseDesc"].ToString();
                                    }
                                }
                                else
                                {
                                    coll3.PurchaseDesc = dr["SalesAndPurchasePurchaseDesc"].ToString();
                                }
                            }
                            else
                            {
                                coll3.PurchaseDesc = dr["SalesAndPurchasePurchaseDesc"].ToString();
                            }
                        }
                    }
                    // Purchase cost is parsed and netted like the prices. When tax is included,
                    // the cost is reduced by the same rate taken from the row's sales tax code.
                    if (dt.Columns.Contains("SalesAndPurchasePurchaseCost"))
                    {
                        if (dr["SalesAndPurchasePurchaseCost"].ToString() != string.Empty)
                        {
                            decimal outPrice = 0;
                            if (!decimal.TryParse(dr["SalesAndPurchasePurchaseCost"].ToString(), out outPrice))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This SalesAndPurchasePurchaseCost ( " + dr["SalesAndPurchasePurchaseCost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                            "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        string tempSalesPriceCost = dr["SalesAndPurchasePurchaseCost"].ToString();
                                        coll3.PurchaseCost = tempSalesPriceCost;
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string tempSalesPriceCost = dr["SalesAndPurchasePurchaseCost"].ToString();
                                        coll3.PurchaseCost = tempSalesPriceCost;
                                    }
                                }
                                else
                                {
                                    // Prompts are off, so unparsable cost text passes through
                                    // untouched.
                                    string tempSalesPriceCost = dr["SalesAndPurchasePurchaseCost"].ToString();
                                    coll3.PurchaseCost = tempSalesPriceCost;
                                }
                            }
                            else
                            {
                                if (defaultSettings.GrossToNet == "1")
                                {
                                    if (taxRate != string.Empty && itemServiceEntryAdd.IsTaxIncluded != null && itemServiceEntryAdd.IsTaxIncluded != string.Empty)
                                    {
                                        if (itemServiceEntryAdd.IsTaxIncluded == "true" || itemServiceEntryAdd.IsTaxIncluded == "1")
                                        {
                                            decimal price = Convert.ToDecimal(dr["SalesAndPurchasePurchaseCost"].ToString());
                                            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                                            {
                                                decimal taxrate = Convert.ToDecimal(taxRate, CultureInfo.InvariantCulture);
                                                // Example: 55 at a rate of "10" gives 55 / 1.1 = 50.
                                                outPrice = price / (1 + taxrate / 100);
                                            }
                                            coll3.PurchaseCost = Convert.ToString(Math.Round(outPrice, 5));
                                        }
                                    }
                                    if (coll3.PurchaseCost == null)
                                    {
                                        // Formatted like the prices, so 3.456 becomes "000003.46"
                                        // after rounding to two decimals.
                                        coll3.PurchaseCost = String.Format("{0:000000.00}", Convert.ToDouble(dr["SalesAndPurchasePurchaseCost"].ToString()));
                                    }
                                }
                                else
                                {
                                    coll3.PurchaseCost = String.Format("{0:000000.00}", Convert.ToDouble(dr["SalesAndPurchasePurchaseCost"].ToString()));
                                }
                            }
                        }
                    }
                    // The purchase tax code is limited to 3 characters. Unlike the sales tax code,
                    // it is read whether or not the desktop flag is set.
                    if (dt.Columns.Contains("SalesAndPurchasePurchaseTaxCodeFullName"))
                    {
                        if (dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString() != string.Empty)
                        {
                            if (dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString().Length > 3)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This SalesAndPurchasePurchaseTaxCodeFullName (" + dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                                "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        coll3.PurchaseTaxCodeRef = new QuickBookEntities.PurchaseTaxCodeRef(dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString());
                                        if (coll3.PurchaseTaxCodeRef.FullName == null)
                                        {
                                            coll3.PurchaseTaxCodeRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore keeps the first 3 characters of the purchase
                                            // tax code.
                                            coll3.PurchaseTaxCodeRef = new QuickBookEntities.PurchaseTaxCodeRef(dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString().Substring(0, 3));
                                        }
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        coll3.PurchaseTaxCodeRef = new QuickBookEntities.PurchaseTaxCodeRef(dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString());
                                        if (coll3.PurchaseTaxCodeRef.FullName == null)
                                        {
                                            coll3.PurchaseTaxCodeRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    coll3.PurchaseTaxCodeRef = new QuickBookEntities.PurchaseTaxCodeRef(dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString());
                                    if (coll3.PurchaseTaxCodeRef.FullName == null)
                                    {
                                        coll3.PurchaseTaxCodeRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                coll3.PurchaseTaxCodeRef = new QuickBookEntities.PurchaseTaxCodeRef(dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString());
                                if (coll3.PurchaseTaxCodeRef.FullName == null)
                                {
                                    coll3.PurchaseTaxCodeRef.FullName = null;
                                }
                            }
                        }
                    }
                    // The expense account is limited to 159 characters.
                    if (dt.Columns.Contains("SalesAndPurchaseExpenseAccountFullName"))
                    {
                        if (dr["SalesAndPurchaseExpenseAccountFullName"].ToString() != string.Empty)
                        {
                            if (dr["SalesAndPurchaseExpenseAccountFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This SalesAndPurchaseExpenseAccountFullName (" + dr["SalesAndPurchaseExpenseAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                            "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        coll3.ExpenseAccountRef = new QuickBookEntities.ExpenseAccountRef(dr["SalesAndPurchaseExpenseAccountFullName"].ToString());
                                        if (coll3.ExpenseAccountRef.FullName == null)
                                        {
                                            coll3.ExpenseAccountRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore keeps the first 159 characters of the expense
                                            // account path.
                                            coll3.ExpenseAccountRef = new QuickBookEntities.ExpenseAccountRef(dr["SalesAndPurchaseExpenseAccountFullName"].ToString().Substring(0, 159));
                                        }
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        coll3.ExpenseAccountRef = new QuickBookEntities.ExpenseAccountRef(dr["SalesAndPurchaseExpenseAccountFullName"].ToString());
                                        if (coll3.ExpenseAccountRef.FullName == null)
                                        {
                                            coll3.ExpenseAccountRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    coll3.ExpenseAccountRef = new QuickBookEntities.ExpenseAccountRef(dr["SalesAndPurchaseExpenseAccountFullName"].ToString());
                                    if (coll3.ExpenseAccountRef.FullName == null)
                                    {
                                        coll3.ExpenseAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                coll3.ExpenseAccountRef = new QuickBookEntities.ExpenseAccountRef(dr["SalesAndPurchaseExpenseAccountFullName"].ToString());
                                if (coll3.ExpenseAccountRef.FullName == null)
                                {
                                    coll3.ExpenseAccountRef.FullName = null;
                                }
                            }
                        }
                    }

                    // The preferred vendor name is limited to 41 characters.
                    if (dt.Columns.Contains("SalesAndPurchasePrefVendorFullName"))
                    {
                        if (dr["SalesAndPurchasePrefVendorFullName"].ToString() != string.Empty)
                        {
                            if (dr["SalesAndPurchasePrefVendorFullName"].ToString().Length > 41)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialog = CommonUtilities.ShowMessage("This SalesAndPurchasePrefVendorFullName (" + dr["SalesAndPurchasePrefVendorFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                                                                            "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (Convert.ToString(dialog) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(dialog) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(dialog) == "Ignore")
                                    {
                                        coll3.PrefVendorRef = new QuickBookEntities.PrefVendorRef(dr["SalesAndPurchasePrefVendorFullName"].ToString());
                                        if (coll3.PrefVendorRef.FullName == null)
                                        {
                                            coll3.PrefVendorRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Example: a 45-character vendor name keeps its first
                                            // 41 characters.
                                            coll3.PrefVendorRef = new QuickBookEntities.PrefVendorRef(dr["SalesAndPurchasePrefVendorFullName"].ToString().Substring(0, 41));
                                        }
                                    }
                                    else if (Convert.ToString(dialog) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        coll3.PrefVendorRef = new QuickBookEntities.PrefVendorRef(dr["SalesAndPurchasePrefVendorFullName"].ToString());
                                        if (coll3.PrefVendorRef.FullName == null)
                                        {
                                            coll3.PrefVendorRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    coll3.PrefVendorRef = new QuickBookEntities.PrefVendorRef(dr["SalesAndPurchasePrefVendorFullName"].ToString());
                                    if (coll3.PrefVendorRef.FullName == null)
                                    {
                                        coll3.PrefVendorRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                // A vendor name within the limit is stored whole.
                                coll3.PrefVendorRef = new QuickBookEntities.PrefVendorRef(dr["SalesAndPurchasePrefVendorFullName"].ToString());
                                if (coll3.PrefVendorRef.FullName == null)
                                {
                                    coll3.PrefVendorRef.FullName = null;
                                }
                            }
                        }
                    }
                    // coll3 is attached only when at least one of its eight fields is set. One
                    // entry can therefore carry both a SalesOrPurchase and a SalesAndPurchase
                    // block if the table fills columns of both.
                    if (coll3.ExpenseAccountRef != null || coll3.IncomeAccountRef != null || coll3.PrefVendorRef != null || coll3.PurchaseCost != null || coll3.PurchaseDesc != null ||
           coll3.PurchaseTaxCodeRef != null || coll3.SalesDesc != null || coll3.SalesPrice != null)
                        itemServiceEntryAdd.SalesAndPurchase.Add(coll3);
                    //add item service entry to list
                    coll.Add(itemServiceEntryAdd);
                    // Only rows that reach this point, neither skipped nor cancelled, are
                    // remembered with their final parent path for the second pass.
                    if (itemServiceEntryAdd.ParentRef != null && itemServiceEntryAdd.ParentRef.FullName != null)
                        acceptedParentNames[dr] = itemServiceEntryAdd.ParentRef.FullName;
                }
                else
                {
                    // A cancellation request ends the method with null. This discards the entries
                    // collected so far and skips the parent-creation pass.
                    return null;
                }
            }
            //Add Service ITEM
            foreach (DataRow dr in dt.Rows)
            {
                // Second pass over the same rows. For each accepted row with a parent path, each
                // level of the path is looked up in QuickBooks and added as a service item when
                // the lookup reports an error or a warning. It runs only after every row has been
                // checked, so all prompts come before any parent item is written.
                if (m_ProcessLoader.CancellationPending == false)
                {
                    // Uses the same 100 ms pause per row as the first pass.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Any exception from reporting progress is ignored here as well.
                        m_ProcessLoader.ReportProgress(parentCount * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    {
                    }
                    //Creating the dynamic parent
                    if (dt.Columns.Contains("ParentFullName"))
                    {
                        // Rows skipped in the first pass, and rows without a parent name, have no
                        // map entry and create nothing.
                        if (acceptedParentNames.ContainsKey(dr))
                        {
                            string strFullName = acceptedParentNames[dr];
                            // For a single-segment path, level has 15 slots. A path with colons is
                            // replaced by the split result, whose length is the number of
                            // segments. For example, "Services:Consulting:Hourly" gives three
                            // segments, while "Services" fills slot 0 and leaves the other 14
                            // slots null.
                            string[] level = new string[15];
                            if (strFullName.Contains(":"))
                            {
                                level = strFullName.Split(':');
                            }
                            else
                            {
                                level[0] = acceptedParentNames[dr];
                            }

                            // The settings are checked again because this pass reads the default
                            // tax code and the default income account.
                            if (defaultSettings == null)
                            {
                                CommonUtilities.WriteErrorLog(MessageCodes.GetValue("Weltevia Axis MSG098"));
                                MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG098"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return null;
                            }

                            // AccountName1 to AccountName3 take the row's single account, income
                            // account and expense account. The parent items created below reuse
                            // them, so each parent gets the accounts of the first row whose path
                            // reaches it.
                            string salesTaxCode = string.Empty;
                            string AccountName1 = string.Empty;
                            string AccountName2 = string.Empty;
                            string AccountName3 = string.Empty;

                            //for defaultsettings
                            if (dt.Columns.Contains("SalesOrPurchaseAccountFullName"))
                            {
                                if (dr["SalesOrPurchaseAccountFullName"].ToString() != string.Empty)
                                {
                                    AccountName1 = dr["SalesOrPurchaseAccountFullName"].ToString();
                                }
                            }
                            if (dt.Columns.Contains("SalesAndPurchaseIncomeAccountFullName"))
                            {
                                if (dr["SalesAndPurchaseIncomeAccountFullName"].ToString() != string.Empty)
                                {
                                    AccountName2 = dr["SalesAndPurchaseIncomeAccountFullName"].ToString();
                                }
                            }
                            if (dt.Columns.Contains("SalesAndPurchaseExpenseAccountFullName"))
                            {
                                if (dr["SalesAndPurchaseExpenseAccountFullName"].ToString() != string.Empty)
                                {
                                    AccountName3 = dr["SalesAndPurchaseExpenseAccountFullName"].ToString();
                                }
                            }

                            // Resolves the row's sales tax code through QuickBooks under the same
                            // conditions as in the first pass.
                            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                            {
                                if (defaultSettings.GrossToNet == "1")
                                {
                                    //get the tax rate of the row's sales tax code
                                    if (dt.Columns.Contains("SalesTaxCodeFullName"))
                                    {
                                        if (dr["SalesTaxCodeFullName"].ToString() != string.Empty)
                                        {
                                            string strSalesTax = dr["SalesTaxCodeFullName"].ToString();
                                            salesTaxCode = QBCommonUtilities.GetItemSaleTaxFullName(QBFileName, strSalesTax);
                                            QBCommonUtilities.GetTaxRateFromSalesTaxCode(QBFileName, salesTaxCode);
                                        }
                                    }
                                }
                            }
                            // Walks the path from the top level down. Each parent is queried, and
                            // added if missing, before its child level names it in a ParentRef.
                            for (int j = 0; j < level.Length; j++)
                            {
                                int y, k;
                                // Null slots of the 15-slot array are skipped, and so are empty
                                // segments, such as the middle one produced by "A::B".
                                if (level[j] != null && level[j] != string.Empty)
                                {
                                    // Builds a qbXML ItemQueryRq for this level. It is stamped
                                    // with the supported version from the shared utilities object
                                    // and set to stop on the first error.
                                    XmlDocument interDocQry = new XmlDocument();

                                    interDocQry.AppendChild(interDocQry.CreateXmlDeclaration("1.0", null, null));
                                    interDocQry.AppendChild(interDocQry.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                    XmlElement qbXMLQry = interDocQry.CreateElement("QBXML");
                                    interDocQry.AppendChild(qbXMLQry);

                                    XmlElement qbXMLMsgsRqQry = interDocQry.CreateElement("QBXMLMsgsRq");
                                    qbXMLQry.AppendChild(qbXMLMsgsRqQry);
                                    qbXMLMsgsRqQry.SetAttribute("onError", "stopOnError");

                                    XmlElement itemServiceQueryRq = interDocQry.CreateElement("ItemQueryRq");
                                    qbXMLMsgsRqQry.AppendChild(itemServiceQueryRq);
                                    itemServiceQueryRq.SetAttribute("requestID", "1");
                                    // For deeper levels, the query name is every trimmed segment
                                    // up to and including this one, each followed by a colon. For
                                    // j = 1 of "Services:Consulting", that gives
                                    // "Services:Consulting:", trailing colon included. Level 0
                                    // uses the segment as it stands, without trimming.
                                    if (j > 0)
                                    {
                                        if (level[j] != null && level[j] != string.Empty)
                                        {
                                            XmlElement fullName1 = interDocQry.CreateElement("FullName");
                                            for (y = 0; y <= j; y++)
                                            {
                                                if (level[y].Trim() != string.Empty)
                                                {
                                                    fullName1.InnerText = fullName1.InnerText + level[y].Trim() + ":";
                                                }
                                            }
                                            if (fullName1.InnerText != string.Empty)
                                                itemServiceQueryRq.AppendChild(fullName1);
                                        }
                                    }
                                    else
                                    {
                                        XmlElement fullName = interDocQry.CreateElement("FullName");
                                        fullName.InnerText = level[j];
                                        itemServiceQueryRq.AppendChild(fullName);
                                    }
                                    string inputXMLDocQry = interDocQry.OuterXml;
                                    string responseQry = string.Empty;
                                    try
                                    {
                                        // With the desktop flag set, the current session is ended
                                        // and a fresh one is begun on QBFileName for each level's
                                        // query, without asking for a particular file mode. The
                                        // new ticket is stored back on the shared object and
                                        // reused for the add request below. Otherwise the existing
                                        // ticketvalue is used.
                                        if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                        {
                                            CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                            responseQry = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDocQry);
                                        }
                                        else
                                        {
                                            responseQry = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXMLDocQry);

                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed query is logged with its stack trace, and the
                                        // loop moves on to the next level. The finally block still
                                        // runs, but with the response still empty it does nothing.
                                        CommonUtilities.WriteErrorLog(ex.Message);
                                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                                        continue;

                                    }
                                    finally
                                    {
                                        // The response handling and the add request both sit in
                                        // the finally block, so they run only when a response text
                                        // was received.
                                        if (responseQry != string.Empty)
                                        {
                                            XmlDocument outputXMLDocRet = new XmlDocument();
                                            outputXMLDocRet.LoadXml(responseQry);
                                            string statusSeverity = string.Empty;
                                            // The message holds one query, so one ItemQueryRs
                                            // status is read. If several were present, the last
                                            // one would decide.
                                            foreach (XmlNode oNodeList in outputXMLDocRet.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                                            {
                                                statusSeverity = oNodeList.Attributes["statusSeverity"].Value.ToString();
                                            }
                                            outputXMLDocRet.RemoveAll();

                                            // An error or warning status on the lookup is taken to
                                            // mean the level is absent, and it triggers the add. A
                                            // status other than those three strings leaves the
                                            // level as it is.
                                            if (statusSeverity == "Error" || statusSeverity == "Warn" || statusSeverity == "Warning")
                                            {
                                                // Builds an ItemServiceAddRq whose Name is this
                                                // segment as it stands, under the same version stamp
                                                // and stop-on-error setting as the query.
                                                XmlDocument interDoc = new XmlDocument();

                                                interDoc.AppendChild(interDoc.CreateXmlDeclaration("1.0", null, null));
                                                interDoc.AppendChild(interDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                                XmlElement qbXML = interDoc.CreateElement("QBXML");
                                                interDoc.AppendChild(qbXML);

                                                XmlElement qbXMLMsgsRq = interDoc.CreateElement("QBXMLMsgsRq");
                                                qbXML.AppendChild(qbXMLMsgsRq);
                                                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

                                                XmlElement itemServiceAddRq = interDoc.CreateElement("ItemServiceAddRq");
                                                qbXMLMsgsRq.AppendChild(itemServiceAddRq);
                                                itemServiceAddRq.SetAttribute("requestID", "1");

                                                XmlElement itemServiceAdd = interDoc.CreateElement("ItemServiceAdd");
                                                itemServiceAddRq.AppendChild(itemServiceAdd);

                                                XmlElement Name = interDoc.CreateElement("Name");
                                                Name.InnerText = level[j];
                                                itemServiceAdd.AppendChild(Name);

                                                // For a child level, ParentRef names the trimmed
                                                // segments above it, each followed by a colon.
                                                // Adding "Hourly" from "Services:Consulting:Hourly"
                                                // sends the ParentRef "Services:Consulting:". Level
                                                // 0 is added without a ParentRef.
                                                if (j > 0 && level[j] != null && level[j] != string.Empty)
                                                {
                                                    XmlElement fullName1 = interDoc.CreateElement("FullName");
                                                    for (k = 0; k <= j - 1; k++)
                                                    {
                                                        if (level[k].Trim() != string.Empty)
                                                        {
                                                            fullName1.InnerText = fullName1.InnerText + level[k].Trim() + ":";
                                                        }
                                                    }
                                                    if (fullName1.InnerText != string.Empty)
                                                    {
                                                        XmlElement parentRef = interDoc.CreateElement("ParentRef");
                                                        itemServiceAdd.AppendChild(parentRef);
                                                        parentRef.AppendChild(fullName1);
                                                    }
                                                }

                                                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                                {
                                                    // On desktop, the default tax code is attached only
                                                    // when it is non-empty and at most 3 characters
                                                    // long. Otherwise the parent item carries no
                                                    // SalesTaxCodeRef.
                                                    if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                                    {
                                                        XmlElement salesTaxCodeRef = interDoc.CreateElement("SalesTaxCodeRef");
                                                        itemServiceAdd.AppendChild(salesTaxCodeRef);
                                                        XmlElement fullNameType = interDoc.CreateElement("FullName");
                                                        fullNameType.InnerText = defaultSettings.TaxCode;
                                                        salesTaxCodeRef.AppendChild(fullNameType);
                                                    }
                                                }

                                                // The account blocks for the parent item come from
                                                // the row's account columns. If a single account is
                                                // set, a SalesOrPurchase block is written only when
                                                // a default income account or the row's income
                                                // account also exists. Otherwise, an income or
                                                // expense account on the row produces a
                                                // SalesAndPurchase block. If none of the three is
                                                // set, no account block is sent.
                                                if (AccountName1 != string.Empty)
                                                {
                                                    if (defaultSettings.IncomeAccount != string.Empty || AccountName2 != string.Empty)
                                                    {
                                                        XmlElement salesSalesOrPurchaseAdd = interDoc.CreateElement("SalesOrPurchase");
                                                        itemServiceAdd.AppendChild(salesSalesOrPurchaseAdd);


                                                        XmlElement salesAccountRef = interDoc.CreateElement("AccountRef");
                                                        salesSalesOrPurchaseAdd.AppendChild(salesAccountRef);
                                                        XmlElement fullNameType1 = interDoc.CreateElement("FullName");
                                                        // AccountName1 is non-empty inside this branch, so
                                                        // the single account here always comes from the row.
                                                        if (AccountName1 != string.Empty)
                                                        {
                                                            fullNameType1.InnerText = AccountName1;
                                                        }
                                                        else
                                                        {
                                                            fullNameType1.InnerText = defaultSettings.IncomeAccount;
                                                        }
                                                        salesAccountRef.AppendChild(fullNameType1);

                                                    }
                                                }
                                                else if (AccountName3 != string.Empty || AccountName2 != string.Empty)
                                                {
                                                    XmlElement salesAndPurchaseAdd = interDoc.CreateElement("SalesAndPurchase");
                                                    itemServiceAdd.AppendChild(salesAndPurchaseAdd);

                                                    // The income account prefers the row value and falls
                                                    // back to the default. If the row's income column is
                                                    // blank and the default is set, the default name is
                                                    // sent.
                                                    if (defaultSettings.IncomeAccount != string.Empty || AccountName2 != string.Empty)
                                                    {
                                                        XmlElement incomeAccountRef = interDoc.CreateElement("IncomeAccountRef");
                                                        salesAndPurchaseAdd.AppendChild(incomeAccountRef);
                                                        XmlElement fullNameType2 = interDoc.CreateElement("FullName");
                                                        if (AccountName2 != string.Empty)
                                                        {
                                                            fullNameType2.InnerText = AccountName2;
                                                        }
                                                        else
                                                        {
                                                            fullNameType2.InnerText = defaultSettings.IncomeAccount;
                                                        }
                                                        incomeAccountRef.AppendChild(fullNameType2);
                                                    }



                                                    // The expense account is written only when the row
                                                    // has one, since this block offers no default for
                                                    // it.
                                                    if (AccountName3 != string.Empty)
                                                    {
                                                        XmlElement expenseAccountRef = interDoc.CreateElement("ExpenseAccountRef");
                                                        salesAndPurchaseAdd.AppendChild(expenseAccountRef);
                                                        XmlElement fullNameType3 = interDoc.CreateElement("FullName");
                                                        if (AccountName3 != string.Empty)
                                                        {
                                                            fullNameType3.InnerText = AccountName3;
                                                        }
                                                        expenseAccountRef.AppendChild(fullNameType3);
                                                    }
                                                }

                                                string inputXMLDoc = interDoc.OuterXml;
                                                string responseXML = string.Empty;
                                                try
                                                {
                                                    // On desktop, the add goes through the session
                                                    // ticket opened for this level's query. Otherwise it
                                                    // uses ticketvalue, the same as the query.
                                                    if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                                    {
                                                        responseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDoc);
                                                    }
                                                    else
                                                    {
                                                        responseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXMLDoc);
                                                    }
                                                    XmlDocument outputXMLDoc = new XmlDocument();
                                                    outputXMLDoc.LoadXml(responseXML);
                                                    string statusSeveritya = string.Empty;
                                                    string statusMessage = string.Empty;

                                                    // Reads the status and message from the add
                                                    // response. The message holds one add request, so
                                                    // one node supplies both values.
                                                    foreach (XmlNode oNodeLista in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemServiceAddRs"))
                                                    {
                                                        statusSeveritya = oNodeLista.Attributes["statusSeverity"].Value.ToString();
                                                        statusMessage = oNodeLista.Attributes["statusMessage"].Value.ToString();
                                                    }

                                                    outputXMLDoc.RemoveAll();

                                                    // An error or warning on the add is shown in a modal
                                                    // ErrorSummary dialog and written to the log. The
                                                    // loop then continues with the next level, so a
                                                    // failed parent level does not stop deeper levels
                                                    // from being tried.
                                                    if (statusSeveritya == "Error" || statusSeveritya == "Warn" || statusSeveritya == "warning")
                                                    {
                                                        ErrorSummary summary = new ErrorSummary(statusMessage);
                                                        summary.ShowDialog();
                                                        CommonUtilities.WriteErrorLog(statusMessage);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Exceptions from sending the add request or parsing
                                                    // its response are logged with their stack trace and
                                                    // swallowed. Later levels and rows still proceed.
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
                    // Cancellation during this pass returns null, even though some parent items
                    // may already have been added to the company file.
                    return null;
                }
            }
            // Returns the entries for the caller to send. This method sends only the parent levels
            // to QuickBooks, not the service items built from the rows themselves.
            return coll;
        }
    }
}
