/*
 * Turns imported DataTable rows into customer entries for QuickBooks, then tries to add any
 * missing parent customers those rows name. ImportCustomerData walks the rows twice. The first
 * pass copies each known column into a CustomerQBEntry, checking lengths and formats and asking
 * the user when a value fails. The second pass sends a customer query for each level of a row's
 * colon-separated parent path, and an add request for each level the query does not find. The
 * isIgnoreAll flag is shared by all rows of a run, and a null result tells the caller the run was
 * stopped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Threading;
using Streams;
using QuickBookEntities;
using System.Xml;
using Interop.QBXMLRP2Lib;
using System.Windows.Forms;
using DataProcessingBlocks;


namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the customer import routine together with a lazily created shared instance. Its only
    /// state is the static instance field and the two public flags, and ImportCustomerData is the
    /// method that reads and writes them while a run is in progress.
    /// </summary>
    public class ImportCustomerClass
    {
        /// <summary>
        /// Backing field for GetInstance. It stays null until the first call, then holds the same
        /// object for the rest of the process, because nothing in this class clears it again.
        /// </summary>
        private static ImportCustomerClass m_ImportCustomerClass;


        /// <summary>
        /// Public and empty, so code can still build separate instances next to the shared one.
        /// Each such instance has its own isIgnoreAll and isQuit values, independent of the object
        /// GetInstance returns, and starts with both flags false.
        /// </summary>
        public ImportCustomerClass()
        {

        }

        /// <summary>
        /// Returns the shared instance, creating it when the static field is still null. Because
        /// the object persists between calls, its public flags keep the values left by the last run
        /// until the next ImportCustomerData call clears them at its start.
        /// </summary>
        public static ImportCustomerClass GetInstance()
        {
            if (m_ImportCustomerClass == null)
            {
                m_ImportCustomerClass = new ImportCustomerClass();
            }
            return m_ImportCustomerClass;
        }

        /// <summary>
        /// isIgnoreAll is set when the user picks Abort in any value dialog. From then on, every
        /// failed length or format check stores the value unchanged without asking, for the rest of
        /// that row and for all later rows of the run. Both flags are public and are set to false
        /// when ImportCustomerData starts, so an Abort chosen in an earlier run does not silence
        /// this one.
        /// </summary>
        public bool isIgnoreAll, isQuit;
        /// <summary>
        /// Builds one CustomerQBEntry per processed row, in table order, and returns them. It
        /// returns null instead when the user picks No in a dialog, when the worker is cancelled
        /// during the first pass, or when defaultSettings is null. QBFileName is used to open
        /// desktop sessions and is passed to the tax lookups. Columns are matched by exact name and
        /// each one is optional: a missing column or an empty cell leaves the matching entity
        /// property unset, so a row only fills what it carries.
        /// </summary>
        public CustomerQBEntryCollection ImportCustomerData(string QBFileName,DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            // Result collection. Every stop path in the first pass sets it to null before leaving
            // the loop, so the caller gets either all accepted rows or nothing, never a partial
            // list of the rows read so far.
            CustomerQBEntryCollection Coll = new CustomerQBEntryCollection();
            // Maps each row that reached the collection to the parent path stored on its entity,
            // which may be the 100-character cut form. Only rows found here are walked in the
            // second pass, so a row dropped by Cancel or skipped as blank never leads to a parent
            // customer being added.
            Dictionary<DataRow, string> acceptedParentNames = new Dictionary<DataRow, string>();
            isIgnoreAll=false;
            isQuit=false;
            
            // Row counter for the second pass. It is kept apart from j so that progress restarts
            // from the first row when the parent checks begin, rather than continuing past 100
            // percent.
            int i = 1;
            // Takes the background worker from the open form registered under the name
            // TransactionImporter. That form must be open, since the lookup result is cast and its
            // field read without a null test. The worker's CancellationPending flag is read once
            // per row in both passes, and its ReportProgress feeds the progress display.
            BackgroundWorker _backgroundWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

                // First-pass row counter. It advances before the blank-row test, so blank rows
                // still move both the percentage and the 'x of n' text forward, and the last row
                // always reports 100.
                int j = 1;
                // First pass: rows are read in table order and entries are appended in that same
                // order, so the collection mirrors the sheet minus any rows that were skipped as
                // blank or dropped by Cancel.
                foreach (DataRow drow in dt.Rows)
                {
                    // Cancellation is checked before each row. When it is set, the else branch at
                    // the bottom nulls the result and leaves the loop, so rows already converted
                    // in this pass are dropped as well.
                    if (!_backgroundWorker.CancellationPending)
                    {
                        // Waits 100 ms per row. The second pass waits again for each row, so a
                        // 300-row table spends about 60 seconds sleeping across both passes, on
                        // top of any dialogs and requests.
                        Thread.Sleep(100);
                        try
                        {
                            // Percent complete by integer division: with 3 rows, row 1 reports 33,
                            // row 2 reports 66 and row 3 reports 100. The empty catch swallows any
                            // exception from ReportProgress, such as the one raised when the
                            // worker is not set up to report progress, so the import continues
                            // without a progress update.
                            _backgroundWorker.ReportProgress((j * 100) / (dt.Rows.Count));
                        }
                        catch (Exception) { }
                        // Publishes text such as '4 of 12 records' on the shared CommonUtilities
                        // instance, using j before it is advanced, so the first row shows '1 of
                        // n'.
                        CommonUtilities.GetInstance().ValidateRowCount = j + " of " + dt.Rows.Count + " records";
                        j = j + 1;
                        try
                        {
                            int intEmptyColumnCounter = 0;
                            bool blnEmptyCoulmn = false;
                            // Counts DBNull cells. The flag is cleared after each null unless that
                            // null brings the count up to the column total. With 3 columns all
                            // null, the count reaches 1 and 2 with the flag cleared each time,
                            // then 3 with the flag kept, so the row is skipped. One non-null cell
                            // anywhere, even one holding an empty string, keeps the count below
                            // the total and the row is processed.
                            for (int col = 0; col < dt.Columns.Count; col++)
                            {
                                blnEmptyCoulmn = drow.IsNull(dt.Columns[col]);
                                if (blnEmptyCoulmn)
                                {
                                    intEmptyColumnCounter++;
                                    if (intEmptyColumnCounter != dt.Columns.Count)
                                        blnEmptyCoulmn = false;
                                }
                            }
                            // Skips only rows whose every cell is null. A table with zero columns
                            // leaves the flag false, so its rows are processed. The empty catch
                            // around this test ignores any failure in it, and the row is then
                            // treated as not blank.
                            if (blnEmptyCoulmn && intEmptyColumnCounter == dt.Columns.Count)
                                continue;
                        }
                        catch { }
                        // Parse target shared by the opening-balance date and the three job dates.
                        // Each date block writes it in turn, including the default value a failed
                        // TryParse leaves behind.
                        DateTime TransactionDate = new DateTime();
                        // Raw text of whichever date column is being read. It is reused by all
                        // four date blocks, and it is the value stored unchanged when a date fails
                        // both parses and the user chooses Ignore or Abort.
                        string strTransactionDate = string.Empty;
                        // Created per row and added to the collection only at the end of the row.
                        // A continue from any dialog therefore discards everything already set on
                        // it, including addresses and card details gathered so far.
                        CustomerQBEntry Entity = new CustomerQBEntry();

                        // Name accepts up to 100 characters. Over-long values follow the dialog
                        // pattern most fields here share. Cancel skips the row, No nulls the
                        // result and stops the run, Ignore stores the first N characters, and
                        // Abort stores the full value and sets isIgnoreAll. A button with any
                        // other name leaves the field unset and the row goes on. Buttons are told
                        // apart by the text of the DialogResult name.
                        if (dt.Columns.Contains("Name"))
                        {
                            // An empty cell, DBNull included because it prints as empty text,
                            // leaves Name unset. The same empty-text test guards every column
                            // below, so blank cells never overwrite a property.
                            if (drow["Name"].ToString() != string.Empty)
                            {
                                // A 120-character name reaches the dialog unless isIgnoreAll is
                                // already set. In that case all 120 characters are stored without
                                // asking.
                                if (drow["Name"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // The dialog shows the full offending value. The buttons
                                        // it offers come from CommonUtilities.ShowMessage, and
                                        // only the button names tested below change what happens
                                        // next.
                                        DialogResult result = CommonUtilities.ShowMessage("This Name (" + drow["Name"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        // Cancel goes straight to the next row through continue.
                                        // Progress and j were already advanced, and nothing from
                                        // this row reaches the collection or the parent map.
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            // Nulling the result before break is what signals a
                                            // stopped run. The test after the loop returns this
                                            // null at once, so the parent pass never runs and
                                            // nothing is sent to the company file.
                                            Coll = null;
                                            break;
                                        }
                                        // Ignore keeps Substring(0, 100); for the 120-character
                                        // example, that drops the last 20 characters. Substring
                                        // cannot run past the end here, because this branch needs
                                        // a length above 100.
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.Name = drow["Name"].ToString().Substring(0, 100);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            // Abort keeps the full value and sets isIgnoreAll.
                                            // Every later length or format failure in the run, in
                                            // this row or any later one, is then stored without
                                            // another dialog.
                                            isIgnoreAll = true;
                                            Entity.Name = drow["Name"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Reached only after an earlier Abort: the over-long name
                                        // is stored in full, and the length check no longer
                                        // changes anything for the rest of the run.
                                        Entity.Name =  drow["Name"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.Name = drow["Name"].ToString();
                                }
                            }
                        }


                        // IsActive takes an integer or the words true and false in any case;
                        // '<None>' or empty text leaves it unset. Integers map by sign: '3' gives
                        // 'true', while '0' and '-2' give 'false'.
                        if (dt.Columns.Contains("IsActive"))
                        {
                            if (drow["IsActive"].ToString() != "<None>" && drow["IsActive"].ToString() != string.Empty)
                            {
                                int intTempVariable;
                                // TryParse screens the text, so the Convert call below only sees a
                                // valid Int32. Values such as '1.0' or '1e3' fail here and fall
                                // through to the word test. They match neither word, so they count
                                // as invalid.
                                if (int.TryParse(drow["IsActive"].ToString(), out intTempVariable))
                                {
                                    // The value is stored as lowercase text rather than as a bool,
                                    // so the entity carries 'true' or 'false' strings whatever
                                    // form the sheet used.
                                    Entity.IsActive = Convert.ToInt32(drow["IsActive"].ToString()) > 0 ? "true" : "false";
                                }
                                else
                                {
                                    // msg only marks the outcome. It stays empty when the text is
                                    // true or false in any case, and becomes non-empty otherwise,
                                    // which is what opens the dialog.
                                    string msg = string.Empty;
                                    if(drow["IsActive"].ToString().ToLower() == "true")
                                    {
                                        // Lowercasing means 'TRUE' and 'True' both become 'true',
                                        // matching what the integer branch produces.
                                        Entity.IsActive = drow["IsActive"].ToString().ToLower();
                                    }
                                    else
                                    if (drow["IsActive"].ToString().ToLower() == "false")
                                    {
                                        Entity.IsActive = drow["IsActive"].ToString().ToLower();
                                    } else
                                    {
                                        msg = "invalid";
                                    }

                                    // For an invalid value such as 'yes', Ignore and Abort both
                                    // store the raw text. This differs from the length checks,
                                    // where Ignore truncates. Only Abort also sets isIgnoreAll.
                                    if (msg != string.Empty)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This IsActive (" + drow["IsActive"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            // As in the length checks, Cancel drops the whole row
                                            // and No stops the run. Any other button leaves
                                            // IsActive unset and the row continues.
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            if (Convert.ToString(result) == "No")
                                            {
                                                Coll = null;
                                                break;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                                Entity.IsActive = drow["IsActive"].ToString();
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                Entity.IsActive = drow["IsActive"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            Entity.IsActive = drow["IsActive"].ToString();
                                        }
                                    }

                                }


                            }
                        }

                        // ParentFullName is a colon-separated path such as 'Top:Sub', limited to
                        // 100 characters in total, separators included. The path left on ParentRef
                        // is recorded for the row at the end, and the second pass creates the
                        // path's levels from that recorded text.
                        if (dt.Columns.Contains("ParentFullName"))
                        {
                            if (drow["ParentFullName"].ToString() != string.Empty)
                            {
                                // 'Top:Sub' counts as 7 characters against the limit. The limit
                                // applies to the whole path, not to each level.
                                if (drow["ParentFullName"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Parent Full Name (" + drow["ParentFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {                                                   
                                            // Ignore builds a ref from the full text and, when
                                            // that ref carries a FullName, replaces it with one
                                            // built from the first 100 characters. A 130-character
                                            // path loses its last 30, which can end the path
                                            // partway through a level name, and that cut path is
                                            // what the second pass creates.
                                            Entity.ParentRef = new ParentRef(drow["ParentFullName"].ToString());
                                            if (Entity.ParentRef.FullName == null)

                                                Entity.ParentRef.FullName = null;
                                            else

                                                Entity.ParentRef = new ParentRef(drow["ParentFullName"].ToString().Substring(0, 100));


                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            // Abort keeps the whole over-long path on ParentRef,
                                            // so the second pass walks every level of it, and
                                            // later dialogs in the run are skipped.
                                            isIgnoreAll = true;                                                    
                                            Entity.ParentRef = new ParentRef(drow["ParentFullName"].ToString());
                                            if (Entity.ParentRef.FullName == null)

                                                Entity.ParentRef.FullName = null;

                                        }
                                    }
                                    else
                                    {
                                        
                                        // With isIgnoreAll already set, the full path is stored
                                        // without a dialog and recorded as it stands.
                                        Entity.ParentRef = new ParentRef(drow["ParentFullName"].ToString());
                                        if (Entity.ParentRef.FullName == null)

                                            Entity.ParentRef.FullName = null;
                                    }


                                }
                                else
                                {
                                    
                                    // Paths within the limit are stored as given, colons included.
                                    // Splitting into levels happens only in the second pass.
                                    Entity.ParentRef = new ParentRef(drow["ParentFullName"].ToString());
                                    if (Entity.ParentRef.FullName == null)

                                        Entity.ParentRef.FullName = null;
                                }
                            }
                        }

                        // CompanyName accepts up to 41 characters. With isIgnoreAll set, longer
                        // values are stored whole.
                        if (dt.Columns.Contains("CompanyName"))
                        {
                            if (drow["CompanyName"].ToString() != string.Empty)
                            {
                                if (drow["CompanyName"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This CompanyName (" + drow["CompanyName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        // Ignore keeps the first 41 characters, so a 60-character
                                        // company name loses 19.
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.CompanyName = drow["CompanyName"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.CompanyName = drow["CompanyName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.CompanyName = drow["CompanyName"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.CompanyName = drow["CompanyName"].ToString();
                                }
                            }
                        }

                        // Salutation accepts up to 15 characters; 16 is the shortest length that
                        // opens the dialog.
                        if (dt.Columns.Contains("Salutation"))
                        {
                            if (drow["Salutation"].ToString() != string.Empty)
                            {
                                if (drow["Salutation"].ToString().Length > 15)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Salutation (" + drow["Salutation"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        // Ignore keeps 15 characters, so a 20-character salutation
                                        // loses its last 5.
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.Salutation = drow["Salutation"].ToString().Substring(0, 15);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.Salutation = drow["Salutation"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.Salutation = drow["Salutation"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.Salutation = drow["Salutation"].ToString();
                                }
                            }
                        }
                        // FirstName accepts up to 25 characters, the same limit LastName uses
                        // below.
                        if (dt.Columns.Contains("FirstName"))
                        {
                            if (drow["FirstName"].ToString() != string.Empty)
                            {
                                if (drow["FirstName"].ToString().Length > 25)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This FirstName (" + drow["FirstName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        // Ignore cuts a 30-character first name down to its first
                                        // 25.
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.FirstName = drow["FirstName"].ToString().Substring(0, 25);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.FirstName = drow["FirstName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.FirstName = drow["FirstName"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.FirstName = drow["FirstName"].ToString();
                                }
                            }
                        }
                        // MiddleName accepts only 5 characters, so a value of just 6 already opens
                        // the dialog.
                        if (dt.Columns.Contains("MiddleName"))
                        {
                            if (drow["MiddleName"].ToString() != string.Empty)
                            {
                                if (drow["MiddleName"].ToString().Length > 5)
                                {

                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This MiddleName (" + drow["MiddleName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        // Ignore turns 'Abcdef' into 'Abcde'.
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.MiddleName = drow["MiddleName"].ToString().Substring(0, 5);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.MiddleName = drow["MiddleName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.MiddleName = drow["MiddleName"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.MiddleName = drow["MiddleName"].ToString();
                                }
                            }
                        }
                        // LastName accepts up to 25 characters. A 26-character value prompts, and
                        // Ignore drops only its last character.
                        if (dt.Columns.Contains("LastName"))
                        {
                            if (drow["LastName"].ToString() != string.Empty)
                            {
                                if (drow["LastName"].ToString().Length > 25)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This LastName (" + drow["LastName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.LastName = drow["LastName"].ToString().Substring(0, 25);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.LastName = drow["LastName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.LastName = drow["LastName"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.LastName = drow["LastName"].ToString();
                                }
                            }
                        }                        
                        // ClassRefFullName accepts up to 1000 characters and builds a ClassRef
                        // from an empty first argument and the name as the second. The Class
                        // column read further down also sets ClassRef, and because it runs later,
                        // its value replaces this one whenever both columns hold text.
                        if (dt.Columns.Contains("ClassRefFullName"))
                        {
                            if (drow["ClassRefFullName"].ToString() != string.Empty)
                            {
                                if (drow["ClassRefFullName"].ToString().Length > 1000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Class name (" + drow["ClassRefFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            // Ignore builds the ref from the full name. Unless
                                            // both FullName and ListID came back null, it then
                                            // rebuilds the ref from the first 1000 characters.
                                            Entity.ClassRef = new ClassRef(string.Empty, drow["ClassRefFullName"].ToString());
                                            if (Entity.ClassRef.FullName == null && Entity.ClassRef.ListID == null)

                                                Entity.ClassRef.FullName = null;
                                            else
                                                Entity.ClassRef = new ClassRef(string.Empty, drow["ClassRefFullName"].ToString().Substring(0, 1000));
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.ClassRef = new ClassRef(string.Empty, drow["ClassRefFullName"].ToString());
                                            if (Entity.ClassRef.FullName == null && Entity.ClassRef.ListID == null)
                                                Entity.ClassRef.FullName = null;

                                        }
                                    }
                                    else
                                    {
                                        Entity.ClassRef = new ClassRef(string.Empty, drow["ClassRefFullName"].ToString());
                                        if (Entity.ClassRef.FullName == null && Entity.ClassRef.ListID == null)
                                            Entity.ClassRef.FullName = null;
                                    }
                                }
                                else
                                {
                                    Entity.ClassRef = new ClassRef(string.Empty, drow["ClassRefFullName"].ToString());
                                    if (Entity.ClassRef.FullName == null && Entity.ClassRef.ListID == null)
                                        Entity.ClassRef.FullName = null;

                                }
                            }
                        }

                        // One billing address per row, filled from the BillAddr1 to BillNote
                        // columns. It is attached to the entity only when at least one of its ten
                        // fields was set.
                        BillAddress BillingAddress = new BillAddress();
                        // BillAddr1 to BillAddr5 each accept up to 41 characters. A value of
                        // exactly 41 passes without a dialog, because the test is strictly greater
                        // than.
                        if (dt.Columns.Contains("BillAddr1"))
                        {
                            if (drow["BillAddr1"].ToString() != string.Empty)
                            {
                                if (drow["BillAddr1"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Bill Add1 (" + drow["BillAddr1"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        // Ignore keeps the first 41 characters of a 50-character
                                        // line, dropping 9.
                                        if (Convert.ToString(result) == "Ignore")
                                            BillingAddress.Addr1 = drow["BillAddr1"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BillingAddress.Addr1 = drow["BillAddr1"].ToString();

                                        }
                                    }
                                    else
                                    {
                                        BillingAddress.Addr1 = drow["BillAddr1"].ToString();
                                    }
                                }
                                else
                                {
                                    BillingAddress.Addr1 = drow["BillAddr1"].ToString();
                                }
                            }
                        }
                        // BillAddr2 follows the same 41-character rule. Choosing Cancel here drops
                        // the whole row, even though BillAddr1 was already stored on the address
                        // object.
                        if (dt.Columns.Contains("BillAddr2"))
                        {
                            if (drow["BillAddr2"].ToString() != string.Empty)
                            {
                                if (drow["BillAddr2"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Bill Add2 (" + drow["BillAddr2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            BillingAddress.Addr2 = drow["BillAddr2"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BillingAddress.Addr2 = drow["BillAddr2"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        BillingAddress.Addr2 = drow["BillAddr2"].ToString();

                                    }
                                }
                                else
                                {
                                    BillingAddress.Addr2 = drow["BillAddr2"].ToString();

                                }
                            }
                        }
                        // BillAddr3 also uses the 41-character limit. After an Abort on any
                        // earlier field, this line is stored in full without a dialog.
                        if (dt.Columns.Contains("BillAddr3"))
                        {
                            if (drow["BillAddr3"].ToString() != string.Empty)
                            {
                                if (drow["BillAddr3"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Bill Add3 (" + drow["BillAddr3"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            BillingAddress.Addr3 = drow["BillAddr3"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BillingAddress.Addr3 = drow["BillAddr3"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        BillingAddress.Addr3 = drow["BillAddr3"].ToString();

                                    }
                                }
                                else
                                {
                                    BillingAddress.Addr3 = drow["BillAddr3"].ToString();

                                }
                            }
                        }
                        // BillAddr4 uses the 41-character limit; a 45-character line cut by Ignore
                        // loses its last 4.
                        if (dt.Columns.Contains("BillAddr4"))
                        {
                            if (drow["BillAddr4"].ToString() != string.Empty)
                            {
                                if (drow["BillAddr4"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Bill Add4 (" + drow["BillAddr4"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            BillingAddress.Addr4 = drow["BillAddr4"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BillingAddress.Addr4 = drow["BillAddr4"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        BillingAddress.Addr4 = drow["BillAddr4"].ToString();
                                    }
                                }
                                else
                                {
                                    BillingAddress.Addr4 = drow["BillAddr4"].ToString();
                                }
                            }
                        }
                        // BillAddr5 is the last street line read for billing, again limited to 41
                        // characters.
                        if (dt.Columns.Contains("BillAddr5"))
                        {
                            if (drow["BillAddr5"].ToString() != string.Empty)
                            {
                                if (drow["BillAddr5"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Bill Add5 (" + drow["BillAddr5"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            BillingAddress.Addr5 = drow["BillAddr5"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BillingAddress.Addr5 = drow["BillAddr5"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        BillingAddress.Addr5 = drow["BillAddr5"].ToString();
                                    }
                                }
                                else
                                {
                                    BillingAddress.Addr5 = drow["BillAddr5"].ToString();
                                }
                            }
                        }
                        // BillCity accepts up to 31 characters; Ignore cuts a 35-character city to
                        // 31.
                        if (dt.Columns.Contains("BillCity"))
                        {
                            if (drow["BillCity"].ToString() != string.Empty)
                            {
                                if (drow["BillCity"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Bill City (" + drow["BillCity"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            BillingAddress.City = drow["BillCity"].ToString().Substring(0, 31);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BillingAddress.City = drow["BillCity"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        BillingAddress.City = drow["BillCity"].ToString();
                                    }
                                }
                                else
                                {
                                    BillingAddress.City = drow["BillCity"].ToString();
                                }
                            }
                        }
                        // BillState accepts up to 21 characters.
                        if (dt.Columns.Contains("BillState"))
                        {
                            if (drow["BillState"].ToString() != string.Empty)
                            {
                                if (drow["BillState"].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Bill State (" + drow["BillState"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            BillingAddress.State = drow["BillState"].ToString().Substring(0, 21);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BillingAddress.State = drow["BillState"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        BillingAddress.State = drow["BillState"].ToString();
                                    }
                                }
                                else
                                {
                                    BillingAddress.State = drow["BillState"].ToString();
                                }
                            }
                        }
                        // BillPostalCode accepts up to 13 characters and is kept as text, so
                        // leading zeros survive. A 15-character value cut by Ignore loses its last
                        // 2.
                        if (dt.Columns.Contains("BillPostalCode"))
                        {
                            if (drow["BillPostalCode"].ToString() != string.Empty)
                            {
                                if (drow["BillPostalCode"].ToString().Length > 13)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Bill Postal Code (" + drow["BillPostalCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            BillingAddress.PostalCode = drow["BillPostalCode"].ToString().Substring(0, 13);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BillingAddress.PostalCode = drow["BillPostalCode"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        BillingAddress.PostalCode = drow["BillPostalCode"].ToString();
                                    }
                                }
                                else
                                {
                                    BillingAddress.PostalCode = drow["BillPostalCode"].ToString();
                                }
                            }

                        }
                        // BillCountry accepts up to 31 characters.
                        if (dt.Columns.Contains("BillCountry"))
                        {
                            if (drow["BillCountry"].ToString() != string.Empty)
                            {
                                if (drow["BillCountry"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Bill Country (" + drow["BillCountry"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            BillingAddress.Country = drow["BillCountry"].ToString().Substring(0, 31);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BillingAddress.Country = drow["BillCountry"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        BillingAddress.Country = drow["BillCountry"].ToString();
                                    }
                                }
                                else
                                {
                                    BillingAddress.Country = drow["BillCountry"].ToString();
                                }
                            }
                        }
                        // BillNote accepts up to 41 characters.
                        if (dt.Columns.Contains("BillNote"))
                        {
                            if (drow["BillNote"].ToString() != string.Empty)
                            {
                                if (drow["BillNote"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Bill Note (" + drow["BillNote"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            BillingAddress.Note = drow["BillNote"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            BillingAddress.Note = drow["BillNote"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        BillingAddress.Note = drow["BillNote"].ToString();
                                    }
                                }
                                else
                                {
                                    BillingAddress.Note = drow["BillNote"].ToString();
                                }
                            }
                        }
                        // The address is attached only when at least one field is non-null. Empty
                        // cells never assign, so a row with no billing text adds no billing
                        // address. Fields holding truncated or full text both count.
                        if (BillingAddress.Addr1 != null || BillingAddress.Addr2 != null || BillingAddress.Addr3 != null || BillingAddress.Addr4 != null || BillingAddress.Addr5 != null || BillingAddress.City != null || BillingAddress.Country != null || BillingAddress.PostalCode != null || BillingAddress.State != null || BillingAddress.Note!= null)
                            Entity.BillAddress.Add(BillingAddress);
                        // The shipping address is built the same way as the billing one, from
                        // ShipAddr1 to ShipNote, with the same limits for each field.
                        ShipAddress ShippingAddress = new ShipAddress();
                        // ShipAddr1 to ShipAddr5 each accept up to 41 characters.
                        if (dt.Columns.Contains("ShipAddr1"))
                        {
                            if (drow["ShipAddr1"].ToString() != string.Empty)
                            {
                                if (drow["ShipAddr1"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ship Add1 (" + drow["ShipAddr1"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        // Ignore keeps the first 41 characters of the line; a
                                        // 43-character line loses 2.
                                        if (Convert.ToString(result) == "Ignore")
                                            ShippingAddress.Addr1 = drow["ShipAddr1"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShippingAddress.Addr1 = drow["ShipAddr1"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShippingAddress.Addr1 = drow["ShipAddr1"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.Addr1 = drow["ShipAddr1"].ToString();
                                }
                            }
                        }
                        if (dt.Columns.Contains("ShipAddr2"))
                        {
                            if (drow["ShipAddr2"].ToString() != string.Empty)
                            {
                                if (drow["ShipAddr2"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {

                                        DialogResult result = CommonUtilities.ShowMessage("This Ship Add2 (" + drow["ShipAddr2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShippingAddress.Addr2 = drow["ShipAddr2"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShippingAddress.Addr2 = drow["ShipAddr2"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShippingAddress.Addr2 = drow["ShipAddr2"].ToString();
                                    }

                                }
                                else
                                {
                                    ShippingAddress.Addr2 = drow["ShipAddr2"].ToString();

                                }
                            }
                        }
                        // ShipAddr3 uses the same 41-character limit. A Cancel here also discards
                        // the billing address already built for this row.
                        if (dt.Columns.Contains("ShipAddr3"))
                        {
                            if (drow["ShipAddr3"].ToString() != string.Empty)
                            {
                                if (drow["ShipAddr3"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ship Add3 (" + drow["ShipAddr3"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShippingAddress.Addr3 = drow["ShipAddr3"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShippingAddress.Addr3 = drow["ShipAddr3"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShippingAddress.Addr3 = drow["ShipAddr3"].ToString();

                                    }
                                }
                                else
                                {
                                    ShippingAddress.Addr3 = drow["ShipAddr3"].ToString();
                                }
                            }
                        }
                        if (dt.Columns.Contains("ShipAddr4"))
                        {
                            if (drow["ShipAddr4"].ToString() != string.Empty)
                            {
                                if (drow["ShipAddr4"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ship Add4 (" + drow["ShipAddr4"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShippingAddress.Addr4 = drow["ShipAddr4"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShippingAddress.Addr4 = drow["ShipAddr4"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShippingAddress.Addr4 = drow["ShipAddr4"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.Addr4 = drow["ShipAddr4"].ToString();
                                }

                            }
                        }
                        if (dt.Columns.Contains("ShipAddr5"))
                        {
                            if (drow["ShipAddr5"].ToString() != string.Empty)
                            {
                                if (drow["ShipAddr5"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ship Add5 (" + drow["ShipAddr5"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShippingAddress.Addr5 = drow["ShipAddr5"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShippingAddress.Addr5 = drow["ShipAddr5"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShippingAddress.Addr5 = drow["ShipAddr5"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.Addr5 = drow["ShipAddr5"].ToString();
                                }
                            }
                        }
                        // ShipCity accepts up to 31 characters, matching BillCity.
                        if (dt.Columns.Contains("ShipCity"))
                        {
                            if (drow["ShipCity"].ToString() != string.Empty)
                            {
                                if (drow["ShipCity"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ship City (" + drow["ShipCity"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShippingAddress.City = drow["ShipCity"].ToString().Substring(0, 31);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShippingAddress.City = drow["ShipCity"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShippingAddress.City = drow["ShipCity"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.City = drow["ShipCity"].ToString();
                                }
                            }
                        }
                        // ShipState accepts up to 21 characters.
                        if (dt.Columns.Contains("ShipState"))
                        {
                            if (drow["ShipState"].ToString() != string.Empty)
                            {
                                if (drow["ShipState"].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ship State (" + drow["ShipState"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShippingAddress.State = drow["ShipState"].ToString().Substring(0, 21);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShippingAddress.State = drow["ShipState"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShippingAddress.State = drow["ShipState"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.State = drow["ShipState"].ToString();
                                }
                            }
                        }

                        // ShipPostalCode accepts up to 13 characters and is kept as text.
                        if (dt.Columns.Contains("ShipPostalCode"))
                        {
                            if (drow["ShipPostalCode"].ToString() != string.Empty)
                            {
                                if (drow["ShipPostalCode"].ToString().Length > 13)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ship Postal Code (" + drow["ShipPostalCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShippingAddress.PostalCode = drow["ShipPostalCode"].ToString().Substring(0, 13);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShippingAddress.PostalCode = drow["ShipPostalCode"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShippingAddress.PostalCode = drow["ShipPostalCode"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.PostalCode = drow["ShipPostalCode"].ToString();
                                }
                            }
                        }


                        // ShipCountry accepts up to 31 characters.
                        if (dt.Columns.Contains("ShipCountry"))
                        {
                            if (drow["ShipCountry"].ToString() != string.Empty)
                            {
                                if (drow["ShipCountry"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ship Country (" + drow["ShipCountry"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShippingAddress.Country = drow["ShipCountry"].ToString().Substring(0, 31);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShippingAddress.Country = drow["ShipCountry"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShippingAddress.Country = drow["ShipCountry"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.Country = drow["ShipCountry"].ToString();
                                }
                            }
                        }
                        // ShipNote accepts up to 41 characters.
                        if (dt.Columns.Contains("ShipNote"))
                        {
                            if (drow["ShipNote"].ToString() != string.Empty)
                            {
                                if (drow["ShipNote"].ToString().Length > 41)
                                {

                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ship Note (" + drow["ShipNote"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShippingAddress.Note = drow["ShipNote"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShippingAddress.Note = drow["ShipNote"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShippingAddress.Note = drow["ShipNote"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.Note = drow["ShipNote"].ToString();
                                }
                            }
                        }

                        // Uses the same attach rule as the billing address: any one of the ten
                        // fields being set is enough.
                        if (ShippingAddress.Addr1 != null || ShippingAddress.Addr2 != null || ShippingAddress.Addr3 != null || ShippingAddress.Addr4 != null || ShippingAddress.Addr5 != null || ShippingAddress.City != null || ShippingAddress.Country != null || ShippingAddress.PostalCode != null || ShippingAddress.State != null || ShippingAddress.Note != null)
                            Entity.ShipAddress.Add(ShippingAddress);

                        // Phone accepts up to 21 characters. The text is stored as typed, with no
                        // check of its format.
                        if (dt.Columns.Contains("Phone"))
                        {
                            if (drow["Phone"].ToString() != string.Empty)
                            {
                                if (drow["Phone"].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Phone (" + drow["Phone"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.Phone = drow["Phone"].ToString().Substring(0, 21);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.Phone = drow["Phone"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.Phone = drow["Phone"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.Phone = drow["Phone"].ToString();
                                }
                            }
                        }
                        // AltPhone shares Phone's 21-character limit.
                        if (dt.Columns.Contains("AltPhone"))
                        {
                            if (drow["AltPhone"].ToString() != string.Empty)
                            {
                                if (drow["AltPhone"].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This AltPhone (" + drow["AltPhone"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.AltPhone = drow["AltPhone"].ToString().Substring(0, 21);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.AltPhone = drow["AltPhone"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.AltPhone = drow["AltPhone"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.AltPhone = drow["AltPhone"].ToString();
                                }
                            }
                        }
                        // Fax shares the 21-character limit; Ignore cuts a 25-character number to
                        // 21.
                        if (dt.Columns.Contains("Fax"))
                        {
                            if (drow["Fax"].ToString() != string.Empty)
                            {
                                if (drow["Fax"].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Fax (" + drow["Fax"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.Fax = drow["Fax"].ToString().Substring(0, 21);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.Fax = drow["Fax"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.Fax = drow["Fax"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.Fax = drow["Fax"].ToString();
                                }
                            }
                        }
                        // Email accepts up to 1023 characters. Only the length is checked, not the
                        // form of the address.
                        if (dt.Columns.Contains("Email"))
                        {
                            if (drow["Email"].ToString() != string.Empty)
                            {
                                if (drow["Email"].ToString().Length > 1023)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Email (" + drow["Email"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.Email = drow["Email"].ToString().Substring(0, 1023);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.Email = drow["Email"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.Email = drow["Email"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.Email = drow["Email"].ToString();
                                }
                            }
                        }
                        // Contact accepts up to 41 characters.
                        if (dt.Columns.Contains("Contact"))
                        {
                            if (drow["Contact"].ToString() != string.Empty)
                            {
                                if (drow["Contact"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Contact (" + drow["Contact"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.Contact = drow["Contact"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.Contact = drow["Contact"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.Contact = drow["Contact"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.Contact = drow["Contact"].ToString();
                                }
                            }
                        }
                        // AltContact accepts up to 41 characters.
                        if (dt.Columns.Contains("AltContact"))
                        {
                            if (drow["AltContact"].ToString() != string.Empty)
                            {
                                if (drow["AltContact"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This AltContact (" + drow["AltContact"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.AltContact = drow["AltContact"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.AltContact = drow["AltContact"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.AltContact = drow["AltContact"].ToString();
                                    }
                                }
                                else
                                {

                                    Entity.AltContact = drow["AltContact"].ToString();
                                }
                            }
                        }
                        // CustomerTypeFullName accepts up to 159 characters and is wrapped in a
                        // CustomerTypeRef built from the name alone.
                        if (dt.Columns.Contains("CustomerTypeFullName"))
                        {
                            if (drow["CustomerTypeFullName"].ToString() != string.Empty)
                            {
                                if (drow["CustomerTypeFullName"].ToString().Length > 159)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This CustomerType FullName (" + drow["CustomerTypeFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            // Ignore rebuilds the ref from the first 159
                                            // characters when the first ref carries a FullName.
                                            Entity.CustomerTypeRef = new CustomerTypeRef(drow["CustomerTypeFullName"].ToString());
                                            if (Entity.CustomerTypeRef.FullName == null)

                                                Entity.CustomerTypeRef.FullName = null;
                                            else
                                                Entity.CustomerTypeRef = new CustomerTypeRef(drow["CustomerTypeFullName"].ToString().Substring(0, 159));
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.CustomerTypeRef = new CustomerTypeRef(drow["CustomerTypeFullName"].ToString());
                                            if (Entity.CustomerTypeRef.FullName == null)
                                                Entity.CustomerTypeRef.FullName = null;

                                        }
                                    }
                                    else
                                    {
                                        Entity.CustomerTypeRef = new CustomerTypeRef(drow["CustomerTypeFullName"].ToString());
                                        if (Entity.CustomerTypeRef.FullName == null)
                                            Entity.CustomerTypeRef.FullName = null;
                                    }
                                }
                                else
                                {
                                    Entity.CustomerTypeRef = new CustomerTypeRef(drow["CustomerTypeFullName"].ToString());
                                    if (Entity.CustomerTypeRef.FullName == null)
                                        Entity.CustomerTypeRef.FullName = null;

                                }
                            }
                        }
                        // TermFullName accepts up to 31 characters and is wrapped in a TermsRef.
                        // The column name and the property name differ.
                        if (dt.Columns.Contains("TermFullName"))
                        {
                            if (drow["TermFullName"].ToString() != string.Empty)
                            {
                                if (drow["TermFullName"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This TermRef FullName  (" + drow["TermFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {

                                            Entity.TermsRef = new TermsRef(drow["TermFullName"].ToString());
                                            if (Entity.TermsRef.FullName == null)

                                                Entity.TermsRef.FullName = null;
                                            else
                                                Entity.TermsRef = new TermsRef(drow["TermFullName"].ToString().Substring(0, 31));
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.TermsRef = new TermsRef(drow["TermFullName"].ToString());
                                            if (Entity.TermsRef.FullName == null)
                                                Entity.TermsRef.FullName = null;

                                        }
                                    }
                                    else
                                    {
                                        Entity.TermsRef = new TermsRef(drow["TermFullName"].ToString());
                                        if (Entity.TermsRef.FullName == null)
                                            Entity.TermsRef.FullName = null;
                                    }

                                }
                                else
                                {
                                    Entity.TermsRef = new TermsRef(drow["TermFullName"].ToString());
                                    if (Entity.TermsRef.FullName == null)
                                        Entity.TermsRef.FullName = null;
                                }
                            }
                        }
                        // SalesRepFullName accepts only 5 characters before the dialog opens;
                        // Ignore cuts 'ABCDEFG' to 'ABCDE'.
                        if (dt.Columns.Contains("SalesRepFullName"))
                        {
                            if (drow["SalesRepFullName"].ToString() != string.Empty)
                            {
                                if (drow["SalesRepFullName"].ToString().Length > 5)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This SalesRep FullName  (" + drow["SalesRepFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {

                                            Entity.SalesRepRef = new SalesRepRef(drow["SalesRepFullName"].ToString());
                                            if (Entity.SalesRepRef.FullName == null)
                                                Entity.SalesRepRef.FullName = null;
                                            else
                                                Entity.SalesRepRef = new SalesRepRef(drow["SalesRepFullName"].ToString().Substring(0, 5));
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.SalesRepRef = new SalesRepRef(drow["SalesRepFullName"].ToString());
                                            if (Entity.SalesRepRef.FullName == null)
                                                Entity.SalesRepRef.FullName = null;
                                        }
                                    }
                                    else
                                    {
                                        Entity.SalesRepRef = new SalesRepRef(drow["SalesRepFullName"].ToString());
                                        if (Entity.SalesRepRef.FullName == null)
                                            Entity.SalesRepRef.FullName = null;
                                    }
                                }
                                else
                                {
                                    Entity.SalesRepRef = new SalesRepRef(drow["SalesRepFullName"].ToString());
                                    if (Entity.SalesRepRef.FullName == null)
                                        Entity.SalesRepRef.FullName = null;
                                }
                            }
                        }
                        // Receives the decimal parse below, which serves only as a validity test.
                        // The stored text comes from a separate double conversion.
                        decimal tempResult;
                        // OpenBalance must parse as a decimal under the current culture. Otherwise
                        // the dialog opens, and both Ignore and Abort store the raw text.
                        if (dt.Columns.Contains("OpenBalance"))
                        {

                            if (drow["OpenBalance"].ToString() != string.Empty)
                            {
                                // Valid amounts are reformatted with '00000000.00': 42 becomes
                                // '00000042.00', 1234.567 becomes '00001234.57' and -12.3 becomes
                                // '-00000012.30'. Values with more than eight integer digits keep
                                // all of them, so 123456789 prints as '123456789.00'.
                                if (!decimal.TryParse(drow["OpenBalance"].ToString(), out tempResult))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This OpenBalance ( " + drow["OpenBalance"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        // Ignore cannot truncate a number, so it stores the
                                        // unparsed text as it stands, the same as Abort.
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.OpenBalance = drow["OpenBalance"].ToString();
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.OpenBalance = drow["OpenBalance"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.OpenBalance = drow["OpenBalance"].ToString();
                                    }
                                }
                                else
                                    Entity.OpenBalance = string.Format("{0:00000000.00}", Convert.ToDouble(drow["OpenBalance"].ToString()));
                            }
                        }

                        // OpenBalanceDate is first read with the current culture, then as
                        // dd/MM/yyyy. A date that parses either way is stored as yyyy-MM-dd text.
                        if (dt.Columns.Contains("OpenBalanceDate"))
                        {
                            if (dt.Columns.Contains("OpenBalanceDate") && drow["OpenBalanceDate"].ToString() != string.Empty)
                            {
                                strTransactionDate = drow["OpenBalanceDate"].ToString();

                                // The current-culture parse comes first. Text it rejects, such as
                                // a day-first value with a day above 12 under a month-first
                                // culture, goes to the fixed-format attempt.
                                if (!DateTime.TryParse(strTransactionDate, out TransactionDate))
                                {
                                    DateTime parsedDateTime = new DateTime();
                                    bool isparsed = false;
                                    try
                                    {
                                        // ParseExact with the invariant culture accepts only a
                                        // two-digit day, a two-digit month and a four-digit year
                                        // joined by slashes, so a single-digit day fails here.
                                        parsedDateTime = DateTime.ParseExact(strTransactionDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        isparsed = true;
                                    }
                                    catch { isparsed = false; }

                                    // Both parses failed, so the usual dialog follows, except that
                                    // Ignore and Abort keep the raw text instead of cutting it.
                                    if (isparsed != true)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dlgrslt = CommonUtilities.ShowMessage("This OpenBalanceDate (" + strTransactionDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);

                                            if (Convert.ToString(dlgrslt) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(dlgrslt) == "No")
                                            {
                                                Coll = null;
                                                break;
                                            }
                                            if (Convert.ToString(dlgrslt) == "Ignore")
                                                Entity.OpenBalanceDate = strTransactionDate;
                                            if (Convert.ToString(dlgrslt) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                Entity.OpenBalanceDate = strTransactionDate;
                                            }
                                        }
                                        else
                                        {
                                            Entity.OpenBalanceDate = strTransactionDate;
                                        }
                                    }
                                    else
                                    {
                                        // A fixed-format match is stored as yyyy-MM-dd, so
                                        // day-first input leaves this method in year-month-day
                                        // order.
                                        TransactionDate = parsedDateTime;
                                        Entity.OpenBalanceDate = parsedDateTime.ToString("yyyy-MM-dd");
                                    }
                                }
                                else
                                {
                                    // TryParse already succeeded, and Convert and Parse read the
                                    // same text with the same culture, so neither call fails here.
                                    // The stored text is yyyy-MM-dd.
                                    TransactionDate = Convert.ToDateTime(strTransactionDate);
                                    Entity.OpenBalanceDate = DateTime.Parse(strTransactionDate).ToString("yyyy-MM-dd");
                                }
                            }
                        }
                        // SalesTaxCodeFullName is read only when the static desktop flag on
                        // TransactionImporter is set; in the other mode the column is ignored even
                        // when present. The limit is 3 characters, so 'ABCD' prompts and Ignore
                        // keeps 'ABC'.
                        if (TransactionImporter.TransactionImporter.rdbdesktopbutton && dt.Columns.Contains("SalesTaxCodeFullName"))
                        {
                            if (drow["SalesTaxCodeFullName"].ToString() != string.Empty)
                            {
                                if (drow["SalesTaxCodeFullName"].ToString().Length > 3)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This SalesTaxCode FullName  (" + drow["SalesTaxCodeFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {

                                            Entity.SalesTaxCodeRef = new SalesTaxCodeRef(drow["SalesTaxCodeFullName"].ToString());
                                            if (Entity.SalesTaxCodeRef.FullName == null)
                                                Entity.SalesTaxCodeRef.FullName = null;
                                            else
                                                Entity.SalesTaxCodeRef = new SalesTaxCodeRef(drow["SalesTaxCodeFullName"].ToString().Substring(0, 3));
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.SalesTaxCodeRef = new SalesTaxCodeRef(drow["SalesTaxCodeFullName"].ToString());
                                            if (Entity.SalesTaxCodeRef.FullName == null)
                                                Entity.SalesTaxCodeRef.FullName = null;

                                        }
                                    }
                                    else
                                    {
                                        Entity.SalesTaxCodeRef = new SalesTaxCodeRef(drow["SalesTaxCodeFullName"].ToString());
                                        if (Entity.SalesTaxCodeRef.FullName == null)
                                            Entity.SalesTaxCodeRef.FullName = null;
                                    }
                                }
                                else
                                {
                                    Entity.SalesTaxCodeRef = new SalesTaxCodeRef(drow["SalesTaxCodeFullName"].ToString());
                                    if (Entity.SalesTaxCodeRef.FullName == null)
                                        Entity.SalesTaxCodeRef.FullName = null;
                                }
                            }
                        }

                        // defaultSettings does not change inside the loop, so a null value stops
                        // the run at the first row that gets this far. By then that row's earlier
                        // fields have been read and any of their dialogs shown. The run ends with
                        // a logged and displayed message and a null result.
                        if (defaultSettings == null)
                        {
                            // The same message code is written to the error log and then shown in
                            // a modal warning box, which blocks until dismissed.
                            CommonUtilities.WriteErrorLog(MessageCodes.GetValue("Weltevia Axis MSG098"));
                            MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG098"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            Coll = null;
                            break;
                        }

                        string strTaxCodeFullName = string.Empty;
                        // In desktop mode with GrossToNet equal to '1', a non-empty
                        // SalesTaxCodeFullName triggers two lookups against QBFileName. The first
                        // maps the code to an item sales tax name, and the second takes that name
                        // and returns a rate as text.
                        if (TransactionImporter.TransactionImporter.rdbdesktopbutton && defaultSettings.GrossToNet == "1")
                        {
                            if (dt.Columns.Contains("SalesTaxCodeFullName") && drow["SalesTaxCodeFullName"].ToString() != string.Empty)
                            {
                                string strItemSalesTax = drow["SalesTaxCodeFullName"].ToString();
                                // Both lookups run for each row that qualifies, so a large table
                                // makes two calls per such row.
                                strTaxCodeFullName = QBCommonUtilities.GetItemSaleTaxFullName(QBFileName, strItemSalesTax);
                                string decTax = QBCommonUtilities.GetTaxRateFromSalesTaxCode(QBFileName, strTaxCodeFullName);

                            }
                        }
                        #region Item for sales tax

                        // ItemSalesTaxFullName accepts up to 31 characters and builds an
                        // ItemSalesTaxRef from an empty first argument and the name.
                        if (dt.Columns.Contains("ItemSalesTaxFullName"))
                        {
                            if (drow["ItemSalesTaxFullName"].ToString() != string.Empty)
                            {
                                if (drow["ItemSalesTaxFullName"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ItemSalesTax FullName  (" + drow["ItemSalesTaxFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {

                                            Entity.ItemSalesTaxRef = new ItemSalesTaxRef(string.Empty, drow["ItemSalesTaxFullName"].ToString());
                                            if (Entity.ItemSalesTaxRef.FullName == null)

                                                Entity.ItemSalesTaxRef.FullName = null;
                                            else
                                                Entity.ItemSalesTaxRef = new ItemSalesTaxRef(string.Empty, drow["ItemSalesTaxFullName"].ToString().Substring(0, 31));
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.ItemSalesTaxRef = new ItemSalesTaxRef(string.Empty, drow["ItemSalesTaxFullName"].ToString());
                                            if (Entity.ItemSalesTaxRef.FullName == null)
                                                Entity.ItemSalesTaxRef.FullName = null;

                                        }
                                    }
                                    else
                                    {
                                        Entity.ItemSalesTaxRef = new ItemSalesTaxRef(string.Empty, drow["ItemSalesTaxFullName"].ToString());
                                        if (Entity.ItemSalesTaxRef.FullName == null)
                                            Entity.ItemSalesTaxRef.FullName = null;
                                    }
                                }
                                else
                                {
                                    Entity.ItemSalesTaxRef = new ItemSalesTaxRef(string.Empty, drow["ItemSalesTaxFullName"].ToString());
                                    if (Entity.ItemSalesTaxRef.FullName == null)
                                        Entity.ItemSalesTaxRef.FullName = null;
                                }
                            }
                        }

                        #endregion



                        // SalesTaxCountry accepts up to 31 characters.
                        if (dt.Columns.Contains("SalesTaxCountry"))
                        {
                            if (drow["SalesTaxCountry"].ToString() != string.Empty)
                            {
                                if (drow["SalesTaxCountry"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This SalesTax Country (" + drow["SalesTaxCountry"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.SalesTaxCountry = drow["SalesTaxCountry"].ToString().Substring(0, 31);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.SalesTaxCountry = drow["SalesTaxCountry"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.SalesTaxCountry = drow["SalesTaxCountry"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.SalesTaxCountry = drow["SalesTaxCountry"].ToString();
                                }
                            }
                        }
                        // The column is spelled ReSaleNumber, while the entity property is
                        // ResaleNumber. The limit is 15 characters.
                        if (dt.Columns.Contains("ReSaleNumber"))
                        {
                            if (drow["ReSaleNumber"].ToString() != string.Empty)
                            {
                                if (drow["ReSaleNumber"].ToString().Length > 15)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ReSale Number (" + drow["ReSaleNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.ResaleNumber = drow["ReSaleNumber"].ToString().Substring(0, 15);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.ResaleNumber = drow["ReSaleNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.ResaleNumber = drow["ReSaleNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.ResaleNumber = drow["ReSaleNumber"].ToString();
                                }
                            }
                        }
                        // AccountNumber accepts up to 99 characters; Ignore keeps the first 99.
                        if (dt.Columns.Contains("AccountNumber"))
                        {
                            if (drow["AccountNumber"].ToString() != string.Empty)
                            {
                                if (drow["AccountNumber"].ToString().Length > 99)
                                {

                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Account Number (" + drow["AccountNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.AccountNumber = drow["AccountNumber"].ToString().Substring(0, 99);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.AccountNumber = drow["AccountNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.AccountNumber = drow["AccountNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.AccountNumber = drow["AccountNumber"].ToString();
                                }

                            }
                        }
                        // CreditLimit is checked and formatted exactly like OpenBalance.
                        if (dt.Columns.Contains("CreditLimit"))
                        {

                            if (drow["CreditLimit"].ToString() != string.Empty)
                            {
                                decimal tries;

                                // A valid limit such as 5000 becomes '00005000.00'. Text such as
                                // 'n/a' opens the dialog, and Ignore or Abort keep it unchanged.
                                if (!decimal.TryParse(drow["CreditLimit"].ToString(), out tries))
                                {

                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This CreditLimit ( " + drow["CreditLimit"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.CreditLimit = drow["CreditLimit"].ToString();
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.CreditLimit = drow["CreditLimit"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.CreditLimit = drow["CreditLimit"].ToString();
                                    }
                                }
                                else
                                    Entity.CreditLimit = string.Format("{0:00000000.00}", Convert.ToDouble(drow["CreditLimit"].ToString()));
                            }

                        }
                        // PreferredPaymentMethodFullName accepts up to 31 characters and is
                        // wrapped in a PreferredPaymentMethodRef.
                        if (dt.Columns.Contains("PreferredPaymentMethodFullName"))
                        {
                            if (drow["PreferredPaymentMethodFullName"].ToString() != string.Empty)
                            {
                                if (drow["PreferredPaymentMethodFullName"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PreferredPaymentMethodFullName FullName  (" + drow["PreferredPaymentMethodFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {

                                            Entity.PreferredPaymentMethodRef = new PreferredPaymentMethodRef(drow["PreferredPaymentMethodFullName"].ToString());
                                            if (Entity.PreferredPaymentMethodRef.FullName == null)

                                                Entity.PreferredPaymentMethodRef.FullName = null;
                                            else
                                                Entity.PreferredPaymentMethodRef = new PreferredPaymentMethodRef(drow["PreferredPaymentMethodFullName"].ToString().Substring(0, 31));
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.PreferredPaymentMethodRef = new PreferredPaymentMethodRef(drow["PreferredPaymentMethodFullName"].ToString());
                                            if (Entity.PreferredPaymentMethodRef.FullName == null)

                                                Entity.PreferredPaymentMethodRef.FullName = null;

                                        }
                                    }
                                    else
                                    {
                                        Entity.PreferredPaymentMethodRef = new PreferredPaymentMethodRef(drow["PreferredPaymentMethodFullName"].ToString());
                                        if (Entity.PreferredPaymentMethodRef.FullName == null)

                                            Entity.PreferredPaymentMethodRef.FullName = null;

                                    }

                                }
                                else
                                {
                                    Entity.PreferredPaymentMethodRef = new PreferredPaymentMethodRef(drow["PreferredPaymentMethodFullName"].ToString());
                                    if (Entity.PreferredPaymentMethodRef.FullName == null)

                                        Entity.PreferredPaymentMethodRef.FullName = null;

                                }
                            }
                        }
                        // Card details from six CreditCardInfo columns are gathered into one
                        // record, which is attached only when at least one of its fields is set.
                        CreditCardInfo CreditCardDetail = new CreditCardInfo();
                        // The card number is limited to 25 characters and kept as text. No digit
                        // or checksum test is made.
                        if (dt.Columns.Contains("CreditCardInfoCreditCardNumber"))
                        {

                            if (drow["CreditCardInfoCreditCardNumber"].ToString() != string.Empty)
                            {
                                if (drow["CreditCardInfoCreditCardNumber"].ToString().Length > 25)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This CreditCardNumber (" + drow["CreditCardInfoCreditCardNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            CreditCardDetail.CreditCardNumber = drow["CreditCardInfoCreditCardNumber"].ToString().Substring(0, 25);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            CreditCardDetail.CreditCardNumber = drow["CreditCardInfoCreditCardNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        CreditCardDetail.CreditCardNumber = drow["CreditCardInfoCreditCardNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    CreditCardDetail.CreditCardNumber = drow["CreditCardInfoCreditCardNumber"].ToString();
                                }
                            }


                        }
                        // ExpirationMonth is limited to 12 characters and kept as text, so the
                        // month value is not range-checked.
                        if (dt.Columns.Contains("CreditCardInfoExpirationMonth"))
                        {

                            if (drow["CreditCardInfoExpirationMonth"].ToString() != string.Empty)
                            {
                                if (drow["CreditCardInfoExpirationMonth"].ToString().Length > 12)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ExpirationMonth (" + drow["CreditCardInfoExpirationMonth"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            CreditCardDetail.ExpirationMonth = drow["CreditCardInfoExpirationMonth"].ToString().Substring(0, 12);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            CreditCardDetail.ExpirationMonth = drow["CreditCardInfoExpirationMonth"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        CreditCardDetail.ExpirationMonth = drow["CreditCardInfoExpirationMonth"].ToString();
                                    }
                                }
                                else
                                {
                                    CreditCardDetail.ExpirationMonth = drow["CreditCardInfoExpirationMonth"].ToString();
                                }
                            }


                        }
                        // ExpirationYear is limited to 20 characters and, like the month, kept as
                        // plain text.
                        if (dt.Columns.Contains("CreditCardInfoExpirationYear"))
                        {

                            if (drow["CreditCardInfoExpirationYear"].ToString() != string.Empty)
                            {
                                if (drow["CreditCardInfoExpirationYear"].ToString().Length > 20)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ExpirationYear (" + drow["CreditCardInfoExpirationYear"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            CreditCardDetail.ExpirationYear = drow["CreditCardInfoExpirationYear"].ToString().Substring(0, 20);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            CreditCardDetail.ExpirationYear = drow["CreditCardInfoExpirationYear"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        CreditCardDetail.ExpirationYear = drow["CreditCardInfoExpirationYear"].ToString();
                                    }
                                }
                                else
                                {
                                    CreditCardDetail.ExpirationYear = drow["CreditCardInfoExpirationYear"].ToString();
                                }
                            }


                        }
                        // NameOnCard accepts up to 41 characters.
                        if (dt.Columns.Contains("CreditCardInfoNameOnCard"))
                        {

                            if (drow["CreditCardInfoNameOnCard"].ToString() != string.Empty)
                            {
                                if (drow["CreditCardInfoNameOnCard"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This NameOnCard (" + drow["CreditCardInfoNameOnCard"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            CreditCardDetail.NameOnCard = drow["CreditCardInfoNameOnCard"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            CreditCardDetail.NameOnCard = drow["CreditCardInfoNameOnCard"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        CreditCardDetail.NameOnCard = drow["CreditCardInfoNameOnCard"].ToString();
                                    }
                                }
                                else
                                {
                                    CreditCardDetail.NameOnCard = drow["CreditCardInfoNameOnCard"].ToString();
                                }
                            }


                        }
                        // CreditCardAddress accepts up to 41 characters.
                        if (dt.Columns.Contains("CreditCardInfoCreditCardAddress"))
                        {

                            if (drow["CreditCardInfoCreditCardAddress"].ToString() != string.Empty)
                            {
                                if (drow["CreditCardInfoCreditCardAddress"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This CreditCardAddress (" + drow["CreditCardInfoCreditCardAddress"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            CreditCardDetail.CreditCardAddress = drow["CreditCardInfoCreditCardAddress"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            CreditCardDetail.CreditCardAddress = drow["CreditCardInfoCreditCardAddress"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        CreditCardDetail.CreditCardAddress = drow["CreditCardInfoCreditCardAddress"].ToString();
                                    }
                                }
                                else
                                {
                                    CreditCardDetail.CreditCardAddress = drow["CreditCardInfoCreditCardAddress"].ToString();
                                }
                            }


                        }
                        // CreditCardPostalCode accepts up to 41 characters, unlike the 13 used for
                        // billing and shipping postal codes.
                        if (dt.Columns.Contains("CreditCardInfoCreditCardPostalCode"))
                        {

                            if (drow["CreditCardInfoCreditCardPostalCode"].ToString() != string.Empty)
                            {

                                if (drow["CreditCardInfoCreditCardPostalCode"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This CreditCardPostalCode (" + drow["CreditCardInfoCreditCardPostalCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            CreditCardDetail.CreditCardPostalCode = drow["CreditCardInfoCreditCardPostalCode"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            CreditCardDetail.CreditCardPostalCode = drow["CreditCardInfoCreditCardPostalCode"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        CreditCardDetail.CreditCardPostalCode = drow["CreditCardInfoCreditCardPostalCode"].ToString();
                                    }

                                }
                                else
                                {
                                    CreditCardDetail.CreditCardPostalCode = drow["CreditCardInfoCreditCardPostalCode"].ToString();
                                }
                            }



                        }
                        // Attached only if any of the six card fields was set, so a row without
                        // card columns adds nothing.
                        if (CreditCardDetail.CreditCardNumber != null || CreditCardDetail.ExpirationMonth != null || CreditCardDetail.ExpirationYear != null || CreditCardDetail.CreditCardAddress != null || CreditCardDetail.CreditCardPostalCode != null || CreditCardDetail.NameOnCard != null)
                            Entity.CreditCardInfo.Add(CreditCardDetail);

                        // JobStatus never opens a dialog. A name the JobStatus enum accepts is
                        // stored in the enum's own spelling, and anything else is stored as typed.
                        if (dt.Columns.Contains("JobStatus"))
                        {
                            if (drow["JobStatus"].ToString() != string.Empty)
                            {
                                
                                try
                                {
                                    // Enum.Parse with ignoreCase set to true matches member names
                                    // in any case and returns the declared spelling. Numeric text
                                    // also parses, and prints back as the number when it is not a
                                    // defined member.
                                    Entity.JobStatus= Convert.ToString(Enum.Parse(typeof(JobStatus), drow["JobStatus"].ToString(), true));
                                }
                                catch
                                {

                                    // Unmatched text is stored unchanged, so a value outside the
                                    // enum still reaches the entity.
                                    Entity.JobStatus = drow["JobStatus"].ToString();
                                }
                            }
                        }
                        // JobStartDate uses the same two-step parse as OpenBalanceDate; here the
                        // column test and the empty test sit in a single condition.
                        if (dt.Columns.Contains("JobStartDate") && drow["JobStartDate"].ToString() != string.Empty)
                        {
                            strTransactionDate = drow["JobStartDate"].ToString();
                            if (!DateTime.TryParse(strTransactionDate, out TransactionDate))
                            {
                                DateTime parsedDateTime = new DateTime();
                                bool isparsed = false;
                                try
                                {
                                    parsedDateTime = DateTime.ParseExact(strTransactionDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                    isparsed = true;
                                }
                                catch { isparsed = false; }

                                if (isparsed != true)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // As for the opening-balance date, Ignore and Abort both
                                        // store the unparsed start-date text, and Cancel drops the
                                        // row.
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This JobStartDate (" + strTransactionDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);

                                        if (Convert.ToString(dlgrslt) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dlgrslt) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(dlgrslt) == "Ignore")
                                            Entity.JobStartDate = strTransactionDate;
                                        if (Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.JobStartDate = strTransactionDate;
                                        }
                                    }
                                    else
                                    {
                                        Entity.JobStartDate = strTransactionDate;
                                    }
                                }
                                else
                                {
                                    TransactionDate = parsedDateTime;
                                    Entity.JobStartDate = parsedDateTime.ToString("yyyy-MM-dd");
                                }

                            }
                            else
                            {
                                TransactionDate = Convert.ToDateTime(strTransactionDate);
                                Entity.JobStartDate = DateTime.Parse(strTransactionDate).ToString("yyyy-MM-dd");
                            }
                        }
                        // JobProjectedEndDate follows the same parse and storage rules. Nothing
                        // checks it against the start date.
                        if (dt.Columns.Contains("JobProjectedEndDate") && drow["JobProjectedEndDate"].ToString() != string.Empty)
                        {
                            strTransactionDate = drow["JobProjectedEndDate"].ToString();
                            if (!DateTime.TryParse(strTransactionDate, out TransactionDate))
                            {
                                DateTime parsedDateTime = new DateTime();
                                bool isparsed = false;
                                try
                                {
                                    parsedDateTime = DateTime.ParseExact(strTransactionDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                    isparsed = true;
                                }
                                catch { isparsed = false; }

                                if (isparsed != true)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This JobProjectedEndDate (" + strTransactionDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);

                                        if (Convert.ToString(dlgrslt) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dlgrslt) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(dlgrslt) == "Ignore")
                                            Entity.JobProjectedEndDate = strTransactionDate;
                                        if (Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.JobProjectedEndDate = strTransactionDate;
                                        }
                                    }
                                    else
                                    {
                                        Entity.JobProjectedEndDate = strTransactionDate;
                                    }
                                }
                                else
                                {
                                    TransactionDate = parsedDateTime;
                                    Entity.JobProjectedEndDate = parsedDateTime.ToString("yyyy-MM-dd");
                                }

                            }
                            else
                            {
                                TransactionDate = Convert.ToDateTime(strTransactionDate);
                                Entity.JobProjectedEndDate = DateTime.Parse(strTransactionDate).ToString("yyyy-MM-dd");
                            }
                        }
                        // JobEndDate follows the same rules. Like the other job dates, it is
                        // stored as yyyy-MM-dd when either parse succeeds.
                        if (dt.Columns.Contains("JobEndDate") && drow["JobEndDate"].ToString() != string.Empty)
                        {
                            strTransactionDate = drow["JobEndDate"].ToString();
                            if (!DateTime.TryParse(strTransactionDate, out TransactionDate))
                            {
                                DateTime parsedDateTime = new DateTime();
                                bool isparsed = false;
                                try
                                {
                                    parsedDateTime = DateTime.ParseExact(strTransactionDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                    isparsed = true;
                                }
                                catch { isparsed = false; }

                                if (isparsed != true)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgrslt = CommonUtilities.ShowMessage("This JobEndDate (" + strTransactionDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);

                                        if (Convert.ToString(dlgrslt) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(dlgrslt) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(dlgrslt) == "Ignore")
                                            Entity.JobEndDate = strTransactionDate;
                                        if (Convert.ToString(dlgrslt) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.JobEndDate = strTransactionDate;
                                        }
                                    }
                                    else
                                    {
                                        Entity.JobEndDate = strTransactionDate;
                                    }
                                }
                                else
                                {
                                    TransactionDate = parsedDateTime;
                                    Entity.JobEndDate = parsedDateTime.ToString("yyyy-MM-dd");
                                }

                            }
                            else
                            {
                                TransactionDate = Convert.ToDateTime(strTransactionDate);
                                Entity.JobEndDate = DateTime.Parse(strTransactionDate).ToString("yyyy-MM-dd");
                            }
                        }
                        // JobDesc accepts up to 99 characters.
                        if (dt.Columns.Contains("JobDesc"))
                        {
                            if (drow["JobDesc"].ToString() != string.Empty)
                            {
                                if (drow["JobDesc"].ToString().Length > 99)
                                {

                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This JobDesc (" + drow["JobDesc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.JobDesc = drow["JobDesc"].ToString().Substring(0, 99);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.JobDesc = drow["JobDesc"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.JobDesc = drow["JobDesc"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.JobDesc = drow["JobDesc"].ToString();
                                }
                            }
                        }
                        // JobTypeFullName accepts up to 159 characters and is wrapped in a
                        // JobTypeRef.
                        if (dt.Columns.Contains("JobTypeFullName"))
                        {
                            if (drow["JobTypeFullName"].ToString() != string.Empty)
                            {
                                if (drow["JobTypeFullName"].ToString().Length > 159)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This JobType FullName  (" + drow["JobTypeFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {

                                            Entity.JobTypeRef = new JobTypeRef(drow["JobTypeFullName"].ToString());
                                            if (Entity.JobTypeRef.FullName == null)

                                                Entity.JobTypeRef.FullName = null;
                                            else

                                                Entity.JobTypeRef = new JobTypeRef(drow["JobTypeFullName"].ToString().Substring(0, 159));
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.JobTypeRef = new JobTypeRef(drow["JobTypeFullName"].ToString());
                                            if (Entity.JobTypeRef.FullName == null)

                                                Entity.JobTypeRef.FullName = null;

                                        }
                                    }
                                    else
                                    {
                                        Entity.JobTypeRef = new JobTypeRef(drow["JobTypeFullName"].ToString());
                                        if (Entity.JobTypeRef.FullName == null)

                                            Entity.JobTypeRef.FullName = null;
                                    }
                                }
                                else
                                {
                                    Entity.JobTypeRef = new JobTypeRef(drow["JobTypeFullName"].ToString());
                                    if (Entity.JobTypeRef.FullName == null)

                                        Entity.JobTypeRef.FullName = null;
                                }
                            }
                        }
                        // Notes accepts up to 4095 characters; Ignore keeps the first 4095
                        // characters of a longer text.
                        if (dt.Columns.Contains("Notes"))
                        {
                            if (drow["Notes"].ToString() != string.Empty)
                            {
                                if (drow["Notes"].ToString().Length > 4095)
                                {

                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Notes (" + drow["Notes"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.Notes = drow["Notes"].ToString().Substring(0, 4095);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.Notes = drow["Notes"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.Notes = drow["Notes"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.Notes = drow["Notes"].ToString();
                                }
                            }
                        }
                        
                        // PriceLevelFullName accepts up to 159 characters.
                        if (dt.Columns.Contains("PriceLevelFullName"))
                        {
                            if (drow["PriceLevelFullName"].ToString() != string.Empty)
                            {
                                if (drow["PriceLevelFullName"].ToString().Length > 159)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PriceLevel FullName   (" + drow["PriceLevelFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {

                                            Entity.PriceLevelRef = new PriceLevelRef(drow["PriceLevelFullName"].ToString());
                                            if (Entity.PriceLevelRef.FullName == null)

                                                Entity.PriceLevelRef.FullName = null;
                                            else
                                                Entity.PriceLevelRef = new PriceLevelRef(drow["PriceLevelFullName"].ToString().Substring(0, 159));
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.PriceLevelRef = new PriceLevelRef(drow["PriceLevelFullName"].ToString());
                                            if (Entity.PriceLevelRef.FullName == null)

                                                Entity.PriceLevelRef.FullName = null;

                                        }
                                    }
                                    else
                                    {
                                        Entity.PriceLevelRef = new PriceLevelRef(drow["PriceLevelFullName"].ToString());
                                        if (Entity.PriceLevelRef.FullName == null)

                                            Entity.PriceLevelRef.FullName = null;
                                    }
                                }
                                else
                                {
                                    Entity.PriceLevelRef = new PriceLevelRef(drow["PriceLevelFullName"].ToString());
                                    if (Entity.PriceLevelRef.FullName == null)

                                        Entity.PriceLevelRef.FullName = null;
                                }
                            }
                        }
                        // ExternalGUID is treated as text of up to 41 characters. No GUID format
                        // is checked.
                        if (dt.Columns.Contains("ExternalGUID"))
                        {
                            if (drow["ExternalGUID"].ToString() != string.Empty)
                            {
                                if (drow["ExternalGUID"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ExternalGUID (" + drow["ExternalGUID"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.ExternalGUID = drow["ExternalGUID"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.ExternalGUID = drow["ExternalGUID"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.ExternalGUID = drow["ExternalGUID"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.ExternalGUID = drow["ExternalGUID"].ToString();
                                }

                            }
                        }
                        // CurrencyFullName accepts up to 159 characters.
                        if (dt.Columns.Contains("CurrencyFullName"))
                        {
                            if (drow["CurrencyFullName"].ToString() != string.Empty)
                            {
                                if (drow["CurrencyFullName"].ToString().Length > 159)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Currency FullName   (" + drow["CurrencyFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {

                                            Entity.CurrencyRef = new CurrencyRef(drow["CurrencyFullName"].ToString());
                                            if (Entity.CurrencyRef.FullName == null)

                                                Entity.CurrencyRef.FullName = null;
                                            else
                                                Entity.CurrencyRef = new CurrencyRef(drow["CurrencyFullName"].ToString().Substring(0, 159));
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.CurrencyRef = new CurrencyRef(drow["CurrencyFullName"].ToString());
                                            if (Entity.CurrencyRef.FullName == null)

                                                Entity.CurrencyRef.FullName = null;

                                        }
                                    }
                                    else
                                    {
                                        Entity.CurrencyRef = new CurrencyRef(drow["CurrencyFullName"].ToString());
                                        if (Entity.CurrencyRef.FullName == null)

                                            Entity.CurrencyRef.FullName = null;
                                    }
                                }
                                else
                                {
                                    Entity.CurrencyRef = new CurrencyRef(drow["CurrencyFullName"].ToString());
                                    if (Entity.CurrencyRef.FullName == null)

                                        Entity.CurrencyRef.FullName = null;
                                }
                            }
                        }
                        // TaxRegistrationNumber accepts up to 41 characters.
                        if (dt.Columns.Contains("TaxRegistrationNumber"))
                        {
                            if (drow["TaxRegistrationNumber"].ToString() != string.Empty)
                            {
                                if (drow["TaxRegistrationNumber"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This TaxRegistrationNumber (" + drow["TaxRegistrationNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.TaxRegistrationNumber = drow["TaxRegistrationNumber"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.TaxRegistrationNumber = drow["TaxRegistrationNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.TaxRegistrationNumber = drow["TaxRegistrationNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.TaxRegistrationNumber = drow["TaxRegistrationNumber"].ToString();
                                }
                            }
                        }
                        // JobTitle accepts up to 41 characters.
                        if (dt.Columns.Contains("JobTitle"))
                        {
                            if (drow["JobTitle"].ToString() != string.Empty)
                            {
                                if (drow["JobTitle"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This JobTitle (" + drow["JobTitle"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.JobTitle = drow["JobTitle"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.JobTitle = drow["JobTitle"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.JobTitle = drow["JobTitle"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.JobTitle = drow["JobTitle"].ToString();
                                }
                            }
                        }
                        // Class sets ClassRef through the single-argument constructor, with a
                        // 100-character limit. It runs after ClassRefFullName, so when both
                        // columns hold text, this value is the one kept.
                        if (dt.Columns.Contains("Class"))
                        {
                            if (drow["Class"].ToString() != string.Empty)
                            {
                                if (drow["Class"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Class Full Name (" + drow["Class"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            Entity.ClassRef = new ClassRef(drow["Class"].ToString());
                                            if (Entity.ClassRef.FullName == null)

                                                Entity.ClassRef.FullName = null;
                                            else
                                                Entity.ClassRef = new ClassRef(drow["Class"].ToString().Substring(0, 100));
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.ClassRef = new ClassRef(drow["Class"].ToString());
                                            if (Entity.ClassRef.FullName == null)

                                                Entity.ClassRef.FullName = null;
                                        }
                                    }
                                    else
                                    {
                                        Entity.ClassRef = new ClassRef(drow["Class"].ToString());
                                        if (Entity.ClassRef.FullName == null)

                                            Entity.ClassRef.FullName = null;
                                    }
                                }
                                else
                                {
                                    Entity.ClassRef = new ClassRef(drow["Class"].ToString());
                                    if (Entity.ClassRef.FullName == null)

                                        Entity.ClassRef.FullName = null;
                                }

                            }

                        }
                        // The Cc column accepts up to 1023 characters, the same limit as Email.
                        if (dt.Columns.Contains("Cc"))
                        {
                            if (drow["Cc"].ToString() != string.Empty)
                            {
                                if (drow["Cc"].ToString().Length > 1023)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Cc (" + drow["Cc"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.Cc = drow["Cc"].ToString().Substring(0, 1023);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.Cc = drow["Cc"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.Cc = drow["Cc"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.Cc = drow["Cc"].ToString();
                                }
                            }
                        }
                        // One additional contact per row, built from ContactName and ContactValue
                        // and attached only when either of them is set.
                        AdditionalContactRef AdditionalContacRef = new AdditionalContactRef();
                        // ContactName accepts up to 41 characters.
                        if (dt.Columns.Contains("ContactName"))
                        {
                            if (drow["ContactName"].ToString() != string.Empty)
                            {
                                if (drow["ContactName"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ContactName (" + drow["ContactName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            AdditionalContacRef.ContactName = drow["ContactName"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            AdditionalContacRef.ContactName = drow["ContactName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        AdditionalContacRef.ContactName = drow["ContactName"].ToString();
                                    }

                                }
                                else
                                {
                                    AdditionalContacRef.ContactName = drow["ContactName"].ToString();
                                }
                            }
                        }
                        // ContactValue accepts up to 41 characters. A value alone, without a name,
                        // still causes the contact to be attached.
                        if (dt.Columns.Contains("ContactValue"))
                        {
                            if (drow["ContactValue"].ToString() != string.Empty)
                            {
                                if (drow["ContactValue"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ContactValue (" + drow["ContactValue"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            AdditionalContacRef.ContactValue = drow["ContactValue"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            AdditionalContacRef.ContactValue = drow["ContactValue"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        AdditionalContacRef.ContactValue = drow["ContactValue"].ToString();
                                    }
                                }
                                else
                                {
                                    AdditionalContacRef.ContactValue = drow["ContactValue"].ToString();
                                }
                            }
                        }

                        //AdditionalContacts child
                        if (AdditionalContacRef.ContactName != null || AdditionalContacRef.ContactValue != null)
                            Entity.AdditionalContactRef.Add(AdditionalContacRef);
                        // Ship-to address with twelve fields: the ten address fields plus
                        // ShipToName and DefaultShipTo. It is attached when any of them is set.
                        ShipToAddress ShipTo = new ShipToAddress();
                        // ShipToAddr1 to ShipToAddr5 each accept up to 41 characters.
                        if (dt.Columns.Contains("ShipToAddr1"))
                        {
                            if (drow["ShipToAddr1"].ToString() != string.Empty)
                            {
                                if (drow["ShipToAddr1"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ShipToAddr1 (" + drow["ShipToAddr1"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShipTo.Addr1 = drow["ShipToAddr1"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShipTo.Addr1 = drow["ShipToAddr1"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShipTo.Addr1 = drow["ShipToAddr1"].ToString();
                                    }

                                }
                                else
                                {
                                    ShipTo.Addr1 = drow["ShipToAddr1"].ToString();
                                }
                            }
                        }
                        if (dt.Columns.Contains("ShipToAddr2"))
                        {
                            if (drow["ShipToAddr2"].ToString() != string.Empty)
                            {
                                if (drow["ShipToAddr2"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ShipToAddr2 (" + drow["ShipToAddr2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShipTo.Addr2 = drow["ShipToAddr2"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShipTo.Addr2 = drow["ShipToAddr2"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShipTo.Addr2 = drow["ShipToAddr2"].ToString();
                                    }
                                }
                                else
                                {
                                    ShipTo.Addr2 = drow["ShipToAddr2"].ToString();
                                }
                            }
                        }
                        if (dt.Columns.Contains("ShipToAddr3"))
                        {
                            if (drow["ShipToAddr3"].ToString() != string.Empty)
                            {
                                if (drow["ShipToAddr3"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ShipToAddr3 (" + drow["ShipToAddr3"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShipTo.Addr3 = drow["ShipToAddr3"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShipTo.Addr3 = drow["ShipToAddr3"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShipTo.Addr3 = drow["ShipToAddr3"].ToString();
                                    }
                                }
                                else
                                {
                                    ShipTo.Addr3 = drow["ShipToAddr3"].ToString();
                                }
                            }
                        }
                        if (dt.Columns.Contains("ShipToAddr4"))
                        {
                            if (drow["ShipToAddr4"].ToString() != string.Empty)
                            {
                                if (drow["ShipToAddr4"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ShipToAddr4 (" + drow["ShipToAddr4"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShipTo.Addr4 = drow["ShipToAddr4"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShipTo.Addr4 = drow["ShipToAddr4"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShipTo.Addr4 = drow["ShipToAddr4"].ToString();
                                    }
                                }
                                else
                                {
                                    ShipTo.Addr4 = drow["ShipToAddr4"].ToString();
                                }

                            }
                        }
                        if (dt.Columns.Contains("ShipToAddr5"))
                        {
                            if (drow["ShipToAddr5"].ToString() != string.Empty)
                            {
                                if (drow["ShipToAddr5"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ShipToAddr5 (" + drow["ShipToAddr5"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShipTo.Addr5 = drow["ShipToAddr5"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShipTo.Addr5 = drow["ShipToAddr5"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShipTo.Addr5 = drow["ShipToAddr5"].ToString();
                                    }
                                }
                                else
                                {
                                    ShipTo.Addr5 = drow["ShipToAddr5"].ToString();
                                }
                            }
                        }
                        // ShipToCity accepts up to 31 characters.
                        if (dt.Columns.Contains("ShipToCity"))
                        {
                            if (drow["ShipToCity"].ToString() != string.Empty)
                            {
                                if (drow["ShipToCity"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ship To City (" + drow["ShipToCity"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShipTo.City = drow["ShipToCity"].ToString().Substring(0, 31);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShipTo.City = drow["ShipToCity"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShipTo.City = drow["ShipToCity"].ToString();
                                    }
                                }
                                else
                                {
                                    ShipTo.City = drow["ShipToCity"].ToString();
                                }
                            }
                        }
                        // ShipToState accepts up to 21 characters.
                        if (dt.Columns.Contains("ShipToState"))
                        {
                            if (drow["ShipToState"].ToString() != string.Empty)
                            {
                                if (drow["ShipToState"].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ship To State (" + drow["ShipToState"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShipTo.State = drow["ShipToState"].ToString().Substring(0, 21);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShipTo.State = drow["ShipToState"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShipTo.State = drow["ShipToState"].ToString();
                                    }
                                }
                                else
                                {
                                    ShipTo.State = drow["ShipToState"].ToString();
                                }
                            }

                        }
                        // ShipToPostalCode accepts up to 13 characters. Its dialog text reads the
                        // same as the one for ShipPostalCode.
                        if (dt.Columns.Contains("ShipToPostalCode"))
                        {
                            if (drow["ShipToPostalCode"].ToString() != string.Empty)
                            {
                                if (drow["ShipToPostalCode"].ToString().Length > 13)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ship Postal Code (" + drow["ShipToPostalCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShipTo.PostalCode = drow["ShipToPostalCode"].ToString().Substring(0, 13);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShipTo.PostalCode = drow["ShipToPostalCode"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShipTo.PostalCode = drow["ShipToPostalCode"].ToString();
                                    }
                                }
                                else
                                {
                                    ShipTo.PostalCode = drow["ShipToPostalCode"].ToString();
                                }
                            }

                        }
                        // ShipToCountry accepts up to 31 characters.
                        if (dt.Columns.Contains("ShipToCountry"))
                        {
                            if (drow["ShipToCountry"].ToString() != string.Empty)
                            {
                                if (drow["ShipToCountry"].ToString().Length > 31)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ship To Country (" + drow["ShipToCountry"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShipTo.Country = drow["ShipToCountry"].ToString().Substring(0, 31);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShipTo.Country = drow["ShipToCountry"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShipTo.Country = drow["ShipToCountry"].ToString();
                                    }
                                }
                                else
                                {
                                    ShipTo.Country = drow["ShipToCountry"].ToString();
                                }
                            }
                        }
                        // ShipToNote accepts up to 41 characters.
                        if (dt.Columns.Contains("ShipToNote"))
                        {
                            if (drow["ShipToNote"].ToString() != string.Empty)
                            {
                                if (drow["ShipToNote"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ship To Note (" + drow["ShipToNote"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShipTo.Note = drow["ShipToNote"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShipTo.Note = drow["ShipToNote"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShipTo.Note = drow["ShipToNote"].ToString();
                                    }
                                }
                                else
                                {
                                    ShipTo.Note = drow["ShipToNote"].ToString();
                                }
                            }
                        }
                        // ShipToName accepts up to 41 characters and is enough on its own to
                        // attach the ship-to address.
                        if (dt.Columns.Contains("ShipToName"))
                        {
                            if (drow["ShipToName"].ToString() != string.Empty)
                            {
                                if (drow["ShipToName"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Ship To Name (" + drow["ShipToName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShipTo.Name = drow["ShipToName"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShipTo.Name = drow["ShipToName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShipTo.Name = drow["ShipToName"].ToString();
                                    }
                                }
                                else
                                {
                                    ShipTo.Name = drow["ShipToName"].ToString();
                                }
                            }
                        }

                        // DefaultShipTo is kept as text of up to 41 characters. Unlike IsActive,
                        // it is not converted to a boolean.
                        if (dt.Columns.Contains("DefaultShipTo"))
                        {
                            if (drow["DefaultShipTo"].ToString() != string.Empty)
                            {
                                if (drow["DefaultShipTo"].ToString().Length > 41)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Default Ship To (" + drow["DefaultShipTo"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            ShipTo.DefaultShipTo = drow["DefaultShipTo"].ToString().Substring(0, 41);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ShipTo.DefaultShipTo = drow["DefaultShipTo"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ShipTo.DefaultShipTo = drow["DefaultShipTo"].ToString();
                                    }
                                }
                                else
                                {
                                    ShipTo.DefaultShipTo = drow["DefaultShipTo"].ToString();
                                }
                            }
                        }





                        // ShipToName and DefaultShipTo count here too, so a row with only
                        // DefaultShipTo filled still attaches a ship-to address.
                        if (ShipTo.Addr1 != null || ShipTo.Addr2 != null || ShipTo.Addr3 != null || ShipTo.Addr4 != null || ShipTo.Addr5 != null || ShipTo.City != null || ShipTo.Country != null || ShipTo.PostalCode != null || ShipTo.State != null || ShipTo.Note!= null|| ShipTo.DefaultShipTo!= null|| ShipTo.Name!=null)
                            Entity.ShipToAddress.Add(ShipTo);

                        // Phone is read a second time with the same 21-character limit. An
                        // over-long number can open its dialog again, and the value set here is
                        // the one left on the entity.
                        if (dt.Columns.Contains("Phone"))
                        {
                            if (drow["Phone"].ToString() != string.Empty)
                            {
                                if (drow["Phone"].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Phone (" + drow["Phone"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                            Entity.Phone = drow["Phone"].ToString().Substring(0, 21);
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.Phone = drow["Phone"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entity.Phone = drow["Phone"].ToString();
                                    }
                                }
                                else
                                {
                                    Entity.Phone = drow["Phone"].ToString();
                                }
                            }
                        }
                        // AdditionalNotes accepts up to 159 characters and is wrapped in an
                        // AdditionalNotes object built from the text.
                        if (dt.Columns.Contains("AdditionalNotes"))
                        {
                            if (drow["AdditionalNotes"].ToString() != string.Empty)
                            {
                                if (drow["AdditionalNotes"].ToString().Length > 159)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This AdditionalNotes  (" + drow["AdditionalNotes"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            Coll = null;
                                            break;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {

                                            Entity.AdditionalNotes = new AdditionalNotes(drow["AdditionalNotes"].ToString());
                                            if (Entity.AdditionalNotes.Note == null)

                                                Entity.AdditionalNotes.Note = null;
                                            else
                                                Entity.AdditionalNotes = new AdditionalNotes(drow["AdditionalNotes"].ToString().Substring(0, 159));
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entity.AdditionalNotes = new AdditionalNotes(drow["AdditionalNotes"].ToString());
                                            if (Entity.AdditionalNotes.Note == null)

                                                Entity.AdditionalNotes.Note = null;

                                        }
                                    }
                                    else
                                    {
                                        Entity.AdditionalNotes = new AdditionalNotes(drow["AdditionalNotes"].ToString());
                                        if (Entity.AdditionalNotes.Note == null)

                                            Entity.AdditionalNotes.Note = null;
                                    }
                                }
                                else
                                {
                                    Entity.AdditionalNotes = new AdditionalNotes(drow["AdditionalNotes"].ToString());
                                    if (Entity.AdditionalNotes.Note == null)

                                        Entity.AdditionalNotes.Note = null;
                                }
                            }

                        }

                        // PreferredDeliveryMethod is handled like JobStatus: a case-insensitive
                        // enum match stores the declared spelling, anything else is stored as
                        // typed, and no dialog opens.
                        if (dt.Columns.Contains("PreferredDeliveryMethod"))
                        {
                            if (drow["PreferredDeliveryMethod"].ToString() != string.Empty)
                            {
                                try
                                {
                                    Entity.PreferredDeliveryMethod = Convert.ToString(Enum.Parse(typeof(PreferredDeliveryMethod), drow["PreferredDeliveryMethod"].ToString(), true));
                                }
                                catch
                                {

                                    Entity.PreferredDeliveryMethod = drow["PreferredDeliveryMethod"].ToString();
                                }
                            }
                        }

                        // Reached only when no dialog chose Cancel or No for this row. The entry
                        // is added even if some fields were left unset by a button with no branch.
                        Coll.Add(Entity);
                        // Only rows whose entity has a ParentRef with a non-null FullName are
                        // recorded. The indexer overwrites an existing key rather than throwing on
                        // a repeat.
                        if (Entity.ParentRef != null && Entity.ParentRef.FullName != null)
                            acceptedParentNames[drow] = Entity.ParentRef.FullName;

                    }
                    else
                    {
                        // Cancellation during the first pass discards all converted rows and
                        // leaves the loop.
                        Coll = null;
                        break;
                    }

                }
                // A stopped run returns null before the parent pass, so nothing is added to the
                // company file.
                if (Coll == null)
                    return Coll;
                // Second pass over the same rows, run only after every row has been converted. For
                // each recorded parent path, it checks each level and adds any level the query
                // does not find.
                foreach (DataRow drow in dt.Rows)
                {

                    // Here a cancel request does not break out of the loop. Each remaining row is
                    // passed over without sleeping or sending requests, and the full collection is
                    // still returned.
                    if (!_backgroundWorker.CancellationPending)
                    {
                        // Another 100 ms per row, as in the first pass.
                        Thread.Sleep(100);
                        try
                        {
                            // Progress starts again from row 1: with 4 rows it reports 25, 50, 75
                            // and 100.
                            _backgroundWorker.ReportProgress((i * 100) / (dt.Rows.Count));
                        }
                        catch (Exception) { }
                        
                        i = i + 1;
                        
                        // Without a ParentFullName column no row can have a recorded path, so this
                        // test and the key test below skip the work.
                        if (dt.Columns.Contains("ParentFullName"))
                        {

                            // Rows dropped or skipped in the first pass, and rows with no parent,
                            // are absent from the map. An empty path is also passed over.
                            if (acceptedParentNames.ContainsKey(drow) && acceptedParentNames[drow] != string.Empty)
                            {
                                // The recorded path may be the 100-character cut form left by an
                                // Ignore choice.
                                string ParentFullName = acceptedParentNames[drow];
                                // The 15-slot array is used only when the path has no colon: slot
                                // 0 gets the path, and the other 14 stay null and are skipped. A
                                // path with colons is replaced by the Split result, so 'A:B:C'
                                // gives exactly three slots and there is no 15-level cap.
                                string[] ArrayParentFullName = new string[15]; ;
                                if (ParentFullName.Contains(":"))
                                    ArrayParentFullName = ParentFullName.Split(':');
                                else
                                    ArrayParentFullName[0] = ParentFullName;

                                // Levels are handled top-down, so a parent is added before any
                                // child that names it. For 'A:B:C' the loop checks A, then the A:B
                                // level, then the A:B:C level.
                                for (int intSubParent = 0; intSubParent < ArrayParentFullName.Length; intSubParent++)
                                {
                                    int intLoop;
                                    int intCounter;
                                    // Null slots of the fixed array, and empty segments from a
                                    // doubled colon as in 'A::B', are skipped without sending a
                                    // request.
                                    if (ArrayParentFullName[intSubParent] != null && ArrayParentFullName[intSubParent] != string.Empty)
                                    {
                                        // Builds a qbXML request: an XML declaration, a qbxml
                                        // processing instruction, then QBXML, QBXMLMsgsRq and one
                                        // CustomerQueryRq with requestID 1 holding a single
                                        // FullName filter.
                                        XmlDocument inputXmlDocCheckAccount = new XmlDocument();
                                        inputXmlDocCheckAccount.AppendChild(inputXmlDocCheckAccount.CreateXmlDeclaration("1.0", null, null));
                                        // The qbxml version attribute comes from SuportedVersion
                                        // on the shared utilities instance, so the requests use
                                        // whatever version that setting holds.
                                        inputXmlDocCheckAccount.AppendChild(inputXmlDocCheckAccount.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                        XmlElement outerElementCheckAccount = inputXmlDocCheckAccount.CreateElement("QBXML");
                                        inputXmlDocCheckAccount.AppendChild(outerElementCheckAccount);
                                        XmlElement childElementCheckAccount = inputXmlDocCheckAccount.CreateElement("QBXMLMsgsRq");
                                        outerElementCheckAccount.AppendChild(childElementCheckAccount);
                                        // stopOnError makes QuickBooks halt the message set at the
                                        // first failed request; each document here holds only one
                                        // request.
                                        childElementCheckAccount.SetAttribute("onError", "stopOnError");
                                        XmlElement ElementOfCheckAccountQuery = inputXmlDocCheckAccount.CreateElement("CustomerQueryRq");
                                        childElementCheckAccount.AppendChild(ElementOfCheckAccountQuery);
                                        ElementOfCheckAccountQuery.SetAttribute("requestID", "1");
                                        // Deeper levels query the path from the top down to this
                                        // level; level 0 queries the first segment alone.
                                        if (intSubParent > 0)
                                        {
                                            if (ArrayParentFullName[intSubParent] != null && ArrayParentFullName[intSubParent] != string.Empty)
                                            {
                                                XmlElement FullnameOfCheckAccountQueryQuery = inputXmlDocCheckAccount.CreateElement("FullName");
                                                // Joins trimmed segments 0 through k, each followed
                                                // by a colon: for 'A:B:C', level 1 gives 'A:B:' and
                                                // level 2 gives 'A:B:C:'. Empty segments add
                                                // nothing, so 'A::B' at level 2 gives 'A:B:'.
                                                for (intCounter = 0; intCounter <= intSubParent; intCounter++)
                                                {
                                                    if (ArrayParentFullName[intCounter].Trim() != string.Empty)
                                                        FullnameOfCheckAccountQueryQuery.InnerText = FullnameOfCheckAccountQueryQuery.InnerText + ArrayParentFullName[intCounter].Trim() + ":";
                                                }
                                                // If every segment up to this level was blank, the
                                                // FullName element is left out and the query carries
                                                // no filter.
                                                if (FullnameOfCheckAccountQueryQuery.InnerText != string.Empty)
                                                    ElementOfCheckAccountQuery.AppendChild(FullnameOfCheckAccountQueryQuery);
                                            }
                                        }
                                        else
                                        {
                                            // Level 0 uses the segment as typed, untrimmed and
                                            // without a trailing colon, so ' A' is queried with
                                            // its leading space.
                                            XmlElement FullnameOfCheckAccountQueryQuery = inputXmlDocCheckAccount.CreateElement("FullName");
                                            FullnameOfCheckAccountQueryQuery.InnerText = ArrayParentFullName[intSubParent];
                                            ElementOfCheckAccountQuery.AppendChild(FullnameOfCheckAccountQueryQuery);
                                        }
                                        string inputstrCheckAccount = inputXmlDocCheckAccount.OuterXml;
                                        string outputxmlCheckAccount = string.Empty;
                                        try
                                        {

                                            // In desktop mode, the current session is ended and a
                                            // new one is begun on QBFileName, in any open mode,
                                            // before each request. Otherwise the stored
                                            // ticketvalue is used with no session change.
                                            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                            {
                                                // Ending and beginning a session for each level
                                                // means a three-level path costs three session
                                                // cycles for its queries, plus one more for each
                                                // add.
                                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                                CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                                                outputxmlCheckAccount = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputstrCheckAccount);

                                            }
                                            else
                                            {
                                                outputxmlCheckAccount = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputstrCheckAccount);
                                            }


                                        }


                                        catch (Exception ex)
                                        {
                                            // A failed call is logged with its message and stack
                                            // trace. The response stays empty, so the finally
                                            // block skips this level and the loop moves on.
                                            CommonUtilities.WriteErrorLog(ex.Message);
                                            CommonUtilities.WriteErrorLog(ex.StackTrace);

                                        }
                                        finally
                                        {
                                            // Runs after a success or a logged failure; only a
                                            // non-empty response is parsed.
                                            if (outputxmlCheckAccount != string.Empty)
                                            {
                                                XmlDocument outputXMLDocOfCheckAccount = new XmlDocument();
                                                // LoadXml parses the whole reply, and the severity
                                                // is then read from its CustomerQueryRs node.
                                                outputXMLDocOfCheckAccount.LoadXml(outputxmlCheckAccount);
                                                string statusSeverity = string.Empty;
                                                // With one request per document there is one
                                                // CustomerQueryRs node. If the reply had none, the
                                                // severity would stay empty and no add would follow.
                                                foreach (XmlNode oNodeAccountAddResponse in outputXMLDocOfCheckAccount.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerQueryRs"))
                                                {
                                                    statusSeverity = oNodeAccountAddResponse.Attributes["statusSeverity"].Value.ToString();
                                                }
                                                // The reply is cleared once its severity has been
                                                // copied out.
                                                outputXMLDocOfCheckAccount.RemoveAll();
                                                // Error or Warn on the query is the cue to add this
                                                // level; any other severity leaves the level as it
                                                // is.
                                                if ((statusSeverity == "Error" || statusSeverity == "Warn"))
                                                {
                                                    // Builds a CustomerAddRq with the same envelope as
                                                    // the query, and a CustomerAdd body carrying Name
                                                    // and, below the top level, a ParentRef.
                                                    XmlDocument inputXmlDocAccountAdd = new XmlDocument();
                                                    inputXmlDocAccountAdd.AppendChild(inputXmlDocAccountAdd.CreateXmlDeclaration("1.0", null, null));
                                                    inputXmlDocAccountAdd.AppendChild(inputXmlDocAccountAdd.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                                    XmlElement outerElementAccountAdd = inputXmlDocAccountAdd.CreateElement("QBXML");
                                                    inputXmlDocAccountAdd.AppendChild(outerElementAccountAdd);
                                                    XmlElement childElementAccountAdd = inputXmlDocAccountAdd.CreateElement("QBXMLMsgsRq");
                                                    outerElementAccountAdd.AppendChild(childElementAccountAdd);
                                                    childElementAccountAdd.SetAttribute("onError", "stopOnError");
                                                    XmlElement ElementOfCheckAccountAdd = inputXmlDocAccountAdd.CreateElement("CustomerAddRq");
                                                    childElementAccountAdd.AppendChild(ElementOfCheckAccountAdd);
                                                    ElementOfCheckAccountAdd.SetAttribute("requestID", "1");
                                                    XmlElement ElementOfAccountAdd = inputXmlDocAccountAdd.CreateElement("CustomerAdd");
                                                    ElementOfCheckAccountAdd.AppendChild(ElementOfAccountAdd);
                                                    // Name is the segment as typed, untrimmed, so ' B'
                                                    // would be sent with its leading space.
                                                    XmlElement Name = inputXmlDocAccountAdd.CreateElement("Name");
                                                    Name.InnerText = ArrayParentFullName[intSubParent];
                                                    ElementOfAccountAdd.AppendChild(Name);

                                                    // Only levels below the top get a parent; level 0 is
                                                    // added with no ParentRef.
                                                    if (intSubParent > 0 && ArrayParentFullName[intSubParent] != null && ArrayParentFullName[intSubParent] != string.Empty)
                                                    {
                                                        XmlElement ParentRefFullnameOfAccountAdd = inputXmlDocAccountAdd.CreateElement("FullName");
                                                        // The parent path joins trimmed segments 0 through
                                                        // k-1, each followed by a colon: level 2 of 'A:B:C'
                                                        // gets parent 'A:B:', and level 1 gets 'A:'.
                                                        for (intLoop = 0; intLoop <= intSubParent - 1; intLoop++)
                                                        {
                                                            if (ArrayParentFullName[intLoop].Trim() != string.Empty)
                                                                ParentRefFullnameOfAccountAdd.InnerText = ParentRefFullnameOfAccountAdd.InnerText + ArrayParentFullName[intLoop].Trim() + ":";
                                                        }
                                                        // When every earlier segment was blank, no ParentRef
                                                        // element is written, and the level is added at the
                                                        // top.
                                                        if (ParentRefFullnameOfAccountAdd.InnerText != string.Empty)
                                                        {
                                                            XmlElement ElementOfParentForAccountAdd = inputXmlDocAccountAdd.CreateElement("ParentRef");
                                                            ElementOfAccountAdd.AppendChild(ElementOfParentForAccountAdd);
                                                            ElementOfParentForAccountAdd.AppendChild(ParentRefFullnameOfAccountAdd);
                                                        }
                                                    }

                                                    string inputstrCheckAccountAdd = inputXmlDocAccountAdd.OuterXml;
                                                    string outputxmlCheckAccontAdd = string.Empty;
                                                    try
                                                    {
                                                        // Same session handling as the query: desktop mode
                                                        // cycles the session, while the other mode reuses
                                                        // ticketvalue.
                                                        if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                                        {
                                                            CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                                                            outputxmlCheckAccontAdd = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputstrCheckAccountAdd);
                                                        }
                                                        else
                                                        {
                                                            outputxmlCheckAccontAdd = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputstrCheckAccountAdd);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // A failed add call is logged and no dialog is
                                                        // shown; the next level is still tried.
                                                        CommonUtilities.WriteErrorLog(ex.Message);
                                                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                    }
                                                    finally
                                                    {
                                                        // Only a non-empty add reply is parsed.
                                                        if (outputxmlCheckAccontAdd != string.Empty)
                                                        {
                                                            XmlDocument outputXMLCheckAccountDocAdd = new XmlDocument();
                                                            outputXMLCheckAccountDocAdd.LoadXml(outputxmlCheckAccontAdd);
                                                            foreach (XmlNode oNodeCheckAccountAddRs in outputXMLCheckAccountDocAdd.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerAddRs"))
                                                            {
                                                                // Only an Error severity on the add is shown, in a
                                                                // modal ErrorSummary carrying the reply's
                                                                // statusMessage. Warnings pass silently, and the
                                                                // loop goes on to the next level either way.
                                                                if (oNodeCheckAccountAddRs.Attributes["statusSeverity"].Value.ToString() == "Error")
                                                                {
                                                                    // ShowDialog blocks this loop until the user closes
                                                                    // the summary.
                                                                    ErrorSummary objErrorSummary = new ErrorSummary("New Customer could not be created into QuickBooks \n " + oNodeCheckAccountAddRs.Attributes["statusMessage"].Value.ToString() + "\n");
                                                                    objErrorSummary.ShowDialog();
                                                                }
                                                            }
                                                        }
                                                    }

                                                }



                                            }

                                        }

                                    }

                                }



                            }

                        }
                    }

                }
            // Returns the collection built in the first pass. The second pass never changes it, so
            // errors while creating parents do not remove entries.
            return Coll;
        }

    }
}
