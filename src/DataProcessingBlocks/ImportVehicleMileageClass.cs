/*
 * Turns the rows of a mapped DataTable into VehicleMileageQBEntry objects, then goes over the same
 * rows again to create in QuickBooks any customers and items they name that a query reports as
 * missing. The first pass checks each optional column's length or date format. For each overlong
 * or unreadable value it asks the user through CommonUtilities.ShowMessage how to go on, and the
 * shared isIgnoreAll flag lets one answer silence all later prompts. The second pass runs only
 * while CommonUtilities' SkipListFlag is false. It sends qbXML query and add requests through the
 * shared QBRequestProcessor under the shared session ticket. Both passes report progress to, and
 * stop on cancellation of, the background worker of the open TransactionImporter form, and the
 * method returns null instead of the collection whenever the import is stopped.
 */
using DataProcessingBlocks;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Will hold the import functionality for VehicleMileage entities of QuickBooks.
    /// </summary>
    public class ImportVehicleMileageClass
    {
        /// <summary>
        /// Single shared instance handed out by GetInstance. Because it is public and static, any
        /// code can also replace it, and the isIgnoreAll flag below lives on whichever instance is
        /// stored here at the time.
        /// </summary>
        public static ImportVehicleMileageClass m_ImportVehicleMileageClass;

        #region Private Member Variables
        /// <summary>
        /// When true, every length and date check in ImportVehicleMileageData stores the value
        /// without prompting. It is set only by an Abort answer to one of those prompts and is
        /// cleared at the start of each import, so one Abort silences prompts for the remaining
        /// fields and rows of that call only.
        /// </summary>
        public bool isIgnoreAll;
        #endregion

        /// <summary>
        /// Will hold the constructor of the ImportVehicleMileageClass class.
        /// </summary>
        public ImportVehicleMileageClass() { }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on every
        /// later call. The public constructor still allows separate instances, and those do not
        /// share isIgnoreAll with the one stored here.
        /// </summary>
        public static ImportVehicleMileageClass GetInstance()
        {
            // A null field, either before the first call or after code outside the class clears
            // it, makes this call build a fresh instance whose isIgnoreAll starts false.
            if (m_ImportVehicleMileageClass == null)
            {
                m_ImportVehicleMileageClass = new ImportVehicleMileageClass();
            }

            return m_ImportVehicleMileageClass;

        }
        /// <summary>
        /// This method will hold the definition to add VehicleMileage entities into QuickBooks.
        /// </summary>
        /// <param name="dt">Holds the data used to import VehicleMileage entities.</param>
        /// <param name="logDirectory">Holds the log to observe the Added entities.</param>
        public VehicleMileageQBEntryCollection ImportVehicleMileageData(DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            // Holds one entry per row that survives the first pass and is the object returned at
            // the end. Rows skipped by a Cancel answer or by the blank-row check never appear in
            // it. A null return, rather than a partial collection, tells the caller that the user
            // stopped the import or the worker was cancelled.
            VehicleMileageQBEntryCollection VehicleMileageEntryCollection = new VehicleMileageQBEntryCollection();
            // Looks up the form registered under the name TransactionImporter among the open forms
            // and takes its background worker. That form must be open, because bw is read for
            // every row of both passes to check CancellationPending and to report progress.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            // Clears any ignore-all choice left on the shared instance by an earlier import, so
            // overlong or unreadable values prompt again for this table.
            this.isIgnoreAll = false;
            // count drives the first pass and count1 the second. Each starts at 1 so the first row
            // already reports a non-zero share, and the progress bar therefore climbs to 100
            // twice, once per pass.
            int count = 1;
            int count1 = 1;
            // First pass, which builds the entries. Every row either adds one entry at the end of
            // the loop body, skips to the next row through continue, or ends the whole method with
            // null.
            foreach (DataRow dr in dt.Rows)
            {
                // Cancellation is checked once per row, before any work on that row. A pending
                // cancel reaches the else branch, which returns null and drops every entry built
                // so far.
                if (!bw.CancellationPending)
                {
                    // Pauses 100 milliseconds per row. A table of 50 rows therefore spends at
                    // least five seconds sleeping in this pass and as long again in the second.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer percentage of rows reached: with 8 rows, row 3 reports 3*100/8 =
                        // 37 and row 8 reports 100. The division never has a zero divisor, because
                        // the loop body only runs when the table has rows. Any exception from
                        // ReportProgress, such as the one thrown by a worker not set up to report
                        // progress, is swallowed so that progress reporting never stops the
                        // import.
                        bw.ReportProgress((count * 100 / dt.Rows.Count));
                    }
                    catch (Exception)
                    {

                    }
                    // Publishes text such as "3 of 8 records" on the shared CommonUtilities
                    // instance.
                    CommonUtilities.GetInstance().ValidateRowCount = count + " of " + dt.Rows.Count + " records";
                    // The counter moves on before any check can skip the row, so blank or
                    // cancelled rows still advance both the displayed count and the progress
                    // percentage.
                    count++;
                    try
                    {
                        #region check for empty rows of excel
                        // Detects a row whose columns all hold DBNull. blankRowCheck counts the
                        // null columns seen so far, and boolCheckForNull can end the loop true
                        // only when that count equals the column total.
                        int blankRowCheck = 0, i = 0;
                        // Starts false, so a table with no columns never enters the loop, never
                        // sets the flag, and keeps every row.
                        bool boolCheckForNull = false;
                        for (i = 0; i < dt.Columns.Count; i++)
                        {

                            // IsNull tests for DBNull only. A cell holding an empty string counts
                            // as filled, so a row of empty strings is not treated as blank here,
                            // though every field below then skips its empty text.
                            boolCheckForNull = dr.IsNull(dt.Columns[i]);
                            if (boolCheckForNull)
                            {
                                blankRowCheck = blankRowCheck + 1;
                                // Trace with three columns that are all null: after column 0 the
                                // count is 1 and the flag is forced false, after column 1 the
                                // count is 2 and false again, and after column 2 the count is 3,
                                // equal to the total, so the flag stays true. One filled cell
                                // anywhere keeps the count below the total, and the row is
                                // processed.
                                if (blankRowCheck != dt.Columns.Count)
                                {
                                    boolCheckForNull = false;
                                }
                            }
                        }
                        // Drops the fully blank row without adding an entry. Any exception from
                        // the check is swallowed by the empty catch below, and the row is then
                        // processed as if it were not blank.
                        if (boolCheckForNull == true && blankRowCheck == dt.Columns.Count)
                            continue;
                        #endregion
                    }
                    catch
                    { }
                    // New entry for this row. Each column below is optional and is copied only
                    // when the table has that column and the row's text is not empty, so an absent
                    // column leaves the matching property at whatever VehicleMileageQBEntry holds
                    // by default.
                    VehicleMileageQBEntry VehicleMileageEntryAddNew = new VehicleMileageQBEntry();
                    string strdate = string.Empty;

                    #region Assigning Data

                    // CustomerFullName text of at most 209 characters is copied as is. Longer text
                    // prompts unless isIgnoreAll is set, and the answer decides what happens:
                    // Cancel skips the row, No abandons the import with null, Ignore stores a
                    // shortened name, and Abort sets isIgnoreAll and keeps the full text. Any
                    // other answer leaves CustomerRef unset and the row carries on with the next
                    // column.
                    if (dt.Columns.Contains("CustomerFullName"))
                    {
                        if (dr["CustomerFullName"].ToString() != string.Empty)
                        {
                            // The check counts characters of the whole text, including any colons
                            // that the second pass treats as separators between parent and child
                            // customers.
                            if (dr["CustomerFullName"].ToString().Length > 209)
                            {
                                // With isIgnoreAll already set by an earlier Abort, the else
                                // branch below stores the overlong name untouched and no dialog
                                // appears.
                                if (!isIgnoreAll)
                                {
                                    // ShowMessage blocks until the user answers. Its DialogResult
                                    // is compared through Convert.ToString, which yields the enum
                                    // member's name, so each branch below matches exactly one
                                    // DialogResult member.
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This Customer fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Exclamation);

                                    if (System.Convert.ToString(dialogResult) == "Cancel")
                                    {
                                        // Moves on to the next row before the entry is added to
                                        // the collection. The row is dropped only from this pass,
                                        // because the second pass walks the whole table again.
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "No")
                                    {
                                        // Returns null from the whole method. This discards every
                                        // entry built so far and skips the second pass, so no
                                        // customers or items are created.
                                        return null;

                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore first builds the reference from the full text.
                                        // When that reference reports a non-null FullName, the
                                        // else branch replaces it with one built from the first
                                        // 209 characters, so a 250-character name is stored as its
                                        // leading 209.
                                        VehicleMileageEntryAddNew.CustomerRef = new QuickBookEntities.CustomerRef(dr["CustomerFullName"].ToString());
                                        if (VehicleMileageEntryAddNew.CustomerRef.FullName == null) { VehicleMileageEntryAddNew.CustomerRef.FullName = null; }
                                        else
                                            VehicleMileageEntryAddNew.CustomerRef = new QuickBookEntities.CustomerRef(dr["CustomerFullName"].ToString().Substring(0, 209));
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Abort")
                                    {
                                        // Abort does not shorten anything. This name keeps all its
                                        // characters, and every later overlong or unreadable value
                                        // in this call, in any column of any row, is accepted
                                        // without a prompt through the isIgnoreAll branches.
                                        isIgnoreAll = true;
                                        VehicleMileageEntryAddNew.CustomerRef = new QuickBookEntities.CustomerRef(dr["CustomerFullName"].ToString());
                                        if (VehicleMileageEntryAddNew.CustomerRef.FullName == null) { VehicleMileageEntryAddNew.CustomerRef.FullName = null; }
                                    }
                                }
                                else
                                {
                                    // Reached only after an earlier Abort: the overlong name goes
                                    // into the reference at full length.
                                    VehicleMileageEntryAddNew.CustomerRef = new QuickBookEntities.CustomerRef(dr["CustomerFullName"].ToString());
                                    if (VehicleMileageEntryAddNew.CustomerRef.FullName == null) { VehicleMileageEntryAddNew.CustomerRef.FullName = null; }
                                }
                            }
                            else
                            {
                                // Normal path for a name within the limit: the reference is built
                                // straight from the cell text.
                                VehicleMileageEntryAddNew.CustomerRef = new QuickBookEntities.CustomerRef(dr["CustomerFullName"].ToString());
                                if (VehicleMileageEntryAddNew.CustomerRef.FullName == null) { VehicleMileageEntryAddNew.CustomerRef.FullName = null; }

                            }
                        }
                    }
                    // ClassFullName follows the same prompt rules with a limit of 159 characters.
                    // Its reference is built from an empty first argument and the name as the
                    // second, and the prompt quotes the offending value so the user can see which
                    // class it is.
                    if (dt.Columns.Contains("ClassFullName"))
                    {
                        if (dr["ClassFullName"].ToString() != string.Empty)
                        {
                            // Example: a 200-character class name exceeds 159 and prompts. A
                            // 159-character name passes straight to the else branch below.
                            if (dr["ClassFullName"].ToString().Length > 159)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This Class name (" + dr["ClassFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Exclamation);

                                    if (System.Convert.ToString(dialogResult) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;

                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps the leading 159 characters whenever the
                                        // reference built from the full name has a non-null
                                        // FullName or ListID. A 200-character class name is then
                                        // stored as its first 159.
                                        VehicleMileageEntryAddNew.ClassRef = new QuickBookEntities.ClassRef(string.Empty, dr["ClassFullName"].ToString());
                                        if (VehicleMileageEntryAddNew.ClassRef.FullName == null && VehicleMileageEntryAddNew.ClassRef.ListID == null) { VehicleMileageEntryAddNew.ClassRef.FullName = null; }
                                        else
                                            VehicleMileageEntryAddNew.ClassRef = new QuickBookEntities.ClassRef(string.Empty,dr["ClassFullName"].ToString().Substring(0, 159));
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        // Abort keeps the full class name and turns off all later
                                        // prompts for this import.
                                        VehicleMileageEntryAddNew.ClassRef = new QuickBookEntities.ClassRef(string.Empty,dr["ClassFullName"].ToString());
                                        if (VehicleMileageEntryAddNew.ClassRef == null && VehicleMileageEntryAddNew.ClassRef.ListID == null) { VehicleMileageEntryAddNew.ClassRef.FullName = null; }
                                    }
                                }
                                else
                                {
                                    // Already in ignore-all mode, so the overlong class name is
                                    // stored at full length without asking.
                                    VehicleMileageEntryAddNew.ClassRef = new QuickBookEntities.ClassRef(string.Empty,dr["ClassFullName"].ToString());
                                    if (VehicleMileageEntryAddNew.ClassRef.FullName == null && VehicleMileageEntryAddNew.ClassRef.ListID == null) { VehicleMileageEntryAddNew.ClassRef.FullName = null; }
                                }
                            }
                            else
                            {
                                VehicleMileageEntryAddNew.ClassRef = new QuickBookEntities.ClassRef(string.Empty,dr["ClassFullName"].ToString());
                                if (VehicleMileageEntryAddNew.ClassRef.FullName == null && VehicleMileageEntryAddNew.ClassRef.ListID == null) { VehicleMileageEntryAddNew.ClassRef.FullName = null; }
                            }
                        }
                    }
                    // VehicleFullName has a limit of 31 characters, so a 40-character vehicle name
                    // prompts and Ignore stores its first 31. Unlike the class and item prompts,
                    // this message does not quote the value, so with several long vehicle names
                    // the user cannot tell from the dialog which row is meant.
                    if (dt.Columns.Contains("VehicleFullName"))
                    {
                        if (dr["VehicleFullName"].ToString() != string.Empty)
                        {
                            if (dr["VehicleFullName"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This VehicleFullName  is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Exclamation);

                                    if (System.Convert.ToString(dialogResult) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;

                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Shortening rebuilds the reference from Substring(0, 31)
                                        // rather than editing the one just built, so only the
                                        // shortened text reaches the entry.
                                        VehicleMileageEntryAddNew.VehicleRef = new QuickBookEntities.VehicleRef(dr["VehicleFullName"].ToString());
                                        if (VehicleMileageEntryAddNew.VehicleRef.FullName == null) { VehicleMileageEntryAddNew.VehicleRef.FullName = null; }
                                        else
                                            VehicleMileageEntryAddNew.VehicleRef = new QuickBookEntities.VehicleRef(dr["VehicleFullName"].ToString().Substring(0, 31));
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        // With Abort the full 40-or-more-character vehicle name is
                                        // kept, and no further prompts appear for any column in
                                        // the rest of the table.
                                        VehicleMileageEntryAddNew.VehicleRef = new QuickBookEntities.VehicleRef(dr["VehicleFullName"].ToString());
                                        if (VehicleMileageEntryAddNew.VehicleRef.FullName == null) { VehicleMileageEntryAddNew.VehicleRef.FullName = null; }
                                    }
                                }
                                else
                                {
                                    VehicleMileageEntryAddNew.VehicleRef = new QuickBookEntities.VehicleRef(dr["VehicleFullName"].ToString());
                                    if (VehicleMileageEntryAddNew.VehicleRef.FullName == null) { VehicleMileageEntryAddNew.VehicleRef.FullName = null; }
                                }
                            }
                            else
                            {
                                VehicleMileageEntryAddNew.VehicleRef = new QuickBookEntities.VehicleRef(dr["VehicleFullName"].ToString());
                                if (VehicleMileageEntryAddNew.VehicleRef.FullName == null) { VehicleMileageEntryAddNew.VehicleRef.FullName = null; }
                            }
                        }
                    }
                    // ItemFullName is also capped at 31 characters. The check measures the whole
                    // text including colons, so a Parent:Child path whose segments are each short
                    // can still go over the limit and prompt.
                    if (dt.Columns.Contains("ItemFullName"))
                    {
                        if (dr["ItemFullName"].ToString() != string.Empty)
                        {
                            // The prompt quotes the full item text, so the user sees the complete
                            // path being judged.
                            if (dr["ItemFullName"].ToString().Length > 31)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This ItemFullName (" + dr["ItemFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Exclamation);

                                    if (System.Convert.ToString(dialogResult) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;

                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore shortens the whole text, so for a path such as
                                        // Parent:Child the cut can fall inside the child segment.
                                        // The second pass still reads the untruncated column value
                                        // when it queries and creates items.
                                        VehicleMileageEntryAddNew.ItemRef = new QuickBookEntities.ItemRef(dr["ItemFullName"].ToString());
                                        if (VehicleMileageEntryAddNew.ItemRef.FullName == null) { VehicleMileageEntryAddNew.ItemRef.FullName = null; }
                                        else
                                            VehicleMileageEntryAddNew.ItemRef = new QuickBookEntities.ItemRef(dr["ItemFullName"].ToString().Substring(0, 31));
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        // Abort stores the item reference at full length and stops
                                        // every later prompt in this call.
                                        VehicleMileageEntryAddNew.ItemRef = new QuickBookEntities.ItemRef(dr["ItemFullName"].ToString());
                                        if (VehicleMileageEntryAddNew.ItemRef.FullName == null) { VehicleMileageEntryAddNew.ItemRef.FullName = null; }
                                    }
                                }
                                else
                                {
                                    VehicleMileageEntryAddNew.ItemRef = new QuickBookEntities.ItemRef(dr["ItemFullName"].ToString());
                                    if (VehicleMileageEntryAddNew.ItemRef.FullName == null) { VehicleMileageEntryAddNew.ItemRef.FullName = null; }
                                }
                            }
                            else
                            {
                                VehicleMileageEntryAddNew.ItemRef = new QuickBookEntities.ItemRef(dr["ItemFullName"].ToString());
                                if (VehicleMileageEntryAddNew.ItemRef.FullName == null) { VehicleMileageEntryAddNew.ItemRef.FullName = null; }
                            }
                        }
                    }
                    // Receives the TryParse result for TripStartDate. The value itself is not used
                    // afterward, since the success branch parses the text a second time.
                    DateTime result = new DateTime();

                    // TripStartDate is skipped when the column is missing, empty, or holds the
                    // literal text <None>. Text the current culture can read as a date is
                    // rewritten as yyyy-MM-dd, so a value typed in the local short-date format
                    // becomes a four-digit year followed by a two-digit month and a two-digit day.
                    if (dt.Columns.Contains("TripStartDate"))
                    {
                        // The <None> test compares the exact text, so differently capitalised
                        // forms fall through to the date parsing and the prompt below.
                        if (dr["TripStartDate"].ToString() != "<None>" && dr["TripStartDate"].ToString() != string.Empty)
                        {
                            string strDueDate = dr["TripStartDate"].ToString();
                            // TryParse uses the current thread culture. Whether a value with the
                            // day first or the month first parses, and how it is read, therefore
                            // depends on the machine's regional settings.
                            if (!DateTime.TryParse(strDueDate, out result))
                            {
                                // result2 holds the exact-format fallback, and boolResult records
                                // whether that fallback accepted the text.
                                DateTime result2 = new DateTime();
                                bool boolResult = false;
                                try
                                {
                                    // Fallback for text the culture-based parse rejected: an exact
                                    // yyyy-MM-dd match under the invariant culture. A mismatch
                                    // throws, and the catch turns that into boolResult false.
                                    result2 = DateTime.ParseExact(strDueDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                                    boolResult = true;


                                }
                                catch
                                {
                                    boolResult = false;
                                }
                                // Neither parse accepted the text. Ignore and Abort store the raw
                                // text unchanged, and so does the isIgnoreAll branch without
                                // asking. The entry can then carry a TripStartDate that is not in
                                // yyyy-MM-dd form.
                                if (!boolResult)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // The same Cancel, No, Ignore and Abort meanings apply as
                                        // for the name columns. Cancel here drops a row whose name
                                        // columns were already filled in, and the half-built entry
                                        // is discarded.
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DueDate (" + strDueDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Exclamation);

                                        if (System.Convert.ToString(dialogResult) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(dialogResult) == "No")
                                        {
                                            return null;

                                        }
                                        else if (System.Convert.ToString(dialogResult) == "Ignore")
                                        {
                                            // Ignore keeps the unparsed text exactly as it
                                            // appeared in the cell, with no trimming or
                                            // reformatting.
                                            VehicleMileageEntryAddNew.TripStartDate = strDueDate;
                                        }
                                        else if (System.Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            VehicleMileageEntryAddNew.TripStartDate = strDueDate;
                                        }
                                    }
                                    else
                                    {
                                        // After an earlier Abort the unreadable date goes into the
                                        // entry silently.
                                        VehicleMileageEntryAddNew.TripStartDate = strDueDate;
                                    }
                                }
                                else
                                {
                                    // The exact-match result is formatted with the same pattern it
                                    // was read with, so the stored text equals the cell text.
                                    VehicleMileageEntryAddNew.TripStartDate = result2.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                // Parses again under the same culture rules TryParse just
                                // accepted, so this call succeeds and only the output format
                                // changes.
                                VehicleMileageEntryAddNew.TripStartDate = DateTime.Parse(strDueDate).ToString("yyyy-MM-dd");
                            }
                        }
                    }
                    // TripEndDate goes through the same three steps as TripStartDate: a culture
                    // parse and reformat, then an exact yyyy-MM-dd fallback, then a prompt that
                    // can keep the raw text.
                    DateTime result1 = new DateTime();

                    // The start and end dates are checked separately. Nothing here compares them,
                    // so an end date before the start date passes this method unchanged.
                    if (dt.Columns.Contains("TripEndDate"))
                    {
                        if (dr["TripEndDate"].ToString() != "<None>" && dr["TripEndDate"].ToString() != string.Empty)
                        {
                            string strDueDate = dr["TripEndDate"].ToString();
                            // result1 is filled by TryParse but, like result, is not read after
                            // the check.
                            if (!DateTime.TryParse(strDueDate, out result1))
                            {
                                DateTime result2 = new DateTime();
                                bool boolResult = false;
                                try
                                {
                                    // Same invariant-culture exact match as for the start date.
                                    // Its exception is caught and turned into false, so unreadable
                                    // text never escapes this block.
                                    result2 = DateTime.ParseExact(strDueDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                                    boolResult = true;


                                }
                                catch
                                {
                                    boolResult = false;
                                }
                                // Both parses failed, so the user decides whether the raw end-date
                                // text is kept, the row is skipped, or the import stops.
                                if (!boolResult)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        // Cancel at this point drops a row whose start date and
                                        // name columns were already assigned, because the entry is
                                        // only added at the end of the loop body.
                                        DialogResult dialogResult = CommonUtilities.ShowMessage("This DueDate (" + strDueDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Exclamation);

                                        if (System.Convert.ToString(dialogResult) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (System.Convert.ToString(dialogResult) == "No")
                                        {
                                            return null;

                                        }
                                        else if (System.Convert.ToString(dialogResult) == "Ignore")
                                        {
                                            // Ignore stores the end date as raw text.
                                            VehicleMileageEntryAddNew.TripEndDate = strDueDate;
                                        }
                                        else if (System.Convert.ToString(dialogResult) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            VehicleMileageEntryAddNew.TripEndDate = strDueDate;
                                        }
                                    }
                                    else
                                    {
                                        // Ignore-all mode: the unreadable end date is kept without
                                        // a dialog.
                                        VehicleMileageEntryAddNew.TripEndDate = strDueDate;
                                    }
                                }
                                else
                                {
                                    // Exact-match success reformats to the identical yyyy-MM-dd
                                    // text.
                                    VehicleMileageEntryAddNew.TripEndDate = result2.ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                // Culture-parsed end date normalised to yyyy-MM-dd, matching the
                                // format produced for TripStartDate.
                                VehicleMileageEntryAddNew.TripEndDate = DateTime.Parse(strDueDate).ToString("yyyy-MM-dd");
                            }
                        }
                    }
                    // BillableStatus never prompts. It is either normalised against the
                    // BillableStatus enum or, failing that, copied as raw text.
                    if (dt.Columns.Contains("BillableStatus"))
                    {
                        if (dr["BillableStatus"].ToString() != string.Empty)
                        {
                            try
                            {
                                // Enum.Parse with ignoreCase true matches a member name in any
                                // capitalisation and stores the member's own spelling. It also
                                // accepts numeric text, which Convert.ToString turns into the
                                // member name when the number matches a defined member, or back
                                // into the number when it does not.
                                VehicleMileageEntryAddNew.BillableStatus = Convert.ToString((BillableStatus)Enum.Parse(typeof(BillableStatus), dr["BillableStatus"].ToString(), true));
                            }

                            catch
                            {
                                // Text that matches no member makes Enum.Parse throw, and the
                                // catch stores the cell text unchanged.
                                VehicleMileageEntryAddNew.BillableStatus = dr["BillableStatus"].ToString();
                            }
                        }

                    }
                    // OdometerStart is kept as text with no numeric check; only its length is
                    // tested, against 13 characters.
                    if (dt.Columns.Contains("OdometerStart"))
                    {
                        if (dr["OdometerStart"].ToString() != string.Empty)
                        {
                            // A 16-character reading is over the limit. Ignore then keeps its
                            // first 13 characters, which for a plain number drops the last three
                            // digits and shrinks the value a thousandfold rather than rounding it.
                            if (dr["OdometerStart"].ToString().Length > 13)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This OdometerStart ( " + dr["OdometerStart"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Exclamation);

                                    if (System.Convert.ToString(dialogResult) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;

                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Substring(0, 13) is safe here because this branch is
                                        // reached only when the text is longer than 13 characters.
                                        string OdometerStart = dr["OdometerStart"].ToString().Substring(0, 13);
                                        VehicleMileageEntryAddNew.OdometerStart = OdometerStart;
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Abort")
                                    {
                                        // Abort keeps the whole reading and sets ignore-all for
                                        // the rest of the table.
                                        isIgnoreAll = true;
                                        string OdometerStart = dr["OdometerStart"].ToString();
                                        VehicleMileageEntryAddNew.OdometerStart = OdometerStart;
                                    }
                                }
                                else
                                {
                                    string OdometerStart = dr["OdometerStart"].ToString();
                                    VehicleMileageEntryAddNew.OdometerStart = OdometerStart;
                                }
                            }
                            else
                            {
                                // A reading of 13 characters or fewer is stored exactly as it
                                // appears in the cell, including any spaces or separators.
                                string OdometerStart = dr["OdometerStart"].ToString();
                                VehicleMileageEntryAddNew.OdometerStart = OdometerStart;
                            }
                        }
                    }
                    // OdometerEnd uses the same 13-character rule as OdometerStart. No relation
                    // between the two readings, or between them and TotalMiles, is checked here.
                    if (dt.Columns.Contains("OdometerEnd"))
                    {
                        if (dr["OdometerEnd"].ToString() != string.Empty)
                        {
                            // Same length test as the start reading, applied to the end reading's
                            // text.
                            if (dr["OdometerEnd"].ToString().Length > 13)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This OdometerEnd ( " + dr["OdometerEnd"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Exclamation);

                                    if (System.Convert.ToString(dialogResult) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;

                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps characters 0 through 12 of the end reading.
                                        string OdometerEnd = dr["OdometerEnd"].ToString().Substring(0, 13);
                                        VehicleMileageEntryAddNew.OdometerEnd = OdometerEnd;
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string OdometerEnd = dr["OdometerEnd"].ToString();
                                        VehicleMileageEntryAddNew.OdometerEnd = OdometerEnd;
                                    }
                                }
                                else
                                {
                                    string OdometerEnd = dr["OdometerEnd"].ToString();
                                    VehicleMileageEntryAddNew.OdometerEnd = OdometerEnd;
                                }
                            }
                            else
                            {
                                string OdometerEnd = dr["OdometerEnd"].ToString();
                                VehicleMileageEntryAddNew.OdometerEnd = OdometerEnd;
                            }
                        }
                    }
                    // TotalMiles is also stored as text with the 13-character limit. It is taken
                    // from the column as given, not computed from the odometer readings.
                    if (dt.Columns.Contains("TotalMiles"))
                    {
                        if (dr["TotalMiles"].ToString() != string.Empty)
                        {
                            // Over 13 characters prompts; a value with many decimal places can go
                            // over the limit as easily as a large whole number.
                            if (dr["TotalMiles"].ToString().Length > 13)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This TotalMiles ( " + dr["TotalMiles"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Exclamation);

                                    if (System.Convert.ToString(dialogResult) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;

                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore cuts to the first 13 characters, which can leave
                                        // a decimal value with fewer fractional digits or end it
                                        // on a bare decimal point.
                                        string TotalMiles = dr["TotalMiles"].ToString().Substring(0, 13);
                                        VehicleMileageEntryAddNew.TotalMiles = TotalMiles;
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        string TotalMiles = dr["TotalMiles"].ToString();
                                        VehicleMileageEntryAddNew.TotalMiles = TotalMiles;
                                    }
                                }
                                else
                                {
                                    string TotalMiles = dr["TotalMiles"].ToString();
                                    VehicleMileageEntryAddNew.TotalMiles = TotalMiles;
                                }
                            }
                            else
                            {
                                string TotalMiles = dr["TotalMiles"].ToString();
                                VehicleMileageEntryAddNew.TotalMiles = TotalMiles;
                            }
                        }
                    }
                    // Notes allows up to 4095 characters, the largest limit among these columns.
                    if (dt.Columns.Contains("Notes"))
                    {
                        if (dr["Notes"].ToString() != string.Empty)
                        {
                            // A note of exactly 4095 characters passes; 4096 or more prompts.
                            if (dr["Notes"].ToString().Length > 4095)
                            {
                                if (!isIgnoreAll)
                                {
                                    // The prompt embeds the whole note, so an overlong note
                                    // produces a dialog carrying more than 4095 characters of
                                    // text.
                                    DialogResult dialogResult = CommonUtilities.ShowMessage("This Note ( " + dr["Notes"].ToString() + " ) is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Exclamation);

                                    if (System.Convert.ToString(dialogResult) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "No")
                                    {
                                        return null;

                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Ignore")
                                    {
                                        // Ignore keeps characters 0 through 4094, the first 4095.
                                        string Notes = dr["Notes"].ToString().Substring(0, 4095);
                                        VehicleMileageEntryAddNew.Notes = Notes;
                                    }
                                    else if (System.Convert.ToString(dialogResult) == "Abort")
                                    {
                                        // Abort stores the full note and turns off prompting for
                                        // every remaining row.
                                        isIgnoreAll = true;
                                        string Notes = dr["Notes"].ToString();
                                        VehicleMileageEntryAddNew.Notes = Notes;
                                    }
                                }
                                else
                                {
                                    string Notes = dr["Notes"].ToString();
                                    VehicleMileageEntryAddNew.Notes = Notes;
                                }
                            }
                            else
                            {
                                string Notes = dr["Notes"].ToString();
                                VehicleMileageEntryAddNew.Notes = Notes;
                            }
                        }
                    }
                    // Only rows that reach this point are added. Each row contributes at most one
                    // entry, and the collection follows the table's row order minus the skipped
                    // rows.
                    VehicleMileageEntryCollection.Add(VehicleMileageEntryAddNew);
                    #endregion
                }
                else
                {
                    // Cancellation during the first pass abandons the import: the entries built so
                    // far are dropped and the second pass never runs.
                    return null;
                }
            }


            // Second pass over every row of the table, including rows the first pass skipped as
            // blank or through a Cancel answer, because it iterates dt.Rows again rather than the
            // collection. It creates missing customers and items in QuickBooks and does not touch
            // the entries from the first pass.
            foreach (DataRow dr in dt.Rows)
            {
                // The cancel check is repeated here, because the user can cancel between the two
                // passes or in the middle of this one.
                if (!bw.CancellationPending)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Progress restarts from the beginning: with 8 rows the bar reports 12,
                        // 25, 37 and so on up to 100 again.
                        bw.ReportProgress((count1 * 100 / dt.Rows.Count));
                    }
                    catch (Exception)
                    {

                    }
                    // count1 advances before any request, so progress keeps moving even when list
                    // creation is turned off.
                    count1++;
                    // List creation runs only while the shared SkipListFlag is false. When it is
                    // true the loop still sleeps, reports progress and checks cancellation for
                    // each row, but sends no requests.
                    if (CommonUtilities.GetInstance().SkipListFlag == false)
                    {

                        #region Seems Customer being added
                        // Customer names may describe a hierarchy separated by colons. Each level
                        // is queried on its own and, if the query reports Error or Warn, added
                        // with its parent path. Parent levels come before child levels, so a
                        // child's ParentRef names a customer that the previous iteration already
                        // queried or added.
                        if (dt.Columns.Contains("CustomerFullName"))
                        {
                            if (dr["CustomerFullName"].ToString() != string.Empty)
                            {
                                string value = dr["CustomerFullName"].ToString();
                                // Without a colon the name goes into slot 0 of a 15-slot array,
                                // and the null check below skips the other 14 slots, so only one
                                // query is made.
                                string[] list = new string[15];
                                if (value.Contains(":"))
                                {
                                    // With a colon the Split result replaces the 15-slot array:
                                    // Parent:Child gives two segments and Region:Parent:Child
                                    // gives three. Two adjacent colons produce an empty segment,
                                    // which the loop skips as a level of its own.
                                    list = value.Split(':');
                                }
                                else
                                {
                                    // Reads the cell again rather than reusing value; both hold
                                    // the same text.
                                    list[0] = dr["CustomerFullName"].ToString();
                                }

                                //Processing list items
                                for (int i = 0; i < list.Length; i++)
                                {
                                    int k;
                                    // Null slots from the 15-slot array and empty segments from
                                    // Split are both skipped here, so no request is built for
                                    // them.
                                    if (list[i] != null && list[i] != string.Empty)
                                    {
                                        // Each level gets a new request document, so nothing from
                                        // one level's query leaks into the next.
                                        XmlDocument docs = new XmlDocument();
                                        docs.AppendChild(docs.CreateXmlDeclaration("1.0", null, null));
                                        // The qbxml processing instruction carries the version
                                        // string held by CommonUtilities, and every request in
                                        // this method uses the same version.
                                        docs.AppendChild(docs.CreateProcessingInstruction("qbxml", "version=\"" +

                                        CommonUtilities.GetInstance().SuportedVersion + "\""));
                                        XmlElement qbXML = docs.CreateElement("QBXML");
                                        docs.AppendChild(qbXML);
                                        XmlElement qbXMLMsgsRq = docs.CreateElement("QBXMLMsgsRq");
                                        qbXML.AppendChild(qbXMLMsgsRq);
                                        // onError set to stopOnError tells QuickBooks to halt the
                                        // message set at the first failing request. Each document
                                        // here holds a single request, so this affects only that
                                        // request.
                                        qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
                                        XmlElement custmrQueryRq = docs.CreateElement("CustomerQueryRq");
                                        qbXMLMsgsRq.AppendChild(custmrQueryRq);
                                        // Every request in this method uses requestID 1. Each
                                        // document carries exactly one request, so the ID never
                                        // has to tell requests apart.
                                        custmrQueryRq.SetAttribute("requestID", "1");


                                        // For level i the FullName filter joins the trimmed
                                        // segments 0 through i, each followed by a colon. Trace
                                        // for Parent:Child at i = 1: the text becomes Parent: and
                                        // then Parent:Child:, with a trailing colon, and that is
                                        // the text the query sends.
                                        if (i > 0)
                                        {
                                            if (list[i] != null && list[i] != string.Empty)
                                            {
                                                XmlElement subLevelCustmrFullName = docs.CreateElement("FullName");

                                                for (k = 0; k <= i; k++)
                                                {
                                                    if (list[k].Trim() != string.Empty)
                                                    {
                                                        // Segments that are only whitespace are left out of
                                                        // the joined path, so Parent: :Child at level 2
                                                        // becomes Parent:Child:.
                                                        subLevelCustmrFullName.InnerText = subLevelCustmrFullName.InnerText + list[k].Trim() + ":";
                                                    }
                                                }

                                                // An empty joined path leaves the query without a
                                                // FullName filter; with the checks above, that can
                                                // happen only when every segment up to i is
                                                // whitespace.
                                                if (subLevelCustmrFullName.InnerText != string.Empty)
                                                {
                                                    custmrQueryRq.AppendChild(subLevelCustmrFullName);
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // Level 0 sends the raw segment without trimming,
                                            // unlike deeper levels, which trim every segment.
                                            XmlElement elmFullName = docs.CreateElement("FullName");
                                            elmFullName.InnerText = list[i];

                                            custmrQueryRq.AppendChild(elmFullName);
                                        }

                                        // Serialising escapes characters such as & and < that
                                        // InnerText placed in element text, so names containing
                                        // them reach QuickBooks as well-formed XML.
                                        string inputXMLDoc = docs.OuterXml;
                                        string resp = string.Empty;

                                        try
                                        {
                                            // Sends the request through the shared request
                                            // processor under the current session ticket.
                                            resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDoc);

                                        }
                                        catch (Exception ex)
                                        {
                                            // A thrown exception is written to the error log and
                                            // leaves resp empty. The finally block then treats
                                            // that as no answer, so nothing is added for this
                                            // level.
                                            CommonUtilities.WriteErrorLog(ex.Message);
                                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                                        }
                                        finally
                                        {
                                            // The response is read in finally so that it runs
                                            // after both a normal call and a logged exception; the
                                            // empty check separates the two.
                                            if (resp != string.Empty)
                                            {
                                                XmlDocument outputXMLDoc = new XmlDocument();
                                                outputXMLDoc.LoadXml(resp);
                                                string statusMessage = string.Empty;
                                                foreach (XmlNode oNodes in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerQueryRs"))
                                                {
                                                    // Reads statusSeverity from each CustomerQueryRs
                                                    // node. When several nodes match, the last one's
                                                    // value wins.
                                                    statusMessage = oNodes.Attributes["statusSeverity"].Value.ToString();

                                                }
                                                // Clears the parsed reply once the severity string
                                                // has been copied out, since nothing else here needs
                                                // the document.
                                                outputXMLDoc.RemoveAll();
                                                // Error or Warn is taken to mean the customer is not
                                                // present and leads to an add. Any other value,
                                                // including the empty string left when no node
                                                // matched, leads to no add.
                                                if (statusMessage == "Error" || statusMessage == "Warn")
                                                {
                                                    // The add request repeats the query's envelope, with
                                                    // a CustomerAddRq holding one CustomerAdd.
                                                    XmlDocument docss = new XmlDocument();
                                                    docss.AppendChild(docss.CreateXmlDeclaration("1.0", null, null));
                                                    docss.AppendChild(docss.CreateProcessingInstruction("qbxml", "version=\"" +
    
                                                CommonUtilities.GetInstance().SuportedVersion + "\""));
                                                    XmlElement qbXML1 = docss.CreateElement("QBXML");
                                                    docss.AppendChild(qbXML1);
                                                    XmlElement qbXMLMsgsRq1 = docss.CreateElement("QBXMLMsgsRq");
                                                    qbXML1.AppendChild(qbXMLMsgsRq1);
                                                    qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");
                                                    XmlElement custmrAddRq = docss.CreateElement("CustomerAddRq");
                                                    qbXMLMsgsRq1.AppendChild(custmrAddRq);
                                                    custmrAddRq.SetAttribute("requestID", "1");
                                                    XmlElement custmrAdd = docss.CreateElement("CustomerAdd");
                                                    custmrAddRq.AppendChild(custmrAdd);
                                                    XmlElement elmName = docss.CreateElement("Name");
                                                    // Name holds only this level's segment, untrimmed;
                                                    // the path above it goes into ParentRef.
                                                    elmName.InnerText = list[i];
                                                    custmrAdd.AppendChild(elmName);

                                                    // For a child level the ParentRef FullName joins the
                                                    // trimmed segments 0 through i - 1, each with a
                                                    // trailing colon: for Region:Parent:Child at i = 2
                                                    // it holds Region:Parent:. Level 0 gets no
                                                    // ParentRef.
                                                    if (i > 0)
                                                    {
                                                        if (list[i] != null && list[i] != string.Empty)
                                                        {

                                                            XmlElement subLevelCustmrFullName = docss.CreateElement("FullName");

                                                            for (k = 0; k <= i - 1; k++)
                                                            {
                                                                if (list[k].Trim() != string.Empty)
                                                                {
                                                                    subLevelCustmrFullName.InnerText = subLevelCustmrFullName.InnerText + list[k].Trim() + ":";
                                                                }
                                                            }

                                                            // ParentRef is added only when the joined parent
                                                            // path has text, so a child whose earlier segments
                                                            // are all whitespace is added without a parent.
                                                            if (subLevelCustmrFullName.InnerText != string.Empty)
                                                            {
                                                                XmlElement custmrParentRefFullName = docss.CreateElement("ParentRef");
                                                                custmrAdd.AppendChild(custmrParentRefFullName);
                                                                custmrParentRefFullName.AppendChild(subLevelCustmrFullName);
                                                            }

                                                        }
                                                    }

                                                    // Address and contact columns come from the same
                                                    // row, so every level of a colon path, parent and
                                                    // child alike, is created with the same billing and
                                                    // shipping address, phone, fax and email.
                                                    // BillAddress is added whenever the table has any of
                                                    // the ten bill columns, even if this row leaves them
                                                    // all empty, in which case an empty BillAddress
                                                    // element is sent.
                                                    if (dt.Columns.Contains("BillAddr1") || dt.Columns.Contains("BillAddr2") || dt.Columns.Contains("BillAddr3") || dt.Columns.Contains("BillAddr4") || dt.Columns.Contains("BillAddr5") || dt.Columns.Contains("BillCity") || dt.Columns.Contains("BillState") || dt.Columns.Contains("BillPostalCode") || dt.Columns.Contains("BillCountry") || dt.Columns.Contains("BillNote"))
                                                    {
                                                        XmlElement elmBillAddress = docss.CreateElement("BillAddress");
                                                        custmrAdd.AppendChild(elmBillAddress);

                                                        // Each sub-element is appended only for a non-empty
                                                        // cell, in the fixed order Addr1 to Addr5, City,
                                                        // State, PostalCode, Country, Note. The element
                                                        // order in the request follows this append order.
                                                        if (dt.Columns.Contains("BillAddr1"))
                                                        {
                                                            if (dr["BillAddr1"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmAddr1 = docss.CreateElement("Addr1");
                                                                elmAddr1.InnerText = dr["BillAddr1"].ToString();
                                                                elmBillAddress.AppendChild(elmAddr1);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("BillAddr2"))
                                                        {
                                                            if (dr["BillAddr2"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmAddr2 = docss.CreateElement("Addr2");
                                                                elmAddr2.InnerText = dr["BillAddr2"].ToString();
                                                                elmBillAddress.AppendChild(elmAddr2);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("BillAddr3"))
                                                        {
                                                            if (dr["BillAddr3"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmAddr3 = docss.CreateElement("Addr3");
                                                                elmAddr3.InnerText = dr["BillAddr3"].ToString();
                                                                elmBillAddress.AppendChild(elmAddr3);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("BillAddr4"))
                                                        {
                                                            if (dr["BillAddr4"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmAddr4 = docss.CreateElement("Addr4");
                                                                elmAddr4.InnerText = dr["BillAddr4"].ToString();
                                                                elmBillAddress.AppendChild(elmAddr4);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("BillAddr5"))
                                                        {
                                                            if (dr["BillAddr5"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmAddr5 = docss.CreateElement("Addr5");
                                                                elmAddr5.InnerText = dr["BillAddr5"].ToString();
                                                                elmBillAddress.AppendChild(elmAddr5);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("BillCity"))
                                                        {
                                                            if (dr["BillCity"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmCity = docss.CreateElement("City");
                                                                elmCity.InnerText = dr["BillCity"].ToString();
                                                                elmBillAddress.AppendChild(elmCity);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("BillState"))
                                                        {
                                                            if (dr["BillState"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmState = docss.CreateElement("State");
                                                                elmState.InnerText = dr["BillState"].ToString();
                                                                elmBillAddress.AppendChild(elmState);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("BillPostalCode"))
                                                        {
                                                            if (dr["BillPostalCode"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmPostalCode = docss.CreateElement("PostalCode");
                                                                elmPostalCode.InnerText = dr["BillPostalCode"].ToString();
                                                                elmBillAddress.AppendChild(elmPostalCode);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("BillCountry"))
                                                        {
                                                            if (dr["BillCountry"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmCountry = docss.CreateElement("Country");
                                                                elmCountry.InnerText = dr["BillCountry"].ToString();
                                                                elmBillAddress.AppendChild(elmCountry);
                                                            }
                                                        }

                                                        if (dt.Columns.Contains("BillNote"))
                                                        {
                                                            if (dr["BillNote"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmNote = docss.CreateElement("Note");
                                                                elmNote.InnerText = dr["BillNote"].ToString();
                                                                elmBillAddress.AppendChild(elmNote);
                                                            }
                                                        }
                                                    }


                                                    // ShipAddress follows the same rules as BillAddress
                                                    // using the Ship columns, and is placed after
                                                    // BillAddress inside CustomerAdd.
                                                    if (dt.Columns.Contains("ShipAddr1") || dt.Columns.Contains("ShipAddr2") || dt.Columns.Contains("ShipAddr3") || dt.Columns.Contains("ShipAddr4") || dt.Columns.Contains("ShipAddr5") || dt.Columns.Contains("ShipCity") || dt.Columns.Contains("ShipState") || dt.Columns.Contains("ShipPostalCode") || dt.Columns.Contains("ShipCountry") || dt.Columns.Contains("ShipNote"))
                                                    {
                                                        XmlElement elmShipAddress = docss.CreateElement("ShipAddress");
                                                        custmrAdd.AppendChild(elmShipAddress);

                                                        if (dt.Columns.Contains("ShipAddr1"))
                                                        {
                                                            if (dr["ShipAddr1"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmAddr1 = docss.CreateElement("Addr1");
                                                                elmAddr1.InnerText = dr["ShipAddr1"].ToString();
                                                                elmShipAddress.AppendChild(elmAddr1);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("ShipAddr2"))
                                                        {
                                                            if (dr["ShipAddr2"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmAddr2 = docss.CreateElement("Addr2");
                                                                elmAddr2.InnerText = dr["ShipAddr2"].ToString();
                                                                elmShipAddress.AppendChild(elmAddr2);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("ShipAddr3"))
                                                        {
                                                            if (dr["ShipAddr3"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmAddr3 = docss.CreateElement("Addr3");
                                                                elmAddr3.InnerText = dr["ShipAddr3"].ToString();
                                                                elmShipAddress.AppendChild(elmAddr3);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("ShipAddr4"))
                                                        {
                                                            if (dr["ShipAddr4"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmAddr4 = docss.CreateElement("Addr4");
                                                                elmAddr4.InnerText = dr["ShipAddr4"].ToString();
                                                                elmShipAddress.AppendChild(elmAddr4);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("ShipAddr5"))
                                                        {
                                                            if (dr["ShipAddr5"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmAddr5 = docss.CreateElement("Addr5");
                                                                elmAddr5.InnerText = dr["ShipAddr5"].ToString();
                                                                elmShipAddress.AppendChild(elmAddr5);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("ShipCity"))
                                                        {
                                                            if (dr["ShipCity"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmCity = docss.CreateElement("City");
                                                                elmCity.InnerText = dr["ShipCity"].ToString();
                                                                elmShipAddress.AppendChild(elmCity);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("ShipState"))
                                                        {
                                                            if (dr["ShipState"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmState = docss.CreateElement("State");
                                                                elmState.InnerText = dr["ShipState"].ToString();
                                                                elmShipAddress.AppendChild(elmState);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("ShipPostalCode"))
                                                        {
                                                            if (dr["ShipPostalCode"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmPostalCode = docss.CreateElement("PostalCode");
                                                                elmPostalCode.InnerText = dr["ShipPostalCode"].ToString();
                                                                elmShipAddress.AppendChild(elmPostalCode);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("ShipCountry"))
                                                        {
                                                            if (dr["ShipCountry"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmCountry = docss.CreateElement("Country");
                                                                elmCountry.InnerText = dr["ShipCountry"].ToString();
                                                                elmShipAddress.AppendChild(elmCountry);
                                                            }
                                                        }

                                                        if (dt.Columns.Contains("ShipNote"))
                                                        {
                                                            if (dr["ShipNote"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmNote = docss.CreateElement("Note");
                                                                elmNote.InnerText = dr["ShipNote"].ToString();
                                                                elmShipAddress.AppendChild(elmNote);
                                                            }
                                                        }

                                                    }


                                                    // Phone, Fax and Email go directly under CustomerAdd
                                                    // after the address blocks, each only when its cell
                                                    // is not empty. The outer test merely avoids three
                                                    // checks when none of these columns exists.
                                                    if (dt.Columns.Contains("Phone") || dt.Columns.Contains("Fax") || dt.Columns.Contains("Email"))
                                                    {
                                                        if (dt.Columns.Contains("Phone"))
                                                        {
                                                            if (dr["Phone"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmPhone = docss.CreateElement("Phone");
                                                                elmPhone.InnerText = dr["Phone"].ToString();
                                                                custmrAdd.AppendChild(elmPhone);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("Fax"))
                                                        {
                                                            if (dr["Fax"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmFax = docss.CreateElement("Fax");
                                                                elmFax.InnerText = dr["Fax"].ToString();
                                                                custmrAdd.AppendChild(elmFax);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("Email"))
                                                        {
                                                            if (dr["Email"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmEmail = docss.CreateElement("Email");
                                                                elmEmail.InnerText = dr["Email"].ToString();
                                                                custmrAdd.AppendChild(elmEmail);
                                                            }
                                                        }

                                                    }
                                                    // Despite its name, resps holds the add request
                                                    // text; msgs receives the reply.
                                                    string resps = docss.OuterXml;
                                                    string msgs = string.Empty;
                                                    try
                                                    {
                                                        // A thrown exception is logged and leaves msgs
                                                        // empty, so no summary dialog appears for that
                                                        // failure.
                                                        msgs = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, resps);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        CommonUtilities.WriteErrorLog(ex.Message);
                                                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                    }
                                                    finally
                                                    {
                                                        // As with the query, the reply is handled in finally
                                                        // and only when some text came back.
                                                        if (msgs != string.Empty)
                                                        {
                                                            XmlDocument msgDoc = new XmlDocument();
                                                            msgDoc.LoadXml(msgs);
                                                            foreach (XmlNode childrenNode in msgDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerAddRs"))
                                                            {

                                                                // Severity is read per CustomerAddRs node, and each
                                                                // node is acted on as it is read.
                                                                string errNumber = childrenNode.Attributes["statusSeverity"].Value.ToString();

                                                                if (errNumber == "Error")
                                                                {
                                                                    // Only the severity Error leads to a message here. A
                                                                    // Warn reply to a customer add passes without any
                                                                    // dialog or log line, unlike the item adds below,
                                                                    // which report both.
                                                                    string errDescription = "New Customer could not be created into QuickBooks " + " \n " + childrenNode.Attributes["statusMessage"].Value.ToString() + "\n";
                                                                    ErrorSummary summary = new ErrorSummary(errDescription);
                                                                    // ShowDialog blocks this loop until the user closes
                                                                    // the summary. The loop then goes on to the next
                                                                    // level of the same name.
                                                                    summary.ShowDialog();
                                                                    // The same description shown in the dialog is
                                                                    // appended to the error log, so the failure stays on
                                                                    // record after the dialog is closed.
                                                                    CommonUtilities.WriteErrorLog(errDescription);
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
                        #endregion
                        #region seems if items exists then it being added
                        // Items are handled like customers: each colon-separated level is queried
                        // and, when the query reports Error or Warn, added under its parent. Here
                        // the kind of item added comes from defaultSettings.Type.
                        if (dt.Columns.Contains("ItemFullName"))
                        {
                            if (dr["ItemFullName"].ToString() != string.Empty)
                            {
                                string value = dr["ItemFullName"].ToString();
                                string[] list = new string[15];
                                // An item name of the form Parent:Child yields two levels and two
                                // query requests.
                                if (value.Contains(":"))
                                {
                                    list = value.Split(':');
                                }
                                else
                                {
                                    // A name without colons occupies slot 0 of the 15-slot array;
                                    // slots 1 to 14 stay null and are skipped.
                                    list[0] = dr["ItemFullName"].ToString();
                                }
                                string name = string.Empty;
                                string testval = string.Empty;
                                string desc = string.Empty;
                                string rate = string.Empty;
                                //Processing list items
                                for (int i = 0; i < list.Length; i++)
                                {
                                    int k;
                                    // Null slots and empty segments produce no request, as in the
                                    // customer loop.
                                    if (list[i] != null && list[i] != string.Empty)
                                    {
                                        // A fresh document is built per level, so the query for
                                        // Parent never carries the Child filter.
                                        XmlDocument docs = new XmlDocument();
                                        docs.AppendChild(docs.CreateXmlDeclaration("1.0", null, null));
                                        docs.AppendChild(docs.CreateProcessingInstruction("qbxml", "version=\"" +

                                        CommonUtilities.GetInstance().SuportedVersion + "\""));
                                        XmlElement qbXML = docs.CreateElement("QBXML");
                                        docs.AppendChild(qbXML);
                                        XmlElement qbXMLMsgsRq = docs.CreateElement("QBXMLMsgsRq");
                                        qbXML.AppendChild(qbXMLMsgsRq);
                                        qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
                                        // ItemQueryRq is sent without any item-type filter, so an
                                        // existing item of any kind with that full name makes the
                                        // query succeed and no add follows.
                                        XmlElement ItemQueryRq = docs.CreateElement("ItemQueryRq");
                                        qbXMLMsgsRq.AppendChild(ItemQueryRq);
                                        ItemQueryRq.SetAttribute("requestID", "1");


                                        if (i > 0)
                                        {
                                            if (list[i] != null && list[i] != string.Empty)
                                            {
                                                XmlElement subLevelItemFullName = docs.CreateElement("FullName");

                                                // The same trailing-colon trace applies:
                                                // Parent:Child at i = 1 sends Parent:Child: as the
                                                // filter.
                                                for (k = 0; k <= i; k++)
                                                {
                                                    if (list[k].Trim() != string.Empty)
                                                    {
                                                        subLevelItemFullName.InnerText = subLevelItemFullName.InnerText + list[k].Trim() + ":";
                                                    }
                                                }

                                                // The filter is attached only when the joined path
                                                // has text.
                                                if (subLevelItemFullName.InnerText != string.Empty)
                                                {
                                                    ItemQueryRq.AppendChild(subLevelItemFullName);
                                                }

                                            }
                                        }
                                        else
                                        {
                                            XmlElement elmFullName = docs.CreateElement("FullName");
                                            elmFullName.InnerText = list[i];

                                            // Level 0 again uses the untrimmed segment as the
                                            // filter.
                                            ItemQueryRq.AppendChild(elmFullName);
                                        }

                                        // InnerText escaping applies here too, so item names with
                                        // & or < serialise to well-formed XML.
                                        string inputXMLDoc = docs.OuterXml;
                                        string resp = string.Empty;

                                        try
                                        {
                                            // Exceptions from the processor are logged below and
                                            // leave resp empty, so the level is neither confirmed
                                            // nor added.
                                            resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDoc);

                                        }
                                        catch (Exception ex)
                                        {
                                            CommonUtilities.WriteErrorLog(ex.Message);
                                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                                        }
                                        finally
                                        {
                                            // The reply is read in finally, as for customers, and
                                            // only when it is not empty.
                                            if (resp != string.Empty)
                                            {
                                                XmlDocument outputXMLDoc = new XmlDocument();
                                                outputXMLDoc.LoadXml(resp);
                                                string statusMessage = string.Empty;
                                                foreach (XmlNode oNodes in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                                                {
                                                    // The last ItemQueryRs severity wins, as for
                                                    // customers.
                                                    statusMessage = oNodes.Attributes["statusSeverity"].Value.ToString();

                                                }
                                                // The parsed reply is cleared once the severity
                                                // string has been copied out.
                                                outputXMLDoc.RemoveAll();
                                                // One add request is built for the first setting
                                                // below that matches the text of
                                                // defaultSettings.Type: NonInventoryPart, Service or
                                                // InventoryPart, compared case-sensitively. Any
                                                // other Type, including an empty one, sends no add,
                                                // so the missing item stays missing without any
                                                // message.
                                                if (statusMessage == "Error" || statusMessage == "Warn")
                                                {
                                                    #region if type is NonInventoryPart
                                                    // Non-inventory item: Name, an optional ParentRef,
                                                    // an optional SalesTaxCodeRef, then a
                                                    // SalesOrPurchase block, appended in that order.
                                                    if (defaultSettings.Type == "NonInventoryPart")
                                                    {
                                                        XmlDocument docs1 = new XmlDocument();
                                                        docs1.AppendChild(docs1.CreateXmlDeclaration("1.0", null, null));
                                                        docs1.AppendChild(docs1.CreateProcessingInstruction("qbxml", "version=\"" +

                                                CommonUtilities.GetInstance().SuportedVersion + "\""));
                                                        XmlElement qbXML1 = docs1.CreateElement("QBXML");
                                                        docs1.AppendChild(qbXML1);
                                                        XmlElement qbXMLMsgsRq1 = docs1.CreateElement("QBXMLMsgsRq");
                                                        qbXML1.AppendChild(qbXMLMsgsRq1);
                                                        qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");
                                                        // The request and add element names fix which kind
                                                        // of item QuickBooks creates for this level.
                                                        XmlElement itemNonInventryAddRq = docs1.CreateElement("ItemNonInventoryAddRq");
                                                        qbXMLMsgsRq1.AppendChild(itemNonInventryAddRq);
                                                        itemNonInventryAddRq.SetAttribute("requestID", "1");
                                                        XmlElement itemNonInventryAdd = docs1.CreateElement("ItemNonInventoryAdd");
                                                        itemNonInventryAddRq.AppendChild(itemNonInventryAdd);
                                                        XmlElement elmName = docs1.CreateElement("Name");
                                                        // Name is only this level's untrimmed segment; its
                                                        // parents are named through ParentRef.
                                                        elmName.InnerText = list[i];
                                                        itemNonInventryAdd.AppendChild(elmName);


                                                        if (i > 0)
                                                        {
                                                            if (list[i] != null && list[i] != string.Empty)
                                                            {

                                                                XmlElement subLevelItemNonInventryFullName = docs1.CreateElement("FullName");

                                                                // For a child item ParentRef holds the earlier
                                                                // segments with trailing colons, Parent: for
                                                                // Parent:Child, as in the customer add.
                                                                for (k = 0; k <= i - 1; k++)
                                                                {
                                                                    if (list[k].Trim() != string.Empty)
                                                                    {
                                                                        subLevelItemNonInventryFullName.InnerText = subLevelItemNonInventryFullName.InnerText + list[k].Trim() + ":";
                                                                    }
                                                                }

                                                                // A parent path that joins to nothing leaves the
                                                                // item without a ParentRef.
                                                                if (subLevelItemNonInventryFullName.InnerText != string.Empty)
                                                                {
                                                                    XmlElement itemNonInventryParentRefFullName = docs1.CreateElement("ParentRef");
                                                                    itemNonInventryAdd.AppendChild(itemNonInventryParentRefFullName);
                                                                    itemNonInventryParentRefFullName.AppendChild(subLevelItemNonInventryFullName);
                                                                }

                                                            }
                                                        }

                                                        // The default tax code is sent only when it has one
                                                        // to three characters. A code of four or more
                                                        // characters is left out of the request without any
                                                        // message.
                                                        if (defaultSettings.TaxCode != string.Empty)
                                                        {
                                                            if (defaultSettings.TaxCode.Length < 4)
                                                            {
                                                                XmlElement elmDefaultSalesTax = docs1.CreateElement("SalesTaxCodeRef");
                                                                itemNonInventryAdd.AppendChild(elmDefaultSalesTax);
                                                                XmlElement elmFullName = docs1.CreateElement("FullName");
                                                                elmFullName.InnerText = defaultSettings.TaxCode;
                                                                elmDefaultSalesTax.AppendChild(elmFullName);
                                                            }
                                                        }

                                                        // SalesOrPurchase is filled from the row's
                                                        // Description and Rate columns and from the default
                                                        // income account. It is attached only if at least
                                                        // one of these produced an element, so an item with
                                                        // none of them is added without the block.
                                                        XmlElement elmSalesOrPurchase = docs1.CreateElement("SalesOrPurchase");
                                                        bool blnSalesOrPurchase = false;
                                                        if (dt.Columns.Contains("Description"))
                                                        {
                                                            if (dr["Description"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmDesc = docs1.CreateElement("Desc");
                                                                elmDesc.InnerText = dr["Description"].ToString();
                                                                elmSalesOrPurchase.AppendChild(elmDesc);
                                                                // Each part that adds a child sets
                                                                // blnSalesOrPurchase, so a single non-empty source
                                                                // is enough to attach the block.
                                                                blnSalesOrPurchase = true;
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("Rate"))
                                                        {
                                                            if (dr["Rate"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmPrice = docs1.CreateElement("Price");
                                                                // The Rate text is copied into Price as given,
                                                                // without any numeric check or formatting.
                                                                elmPrice.InnerText = dr["Rate"].ToString();
                                                                elmSalesOrPurchase.AppendChild(elmPrice);
                                                                blnSalesOrPurchase = true;
                                                            }
                                                        }
                                                        if (defaultSettings.IncomeAccount != string.Empty)
                                                        {
                                                            // The income account goes into the block as an
                                                            // AccountRef FullName, and the name is used exactly
                                                            // as stored in the default settings.
                                                            XmlElement elmAccountRef = docs1.CreateElement("AccountRef");
                                                            elmSalesOrPurchase.AppendChild(elmAccountRef);
                                                            XmlElement elmFullName = docs1.CreateElement("FullName");
                                                            elmFullName.InnerText = defaultSettings.IncomeAccount;
                                                            elmAccountRef.AppendChild(elmFullName);
                                                            blnSalesOrPurchase = true;
                                                        }
                                                        // Attaching the block last places it after Name,
                                                        // ParentRef and SalesTaxCodeRef in the request.
                                                        if (blnSalesOrPurchase)
                                                        {
                                                            itemNonInventryAdd.AppendChild(elmSalesOrPurchase);
                                                        }

                                                        string resps = docs1.OuterXml;
                                                        string msgs = string.Empty;
                                                        try
                                                        {
                                                            // Here the reply is parsed inside the try, so a
                                                            // failed call or an unreadable reply is logged
                                                            // instead of shown. Both Error and Warn raise the
                                                            // ErrorSummary dialog with QuickBooks' status
                                                            // message and add it to the error log, unlike the
                                                            // customer add, which reacts only to Error.
                                                            msgs = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, resps);
                                                            XmlDocument msgDoc = new XmlDocument();
                                                            msgDoc.LoadXml(msgs);
                                                            string errNumber = string.Empty;
                                                            string errDescription = string.Empty;
                                                            foreach (XmlNode childrenNode in msgDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemNonInventoryAddRs"))
                                                            {

                                                                // With several ItemNonInventoryAddRs nodes, the last
                                                                // severity and message win. A node without a
                                                                // statusMessage attribute makes this read throw, and
                                                                // the catch below logs that exception.
                                                                errNumber = childrenNode.Attributes["statusSeverity"].Value.ToString();
                                                                errDescription = childrenNode.Attributes["statusMessage"].Value.ToString();

                                                            }
                                                            // The reply document is cleared after both strings
                                                            // have been copied out.
                                                            msgDoc.RemoveAll();
                                                            if (errNumber == "Error" || errNumber == "Warn")
                                                            {
                                                                // The dialog shows only QuickBooks' message text,
                                                                // without the item name, and blocks until the user
                                                                // closes it.
                                                                ErrorSummary summary = new ErrorSummary(errDescription);
                                                                summary.ShowDialog();
                                                                CommonUtilities.WriteErrorLog(errDescription);
                                                            }

                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            CommonUtilities.WriteErrorLog(ex.Message);
                                                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                        }
                                                    }
                                                    #endregion
                                                    #region if type is service
                                                    // Service item: built like the non-inventory add but
                                                    // with ItemServiceAddRq and ItemServiceAdd, using
                                                    // the same tax-code and SalesOrPurchase rules.
                                                    if (defaultSettings.Type == "Service")
                                                    {
                                                        XmlDocument docs1 = new XmlDocument();
                                                        docs1.AppendChild(docs1.CreateXmlDeclaration("1.0", null, null));
                                                        docs1.AppendChild(docs1.CreateProcessingInstruction("qbxml", "version=\"" +

                                                CommonUtilities.GetInstance().SuportedVersion + "\""));
                                                        XmlElement qbXML1 = docs1.CreateElement("QBXML");
                                                        docs1.AppendChild(qbXML1);
                                                        XmlElement qbXMLMsgsRq1 = docs1.CreateElement("QBXMLMsgsRq");
                                                        qbXML1.AppendChild(qbXMLMsgsRq1);
                                                        qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");
                                                        XmlElement itemServiceAddRq = docs1.CreateElement("ItemServiceAddRq");
                                                        qbXMLMsgsRq1.AppendChild(itemServiceAddRq);
                                                        itemServiceAddRq.SetAttribute("requestID", "1");
                                                        XmlElement itemServiceAdd = docs1.CreateElement("ItemServiceAdd");
                                                        itemServiceAddRq.AppendChild(itemServiceAdd);
                                                        XmlElement elmName = docs1.CreateElement("Name");
                                                        // The service name is this level's segment only; for
                                                        // Parent:Child the child service is named Child
                                                        // under the parent Parent:.
                                                        elmName.InnerText = list[i];
                                                        itemServiceAdd.AppendChild(elmName);


                                                        if (i > 0)
                                                        {
                                                            if (list[i] != null && list[i] != string.Empty)
                                                            {

                                                                XmlElement subLevelItemServiceFullName = docs1.CreateElement("FullName");

                                                                // Parent path for a service: the trimmed segments
                                                                // before level i, each ending with a colon.
                                                                for (k = 0; k <= i - 1; k++)
                                                                {
                                                                    if (list[k].Trim() != string.Empty)
                                                                    {
                                                                        subLevelItemServiceFullName.InnerText = subLevelItemServiceFullName.InnerText + list[k].Trim() + ":";
                                                                    }
                                                                }

                                                                if (subLevelItemServiceFullName.InnerText != string.Empty)
                                                                {
                                                                    XmlElement itemServiceParentRefFullName = docs1.CreateElement("ParentRef");
                                                                    itemServiceAdd.AppendChild(itemServiceParentRefFullName);
                                                                    itemServiceParentRefFullName.AppendChild(subLevelItemServiceFullName);
                                                                }

                                                            }
                                                        }

                                                        if (defaultSettings.TaxCode != string.Empty)
                                                        {
                                                            if (defaultSettings.TaxCode.Length < 4)
                                                            {
                                                                XmlElement elmDefaultSalesTax = docs1.CreateElement("SalesTaxCodeRef");
                                                                itemServiceAdd.AppendChild(elmDefaultSalesTax);
                                                                XmlElement elmFullName = docs1.CreateElement("FullName");
                                                                elmFullName.InnerText = defaultSettings.TaxCode;
                                                                elmDefaultSalesTax.AppendChild(elmFullName);
                                                            }
                                                        }

                                                        XmlElement elmSalesOrPurchase = docs1.CreateElement("SalesOrPurchase");
                                                        bool blnSalesOrPurchase = false;
                                                        if (dt.Columns.Contains("Description"))
                                                        {
                                                            if (dr["Description"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmDesc = docs1.CreateElement("Desc");
                                                                elmDesc.InnerText = dr["Description"].ToString();
                                                                elmSalesOrPurchase.AppendChild(elmDesc);
                                                                blnSalesOrPurchase = true;
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("Rate"))
                                                        {
                                                            if (dr["Rate"].ToString() != string.Empty)
                                                            {
                                                                XmlElement elmPrice = docs1.CreateElement("Price");
                                                                elmPrice.InnerText = dr["Rate"].ToString();
                                                                elmSalesOrPurchase.AppendChild(elmPrice);
                                                                blnSalesOrPurchase = true;
                                                            }
                                                        }
                                                        if (defaultSettings.IncomeAccount != string.Empty)
                                                        {
                                                            // Same income account as for non-inventory items,
                                                            // again placed inside SalesOrPurchase.
                                                            XmlElement elmAccount = docs1.CreateElement("AccountRef");
                                                            elmSalesOrPurchase.AppendChild(elmAccount);
                                                            XmlElement elmFullName = docs1.CreateElement("FullName");
                                                            elmFullName.InnerText = defaultSettings.IncomeAccount;
                                                            elmAccount.AppendChild(elmFullName);
                                                            blnSalesOrPurchase = true;
                                                        }
                                                        // As before, the block is sent only when
                                                        // Description, Rate or the income account supplied
                                                        // something.
                                                        if (blnSalesOrPurchase)
                                                        {
                                                            itemServiceAdd.AppendChild(elmSalesOrPurchase);
                                                        }
                                                        string resps = docs1.OuterXml;
                                                        string msgs = string.Empty;
                                                        try
                                                        {
                                                            msgs = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, resps);
                                                            XmlDocument msgDoc = new XmlDocument();
                                                            msgDoc.LoadXml(msgs);
                                                            string errNumber = string.Empty;
                                                            string errDescription = string.Empty;
                                                            // Reads ItemServiceAddRs nodes; the last node's
                                                            // severity and message decide whether the dialog
                                                            // appears.
                                                            foreach (XmlNode childrenNode in msgDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemServiceAddRs"))
                                                            {

                                                                errNumber = childrenNode.Attributes["statusSeverity"].Value.ToString();
                                                                errDescription = childrenNode.Attributes["statusMessage"].Value.ToString();

                                                            }
                                                            msgDoc.RemoveAll();
                                                            if (errNumber == "Error" || errNumber == "Warn")
                                                            {
                                                                ErrorSummary summary = new ErrorSummary(errDescription);
                                                                summary.ShowDialog();
                                                                CommonUtilities.WriteErrorLog(errDescription);
                                                            }

                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            CommonUtilities.WriteErrorLog(ex.Message);
                                                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                        }
                                                    }
                                                    #endregion
                                                    #region if type is Inventory Part
                                                    // Inventory part: there is no SalesOrPurchase
                                                    // wrapper. Description and rate go straight under
                                                    // ItemInventoryAdd as SalesDesc and SalesPrice,
                                                    // followed by income, cost-of-goods and asset
                                                    // account references from the default settings, each
                                                    // only when that setting is not empty.
                                                    if (defaultSettings.Type == "InventoryPart")
                                                    {
                                                        XmlDocument docs1 = new XmlDocument();
                                                        docs1.AppendChild(docs1.CreateXmlDeclaration("1.0", null, null));
                                                        docs1.AppendChild(docs1.CreateProcessingInstruction("qbxml", "version=\"" +

                                                CommonUtilities.GetInstance().SuportedVersion + "\""));
                                                        XmlElement qbXML1 = docs1.CreateElement("QBXML");
                                                        docs1.AppendChild(qbXML1);
                                                        XmlElement qbXMLMsgsRq1 = docs1.CreateElement("QBXMLMsgsRq");
                                                        qbXML1.AppendChild(qbXMLMsgsRq1);
                                                        qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");
                                                        XmlElement itemInventoryAddRq = docs1.CreateElement("ItemInventoryAddRq");
                                                        qbXMLMsgsRq1.AppendChild(itemInventoryAddRq);
                                                        itemInventoryAddRq.SetAttribute("requestID", "1");
                                                        XmlElement itemInventoryAdd = docs1.CreateElement("ItemInventoryAdd");
                                                        itemInventoryAddRq.AppendChild(itemInventoryAdd);
                                                        XmlElement elmName = docs1.CreateElement("Name");
                                                        // Name is again this level's untrimmed segment, so a
                                                        // multi-level path creates a separate inventory item
                                                        // for each level that is not found.
                                                        elmName.InnerText = list[i];
                                                        itemInventoryAdd.AppendChild(elmName);


                                                        if (i > 0)
                                                        {
                                                            if (list[i] != null && list[i] != string.Empty)
                                                            {

                                                                XmlElement subLevelItemInventoryFullName = docs1.CreateElement("FullName");

                                                                // The trimmed earlier segments with trailing colons
                                                                // form the ParentRef path, as in the other two item
                                                                // kinds.
                                                                for (k = 0; k <= i - 1; k++)
                                                                {
                                                                    if (list[k].Trim() != string.Empty)
                                                                    {
                                                                        subLevelItemInventoryFullName.InnerText = subLevelItemInventoryFullName.InnerText + list[k].Trim() + ":";
                                                                    }
                                                                }

                                                                if (subLevelItemInventoryFullName.InnerText != string.Empty)
                                                                {
                                                                    XmlElement itemInventoryParentRefFullName = docs1.CreateElement("ParentRef");
                                                                    itemInventoryAdd.AppendChild(itemInventoryParentRefFullName);
                                                                    itemInventoryParentRefFullName.AppendChild(subLevelItemInventoryFullName);
                                                                }

                                                            }
                                                        }

                                                        if (defaultSettings.TaxCode != string.Empty)
                                                        {
                                                            // The default tax code must again be one to three
                                                            // characters long to be sent.
                                                            if (defaultSettings.TaxCode.Length < 4)
                                                            {
                                                                XmlElement elmDefaultSalesTax = docs1.CreateElement("SalesTaxCodeRef");
                                                                itemInventoryAdd.AppendChild(elmDefaultSalesTax);

                                                                XmlElement elmFullName = docs1.CreateElement("FullName");
                                                                elmFullName.InnerText = defaultSettings.TaxCode;
                                                                elmDefaultSalesTax.AppendChild(elmFullName);
                                                            }
                                                        }


                                                        if (dt.Columns.Contains("Description"))
                                                        {
                                                            if (dr["Description"].ToString() != string.Empty)
                                                            {
                                                                // Description maps to SalesDesc here rather than to
                                                                // Desc inside SalesOrPurchase.
                                                                XmlElement elmSalesDesc = docs1.CreateElement("SalesDesc");
                                                                elmSalesDesc.InnerText = dr["Description"].ToString();
                                                                itemInventoryAdd.AppendChild(elmSalesDesc);
                                                            }
                                                        }
                                                        if (dt.Columns.Contains("Rate"))
                                                        {
                                                            if (dr["Rate"].ToString() != string.Empty)
                                                            {

                                                                // Rate maps to SalesPrice, copied as text.
                                                                XmlElement elmSalesPrice = docs1.CreateElement("SalesPrice");
                                                                elmSalesPrice.InnerText = dr["Rate"].ToString();
                                                                itemInventoryAdd.AppendChild(elmSalesPrice);
                                                            }
                                                        }

                                                        if (defaultSettings.IncomeAccount != string.Empty)
                                                        {
                                                            // The append order Name, ParentRef, SalesTaxCodeRef,
                                                            // SalesDesc, SalesPrice, IncomeAccountRef,
                                                            // COGSAccountRef, AssetAccountRef sets the element
                                                            // order in the request.
                                                            XmlElement elmIncomeAcct = docs1.CreateElement("IncomeAccountRef");
                                                            itemInventoryAdd.AppendChild(elmIncomeAcct);
                                                            XmlElement elmFullName = docs1.CreateElement("FullName");
                                                            elmFullName.InnerText = defaultSettings.IncomeAccount;
                                                            elmIncomeAcct.AppendChild(elmFullName);
                                                        }
                                                        // COGSAccount and AssetAccount are used only for
                                                        // inventory parts; the other two item kinds ignore
                                                        // them.
                                                        if (defaultSettings.COGSAccount != string.Empty)
                                                        {
                                                            XmlElement elmCOGSAcct = docs1.CreateElement("COGSAccountRef");
                                                            itemInventoryAdd.AppendChild(elmCOGSAcct);
                                                            XmlElement elmFullName = docs1.CreateElement("FullName");
                                                            elmFullName.InnerText = defaultSettings.COGSAccount;
                                                            elmCOGSAcct.AppendChild(elmFullName);
                                                        }
                                                        // An empty asset account leaves AssetAccountRef out
                                                        // of the request entirely.
                                                        if (defaultSettings.AssetAccount != string.Empty)
                                                        {
                                                            XmlElement elmAssetAcct = docs1.CreateElement("AssetAccountRef");
                                                            itemInventoryAdd.AppendChild(elmAssetAcct);
                                                            XmlElement elmFullName = docs1.CreateElement("FullName");
                                                            elmFullName.InnerText = defaultSettings.AssetAccount;
                                                            elmAssetAcct.AppendChild(elmFullName);
                                                        }

                                                        string resps = docs1.OuterXml;
                                                        string msgs = string.Empty;
                                                        try
                                                        {
                                                            msgs = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, resps);
                                                            XmlDocument msgDoc = new XmlDocument();
                                                            msgDoc.LoadXml(msgs);
                                                            string errNumber = string.Empty;
                                                            string errDescription = string.Empty;
                                                            // Reads ItemInventoryAddRs nodes with the same
                                                            // last-node-wins rule.
                                                            foreach (XmlNode childrenNode in msgDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemInventoryAddRs"))
                                                            {

                                                                errNumber = childrenNode.Attributes["statusSeverity"].Value.ToString();
                                                                errDescription = childrenNode.Attributes["statusMessage"].Value.ToString();

                                                            }
                                                            msgDoc.RemoveAll();
                                                            // Error or Warn shows the summary dialog and writes
                                                            // the message to the error log.
                                                            if (errNumber == "Error" || errNumber == "Warn")
                                                            {
                                                                ErrorSummary summary = new ErrorSummary(errDescription);
                                                                summary.ShowDialog();
                                                                CommonUtilities.WriteErrorLog(errDescription);
                                                            }

                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // Any exception, from the request, from parsing, or
                                                            // from a missing attribute, ends up only in the
                                                            // error log, and the loop goes on to the next level.
                                                            CommonUtilities.WriteErrorLog(ex.Message);
                                                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                        }

                                                    }
                                                    #endregion
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
                else
                {
                    // Cancellation during the second pass also returns null, even though the first
                    // pass finished and some customers or items may already have been added to
                    // QuickBooks; those adds stay in place.
                    return null;
                }
            }
            // Reached only when neither pass was cancelled and no prompt was answered No. The
            // collection holds the first pass's entries; the second pass changes QuickBooks lists,
            // not the entries.
            return VehicleMileageEntryCollection;
        }
    }
}
