/*
 * Turns the rows of a DataTable into a collection of payroll wage items, one entry per distinct
 * Name, while reporting progress through the main window's BackgroundWorker. Each row is checked
 * in turn: rows where every column is null are skipped, and an entry is built only when no entry
 * with that Name exists yet. Name, IsActive, WageType and ExpenseAccountFullName are copied after
 * length and format checks. When a check fails, a dialog lets the user skip the row, stop the
 * whole import, shorten the value, or accept this and every later bad value. A second pass over
 * the rows only reports progress again before the collection is returned.
 */
using DataProcessingBlocks;
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using TransactionImporter;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the per-import prompt state in fields, so the same instance is used across one import
    /// run.
    /// </summary>
    public class ImportPayrollItemWageClass
    {
        /// <summary>
        /// Shared instance handed out by GetInstance.
        /// </summary>
        private static ImportPayrollItemWageClass m_ImportPayrollItemWageClass;

        /// <summary>
        /// Once set by an Abort answer, later bad values in the same import are accepted as-is
        /// without a dialog; it is reset at the start of each import.
        /// </summary>
        public bool isIgnoreAll;

        public bool isQuit;

        public ImportPayrollItemWageClass()
        {
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static ImportPayrollItemWageClass GetInstance()
        {
            if (ImportPayrollItemWageClass.m_ImportPayrollItemWageClass == null)
            {
                ImportPayrollItemWageClass.m_ImportPayrollItemWageClass = new ImportPayrollItemWageClass();
            }
            return ImportPayrollItemWageClass.m_ImportPayrollItemWageClass;
        }

        /// <summary>
        /// Tells the JIT not to optimize this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public PayrollItemWageQBEntryCollection ImportPayrollItemWageData(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            PayrollItemWageQBEntryCollection payrollItemWageEntryCollection = new PayrollItemWageQBEntryCollection();
            // Both flags are cleared here, so an Abort answer from an earlier import does not
            // carry into this one.
            this.isIgnoreAll = false;
            this.isQuit = false;
            int num = 1;
            int num1 = 1;
            // Requires a form named "TransactionImporter" to be open; its BackgroundWorker
            // receives the progress reports and is checked for cancellation.
            BackgroundWorker backgroundWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            foreach (DataRow row in dt.Rows)
            {
                if (backgroundWorker.CancellationPending)
                {
                    // A cancel request during the first pass ends the import with null instead of
                    // a partial collection.
                    return null;
                }
                // Each row adds a 100 ms pause before its progress report.
                Thread.Sleep(100);
                try
                {
                    // Integer percentage of rows seen so far, e.g. row 3 of 12 gives 3 * 100 / 12
                    // = 25; errors from ReportProgress are ignored.
                    backgroundWorker.ReportProgress(num * 100 / dt.Rows.Count);
                }
                catch (Exception)
                {
                }
                // Shown as e.g. "3 of 12 records"; num is counted before the blank-row test, so
                // skipped rows still advance it.
                CommonUtilities.GetInstance().ValidateRowCount = string.Concat(new object[] { num, " of ", dt.Rows.Count, " records" });
                num++;
                try
                {
                    int num2 = 0;
                    bool flag = false;
                    // Counts null columns; flag is forced back to false unless the count reaches
                    // the column total, so it can only end true when every column is null.
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        flag = row.IsNull(dt.Columns[i]);
                        if (flag)
                        {
                            num2++;
                            if (num2 != dt.Columns.Count)
                            {
                                flag = false;
                            }
                        }
                    }
                    if (flag && num2 == dt.Columns.Count)
                    {
                        // An all-null row, e.g. three columns with three nulls, is skipped without
                        // creating an entry.
                        continue;
                    }
                }
                catch
                {
                }
                // Without a Name column no entries are built at all.
                if (dt.Columns.Contains("Name"))
                {
                    PayrollItemWageQBEntry payrollItemWageQBEntry = new PayrollItemWageQBEntry();
                    payrollItemWageQBEntry = payrollItemWageEntryCollection.FindPayrollItemWageEntry(row["Name"].ToString());
                    // Only the first row for a given Name creates an entry; later rows with the
                    // same Name add nothing.
                    if (payrollItemWageQBEntry == null)
                    {
                        payrollItemWageQBEntry = new PayrollItemWageQBEntry();
                        // An empty Name leaves the entry's Name unset, but the other fields are
                        // still read and the entry is still added.
                        if ((!dt.Columns.Contains("Name") ? false : row["Name"].ToString() != string.Empty))
                        {
                            // Names of up to 31 characters are copied unchanged.
                            if (row["Name"].ToString().Length <= 31)
                            {
                                payrollItemWageQBEntry.Name = row["Name"].ToString();
                            }
                            else if (this.isIgnoreAll)
                            {
                                payrollItemWageQBEntry.Name = row["Name"].ToString();
                            }
                            else
                            {
                                DialogResult dialogResult = CommonUtilities.ShowMessage("This Name is exceeded maximum length of quickbooks.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                // Cancel skips this row, No ends the whole import with null,
                                // Ignore keeps the first 31 characters, and Abort keeps the full
                                // name and sets isIgnoreAll.
                                if (Convert.ToString(dialogResult) == "Cancel")
                                {
                                    continue;
                                }
                                if (Convert.ToString(dialogResult) == "No")
                                {
                                    return null;
                                }
                                if (Convert.ToString(dialogResult) == "Ignore")
                                {
                                    payrollItemWageQBEntry.Name = row["Name"].ToString().Substring(0, 31);
                                }
                                if (Convert.ToString(dialogResult) == "Abort")
                                {
                                    this.isIgnoreAll = true;
                                    payrollItemWageQBEntry.Name = row["Name"].ToString();
                                }
                            }
                        }
                        if (dt.Columns.Contains("IsActive"))
                        {
                            // The text "<None>" and an empty cell both leave IsActive unset.
                            if (row["IsActive"].ToString() != "<None>" && row["IsActive"].ToString() != string.Empty)
                            {
                                int num3 = 0;
                                // Values that parse as integers go to the else branch; others must
                                // read "true" or "false" in any letter case, which is stored in
                                // lower case.
                                if (!int.TryParse(row["IsActive"].ToString(), out num3))
                                {
                                    string str = string.Empty;
                                    if (row["IsActive"].ToString().ToLower() == "true")
                                    {
                                        payrollItemWageQBEntry.IsActive = row["IsActive"].ToString().ToLower();
                                    }
                                    else if (row["IsActive"].ToString().ToLower() != "false")
                                    {
                                        str = "IsActive";
                                    }
                                    else
                                    {
                                        payrollItemWageQBEntry.IsActive = row["IsActive"].ToString().ToLower();
                                    }
                                    if (str != string.Empty)
                                    {
                                        if (!this.isIgnoreAll)
                                        {
                                            // The same four answers apply as for Name, except
                                            // Ignore and Abort both keep the invalid text
                                            // unchanged.
                                            DialogResult dialogResult1 = CommonUtilities.ShowMessage(string.Concat("This Active(", row["IsActive"].ToString(), ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed."), MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dialogResult1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (Convert.ToString(dialogResult1) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(dialogResult1) == "Ignore")
                                            {
                                                payrollItemWageQBEntry.IsActive = row["IsActive"].ToString();
                                            }
                                            if (Convert.ToString(dialogResult1) == "Abort")
                                            {
                                                this.isIgnoreAll = true;
                                                payrollItemWageQBEntry.IsActive = row["IsActive"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            payrollItemWageQBEntry.IsActive = row["IsActive"].ToString();
                                        }
                                    }
                                }
                                else
                                {
                                    // Any integer above zero means active, e.g. "2" gives "true"
                                    // while "0" and "-1" give "false".
                                    payrollItemWageQBEntry.IsActive = (Convert.ToInt32(row["IsActive"].ToString()) > 0 ? "true" : "false");
                                }
                            }
                        }
                        // A DBNull cell is not null, so it passes this test and ToString turns it
                        // into an empty WageType.
                        if ((!dt.Columns.Contains("WageType") ? false : row["WageType"] != null))
                        {
                            payrollItemWageQBEntry.WageType = row["WageType"].ToString();
                        }
                        if ((!dt.Columns.Contains("ExpenseAccountFullName") ? false : row["ExpenseAccountFullName"].ToString() != string.Empty))
                        {
                            // Account names of up to 100 characters are wrapped in a reference
                            // without prompting.
                            if (row["ExpenseAccountFullName"].ToString().Length <= 100)
                            {
                                payrollItemWageQBEntry.ExpenseAccountRef = new QuickBookEntities.CurrencyRef(row["ExpenseAccountFullName"].ToString());
                                if (payrollItemWageQBEntry.ExpenseAccountRef.FullName == null)
                                {
                                    payrollItemWageQBEntry.ExpenseAccountRef.FullName = null;
                                }
                            }
                            else if (!this.isIgnoreAll)
                            {
                                DialogResult dialogResult2 = CommonUtilities.ShowMessage("This ExpenseAccountFullName is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                if (Convert.ToString(dialogResult2) == "Cancel")
                                {
                                    continue;
                                }
                                if (Convert.ToString(dialogResult2) == "No")
                                {
                                    return null;
                                }
                                if (Convert.ToString(dialogResult2) == "Ignore")
                                {
                                    // With Ignore, the reference is first built from the full text
                                    // and then rebuilt from its first 100 characters whenever its
                                    // FullName is not null.
                                    payrollItemWageQBEntry.ExpenseAccountRef = new QuickBookEntities.CurrencyRef(row["ExpenseAccountFullName"].ToString());
                                    if (payrollItemWageQBEntry.ExpenseAccountRef.FullName == null)
                                    {
                                        payrollItemWageQBEntry.ExpenseAccountRef.FullName = null;
                                    }
                                    else
                                    {
                                        payrollItemWageQBEntry.ExpenseAccountRef = new QuickBookEntities.CurrencyRef(row["ExpenseAccountFullName"].ToString().Substring(0, 100));
                                    }
                                }
                                // Abort keeps the full account name and stops later prompts for
                                // this import.
                                if (Convert.ToString(dialogResult2) == "Abort")
                                {
                                    this.isIgnoreAll = true;
                                    payrollItemWageQBEntry.ExpenseAccountRef = new QuickBookEntities.CurrencyRef(row["ExpenseAccountFullName"].ToString());
                                    if (payrollItemWageQBEntry.ExpenseAccountRef.FullName == null)
                                    {
                                        payrollItemWageQBEntry.ExpenseAccountRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                payrollItemWageQBEntry.ExpenseAccountRef = new QuickBookEntities.CurrencyRef(row["ExpenseAccountFullName"].ToString());
                                if (payrollItemWageQBEntry.ExpenseAccountRef.FullName == null)
                                {
                                    payrollItemWageQBEntry.ExpenseAccountRef.FullName = null;
                                }
                            }
                        }
                        // The entry is added even if some fields were left unset, but any Cancel
                        // answer earlier in the row skips this line.
                        payrollItemWageEntryCollection.Add(payrollItemWageQBEntry);
                    }
                }
            }
            // Second pass over all rows that only reports progress again with its own counter.
            foreach (DataRow dataRow in dt.Rows)
            {
                // Unlike the first pass, a pending cancel here skips the row's report and pause,
                // and the loop goes on, so the built collection is still returned.
                if (backgroundWorker.CancellationPending)
                {
                    continue;
                }
                Thread.Sleep(100);
                try
                {
                    // Counts from 1 to the row total, so blank rows also add to this percentage.
                    backgroundWorker.ReportProgress(num1 * 100 / dt.Rows.Count);
                }
                catch (Exception)
                {
                }
                num1++;
            }
            // Holds one entry per distinct Name kept; the method returns null only on a cancel in
            // the first pass or a No answer.
            return payrollItemWageEntryCollection;
        }
    }
}
