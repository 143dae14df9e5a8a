/*
 * Converts the rows of a DataTable into an OnlineTransferQBEntry collection, building one transfer
 * entry per non-blank row, while a background worker on the open TransactionImporter form is
 * polled for cancellation and fed progress. GetInstance hands out one shared object, and
 * ImportOnlineTransferData resets its isIgnoreAll and isQuit flags at the start of each run, so
 * the flags describe the run in progress. Each mapped column is checked for length or format, and
 * on a failure the user is prompted; the answer decides whether the value is truncated, kept as
 * is, the row dropped, or the whole import abandoned with a null result. Rows only become entries
 * when the table has a TxnDate column.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using DataProcessingBlocks;
using System.Globalization;
using System.Collections.ObjectModel;
using DataProcessingBlocks.OnlineEntities;
using TransactionImporter;

namespace DataProcessingBlocks.OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Represents the Import Transfer Entry class
    /// Contains the method to convert to TransferEntryCollection whch can be posetd to QuickBooks
    /// </summary>
    class ImportOnlineTransferEntry
    {
        /// <summary>
        /// Backing field for GetInstance. It is created on the first call and then reused, so flag
        /// values left by one import stay visible on the shared object until the next import resets
        /// them.
        /// </summary>
        private static ImportOnlineTransferEntry m_ImportOnlineTransferEntry;
        /// <summary>
        /// Once true, length and format failures are no longer prompted for, and the raw,
        /// untruncated value is stored instead. It is set when the user answers Abort to any prompt
        /// and cleared at the start of each ImportOnlineTransferData call.
        /// </summary>
        public bool isIgnoreAll;
        public bool isQuit;

        #region Constructor
        /// <summary>
        /// Public, so callers can also create separate instances besides the shared one from
        /// GetInstance. No state is set here because the import method resets its own flags.
        /// </summary>
        public ImportOnlineTransferEntry()
        {

        }
        #endregion

        #region Methods

        /// <summary>
        /// Lazily creates the shared instance on the first call and returns that same object on
        /// every later call.
        /// </summary>
        public static ImportOnlineTransferEntry GetInstance()
        {
            if (m_ImportOnlineTransferEntry == null)
            {
                m_ImportOnlineTransferEntry = new ImportOnlineTransferEntry();

            }
            return m_ImportOnlineTransferEntry;
        }

        /// <summary>
        /// Walks dt row by row and returns the built entries. It returns null when the worker
        /// reports cancellation or when the user answers No to any prompt, so callers must check
        /// for null before using the result. It needs an open form registered under the name
        /// TransactionImporter.
        /// </summary>
        public OnlineTransferQBEntryCollection ImportOnlineTransferData(DataTable dt, ref string logDirectory)
        {
            OnlineTransferQBEntryCollection transferEntryCollection = new OnlineTransferQBEntryCollection();
            // Reset for each run so that an Abort answer from an earlier import does not silence
            // the prompts in this one.
            isIgnoreAll = false;
            isQuit = false;
            // One-based position of the current row, used for progress and status text. It is
            // advanced before the blank-row test, so skipped blank rows still count toward
            // progress.
            int iCountRow = 1;
            // Finds the main form by name in Application.OpenForms and casts it. If no form with
            // that name is open, the indexer yields null and reading backgroundWorkerProcessLoader
            // throws before any row is processed.
            BackgroundWorker worker = (BackgroundWorker)((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            foreach (DataRow dr in dt.Rows)
            {
                // Checked before every row. Once cancellation is requested, the method returns
                // null rather than a partial collection.
                if (!(worker.CancellationPending))
                {
                    // Pauses 100 ms per row, so a 50-row table takes at least five seconds
                    // whatever its content.
                    Thread.Sleep(100);
                    // Integer percentage of rows reached. Row 3 of 8 reports 300 / 8 = 37, and the
                    // last row reports exactly 100. The divisor cannot be zero here because the
                    // loop body only runs when the table has at least one row.
                    worker.ReportProgress((iCountRow * 100) / dt.Rows.Count);
                    // Status text such as "3 of 8 records", stored on the CommonUtilities
                    // instance.
                    CommonUtilities.GetInstance().ValidateRowCount = iCountRow + " of " + dt.Rows.Count + " records";
                    iCountRow += 1;
                    //If there is not a single value in the row after the header then skip and move on to the next row
                    try
                    {
                        // iTest counts DBNull cells, and isBlank is only still true after the loop
                        // when every cell is null. With three null columns, iTest goes to 1 and
                        // then 2 and isBlank is reset to false each time; at the third column
                        // iTest reaches 3, isBlank stays true, and the row is skipped. Empty
                        // strings are not DBNull, so a row of empty text is not skipped.
                        int iTest = 0;
                        bool isBlank = false;
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            isBlank = dr.IsNull(dt.Columns[i]);
                            if (isBlank)
                            {
                                iTest++;
                                if (iTest != dt.Columns.Count)
                                    isBlank = false;
                            }
                        }
                        // Both conditions must hold. A row with any non-null cell falls through to
                        // normal processing.
                        if (isBlank && iTest == dt.Columns.Count)
                            continue;
                    }
                    catch { }
                    // Holds the raw TxnDate text for the date conversion and for the prompt
                    // message.
                    string strDate = string.Empty;
                    //check for existance of TransferEntry
                    OnlineTransferQBEntry ExistTransferEntry = new OnlineTransferQBEntry();
                    // Without a TxnDate column neither branch runs, so no entry is added for any
                    // row, although progress still advances.
                    if (dt.Columns.Contains("TxnDate"))
                    {
                        // The lookup key is the raw cell text, while dates that parse are stored
                        // reformatted as yyyy-MM-dd. A null result selects the first branch and a
                        // match selects the second. Both branches build and add a fresh entry.
                        ExistTransferEntry = transferEntryCollection.FindTransferEntry(dr["TxnDate"].ToString());
                        //if there is not such a transferentry create new  
                        if (ExistTransferEntry == null)
                        {
                            #region Setting Trasfer Properties
                            //Create new  TransferEntry
                            ExistTransferEntry = new OnlineTransferQBEntry();
                            //Id
                            if (dt.Columns.Contains("Id"))
                            {
                                // The column is tested as "Id" and read as "ID".
                                // DataColumnCollection name lookups ignore case unless two columns
                                // differ only by case.
                                if (dr["ID"].ToString() != string.Empty)
                                {
                        
                                    // Ids longer than 21 characters trigger the prompt in this
                                    // branch. The branch for an existing match uses 4000 instead.
                                    if ((dr["ID"].ToString()).Length > 21)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // The answer is compared by its enum name. Cancel
                                            // skips the row before it is added, so nothing from it
                                            // reaches the collection. No abandons the whole import
                                            // with null. Ignore truncates. Abort sets isIgnoreAll
                                            // and keeps the full value. Any other answer assigns
                                            // nothing, and work on the row continues.
                                            DialogResult dr1 = CommonUtilities.ShowMessage("This ID (" + dr["ID"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(dr1) == "No")
                                            {
                                                return (null);
                                            }
                                            else if (Convert.ToString(dr1) == "Ignore")
                                            {
                                                // Keeps the first 21 characters, so a 25-character
                                                // Id loses its last 4.
                                                ExistTransferEntry.Id = dr["Id"].ToString().Substring(0, 21);
                                            }
                                            else if (Convert.ToString(dr1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                // Unlike Ignore, Abort stores the value untruncated,
                                                // and later over-length values in this run are kept
                                                // without asking.
                                                ExistTransferEntry.Id = dr["Id"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            // With prompts suppressed, an over-length Id passes
                                            // through unchanged.
                                            ExistTransferEntry.Id = dr["Id"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ExistTransferEntry.Id = dr["Id"].ToString();
                                    }
                                }
                            }
                            //TxnDate"
                            if (dt.Columns.Contains("TxnDate"))
                            {
                                DateTime MFGdate;
                                // The literal "<None>" and empty text both leave TxnDate unset on
                                // the entry.
                                if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != System.String.Empty)
                                {
                                    strDate = dr["TxnDate"].ToString();
                                    // The first attempt uses the current culture's date formats.
                                    if (!DateTime.TryParse(strDate, out MFGdate))
                                    {
                                        DateTime TxnDate = default(DateTime);

                                        bool success = false;
                                        try
                                        {
                                            // Fallback for day-first text that the current culture
                                            // rejects. ParseExact throws on a mismatch, and the
                                            // catch turns that into success = false.
                                            TxnDate = DateTime.ParseExact(strDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                            success = true;
                                        }
                                        catch
                                        {
                                            success = false;
                                        }
                                        if (!success)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // The prompt appears only when both parses failed.
                                                // Ignore and Abort store the unparsed text
                                                // unchanged.
                                                DialogResult dr1 = CommonUtilities.ShowMessage("This TxnDate (" + strDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                if (Convert.ToString(dr1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(dr1) == "No")
                                                {
                                                    return (null); ;
                                                }
                                                else if (Convert.ToString(dr1) == "Ignore")
                                                {
                                                    ExistTransferEntry.TxnDate = strDate;
                                                }
                                                else if (Convert.ToString(dr1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    ExistTransferEntry.TxnDate = strDate;
                                                }
                                            }
                                            else
                                            {
                                                ExistTransferEntry.TxnDate = strDate;
                                            }
                                        }
                                        else
                                        {
                                            MFGdate = TxnDate;
                                            // Normalised to a four-digit year, two-digit month and
                                            // two-digit day joined by hyphens.
                                            ExistTransferEntry.TxnDate = TxnDate.ToString("yyyy-MM-dd");
                                        }
                                    }
                                    else
                                    {
                                        // TryParse already succeeded with the current culture, so
                                        // these two conversions parse the same text again without
                                        // failing. Only the yyyy-MM-dd string is kept.
                                        MFGdate = Convert.ToDateTime(strDate);
                                        ExistTransferEntry.TxnDate = DateTime.Parse(strDate).ToString("yyyy-MM-dd");
                                    }
                                }
                            }


                            //PrivateNote
                            if (dt.Columns.Contains("PrivateNote") && dr["PrivateNote"].ToString() != string.Empty)
                            {
                                // Notes over 4000 characters prompt; Ignore keeps the first 4000
                                // characters.
                                if ((dr["PrivateNote"].ToString()).Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr1 = CommonUtilities.ShowMessage("This PrivateNote (" + dr["PrivateNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(dr1) == "No")
                                        {
                                            return (null);
                                        }
                                        else if (Convert.ToString(dr1) == "Ignore")
                                        {
                                            // Truncates to exactly 4000 characters. A
                                            // 4100-character note loses its last 100.
                                            ExistTransferEntry.PrivateNote = dr["PrivateNote"].ToString().Substring(0, 4000);
                                        }
                                        else if (Convert.ToString(dr1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ExistTransferEntry.PrivateNote = dr["PrivateNote"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ExistTransferEntry.PrivateNote = dr["PrivateNote"].ToString();
                                    }
                                }
                                else
                                {
                                    ExistTransferEntry.PrivateNote = dr["PrivateNote"].ToString();
                                }
                            }

                            // Scratch object used only to carry an account name through its Name
                            // property. It is never added to the collection.
                            OnlineTransferQBEntry Entry = new OnlineTransferQBEntry();
                            if (dt.Columns.Contains("FromAccountRef") && dr["FromAccountRef"].ToString() != string.Empty)
                            {
                                // Account names over 30 characters prompt; Ignore keeps the first
                                // 30 characters.
                                if ((dr["FromAccountRef"].ToString()).Length > 30)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr1 = CommonUtilities.ShowMessage("This FromAccountRef (" + dr["FromAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(dr1) == "No")
                                        {
                                            return (null);
                                        }
                                        else if (Convert.ToString(dr1) == "Ignore")
                                        {
                                            // A 35-character account name keeps its first 30
                                            // characters here.
                                            Entry.Name = dr["FromAccountRef"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(dr1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entry.Name = dr["FromAccountRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entry.Name = dr["FromAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    Entry.Name = dr["FromAccountRef"].ToString();
                                }
                            }
                            // Always wrapped into a one-element collection, even when no
                            // FromAccountRef value was read. In that case the element's Name is
                            // whatever Entry.Name held after construction.
                            Collection<FromAccountRef> FromCollection = new Collection<FromAccountRef>();
                            FromAccountRef InnerFrom = new FromAccountRef();
                            InnerFrom.Name = Entry.Name;
                            FromCollection.Add(InnerFrom);
                            ExistTransferEntry.FromAccountRef = FromCollection;
                            // Entry.Name is reused for the destination account. If ToAccountRef is
                            // absent or empty, Entry.Name still holds the FromAccountRef value,
                            // and that value becomes the destination name too.
                            if (dt.Columns.Contains("ToAccountRef") && dr["ToAccountRef"].ToString() != string.Empty)
                            {
                                if ((dr["ToAccountRef"].ToString()).Length > 30)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr1 = CommonUtilities.ShowMessage("This ToAccountRef (" + dr["ToAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(dr1) == "No")
                                        {
                                            return (null);
                                        }
                                        else if (Convert.ToString(dr1) == "Ignore")
                                        {
                                            // Same 30-character truncation as for the source
                                            // account.
                                            Entry.Name = dr["ToAccountRef"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(dr1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entry.Name = dr["ToAccountRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entry.Name = dr["ToAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    Entry.Name = dr["ToAccountRef"].ToString();
                                }
                            }
                            // Like the source account, the destination is always a single-element
                            // collection.
                            Collection<ToAccountRef> ToCollection = new Collection<ToAccountRef>();
                            ToAccountRef InnerTo = new ToAccountRef();
                            InnerTo.Name = Entry.Name;
                            ToCollection.Add(InnerTo);
                            ExistTransferEntry.ToAccountRef = ToCollection;
                            // Without an Amount column, or with an empty cell, Amount stays unset.
                            if (dt.Columns.Contains("Amount"))
                            {                              
                                if (dr["Amount"].ToString() != string.Empty)
                                {
                                    decimal outPut;
                                    // Validated as a decimal under the current culture. Text such
                                    // as "12a" fails and leads to the prompt.
                                    if (!decimal.TryParse(dr["Amount"].ToString(), out outPut))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // For an unparsable amount, Ignore and Abort both
                                            // store the raw text rather than a formatted number.
                                            DialogResult dr1 = CommonUtilities.ShowMessage("This Amount( " + dr["Amount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(dr1) == "No")
                                            {
                                                return (null);
                                            }
                                            else if (Convert.ToString(dr1) == "Ignore")
                                            {
                                                ExistTransferEntry.Amount = dr["Amount"].ToString();
                                            }
                                            else if (Convert.ToString(dr1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                ExistTransferEntry.Amount = dr["Amount"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            ExistTransferEntry.Amount = dr["Amount"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Parsed amounts are formatted through double with at
                                        // least eight integer digits and exactly six decimals. For
                                        // example, 12.5 becomes 00000012.500000, -3 becomes
                                        // -00000003.000000, and 123456789 keeps all nine digits as
                                        // 123456789.000000. The decimal separator follows the
                                        // current culture.
                                        ExistTransferEntry.Amount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Amount"].ToString()));
                                    }    
                                }
                                                            
                            }
                            
                            // Values over 4000 characters prompt; Ignore keeps the first 4000
                            // characters.
                            if (dt.Columns.Contains("TransactionLocationType"))
                            {
                                if (dr["TransactionLocationType"].ToString() != string.Empty)
                                {
                                    
                                    if ((dr["TransactionLocationType"].ToString()).Length > 4000)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr1 = CommonUtilities.ShowMessage("This TransactionLocationType (" + dr["TransactionLocationType"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(dr1) == "No")
                                            {
                                                return (null);
                                            }
                                            else if (Convert.ToString(dr1) == "Ignore")
                                            {
                                                // Truncated to exactly 4000 characters.
                                                ExistTransferEntry.TransactionLocationType = dr["TransactionLocationType"].ToString().Substring(0, 4000);
                                            }
                                            else if (Convert.ToString(dr1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                ExistTransferEntry.TransactionLocationType = dr["TransactionLocationType"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            ExistTransferEntry.TransactionLocationType = dr["TransactionLocationType"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ExistTransferEntry.TransactionLocationType = dr["TransactionLocationType"].ToString();
                                    }
                                }
                            }
                            #endregion
                            // Reached only when no prompt answered Cancel or No, so only rows that
                            // passed every check, or were accepted by the user, are added.
                            transferEntryCollection.Add(ExistTransferEntry);
                        }
                        //If there is an existing TransferEntry a new one is still created and added
                        else
                        {
                            #region Setting Trasfer Properties

                            //Create new  TransferEntry
                            ExistTransferEntry = new OnlineTransferQBEntry();
                            //Id
                            if (dt.Columns.Contains("ID"))
                            {
                                if (dr["ID"].ToString() != string.Empty)
                                {

                                    // In this branch the Id limit is 4000 characters rather than
                                    // 21, and Ignore keeps the first 4000.
                                    if ((dr["ID"].ToString()).Length > 4000)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // Same prompt handling as before: Cancel skips the
                                            // row, No returns null, Ignore truncates, Abort keeps
                                            // the full value and stops further prompts.
                                            DialogResult dr1 = CommonUtilities.ShowMessage("This ID (" + dr["ID"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(dr1) == "No")
                                            {
                                                return (null);
                                            }
                                            else if (Convert.ToString(dr1) == "Ignore")
                                            {
                                                ExistTransferEntry.Id = dr["ID"].ToString().Substring(0, 4000);
                                            }
                                            else if (Convert.ToString(dr1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                ExistTransferEntry.Id = dr["ID"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            ExistTransferEntry.Id = dr["ID"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ExistTransferEntry.Id = dr["ID"].ToString();
                                    }
                                }
                            }
                            //TxnDate"
                            if (dt.Columns.Contains("TxnDate"))
                            {
                                DateTime MFGdate;
                                // The "<None>" and empty checks match the first branch.
                                if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != System.String.Empty)
                                {
                                    strDate = dr["TxnDate"].ToString();
                                    // Same two-step parse: first the current culture, then the
                                    // dd/MM/yyyy invariant fallback.
                                    if (!DateTime.TryParse(strDate, out MFGdate))
                                    {
                                        DateTime TxnDate = default(DateTime);

                                        bool success = false;
                                        try
                                        {
                                            TxnDate = DateTime.ParseExact(strDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                            success = true;
                                        }
                                        catch
                                        {
                                            success = false;
                                        }
                                        if (!success)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // The prompt appears only when both parses failed.
                                                // An accepted value is stored as the raw text.
                                                DialogResult dr1 = CommonUtilities.ShowMessage("This TxnDate (" + strDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                                if (Convert.ToString(dr1) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                else if (Convert.ToString(dr1) == "No")
                                                {
                                                    return (null);
                                                }
                                                else if (Convert.ToString(dr1) == "Ignore")
                                                {
                                                    ExistTransferEntry.TxnDate = strDate;
                                                }
                                                else if (Convert.ToString(dr1) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    ExistTransferEntry.TxnDate = strDate;
                                                }
                                            }
                                            else
                                            {
                                                ExistTransferEntry.TxnDate = strDate;
                                            }
                                        }
                                        else
                                        {
                                            MFGdate = TxnDate;
                                            // A successful fallback parse is stored in the same
                                            // hyphenated year-month-day form as a successful
                                            // culture parse.
                                            ExistTransferEntry.TxnDate = TxnDate.ToString("yyyy-MM-dd");
                                        }
                                    }
                                    else
                                    {
                                        MFGdate = Convert.ToDateTime(strDate);
                                        // The repeated parse cannot fail because TryParse with the
                                        // same culture has just succeeded.
                                        ExistTransferEntry.TxnDate = DateTime.Parse(strDate).ToString("yyyy-MM-dd");
                                    }
                                }
                            }


                            //PrivateNote
                            if (dt.Columns.Contains("PrivateNote") && dr["PrivateNote"].ToString() != string.Empty)
                            {
                                // PrivateNote rules match the first branch: over 4000 characters
                                // prompts.
                                if ((dr["PrivateNote"].ToString()).Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr1 = CommonUtilities.ShowMessage("This PrivateNote (" + dr["PrivateNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(dr1) == "No")
                                        {
                                            return (null);
                                        }
                                        else if (Convert.ToString(dr1) == "Ignore")
                                        {
                                            ExistTransferEntry.PrivateNote = dr["PrivateNote"].ToString().Substring(0, 4000);
                                        }
                                        else if (Convert.ToString(dr1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            ExistTransferEntry.PrivateNote = dr["PrivateNote"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ExistTransferEntry.PrivateNote = dr["PrivateNote"].ToString();
                                    }
                                }
                                else
                                {
                                    ExistTransferEntry.PrivateNote = dr["PrivateNote"].ToString();
                                }
                            }

                            // A fresh scratch entry for each row, so account names from earlier
                            // rows do not carry into this one.
                            OnlineTransferQBEntry Entry = new OnlineTransferQBEntry();
                            if (dt.Columns.Contains("FromAccountRef") && dr["FromAccountRef"].ToString() != string.Empty)
                            {
                                // FromAccountRef keeps its 30-character limit in both branches.
                                if ((dr["FromAccountRef"].ToString()).Length > 30)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr1 = CommonUtilities.ShowMessage("This FromAccountRef (" + dr["FromAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(dr1) == "No")
                                        {
                                            return (null);
                                        }
                                        else if (Convert.ToString(dr1) == "Ignore")
                                        {
                                            Entry.Name = dr["FromAccountRef"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(dr1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entry.Name = dr["FromAccountRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entry.Name = dr["FromAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    Entry.Name = dr["FromAccountRef"].ToString();
                                }
                            }
                            // Always one FromAccountRef element, possibly with an unset Name.
                            Collection<FromAccountRef> FromCollection = new Collection<FromAccountRef>();
                            FromAccountRef InnerFrom = new FromAccountRef();
                            InnerFrom.Name = Entry.Name;
                            FromCollection.Add(InnerFrom);
                            ExistTransferEntry.FromAccountRef = FromCollection;
                            // If ToAccountRef is absent or empty here, the destination name again
                            // repeats the source name held in Entry.Name.
                            if (dt.Columns.Contains("ToAccountRef") && dr["ToAccountRef"].ToString() != string.Empty)
                            {
                                if ((dr["ToAccountRef"].ToString()).Length > 30)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dr1 = CommonUtilities.ShowMessage("This ToAccountRef (" + dr["ToAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                        if (Convert.ToString(dr1) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(dr1) == "No")
                                        {
                                            return (null);
                                        }
                                        else if (Convert.ToString(dr1) == "Ignore")
                                        {
                                            Entry.Name = dr["ToAccountRef"].ToString().Substring(0, 30);
                                        }
                                        else if (Convert.ToString(dr1) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            Entry.Name = dr["ToAccountRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        Entry.Name = dr["ToAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    Entry.Name = dr["ToAccountRef"].ToString();
                                }
                            }
                            // The destination collection always holds exactly one element.
                            Collection<ToAccountRef> ToCollection = new Collection<ToAccountRef>();
                            ToAccountRef InnerTo = new ToAccountRef();
                            InnerTo.Name = Entry.Name;
                            ToCollection.Add(InnerTo);
                            ExistTransferEntry.ToAccountRef = ToCollection;
                            if (dt.Columns.Contains("Amount"))
                            {
                                if (dr["Amount"].ToString() != string.Empty)
                                {
                                    decimal outPut;
                                    // An unparsable amount prompts. Accepted values keep their raw
                                    // text.
                                    if (!decimal.TryParse(dr["Amount"].ToString(), out outPut))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr1 = CommonUtilities.ShowMessage("This Amount( " + dr["Amount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(dr1) == "No")
                                            {
                                                return (null);
                                            }
                                            else if (Convert.ToString(dr1) == "Ignore")
                                            {
                                                ExistTransferEntry.Amount = dr["Amount"].ToString();
                                            }
                                            else if (Convert.ToString(dr1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                ExistTransferEntry.Amount = dr["Amount"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            ExistTransferEntry.Amount = dr["Amount"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // The same eight-integer-digit, six-decimal format as in
                                        // the first branch, so 0.25 becomes 00000000.250000.
                                        ExistTransferEntry.Amount = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["Amount"].ToString()));
                                    }
                                }

                            }

                            if (dt.Columns.Contains("TransactionLocationType"))
                            {
                                if (dr["TransactionLocationType"].ToString() != string.Empty)
                                {

                                    // TransactionLocationType over 4000 characters prompts, as in
                                    // the first branch.
                                    if ((dr["TransactionLocationType"].ToString()).Length > 4000)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dr1 = CommonUtilities.ShowMessage("This TransactionLocationType (" + dr["TransactionLocationType"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(dr1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(dr1) == "No")
                                            {
                                                return (null);
                                            }
                                            else if (Convert.ToString(dr1) == "Ignore")
                                            {
                                                // Truncated to exactly 4000 characters.
                                                ExistTransferEntry.TransactionLocationType = dr["TransactionLocationType"].ToString().Substring(0, 4000);
                                            }
                                            else if (Convert.ToString(dr1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                ExistTransferEntry.TransactionLocationType = dr["TransactionLocationType"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            ExistTransferEntry.TransactionLocationType = dr["TransactionLocationType"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        ExistTransferEntry.TransactionLocationType = dr["TransactionLocationType"].ToString();
                                    }
                                }
                            }
                            #endregion
                            // Added only if no prompt for this row answered Cancel or No. Entries
                            // therefore keep the order of their source rows.
                            transferEntryCollection.Add(ExistTransferEntry);
                        }
                    }
                }
                else
                    return (null);
            }

            // Rows skipped as blank or by a Cancel answer are absent from the result. An empty
            // table yields an empty collection rather than null.
            return transferEntryCollection;
        }


        #endregion
    }
}
