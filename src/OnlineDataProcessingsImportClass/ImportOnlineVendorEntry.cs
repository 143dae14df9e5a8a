/*
 * Turns the rows of a DataTable into a collection of online vendor entries, checking each mapped
 * column against a length or format limit before copying it. GetInstance hands out one shared
 * instance, and ImportOnlineVendorData resets that instance's two public flags each time it
 * starts. For each row the method reports progress to the importer form's background worker, skips
 * rows whose cells are all null, then fills a vendor object field by field and adds it to the
 * collection. An overlong or invalid value opens a warning dialog whose answer can drop the row,
 * end the whole import with null, truncate the value, or silence all later prompts.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Between imports it holds only the two flags; all import state lives in local variables of
    /// ImportOnlineVendorData, so each call builds a fresh collection.
    /// </summary>
    public class ImportOnlineVendorEntry
    {
        /// <summary>
        /// Filled by GetInstance on its first call; later calls return this same object, so every
        /// caller that goes through GetInstance shares the flags below.
        /// </summary>
        static ImportOnlineVendorEntry m_ImportOnlineVendorEntry;
        /// <summary>
        /// Set once the user answers Abort in any warning dialog. From then on every overlong or
        /// invalid value is kept as it is, with no further dialog, for the rest of the current
        /// import. Reset to false when ImportOnlineVendorData starts, so it does not carry over to
        /// the next import.
        /// </summary>
        public bool isIgnoreAll;
        /// <summary>
        /// Cleared to false at the start of each import, together with isIgnoreAll.
        /// </summary>
        public bool isQuit;
        /// <summary>
        /// The constructor is public, so code can also create separate instances whose flags are
        /// independent of the one returned by GetInstance.
        /// </summary>
        public ImportOnlineVendorEntry()
        {
        }
        /// <summary>
        /// Creates the shared instance on the first call only; every later call returns that same
        /// object.
        /// </summary>
        public static ImportOnlineVendorEntry GetInstance()
        { 

            // The null test succeeds only before the first instance exists; after that the stored
            // object is reused for the life of the program.
            if (m_ImportOnlineVendorEntry == null)
            {
                m_ImportOnlineVendorEntry = new ImportOnlineVendorEntry();
            }
            return m_ImportOnlineVendorEntry;
        }
        /// <summary>
        /// Returns a new collection with one vendor per kept row, in table order. It returns null
        /// when the user answers No in any dialog or when the background worker has a cancel
        /// pending; in both cases the vendors built so far are dropped. An empty table yields an
        /// empty collection, not null.
        /// </summary>
        public OnlineVendorQBEntryCollection ImportOnlineVendorData(DataTable dt, ref string logDirectory)
        {
            // A vendor is added only after all of its fields pass. A row dropped by Cancel never
            // reaches the collection, so Collection.Count can be smaller than the row count.
            OnlineVendorQBEntryCollection Collection = new OnlineVendorQBEntryCollection();
            // Both flags are reset here, so answers given in an earlier import do not affect this
            // one.
            isIgnoreAll = false;
            isQuit = false;

            // One-based row position used for progress. It is incremented before the empty-row
            // check, so skipped and dropped rows still advance the progress display.
            int rowCount = 1;
            // The importer form must be open under the name TransactionImporter, and its
            // background worker is used for progress reports and cancellation checks. If no open
            // form has that name, the lookup returns null and this line throws before any row is
            // read.
            System.ComponentModel.BackgroundWorker backgroundWorkerProcessLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            // Rows are processed strictly in table order. Each pass either moves on to the next
            // row, adds one vendor, or leaves the method with null.
            foreach (DataRow row in dt.Rows)
            {
                // Cancellation is checked once per row, before any work on that row. A pending
                // cancel leads to the else branch at the bottom, which returns null.
                if (!backgroundWorkerProcessLoader.CancellationPending)
                {
                    // Pauses 100 ms per row, so a table of 600 rows spends at least a minute in
                    // these pauses alone.
                    System.Threading.Thread.Sleep(100);
                    // Integer percentage of the rows reached so far. For example, row 3 of 8 gives
                    // 300 / 8 = 37, and row 8 of 8 gives 100. Rows.Count is at least 1 inside the
                    // loop, so the divisor is never zero. ReportProgress throws unless the worker
                    // was set up to report progress.
                    backgroundWorkerProcessLoader.ReportProgress((rowCount * 100) / (dt.Rows.Count));
                    // Progress text built from the same counter, such as "3 of 8 records", stored
                    // on the shared utilities object.
                    DataProcessingBlocks.CommonUtilities.GetInstance().ValidateRowCount = rowCount + " of " + dt.Rows.Count + " records";
                    rowCount++;

                    // Empty-row check: the row is skipped only when every column is null. Any
                    // exception raised while checking is swallowed, and the row is then processed
                    // as usual.
                    try
                    {
                        // Counts the null cells in this row; the count is compared with the column
                        // total below.
                        int emptyColumnCount = 0;
                        bool isEmpty = false;
                        // isEmpty ends true only when the last column is null and all columns have
                        // been counted as null. With 3 columns all null, the count goes 1, 2, 3
                        // and isEmpty stays true at the third, so the row is skipped. With cells
                        // null, text, null, the count ends at 2 and the row is kept.
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            // IsNull is true only for a DBNull cell. Text such as an empty string
                            // or spaces counts as filled, so a row of blank strings is not skipped
                            // here.
                            isEmpty = row.IsNull(dt.Columns[j]);
                            if (isEmpty)
                            {
                                emptyColumnCount++;
                                // isEmpty is cleared until the count reaches the column total, so
                                // a null last column cannot by itself mark the row empty.
                                if (emptyColumnCount != dt.Columns.Count)
                                {
                                    isEmpty = false;
                                }
                            }
                        }
                        // Both conditions must hold. A table with no columns never enters the
                        // loop, leaves isEmpty false, and so keeps every row.
                        if (isEmpty && emptyColumnCount == dt.Columns.Count)
                        {
                            // Skips the row entirely; its progress was already reported above.
                            continue;
                        }
                    }
                    catch
                    {
                    }

                    // A fresh vendor for each row. A field is assigned only when its column exists
                    // and the cell text is non-empty, so a missing column or a null cell leaves
                    // the property at its default.
                    OnlineVendorQBEntry vendor = new OnlineVendorQBEntry();

                    // Each text field below follows the same pattern. The column must exist and
                    // its text must be non-empty; a null cell reads as DBNull, whose text is
                    // empty, so it is skipped too. Text within the limit is copied as is. Over the
                    // limit and before any Abort, a warning dialog decides: Cancel drops the whole
                    // row, No returns null for the whole import, Ignore truncates to the limit,
                    // and Abort keeps the full text and sets isIgnoreAll. Any other answer leaves
                    // the field unset.
                    if (dt.Columns.Contains("GivenName") && row["GivenName"].ToString() != string.Empty)
                    {
                        
                        // Limit is 25 characters. On "Ignore" the first 25 characters are kept. A
                        // 30-character name becomes its first 25.
                        if (row["GivenName"].ToString().Length > 25)
                        {
                            // After an earlier Abort, an overlong given name is copied in full
                            // without asking, so the stored value can exceed 25 characters.
                            if (!isIgnoreAll)
                            {
                                // The prompt shows the full value that was checked, and the answer
                                // decides the fate of the whole row, not just this field.
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This GivenName (" + row["GivenName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                // The answer is compared by its enum name, which Convert.ToString
                                // returns, so the branches match the DialogResult members Cancel,
                                // No, Ignore and Abort. The continue for Cancel jumps to the next
                                // row, which abandons the vendor built so far and adds nothing for
                                // this row.
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { vendor.GivenName = row["GivenName"].ToString().Substring(0, 25); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; vendor.GivenName = row["GivenName"].ToString(); }
                            }
                            else
                            {
                                // The full text is kept because isIgnoreAll was set by an Abort on
                                // this or an earlier row.
                                vendor.GivenName = row["GivenName"].ToString();
                            }                            
                        }
                        else { vendor.GivenName = row["GivenName"].ToString(); }
                    }

                    // A middle name of 25 characters or fewer is copied without a dialog; 26
                    // characters trigger the prompt.
                    if (dt.Columns.Contains("MiddleName") && row["MiddleName"].ToString() != string.Empty)
                    {
                        // Same 25-character limit and truncation as GivenName.
                        if (row["MiddleName"].ToString().Length > 25)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This MiddleName (" + row["MiddleName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                // The checks run in field order, so a Cancel here drops the row
                                // even though the given name was already accepted; the partly
                                // filled vendor is simply abandoned.
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { vendor.MiddleName = row["MiddleName"].ToString().Substring(0, 25); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; vendor.MiddleName = row["MiddleName"].ToString(); }
                            }
                            else
                            {
                                vendor.MiddleName = row["MiddleName"].ToString();
                            }
                        }
                        else { vendor.MiddleName = row["MiddleName"].ToString(); }
                    }

                    // This dialog appears only after the fields above have been read, so answers
                    // already given for the same row stay in effect, including an Abort that would
                    // suppress this prompt.
                    if (dt.Columns.Contains("Title") && row["Title"].ToString() != string.Empty)
                    {
                        // Same 25-character limit and truncation as GivenName.
                        if (row["Title"].ToString().Length > 25)
                        {
                            if (!isIgnoreAll)
                            {
                                // Same prompt as for the name fields above; the message names the
                                // field so the user can tell which value was too long.
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Title (" + row["Title"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                // A No answer here returns null at once, which also loses the
                                // vendors already collected for earlier rows.
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { vendor.Title = row["Title"].ToString().Substring(0, 25); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; vendor.Title = row["Title"].ToString(); }
                            }
                            else
                            {
                                vendor.Title = row["Title"].ToString();
                            }
                        }
                        else { vendor.Title = row["Title"].ToString(); }
                    }

                    if (dt.Columns.Contains("FamilyName") && row["FamilyName"].ToString() != string.Empty)
                    {
                        // Same 25-character limit and truncation as GivenName.
                        if (row["FamilyName"].ToString().Length > 25)
                        {
                            // When isIgnoreAll is already true, this branch skips the dialog and
                            // stores the family name at full length.
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This FamilyName (" + row["FamilyName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { vendor.FamilyName = row["FamilyName"].ToString().Substring(0, 25); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; vendor.FamilyName = row["FamilyName"].ToString(); }
                            }
                            else
                            {
                                vendor.FamilyName = row["FamilyName"].ToString();
                            }
                        }
                        else { vendor.FamilyName = row["FamilyName"].ToString(); }
                    }

                    // Suffix has the tightest limit of the name fields, 10 characters. On Ignore,
                    // a 14-character suffix keeps its first 10 characters; on Abort, all 14 are
                    // kept.
                    if (dt.Columns.Contains("Suffix") && row["Suffix"].ToString() != string.Empty)
                    {
                        if (row["Suffix"].ToString().Length > 10)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Suffix (" + row["Suffix"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { vendor.Suffix = row["Suffix"].ToString().Substring(0, 10); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; vendor.Suffix = row["Suffix"].ToString(); }
                            }
                            else
                            {
                                vendor.Suffix = row["Suffix"].ToString();
                            }
                        }
                        else { vendor.Suffix = row["Suffix"].ToString(); }
                    }

                    if (dt.Columns.Contains("CompanyName") && row["CompanyName"].ToString() != string.Empty)
                    {
                        // Limit is 50 characters, and "Ignore" keeps exactly 50.
                        if (row["CompanyName"].ToString().Length > 50)
                        {
                            // Answering Abort here stops the prompts for every later field and row
                            // of this import, not only for company names.
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This CompanyName (" + row["CompanyName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { vendor.CompanyName = row["CompanyName"].ToString().Substring(0, 50); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; vendor.CompanyName = row["CompanyName"].ToString(); }
                            }
                            else
                            {
                                vendor.CompanyName = row["CompanyName"].ToString();
                            }
                        }
                        else { vendor.CompanyName = row["CompanyName"].ToString(); }
                    }
                    

                    // Display names allow up to 100 characters; on Ignore, a 120-character value
                    // becomes its first 100.
                    if (dt.Columns.Contains("DisplayName") && row["DisplayName"].ToString() != string.Empty)
                    {
                        if (row["DisplayName"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This DisplayName (" + row["DisplayName"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { vendor.DisplayName = row["DisplayName"].ToString().Substring(0, 100); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; vendor.DisplayName = row["DisplayName"].ToString(); }
                            }
                            else
                            {
                                vendor.DisplayName = row["DisplayName"].ToString();
                            }
                        }
                        else { vendor.DisplayName = row["DisplayName"].ToString(); }
                    }

                    

                    // Active is stored as the raw cell text, with no check that it is a boolean
                    // word. Only its length can raise the dialog, at more than 100 characters.
                    if (dt.Columns.Contains("Active") && row["Active"].ToString() != string.Empty)
                    {
                        if (row["Active"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Active (" + row["Active"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { vendor.Active = row["Active"].ToString().Substring(0, 10); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; vendor.Active = row["Active"].ToString(); }
                            }
                            else
                            {
                                vendor.Active = row["Active"].ToString();
                            }
                        }
                        else { vendor.Active = row["Active"].ToString(); }
                    }

                    
                    // One telephone object gathers this row's primary, alternate, mobile and fax
                    // numbers. After all four are read, it is added to each vendor list whose
                    // number was set.
                    OnlineEntities.TelephoneNumber telephone = new OnlineEntities.TelephoneNumber();

                    // The phone-style fields share a 21-character limit; on Ignore, a 24-character
                    // number keeps its first 21.
                    if (dt.Columns.Contains("PrimaryPhone") && row["PrimaryPhone"].ToString() != string.Empty)
                    {
                        if (row["PrimaryPhone"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                // Each number gets its own prompt, so a row with four overlong
                                // numbers can show four dialogs unless the user answers Abort.
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This PrimaryPhone (" + row["PrimaryPhone"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { telephone.PrimaryPhone = row["PrimaryPhone"].ToString().Substring(0, 21); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; telephone.PrimaryPhone = row["PrimaryPhone"].ToString(); }
                            }
                            else
                            {
                                telephone.PrimaryPhone = row["PrimaryPhone"].ToString();
                            }
                        }
                        else { telephone.PrimaryPhone = row["PrimaryPhone"].ToString(); }
                    }

                    // The alternate phone uses the same 21-character limit as the primary phone.
                    if (dt.Columns.Contains("AlternatePhone") && row["AlternatePhone"].ToString() != string.Empty)
                    {
                        if (row["AlternatePhone"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This AlternatePhone (" + row["AlternatePhone"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { telephone.AlternatePhone = row["AlternatePhone"].ToString().Substring(0, 21); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; telephone.AlternatePhone = row["AlternatePhone"].ToString(); }
                            }
                            else
                            {
                                telephone.AlternatePhone = row["AlternatePhone"].ToString();
                            }
                        }
                        else { telephone.AlternatePhone = row["AlternatePhone"].ToString(); }
                    }

                    if (dt.Columns.Contains("Mobile") && row["Mobile"].ToString() != string.Empty)
                    {
                        if (row["Mobile"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Mobile (" + row["Mobile"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { telephone.Mobile = row["Mobile"].ToString().Substring(0, 21); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; telephone.Mobile = row["Mobile"].ToString(); }
                            }
                            else
                            {
                                telephone.Mobile = row["Mobile"].ToString();
                            }
                        }
                        else { telephone.Mobile = row["Mobile"].ToString(); }
                    }

                    // Fax is stored on the same telephone object as the other numbers, not
                    // directly on the vendor.
                    if (dt.Columns.Contains("Fax") && row["Fax"].ToString() != string.Empty)
                    {
                        if (row["Fax"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Fax (" + row["Fax"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { telephone.Fax = row["Fax"].ToString().Substring(0, 21); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; telephone.Fax = row["Fax"].ToString(); }
                            }
                            else
                            {
                                telephone.Fax = row["Fax"].ToString();
                            }
                        }
                        else { telephone.Fax = row["Fax"].ToString(); }
                    }

                    // Each list receives the telephone object only when its own number is present.
                    // For example, a row with a primary phone and a fax, but no alternate or
                    // mobile, adds the object to PrimaryPhone and Fax only, and that object
                    // carries both numbers.
                    if (telephone.PrimaryPhone != null)
                        vendor.PrimaryPhone.Add(telephone);
                    if (telephone.AlternatePhone != null)
                        vendor.AlternatePhone.Add(telephone);
                    if (telephone.Mobile != null)
                        vendor.Mobile.Add(telephone);
                    if (telephone.Fax != null)
                        vendor.Fax.Add(telephone);

                    // One email object carries both the email address and the web address of the
                    // row.
                    OnlineEntities.EmailAddressEmployee emailEmployee = new OnlineEntities.EmailAddressEmployee();

                    // Email addresses are limited to 100 characters and are cut to their first 100
                    // on Ignore.
                    if (dt.Columns.Contains("PrimaryEmailAddr") && row["PrimaryEmailAddr"].ToString() != string.Empty)
                    {
                        if (row["PrimaryEmailAddr"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This PrimaryEmailAddr (" + row["PrimaryEmailAddr"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { emailEmployee.EmailAddress = row["PrimaryEmailAddr"].ToString().Substring(0, 100); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; emailEmployee.EmailAddress = row["PrimaryEmailAddr"].ToString(); }
                            }
                            else
                            {
                                emailEmployee.EmailAddress = row["PrimaryEmailAddr"].ToString();
                            }
                        }
                        else { emailEmployee.EmailAddress = row["PrimaryEmailAddr"].ToString(); }
                    }

                    if (dt.Columns.Contains("WebAddr") && row["WebAddr"].ToString() != string.Empty)
                    {
                        // Limit is 1000 characters, and "Ignore" keeps exactly 1000.
                        if (row["WebAddr"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This WebAddr (" + row["WebAddr"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { emailEmployee.WebAddress = row["WebAddr"].ToString().Substring(0, 1000); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; emailEmployee.WebAddress = row["WebAddr"].ToString(); }
                            }
                            else
                            {
                                emailEmployee.WebAddress = row["WebAddr"].ToString();
                            }
                        }
                        else { emailEmployee.WebAddress = row["WebAddr"].ToString(); }
                    }

                    // As with phones, the object goes into PrimaryEmailAddr only if an email
                    // address was read, and into WebAddr only if a web address was read. A row
                    // with neither adds nothing to either list.
                    if (emailEmployee.EmailAddress != null)
                        vendor.PrimaryEmailAddr.Add(emailEmployee);
                    if (emailEmployee.WebAddress != null)
                        vendor.WebAddr.Add(emailEmployee);

                    // The billing address parts are collected into one address object, which is
                    // added at most once, after all parts are read.
                    OnlineEntities.BillAddr address = new OnlineEntities.BillAddr();

                    // The five address lines each allow 500 characters.
                    if (dt.Columns.Contains("BillAddr1") && row["BillAddr1"].ToString() != string.Empty)
                    {
                        // The 500-character limit is checked for each line separately, so five
                        // full lines can together hold 2500 characters.
                        if (row["BillAddr1"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddr1 (" + row["BillAddr1"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { address.BillLine1 = row["BillAddr1"].ToString().Substring(0, 500); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; address.BillLine1 = row["BillAddr1"].ToString(); }
                            }
                            else
                            {
                                address.BillLine1 = row["BillAddr1"].ToString();
                            }
                        }
                        else { address.BillLine1 = row["BillAddr1"].ToString(); }
                    }

                    if (dt.Columns.Contains("BillAddr2") && row["BillAddr2"].ToString() != string.Empty)
                    {
                        if (row["BillAddr2"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddr2 (" + row["BillAddr2"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { address.BillLine2 = row["BillAddr2"].ToString().Substring(0, 500); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; address.BillLine2 = row["BillAddr2"].ToString(); }
                            }
                            else
                            {
                                address.BillLine2 = row["BillAddr2"].ToString();
                            }
                        }
                        else { address.BillLine2 = row["BillAddr2"].ToString(); }
                    }

                    if (dt.Columns.Contains("BillAddr3") && row["BillAddr3"].ToString() != string.Empty)
                    {
                        if (row["BillAddr3"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddr3 (" + row["BillAddr3"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { address.BillLine3 = row["BillAddr3"].ToString().Substring(0, 500); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; address.BillLine3 = row["BillAddr3"].ToString(); }
                            }
                            else
                            {
                                address.BillLine3 = row["BillAddr3"].ToString();
                            }
                        }
                        else { address.BillLine3 = row["BillAddr3"].ToString(); }
                    }

                    if (dt.Columns.Contains("BillAddr4") && row["BillAddr4"].ToString() != string.Empty)
                    {
                        if (row["BillAddr4"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddr4 (" + row["BillAddr4"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { address.BillLine4 = row["BillAddr4"].ToString().Substring(0, 500); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; address.BillLine4 = row["BillAddr4"].ToString(); }
                            }
                            else
                            {
                                address.BillLine4 = row["BillAddr4"].ToString();
                            }
                        }
                        else { address.BillLine4 = row["BillAddr4"].ToString(); }
                    }

                    if (dt.Columns.Contains("BillAddr5") && row["BillAddr5"].ToString() != string.Empty)
                    {
                        if (row["BillAddr5"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddr5 (" + row["BillAddr5"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { address.BillLine5 = row["BillAddr5"].ToString().Substring(0, 500); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; address.BillLine5 = row["BillAddr5"].ToString(); }
                            }
                            else
                            {
                                address.BillLine5 = row["BillAddr5"].ToString();
                            }
                        }
                        else { address.BillLine5 = row["BillAddr5"].ToString(); }
                    }

                    // City and country each allow 255 characters.
                    if (dt.Columns.Contains("BillCity") && row["BillCity"].ToString() != string.Empty)
                    {
                        if (row["BillCity"].ToString().Length > 255)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillCity (" + row["BillCity"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { address.BillCity = row["BillCity"].ToString().Substring(0, 255); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; address.BillCity = row["BillCity"].ToString(); }
                            }
                            else
                            {
                                address.BillCity = row["BillCity"].ToString();
                            }
                        }
                        else { address.BillCity = row["BillCity"].ToString(); }
                    }

                    if (dt.Columns.Contains("BillCountry") && row["BillCountry"].ToString() != string.Empty)
                    {
                        if (row["BillCountry"].ToString().Length > 255)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillCountry (" + row["BillCountry"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { address.BillCountry = row["BillCountry"].ToString().Substring(0, 255); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; address.BillCountry = row["BillCountry"].ToString(); }
                            }
                            else
                            {
                                address.BillCountry = row["BillCountry"].ToString();
                            }
                        }
                        else { address.BillCountry = row["BillCountry"].ToString(); }
                    }

                    // Postal codes allow 31 characters; on Ignore, a 35-character code becomes its
                    // first 31.
                    if (dt.Columns.Contains("BillPostalCode") && row["BillPostalCode"].ToString() != string.Empty)
                    {
                        if (row["BillPostalCode"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillPostalCode (" + row["BillPostalCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { address.BillPostalCode = row["BillPostalCode"].ToString().Substring(0, 31); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; address.BillPostalCode = row["BillPostalCode"].ToString(); }
                            }
                            else
                            {
                                address.BillPostalCode = row["BillPostalCode"].ToString();
                            }
                        }
                        else { address.BillPostalCode = row["BillPostalCode"].ToString(); }
                    }

                    // The address note allows 1000 characters.
                    if (dt.Columns.Contains("BillNote") && row["BillNote"].ToString() != string.Empty)
                    {
                        if (row["BillNote"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillNote (" + row["BillNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { address.BillNote = row["BillNote"].ToString().Substring(0, 1000); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; address.BillNote = row["BillNote"].ToString(); }
                            }
                            else
                            {
                                address.BillNote = row["BillNote"].ToString();
                            }
                        }
                        else { address.BillNote = row["BillNote"].ToString(); }
                    }

                    // The source column is BillAddrSubDivisionCode, but the value goes into
                    // BillCountrySubDivisionCode, with a 255-character limit.
                    if (dt.Columns.Contains("BillAddrSubDivisionCode") && row["BillAddrSubDivisionCode"].ToString() != string.Empty)
                    {
                        if (row["BillAddrSubDivisionCode"].ToString().Length > 255)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrSubDivisionCode (" + row["BillAddrSubDivisionCode"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { address.BillCountrySubDivisionCode = row["BillAddrSubDivisionCode"].ToString().Substring(0, 255); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; address.BillCountrySubDivisionCode = row["BillAddrSubDivisionCode"].ToString(); }
                            }
                            else
                            {
                                address.BillCountrySubDivisionCode = row["BillAddrSubDivisionCode"].ToString();
                            }
                        }
                        else { address.BillCountrySubDivisionCode = row["BillAddrSubDivisionCode"].ToString(); }
                    }

                    // Latitude and longitude are kept as text. Only their length is checked, up to
                    // 1000 characters, not whether they are numbers.
                    if (dt.Columns.Contains("BillAddrLat") && row["BillAddrLat"].ToString() != string.Empty)
                    {
                        if (row["BillAddrLat"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLat (" + row["BillAddrLat"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { address.BillAddrLat = row["BillAddrLat"].ToString().Substring(0, 1000); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; address.BillAddrLat = row["BillAddrLat"].ToString(); }
                            }
                            else
                            {
                                address.BillAddrLat = row["BillAddrLat"].ToString();
                            }
                        }
                        else { address.BillAddrLat = row["BillAddrLat"].ToString(); };
                    }

                    if (dt.Columns.Contains("BillAddrLong") && row["BillAddrLong"].ToString() != string.Empty)
                    {
                        if (row["BillAddrLong"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This BillAddrLong (" + row["BillAddrLong"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { address.BillAddrLong = row["BillAddrLong"].ToString().Substring(0, 1000); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; address.BillAddrLong = row["BillAddrLong"].ToString(); }
                            }
                            else
                            { 
                                address.BillAddrLong = row["BillAddrLong"].ToString();
                            }
                        }
                        else { address.BillAddrLong = row["BillAddrLong"].ToString(); }
                    }

                    // The address is added only when at least one of the lines, the city, country,
                    // note or postal code is set. Subdivision code, latitude and longitude are not
                    // part of this test, so a row that has only those adds no BillAddr entry.
                    if (address.BillLine1 != null || address.BillLine2 != null || address.BillLine3 != null || address.BillLine4 != null
                     || address.BillLine5 != null || address.BillCity != null || address.BillCountry != null || address.BillNote != null
                     || address.BillPostalCode != null)
                        vendor.BillAddr.Add(address);

                    // Other contact info uses the 21-character phone limit. It is stored on the
                    // telephone object from above, which may already have been added to the phone
                    // lists by this point.
                    if (dt.Columns.Contains("OtherContactInfo") && row["OtherContactInfo"].ToString() != string.Empty)
                    {
                        if (row["OtherContactInfo"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This OtherContactInfo (" + row["OtherContactInfo"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { telephone.OtherContactInfo = row["OtherContactInfo"].ToString().Substring(0, 21); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; telephone.OtherContactInfo = row["OtherContactInfo"].ToString(); }
                            }
                            else
                            {
                                telephone.OtherContactInfo = row["OtherContactInfo"].ToString();
                            }
                        }
                        else { telephone.OtherContactInfo = row["OtherContactInfo"].ToString(); }
                    }

                    // Added to OtherContactInfo only when this field was read; the object also
                    // carries any phone numbers read earlier.
                    if (telephone.OtherContactInfo != null)
                        vendor.OtherContactInfo.Add(telephone);

                    // The tax identifier allows 15 characters; on Ignore, a 20-character value
                    // keeps its first 15.
                    if (dt.Columns.Contains("TaxIdentifier") && row["TaxIdentifier"].ToString() != string.Empty)
                    {
                        if (row["TaxIdentifier"].ToString().Length > 15)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This TaxIdentifier (" + row["TaxIdentifier"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks" +
                                    ".If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { vendor.TaxIdentifier = row["TaxIdentifier"].ToString().Substring(0, 15); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; vendor.TaxIdentifier = row["TaxIdentifier"].ToString(); }
                            }
                            else
                            {
                                vendor.TaxIdentifier = row["TaxIdentifier"].ToString();
                            }
                        }
                        else { vendor.TaxIdentifier = row["TaxIdentifier"].ToString(); }
                    }

                    // The term name is held in a CustomerRef object.
                    OnlineEntities.CustomerRef cus = new OnlineEntities.CustomerRef();

                    // Term names allow up to 100 characters.
                    if (dt.Columns.Contains("TermRef") && row["TermRef"].ToString() != string.Empty)
                    {
                        if (row["TermRef"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This TermRef (" + row["TermRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { cus.Name = row["TermRef"].ToString().Substring(0, 100); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; cus.Name = row["TermRef"].ToString(); }
                            }
                            else
                            {
                                cus.Name = row["TermRef"].ToString();
                            }
                        }
                        else { cus.Name = row["TermRef"].ToString(); }
                    }

                    // Added unconditionally: when the row has no term, the list still gets a
                    // CustomerRef whose Name was never set.
                    vendor.TermRef.Add(cus);

                    // An empty cell reads as DBNull rather than null, so whenever the column
                    // exists AcctNum is assigned, as an empty string for a null cell. No length
                    // limit applies to this field.
                    if (dt.Columns.Contains("AcctNum") && row["AcctNum"] != null)
                    {
                        vendor.AcctNum = row["AcctNum"].ToString();
                    }                    

                    // Vendor1099 accepts a number or the words true and false. The text "<None>",
                    // matched with exact case, and empty text both leave the field unset.
                    if (dt.Columns.Contains("Vendor1099"))
                    {
                        if (row["Vendor1099"].ToString() != "<None>" && row["Vendor1099"].ToString() != string.Empty)
                        {
                            int b = 0;
                            // Numeric text maps to true when it is above zero and to false
                            // otherwise: "1" and "12" give "true", while "0" and "-3" give
                            // "false". Text that is not an int, such as "1.5", goes to the word
                            // check.
                            bool val = int.TryParse(row["Vendor1099"].ToString(),out b);
                            if (val)
                            {
                                // Convert.ToInt32 parses the same text that TryParse already
                                // accepted, so it cannot fail here.
                                vendor.Vendor1099 = (Convert.ToInt32(row["Vendor1099"].ToString()) > 0 ? "true" : "false");
                            }
                            else
                            {
                                string msg = string.Empty;
                               
                                // The words match regardless of case and are stored lower-cased,
                                // so "TRUE" becomes "true". Any other text sets msg and leads to
                                // the dialog.
                                if (row["Vendor1099"].ToString().ToLower() == "true") { vendor.Vendor1099 = row["Vendor1099"].ToString().ToLower(); }
                                else if (row["Vendor1099"].ToString().ToLower() == "false") { vendor.Vendor1099 = row["Vendor1099"].ToString().ToLower();}
                                else msg = "invalid";
                                // msg serves only as a marker: it stays empty when a valid word
                                // was found.
                                if (msg != string.Empty)
                                {
                                    {
                                        // For an invalid 1099 value, Ignore and Abort both keep
                                        // the original text unchanged rather than dropping it;
                                        // Cancel and No act as they do for the length checks.
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Vendor1099 (" + row["Vendor1099"].ToString() + ") is invalid for this mapping." +
                                                "If you press cancel this record will not be added to QuickBooks." +
                                                "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel") { continue; }
                                            else if (Convert.ToString(result) == "No") { return null; }
                                            else if (Convert.ToString(result) == "Ignore") { vendor.Vendor1099 = row["Vendor1099"].ToString(); }
                                            else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; vendor.Vendor1099 = row["Vendor1099"].ToString(); }
                                        }
                                        else
                                        {
                                            vendor.Vendor1099 = row["Vendor1099"].ToString();
                                        }
                                    }
                                }
                            }                            
                        }
                    }

                    // Balance must parse as a decimal under the current culture; a non-empty cell
                    // that does not parse opens the dialog.
                    if (dt.Columns.Contains("Balance") && row["Balance"].ToString() != string.Empty)
                    {
                        decimal outString;
                        // A parsed balance is reformatted with at least eight integer digits and
                        // exactly two decimals: "1234.5" becomes "00001234.50", "-42" becomes
                        // "-00000042.00", and "123456789" keeps all nine digits as "123456789.00".
                        bool status = decimal.TryParse(row["Balance"].ToString(), out outString);
                        if (!status)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This Balance( " + row["Balance"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                // Ignore and Abort store the unparsed text as the balance,
                                // unchanged.
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { vendor.Balance = row["Balance"].ToString(); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; vendor.Balance = row["Balance"].ToString(); }
                            }
                            else
                            {
                                // After an Abort, any later balance that does not parse is stored
                                // as raw text without a dialog.
                                vendor.Balance = row["Balance"].ToString();
                            }
                        }
                        else { vendor.Balance = string.Format("{0:00000000.00}", Convert.ToDouble(row["Balance"].ToString())); }
                    }

                    // The currency name allows 100 characters and is held in a CurrencyRef.
                    OnlineEntities.CurrencyRef currency = new OnlineEntities.CurrencyRef();

                    if (dt.Columns.Contains("CurrencyRef") && row["CurrencyRef"].ToString() != string.Empty)
                    {
                        if (row["CurrencyRef"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This CurrencyRef (" + row["CurrencyRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { currency.Name = row["CurrencyRef"].ToString().Substring(0, 100); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; currency.Name = row["CurrencyRef"].ToString(); }
                            }
                            else
                            {
                                currency.Name = row["CurrencyRef"].ToString();
                            }
                        }
                        else { currency.Name = row["CurrencyRef"].ToString(); }
                    }

                    // Like the term, the currency is added even when the row has none, which gives
                    // an entry whose Name was never set.
                    vendor.CurrencyRef.Add(currency);

                    // The payable account name allows only 30 characters; on Ignore, a
                    // 36-character name becomes its first 30.
                    OnlineEntities.APAccountRef ap = new OnlineEntities.APAccountRef();

                    if (dt.Columns.Contains("APAccountRef") && row["APAccountRef"].ToString() != string.Empty)
                    {
                        if (row["APAccountRef"].ToString().Length > 30)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = DataProcessingBlocks.CommonUtilities.ShowMessage("This APAccountRef (" + row["APAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks." +
                                    "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                // As for every field, a No answer here ends the whole import with
                                // null.
                                if (Convert.ToString(result) == "Cancel") { continue; }
                                else if (Convert.ToString(result) == "No") { return null; }
                                else if (Convert.ToString(result) == "Ignore") { ap.Name = row["APAccountRef"].ToString().Substring(0, 30); }
                                else if (Convert.ToString(result) == "Abort") { isIgnoreAll = true; ap.Name = row["APAccountRef"].ToString(); }
                            }
                            else
                            {
                                ap.Name = row["APAccountRef"].ToString();
                            }
                        }
                        else { ap.Name = row["APAccountRef"].ToString(); }
                    }

                    // Unlike the term and the currency, the account is added only when a name was
                    // read.
                    if (ap.Name != null)
                        vendor.APAccountRef.Add(ap);

                    

                    // Reached only when no dialog answered Cancel or No for this row; the row's
                    // vendor is appended in table order.
                    Collection.Add(vendor);

                }
                else
                {
                    // A cancel requested on the background worker ends the import with null.
                    // Vendors already built are discarded, and rows not yet reached are never
                    // read.
                    return null;
                }
            }

            // Every row was visited. Rows that were all null or were dropped by Cancel have no
            // vendor in the result.
            return Collection;
        }
    }
}
