/*
 * Turns each row of a DataTable into a ClassList entry and collects the entries in an
 * OnlineClassQBEntryCollection. ImportOnlineClassData reports progress and checks for cancellation
 * through the TransactionImporter form's BackgroundWorker, skips rows whose every column is null,
 * and maps Name, FullyQualifiedName, Active and SubClass. A colon-separated FullyQualifiedName is
 * split so that its last segment becomes the Name and the rest becomes a ParentRef. An over-long
 * name or an invalid flag raises a dialog whose answer skips the row, ends the import, keeps or
 * truncates the value, or sets isIgnoreAll to stop asking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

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
    /// Its flags make this importer stateful, and GetInstance hands out one shared object.
    /// </summary>
    class ImportOnlineClassEntry
    {
        #region private declarations
        private static ImportOnlineClassEntry m_ImportOnlineClassEntry;
        #endregion

        /// <summary>
        /// Set by an Abort answer; while it is true, over-long names and invalid flags are stored
        /// as typed without a dialog. A new import clears it.
        /// </summary>
        public bool isIgnoreAll;
        public bool isQuit;

        #region Constructor

        public ImportOnlineClassEntry()
        {

        }
        #endregion

        /// <summary>
        /// Created on first use and then reused, so the flags carry over between calls until
        /// ImportOnlineClassData resets them.
        /// </summary>
        public static ImportOnlineClassEntry GetInstance()
        {
            if (m_ImportOnlineClassEntry == null)
            {
                m_ImportOnlineClassEntry = new ImportOnlineClassEntry();
            }
            return m_ImportOnlineClassEntry;
        }

        /// <summary>
        /// This function is used to import ClassEntry
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="logDirectory"></param>
        /// <returns></returns>
        public OnlineClassQBEntryCollection ImportOnlineClassData(DataTable dt, ref string logDirectory)
        {
            // Unlike the budget import, every accepted row adds a new entry; rows are not grouped.
            OnlineClassQBEntryCollection CuEntryCollection = new OnlineClassQBEntryCollection();
            isIgnoreAll = false;
            isQuit = false;
            int rowcnt = 1;
            // Needs the TransactionImporter form to be open; its backgroundWorkerProcessLoader
            // provides cancellation and progress.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;


            #region Classentrymapping

            /**********************************************************
             Classentry
            ***********************************************************/
            foreach (DataRow dr in dt.Rows)
            {
                // Checked before each row; on cancellation the method returns null and the entries
                // gathered so far are dropped.
                if (!bw.CancellationPending)
                {
                    System.Threading.Thread.Sleep(100);
                    // Integer percentage: 4 rows report 25, 50, 75 and 100.
                    bw.ReportProgress((rowcnt * 100) / dt.Rows.Count);
                    CommonUtilities.GetInstance().ValidateRowCount = rowcnt + " of " + dt.Rows.Count + " records";
                    rowcnt++;

                    #region Validation for checking empty rows

                    try
                    {
                        // Same blank-row test as the budget import: a row is skipped only when
                        // every column is DBNull. Blank strings count as data, and an exception
                        // here lets the row proceed.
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
                        if (isEmpty && gen == dt.Columns.Count)
                        {
                            continue;
                        }

                    }
                    catch { }
                    #endregion

                    /**********************************************************
                     ADD NEW ClassEntry
                    ***********************************************************/


                    #region Map the information from CSV file to Class object
                    ClassList ClassEntry = new ClassList();

                    // A fresh object for each row, so no value carries over from the previous row.
                    ClassEntry = new ClassList();

                    #region name
                    if (dt.Columns.Contains("Name"))
                    {
                        if (dr["Name"].ToString() != string.Empty)
                        {
                            // The limit checked is 100 characters: a name of 101 characters raises
                            // the dialog, and one of exactly 100 is stored as it is.
                            if (dr["Name"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    // Cancel skips the row, No returns null for the whole import,
                                    // Ignore keeps the first 100 characters, and Abort keeps the
                                    // full name and sets isIgnoreAll.
                                    DialogResult result = CommonUtilities.ShowMessage("This Name (" + dr["Name"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result) == "Ignore")
                                    {
                                        ClassEntry.Name = dr["Name"].ToString().Substring(0, 100);
                                    }
                                    if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ClassEntry.Name = dr["Name"].ToString();
                                    }
                                }
                                else
                                {
                                    // After an earlier Abort, an over-long name is stored in full
                                    // without asking.
                                    ClassEntry.Name = dr["Name"].ToString();
                                }
                            }
                            else
                            {
                                ClassEntry.Name = dr["Name"].ToString();

                            }

                        }
                    }
                    #endregion
                    #region FullyQualifiedName

                    if (dt.Columns.Contains("FullyQualifiedName"))
                    {
                        if (dr["FullyQualifiedName"].ToString() != string.Empty)
                        {
                            // Same 100-character limit and dialog answers as for Name.
                            if (dr["FullyQualifiedName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This FullyQualifiedName (" + dr["FullyQualifiedName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(result) == "Ignore")
                                    {
                                        ClassEntry.FullyQualifiedName = dr["FullyQualifiedName"].ToString().Substring(0, 100);
                                    }
                                    if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        ClassEntry.FullyQualifiedName = dr["FullyQualifiedName"].ToString();
                                    }
                                }
                                else
                                {
                                    ClassEntry.FullyQualifiedName = dr["FullyQualifiedName"].ToString();
                                }
                            }
                            else
                            {
                                ClassEntry.FullyQualifiedName = dr["FullyQualifiedName"].ToString();

                            }                            
                        }
                        // The parent reference is filled and added only when the qualified name
                        // contains a colon.
                        ParentRef parentreferenceType = new ParentRef();
                        string[] fullyqulffd = new string[15];
                        if (ClassEntry.FullyQualifiedName != null && ClassEntry.FullyQualifiedName.Contains(":"))
                        {
                            // Example: "Sales:East:Retail" splits into 3 parts, and the loop below
                            // joins the first two as "Sales:East:". After the trailing colon is
                            // removed, "Sales:East" becomes the ParentRef name, and "Retail"
                            // becomes the Name, replacing any value from the Name column.
                            fullyqulffd = ClassEntry.FullyQualifiedName.Split(':');

                            string i=string.Empty;

                            int j = 0;
                            foreach (string temp in fullyqulffd)
                            {
                                j++;
                            }
                            for (int k = 0; k < j - 1; k++)
                            {
                                i = i + fullyqulffd[k] + ":";
                            }

                            // Drops the trailing colon that the loop appended.
                            i = i.Remove(i.Length - 1);

                            parentreferenceType.Name = i;

                            ClassEntry.ParentRef.Add(parentreferenceType);

                            ClassEntry.Name = fullyqulffd[j - 1];
                        }
                        else if (!dt.Columns.Contains("Name") || dr["Name"].ToString() == string.Empty)
                        {
                            // When there is no colon and no usable Name column, the whole
                            // qualified name becomes the Name; if that cell was empty, the Name is
                            // null.
                            ClassEntry.Name = ClassEntry.FullyQualifiedName;
                        }
                    }
                    #endregion

                    #region Active

                    if (dt.Columns.Contains("Active"))
                    {
                        // Active: "<None>" or an empty cell leaves it unset, an integer maps to
                        // "true" when above zero and to "false" otherwise, true or false text is
                        // lowercased, and any other text goes to the dialog.
                        if (dr["Active"].ToString() != "<None>" && dr["Active"].ToString() != string.Empty)
                        {
                            int result = 0;
                            if (int.TryParse(dr["Active"].ToString(), out result))
                            {
                                ClassEntry.Active = (Convert.ToInt32(dr["Active"].ToString())) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strResult = string.Empty;
                                if (dr["Active"].ToString().ToLower() == "true")
                                {
                                    ClassEntry.Active = dr["Active"].ToString().ToLower();
                                }
                                else if (dr["Active"].ToString().ToLower() == "false")
                                {
                                    ClassEntry.Active = dr["Active"].ToString().ToLower();
                                }
                                else
                                {
                                    strResult = "Active";
                                }

                                if (strResult != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Cancel skips the row, No ends the import with null,
                                        // Ignore keeps the raw text, and Abort keeps it and stops
                                        // later prompts.
                                        DialogResult dlgrResult = CommonUtilities.ShowMessage("This Active(" + dr["Active"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dlgrResult) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(dlgrResult) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(dlgrResult) == "Ignore")
                                        {
                                            ClassEntry.Active = dr["Active"].ToString();
                                        }
                                        if (Convert.ToString(dlgrResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ClassEntry.Active = dr["Active"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ClassEntry.Active = dr["Active"].ToString();
                                    }

                                }
                            }
                        }
                    }

                    #endregion
                    #region SubClass

                    // SubClass follows the same rules and dialog as Active, so "1" becomes "true"
                    // and "yes" raises the prompt.
                    if (dt.Columns.Contains("SubClass"))
                    {
                        if (dr["SubClass"].ToString() != "<None>" && dr["SubClass"].ToString() != string.Empty)
                        {
                            int result = 0;
                            if (int.TryParse(dr["SubClass"].ToString(), out result))
                            {
                                ClassEntry.SubClass = (Convert.ToInt32(dr["SubClass"].ToString())) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strResult = string.Empty;
                                if (dr["SubClass"].ToString().ToLower() == "true")
                                {
                                    ClassEntry.SubClass = dr["SubClass"].ToString().ToLower();
                                }
                                else if (dr["SubClass"].ToString().ToLower() == "false")
                                {
                                    ClassEntry.SubClass = dr["SubClass"].ToString().ToLower();
                                }
                                else
                                {
                                    strResult = "SubClass";
                                }

                                if (strResult != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgrResult = CommonUtilities.ShowMessage("This SubClass(" + dr["SubClass"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dlgrResult) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(dlgrResult) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(dlgrResult) == "Ignore")
                                        {
                                            ClassEntry.SubClass = dr["SubClass"].ToString();
                                        }
                                        if (Convert.ToString(dlgrResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ClassEntry.SubClass = dr["SubClass"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ClassEntry.SubClass = dr["SubClass"].ToString();
                                    }

                                }
                            }
                        }
                    }

                    #endregion
                    // Every row not skipped by the blank-row test or a Cancel answer is added,
                    // even when its Name is null.
                    CuEntryCollection.Add(ClassEntry);
                    #endregion

                }
                else
                {
                    // Cancellation discards the rows mapped so far.
                    return null;
                }
            }
            #endregion
            // Returned only when the loop finishes without cancellation or a No answer.
            return CuEntryCollection;
        }

  
    }
}
