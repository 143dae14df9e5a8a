/*
 * Turns each row of a DataTable into a Xero contact entry, with at most one address and one phone,
 * and returns them all as a ContactsXeroEntryCollection. Rows are read by column name, so any
 * column may be missing, and a blank or DBNull cell leaves its field unset. The work runs on the
 * TransactionImporter form's background worker, which supplies progress reporting and cancellation
 * for each row. Over-long or invalid values open a prompt: Cancel skips the row, No abandons the
 * whole import, Ignore shortens or drops the value, and Abort sets isIgnoreAll. Once isIgnoreAll
 * is set, later values skip the prompts and are taken unchanged. After every row is built, a
 * second loop over the rows only pauses and reports progress again before the collection is
 * returned.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using QuickBookEntities;
using TransactionImporter;


using DataProcessingBlocks;
using EDI.Constant;
using System.Data;
using Streams;
using System.Drawing;
using QBPOSEntities;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Data;
using Xero.Api.Core.Model;
using ContactStatus = Xero.Api.Core.Model.Status.ContactStatus;
using AddressType = Xero.Api.Core.Model.Types.AddressType;
using PhoneType = Xero.Api.Core.Model.Types.PhoneType;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the per-import prompt state and the single method that maps contact rows to Xero
    /// entries; callers reach it through GetInstance.
    /// </summary>
    class ImportContactClass
    {
        /// <summary>
        /// Shared instance created lazily by GetInstance, so the flags below persist between
        /// imports until ImportContactData resets them.
        /// </summary>
        private static ImportContactClass m_ImportContactClass;
        /// <summary>
        /// Becomes true when the user answers Abort to a length or value prompt. While it is true,
        /// over-long values are copied in full without asking, for the rest of the current row and
        /// all later rows. ImportContactData clears it at the start of each call.
        /// </summary>
        public bool isIgnoreAll = false;
        public bool isQuit = false;
        public ImportContactClass()
        {

        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call,
        /// so all callers share isIgnoreAll.
        /// </summary>
        public static ImportContactClass GetInstance()
        {
            if (m_ImportContactClass == null)
                m_ImportContactClass = new ImportContactClass();
            return m_ImportContactClass;
        }

        /// <summary>
        /// Returns one entry per non-blank row that was not skipped by a Cancel answer. Returns
        /// null if the user answers No to any prompt or if the worker is cancelled during the first
        /// pass, and any entries already built are then discarded. An empty table gives an empty
        /// collection, because the loops never run and no division by the row count happens. The
        /// TransactionImporter form must be open, because its background worker is looked up by
        /// name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public ContactsXeroEntryCollection ImportContactData(DataTable dt, ref string logDirectory)
        {
            // Entries are added only after a row has passed every check below, so a row left by
            // continue or return never reaches this collection.
            ContactsXeroEntryCollection contactCollection = new ContactsXeroEntryCollection();
            // Both flags are reset so that an Abort answer from an earlier import does not
            // suppress the prompts in this one.
            isIgnoreAll = false;
            isQuit = false;
            // One-based number of the row being processed. It drives the progress percentage and
            // the "n of m records" text.
            int rowcnt = 1;
            // Separate counter for the second progress pass after all rows are built.
            int rateRowCnt = 1;
            Guid resultData;
            string message = string.Empty;
            // If no open form is named TransactionImporter, the lookup yields null and reading
            // backgroundWorkerProcessLoader throws, so this method cannot run without that form.
            BackgroundWorker bgWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            // Rows are handled in table order, and each row is checked for cancellation before any
            // work is done on it.
            foreach (DataRow dr in dt.Rows)
            {
                // Checked once per row. When a cancel is pending, the else branch at the bottom
                // returns null and nothing built so far is kept.
                if (!bgWorker.CancellationPending)
                {
                    // Each row waits 100 ms, so the first pass alone takes at least 0.1 s per row.
                    // For example, 50 rows take at least 5 s.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer percentage of the current row. Row 3 of 12 gives 300 / 12 = 25,
                        // and the last row always gives exactly 100. ReportProgress throws when
                        // the worker does not report progress, so any exception is swallowed and
                        // the import goes on.
                        bgWorker.ReportProgress((rowcnt * 100) / dt.Rows.Count);
                    }
                    catch (Exception)
                    {
                    }

                    // Stores text such as "3 of 12 records" on the shared CommonUtilities instance
                    // for the row now being processed.
                    CommonUtilities.GetInstance().ValidateRowCount = rowcnt + " of " + dt.Rows.Count + " records";
                    // The counter advances before the blank-row check, so rows that are skipped as
                    // entirely null still move the count and the progress forward.
                    rowcnt += 1;
                    try
                    {
                        // flag_isnull counts DBNull cells in this row. isnull can stay true only
                        // when the count reaches the column count.
                        int flag_isnull = 0;
                        bool isnull = false;

                        // Each null cell raises the count, and isnull is forced back to false
                        // until the count equals the number of columns. For example, with 5
                        // columns, the fifth null makes flag 5 and isnull stays true. With one
                        // filled cell, flag stops at 4 and isnull ends false.
                        for (int colCount = 0; colCount < dt.Columns.Count; colCount++)
                        {
                            isnull = dr.IsNull(dt.Columns[colCount]);
                            if (isnull)
                            {
                                flag_isnull++;
                                if (flag_isnull != dt.Columns.Count)
                                    isnull = false;
                            }
                        }
                        // Skips a row whose every column is DBNull. A row of empty strings is not
                        // DBNull, so it is kept and yields an entry with no fields set. A table
                        // with no columns never sets isnull, so its rows are kept.
                        if (isnull && flag_isnull == dt.Columns.Count)
                            continue;
                    }
                    catch
                    {

                    }
                    // New entry for this row. The field blocks below fill it, and it is added to
                    // the collection only at the end of the row.
                    ContactsXeroEntry entity = new ContactsXeroEntry();


                    #region Header Infor

                    // Only a present, non-blank ContactID is read. DBNull.ToString() returns an
                    // empty string, so a null cell counts as absent here and in every later field
                    // check.
                    if (dt.Columns.Contains("ContactID") && dr["ContactID"].ToString() != string.Empty)
                    {
                        string strBankAccID = dr["ContactID"].ToString();
                        // TryParse accepts the standard Guid text forms, with or without hyphens,
                        // braces or parentheses. A value that parses goes straight to the else
                        // branch further down and is stored.
                        if (!Guid.TryParse(strBankAccID, out resultData))
                        {
                            bool bankAccID = false;
                            Guid result = new Guid();
                            try
                            {
                                result = Guid.Parse(strBankAccID);
                                strBankAccID = result.ToString("D");
                                bankAccID = true;
                            }
                            catch
                            {
                                bankAccID = false;
                            }
                            if (!bankAccID)
                            {
                                if (!isIgnoreAll)
                                {
                                    // Prompt for a ContactID that does not parse. Cancel drops
                                    // this row, and No returns null for the whole import. Any
                                    // other answer keeps the row with ContactID unset.
                                    var Msg = CommonUtilities.ShowMessage("This ContactID ( " + dr["ContactID"].ToString() + " ) is not valid this mapping .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(Msg) == "Cancel")
                                        continue;
                                    else if (Convert.ToString(Msg) == "No")
                                        return null;

                                }
                                else
                                {
                                    // With "ignore all" set, the value is parsed again. A
                                    // ContactID that is not a valid Guid is left unset.
                                    strBankAccID = dr["ContactID"].ToString();
                                    if (Guid.TryParse(strBankAccID, out resultData))
                                        entity.ContactID = resultData;
                                }
                            }
                            else
                            {
                                // Reached only when the Parse attempt above succeeded, so this
                                // parse succeeds on the same text.
                                strBankAccID = dr["ContactID"].ToString();
                                entity.ContactID = Guid.Parse(strBankAccID);
                            }
                        }
                        else
                        {
                            // Reached when TryParse succeeded, so the value is a valid Guid and
                            // Parse cannot fail here.
                            strBankAccID = dr["ContactID"].ToString();
                            // Stores the parsed Guid itself, not the original text, so formatting
                            // such as braces is not kept.
                            entity.ContactID = Guid.Parse(strBankAccID);
                        }
                    }

                    // ContactStatus never triggers a prompt. Text that is not a member of Xero's
                    // ContactStatus enum is stored exactly as given.
                    if (dt.Columns.Contains("ContactStatus") && dr["ContactStatus"].ToString() != string.Empty)
                    {
                        try
                        {
                            // Parsing ignores case, and the matched member's name is upper-cased
                            // before it is stored. Enum.Parse also accepts a numeric string, which
                            // is stored as that number, for example "99" becomes "99".
                            string importType = Convert.ToString((ContactStatus)Enum.Parse(typeof(ContactStatus), dr["ContactStatus"].ToString(), true));
                            entity.ContactStatus = importType.ToUpper();
                        }
                        catch
                        {
                            // Text that matches no enum member falls back to the raw cell text, so
                            // no ContactStatus value is ever lost.
                            entity.ContactStatus = dr["ContactStatus"].ToString();
                        }
                    }
                    // Name limit is 500 characters. Shorter names, or any length once isIgnoreAll
                    // is set, are stored unchanged.
                    if (dt.Columns.Contains("Name") && dr["Name"].ToString() != string.Empty)
                    {
                        if (dr["Name"].ToString().Length > 500)
                        {
                            if (!isIgnoreAll)
                            {
                                // Cancel skips this row and No returns null for the whole import.
                                // Ignore shortens the name, and Abort keeps it in full and
                                // silences all later prompts. Any other answer leaves Name unset
                                // but keeps the row.
                                var Msg = CommonUtilities.ShowMessage("This Name ( " + dr["Name"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entity.Name = dr["Name"].ToString().Substring(0, 100);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    // Setting the flag here means an over-long FirstName in this
                                    // same row, and every later over-long value, is accepted
                                    // without a prompt.
                                    isIgnoreAll = true;
                                    entity.Name = dr["Name"].ToString();
                                }

                            }
                            else
                            {
                                // The prompt was silenced by an earlier Abort, so the over-long
                                // name is stored at full length.
                                entity.Name = dr["Name"].ToString();
                            }
                        }
                        else
                        {
                            entity.Name = dr["Name"].ToString();
                        }
                    }
                    // FirstName limit is 25 characters. With Ignore, a 30-character name keeps
                    // only its first 25 characters.
                    if (dt.Columns.Contains("FirstName") && dr["FirstName"].ToString() != string.Empty)
                    {
                        if (dr["FirstName"].ToString().Length > 25)
                        {
                            if (!isIgnoreAll)
                            {
                                // The same answers apply as for Name. Cancel ends only this row,
                                // while No discards every entry built so far.
                                var Msg = CommonUtilities.ShowMessage("This FirstName (" + dr["FirstName"].ToString() + ") is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entity.FirstName = dr["FirstName"].ToString().Substring(0, 25);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entity.FirstName = dr["FirstName"].ToString();
                                }

                            }
                            else
                            {
                                entity.FirstName = dr["FirstName"].ToString();
                            }
                        }
                        else
                        {
                            entity.FirstName = dr["FirstName"].ToString();
                        }
                    }
                    // LastName uses the same 25-character limit and the same Ignore truncation to
                    // 25 as FirstName.
                    if (dt.Columns.Contains("LastName") && dr["LastName"].ToString() != string.Empty)
                    {
                        if (dr["LastName"].ToString().Length > 25)
                        {
                            if (!isIgnoreAll)
                            {
                                // Any answer other than Cancel, No, Ignore or Abort leaves
                                // LastName unset and continues with the row.
                                var Msg = CommonUtilities.ShowMessage("This LastName (" + dr["LastName"].ToString() + ") is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entity.LastName = dr["LastName"].ToString().Substring(0, 25);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entity.LastName = dr["LastName"].ToString();
                                }
                            }
                            else
                            {
                                entity.LastName = dr["LastName"].ToString();
                            }
                        }
                        else
                        {
                            entity.LastName = dr["LastName"].ToString();
                        }
                    }
                    // EmailAddress limit is 100 characters. Values up to and including 100
                    // characters are stored as given.
                    if (dt.Columns.Contains("EmailAddress") && dr["EmailAddress"].ToString() != string.Empty)
                    {
                        if (dr["EmailAddress"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                // Cancel skips the row, No abandons the import, and Abort stores
                                // the full address and sets isIgnoreAll.
                                var Msg = CommonUtilities.ShowMessage("This EmailAddress ( " + dr["EmailAddress"].ToString() + " ) is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entity.EmailAddress = dr["EmailAddress"].ToString().Substring(0, 25);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entity.EmailAddress = dr["EmailAddress"].ToString();
                                }
                            }
                            else
                            {
                                entity.EmailAddress = dr["EmailAddress"].ToString();
                            }
                        }
                        else
                        {
                            entity.EmailAddress = dr["EmailAddress"].ToString();
                        }
                    }
                    // SkypeUserName limit is 100 characters. The prompt follows the same Cancel,
                    // No, Ignore and Abort rules as the other text fields.
                    if (dt.Columns.Contains("SkypeUserName") && dr["SkypeUserName"].ToString() != string.Empty)
                    {
                        if (dr["SkypeUserName"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This SkypeUserName ( " + dr["SkypeUserName"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entity.SkypeUserName = dr["SkypeUserName"].ToString().Substring(0, 25);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entity.SkypeUserName = dr["SkypeUserName"].ToString();
                                }

                            }
                            else
                            {
                                entity.SkypeUserName = dr["SkypeUserName"].ToString();
                            }
                        }
                        else
                        {
                            entity.SkypeUserName = dr["SkypeUserName"].ToString();
                        }
                    }
                    // BankAccountDetails limit is 100 characters. It follows the same prompt flow,
                    // and once isIgnoreAll is set the full text is kept.
                    if (dt.Columns.Contains("BankAccountDetails") && dr["BankAccountDetails"].ToString() != string.Empty)
                    {
                        if (dr["BankAccountDetails"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This BankAccountDetails ( " + dr["BankAccountDetails"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entity.BankAccountDetails = dr["BankAccountDetails"].ToString().Substring(0, 25);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entity.BankAccountDetails = dr["BankAccountDetails"].ToString();
                                }
                            }
                            else
                            {
                                entity.BankAccountDetails = dr["BankAccountDetails"].ToString();
                            }
                        }
                        else
                        {
                            entity.BankAccountDetails = dr["BankAccountDetails"].ToString();
                        }
                    }
                    // TaxNumber limit is 100 characters. With Ignore, a 120-character value keeps
                    // its first 100 characters.
                    if (dt.Columns.Contains("TaxNumber") && dr["TaxNumber"].ToString() != string.Empty)
                    {
                        if (dr["TaxNumber"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This TaxNumber ( " + dr["TaxNumber"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entity.TaxNumber = dr["TaxNumber"].ToString().Substring(0, 100);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entity.TaxNumber = dr["TaxNumber"].ToString();
                                }
                            }
                            else
                            {
                                entity.TaxNumber = dr["TaxNumber"].ToString();
                            }
                        }
                        else
                        {
                            entity.TaxNumber = dr["TaxNumber"].ToString();
                        }
                    }
                    // AccountsReceivableTaxType is checked only for length, with a 100-character
                    // limit. Ignore keeps the first 100 characters. The text is not matched
                    // against any tax type list.
                    if (dt.Columns.Contains("AccountsReceivableTaxType") && dr["AccountsReceivableTaxType"].ToString() != string.Empty)
                    {
                        if (dr["AccountsReceivableTaxType"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This AccountsReceivableTaxType ( " + dr["AccountsReceivableTaxType"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entity.AccountsReceivableTaxType = dr["AccountsReceivableTaxType"].ToString().Substring(0, 100);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entity.AccountsReceivableTaxType = dr["AccountsReceivableTaxType"].ToString();
                                }
                            }
                            else
                            {
                                entity.AccountsReceivableTaxType = dr["AccountsReceivableTaxType"].ToString();
                            }
                        }
                        else
                        {
                            entity.AccountsReceivableTaxType = dr["AccountsReceivableTaxType"].ToString();
                        }
                    }
                    // AccountsPayableTaxType is handled exactly like the receivable tax type: a
                    // 100-character limit, truncation on Ignore, and no check of the value itself.
                    if (dt.Columns.Contains("AccountsPayableTaxType") && dr["AccountsPayableTaxType"].ToString() != string.Empty)
                    {
                        if (dr["AccountsPayableTaxType"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This AccountsPayableTaxType ( " + dr["AccountsPayableTaxType"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entity.AccountsPayableTaxType = dr["AccountsPayableTaxType"].ToString().Substring(0, 100);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entity.AccountsPayableTaxType = dr["AccountsPayableTaxType"].ToString();
                                }
                            }
                            else
                            {
                                entity.AccountsPayableTaxType = dr["AccountsPayableTaxType"].ToString();
                            }
                        }
                        else
                        {
                            entity.AccountsPayableTaxType = dr["AccountsPayableTaxType"].ToString();
                        }
                    }
                    #endregion

                    #region Address

                    // The address is collected into its own object and attached to the entry only
                    // if at least one address field ends up set.
                    Addresses entityAddress = new QuickBookEntities.Addresses();
                    // AddressType never prompts. The cell text is matched against Xero's
                    // AddressType enum.
                    if (dt.Columns.Contains("AddressType") && dr["AddressType"].ToString() != string.Empty)
                    {
                        try
                        {
                            // Matching ignores case, and the member name is stored upper-cased.
                            // Text that matches no member is kept as written by the catch below.
                            string importType = Convert.ToString((AddressType)Enum.Parse(typeof(AddressType), dr["AddressType"].ToString(), true));

                            entityAddress.AddressType = importType.ToUpper();
                        }
                        catch
                        {
                            entityAddress.AddressType = dr["AddressType"].ToString();
                        }
                    }

                    // AddressLine1 limit is 41 characters. With Ignore, a 50-character line keeps
                    // its first 41 characters, and with Abort it is kept whole.
                    if (dt.Columns.Contains("AddressLine1") && dr["AddressLine1"].ToString() != string.Empty)
                    {
                        if (dr["AddressLine1"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This AddressLine1 (" + dr["AddressLine1"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entityAddress.Addr1 = dr["AddressLine1"].ToString().Substring(0, 41);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entityAddress.Addr1 = dr["AddressLine1"].ToString();
                                }
                            }
                            else
                            {
                                entityAddress.Addr1 = dr["AddressLine1"].ToString();
                            }
                        }
                        else
                        {
                            entityAddress.Addr1 = dr["AddressLine1"].ToString();
                        }
                    }
                    if (dt.Columns.Contains("AddressLine2") && dr["AddressLine2"].ToString() != string.Empty)
                    {
                        if (dr["AddressLine2"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This AddressLine2 (" + dr["AddressLine2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entityAddress.Addr2 = dr["AddressLine2"].ToString().Substring(0, 41);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entityAddress.Addr2 = dr["AddressLine2"].ToString();
                                }
                            }
                            else
                            {
                                entityAddress.Addr2 = dr["AddressLine2"].ToString();
                            }
                        }
                        else
                        {
                            entityAddress.Addr2 = dr["AddressLine2"].ToString();
                        }
                    }
                    // AddressLine3 uses the same 41-character limit as the other address lines.
                    if (dt.Columns.Contains("AddressLine3") && dr["AddressLine3"].ToString() != string.Empty)
                    {

                        if (dr["AddressLine3"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This AddressLine3 (" + dr["AddressLine3"].ToString() + ") is exceeded maximum length of Xero .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entityAddress.Addr3 = dr["AddressLine3"].ToString().Substring(0, 41);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entityAddress.Addr3 = dr["AddressLine3"].ToString();
                                }

                            }
                            else
                            {
                                entityAddress.Addr3 = dr["AddressLine3"].ToString();
                            }
                        }
                        else
                        {
                            entityAddress.Addr3 = dr["AddressLine3"].ToString();
                        }
                    }
                    // AddressLine4 follows the same 41-character rule. A Cancel answer here still
                    // drops the whole contact, not just the address.
                    if (dt.Columns.Contains("AddressLine4") && dr["AddressLine4"].ToString() != string.Empty)
                    {
                        if (dr["AddressLine4"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This AddressLine4 (" + dr["AddressLine4"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entityAddress.Addr4 = dr["AddressLine4"].ToString().Substring(0, 41);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entityAddress.Addr4 = dr["AddressLine4"].ToString();
                                }
                            }
                            else
                            {
                                entityAddress.Addr4 = dr["AddressLine4"].ToString();
                            }
                        }
                        else
                        {
                            entityAddress.Addr4 = dr["AddressLine4"].ToString();
                        }
                    }
                    // City limit is 31 characters. With Ignore, a 35-character city keeps its
                    // first 31 characters.
                    if (dt.Columns.Contains("City") && dr["City"].ToString() != string.Empty)
                    {
                        if (dr["City"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This City (" + dr["City"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entityAddress.City = dr["City"].ToString().Substring(0, 31);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entityAddress.City = dr["City"].ToString();
                                }
                            }
                            else
                            {
                                entityAddress.City = dr["City"].ToString();
                            }
                        }
                        else
                        {
                            entityAddress.City = dr["City"].ToString();
                        }
                    }
                    // Region limit is 21 characters. With Ignore, only the first 21 characters are
                    // kept.
                    if (dt.Columns.Contains("Region") && dr["Region"].ToString() != string.Empty)
                    {

                        if (dr["Region"].ToString().Length > 21)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This Region (" + dr["Region"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entityAddress.Region = dr["Region"].ToString().Substring(0, 21);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entityAddress.Region = dr["Region"].ToString();
                                }
                            }
                            else
                            {
                                entityAddress.Region = dr["Region"].ToString();
                            }
                        }
                        else
                        {
                            entityAddress.Region = dr["Region"].ToString();
                        }
                    }
                    // PostalCode limit is 13 characters. With Ignore, a 15-character code keeps
                    // its first 13 characters.
                    if (dt.Columns.Contains("PostalCode") && dr["PostalCode"].ToString() != string.Empty)
                    {
                        if (dr["PostalCode"].ToString().Length > 13)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This  Postal Code (" + dr["PostalCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entityAddress.PostalCode = dr["PostalCode"].ToString().Substring(0, 13);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entityAddress.PostalCode = dr["PostalCode"].ToString();
                                }
                            }
                            else
                            {
                                entityAddress.PostalCode = dr["PostalCode"].ToString();
                            }
                        }
                        else
                        {
                            entityAddress.PostalCode = dr["PostalCode"].ToString();
                        }
                    }
                    // Country limit is 31 characters. It follows the same prompt flow as City.
                    if (dt.Columns.Contains("Country") && dr["Country"].ToString() != string.Empty)
                    {
                        if (dr["Country"].ToString().Length > 31)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This Country (" + dr["Country"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entityAddress.Country = dr["Country"].ToString().Substring(0, 31);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entityAddress.Country = dr["Country"].ToString();
                                }
                            }
                            else
                            {
                                entityAddress.Country = dr["Country"].ToString();
                            }
                        }
                        else
                        {
                            entityAddress.Country = dr["Country"].ToString();
                        }
                    }
                    // AttentionTo limit is 41 characters. With Ignore, only the first 41
                    // characters are kept.
                    if (dt.Columns.Contains("AttentionTo") && dr["AttentionTo"].ToString() != string.Empty)
                    {
                        if (dr["AttentionTo"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This AttentionTo (" + dr["AttentionTo"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entityAddress.AttentionTo = dr["AttentionTo"].ToString().Substring(0, 41);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entityAddress.AttentionTo = dr["AttentionTo"].ToString();
                                }
                            }
                            else
                            {
                                entityAddress.AttentionTo = dr["AttentionTo"].ToString();
                            }
                        }
                        else
                        {
                            entityAddress.AttentionTo = dr["AttentionTo"].ToString();
                        }
                    }

                    // Blank cells are never assigned, so each property stays null unless its
                    // column had text. A row with no address data therefore adds no empty address
                    // to the entry.
                    if (entityAddress.AddressType != null || entityAddress.Addr1 != null || entityAddress.Addr2 != null || entityAddress.Addr3 != null || entityAddress.Addr4 != null || entityAddress.City != null || entityAddress.Region != null || entityAddress.PostalCode != null || entityAddress.Country != null || entityAddress.AttentionTo != null)
                    {
                        entity.Addresses.Add(entityAddress);
                    }
                    #endregion
                    #region Phone

                    // The phone is gathered separately and added only when at least one phone
                    // field is set, in the same way as the address.
                    Phones entityPhone = new QuickBookEntities.Phones();                    
                    // PhoneType never prompts. The cell text is matched case-insensitively against
                    // Xero's PhoneType enum, and unmatched text is stored raw.
                    if (dt.Columns.Contains("PhoneType") && dr["PhoneType"].ToString() != string.Empty)
                    {
                        try
                        {
                            // A matched value is stored as the member name in upper case.
                            string importType = Convert.ToString((PhoneType)Enum.Parse(typeof(PhoneType), dr["PhoneType"].ToString(), true));
                            entityPhone.PhoneType = importType.ToUpper();
                        }
                        catch
                        {
                            entityPhone.PhoneType = dr["PhoneType"].ToString();
                        }
                    }
                    // PhoneNumber triggers a prompt above 41 characters. Shorter numbers, or any
                    // number once isIgnoreAll is set, are stored unchanged.
                    if (dt.Columns.Contains("PhoneNumber") && dr["PhoneNumber"].ToString() != string.Empty)
                    {
                        if (dr["PhoneNumber"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                // Cancel skips the row and No returns null for the import. Ignore
                                // stores a shortened number, and Abort stores the full number.
                                var Msg = CommonUtilities.ShowMessage("This PhoneNumber (" + dr["PhoneNumber"].ToString() + ") is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entityPhone.PhoneNumber = dr["PhoneNumber"].ToString().Substring(0, 21);
                                else if (Convert.ToString(Msg) == "Abort")
                                    entityPhone.PhoneNumber = dr["PhoneNumber"].ToString();
                            }
                            else
                            {
                                entityPhone.PhoneNumber = dr["PhoneNumber"].ToString();
                            }
                        }
                        else
                        {
                            entityPhone.PhoneNumber = dr["PhoneNumber"].ToString();
                        }
                    }
                    // PhoneAreaCode limit is 41 characters. With Ignore, only the first 41
                    // characters are kept.
                    if (dt.Columns.Contains("PhoneAreaCode") && dr["PhoneAreaCode"].ToString() != string.Empty)
                    {
                        if (dr["PhoneAreaCode"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This PhoneAreaCode (" + dr["PhoneAreaCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entityPhone.PhoneAreaCode = dr["PhoneAreaCode"].ToString().Substring(0, 41);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entityPhone.PhoneAreaCode = dr["PhoneAreaCode"].ToString();
                                }
                            }
                            else
                            {
                                entityPhone.PhoneAreaCode = dr["PhoneAreaCode"].ToString();
                            }
                        }
                        else
                        {
                            entityPhone.PhoneAreaCode = dr["PhoneAreaCode"].ToString();
                        }
                    }
                    // PhoneCountryCode limit is 41 characters. It follows the same prompt flow as
                    // the area code.
                    if (dt.Columns.Contains("PhoneCountryCode") && dr["PhoneCountryCode"].ToString() != string.Empty)
                    {
                        if (dr["PhoneCountryCode"].ToString().Length > 41)
                        {
                            if (!isIgnoreAll)
                            {
                                var Msg = CommonUtilities.ShowMessage("This PhoneCountryCode (" + dr["PhoneCountryCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entityPhone.PhoneCountryCode = dr["PhoneCountryCode"].ToString().Substring(0, 41);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entityPhone.PhoneCountryCode = dr["PhoneCountryCode"].ToString();
                                }
                            }
                            else
                            {
                                entityPhone.PhoneCountryCode = dr["PhoneCountryCode"].ToString();
                            }
                        }
                        else
                        {
                            entityPhone.PhoneCountryCode = dr["PhoneCountryCode"].ToString();
                        }
                    }

                    // A phone is attached only when some phone field was filled, so rows without
                    // phone columns add no empty phone.
                    if (entityPhone.PhoneType != null || entityPhone.PhoneNumber != null || entityPhone.PhoneAreaCode != null || entityPhone.PhoneCountryCode != null)
                    {
                        entity.Phones.Add(entityPhone);
                    }
                    #endregion

                    #region Footer infor

                    // IsSupplier is looked at only when its column exists. Its value must then
                    // read as true or false, or a prompt is shown.
                    if (dt.Columns.Contains("IsSupplier"))
                    {
                        // The literal "<None>" and blank cells are both treated as no value, and
                        // they leave IsSupplier unset without a prompt.
                        if (dr["IsSupplier"].ToString() != "<None>" && dr["IsSupplier"].ToString() != string.Empty)
                        {
                            bool val =false;
                            // bool.TryParse accepts "true" or "false" in any letter case and with
                            // surrounding spaces, so "TRUE" and " false " are stored directly.
                            if (bool.TryParse(dr["IsSupplier"].ToString(), out val))
                            {
                                entity.IsSupplier = Convert.ToBoolean(dr["IsSupplier"].ToString().ToLower());
                            }
                            else
                            {
                                string errorMessage = string.Empty;
                                if (dr["IsSupplier"].ToString().ToLower() == "true")
                                {
                                    entity.IsSupplier = Convert.ToBoolean(dr["IsSupplier"].ToString().ToLower());
                                }

                                else if (dr["IsSupplier"].ToString().ToLower() != "false")
                                {
                                    // Any other text, such as "yes" or "1", is marked invalid and
                                    // leads to the prompt below.
                                    errorMessage = "invalid";
                                }
                                else
                                {
                                    entity.IsSupplier = Convert.ToBoolean(dr["IsSupplier"].ToString().ToLower());
                                }
                                if (errorMessage != string.Empty)
                                {


                                    if (!isIgnoreAll)
                                    {
                                        // Cancel skips the row and No returns null for the import.
                                        // Ignore and Abort try the parse once more and keep the
                                        // row even when IsSupplier stays unset. Abort also sets
                                        // isIgnoreAll.
                                        var Msg = CommonUtilities.ShowMessage("This IsSupplier (" + dr["IsSupplier"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(Msg) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(Msg) == "No")
                                            return null;
                                        else if (Convert.ToString(Msg) == "Ignore")
                                        {
                                            // Text that is not a boolean leaves IsSupplier unset.
                                            if (bool.TryParse(dr["IsSupplier"].ToString(), out val))
                                                entity.IsSupplier = val;
                                        }
                                        else if (Convert.ToString(Msg) == "Abort")
                                        {
                                            // After Abort, later invalid IsSupplier or IsCustomer
                                            // values are passed over without asking.
                                            isIgnoreAll = true;
                                            if (bool.TryParse(dr["IsSupplier"].ToString(), out val))
                                                entity.IsSupplier = val;
                                        }
                                    }
                                    else
                                    {
                                        // The prompt is silenced, so an invalid value simply
                                        // leaves IsSupplier unset.
                                        if (bool.TryParse(dr["IsSupplier"].ToString(), out val))
                                            entity.IsSupplier = val;
                                    }
                                }
                            }
                        }
                    }
                    // IsCustomer follows the same rules as IsSupplier: "<None>" or blank means no
                    // value, true or false in any letter case is stored, and other text prompts.
                    if (dt.Columns.Contains("IsCustomer"))
                    {
                        if (dr["IsCustomer"].ToString() != "<None>" && dr["IsCustomer"].ToString() != string.Empty)
                        {
                            bool val=false;
                            // Values that parse are stored at once, so the invalid-value path
                            // below is reached only for text that bool.TryParse rejects.
                            if (bool.TryParse(dr["IsCustomer"].ToString(), out val)) 
                            {
                                entity.IsCustomer = Convert.ToBoolean(dr["IsCustomer"].ToString().ToLower());
                            }
                            else
                            {
                                string errorMessage = string.Empty;
                                if (dr["IsCustomer"].ToString().ToLower() == "true")
                                { 
                                    entity.IsCustomer = Convert.ToBoolean(dr["IsCustomer"].ToString().ToLower());
                                }
                                
                                else if (dr["IsCustomer"].ToString().ToLower() != "false")
                                {
                                    errorMessage = "invalid";
                                }
                                else
                                {
                                    entity.IsCustomer = Convert.ToBoolean(dr["IsCustomer"].ToString().ToLower());
                                }
                                if (errorMessage != string.Empty)
                                {


                                    if (!isIgnoreAll)
                                    {
                                        // Cancel skips the row and No ends the whole import with
                                        // null. Other answers keep the row with IsCustomer unset
                                        // unless the value parses.
                                        var Msg = CommonUtilities.ShowMessage("This IsCustomer (" + dr["IsCustomer"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(Msg) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(Msg) == "No")
                                            return null;
                                        else if (Convert.ToString(Msg) == "Ignore")
                                        {
                                            if (bool.TryParse(dr["IsCustomer"].ToString(), out val))
                                                entity.IsCustomer = val;
                                        }
                                        else if (Convert.ToString(Msg) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            if (bool.TryParse(dr["IsCustomer"].ToString(), out val))
                                                entity.IsCustomer = val;
                                        }
                                    }
                                    else
                                    {
                                        // With isIgnoreAll set, no prompt is shown, and an
                                        // unparsable value leaves IsCustomer unset.
                                        if (bool.TryParse(dr["IsCustomer"].ToString(), out val))
                                            entity.IsCustomer = val;
                                    }
                                }
                            }
                        }
                    }
                    // DefaultCurrency is checked only for length, with a 100-character limit. It
                    // is not validated against any currency list.
                    if (dt.Columns.Contains("DefaultCurrency") && dr["DefaultCurrency"].ToString() != string.Empty)
                    {
                        if (dr["DefaultCurrency"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                // With Ignore, the first 100 characters are kept. With Abort, the
                                // full text is kept and isIgnoreAll is set.
                                var Msg = CommonUtilities.ShowMessage("This DefaultCurrency ( " + dr["DefaultCurrency"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(Msg) == "Cancel")
                                    continue;
                                else if (Convert.ToString(Msg) == "No")
                                    return null;
                                else if (Convert.ToString(Msg) == "Ignore")
                                    entity.DefaultCurrency = dr["DefaultCurrency"].ToString().Substring(0, 100);
                                else if (Convert.ToString(Msg) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    entity.DefaultCurrency = dr["DefaultCurrency"].ToString();
                                }

                            }
                            else
                            {
                                entity.DefaultCurrency = dr["DefaultCurrency"].ToString();
                            }
                        }
                        else
                        {
                            entity.DefaultCurrency = dr["DefaultCurrency"].ToString();
                        }
                    }
                    // Reached only when no check above used continue or return, so each entry in
                    // the collection matches exactly one kept row.
                    contactCollection.Add(entity);
                    #endregion
                }
                else
                {
                    // Cancellation in the first pass returns null, and every entry built so far is
                    // dropped.
                    return null;
                }
            }
            #region ImportGuidCounter
            // Second pass over the same rows. It builds nothing and only repeats the 100 ms pause
            // and progress reports, so the import takes at least 0.2 s per row in total.
            foreach (DataRow dr in dt.Rows)
            {
                // A cancel during this pass stops the pauses and reports, but the loop still runs
                // to the end and the built collection is returned, not null.
                if (!bgWorker.CancellationPending)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Progress starts again from the first row. Row 1 of 4 reports 25 and the
                        // last row reports 100, and errors from ReportProgress are ignored as in
                        // the first pass.
                        bgWorker.ReportProgress((rateRowCnt * 100) / dt.Rows.Count);
                    }
                    catch (Exception)
                    {
                    }
                    rateRowCnt++;
                }
            }

            #endregion
            // The collection may be empty when every row was blank or skipped. Callers get null
            // only from a No answer or a cancel during the first pass.
            return contactCollection;
        }
    }
}
