/*
 * Turns the rows of a DataTable into a collection of account entries, one per distinct Name, while
 * the background worker on the open TransactionImporter form shows progress and can cancel.
 * ImportAccountData walks the rows once and skips rows where every cell is null. It maps Name,
 * IsActive, AccountType, AccountNumber, BankNumber, Desc, TaxLineID and CurrencyFullName onto a
 * new entry. Over-long or invalid values raise a message; the answer drops the row, ends the
 * import with null, cuts or keeps the value, or sets isIgnoreAll so later prompts are skipped. A
 * second pass over the rows only reports progress again before the collection is returned.
 */
using System;
using QuickBookEntities;
using TransactionImporter;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace DataProcessingBlocks
{
    /// <summary>
    /// GetInstance hands out one shared object, so the flags below are seen by every caller holding
    /// that instance, and each import resets them at its start.
    /// </summary>
    public class ImportAccountClass
    {
        /// <summary>
        /// The shared instance, created on the first GetInstance call and returned by every later
        /// call.
        /// </summary>
        static ImportAccountClass m_ImportAccountClass;
        /// <summary>
        /// Set when the user answers Abort to a prompt. While it is true, long or invalid values
        /// are kept as they are without asking. ImportAccountData clears it at the start of each
        /// run.
        /// </summary>
        public bool isIgnoreAll;
        /// <summary>
        /// Reset to false at the start of each import, together with isIgnoreAll.
        /// </summary>
        public bool isQuit;
        /// <summary>
        /// Constructor
        /// </summary>
        public ImportAccountClass()
        {
        }
        /// <summary>
        /// Creates the shared instance on first use; later calls return the same object, so its
        /// flags are shared by all callers.
        /// </summary>
        public static ImportAccountClass GetInstance()
        {
            if (m_ImportAccountClass == null)
            {
                m_ImportAccountClass = new ImportAccountClass();
            }
            return m_ImportAccountClass;
        }


        /// <summary>
        /// NoOptimization tells the JIT compiler not to optimize this method. The method returns
        /// null when the user answers No to any prompt, or when the worker is cancelled during the
        /// first pass. Otherwise it returns the entries built, which may be none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        /// <summary>
        /// Imports Account Excel data and return it as a AccountQBEntryCollection
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public AccountQBEntryCollection ImportAccountData(string QBFileName, System.Data.DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            AccountQBEntryCollection AccountQBEntryCollections = new AccountQBEntryCollection();
            // Both flags start cleared so that an Abort answer from an earlier import does not
            // silence prompts in this one.
            isIgnoreAll = false;
            isQuit = false;
            // RowNumber counts rows in the mapping pass and RowProgress counts them in the second
            // pass. Both start at 1, so the last row reports 100 percent.
            int RowNumber = 1;
            int RowProgress = 1;

            // The TransactionImporter form must be open, because its BackgroundWorker supplies the
            // cancellation flag and receives the progress reports.
            TransactionImporter.TransactionImporter objSettings = (TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"];
            BackgroundWorker bg = objSettings.backgroundWorkerProcessLoader;
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                // Cancellation is checked before each row. Once it is pending, the import stops
                // and returns null instead of a partial collection.
                if (!bg.CancellationPending)
                {
                    // Every row waits 100 ms on the calling thread, so 50 rows take at least 5
                    // seconds even before any mapping work.
                    Thread.Sleep(100);
                    try
                    {
                        // Gives the integer percentage of rows reached: row 3 of 8 gives 300 / 8 =
                        // 37. An empty table never enters the loop, so Rows.Count is never zero
                        // here. Any exception from ReportProgress, such as one from a worker not
                        // set to report progress, is swallowed.
                        bg.ReportProgress(((RowNumber) * 100 / dt.Rows.Count));
                    }
                    catch (Exception exx)
                    {
                    }
                    // Status text such as "3 of 8 records". It is set before the row is checked,
                    // so rows skipped as blank are counted too.
                    CommonUtilities.GetInstance().ValidateRowCount = RowNumber + " of " + dt.Rows.Count + " records";
                    RowNumber = RowNumber + 1;
                    try
                    {
                        // Detects a row where every cell is null. val is reset to false on each
                        // null cell until the count reaches the column count, so it ends true only
                        // when all columns are null; such a row is skipped. Any error in this
                        // check is swallowed and the row is then processed.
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

                    // Without a Name column no row is mapped, and the result stays empty.
                    if (dt.Columns.Contains("Name"))
                    {
                        AccountQBEntry AccountBdObj = new AccountQBEntry();
                        // If the collection already returns an entry for this row's Name, the row
                        // adds nothing, so only the first row for a given name is kept.
                        AccountBdObj = AccountQBEntryCollections.FindAccountEntry(dr["Name"].ToString());
                        if (AccountBdObj == null)
                        {
                            AccountBdObj = new AccountQBEntry();
                            if (dt.Columns.Contains("Name"))
                            {
                                QuickBookEntities.ParentRef objParentRef;

                                // An empty Name cell skips all name handling; the entry is still
                                // built from the other columns and added.
                                if (dr["Name"].ToString() != string.Empty)
                                {
                                    // The 31-character limit is checked on the whole text, colons
                                    // included, before the text is split into a parent path and a
                                    // leaf.
                                    if (dr["Name"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult dialogres = CommonUtilities.ShowMessage("This Name is exceeded maximum length of quickbooks.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed."
                                                , System.Windows.Forms.MessageBoxIcon.Exclamation);
                                            // Answers: Cancel drops this row, No ends the whole
                                            // import with null, and Ignore keeps the first 31
                                            // characters. Abort keeps the full text and sets
                                            // isIgnoreAll, so later over-long values pass unasked.
                                            // Any other answer leaves Name unset for this row.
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
                                                AccountBdObj.Name = dr["Name"].ToString().Substring(0, 31);
                                            }
                                            else if (System.Convert.ToString(dialogres) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                AccountBdObj.Name = dr["Name"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            // With isIgnoreAll set, the full name is kept without
                                            // a prompt.
                                            AccountBdObj.Name = dr["Name"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        AccountBdObj.Name = dr["Name"].ToString();
                                    }
                                }
                                objParentRef = new QuickBookEntities.ParentRef();
                                string[] Notes = new string[15];
                                // A colon-separated name is split into a parent and a leaf:
                                // "Assets:Bank:Checking" gives the parent FullName "Assets:Bank"
                                // and the Name "Checking". The loop rebuilds every segment except
                                // the last with a trailing colon, and Remove drops the final
                                // colon.
                                if (AccountBdObj.Name != null && AccountBdObj.Name.Contains(":"))
                                {
                                    Notes = AccountBdObj.Name.Split(':');
                                    string value = "";
                                    int n = 0;
                                    // n ends equal to the number of segments produced by Split.
                                    foreach (string note in Notes)
                                    {
                                        n++;
                                    }
                                    for (int i = 0; i < n - 1; i++)
                                    {
                                        value = value + Notes[i] + ":";
                                    }
                                    value = value.Remove(value.Length - 1);
                                    objParentRef.FullName = value;
                                    AccountBdObj.ParentRef.Add(objParentRef);
                                    AccountBdObj.Name = Notes[n - 1];
                                }
                                else
                                {
                                    if (dt.Columns.Contains("Name") && dr["Name"].ToString() != string.Empty)
                                        AccountBdObj.Name = AccountBdObj.Name;
                                }
                            }


                            if (dt.Columns.Contains("IsActive"))
                            {
                                // "<None>" and an empty cell both mean no value, so IsActive stays
                                // unset.
                                if (dr["IsActive"].ToString() != "<None>" && dr["IsActive"].ToString() != string.Empty)
                                {
                                    int isNum = 0;
                                    // A whole number maps by sign: "2" gives "true", while "0" or
                                    // "-5" give "false".
                                    if (int.TryParse(dr["IsActive"].ToString(), out isNum))
                                    {
                                        AccountBdObj.IsActive = (Convert.ToInt32(dr["IsActive"].ToString()) > 0) ? "true" : "false";
                                    }

                                    else
                                    {
                                        string IsActive = string.Empty;
                                        // The text true or false, in any letter case, is stored
                                        // lowercased. Any other text marks the value invalid and
                                        // leads to a prompt.
                                        if (dr["IsActive"].ToString().ToLower() == ("true"))
                                        {
                                            AccountBdObj.IsActive = dr["IsActive"].ToString().ToLower();
                                        }
                                        else if (dr["IsActive"].ToString().ToLower() == ("false"))
                                        {
                                            AccountBdObj.IsActive = dr["IsActive"].ToString().ToLower();
                                        }
                                        else
                                        {
                                            IsActive = "IsActive";
                                        }
                                        if (IsActive != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                System.Windows.Forms.DialogResult dialogres = CommonUtilities.ShowMessage("This Active(" + dr["IsActive"].ToString() + ") is invalid for this mapping." +
                                                    "If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Exclamation);
                                                // Same answers as for Name, except that Ignore and
                                                // Abort both store the text exactly as given.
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
                                                    AccountBdObj.IsActive = dr["IsActive"].ToString();
                                                }
                                                else if (System.Convert.ToString(dialogres) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    AccountBdObj.IsActive = dr["IsActive"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                AccountBdObj.IsActive = dr["IsActive"].ToString();
                                            }
                                        }

                                    }

                                }
                            }

                            if (dt.Columns.Contains("AccountType"))
                            {
                                // A DBNull cell gives an empty string through ToString, so a blank
                                // cell stores an empty value.
                                if (dr["AccountType"] != null)
                                {
                                    AccountBdObj.AccountType = dr["AccountType"].ToString();
                                }
                            }

                            if (dt.Columns.Contains("AccountNumber"))
                            {
                                if (dr["AccountNumber"] != null)
                                {
                                    AccountBdObj.AccountNumber = dr["AccountNumber"].ToString();
                                }
                            }

                            if (dt.Columns.Contains("BankNumber"))
                            {
                                if (dr["BankNumber"] != null) AccountBdObj.BankNumber = dr["BankNumber"].ToString();
                            }

                            if (dt.Columns.Contains("Desc"))
                            {
                                if (dr["Desc"].ToString() != string.Empty)
                                {
                                    // Descriptions over 4000 characters raise a prompt. Ignore
                                    // keeps the first 4000 characters; Abort keeps all of them and
                                    // silences later prompts.
                                    if (dr["Desc"].ToString().Length > 4000)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult dialogres = CommonUtilities.ShowMessage("This Description (" + dr["Desc"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed."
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
                                                AccountBdObj.Desc = dr["Desc"].ToString().Substring(0, 4000);
                                            }
                                            else if (System.Convert.ToString(dialogres) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                AccountBdObj.Desc = dr["Desc"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            AccountBdObj.Desc = dr["Desc"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        AccountBdObj.Desc = dr["Desc"].ToString();
                                    }
                                }

                            }

                            if (dt.Columns.Contains("TaxLineID"))
                            {
                                if (dr["TaxLineID"] != null) AccountBdObj.TaxLineID = dr["TaxLineID"].ToString();
                            }

                            if (dt.Columns.Contains("CurrencyFullName"))
                            {
                                // Empty currency text leaves CurrencyRef unset.
                                if (dr["CurrencyFullName"].ToString() != string.Empty)
                                {
                                    if (dr["CurrencyFullName"].ToString().Length > 100)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            System.Windows.Forms.DialogResult dialogres = CommonUtilities.ShowMessage("This CurrencyFullName is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed."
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
                                                // Ignore first builds the reference from the full
                                                // text. When that reference has a non-null FullName,
                                                // it is rebuilt from the first 100 characters.
                                                AccountBdObj.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                                if (AccountBdObj.CurrencyRef.FullName == null)
                                                {
                                                    AccountBdObj.CurrencyRef.FullName = null;
                                                }
                                                else
                                                    AccountBdObj.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString().Substring(0, 100));
                                            }
                                            else if (System.Convert.ToString(dialogres) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                AccountBdObj.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                                if (AccountBdObj.CurrencyRef.FullName == null)
                                                {
                                                    AccountBdObj.CurrencyRef.FullName = null;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            AccountBdObj.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                            if (AccountBdObj.CurrencyRef.FullName == null)
                                            {
                                                AccountBdObj.CurrencyRef.FullName = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        AccountBdObj.CurrencyRef = new CurrencyRef(dr["CurrencyFullName"].ToString());
                                        if (AccountBdObj.CurrencyRef.FullName == null)
                                        {
                                            AccountBdObj.CurrencyRef.FullName = null;
                                        }
                                    }
                                }
                            }


                            // The entry is added even if only its Name was set. Rows whose name
                            // was already present never reach this point.
                            AccountQBEntryCollections.Add(AccountBdObj);
                        }
                    }
                }
                else
                {
                    // Cancellation during this pass discards everything built so far.
                    return null;
                }
            }

            // A second pass only re-reports progress from the first row up to 100 percent, again
            // pausing 100 ms per row, and changes no entries. If cancellation becomes pending
            // here, the remaining rows are skipped and the built collection is still returned.
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                if (!bg.CancellationPending)
                {
                    Thread.Sleep(100);
                    try
                    {
                        bg.ReportProgress(((RowProgress) * 100 / dt.Rows.Count));
                    }
                    catch (Exception exx)
                    {
                    }

                    RowProgress = RowProgress + 1;
                }
            }
            // Entries appear in the order in which their first row was read.
            return AccountQBEntryCollections;
        }
    }
}
