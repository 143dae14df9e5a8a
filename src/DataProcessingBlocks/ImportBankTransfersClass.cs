/*
 * Converts the rows of a DataTable into a collection of bank transfer entries, one entry for each
 * row that is not wholly null, while the open TransactionImporter form's background worker shows
 * progress and can cancel. ImportBankTransferData maps TxnID, TxnDate, the from and to account
 * references, ClassRef, Amount and Memo. It rewrites dates as yyyy-MM-dd and amounts as a
 * zero-padded positive figure. Over-long or unparsable values raise a message whose answer drops
 * the row, ends the import with null, cuts or keeps the value, or sets isIgnoreAll so the rest of
 * the run keeps values without asking. Cancellation skips the remaining rows, and the entries
 * built so far are returned.
 */
using System;
using System.Windows.Forms;
using QuickBookEntities;
using TransactionImporter;
using System.ComponentModel;
using System.Threading;

namespace DataProcessingBlocks
{
    /// <summary>
    /// GetInstance shares one object, so isIgnoreAll lives on that instance between calls and is
    /// reset by each import.
    /// </summary>
    class ImportBankTransfersClass
    {

        /// <summary>
        /// Created on the first GetInstance call and returned by every later call.
        /// </summary>
        static ImportBankTransfersClass m_ImportBankTransfersClass;
        /// <summary>
        /// True after an Abort answer. From then on in the same import, long or invalid values are
        /// stored unchanged without a prompt.
        /// </summary>
        public bool isIgnoreAll;
        /// <summary>
        /// Constructor
        /// </summary>
        public ImportBankTransfersClass()
        {
        }
        /// <summary>
        /// Creates the shared instance on first use; every later call returns that same object.
        /// </summary>
        public static ImportBankTransfersClass GetInstance()
        {
            if (m_ImportBankTransfersClass == null)
            {
                m_ImportBankTransfersClass = new ImportBankTransfersClass();
            }
            return m_ImportBankTransfersClass;
        }


        /// <summary>
        /// Imports Bank Transfer Excel data and return it as a bankTransfersQBEntryCollection
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public BankTransfersQBEntryCollection ImportBankTransferData(System.Data.DataTable dt, ref string logDirectory)
        {
            // The method returns null only when the user answers No to a prompt. Otherwise, each
            // non-blank row not dropped by Cancel yields one entry, in table order, and rows with
            // equal values are not merged.
            BankTransfersQBEntryCollection bankTransfersQBEntryCollections = new BankTransfersQBEntryCollection();
            // Cleared so that an Abort answer from an earlier run does not carry over into this
            // one.
            isIgnoreAll = false;
            int RowNumber = 1;

            // The TransactionImporter form must be open, because its BackgroundWorker supplies the
            // cancellation flag and receives the progress reports.
            TransactionImporter.TransactionImporter objSettings = (TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"];
            BackgroundWorker bg = objSettings.backgroundWorkerProcessLoader;

            foreach (System.Data.DataRow dr in dt.Rows)
            {
                // A pending cancellation does not return null here. Each remaining row is skipped,
                // and the partial collection is returned at the end.
                if (!bg.CancellationPending)
                {
                    // Every row waits 100 ms on the calling thread, so 50 rows take at least 5
                    // seconds.
                    Thread.Sleep(100);
                    try
                    {
                        // Gives the integer percentage of rows reached: row 1 of 4 gives 100 / 4 =
                        // 25. An empty table never enters the loop, so Rows.Count is never zero
                        // here. Any exception from ReportProgress is swallowed and the row is
                        // still processed.
                        bg.ReportProgress(((RowNumber) * 100 / dt.Rows.Count));
                    }
                    catch (Exception exx)
                    {
                    }
                    // Status text such as "1 of 4 records". It is set before the blank-row check,
                    // so skipped rows are counted too.
                    CommonUtilities.GetInstance().ValidateRowCount = RowNumber + " of " + dt.Rows.Count + " records";
                    RowNumber = RowNumber + 1;
                    try
                    {
                        // Detects a row where every cell is null. val is forced back to false on
                        // each null cell until the null count equals the column count, so it stays
                        // true only when every column is null; such a row produces no entry. Any
                        // error here is swallowed and the row is mapped normally.
                        int cntnull = 0;
                        bool val = false;
                        for (int col = 0; col < dt.Columns.Count; col++)
                        {
                            val = dr.IsNull(dt.Columns[col]);
                            if (val == true)
                            {
                                cntnull++;
                                if (cntnull != dt.Columns.Count)
                                    val = false;
                            }
                        }
                        if (val && cntnull == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch
                    {

                    }
                    // Fresh per row; only the TxnDate handling below fills these two values.
                    DateTime dtDate = new DateTime();
                    string strDateFormat = string.Empty;
                    // A new entry is made for each row. Fields whose column is missing or empty
                    // keep whatever the new entry starts with.
                    BankTransfersQBEntry BankTransferObj = new BankTransfersQBEntry();

                    if (dt.Columns.Contains("TxnID"))
                    {
                        if (dr["TxnID"].ToString() != string.Empty)
                        {
                            // TxnIDs longer than 100 characters lead to a prompt. Shorter ones,
                            // and all of them once isIgnoreAll is set, are stored as given.
                            if (dr["TxnID"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult dialogres = CommonUtilities.ShowMessage("This TxnID (" + dr["TxnID"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed."
                                        , System.Windows.Forms.MessageBoxIcon.Exclamation);
                                    // Answers: Cancel drops this row, No ends the whole import
                                    // with null, and Ignore keeps the first 100 characters. Abort
                                    // keeps the full text and sets isIgnoreAll for the rest of the
                                    // run. Any other answer leaves TxnID unset.
                                    if (System.Convert.ToString(dialogres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dialogres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dialogres) == "Ignore")
                                    {
                                        BankTransferObj.TxnID = dr["TxnID"].ToString().Substring(0, 100);
                                    }
                                    else if (System.Convert.ToString(dialogres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankTransferObj.TxnID = dr["TxnID"].ToString();
                                    }
                                }
                                else
                                {
                                    BankTransferObj.TxnID = dr["TxnID"].ToString();
                                }
                            }
                            else
                            {
                                BankTransferObj.TxnID = dr["TxnID"].ToString();
                            }
                        }
                    }
                    if (dt.Columns.Contains("TxnDate"))
                    {
                        // "<None>" or an empty cell leaves TxnDate unset.
                        if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != string.Empty)
                        {
                            strDateFormat = dr["TxnDate"].ToString();
                            // First tries the current culture's date rules. On success the date is
                            // stored in yyyy-MM-dd form, whatever layout the input used.
                            if (!DateTime.TryParse(strDateFormat, out dtDate))
                            {
                                DateTime MyDateTime;
                                MyDateTime = new DateTime();
                                bool issucceeded;
                                try
                                {

                                    // The fallback reads the day first, with a two-digit day and
                                    // month and a four-digit year, using the invariant culture. A
                                    // date it accepts is also stored in yyyy-MM-dd form.
                                    MyDateTime = DateTime.ParseExact(strDateFormat, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    issucceeded = true;
                                }
                                catch
                                {
                                    issucceeded = false;
                                }

                                // When both parses fail, Ignore and Abort store the raw text
                                // unchanged, so an unparsed date reaches the entry exactly as
                                // typed.
                                if (!issucceeded)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        System.Windows.Forms.DialogResult dialogres = CommonUtilities.ShowMessage("This TxnDate (" + strDateFormat + ") is not valid for this mapping." +
                                            "If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Exclamation);
                                        if (System.Convert.ToString(dialogres) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(dialogres) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dialogres) == "Ignore")
                                        {
                                            BankTransferObj.TxnDate = strDateFormat;
                                        }
                                        else if (System.Convert.ToString(dialogres) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BankTransferObj.TxnDate = strDateFormat;
                                        }
                                    }
                                    else
                                    {
                                        BankTransferObj.TxnDate = strDateFormat;
                                    }
                                }
                                else
                                {
                                    dtDate = MyDateTime;
                                    BankTransferObj.TxnDate = MyDateTime.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                // The text is parsed again under the same current-culture rules
                                // that TryParse just accepted, so this cannot fail here.
                                dtDate = Convert.ToDateTime(strDateFormat);
                                BankTransferObj.TxnDate = DateTime.Parse(strDateFormat).ToString("yyyy-MM-dd");
                            }
                        }
                    }
                    if (dt.Columns.Contains("TransferFromAccountRef"))
                    {
                        if (dr["TransferFromAccountRef"].ToString() != string.Empty)
                        {
                            // Account names longer than 1000 characters raise a prompt. With
                            // isIgnoreAll set, the full name is passed on without asking.
                            if (dr["TransferFromAccountRef"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult dialogres = CommonUtilities.ShowMessage("This fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed."
                                        , System.Windows.Forms.MessageBoxIcon.Exclamation);
                                    // The answers are checked in a different order here than in
                                    // other fields, but each answer leads to the same action:
                                    // Cancel drops the row and No returns null.
                                    if (System.Convert.ToString(dialogres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dialogres) == "Ignore")
                                    {
                                        // Ignore first builds the reference from the full name.
                                        // When that reference has a non-null FullName, it is
                                        // replaced by one built from the first 1000 characters.
                                        BankTransferObj.TransferFromAccountRef = new TransferFromAccountRef(dr["TransferFromAccountRef"].ToString());
                                        if (BankTransferObj.TransferFromAccountRef.FullName == null)
                                        {
                                            BankTransferObj.TransferFromAccountRef.FullName = null;
                                        }
                                        else
                                            BankTransferObj.TransferFromAccountRef = new TransferFromAccountRef(dr["TransferFromAccountRef"].ToString().Substring(0, 1000));
                                    }
                                    else if (System.Convert.ToString(dialogres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        // Abort keeps the full name and stops every later prompt
                                        // in this run.
                                        BankTransferObj.TransferFromAccountRef = new TransferFromAccountRef(dr["TransferFromAccountRef"].ToString());
                                        if (BankTransferObj.TransferFromAccountRef.FullName == null)
                                        {
                                            BankTransferObj.TransferFromAccountRef.FullName = null;
                                        }
                                    }
                                    else if (System.Convert.ToString(dialogres) == "No")
                                    {
                                        return null;
                                    }
                                }
                                else
                                {
                                    BankTransferObj.TransferFromAccountRef = new TransferFromAccountRef(dr["TransferFromAccountRef"].ToString());
                                    if (BankTransferObj.TransferFromAccountRef.FullName == null)
                                    {
                                        BankTransferObj.TransferFromAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                // Names within the limit are passed to the reference as given.
                                BankTransferObj.TransferFromAccountRef = new TransferFromAccountRef(dr["TransferFromAccountRef"].ToString());
                                if (BankTransferObj.TransferFromAccountRef.FullName == null)
                                {
                                    BankTransferObj.TransferFromAccountRef.FullName = null;
                                }
                            }
                        }
                    }
                    // The destination account follows the same rules and the same 1000-character
                    // limit as the source account.
                    if (dt.Columns.Contains("TransferToAccountRef"))
                    {
                        if (dr["TransferToAccountRef"].ToString() != string.Empty)
                        {
                            if (dr["TransferToAccountRef"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult dialogres = CommonUtilities.ShowMessage("This fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed."
                                        , System.Windows.Forms.MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(dialogres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dialogres) == "Ignore")
                                    {
                                        BankTransferObj.TransferToAccountRef = new TransferToAccountRef(dr["TransferToAccountRef"].ToString());
                                        if (BankTransferObj.TransferToAccountRef.FullName == null)
                                        {
                                            BankTransferObj.TransferToAccountRef.FullName = null;
                                        }
                                        else
                                            BankTransferObj.TransferToAccountRef = new TransferToAccountRef(dr["TransferToAccountRef"].ToString().Substring(0, 1000));
                                    }
                                    else if (System.Convert.ToString(dialogres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankTransferObj.TransferToAccountRef = new TransferToAccountRef(dr["TransferToAccountRef"].ToString());
                                        if (BankTransferObj.TransferToAccountRef.FullName == null)
                                        {
                                            BankTransferObj.TransferToAccountRef.FullName = null;
                                        }
                                    }
                                    else if (System.Convert.ToString(dialogres) == "No")
                                    {
                                        return null;
                                    }
                                }
                                else
                                {
                                    BankTransferObj.TransferToAccountRef = new TransferToAccountRef(dr["TransferToAccountRef"].ToString());
                                    if (BankTransferObj.TransferToAccountRef.FullName == null)
                                    {
                                        BankTransferObj.TransferToAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                BankTransferObj.TransferToAccountRef = new TransferToAccountRef(dr["TransferToAccountRef"].ToString());
                                if (BankTransferObj.TransferToAccountRef.FullName == null)
                                {
                                    BankTransferObj.TransferToAccountRef.FullName = null;
                                }
                            }
                        }
                    }
                    if (dt.Columns.Contains("ClassRef"))
                    {
                        if (dr["ClassRef"].ToString() != string.Empty)
                        {
                            // Class names use the same 1000-character limit. Ignore keeps the
                            // first 1000 characters when the first reference has a non-null
                            // FullName, and Abort keeps the whole name.
                            if (dr["ClassRef"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult dialogres = CommonUtilities.ShowMessage("This Class name (" + dr["ClassRef"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed."
                                        , System.Windows.Forms.MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(dialogres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dialogres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dialogres) == "Ignore")
                                    {
                                        BankTransferObj.ClassRef = new ClassRef(dr["ClassRef"].ToString());
                                        if (BankTransferObj.ClassRef.FullName == null)
                                        {
                                            BankTransferObj.ClassRef.FullName = null;
                                        }
                                        else
                                            BankTransferObj.ClassRef = new ClassRef(dr["ClassRef"].ToString().Substring(0, 1000));
                                    }
                                    else if (System.Convert.ToString(dialogres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankTransferObj.ClassRef = new ClassRef(dr["ClassRef"].ToString());
                                        if (BankTransferObj.ClassRef.FullName == null)
                                        {
                                            BankTransferObj.ClassRef.FullName = null;
                                        }
                                    }
                                }
                                else
                                {
                                    BankTransferObj.ClassRef = new ClassRef(dr["ClassRef"].ToString());
                                    if (BankTransferObj.ClassRef.FullName == null)
                                    {
                                        BankTransferObj.ClassRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                BankTransferObj.ClassRef = new ClassRef(dr["ClassRef"].ToString());
                                if (BankTransferObj.ClassRef.FullName == null)
                                {
                                    BankTransferObj.ClassRef.FullName = null;
                                }
                            }
                        }
                    }
                    if (dt.Columns.Contains("Amount"))
                    {
                        if (dr["Amount"].ToString() != string.Empty)
                        {
                            decimal amt;
                            // Amount must parse as a decimal under the current culture. A valid
                            // amount is stored as its absolute value, formatted with at least six
                            // integer digits and exactly two decimals: "-12.5" becomes "000012.50"
                            // and "1234567.891" becomes "1234567.89", so the sign is always
                            // dropped. The decimal separator in the output follows the current
                            // culture.
                            bool IsNumeric = decimal.TryParse(dr["Amount"].ToString(), out amt);
                            if (!IsNumeric)
                            {
                                // For an amount that is not a number, Ignore and Abort both store
                                // the raw text, and Cancel drops the row.
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult dialogres = CommonUtilities.ShowMessage("This Amount ( " + dr["Amount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed."
                                        , System.Windows.Forms.MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(dialogres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dialogres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dialogres) == "Ignore")
                                    {
                                        BankTransferObj.Amount = dr["Amount"].ToString();
                                    }
                                    else if (System.Convert.ToString(dialogres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        BankTransferObj.Amount = dr["Amount"].ToString();
                                    }
                                }
                                else
                                {
                                    BankTransferObj.Amount = dr["Amount"].ToString();
                                }
                            }


                            else
                                BankTransferObj.Amount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["Amount"].ToString())));

                        }
                    }
                    if (dt.Columns.Contains("Memo"))
                    {
                        if (dr["Memo"].ToString() != string.Empty)
                        {
                            // Memos longer than 4000 characters raise a prompt. Ignore keeps the
                            // first 4000 characters; Abort keeps the full memo and silences later
                            // prompts.
                            if (dr["Memo"].ToString().Length > 4000)
                            {
                                if (!isIgnoreAll)
                                {
                                    System.Windows.Forms.DialogResult dialogres = CommonUtilities.ShowMessage("This Memo ( " + dr["Memo"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed."
                                        , System.Windows.Forms.MessageBoxIcon.Exclamation);
                                    if (System.Convert.ToString(dialogres) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dialogres) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(dialogres) == "Ignore")
                                    {
                                        String m = dr["Memo"].ToString().Substring(0, 4000);
                                        BankTransferObj.Memo = m;
                                    }
                                    else if (System.Convert.ToString(dialogres) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        String m = dr["Memo"].ToString();
                                        BankTransferObj.Memo = m;
                                    }
                                }
                                else
                                {
                                    BankTransferObj.Memo = dr["Memo"].ToString();
                                }
                            }
                            else
                            {
                                // A memo within the limit is stored unchanged.
                                String m = dr["Memo"].ToString();
                                BankTransferObj.Memo = m;
                            }
                        }
                    }

                    // Every row that passes the checks is added, even when none of the mapped
                    // columns had a value.
                    bankTransfersQBEntryCollections.Add(BankTransferObj);
                }
            }
            // Runs that were cancelled also reach this line, carrying the rows gathered before
            // cancellation.
            return bankTransfersQBEntryCollections;
        }
    }
}
