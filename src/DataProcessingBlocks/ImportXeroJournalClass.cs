/*
 * Builds Xero manual journals from the rows of a DataTable, one journal line per row. Rows are
 * walked in order, and a row whose Narration differs from the current journal's opens a new
 * journal, so consecutive rows with equal Narration share one. Date, status, URL and tax mode are
 * set on the journal by every row that carries them, and the last such row wins. Over-long fields
 * and unreadable dates or tax modes raise a warning whose answer skips the row, abandons the
 * import with null, shortens or keeps the value, or keeps it and silences later warnings through
 * isIgnoreAll. Progress and cancellation run through the TransactionImporter form's background
 * worker.
 */
using Xero.NetStandard.OAuth2.Model.Accounting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using TransactionImporter;
using System.Threading;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the per-import warning switch. GetInstance hands out one shared instance, so an
    /// isIgnoreAll value set during one call is seen by other users of that instance until the next
    /// ImportXeroData call resets it.
    /// </summary>
    class ImportXeroJournalClass
    {
        /// <summary>
        /// Lazily created shared instance returned by GetInstance; the public constructor can still
        /// make separate instances.
        /// </summary>
        private static ImportXeroJournalClass m_ImportXeroJournalClass;
        /// <summary>
        /// Set when the user answers Abort to any warning. While it is true, later over-long or
        /// invalid values are kept without a prompt. It is reset to false at the start of each
        /// import.
        /// </summary>
        public bool isIgnoreAll;
        public bool isQuit;

        public ImportXeroJournalClass()
        {

        }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static ImportXeroJournalClass GetInstance()
        {
            if (m_ImportXeroJournalClass == null)
            {
                m_ImportXeroJournalClass = new ImportXeroJournalClass();
            }
            return m_ImportXeroJournalClass;
        }

        /// <summary>
        /// Walks dt once to build the journals, then walks it again only to report progress.
        /// Returns null when the worker is cancelled during the first pass or when any warning is
        /// answered No; otherwise returns the collection. Exceptions from Convert.ToDecimal, or
        /// from indexing a tracking option column that does not exist, are not caught and leave the
        /// method.
        /// </summary>
        public ManualJournals ImportXeroData(DataTable dt, ref string logDirectory)
        {
            ManualJournals manualJournals = new ManualJournals();
            // journal is the journal currently being filled; rows keep adding lines to it until a
            // row's Narration differs from its own.
            ManualJournal journal = new ManualJournal();
            isIgnoreAll = false;
            isQuit = false;
            // i counts rows for progress in the first pass and j in the second. Both start at 1,
            // so the first row already reports a nonzero percentage.
            int i = 1;
            int j = 1;
            DateTime date = new DateTime();
            string dateString = string.Empty;

            System.Globalization.DateTimeFormatInfo dateTimeInfo = new System.Globalization.DateTimeFormatInfo();
            dateTimeInfo.LongDatePattern = "yyyy-MM-dd'T'HH':'mm':'ss'";
            dateTimeInfo.ShortDatePattern = "yyyy-MM-dd";

            // Fetches the loader worker from the open form named TransactionImporter, so that form
            // must be open. This worker's CancellationPending and ReportProgress drive both
            // passes.
            BackgroundWorker worker = (BackgroundWorker)((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Cancellation is checked once per row before any work is done; a pending
                    // cancel ends the import with null in the else branch.
                    if (worker.CancellationPending != true)
                    {
                        // Pauses 100 ms per row, so a 50-row table spends about 5 seconds sleeping
                        // in this pass and as long again in the second pass.
                        Thread.Sleep(100);
                        try
                        {
                            // The percentage uses integer division: with 3 rows the reports are
                            // 33, 66 and 100. Any exception from reporting is swallowed, so
                            // progress reporting never stops the import.
                            worker.ReportProgress(i * 100 / dt.Rows.Count);
                        }
                        catch (Exception)
                        {
                            // ignored
                        }
                        // Counter text such as "2 of 3 records" is stored on the shared
                        // CommonUtilities instance. i is bumped before the blank-row check, so
                        // blank rows still count toward progress.
                        CommonUtilities.GetInstance().ValidateRowCount = i + " of " + dt.Rows.Count + " records";
                        i++;

                        try
                        {
                            // Detects an entirely blank row. inValidCounter counts null cells, and
                            // isValid is forced back to false for each null cell until the count
                            // reaches the column total, so it ends true only when every column is
                            // null. Example with 3 columns holding null, null and a value: the
                            // counter ends at 2, isValid is false and the row is kept. Any
                            // exception in this check is swallowed, and the row is then processed
                            // as not blank.
                            int inValidCounter = 0;
                            bool isValid = false;
                            for (int columnIndex = 0; columnIndex < dt.Columns.Count; columnIndex++)
                            {
                                isValid = dr.IsNull(dt.Columns[columnIndex]);
                                if (isValid)
                                {
                                    inValidCounter += 1;
                                    if (inValidCounter != dt.Columns.Count)
                                    {
                                        isValid = false;
                                    }
                                }
                            }
                            if (isValid && inValidCounter == dt.Columns.Count)
                            {
                                // Blank rows are skipped before any journal or line is created, so
                                // they never open a journal.
                                continue;
                            }
                        }
                        catch
                        {
                            // ignored
                        }

                        // narration stays empty when the cell is empty, and an empty Narration
                        // still works as a journal key like any other text.
                        string narration = "";
                        
                        //code for Narration 
                        if (dt.Columns.Contains("Narration"))
                        {
                            if (dr["Narration"].ToString() != string.Empty)
                            {
                                // Narrations over 500 characters raise a warning. The answers
                                // below work the same way for every checked field: Cancel drops
                                // the row, No abandons the whole import, and Ignore and Abort
                                // decide what is kept. Any other answer leaves narration empty and
                                // the row goes on.
                                if (dr["Narration"].ToString().Length > 500)
                                {

                                    if (isIgnoreAll != true)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Narration ( " + dr["Narration"].ToString() + " )  has exceeded the maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                       
                                        // The answer is compared by its enum name, so only results
                                        // named Cancel, No, Ignore or Abort are acted on.
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // This skip happens before the journal check, so the
                                            // row neither opens nor extends a journal.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            // Returning null discards every journal built so far,
                                            // not just this row.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            // Ignore keeps only the first 100 characters. A
                                            // 600-character narration becomes 100 characters, and
                                            // that shortened text is then also the grouping key.
                                            narration = dr["Narration"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            // Abort keeps the full text and sets isIgnoreAll, so
                                            // later over-long narrations are kept whole without a
                                            // prompt.
                                            isIgnoreAll = true;
                                            narration = dr["Narration"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        narration = dr["Narration"].ToString();
                                    }

                                }
                                else
                                {
                                    narration = dr["Narration"].ToString();
                                }
                            }
                            // Grouping is by consecutive equal Narration only. Rows with
                            // narrations A, A, B, A give three journals: A with two lines, B with
                            // one, and A with one. With no Narration column this block is skipped,
                            // every line lands on the journal made at the top, its Narration stays
                            // null, and no journal joins the result.
                            if (journal.Narration != null && journal.Narration.Equals(narration))
                            {
                                journal.Narration = narration;
                            }
                            else
                            {
                                // JournalLines is created here when a new journal is opened, and
                                // the journal joins the result with its first line, so a journal
                                // whose rows were all cancelled is not sent empty. The journal
                                // created at the top of the method is never added to the result.
                                journal = new ManualJournal();
                                journal.Narration = narration;
                                journal.JournalLines = new List<ManualJournalLine>();
                            }
                        }

                        // Each row that gets this far produces one line. The fields below fill it
                        // only where their columns exist and hold text.
                        ManualJournalLine line = new ManualJournalLine();

                        // code for LineAmount 
                        if (dt.Columns.Contains("JournalLinesLineAmount"))
                        {
                            // An empty amount cell leaves LineAmount unset rather than setting it
                            // to zero.
                            decimal journalLinesLineAmount = 0;
                            if (dr["JournalLinesLineAmount"].ToString() != string.Empty)
                            {
                                // Amounts whose text exceeds 100 characters raise a prompt.
                                if (dr["JournalLinesLineAmount"].ToString().Length > 100)
                                {

                                    if (isIgnoreAll != true)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This JournalLinesLineAmount ( " + dr["JournalLinesLineAmount"].ToString() + " )  has exceeded the maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                       
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            // Ignore parses only the first 25 characters of the
                                            // text, so the amount kept is whatever number those
                                            // characters form.
                                            journalLinesLineAmount = Convert.ToDecimal(dr["JournalLinesLineAmount"].ToString().Substring(0, 25));
                                            line.LineAmount = journalLinesLineAmount;
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            journalLinesLineAmount = Convert.ToDecimal(dr["JournalLinesLineAmount"].ToString());
                                            line.LineAmount = journalLinesLineAmount;
                                        }
                                    }
                                    else
                                    {
                                        journalLinesLineAmount = Convert.ToDecimal(dr["JournalLinesLineAmount"].ToString());
                                        line.LineAmount = journalLinesLineAmount;
                                    }

                                }
                                else
                                {
                                    // Convert.ToDecimal parses with the current culture. Text it
                                    // cannot read throws out of the method, because no try
                                    // surrounds this call, and that ends the whole import.
                                    journalLinesLineAmount = Convert.ToDecimal(dr["JournalLinesLineAmount"].ToString());
                                    line.LineAmount = journalLinesLineAmount;
                                }
                            }
                        }
                        //code for JournalLinesAccountCode 
                        if (dt.Columns.Contains("JournalLinesAccountCode") && dr["JournalLinesAccountCode"].ToString() != string.Empty)
                        {
                            // Account codes over 100 characters raise a prompt. Ignore keeps the
                            // first 25 characters, and Abort keeps the whole code.
                            if (dr["JournalLinesAccountCode"].ToString().Length > 100)
                            {

                                if (isIgnoreAll != true)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This JournalLinesAccountCode ( " + dr["JournalLinesAccountCode"].ToString() + " )  has exceeded the maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                   
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        line.AccountCode = dr["JournalLinesAccountCode"].ToString().Substring(0, 25);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        line.AccountCode = dr["JournalLinesAccountCode"].ToString();
                                    }
                                }
                                else
                                {
                                    line.AccountCode = dr["JournalLinesAccountCode"].ToString();
                                }

                            }
                            else
                            {
                                line.AccountCode = dr["JournalLinesAccountCode"].ToString();
                            }
                        }

                        //code for Description 
                        if (dt.Columns.Contains("JournalLinesDescription") && dr["JournalLinesDescription"].ToString() != string.Empty)
                        {
                            // Descriptions over 100 characters raise a prompt. Ignore cuts them to
                            // 25 characters, so a 150-character description keeps only its first
                            // 25.
                            if (dr["JournalLinesDescription"].ToString().Length > 100)
                            {

                                if (isIgnoreAll != true)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This JournalLinesDescription ( " + dr["JournalLinesDescription"].ToString() + " )  has exceeded the maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                   
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        line.Description = dr["JournalLinesDescription"].ToString().Substring(0, 25);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        line.Description = dr["JournalLinesDescription"].ToString();
                                    }
                                }
                                else
                                {
                                    line.Description = dr["JournalLinesDescription"].ToString();
                                }

                            }
                            else
                            {
                                line.Description = dr["JournalLinesDescription"].ToString();
                            }
                        }

                        //code for TaxType 
                        if (dt.Columns.Contains("JournalLinesTaxType") && dr["JournalLinesTaxType"].ToString() != string.Empty)
                        {
                            // Tax types are limited to 20 characters. Unlike the other fields,
                            // Ignore and Abort both keep the full value without cutting it.
                            if (dr["JournalLinesTaxType"].ToString().Length > 20)
                            {

                                if (isIgnoreAll != true)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This JournalTaxType ( " + dr["JournalLinesTaxType"].ToString() + " )  has exceeded the maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                   
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        line.TaxType = dr["JournalLinesTaxType"].ToString();
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        line.TaxType = dr["JournalLinesTaxType"].ToString();
                                    }
                                }
                            }
                            else
                            {
                                line.TaxType = dr["JournalLinesTaxType"].ToString();
                            }
                        }
                        //code for TrackingName1  

                        if (dt.Columns.Contains("TrackingName1"))
                        {
                            // The tracking entry is sent with an empty Guid as its ID, so only
                            // Name and Option identify the category.
                            Guid trackingCategoryID = new Guid();
                            string trackingCategoryName = "";
                            string trackingCategoryOption = "";

                            // An empty TrackingName1 adds no tracking entry, whatever
                            // TrackingOption1 holds.
                            if (dr["TrackingName1"].ToString() != string.Empty)
                            {
                                // Names over 100 characters raise a prompt. Every outcome that
                                // does not cancel keeps the full name, with no truncation.
                                if (dr["TrackingName1"].ToString().Length > 100)
                                {

                                    if (isIgnoreAll != true)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This TrackingName1 ( " + dr["TrackingName1"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                       
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            trackingCategoryName = dr["TrackingName1"].ToString();
                                            // TrackingOption1 is read by name without checking
                                            // that the column exists, so a table that fills
                                            // TrackingName1 needs a TrackingOption1 column too, or
                                            // indexing throws. An empty option is sent as an empty
                                            // string.
                                            if (dr["TrackingOption1"].ToString() != string.Empty)
                                            {
                                                trackingCategoryOption = dr["TrackingOption1"].ToString();
                                            }
                                            // Tracking is created on first use and shared by both
                                            // tracking names, so a line carries at most two
                                            // categories, with name 1 before name 2.
                                            if (line.Tracking == null)
                                            {
                                                line.Tracking = new List<TrackingCategory>();
                                            }
                                            line.Tracking.Add(
                                                   new TrackingCategory
                                                   {
                                                       TrackingCategoryID = trackingCategoryID,
                                                       Name = trackingCategoryName,
                                                       Option = trackingCategoryOption
                                                   }
                                                   );

                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            trackingCategoryName = dr["TrackingName1"].ToString();
                                            if (dr["TrackingOption1"].ToString() != string.Empty)
                                            {
                                                trackingCategoryOption = dr["TrackingOption1"].ToString();
                                            }
                                            if (line.Tracking == null)
                                            {
                                                line.Tracking = new List<TrackingCategory>();
                                            }
                                            line.Tracking.Add(
                                            new TrackingCategory
                                            {
                                                TrackingCategoryID = trackingCategoryID,
                                                Name = trackingCategoryName,
                                                Option = trackingCategoryOption
                                            }
                                            );
                                        }
                                    }
                                    else
                                    {
                                        trackingCategoryName = dr["TrackingName1"].ToString();
                                        if (dr["TrackingOption1"].ToString() != string.Empty)
                                        {
                                            trackingCategoryOption = dr["TrackingOption1"].ToString();
                                        }
                                        if (line.Tracking == null)
                                        {
                                            line.Tracking = new List<TrackingCategory>();
                                        }
                                        line.Tracking.Add(
                                              new TrackingCategory
                                              {
                                                  TrackingCategoryID = trackingCategoryID,
                                                  Name = trackingCategoryName,
                                                  Option = trackingCategoryOption
                                              }
                                              );
                                    }
                                }
                                else
                                {
                                    trackingCategoryName = dr["TrackingName1"].ToString();
                                    if (dr["TrackingOption1"].ToString() != string.Empty)
                                    {
                                        trackingCategoryOption = dr["TrackingOption1"].ToString();
                                    }
                                    if (line.Tracking == null)
                                    {
                                        line.Tracking = new List<TrackingCategory>();
                                    }
                                    line.Tracking.Add(
                                          new TrackingCategory
                                          {
                                              TrackingCategoryID = trackingCategoryID,
                                              Name = trackingCategoryName,
                                              Option = trackingCategoryOption
                                          }
                                          );
                                }
                            }
                        }

                        //code for TrackingName2  
                        if (dt.Columns.Contains("TrackingName2"))
                        {
                            // Handled the same way as the first tracking pair, but reading
                            // TrackingName2 and TrackingOption2. Its entry is appended after the
                            // first one.
                            Guid trackingCategoryID = new Guid();
                            string trackingCategoryName = "";
                            string trackingCategoryOption = "";

                            if (dr["TrackingName2"].ToString() != string.Empty)
                            {
                                if (dr["TrackingName2"].ToString().Length > 100)
                                {

                                    if (isIgnoreAll != true)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This TrackingName2 ( " + dr["TrackingName2"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                       
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            trackingCategoryName = dr["TrackingName2"].ToString();
                                            // TrackingOption2 is also indexed without a column
                                            // check, so it must exist whenever TrackingName2 is
                                            // filled.
                                            if (dr["TrackingOption2"].ToString() != string.Empty)
                                            {
                                                trackingCategoryOption = dr["TrackingOption2"].ToString();
                                            }
                                            if (line.Tracking == null)
                                            {
                                                line.Tracking = new List<TrackingCategory>();
                                            }
                                            line.Tracking.Add(
                                               new TrackingCategory
                                               {
                                                   TrackingCategoryID = trackingCategoryID,
                                                   Name = trackingCategoryName,
                                                   Option = trackingCategoryOption
                                               }
                                               );
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            trackingCategoryName = dr["TrackingName2"].ToString();
                                            if (dr["TrackingOption2"].ToString() != string.Empty)
                                            {
                                                trackingCategoryOption = dr["TrackingOption2"].ToString();
                                            }
                                            if (line.Tracking == null)
                                            {
                                                line.Tracking = new List<TrackingCategory>();
                                            }
                                            line.Tracking.Add(
                                               new TrackingCategory
                                               {
                                                   TrackingCategoryID = trackingCategoryID,
                                                   Name = trackingCategoryName,
                                                   Option = trackingCategoryOption
                                               }
                                               );
                                        }
                                    }
                                    else
                                    {
                                        trackingCategoryName = dr["TrackingName2"].ToString();
                                        if (dr["TrackingOption2"].ToString() != string.Empty)
                                        {
                                            trackingCategoryOption = dr["TrackingOption2"].ToString();
                                        }
                                        if (line.Tracking == null)
                                        {
                                            line.Tracking = new List<TrackingCategory>();
                                        }
                                        line.Tracking.Add(
                                           new TrackingCategory
                                           {
                                               TrackingCategoryID = trackingCategoryID,
                                               Name = trackingCategoryName,
                                               Option = trackingCategoryOption
                                           }
                                           );
                                    }
                                }
                                else
                                {
                                    trackingCategoryName = dr["TrackingName2"].ToString();
                                    if (dr["TrackingOption2"].ToString() != string.Empty)
                                    {
                                        trackingCategoryOption = dr["TrackingOption2"].ToString();
                                    }
                                    if (line.Tracking == null)
                                    {
                                        line.Tracking = new List<TrackingCategory>();
                                    }
                                    line.Tracking.Add(
                                       new TrackingCategory
                                       {
                                           TrackingCategoryID = trackingCategoryID,
                                           Name = trackingCategoryName,
                                           Option = trackingCategoryOption
                                       }
                                       );
                                }
                            }
                        }                      
                        // The line is attached to the journal once the date, status, link and
                        // tax-mode checks have run, so a Cancel in those prompts leaves it out.
                        //code for Date  
                        if (dt.Columns.Contains("Date"))
                        {
                            // The literal <None> is treated like an empty cell. Either one leaves
                            // the journal's date as it is, which may be a date set by an earlier
                            // row of the same journal.
                            if (dr["Date"].ToString() != "<None>" && dr["Date"].ToString() != string.Empty)
                            {
                                dateString = dr["Date"].ToString();
                                dateString = dateString.Trim();

                                // If the date has space then split
                                if (dateString.Contains(" "))
                                {
                                    // Anything after the first space, such as a time part, is cut
                                    // off: "3/4/2024 10:15" becomes "3/4/2024".
                                    int index = dateString.IndexOf(" ");
                                    dateString = dateString.Substring(0, index);
                                }

                                DateTime dateTime = new DateTime();
                                bool isDate = false;

                                // Formats are tried in order with the invariant culture, and the
                                // first match wins. Day-first forms come before month-first ones,
                                // so 03/04/2024 reads as 3 April 2024. 12/31/2024 fails every
                                // day-first form and reads as 31 December.
                                string[] formats = { "d-M-yyyy", "d/M/yyyy", "d-MM-yyyy", "d/MM/yyyy",
                            "dd-M-yyyy", "dd/M/yyyy","dd-MM-yyyy", "dd/MM/yyyy",
                            "M-d-yyyy", "M/d/yyyy", "MM-d-yyyy", "MM/d/yyyy",
                            "M-dd-yyyy", "M/dd/yyyy", "MM-dd-yyyy", "MM/dd/yyyy" ,
                            "yyyy-M-d", "yyyy/M/d", "yyyy-MM-d", "yyyy/MM/d",
                            "yyyy-M-dd", "yyyy/M/dd","yyyy-MM-dd", "yyyy/MM/dd"};
                                for (int formatIndex = 0; formatIndex < formats.Length; formatIndex++)

                                {
                                    isDate = DateTime.TryParseExact(dateString, formats[formatIndex], CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime);
                                    if (isDate)
                                    {

                                        break;
                                    }
                                }

                                if (isDate)
                                {
                                    // The date is rebuilt from year, month and day only, so the
                                    // journal date carries no time part.
                                    date = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
                                    journal.Date = date;
                                }
                                else
                                {
                                    // Unreadable dates fall back to today's date when the warning
                                    // is answered Ignore or Abort. Cancel and No act as they do
                                    // for other fields.
                                    DateTime usedate1 = System.DateTime.Today;

                                    if (isIgnoreAll != true)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Date (" + dateString + ") is not valid for this mapping." + "Please Enter Date in format of (yyyy-MM-dd'T'HH':'mm':'ss)." + "If you press cancel this record will not be added to Xero." + "If Ignore it will proceed.", MessageBoxIcon.Warning);
                                       
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            journal.Date = usedate1;
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            journal.Date = usedate1;
                                        }
                                    }
                                }
                            }
                        }
                        //code for Status 
                        if (dt.Columns.Contains("Status") && dr["Status"].ToString() != string.Empty && dr["Status"].ToString()!=null)
                        {
                            // Status text is upper-cased and must then equal a
                            // ManualJournal.StatusEnum member name exactly. Letter case in the
                            // sheet does not matter, but extra spaces do.
                            string status = string.Empty;
                            // Statuses over 25 characters raise a prompt. Ignore keeps the first
                            // 25 characters, upper-cased.
                            if (dr["Status"].ToString().Length > 25)
                            {

                                if (isIgnoreAll != true)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Status (" + dr["Status"].ToString() + ") has exceeded the maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                   
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        status = dr["Status"].ToString().Substring(0, 25).ToUpper();
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        status = dr["Status"].ToString().ToUpper();
                                    }
                                }
                                else
                                {
                                    status = dr["Status"].ToString().ToUpper();
                                }

                            }
                            else
                            {
                                status = dr["Status"].ToString().ToUpper();
                            }
                            // A status that names no enum member is dropped without a warning, and
                            // the journal keeps any status an earlier row gave it.
                            if (Enum.IsDefined(typeof(ManualJournal.StatusEnum),status))
                            {
                                journal.Status=(ManualJournal.StatusEnum)Enum.Parse(typeof(ManualJournal.StatusEnum), status);
                            }
                            
                        }
                        
                        //code for Url  
                        if (dt.Columns.Contains("Url") && dr["Url"].ToString() != string.Empty)
                        {
                            // URLs over 100 characters raise a prompt. Ignore keeps only the first
                            // 25 characters, and Abort keeps the full text.
                            if (dr["Url"].ToString().Length > 100)
                            {

                                if (isIgnoreAll != true)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Url ( " + dr["Url"].ToString() + " ) has exceeded the maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        journal.Url = dr["Url"].ToString().Substring(0, 25);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        journal.Url = dr["Url"].ToString();
                                    }
                                }
                                else
                                {
                                    journal.Url = dr["Url"].ToString();
                                }

                            }
                            else
                            {
                                journal.Url = dr["Url"].ToString();
                            }
                        }                            
                        // code for LineAmountTypes 
                        if (dt.Columns.Contains("LineAmountTypes"))
                        {
                            // The cell is lower-cased and trimmed, so " Inclusive " matches
                            // inclusive. An empty cell leaves the journal's tax mode unchanged.
                            string lineAmountTypes = dr["LineAmountTypes"].ToString().ToLower().Trim();
                            if (lineAmountTypes != string.Empty)
                            {
                                // Only exclusive, inclusive and notax are recognized. Any other
                                // text raises a prompt, and Ignore or Abort fall back to
                                // Exclusive.
                                if (lineAmountTypes.Equals("exclusive"))
                                {
                                    journal.LineAmountTypes = LineAmountTypes.Exclusive;
                                }
                                else if (lineAmountTypes.Equals("inclusive"))
                                {
                                    journal.LineAmountTypes = LineAmountTypes.Inclusive;
                                }
                                else if (lineAmountTypes.Equals("notax"))
                                {
                                    journal.LineAmountTypes = LineAmountTypes.NoTax;
                                }
                                else if (isIgnoreAll != true)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This LineAmountTypes value ( " + dr["LineAmountTypes"].ToString() + " )  is invalid .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        journal.LineAmountTypes = LineAmountTypes.Exclusive;
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        journal.LineAmountTypes = LineAmountTypes.Exclusive;
                                    }
                                }
                                else
                                {
                                    // When isIgnoreAll is already set, an unrecognized tax mode
                                    // becomes Exclusive without a prompt.
                                    journal.LineAmountTypes = LineAmountTypes.Exclusive;
                                }
                            }
                        }                      
                        // JournalLines is still null here only on the journal made at the top of
                        // the method, which happens when there is no Narration column.
                        if (journal.JournalLines == null)
                        {
                            journal.JournalLines = new List<ManualJournalLine>();
                        }
                        journal.JournalLines.Add(line);
                        // A count of 1 means this row gave the journal its first line. Each
                        // journal is therefore appended once, in the order in which journals first
                        // receive a line.
                        if (journal.JournalLines.Count == 1 && journal.Narration != null)
                        {
                            if (manualJournals._ManualJournals == null)
                            {
                                manualJournals._ManualJournals = new List<ManualJournal>();
                            }
                            // The journal is added by reference, so lines and journal fields set
                            // by later rows of the same group still appear in the result.
                            manualJournals._ManualJournals.Add(journal);
                        }
                    }
                    else
                    {
                        // A cancel during the first pass discards everything built and skips the
                        // second pass.
                        return null;
                    }
                }
                // second progress pass over the rows
                foreach (DataRow dr in dt.Rows)
                {                  
                    // The second pass repeats the progress reports and 100 ms pauses without
                    // touching the journals. A cancel here only skips the remaining pauses, and
                    // the built result is still returned.
                    if (worker.CancellationPending != true)
                    {
                        Thread.Sleep(100);
                        try
                        {
                            // j runs from 1 as i did, so progress climbs to 100 a second time, and
                            // reporting errors are again swallowed.
                            worker.ReportProgress(j * 100 / dt.Rows.Count);

                        }
                        catch (Exception)
                        {
                            // ignored
                        }
                        j++;
                    }
                }
            }
           
            // The list inside is null when no journal got a line, for example when every row was
            // blank or cancelled, or when the table has no Narration column.
            return manualJournals;
        }

    }

}
