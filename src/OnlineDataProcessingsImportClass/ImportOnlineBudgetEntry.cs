/*
 * Turns the rows of a DataTable into an OnlineBudgetQBEntryCollection of budgets, each holding one
 * or more detail lines. ImportOnlineBudgetData reports progress and checks for cancellation
 * through the BackgroundWorker of the open TransactionImporter form. It skips rows whose every
 * column is null and groups rows by BudgetName. The first row for a name creates the budget with
 * its header fields and a first detail, and later rows with that name only append details. An
 * invalid Active value raises a dialog whose answer skips the row, keeps the raw text, or keeps it
 * and stops asking for the rest of the call.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.ObjectModel;

using Intuit.Ipp.Data;
using DataProcessingBlocks;
using Newtonsoft.Json.Linq;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using OnlineEntities;

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Stateful importer: isIgnoreAll and isQuit are reset at the start of each
    /// ImportOnlineBudgetData call, and an Abort answer raises isIgnoreAll, so two overlapping
    /// imports on one instance would share that flag.
    /// </summary>
    public class ImportOnlineBudgetEntry
    {
        #region private declarations
        /// <summary>
        /// Backing field for GetInstance; it stays null until the first call.
        /// </summary>
        private static ImportOnlineBudgetEntry m_ImportOnlineBudgetEntry;
        #endregion

        /// <summary>
        /// When true, an invalid Active value is stored as typed without a dialog; an Abort answer
        /// sets it and a new import clears it.
        /// </summary>
        public bool isIgnoreAll;
        public bool isQuit;

        #region Constructor

        public ImportOnlineBudgetEntry()
        {

        }
        #endregion

        /// <summary>
        /// Creates one shared instance on the first call and returns that same object afterwards,
        /// so flag values set during one import stay visible through it until the next import
        /// resets them.
        /// </summary>
        public static ImportOnlineBudgetEntry GetInstance()
        {
            if (m_ImportOnlineBudgetEntry == null)
            {
                m_ImportOnlineBudgetEntry = new ImportOnlineBudgetEntry();
            }
            return m_ImportOnlineBudgetEntry;
        }

        /// <summary>
        /// This function is used to import BudgetEntry
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="logDirectory"></param>
        /// <returns></returns>
        public OnlineBudgetQBEntryCollection ImportOnlineBudgetData(DataTable dt, ref string logDirectory)
        {
            // Result collection, also searched for each row to find an earlier budget with the
            // same BudgetName, so it doubles as the grouping index.
            OnlineBudgetQBEntryCollection BuEntryCollection = new OnlineBudgetQBEntryCollection();
            isIgnoreAll = false;
            isQuit = false;
            // One-based row counter for progress; it advances before the blank-row check, so
            // skipped rows still count toward progress.
            int rowcnt = 1;
            // Requires the TransactionImporter form to be open: the form is found by name in
            // Application.OpenForms, and its backgroundWorkerProcessLoader supplies cancellation
            // and progress reporting.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            #region BudgetEntrymapping

            /**********************************************************
             BudgetEntry
            ***********************************************************/
            foreach (DataRow dr in dt.Rows)
            {
                // Cancellation is checked before each row; once it is requested, the else branch
                // at the end of the loop returns null instead of the partial collection.
                if (!bw.CancellationPending)
                {
                    // Pauses 100 ms per row, so a 50-row table takes at least five seconds.
                    System.Threading.Thread.Sleep(100);
                    // Integer percentage: with 3 rows, row 1 reports 33, row 2 reports 66 and row
                    // 3 reports 100. An empty table never enters the loop, so Rows.Count is never
                    // zero here.
                    bw.ReportProgress((rowcnt * 100) / dt.Rows.Count);
                    // Status text such as "2 of 3 records", shared through CommonUtilities.
                    CommonUtilities.GetInstance().ValidateRowCount = rowcnt + " of " + dt.Rows.Count + " records";
                    rowcnt++;

                    #region Validation for checking empty rows

                    try
                    {
                        // gen counts null columns, and isEmpty ends true only when every column of
                        // the row is DBNull. Example: with 3 columns all null, gen reaches 3 on
                        // the last column and isEmpty stays true, so the row is skipped. An empty
                        // string is not null, so a row of blank strings is still processed.
                        int gen = 0;
                        bool isEmpty = false;
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            isEmpty = dr.IsNull(dt.Columns[j]);
                            if (isEmpty)
                            {
                                gen++;
                                if (gen == dt.Columns.Count)
                                {

                                }
                                else
                                { isEmpty = false; }

                            }
                        }
                        // Blank rows add nothing. An exception in this check is swallowed, and the
                        // row is then processed normally.
                        if (isEmpty && gen == dt.Columns.Count)
                        {
                            continue;
                        }

                    }
                    catch { }
                    #endregion

                    #region Map the information from CSV file to Budget object
                    // Placeholder that is replaced below when a BudgetName column exists; without
                    // that column nothing from any row reaches the collection.
                    BudgetClass budgetEntry = new BudgetClass();

                    if (dt.Columns.Contains("BudgetName"))
                    {
                        // A non-null result is treated as the budget already created by an earlier
                        // row with this BudgetName; the row then only adds a detail line in the
                        // else branch.
                        budgetEntry = BuEntryCollection.FindItemEntry(dr["BudgetName"].ToString());
                        if (budgetEntry == null)
                        {
                            // First row for this name: the header fields come only from this row,
                            // and the same columns on later rows with this name are never read.
                            budgetEntry = new BudgetClass();

                            #region BudgetName

                            if (dt.Columns.Contains("BudgetName"))
                            {
                                // An empty cell becomes null rather than an empty string; the
                                // other header fields follow the same pattern.
                                if (dr["BudgetName"].ToString() == string.Empty)
                                {
                                    budgetEntry.BudgetName = null;
                                }
                                else
                                {
                                    budgetEntry.BudgetName = dr["BudgetName"].ToString();
                                }
                            }
                            #endregion

                            #region BudgetEntryType

                            if (dt.Columns.Contains("BudgetEntryType"))
                            {
                                if (dr["BudgetEntryType"].ToString() == string.Empty)
                                {
                                    budgetEntry.BudgetEntryType = null;
                                }
                                else
                                {
                                    budgetEntry.BudgetEntryType = dr["BudgetEntryType"].ToString();
                                }
                            }
                            #endregion
                            #region StartDate

                            // StartDate and EndDate are kept as the cell's text; no date parsing
                            // happens here.
                            if (dt.Columns.Contains("StartDate"))
                            {
                                if (dr["StartDate"].ToString() == string.Empty)
                                {
                                    budgetEntry.StartDate = null;
                                }
                                else
                                {
                                    budgetEntry.StartDate = dr["StartDate"].ToString();
                                }
                            }
                            #endregion
                            #region EndDate

                            if (dt.Columns.Contains("EndDate"))
                            {
                                if (dr["EndDate"].ToString() == string.Empty)
                                {
                                    budgetEntry.EndDate = null;
                                }
                                else
                                {
                                    budgetEntry.EndDate = dr["EndDate"].ToString();
                                }
                            }
                            #endregion

                            #region Active

                            if (dt.Columns.Contains("Active"))
                            {
                                // A cell of "<None>" or an empty cell leaves Active unset.
                                if (dr["Active"].ToString() != "<None>" && dr["Active"].ToString() != string.Empty)
                                {
                                    int result = 0;
                                    // A numeric value maps to a boolean string: "2" gives "true",
                                    // while "0" or "-1" gives "false".
                                    if (int.TryParse(dr["Active"].ToString(), out result))
                                    {
                                        budgetEntry.Active = (Convert.ToInt32(dr["Active"].ToString())) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string strResult = string.Empty;
                                        // The text true or false in any letter case is stored
                                        // lowercased, so "TRUE" becomes "true"; any other text
                                        // marks the value invalid through strResult.
                                        if (dr["Active"].ToString().ToLower() == "true")
                                        {
                                            budgetEntry.Active = dr["Active"].ToString().ToLower();
                                        }
                                        else if (dr["Active"].ToString().ToLower() == "false")
                                        {
                                            budgetEntry.Active = dr["Active"].ToString().ToLower();
                                        }
                                        else
                                        {
                                            strResult = "Active";
                                        }

                                        if (strResult != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // Dialog answers: Cancel skips the whole row before
                                                // the budget is added, Ignore keeps the raw text,
                                                // and Abort keeps it and sets isIgnoreAll so later
                                                // invalid values in this import are kept without
                                                // asking.
                                                DialogResult dlgrResult = CommonUtilities.ShowMessage("This Active(" + dr["Active"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(dlgrResult) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                if (Convert.ToString(result) == "No")
                                                {
                                                    return null;
                                                }
                                                if (Convert.ToString(dlgrResult) == "Ignore")
                                                {
                                                    budgetEntry.Active = dr["Active"].ToString();
                                                }
                                                if (Convert.ToString(dlgrResult) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    budgetEntry.Active = dr["Active"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                // After an earlier Abort, invalid text is stored as
                                                // given.
                                                budgetEntry.Active = dr["Active"].ToString();
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion
                            #region BudgetType

                            if (dt.Columns.Contains("BudgetType"))
                            {
                                if (dr["BudgetType"].ToString() == string.Empty)
                                {
                                    budgetEntry.BudgetType = null;
                                }
                                else
                                {
                                    budgetEntry.BudgetType = dr["BudgetType"].ToString();
                                }
                            }
                            #endregion
                            #region ClassRef

                            // The first detail line of a new budget is built from the same row as
                            // the header.
                            OnlineEntities.BudgetDetails budgetDetail = new OnlineEntities.BudgetDetails();
                            // A reference is attached only when its column exists and the cell is
                            // non-empty; otherwise name stays null and the matching property of
                            // budgetDetail is left unset. DepartmentRef, AccountRef and
                            // CustomerRef follow the same rule.
                            ReferenceType referenceType = new ReferenceType();

                            if (dt.Columns.Contains("ClassRef"))
                            {
                                if (dr["ClassRef"].ToString() != string.Empty)
                                {
                                    referenceType.name = dr["ClassRef"].ToString();
                                }

                            }
                            if (referenceType.name != null)
                            {
                                budgetDetail.ClassRef = referenceType;
                            }
                            #endregion
                            #region DepartmentRef

                            ReferenceType deptreferenceType = new ReferenceType();

                            if (dt.Columns.Contains("DepartmentRef"))
                            {
                                if (dr["DepartmentRef"].ToString() != string.Empty)
                                {
                                    deptreferenceType.name = dr["DepartmentRef"].ToString();
                                }
                            }
                            if (deptreferenceType.name != null)
                            {
                                budgetDetail.DepartmentRef = deptreferenceType;
                            }
                            #endregion
                            #region AccountRef

                            ReferenceType accountreferenceType = new ReferenceType();

                            if (dt.Columns.Contains("AccountRef"))
                            {
                                if (dr["AccountRef"].ToString() != string.Empty)
                                {
                                    accountreferenceType.name = dr["AccountRef"].ToString();
                                }
                            }
                            if (accountreferenceType.name != null)
                            {
                                budgetDetail.AccountRef = accountreferenceType;
                            }
                            #endregion
                            #region CustomerRef
                            ReferenceType customerreferenceType = new ReferenceType();

                            if (dt.Columns.Contains("CustomerRef"))
                            {
                                if (dr["CustomerRef"].ToString() != string.Empty)
                                {
                                    customerreferenceType.name = dr["CustomerRef"].ToString();
                                }
                            }
                            if (customerreferenceType.name != null)
                            {
                                budgetDetail.CustomerRef = customerreferenceType;
                            }
                            #endregion
                            #region Amount

                            // Amount and BudgetDate are copied as text without parsing, and an
                            // empty cell leaves them unset.
                            if (dt.Columns.Contains("Amount"))
                            {
                                if (dr["Amount"].ToString() != string.Empty)
                                {
                                    budgetDetail.Amount = dr["Amount"].ToString();
                                }
                            }
                            #endregion
                            #region BudgetDate

                            if (dt.Columns.Contains("BudgetDate"))
                            {
                                if (dr["BudgetDate"].ToString() != string.Empty)
                                {
                                    budgetDetail.BudgetDate = dr["BudgetDate"].ToString();
                                }
                            }
                            #endregion

                            #region add BudgetDetails to BudgetClass

                            try
                            {
                                // A new budget starts with a fresh collection holding only this
                                // row's detail.
                                budgetEntry.BudgetDetails = new Collection<OnlineEntities.BudgetDetails>();

                                budgetEntry.BudgetDetails.Add(budgetDetail);
                            }
                            catch (Exception Ex)
                            {
                                // A failure here is shown in a message box, and the budget is
                                // still added below.
                                MessageBox.Show(Ex.Message);

                            }
                            #endregion
                            // Added only for the first row of a name; later rows change this same
                            // object once FindItemEntry returns it.
                            BuEntryCollection.Add(budgetEntry);
                        }

                        #region Add BudgetDetails
                        else
                        {
                            // Existing budget: a detail is built from this row by the same rules
                            // as the first detail, and the header fields stay as the first row set
                            // them.
                            OnlineEntities.BudgetDetails budgetDetail = new OnlineEntities.BudgetDetails();
                            ReferenceType referenceType = new ReferenceType();

                            if (dt.Columns.Contains("ClassRef"))
                            {
                                if (dr["ClassRef"].ToString() != string.Empty)
                                {
                                    referenceType.name = dr["ClassRef"].ToString();
                                }

                            }
                            if (referenceType.name != null)
                            {
                                budgetDetail.ClassRef = referenceType;
                            }
                            #region DepartmentRef

                            ReferenceType deptreferenceType = new ReferenceType();

                            if (dt.Columns.Contains("DepartmentRef"))
                            {
                                if (dr["DepartmentRef"].ToString() != string.Empty)
                                {
                                    deptreferenceType.name = dr["DepartmentRef"].ToString();
                                }
                            }
                            if (deptreferenceType.name != null)
                            {
                                budgetDetail.DepartmentRef = deptreferenceType;
                            }
                            #endregion
                            #region AccountRef

                            ReferenceType accountreferenceType = new ReferenceType();

                            if (dt.Columns.Contains("AccountRef"))
                            {
                                if (dr["AccountRef"].ToString() != string.Empty)
                                {
                                    accountreferenceType.name = dr["AccountRef"].ToString();
                                }
                            }
                            if (accountreferenceType.name != null)
                            {
                                budgetDetail.AccountRef = accountreferenceType;
                            }
                            #endregion
                            #region CustomerRef
                            ReferenceType customerreferenceType = new ReferenceType();
                            
                            if (dt.Columns.Contains("CustomerRef"))
                            {
                                if (dr["CustomerRef"].ToString() != string.Empty)
                                {
                                    customerreferenceType.name = dr["CustomerRef"].ToString();
                                }
                            }
                            if (customerreferenceType.name != null)
                            {
                                budgetDetail.CustomerRef = customerreferenceType;
                            }
                            #endregion

                            if (dt.Columns.Contains("Amount"))
                            {
                                if (dr["Amount"].ToString() != string.Empty)
                                {
                                    budgetDetail.Amount = dr["Amount"].ToString();
                                }
                            }
                            #region BudgetDate

                            if (dt.Columns.Contains("BudgetDate"))
                            {
                                if (dr["BudgetDate"].ToString() != string.Empty)
                                {
                                    budgetDetail.BudgetDate = dr["BudgetDate"].ToString();
                                }
                            }
                            #endregion

                            #region add BudgetDetails to BudgetClass

                            try
                            {
                                // Appends to the collection created for the first row, so three
                                // rows under one name give a budget with three details.
                                budgetEntry.BudgetDetails.Add(budgetDetail);
                            }
                            catch (Exception Ex)
                            {
                                MessageBox.Show(Ex.Message);

                            }
                            #endregion

                        }
                        #endregion
                    }

                    #endregion
                }
                else
                {
                    // Cancellation discards the rows mapped so far.
                    return null;
                }
            }
            #endregion
            // Reached only when the loop finishes without cancellation.
            return BuEntryCollection;
        }

    }
}
