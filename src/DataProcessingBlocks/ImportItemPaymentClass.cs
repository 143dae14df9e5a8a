/*
 * Turns the rows of a DataTable into a collection of item payment entries for QuickBooks, one
 * entry per non-blank row, and copies the Name, BarCodeValue, IsActive, ClassRefFullName,
 * ItemDesc, DepositToAccountFullName and PaymentMethodFullName columns when they are present. A
 * value longer than its field's limit, or an IsActive value that is neither a number nor
 * true/false, opens a dialog. The answer decides whether the row is skipped, the whole import is
 * abandoned, the value is truncated, or the value is kept and no later dialogs are shown. That
 * last choice is held in a public field of the shared instance and is reset at the start of each
 * import. Progress and cancellation go through the background worker of the open
 * TransactionImporter form, and a cancel request during the main pass makes the method return null
 * instead of a partial collection.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using QuickBookEntities;
using System.Data;
using System.Threading;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Gives callers one shared instance, created on first request, and holds the prompt flags for
    /// an import.
    /// </summary>
    public class ImportItemPaymentClass
    {
        /// <summary>
        /// Backing field for the shared instance; it stays null until GetInstance first runs.
        /// </summary>
        private static ImportItemPaymentClass m_ImportItemPaymentClass;
        /// <summary>
        /// When true, overlong and invalid IsActive values no longer open a dialog and the row's
        /// full value is kept; an Abort answer sets it, and ImportItemPaymentData sets it back to
        /// false before each run.
        /// </summary>
        public bool isIgnoreAll;
        /// <summary>
        /// Set to false together with isIgnoreAll at the start of each import.
        /// </summary>
        public bool isQuit;
        /// <summary>
        /// The constructor is public, so callers may also create separate instances whose flags are
        /// not shared with the one from GetInstance.
        /// </summary>
        public ImportItemPaymentClass()
        {
          

        }
        /// <summary>
        /// Creates the instance on the first call and returns that same object on later calls, so a
        /// flag set during one import is visible to every holder of it.
        /// </summary>
        public static ImportItemPaymentClass GetInstance()
        {
            if (m_ImportItemPaymentClass == null)
            {
                m_ImportItemPaymentClass = new ImportItemPaymentClass();
            }
            return m_ImportItemPaymentClass;
        }



        /// <summary>
        /// Builds one ItemPaymentQBEntry per non-blank row of dt, in row order. Returns null if the
        /// user answers No in any dialog or if a cancel is pending when a row is reached. An empty
        /// table returns an empty collection, because neither loop runs and no percentage is
        /// computed.
        /// </summary>
        public ItemPaymentQBEntryCollection ImportItemPaymentData(string QBFileName, System.Data.DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            // Entries are collected in row order; this is the object returned when the main pass
            // completes.
            ItemPaymentQBEntryCollection qbEntries = new ItemPaymentQBEntryCollection();
            // Both flags start fresh, so an Abort answer in an earlier import does not silence
            // this import's prompts.
            isIgnoreAll = false;
            isQuit = false;
            // i counts rows for the main pass's progress and for the "n of m" text, and k does the
            // same for the second pass; both start at 1, so the last row reports 100 percent.
            int i = 1;
            int k = 1;
            // The cast needs a form named TransactionImporter to be open; its
            // backgroundWorkerProcessLoader supplies both the cancel flag and the progress
            // channel.
            var bgw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            foreach (System.Data.DataRow Row in dt.Rows)
            {

                // The cancel flag is checked once per row before any work on that row; a pending
                // cancel goes to the else branch at the end of the loop, which returns null.
                if (bgw.CancellationPending == false)
                {
                    // Each row waits 100 ms, so 200 rows add at least 20 seconds to this pass.
                    Thread.Sleep(100);
                    try
                    {
                        // Integer percent of rows reached: row 3 of 8 gives 3*100/8 = 37. Errors
                        // from ReportProgress, such as when the worker does not accept progress
                        // reports, are swallowed so they do not stop the import.
                        bgw.ReportProgress((i * 100 / (dt.Rows.Count)));
                    }
                    catch (Exception) { }

                    // Counter text for the user interface, for example "3 of 8 records". It is set
                    // and i is advanced before the blank check, so rows skipped as blank still
                    // count.
                    CommonUtilities.GetInstance().ValidateRowCount = i + " of " + dt.Rows.Count + " records";
                    i++;
                    ItemPaymentQBEntry qbEntry;
                    try
                    {

                        // A row counts as blank only when every column is DBNull; empty strings
                        // are not null, so a row of empty cells still becomes an entry.
                        int blankColumnsCount = 0;
                        bool rowIsBlank = false;
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            rowIsBlank = Row.IsNull(dt.Columns[j]);

                            if (rowIsBlank == true)
                            {
                                blankColumnsCount++;

                                // The flag is reset until the null count reaches the column total,
                                // so rowIsBlank ends true only when all columns were null. With 4
                                // of 4 null columns it ends true; with 3 of 4 it ends false.
                                if (blankColumnsCount != dt.Columns.Count)
                                {
                                    rowIsBlank = false;
                                }
                            }
                        }
                        if (rowIsBlank == true && blankColumnsCount == dt.Columns.Count)
                        {
                            // Blank rows are skipped without creating an entry, and any error in
                            // the check is swallowed so the row is then processed.
                            continue;
                        }

                    }
                    catch { }
                    // A new entry is made for each row; any property not set below keeps its
                    // default.
                    qbEntry = new ItemPaymentQBEntry();
                    // Name is read only when the column exists and the cell is not empty, and its
                    // limit is 31 characters.
                    if (dt.Columns.Contains("Name") == true && Row["Name"].ToString() != string.Empty)
                    {
                        if (Row["Name"].ToString().Length > 31)
                        {
                            // Cancel skips this row, No abandons the whole import with null,
                            // Ignore keeps the first 31 characters, and Abort keeps the full text
                            // and turns off all later prompts. Any other answer leaves Name unset
                            // and the row goes on.
                            if (isIgnoreAll == false)
                            {
                                DialogResult result3 = CommonUtilities.ShowMessage("This Name (" + Row["Name"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.",
                                    MessageBoxIcon.Exclamation);
                                // The DialogResult is converted to its enum name, so
                                // DialogResult.Cancel becomes "Cancel", which the branches below
                                // compare against.
                                string resultStr = Convert.ToString(result3);
                                if (resultStr == "Cancel")
                                {
                                    continue;
                                }
                                else if (resultStr == "No")
                                {
                                    return null;
                                }
                                else if (resultStr == "Ignore")
                                {
                                    qbEntry.Name = Row["Name"].ToString().Substring(0, 31);
                                }
                                else if (resultStr == "Abort")
                                {
                                    // Abort turns prompts off for the rest of this import, so
                                    // later overlong or invalid values in this row and in
                                    // following rows are taken as they are.
                                    isIgnoreAll = true;
                                    qbEntry.Name = Row["Name"].ToString();
                                }
                            }
                            else
                            {
                                // With prompts turned off, the overlong value is stored whole.
                                qbEntry.Name = Row["Name"].ToString();
                            }
                        }
                        else
                        {
                            qbEntry.Name = Row["Name"].ToString();
                        }
                    }
                    // BarCodeValue allows 50 characters and is wrapped in a BarCode object; the
                    // dialog answers mean the same as for Name.
                    if (dt.Columns.Contains("BarCodeValue") == true && Row["BarCodeValue"].ToString() != string.Empty)
                    {
                        if (Row["BarCodeValue"].ToString().Length > 50)
                        {
                            if (isIgnoreAll == false)
                            {
                                DialogResult result3 = CommonUtilities.ShowMessage(
                                    "This BarCodeValue (" + Row["BarCodeValue"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.",
                                    MessageBoxIcon.Exclamation);
                                string resultStr = Convert.ToString(result3);
                                if (resultStr == "Cancel")
                                {
                                    continue;
                                }
                                else if (resultStr == "No")
                                {
                                    return null;
                                }
                                else if (resultStr == "Ignore")
                                {
                                    qbEntry.BarCode = new BarCode(Row["BarCodeValue"].ToString());
                                    if (qbEntry.BarCode.BarCodeValue == null)
                                    {
                                        qbEntry = null;
                                    }
                                    else
                                    {
                                        // Ignore keeps the first 50 characters, so a 60-character
                                        // code keeps characters 1 to 50.
                                        qbEntry.BarCode = new BarCode(Row["BarCodeValue"].ToString().Substring(0, 50));
                                    }
                                }
                                else if (resultStr == "Abort")
                                {
                                    isIgnoreAll = true;
                                    qbEntry.BarCode = new BarCode(Row["BarCodeValue"].ToString());
                                    if (qbEntry.BarCode.BarCodeValue == null)
                                    {
                                        qbEntry = null;
                                    }
                                }
                            }
                            else
                            {
                                qbEntry.BarCode = new BarCode(Row["BarCodeValue"].ToString());
                            }
                        }
                        else
                        {
                            qbEntry.BarCode = new BarCode(Row["BarCodeValue"].ToString());
                        }
                    }

                    // IsActive is read when the column exists; "<None>" and empty cells leave it
                    // unset.
                    if (dt.Columns.Contains("IsActive") == true)
                    {
                        if (Row["IsActive"].ToString() != "<None>" && Row["IsActive"].ToString() != string.Empty)
                        {
                            int val = 0;
                            // An integer becomes "true" when it is above zero and "false"
                            // otherwise, so "1" gives "true" and "0" or "-3" gives "false".
                            if (int.TryParse(Row["IsActive"].ToString(), out val))
                            {
                                qbEntry.IsActive = Convert.ToInt32(Row["IsActive"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string result = string.Empty;
                                // Text is compared in lower case and stored in lower case, so
                                // "TRUE" becomes "true".
                                if (Row["IsActive"].ToString().ToLower() == "true")
                                {
                                    qbEntry.IsActive = Row["IsActive"].ToString().ToLower();
                                }
                                else if (Row["IsActive"].ToString().ToLower() == "false")
                                {
                                    qbEntry.IsActive = Row["IsActive"].ToString().ToLower();
                                }
                                else
                                {
                                    // Any other text, such as "yes", is marked invalid; result
                                    // only signals that the prompt below is needed.
                                    result = "invalid";
                                }
                                if (result != string.Empty)
                                {
                                    // For an invalid value, Ignore and Abort both store the raw
                                    // text unchanged, Cancel skips the row and No abandons the
                                    // import; once prompts are off, the raw text is stored without
                                    // asking.
                                    if (isIgnoreAll == false)
                                    {
                                        DialogResult result3 = CommonUtilities.ShowMessage(
                                            "This IsActive (" + Row["IsActive"].ToString() + ") is invalid for this mapping." +
                                            "If you press cancel this record will not be added to QuickBooks." +
                                            "If Ignore it will proceed.",
                                            MessageBoxIcon.Exclamation);
                                        string resultStr = Convert.ToString(result3);
                                        if (resultStr == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (resultStr == "No")
                                        {
                                            return null;
                                        }
                                        else if (resultStr == "Ignore")
                                        {
                                            qbEntry.IsActive = Row["IsActive"].ToString();
                                        }
                                        else if (resultStr == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            qbEntry.IsActive = Row["IsActive"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        qbEntry.IsActive = Row["IsActive"].ToString();
                                    }
                                }
                            }
                        }
                    }

                    // Class full names allow 159 characters and are wrapped in a ClassRef; the
                    // dialog answers mean the same as for Name.
                    if (dt.Columns.Contains("ClassRefFullName") == true && Row["ClassRefFullName"].ToString() != string.Empty)
                    {
                        if (Row["ClassRefFullName"].ToString().Length > 159)
                        {
                            if (isIgnoreAll == false)
                            {
                                DialogResult result3 = CommonUtilities.ShowMessage("This Class FullName (" + Row["ClassRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.",
                                    MessageBoxIcon.Exclamation);
                                string resultStr = Convert.ToString(result3);
                                if (resultStr == "Cancel")
                                {
                                    continue;
                                }
                                else if (resultStr == "No")
                                {
                                    return null;
                                }
                                else if (resultStr == "Ignore")
                                {
                                    qbEntry.ClassRef = new ClassRef(Row["ClassRefFullName"].ToString());
                                    if (qbEntry.ClassRef.FullName == null)
                                    {
                                        qbEntry.ClassRef.FullName = null;
                                    }
                                    else
                                    {
                                        // Ignore keeps the first 159 characters, so a
                                        // 200-character class name keeps characters 1 to 159.
                                        qbEntry.ClassRef = new ClassRef(Row["ClassRefFullName"].ToString().Substring(0, 159));
                                    }
                                }
                                else if (resultStr == "Abort")
                                {
                                    isIgnoreAll = true;
                                    qbEntry.ClassRef = new ClassRef(Row["ClassRefFullName"].ToString());
                                    if (qbEntry.ClassRef.FullName == null)
                                    {
                                        qbEntry.ClassRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                qbEntry.ClassRef = new ClassRef(Row["ClassRefFullName"].ToString());
                                if (qbEntry.ClassRef.FullName == null)
                                {
                                    qbEntry.ClassRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            qbEntry.ClassRef = new ClassRef(Row["ClassRefFullName"].ToString());
                            if (qbEntry.ClassRef.FullName == null)
                            {
                                qbEntry.ClassRef.FullName = null;
                            }
                        }
                    }

                    // Descriptions allow 4095 characters and are stored as plain text; Ignore
                    // keeps the first 4095.
                    if (dt.Columns.Contains("ItemDesc") == true && Row["ItemDesc"].ToString() != string.Empty)
                    {
                        if (Row["ItemDesc"].ToString().Length > 4095)
                        {
                            if (isIgnoreAll == false)
                            {
                                DialogResult result3 = CommonUtilities.ShowMessage("This ItemDesc (" + Row["ItemDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.",
                                    MessageBoxIcon.Exclamation);
                                string resultStr = Convert.ToString(result3);
                                if (resultStr == "Cancel")
                                {
                                    continue;
                                }
                                else if (resultStr == "No")
                                {
                                    return null;
                                }
                                else if (resultStr == "Ignore")
                                {
                                    qbEntry.ItemDesc = Row["ItemDesc"].ToString().Substring(0, 4095);
                                }
                                else if (resultStr == "Abort")
                                {
                                    isIgnoreAll = true;
                                    qbEntry.ItemDesc = Row["ItemDesc"].ToString();
                                }
                            }
                            else
                            {
                                qbEntry.ItemDesc = Row["ItemDesc"].ToString();
                            }
                        }
                        else
                        {
                            qbEntry.ItemDesc = Row["ItemDesc"].ToString();
                        }
                    }
                    // Deposit account full names allow 159 characters and are wrapped in a
                    // DepositToAccountRef; Ignore keeps the first 159.
                    if (dt.Columns.Contains("DepositToAccountFullName") == true && Row["DepositToAccountFullName"].ToString() != string.Empty)
                    {
                        if (Row["DepositToAccountFullName"].ToString().Length > 159)
                        {
                            if (isIgnoreAll == false)
                            {
                                DialogResult result3 = CommonUtilities.ShowMessage("This DepositToAccount FullName (" + Row["DepositToAccountFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.",
                                    MessageBoxIcon.Exclamation);
                                string resultStr = Convert.ToString(result3);
                                if (resultStr == "Cancel")
                                {
                                    continue;
                                }
                                else if (resultStr == "No")
                                {
                                    return null;
                                }
                                else if (resultStr == "Ignore")
                                {
                                    qbEntry.DepositToAccountRef = new DepositToAccountRef(Row["DepositToAccountFullName"].ToString());
                                    if (qbEntry.DepositToAccountRef.FullName == null)
                                    {
                                        qbEntry.DepositToAccountRef.FullName = null;
                                    }
                                    else
                                    {
                                        qbEntry.DepositToAccountRef = new DepositToAccountRef(Row["DepositToAccountFullName"].ToString().Substring(0, 159));
                                    }
                                }
                                else if (resultStr == "Abort")
                                {
                                    isIgnoreAll = true;
                                    qbEntry.DepositToAccountRef = new DepositToAccountRef(Row["DepositToAccountFullName"].ToString());
                                    if (qbEntry.DepositToAccountRef.FullName == null)
                                    {
                                        qbEntry.DepositToAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                qbEntry.DepositToAccountRef = new DepositToAccountRef(Row["DepositToAccountFullName"].ToString());
                                if (qbEntry.DepositToAccountRef.FullName == null)
                                {
                                    qbEntry.DepositToAccountRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            qbEntry.DepositToAccountRef = new DepositToAccountRef(Row["DepositToAccountFullName"].ToString());
                            if (qbEntry.DepositToAccountRef.FullName == null)
                            {
                                qbEntry.DepositToAccountRef.FullName = null;
                            }
                        }
                    }
                    // Payment method names have the same 31-character limit as Name and are
                    // wrapped in a PaymentMethodRef; Ignore keeps the first 31.
                    if (dt.Columns.Contains("PaymentMethodFullName") == true && Row["PaymentMethodFullName"].ToString() != string.Empty)
                    {
                        if (Row["PaymentMethodFullName"].ToString().Length > 31)
                        {
                            if (isIgnoreAll == false)
                            {
                                DialogResult result3 = CommonUtilities.ShowMessage("This PaymentMethod FullName (" + Row["PaymentMethodFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.",
                                    MessageBoxIcon.Exclamation);
                                string resultStr = Convert.ToString(result3);
                                if (resultStr == "Cancel")
                                {
                                    continue;
                                }
                                else if (resultStr == "No")
                                {
                                    return null;
                                }
                                else if (resultStr == "Ignore")
                                {
                                    qbEntry.PaymentMethodRef = new PaymentMethodRef(Row["PaymentMethodFullName"].ToString());
                                    if (qbEntry.PaymentMethodRef.FullName == null)
                                    {
                                        qbEntry.PaymentMethodRef.FullName = null;
                                    }
                                    else
                                    {
                                        qbEntry.PaymentMethodRef = new PaymentMethodRef(Row["PaymentMethodFullName"].ToString().Substring(0, 31));
                                    }
                                }
                                else if (resultStr == "Abort")
                                {
                                    isIgnoreAll = true;
                                    qbEntry.PaymentMethodRef = new PaymentMethodRef(Row["PaymentMethodFullName"].ToString());
                                    if (qbEntry.PaymentMethodRef.FullName == null)
                                    {
                                        qbEntry.PaymentMethodRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                qbEntry.PaymentMethodRef = new PaymentMethodRef(Row["PaymentMethodFullName"].ToString());
                                if (qbEntry.PaymentMethodRef.FullName == null)
                                {
                                    qbEntry.PaymentMethodRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            qbEntry.PaymentMethodRef = new PaymentMethodRef(Row["PaymentMethodFullName"].ToString());
                            if (qbEntry.PaymentMethodRef.FullName == null)
                            {
                                qbEntry.PaymentMethodRef.FullName = null;
                            }
                        }

                    }
                    // A row that reaches this point is added even when none of the known columns
                    // held a value.
                    qbEntries.Add(qbEntry);
                }
                else
                {
                    // A cancel request discards the entries built so far and returns null, so the
                    // caller never gets a partial collection from the main pass.
                    return null;
                }
            }
            // A second pass over the same rows builds nothing. It reports progress again from the
            // first row's percentage up to 100, with the same 100 ms wait per row; with 8 rows it
            // reports 12, 25 and so on up to 100.
            foreach (DataRow Row in dt.Rows)
            {
                // In this pass a cancel request only skips the wait and the report for the
                // remaining rows; the loop still runs to the end, and the built collection is
                // returned.
                if (bgw.CancellationPending == false)
                {
                    Thread.Sleep(100);
                    try
                    {
                        // As in the main pass, a failing progress report is swallowed so the pass
                        // can finish.
                        bgw.ReportProgress((k * 100 / (dt.Rows.Count)));
                    }
                    catch (Exception) { }
                    k++;

                }
            }

            // Reached only when the main pass finished without a cancel or a No answer. Rows
            // skipped by Cancel or as blank are left out, so the count can be lower than
            // dt.Rows.Count.
            return qbEntries;
        }
    }
}
