/*
 * Turns each row of an imported DataTable into an EmployeeQBEntry and returns them all in an
 * EmployeeQBEntryCollection, reading only the columns the table actually has. ImportEmployeeData
 * walks the rows in order and reports progress to the background worker of the open
 * TransactionImporter form. It skips rows whose cells are all null, then fills each entry's plain
 * fields, address, emergency contacts and payroll info (earnings, sick hours and vacation hours)
 * from columns matched by name. Values that are too long, or are unreadable dates, booleans, rates
 * or hour amounts, raise a warning dialog. The answer decides whether the value is cut or kept,
 * the row dropped, or the whole import abandoned with null, and an Abort answer is remembered in
 * the shared isIgnoreAll flag until the next import starts.
 */
#region using directives
using System;
using System.Data;
using System.Windows;
using QuickBookEntities;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Globalization;
#endregion


namespace DataProcessingBlocks
{
    /// <summary>
    /// Builds employee entries for QuickBooks from imported rows.
    /// </summary>
    public class ImportEmployeeClass
    {
        #region Private Members
        /// <summary>
        /// Holds the instance that GetInstance hands out. It stays null until the first GetInstance
        /// call and is reused afterwards, so the public flags and the wage list on that object are
        /// shared by every caller that goes through GetInstance rather than constructing its own.
        /// </summary>
        private static ImportEmployeeClass m_ImportEmployeeClass;
        /// <summary>
        /// Becomes true when the user answers Abort to any warning dialog during an import. While
        /// it is true, every length, boolean, date, hours and rate check skips its dialog and
        /// stores the cell's text as it stands, without truncation. ImportEmployeeData clears it on
        /// entry, so the choice lasts for one call only.
        /// </summary>
        public bool isIgnoreAll;
        /// <summary>
        /// Public flag that ImportEmployeeData sets back to false at the start of every call,
        /// together with isIgnoreAll.
        /// </summary>
        public bool isQuit;
        /// <summary>
        /// Receives the pieces of a semicolon-separated wage item list while a row's earnings are
        /// built. Being a field rather than a local, it still holds the last such row's pieces
        /// after the call returns, and it is overwritten by the next row that has a list.
        /// </summary>
        private string[] payrollItemwages;
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves both flags false and the wage list null. GetInstance calls it once; code that
        /// calls it directly gets a separate object whose flags are not shared with the one
        /// GetInstance returns.
        /// </summary>
        public ImportEmployeeClass()
        {
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Returns the shared instance of this class.
        /// </summary>
        public static ImportEmployeeClass GetInstance()
        {
            // Creation is lazy: the first call finds the field null and builds the object, and
            // every later call returns that same object, so state left by one import stays visible
            // to the next until ImportEmployeeData resets it.
            if (m_ImportEmployeeClass == null)
            {
                m_ImportEmployeeClass = new ImportEmployeeClass();
            }
            // Every caller after the first receives the identical object, so two imports started
            // through GetInstance share isIgnoreAll and payrollItemwages.
            return m_ImportEmployeeClass;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// This method is used for importing employee to Quickbook.
        /// </summary>
        /// <param name="QBFileName">specified QBFileName</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public EmployeeQBEntryCollection ImportEmployeeData(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            // Receives one entry per accepted row, in the order of dt.Rows. Rows skipped as fully
            // null or dropped by a Cancel answer are never added, and a No answer or a pending
            // cancellation throws the whole collection away by returning null instead.
            EmployeeQBEntryCollection coll = new EmployeeQBEntryCollection();

            // Clearing isIgnoreAll here means an Abort chosen during an earlier import does not
            // silence the warnings of this one; every dialog below tests the flag before it is
            // shown.
            isIgnoreAll = false;
            isQuit = false;

            // Row is the one-based number of the row about to be handled and feeds both the
            // percentage and the status text; rCount1 does the same job for the second pass over
            // the rows after the build.
            int Row = 1;
            int rCount1 = 1;
            // The worker is looked up from the open form named TransactionImporter and cast to
            // that form's type, so this method expects that form to be open while it runs. Its
            // CancellationPending flag stops the import and its ReportProgress calls drive the
            // progress display.
            System.ComponentModel.BackgroundWorker bw = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            // Rows are handled one at a time in table order. The entry, address, contacts and
            // payroll objects are all created inside the loop, so the only things carried from one
            // row to the next are isIgnoreAll, payrollItemwages and the counters.
            foreach (DataRow dr in dt.Rows)
            {
                // Cancellation is tested once per row, before any work on it. When it is pending
                // the else branch returns null, so entries already built for earlier rows are
                // discarded instead of being returned as a partial result.
                if (bw.CancellationPending != true)
                {
                    // The pause is 100 milliseconds per row: a table of 500 rows spends at least
                    // 50 seconds asleep here, plus about the same again in the second pass at the
                    // end of the method.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer division gives whole percentages: the third row of eight reports
                        // 3 * 100 / 8 = 37, and the last row always reports 100. Exceptions from
                        // ReportProgress are swallowed, so a worker that refuses progress reports
                        // does not stop the import.
                        bw.ReportProgress((Row * 100 / dt.Rows.Count));
                    }
                    catch (Exception ex)
                    { }
                    // The text is built before Row is advanced, so the third of eight rows shows
                    // "3 of 8 records". Rows that later turn out to be empty are counted too,
                    // because this runs before the empty-row check.
                    CommonUtilities.GetInstance().ValidateRowCount = Row + " of " + dt.Rows.Count.ToString() + " records";
                    Row = Row + 1;

                    #region Checking Empty Row
                    // Only a row in which every column is DBNull is skipped. A row of empty
                    // strings is not null, so it goes on to the field tests below, which pass over
                    // its empty cells one by one. Any exception thrown during the check is
                    // swallowed and the row is processed normally.
                    try
                    {
                        int cnt = 0;
                        bool flag1 = false;
                        {
                            // cnt counts null cells seen so far, and each null cell resets flag1
                            // to false until cnt equals the column count. With three columns all
                            // null, cnt reaches 3 on the last cell and flag1 stays true; with only
                            // the middle cell filled, cnt stops at 2 and flag1 ends false, so the
                            // row is kept.
                            for (int col = 0; col < dt.Columns.Count; col++)
                            {
                                flag1 = dr.IsNull(dt.Columns[col]);
                                if (flag1 == true)
                                {
                                    cnt++;
                                    if (cnt != dt.Columns.Count)
                                        flag1 = false;
                                }
                            }
                            // Both conditions must hold, so a row is skipped only when the last
                            // cell was null and all cells were. A table with no columns never
                            // skips a row, because the loop does not run and flag1 keeps its
                            // initial false.
                            if (flag1 == true && cnt == dt.Columns.Count)
                                continue;
                        }
                    }
                    catch { }
                    #endregion

                    // dttest and strDateTest are scratch values shared by every date column of
                    // this row. Each date block overwrites strDateTest before it parses, so a
                    // value left behind by one column never reaches the next.
                    DateTime dttest = new DateTime();
                    string strDateTest = string.Empty;
                    // The entry is filled field by field in column order and added to coll only at
                    // the end of the row, so a Cancel answer at any field abandons it together
                    // with everything already assigned.
                    EmployeeQBEntry quickBookEntry = new EmployeeQBEntry();
                    //Set field value for IsActive
                    if (dt.Columns.Contains("IsActive"))
                    {
                        // An empty cell (DBNull prints as an empty string) or the literal text
                        // <None> leaves IsActive unset. An integer becomes "true" when it is above
                        // zero and "false" otherwise, so "2" gives "true" while "0" or "-1" give
                        // "false"; the words true and false in any casing are stored in lower
                        // case.
                        if (dr["IsActive"].ToString() != "<None>" && dr["IsActive"].ToString() != string.Empty)
                        {
                            int temp = 0;
                            // TryParse only tests the text; the value is then read a second time
                            // with Convert.ToInt32, which succeeds because the same text just
                            // parsed.
                            if (int.TryParse(dr["IsActive"].ToString(), out temp))
                            {
                                quickBookEntry.IsActive = Convert.ToInt32(dr["IsActive"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                // strResultType stays empty when the text is one of the two
                                // accepted words and becomes "invalid" for anything else, such as
                                // "yes" or "1.5", which is the only way the warning below is
                                // reached.
                                string strResultType = string.Empty;
                                if (dr["IsActive"].ToString().ToLower() == "true")
                                {
                                    quickBookEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                }
                                else if (dr["IsActive"].ToString().ToLower() == "false")
                                {
                                    quickBookEntry.IsActive = dr["IsActive"].ToString().ToLower();
                                }
                                else
                                {
                                    strResultType = "invalid";
                                }
                                if (strResultType != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // The answer decides what happens: Cancel drops this row
                                        // and moves to the next, No returns null and abandons the
                                        // whole import, Ignore stores the text unchanged, and
                                        // Abort stores it and turns off every later warning. Any
                                        // other answer leaves IsActive unset and the row carries
                                        // on. Every other warning in this method reacts to the
                                        // same four answers, with Ignore cutting text to the limit
                                        // where a length is checked.
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This IsActive (" + dr["IsActive"].ToString() + ") is invalid for this mapping." +
                                            "If you press cancel this record will not be added to QuickBooks." +
                                             "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                        // The DialogResult is compared through its enum name as
                                        // text, so each branch matches exactly one of the names
                                        // Cancel, No, Ignore or Abort.
                                        if (System.Convert.ToString(dlgrslt) == "Cancel")
                                        {
                                            continue;//to the next record
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "No")
                                        {
                                            // Returning here also skips the second progress pass
                                            // and discards every entry collected so far; a null
                                            // result stands for an import the user stopped, either
                                            // by this answer or by cancelling the worker.
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "Ignore")
                                        {
                                            quickBookEntry.IsActive = dr["IsActive"].ToString();
                                        }
                                        // This is a separate if rather than another else-if; each
                                        // answer matches only one name, so at most one of these
                                        // branches runs.
                                        if (System.Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            quickBookEntry.IsActive = dr["IsActive"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // After an earlier Abort no dialog appears and an
                                        // unrecognised value such as "yes" is stored exactly as
                                        // written.
                                        quickBookEntry.IsActive = dr["IsActive"].ToString();
                                    }
                                }
                            }

                        }
                    }

                    // A column missing from the table and an empty cell both leave Salutation
                    // unset. The same two tests guard every field below, so a mapping only needs
                    // to supply the columns it uses, and a blank cell never overwrites anything.
                    if (dt.Columns.Contains("Salutation"))
                    {
                        if (dr["Salutation"].ToString() != string.Empty)
                        {
                            // Salutation is capped at 15 characters. A 20-character value raises
                            // the warning: Ignore keeps its first 15 characters and Abort keeps
                            // all 20. A value of 15 or fewer characters is stored directly by the
                            // outer else.
                            if (dr["Salutation"].ToString().Length > 15)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Salutation (" + dr["Salutation"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        // Substring cannot run past the end here, because this
                                        // branch is only reached when the text is longer than 15
                                        // characters.
                                        quickBookEntry.Salutation = dr["Salutation"].ToString().Substring(0, 15);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        // Abort keeps the full text, not the cut one, and sets
                                        // isIgnoreAll, so every later over-long value in this row
                                        // and in the rows after it is also stored uncut without a
                                        // dialog.
                                        quickBookEntry.Salutation = dr["Salutation"].ToString();
                                    }
                                }
                                else
                                {
                                    // With warnings silenced by an earlier Abort, the over-long
                                    // value goes into the entry at its full length.
                                    quickBookEntry.Salutation = dr["Salutation"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.Salutation = dr["Salutation"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("FirstName"))
                    {
                        if (dr["FirstName"].ToString() != string.Empty)
                        {
                            // FirstName is capped at 25 characters: a 30-character name raises the
                            // warning, Ignore keeps the first 25 and Abort keeps all 30.
                            if (dr["FirstName"].ToString().Length > 25)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This FirstName (" + dr["FirstName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        // Cancel here discards the entry even though IsActive and
                                        // Salutation may already be set on it; the next row begins
                                        // with a fresh entry.
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.FirstName = dr["FirstName"].ToString().Substring(0, 25);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.FirstName = dr["FirstName"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.FirstName = dr["FirstName"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.FirstName = dr["FirstName"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("MiddleName"))
                    {
                        if (dr["MiddleName"].ToString() != string.Empty)
                        {
                            // MiddleName has the tightest text cap in this method, 5 characters: a
                            // 9-character middle name raises the warning and Ignore keeps only its
                            // first 5.
                            if (dr["MiddleName"].ToString().Length > 5)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This MiddleName (" + dr["MiddleName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        // No stops everything, including the rows not yet read,
                                        // and the caller receives null rather than the entries
                                        // built so far.
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.MiddleName = dr["MiddleName"].ToString().Substring(0, 5);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.MiddleName = dr["MiddleName"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.MiddleName = dr["MiddleName"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.MiddleName = dr["MiddleName"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("LastName"))
                    {
                        if (dr["LastName"].ToString() != string.Empty)
                        {
                            // LastName shares FirstName's cap of 25 characters; a 26-character
                            // surname is the shortest value that triggers the warning.
                            if (dr["LastName"].ToString().Length > 25)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This LastName (" + dr["LastName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.LastName = dr["LastName"].ToString().Substring(0, 25);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.LastName = dr["LastName"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.LastName = dr["LastName"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.LastName = dr["LastName"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("SupervisorFullName"))
                    {
                        if (dr["SupervisorFullName"].ToString() != string.Empty)
                        {
                            // The supervisor name is capped at 400 characters and is stored as a
                            // SupervisorRef built from the text rather than as a plain string on
                            // the entry.
                            if (dr["SupervisorFullName"].ToString().Length > 400)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Supervisor FullName (" + dr["SupervisorFullName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        // The reference is first built from the full text, and the
                                        // null test then reads the FullName that the constructor
                                        // produced. If it is null the reference is kept as built;
                                        // otherwise it is replaced by one built from the first 400
                                        // characters.
                                        quickBookEntry.SupervisorRef = new QuickBookEntities.SupervisorRef(dr["SupervisorFullName"].ToString());
                                        if (quickBookEntry.SupervisorRef.FullName == null)
                                        { quickBookEntry.SupervisorRef.FullName = null; }
                                        else { quickBookEntry.SupervisorRef = new QuickBookEntities.SupervisorRef(dr["SupervisorFullName"].ToString().Substring(0, 400)); }
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        // Abort builds the reference from the full text and keeps
                                        // it whatever its length; the null test that follows
                                        // assigns null only to a FullName that is already null.
                                        quickBookEntry.SupervisorRef = new QuickBookEntities.SupervisorRef(dr["SupervisorFullName"].ToString());
                                        if (quickBookEntry.SupervisorRef.FullName == null)
                                        { quickBookEntry.SupervisorRef.FullName = null; }
                                    }
                                }
                                else
                                {
                                    quickBookEntry.SupervisorRef = new QuickBookEntities.SupervisorRef(dr["SupervisorFullName"].ToString());
                                    if (quickBookEntry.SupervisorRef.FullName == null)
                                    { quickBookEntry.SupervisorRef.FullName = null; }
                                }
                            }
                            else
                            {
                                // Names within the cap become a SupervisorRef directly; the
                                // following null test only assigns null to a FullName that is
                                // already null, so the reference stays as built.
                                quickBookEntry.SupervisorRef = new QuickBookEntities.SupervisorRef(dr["SupervisorFullName"].ToString());
                                if (quickBookEntry.SupervisorRef.FullName == null)
                                { quickBookEntry.SupervisorRef.FullName = null; }
                            }
                        }
                    }

                    if (dt.Columns.Contains("Department"))
                    {
                        if (dr["Department"].ToString() != string.Empty)
                        {
                            // Department is capped at 250 characters; a 260-character value raises
                            // the warning and Ignore keeps the first 250.
                            if (dr["Department"].ToString().Length > 250)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Department (" + dr["Department"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.Department = dr["Department"].ToString().Substring(0, 250);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.Department = dr["Department"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.Department = dr["Department"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.Department = dr["Department"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("Description"))
                    {
                        if (dr["Description"].ToString() != string.Empty)
                        {
                            // Description allows up to 600 characters; Ignore on a longer value
                            // keeps the first 600 and Abort keeps the whole text.
                            if (dr["Description"].ToString().Length > 600)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Description (" + dr["Description"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                       "If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.Description = dr["Description"].ToString().Substring(0, 600);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.Description = dr["Description"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.Description = dr["Description"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.Description = dr["Description"].ToString();
                            }
                        }
                    }


                    if (dt.Columns.Contains("TargetBonus"))
                    {
                        if (dr["TargetBonus"].ToString() != string.Empty)
                        {
                            // TargetBonus is handled as text with a 150-character cap; it is not
                            // parsed as a number, so a value such as "10%" or "500" is stored
                            // exactly as written.
                            if (dr["TargetBonus"].ToString().Length > 150)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This TargetBonus (" + dr["TargetBonus"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                       "If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.TargetBonus = dr["TargetBonus"].ToString().Substring(0, 150);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.TargetBonus = dr["TargetBonus"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.TargetBonus = dr["TargetBonus"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.TargetBonus = dr["TargetBonus"].ToString();
                            }
                        }
                    }

                    #region Employee Address
                    // A new address is made for every row and filled from the EmployeeAddr1,
                    // EmployeeAddr2, EmployeeCity, EmployeeState and EmployeePostalCode columns;
                    // it joins the entry only after all five have been read.
                    QuickBookEntities.EmployeeAddress empAddress = new QuickBookEntities.EmployeeAddress();

                    if (dt.Columns.Contains("EmployeeAddr1"))
                    {
                        if (dr["EmployeeAddr1"].ToString() != string.Empty)
                        {
                            // Each address line is capped at 41 characters; a 45-character line
                            // raises the warning, Ignore keeps the first 41 and Abort keeps all
                            // 45.
                            if (dr["EmployeeAddr1"].ToString().Length > 41)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Employee Add1 (" + dr["EmployeeAddr1"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        // Cancel drops the whole row, including the parts of the
                                        // address already read, since the address has not yet been
                                        // attached to anything.
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        empAddress.Addr1 = dr["EmployeeAddr1"].ToString().Substring(0, 41);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empAddress.Addr1 = dr["EmployeeAddr1"].ToString();
                                    }
                                }
                                else
                                {
                                    empAddress.Addr1 = dr["EmployeeAddr1"].ToString();
                                }
                            }
                            else
                            {
                                empAddress.Addr1 = dr["EmployeeAddr1"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("EmployeeAddr2"))
                    {
                        if (dr["EmployeeAddr2"].ToString() != string.Empty)
                        {
                            // The second address line has the same 41-character cap and the same
                            // dialog answers as the first.
                            if (dr["EmployeeAddr2"].ToString().Length > 41)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Employee Add2 (" + dr["EmployeeAddr2"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        empAddress.Addr2 = dr["EmployeeAddr2"].ToString().Substring(0, 41);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empAddress.Addr2 = dr["EmployeeAddr2"].ToString();
                                    }
                                }
                                else
                                {
                                    empAddress.Addr2 = dr["EmployeeAddr2"].ToString();
                                }
                            }
                            else
                            {
                                empAddress.Addr2 = dr["EmployeeAddr2"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("EmployeeCity"))
                    {
                        if (dr["EmployeeCity"].ToString() != string.Empty)
                        {
                            // City is capped at 31 characters; Ignore on a 35-character city keeps
                            // the first 31.
                            if (dr["EmployeeCity"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Employee City (" + dr["EmployeeCity"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        empAddress.City = dr["EmployeeCity"].ToString().Substring(0, 31);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empAddress.City = dr["EmployeeCity"].ToString();
                                    }
                                }
                                else
                                {
                                    empAddress.City = dr["EmployeeCity"].ToString();
                                }
                            }
                            else
                            {
                                empAddress.City = dr["EmployeeCity"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("EmployeeState"))
                    {
                        if (dr["EmployeeState"].ToString() != string.Empty)
                        {
                            // State is capped at 21 characters, so a full state name up to that
                            // length passes without a warning.
                            if (dr["EmployeeState"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Employee State (" + dr["EmployeeState"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        empAddress.State = dr["EmployeeState"].ToString().Substring(0, 21);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empAddress.State = dr["EmployeeState"].ToString();
                                    }
                                }
                                else
                                {
                                    empAddress.State = dr["EmployeeState"].ToString();
                                }
                            }
                            else
                            {
                                empAddress.State = dr["EmployeeState"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("EmployeePostalCode"))
                    {
                        if (dr["EmployeePostalCode"].ToString() != string.Empty)
                        {
                            // The postal code is capped at 13 characters and taken from the cell's
                            // text, so leading zeros and dashes in a text cell are kept as they
                            // are.
                            if (dr["EmployeePostalCode"].ToString().Length > 13)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Employee Postal Code (" + dr["EmployeePostalCode"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        empAddress.PostalCode = dr["EmployeePostalCode"].ToString().Substring(0, 13);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empAddress.PostalCode = dr["EmployeePostalCode"].ToString();
                                    }
                                }
                                else
                                {
                                    empAddress.PostalCode = dr["EmployeePostalCode"].ToString();
                                }
                            }
                            else
                            {
                                empAddress.PostalCode = dr["EmployeePostalCode"].ToString();
                            }
                        }
                    }

                    // The address is attached only when at least one of its five parts is
                    // non-null, and those parts are assigned only from non-empty cells.
                    if (empAddress.Addr1 != null || empAddress.Addr2 != null || empAddress.City != null || empAddress.PostalCode != null || empAddress.State != null)
                    {
                        quickBookEntry.EmployeeAddress.Add(empAddress);
                    }
                    #endregion

                    if (dt.Columns.Contains("PrintAs"))
                    {
                        if (dr["PrintAs"].ToString() != string.Empty)
                        {
                            // PrintAs is capped at 41 characters, the same limit as an address
                            // line.
                            if (dr["PrintAs"].ToString().Length > 41)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This PrintAs (" + dr["PrintAs"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.PrintAs = dr["PrintAs"].ToString().Substring(0, 41);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.PrintAs = dr["PrintAs"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.PrintAs = dr["PrintAs"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.PrintAs = dr["PrintAs"].ToString();
                            }
                        }
                    }
                    if (dt.Columns.Contains("Phone"))
                    {
                        if (dr["Phone"].ToString() != string.Empty)
                        {
                            // Phone is capped at 21 characters; spaces, dashes and brackets count
                            // toward the limit because the text is not cleaned before its length
                            // is measured.
                            if (dr["Phone"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Phone (" + dr["Phone"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.Phone = dr["Phone"].ToString().Substring(0, 21);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.Phone = dr["Phone"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.Phone = dr["Phone"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.Phone = dr["Phone"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("Mobile"))
                    {
                        if (dr["Mobile"].ToString() != string.Empty)
                        {
                            // Mobile uses the same 21-character cap and the same answers as Phone.
                            if (dr["Mobile"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Mobile (" + dr["Mobile"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.Mobile = dr["Mobile"].ToString().Substring(0, 21);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.Mobile = dr["Mobile"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.Mobile = dr["Mobile"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.Mobile = dr["Mobile"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("Pager"))
                    {
                        if (dr["Pager"].ToString() != string.Empty)
                        {
                            // Pager also uses the 21-character phone cap.
                            if (dr["Pager"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Pager (" + dr["Pager"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.Pager = dr["Pager"].ToString().Substring(0, 21);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.Pager = dr["Pager"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.Pager = dr["Pager"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.Pager = dr["Pager"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("PagerPIN"))
                    {
                        if (dr["PagerPIN"].ToString() != string.Empty)
                        {
                            // PagerPIN has a 10-character cap; Ignore on a 12-character PIN keeps
                            // the first 10.
                            if (dr["PagerPIN"].ToString().Length > 10)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This PagerPIN (" + dr["PagerPIN"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.PagerPIN = dr["PagerPIN"].ToString().Substring(0, 10);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.PagerPIN = dr["PagerPIN"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.PagerPIN = dr["PagerPIN"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.PagerPIN = dr["PagerPIN"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("AltPhone"))
                    {
                        if (dr["AltPhone"].ToString() != string.Empty)
                        {
                            // AltPhone uses the same 21-character cap as the other phone numbers.
                            if (dr["AltPhone"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This AltPhone (" + dr["AltPhone"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.AltPhone = dr["AltPhone"].ToString().Substring(0, 21);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.AltPhone = dr["AltPhone"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.AltPhone = dr["AltPhone"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.AltPhone = dr["AltPhone"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("Fax"))
                    {
                        if (dr["Fax"].ToString() != string.Empty)
                        {
                            // Fax uses the 21-character phone cap as well.
                            if (dr["Fax"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Fax (" + dr["Fax"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.Fax = dr["Fax"].ToString().Substring(0, 21);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.Fax = dr["Fax"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.Fax = dr["Fax"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.Fax = dr["Fax"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("SSN"))
                    {
                        if (dr["SSN"].ToString() != string.Empty)
                        {
                            // SSN is capped at 15 characters and stored as typed; separators are
                            // not removed, so any dashes count toward the length.
                            if (dr["SSN"].ToString().Length > 15)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This SSN (" + dr["SSN"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.SSN = dr["SSN"].ToString().Substring(0, 15);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.SSN = dr["SSN"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.SSN = dr["SSN"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.SSN = dr["SSN"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("Email"))
                    {
                        if (dr["Email"].ToString() != string.Empty)
                        {
                            // Email allows up to 1023 characters; only the length is checked, not
                            // the form of the address.
                            if (dr["Email"].ToString().Length > 1023)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Email (" + dr["Email"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.Email = dr["Email"].ToString().Substring(0, 1023);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.Email = dr["Email"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.Email = dr["Email"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.Email = dr["Email"].ToString();
                            }
                        }
                    }

                    #region Employee EmergencyContacts
                    // The contacts group and its primary contact are created per row; the primary
                    // contact is filled from the three EmergencyPrimaryContact columns and joins
                    // the group only if any part was set.
                    EmergencyContacts emargencyContact = new EmergencyContacts();
                    PrimaryContact primaryContact = new PrimaryContact();

                    if (dt.Columns.Contains("EmergencyPrimaryContactName"))
                    {
                        if (dr["EmergencyPrimaryContactName"].ToString() != string.Empty)
                        {
                            // The contact name is capped at 250 characters; Ignore keeps the first
                            // 250 and Abort keeps all of it.
                            if (dr["EmergencyPrimaryContactName"].ToString().Length > 250)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This EmergencyPrimaryContactName (" + dr["EmergencyPrimaryContactName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        primaryContact.ContactName = dr["EmergencyPrimaryContactName"].ToString().Substring(0, 250);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        primaryContact.ContactName = dr["EmergencyPrimaryContactName"].ToString();
                                    }
                                }
                                else
                                {
                                    primaryContact.ContactName = dr["EmergencyPrimaryContactName"].ToString();
                                }
                            }
                            else
                            {
                                primaryContact.ContactName = dr["EmergencyPrimaryContactName"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("EmergencyPrimaryContactValue"))
                    {
                        if (dr["EmergencyPrimaryContactValue"].ToString() != string.Empty)
                        {
                            // The contact value uses the same 250-character cap as the name and is
                            // stored as text without checking its form.
                            if (dr["EmergencyPrimaryContactValue"].ToString().Length > 250)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This EmergencyPrimaryContactValue (" + dr["EmergencyPrimaryContactValue"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        primaryContact.ContactValue = dr["EmergencyPrimaryContactValue"].ToString().Substring(0, 250);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        primaryContact.ContactValue = dr["EmergencyPrimaryContactValue"].ToString();
                                    }
                                }
                                else
                                {
                                    primaryContact.ContactValue = dr["EmergencyPrimaryContactValue"].ToString();
                                }
                            }
                            else
                            {
                                primaryContact.ContactValue = dr["EmergencyPrimaryContactValue"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("EmergencyPrimaryContactRelation"))
                    {
                        if (dr["EmergencyPrimaryContactRelation"].ToString() != string.Empty)
                        {
                            try
                            {
                                // The relation is matched against the Relation enum ignoring case
                                // and stored with the enum's own spelling. Text that Enum.Parse
                                // cannot read throws, and the catch stores the cell unchanged;
                                // enum-backed fields never raise a warning dialog.
                                primaryContact.Relation = Convert.ToString((Relation)Enum.Parse(typeof(Relation), dr["EmergencyPrimaryContactRelation"].ToString(), true));
                            }
                            catch
                            {
                                primaryContact.Relation = dr["EmergencyPrimaryContactRelation"].ToString();
                            }
                        }
                    }

                    // The primary contact is added only when a name, value or relation was set on
                    // it.
                    if (primaryContact.ContactName != null || primaryContact.ContactValue != null || primaryContact.Relation != null)
                    {
                        emargencyContact.PrimaryContact.Add(primaryContact);
                    }


                    // The secondary contact mirrors the primary one, read from the three
                    // EmergencySecondaryContact columns with the same caps and relation handling.
                    SecondaryContact secondaryContact = new SecondaryContact();

                    if (dt.Columns.Contains("EmergencySecondaryContactName"))
                    {
                        if (dr["EmergencySecondaryContactName"].ToString() != string.Empty)
                        {
                            // The secondary contact name has the same 250-character cap as the
                            // primary one.
                            if (dr["EmergencySecondaryContactName"].ToString().Length > 250)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This EmergencySecondaryContactName (" + dr["EmergencySecondaryContactName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        // Cancel here also loses the primary contact already
                                        // built, because the group is attached to the entry only
                                        // after both contacts have been read.
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        secondaryContact.ContactName = dr["EmergencySecondaryContactName"].ToString().Substring(0, 250);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        secondaryContact.ContactName = dr["EmergencySecondaryContactName"].ToString();
                                    }
                                }
                                else
                                {
                                    secondaryContact.ContactName = dr["EmergencySecondaryContactName"].ToString();
                                }
                            }
                            else
                            {
                                secondaryContact.ContactName = dr["EmergencySecondaryContactName"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("EmergencySecondaryContactValue"))
                    {
                        if (dr["EmergencySecondaryContactValue"].ToString() != string.Empty)
                        {
                            // The secondary contact value is capped at 250 characters, like its
                            // primary counterpart.
                            if (dr["EmergencySecondaryContactValue"].ToString().Length > 250)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This EmergencySecondaryContactValue (" + dr["EmergencySecondaryContactValue"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        secondaryContact.ContactValue = dr["EmergencySecondaryContactValue"].ToString().Substring(0, 250);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        secondaryContact.ContactValue = dr["EmergencySecondaryContactValue"].ToString();
                                    }
                                }
                                else
                                {
                                    secondaryContact.ContactValue = dr["EmergencySecondaryContactValue"].ToString();
                                }
                            }
                            else
                            {
                                secondaryContact.ContactValue = dr["EmergencySecondaryContactValue"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("EmergencySecondaryContactRelation"))
                    {
                        if (dr["EmergencySecondaryContactRelation"].ToString() != string.Empty)
                        {
                            try
                            {
                                // As for the primary relation, a readable name is stored in the
                                // enum's spelling and anything else falls back to the raw cell
                                // without a dialog.
                                secondaryContact.Relation = Convert.ToString((Relation)Enum.Parse(typeof(Relation), dr["EmergencySecondaryContactRelation"].ToString(), true));
                            }
                            catch
                            {
                                secondaryContact.Relation = dr["EmergencySecondaryContactRelation"].ToString();
                            }
                        }
                    }

                    // The secondary contact is added only when one of its three parts was set.
                    if (secondaryContact.ContactName != null || secondaryContact.ContactValue != null || secondaryContact.Relation != null)
                    {
                         emargencyContact.SecondaryContact.Add(secondaryContact);
                    }


                    // The group is attached to the entry when its PrimaryContact or
                    // SecondaryContact collection is non-null; contacts were put into those
                    // collections only when some part of them was set.
                    if (emargencyContact.PrimaryContact != null || emargencyContact.SecondaryContact != null)
                    {
                        quickBookEntry.EmergencyContacts.Add(emargencyContact);
                    }

                    #endregion

                    if (dt.Columns.Contains("EmployeeType"))
                    {
                        if (dr["EmployeeType"].ToString() != string.Empty)
                        {
                            try
                            {
                                // The type is parsed against the EmployeeType enum ignoring case,
                                // then turned back to text, so "regular" in any casing is stored
                                // in the member's declared spelling if such a member exists.
                                // Enum.Parse also accepts numeric text, which comes back as the
                                // member name or the number. Any text it rejects is stored
                                // unchanged by the catch, with no warning.
                                quickBookEntry.EmployeeType = Convert.ToString((EmployeeType)Enum.Parse(typeof(EmployeeType), dr["EmployeeType"].ToString(), true));
                            }
                            catch
                            {
                                quickBookEntry.EmployeeType = dr["EmployeeType"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("PartOrFullTime"))
                    {
                        if (dr["PartOrFullTime"].ToString() != string.Empty)
                        {
                            try
                            {
                                // PartOrFullTime follows the same rule: a member name in any
                                // casing is normalised, anything else is stored as written.
                                quickBookEntry.PartOrFullTime = Convert.ToString((PartOrFullTime)Enum.Parse(typeof(PartOrFullTime), dr["PartOrFullTime"].ToString(), true));
                            }
                            catch
                            {
                                quickBookEntry.PartOrFullTime = dr["PartOrFullTime"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("Exempt"))
                    {
                        if (dr["Exempt"].ToString() != string.Empty)
                        {
                            try
                            {
                                // Exempt is normalised through its enum the same way, with
                                // unreadable text kept as it is.
                                quickBookEntry.Exempt = Convert.ToString((Exempt)Enum.Parse(typeof(Exempt), dr["Exempt"].ToString(), true));
                            }
                            catch
                            {

                                quickBookEntry.Exempt = dr["Exempt"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("KeyEmployee"))
                    {
                        if (dr["KeyEmployee"].ToString() != string.Empty)
                        {
                            try
                            {
                                // KeyEmployee is normalised through its enum, with unreadable text
                                // kept as it is.
                                quickBookEntry.KeyEmployee = Convert.ToString((KeyEmployee)Enum.Parse(typeof(KeyEmployee), dr["KeyEmployee"].ToString(), true));
                            }
                            catch
                            {

                                quickBookEntry.KeyEmployee = dr["KeyEmployee"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("Gender"))
                    {
                        if (dr["Gender"].ToString() != string.Empty)
                        {
                            try
                            {
                                // Gender is normalised through its enum, with unreadable text kept
                                // as it is.
                                quickBookEntry.Gender = Convert.ToString((Gender)Enum.Parse(typeof(Gender), dr["Gender"].ToString(), true));
                            }
                            catch
                            {

                                quickBookEntry.Gender = dr["Gender"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("HiredDate"))
                    {
                        if (dr["HiredDate"].ToString() != string.Empty)
                        {
                            strDateTest = dr["HiredDate"].ToString();

                            // Dates are read first with the current culture; only if that fails is
                            // the exact dd/MM/yyyy pattern tried. So in a month-first culture a
                            // value whose first number is above 12 fails the first parse and is
                            // then read as day, month, year. The exact pattern needs two-digit day
                            // and month and a four-digit year.
                            if (!DateTime.TryParse(strDateTest, out dttest))
                            {
                                DateTime thisDate3 = new DateTime();
                                bool result2 = false;
                                try
                                {
                                    // ParseExact throws on text that does not fit the pattern; the
                                    // catch records that through result2 instead of letting the
                                    // exception leave the row.
                                    thisDate3 = DateTime.ParseExact(strDateTest, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                                    result2 = true;
                                }
                                catch
                                {
                                    result2 = false;
                                }

                                if (!result2)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Only text that fits neither reading reaches this
                                        // warning; the answers work as for the other warnings,
                                        // except that Ignore and Abort store the text unconverted.
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This HiredDate (" + strDateTest + ") is not valid for this mapping." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        //should we continue with the next record or return!
                                        if (System.Convert.ToString(dlgrslt) == "Cancel")
                                        {
                                            continue;//to the next record
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "Ignore")
                                        {
                                            // Ignore keeps the original text, so the entry may
                                            // carry a date that is not in the yyyy-MM-dd form the
                                            // converted branches produce.
                                            quickBookEntry.HiredDate = strDateTest;

                                        }
                                        if (System.Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            quickBookEntry.HiredDate = strDateTest;
                                        }
                                    }
                                    else
                                    {
                                        quickBookEntry.HiredDate = strDateTest;
                                    }
                                }
                                else
                                {
                                    dttest = thisDate3;
                                    // A day-first value read by the exact pattern is written out
                                    // in year-month-day order with dashes, the same form as the
                                    // culture-parsed branch.
                                    quickBookEntry.HiredDate = thisDate3.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                dttest = Convert.ToDateTime(strDateTest);
                                // The text already parsed once, so it is parsed again here and
                                // written as year-month-day with dashes; any time of day in the
                                // cell is dropped.
                                quickBookEntry.HiredDate = DateTime.Parse(strDateTest).ToString("yyyy-MM-dd");
                            }
                        }
                    }


                    // The original hire date goes through the same two readings and warning as the
                    // hire date.
                    if (dt.Columns.Contains("OriginalHireDate"))
                    {
                        if (dr["OriginalHireDate"].ToString() != string.Empty)
                        {
                            strDateTest = dr["OriginalHireDate"].ToString();

                            if (!DateTime.TryParse(strDateTest, out dttest))
                            {
                                DateTime thisDate3 = new DateTime();
                                bool result2 = false;
                                try
                                {
                                    thisDate3 = DateTime.ParseExact(strDateTest, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                                    result2 = true;
                                }
                                catch
                                {
                                    result2 = false;
                                }
                                if (!result2)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This OriginalHireDate (" + strDateTest + ") is not valid for this mapping." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        //should we continue with the next record or return!
                                        if (System.Convert.ToString(dlgrslt) == "Cancel")
                                        {
                                            continue;//to the next record
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "Ignore")
                                        {
                                            quickBookEntry.OriginalHireDate = strDateTest;

                                        }
                                        if (System.Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            quickBookEntry.OriginalHireDate = strDateTest;
                                        }
                                    }
                                    else
                                    {
                                        quickBookEntry.OriginalHireDate = strDateTest;
                                    }
                                }
                                else
                                {
                                    dttest = thisDate3;
                                    quickBookEntry.OriginalHireDate = thisDate3.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                dttest = Convert.ToDateTime(strDateTest);
                                quickBookEntry.OriginalHireDate = DateTime.Parse(strDateTest).ToString("yyyy-MM-dd");
                            }
                        }
                    }

                    // The adjusted service date is read with the same culture-then-dd/MM/yyyy rule
                    // and written as yyyy-MM-dd.
                    if (dt.Columns.Contains("AdjustedServiceDate"))
                    {
                        if (dr["AdjustedServiceDate"].ToString() != string.Empty)
                        {
                            strDateTest = dr["AdjustedServiceDate"].ToString();

                            if (!DateTime.TryParse(strDateTest, out dttest))
                            {
                                DateTime thisDate3 = new DateTime();
                                bool result2 = false;
                                try
                                {
                                    thisDate3 = DateTime.ParseExact(strDateTest, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                                    result2 = true;
                                }
                                catch
                                {
                                    result2 = false;
                                }
                                if (!result2)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This AdjustedServiceDate (" + strDateTest + ") is not valid for this mapping." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        //should we continue with the next record or return!
                                        if (System.Convert.ToString(dlgrslt) == "Cancel")
                                        {
                                            continue;//to the next record
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "Ignore")
                                        {
                                            quickBookEntry.AdjustedServiceDate = strDateTest;

                                        }
                                        if (System.Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            quickBookEntry.AdjustedServiceDate = strDateTest;
                                        }
                                    }
                                    else
                                    {
                                        quickBookEntry.AdjustedServiceDate = strDateTest;
                                    }
                                }
                                else
                                {
                                    dttest = thisDate3;
                                    quickBookEntry.AdjustedServiceDate = thisDate3.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                dttest = Convert.ToDateTime(strDateTest);
                                quickBookEntry.AdjustedServiceDate = DateTime.Parse(strDateTest).ToString("yyyy-MM-dd");
                            }
                        }
                    }


                    // The released date uses the same two-step parse and the same warning answers.
                    if (dt.Columns.Contains("ReleasedDate"))
                    {
                        if (dr["ReleasedDate"].ToString() != string.Empty)
                        {
                            strDateTest = dr["ReleasedDate"].ToString();

                            if (!DateTime.TryParse(strDateTest, out dttest))
                            {
                                DateTime thisDate3 = new DateTime();
                                bool result2 = false;
                                try
                                {
                                    thisDate3 = DateTime.ParseExact(strDateTest, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                                    result2 = true;
                                }
                                catch
                                {
                                    result2 = false;
                                }
                                if (!result2)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This ReleasedDate (" + strDateTest + ") is not valid for this mapping." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        //should we continue with the next record or return!
                                        if (System.Convert.ToString(dlgrslt) == "Cancel")
                                        {
                                            continue;//to the next record
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "Ignore")
                                        {
                                            quickBookEntry.ReleasedDate = strDateTest;

                                        }
                                        if (System.Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            quickBookEntry.ReleasedDate = strDateTest;
                                        }
                                    }
                                    else
                                    {
                                        quickBookEntry.ReleasedDate = strDateTest;
                                    }
                                }
                                else
                                {
                                    dttest = thisDate3;
                                    quickBookEntry.ReleasedDate = thisDate3.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                dttest = Convert.ToDateTime(strDateTest);
                                quickBookEntry.ReleasedDate = DateTime.Parse(strDateTest).ToString("yyyy-MM-dd");
                            }
                        }
                    }


                    // The birth date uses the same two-step parse; unreadable text kept by Ignore
                    // or Abort is stored as written.
                    if (dt.Columns.Contains("BirthDate"))
                    {
                        if (dr["BirthDate"].ToString() != string.Empty)
                        {
                            strDateTest = dr["BirthDate"].ToString();

                            if (!DateTime.TryParse(strDateTest, out dttest))
                            {
                                DateTime thisDate3 = new DateTime();
                                bool result2 = false;
                                try
                                {
                                    thisDate3 = DateTime.ParseExact(strDateTest, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                                    result2 = true;
                                }
                                catch
                                {
                                    result2 = false;
                                }
                                if (!result2)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This BirthDate (" + strDateTest + ") is not valid for this mapping." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        //should we continue with the next record or return!
                                        if (System.Convert.ToString(dlgrslt) == "Cancel")
                                        {
                                            continue;//to the next record
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "Ignore")
                                        {
                                            quickBookEntry.BirthDate = strDateTest;

                                        }
                                        if (System.Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            quickBookEntry.BirthDate = strDateTest;
                                        }
                                    }
                                    else
                                    {
                                        quickBookEntry.BirthDate = strDateTest;
                                    }
                                }
                                else
                                {
                                    dttest = thisDate3;
                                    quickBookEntry.BirthDate = thisDate3.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                dttest = Convert.ToDateTime(strDateTest);
                                quickBookEntry.BirthDate = DateTime.Parse(strDateTest).ToString("yyyy-MM-dd");
                            }
                        }
                    }

                    if (dt.Columns.Contains("USCitizen"))
                    {
                        if (dr["USCitizen"].ToString() != string.Empty)
                        {
                            try
                            {
                                // USCitizen is normalised through its enum, with unreadable text
                                // kept as it is.
                                quickBookEntry.USCitizen = Convert.ToString((USCitizen)Enum.Parse(typeof(USCitizen), dr["USCitizen"].ToString(), true));
                            }
                            catch
                            {

                                quickBookEntry.USCitizen = dr["USCitizen"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("Ethnicity"))
                    {
                        if (dr["Ethnicity"].ToString() != string.Empty)
                        {
                            try
                            {
                                // Ethnicity is normalised through its enum, with unreadable text
                                // kept as it is.
                                quickBookEntry.Ethnicity = Convert.ToString((Ethnicity)Enum.Parse(typeof(Ethnicity), dr["Ethnicity"].ToString(), true));
                            }
                            catch
                            {
                                quickBookEntry.Ethnicity = dr["Ethnicity"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("Disabled"))
                    {
                        if (dr["Disabled"].ToString() != string.Empty)
                        {
                            try
                            {
                                // Disabled is normalised through its enum, with unreadable text
                                // kept as it is.
                                quickBookEntry.Disabled = Convert.ToString((Disabled)Enum.Parse(typeof(Disabled), dr["Disabled"].ToString(), true));
                            }
                            catch
                            {
                                quickBookEntry.Disabled = dr["Disabled"].ToString();

                            }

                        }
                    }

                    if (dt.Columns.Contains("DisabilityDesc"))
                    {
                        if (dr["DisabilityDesc"].ToString() != string.Empty)
                        {
                            // The disability description is capped at 400 characters; Ignore keeps
                            // the first 400.
                            if (dr["DisabilityDesc"].ToString().Length > 400)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This DisabilityDesc (" + dr["DisabilityDesc"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.DisabilityDesc = dr["DisabilityDesc"].ToString().Substring(0, 400);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.DisabilityDesc = dr["DisabilityDesc"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.DisabilityDesc = dr["DisabilityDesc"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.DisabilityDesc = dr["DisabilityDesc"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("OnFile"))
                    {
                        if (dr["OnFile"].ToString() != string.Empty)
                        {
                            try
                            {
                                // OnFile is normalised through its enum, with unreadable text kept
                                // as it is.
                                quickBookEntry.OnFile = Convert.ToString((OnFile)Enum.Parse(typeof(OnFile), dr["OnFile"].ToString(), true));
                            }
                            catch
                            {
                                quickBookEntry.OnFile = dr["OnFile"].ToString();

                            }

                        }
                    }

                    if (dt.Columns.Contains("WorkAuthExpireDate"))
                    {
                        if (dr["WorkAuthExpireDate"].ToString() != string.Empty)
                        {
                            strDateTest = dr["WorkAuthExpireDate"].ToString();

                            // The work authorisation expiry date uses the same
                            // culture-then-dd/MM/yyyy parse and yyyy-MM-dd output as the other
                            // dates.
                            if (!DateTime.TryParse(strDateTest, out dttest))
                            {
                                DateTime thisDate3 = new DateTime();
                                bool result2 = false;
                                try
                                {
                                    thisDate3 = DateTime.ParseExact(strDateTest, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                                    result2 = true;
                                }
                                catch
                                {
                                    result2 = false;
                                }
                                if (!result2)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This WorkAuthExpireDate (" + strDateTest + ") is not valid for this mapping." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        //should we continue with the next record or return!
                                        if (System.Convert.ToString(dlgrslt) == "Cancel")
                                        {
                                            continue;//to the next record
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "Ignore")
                                        {
                                            quickBookEntry.WorkAuthExpireDate = strDateTest;

                                        }
                                        if (System.Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            quickBookEntry.WorkAuthExpireDate = strDateTest;
                                        }
                                    }
                                    else
                                    {
                                        quickBookEntry.WorkAuthExpireDate = strDateTest;
                                    }
                                }
                                else
                                {
                                    dttest = thisDate3;
                                    quickBookEntry.WorkAuthExpireDate = thisDate3.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                dttest = Convert.ToDateTime(strDateTest);
                                quickBookEntry.WorkAuthExpireDate = DateTime.Parse(strDateTest).ToString("yyyy-MM-dd");
                            }
                        }
                    }

                    if (dt.Columns.Contains("USVeteran"))
                    {
                        if (dr["USVeteran"].ToString() != string.Empty)
                        {
                            try
                            {
                                // USVeteran is normalised through its enum, with unreadable text
                                // kept as it is.
                                quickBookEntry.USVeteran = Convert.ToString((USVeteran)Enum.Parse(typeof(USVeteran), dr["USVeteran"].ToString(), true));
                            }
                            catch
                            {
                                quickBookEntry.USVeteran = dr["USVeteran"].ToString();

                            }

                        }
                    }

                    if (dt.Columns.Contains("MilitaryStatus"))
                    {
                        if (dr["MilitaryStatus"].ToString() != string.Empty)
                        {

                            try
                            {
                                // MilitaryStatus is normalised through its enum, with unreadable
                                // text kept as it is.
                                quickBookEntry.MilitaryStatus = Convert.ToString((MilitaryStatus)Enum.Parse(typeof(MilitaryStatus), dr["MilitaryStatus"].ToString(), true));
                            }
                            catch
                            {
                                quickBookEntry.MilitaryStatus = dr["MilitaryStatus"].ToString();

                            }

                        }
                    }

                    if (dt.Columns.Contains("AccountNumber"))
                    {
                        if (dr["AccountNumber"].ToString() != string.Empty)
                        {
                            // AccountNumber is treated as text capped at 99 characters; it is not
                            // parsed, so leading zeros in a text cell are preserved.
                            if (dr["AccountNumber"].ToString().Length > 99)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Account Number (" + dr["AccountNumber"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.AccountNumber = dr["AccountNumber"].ToString().Substring(0, 99);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.AccountNumber = dr["AccountNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.AccountNumber = dr["AccountNumber"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.AccountNumber = dr["AccountNumber"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("Notes"))
                    {
                        if (dr["Notes"].ToString() != string.Empty)
                        {
                            // Notes allow up to 4095 characters, the largest cap in this method;
                            // Ignore keeps the first 4095.
                            if (dr["Notes"].ToString().Length > 4095)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Notes (" + dr["Notes"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        quickBookEntry.Notes = dr["Notes"].ToString().Substring(0, 4095);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.Notes = dr["Notes"].ToString();
                                    }
                                }
                                else
                                {
                                    quickBookEntry.Notes = dr["Notes"].ToString();
                                }
                            }
                            else
                            {
                                quickBookEntry.Notes = dr["Notes"].ToString();
                            }
                        }

                    }

                    if (dt.Columns.Contains("BillingRateFullName"))
                    {
                        if (dr["BillingRateFullName"].ToString() != string.Empty)
                        {
                            // The billing rate name is capped at 31 characters and stored as a
                            // BillingRateRef built from the text.
                            if (dr["BillingRateFullName"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This BillingRateRef FullName  (" + dr["BillingRateFullName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        // As with the supervisor, the reference is built from the
                                        // full text first; unless its FullName came out null, it
                                        // is rebuilt from the first 31 characters.
                                        quickBookEntry.BillingRateRef = new QuickBookEntities.BillingRateRef(dr["BillingRateFullName"].ToString());
                                        if (quickBookEntry.BillingRateRef.FullName == null)
                                        { quickBookEntry.BillingRateRef.FullName = null; }
                                        else
                                        { quickBookEntry.BillingRateRef = new QuickBookEntities.BillingRateRef(dr["BillingRateFullName"].ToString().Substring(0, 31)); }
                                    }

                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        quickBookEntry.BillingRateRef = new QuickBookEntities.BillingRateRef(dr["BillingRateFullName"].ToString());
                                        if (quickBookEntry.BillingRateRef.FullName == null)
                                        { quickBookEntry.BillingRateRef.FullName = null; }
                                    }
                                }
                                else
                                {
                                    quickBookEntry.BillingRateRef = new QuickBookEntities.BillingRateRef(dr["BillingRateFullName"].ToString());
                                    if (quickBookEntry.BillingRateRef.FullName == null)
                                    { quickBookEntry.BillingRateRef.FullName = null; }

                                }
                            }
                            else
                            {
                                quickBookEntry.BillingRateRef = new QuickBookEntities.BillingRateRef(dr["BillingRateFullName"].ToString());
                                if (quickBookEntry.BillingRateRef.FullName == null)
                                { quickBookEntry.BillingRateRef.FullName = null; }
                            }
                        }

                    }

                    #region Employee Payroll Info
                    // The payroll info is created per row and gathers pay period, class, earnings
                    // flags, earnings lines, and sick and vacation hours; it is attached to the
                    // entry only after all of them have been read.
                    EmployeePayrollInfo empPayrollInfo = new EmployeePayrollInfo();

                    if (dt.Columns.Contains("EmployeePayrollPayPeriod"))
                    {
                        if (dr["EmployeePayrollPayPeriod"].ToString() != string.Empty)
                        {
                            try
                            {
                                // The pay period is normalised through the PayPeriod enum ignoring
                                // case; text the enum cannot read is stored as written, without a
                                // warning.
                                empPayrollInfo.PayPeriod = Convert.ToString((PayPeriod)Enum.Parse(typeof(PayPeriod), dr["EmployeePayrollPayPeriod"].ToString(), true));
                            }

                            catch
                            {
                                empPayrollInfo.PayPeriod = dr["EmployeePayrollPayPeriod"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("ClassRefFullName"))
                    {
                        if (dr["ClassRefFullName"].ToString() != string.Empty)
                        {
                            // The class from ClassRefFullName is capped at 1000 characters and
                            // built with an empty first constructor argument and the name second.
                            if (dr["ClassRefFullName"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This Class name (" + dr["ClassRefFullName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        // After building from the full text, the reference is
                                        // rebuilt from the first 1000 characters unless both its
                                        // FullName and ListID came out null.
                                        empPayrollInfo.ClassRef = new QuickBookEntities.ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                        if (empPayrollInfo.ClassRef.FullName == null && empPayrollInfo.ClassRef.ListID == null)
                                        { empPayrollInfo.ClassRef.FullName = null; }
                                        else { empPayrollInfo.ClassRef = new QuickBookEntities.ClassRef(string.Empty, dr["ClassRefFullName"].ToString().Substring(0, 1000)); }
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empPayrollInfo.ClassRef = new QuickBookEntities.ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                        if (empPayrollInfo.ClassRef.FullName == null && empPayrollInfo.ClassRef.ListID == null)
                                        { empPayrollInfo.ClassRef.FullName = null; }
                                    }
                                }
                                else
                                {
                                    empPayrollInfo.ClassRef = new QuickBookEntities.ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                    if (empPayrollInfo.ClassRef.FullName == null && empPayrollInfo.ClassRef.ListID == null)
                                    { empPayrollInfo.ClassRef.FullName = null; }
                                }
                            }
                            else
                            {
                                empPayrollInfo.ClassRef = new QuickBookEntities.ClassRef(string.Empty, dr["ClassRefFullName"].ToString());
                                if (empPayrollInfo.ClassRef.FullName == null && empPayrollInfo.ClassRef.ListID == null)
                                { empPayrollInfo.ClassRef.FullName = null; }
                            }
                        }
                    }

                    // Both class columns write to the same ClassRef, and this one runs second, so
                    // when both cells are filled the value from EmployeePayrollClassFullName
                    // replaces the one from ClassRefFullName.
                    if (dt.Columns.Contains("EmployeePayrollClassFullName"))
                    {
                        if (dr["EmployeePayrollClassFullName"].ToString() != string.Empty)
                        {
                            // This class name has a 159-character cap and is built with the
                            // single-argument ClassRef constructor.
                            if (dr["EmployeePayrollClassFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This EmployeePayrollInfo ClassRef FullName  (" + dr["EmployeePayrollClassFullName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        // The reference is built from the full text and, unless
                                        // its FullName came out null, rebuilt from the first 159
                                        // characters.
                                        empPayrollInfo.ClassRef = new QuickBookEntities.ClassRef(dr["EmployeePayrollClassFullName"].ToString());
                                        if (empPayrollInfo.ClassRef.FullName == null)
                                        { empPayrollInfo.ClassRef.FullName = null; }
                                        else
                                        { empPayrollInfo.ClassRef = new QuickBookEntities.ClassRef(dr["EmployeePayrollClassFullName"].ToString().Substring(0, 159)); }
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        empPayrollInfo.ClassRef = new QuickBookEntities.ClassRef(dr["EmployeePayrollClassFullName"].ToString());
                                        if (empPayrollInfo.ClassRef.FullName == null)
                                        { empPayrollInfo.ClassRef.FullName = null; }
                                    }
                                }
                                else
                                {
                                    empPayrollInfo.ClassRef = new QuickBookEntities.ClassRef(dr["EmployeePayrollClassFullName"].ToString());
                                    if (empPayrollInfo.ClassRef.FullName == null)
                                    { empPayrollInfo.ClassRef.FullName = null; }
                                }
                            }
                            else
                            {
                                empPayrollInfo.ClassRef = new QuickBookEntities.ClassRef(dr["EmployeePayrollClassFullName"].ToString());
                                if (empPayrollInfo.ClassRef.FullName == null)
                                { empPayrollInfo.ClassRef.FullName = null; }
                            }

                        }
                    }
                    if (dt.Columns.Contains("EmployeePayrollClearEarnings"))
                    {
                        // ClearEarnings follows the IsActive rules: an integer above zero gives
                        // "true", zero or below gives "false", the words true and false are
                        // lower-cased, and anything else raises the warning.
                        if (dr["EmployeePayrollClearEarnings"].ToString() != "<None>" && dr["EmployeePayrollClearEarnings"].ToString() != string.Empty)
                        {
                            int temp = 0;
                            if (int.TryParse(dr["EmployeePayrollClearEarnings"].ToString(), out temp))
                            {
                                empPayrollInfo.ClearEarnings = Convert.ToInt32(dr["EmployeePayrollClearEarnings"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strResultType = string.Empty;
                                if (dr["EmployeePayrollClearEarnings"].ToString().ToLower() == "true")
                                {
                                    empPayrollInfo.ClearEarnings = dr["EmployeePayrollClearEarnings"].ToString().ToLower();
                                }
                                else if (dr["EmployeePayrollClearEarnings"].ToString().ToLower() == "false")
                                {
                                    empPayrollInfo.ClearEarnings = dr["EmployeePayrollClearEarnings"].ToString().ToLower();
                                }
                                else
                                {
                                    strResultType = "invalid";
                                }
                                if (strResultType != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This EmployeePayrollInfo ClearEarnings (" + dr["EmployeePayrollClearEarnings"].ToString() + ") is invalid for this mapping." +
                                            "If you press cancel this record will not be added to QuickBooks." +
                                             "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                        if (System.Convert.ToString(dlgrslt) == "Cancel")
                                        {
                                            continue;//to the next record
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "Ignore")
                                        {
                                            empPayrollInfo.ClearEarnings = dr["EmployeePayrollClearEarnings"].ToString();
                                        }
                                        if (System.Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            empPayrollInfo.ClearEarnings = dr["EmployeePayrollClearEarnings"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        empPayrollInfo.ClearEarnings = dr["EmployeePayrollClearEarnings"].ToString();
                                    }
                                }
                            }

                        }
                    }

                    // These two strings carry the rate and percent from their own columns to every
                    // earnings line built below; each stays empty when its column is missing,
                    // empty or skipped.
                    string staEmployeePayrollEarningsRate = string.Empty;
                    string strEmployeePayrollEarningsRatePercent = string.Empty;

                    if (dt.Columns.Contains("EmployeePayrollEarningsRate"))
                    {
                        if (dr["EmployeePayrollEarningsRate"].ToString() != string.Empty)
                        {
                            decimal RateNumber = 0;
                            // The rate is parsed as a decimal with the current culture; text such
                            // as "abc" raises the warning, and Ignore or Abort keep the raw text
                            // as the rate.
                            if (!decimal.TryParse(dr["EmployeePayrollEarningsRate"].ToString(), out RateNumber))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This EmployeePayrollInfo Earnings Rate ( " + dr["EmployeePayrollEarningsRate"].ToString() + " ) is not valid for quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        staEmployeePayrollEarningsRate = dr["EmployeePayrollEarningsRate"].ToString();
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        staEmployeePayrollEarningsRate = dr["EmployeePayrollEarningsRate"].ToString();
                                    }
                                }
                                else
                                {
                                    staEmployeePayrollEarningsRate = dr["EmployeePayrollEarningsRate"].ToString();
                                }
                            }
                            else
                            {
                                // A readable rate is rounded to five decimal places with the
                                // default banker's rounding, so "12.3456789" becomes 12.34568 and
                                // "15" stays "15".
                                decimal roundRateNumber = Math.Round(Convert.ToDecimal(dr["EmployeePayrollEarningsRate"].ToString()), 5);
                                staEmployeePayrollEarningsRate = roundRateNumber.ToString();
                            }

                        }
                    }

                    if (dt.Columns.Contains("EmployeePayrollEarningsRatePercent"))
                    {
                        if (dr["EmployeePayrollEarningsRatePercent"].ToString() != string.Empty)
                        {
                            // The rate percent is checked only for length, 15 characters at most,
                            // and is not parsed; Ignore keeps the first 15.
                            if (dr["EmployeePayrollEarningsRatePercent"].ToString().Length > 15)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This EmployeePayrollInfo Earnings RatePercent (" + dr["EmployeePayrollEarningsRatePercent"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        strEmployeePayrollEarningsRatePercent = dr["EmployeePayrollEarningsRatePercent"].ToString().Substring(0, 15);
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        strEmployeePayrollEarningsRatePercent = dr["EmployeePayrollEarningsRatePercent"].ToString();
                                    }
                                }
                                else
                                {
                                    strEmployeePayrollEarningsRatePercent = dr["EmployeePayrollEarningsRatePercent"].ToString();
                                }
                            }
                            else
                            {
                                strEmployeePayrollEarningsRatePercent = dr["EmployeePayrollEarningsRatePercent"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("EmployeePayrollEarningsPayrollItemWageFullName"))
                    {
                        // A wage item name containing a semicolon is read as a list, with one
                        // earnings line per name; a single name takes the else branch, where its
                        // length is checked.
                        if (dr["EmployeePayrollEarningsPayrollItemWageFullName"].ToString() != string.Empty && dr["EmployeePayrollEarningsPayrollItemWageFullName"].ToString().Contains(";"))
                        {
                            Earnings earnings = null;

                            string paydearn = dr["EmployeePayrollEarningsPayrollItemWageFullName"].ToString();

                            // Splitting "Salary;Bonus" gives two pieces and so two earnings lines;
                            // a trailing semicolon adds an empty piece, which also becomes a line.
                            // The pieces are not length-checked.
                            payrollItemwages = paydearn.Split(';');
                            if (payrollItemwages.Length > 0)
                            {
                                foreach (string payrollitemwage in payrollItemwages)
                                {
                                    earnings = new Earnings();
                                    // Every line in the list gets the same rate and percent, taken
                                    // from the shared strings above.
                                    earnings.PayrollItemWageRef = new QuickBookEntities.PayrollItemWageRef(payrollitemwage);

                                    if (staEmployeePayrollEarningsRate != string.Empty)
                                    {
                                        earnings.Rate = staEmployeePayrollEarningsRate;
                                    }

                                    if (strEmployeePayrollEarningsRatePercent != string.Empty)
                                    {
                                        earnings.RatePercent = strEmployeePayrollEarningsRatePercent;
                                    }

                                    // The wage reference was just assigned, so each piece is added
                                    // to the earnings.
                                    if (earnings.PayrollItemWageRef != null || earnings.Rate != null || earnings.RatePercent != null)
                                    {
                                        empPayrollInfo.Earnings.Add(earnings);
                                    }

                                }

                            }
                        }
                        else
                        {
                            // Without a semicolon the cell holds at most one wage name, capped at
                            // 31 characters; an empty cell still reaches here and yields a line
                            // with only a rate or percent.
                            Earnings earnings = new Earnings();
                            if (dt.Columns.Contains("EmployeePayrollEarningsPayrollItemWageFullName"))
                            {
                                if (dr["EmployeePayrollEarningsPayrollItemWageFullName"].ToString() != string.Empty)
                                {
                                    if (dr["EmployeePayrollEarningsPayrollItemWageFullName"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult warning = CommonUtilities.ShowMessage("This EmployeePayrollInfo Earnings PayrollItemWageRef FullName  (" + dr["EmployeePayrollEarningsPayrollItemWageFullName"].ToString() + ") is exceeded maximum length of quickbooks ." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                            if (System.Convert.ToString(warning) == "Cancel")
                                            {
                                                continue;//to the next record
                                            }
                                            else if (System.Convert.ToString(warning) == "No")
                                            {
                                                return null;
                                            }
                                            else if (System.Convert.ToString(warning) == "Ignore")
                                            {
                                                // The reference is built from the full name and,
                                                // unless its FullName came out null, rebuilt from
                                                // the first 31 characters.
                                                earnings.PayrollItemWageRef = new QuickBookEntities.PayrollItemWageRef(dr["EmployeePayrollEarningsPayrollItemWageFullName"].ToString());
                                                if (earnings.PayrollItemWageRef.FullName == null)
                                                { earnings.PayrollItemWageRef.FullName = null; }
                                                else { earnings.PayrollItemWageRef = new QuickBookEntities.PayrollItemWageRef(dr["EmployeePayrollEarningsPayrollItemWageFullName"].ToString().Substring(0, 31)); }
                                            }
                                            if (System.Convert.ToString(warning) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                earnings.PayrollItemWageRef = new QuickBookEntities.PayrollItemWageRef(dr["EmployeePayrollEarningsPayrollItemWageFullName"].ToString());
                                                if (earnings.PayrollItemWageRef.FullName == null)
                                                { earnings.PayrollItemWageRef.FullName = null; }
                                            }
                                        }
                                        else
                                        {
                                            earnings.PayrollItemWageRef = new QuickBookEntities.PayrollItemWageRef(dr["EmployeePayrollEarningsPayrollItemWageFullName"].ToString());
                                            if (earnings.PayrollItemWageRef.FullName == null)
                                            { earnings.PayrollItemWageRef.FullName = null; }
                                        }

                                    }
                                    else
                                    {
                                        earnings.PayrollItemWageRef = new QuickBookEntities.PayrollItemWageRef(dr["EmployeePayrollEarningsPayrollItemWageFullName"].ToString());
                                        if (earnings.PayrollItemWageRef.FullName == null)
                                        { earnings.PayrollItemWageRef.FullName = null; }
                                    }

                                }
                            }

                            // The rate is applied only when its column exists and produced a
                            // value, so an earnings line never gets an empty rate string.
                            if (dt.Columns.Contains("EmployeePayrollEarningsRate") && staEmployeePayrollEarningsRate != string.Empty)
                            {

                                earnings.Rate = staEmployeePayrollEarningsRate;


                            }

                            if (dt.Columns.Contains("EmployeePayrollEarningsRatePercent") && strEmployeePayrollEarningsRatePercent != string.Empty)
                            {
                                earnings.RatePercent = strEmployeePayrollEarningsRatePercent;
                            }

                            // The line is added when it has a wage reference, a rate or a percent.
                            if (earnings.PayrollItemWageRef != null || earnings.Rate != null || earnings.RatePercent != null)
                            {
                                empPayrollInfo.Earnings.Add(earnings);
                            }

                        }
                    }
                    else
                    {
                        // When the wage name column is absent, a rate or percent alone still makes
                        // one earnings line with no wage reference.
                        Earnings earnings = new Earnings();

                        if (dt.Columns.Contains("EmployeePayrollEarningsRate") && staEmployeePayrollEarningsRate != string.Empty)
                            earnings.Rate = staEmployeePayrollEarningsRate;

                        if (dt.Columns.Contains("EmployeePayrollEarningsRatePercent") && strEmployeePayrollEarningsRatePercent != string.Empty)
                            earnings.RatePercent = strEmployeePayrollEarningsRatePercent;

                        if (earnings.Rate != null || earnings.RatePercent != null)
                        {
                            empPayrollInfo.Earnings.Add(earnings);
                        }
                    }
                    if (dt.Columns.Contains("EmployeePayrollIsUsingTimeDataToCreatePaychecks"))
                    {
                        // This flag follows the IsActive rules: integers above zero give "true",
                        // others "false", the words true and false are lower-cased, anything else
                        // warns.
                        if (dr["EmployeePayrollIsUsingTimeDataToCreatePaychecks"].ToString() != "<None>" && dr["EmployeePayrollIsUsingTimeDataToCreatePaychecks"].ToString() != string.Empty)
                        {
                            int iResult = 0;
                            if (int.TryParse(dr["EmployeePayrollIsUsingTimeDataToCreatePaychecks"].ToString(), out iResult))
                            {
                                empPayrollInfo.IsUsingTimeDataToCreatePaychecks = Convert.ToInt32(dr["EmployeePayrollIsUsingTimeDataToCreatePaychecks"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strResultType = string.Empty;
                                if (dr["EmployeePayrollIsUsingTimeDataToCreatePaychecks"].ToString().ToLower() == "true")
                                {
                                    empPayrollInfo.IsUsingTimeDataToCreatePaychecks = dr["EmployeePayrollIsUsingTimeDataToCreatePaychecks"].ToString().ToLower();
                                }
                                else if (dr["EmployeePayrollIsUsingTimeDataToCreatePaychecks"].ToString().ToLower() == "false")
                                {
                                    empPayrollInfo.IsUsingTimeDataToCreatePaychecks = dr["EmployeePayrollIsUsingTimeDataToCreatePaychecks"].ToString().ToLower();
                                }
                                else
                                {
                                    strResultType = "invalid";
                                }
                                if (strResultType != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This EmployeePayrollInfo IsUsingTimeDataToCreatePaychecks (" + dr["EmployeePayrollIsUsingTimeDataToCreatePaychecks"].ToString() + ") is invalid for this mapping." +
                                            "If you press cancel this record will not be added to QuickBooks." +
                                             "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                        if (System.Convert.ToString(dlgrslt) == "Cancel")
                                        {
                                            continue;//to the next record
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "Ignore")
                                        {
                                            empPayrollInfo.IsUsingTimeDataToCreatePaychecks = dr["EmployeePayrollIsUsingTimeDataToCreatePaychecks"].ToString();
                                        }
                                        if (System.Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            empPayrollInfo.IsUsingTimeDataToCreatePaychecks = dr["EmployeePayrollIsUsingTimeDataToCreatePaychecks"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        empPayrollInfo.IsUsingTimeDataToCreatePaychecks = dr["EmployeePayrollIsUsingTimeDataToCreatePaychecks"].ToString();
                                    }
                                }
                            }

                        }
                    }

                    if (dt.Columns.Contains("EmployeePayrollUseTimeDataToCreatePaychecks"))
                    {
                        if (dr["EmployeePayrollUseTimeDataToCreatePaychecks"].ToString() != string.Empty)
                        {
                            try
                            {
                                // UseTimeDataToCreatePaychecks is normalised through its enum,
                                // with unreadable text kept as it is.
                                empPayrollInfo.UseTimeDataToCreatePaychecks = Convert.ToString((UseTimeDataToCreatePaychecks)Enum.Parse(typeof(UseTimeDataToCreatePaychecks), dr["EmployeePayrollUseTimeDataToCreatePaychecks"].ToString(), true));
                            }

                            catch
                            {
                                empPayrollInfo.UseTimeDataToCreatePaychecks = dr["EmployeePayrollUseTimeDataToCreatePaychecks"].ToString();

                            }
                        }
                    }

                    // Sick hours are gathered from six EmployeePayrollSickHours columns into one
                    // object, which is added to the payroll info only if any of them was set.
                    SickHours employeePayrollInfoSickHours = new SickHours();

                    if (dt.Columns.Contains("EmployeePayrollSickHoursHoursAvailable"))
                    {
                        if (dr["EmployeePayrollSickHoursHoursAvailable"].ToString() != string.Empty)
                        {
                            string hoursAvailable = string.Empty;
                            try
                            {
                                DateTime BillingHourDate = new DateTime();

                                // A value with a dot, such as "8.30", takes the dot rule below; date
                                // parsing would read it as a date whose time is midnight.
                                if (dr["EmployeePayrollSickHoursHoursAvailable"].ToString().Contains(".") || !DateTime.TryParse(dr["EmployeePayrollSickHoursHoursAvailable"].ToString(), out BillingHourDate))
                                {
                                    // Text already containing PT is taken as a finished duration
                                    // and stored as written, for example "PT8H".
                                    hoursAvailable = dr["EmployeePayrollSickHoursHoursAvailable"].ToString();
                                    if (hoursAvailable.Contains("PT"))
                                    {
                                        employeePayrollInfoSickHours.HoursAvailable = hoursAvailable;
                                    }
                                    else
                                    {
                                        string hoursAvaBySplit = "PT";
                                        // A colon value reaches this branch only when date parsing
                                        // rejected it, such as "40:30", which becomes "PT40H30M";
                                        // three parts such as "40:30:15" give "PT40H30M15S". A
                                        // fourth part is dropped.
                                        if (hoursAvailable.Contains(":"))
                                        {
                                            string[] hoursAvailableSplit = hoursAvailable.Split(':');
                                            if (hoursAvailableSplit.Length == 2)
                                            {
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[0].ToString() + "H";
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[0].ToString() + "H";
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[1].ToString() + "M";
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[2].ToString() + "S";
                                            }
                                            hoursAvailableSplit = null;
                                            employeePayrollInfoSickHours.HoursAvailable = hoursAvaBySplit;
                                        }
                                        else
                                            if (hoursAvailable.Contains("."))
                                        {
                                            string[] hoursAvailableSplit = hoursAvailable.Split('.');
                                            if (hoursAvailableSplit.Length == 2)
                                            {

                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[0].ToString() + "H";
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[0].ToString() + "H";
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[1].ToString() + "M";
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[2].ToString() + "S";
                                            }
                                            hoursAvailableSplit = null;
                                            employeePayrollInfoSickHours.HoursAvailable = hoursAvaBySplit;
                                        }
                                        else
                                        {
                                            // A value with no PT, colon or dot that date parsing
                                            // rejected is stored unchanged.
                                            employeePayrollInfoSickHours.HoursAvailable = hoursAvailable;
                                        }
                                    }
                                }
                                else
                                {
                                    // A value that parses as a date-time keeps only its clock time
                                    // with two-digit fields, so "8:30" gives "PT08H30M00S" and
                                    // "8:30 PM" gives "PT20H30M00S".
                                    hoursAvailable = BillingHourDate.ToString("HH:mm:ss");
                                    string hoursAvaBySplit = "PT";
                                    string[] hoursAvailableSplit = hoursAvailable.Split(':');

                                    hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[0].ToString() + "H";
                                    hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[1].ToString() + "M";
                                    hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[2].ToString() + "S";
                                    employeePayrollInfoSickHours.HoursAvailable = hoursAvaBySplit;
                                }
                            }
                            catch
                            {
                                // Any exception raised by the conversion or the assignment above
                                // lands here; Ignore and Abort store the raw cell rather than the
                                // partial result.
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This EmployeePayrollSickHoursHoursAvailable (" + hoursAvailable + ") is not valid for this mapping." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        employeePayrollInfoSickHours.HoursAvailable = dr["EmployeePayrollSickHoursHoursAvailable"].ToString();
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        employeePayrollInfoSickHours.HoursAvailable = dr["EmployeePayrollSickHoursHoursAvailable"].ToString();
                                    }
                                }
                                else
                                {
                                    employeePayrollInfoSickHours.HoursAvailable = dr["EmployeePayrollSickHoursHoursAvailable"].ToString();
                                }
                            }
                        }
                    }
                    if (dt.Columns.Contains("EmployeePayrollSickHoursAccrualPeriod"))
                    {
                        if (dr["EmployeePayrollSickHoursAccrualPeriod"].ToString() != string.Empty)
                        {
                            try
                            {
                                // The accrual period is normalised through the AccrualPeriod enum,
                                // with unreadable text kept as it is.
                                employeePayrollInfoSickHours.AccrualPeriod = Convert.ToString((AccrualPeriod)Enum.Parse(typeof(AccrualPeriod), dr["EmployeePayrollSickHoursAccrualPeriod"].ToString(), true));
                            }

                            catch
                            {
                                employeePayrollInfoSickHours.AccrualPeriod = dr["EmployeePayrollSickHoursAccrualPeriod"].ToString();
                            }

                        }
                    }
                    if (dt.Columns.Contains("EmployeePayrollSickHoursHoursAccrued"))
                    {
                        if (dr["EmployeePayrollSickHoursHoursAccrued"].ToString() != string.Empty)
                        {
                            string hoursAccrued = string.Empty;
                            try
                            {
                                DateTime BillingHourDate = new DateTime();

                                // Hours accrued are converted with the same rules as hours
                                // available: PT text kept, colon or dot values split into hours,
                                // minutes and seconds, date-time values reduced to their clock
                                // time.
                                if (dr["EmployeePayrollSickHoursHoursAccrued"].ToString().Contains(".") || !DateTime.TryParse(dr["EmployeePayrollSickHoursHoursAccrued"].ToString(), out BillingHourDate))
                                {
                                    hoursAccrued = dr["EmployeePayrollSickHoursHoursAccrued"].ToString();
                                    if (hoursAccrued.Contains("PT"))
                                    {
                                        employeePayrollInfoSickHours.HoursAccrued = hoursAccrued;
                                    }
                                    else
                                    {
                                        string hoursAccBySplit = "PT";
                                        if (hoursAccrued.Contains(":"))
                                        {
                                            string[] hoursAccruedSplit = hoursAccrued.Split(':');
                                            if (hoursAccruedSplit.Length == 2)
                                            {

                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[0].ToString() + "H";
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[0].ToString() + "H";
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[1].ToString() + "M";
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[2].ToString() + "S";
                                            }
                                            hoursAccruedSplit = null;
                                            employeePayrollInfoSickHours.HoursAccrued = hoursAccBySplit;
                                        }
                                        else
                                            if (hoursAccrued.Contains("."))
                                        {
                                            string[] hoursAccruedSplit = hoursAccrued.Split('.');
                                            if (hoursAccruedSplit.Length == 2)
                                            {

                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[0].ToString() + "H";
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[0].ToString() + "H";
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[1].ToString() + "M";
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[2].ToString() + "S";
                                            }
                                            hoursAccruedSplit = null;
                                            employeePayrollInfoSickHours.HoursAccrued = hoursAccBySplit;
                                        }
                                        else
                                        {
                                            employeePayrollInfoSickHours.HoursAccrued = hoursAccrued;
                                        }
                                    }
                                }
                                else
                                {
                                    hoursAccrued = BillingHourDate.ToString("HH:mm:ss");
                                    string hoursAccBySplit = "PT";
                                    string[] hoursAccruedSplit = hoursAccrued.Split(':');

                                    hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[0].ToString() + "H";
                                    hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[1].ToString() + "M";
                                    hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[2].ToString() + "S";
                                    employeePayrollInfoSickHours.HoursAccrued = hoursAccBySplit;
                                }
                            }
                            catch
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This EmployeePayrollSickHoursHoursAccrued (" + hoursAccrued + ") is not valid for this mapping." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        employeePayrollInfoSickHours.HoursAccrued = dr["EmployeePayrollSickHoursHoursAccrued"].ToString();
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        employeePayrollInfoSickHours.HoursAccrued = dr["EmployeePayrollSickHoursHoursAccrued"].ToString();
                                    }
                                }
                                else
                                {
                                    employeePayrollInfoSickHours.HoursAccrued = dr["EmployeePayrollSickHoursHoursAccrued"].ToString();
                                }
                            }
                        }
                    }

                    if (dt.Columns.Contains("EmployeePayrollSickHoursMaximumHours"))
                    {
                        if (dr["EmployeePayrollSickHoursMaximumHours"].ToString() != string.Empty)
                        {
                            string maximumHours = string.Empty;
                            try
                            {
                                DateTime BillingHourDate = new DateTime();

                                // Maximum hours use the same conversion, so "120:00" becomes
                                // "PT120H00M" because date parsing rejects an hour of 120.
                                if (dr["EmployeePayrollSickHoursMaximumHours"].ToString().Contains(".") || !DateTime.TryParse(dr["EmployeePayrollSickHoursMaximumHours"].ToString(), out BillingHourDate))
                                {
                                    maximumHours = dr["EmployeePayrollSickHoursMaximumHours"].ToString();
                                    if (maximumHours.Contains("PT"))
                                    {
                                        employeePayrollInfoSickHours.MaximumHours = maximumHours;
                                    }
                                    else
                                    {
                                        string maxHoursBySplit = "PT";
                                        if (maximumHours.Contains(":"))
                                        {
                                            string[] maximumHoursSplit = maximumHours.Split(':');
                                            if (maximumHoursSplit.Length == 2)
                                            {

                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[0].ToString() + "H";
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[0].ToString() + "H";
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[1].ToString() + "M";
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[2].ToString() + "S";
                                            }
                                            maximumHoursSplit = null;
                                            employeePayrollInfoSickHours.MaximumHours = maxHoursBySplit;
                                        }
                                        else
                                            if (maximumHours.Contains("."))
                                        {
                                            string[] maximumHoursSplit = maximumHours.Split('.');
                                            if (maximumHoursSplit.Length == 2)
                                            {

                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[0].ToString() + "H";
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[0].ToString() + "H";
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[1].ToString() + "M";
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[2].ToString() + "S";
                                            }
                                            maximumHoursSplit = null;
                                            employeePayrollInfoSickHours.MaximumHours = maxHoursBySplit;
                                        }
                                        else
                                        {
                                            employeePayrollInfoSickHours.MaximumHours = maximumHours;
                                        }
                                    }
                                }
                                else
                                {
                                    maximumHours = BillingHourDate.ToString("HH:mm:ss");
                                    string maxHoursBySplit = "PT";
                                    string[] maximumHoursSplit = maximumHours.Split(':');

                                    maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[0].ToString() + "H";
                                    maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[1].ToString() + "M";
                                    maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[2].ToString() + "S";
                                    employeePayrollInfoSickHours.MaximumHours = maxHoursBySplit;
                                }
                            }
                            catch
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This EmployeePayrollSickHoursMaximumHours (" + maximumHours + ") is not valid for this mapping." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        employeePayrollInfoSickHours.MaximumHours = dr["EmployeePayrollSickHoursMaximumHours"].ToString();
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        employeePayrollInfoSickHours.MaximumHours = dr["EmployeePayrollSickHoursMaximumHours"].ToString();
                                    }
                                }
                                else
                                {
                                    employeePayrollInfoSickHours.MaximumHours = dr["EmployeePayrollSickHoursMaximumHours"].ToString();
                                }
                            }
                        }
                    }

                    if (dt.Columns.Contains("EmployeePayrollSickHoursHoursUsed"))
                    {
                        if (dr["EmployeePayrollSickHoursHoursUsed"].ToString() != string.Empty)
                        {
                            string hoursUsed = string.Empty;
                            try
                            {
                                DateTime BillingHourDate = new DateTime();

                                // Hours used are converted with the same rules; "3.15" becomes
                                // "PT3H15M".
                                if (dr["EmployeePayrollSickHoursHoursUsed"].ToString().Contains(".") || !DateTime.TryParse(dr["EmployeePayrollSickHoursHoursUsed"].ToString(), out BillingHourDate))
                                {
                                    hoursUsed = dr["EmployeePayrollSickHoursHoursUsed"].ToString();
                                    if (hoursUsed.Contains("PT"))
                                    {
                                        employeePayrollInfoSickHours.HoursUsed = hoursUsed;
                                    }
                                    else
                                    {
                                        string hoursUsedBySplit = "PT";
                                        if (hoursUsed.Contains(":"))
                                        {
                                            string[] hoursUsedSplit = hoursUsed.Split(':');
                                            if (hoursUsedSplit.Length == 2)
                                            {
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[0].ToString() + "H";
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[0].ToString() + "H";
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[1].ToString() + "M";
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[2].ToString() + "S";
                                            }
                                            hoursUsedSplit = null;
                                            employeePayrollInfoSickHours.HoursUsed = hoursUsedBySplit;
                                        }

                                        else
                                            if (hoursUsed.Contains("."))
                                        {
                                            string[] hoursUsedSplit = hoursUsed.Split('.');
                                            if (hoursUsedSplit.Length == 2)
                                            {
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[0].ToString() + "H";
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[0].ToString() + "H";
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[1].ToString() + "M";
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[2].ToString() + "S";
                                            }
                                            hoursUsedSplit = null;
                                            employeePayrollInfoSickHours.HoursUsed = hoursUsedBySplit;
                                        }
                                        else
                                        {
                                            employeePayrollInfoSickHours.HoursUsed = hoursUsed;
                                        }
                                    }
                                }
                                else
                                {
                                    hoursUsed = BillingHourDate.ToString("HH:mm:ss");
                                    string hoursUsedBySplit = "PT";
                                    string[] hoursUsedSplit = hoursUsed.Split(':');

                                    hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[0].ToString() + "H";
                                    hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[1].ToString() + "M";
                                    hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[2].ToString() + "S";
                                    employeePayrollInfoSickHours.HoursUsed = hoursUsedBySplit;
                                }
                            }
                            catch
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This EmployeePayrollSickHoursHoursUsed (" + hoursUsed + ") is not valid for this mapping." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        employeePayrollInfoSickHours.HoursUsed = dr["EmployeePayrollSickHoursHoursUsed"].ToString();
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        employeePayrollInfoSickHours.HoursUsed = dr["EmployeePayrollSickHoursHoursUsed"].ToString();
                                    }
                                }
                                else
                                {
                                    employeePayrollInfoSickHours.HoursUsed = dr["EmployeePayrollSickHoursHoursUsed"].ToString();
                                }
                            }
                        }
                    }

                    if (dt.Columns.Contains("EmployeePayrollSickHoursIsResettingHoursEachNewYear"))
                    {
                        // The reset flag follows the IsActive rules for integers and the words
                        // true and false, with anything else raising the warning.
                        if (dr["EmployeePayrollSickHoursIsResettingHoursEachNewYear"].ToString() != "<None>" && dr["EmployeePayrollSickHoursIsResettingHoursEachNewYear"].ToString() != string.Empty)
                        {
                            int iResult = 0;
                            if (int.TryParse(dr["EmployeePayrollSickHoursIsResettingHoursEachNewYear"].ToString(), out iResult))
                            {
                                employeePayrollInfoSickHours.IsResettingHoursEachNewYear = Convert.ToInt32(dr["EmployeePayrollSickHoursIsResettingHoursEachNewYear"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strResultType = string.Empty;
                                if (dr["EmployeePayrollSickHoursIsResettingHoursEachNewYear"].ToString().ToLower() == "true")
                                {
                                    employeePayrollInfoSickHours.IsResettingHoursEachNewYear = dr["EmployeePayrollSickHoursIsResettingHoursEachNewYear"].ToString().ToLower();
                                }
                                else if (dr["EmployeePayrollSickHoursIsResettingHoursEachNewYear"].ToString().ToLower() == "false")
                                {
                                    employeePayrollInfoSickHours.IsResettingHoursEachNewYear = dr["EmployeePayrollSickHoursIsResettingHoursEachNewYear"].ToString().ToLower();
                                }
                                else
                                {
                                    strResultType = "invalid";
                                }
                                if (strResultType != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This EmployeePayrollInfo SickHours IsResettingHoursEachNewYear (" + dr["EmployeePayrollSickHoursIsResettingHoursEachNewYear"].ToString() + ") is invalid for this mapping." +
                                            "If you press cancel this record will not be added to QuickBooks." +
                                             "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                        if (System.Convert.ToString(dlgrslt) == "Cancel")
                                        {
                                            continue;//to the next record
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "Ignore")
                                        {
                                            employeePayrollInfoSickHours.IsResettingHoursEachNewYear = dr["EmployeePayrollSickHoursIsResettingHoursEachNewYear"].ToString();
                                        }
                                        if (System.Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            employeePayrollInfoSickHours.IsResettingHoursEachNewYear = dr["EmployeePayrollSickHoursIsResettingHoursEachNewYear"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        employeePayrollInfoSickHours.IsResettingHoursEachNewYear = dr["EmployeePayrollSickHoursIsResettingHoursEachNewYear"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    if (dt.Columns.Contains("EmployeePayrollSickHoursAccrualStartDate"))
                    {
                        if (dr["EmployeePayrollSickHoursAccrualStartDate"].ToString() != string.Empty)
                        {
                            strDateTest = dr["EmployeePayrollSickHoursAccrualStartDate"].ToString();

                            // The accrual start date uses the same culture-then-dd/MM/yyyy parse
                            // and yyyy-MM-dd output as the employee dates.
                            if (!DateTime.TryParse(strDateTest, out dttest))
                            {
                                DateTime thisDate3 = new DateTime();
                                bool result2 = false;
                                try
                                {
                                    thisDate3 = DateTime.ParseExact(strDateTest, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                                    result2 = true;
                                }
                                catch
                                {
                                    result2 = false;
                                }
                                if (!result2)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This EmployeePayrollInfo SickHours AccrualStartDate (" + strDateTest + ") is not valid for this mapping." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        //should we continue with the next record or return!
                                        if (System.Convert.ToString(dlgrslt) == "Cancel")
                                        {
                                            continue;//to the next record
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "Ignore")
                                        {
                                            employeePayrollInfoSickHours.AccrualStartDate = strDateTest;

                                        }
                                        if (System.Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            employeePayrollInfoSickHours.AccrualStartDate = strDateTest;
                                        }
                                    }
                                    else
                                    {
                                        employeePayrollInfoSickHours.AccrualStartDate = strDateTest;
                                    }
                                }
                                else
                                {
                                    dttest = thisDate3;
                                    employeePayrollInfoSickHours.AccrualStartDate = thisDate3.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                dttest = Convert.ToDateTime(strDateTest);
                                employeePayrollInfoSickHours.AccrualStartDate = DateTime.Parse(strDateTest).ToString("yyyy-MM-dd");
                            }
                        }
                    }

                    // The sick hours object joins the payroll info only when at least one of its
                    // seven parts is non-null.
                    if (employeePayrollInfoSickHours.AccrualPeriod != null || employeePayrollInfoSickHours.AccrualStartDate != null || employeePayrollInfoSickHours.HoursAccrued != null || employeePayrollInfoSickHours.HoursAvailable != null || employeePayrollInfoSickHours.HoursUsed != null || employeePayrollInfoSickHours.IsResettingHoursEachNewYear != null || employeePayrollInfoSickHours.MaximumHours != null)
                    {
                        empPayrollInfo.SickHours.Add(employeePayrollInfoSickHours);
                    }
                    #endregion

                    #region Employee Vacation Hours
                    // Vacation hours repeat the sick hours handling, from the
                    // EmployeePayrollVacationHours columns, into a separate object.
                    VacationHours employeePayrollInfoVacationHours = new VacationHours();

                    if (dt.Columns.Contains("EmployeePayrollVacationHoursHoursAvailable"))
                    {
                        if (dr["EmployeePayrollVacationHoursHoursAvailable"].ToString() != string.Empty)
                        {
                            string hoursAvailable = string.Empty;
                            try
                            {
                                DateTime BillingHourDate = new DateTime();

                                // Hours available for vacation follow the same rules: a dot value
                                // skips date parsing, so "16.45" gives "PT16H45M".
                                if (dr["EmployeePayrollVacationHoursHoursAvailable"].ToString().Contains(".") || !DateTime.TryParse(dr["EmployeePayrollVacationHoursHoursAvailable"].ToString(), out BillingHourDate))
                                {
                                    hoursAvailable = dr["EmployeePayrollVacationHoursHoursAvailable"].ToString();
                                    if (hoursAvailable.Contains("PT"))
                                    {
                                        employeePayrollInfoVacationHours.HoursAvailable = hoursAvailable;
                                    }
                                    else
                                    {
                                        string hoursAvaBySplit = "PT";
                                        if (hoursAvailable.Contains(":"))
                                        {
                                            string[] hoursAvailableSplit = hoursAvailable.Split(':');
                                            if (hoursAvailableSplit.Length == 2)
                                            {

                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[0].ToString() + "H";
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[0].ToString() + "H";
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[1].ToString() + "M";
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[2].ToString() + "S";
                                            }
                                            hoursAvailableSplit = null;
                                            employeePayrollInfoVacationHours.HoursAvailable = hoursAvaBySplit;
                                        }
                                        else
                                            if (hoursAvailable.Contains("."))
                                        {
                                            string[] hoursAvailableSplit = hoursAvailable.Split('.');
                                            if (hoursAvailableSplit.Length == 2)
                                            {

                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[0].ToString() + "H";
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[0].ToString() + "H";
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[1].ToString() + "M";
                                                hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[2].ToString() + "S";
                                            }
                                            hoursAvailableSplit = null;
                                            employeePayrollInfoVacationHours.HoursAvailable = hoursAvaBySplit;
                                        }
                                        else
                                        {
                                            employeePayrollInfoVacationHours.HoursAvailable = hoursAvailable;
                                        }
                                    }
                                }
                                else
                                {
                                    hoursAvailable = BillingHourDate.ToString("HH:mm:ss");
                                    string hoursAvaBySplit = "PT";
                                    string[] hoursAvailableSplit = hoursAvailable.Split(':');

                                    hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[0].ToString() + "H";
                                    hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[1].ToString() + "M";
                                    hoursAvaBySplit = hoursAvaBySplit + hoursAvailableSplit[2].ToString() + "S";
                                    employeePayrollInfoVacationHours.HoursAvailable = hoursAvaBySplit;
                                }
                            }
                            catch
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This EmployeePayrollVacationHoursHoursAvailable (" + hoursAvailable + ") is not valid for this mapping." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        employeePayrollInfoVacationHours.HoursAvailable = dr["EmployeePayrollVacationHoursHoursAvailable"].ToString();
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        employeePayrollInfoVacationHours.HoursAvailable = dr["EmployeePayrollVacationHoursHoursAvailable"].ToString();
                                    }
                                }
                                else
                                {
                                    employeePayrollInfoVacationHours.HoursAvailable = dr["EmployeePayrollVacationHoursHoursAvailable"].ToString();
                                }
                            }
                        }
                    }
                    if (dt.Columns.Contains("EmployeePayrollVacationHoursAccrualPeriod"))
                    {
                        if (dr["EmployeePayrollVacationHoursAccrualPeriod"].ToString() != string.Empty)
                        {
                            try
                            {
                                // The vacation accrual period is normalised through the
                                // AccrualPeriod enum, with unreadable text kept as it is.
                                employeePayrollInfoVacationHours.AccrualPeriod = Convert.ToString((AccrualPeriod)Enum.Parse(typeof(AccrualPeriod), dr["EmployeePayrollVacationHoursAccrualPeriod"].ToString(), true));
                            }

                            catch
                            {
                                employeePayrollInfoVacationHours.AccrualPeriod = dr["EmployeePayrollVacationHoursAccrualPeriod"].ToString();
                            }
                        }
                    }
                    if (dt.Columns.Contains("EmployeePayrollVacationHoursHoursAccrued"))
                    {
                        if (dr["EmployeePayrollVacationHoursHoursAccrued"].ToString() != string.Empty)
                        {
                            string hoursAccrued = string.Empty;
                            try
                            {
                                DateTime BillingHourDate = new DateTime();

                                // Vacation hours accrued are converted like the sick hours
                                // accrued, with the same warning on failure.
                                if (dr["EmployeePayrollVacationHoursHoursAccrued"].ToString().Contains(".") || !DateTime.TryParse(dr["EmployeePayrollVacationHoursHoursAccrued"].ToString(), out BillingHourDate))
                                {
                                    hoursAccrued = dr["EmployeePayrollVacationHoursHoursAccrued"].ToString();
                                    if (hoursAccrued.Contains("PT"))
                                    {
                                        employeePayrollInfoVacationHours.HoursAccrued = hoursAccrued;
                                    }
                                    else
                                    {
                                        string hoursAccBySplit = "PT";
                                        if (hoursAccrued.Contains(":"))
                                        {
                                            string[] hoursAccruedSplit = hoursAccrued.Split(':');
                                            if (hoursAccruedSplit.Length == 2)
                                            {

                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[0].ToString() + "H";
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[0].ToString() + "H";
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[1].ToString() + "M";
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[2].ToString() + "S";
                                            }
                                            hoursAccruedSplit = null;
                                            employeePayrollInfoVacationHours.HoursAccrued = hoursAccBySplit;
                                        }
                                        else
                                            if (hoursAccrued.Contains("."))
                                        {
                                            string[] hoursAccruedSplit = hoursAccrued.Split('.');
                                            if (hoursAccruedSplit.Length == 2)
                                            {

                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[0].ToString() + "H";
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[0].ToString() + "H";
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[1].ToString() + "M";
                                                hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[2].ToString() + "S";
                                            }
                                            hoursAccruedSplit = null;
                                            employeePayrollInfoVacationHours.HoursAccrued = hoursAccBySplit;
                                        }
                                        else
                                        {
                                            employeePayrollInfoVacationHours.HoursAccrued = hoursAccrued;
                                        }
                                    }
                                }
                                else
                                {
                                    hoursAccrued = BillingHourDate.ToString("HH:mm:ss");
                                    string hoursAccBySplit = "PT";
                                    string[] hoursAccruedSplit = hoursAccrued.Split(':');

                                    hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[0].ToString() + "H";
                                    hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[1].ToString() + "M";
                                    hoursAccBySplit = hoursAccBySplit + hoursAccruedSplit[2].ToString() + "S";
                                    employeePayrollInfoVacationHours.HoursAccrued = hoursAccBySplit;
                                }
                            }
                            catch
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This EmployeePayrollVacationHoursHoursAccrued (" + hoursAccrued + ") is not valid for this mapping." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        employeePayrollInfoVacationHours.HoursAccrued = dr["EmployeePayrollVacationHoursHoursAccrued"].ToString();
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        employeePayrollInfoVacationHours.HoursAccrued = dr["EmployeePayrollVacationHoursHoursAccrued"].ToString();
                                    }
                                }
                                else
                                {
                                    employeePayrollInfoVacationHours.HoursAccrued = dr["EmployeePayrollVacationHoursHoursAccrued"].ToString();
                                }
                            }
                        }
                    }

                    if (dt.Columns.Contains("EmployeePayrollVacationHoursMaximumHours"))
                    {
                        if (dr["EmployeePayrollVacationHoursMaximumHours"].ToString() != string.Empty)
                        {
                            string maximumHours = string.Empty;
                            try
                            {
                                DateTime BillingHourDate = new DateTime();

                                // Vacation maximum hours use the same conversion; a value such as
                                // "80:00" is rejected as a date and becomes "PT80H00M".
                                if (dr["EmployeePayrollVacationHoursMaximumHours"].ToString().Contains(".") || !DateTime.TryParse(dr["EmployeePayrollVacationHoursMaximumHours"].ToString(), out BillingHourDate))
                                {
                                    maximumHours = dr["EmployeePayrollVacationHoursMaximumHours"].ToString();
                                    if (maximumHours.Contains("PT"))
                                    {
                                        employeePayrollInfoVacationHours.MaximumHours = maximumHours;
                                    }
                                    else
                                    {
                                        string maxHoursBySplit = "PT";
                                        if (maximumHours.Contains(":"))
                                        {
                                            string[] maximumHoursSplit = maximumHours.Split(':');
                                            if (maximumHoursSplit.Length == 2)
                                            {

                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[0].ToString() + "H";
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[0].ToString() + "H";
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[1].ToString() + "M";
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[2].ToString() + "S";
                                            }
                                            maximumHoursSplit = null;
                                            employeePayrollInfoVacationHours.MaximumHours = maxHoursBySplit;
                                        }
                                        else
                                            if (maximumHours.Contains("."))
                                        {
                                            string[] maximumHoursSplit = maximumHours.Split('.');
                                            if (maximumHoursSplit.Length == 2)
                                            {

                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[0].ToString() + "H";
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[0].ToString() + "H";
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[1].ToString() + "M";
                                                maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[2].ToString() + "S";
                                            }
                                            maximumHoursSplit = null;
                                            employeePayrollInfoVacationHours.MaximumHours = maxHoursBySplit;
                                        }
                                        else
                                        {
                                            employeePayrollInfoVacationHours.MaximumHours = maximumHours;
                                        }
                                    }
                                }
                                else
                                {
                                    maximumHours = BillingHourDate.ToString("HH:mm:ss");
                                    string maxHoursBySplit = "PT";
                                    string[] maximumHoursSplit = maximumHours.Split(':');

                                    maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[0].ToString() + "H";
                                    maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[1].ToString() + "M";
                                    maxHoursBySplit = maxHoursBySplit + maximumHoursSplit[2].ToString() + "S";
                                    employeePayrollInfoVacationHours.MaximumHours = maxHoursBySplit;
                                }
                            }
                            catch
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This EmployeePayrollVacationHoursMaximumHours (" + maximumHours + ") is not valid for this mapping." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        employeePayrollInfoVacationHours.MaximumHours = dr["EmployeePayrollVacationHoursMaximumHours"].ToString();
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        employeePayrollInfoVacationHours.MaximumHours = dr["EmployeePayrollVacationHoursMaximumHours"].ToString();
                                    }
                                }
                                else
                                {
                                    employeePayrollInfoVacationHours.MaximumHours = dr["EmployeePayrollVacationHoursMaximumHours"].ToString();
                                }
                            }
                        }
                    }

                    if (dt.Columns.Contains("EmployeePayrollVacationHoursHoursUsed"))
                    {
                        if (dr["EmployeePayrollVacationHoursHoursUsed"].ToString() != string.Empty)
                        {
                            string hoursUsed = string.Empty;
                            try
                            {
                                DateTime BillingHourDate = new DateTime();

                                // Vacation hours used follow the same conversion rules as the
                                // other hour fields.
                                if (dr["EmployeePayrollVacationHoursHoursUsed"].ToString().Contains(".") || !DateTime.TryParse(dr["EmployeePayrollVacationHoursHoursUsed"].ToString(), out BillingHourDate))
                                {
                                    hoursUsed = dr["EmployeePayrollVacationHoursHoursUsed"].ToString();
                                    if (hoursUsed.Contains("PT"))
                                    {
                                        employeePayrollInfoVacationHours.HoursUsed = hoursUsed;
                                    }
                                    else
                                    {
                                        string hoursUsedBySplit = "PT";
                                        if (hoursUsed.Contains(":"))
                                        {
                                            string[] hoursUsedSplit = hoursUsed.Split(':');
                                            if (hoursUsedSplit.Length == 2)
                                            {

                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[0].ToString() + "H";
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[0].ToString() + "H";
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[1].ToString() + "M";
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[2].ToString() + "S";
                                            }
                                            hoursUsedSplit = null;
                                            employeePayrollInfoVacationHours.HoursUsed = hoursUsedBySplit;
                                        }
                                        else
                                            if (hoursUsed.Contains("."))
                                        {
                                            string[] hoursUsedSplit = hoursUsed.Split('.');
                                            if (hoursUsedSplit.Length == 2)
                                            {

                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[0].ToString() + "H";
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[0].ToString() + "H";
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[1].ToString() + "M";
                                                hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[2].ToString() + "S";
                                            }
                                            hoursUsedSplit = null;
                                            employeePayrollInfoVacationHours.HoursUsed = hoursUsedBySplit;
                                        }
                                        else
                                        {
                                            employeePayrollInfoVacationHours.HoursUsed = hoursUsed;
                                        }
                                    }
                                }
                                else
                                {
                                    hoursUsed = BillingHourDate.ToString("HH:mm:ss");
                                    string hoursUsedBySplit = "PT";
                                    string[] hoursUsedSplit = hoursUsed.Split(':');

                                    hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[0].ToString() + "H";
                                    hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[1].ToString() + "M";
                                    hoursUsedBySplit = hoursUsedBySplit + hoursUsedSplit[2].ToString() + "S";
                                    employeePayrollInfoVacationHours.HoursUsed = hoursUsedBySplit;
                                }
                            }
                            catch
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult warning = CommonUtilities.ShowMessage("This EmployeePayrollVacationHoursHoursUsed (" + hoursUsed + ") is not valid for this mapping." +
                                        "If you press cancel this record will not be added to QuickBooks." +
                                         "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                    if (System.Convert.ToString(warning) == "Cancel")
                                    {
                                        continue;//to the next record
                                    }
                                    else if (System.Convert.ToString(warning) == "No")
                                    {
                                        return null;
                                    }
                                    else if (System.Convert.ToString(warning) == "Ignore")
                                    {
                                        employeePayrollInfoVacationHours.HoursUsed = dr["EmployeePayrollVacationHoursHoursUsed"].ToString();
                                    }
                                    if (System.Convert.ToString(warning) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        employeePayrollInfoVacationHours.HoursUsed = dr["EmployeePayrollVacationHoursHoursUsed"].ToString();
                                    }
                                }
                                else
                                {
                                    employeePayrollInfoVacationHours.HoursUsed = dr["EmployeePayrollVacationHoursHoursUsed"].ToString();
                                }
                            }
                        }
                    }

                    if (dt.Columns.Contains("EmployeePayrollVacationHoursIsResettingHoursEachNewYear"))
                    {
                        // The vacation reset flag follows the IsActive rules for integers and for
                        // the words true and false.
                        if (dr["EmployeePayrollVacationHoursIsResettingHoursEachNewYear"].ToString() != "<None>" && dr["EmployeePayrollVacationHoursIsResettingHoursEachNewYear"].ToString() != string.Empty)
                        {
                            int iResult = 0;
                            if (int.TryParse(dr["EmployeePayrollVacationHoursIsResettingHoursEachNewYear"].ToString(), out iResult))
                            {
                                employeePayrollInfoVacationHours.IsResettingHoursEachNewYear = Convert.ToInt32(dr["EmployeePayrollVacationHoursIsResettingHoursEachNewYear"].ToString()) > 0 ? "true" : "false";
                            }
                            else
                            {
                                string strResultType = string.Empty;
                                if (dr["EmployeePayrollVacationHoursIsResettingHoursEachNewYear"].ToString().ToLower() == "true")
                                {
                                    employeePayrollInfoVacationHours.IsResettingHoursEachNewYear = dr["EmployeePayrollVacationHoursIsResettingHoursEachNewYear"].ToString().ToLower();
                                }
                                else if (dr["EmployeePayrollVacationHoursIsResettingHoursEachNewYear"].ToString().ToLower() == "false")
                                {
                                    employeePayrollInfoVacationHours.IsResettingHoursEachNewYear = dr["EmployeePayrollVacationHoursIsResettingHoursEachNewYear"].ToString().ToLower();
                                }
                                else
                                {
                                    strResultType = "invalid";
                                }
                                if (strResultType != string.Empty)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This EmployeePayrollInfo VacationHours IsResettingHoursEachNewYear (" + dr["EmployeePayrollVacationHoursIsResettingHoursEachNewYear"].ToString() + ") is invalid for this mapping." +
                                            "If you press cancel this record will not be added to QuickBooks." +
                                             "If Ignore it will proceed.", MessageBoxIcon.Warning);

                                        if (System.Convert.ToString(dlgrslt) == "Cancel")
                                        {
                                            continue;//to the next record
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "Ignore")
                                        {
                                            employeePayrollInfoVacationHours.IsResettingHoursEachNewYear = dr["EmployeePayrollVacationHoursIsResettingHoursEachNewYear"].ToString();
                                        }
                                        if (System.Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            employeePayrollInfoVacationHours.IsResettingHoursEachNewYear = dr["EmployeePayrollVacationHoursIsResettingHoursEachNewYear"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        employeePayrollInfoVacationHours.IsResettingHoursEachNewYear = dr["EmployeePayrollVacationHoursIsResettingHoursEachNewYear"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    if (dt.Columns.Contains("EmployeePayrollVacationHoursAccrualStartDate"))
                    {
                        if (dr["EmployeePayrollVacationHoursAccrualStartDate"].ToString() != string.Empty)
                        {
                            strDateTest = dr["EmployeePayrollVacationHoursAccrualStartDate"].ToString();

                            // The vacation accrual start date is parsed with the current culture
                            // first, then as dd/MM/yyyy, and written as yyyy-MM-dd.
                            if (!DateTime.TryParse(strDateTest, out dttest))
                            {
                                DateTime thisDate3 = new DateTime();
                                bool result2 = false;
                                try
                                {
                                    thisDate3 = DateTime.ParseExact(strDateTest, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                                    result2 = true;
                                }
                                catch
                                {
                                    result2 = false;
                                }
                                if (!result2)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This EmployeePayrollInfo VacationHours AccrualStartDate (" + strDateTest + ") is not valid for this mapping." +
                                                 "If you press cancel this record will not be added to QuickBooks." +
                                                 "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        //should we continue with the next record or return!
                                        if (System.Convert.ToString(dlgrslt) == "Cancel")
                                        {
                                            continue;//to the next record
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "No")
                                        {
                                            return null;
                                        }
                                        else if (System.Convert.ToString(dlgrslt) == "Ignore")
                                        {
                                            employeePayrollInfoVacationHours.AccrualStartDate = strDateTest;

                                        }
                                        if (System.Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            employeePayrollInfoVacationHours.AccrualStartDate = strDateTest;
                                        }
                                    }
                                    else
                                    {
                                        employeePayrollInfoVacationHours.AccrualStartDate = strDateTest;
                                    }
                                }
                                else
                                {
                                    dttest = thisDate3;
                                    employeePayrollInfoVacationHours.AccrualStartDate = thisDate3.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                dttest = Convert.ToDateTime(strDateTest);
                                employeePayrollInfoVacationHours.AccrualStartDate = DateTime.Parse(strDateTest).ToString("yyyy-MM-dd");
                            }
                        }
                    }

                    // The vacation object joins the payroll info only when one of its seven parts
                    // is non-null.
                    if (employeePayrollInfoVacationHours.AccrualPeriod != null || employeePayrollInfoVacationHours.AccrualStartDate != null || employeePayrollInfoVacationHours.HoursAccrued != null || employeePayrollInfoVacationHours.HoursAvailable != null || employeePayrollInfoVacationHours.HoursUsed != null || employeePayrollInfoVacationHours.IsResettingHoursEachNewYear != null || employeePayrollInfoVacationHours.MaximumHours != null)
                    {
                        empPayrollInfo.VacationHours.Add(employeePayrollInfoVacationHours);
                    }
                    #endregion
                    // The payroll info is attached when any of the listed parts or collections is
                    // non-null; the sick, vacation and earnings collections received items only
                    // when their own checks passed above.
                    if (empPayrollInfo.ClassRef != null || empPayrollInfo.ClearEarnings != null || empPayrollInfo.Earnings != null || empPayrollInfo.IsUsingTimeDataToCreatePaychecks != null || empPayrollInfo.PayPeriod != null || empPayrollInfo.SickHours != null || empPayrollInfo.UseTimeDataToCreatePaychecks != null || empPayrollInfo.VacationHours != null)
                    {
                        quickBookEntry.EmployeePayrollInfo.Add(empPayrollInfo);
                    }

                    // The entry reaches the collection only after every column of the row has been
                    // read without a Cancel or No answer.
                    coll.Add(quickBookEntry);
                }
                else
                {
                    // A pending cancellation returns null at once, discarding the entries built so
                    // far and skipping the second pass.
                    return null;
                }
            }

            // A second pass walks all rows again, sleeping 100 milliseconds and reporting progress
            // from the start, so the progress display runs through a second time before the result
            // is returned.
            foreach (DataRow dr in dt.Rows)
            {
                // Here a pending cancellation only skips the sleep and report for the remaining
                // rows; the collection built above is still returned.
                if (bw.CancellationPending != true)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // rCount1 starts at 1 and rises once per row, so with eight rows the
                        // reports go 12, 25, 37 and so on up to 100.
                        bw.ReportProgress((rCount1 * 100 / dt.Rows.Count));
                    }
                    catch (Exception ex)
                    { }
                    rCount1 = rCount1 + 1;
                }
            }
            // The collection holds one entry per row that was neither empty nor dropped; it is
            // empty when every row was skipped or cancelled by the user.
            return coll;
        }
        #endregion
    }
}
