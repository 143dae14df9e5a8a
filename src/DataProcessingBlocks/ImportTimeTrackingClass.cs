/*
 * Turns the rows of an imported DataTable into a TimeTrackingAddCollection in two passes over the
 * same rows. Both passes take progress reporting and cancellation from the background worker on
 * the open TransactionImporter form. The first pass maps known columns onto one
 * TimeTrackingAddEntry per row and asks the user through CommonUtilities.ShowMessage what to do
 * with over-long or invalid values. The isIgnoreAll flag carries an Abort answer forward to all
 * later rows. The second pass, skipped when SkipListFlag is set, sends qbXML queries for each
 * row's customer levels, employee and service item levels, and adds those reported missing. A
 * cancellation or a No answer returns null instead of the collection.
 */
#region USING DIRECTIVES

using System;
using System.Xml;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using DataProcessingBlocks;
using EDI.Constant;
using Streams;
using QuickBookEntities;
using TransactionImporter;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Drawing.Imaging;

#endregion USING DIRECTIVES

namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the import routine and a shared instance handed out by GetInstance. The only state
    /// kept between rows of one import is the isIgnoreAll field; every other value lives in locals
    /// of ImportTimeTrackingData.
    /// </summary>
    public class ImportTimeTrackingClass
    {
        #region CONSTRUCTOR

        /// <summary>
        /// Filled lazily by GetInstance. The constructor is public, so callers that use new get a
        /// separate object whose isIgnoreAll is not shared with this one.
        /// </summary>
        private static ImportTimeTrackingClass m_ImportTimeTrackingClass;
        /// <summary>
        /// Set to true when the user answers Abort to any prompt. From then on, every later
        /// over-long or invalid value in the same import is kept exactly as given, without a
        /// prompt. ImportTimeTrackingData resets it to false at its start, so one import's Abort
        /// answer does not carry into the next import on the same instance.
        /// </summary>
        public bool isIgnoreAll = false;

        /// <summary>
        /// Has no body, so a new instance starts with isIgnoreAll false and nothing else to set up.
        /// </summary>
        public ImportTimeTrackingClass()
        {

        }

        /// <summary>
        /// Returns the shared instance and creates it on the first call. Later calls return the
        /// same object, so every caller that goes through GetInstance sees the same isIgnoreAll
        /// value.
        /// </summary>
        public static ImportTimeTrackingClass GetInstance()
        {
            if (m_ImportTimeTrackingClass == null)
            {
                m_ImportTimeTrackingClass = new ImportTimeTrackingClass();
            }
            return m_ImportTimeTrackingClass;
        }
        #endregion

        #region MAIN FUNCTION

        /// <summary>
        /// This Function Imports time tracking details from Excel to QuickBooks
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="dt"></param>
        /// <param name="logDirectory"></param>
        /// <param name="defaultSettings"></param>
        /// <returns></returns>
        public TimeTrackingAddCollection ImportTimeTrackingData(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            // Filled by the first pass with one entry for each non-blank row that the user did not
            // skip. The second pass only reads the DataTable and never touches this collection,
            // which is returned unchanged at the end.
            TimeTrackingAddCollection timeTrackingAddColl = new TimeTrackingAddCollection();
            isIgnoreAll = false;
            // tmpRow and Row are 1-based counters for the first and second pass. Each one drives
            // its own 0 to 100 percent progress run, so the progress bar fills twice during one
            // import.
            int tmpRow = 1;
            int Row = 1;

            // The worker is looked up among the open forms under the name TransactionImporter, so
            // this method needs that form to be open while it runs. Both passes read the worker's
            // CancellationPending and send their progress percentages to it.
            BackgroundWorker backgroundWorkerProcessLoader = ((TransactionImporter.TransactionImporter)(Application.OpenForms["TransactionImporter"])).backgroundWorkerProcessLoader;

            // First pass: builds an entry from each row's cells without sending anything to
            // QuickBooks.
            foreach (DataRow dr in dt.Rows)
            {

                // CancellationPending is checked once per row, before any work on that row. Once
                // it is set, the else branch returns null and the entries built so far are
                // dropped.
                if (!backgroundWorkerProcessLoader.CancellationPending)
                {


                    // Every row waits 100 ms before it is processed. A 50-row table therefore
                    // spends at least 5 seconds in this pass and another 5 seconds in the second
                    // pass.
                    System.Threading.Thread.Sleep(100);
                    try
                    {

                        // The percentage uses integer division on the 1-based row number: row 3 of
                        // 12 reports 300 / 12 = 25, and the last row reports exactly 100. An empty
                        // table never enters the loop, so the division never sees zero.
                        // ReportProgress throws when the worker is not set to report progress, and
                        // the empty catch lets the import go on without progress updates.
                        backgroundWorkerProcessLoader.ReportProgress(((tmpRow) * 100) / (dt.Rows.Count));

                    }
                    catch (Exception ex)
                    {

                    }
                    // Stores status text such as "3 of 12 records". This happens before the
                    // blank-row check, so blank rows that are skipped below still advance the
                    // count.
                    CommonUtilities.GetInstance().ValidateRowCount = tmpRow + " of " + dt.Rows.Count + " records";
                    tmpRow++;



                    // Skips a row only when every one of its cells is DBNull. A cell that holds an
                    // empty string is not DBNull, so such a row still becomes an entry with no
                    // fields set.
                    try
                    {
                        // Count holds how many cells have been DBNull so far. NullFlag can survive
                        // the loop as true only when the final column is null and Count has
                        // reached the column count.
                        int Count = 0;
                        bool NullFlag = false;

                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            // Trace for 4 columns that are all null: Count climbs to 1, 2 and 3
                            // and NullFlag is reset each time, then on the fourth column Count is
                            // 4 and NullFlag stays true. With only 3 of the 4 cells null, the flag
                            // ends false and the row is kept.
                            NullFlag = dr.IsNull(dt.Columns[i]);

                            if (NullFlag == true)
                            {
                                Count++;
                                if (Count != dt.Columns.Count)
                                {
                                    NullFlag = false;
                                }
                            }

                        }
                        // continue here skips to the next row even though it sits inside the try.
                        // A table with no columns never sets NullFlag, so none of its rows is
                        // skipped by this check.
                        if (NullFlag == true && Count == dt.Columns.Count)
                        {
                            continue;
                        }

                    }
                    catch
                    {

                    }


                    // strdate and outputDate are used only by the TxnDate block below. outputDate
                    // is the out target of the culture-aware TryParse.
                    string strdate = string.Empty;

                    DateTime outputDate = new DateTime();

                    // A field stays unset when its column is missing or its cell is empty. A
                    // DBNull cell converts to an empty string and is treated as empty.
                    TimeTrackingAddEntry timeTrackingAddItem = new TimeTrackingAddEntry();
                    // Every limit check below follows the same prompt pattern. Cancel skips this
                    // row without adding it. No returns null and ends the whole import. Ignore
                    // stores a value cut to the limit. Abort sets isIgnoreAll and stores the full
                    // value. Any other DialogResult leaves the field unset and the row goes on.
                    // Once isIgnoreAll is true, the else branch stores the full value without a
                    // prompt.
                    if (dt.Columns.Contains("TxnID") && dr["TxnID"].ToString() != string.Empty)
                    {
                        // The TxnID limit is 100 characters. With Ignore, a 130-character ID keeps
                        // its first 100 characters.
                        if (dr["TxnID"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                // The DialogResult is turned into its enum name, so the checks
                                // below compare against strings such as "Cancel", "No", "Ignore"
                                // and "Abort".
                                DialogResult result = CommonUtilities.ShowMessage("This TxnID (" + dr["TxnID"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(result) == "No")
                                {
                                    // Returning null here also throws away every entry already
                                    // built from earlier rows, and the second pass never runs.
                                    return null;
                                }

                                else if (Convert.ToString(result) == "Ignore")
                                {
                                    timeTrackingAddItem.TxnID = dr["TxnID"].ToString().Substring(0, 100);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    // Abort keeps this ID untruncated and silences all later
                                    // prompts in this import.
                                    isIgnoreAll = true;
                                    timeTrackingAddItem.TxnID = dr["TxnID"].ToString();
                                }
                            }
                            else
                            {
                                // isIgnoreAll is already set, so the over-long ID is kept whole
                                // without asking.
                                timeTrackingAddItem.TxnID = dr["TxnID"].ToString();
                            }
                        }
                        else
                        {
                            timeTrackingAddItem.TxnID = dr["TxnID"].ToString();
                        }

                    }

                    // Two formats are tried for the date: first the current culture through
                    // TryParse, then day/month/year in the invariant culture. Either success
                    // stores the date as yyyy-MM-dd.
                    if (dt.Columns.Contains("TxnDate") && dr["TxnDate"].ToString() != string.Empty)
                    {
                        strdate = dr["TxnDate"].ToString();
                        DateTime txndate;
                        txndate = new DateTime();
                        // Example: on a culture where TryParse rejects "31/12/2020", ParseExact
                        // with dd/MM/yyyy reads it as 31 December 2020, and TxnDate becomes
                        // "2020-12-31".
                        if (!DateTime.TryParse(strdate, out outputDate))
                        {
                            bool isvalidDateTime = false;
                            try
                            {
                                // ParseExact throws when the text does not match, and the catch
                                // turns that into isvalidDateTime = false instead of ending the
                                // row.
                                txndate = DateTime.ParseExact(strdate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                isvalidDateTime = true;
                            }
                            catch
                            {
                                isvalidDateTime = false;
                            }
                            if (!isvalidDateTime)
                            {
                                // When neither format works, the usual prompt runs. Here Ignore
                                // and Abort both store the raw text, since there is no parsed date
                                // to shorten or reformat.
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + strdate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        timeTrackingAddItem.TxnDate = strdate;
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        timeTrackingAddItem.TxnDate = strdate;
                                    }
                                }
                                else
                                {
                                    timeTrackingAddItem.TxnDate = strdate;
                                }
                            }
                            else
                            {
                                outputDate = txndate;
                                // The day-first parse is written back in year-month-day order, so
                                // "05/03/2021" becomes "2021-03-05".
                                timeTrackingAddItem.TxnDate = txndate.ToString("yyyy-MM-dd");
                            }
                        }
                        else
                            timeTrackingAddItem.TxnDate = outputDate.ToString("yyyy-MM-dd");

                    }
                    // EntityFullName may have up to 1000 characters. It is wrapped in an EntityRef
                    // built from an empty first argument and the name.
                    if (dt.Columns.Contains("EntityFullName") && dr["EntityFullName"].ToString() != string.Empty)
                    {
                        if (dr["EntityFullName"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Entity name (" + dr["EntityFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    timeTrackingAddItem.EntityRef = new EntityRef(string.Empty, dr["EntityFullName"].ToString());
                                    // With Ignore, the reference is first built from the full
                                    // name. Unless that reference reports both FullName and ListID
                                    // as null, it is rebuilt from the first 1000 characters, so a
                                    // 1200-character name ends up cut to 1000.
                                    if (timeTrackingAddItem.EntityRef.FullName == null && timeTrackingAddItem.EntityRef.ListID == null)
                                    {
                                        timeTrackingAddItem.EntityRef.FullName = null;
                                    }
                                    else
                                    {
                                        timeTrackingAddItem.EntityRef = new EntityRef(string.Empty, dr["EntityFullName"].ToString().Substring(0, 1000));
                                    }


                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    // Abort keeps the full-length name in the EntityRef and
                                    // silences later prompts.
                                    timeTrackingAddItem.EntityRef = new EntityRef(string.Empty, dr["EntityFullName"].ToString());
                                    if (timeTrackingAddItem.EntityRef.FullName == null && timeTrackingAddItem.EntityRef.ListID == null)
                                    {
                                        timeTrackingAddItem.EntityRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                // isIgnoreAll is set, so the full-length name is used without a
                                // prompt.
                                timeTrackingAddItem.EntityRef = new EntityRef(string.Empty, dr["EntityFullName"].ToString());
                                if (timeTrackingAddItem.EntityRef.FullName == null && timeTrackingAddItem.EntityRef.ListID == null)
                                {
                                    timeTrackingAddItem.EntityRef.FullName = null;
                                }
                            }


                        }
                        else
                        {
                            // Names within the limit are wrapped as given, with no trimming.
                            timeTrackingAddItem.EntityRef = new EntityRef(string.Empty, dr["EntityFullName"].ToString());
                            if (timeTrackingAddItem.EntityRef.FullName == null && timeTrackingAddItem.EntityRef.ListID == null)
                            {
                                timeTrackingAddItem.EntityRef.FullName = null;
                            }
                        }
                    }
                    // CustomerFullName has the same 1000-character limit and prompt pattern. Its
                    // message does not show the name itself. The second pass reads this cell again
                    // from the row, so the full value, not any truncated CustomerRef, is what gets
                    // split into customer levels there.
                    if (dt.Columns.Contains("CustomerFullName") && dr["CustomerFullName"].ToString() != string.Empty)
                    {
                        if (dr["CustomerFullName"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Customer fullname is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // With Ignore, the CustomerRef is rebuilt from the first 1000
                                    // characters whenever the first one carries a FullName.
                                    timeTrackingAddItem.CustomerRef = new QuickBookEntities.CustomerRef(dr["CustomerFullName"].ToString());
                                    if (timeTrackingAddItem.CustomerRef.FullName == null)
                                    {
                                        timeTrackingAddItem.CustomerRef.FullName = null;
                                    }
                                    else
                                    {
                                        timeTrackingAddItem.CustomerRef = new QuickBookEntities.CustomerRef(dr["CustomerFullName"].ToString().Substring(0, 1000));
                                    }

                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    // Abort keeps the full customer name and silences later
                                    // prompts.
                                    timeTrackingAddItem.CustomerRef = new QuickBookEntities.CustomerRef(dr["CustomerFullName"].ToString());
                                    if (timeTrackingAddItem.CustomerRef.FullName == null)
                                    {
                                        timeTrackingAddItem.CustomerRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                timeTrackingAddItem.CustomerRef = new QuickBookEntities.CustomerRef(dr["CustomerFullName"].ToString());
                                if (timeTrackingAddItem.CustomerRef.FullName == null)
                                {
                                    timeTrackingAddItem.CustomerRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            timeTrackingAddItem.CustomerRef = new QuickBookEntities.CustomerRef(dr["CustomerFullName"].ToString());
                            if (timeTrackingAddItem.CustomerRef.FullName == null)
                            {
                                timeTrackingAddItem.CustomerRef.FullName = null;
                            }
                        }
                    }
                    // ItemServiceFullName has the same 1000-character rule. Like the customer
                    // name, the second pass splits the raw cell into item levels rather than using
                    // the ItemServiceRef stored here.
                    if (dt.Columns.Contains("ItemServiceFullName") && dr["ItemServiceFullName"].ToString() != string.Empty)
                    {
                        if (dr["ItemServiceFullName"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This ItemService full name (" + dr["ItemServiceFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    // With Ignore, the ItemServiceRef is rebuilt from the first
                                    // 1000 characters whenever the first one carries a FullName.
                                    timeTrackingAddItem.ItemServiceRef = new QuickBookEntities.ItemServiceRef(dr["ItemServiceFullName"].ToString());
                                    if (timeTrackingAddItem.ItemServiceRef.FullName == null)
                                    {
                                        timeTrackingAddItem.ItemServiceRef.FullName = null;
                                    }
                                    else
                                    {
                                        timeTrackingAddItem.ItemServiceRef = new QuickBookEntities.ItemServiceRef(dr["ItemServiceFullName"].ToString().Substring(0, 1000));
                                    }

                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    // Abort keeps the full item name and silences later prompts.
                                    timeTrackingAddItem.ItemServiceRef = new QuickBookEntities.ItemServiceRef(dr["ItemServiceFullName"].ToString());
                                    if (timeTrackingAddItem.ItemServiceRef.FullName == null)
                                    {
                                        timeTrackingAddItem.ItemServiceRef.FullName = null;
                                    }
                                }

                            }
                            else
                            {
                                timeTrackingAddItem.ItemServiceRef = new QuickBookEntities.ItemServiceRef(dr["ItemServiceFullName"].ToString());
                                if (timeTrackingAddItem.ItemServiceRef.FullName == null)
                                {
                                    timeTrackingAddItem.ItemServiceRef.FullName = null;
                                }
                            }

                        }
                        else
                        {
                            timeTrackingAddItem.ItemServiceRef = new QuickBookEntities.ItemServiceRef(dr["ItemServiceFullName"].ToString());
                            if (timeTrackingAddItem.ItemServiceRef.FullName == null)
                            {
                                timeTrackingAddItem.ItemServiceRef.FullName = null;
                            }
                        }
                    }
                    // Converts Duration into an ISO 8601 duration string of the form PTnHnMnS. Any
                    // exception inside this block, such as a non-numeric hour part, is swallowed.
                    // Duration then stays unset, but the row is still added.
                    if (dt.Columns.Contains("Duration") && dr["Duration"].ToString() != string.Empty)
                    {

                        // durationh, durationm and minu start empty. Only minu is read by the
                        // decimal conversion below, and it is still empty when read.
                        string duration = string.Empty;
                        string durationh = string.Empty;
                        string durationm = string.Empty;
                        string minu = "";

                        try
                        {
                            duration = dr["Duration"].ToString();
                            // A value with a decimal point is cut back to its first two
                            // dot-separated parts and written back into the row, so "1.5.9"
                            // becomes "1.5". Convert.ToInt32 on the part before the point throws
                            // for input such as ".5" or "a.5", which ends this block through the
                            // catch.
                            if (duration.Contains("."))
                            {
                                string[] durationsplit = duration.Split('.');
                                int durationsplits = Convert.ToInt32(durationsplit[0]);
                                duration = durationsplit[0] + "." + durationsplit[1];
                                // This write changes the DataTable cell itself, so the following
                                // TryParse, and any later reader of the row, sees the shortened
                                // text.
                                dr["Duration"] = duration.ToString();
                            }
                            DateTime outputTime = new DateTime();

                            // The two branches below depend on whether the cell text also parses
                            // as a DateTime in the current culture. Both apply the same PT, colon
                            // and decimal conversions.
                            if (!DateTime.TryParse(dr["Duration"].ToString(), out outputTime))
                            {

                                // Text that already contains PT is taken as a finished duration
                                // and stored unchanged, for example "PT1H15M".
                                if (duration.Contains("PT"))
                                {
                                    timeTrackingAddItem.Duration = duration;
                                }
                                else
                                {
                                    string converted = "PT";
                                    // Colon form: two parts give hours and minutes, and three give
                                    // hours, minutes and seconds, each copied as written.
                                    // "1:15:20" becomes "PT1H15M20S", and any parts after the
                                    // third are ignored.
                                    if (duration.Contains(":"))
                                    {
                                        string[] durationArr = duration.Split(':');
                                        int i = 0;
                                        if (durationArr.Length == 2)
                                        {

                                            converted = converted + durationArr[i].ToString() + "H";
                                            converted = converted + durationArr[i + 1].ToString() + "M";

                                        }
                                        else
                                        {
                                            converted = converted + durationArr[i].ToString() + "H";
                                            converted = converted + durationArr[i + 1].ToString() + "M";
                                            converted = converted + durationArr[i + 2].ToString() + "S";
                                        }
                                        durationArr = null;
                                        timeTrackingAddItem.Duration = converted;
                                    }
                                    else if (duration.Contains("."))
                                    {
                                        // Decimal form: the number is read as hours, with the
                                        // fractional part as a share of an hour.
                                        string[] durationArr = duration.Split('.');
                                        int i = 0;

                                        Decimal mins;
                                        mins = new Decimal();
                                        // A single fractional digit counts tenths of an hour at
                                        // six minutes each: "1.5" gives 5 * 6 = 30 minutes.
                                        if (durationArr[1].Length == 1)
                                        {
                                            mins = Convert.ToDecimal(durationArr[1].ToString()) * 6;
                                            durationArr[1] = mins.ToString();
                                        }
                                        else
                                        {
                                            // With two or more fractional digits, only the first
                                            // two are used, as hundredths of an hour, rounded to
                                            // whole minutes. "2.75" gives 75 / 100 * 60 = 45, and
                                            // "1.333" gives 33 / 100 * 60 = 19.8, which rounds to
                                            // 20.
                                            mins = Convert.ToDecimal(Math.Round(((Convert.ToDecimal(durationArr[1].ToString().Substring(0, 2)) / 100) * 60)));
                                            durationArr[1] = mins.ToString();


                                        }
                                        if (durationArr.Length == 2)
                                        {



                                            // minu is always empty here, so the test picks the
                                            // hour part as written when it is above zero, and a
                                            // literal 0H otherwise. "0.5" becomes "PT0H30M", and
                                            // "2.75" becomes "PT2H45M".
                                            if (minu == "")
                                            {
                                                if (Convert.ToInt32(durationArr[0]) > 0)
                                                {
                                                    converted = converted + durationArr[i] + "H";
                                                }
                                                else
                                                {
                                                    converted = converted + minu + "0H";
                                                }
                                            }
                                            else
                                            {
                                                converted = converted + minu + "H";
                                            }
                                            // The minutes worked out above become the M part of
                                            // the duration.
                                            converted = converted + durationArr[i + 1].ToString() + "M";

                                        }
                                        else
                                        {
                                            converted = converted + minu + "H";
                                            converted = converted + durationArr[i + 1].ToString() + "M";
                                            converted = converted + durationArr[i + 2].ToString() + "S";
                                        }
                                        durationArr = null;
                                        minu = "";
                                        timeTrackingAddItem.Duration = converted;
                                    }
                                    else
                                    {
                                        // A bare number with no colon or point is read as whole
                                        // hours, so "3" becomes "PT3H0M".
                                        timeTrackingAddItem.Duration = converted + duration + "H0M";
                                    }

                                }
                            }
                            else
                            {
                                // Here the text also parses as a DateTime in the current culture.
                                // The PT and colon handling match the branch above, so "2:30"
                                // becomes "PT2H30M".
                                if (DateTime.TryParse(dr["Duration"].ToString(), out outputTime))
                                {
                                    duration = dr["Duration"].ToString();
                                    if (duration.Contains("PT"))
                                    {
                                        timeTrackingAddItem.Duration = duration;
                                    }
                                    else
                                    {
                                        string converted = "PT";
                                        if (duration.Contains(":"))
                                        {
                                            string[] durationArr = duration.Split(':');
                                            if (durationArr.Length == 2)
                                            {
                                                converted = converted + durationArr[0].ToString() + "H";
                                                converted = converted + durationArr[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                converted = converted + durationArr[0].ToString() + "H";
                                                converted = converted + durationArr[1].ToString() + "M";
                                                converted = converted + durationArr[2].ToString() + "S";
                                            }
                                            durationArr = null;
                                            timeTrackingAddItem.Duration = converted;
                                        }
                                        else if (duration.Contains("."))
                                        {
                                            // The decimal handling reuses the tenths and
                                            // hundredths rule above to work out the minutes.
                                            string[] durationArr = duration.Split('.');

                                            Decimal mins;
                                            mins = new Decimal();
                                            if (durationArr[1].Length == 1)
                                            {
                                                mins = Convert.ToDecimal(durationArr[1].ToString()) * 6;
                                                durationArr[1] = mins.ToString();
                                            }
                                            else
                                            {
                                                mins = Convert.ToDecimal(Math.Round(((Convert.ToDecimal(durationArr[1].ToString().Substring(0, 2)) / 100) * 60)));
                                                durationArr[1] = mins.ToString();


                                            }
                                            if (durationArr.Length == 2)
                                            {
                                                // Unlike the branch above, the hour part is copied
                                                // as written with no zero check.
                                                converted = converted + durationArr[0].ToString() + "H";
                                                converted = converted + durationArr[1].ToString() + "M";
                                            }
                                            else
                                            {
                                                converted = converted + durationArr[0].ToString() + "H";
                                                converted = converted + durationArr[1].ToString() + "M";
                                                converted = converted + durationArr[2].ToString() + "S";
                                            }
                                            durationArr = null;
                                            timeTrackingAddItem.Duration = converted;
                                        }
                                        else
                                        {
                                            // Other text that parses as a date or time but has no
                                            // PT, colon or point is stored unchanged as the
                                            // duration.
                                            timeTrackingAddItem.Duration = duration;
                                        }

                                    }

                                }
                                else
                                {

                                    duration = outputTime.ToString("HH:mm:ss");
                                    duration = durationm;
                                    string converted1 = "PT";

                                    string[] durationArr1 = duration.Split(':');
                                    converted1 = converted1 + durationArr1[0].ToString() + "H";
                                    converted1 = converted1 + durationArr1[1].ToString() + "M";
                                    converted1 = converted1 + durationArr1[2].ToString() + "S";
                                    timeTrackingAddItem.Duration = converted1;
                                }
                            }
                        }
                        catch
                        {

                        }
                    }

                    // ClassFullName has the same 1000-character limit and prompt pattern and
                    // builds a ClassRef. With Ignore, the ref is rebuilt from the first 1000
                    // characters whenever the first one carries a FullName.
                    if (dt.Columns.Contains("ClassFullName") && dr["ClassFullName"].ToString() != string.Empty)
                    {
                        if (dr["ClassFullName"].ToString().Length > 1000)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Class name (" + dr["ClassFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    timeTrackingAddItem.ClassRef = new QuickBookEntities.ClassRef(dr["ClassFullName"].ToString());
                                    if (timeTrackingAddItem.ClassRef.FullName == null)
                                    {
                                        timeTrackingAddItem.ClassRef.FullName = null;
                                    }
                                    else
                                    {
                                        timeTrackingAddItem.ClassRef = new QuickBookEntities.ClassRef(dr["ClassFullName"].ToString().Substring(0, 1000));
                                    }
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    // Abort keeps the full class name and silences later prompts.
                                    isIgnoreAll = true;
                                    timeTrackingAddItem.ClassRef = new QuickBookEntities.ClassRef(dr["ClassFullName"].ToString());
                                    if (timeTrackingAddItem.ClassRef.FullName == null)
                                    {
                                        timeTrackingAddItem.ClassRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                timeTrackingAddItem.ClassRef = new QuickBookEntities.ClassRef(dr["ClassFullName"].ToString());
                                if (timeTrackingAddItem.ClassRef.FullName == null)
                                {
                                    timeTrackingAddItem.ClassRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            timeTrackingAddItem.ClassRef = new QuickBookEntities.ClassRef(dr["ClassFullName"].ToString());
                            if (timeTrackingAddItem.ClassRef.FullName == null)
                            {
                                timeTrackingAddItem.ClassRef.FullName = null;
                            }
                        }

                    }
                    // PayrollItemWageFullName has a lower limit of 100 characters, and Ignore cuts
                    // it to 100 under the same rebuild rule as the other references.
                    if (dt.Columns.Contains("PayrollItemWageFullName") && dr["PayrollItemWageFullName"].ToString() != string.Empty)
                    {
                        if (dr["PayrollItemWageFullName"].ToString().Length > 100)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This PayrollItemWage name (" + dr["PayrollItemWageFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    timeTrackingAddItem.PayrollItemWageRef = new QuickBookEntities.PayrollItemWageRef(dr["PayrollItemWageFullName"].ToString());
                                    if (timeTrackingAddItem.PayrollItemWageRef.FullName == null)
                                    {
                                        timeTrackingAddItem.PayrollItemWageRef.FullName = null;
                                    }
                                    else
                                    {
                                        timeTrackingAddItem.PayrollItemWageRef = new QuickBookEntities.PayrollItemWageRef(dr["PayrollItemWageFullName"].ToString().Substring(0, 100));
                                    }

                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    // Abort keeps the full payroll item name and silences later
                                    // prompts.
                                    isIgnoreAll = true;
                                    timeTrackingAddItem.PayrollItemWageRef = new QuickBookEntities.PayrollItemWageRef(dr["PayrollItemWageFullName"].ToString());
                                    if (timeTrackingAddItem.PayrollItemWageRef.FullName == null)
                                    {
                                        timeTrackingAddItem.PayrollItemWageRef.FullName = null;
                                    }
                                }
                            }
                            else
                            {
                                timeTrackingAddItem.PayrollItemWageRef = new QuickBookEntities.PayrollItemWageRef(dr["PayrollItemWageFullName"].ToString());
                                if (timeTrackingAddItem.PayrollItemWageRef.FullName == null)
                                {
                                    timeTrackingAddItem.PayrollItemWageRef.FullName = null;
                                }
                            }
                        }
                        else
                        {
                            timeTrackingAddItem.PayrollItemWageRef = new QuickBookEntities.PayrollItemWageRef(dr["PayrollItemWageFullName"].ToString());
                            if (timeTrackingAddItem.PayrollItemWageRef.FullName == null)
                            {
                                timeTrackingAddItem.PayrollItemWageRef.FullName = null;
                            }
                        }
                    }
                    // Notes are checked against 4095 characters, but Ignore keeps only the first
                    // 4000. A 5000-character note is stored as 4000 characters.
                    if (dt.Columns.Contains("Notes") && dr["Notes"].ToString() != string.Empty)
                    {
                        if (dr["Notes"].ToString().Length > 4095)
                        {
                            if (!isIgnoreAll)
                            {
                                DialogResult result = CommonUtilities.ShowMessage("This Notes (" + dr["Notes"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                    timeTrackingAddItem.Notes = dr["Notes"].ToString().Substring(0, 4000);
                                }
                                else if (Convert.ToString(result) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    // Abort stores the full note, of any length, and silences
                                    // later prompts.
                                    timeTrackingAddItem.Notes = dr["Notes"].ToString();
                                }
                            }
                            else
                            {
                                timeTrackingAddItem.Notes = dr["Notes"].ToString();
                            }
                        }
                        else
                        {
                            timeTrackingAddItem.Notes = dr["Notes"].ToString();
                        }

                    }
                    // BillableStatus is matched against the BillableStatus enum without regard to
                    // case, and a match is stored in the enum member's own spelling. Enum.Parse
                    // also accepts numeric text, which comes back as the member name or, for an
                    // undefined number, as the number itself. Text that matches neither throws,
                    // and the catch stores the cell as written.
                    if (dt.Columns.Contains("BillableStatus") && dr["BillableStatus"].ToString() != string.Empty)
                    {
                        try
                        {
                            timeTrackingAddItem.BillableStatus = Convert.ToString((BillableStatus)(Enum.Parse(typeof(BillableStatus), dr["BillableStatus"].ToString(), true)));
                        }
                        catch
                        {
                            timeTrackingAddItem.BillableStatus = dr["BillableStatus"].ToString();
                        }
                    }

                    // IsBillable accepts integers and true/false text. Any integer above zero
                    // gives "true", and zero or a negative integer gives "false": "2" is true and
                    // "-1" is false.
                    if (dt.Columns.Contains("IsBillable") && dr["IsBillable"].ToString() != string.Empty)
                    {
                        int dec = 0;

                        if (int.TryParse(dr["IsBillable"].ToString(), out dec))
                        {
                            timeTrackingAddItem.IsBillable = Convert.ToInt32(dr["IsBillable"].ToString()) > 0 ? "true" : "false";
                        }
                        else
                        {
                            string val = string.Empty;
                            // Non-numeric text that reads as true or false, in any case, is stored
                            // in lower case. Anything else, such as "yes", is marked invalid and
                            // goes through the usual prompt, where Ignore and Abort keep the
                            // original text.
                            if (dr["IsBillable"].ToString().ToLower() == "true")
                            {
                                timeTrackingAddItem.IsBillable = dr["IsBillable"].ToString().ToLower();
                            }
                            else if (dr["IsBillable"].ToString().ToLower() != "false")
                            {
                                val = "invalid";
                            }
                            else
                            {
                                timeTrackingAddItem.IsBillable = dr["IsBillable"].ToString().ToLower();
                            }
                            if (val != string.Empty)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This IsBillable (" + dr["IsBillable"].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        timeTrackingAddItem.IsBillable = dr["IsBillable"].ToString();
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        timeTrackingAddItem.IsBillable = dr["IsBillable"].ToString();
                                    }
                                }
                                else
                                {
                                    timeTrackingAddItem.IsBillable = dr["IsBillable"].ToString();
                                }
                            }
                        }
                    }
                    // Only rows that reach this point are added. Rows skipped by a Cancel answer
                    // left the loop earlier through continue.
                    timeTrackingAddColl.Add(timeTrackingAddItem);
                }
                else
                {
                    // A cancellation during the first pass returns null, so the caller never gets
                    // a partial collection.
                    return null;
                }
            }

             
            // Create Customer / Employee / Item Service.

            foreach (DataRow dr in dt.Rows)
            {

                // Second pass over the same rows, including blank and Cancel-skipped ones. It
                // reads names and addresses straight from the cells and sends requests to
                // QuickBooks to create missing customers, employees and service items. A
                // CancellationPending flag set during this pass leads to the null return in the
                // else branch.
                if (!backgroundWorkerProcessLoader.CancellationPending)
                {
                    // Same 100 ms pause per row and same percentage arithmetic as the first pass,
                    // restarting from Row = 1.
                    System.Threading.Thread.Sleep(100);
                    try
                    {

                        backgroundWorkerProcessLoader.ReportProgress(((Row) * 100) / (dt.Rows.Count));

                    }
                    catch (Exception ex)
                    {
                        
                    }
                    Row++;

                    // When SkipListFlag is set, no lookups or additions happen; the pass then only
                    // reports progress and checks for cancellation.
                    if (!CommonUtilities.GetInstance().SkipListFlag)
                    {
                        if (dt.Columns.Contains("CustomerFullName") && dr["CustomerFullName"].ToString() != string.Empty)
                        {

                            // The customer name is split on colons into levels, so
                            // "Acme:Site:Phase" gives three. Without a colon, only slot 0 of the
                            // 15-slot array is filled, and the null slots are skipped below.
                            string CustFullName = dr["CustomerFullName"].ToString();
                            string[] arrCustomer = new string[15];
                            if (CustFullName.Contains(":"))
                            {
                                arrCustomer = CustFullName.Split(':');
                            }
                            else
                            {
                                arrCustomer[0] = dr["CustomerFullName"].ToString();
                            }
                            // Levels are handled from the top down, so each parent is queried, and
                            // added if missing, before its children.
                            for (int j = 0; j < arrCustomer.Length; j++)
                            {
                                // Empty levels, such as the middle of "Acme::Phase", send no
                                // request of their own.
                                if (arrCustomer[j] != null && arrCustomer[j] != string.Empty)
                                {
                                    #region xml
                                    // Builds a CustomerQueryRq with a FullName filter. The qbxml
                                    // processing instruction carries the SuportedVersion value
                                    // from CommonUtilities.
                                    XmlDocument requestXmlDoc1 = new XmlDocument();
                                    requestXmlDoc1.AppendChild(requestXmlDoc1.CreateXmlDeclaration("1.0", null, null));
                                    requestXmlDoc1.AppendChild(requestXmlDoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                    XmlElement qbXML1 = requestXmlDoc1.CreateElement("QBXML");
                                    requestXmlDoc1.AppendChild(qbXML1);
                                    XmlElement qbXMLMsgsRq1 = requestXmlDoc1.CreateElement("QBXMLMsgsRq");
                                    qbXML1.AppendChild(qbXMLMsgsRq1);
                                    qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");
                                    XmlElement CustomerQueryRq1 = requestXmlDoc1.CreateElement("CustomerQueryRq");
                                    qbXMLMsgsRq1.AppendChild(CustomerQueryRq1);
                                    CustomerQueryRq1.SetAttribute("requestID", "1");
                                    XmlElement FromTxnDate = requestXmlDoc1.CreateElement("FullName");
                                    // The query sends the full name of the current level, made
                                    // of the levels up to and including it.
                                    FromTxnDate.InnerText = string.Join(":", arrCustomer, 0, j + 1);
                                    CustomerQueryRq1.AppendChild(FromTxnDate);
                                    string output1 = requestXmlDoc1.OuterXml;
                                    string responseStr1 = string.Empty;
                                    #endregion
                                    try
                                    {
                                        // In desktop mode, the shared session is ended and a new
                                        // one is begun on QBFileName before each customer query.
                                        // The new ticket is stored back in QBSessionTicket, where
                                        // the later employee and item requests pick it up. In
                                        // other modes, ticketvalue is used as it is.
                                        if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                        {
                                            CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                            responseStr1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, output1);



                                        }
                                        else
                                        {
                                            responseStr1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, output1);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed request is only logged. responseStr1 stays
                                        // empty, so the finally block checks and adds nothing for
                                        // this level.
                                        CommonUtilities.WriteErrorLog(ex.Message);
                                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                                    }
                                    finally
                                    {
                                        // The finally block runs after both success and failure.
                                        // An empty response means there is nothing to read.
                                        if (responseStr1 != string.Empty)
                                        {
                                            XmlDocument xmlDoc = new XmlDocument();
                                            xmlDoc.LoadXml(responseStr1);
                                            string statusSeverity = string.Empty;
                                            // statusSeverity keeps the attribute of the last
                                            // CustomerQueryRs node. If there is no such node it
                                            // stays empty, and no customer is added.
                                            XmlNodeList customerNodeList = xmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerQueryRs");
                                            foreach (XmlNode customerNodes in customerNodeList)
                                            {
                                                statusSeverity = customerNodes.Attributes["statusSeverity"].Value.ToString();
                                            }
                                            xmlDoc.RemoveAll();
                                            // An Error or Warn answer to the query is taken to
                                            // mean the customer is missing, and a CustomerAddRq is
                                            // built. Any other severity sends nothing.
                                            if (statusSeverity == "Error" || statusSeverity=="Warn")
                                            {
                                                #region xml
                                                XmlDocument requestXmlDoc = new XmlDocument();
                                                requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", null, null));
                                                requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                                XmlElement qbXML = requestXmlDoc.CreateElement("QBXML");
                                                requestXmlDoc.AppendChild(qbXML);
                                                XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
                                                qbXML.AppendChild(qbXMLMsgsRq);
                                                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
                                                XmlElement CustAddRq = requestXmlDoc.CreateElement("CustomerAddRq");
                                                qbXMLMsgsRq.AppendChild(CustAddRq);
                                                CustAddRq.SetAttribute("requestID", "1");

                                                XmlElement CustAdd = requestXmlDoc.CreateElement("CustomerAdd");
                                                CustAddRq.AppendChild(CustAdd);
                                                XmlElement NameField = requestXmlDoc.CreateElement("Name");
                                                // Name holds only this level's own text. A parent,
                                                // if there is one, is named through ParentRef
                                                // instead.
                                                NameField.InnerText = arrCustomer[j];
                                                CustAdd.AppendChild(NameField);
                                                // ParentRef is set for the second and third levels
                                                // only. For "Acme:Site:Phase", Site gets the parent
                                                // "Acme" and Phase gets "Acme:Site". Levels from the
                                                // fourth on are sent with no ParentRef.
                                                if (j > 0 && j <= 2 && arrCustomer[j] != null && arrCustomer[j] != string.Empty)//code modified to add levels in customer
                                                {
                                                    XmlElement ParentRef = requestXmlDoc.CreateElement("ParentRef");
                                                    CustAdd.AppendChild(ParentRef);
                                                    if (j == 2)
                                                    {
                                                        XmlElement FullName = requestXmlDoc.CreateElement("FullName");
                                                        FullName.InnerText = arrCustomer[(j) - 2] + ":" + arrCustomer[j - 1];
                                                        ParentRef.AppendChild(FullName);
                                                    }
                                                    else if (j == 1)
                                                    {
                                                        XmlElement FullName = requestXmlDoc.CreateElement("FullName");
                                                        FullName.InnerText = arrCustomer[j - 1];
                                                        ParentRef.AppendChild(FullName);
                                                    }
                                                }
                                                //Code to add BilladdressCustomer.
                                                if (dt.Columns.Contains("BillAddr1") || dt.Columns.Contains("BillAddr2") || dt.Columns.Contains("BillAddr3") || dt.Columns.Contains("BillAddr4") || dt.Columns.Contains("BillAddr5") || dt.Columns.Contains("BillCity") || dt.Columns.Contains("BillState") || dt.Columns.Contains("BillPostalCode") || dt.Columns.Contains("BillCountry") || dt.Columns.Contains("BillNote"))
                                                {
                                                    // BillAddress is added whenever any Bill* column
                                                    // exists in the table, even if every such cell in
                                                    // this row is empty, in which case the element is
                                                    // sent with no children. Each subfield is filled
                                                    // only from a non-empty cell of the same row.
                                                    XmlElement BillAddr = requestXmlDoc.CreateElement("BillAddress");
                                                    CustAdd.AppendChild(BillAddr);

                                                    if (dt.Columns.Contains("BillAddr1") && dr["BillAddr1"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Addr1 = requestXmlDoc.CreateElement("Addr1");
                                                        Addr1.InnerText = dr["BillAddr1"].ToString();
                                                        BillAddr.AppendChild(Addr1);
                                                    }
                                                    if (dt.Columns.Contains("BillAddr2") && dr["BillAddr2"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Addr2 = requestXmlDoc.CreateElement("Addr2");
                                                        Addr2.InnerText = dr["BillAddr2"].ToString();
                                                        BillAddr.AppendChild(Addr2);
                                                    }
                                                    if (dt.Columns.Contains("BillAddr3") && dr["BillAddr3"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Addr3 = requestXmlDoc.CreateElement("Addr3");
                                                        Addr3.InnerText = dr["BillAddr3"].ToString();
                                                        BillAddr.AppendChild(Addr3);
                                                    }
                                                    if (dt.Columns.Contains("BillAddr4") && dr["BillAddr4"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Addr4 = requestXmlDoc.CreateElement("Addr4");
                                                        Addr4.InnerText = dr["BillAddr4"].ToString();
                                                        BillAddr.AppendChild(Addr4);
                                                    }
                                                    if (dt.Columns.Contains("BillAddr5") && dr["BillAddr5"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Addr5 = requestXmlDoc.CreateElement("Addr5");
                                                        Addr5.InnerText = dr["BillAddr5"].ToString();
                                                        BillAddr.AppendChild(Addr5);
                                                    }
                                                    if (dt.Columns.Contains("BillCity") && dr["BillCity"].ToString() != string.Empty)
                                                    {
                                                        XmlElement City = requestXmlDoc.CreateElement("City");
                                                        City.InnerText = dr["BillCity"].ToString();
                                                        BillAddr.AppendChild(City);
                                                    }
                                                    if (dt.Columns.Contains("BillState") && dr["BillState"].ToString() != string.Empty)
                                                    {
                                                        XmlElement State = requestXmlDoc.CreateElement("State");
                                                        State.InnerText = dr["BillState"].ToString();
                                                        BillAddr.AppendChild(State);
                                                    }
                                                    if (dt.Columns.Contains("BillPostalCode") && dr["BillPostalCode"].ToString() != string.Empty)
                                                    {
                                                        XmlElement PostalCode = requestXmlDoc.CreateElement("PostalCode");
                                                        PostalCode.InnerText = dr["BillPostalCode"].ToString();
                                                        BillAddr.AppendChild(PostalCode);
                                                    }
                                                    if (dt.Columns.Contains("BillCountry") && dr["BillCountry"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Country = requestXmlDoc.CreateElement("Country");
                                                        Country.InnerText = dr["BillCountry"].ToString();
                                                        BillAddr.AppendChild(Country);
                                                    }
                                                    if (dt.Columns.Contains("BillNote") && dr["BillNote"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Note = requestXmlDoc.CreateElement("Note");
                                                        Note.InnerText = dr["BillNote"].ToString();
                                                        BillAddr.AppendChild(Note);
                                                    }
                                                }
                                                //Code to add Shipaddress.
                                                if (dt.Columns.Contains("ShipAddr1") || dt.Columns.Contains("ShipAddr2") || dt.Columns.Contains("ShipAddr3") || dt.Columns.Contains("ShipAddr4") || dt.Columns.Contains("ShipAddr5") || dt.Columns.Contains("ShipCity") || dt.Columns.Contains("ShipState") || dt.Columns.Contains("ShipPostalCode") || dt.Columns.Contains("ShipCountry") || dt.Columns.Contains("ShipNote"))
                                                {

                                                    // ShipAddress follows the same rule as BillAddress,
                                                    // using the Ship* columns of the row.
                                                    XmlElement ShipAddr = requestXmlDoc.CreateElement("ShipAddress");
                                                    CustAdd.AppendChild(ShipAddr);

                                                    if (dt.Columns.Contains("ShipAddr1") && dr["ShipAddr1"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Addr1 = requestXmlDoc.CreateElement("Addr1");
                                                        Addr1.InnerText = dr["ShipAddr1"].ToString();
                                                        ShipAddr.AppendChild(Addr1);
                                                    }
                                                    if (dt.Columns.Contains("ShipAddr2") && dr["ShipAddr2"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Addr2 = requestXmlDoc.CreateElement("Addr2");
                                                        Addr2.InnerText = dr["ShipAddr2"].ToString();
                                                        ShipAddr.AppendChild(Addr2);
                                                    }
                                                    if (dt.Columns.Contains("ShipAddr3") && dr["ShipAddr3"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Addr3 = requestXmlDoc.CreateElement("Addr3");
                                                        Addr3.InnerText = dr["ShipAddr3"].ToString();
                                                        ShipAddr.AppendChild(Addr3);
                                                    }
                                                    if (dt.Columns.Contains("ShipAddr4") && dr["ShipAddr4"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Addr4 = requestXmlDoc.CreateElement("Addr4");
                                                        Addr4.InnerText = dr["ShipAddr4"].ToString();
                                                        ShipAddr.AppendChild(Addr4);
                                                    }
                                                    if (dt.Columns.Contains("ShipAddr5") && dr["ShipAddr5"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Addr5 = requestXmlDoc.CreateElement("Addr5");
                                                        Addr5.InnerText = dr["ShipAddr5"].ToString();
                                                        ShipAddr.AppendChild(Addr5);
                                                    }
                                                    if (dt.Columns.Contains("ShipCity") && dr["ShipCity"].ToString() != string.Empty)
                                                    {
                                                        XmlElement City = requestXmlDoc.CreateElement("City");
                                                        City.InnerText = dr["ShipCity"].ToString();
                                                        ShipAddr.AppendChild(City);
                                                    }
                                                    if (dt.Columns.Contains("ShipState") && dr["ShipState"].ToString() != string.Empty)
                                                    {
                                                        XmlElement State = requestXmlDoc.CreateElement("State");
                                                        State.InnerText = dr["ShipState"].ToString();
                                                        ShipAddr.AppendChild(State);
                                                    }
                                                    if (dt.Columns.Contains("ShipPostalCode") && dr["ShipPostalCode"].ToString() != string.Empty)
                                                    {
                                                        XmlElement PostalCode = requestXmlDoc.CreateElement("PostalCode");
                                                        PostalCode.InnerText = dr["ShipPostalCode"].ToString();
                                                        ShipAddr.AppendChild(PostalCode);
                                                    }
                                                    if (dt.Columns.Contains("ShipCountry") && dr["ShipCountry"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Country = requestXmlDoc.CreateElement("Country");
                                                        Country.InnerText = dr["ShipCountry"].ToString();
                                                        ShipAddr.AppendChild(Country);
                                                    }
                                                    if (dt.Columns.Contains("ShipNote") && dr["ShipNote"].ToString() != string.Empty)
                                                    {
                                                        XmlElement Note = requestXmlDoc.CreateElement("Note");
                                                        Note.InnerText = dr["ShipNote"].ToString();
                                                        ShipAddr.AppendChild(Note);
                                                    }
                                                }

                                                // Each missing level sends its own add request,
                                                // built from this row's name and address cells.
                                                string output = requestXmlDoc.OuterXml;
                                                string responseStr = string.Empty;
                                                #endregion
                                                try
                                                {
                                                    // The add request also restarts the desktop session
                                                    // before it is sent, just as the query did.
                                                    if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                                    {
                                                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                                        CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                                        responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, output);



                                                    }
                                                    else
                                                    {
                                                        responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, output);
                                                    }



                                                }
                                                catch (Exception ex)
                                                {
                                                    // A failed add request is only logged, and the loop
                                                    // moves on to the next level.
                                                    CommonUtilities.WriteErrorLog(ex.Message);
                                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                                }


                                                finally
                                                {
                                                    if (responseStr != string.Empty)
                                                    {
                                                        XmlDocument xmlDoc2 = new XmlDocument();
                                                        xmlDoc2.LoadXml(responseStr);




                                                        // Each CustomerAddRs with severity Error opens a
                                                        // modal ErrorSummary dialog with its statusMessage,
                                                        // which holds up this pass until it is closed, and
                                                        // the message is also logged. Warnings on the add
                                                        // are not reported.
                                                        XmlNodeList oNodeList = xmlDoc2.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerAddRs");
                                                        foreach (XmlNode rNode in oNodeList)
                                                        {

                                                            if (rNode.Attributes["statusSeverity"].Value.ToString() == "Error")
                                                            {

                                                                string strStatus = "New Customer could not be created into QuickBooks \n " + rNode.Attributes["statusMessage"].Value.ToString() + "\n";
                                                                ErrorSummary objError = new ErrorSummary(strStatus);
                                                                objError.ShowDialog();
                                                                CommonUtilities.WriteErrorLog(strStatus);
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
                        // Employee handling runs whenever the EntityFullName column exists, even
                        // when this row's cell is empty. It uses the cell text, not the EntityRef
                        // stored on the entry.
                        if (dt.Columns.Contains("EntityFullName"))
                        {
                            // The name is trimmed, and runs of whitespace collapse to single
                            // spaces before the split: "  Mary   Lee " becomes "Mary Lee", which
                            // gives two words.
                            string employeeName = dr["EntityFullName"].ToString().Trim();
                            employeeName = System.Text.RegularExpressions.Regex.Replace(employeeName, @"\s+", " ");
                            string[] employeeNameArr = null;
                            if (employeeName.Contains(" "))
                            {
                                employeeNameArr = employeeName.Split(' ');
                            }
                            else
                            {
                                employeeNameArr = new string[1];
                                employeeNameArr[0] = employeeName;
                            }


                            XmlDocument requestXmlDoc1 = new XmlDocument();
                            requestXmlDoc1.AppendChild(requestXmlDoc1.CreateXmlDeclaration("1.0", null, null));
                            requestXmlDoc1.AppendChild(requestXmlDoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                            XmlElement qbXML1 = requestXmlDoc1.CreateElement("QBXML");
                            requestXmlDoc1.AppendChild(qbXML1);
                            XmlElement qbXMLMsgsRq1 = requestXmlDoc1.CreateElement("QBXMLMsgsRq");
                            qbXML1.AppendChild(qbXMLMsgsRq1);
                            qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");
                            XmlElement CustomerQueryRq1 = requestXmlDoc1.CreateElement("EmployeeQueryRq");
                            qbXMLMsgsRq1.AppendChild(CustomerQueryRq1);
                            CustomerQueryRq1.SetAttribute("requestID", "1");

                            XmlElement FromTxnDate = requestXmlDoc1.CreateElement("FullName");
                            // The query sends the cell text as it is, untrimmed, while the add
                            // below uses the cleaned words.
                            FromTxnDate.InnerText = dr["EntityFullName"].ToString();
                            CustomerQueryRq1.AppendChild(FromTxnDate);

                            string output1 = requestXmlDoc1.OuterXml;
                            string responseStr1 = string.Empty;

                            try
                            {
                                // Unlike the customer and item queries, the employee requests
                                // reuse the current QBSessionTicket without restarting the
                                // session.
                                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                {
                                    responseStr1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, output1);



                                }
                                else
                                {
                                    responseStr1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, output1);
                                }
                            }
                            catch (Exception ex)
                            {
                                CommonUtilities.WriteErrorLog(ex.Message);
                                CommonUtilities.WriteErrorLog(ex.StackTrace);
                            }
                            finally
                            {
                                // Same last-node severity rule as the customer query: Error or
                                // Warn leads to an add, and anything else, including an empty
                                // severity, does not.
                                if (responseStr1 != string.Empty)
                                {
                                    XmlDocument xmlDoc = new XmlDocument();
                                    xmlDoc.LoadXml(responseStr1);
                                    string statusSeverity = string.Empty;
                                    XmlNodeList customerNodeList = xmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/EmployeeQueryRs");
                                    foreach (XmlNode customerNodes in customerNodeList)
                                    {
                                        statusSeverity = customerNodes.Attributes["statusSeverity"].Value.ToString();
                                    }
                                    xmlDoc.RemoveAll();

                                    if (statusSeverity == "Error" || statusSeverity == "Warn")
                                    {
                                        #region xml
                                        XmlDocument requestXmlDoc = new XmlDocument();
                                        requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", null, null));
                                        requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                        XmlElement qbXML = requestXmlDoc.CreateElement("QBXML");
                                        requestXmlDoc.AppendChild(qbXML);
                                        XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
                                        qbXML.AppendChild(qbXMLMsgsRq);
                                        qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
                                        XmlElement CustAddRq = requestXmlDoc.CreateElement("EmployeeAddRq");
                                        qbXMLMsgsRq.AppendChild(CustAddRq);
                                        CustAddRq.SetAttribute("requestID", "1");

                                        XmlElement CustAdd = requestXmlDoc.CreateElement("EmployeeAdd");
                                        CustAddRq.AppendChild(CustAdd);

                                        // Words become name fields according to their count. One
                                        // word gives a FirstName only. Two words give FirstName
                                        // and LastName. Three or more give FirstName, MiddleName
                                        // and LastName from the first three words, so "Mary Ann
                                        // Lee Smith" gives Mary, Ann and Lee, and Smith is
                                        // dropped.
                                        for (int j = 0; j < 3; j++)//code modified to add all combination
                                        {
                                            if (j == 0)
                                            {
                                                XmlElement Fname = requestXmlDoc.CreateElement("FirstName");
                                                Fname.InnerText = employeeNameArr[j].ToString();
                                                CustAdd.AppendChild(Fname);
                                            }
                                            if (j == 1 && employeeNameArr.Length > 2)
                                            {
                                                XmlElement Mname = requestXmlDoc.CreateElement("MiddleName");
                                                Mname.InnerText = employeeNameArr[j].ToString();
                                                CustAdd.AppendChild(Mname);
                                            }
                                            else if (j == 1 && employeeNameArr.Length > 1)
                                            {
                                                XmlElement lname = requestXmlDoc.CreateElement("LastName");
                                                lname.InnerText = employeeNameArr[j].ToString();
                                                CustAdd.AppendChild(lname);
                                            }
                                            if (j == 2 && employeeNameArr.Length > 2)
                                            {
                                                XmlElement lname = requestXmlDoc.CreateElement("LastName");
                                                lname.InnerText = employeeNameArr[j].ToString();
                                                CustAdd.AppendChild(lname);
                                            }
                                        }

                                        // Every employee created here gets EmployeePayrollInfo
                                        // with UseTimeDataToCreatePaychecks set to
                                        // DoNotUseTimeData.
                                        XmlElement EmpPayInfo = requestXmlDoc.CreateElement("EmployeePayrollInfo");
                                        CustAdd.AppendChild(EmpPayInfo);

                                        XmlElement UseData = requestXmlDoc.CreateElement("UseTimeDataToCreatePaychecks");
                                        UseData.InnerText = "DoNotUseTimeData";
                                        EmpPayInfo.AppendChild(UseData);



                                        string output = requestXmlDoc.OuterXml;
                                        string responseStr = string.Empty;
                                        #endregion
                                        try
                                        {
                                            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                            {
                                                responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, output);



                                            }
                                            else
                                            {
                                                responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, output);
                                            }



                                        }
                                        catch (Exception ex)
                                        {
                                            CommonUtilities.WriteErrorLog(ex.Message);
                                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                                        }


                                        finally
                                        {
                                            if (responseStr != string.Empty)
                                            {
                                                XmlDocument xmlDoc2 = new XmlDocument();
                                                xmlDoc2.LoadXml(responseStr);




                                                XmlNodeList oNodeList = xmlDoc2.SelectNodes("/QBXML/QBXMLMsgsRs/EmployeeAddRs");
                                                foreach (XmlNode rNode in oNodeList)
                                                {

                                                    // Employee add errors are only written to the log.
                                                    // No dialog is shown, unlike for customer and item
                                                    // errors.
                                                    if (rNode.Attributes["statusSeverity"].Value.ToString() == "Error")
                                                    {
                                                        CommonUtilities.WriteErrorLog(rNode.Attributes["statusMessage"].Value.ToString());
                                                    }

                                                }
                                            }
                                        }


                                    }
                                }

                            }



                        }
                        // Service item names are split on colons like customer names. Each
                        // non-empty level is queried in turn and, if missing, added when
                        // defaultSettings.Type is Service.
                        if (dt.Columns.Contains("ItemServiceFullName") && dr["ItemServiceFullName"].ToString() != string.Empty)
                        {
                            string ItemFullName = dr["ItemServiceFullName"].ToString();
                            string[] arrItem = new string[15];
                            if (ItemFullName.Contains(":"))
                            {
                                arrItem = ItemFullName.Split(':');
                            }
                            else
                            {
                                arrItem[0] = dr["ItemServiceFullName"].ToString();
                            }
                            for (int j = 0; j < arrItem.Length; j++)
                            {

                                // i and k index the levels while the parent path and the query's
                                // FullName are built. They are reset for every level.
                                int i = 0;
                                int k = 0;
                                if (arrItem[j] != null && arrItem[j] != string.Empty)
                                {
                                    #region xml
                                    XmlDocument requestXmlDoc = new XmlDocument();
                                    requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", null, null));
                                    requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                    XmlElement qbXML = requestXmlDoc.CreateElement("QBXML");
                                    requestXmlDoc.AppendChild(qbXML);
                                    XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
                                    qbXML.AppendChild(qbXMLMsgsRq);
                                    qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
                                    XmlElement ItemServiceQryRq = requestXmlDoc.CreateElement("ItemServiceQueryRq");
                                    qbXMLMsgsRq.AppendChild(ItemServiceQryRq);
                                    ItemServiceQryRq.SetAttribute("requestID", "1");

                                    // For a sub-level, the query's FullName joins the trimmed
                                    // non-empty levels up to and including j, each followed by a
                                    // colon. For "Labor:Install" at j = 1 this gives
                                    // "Labor:Install:". The top level is sent untrimmed and with
                                    // no colon.
                                    if (j > 0)
                                    {
                                        if (arrItem[j] != null && arrItem[j] != string.Empty)//code modified to add levels in customer
                                        {
                                            XmlElement FromTxnDate = requestXmlDoc.CreateElement("FullName");
                                            {

                                                for (k = 0; k <= j; k++)
                                                {
                                                    if (arrItem[k].Trim() != string.Empty)
                                                    {
                                                        FromTxnDate.InnerText += arrItem[k].Trim() + ":";
                                                    }

                                                }
                                                // If no non-blank level was found, no FullName
                                                // element is attached to the query.
                                                if (FromTxnDate.InnerText != string.Empty)
                                                {
                                                    ItemServiceQryRq.AppendChild(FromTxnDate);
                                                }

                                            }
                                        }
                                    }
                                    else
                                    {
                                        XmlElement FromTxnDate = requestXmlDoc.CreateElement("FullName");
                                        FromTxnDate.InnerText = arrItem[j];
                                        ItemServiceQryRq.AppendChild(FromTxnDate);
                                    }

                                    string output = requestXmlDoc.OuterXml;
                                    string responseStr = string.Empty;
                                    #endregion
                                    try
                                    {
                                        // Desktop mode restarts the session before each item
                                        // query, as it does for customers.
                                        if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                        {
                                            CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                            responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, output);



                                        }
                                        else
                                        {
                                            responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, output);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        CommonUtilities.WriteErrorLog(ex.Message);
                                        CommonUtilities.WriteErrorLog(ex.StackTrace);
                                    }


                                    finally
                                    {
                                        if (responseStr != string.Empty)
                                        {
                                            XmlDocument xmlDoc = new XmlDocument();
                                            xmlDoc.LoadXml(responseStr);
                                            string statusSeverity = string.Empty;
                                            // statusSeverity again comes from the last
                                            // ItemServiceQueryRs node.
                                            XmlNodeList customerNodeList = xmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemServiceQueryRs");
                                            foreach (XmlNode customerNodes in customerNodeList)
                                            {
                                                statusSeverity = customerNodes.Attributes["statusSeverity"].Value.ToString();
                                            }
                                            xmlDoc.RemoveAll();
                                            // Error, Warn or Warning on the query counts as the
                                            // item not being found.
                                            if (statusSeverity == "Error" || statusSeverity == "Warn" || statusSeverity == "Warning")
                                            {
                                                // Items are added only when the default settings'
                                                // Type is "Service". Otherwise a missing item stays
                                                // missing, and no message is shown.
                                                if (defaultSettings.Type == "Service")
                                                {
                                                    #region xml
                                                    XmlDocument requestXmlDoc1 = new XmlDocument();
                                                    requestXmlDoc1.AppendChild(requestXmlDoc1.CreateXmlDeclaration("1.0", null, null));
                                                    requestXmlDoc1.AppendChild(requestXmlDoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                                    XmlElement qbXML1 = requestXmlDoc1.CreateElement("QBXML");
                                                    requestXmlDoc1.AppendChild(qbXML1);
                                                    XmlElement qbXMLMsgsRq1 = requestXmlDoc1.CreateElement("QBXMLMsgsRq");
                                                    qbXML1.AppendChild(qbXMLMsgsRq1);
                                                    qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");
                                                    XmlElement ItemServiceAddRq = requestXmlDoc1.CreateElement("ItemServiceAddRq");
                                                    qbXMLMsgsRq1.AppendChild(ItemServiceAddRq);
                                                    ItemServiceAddRq.SetAttribute("requestID", "1");
                                                    XmlElement ItemServiceAdd = requestXmlDoc1.CreateElement("ItemServiceAdd");
                                                    ItemServiceAddRq.AppendChild(ItemServiceAdd);
                                                    XmlElement NameField1 = requestXmlDoc1.CreateElement("Name");
                                                    // Name is this level's text as written, untrimmed.
                                                    NameField1.InnerText = arrItem[j];
                                                    ItemServiceAdd.AppendChild(NameField1);

                                                    // add ParentRef if it is subitem

                                                    if (j > 0 && arrItem[j] != null && arrItem[j] != string.Empty)
                                                    {
                                                        // ParentRef's FullName joins the trimmed non-empty
                                                        // levels before j, each followed by a colon, giving
                                                        // "Labor:" for Install under Labor. If every earlier
                                                        // level is blank, no ParentRef is added.
                                                        XmlElement FromTxnDate = requestXmlDoc1.CreateElement("FullName");

                                                        for (i = 0; i <= j - 1; i++)
                                                        {
                                                            if (arrItem[i].Trim() != string.Empty)
                                                            {
                                                                FromTxnDate.InnerText += arrItem[i].Trim() + ":";
                                                            }

                                                        }
                                                        if (FromTxnDate.InnerText != string.Empty)
                                                        {
                                                            XmlElement ParentRef = requestXmlDoc1.CreateElement("ParentRef");
                                                            ItemServiceAdd.AppendChild(ParentRef);
                                                            ParentRef.AppendChild(FromTxnDate);
                                                        }
                                                    }

                                                    // A default tax code is attached only when it is
                                                    // non-empty and shorter than four characters, so
                                                    // "Tax" qualifies and "None" does not.
                                                    if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                                    {
                                                        XmlElement SalesTaxCodeRef = requestXmlDoc1.CreateElement("SalesTaxCodeRef");
                                                        ItemServiceAdd.AppendChild(SalesTaxCodeRef);
                                                        XmlElement FullName = requestXmlDoc1.CreateElement("FullName");
                                                        FullName.InnerText = defaultSettings.TaxCode;
                                                        SalesTaxCodeRef.AppendChild(FullName);
                                                    }
                                                    // The SalesOrPurchase element, held in the variable
                                                    // PayrollItemWageFullName, is attached only when an
                                                    // income account is set, and it carries that account
                                                    // as AccountRef. Without an income account, the add
                                                    // is sent with no SalesOrPurchase element at all.
                                                    XmlElement PayrollItemWageFullName = requestXmlDoc1.CreateElement("SalesOrPurchase");
                                                    bool isValid = false;
                                                    if (defaultSettings.IncomeAccount != string.Empty)
                                                    {
                                                        XmlElement AccRef = requestXmlDoc1.CreateElement("AccountRef");
                                                        PayrollItemWageFullName.AppendChild(AccRef);
                                                        XmlElement FullName = requestXmlDoc1.CreateElement("FullName");
                                                        FullName.InnerText = defaultSettings.IncomeAccount;
                                                        AccRef.AppendChild(FullName);
                                                        isValid = true;
                                                    }


                                                    if (isValid)
                                                    {
                                                        ItemServiceAdd.AppendChild(PayrollItemWageFullName);

                                                    }
                                                    string output1 = requestXmlDoc1.OuterXml;
                                                    string responseStr1 = string.Empty;
                                                    #endregion
                                                    try
                                                    {
                                                        // The item add reuses the ticket created by the item
                                                        // query's session restart.
                                                        if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                                                        {
                                                            responseStr1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, output1);
                                                        }
                                                        else
                                                        {
                                                            responseStr1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, output1);
                                                        }

                                                        // Reading the response happens inside the try. If
                                                        // the request throws, or if responseStr1 is empty or
                                                        // not valid XML, the exception ends up in the
                                                        // catch's log and the next level goes ahead.
                                                        XmlDocument ItemxmlDoc = new XmlDocument();
                                                        ItemxmlDoc.LoadXml(responseStr1);
                                                        string statusSeverity1 = string.Empty;
                                                        string statusMessage = string.Empty;
                                                        XmlNodeList ItemnodeList = ItemxmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemServiceAddRs");
                                                        // statusSeverity1 and statusMessage come from the
                                                        // last ItemServiceAddRs node.
                                                        foreach (XmlNode Itemnodes in ItemnodeList)
                                                        {
                                                            statusSeverity1 = Itemnodes.Attributes["statusSeverity"].Value.ToString();
                                                            statusMessage = Itemnodes.Attributes["statusMessage"].Value.ToString();

                                                        }
                                                        ItemxmlDoc.RemoveAll();
                                                        if (statusSeverity1 == "Error" || statusSeverity1 == "Warn" || statusSeverity == "Warning")
                                                        {
                                                            // Opens a modal ErrorSummary dialog with the
                                                            // message, which holds up the pass until it is
                                                            // closed, and writes the message to the error log.
                                                            ErrorSummary objError = new ErrorSummary(statusMessage);
                                                            objError.ShowDialog();
                                                            CommonUtilities.WriteErrorLog(statusMessage);
                                                        }
                                                    }

                                                    catch (Exception ex)
                                                    {
                                                        CommonUtilities.WriteErrorLog(ex.Message);
                                                        CommonUtilities.WriteErrorLog(ex.StackTrace);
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
                else
                {
                    // A cancellation during the second pass also returns null and discards the
                    // first pass's entries. Any customers, employees or items added earlier in
                    // this pass are not removed.
                    return null;
                }
            }



            // The collection is returned only after both passes have finished for every row.
            return timeTrackingAddColl;
        }
        #endregion
    }
}
