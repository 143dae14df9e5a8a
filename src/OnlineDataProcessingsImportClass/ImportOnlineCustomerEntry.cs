/*
 * Turns each row of an imported DataTable into an OnlineCustomerQBEntry and collects the entries
 * into an OnlineCustomerQBEntryCollection. One method walks the rows in order. For each row it
 * reports progress through the background worker of the open TransactionImporter form, skips rows
 * whose cells are all null, and reads a fixed list of named columns, each only when the table has
 * it. A value over its length limit, an unparsable opening balance or an unreadable opening
 * balance date raises a prompt; the answer can skip the row, end the import with null, shorten the
 * value, or keep it and silence later prompts through isIgnoreAll. Phones, email and web address,
 * tax, billing and shipping addresses, the parent reference and other references are built as
 * nested objects and attached to the entry before it is added to the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using OnlineEntities;
using DataProcessingBlocks;
using System.ComponentModel;
using System.Threading;


namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Pairs one lazily created shared instance with the prompt state of an import. The flags are
    /// instance fields, so every caller that goes through GetInstance sees and changes the same
    /// isIgnoreAll and isQuit values.
    /// </summary>
    public class ImportOnlineCustomerEntry
    {
        /// <summary>
        /// Backing field for GetInstance. It stays null until the first call and then holds the one
        /// shared object for the rest of the process.
        /// </summary>
        static ImportOnlineCustomerEntry m_ImportOnlineCustomerEntry;
        /// <summary>
        /// The constructor is public, so code can still create separate instances whose flags are
        /// independent of the shared one returned by GetInstance.
        /// </summary>
        public ImportOnlineCustomerEntry()
        {
        }

        /// <summary>
        /// Builds the instance on the first call and hands back that same object on every later
        /// call, so state left on it by one import is visible to the next caller until
        /// ImportOnlinecustomerData resets it.
        /// </summary>
        public static ImportOnlineCustomerEntry GetInstance()
        {
            if (m_ImportOnlineCustomerEntry == null)
            {
                m_ImportOnlineCustomerEntry = new ImportOnlineCustomerEntry();
            }
            return m_ImportOnlineCustomerEntry;
        }
        /// <summary>
        /// Becomes true when the user answers Abort to any prompt. From then on, every over-long or
        /// invalid value in the same call is kept whole and no further prompt appears, for the rest
        /// of the current row and all remaining rows.
        /// </summary>
        public bool isIgnoreAll = false;
        /// <summary>
        /// Cleared together with isIgnoreAll at the start of each import. The method shown here
        /// does not change it after that.
        /// </summary>
        public bool isQuit = false;

        /// <summary>
        /// Returns null in two cases: the user answers No to any prompt, or a cancellation is
        /// pending when the next row is reached. In both cases every entry gathered so far is
        /// dropped. Otherwise it returns one entry per row that was neither all-null nor skipped
        /// with Cancel. An empty table gives an empty collection. Exceptions raised while a field
        /// is converted, such as from Convert.ToBoolean, are not caught inside the row loop and
        /// leave the method.
        /// </summary>
        public OnlineCustomerQBEntryCollection ImportOnlinecustomerData(DataTable dt, ref string logDirectory)
        {
            // Entries are appended here in table order. The collection reaches the caller only if
            // the loop finishes without a No answer or a cancellation.
            OnlineCustomerQBEntryCollection wupDta = new OnlineCustomerQBEntryCollection();

            // Both flags restart at false, so an Abort given during an earlier import on the
            // shared instance does not suppress prompts in this one.
            isIgnoreAll = false;
            isQuit = false;

            // One-based number of the row being handled. It drives both the progress percentage
            // and the status text. It advances before the empty-row check, so rows that are later
            // skipped still move the progress forward.
            int rowCount = 1;
            // Finds the open form named TransactionImporter and takes its worker, so the form must
            // be open when this runs. Application.OpenForms returns null for a name it does not
            // hold, and the member access would then throw. ReportProgress also needs the worker's
            // WorkerReportsProgress setting to be on, or it throws InvalidOperationException.
            BackgroundWorker bw = (BackgroundWorker)((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            // Receives the date found by DateTime.TryParse. It is declared once outside the loop,
            // so it keeps the previous row's value until a later row with an opening balance date
            // overwrites it.
            DateTime result = new DateTime();
            // Raw OpenBalanceDate text of the current row. It is reassigned only when a row has
            // non-empty text in that column, and it is what gets stored when the date cannot be
            // read.
            string datevalue = string.Empty;

            // Rows are handled strictly in table order. How a later row is treated can therefore
            // depend on an Abort given on an earlier row, because isIgnoreAll carries over between
            // rows.
            foreach (DataRow row in dt.Rows)
            {
                // Cancellation is checked once per row before any work. A request that arrives
                // while a row is being built lets that row finish; it is seen when the next row is
                // reached, and the else branch then returns null.
                if (!bw.CancellationPending)
                {
                    // Waits 100 milliseconds for every row, including rows that are about to be
                    // skipped. A table of 50 rows therefore spends at least five seconds in these
                    // pauses alone.
                    Thread.Sleep(100);
                    // Integer percentage of rows reached. For the 3rd of 8 rows, 3 * 100 / 8 gives
                    // 37. The last row always reports 100. The division cannot be by zero, because
                    // the loop body only runs when the table has at least one row.
                    bw.ReportProgress(rowCount * 100 / dt.Rows.Count);
                    // Status text shared through CommonUtilities, for example "3 of 8 records". It
                    // is written before rowCount is incremented, so it shows the current row's own
                    // one-based position.
                    CommonUtilities.GetInstance().ValidateRowCount = rowCount + " of " + dt.Rows.Count + " records";
                    rowCount++;
                    // Best-effort check: any exception raised while testing for an empty row is
                    // swallowed, and the row is then processed like any other.
                    try
                    {
                        int columnCount = 0;
                        var rowheader = false;
                        // Counts null cells across the columns. rowheader stays true only when the
                        // last column is null and the running count has reached the column total,
                        // which happens only when every cell is null. With three columns all null,
                        // counts 1 and 2 reset the flag to false, and count 3 equals the total and
                        // keeps it true. If any one cell holds a value, the count ends below three
                        // and the row is kept.
                        for (int col = 0; col < dt.Columns.Count; col++)
                        {
                            // IsNull is true only for DBNull cells. An empty string or whitespace
                            // counts as a value, so a row of blank strings is not skipped by this
                            // check.
                            rowheader = row.IsNull(dt.Columns[col]);
                            if (rowheader == true)
                            {
                                columnCount += 1;
                                if (columnCount != dt.Columns.Count)
                                {
                                    rowheader = false;
                                }
                            }
                        }
                        // Skips a row made wholly of null cells without creating an entry; its
                        // progress has already been reported. A table with no columns never sets
                        // rowheader, so each of its rows goes on to produce an entry with nothing
                        // set.
                        if (rowheader == true && columnCount == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch
                    {
                    }
                    // A fresh entry for each row. It is added to the result only after the last
                    // field is read, so a Cancel at any field discards everything already set on
                    // it.
                    OnlineCustomerQBEntry Data = new OnlineCustomerQBEntry();

                    // Field blocks below share one shape. A missing column or empty text leaves
                    // the property unset. Text within the limit is copied as is. Longer text
                    // either prompts or, once isIgnoreAll is set, is kept whole. GivenName allows
                    // 25 characters, so a 30-character name answered with Ignore keeps its first
                    // 25.
                    if (dt.Columns.Contains("GivenName"))
                    {
                        // ToString on a DBNull cell gives an empty string, so null cells are
                        // handled exactly like empty text and leave GivenName unset.
                        if (row["GivenName"].ToString() != "")
                        {
                            if (row["GivenName"].ToString().Length > 25)
                            {
                                // Once isIgnoreAll is true, the over-long value is copied whole
                                // and no prompt appears.
                                if (!isIgnoreAll)
                                {
                                    // Only Cancel, No, Ignore and Abort are acted on below. Any
                                    // other result sets nothing, and the row goes on with
                                    // GivenName left unset.
                                    DialogResult result1 = CommonUtilities.ShowMessage("This GivenName (" + row["GivenName"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    // Answers are matched by comparing enum names as strings,
                                    // which picks the same branch as comparing the values. Cancel
                                    // moves to the next row, and the entry under construction is
                                    // dropped.
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    // No ends the whole import at once: the method returns null,
                                    // and every entry gathered from earlier rows is lost.
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    // Ignore shortens the text to the limit. Substring(0, 25)
                                    // keeps the characters at positions 0 through 24, and the rest
                                    // is discarded without notice.
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.GivenName = row["GivenName"].ToString().Substring(0, 25); }
                                    // Abort keeps the full text and turns on isIgnoreAll. That
                                    // stops prompts for every later field of this row and for all
                                    // remaining rows in this call.
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.GivenName = row["GivenName"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.GivenName = row["GivenName"].ToString();
                                }
                            }
                            else
                            {
                                Data.GivenName = row["GivenName"].ToString();
                            }

                        }
                    }
                    // MiddleName uses the same 25-character limit as GivenName. After an Abort on
                    // GivenName, even a long middle name is copied here without a prompt.
                    if (dt.Columns.Contains("MiddleName"))
                    {
                        if (row["MiddleName"].ToString() != "")
                        {
                            if (row["MiddleName"].ToString().Length > 25)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This MiddleName (" + row["MiddleName"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    // A Cancel at this point also throws away a GivenName already
                                    // accepted for the row, because nothing is added until the row
                                    // ends.
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.MiddleName = row["MiddleName"].ToString().Substring(0, 25); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.MiddleName = row["MiddleName"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.MiddleName = row["MiddleName"].ToString();

                                }
                            }
                            else
                            {
                                Data.MiddleName = row["MiddleName"].ToString();

                            }
                        }
                    }
                    // Title is capped at 25 as well. Its prompt comes after both name prompts, so
                    // answering Cancel here discards the whole row even though those names passed.
                    if (dt.Columns.Contains("Title"))
                    {
                        if (row["Title"].ToString() != "")
                        {
                            if (row["Title"].ToString().Length > 25)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Title (" + row["Title"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.Title = row["Title"].ToString().Substring(0, 25); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.Title = row["Title"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.Title = row["Title"].ToString();

                                }
                            }
                            else
                            {
                                Data.Title = row["Title"].ToString();

                            }
                        }
                    }
                    // FamilyName keeps the 25-character cap. A 40-character surname answered with
                    // Ignore becomes its first 25 characters. With Abort it is kept at 40 and
                    // later fields stop prompting.
                    if (dt.Columns.Contains("FamilyName"))
                    {
                        if (row["FamilyName"].ToString() != "")
                        {
                            if (row["FamilyName"].ToString().Length > 25)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This FamilyName (" + row["FamilyName"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.FamilyName = row["FamilyName"].ToString().Substring(0, 25); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.FamilyName = row["FamilyName"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.FamilyName = row["FamilyName"].ToString();

                                }
                            }
                            else
                            {
                                Data.FamilyName = row["FamilyName"].ToString();

                            }

                        }
                    }
                    // Suffix has the tightest limit, 10 characters. A 14-character suffix answered
                    // with Ignore becomes its first 10 characters. Empty or missing text leaves it
                    // unset.
                    if (dt.Columns.Contains("Suffix"))
                    {
                        if (row["Suffix"].ToString() != "")
                        {
                            if (row["Suffix"].ToString().Length > 10)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Suffix (" + row["Suffix"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.Suffix = row["Suffix"].ToString().Substring(0, 10); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.Suffix = row["Suffix"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.Suffix = row["Suffix"].ToString();

                                }
                            }
                            else
                            {
                                Data.Suffix = row["Suffix"].ToString();

                            }
                        }
                    }
                    // FullyQualifiedName allows 200 characters. The stored value, shortened or
                    // not, is split on colons further down to build the parent reference and the
                    // display name. Shortening it with Ignore can therefore cut into the segments
                    // used there.
                    if (dt.Columns.Contains("FullyQualifiedName"))
                    {
                        if (row["FullyQualifiedName"].ToString() != "")
                        {
                            // Length is measured on the whole colon-separated path, not on each
                            // segment, so a deep path can exceed 200 even when every part is
                            // short.
                            if (row["FullyQualifiedName"].ToString().Length > 200)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This FullyQualifiedName (" + row["FullyQualifiedName"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.FullyQualifiedName = row["FullyQualifiedName"].ToString().Substring(0, 200); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.FullyQualifiedName = row["FullyQualifiedName"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.FullyQualifiedName = row["FullyQualifiedName"].ToString();

                                }
                            }
                            else
                            {
                                Data.FullyQualifiedName = row["FullyQualifiedName"].ToString();

                            }

                        }
                    }
                    // CompanyName allows 50 characters. A 60-character company name answered with
                    // Ignore keeps its first 50.
                    if (dt.Columns.Contains("CompanyName"))
                    {
                        if (row["CompanyName"].ToString() != "")
                        {
                            if (row["CompanyName"].ToString().Length > 50)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This CompanyName (" + row["CompanyName"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.CompanyName = row["CompanyName"].ToString().Substring(0, 50); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.CompanyName = row["CompanyName"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.CompanyName = row["CompanyName"].ToString();

                                }
                            }
                            else
                            {
                                Data.CompanyName = row["CompanyName"].ToString();

                            }

                        }
                    }
                    // DisplayName allows 100 characters. The value stored here can still be
                    // replaced later: a FullyQualifiedName containing a colon overwrites
                    // DisplayName with its last segment, whatever answer was given to this prompt.
                    if (dt.Columns.Contains("DisplayName"))
                    {
                        if (row["DisplayName"].ToString() != "")
                        {
                            if (row["DisplayName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This DisplayName (" + row["DisplayName"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.DisplayName = row["DisplayName"].ToString().Substring(0, 100); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.DisplayName = row["DisplayName"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.DisplayName = row["DisplayName"].ToString();

                                }
                            }
                            else
                            {
                                Data.DisplayName = row["DisplayName"].ToString();

                            }
                        }
                    }
                    // IsActive is kept as text, not converted to a boolean. Any non-empty value of
                    // up to 100 characters is stored as written, and its meaning is left to
                    // whoever reads the entry.
                    if (dt.Columns.Contains("IsActive"))
                    {
                        if (row["IsActive"].ToString() != "")
                        {
                            if (row["IsActive"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This IsActive (" + row["IsActive"].ToString() + ") is exceeded " + "maximum length of quickbooks " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.IsActive = row["IsActive"].ToString().Substring(0, 10); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.IsActive = row["IsActive"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.IsActive = row["IsActive"].ToString();
                                }
                            }
                            else
                            {
                                Data.IsActive = row["IsActive"].ToString();
                            }

                        }
                    }
                    // One TelephoneNumber gathers all four phone columns of the row. Each of the
                    // four phone lists later receives this same object when its matching field is
                    // set.
                    TelephoneNumber phone = new TelephoneNumber();
                    // PrimaryPhone allows 21 characters. Formatting characters such as spaces and
                    // dashes count toward the length, since the text is not cleaned first.
                    if (dt.Columns.Contains("PrimaryPhone"))
                    {
                        if (row["PrimaryPhone"].ToString() != "")
                        {
                            if (row["PrimaryPhone"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This PrimaryPhone (" + row["PrimaryPhone"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { phone.PrimaryPhone = row["PrimaryPhone"].ToString().Substring(0, 21); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        phone.PrimaryPhone = row["PrimaryPhone"].ToString();
                                    }
                                }
                                else
                                {
                                    phone.PrimaryPhone = row["PrimaryPhone"].ToString();

                                }
                            }
                            else
                            {
                                phone.PrimaryPhone = row["PrimaryPhone"].ToString();

                            }
                        }
                    }
                    // AlternatePhone also allows 21 characters and writes to the same shared phone
                    // object as PrimaryPhone.
                    if (dt.Columns.Contains("AlternatePhone"))
                    {
                        if (row["AlternatePhone"].ToString() != "")
                        {
                            if (row["AlternatePhone"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This AlternatePhone (" + row["AlternatePhone"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { phone.AlternatePhone = row["AlternatePhone"].ToString().Substring(0, 21); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        phone.AlternatePhone = row["AlternatePhone"].ToString();
                                    }
                                }
                                else
                                {
                                    phone.AlternatePhone = row["AlternatePhone"].ToString();

                                }
                            }
                            else
                            {
                                phone.AlternatePhone = row["AlternatePhone"].ToString();

                            }
                        }
                    }
                    // Mobile follows the same 21-character rule. An Abort given here still lets
                    // Fax and every later field through without prompting.
                    if (dt.Columns.Contains("Mobile"))
                    {
                        if (row["Mobile"].ToString() != "")
                        {
                            if (row["Mobile"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Mobile (" + row["Mobile"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { phone.Mobile = row["Mobile"].ToString().Substring(0, 21); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        phone.Mobile = row["Mobile"].ToString();
                                    }
                                }
                                else
                                {
                                    phone.Mobile = row["Mobile"].ToString();

                                }
                            }
                            else
                            {
                                phone.Mobile = row["Mobile"].ToString();

                            }
                        }
                    }

                    // Fax caps at 21 like the other phones. A Cancel here drops the whole row even
                    // though the earlier phone fields were accepted.
                    if (dt.Columns.Contains("Fax"))
                    {
                        if (row["Fax"].ToString() != "")
                        {
                            if (row["Fax"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Fax (" + row["Fax"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { phone.Fax = row["Fax"].ToString().Substring(0, 21); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        phone.Fax = row["Fax"].ToString();
                                    }
                                }
                                else
                                {
                                    phone.Fax = row["Fax"].ToString();

                                }
                            }
                            else
                            {
                                phone.Fax = row["Fax"].ToString();

                            }

                        }
                    }
                    // A phone field stays null unless its column had non-empty text, so only
                    // numbers that were set put the phone object into their list. A row with a
                    // primary number and a fax puts the same object into both PrimaryPhone and
                    // Fax, carrying both numbers each time.
                    if (phone.PrimaryPhone != null)
                    {
                        Data.PrimaryPhone.Add(phone);
                    }
                    if (phone.AlternatePhone != null)
                    {
                        Data.AlternatePhone.Add(phone);
                    }
                    if (phone.Mobile != null)
                    {
                        Data.Mobile.Add(phone);
                    }
                    if (phone.Fax != null)
                    {
                        Data.Fax.Add(phone);
                    }
                    // One object holds both the email address and the web address of the row. Each
                    // is added to its own list below only when that field was set.
                    EmailAddressEmployee PrimaryEmailAddress = new EmailAddressEmployee();
                    // PrimaryEmailAddr allows 100 characters. Only length is checked; the text is
                    // not tested for an email form.
                    if (dt.Columns.Contains("PrimaryEmailAddr"))
                    {
                        if (row["PrimaryEmailAddr"].ToString() != "")
                        {
                            if (row["PrimaryEmailAddr"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This PrimaryEmailAddr (" + row["PrimaryEmailAddr"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { PrimaryEmailAddress.EmailAddress = row["PrimaryEmailAddr"].ToString().Substring(0, 100); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        PrimaryEmailAddress.EmailAddress = row["PrimaryEmailAddr"].ToString();
                                    }
                                }
                                else
                                {
                                    PrimaryEmailAddress.EmailAddress = row["PrimaryEmailAddr"].ToString();

                                }
                            }
                            else
                            {

                                PrimaryEmailAddress.EmailAddress = row["PrimaryEmailAddr"].ToString();
                            }
                        }
                    }
                    // WebAddr allows 1000 characters and is stored on the same object as the email
                    // address.
                    if (dt.Columns.Contains("WebAddr"))
                    {
                        if (row["WebAddr"].ToString() != "")
                        {
                            if (row["WebAddr"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This WebAddr (" + row["WebAddr"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { PrimaryEmailAddress.WebAddress = row["WebAddr"].ToString().Substring(0, 1000); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        PrimaryEmailAddress.WebAddress = row["WebAddr"].ToString();
                                    }
                                }
                                else
                                {
                                    PrimaryEmailAddress.WebAddress = row["WebAddr"].ToString();

                                }
                            }
                            else
                            {

                                PrimaryEmailAddress.WebAddress = row["WebAddr"].ToString();
                            }
                        }
                    }
                    // Each list is gated on its own field, so a row with only a web address adds
                    // the object to WebAddr and leaves PrimaryEmailAddr empty.
                    if (PrimaryEmailAddress.EmailAddress != null)
                    {
                        Data.PrimaryEmailAddr.Add(PrimaryEmailAddress);
                    }
                    if (PrimaryEmailAddress.WebAddress != null)
                    {
                        Data.WebAddr.Add(PrimaryEmailAddress);
                    }
                    // Created for every row, even when the column is missing or empty, so each
                    // entry gets a TaxCodeRef whose Name may be null.
                    TaxCodeRef DefaultTaxCodeRef = new TaxCodeRef();
                    // DefaultTaxCodeRef holds the tax code's name, not an id, and allows 100
                    // characters before prompting.
                    if (dt.Columns.Contains("DefaultTaxCodeRef"))
                    {

                        if (row["DefaultTaxCodeRef"].ToString() != "")
                        {
                            if (row["DefaultTaxCodeRef"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This DefaultTaxCodeRef (" + row["DefaultTaxCodeRef"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { DefaultTaxCodeRef.Name = row["DefaultTaxCodeRef"].ToString().Substring(0, 100); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        DefaultTaxCodeRef.Name = row["DefaultTaxCodeRef"].ToString();
                                    }
                                }
                                else
                                {
                                    DefaultTaxCodeRef.Name = row["DefaultTaxCodeRef"].ToString();

                                }
                            }
                            else
                            {

                                DefaultTaxCodeRef.Name = row["DefaultTaxCodeRef"].ToString();
                            }

                        }
                    }
                    // Added unconditionally, unlike the phone, email and address objects, which
                    // are added only when one of their fields is set.
                    Data.TaxCodeRef.Add(DefaultTaxCodeRef);
                    // Taxable is stored as text, not as a boolean. Values of up to 100 characters
                    // are copied as written.
                    if (dt.Columns.Contains("Taxable"))
                    {
                        if (row["Taxable"].ToString() != "")
                        {

                            if (row["Taxable"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Taxable (" + row["Taxable"].ToString() + ") is exceeded " + "maximum length of quickbooks " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.Taxable = row["Taxable"].ToString().Substring(0, 10); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.Taxable = row["Taxable"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.Taxable = row["Taxable"].ToString();

                                }
                            }
                            else
                            {
                                Data.Taxable = row["Taxable"].ToString();

                            }
                        }
                    }
                    // Collects the billing columns. It is attached to the entry only if the test
                    // after BillAddrLong finds at least one of its main fields set.
                    BillAddr BillAddress = new BillAddr();
                    // BillAddr1 through BillAddr5 each allow 500 characters, and each prompts on
                    // its own. A row with two over-long lines can therefore show two prompts
                    // unless the first answer is Abort.
                    if (dt.Columns.Contains("BillAddr1"))
                    {
                        if (row["BillAddr1"].ToString() != "")
                        {
                            if (row["BillAddr1"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This BillAddr1 (" + row["BillAddr1"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { BillAddress.BillLine1 = row["BillAddr1"].ToString().Substring(0, 500); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        BillAddress.BillLine1 = row["BillAddr1"].ToString();
                                    }
                                }
                                else
                                {
                                    BillAddress.BillLine1 = row["BillAddr1"].ToString();

                                }
                            }
                            else
                            {
                                BillAddress.BillLine1 = row["BillAddr1"].ToString();

                            }
                        }
                    }
                    // Second billing line, with the same 500-character limit. A Cancel here
                    // discards the row even if the first line was already accepted.
                    if (dt.Columns.Contains("BillAddr2"))
                    {
                        if (row["BillAddr2"].ToString() != "")
                        {
                            if (row["BillAddr2"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This BillAddr2 (" + row["BillAddr2"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { BillAddress.BillLine2 = row["BillAddr2"].ToString().Substring(0, 500); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        BillAddress.BillLine2 = row["BillAddr2"].ToString();
                                    }
                                }
                                else
                                {
                                    BillAddress.BillLine2 = row["BillAddr2"].ToString();

                                }
                            }
                            else
                            {
                                BillAddress.BillLine2 = row["BillAddr2"].ToString();

                            }
                        }
                    }
                    if (dt.Columns.Contains("BillAddr3"))
                    {
                        if (row["BillAddr3"].ToString() != "")
                        {
                            if (row["BillAddr3"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This BillAddr3 (" + row["BillAddr3"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { BillAddress.BillLine3 = row["BillAddr3"].ToString().Substring(0, 500); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        BillAddress.BillLine3 = row["BillAddr3"].ToString();
                                    }
                                }
                                else
                                {
                                    BillAddress.BillLine3 = row["BillAddr3"].ToString();

                                }
                            }
                            else
                            {
                                BillAddress.BillLine3 = row["BillAddr3"].ToString();

                            }
                        }
                    }
                    // Fourth billing line, 500 characters like the others.
                    if (dt.Columns.Contains("BillAddr4"))
                    {
                        if (row["BillAddr4"].ToString() != "")
                        {
                            if (row["BillAddr4"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This BillAddr4 (" + row["BillAddr4"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { BillAddress.BillLine4 = row["BillAddr4"].ToString().Substring(0, 500); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        BillAddress.BillLine4 = row["BillAddr4"].ToString();
                                    }
                                }
                                else
                                {
                                    BillAddress.BillLine4 = row["BillAddr4"].ToString();

                                }
                            }
                            else
                            {
                                BillAddress.BillLine4 = row["BillAddr4"].ToString();

                            }
                        }
                    }
                    // Fifth and last billing line. An Ignore answer here keeps its first 500
                    // characters.
                    if (dt.Columns.Contains("BillAddr5"))
                    {
                        if (row["BillAddr5"].ToString() != "")
                        {
                            if (row["BillAddr5"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This BillAddr5 (" + row["BillAddr5"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { BillAddress.BillLine5 = row["BillAddr5"].ToString().Substring(0, 500); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        BillAddress.BillLine5 = row["BillAddr5"].ToString();
                                    }
                                }
                                else
                                {
                                    BillAddress.BillLine5 = row["BillAddr5"].ToString();

                                }
                            }
                            else
                            {
                                BillAddress.BillLine5 = row["BillAddr5"].ToString();

                            }
                        }
                    }
                    // BillCity allows 255 characters.
                    if (dt.Columns.Contains("BillCity"))
                    {
                        if (row["BillCity"].ToString() != "")
                        {
                            if (row["BillCity"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This BillCity (" + row["BillCity"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { BillAddress.BillCity = row["BillCity"].ToString().Substring(0, 255); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        BillAddress.BillCity = row["BillCity"].ToString();
                                    }
                                }
                                else
                                {
                                    BillAddress.BillCity = row["BillCity"].ToString();

                                }
                            }
                            else
                            {
                                BillAddress.BillCity = row["BillCity"].ToString();

                            }
                        }
                    }
                    // BillCountry allows 255 characters and is kept as free text, with no check
                    // against a list of countries.
                    if (dt.Columns.Contains("BillCountry"))
                    {
                        if (row["BillCountry"].ToString() != "")
                        {
                            if (row["BillCountry"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This BillCountry (" + row["BillCountry"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { BillAddress.BillCountry = row["BillCountry"].ToString().Substring(0, 255); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        BillAddress.BillCountry = row["BillCountry"].ToString();
                                    }
                                }
                                else
                                {
                                    BillAddress.BillCountry = row["BillCountry"].ToString();

                                }
                            }
                            else
                            {
                                BillAddress.BillCountry = row["BillCountry"].ToString();

                            }
                        }
                    }
                    // BillPostalCode allows 31 characters. A 35-character value answered with
                    // Ignore keeps its first 31.
                    if (dt.Columns.Contains("BillPostalCode"))
                    {
                        if (row["BillPostalCode"].ToString() != "")
                        {
                            if (row["BillPostalCode"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This BillPostalCode (" + row["BillPostalCode"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { BillAddress.BillPostalCode = row["BillPostalCode"].ToString().Substring(0, 31); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        BillAddress.BillPostalCode = row["BillPostalCode"].ToString();
                                    }
                                }
                                else
                                {
                                    BillAddress.BillPostalCode = row["BillPostalCode"].ToString();

                                }
                            }
                            else
                            {
                                BillAddress.BillPostalCode = row["BillPostalCode"].ToString();

                            }
                        }
                    }
                    // BillNote allows 1000 characters and counts as a main billing field in the
                    // test that decides whether the address is attached.
                    if (dt.Columns.Contains("BillNote"))
                    {
                        if (row["BillNote"].ToString() != "")
                        {
                            if (row["BillNote"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This BillNote (" + row["BillNote"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { BillAddress.BillNote = row["BillNote"].ToString().Substring(0, 1000); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        BillAddress.BillNote = row["BillNote"].ToString();
                                    }
                                }
                                else
                                {
                                    BillAddress.BillNote = row["BillNote"].ToString();

                                }
                            }
                            else
                            {

                                BillAddress.BillNote = row["BillNote"].ToString();
                            }
                        }
                    }
                    // Read from the BillAddrSubDivisionCode column but stored in
                    // BillCountrySubDivisionCode, with a limit of 255.
                    if (dt.Columns.Contains("BillAddrSubDivisionCode"))
                    {
                        if (row["BillAddrSubDivisionCode"].ToString() != "")
                        {
                            if (row["BillAddrSubDivisionCode"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This BillAddrSubDivisionCode (" + row["BillAddrSubDivisionCode"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { BillAddress.BillCountrySubDivisionCode = row["BillAddrSubDivisionCode"].ToString().Substring(0, 255); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        BillAddress.BillCountrySubDivisionCode = row["BillAddrSubDivisionCode"].ToString();
                                    }
                                }
                                else
                                {
                                    BillAddress.BillCountrySubDivisionCode = row["BillAddrSubDivisionCode"].ToString();
                                }
                            }
                            else
                            {
                                BillAddress.BillCountrySubDivisionCode = row["BillAddrSubDivisionCode"].ToString();
                            }
                        }
                    }

                    // Coordinates are kept as text. No numeric check is made, only the
                    // 1000-character length.
                    if (dt.Columns.Contains("BillAddrLat"))
                    {
                        if (row["BillAddrLat"].ToString() != "")
                        {
                            if (row["BillAddrLat"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This BillAddrLat (" + row["BillAddrLat"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { BillAddress.BillAddrLat = row["BillAddrLat"].ToString().Substring(0, 1000); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        BillAddress.BillAddrLat = row["BillAddrLat"].ToString();
                                    }
                                }
                                else
                                {
                                    BillAddress.BillAddrLat = row["BillAddrLat"].ToString();
                                }
                            }
                            else
                            {
                                BillAddress.BillAddrLat = row["BillAddrLat"].ToString();
                            }
                        }
                    }

                    // Longitude follows the same text-only, 1000-character rule as latitude.
                    if (dt.Columns.Contains("BillAddrLong"))
                    {
                        if (row["BillAddrLong"].ToString() != "")
                        {
                            if (row["BillAddrLong"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This BillAddrLong (" + row["BillAddrLong"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { BillAddress.BillAddrLong = row["BillAddrLong"].ToString().Substring(0, 1000); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        BillAddress.BillAddrLong = row["BillAddrLong"].ToString();
                                    }
                                }
                                else
                                {
                                    BillAddress.BillAddrLong = row["BillAddrLong"].ToString();
                                }
                            }
                            else
                            {
                                BillAddress.BillAddrLong = row["BillAddrLong"].ToString();
                            }
                        }
                    }

                    // The billing address is added only when a street line, city, country, note or
                    // postal code is set. Subdivision code and coordinates are not part of this
                    // test, so a row that has only those leaves PrimaryAddr empty and their values
                    // go nowhere.
                    if (BillAddress.BillLine1 != null || BillAddress.BillLine2 != null || BillAddress.BillLine3 != null || BillAddress.BillLine4 != null || BillAddress.BillLine5 != null || BillAddress.BillCity != null || BillAddress.BillCountry != null || BillAddress.BillNote != null || BillAddress.BillPostalCode != null)
                    {
                        Data.PrimaryAddr.Add(BillAddress);
                    }
                    // Collects the shipping columns. It is attached under the same kind of test as
                    // the billing address, but to PrimaryAddrship.
                    ShipAddr ShippingAddress = new ShipAddr();

                    // ShipAddr1 through ShipAddr5 each allow 500 characters, matching the billing
                    // lines.
                    if (dt.Columns.Contains("ShipAddr1"))
                    {
                        if (row["ShipAddr1"].ToString() != "")
                        {
                            if (row["ShipAddr1"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This ShipAddr1 (" + row["ShipAddr1"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { ShippingAddress.ShipLine1 = row["ShipAddr1"].ToString().Substring(0, 500); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        ShippingAddress.ShipLine1 = row["ShipAddr1"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.ShipLine1 = row["ShipAddr1"].ToString();

                                }
                            }
                            else
                            {
                                ShippingAddress.ShipLine1 = row["ShipAddr1"].ToString();

                            }
                        }
                    }
                    // Second shipping line, read independently of the first.
                    if (dt.Columns.Contains("ShipAddr2"))
                    {
                        if (row["ShipAddr2"].ToString() != "")
                        {
                            if (row["ShipAddr2"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This ShipAddr2 (" + row["ShipAddr2"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { ShippingAddress.ShipLine2 = row["ShipAddr2"].ToString().Substring(0, 500); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        ShippingAddress.ShipLine2 = row["ShipAddr2"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.ShipLine2 = row["ShipAddr2"].ToString();

                                }

                            }
                            else
                            {
                                ShippingAddress.ShipLine2 = row["ShipAddr2"].ToString();

                            }
                        }
                    }
                    // Third shipping line, 500 characters.
                    if (dt.Columns.Contains("ShipAddr3"))
                    {
                        if (row["ShipAddr3"].ToString() != "")
                        {
                            if (row["ShipAddr3"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This ShipAddr3 (" + row["ShipAddr3"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { ShippingAddress.ShipLine3 = row["ShipAddr3"].ToString().Substring(0, 500); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        ShippingAddress.ShipLine3 = row["ShipAddr3"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.ShipLine3 = row["ShipAddr3"].ToString();

                                }
                            }
                            else
                            {
                                ShippingAddress.ShipLine3 = row["ShipAddr3"].ToString();


                            }

                        }
                    }
                    // Fourth shipping line, 500 characters.
                    if (dt.Columns.Contains("ShipAddr4"))
                    {
                        if (row["ShipAddr4"].ToString() != "")
                        {
                            if (row["ShipAddr4"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This ShipAddr4 (" + row["ShipAddr4"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { ShippingAddress.ShipLine4 = row["ShipAddr4"].ToString().Substring(0, 500); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        ShippingAddress.ShipLine4 = row["ShipAddr4"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.ShipLine4 = row["ShipAddr4"].ToString();

                                }
                            }
                            else
                            {
                                ShippingAddress.ShipLine4 = row["ShipAddr4"].ToString();

                            }

                        }

                    }
                    // Fifth shipping line. Ignore keeps its first 500 characters.
                    if (dt.Columns.Contains("ShipAddr5"))
                    {
                        if (row["ShipAddr5"].ToString() != "")
                        {
                            if (row["ShipAddr5"].ToString().Length > 500)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This ShipAddr5 (" + row["ShipAddr5"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { ShippingAddress.ShipLine5 = row["ShipAddr5"].ToString().Substring(0, 500); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        ShippingAddress.ShipLine5 = row["ShipAddr5"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.ShipLine5 = row["ShipAddr5"].ToString();

                                }
                            }
                            else
                            {
                                ShippingAddress.ShipLine5 = row["ShipAddr5"].ToString();

                            }

                        }
                    }
                    // ShipCity allows 255 characters.
                    if (dt.Columns.Contains("ShipCity"))
                    {
                        if (row["ShipCity"].ToString() != "")
                        {
                            if (row["ShipCity"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This ShipCity (" + row["ShipCity"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { ShippingAddress.ShipCity = row["ShipCity"].ToString().Substring(0, 255); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        ShippingAddress.ShipCity = row["ShipCity"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.ShipCity = row["ShipCity"].ToString();

                                }
                            }
                            else
                            {
                                ShippingAddress.ShipCity = row["ShipCity"].ToString();

                            }
                        }
                    }
                    // ShipCountry allows 255 characters and is stored as free text.
                    if (dt.Columns.Contains("ShipCountry"))
                    {
                        if (row["ShipCountry"].ToString() != "")
                        {
                            if (row["ShipCountry"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This ShipCountry (" + row["ShipCountry"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { ShippingAddress.ShipCountry = row["ShipCountry"].ToString().Substring(0, 255); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        ShippingAddress.ShipCountry = row["ShipCountry"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.ShipCountry = row["ShipCountry"].ToString();

                                }
                            }
                            else
                            {
                                ShippingAddress.ShipCountry = row["ShipCountry"].ToString();

                            }
                        }
                    }
                    // ShipPostalCode allows 31 characters, the same as the billing postal code.
                    if (dt.Columns.Contains("ShipPostalCode"))
                    {
                        if (row["ShipPostalCode"].ToString() != "")
                        {
                            if (row["ShipPostalCode"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This ShipPostalCode (" + row["ShipPostalCode"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { ShippingAddress.ShipPostalCode = row["ShipPostalCode"].ToString().Substring(0, 31); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        ShippingAddress.ShipPostalCode = row["ShipPostalCode"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.ShipPostalCode = row["ShipPostalCode"].ToString();

                                }
                            }
                            else
                            {

                                ShippingAddress.ShipPostalCode = row["ShipPostalCode"].ToString();
                            }
                        }
                    }
                    // ShipNote allows 1000 characters and is one of the fields that can cause the
                    // shipping address to be attached.
                    if (dt.Columns.Contains("ShipNote"))
                    {
                        if (row["ShipNote"].ToString() != "")
                        {
                            if (row["ShipNote"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This ShipNote (" + row["ShipNote"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { ShippingAddress.ShipNote = row["ShipNote"].ToString().Substring(0, 1000); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        ShippingAddress.ShipNote = row["ShipNote"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.ShipNote = row["ShipNote"].ToString();

                                }
                            }
                            else
                            {

                                ShippingAddress.ShipNote = row["ShipNote"].ToString();
                            }
                        }
                    }
                    // Read from ShipAddrSubDivisionCode but stored in ShipCountrySubDivisionCode,
                    // with a limit of 255.
                    if (dt.Columns.Contains("ShipAddrSubDivisionCode"))
                    {
                        if (row["ShipAddrSubDivisionCode"].ToString() != "")
                        {
                            if (row["ShipAddrSubDivisionCode"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This ShipAddrSubDivisionCode (" + row["ShipAddrSubDivisionCode"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { ShippingAddress.ShipCountrySubDivisionCode = row["ShipAddrSubDivisionCode"].ToString().Substring(0, 255); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        ShippingAddress.ShipCountrySubDivisionCode = row["ShipAddrSubDivisionCode"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.ShipCountrySubDivisionCode = row["ShipAddrSubDivisionCode"].ToString();

                                }
                            }
                            else
                            {

                                ShippingAddress.ShipCountrySubDivisionCode = row["ShipAddrSubDivisionCode"].ToString();
                            }
                        }
                    }
                    // Shipping latitude is kept as text with a 1000-character limit and no numeric
                    // check.
                    if (dt.Columns.Contains("ShipAddrLat"))
                    {
                        if (row["ShipAddrLat"].ToString() != "")
                        {
                            if (row["ShipAddrLat"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This ShipAddrLat (" + row["ShipAddrLat"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { ShippingAddress.ShipAddrLat = row["ShipAddrLat"].ToString().Substring(0, 1000); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        ShippingAddress.ShipAddrLat = row["ShipAddrLat"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.ShipAddrLat = row["ShipAddrLat"].ToString();

                                }
                            }
                            else
                            {

                                ShippingAddress.ShipAddrLat = row["ShipAddrLat"].ToString();
                            }
                        }
                    }

                    // Shipping longitude follows the same rule as latitude.
                    if (dt.Columns.Contains("ShipAddrLong"))
                    {
                        if (row["ShipAddrLong"].ToString() != "")
                        {
                            if (row["ShipAddrLong"].ToString().Length > 1000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This ShipAddrLong (" + row["ShipAddrLong"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { ShippingAddress.ShipAddrLong = row["ShipAddrLong"].ToString().Substring(0, 1000); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        ShippingAddress.ShipAddrLong = row["ShipAddrLong"].ToString();
                                    }
                                }
                                else
                                {
                                    ShippingAddress.ShipAddrLong = row["ShipAddrLong"].ToString();

                                }
                            }
                            else
                            {
                                ShippingAddress.ShipAddrLong = row["ShipAddrLong"].ToString();
                            }
                        }
                    }
                    // Mirrors the billing test. Subdivision code and coordinates alone do not
                    // attach the shipping address.
                    if (ShippingAddress.ShipLine1 != null || ShippingAddress.ShipLine2 != null || ShippingAddress.ShipLine3 != null || ShippingAddress.ShipLine4 != null || ShippingAddress.ShipLine5 != null || ShippingAddress.ShipCity != null || ShippingAddress.ShipCountry != null || ShippingAddress.ShipNote != null || ShippingAddress.ShipPostalCode != null)
                    {
                        Data.PrimaryAddrship.Add(ShippingAddress);
                    }
                    // Notes allows the longest text of any field, 2000 characters. A
                    // 2500-character note answered with Ignore keeps its first 2000.
                    if (dt.Columns.Contains("Notes"))
                    {
                        if (row["Notes"].ToString() != "")
                        {
                            if (row["Notes"].ToString().Length > 2000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Notes (" + row["Notes"].ToString() + ") is exceeded " + "maximum length of quickbooks " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.Notes = row["Notes"].ToString().Substring(0, 2000); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.Notes = row["Notes"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.Notes = row["Notes"].ToString();

                                }
                            }
                            else
                            {
                                Data.Notes = row["Notes"].ToString();

                            }
                        }
                    }
                    // Job is kept as text, with no boolean conversion. Values of up to 100
                    // characters are copied as written.
                    if (dt.Columns.Contains("Job"))
                    {
                        if (row["Job"].ToString() != "")
                        {
                            if (row["Job"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Job (" + row["Job"].ToString() + ") is exceeded " + "maximum length of quickbooks " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.Job = row["Job"].ToString().Substring(0, 10); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.Job = row["Job"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.Job = row["Job"].ToString();

                                }
                            }
                            else
                            {
                                Data.Job = row["Job"].ToString();

                            }
                        }
                    }
                    // Filled and added only when FullyQualifiedName contains a colon; otherwise
                    // the entry gets no parent reference at all.
                    ParentRef ParentClient = new ParentRef();
                    // Placeholder array. Split replaces it whenever the branch below runs, and it
                    // is not read otherwise.
                    string[] unitSplit = new string[15];
                    // Splits a colon path into parent and leaf. With "A:B:C", the parent name
                    // becomes "A:B" and DisplayName becomes "C". The check uses the stored value,
                    // so a name shortened by Ignore is split as shortened.
                    if (Data.FullyQualifiedName != null && Data.FullyQualifiedName.Contains(":"))
                    {
                        // Every colon starts a new segment, and empty segments are kept. "A::C"
                        // gives three segments, the middle one empty.
                        unitSplit = Data.FullyQualifiedName.Split(':');
                        string paraccountno = "";
                        int numcount = 0;
                        // Counts the segments; the result always equals unitSplit.Length.
                        foreach (string parentname in unitSplit)
                        {
                            numcount++;
                        }
                        // Joins every segment but the last, each followed by a colon. For "A:B:C"
                        // this builds "A:B:".
                        for (int k = 0; k < numcount - 1; k++)
                        {
                            paraccountno = paraccountno + unitSplit[k] + ":";
                        }
                        // Drops the trailing colon. At least one colon exists in this branch, so
                        // the text is never empty here and Remove gets a valid index. A leading
                        // colon, as in ":B", leaves an empty parent name.
                        paraccountno = paraccountno.Remove(paraccountno.Length - 1);
                        // Only the name is set on the parent reference; no id is looked up here.
                        ParentClient.Name = paraccountno;
                        Data.ParentRef.Add(ParentClient);

                        // The last segment replaces any DisplayName read from the column, without
                        // the 100-character check. A path ending in a colon, such as "A:", gives
                        // an empty display name.
                        Data.DisplayName = unitSplit[numcount - 1];
                    }
                    else if (!dt.Columns.Contains("DisplayName") || row["DisplayName"].ToString() == "")
                    {
                        // Reached when the name has no colon and no DisplayName text was given.
                        // DisplayName then copies FullyQualifiedName, which is null when that
                        // column was also missing or empty.
                        Data.DisplayName = Data.FullyQualifiedName;
                    }
                    // Level is stored as text, with a 100-character limit and no numeric check.
                    if (dt.Columns.Contains("Level"))
                    {
                        if (row["Level"].ToString() != "")
                        {
                            if (row["Level"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Level (" + row["Level"].ToString() + ") is exceeded " + "maximum length of quickbooks " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.Level = row["Level"].ToString().Substring(0, 10); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.Level = row["Level"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.Level = row["Level"].ToString();

                                }
                            }
                            else
                            {
                                Data.Level = row["Level"].ToString();

                            }
                        }
                    }
                    // Created for every row whether or not the column exists, like the tax code
                    // reference.
                    SalesTermRef SalesTerm = new SalesTermRef();
                    // SalesTermRef holds the term's name and allows 100 characters.
                    if (dt.Columns.Contains("SalesTermRef"))
                    {
                        if (row["SalesTermRef"].ToString() != "")
                        {
                            if (row["SalesTermRef"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This SalesTermRef (" + row["SalesTermRef"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { SalesTerm.Name = row["SalesTermRef"].ToString().Substring(0, 100); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        SalesTerm.Name = row["SalesTermRef"].ToString();
                                    }
                                }
                                else
                                {
                                    SalesTerm.Name = row["SalesTermRef"].ToString();

                                }
                            }
                            else
                            {
                                SalesTerm.Name = row["SalesTermRef"].ToString();

                            }

                        }
                    }
                    // Always added, so an entry without terms carries a SalesTermRef whose Name is
                    // null.
                    Data.SalesTermRef.Add(SalesTerm);
                    // Created for every row, so an entry without a payment method still gets an
                    // empty reference.
                    PaymentMethodRef Payment = new PaymentMethodRef();
                    // PaymentMethodRef holds the method's name and allows 100 characters.
                    if (dt.Columns.Contains("PaymentMethodRef"))
                    {
                        if (row["PaymentMethodRef"].ToString() != "")
                        {
                            if (row["PaymentMethodRef"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This PaymentMethodRef (" + row["PaymentMethodRef"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Payment.Name = row["PaymentMethodRef"].ToString().Substring(0, 100); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Payment.Name = row["PaymentMethodRef"].ToString();
                                    }
                                }
                                else
                                {
                                    Payment.Name = row["PaymentMethodRef"].ToString();

                                }
                            }
                            else
                            {
                                Payment.Name = row["PaymentMethodRef"].ToString();

                            }
                        }
                    }
                    // Added unconditionally, in the same way as the tax code and sales term
                    // references.
                    Data.PaymentMethodRef.Add(Payment);
                    // OpenBalance is validated by parsing, not by length. Text that parses is
                    // normalised; text that does not either prompts or is kept raw.
                    if (dt.Columns.Contains("OpenBalance"))
                    {
                        if (row["OpenBalance"].ToString() != "")
                        {
                            decimal openbalvalue;
                            // decimal.TryParse with the current culture decides validity. Text it
                            // accepts is reformatted below; text it rejects takes the prompt path.
                            if (!decimal.TryParse(row["OpenBalance"].ToString(), out openbalvalue))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This OpenBalance ( " + row["OpenBalance"].ToString() + " ) is not valid for quickbooks " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    // Ignore and Abort both keep the unparsed text unchanged,
                                    // because there is no shorter form to fall back to for a
                                    // number.
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.OpenBalance = row["OpenBalance"].ToString(); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.OpenBalance = row["OpenBalance"].ToString();
                                    }
                                }
                                else
                                {
                                    // With isIgnoreAll already set, unparsable text is stored as
                                    // written, with no prompt.
                                    Data.OpenBalance = row["OpenBalance"].ToString();

                                }
                            }
                            else
                            {
                                // Pads to at least eight integer digits and exactly two decimals:
                                // "1234.5" becomes "00001234.50", "-7" becomes "-00000007.00", and
                                // "123456789" keeps all its digits as "123456789.00". The value
                                // passes through double, so digits beyond double precision can
                                // change. The decimal separator follows the current culture.
                                Data.OpenBalance = string.Format("{0:00000000.00}", Convert.ToDouble(row["OpenBalance"].ToString()));
                            }
                        }
                    }
                    // OpenBalanceDate is read in two steps: the current culture's formats first,
                    // then a fixed day-first pattern. Anything that fails both prompts.
                    if (dt.Columns.Contains("OpenBalanceDate"))
                    {
                        if (row["OpenBalanceDate"].ToString() != "")
                        {
                            // The raw text is kept in datevalue so that a date which cannot be
                            // read can still be stored exactly as entered.
                            datevalue = row["OpenBalanceDate"].ToString();
                            // On success the date is rewritten as yyyy-MM-dd, so every date that
                            // parses reaches the entry in one format.
                            if (!DateTime.TryParse(datevalue, out result))
                            {
                                DateTime dtformat1 = new DateTime();
                                bool FormatValid = false;
                                try
                                {
                                    // Fallback for day-first text under a culture that reads the
                                    // month first, such as a day above 12 written before the
                                    // month. Only text matching the dd/MM/yyyy pattern with
                                    // slashes is accepted here.
                                    dtformat1 = DateTime.ParseExact(datevalue, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    FormatValid = true;
                                }
                                catch
                                {
                                    // A failed exact parse only clears the flag. The exception is
                                    // absorbed here, and the prompt path below handles the value.
                                    FormatValid = false;
                                }
                                // Neither parse worked. The user is prompted, or, when isIgnoreAll
                                // is set, the raw text is kept.
                                if (!FormatValid)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result1 = CommonUtilities.ShowMessage("This OpenBalanceDate (" + row["OpenBalanceDate"].ToString() + ") is not valid for this mapping." +
                                            "If you press cancel this record will not be added to QuickBooks." +
                                            "If Ignore it will proceed.", MessageBoxIcon.Exclamation);

                                        // Cancel skips the row here just as it does for the length
                                        // checks.
                                        if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                        {
                                            continue;
                                        }
                                        if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                        {
                                            return null;
                                        }
                                        // Ignore stores the raw text unchanged rather than a
                                        // reformatted date, so the entry can hold a value in any
                                        // form.
                                        if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                        { Data.OpenBalanceDate = datevalue; }
                                        if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                        {
                                            isIgnoreAll = true;
                                            Data.OpenBalanceDate = datevalue;
                                        }
                                    }
                                    else
                                    {
                                        // Under isIgnoreAll the unreadable text goes into the
                                        // entry without any prompt.
                                        Data.OpenBalanceDate = datevalue;

                                    }
                                }
                                else
                                {
                                    // A date read as dd/MM/yyyy is stored in the same yyyy-MM-dd
                                    // form as one read by TryParse.
                                    result = dtformat1;
                                    Data.OpenBalanceDate = dtformat1.ToString("yyyy-MM-dd");

                                }
                            }
                            else
                            {
                                // The text is parsed twice more here with the same current culture
                                // TryParse used, so both calls give the date already found.
                                result = Convert.ToDateTime(datevalue);
                                Data.OpenBalanceDate = DateTime.Parse(datevalue).ToString("yyyy-MM-dd");

                            }
                        }
                    }
                    // Created for every row, so each entry carries a CurrencyRef even when no
                    // currency was given.
                    CurrencyRef CurrencyRefType = new CurrencyRef();
                    // CurrencyRef holds the currency's name or code as text and allows 100
                    // characters.
                    if (dt.Columns.Contains("CurrencyRef"))
                    {
                        if (row["CurrencyRef"].ToString() != "")
                        {
                            if (row["CurrencyRef"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This CurrencyRef (" + row["CurrencyRef"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { CurrencyRefType.Name = row["CurrencyRef"].ToString().Substring(0, 100); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        CurrencyRefType.Name = row["CurrencyRef"].ToString();
                                    }
                                }
                                else
                                {
                                    CurrencyRefType.Name = row["CurrencyRef"].ToString();

                                }
                            }
                            else
                            {

                                CurrencyRefType.Name = row["CurrencyRef"].ToString();
                            }
                        }
                    }
                    // Always added, matching the other reference objects built in this method.
                    Data.CurrencyRef.Add(CurrencyRefType);
                    // PreferredDeliveryMethod allows 21 characters and is stored as free text.
                    if (dt.Columns.Contains("PreferredDeliveryMethod"))
                    {
                        if (row["PreferredDeliveryMethod"].ToString() != "")
                        {
                            if (row["PreferredDeliveryMethod"].ToString().Length > 21)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This PreferredDeliveryMethod (" + row["PreferredDeliveryMethod"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.PreferredDeliveryMethod = row["PreferredDeliveryMethod"].ToString().Substring(0, 21); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.PreferredDeliveryMethod = row["PreferredDeliveryMethod"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.PreferredDeliveryMethod = row["PreferredDeliveryMethod"].ToString();

                                }
                            }
                            else
                            {
                                Data.PreferredDeliveryMethod = row["PreferredDeliveryMethod"].ToString();

                            }

                        }
                    }
                    // ResaleNum allows 100 characters. A 120-character value answered with Ignore
                    // keeps its first 100.
                    if (dt.Columns.Contains("ResaleNum"))
                    {
                        if (row["ResaleNum"].ToString() != "")
                        {
                            if (row["ResaleNum"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This ResaleNum (" + row["ResaleNum"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.ResaleNum = row["ResaleNum"].ToString().Substring(0, 100); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.ResaleNum = row["ResaleNum"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.ResaleNum = row["ResaleNum"].ToString();

                                }
                            }
                            else
                            {
                                Data.ResaleNum = row["ResaleNum"].ToString();

                            }
                        }
                    }
                    // SecondaryTaxIdentifier allows 100 characters and is stored as text.
                    if (dt.Columns.Contains("SecondaryTaxIdentifier"))
                    {
                        if (row["SecondaryTaxIdentifier"].ToString() != "")
                        {

                            if (row["SecondaryTaxIdentifier"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This SecondaryTaxIdentifier (" + row["SecondaryTaxIdentifier"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.SecondaryTaxIdentifier = row["SecondaryTaxIdentifier"].ToString().Substring(0, 100); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.SecondaryTaxIdentifier = row["SecondaryTaxIdentifier"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.SecondaryTaxIdentifier = row["SecondaryTaxIdentifier"].ToString();

                                }
                            }
                            else
                            {
                                Data.SecondaryTaxIdentifier = row["SecondaryTaxIdentifier"].ToString();

                            }
                        }
                    }
                    // GSTIN allows 100 characters. Only length is checked, not the form of the
                    // identifier.
                    if (dt.Columns.Contains("GSTIN"))
                    {
                        if (row["GSTIN"].ToString() != "")
                        {
                            if (row["GSTIN"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This GSTIN (" + row["GSTIN"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.GSTIN = row["GSTIN"].ToString().Substring(0, 100); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.GSTIN = row["GSTIN"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.GSTIN = row["GSTIN"].ToString();

                                }
                            }
                            else
                            {

                                Data.GSTIN = row["GSTIN"].ToString();
                            }
                        }
                    }
                    // BusinessNumber allows 100 characters and is stored as text.
                    if (dt.Columns.Contains("BusinessNumber"))
                    {
                        if (row["BusinessNumber"].ToString() != "")
                        {
                            if (row["BusinessNumber"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This BusinessNumber (" + row["BusinessNumber"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.BusinessNumber = row["BusinessNumber"].ToString().Substring(0, 100); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.BusinessNumber = row["BusinessNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.BusinessNumber = row["BusinessNumber"].ToString();

                                }
                            }
                            else
                            {
                                Data.BusinessNumber = row["BusinessNumber"].ToString();

                            }
                        }
                    }
                    // True, yes, y or 1, in any letter case, set the flag; other text leaves it
                    // false. Only text over 100 characters still goes through Convert.ToBoolean,
                    // which throws FormatException for anything but true or false.
                    if (dt.Columns.Contains("BillWithParent"))
                    {
                        if (row["BillWithParent"].ToString() != "")
                        {
                            if (row["BillWithParent"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This BillWithParent (" + row["BillWithParent"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.BillWithParent = Convert.ToBoolean(row["BillWithParent"].ToString().Substring(0, 21)); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.BillWithParent = Convert.ToBoolean(row["BillWithParent"].ToString());
                                    }
                                }
                                else
                                {
                                    // A FormatException raised here is not caught inside the row
                                    // loop, so it leaves the method and no collection is returned
                                    // for any row.
                                    Data.BillWithParent = Convert.ToBoolean(row["BillWithParent"].ToString());

                                }
                            }
                            else
                            {
                                // This is the normal path for short values.
                                Data.BillWithParent = new[] { "true", "yes", "y", "1" }.Contains(row["BillWithParent"].ToString().Trim().ToLowerInvariant());

                            }
                        }
                    }
                    // BalanceWithJobs has no length check and no prompt.
                    if (dt.Columns.Contains("BalanceWithJobs"))
                    {
                        // A DataRow indexer yields DBNull.Value rather than null for an empty
                        // cell, so this branch runs whenever the column exists, and an empty cell
                        // is stored as an empty string.
                        if (row["BalanceWithJobs"] != null)
                        {
                            Data.BalanceWithJobs = row["BalanceWithJobs"].ToString();
                        }
                    }
                    // True, yes, y or 1, in any letter case, set the flag; other text leaves it
                    // false. Only text over 100 characters still goes through Convert.ToBoolean.
                    if (dt.Columns.Contains("IsProject"))
                    {
                        // Short values get the same true, yes, y or 1 test as BillWithParent. "Yes
                        // " trims and lowercases to "yes" and sets the flag, while "no" or "0"
                        // leaves it false.
                        if (row["IsProject"].ToString() != "")
                        {

                            if (row["IsProject"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This IsProject (" + row["IsProject"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.IsProject = Convert.ToBoolean(row["IsProject"].ToString()); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.IsProject = Convert.ToBoolean(row["IsProject"].ToString());
                                    }
                                }
                                else
                                {
                                    // On this long-text path, text other than true or false makes
                                    // Convert.ToBoolean throw, and the exception leaves the
                                    // method.
                                    Data.IsProject = Convert.ToBoolean(row["IsProject"].ToString());

                                }
                            }
                            else
                            {
                                Data.IsProject = new[] { "true", "yes", "y", "1" }.Contains(row["IsProject"].ToString().Trim().ToLowerInvariant());

                            }
                        }
                    }
                    // PrimaryTaxIdentifier prompts above 100 characters, but Ignore and Abort both
                    // store the full text; the length is not cut for this field.
                    if (dt.Columns.Contains("PrimaryTaxIdentifier"))
                    {

                        if (row["PrimaryTaxIdentifier"].ToString() != "")
                        {
                            if (row["PrimaryTaxIdentifier"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This PrimaryTaxIdentifier (" + row["PrimaryTaxIdentifier"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.PrimaryTaxIdentifier = row["PrimaryTaxIdentifier"].ToString(); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.PrimaryTaxIdentifier = row["PrimaryTaxIdentifier"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.PrimaryTaxIdentifier = row["PrimaryTaxIdentifier"].ToString();
                                }
                            }
                            else
                            {

                                Data.PrimaryTaxIdentifier = row["PrimaryTaxIdentifier"].ToString();
                            }


                        }
                    }

                    // GSTRegistrationType prompts above 100 characters. As with
                    // PrimaryTaxIdentifier, both Ignore and Abort keep the whole text.
                    if (dt.Columns.Contains("GSTRegistrationType"))
                    {
                        if (row["GSTRegistrationType"].ToString() != "")
                        {
                            if (row["GSTRegistrationType"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This GSTRegistrationType (" + row["GSTRegistrationType"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.GSTRegistrationType = row["GSTRegistrationType"].ToString(); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.GSTRegistrationType = row["GSTRegistrationType"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.GSTRegistrationType = row["GSTRegistrationType"].ToString();
                                }
                            }
                            else
                            {
                                Data.GSTRegistrationType = row["GSTRegistrationType"].ToString();
                            }
                        }
                    }

                    // PrintOnCheckName follows the same rule: a prompt above 100 characters, with
                    // the full text stored for both Ignore and Abort.
                    if (dt.Columns.Contains("PrintOnCheckName"))
                    {
                        if (row["PrintOnCheckName"].ToString() != "")
                        {
                            if (row["PrintOnCheckName"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This PrintOnCheckName (" + row["PrintOnCheckName"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.PrintOnCheckName = row["PrintOnCheckName"].ToString(); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.PrintOnCheckName = row["PrintOnCheckName"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.PrintOnCheckName = row["PrintOnCheckName"].ToString();
                                }
                            }
                            else
                            {
                                Data.PrintOnCheckName = row["PrintOnCheckName"].ToString();
                            }
                        }
                    }

                    // TaxExemptionReasonId is stored as text. Over 100 characters it prompts, but
                    // the value is never shortened.
                    if (dt.Columns.Contains("TaxExemptionReasonId"))
                    {
                        if (row["TaxExemptionReasonId"].ToString() != "")
                        {
                            if (row["TaxExemptionReasonId"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This TaxExemptionReasonId (" + row["TaxExemptionReasonId"].ToString() + ") is exceeded " + "maximum length of quickbooks online " + ".If you press cancel this record will not be added to QuickBooks." +
                                        "If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Cancel.ToString())
                                    {
                                        continue;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.No.ToString())
                                    {
                                        return null;
                                    }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Ignore.ToString())
                                    { Data.TaxExemptionReasonId = row["TaxExemptionReasonId"].ToString(); }
                                    if (result1.ToString() == System.Windows.Forms.DialogResult.Abort.ToString())
                                    {
                                        isIgnoreAll = true;
                                        Data.TaxExemptionReasonId = row["TaxExemptionReasonId"].ToString();
                                    }
                                }
                                else
                                {
                                    Data.TaxExemptionReasonId = row["TaxExemptionReasonId"].ToString();
                                }
                            }
                            else
                            {
                                Data.TaxExemptionReasonId = row["TaxExemptionReasonId"].ToString();
                            }
                        }
                    }
                    // Reached only after every field block ran without Cancel or No. The entry is
                    // appended even when none of the known columns exist, as long as the row had
                    // some non-null cell.
                    wupDta.Add(Data);
                }
                else
                {
                    // A pending cancellation returns null rather than a partial collection, so
                    // entries built from earlier rows are discarded.
                    return null;
                }

            }
            // Every row was handled. Entries are in table order, with all-null rows and
            // Cancel-skipped rows left out.
            return wupDta;
        }
    }
}
