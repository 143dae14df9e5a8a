/*
 * Turns the rows of a DataTable into discount item entries for QuickBooks, and makes sure the
 * parent items those rows name exist in the company file. A single method walks the table twice
 * under the TransactionImporter form's background worker. The first pass checks each mapped column
 * against a length or format rule, asks the user through CommonUtilities.ShowMessage how to treat
 * a bad value, and collects the accepted entries. The second pass takes each row's accepted parent
 * full name, queries QuickBooks for every level of that colon-separated path, and sends an
 * ItemDiscountAddRq for each level the query reports as an error or warning. The passes share a
 * dictionary keyed by DataRow, and the isIgnoreAll flag carries an Abort answer across fields and
 * rows for the rest of one call.
 */
using System;
using DataProcessingBlocks;
using System.Windows.Forms;
using Streams;
using System.Data;
using Interop.QBXMLRP2Lib;
using System.Xml;
using System.Threading;
using QuickBookEntities;
using System.Globalization;

namespace DataProcessingBlocks
{
    #region Public Methods
    /// <summary>
    /// Holds the row-to-entry import logic for discount items. The instance carries two public
    /// flags that ImportItemDiscountData resets at its start, so one instance can run several
    /// imports one after another.
    /// </summary>
    public class ImportItemDiscountClass
    {
        #region Private Members
        /// <summary>
        /// Shared instance handed out by GetInstance. It is created on the first call and then
        /// kept, so every caller going through GetInstance sees the same flags.
        /// </summary>
        private static ImportItemDiscountClass m_ImportItemDiscountClass;
        /// <summary>
        /// Set when the user answers Abort to any field prompt. From then on, over-length or
        /// invalid values in this call are kept unchanged and no further prompts appear. It is
        /// reset at the start of each import.
        /// </summary>
        public bool isIgnoreAll = false;
        /// <summary>
        /// Reset to false at the start of each ImportItemDiscountData call. The method does not set
        /// it anywhere else.
        /// </summary>
        public bool isQuit = false;
        #endregion

        #region Constructor

        /// <summary>
        /// The constructor is public, so callers can also make separate instances beside the shared
        /// one. Each such instance keeps its own isIgnoreAll state.
        /// </summary>
        public ImportItemDiscountClass()
        {

        }


        /// <summary>
        /// Creates the shared instance on first use and returns the same object on every later
        /// call.
        /// </summary>
        public static ImportItemDiscountClass GetInstance()
        {
            if (m_ImportItemDiscountClass == null)
            {
                m_ImportItemDiscountClass = new ImportItemDiscountClass();
            }
            return m_ImportItemDiscountClass;
        }

        #endregion

    
        /// <summary>
        /// Method to import ItemDiscount datas onto QuickBooks from a specified file.
        /// </summary>
        /// <param name="QBFileName">Company file name in which the data to be imported</param>
        /// <param name="dt">Datatable containing the data to be imported into the quickbooks</param>
        public DataProcessingBlocks.ItemDiscountQBEntryCollection ImportItemDiscountData(string QBFileName,DataTable dt,ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            #region Initialization
            // Entries accepted by the first pass. This is what the method returns when it runs to
            // the end; nothing in the second pass adds to it or removes from it.
            ItemDiscountQBEntryCollection coll = new ItemDiscountQBEntryCollection();
            // Maps each accepted row to the parent full name its entry was given, after any
            // truncation. The second pass looks rows up by the same DataRow reference, so rows
            // skipped in the first pass have no key and are passed over there.
            System.Collections.Generic.Dictionary<DataRow, string> acceptedParentNames = new System.Collections.Generic.Dictionary<DataRow, string>();
            // Both flags start fresh on every call, so an Abort given during an earlier import
            // does not silence the prompts in this one.
            isIgnoreAll = false;
            isQuit = false;

            // count drives the first pass's progress and its "n of m" text, and invValidateCount
            // drives the second pass. Both start at 1, so the last row of each pass reports 100
            // percent.
            int count = 1, invValidateCount = 1;
            // The worker is taken from the open TransactionImporter form, which must be open. The
            // OpenForms lookup yields null for a missing form, and the cast and member access then
            // fail before any row is read.
            var bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            #region Cheking total row
            // First pass: validate every row and build its entry. A cancellation request seen at
            // any row makes the method return null rather than a partial collection.
            foreach (DataRow dr in dt.Rows)
            {

                if (!bw.CancellationPending)
                {
                    // Each row waits 100 ms in each pass. A table of 200 rows therefore spends
                    // about 40 seconds sleeping over the two passes.
                    Thread.Sleep(100);
                    try
                    {
                        // Integer percentage of rows reached, computed before the row is checked:
                        // with 3 rows this reports 33, 66 and 100. Any exception from
                        // ReportProgress is swallowed so the import carries on; this includes the
                        // exception raised when the worker does not accept progress reports.
                        bw.ReportProgress(count * 100 / dt.Rows.Count);
                    }
                    catch
                    {

                    }
                    // Produces text such as "2 of 3 records" for display elsewhere. It is set
                    // before count moves on, so it names the row being processed.
                    CommonUtilities.GetInstance().ValidateRowCount = count + " of " + dt.Rows.Count + " records";
                    count++;
                    ItemDiscountQBEntry ItemDiscountEntry;
                    try
                    {

                        // Detects a row whose every cell is DBNull. isnull is forced back to false
                        // while the null count is still below the column count, so it ends true
                        // only when the last column is null and all columns were null. With 3
                        // columns all null, the counts run 1, 2, 3 and the row is skipped. With
                        // only the middle cell filled, the count reaches 2 and the row is kept.
                        int nullcount = 0;
                        bool isnull = false;
                        for (int colcnt = 0; colcnt < dt.Columns.Count; colcnt++)
                        {
                            isnull = dr.IsNull(dt.Columns[colcnt]);
                            if (isnull)
                            {
                                nullcount = nullcount + 1;
                                if (nullcount != dt.Columns.Count)
                                    isnull = false;
                            }
                        }

                        // Skips an all-null row without creating an entry, though count has
                        // already advanced for it. Empty strings are not DBNull, so a row of blank
                        // strings is not skipped. A table with no columns never enters the check,
                        // so its rows are always processed.
                        if (isnull && nullcount == dt.Columns.Count)
                            continue;
                    }
                    catch
                    {

                    }

                    /// Create the object of ItemDisciount
                    ItemDiscountEntry = new ItemDiscountQBEntry();

                    #region validations
                    /// To set the ItemDiscount Name which is in Add request only
                    /// The Name (QuickBooks Filed Name) is maped with the Name field in the Excel
                    /// The Name cell is not empty
                    if (dt.Columns.Contains("Name"))
                    {
                        // A blank Name leaves the field unset. A name over 31 characters prompts
                        // the user, and the answer is read by the DialogResult's name; every field
                        // check below uses the same scheme. Cancel drops the row. No abandons the
                        // import. Ignore truncates to the limit. Abort keeps the whole value and
                        // sets isIgnoreAll. Any other answer leaves the field unset and the row
                        // goes on.
                        if (dr["Name"].ToString() != string.Empty)
                        {
                            if (dr["Name"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    // The prompt quotes the offending value in full. Its text
                                    // offers cancel and ignore, and the branches below act on the
                                    // answer.
                                    DialogResult result = CommonUtilities.ShowMessage("This Name (" + dr["Name"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        // Moving to the next row drops this entry together with
                                        // any fields already set on it. The row also never reaches
                                        // the dictionary, so the second pass ignores it.
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        // Returning null discards every entry collected so far. No
                                        // request has gone to QuickBooks yet in this pass.
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        // Example: a 40-character name answered with Ignore is
                                        // stored as its first 31 characters.
                                        ItemDiscountEntry.Name = dr["Name"].ToString().Substring(0, 31);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        // Abort keeps the value whole and turns on isIgnoreAll.
                                        // This silences the length and validity prompts for every
                                        // later field and row in this call.
                                        isIgnoreAll = true;
                                        ItemDiscountEntry.Name = dr["Name"].ToString();
                                    }
                                }
                                else
                                {
                                    // After an earlier Abort, an over-length name is kept in full
                                    // without asking.
                                    ItemDiscountEntry.Name = dr["Name"].ToString();
                                }
                            }
                            else
                                ItemDiscountEntry.Name = dr["Name"].ToString();
                        }
                    }

                    /// To set the ItemDiscount BarCode which is in Add request only
                    /// The BarCode (QuickBooks Filed Name) is maped with the BarCodeValue field in the Excel
                    /// The BarCodeValue cell is not empty
                    if (dt.Columns.Contains("BarCodeValue"))
                    {
                        // Bar code values are limited to 50 characters and are stored wrapped in a
                        // BarCode object built from the cell text.
                        if (dr["BarCodeValue"].ToString() != string.Empty)
                        {
                            if (dr["BarCodeValue"].ToString().Length > 50)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BarCodeValue (" + dr["BarCodeValue"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        // Ignore ends with a BarCode built from the first 50
                                        // characters, provided the BarCode first built from the
                                        // full text has a BarCodeValue.
                                        ItemDiscountEntry.BarCode = new BarCode(dr["BarCodeValue"].ToString());
                                        if (ItemDiscountEntry.BarCode.BarCodeValue == null)
                                        {
                                            ItemDiscountEntry = null;
                                        }
                                        else
                                            ItemDiscountEntry.BarCode = new BarCode(dr["BarCodeValue"].ToString().Substring(0, 50));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        // Abort stores the full over-length bar code and turns on
                                        // isIgnoreAll for the rest of the call.
                                        isIgnoreAll = true;
                                        ItemDiscountEntry.BarCode = new BarCode(dr["BarCodeValue"].ToString());
                                        if (ItemDiscountEntry.BarCode.BarCodeValue == null)
                                        {
                                            ItemDiscountEntry = null;
                                        }
                                    }
                                }
                                else
                                    ItemDiscountEntry.BarCode = new BarCode(dr["BarCodeValue"].ToString());
                            }
                            else
                                ItemDiscountEntry.BarCode = new BarCode(dr["BarCodeValue"].ToString());
                        }
                    }
                    /// To set the ItemDiscount IsActive which is in Add and Mod request both
                    /// The IsActive (QuickBooks Filed Name) is maped with the IsActive field in the Excel
                    /// The IsActive cell is not empty
                    if (dt.Columns.Contains("IsActive"))
                    {
                        // The placeholder "<None>" and blank cells leave IsActive unset, so the
                        // entry carries no active flag for that row.
                        if (dr["IsActive"].ToString() != "<None>" && dr["IsActive"].ToString() != string.Empty)
                        {
                            int value = 0;
                            string checkForValidIsActive = string.Empty;
                            // Integers map by sign: "2" gives "true", while "0" and "-1" give
                            // "false".
                            if (int.TryParse(dr["IsActive"].ToString(), out value))
                                ItemDiscountEntry.IsActive = Convert.ToInt32(dr["IsActive"].ToString()) > 0 ? "true" : "false";
                            else
                            {
                                // Text other than an integer is accepted only when it is "true" or
                                // "false" in any letter case, and it is stored in lower case, so
                                // "TRUE" becomes "true".
                                if (dr["IsActive"].ToString().ToLower() == "true")
                                    ItemDiscountEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                else if (dr["IsActive"].ToString().ToLower() == "false")
                                    ItemDiscountEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                else
                                    checkForValidIsActive = "invalid";
                                // Any other text, such as "yes", prompts the user. Ignore and
                                // Abort both keep the raw text as it was typed, as does any row
                                // after an earlier Abort.
                                if (checkForValidIsActive != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr_result = CommonUtilities.ShowMessage("This IsActive (" + dr["IsActive"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr_result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(dr_result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(dr_result) == "Ignore")
                                        {
                                            ItemDiscountEntry.IsActive = dr["IsActive"].ToString();
                                        }
                                        else if (Convert.ToString(dr_result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ItemDiscountEntry.IsActive = dr["IsActive"].ToString();
                                        }
                                    }
                                    else
                                        ItemDiscountEntry.IsActive = dr["IsActive"].ToString();
                                }
                            }
                        }
                    }
                    /// To set the ItemDiscount ClassRefFullName which is in Add and Mod request both
                    /// The ClassRefFullName (QuickBooks Filed Name) is maped with the ClassRefFullName field in the Excel
                    /// The ClassRefFullName cell is not empty
                    if (dt.Columns.Contains("ClassRefFullName"))
                    {
                        // The class full name is limited to 159 characters and is stored as a
                        // ClassRef built from the cell text.
                        if (dr["ClassRefFullName"].ToString() != string.Empty)
                        {
                            if (dr["ClassRefFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Class FullName (" + dr["ClassRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        // Ignore ends with a ClassRef built from the first 159
                                        // characters whenever the ClassRef first built from the
                                        // full text has a FullName.
                                        ItemDiscountEntry.ClassRef = new ClassRef(dr["ClassRefFullName"].ToString());
                                        if (ItemDiscountEntry.ClassRef.FullName == null)
                                        {
                                            ItemDiscountEntry.ClassRef.FullName = null;
                                        }
                                        else
                                            ItemDiscountEntry.ClassRef = new ClassRef(dr["ClassRefFullName"].ToString().Substring(0, 159));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ItemDiscountEntry.ClassRef = new ClassRef(dr["ClassRefFullName"].ToString());
                                        if (ItemDiscountEntry.ClassRef.FullName == null)
                                        {
                                            ItemDiscountEntry.ClassRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    // After an earlier Abort, the full over-length class name is
                                    // kept without asking.
                                    ItemDiscountEntry.ClassRef = new ClassRef(dr["ClassRefFullName"].ToString());
                                    if (ItemDiscountEntry.ClassRef.FullName == null)
                                    {
                                        ItemDiscountEntry.ClassRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                ItemDiscountEntry.ClassRef = new ClassRef(dr["ClassRefFullName"].ToString());
                                if (ItemDiscountEntry.ClassRef.FullName == null)
                                {
                                    ItemDiscountEntry.ClassRef.FullName = null;
                                }
                            }
                        }
                    }
                    /// To set the ItemDiscount ParentRef which is in Add and Mod request both
                    /// The ParentRef (QuickBooks Filed Name) is maped with the ParentFullName field in the Excel
                    /// The ParentFullName cell is not empty
                    if (dt.Columns.Contains("ParentFullName"))
                    {
                        // The parent full name is limited to 100 characters. Whatever value is
                        // finally stored here, truncated or not, is the path the second pass will
                        // look up and create in QuickBooks.
                        if (dr["ParentFullName"].ToString() != string.Empty)
                        {
                            if (dr["ParentFullName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result =CommonUtilities.ShowMessage("This Parent Full Name (" + dr["ParentFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        // Ignore keeps the first 100 characters. For a
                                        // 120-character path this can cut the last level in the
                                        // middle, and the second pass then looks up that shortened
                                        // level.
                                        ItemDiscountEntry.ParentRef = new ParentRef(dr["ParentFullName"].ToString());
                                        if (ItemDiscountEntry.ParentRef.FullName == null)
                                            ItemDiscountEntry.ParentRef.FullName = null;
                                        else
                                            ItemDiscountEntry.ParentRef = new ParentRef(dr["ParentFullName"].ToString().Substring(0, 100));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ItemDiscountEntry.ParentRef = new ParentRef(dr["ParentFullName"].ToString());
                                        if (ItemDiscountEntry.ParentRef.FullName == null)
                                            ItemDiscountEntry.ParentRef.FullName = null;
                                    }
                                }
                                else
                                {
                                    ItemDiscountEntry.ParentRef = new ParentRef(dr["ParentFullName"].ToString());
                                    if (ItemDiscountEntry.ParentRef.FullName == null)
                                        ItemDiscountEntry.ParentRef.FullName = null;
                                }
                            }
                            else
                            {
                                ItemDiscountEntry.ParentRef = new ParentRef(dr["ParentFullName"].ToString());
                                if (ItemDiscountEntry.ParentRef.FullName == null)
                                    ItemDiscountEntry.ParentRef.FullName = null;
                            }
                        }
                    }
                    /// To set the ItemDiscount ItemDesc which is in Add and Mod request both
                    /// The ItemDesc (QuickBooks Filed Name) is maped with the ItemDesc field in the Excel
                    /// The ItemDesc cell is not empty
                    if (dt.Columns.Contains("ItemDesc"))
                    {
                        // Item descriptions are limited to 4095 characters; Ignore keeps the first
                        // 4095.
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
                                        ItemDiscountEntry.ItemDesc = dr["ItemDesc"].ToString().Substring(0, 4095);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ItemDiscountEntry.ItemDesc = dr["ItemDesc"].ToString();
                                    }
                                }
                                else
                                    ItemDiscountEntry.ItemDesc = dr["ItemDesc"].ToString();
                            }
                            else
                                ItemDiscountEntry.ItemDesc = dr["ItemDesc"].ToString();
                        }
                    }
                    /// To set the ItemDiscount SalesTaxCodeRef which is in Add and Mod request both
                    /// The SalesTaxCodeRef (QuickBooks Filed Name) is maped with the SalesTaxCodeFullName field in the Excel
                    /// The SalesTaxCodeFullName cell is not empty
                    if (dt.Columns.Contains("SalesTaxCodeFullName"))
                    {
                        // The sales tax code name is limited to 3 characters. "GST" passes
                        // unchanged, while "GSTX" prompts, and Ignore then keeps "GST".
                        if (dr["SalesTaxCodeFullName"].ToString() != string.Empty)
                        {
                            if (dr["SalesTaxCodeFullName"].ToString().Length > 3)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This SalesTaxCode FullName (" + dr["SalesTaxCodeFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        ItemDiscountEntry.SalesTaxCodeRef = new SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                                        if (ItemDiscountEntry.SalesTaxCodeRef.FullName == null)
                                            ItemDiscountEntry.SalesTaxCodeRef.FullName = null;
                                        else
                                            ItemDiscountEntry.SalesTaxCodeRef = new SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString().Substring(0, 3));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ItemDiscountEntry.SalesTaxCodeRef = new SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                                        if (ItemDiscountEntry.SalesTaxCodeRef.FullName == null)
                                            ItemDiscountEntry.SalesTaxCodeRef.FullName = null;
                                    }
                                }
                                else
                                {
                                    ItemDiscountEntry.SalesTaxCodeRef = new SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                                    if (ItemDiscountEntry.SalesTaxCodeRef.FullName == null)
                                        ItemDiscountEntry.SalesTaxCodeRef.FullName = null;
                                }
                            }
                            else
                            {
                                ItemDiscountEntry.SalesTaxCodeRef = new SalesTaxCodeRef(dr["SalesTaxCodeFullName"].ToString());
                                if (ItemDiscountEntry.SalesTaxCodeRef.FullName == null)
                                    ItemDiscountEntry.SalesTaxCodeRef.FullName = null;
                            }
                        }
                    }
                    /// To set the ItemDiscount DiscountRate which is in Add and Mod request both
                    /// The DiscountRate (QuickBooks Filed Name) is maped with the DiscountRate field in the Excel
                    /// The DiscountRate cell is not empty
                    if (dt.Columns.Contains("DiscountRate"))
                    {
                        // A blank rate leaves DiscountRate unset. The format check here is numeric
                        // rather than a length check.
                        if (dr["DiscountRate"].ToString() != string.Empty)
                        {
                            decimal value;
                            // A rate that does not parse as a decimal in the current culture
                            // prompts the user. Ignore and Abort both store the raw text
                            // unchanged.
                            if (!decimal.TryParse(dr["DiscountRate"].ToString(), out value))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Discount Rate( " + dr["DiscountRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        ItemDiscountEntry.DiscountRate = dr["DiscountRate"].ToString();
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ItemDiscountEntry.DiscountRate = dr["DiscountRate"].ToString();
                                    }
                                }
                                else
                                    ItemDiscountEntry.DiscountRate = dr["DiscountRate"].ToString();
                            }
                            else
                            {
                                // A parsable rate is rewritten with at least eight integer digits
                                // and exactly two decimals: "12.5" becomes "00000012.50" and
                                // "7.456" becomes "00000007.46". Both parsing and formatting use
                                // the current culture.
                                ItemDiscountEntry.DiscountRate = String.Format("{0:00000000.00}", Convert.ToDouble(dr["DiscountRate"].ToString()));
                            }
                        }
                    }
                    /// To set the ItemDiscount DiscountRatePercent which is in Add and Mod request both
                    /// The DiscountRatePercent (QuickBooks Filed Name) is maped with the DiscountRateParent field in the Excel
                    /// The DiscountRateParent cell is not empty
                    if (dt.Columns.Contains("DiscountRateParent"))
                    {
                        // The DiscountRateParent column fills DiscountRatePercent and is limited
                        // to 15 characters; Ignore keeps the first 15.
                        if (dr["DiscountRateParent"].ToString() != string.Empty)
                        {
                            if (dr["DiscountRateParent"].ToString().Length > 15)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This DiscountRateParent (" + dr["DiscountRateParent"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        ItemDiscountEntry.DiscountRatePercent = dr["DiscountRateParent"].ToString().Substring(0, 15);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ItemDiscountEntry.DiscountRatePercent = dr["DiscountRateParent"].ToString();
                                    }
                                }
                                else
                                    ItemDiscountEntry.DiscountRatePercent = dr["DiscountRateParent"].ToString();
                            }
                            else
                                ItemDiscountEntry.DiscountRatePercent = dr["DiscountRateParent"].ToString();
                        }
                    }
                    /// To set the ItemDiscount AccountRef which is in Add and Mod request both
                    /// The AccountRef (QuickBooks Filed Name) is maped with the AccountFullName field in the Excel
                    /// The AccountFullName cell is not empty
                    if (dt.Columns.Contains("AccountFullName"))
                    {
                        // The account full name is limited to 159 characters. The second pass
                        // reads the same column again, as raw cell text, for the parent items it
                        // creates.
                        if (dr["AccountFullName"].ToString() != string.Empty)
                        {
                            if (dr["AccountFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Account FullName (" + dr["AccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                        ItemDiscountEntry.AccountRef = new AccountRef(dr["AccountFullName"].ToString());
                                        if (ItemDiscountEntry.AccountRef.FullName == null)
                                            ItemDiscountEntry.AccountRef.FullName = null;
                                        else
                                            ItemDiscountEntry.AccountRef = new AccountRef(dr["AccountFullName"].ToString().Substring(0, 159));
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ItemDiscountEntry.AccountRef = new AccountRef(dr["AccountFullName"].ToString());
                                        if (ItemDiscountEntry.AccountRef.FullName == null)
                                            ItemDiscountEntry.AccountRef.FullName = null;
                                    }
                                }
                                else
                                {
                                    ItemDiscountEntry.AccountRef = new AccountRef(dr["AccountFullName"].ToString());
                                    if (ItemDiscountEntry.AccountRef.FullName == null)
                                        ItemDiscountEntry.AccountRef.FullName = null;
                                }
                            }
                            else
                            {
                                ItemDiscountEntry.AccountRef = new AccountRef(dr["AccountFullName"].ToString());
                                if (ItemDiscountEntry.AccountRef.FullName == null)
                                    ItemDiscountEntry.AccountRef.FullName = null;
                            }
                        }
                    }
                    #endregion
                    // A row reaches this point unless an all-null check or a Cancel answer skipped
                    // it. The entry is added even when some fields were left unset by the answers.
                    coll.Add(ItemDiscountEntry);
                    // Only a parent name that actually ended up on the entry is remembered. A row
                    // with no ParentFullName column or value is therefore passed over by the
                    // second pass.
                    if (ItemDiscountEntry.ParentRef != null && ItemDiscountEntry.ParentRef.FullName != null)
                        acceptedParentNames[dr] = ItemDiscountEntry.ParentRef.FullName;
                }
                else
                    return null;
            }
            #endregion
            #endregion

            #region Mod transaction
            // Second pass: make sure each accepted parent path exists in QuickBooks. It walks
            // dt.Rows again rather than coll, and uses the dictionary to find each row's accepted
            // parent name. A cancellation here also returns null and discards the entries already
            // built.
            foreach (DataRow dr1 in dt.Rows)
            {
                if (!bw.CancellationPending)
                {
                    Thread.Sleep(100);
                    try
                    {
                        // Progress restarts from the first row here, so the bar runs from the
                        // start to 100 a second time.
                        bw.ReportProgress(invValidateCount * 100 / dt.Rows.Count);
                    }
                    catch
                    {

                    }
                    invValidateCount++;
                    string strFNameWithColon0 = string.Empty;

                    if (dt.Columns.Contains("ParentFullName"))
                    {
                        if (acceptedParentNames.ContainsKey(dr1))
                        {
                            strFNameWithColon0 = acceptedParentNames[dr1];
                        }
                    }
                    // A row without an accepted parent name is skipped before any request goes to
                    // QuickBooks.
                    if (strFNameWithColon0 == string.Empty)
                        continue;

                    
                    // Without a colon the path stays in a 15-slot array with only slot 0 filled,
                    // and the loop below skips the null slots.
                    string[] strArrFname = new string[15];
                    if (strFNameWithColon0.Contains(":"))
                    {
                        // Split keeps empty levels and surrounding spaces:
                        // "Discounts:Seasonal:Spring" gives three levels, and "A::B" gives three
                        // with an empty middle one.
                        strArrFname = strFNameWithColon0.Split(':');
                    }
                    else
                    {
                        strArrFname[0] = acceptedParentNames[dr1];
                    }
                    // Default settings are checked only when a row with a parent name is reached.
                    // An import with no parent names therefore returns its collection even when
                    // defaultSettings is null.
                    if (defaultSettings == null)
                    {
                        CommonUtilities.WriteErrorLog(MessageCodes.GetValue("Weltevia Axis MSG098"));
                        MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG098"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }

                    string sttaxrate = string.Empty;
                    string gtonbfg = string.Empty;
                    string prsttax = string.Empty;
                    string ctfn1 = string.Empty;
                    string iAcctFN = string.Empty;
                    // The row's own account name, kept as raw cell text. When set, it takes the
                    // place of the default income account for every parent item created for this
                    // row.
                    if (dt.Columns.Contains("AccountFullName"))
                    {
                        if (dr1["AccountFullName"].ToString() != string.Empty)
                        {
                            iAcctFN = dr1["AccountFullName"].ToString();
                        }
                    }
                    // When GrossToNet is "1", the row's sales tax code name is resolved against
                    // the company file in two lookups: first to the code's full name, then to its
                    // tax rate. Both lookups run before any item query for the row.
                    if (defaultSettings.GrossToNet == "1")
                    {
                        if (dt.Columns.Contains("SalesTaxCodeFullName"))
                        {
                            if (dr1["SalesTaxCodeFullName"].ToString() != string.Empty)
                            {
                                string salestaxcodefullname = dr1["SalesTaxCodeFullName"].ToString();
                                ctfn1 = QBCommonUtilities.GetItemSaleTaxFullName(QBFileName, salestaxcodefullname);
                                sttaxrate = QBCommonUtilities.GetTaxRateFromSalesTaxCode(QBFileName, ctfn1);
                            }
                        }

                        if (dt.Columns.Contains("DiscountRate"))
                        {
                            if (dr1["DiscountRate"].ToString() != string.Empty)
                            {
                                decimal value;
                                value = 0;
                                if (sttaxrate != string.Empty && gtonbfg != string.Empty)
                                {
                                    if (gtonbfg == "true" || gtonbfg == "1")
                                    {
                                        if (!decimal.TryParse(dr1["DiscountRate"].ToString(), out value))
                                        {
                                            prsttax = dr1["DiscountRate"].ToString();
                                        }
                                        else
                                        {
                                            decimal rasp = Convert.ToDecimal(dr1["DiscountRate"].ToString());
                                            if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                                            {
                                                decimal actualsalestaxrate = Convert.ToDecimal(sttaxrate, CultureInfo.InvariantCulture);
                                                value = rasp /(Decimal.One + (actualsalestaxrate / 100));
                                            }

                                            prsttax = Convert.ToString(Math.Round(value, 5));
                                        }
                                    }
                                }
                                // A fallback when no net rate was produced: the row's rate is
                                // rounded to 5 decimal places. A cell that is not a number
                                // leaves it empty.
                                if (prsttax == string.Empty && decimal.TryParse(dr1["DiscountRate"].ToString(), out value))
                                {
                                    prsttax = Convert.ToString(Math.Round(value, 5));
                                }
                            }
                        }
                    }

                    else
                    {
                        if (dt.Columns.Contains("DiscountRate"))
                        {
                            decimal rate;
                            if (dr1["DiscountRate"].ToString() != string.Empty && decimal.TryParse(dr1["DiscountRate"].ToString(), out rate))
                            {
                                // Without GrossToNet, a parsable rate is rounded to 5 decimal
                                // places: "12.345678" gives "12.34568".
                                prsttax = Convert.ToString(Math.Round(rate, 5));
                            }
                        }
                    }
                    // Walks the levels of the parent path from the top down. Each level is looked
                    // up, and created if missing, before the level beneath it names it as its
                    // parent. Blank or null levels, such as the middle of "A::B", are skipped.
                    for (int checkAccName = 0; checkAccName < strArrFname.Length; checkAccName++)
                    {
                        int tmpint = 0;
                        int tmpintpr = 0;
                        if (strArrFname[checkAccName] != null && strArrFname[checkAccName] != string.Empty)
                        {
                            // Builds an ItemQueryRq for this level, tagged with the qbXML version
                            // from CommonUtilities.SuportedVersion and with onError set to
                            // stopOnError.
                            XmlDocument inputXmlDoc = new XmlDocument();
                            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
                            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                            XmlElement QBXML = inputXmlDoc.CreateElement("QBXML");
                            inputXmlDoc.AppendChild(QBXML);

                            XmlElement QBXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
                            QBXML.AppendChild(QBXMLMsgsRq);
                            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");
                            XmlElement ItemQueryRq = inputXmlDoc.CreateElement("ItemQueryRq");
                            QBXMLMsgsRq.AppendChild(ItemQueryRq);
                            ItemQueryRq.SetAttribute("requestID", "1");

                            // Below the top level, the query's FullName joins the trimmed levels
                            // up to this one, each followed by a colon. For
                            // "Discounts:Seasonal:Spring" at index 2 this gives
                            // "Discounts:Seasonal:Spring:". If every such level trims to empty, no
                            // FullName is added.
                            if (checkAccName > 0)
                            {
                                if (strArrFname[checkAccName] != null && strArrFname[checkAccName] != string.Empty)
                                {
                                    XmlElement fnameElement = inputXmlDoc.CreateElement("FullName");
                                    tmpint = 0;
                                    for (; tmpint <= checkAccName; tmpint++)
                                    {
                                        if (strArrFname[tmpint].Trim() != string.Empty)
                                            fnameElement.InnerText = fnameElement.InnerText + strArrFname[tmpint].Trim() + ":";
                                    }
                                    if (fnameElement.InnerText != string.Empty)
                                    {
                                        ItemQueryRq.AppendChild(fnameElement);
                                    }
                                }
                            }
                            else
                            {
                                // The top level is queried by its text exactly as split, without
                                // trimming, unlike the deeper levels.
                                XmlElement fnameElement = inputXmlDoc.CreateElement("FullName");
                                fnameElement.InnerText = strArrFname[checkAccName];
                                ItemQueryRq.AppendChild(fnameElement);
                            }
                            string inputXml = inputXmlDoc.OuterXml;
                            string resp = string.Empty;
                            try
                            {
                                // In desktop mode, the current session is ended and a new one
                                // begun on QBFileName before every query, and the new ticket is
                                // stored for the add request below. Otherwise the stored
                                // ticketvalue is used as it is.
                                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                {
                                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXml);
                                }
                                else
                                {
                                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXml);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed query is logged with its stack trace, and the loop
                                // moves to the next level. The finally block still runs first, but
                                // with resp still empty it sends nothing.
                                CommonUtilities.WriteErrorLog(ex.Message);
                                CommonUtilities.WriteErrorLog(ex.StackTrace);
                                continue;
                            }
                            finally
                            {
                                // The response is handled in finally, after a successful query.
                                // The statusSeverity of the last ItemQueryRs node decides the
                                // outcome. Error, Warn or Warning is taken to mean the level is
                                // not in the company file, and an add request follows. Any other
                                // status, or no such node, leaves the level alone.
                                if (resp != string.Empty)
                                {
                                    XmlDocument outputXMLDoc = new XmlDocument();
                                    outputXMLDoc.LoadXml(resp);
                                    string stat = string.Empty;
                                    foreach (System.Xml.XmlNode oNodes in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                                    {
                                        stat = oNodes.Attributes["statusSeverity"].Value.ToString();
                                    }
                                    // The response document is cleared once its status has been
                                    // read; only stat is used after this.
                                    outputXMLDoc.RemoveAll();

                                    if (stat == "Error" || stat == "Warn" || stat == "Warning")
                                    {
                                        #region AddRequest
                                        // The add request is built as a separate document with the
                                        // same declaration, version and stopOnError setting as the
                                        // query.
                                        XmlDocument inputXmlDoc1 = new XmlDocument();
                                        inputXmlDoc1.AppendChild(inputXmlDoc1.CreateXmlDeclaration("1.0", null, null));
                                        inputXmlDoc1.AppendChild(inputXmlDoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                        XmlElement QBXML1 = inputXmlDoc1.CreateElement("QBXML");
                                        inputXmlDoc1.AppendChild(QBXML1);

                                        XmlElement QBXMLMsgsRq1 = inputXmlDoc1.CreateElement("QBXMLMsgsRq");
                                        QBXML1.AppendChild(QBXMLMsgsRq1);
                                        QBXMLMsgsRq1.SetAttribute("onError", "stopOnError");
                                        XmlElement ItemDiscountAddRq1 = inputXmlDoc1.CreateElement("ItemDiscountAddRq");
                                        QBXMLMsgsRq1.AppendChild(ItemDiscountAddRq1);
                                        ItemDiscountAddRq1.SetAttribute("requestID", "1");
                                        XmlElement ItemDiscountAdd = inputXmlDoc1.CreateElement("ItemDiscountAdd");
                                        ItemDiscountAddRq1.AppendChild(ItemDiscountAdd);
                                        XmlElement Name = inputXmlDoc1.CreateElement("Name");
                                        // The new discount item is named by this level's text
                                        // exactly as split, untrimmed.
                                        Name.InnerText = strArrFname[checkAccName];
                                        ItemDiscountAdd.AppendChild(Name);


                                        // Below the top level, the ParentRef joins the trimmed
                                        // levels above this one, each followed by a colon. At
                                        // index 2 of "Discounts:Seasonal:Spring" it is
                                        // "Discounts:Seasonal:". The top level is added without a
                                        // ParentRef.
                                        if (checkAccName > 0 && strArrFname[checkAccName] != null && strArrFname[checkAccName] != string.Empty)
                                        {
                                            XmlElement fnameElement = inputXmlDoc1.CreateElement("FullName");
                                            tmpintpr = 0;
                                            for (; tmpintpr <= (checkAccName - 1); tmpintpr++)
                                            {
                                                if (strArrFname[tmpintpr].Trim() != string.Empty)
                                                    fnameElement.InnerText = fnameElement.InnerText + strArrFname[tmpintpr].Trim() + ":";
                                            }
                                            if (fnameElement.InnerText != string.Empty)
                                            {
                                                XmlElement ParentRef = inputXmlDoc1.CreateElement("ParentRef");
                                                ItemDiscountAdd.AppendChild(ParentRef);
                                                ParentRef.AppendChild(fnameElement);
                                            }
                                        }
                                        // The default tax code is attached only when it is
                                        // non-empty and at most 3 characters long, the same limit
                                        // the first pass applies to SalesTaxCodeFullName. A longer
                                        // default is left off without notice.
                                        if (defaultSettings.TaxCode != string.Empty)
                                        {
                                            if (defaultSettings.TaxCode.Length < 4)
                                            {
                                                XmlElement SalesTaxCodeRef = inputXmlDoc1.CreateElement("SalesTaxCodeRef");
                                                ItemDiscountAdd.AppendChild(SalesTaxCodeRef);
                                                XmlElement FullName1 = inputXmlDoc1.CreateElement("FullName");
                                                FullName1.InnerText = defaultSettings.TaxCode;
                                                SalesTaxCodeRef.AppendChild(FullName1);
                                            }
                                        }
                                        // An AccountRef is written only when a default income
                                        // account is configured. In that case the row's own
                                        // account name, if given, wins over the default. With no
                                        // default income account, no AccountRef is written even
                                        // when the row names an account.
                                        if (defaultSettings.IncomeAccount != string.Empty)
                                        {
                                            XmlElement AccountRef = inputXmlDoc1.CreateElement("AccountRef");
                                            ItemDiscountAdd.AppendChild(AccountRef);
                                            XmlElement FullName1 = inputXmlDoc1.CreateElement("FullName");
                                            if (iAcctFN != string.Empty)
                                            {
                                                FullName1.InnerText = iAcctFN;
                                            }
                                            else
                                            {
                                                FullName1.InnerText = defaultSettings.IncomeAccount;
                                            }


                                            AccountRef.AppendChild(FullName1);
                                        }
                                        string inputXml1 = inputXmlDoc1.OuterXml;
                                        string resp1 = string.Empty;
                                        try
                                        {
                                            // In desktop mode the add reuses the session ticket
                                            // begun for the query just made, without restarting
                                            // the session.
                                            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                            {
                                                resp1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXml1);
                                            }
                                            else
                                            {
                                                resp1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXml1);
                                            }
                                            XmlDocument outputXMLDoc1 = new XmlDocument();
                                            outputXMLDoc1.LoadXml(resp1);
                                            string respStatus = string.Empty;
                                            string respMessage = string.Empty;
                                            // Keeps the statusSeverity and statusMessage of the
                                            // last ItemDiscountAddRs node in the response.
                                            foreach (System.Xml.XmlNode oNode in outputXMLDoc1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemDiscountAddRs"))
                                            {
                                                respStatus = oNode.Attributes["statusSeverity"].Value.ToString();
                                                respMessage = oNode.Attributes["statusMessage"].Value.ToString();

                                            }
                                            outputXMLDoc1.RemoveAll();
                                            // The ErrorSummary dialog opens with the message,
                                            // which is also written to the error log, when the add
                                            // status is Error or Warn, or when the query status
                                            // was Warning. The walk then goes on to the next level
                                            // either way.
                                            if (respStatus == "Error" || respStatus == "Warn" || stat == "Warning")
                                            {
                                                ErrorSummary ss = new ErrorSummary(respMessage);
                                                ss.ShowDialog();
                                                CommonUtilities.WriteErrorLog(respMessage);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Any exception during the add, including a response
                                            // that cannot be loaded as XML, is logged with its
                                            // stack trace, and the walk continues with the next
                                            // level.
                                            CommonUtilities.WriteErrorLog(ex.Message);
                                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                                        }
                                        #endregion
                                    }
                                }
                            }
                        }
                    }
                }
                else
                    return null;
            }
            #endregion
            // Returns every entry collected in the first pass. The results of the parent queries
            // and adds in the second pass do not change this collection.
            return coll;
        }
    }
    #endregion
}
