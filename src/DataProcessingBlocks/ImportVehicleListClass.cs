/*
 * Builds a collection of vehicle entries from the rows of a DataTable, reading the Name, IsActive
 * and Desc columns and asking the user through CommonUtilities.ShowMessage how to handle names or
 * descriptions that are too long and IsActive values it cannot read. One shared instance comes
 * from GetInstance, and the isIgnoreAll flag on it carries the user's Abort choice across rows.
 * Progress and cancellation go through the background worker of the open TransactionImporter form,
 * so the import needs that form to be open. A null result means the user chose No or the worker
 * was cancelled during the first pass.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace DataProcessingBlocks
{
  public  class ImportVehicleListClass
    {
        /// <summary>
        /// Holds the shared instance, created on the first GetInstance call.
        /// </summary>
        private static ImportVehicleListClass m_ImportVehicleListClass;
        /// <summary>
        /// Set when the user answers Abort to any prompt; after that, over-length names and
        /// descriptions and unreadable IsActive values are kept as they are, without asking again.
        /// </summary>
        public bool isIgnoreAll;
        public bool isQuit;
        public ImportVehicleListClass()
        {
           
        }
        /// <summary>
        /// Every call returns the same object, so the flags below are shared by all callers.
        /// </summary>
        public static ImportVehicleListClass GetInstance()
        {
            if (m_ImportVehicleListClass == null)
                m_ImportVehicleListClass = new ImportVehicleListClass();
            return m_ImportVehicleListClass;
        }
        /// <summary>
        /// Asks the JIT not to optimize this method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public VehicleListQBEntryCollection ImportVehicleListData(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            VehicleListQBEntryCollection VehilceQBEntryCollection = new VehicleListQBEntryCollection();
            // Resetting the flags here keeps an Abort from an earlier import from silencing
            // prompts in this one.
            isIgnoreAll = false;
            isQuit = false;
            // ij counts rows in the first pass for both the percentage and the row text; j does
            // the same for the second pass.
            int ij = 1;
            int j = 1;//progress bar variable
            // OpenForms returns null when no form has that name, so the member access throws if
            // the TransactionImporter form is not open.
            BackgroundWorker bw = (((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader);
            foreach (DataRow dr in dt.Rows)
            {
                // Cancellation is checked once per row; if it is pending in this pass, the method
                // returns null at once and drops any entries built so far.
                if (!bw.CancellationPending)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer division, so with 4 rows the reports are 25, 50, 75 and 100; any
                        // exception from reporting is swallowed so progress can never stop the
                        // import.
                        bw.ReportProgress(ij * 100 / dt.Rows.Count);//to increment progrss bar
                    }
                    catch (Exception ex)
                    { }
                    // Shows text such as "3 of 10 records", counting rows before blank ones are
                    // skipped.
                    CommonUtilities.GetInstance().ValidateRowCount = ij + " of " + dt.Rows.Count + " records";
                    ij++;

                    //Ignore any Blank Rows
                    try
                    {
                        // rowIsNull ends true only when every column is DBNull: with 3 null
                        // columns the count goes 1, 2, 3, and the flag is cleared after the first
                        // two but kept at the third. Cells holding empty strings are not DBNull,
                        // so such rows are not skipped.
                        int fEmptyIndex = 0; bool rowIsNull = false;
                        for (int j1 = 0; j1 < dt.Columns.Count; j1++)
                        {
                            rowIsNull = dr.IsNull(dt.Columns[j1]);
                            if (rowIsNull == true)
                            {
                                fEmptyIndex = fEmptyIndex + 1;
                                if (fEmptyIndex != dt.Columns.Count)
                                {
                                    rowIsNull = false;
                                }

                            }
                        }
                        if (rowIsNull == true && fEmptyIndex == dt.Columns.Count)
                        {
                            continue;

                        }
                    }
                    catch
                    { }

                    // Without a Name column no row produces an entry, and the collection comes
                    // back empty.
                    if (dt.Columns.Contains("Name"))//if excel column headers contains this name
                    {
                        VehicleListQBEntry VehicleEntry = new VehicleListQBEntry();
                        // A row whose name FindAccountEntry already finds in the collection is
                        // skipped, so an earlier row with that name wins.
                        VehicleEntry = VehilceQBEntryCollection.FindAccountEntry(dr["Name"].ToString());
                        if (VehicleEntry == null)
                        {
                            VehicleEntry = new VehicleListQBEntry();
                            // An empty Name leaves the entry without a name, but it still gets
                            // IsActive and Desc and is added.
                            if (dt.Columns.Contains("Name") && dr["Name"].ToString() != string.Empty)
                            {
                                // The limit is 31 characters. Cancel skips this row, No ends the
                                // whole import with null, Ignore cuts the name to its first 31
                                // characters, and Abort keeps the full name and stops later
                                // prompts.
                                if (dr["Name"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Name is exceeded maximum length of quickbooks.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            VehicleEntry.Name = dr["Name"].ToString().Substring(0, 31);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            VehicleEntry.Name = dr["Name"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Once Abort has been chosen, a long name is kept whole,
                                        // not cut.
                                        VehicleEntry.Name = dr["Name"].ToString();
                                    }
                                }
                                else
                                {
                                    VehicleEntry.Name = dr["Name"].ToString();
                                }
                            }

                            if (dt.Columns.Contains("IsActive"))
                            {
                                // "<None>" and an empty cell both leave IsActive unset.
                                if (dr["IsActive"].ToString() != "<None>" && dr["IsActive"].ToString() != string.Empty)
                                {
                                    int a = 0;
                                    if (int.TryParse(dr["IsActive"].ToString(), out a))
                                    {
                                        // Any whole number maps by sign: "2" gives "true", while
                                        // "0" and "-1" give "false".
                                        VehicleEntry.IsActive = Convert.ToInt32(dr["IsActive"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string reasonFormatString = string.Empty;
                                        // "True" or "FALSE" in any case is stored in lower case;
                                        // text such as "Yes" leads to the prompt below.
                                        if (dr["IsActive"].ToString().ToLower() == "true")
                                            VehicleEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                        else if (dr["IsActive"].ToString().ToLower() == "false")
                                            VehicleEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                        else
                                            reasonFormatString = "IsActive";
                                        if (reasonFormatString != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // Same four answers as for Name, but both Ignore and
                                                // Abort store the raw text unchanged.
                                                DialogResult result1 = CommonUtilities.ShowMessage("This Active(" + dr["IsActive"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result1) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result1) == "No")
                                                    return null;
                                                else if (Convert.ToString(result1) == "Ignore")
                                                    VehicleEntry.IsActive = dr["IsActive"].ToString();
                                                else if (Convert.ToString(result1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    VehicleEntry.IsActive = dr["IsActive"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                VehicleEntry.IsActive = dr["IsActive"].ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            if (dt.Columns.Contains("Desc"))
                            {
                                if (dr["Desc"].ToString() != string.Empty)
                                {
                                    // The limit is 4000 characters; Ignore keeps the first 4000,
                                    // and Abort keeps the whole text.
                                    if (dr["Desc"].ToString().Length > 4000)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This Description (" + dr["Desc"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                VehicleEntry.Desc = dr["Desc"].ToString().Substring(0, 4000);
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                VehicleEntry.Desc = dr["Desc"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            VehicleEntry.Desc = dr["Desc"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        VehicleEntry.Desc = dr["Desc"].ToString();
                                    }
                                }
                            }


                            // Only new names reach this point, so each entry is added once per row
                            // that passed the checks.
                            VehilceQBEntryCollection.Add(VehicleEntry);
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            // This second pass changes no entries; it only sleeps and reports progress again per
            // row. Cancellation here skips the remaining rows but still returns the collection,
            // not null.
            foreach (DataRow dr in dt.Rows)
            {
                if (!bw.CancellationPending)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        bw.ReportProgress(j * 100 / dt.Rows.Count);
                    }
                    catch (Exception ex)
                    { }
                    j++;
                }
            }
            // Holds the entries in row order, or is empty when no Name column was present.
            return VehilceQBEntryCollection;
        }

    }
}
