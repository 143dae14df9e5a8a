/*
 * Turns each row of an imported DataTable into an other-charge item entry, then makes sure every
 * level of each row's parent path exists in the open QuickBooks company. The first pass checks
 * column values against fixed length limits and asks the user, through
 * CommonUtilities.ShowMessage, how to handle each over-long or invalid value. It also converts
 * prices from gross to net when tax is marked as included. Accepted rows are collected and their
 * parent path is remembered per row. The second pass sends a QBXML ItemQuery for each level of
 * that path, and an ItemOtherChargeAdd for any level the query does not report cleanly. Both
 * passes poll the importer form's background worker and return null on cancellation, and a No
 * answer to any prompt ends the whole import with null.
 */
using System;
using System.Data;
using System.Xml;
using Streams;
using EDI.Constant;
using System.Security.Cryptography;
using System.Xml.Serialization;
using QuickBookEntities;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;


namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the prompt state for one import. Callers reach it through GetInstance, so isIgnoreAll
    /// lives on one shared object between calls until ImportItemOtherChargeData resets it.
    /// </summary>
    public class ImportItemOtherChargeClass
    {
        /// <summary>
        /// Backing field for GetInstance. It stays null until the first call creates the instance,
        /// and after that every call returns that same object.
        /// </summary>
        private static ImportItemOtherChargeClass m_ImportItemOtherChargeClass;
        /// <summary>
        /// Set when the user answers Abort to any prompt. From then on, every later over-long or
        /// invalid value, in this row and in later rows, is kept as typed without asking again.
        /// Reset at the start of each ImportItemOtherChargeData call.
        /// </summary>
        public bool isIgnoreAll = false;
        /// <summary>
        /// Cleared together with isIgnoreAll at the start of each import.
        /// </summary>
        public bool isQuit = false;
        public ImportItemOtherChargeClass() { }
        public static ImportItemOtherChargeClass GetInstance()
        {
            if (m_ImportItemOtherChargeClass == null)
                m_ImportItemOtherChargeClass = new ImportItemOtherChargeClass();
            return m_ImportItemOtherChargeClass;
        }

        /// <summary>
        /// Builds one ItemOtherChargeQBEntry per accepted row and returns them all. It returns null
        /// instead when the user answers No to a prompt, when the background worker is cancelled in
        /// either pass, or when a row reaches the settings check with defaultSettings null. Every
        /// column is optional: a field is read only when dt has a column of that exact name and the
        /// cell text is not empty. QBFileName names the company file used for tax lookups and for
        /// the desktop session in the second pass. Parent levels are created in QuickBooks before
        /// this method returns.
        /// </summary>
        public ItemOtherChargeQBEntryCollection ImportItemOtherChargeData(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            // Entries accepted by the first pass. They are returned only if both passes finish
            // without a cancellation or a No answer.
            ItemOtherChargeQBEntryCollection ItemOtherChargeQBEntryCollections = new ItemOtherChargeQBEntryCollection();
            // Maps each accepted row to its ParentFullName text, so the second pass creates
            // parents only for rows that reached the collection. Rows dropped by Cancel or by the
            // empty-row check never get a key.
            System.Collections.Generic.Dictionary<DataRow, string> acceptedParentNames = new System.Collections.Generic.Dictionary<DataRow, string>();

            // The instance is shared, so answers from an earlier import must not carry over into
            // this one.
            isIgnoreAll = false;
            isQuit = false;

            // Both counters start at 1 so the first row reports its own position. With 4 rows, row
            // 1 reports 25% and row 4 reports 100%. importrowcount also feeds the "1 of 4 records"
            // status text.
            int importrowcount = 1;
            int updaterowcount = 1;
            // Requires the form registered as TransactionImporter to be open. OpenForms returns
            // null for an unknown name, which would make the first CancellationPending check
            // throw. Both passes poll this worker's cancellation flag once per row.
            BackgroundWorker bgWorker = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            
            // First pass: validates and maps each row. A continue anywhere below drops only the
            // current row, while a return null drops the whole result.
            foreach (DataRow dr in dt.Rows)
            {
                // Cancellation is checked before each row, so a cancel takes effect at the next
                // row boundary, not in the middle of one.
                if (!bgWorker.CancellationPending)
                {
                    // Pauses 100 ms per row, so 200 rows add at least 20 seconds to this pass.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer percent of rows started: row 3 of 8 gives 3 * 100 / 8 = 37.
                        // Exceptions from ReportProgress, such as when the worker is not set to
                        // report progress, are swallowed so that progress reporting never stops
                        // the import.
                        bgWorker.ReportProgress(importrowcount * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    {
                    }
                    // The status text and the counter both advance before the empty-row check, so
                    // skipped empty rows still count toward progress.
                    CommonUtilities.GetInstance().ValidateRowCount = importrowcount + " of " + dt.Rows.Count + " records";
                    importrowcount++;

                    #region Checking count if count is equal to column count then not importing that row(for avoiding empty rows)
                    // A row is skipped only when every cell is DBNull. An empty string is not
                    // null, so a row of blank strings goes on and simply sets no fields.
                    try
                    {
                        int allColumns = 0;
                        bool ifColumnIsNull = false;
                        // The flag ends true only if the last column is null and every column
                        // before it was null too. With 3 columns all null, allColumns reaches 3
                        // and the row is skipped. With the middle cell filled, it reaches only 2
                        // and the row is kept.
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            ifColumnIsNull = dr.IsNull(dt.Columns[j]);

                            if (ifColumnIsNull)
                            {
                                allColumns++;
                                // Until every column seen so far has been null, the flag is
                                // cleared again, so a null last cell on its own doesn't mark the
                                // row as empty.
                                if (allColumns != dt.Columns.Count)
                                {
                                    ifColumnIsNull = false;
                                }
                            }
                        }
                        // A table with zero columns never skips a row: the flag stays false even
                        // though allColumns equals the column count of 0.
                        if (ifColumnIsNull == true && (allColumns == dt.Columns.Count))
                        {
                            continue;
                        }
                    }
                    catch
                    {
                    }
                    #endregion
                    string CountryVersion = string.Empty;
                    // The entry built from this row. Each column below fills one part of it, and
                    // it joins the collection only after every field has been handled without a
                    // Cancel or No.
                    ItemOtherChargeQBEntry ItemOtherChargeAdd = new ItemOtherChargeQBEntry() ;


                    // Names longer than 31 characters prompt the user. Cancel drops the row, No
                    // ends the import with null, Ignore keeps the first 31 characters, and Abort
                    // keeps the full name and turns on isIgnoreAll. A 35-character name answered
                    // with Ignore becomes its first 31 characters.
                    if (dt.Columns.Contains("Name") && dr["Name"].ToString() != string.Empty)
                    {
                        if (dr["Name"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                // ShowMessage returns a DialogResult, and its name is compared as
                                // text below. The same Cancel, No, Ignore and Abort handling
                                // recurs for every checked field in this method.
                                DialogResult dlg= CommonUtilities.ShowMessage("This Name (" + dr["Name"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if(Convert.ToString(dlg)=="Cancel")
                                {
                                    // Cancel drops only this row. Fields already set on its entry
                                    // are discarded with it, and nothing is recorded for the
                                    // second pass.
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    // No ends the whole import: the entries collected so far are
                                    // discarded and the parent-creation pass never runs.
                                    return null;
                                }
                                else
                                {
                                     // Ignore and Abort are tested separately. Any other answer
                                     // matches neither, which leaves Name unset while the row
                                     // still goes on.
                                     if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        ItemOtherChargeAdd.Name = dr["Name"].ToString().Substring(0, 31);
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        // Abort doubles as "ignore all": later length and format
                                        // checks skip their prompts because isIgnoreAll is now
                                        // true.
                                        isIgnoreAll = true;
                                        ItemOtherChargeAdd.Name = dr["Name"].ToString();
                                    }
                                }
                            }
                            else
                            {
                                // With isIgnoreAll already set, the over-long name is kept whole
                                // without asking.
                                ItemOtherChargeAdd.Name = dr["Name"].ToString();
                            }
                        }
                        else
                        {
                            // Names of 31 characters or fewer are stored unchanged, including any
                            // surrounding spaces.
                            ItemOtherChargeAdd.Name = dr["Name"].ToString();
                        }
                    }


                    // Bar code values over 50 characters prompt the same way as names. The value
                    // kept is wrapped in a BarCode object rather than assigned as text.
                    if (dt.Columns.Contains("BarCodeValue") && dr["BarCodeValue"].ToString() != string.Empty)
                    {
                        if (dr["BarCodeValue"].ToString().Length > 50)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg= CommonUtilities.ShowMessage("This BarCodeValue (" + dr["BarCodeValue"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        ItemOtherChargeAdd.BarCode = new BarCode(dr["BarCodeValue"].ToString());
                                        if (ItemOtherChargeAdd.BarCode.BarCodeValue == null)
                                        {
                                            ItemOtherChargeAdd = null;
                                        }
                                        else
                                        {
                                            // Ignore rebuilds the bar code from the first 50
                                            // characters, so a 60-character value keeps characters
                                            // 1 to 50.
                                            ItemOtherChargeAdd.BarCode = new BarCode(dr["BarCodeValue"].ToString().Substring(0, 50));
                                        }
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ItemOtherChargeAdd.BarCode = new BarCode(dr["BarCodeValue"].ToString());
                                        if (ItemOtherChargeAdd.BarCode.BarCodeValue == null)
                                        {
                                            ItemOtherChargeAdd = null;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // After an earlier Abort, the over-long bar code is kept whole
                                // with no prompt.
                                ItemOtherChargeAdd.BarCode = new BarCode(dr["BarCodeValue"].ToString());
                            }
                        }
                        else
                        {
                            // Values of 50 characters or fewer go straight into a new BarCode.
                            ItemOtherChargeAdd.BarCode = new BarCode(dr["BarCodeValue"].ToString());
                        }
                    }
                    // A present IsActive column reaches parsing unless the cell is empty or
                    // "<None>".
                    if (dt.Columns.Contains("IsActive"))
                    {
                       
                        if (dr["IsActive"].ToString() != "<None>" && dr["IsActive"].ToString() != string.Empty)
                        {
                            int Type;
                            // Integer text maps to a boolean string: 0 or any negative number
                            // gives "false", and any positive number gives "true", so "-2" becomes
                            // "false" and "7" becomes "true". Text that is not an integer, such as
                            // "1.0", goes on to the literal true/false match below.
                            if (int.TryParse(dr["IsActive"].ToString(), out Type))
                            {
                            
                                // Convert.ToInt32 parses the same text again. It cannot fail here,
                                // because int.TryParse has just accepted the text under the same
                                // culture.
                                ItemOtherChargeAdd.IsActive =  (Convert.ToInt32(dr["IsActive"].ToString()) <= 0) ? "false" : "true"; 
                            }
                            else
                            {
                                // Becomes non-empty only when the text is neither true nor false,
                                // and that triggers the prompt below.
                                string isStringOk = string.Empty;
                                // Text values are matched case-insensitively and stored
                                // lower-cased. Any other text raises the
                                // invalid prompt.
                                if (dr["IsActive"].ToString().ToLower() == "true")
                                {
                                    ItemOtherChargeAdd.IsActive = dr["IsActive"].ToString().ToLower();
                                }
                                else if (dr["IsActive"].ToString().ToLower() == "false")
                                {
                                    ItemOtherChargeAdd.IsActive = dr["IsActive"].ToString().ToLower();
                                }
                                else
                                {
                                    isStringOk = "invalid";
                                }
                                // Reached only for text that is neither an integer nor true/false
                                // in any letter case. For IsActive there is nothing to truncate,
                                // so Ignore and Abort both keep the text as typed.
                                if (isStringOk != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlg=  CommonUtilities.ShowMessage("This IsActive (" + dr["IsActive"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                     if (Convert.ToString(dlg) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(dlg) == "No")
                                        {
                                            return null;
                                        }
                                        else
                                        {
                                            if (Convert.ToString(dlg) == "Ignore")
                                            {
                                                // Ignore stores the unrecognised text unchanged, so
                                                // "yes" stays "yes".
                                                ItemOtherChargeAdd.IsActive =  dr["IsActive"].ToString();
                                            }
                                            if (Convert.ToString(dlg) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                ItemOtherChargeAdd.IsActive = dr["IsActive"].ToString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // After an earlier Abort, unrecognised text is stored
                                        // without asking.
                                        ItemOtherChargeAdd.IsActive = dr["IsActive"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    

                    // Class full names over 159 characters prompt. Ignore keeps the first 159
                    // characters and Abort keeps the whole text, each wrapped in a ClassRef.
                    if (dt.Columns.Contains("ClassRefFullName") && dr["ClassRefFullName"].ToString() != string.Empty)
                    {
                        if (dr["ClassRefFullName"].ToString().Length > 159)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg = CommonUtilities.ShowMessage("This Class FullName (" + dr["ClassRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        ItemOtherChargeAdd.ClassRef = new ClassRef(dr["ClassRefFullName"].ToString());
                                        if (ItemOtherChargeAdd.ClassRef.FullName == null)
                                        {
                                            ItemOtherChargeAdd.ClassRef.FullName = null;
                                        }
                                        else
                                        {
                                            ItemOtherChargeAdd.ClassRef = new ClassRef(dr["ClassRefFullName"].ToString().Substring(0, 159));
                                        }
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ItemOtherChargeAdd.ClassRef = new ClassRef(dr["ClassRefFullName"].ToString());
                                        if (ItemOtherChargeAdd.ClassRef.FullName == null)
                                        {
                                            ItemOtherChargeAdd.ClassRef.FullName = null;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // After an earlier Abort, the full class name is kept without
                                // asking.
                                ItemOtherChargeAdd.ClassRef = new ClassRef(dr["ClassRefFullName"].ToString());
                                if (ItemOtherChargeAdd.ClassRef.FullName == null)
                                {
                                    ItemOtherChargeAdd.ClassRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            // Class names of up to 159 characters are wrapped unchanged.
                            ItemOtherChargeAdd.ClassRef = new ClassRef(dr["ClassRefFullName"].ToString());
                            if (ItemOtherChargeAdd.ClassRef.FullName == null)
                            {
                                ItemOtherChargeAdd.ClassRef.FullName = null;
                            }
                        }
                    }
                    // The 31-character limit applies to the whole ParentFullName text, colons
                    // included, so "Fees:Shipping:Local" counts as 19 characters. The value kept
                    // here is what the second pass splits into path levels.
                    if (dt.Columns.Contains("ParentFullName") && dr["ParentFullName"].ToString() != string.Empty)
                    {
                        if (dr["ParentFullName"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg = CommonUtilities.ShowMessage("This Parent FullName (" + dr["ParentFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        ItemOtherChargeAdd.ParentRef = new ParentRef(dr["ParentFullName"].ToString());
                                        if (ItemOtherChargeAdd.ParentRef.FullName == null)
                                        {
                                            ItemOtherChargeAdd.ParentRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore keeps the first 31 characters of the whole
                                            // path, which can cut a level name in the middle. The
                                            // second pass then works on the shortened path.
                                            ItemOtherChargeAdd.ParentRef = new ParentRef(dr["ParentFullName"].ToString().Substring(0, 31));
                                        }
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ItemOtherChargeAdd.ParentRef = new ParentRef(dr["ParentFullName"].ToString());
                                        if (ItemOtherChargeAdd.ParentRef.FullName == null)
                                        {
                                            ItemOtherChargeAdd.ParentRef.FullName = null;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                ItemOtherChargeAdd.ParentRef = new ParentRef(dr["ParentFullName"].ToString());
                                if (ItemOtherChargeAdd.ParentRef.FullName == null)
                                {
                                    ItemOtherChargeAdd.ParentRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            // Paths of up to 31 characters are kept as written, colons included.
                            ItemOtherChargeAdd.ParentRef = new ParentRef(dr["ParentFullName"].ToString());
                            if (ItemOtherChargeAdd.ParentRef.FullName == null)
                            {
                                ItemOtherChargeAdd.ParentRef.FullName = null;
                            }
                        }
                    }
                    // Parsed like IsActive: integers of 0 or below give "false", positive ones
                    // give "true", and text true/false in any case is lower-cased, so "TRUE"
                    // becomes "true". This block must run before the price blocks below, because
                    // they read IsTaxIncluded.
                    if (dt.Columns.Contains("IsTaxInclude"))
                    {
                       
                        if (dr["IsTaxInclude"].ToString() != "<None>" && dr["IsTaxInclude"].ToString() != string.Empty)
                        {
                            int Type;
                            if (int.TryParse(dr["IsTaxInclude"].ToString(), out Type))
                            {
                              
                                        // Same integer rule as IsActive: "0" gives "false" and "2"
                                        // gives "true".
                                        ItemOtherChargeAdd.IsTaxIncluded =  (Convert.ToInt32(dr["IsTaxInclude"].ToString()) <= 0) ? "false" : "true";
                                   
                            }
                            else
                            {
                                // Any other text, such as "Y", raises the invalid prompt. Ignore
                                // or Abort store it as typed, and since it is neither "true" nor
                                // "1", it later leaves prices unconverted.
                                string isStringOk = string.Empty;
                                if (dr["IsTaxInclude"].ToString().ToLower() == "true")
                                {
                                    ItemOtherChargeAdd.IsTaxIncluded = dr["IsTaxInclude"].ToString().ToLower();
                                }
                                else if (dr["IsTaxInclude"].ToString().ToLower() == "false")
                                {
                                    ItemOtherChargeAdd.IsTaxIncluded = dr["IsTaxInclude"].ToString().ToLower();
                                }
                                else
                                {
                                    isStringOk = "invalid";
                                }
                                if (isStringOk != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlg=    CommonUtilities.ShowMessage("This IsTaxInclude (" + dr["IsTaxInclude"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                          if (Convert.ToString(dlg) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(dlg) == "No")
                                        {
                                            return null;
                                        }
                                        else
                                        {
                                            if (Convert.ToString(dlg) == "Ignore")
                                            {
                                                ItemOtherChargeAdd.IsTaxIncluded = dr["IsTaxInclude"].ToString();
                                            }
                                            if (Convert.ToString(dlg) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                ItemOtherChargeAdd.IsTaxIncluded = dr["IsTaxInclude"].ToString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // After an earlier Abort, the unrecognised text is stored
                                        // without asking.
                                        ItemOtherChargeAdd.IsTaxIncluded = dr["IsTaxInclude"].ToString();
                                    }
                                }
                            }
                        }
                    }
                  
                    // Sales tax code names are limited to 3 characters here. The same prompt
                    // handling applies, and the kept text is wrapped in a SalesTaxCodeRef.
                    if (dt.Columns.Contains("SalesTaxCodeFullName") && dr["SalesTaxCodeFullName"].ToString() != string.Empty)
                    {
                        if (dr["SalesTaxCodeFullName"].ToString().Length > 3)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg = CommonUtilities.ShowMessage("This SalesTaxCode FullName (" + dr["SalesTaxCodeFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        ItemOtherChargeAdd.SalesTaxCodeRef = new SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                                        if (ItemOtherChargeAdd.SalesTaxCodeRef.FullName == null)
                                        {
                                            ItemOtherChargeAdd.SalesTaxCodeRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore keeps the first 3 characters, so "ABCD"
                                            // becomes "ABC".
                                            ItemOtherChargeAdd.SalesTaxCodeRef = new SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString().Substring(0, 3));
                                        }
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ItemOtherChargeAdd.SalesTaxCodeRef = new SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                                        if (ItemOtherChargeAdd.SalesTaxCodeRef.FullName == null)
                                        {
                                            ItemOtherChargeAdd.SalesTaxCodeRef.FullName = null;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                ItemOtherChargeAdd.SalesTaxCodeRef = new SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                                if (ItemOtherChargeAdd.SalesTaxCodeRef.FullName == null)
                                {
                                    ItemOtherChargeAdd.SalesTaxCodeRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            // Codes of up to 3 characters are wrapped unchanged.
                            ItemOtherChargeAdd.SalesTaxCodeRef = new SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                            if (ItemOtherChargeAdd.SalesTaxCodeRef.FullName == null)
                            {
                                ItemOtherChargeAdd.SalesTaxCodeRef.FullName = null;
                            }
                        }
                    }
                    // Checked once per row, after that row's prompts. A null defaultSettings ends
                    // the import on the first row that gets this far, after logging and showing
                    // the message looked up by its code.
                    if (defaultSettings == null)
                    {
                        CommonUtilities.WriteErrorLog(MessageCodes.GetValue("Weltevia Axis MSG098"));
                        System.Windows.Forms.MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG098"), "Weltevia Axis", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return null;
                    }
                    string strTaxCode = string.Empty;
                    string strCAItemTaxCode = string.Empty;
                    // When GrossToNet is "1" and the row has a tax code, two lookups run against
                    // the company file for this row. Otherwise strTaxCode stays empty, which turns
                    // off the gross-to-net conversion for every price of this row.
                    if (defaultSettings.GrossToNet == "1")
                    {
                        if (dt.Columns.Contains("SalesTaxCodeFullName") && dr["SalesTaxCodeFullName"].ToString() != string.Empty)
                        {
                            string salesTaxCode = dr["SalesTaxCodeFullName"].ToString();
                            // The name returned for the row's code is the input of the rate
                            // lookup. The resulting rate text ends up in strTaxCode and is later
                            // parsed as a percentage.
                            strCAItemTaxCode = QBCommonUtilities.GetItemSaleTaxFullName(QBFileName, salesTaxCode);
                            strTaxCode = QBCommonUtilities.GetTaxRateFromSalesTaxCode(QBFileName, strCAItemTaxCode);
                        }
                    }

                    // Collects the single-account price fields. It is attached to the entry only
                    // if at least one of them gets a value.
                    SalesOrPurchase salesOrPurchase = new SalesOrPurchase();
                    // Descriptions over 4095 characters prompt, with the usual answers.
                    if (dt.Columns.Contains("SalesOrPurchaseDesc") && dr["SalesOrPurchaseDesc"].ToString() != string.Empty)
                    {
                        if (dr["SalesOrPurchaseDesc"].ToString().Length > 4095)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg = CommonUtilities.ShowMessage("This SalesOrPurchaseDesc (" + dr["SalesOrPurchaseDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        // Ignore keeps the first 4095 characters.
                                        salesOrPurchase.Desc = dr["SalesOrPurchaseDesc"].ToString().Substring(0, 4095);
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        salesOrPurchase.Desc = dr["SalesOrPurchaseDesc"].ToString();
                                    }
                                }
                            }
                            else
                            {
                                salesOrPurchase.Desc = dr["SalesOrPurchaseDesc"].ToString();
                            }
                        }
                        else
                        {
                            salesOrPurchase.Desc = dr["SalesOrPurchaseDesc"].ToString();
                        }
                    }
                    
                    // Text that doesn't parse as a decimal under the current culture prompts.
                    // Ignore, Abort or an earlier Abort keep the text as typed, since there is no
                    // number to reformat.
                    if (dt.Columns.Contains("SalesOrPurchasePrice") && dr["SalesOrPurchasePrice"].ToString() != string.Empty)
                    {
                        decimal price = 0;
                        if (!decimal.TryParse(dr["SalesOrPurchasePrice"].ToString(), out price))
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg = CommonUtilities.ShowMessage("This SalesOrPurchasePrice ( " + dr["SalesOrPurchasePrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        // The unparsed text is stored as is, so a value like "ten"
                                        // is stored as the text "ten".
                                        string balance = dr["SalesOrPurchasePrice"].ToString();
                                        salesOrPurchase.Price = balance;
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string balance = dr["SalesOrPurchasePrice"].ToString();
                                        salesOrPurchase.Price = balance;
                                    }
                                }
                            }
                            else
                            {
                                // After an earlier Abort, unparseable prices are kept as typed
                                // with no prompt.
                                string balance = dr["SalesOrPurchasePrice"].ToString();
                                salesOrPurchase.Price = balance;
                            }
                        }
                        else
                        {
                            // A parsed price goes through gross-to-net only when GrossToNet is
                            // "1", a tax rate was found, and IsTaxIncluded is "true" or "1". Every
                            // other case falls through to the fixed-width format.
                            if (defaultSettings.GrossToNet == "1")
                            {
                                if (strTaxCode != string.Empty)
                                {
                                    if (ItemOtherChargeAdd.IsTaxIncluded != null && ItemOtherChargeAdd.IsTaxIncluded != string.Empty)
                                    {
                                        if (ItemOtherChargeAdd.IsTaxIncluded == "true" || ItemOtherChargeAdd.IsTaxIncluded == "1")
                                        {
                                            // NetValue holds the parsed cell value, which is the
                                            // tax-inclusive amount, before the tax is divided out.
                                            decimal NetValue = Convert.ToDecimal(dr["SalesOrPurchasePrice"].ToString());
                                            // Only AU, UK and CA company versions divide out the
                                            // tax. Example: 110 with a rate of 10 gives 110 / (1 +
                                            // 10 / 100) = 100. For any other version, price still
                                            // holds the parsed gross value, and that value is
                                            // rounded and stored.
                                            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" ||  CommonUtilities.GetInstance().CountryVersion == "CA")
                                            {
                                                // The rate text is parsed with the invariant
                                                // culture, so it must use "." as the decimal point.
                                                // The price itself was parsed with the current
                                                // culture.
                                                decimal tax = Convert.ToDecimal(strTaxCode, CultureInfo.InvariantCulture);
                                                price = NetValue / (decimal.One + tax / 100); 
                                            }
                                            // Rounded to 5 decimal places, so 12.3456789 becomes
                                            // 12.34568.
                                            salesOrPurchase.Price = Convert.ToString(Math.Round(price, 5));
                                           
                                        }
                                    }
                                }
                                // Reached when no conversion applied. The format pads to six
                                // integer digits and two decimals, so 12.5 becomes 000012.50,
                                // while 1234567.891 keeps all seven integer digits as 1234567.89.
                                if (salesOrPurchase.Price == null)
                                {
                                    salesOrPurchase.Price = String.Format("{0:000000.00}", Convert.ToDouble(dr["SalesOrPurchasePrice"].ToString()));
                                }
                            }
                            else
                            {
                                // Without GrossToNet, the parsed price is only reformatted, so 7
                                // becomes 000007.00 in the current culture's notation.
                                salesOrPurchase.Price = String.Format("{0:000000.00}", Convert.ToDouble(dr["SalesOrPurchasePrice"].ToString()));
                            }
                        }
                        
                    }
                    
                    // Only the length is checked, up to 15 characters. The text is never parsed,
                    // so a non-numeric percentage is stored unchanged.
                    if (dt.Columns.Contains("SalesOrPurchasePricePercent") && dr["SalesOrPurchasePricePercent"].ToString() != string.Empty)
                    {
                        if (dr["SalesOrPurchasePricePercent"].ToString().Length > 15)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg = CommonUtilities.ShowMessage("This SalesOrPurchase PricePercent (" + dr["SalesOrPurchasePricePercent"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        // Ignore keeps the first 15 characters of the percentage
                                        // text.
                                        salesOrPurchase.PricePercent = dr["SalesOrPurchasePricePercent"].ToString().Substring(0, 15);
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        salesOrPurchase.PricePercent = dr["SalesOrPurchasePricePercent"].ToString();
                                    }
                                }
                            }
                            else
                            {
                                salesOrPurchase.PricePercent = dr["SalesOrPurchasePricePercent"].ToString();
                            }
                        }
                        else
                        {
                            salesOrPurchase.PricePercent = dr["SalesOrPurchasePricePercent"].ToString();
                        }
                    }

                    // Account full names over 159 characters prompt. Ignore keeps the first 159
                    // characters, wrapped in an AccountRef.
                    if (dt.Columns.Contains("SalesOrPurchaseAccountFullName") && dr["SalesOrPurchaseAccountFullName"].ToString() != string.Empty)
                    {
                        if (dr["SalesOrPurchaseAccountFullName"].ToString().Length > 159)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg = CommonUtilities.ShowMessage("This SalesOrPurchase Account FullName (" + dr["SalesOrPurchaseAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        salesOrPurchase.AccountRef = new AccountRef(dr["SalesOrPurchaseAccountFullName"].ToString());
                                        if (salesOrPurchase.AccountRef.FullName == null)
                                        {
                                            salesOrPurchase.AccountRef.FullName = null;
                                        }
                                        else
                                        {
                                            salesOrPurchase.AccountRef = new AccountRef(dr["SalesOrPurchaseAccountFullName"].ToString().Substring(0, 159));
                                        }
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        salesOrPurchase.AccountRef = new AccountRef(dr["SalesOrPurchaseAccountFullName"].ToString());
                                        if (salesOrPurchase.AccountRef.FullName == null)
                                        {
                                            salesOrPurchase.AccountRef.FullName = null;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // After an earlier Abort, the full account name is kept.
                                salesOrPurchase.AccountRef = new AccountRef(dr["SalesOrPurchaseAccountFullName"].ToString());
                                if (salesOrPurchase.AccountRef.FullName == null)
                                {
                                    salesOrPurchase.AccountRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            salesOrPurchase.AccountRef = new AccountRef(dr["SalesOrPurchaseAccountFullName"].ToString());
                            if (salesOrPurchase.AccountRef.FullName == null)
                            {
                                salesOrPurchase.AccountRef.FullName = null;
                            }
                        }
                    }
                    

                    // Empty SalesOrPurchase groups are left off, so a row with only
                    // SalesAndPurchase columns gets no SalesOrPurchase entry.
                    if ((salesOrPurchase.AccountRef != null) || (salesOrPurchase.Desc != null) || (salesOrPurchase.Price != null) || (salesOrPurchase.PricePercent != null))
                    {
                        ItemOtherChargeAdd.SalesOrPurchase.Add(salesOrPurchase);
                    }


                    // Collects the separate sales and purchase fields. Like SalesOrPurchase, it is
                    // attached only if any of its fields is set.
                    SalesAndPurchase SalesAndPurchase = new SalesAndPurchase();
                    // Sales descriptions over 4095 characters prompt, with the usual answers.
                    if (dt.Columns.Contains("SalesAndPurchaseSalesDesc") && dr["SalesAndPurchaseSalesDesc"].ToString() != string.Empty)
                    {
                        if (dr["SalesAndPurchaseSalesDesc"].ToString().Length > 4095)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg = CommonUtilities.ShowMessage("This SalesAndPurchaseSalesDesc (" + dr["SalesAndPurchaseSalesDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        // Ignore keeps the first 4095 characters.
                                        SalesAndPurchase.SalesDesc = dr["SalesAndPurchaseSalesDesc"].ToString().Substring(0, 4095);
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SalesAndPurchase.SalesDesc = dr["SalesAndPurchaseSalesDesc"].ToString();
                                    }
                                }
                            }
                            else
                            {
                                SalesAndPurchase.SalesDesc = dr["SalesAndPurchaseSalesDesc"].ToString();
                            }
                        }
                        else
                        {
                            SalesAndPurchase.SalesDesc = dr["SalesAndPurchaseSalesDesc"].ToString();
                        }
                    }

                    // The sales price follows the same parse, prompt and gross-to-net rules as
                    // SalesOrPurchasePrice.
                    if (dt.Columns.Contains("SalesAndPurchaseSalesPrice") && dr["SalesAndPurchaseSalesPrice"].ToString() != string.Empty)
                    {
                        decimal price = 0;
                        if (!decimal.TryParse(dr["SalesAndPurchaseSalesPrice"].ToString(), out price))
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg = CommonUtilities.ShowMessage("This SalesAndPurchaseSalesPrice ( " + dr["SalesAndPurchaseSalesPrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        string balance = dr["SalesAndPurchaseSalesPrice"].ToString();
                                        // Under Ignore or Abort, unparseable sales prices are
                                        // stored as typed.
                                        SalesAndPurchase.SalesPrice = balance;
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string balance = dr["SalesAndPurchaseSalesPrice"].ToString();
                                        SalesAndPurchase.SalesPrice = balance;
                                    }
                                }
                            }
                            else
                            {
                                string balance = dr["SalesAndPurchaseSalesPrice"].ToString();
                                SalesAndPurchase.SalesPrice = balance;
                            }
                        }
                        else
                        {
                            if (defaultSettings.GrossToNet == "1")
                            {
                                if (strTaxCode != string.Empty)
                                {
                                    if (ItemOtherChargeAdd.IsTaxIncluded != null && ItemOtherChargeAdd.IsTaxIncluded != string.Empty)
                                    {
                                        if (ItemOtherChargeAdd.IsTaxIncluded == "true" || ItemOtherChargeAdd.IsTaxIncluded == "1")
                                        {
                                            decimal NetValue = Convert.ToDecimal(dr["SalesAndPurchaseSalesPrice"].ToString());
                                            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                                            {
                                                decimal tax = Convert.ToDecimal(strTaxCode, CultureInfo.InvariantCulture);
                                                // Example: 55 with a rate of 10 gives 55 / 1.1 = 50.
                                                price = NetValue / (decimal.One + tax / 100);
                                            }
                                            SalesAndPurchase.SalesPrice = Convert.ToString(Math.Round(price, 5));
                                        }
                                    }
                                }
                                if (SalesAndPurchase.SalesPrice == null)
                                {
                                    // Fallback fixed-width format used when no conversion applied,
                                    // as for the single-account price.
                                    SalesAndPurchase.SalesPrice = String.Format("{0:000000.00}", Convert.ToDouble(dr["SalesAndPurchaseSalesPrice"].ToString()));
                                }
                            }
                            else
                            {
                                SalesAndPurchase.SalesPrice = String.Format("{0:000000.00}", Convert.ToDouble(dr["SalesAndPurchaseSalesPrice"].ToString()));
                            }
                        }
                        
                    }

                    // Income account names over 159 characters prompt, with the usual answers.
                    if (dt.Columns.Contains("SalesAndPurchaseIncomeAccountFullName") && dr["SalesAndPurchaseIncomeAccountFullName"].ToString() != string.Empty)
                    {
                        if (dr["SalesAndPurchaseIncomeAccountFullName"].ToString().Length > 159)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg = CommonUtilities.ShowMessage("This SalesAndPurchaseIncomeAccountFullName (" + dr["SalesAndPurchaseIncomeAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        SalesAndPurchase.IncomeAccountRef = new IncomeAccountRef(dr["SalesAndPurchaseIncomeAccountFullName"].ToString());
                                        if (SalesAndPurchase.IncomeAccountRef.FullName == null)
                                        {
                                            SalesAndPurchase.IncomeAccountRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore keeps the first 159 characters of the income
                                            // account name.
                                            SalesAndPurchase.IncomeAccountRef = new IncomeAccountRef(dr["SalesAndPurchaseIncomeAccountFullName"].ToString().Substring(0, 159));
                                        }
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SalesAndPurchase.IncomeAccountRef = new IncomeAccountRef(dr["SalesAndPurchaseIncomeAccountFullName"].ToString());
                                        if (SalesAndPurchase.IncomeAccountRef.FullName == null)
                                        {
                                            SalesAndPurchase.IncomeAccountRef.FullName = null;
                                        }

                                    }
                                }
                            }
                            else
                            {
                                SalesAndPurchase.IncomeAccountRef = new IncomeAccountRef(dr["SalesAndPurchaseIncomeAccountFullName"].ToString());
                                if (SalesAndPurchase.IncomeAccountRef.FullName == null)
                                {
                                    SalesAndPurchase.IncomeAccountRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            SalesAndPurchase.IncomeAccountRef = new IncomeAccountRef(dr["SalesAndPurchaseIncomeAccountFullName"].ToString());
                            if (SalesAndPurchase.IncomeAccountRef.FullName == null)
                            {
                                SalesAndPurchase.IncomeAccountRef.FullName = null;
                            }
                        }
                    }

                    // Purchase descriptions over 4095 characters prompt, with the usual answers.
                    if (dt.Columns.Contains("SalesAndPurchasePurchaseDesc") && dr["SalesAndPurchasePurchaseDesc"].ToString() != string.Empty)
                    {
                        if (dr["SalesAndPurchasePurchaseDesc"].ToString().Length > 4095)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg = CommonUtilities.ShowMessage("This SalesAndPurchasePurchaseDesc (" + dr["SalesAndPurchasePurchaseDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        // Ignore keeps the first 4095 characters.
                                        SalesAndPurchase.PurchaseDesc = dr["SalesAndPurchasePurchaseDesc"].ToString().Substring(0, 4095);
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SalesAndPurchase.PurchaseDesc = dr["SalesAndPurchasePurchaseDesc"].ToString();
                                    }
                                }
                            }
                            else
                            {
                                SalesAndPurchase.PurchaseDesc = dr["SalesAndPurchasePurchaseDesc"].ToString();
                            }
                        }
                        else
                        {
                            SalesAndPurchase.PurchaseDesc = dr["SalesAndPurchasePurchaseDesc"].ToString();
                        }
                    }

                    // The purchase cost uses the same parse, prompt and gross-to-net rules as the
                    // sales price. Its rate comes from the row's SalesTaxCodeFullName, not from
                    // SalesAndPurchasePurchaseTaxCodeFullName.
                    if (dt.Columns.Contains("SalesAndPurchasePurchaseCost") && dr["SalesAndPurchasePurchaseCost"].ToString() != string.Empty)
                    {
                        decimal price = 0;
                        if (!decimal.TryParse(dr["SalesAndPurchasePurchaseCost"].ToString(), out price))
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg = CommonUtilities.ShowMessage("This SalesAndPurchasePurchaseCost ( " + dr["SalesAndPurchasePurchaseCost"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        string balance = dr["SalesAndPurchasePurchaseCost"].ToString();
                                        SalesAndPurchase.PurchaseCost = balance;
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string balance = dr["SalesAndPurchasePurchaseCost"].ToString();
                                        SalesAndPurchase.PurchaseCost = balance;
                                    }
                                }
                            }
                            else
                            {
                                string balance = dr["SalesAndPurchasePurchaseCost"].ToString();
                                SalesAndPurchase.PurchaseCost = balance;
                            }
                        }
                        else
                        {
                            if (defaultSettings.GrossToNet == "1")
                            {
                                if (strTaxCode != string.Empty)
                                {
                                    if (ItemOtherChargeAdd.IsTaxIncluded != null && ItemOtherChargeAdd.IsTaxIncluded != string.Empty)
                                    {
                                        if (ItemOtherChargeAdd.IsTaxIncluded == "true" || ItemOtherChargeAdd.IsTaxIncluded == "1")
                                        {
                                            decimal NetValue = Convert.ToDecimal(dr["SalesAndPurchasePurchaseCost"].ToString());
                                            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                                            {
                                                decimal tax = Convert.ToDecimal(strTaxCode, CultureInfo.InvariantCulture);
                                                // Example: 115 at a rate of 15 gives 115 / 1.15 =
                                                // 100.
                                                price = NetValue / (decimal.One + tax / 100);
                                            }
                                            SalesAndPurchase.PurchaseCost = Convert.ToString(Math.Round(price, 5));
                                        }
                                    }
                                }
                                if (SalesAndPurchase.PurchaseCost == null)
                                {
                                    SalesAndPurchase.PurchaseCost = String.Format("{0:000000.00}", Convert.ToDouble(dr["SalesAndPurchasePurchaseCost"].ToString()));
                                }
                            }
                            else
                            {
                                // Without GrossToNet, a cost of 3.456 is stored as 000003.46,
                                // rounded by the format.
                                SalesAndPurchase.PurchaseCost = String.Format("{0:000000.00}", Convert.ToDouble(dr["SalesAndPurchasePurchaseCost"].ToString()));
                            }
                        }
                        
                    }
                    // Purchase tax codes are limited to 3 characters, like the sales tax code.
                    if (dt.Columns.Contains("SalesAndPurchasePurchaseTaxCodeFullName") && dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString() != string.Empty)
                    {
                        if (dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString().Length > 3)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg = CommonUtilities.ShowMessage("This SalesAndPurchasePurchaseTaxCodeFullName (" + dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        SalesAndPurchase.PurchaseTaxCodeRef = new PurchaseTaxCodeRef(dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString());
                                        if (SalesAndPurchase.PurchaseTaxCodeRef.FullName == null)
                                        {
                                            SalesAndPurchase.PurchaseTaxCodeRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore keeps the first 3 characters.
                                            SalesAndPurchase.PurchaseTaxCodeRef = new PurchaseTaxCodeRef(dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString().Substring(0, 3));
                                        }
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SalesAndPurchase.PurchaseTaxCodeRef = new PurchaseTaxCodeRef(dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString());
                                        if (SalesAndPurchase.PurchaseTaxCodeRef.FullName == null)
                                        {
                                            SalesAndPurchase.PurchaseTaxCodeRef.FullName = null;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                SalesAndPurchase.PurchaseTaxCodeRef = new PurchaseTaxCodeRef(dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString());
                                if (SalesAndPurchase.PurchaseTaxCodeRef.FullName == null)
                                {
                                    SalesAndPurchase.PurchaseTaxCodeRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            SalesAndPurchase.PurchaseTaxCodeRef = new PurchaseTaxCodeRef(dr["SalesAndPurchasePurchaseTaxCodeFullName"].ToString());
                            if (SalesAndPurchase.PurchaseTaxCodeRef.FullName == null)
                            {
                                SalesAndPurchase.PurchaseTaxCodeRef.FullName = null;
                            }
                        }
                    }

                    // Expense account names over 159 characters prompt, with the usual answers.
                    if (dt.Columns.Contains("SalesAndPurchaseExpenseAccountFullName") && dr["SalesAndPurchaseExpenseAccountFullName"].ToString() != string.Empty)
                    {
                        if (dr["SalesAndPurchaseExpenseAccountFullName"].ToString().Length > 159)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg = CommonUtilities.ShowMessage("This SalesAndPurchaseExpenseAccountFullName (" + dr["SalesAndPurchaseExpenseAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        SalesAndPurchase.ExpenseAccountRef = new ExpenseAccountRef(dr["SalesAndPurchaseExpenseAccountFullName"].ToString());
                                        if (SalesAndPurchase.ExpenseAccountRef.FullName == null)
                                        {
                                            SalesAndPurchase.ExpenseAccountRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore keeps the first 159 characters.
                                            SalesAndPurchase.ExpenseAccountRef = new ExpenseAccountRef(dr["SalesAndPurchaseExpenseAccountFullName"].ToString().Substring(0, 159));
                                        }
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SalesAndPurchase.ExpenseAccountRef = new ExpenseAccountRef(dr["SalesAndPurchaseExpenseAccountFullName"].ToString());
                                        if (SalesAndPurchase.ExpenseAccountRef.FullName == null)
                                        {
                                            SalesAndPurchase.ExpenseAccountRef.FullName = null;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                SalesAndPurchase.ExpenseAccountRef = new ExpenseAccountRef(dr["SalesAndPurchaseExpenseAccountFullName"].ToString());
                                if (SalesAndPurchase.ExpenseAccountRef.FullName == null)
                                {
                                    SalesAndPurchase.ExpenseAccountRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            SalesAndPurchase.ExpenseAccountRef = new ExpenseAccountRef(dr["SalesAndPurchaseExpenseAccountFullName"].ToString());
                            if (SalesAndPurchase.ExpenseAccountRef.FullName == null)
                            {
                                SalesAndPurchase.ExpenseAccountRef.FullName = null;
                            }
                        }
                    }

                    // Preferred vendor names allow 41 characters, more than the 31 used for item
                    // and parent names.
                    if (dt.Columns.Contains("SalesAndPurchasePrefVendorFullName") && dr["SalesAndPurchasePrefVendorFullName"].ToString() != string.Empty)
                    {
                        if (dr["SalesAndPurchasePrefVendorFullName"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult dlg = CommonUtilities.ShowMessage("This SalesAndPurchasePrefVendorFullName (" + dr["SalesAndPurchasePrefVendorFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dlg) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(dlg) == "No")
                                {
                                    return null;
                                }
                                else
                                {
                                    if (Convert.ToString(dlg) == "Ignore")
                                    {
                                        SalesAndPurchase.PrefVendorRef = new PrefVendorRef(dr["SalesAndPurchasePrefVendorFullName"].ToString());
                                        if (SalesAndPurchase.PrefVendorRef.FullName == null)
                                        {
                                            SalesAndPurchase.PrefVendorRef.FullName = null;
                                        }
                                        else
                                        {
                                            // Ignore keeps the first 41 characters.
                                            SalesAndPurchase.PrefVendorRef = new PrefVendorRef(dr["SalesAndPurchasePrefVendorFullName"].ToString().Substring(0, 41));
                                        }
                                    }
                                    if (Convert.ToString(dlg) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        SalesAndPurchase.PrefVendorRef = new PrefVendorRef(dr["SalesAndPurchasePrefVendorFullName"].ToString());
                                        if (SalesAndPurchase.PrefVendorRef.FullName == null)
                                        {
                                            SalesAndPurchase.PrefVendorRef.FullName = null;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                SalesAndPurchase.PrefVendorRef = new PrefVendorRef(dr["SalesAndPurchasePrefVendorFullName"].ToString());
                                if (SalesAndPurchase.PrefVendorRef.FullName == null)
                                {
                                    SalesAndPurchase.PrefVendorRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            SalesAndPurchase.PrefVendorRef = new PrefVendorRef(dr["SalesAndPurchasePrefVendorFullName"].ToString());
                            if (SalesAndPurchase.PrefVendorRef.FullName == null)
                            {
                                SalesAndPurchase.PrefVendorRef.FullName = null;
                            }
                        }
                    }
                    
                    // Attached when any of its eight fields is set.
                    if ((SalesAndPurchase.ExpenseAccountRef != null || SalesAndPurchase.IncomeAccountRef != null || SalesAndPurchase.PrefVendorRef != null || SalesAndPurchase.PurchaseCost != null || SalesAndPurchase.PurchaseDesc != null || SalesAndPurchase.PurchaseTaxCodeRef != null || SalesAndPurchase.SalesDesc != null || SalesAndPurchase.SalesPrice != null))
                    {
                        ItemOtherChargeAdd.SalesAndPurchase.Add(SalesAndPurchase);
                    }
                    // Every row that gets this far is added, including rows where a prompt got an
                    // answer other than Cancel or No and so left a field unset.
                    ItemOtherChargeQBEntryCollections.Add(ItemOtherChargeAdd);
                    // Only rows with a parent name enter the map, so the second pass does nothing
                    // for rows without one.
                    if (ItemOtherChargeAdd.ParentRef != null && ItemOtherChargeAdd.ParentRef.FullName != null)
                        acceptedParentNames[dr] = ItemOtherChargeAdd.ParentRef.FullName;
                }
                else
                {
                    // Cancellation discards everything collected so far. No item has been added by
                    // this method at this point.
                    return null;
                }
            }

            // Second pass: for each accepted row with a parent path, queries every level of that
            // path and adds the levels not reported cleanly as other-charge items. Parents
            // therefore exist before the caller adds the entries that name them.
            foreach (DataRow dr in dt.Rows)
            {
                // Cancellation is checked per row, as in the first pass.
                if (!bgWorker.CancellationPending)
                {
                    // The same 100 ms pause applies to every row here too, including rows without
                    // a parent.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Progress restarts from the first row for this pass, so the bar climbs
                        // from low again.
                        bgWorker.ReportProgress(updaterowcount * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    {
                    }
                    updaterowcount++;


                    // Rows without a recorded parent do nothing in this pass except pause and
                    // report progress.
                    if (dt.Columns.Contains("ParentFullName") && acceptedParentNames.ContainsKey(dr))
                    {
                        string invname = acceptedParentNames[dr];
                        // Splitting on ":" gives one element per level, so "Fees:Shipping" becomes
                        // ["Fees", "Shipping"]. A name without ":" sits in slot 0 of a 15-element
                        // array, and the other slots stay null and are skipped below.
                        string[] invatt = new string[15];
                        if (invname.Contains(":"))
                        {
                            invatt = invname.Split(':');
                        }
                        else
                        {
                            invatt[0] = acceptedParentNames[dr];
                        }

                        // Same settings check as in the first pass.
                        if (defaultSettings == null)
                        {
                            CommonUtilities.WriteErrorLog(MessageCodes.GetValue("Weltevia Axis MSG098"));
                            System.Windows.Forms.MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG098"), "Weltevia Axis", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            return null;
                        }

                        string strTaxCode = string.Empty;

                        string strSalesAccountRef = string.Empty;
                        string strItemSalesTaxRef = string.Empty;
                        string strSinSalesAccountRef = string.Empty;
                        string strSinIncomeAccountRef = string.Empty;
                        string strSinExpenseAccountRef = string.Empty;

                        string strCAItemTaxCode = string.Empty;


                        // Account names are read from the row cells, not from the entry built
                        // earlier. A value shortened by Ignore in the first pass is used here at
                        // full length.
                        if (dt.Columns.Contains("SalesOrPurchaseAccountFullName") && dr["SalesOrPurchaseAccountFullName"].ToString() != string.Empty)
                        {
                            strSalesAccountRef = dr["SalesOrPurchaseAccountFullName"].ToString();

                        }
                        if (dt.Columns.Contains("SalesAndPurchaseIncomeAccountFullName") && dr["SalesAndPurchaseIncomeAccountFullName"].ToString() != string.Empty)
                        {
                            strSinIncomeAccountRef = dr["SalesAndPurchaseIncomeAccountFullName"].ToString();
                        }
                        if (dt.Columns.Contains("SalesAndPurchaseExpenseAccountFullName") && dr["SalesAndPurchaseExpenseAccountFullName"].ToString() != string.Empty)
                        {
                            strSinExpenseAccountRef = dr["SalesAndPurchaseExpenseAccountFullName"].ToString();
                        }

                        if (defaultSettings.GrossToNet == "1")
                        {
                            if (dt.Columns.Contains("SalesTaxCodeFullName") && dr["SalesTaxCodeFullName"].ToString() != string.Empty)
                            {
                                string salesTaxCode = dr["SalesTaxCodeFullName"].ToString();
                                strCAItemTaxCode = QBCommonUtilities.GetItemSaleTaxFullName(QBFileName, salesTaxCode);
                                strTaxCode = QBCommonUtilities.GetTaxRateFromSalesTaxCode(QBFileName, strCAItemTaxCode);
                            }
                        }

                        // One query, and possibly one add, per path level from the top down, so a
                        // level is created before any level below it that names it as parent. For
                        // "A:B:C" the loop handles A, then B under A, then C under A and B.
                        for (int i = 0; i < invatt.Length; i++)
                        {

                            int count = 0;
                            int j = 0;
                            // Null or empty slots are skipped, such as the unused slots of the
                            // 15-element array or an empty piece produced by "::".
                            if (invatt[i] != null && invatt[i] != string.Empty)
                            {
                                // Builds an ItemQueryRq that asks for one item by full name, with
                                // the QBXML version taken from SuportedVersion.
                                XmlDocument inputxmldoc = new XmlDocument();
                                inputxmldoc.AppendChild(inputxmldoc.CreateXmlDeclaration("1.0", null, null));
                                inputxmldoc.AppendChild(inputxmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                XmlElement qbXML = inputxmldoc.CreateElement("QBXML");
                                inputxmldoc.AppendChild(qbXML);
                                XmlElement qbXMLMsgsRq = inputxmldoc.CreateElement("QBXMLMsgsRq");
                                qbXML.AppendChild(qbXMLMsgsRq);
                                // stopOnError makes QuickBooks stop processing the message set at
                                // the first failing request, and this set holds only one request.
                                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
                                XmlElement ItemQueryRq = inputxmldoc.CreateElement("ItemQueryRq");
                                qbXMLMsgsRq.AppendChild(ItemQueryRq);
                                ItemQueryRq.SetAttribute("requestID", "1");
                                // For deeper levels, the full name is built from all levels up to
                                // this one, each trimmed and followed by ":", so ["A", "B"] at i =
                                // 1 gives "A:B:". The top level uses its segment untrimmed.
                                if (i > 0)
                                {
                                    if (invatt[i] != null && invatt[i] != string.Empty)
                                    {
                                        XmlElement FullName = inputxmldoc.CreateElement("FullName");
                                        count = 0;
                                        for (count = 0; count <= i; count++)
                                        {
                                            if (invatt[count].Trim() != string.Empty)
                                            {
                                                FullName.InnerText = FullName.InnerText + invatt[count].Trim() + ":";
                                            }
                                        }
                                        if (FullName.InnerText != string.Empty)
                                        {
                                            // If every level up to i trims to empty, the request
                                            // is sent with no FullName element.
                                            ItemQueryRq.AppendChild(FullName);
                                        }
                                    }
                                }
                                else
                                {
                                    XmlElement FullName = inputxmldoc.CreateElement("FullName");
                                    FullName.InnerText = invatt[i];
                                    ItemQueryRq.AppendChild(FullName);
                                }
                                string inputxml = inputxmldoc.OuterXml;
                                string resp = string.Empty;
                                try
                                {
                                    // In desktop mode, the current session is ended and a new one
                                    // is begun on QBFileName before each query, with a file mode
                                    // that accepts the file in whatever mode it is already open.
                                    // The add request below also uses QBSessionTicket. Otherwise
                                    // the query runs on ticketvalue.
                                    if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                    {
                                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                        CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                        resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputxml);
                                    }
                                    else
                                    {
                                        resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputxml);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    CommonUtilities.WriteErrorLog(ex.Message);
                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                }
                                finally
                                {
                                    // The finally block runs after either outcome but acts only on
                                    // a non-empty response.
                                    if (resp != string.Empty)
                                    {
                                        XmlDocument outputxmldoc = new XmlDocument();
                                        outputxmldoc.LoadXml(resp);
                                        string statusSeverity1 = string.Empty;
                                        // If several ItemQueryRs nodes come back, the severity of
                                        // the last one is kept.
                                        foreach (XmlNode oNodes in outputxmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                                        {
                                            statusSeverity1 = oNodes.Attributes["statusSeverity"].Value.ToString();
                                        }
                                        outputxmldoc.RemoveAll();
                                        // A Warn, Warning or Error result is taken to mean this
                                        // level does not exist yet, and an add starts. An Info
                                        // result leaves the level alone. Rows sharing a parent
                                        // repeat the query, so a level added for one row is found
                                        // by the next row's query and not added twice, provided
                                        // the add succeeded.
                                        if ((statusSeverity1 == "Warn" || statusSeverity1 == "Warning" || statusSeverity1 == "Error"))
                                        {
                                            XmlDocument inputxmldoc1 = new XmlDocument();
                                            inputxmldoc1.AppendChild(inputxmldoc1.CreateXmlDeclaration("1.0", null, null));
                                            inputxmldoc1.AppendChild(inputxmldoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                            XmlElement qbXML1 = inputxmldoc1.CreateElement("QBXML");
                                            inputxmldoc1.AppendChild(qbXML1);
                                            XmlElement qbXMLMsgsRq1 = inputxmldoc1.CreateElement("QBXMLMsgsRq");
                                            qbXML1.AppendChild(qbXMLMsgsRq1);
                                            qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");
                                            // The add request is built in its own document, with
                                            // the same declaration, version and onError setting as
                                            // the query.
                                            XmlElement ItemInventoryAddRq = inputxmldoc1.CreateElement("ItemOtherChargeAddRq");
                                            qbXMLMsgsRq1.AppendChild(ItemInventoryAddRq);
                                            ItemInventoryAddRq.SetAttribute("requestID", "1");
                                            XmlElement ItemOtherCharge = inputxmldoc1.CreateElement("ItemOtherChargeAdd");
                                            ItemInventoryAddRq.AppendChild(ItemOtherCharge);
                                            XmlElement Name = inputxmldoc1.CreateElement("Name");
                                            // Name holds only this level's segment as split,
                                            // untrimmed. The levels above it go into ParentRef.
                                            Name.InnerText = invatt[i];
                                            ItemOtherCharge.AppendChild(Name);
                                            if (i > 0)
                                            {
                                                if (invatt[i] != null && invatt[i] != string.Empty)
                                                {
                                                    XmlElement FullName = inputxmldoc1.CreateElement("FullName");
                                                    j = 0;
                                                    // The parent path joins levels 0 to i − 1, each
                                                    // trimmed and followed by ":", so ["A", "B", "C"] at
                                                    // i = 2 gives "A:B:". The top level gets no
                                                    // ParentRef.
                                                    for (j = 0; j <= i - 1; j++)
                                                    {
                                                        if (invatt[j].Trim() != string.Empty)
                                                        {
                                                            FullName.InnerText = FullName.InnerText + invatt[j].Trim() + ":";
                                                        }
                                                    }
                                                    if (FullName.InnerText != string.Empty)
                                                    {
                                                        // The appends produce Name, ParentRef,
                                                        // SalesTaxCodeRef and then one account block, in
                                                        // that order. QBXML checks element order, so any new
                                                        // element must be placed accordingly.
                                                        XmlElement ParentRef = inputxmldoc1.CreateElement("ParentRef");
                                                        ItemOtherCharge.AppendChild(ParentRef);
                                                        ParentRef.AppendChild(FullName);
                                                    }
                                                }
                                            }
                                            // The default tax code is attached only when it has 1
                                            // to 3 characters. Longer default codes are left out
                                            // of the request rather than truncated.
                                            if (defaultSettings.TaxCode != string.Empty)
                                            {
                                                if (defaultSettings.TaxCode.Length < 4)
                                                {
                                                    XmlElement SalesTaxCodeRef = inputxmldoc1.CreateElement("SalesTaxCodeRef");
                                                    ItemOtherCharge.AppendChild(SalesTaxCodeRef);
                                                    XmlElement FullName = inputxmldoc1.CreateElement("FullName");
                                                    FullName.InnerText = defaultSettings.TaxCode;
                                                    SalesTaxCodeRef.AppendChild(FullName);
                                                }
                                            }
                                            // When the row has a single-account column, the level
                                            // gets a SalesOrPurchase block holding that account,
                                            // provided an income account exists in the defaults or
                                            // on the row. Without either, no account block is
                                            // written for this level.
                                            if (strSalesAccountRef != string.Empty)
                                            {
                                                if (defaultSettings.IncomeAccount != string.Empty || strSinIncomeAccountRef != string.Empty)
                                                {
                                                    XmlElement SalesOrPurchase = inputxmldoc1.CreateElement("SalesOrPurchase");
                                                    ItemOtherCharge.AppendChild(SalesOrPurchase);
                                                    XmlElement ExpenseAccountRef = inputxmldoc1.CreateElement("AccountRef");
                                                    SalesOrPurchase.AppendChild(ExpenseAccountRef);
                                                    XmlElement FullName = inputxmldoc1.CreateElement("FullName");
                                                    if (strSalesAccountRef != string.Empty)
                                                    {
                                                        FullName.InnerText = strSalesAccountRef;
                                                    }
                                                    else
                                                    {
                                                        FullName.InnerText = defaultSettings.IncomeAccount;
                                                    }
                                                    ExpenseAccountRef.AppendChild(FullName);
                                                }
                                            }
                                            else
                                            {
                                                // Without a single-account column, a
                                                // SalesAndPurchase block is written when the row
                                                // names an income or expense account. The income
                                                // account comes from the row, or else from the
                                                // defaults. The expense account comes only from the
                                                // row. Every parent level created for this row
                                                // receives the same accounts and tax code.
                                                if (strSinExpenseAccountRef != string.Empty || strSinIncomeAccountRef != string.Empty)
                                                {
                                                    XmlElement SalesAndPurchase = inputxmldoc1.CreateElement("SalesAndPurchase");
                                                    ItemOtherCharge.AppendChild(SalesAndPurchase);
                                                    if (defaultSettings.IncomeAccount != string.Empty || strSinIncomeAccountRef != string.Empty)
                                                    {
                                                        XmlElement IncomAccountRef = inputxmldoc1.CreateElement("IncomeAccountRef");
                                                        SalesAndPurchase.AppendChild(IncomAccountRef);
                                                        XmlElement FullName = inputxmldoc1.CreateElement("FullName");
                                                        if (strSinIncomeAccountRef != string.Empty)
                                                        {
                                                            FullName.InnerText = strSinIncomeAccountRef;
                                                        }
                                                        else
                                                        {
                                                            FullName.InnerText = defaultSettings.IncomeAccount;
                                                        }
                                                        IncomAccountRef.AppendChild(FullName);
                                                    }

                                                    if (strSinExpenseAccountRef != string.Empty)
                                                    {
                                                        XmlElement ExpenseAccountRef = inputxmldoc1.CreateElement("ExpenseAccountRef");
                                                        SalesAndPurchase.AppendChild(ExpenseAccountRef);
                                                        XmlElement FullName = inputxmldoc1.CreateElement("FullName");
                                                        if (strSinExpenseAccountRef != string.Empty)
                                                        {
                                                            FullName.InnerText = strSinExpenseAccountRef;
                                                        }
                                                        ExpenseAccountRef.AppendChild(FullName);
                                                    }
                                                }
                                            }

                                            string inputxml1 = inputxmldoc1.OuterXml;
                                            string resp1 = string.Empty;
                                            try
                                            {
                                                resp1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputxml1);
                                                XmlDocument outputxmldoc1 = new XmlDocument();
                                                outputxmldoc1.LoadXml(resp1);
                                                string statusSeverity = string.Empty;
                                                string statusMessage = string.Empty;
                                                // The last ItemOtherChargeAddRs node supplies the
                                                // severity and the status message.
                                                foreach (XmlNode oNodes in outputxmldoc1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemOtherChargeAddRs"))
                                                {
                                                    statusSeverity = oNodes.Attributes["statusSeverity"].Value.ToString();
                                                    statusMessage = oNodes.Attributes["statusMessage"].Value.ToString();
                                                }
                                                outputxmldoc1.RemoveAll();
                                                // A Warn, Warning or Error shows the message in a
                                                // modal ErrorSummary dialog, which blocks this
                                                // thread until it is closed, and then logs the
                                                // message. Either way the loop continues with the
                                                // next level.
                                                if ((statusSeverity == "Warn" || statusSeverity == "Warning" || statusSeverity == "Error"))
                                                {
                                                    ErrorSummary swSummary = new ErrorSummary(statusMessage);
                                                    swSummary.ShowDialog();
                                                    CommonUtilities.WriteErrorLog(statusMessage);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Failures in sending or parsing the add are logged
                                                // and do not stop later levels or rows.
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
                else
                {
                    // A cancel in this pass returns null, even though parent items added for
                    // earlier rows stay in the company file.
                    return null;
                }
            }
            // Reached only after both passes. The entries themselves have not been added by this
            // method, only the parent levels that did not exist yet.
            return ItemOtherChargeQBEntryCollections;
        }
    }
}
