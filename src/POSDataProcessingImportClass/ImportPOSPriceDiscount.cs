/*
 * Turns the rows of a DataTable into a collection of QuickBooks POS price-discount entries. Each
 * mapped column is checked against a length, number, boolean or date rule, and
 * CommonUtilities.ShowMessage asks the user how to handle values that break a rule.
 * ImportPOSPriceDiscountData walks the rows under the TransactionImporter form's background
 * worker, reporting progress and returning null on cancellation. When a PriceDiscountName column
 * exists, rows with the same name are merged: the first row builds the entry's header fields and
 * later rows only add item lines. The isIgnoreAll flag is reset for each call and set by an Abort
 * answer; once set, later problem values pass through without a prompt.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;
using System.Threading;
using DataProcessingBlocks;


namespace POSDataProcessingImportClass
{
   /// <summary>
   /// Holds the answer flags for one import next to the parsing method. Callers that go through
   /// GetInstance share one object, so they all see the same isIgnoreAll value. The parsing keeps
   /// no state of its own between calls other than these two public fields.
   /// </summary>
   public class ImportPOSPriceDiscount
    {
       #region Member Variables
       /// <summary>
       /// Shared instance handed out by GetInstance. It is created on first use and, being static,
       /// stays set for the rest of the process.
       /// </summary>
       private static ImportPOSPriceDiscount m_ImportPOSPriceDiscount;
       /// <summary>
       /// Once true, every later over-length or invalid value is stored as given, without a prompt.
       /// Within this class it is set only by an Abort answer, and it is reset to false at the
       /// start of each ImportPOSPriceDiscountData call, so its effect lasts only for the rest of
       /// that import.
       /// </summary>
       public bool isIgnoreAll = false;
        /// <summary>
        /// Reset to false at the start of each import, alongside isIgnoreAll.
        /// </summary>
        public bool isQuit = false;
       #endregion

       #region Constructor
       /// <summary>
       /// Public, so code can also build separate instances with their own flags instead of using
       /// the shared one from GetInstance.
       /// </summary>
       public ImportPOSPriceDiscount()
       {
          
       }
       #endregion

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call,
        /// so flag values left by one import can be read by anyone holding the reference.
        /// </summary>
        public static ImportPOSPriceDiscount GetInstance()
        {
            // The null test and the assignment are two separate steps with no lock around them.
            if (m_ImportPOSPriceDiscount == null)
                m_ImportPOSPriceDiscount = new ImportPOSPriceDiscount();
            return m_ImportPOSPriceDiscount;
        }

        
        #region Public Methods

        /// <summary>
        /// Builds the collection row by row and returns it. It returns null instead when the
        /// background worker is cancelled or when the user answers No to any prompt, and everything
        /// gathered so far is then dropped. dt supplies both the values and the mapping: a field is
        /// read only when dt has a column with exactly that name. A form named TransactionImporter,
        /// of type TransactionImporter.TransactionImporter, must be open, because its
        /// backgroundWorkerProcessLoader supplies progress reporting and cancellation. Each prompt
        /// blocks the loop until it is answered.
        /// </summary>
        public POSPriceDiscountQBEntryCollection ImportPOSPriceDiscountData(string QBFileName, DataTable dt, ref string logDirectory)
        {
            // Collects entries across rows. The grouping lookup searches this same collection, so
            // an entry can be found only after it has been added at the end of the row that
            // created it.
            POSPriceDiscountQBEntryCollection priceDiscountsPOSEntryCollection = new POSPriceDiscountQBEntryCollection();

            // Both flags start cleared on every call, so an Abort answer from an earlier import
            // does not silence the prompts in this one.
            isIgnoreAll = false;
            isQuit = false;

            // One-based position of the row being processed, used for the progress percentage and
            // the status text. It is incremented before the empty-row check, so blank rows still
            // count toward the reported progress.
            int iSuccessCounter = 1;


            // Finds the worker by form name in Application.OpenForms. The as-cast yields null if
            // no form of that name and type is open, and the member access then throws, so the
            // form has to be open before this method runs.
            System.ComponentModel.BackgroundWorker bw = (System.Windows.Forms.Application.OpenForms["TransactionImporter"] as TransactionImporter.TransactionImporter).backgroundWorkerProcessLoader;

            // One pass per row. Each pass ends in one of four ways: the row is skipped, the method
            // returns, a new entry is added, or an item line is added to an existing entry.
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                // Checked before each row, so cancellation takes effect between rows and never in
                // the middle of one.
                if (bw.CancellationPending != true)
                {
                    // Pauses 100 ms per row, so a 50-row table spends at least five seconds here
                    // however little work the rows need.
                    Thread.Sleep(100);
                    // Integer percentage of rows reached. With 3 rows the reports are 33, 66 and
                    // 100 (1*100/3, 2*100/3, 3*100/3). Multiplying before dividing keeps the small
                    // steps from being truncated to 0. Rows.Count is at least 1 here, because the
                    // loop body runs only when a row exists.
                    bw.ReportProgress((iSuccessCounter * 100 / dt.Rows.Count));

                    // Status text such as "2 of 5 records", written to the object
                    // CommonUtilities.GetInstance() returns before the row's contents are
                    // examined.
                    CommonUtilities.GetInstance().ValidateRowCount = iSuccessCounter + " of " + dt.Rows.Count + " records";

                    


                    iSuccessCounter++;

                    {

                        // A row whose every column is DBNull is skipped. The catch is empty, so if
                        // the check throws, the row goes on as if it were not empty.
                        try
                        {
                            int count = 0;
                            bool result = false;
                            // Walks every column. result is recomputed for each one, so only its
                            // value after the last column matters.
                            for (int i = 0; i < dt.Columns.Count; i++)
                            {
                                result = dr.IsNull(dt.Columns[i]);

                                if (result)
                                {
                                    count++;
                                    // result is forced back to false until the null count reaches
                                    // the column count, so it ends true only when the final null
                                    // completes a full set. With 3 columns all null, counts 1 and
                                    // 2 reset result and count 3 leaves it true. With one non-null
                                    // column the count stops at 2 and result ends false, whatever
                                    // the last column holds.
                                    if (count != dt.Columns.Count)
                                        result = false;
                                }

                            }
                            // The continue leaves the try block and moves on to the next row. A
                            // table with zero columns never skips a row, because result starts
                            // false and the loop never runs.
                            if (result && count == dt.Columns.Count) continue;
                        }
                        catch
                        {

                        }

                        // Scratch values for the StartDate and StopDate parsing. They are declared
                        // inside the row loop, so nothing carries over from the previous row.
                        DateTime dateValue = new DateTime();
                        string strDateValue = string.Empty;

                        //Create the Transaction Entry
                        POSPriceDiscountQBEntry priceDiscountsPOSEntry = new POSPriceDiscountQBEntry();




                        // Grouping switch. With a PriceDiscountName column, rows are merged by
                        // name. Without it, the else branch further down turns each row into its
                        // own entry.
                        if (dt.Columns.Contains("PriceDiscountName"))
                        {


                            // Looks for an entry already added during this call whose
                            // PriceDiscountName matches the row's text. A null result means this
                            // row starts a new entry; any other result means the row only adds an
                            // item line to that entry.
                            priceDiscountsPOSEntry = priceDiscountsPOSEntryCollection.FindpriceDiscountNameEntry(dr["PriceDiscountName"].ToString());

                            // First row for this name: build the header fields and the first item
                            // line, then add the entry to the collection.
                            if (priceDiscountsPOSEntry == null)
                            {


                                // Fresh entry for this name. It is added to the collection only
                                // after every field on this row has been handled, so a Cancel
                                // answer anywhere in the row leaves no trace of it.
                                priceDiscountsPOSEntry = new POSPriceDiscountQBEntry();



                                #region Non-Repetitive Fields



                                // Empty text leaves the field unset rather than storing an empty
                                // string. The text fields below use the same guard.
                                if (dt.Columns.Contains("PriceDiscountName") && dr["PriceDiscountName"].ToString() != string.Empty)
                                {

                                    // Names up to 200 characters are stored as given. Longer names
                                    // go to the prompt, unless isIgnoreAll is already set, in
                                    // which case the full text is kept without asking.
                                    if (dr["PriceDiscountName"].ToString().Length > 200)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // The prompt's answer is compared by its enum name.
                                            // Cancel skips to the next row, so this entry is never
                                            // added. No makes the whole method return null. Ignore
                                            // keeps the first 200 characters. Abort keeps the full
                                            // text and sets isIgnoreAll, so later problems in this
                                            // import pass silently. Any other answer leaves the
                                            // field unset and the row continues. Every prompt in
                                            // this method uses the same four answers; each field
                                            // has its own limit and its own meaning for Ignore.
                                            DialogResult result = CommonUtilities.ShowMessage("This PriceDiscountName (" + dr["PriceDiscountName"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                priceDiscountsPOSEntry.PriceDiscountName = dr["PriceDiscountName"].ToString().Substring(0, 200);
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true; priceDiscountsPOSEntry.PriceDiscountName = dr["PriceDiscountName"].ToString();
                                            }
                                        }
                                        else
                                            priceDiscountsPOSEntry.PriceDiscountName = dr["PriceDiscountName"].ToString();

                                    }

                                    else
                                        priceDiscountsPOSEntry.PriceDiscountName = dr["PriceDiscountName"].ToString();




                                }

                                // Reason is capped at 30 characters. The answers work as they do
                                // for the name, with Ignore keeping the first 30 characters, so a
                                // 45-character reason is stored as its first 30.
                                if (dt.Columns.Contains("PriceDiscountReason") && dr["PriceDiscountReason"].ToString() != string.Empty)
                                {

                                    // The length is measured on the cell's string form, so a
                                    // numeric cell is measured as the text ToString produces for
                                    // it.
                                    if (dr["PriceDiscountReason"].ToString().Length > 30)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This PriceDiscountReason (" + dr["PriceDiscountReason"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                priceDiscountsPOSEntry.PriceDiscountReason = dr["PriceDiscountReason"].ToString().Substring(0, 30);
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true; priceDiscountsPOSEntry.PriceDiscountReason = dr["PriceDiscountReason"].ToString();
                                            }
                                        }
                                        else
                                            priceDiscountsPOSEntry.PriceDiscountReason = dr["PriceDiscountReason"].ToString();

                                    }

                                    else
                                        priceDiscountsPOSEntry.PriceDiscountReason = dr["PriceDiscountReason"].ToString();




                                }

                                // Associate is capped at 300 characters. Ignore keeps the first
                                // 300 and Abort keeps the whole text.
                                if (dt.Columns.Contains("Associate") && dr["Associate"].ToString() != string.Empty)
                                {

                                    // Values of exactly 300 characters pass without a prompt,
                                    // because the test is strictly greater than.
                                    if (dr["Associate"].ToString().Length > 300)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This Associate (" + dr["Associate"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                priceDiscountsPOSEntry.Associate = dr["Associate"].ToString().Substring(0, 300);
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                priceDiscountsPOSEntry.Associate = dr["Associate"].ToString();
                                            }
                                        }
                                        else
                                            priceDiscountsPOSEntry.Associate = dr["Associate"].ToString();

                                    }

                                    else
                                        priceDiscountsPOSEntry.Associate = dr["Associate"].ToString();




                                }


                                // The type text is matched against the PriceDiscountType enum
                                // without regard to case. No prompt is ever shown for this field.
                                if (dt.Columns.Contains("PriceDiscountType") && dr["PriceDiscountType"].ToString() != string.Empty)
                                {
                                    // Text that matches no enum member makes Enum.Parse throw. The
                                    // empty-bodied handler then stores the raw text instead, so an
                                    // unknown type still reaches the entry unchanged.
                                    try
                                    {
                                        // Parsing while ignoring case normalises the spelling to
                                        // the member's declared name. A numeric string also
                                        // parses: Convert.ToString then gives the member name if
                                        // one has that value, or the number itself otherwise.
                                        priceDiscountsPOSEntry.PriceDiscountType = Convert.ToString((PriceDiscountType)Enum.Parse(typeof(PriceDiscountType), dr["PriceDiscountType"].ToString(), true));
                                    }
                                    catch { priceDiscountsPOSEntry.PriceDiscountType = dr["PriceDiscountType"].ToString(); }
                                }
                                // Unlike the text fields, this guard skips both an empty cell and
                                // the literal "<None>", leaving IsInactive unset in either case.
                                if (dt.Columns.Contains("IsInactive"))
                                {
                                    if (dr["IsInactive"].ToString() != "<None>" && dr["IsInactive"].ToString() != string.Empty)
                                    {

                                        // Integers map by sign: "1" or "5" give "true", and "0" or
                                        // "-3" give "false". The text is parsed twice, by TryParse
                                        // and again by Convert.ToInt32, both using the current
                                        // culture, so they agree.
                                        int i = 0;
                                        //if value entered is an integer
                                        if (int.TryParse(dr["IsInactive"].ToString(), out i))
                                            priceDiscountsPOSEntry.IsInactive = Convert.ToInt32(dr["IsInactive"].ToString()) > 0 ? "true" : "false";
                                        else
                                        {
                                            // Text other than true or false, in any letter case,
                                            // is flagged by putting the column name into strError.
                                            // strError later also serves as the key to read the
                                            // cell again for the prompt.
                                            string strError = string.Empty;

                                            //if user enters string "true"   
                                            if (dr["IsInactive"].ToString().ToLower() == "true")
                                                priceDiscountsPOSEntry.IsInactive = dr["IsInactive"].ToString().ToLower();
                                            //if user enters string "false"
                                            else if (dr["IsInactive"].ToString().ToLower() == "false")
                                                priceDiscountsPOSEntry.IsInactive = dr["IsInactive"].ToString().ToLower();
                                            else
                                                strError = "IsInactive";

                                            // Only an unrecognised value gets here. Ignore and
                                            // Abort store the raw text, so a string that is not a
                                            // boolean can end up on the entry.
                                            if (strError != string.Empty)
                                            {
                                                if (!isIgnoreAll)
                                                {
                                                    // The message shows the column name followed by the
                                                    // offending value in parentheses, built from
                                                    // strError.
                                                    DialogResult result = CommonUtilities.ShowMessage("This " + strError + "(" + dr[strError].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                    if (Convert.ToString(result) == "Cancel")
                                                        continue;
                                                    else if (Convert.ToString(result) == "No")
                                                        return null;
                                                    else if (Convert.ToString(result) == "Ignore")
                                                        priceDiscountsPOSEntry.IsInactive = dr[strError].ToString();
                                                    else if (Convert.ToString(result) == "Abort")
                                                    {
                                                        isIgnoreAll = true;
                                                        priceDiscountsPOSEntry.IsInactive = dr[strError].ToString();
                                                    }
                                                }
                                                else
                                                    priceDiscountsPOSEntry.IsInactive = dr[strError].ToString();
                                            }
                                        }
                                    }

                                }


                                // Price levels text is capped at 12 characters, with Ignore
                                // keeping the first 12. It is checked only for length and is not
                                // parsed.
                                if (dt.Columns.Contains("PriceDiscountPriceLevels") && dr["PriceDiscountPriceLevels"].ToString() != string.Empty)
                                {

                                    // A 12-character value passes; a 13-character value is the
                                    // first to prompt.
                                    if (dr["PriceDiscountPriceLevels"].ToString().Length > 12)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This PriceDiscountPriceLevels(" + dr["PriceDiscountPriceLevels"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                priceDiscountsPOSEntry.PriceDiscountPriceLevels = dr["PriceDiscountPriceLevels"].ToString().Substring(0, 12);
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true; priceDiscountsPOSEntry.PriceDiscountPriceLevels = dr["PriceDiscountPriceLevels"].ToString();
                                            }
                                        }
                                        else
                                            priceDiscountsPOSEntry.PriceDiscountPriceLevels = dr["PriceDiscountPriceLevels"].ToString();

                                    }

                                    else
                                        priceDiscountsPOSEntry.PriceDiscountPriceLevels = dr["PriceDiscountPriceLevels"].ToString();




                                }
                                // The X value must parse as a whole number. Valid input is printed
                                // again in plain form, so "007" becomes "7" and "+5" becomes "5".
                                if (dt.Columns.Contains("PriceDiscountXValue") && dr["PriceDiscountXValue"].ToString() != string.Empty)
                                {

                                    int quantity;
                                    // A decimal such as "2.5", or a number beyond the int range,
                                    // fails here and goes to the prompt. Ignore and Abort keep the
                                    // raw text.
                                    if (!int.TryParse(dr["PriceDiscountXValue"].ToString(), out quantity))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This PriceDiscountXValue( " + dr["PriceDiscountXValue"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                priceDiscountsPOSEntry.PriceDiscountXValue = dr["PriceDiscountXValue"].ToString();
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true; priceDiscountsPOSEntry.PriceDiscountXValue = dr["PriceDiscountXValue"].ToString();
                                            }
                                        }
                                        else
                                            priceDiscountsPOSEntry.PriceDiscountXValue = dr["PriceDiscountXValue"].ToString();
                                    }
                                    else
                                        priceDiscountsPOSEntry.PriceDiscountXValue = string.Format("{0}", Convert.ToInt32(dr["PriceDiscountXValue"].ToString()));

                                }
                                // The Y value accepts any decimal. Valid input is reformatted
                                // through double with the custom pattern 00000000.000000, which
                                // pads to at least eight integer digits and exactly six fractional
                                // digits: 12.5 becomes "00000012.500000", 3 becomes
                                // "00000003.000000", and -3 becomes "-00000003.000000".
                                if (dt.Columns.Contains("PriceDiscountYValue") && dr["PriceDiscountYValue"].ToString() != string.Empty)
                                {

                                    decimal quantity;
                                    // Text that is not a decimal in the current culture goes to
                                    // the prompt, and Ignore or Abort keep it unformatted. A
                                    // number with more than six decimal places is rounded by the
                                    // format to six.
                                    if (!decimal.TryParse(dr["PriceDiscountYValue"].ToString(), out quantity))
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This PriceDiscountYValue( " + dr["PriceDiscountYValue"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                priceDiscountsPOSEntry.PriceDiscountYValue = dr["PriceDiscountYValue"].ToString();
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true; priceDiscountsPOSEntry.PriceDiscountYValue = dr["PriceDiscountYValue"].ToString();
                                            }
                                        }
                                        else
                                            priceDiscountsPOSEntry.PriceDiscountYValue = dr["PriceDiscountYValue"].ToString();
                                    }

                                    else
                                        priceDiscountsPOSEntry.PriceDiscountYValue = string.Format("{0:00000000.000000}", Convert.ToDouble(dr["PriceDiscountYValue"].ToString()));

                                }

                                // Same boolean rules as IsInactive: "<None>" or an empty cell
                                // skips the field, integers map by sign, true or false in any
                                // letter case is lower-cased, and anything else prompts.
                                if (dt.Columns.Contains("IsApplicableOverXValue"))
                                {
                                    if (dr["IsApplicableOverXValue"].ToString() != "<None>" && dr["IsApplicableOverXValue"].ToString() != string.Empty)
                                    {
                                        int i;

                                        // "2" gives "true" and "0" gives "false". Whitespace
                                        // around the digits is accepted by TryParse.
                                        if (int.TryParse(dr["IsApplicableOverXValue"].ToString(), out i))
                                            priceDiscountsPOSEntry.IsApplicableOverXValue = Convert.ToInt32(dr["IsApplicableOverXValue"].ToString()) > 0 ? "true" : "false";
                                        else
                                        {
                                            // The branches are in a different order from
                                            // IsInactive, but the result is the same: the only
                                            // text accepted is true or false, in any letter case.
                                            string strError = string.Empty;

                                            if (dr["IsApplicableOverXValue"].ToString().ToLower() == "true")
                                                priceDiscountsPOSEntry.IsApplicableOverXValue = dr["IsApplicableOverXValue"].ToString().ToLower();

                                            else if (dr["IsApplicableOverXValue"].ToString().ToLower() != "false")
                                                strError = "IsApplicableOverXValue";

                                            else
                                                priceDiscountsPOSEntry.IsApplicableOverXValue = dr["IsApplicableOverXValue"].ToString().ToLower();

                                            // Ignore and Abort store the unrecognised text exactly
                                            // as it was in the cell.
                                            if (strError != string.Empty)
                                            {
                                                if (!isIgnoreAll)
                                                {
                                                    DialogResult result = CommonUtilities.ShowMessage("This " + strError + "(" + dr[strError].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                    if (Convert.ToString(result) == "Cancel")
                                                        continue;
                                                    else if (Convert.ToString(result) == "No")
                                                        return null;
                                                    else if (Convert.ToString(result) == "Ignore")
                                                        priceDiscountsPOSEntry.IsApplicableOverXValue = dr[strError].ToString();
                                                    else if (Convert.ToString(result) == "Abort")
                                                    {
                                                        isIgnoreAll = true;
                                                        priceDiscountsPOSEntry.IsApplicableOverXValue = dr[strError].ToString();
                                                    }
                                                }
                                                else
                                                    priceDiscountsPOSEntry.IsApplicableOverXValue = dr[strError].ToString();
                                            }
                                        }
                                    }

                                }



                                // Dates are stored as yyyy-MM-dd. The first attempt uses
                                // DateTime.TryParse with the current culture. Only when that fails
                                // is the fixed day-first pattern dd/MM/yyyy tried with the
                                // invariant culture.
                                if (dt.Columns.Contains("StartDate") && dr["StartDate"].ToString() != string.Empty)
                                {
                                    // strDateValue is reused for StopDate below, so it holds
                                    // whichever date column was read last.
                                    strDateValue = dr["StartDate"].ToString();
                                    // A string the current culture reads month-first is taken that
                                    // way. Under a US culture, for example, a day-first value
                                    // whose day is 12 or less is read with day and month swapped.
                                    // Only a day above 12 makes TryParse fail and fall through to
                                    // the dd/MM/yyyy attempt.
                                    if (!DateTime.TryParse(strDateValue, out dateValue))
                                    {
                                        DateTime validDate = new DateTime();

                                        bool validDateResult = false;

                                        try
                                        {
                                            // ParseExact throws when the text does not fit the
                                            // pattern, and the handler turns that into a false
                                            // validDateResult. The pattern expects day, month and
                                            // a four-digit year separated by slashes.
                                            validDate = DateTime.ParseExact(strDateValue, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                            validDateResult = true;
                                        }
                                        catch { validDateResult = false; }

                                        // Neither parser accepted the text, so the user is
                                        // prompted. Ignore or Abort store the raw text unchanged
                                        // rather than a yyyy-MM-dd value.
                                        if (!validDateResult)
                                        {
                                            if (!isIgnoreAll)
                                            {

                                                DialogResult result = CommonUtilities.ShowMessage("This StartDate (" + strDateValue + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    priceDiscountsPOSEntry.StartDate = strDateValue;
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    priceDiscountsPOSEntry.StartDate = strDateValue;
                                                }
                                            }
                                            else
                                                priceDiscountsPOSEntry.StartDate = strDateValue;
                                        }
                                        else
                                        {
                                            dateValue = validDate;
                                            // The fallback result is written as yyyy-MM-dd, the
                                            // same shape the TryParse path produces.
                                            priceDiscountsPOSEntry.StartDate = validDate.ToString("yyyy-MM-dd");
                                        }

                                    }
                                    else
                                    {
                                        // Both of these calls use the current culture, so they
                                        // read the text the same way TryParse did. The entry
                                        // receives the yyyy-MM-dd form.
                                        dateValue = Convert.ToDateTime(strDateValue);
                                        priceDiscountsPOSEntry.StartDate = DateTime.Parse(strDateValue).ToString("yyyy-MM-dd");
                                    }


                                }


                                // StopDate goes through the same two-step parse and the same
                                // prompt as StartDate. The two dates are parsed independently of
                                // each other.
                                if (dt.Columns.Contains("StopDate") && dr["StopDate"].ToString() != string.Empty)
                                {
                                    strDateValue = dr["StopDate"].ToString();
                                    // The current-culture attempt comes first, as it does for
                                    // StartDate.
                                    if (!DateTime.TryParse(strDateValue, out dateValue))
                                    {
                                        DateTime validDate = new DateTime();

                                        bool validDateResult = false;

                                        try
                                        {
                                            // The invariant dd/MM/yyyy attempt runs only after the
                                            // culture parse has failed.
                                            validDate = DateTime.ParseExact(strDateValue, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                            validDateResult = true;
                                        }
                                        catch { validDateResult = false; }

                                        if (!validDateResult)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                DialogResult result = CommonUtilities.ShowMessage("This StopDate(" + strDateValue + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    priceDiscountsPOSEntry.StopDate = strDateValue;
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    priceDiscountsPOSEntry.StopDate = strDateValue;
                                                }
                                            }
                                            else
                                                priceDiscountsPOSEntry.StopDate = strDateValue;
                                        }
                                        else
                                        {
                                            dateValue = validDate;
                                            // Stored as yyyy-MM-dd, matching the other successful
                                            // path.
                                            priceDiscountsPOSEntry.StopDate = validDate.ToString("yyyy-MM-dd");
                                        }

                                    }
                                    else
                                    {
                                        // Current-culture parse, normalised to yyyy-MM-dd.
                                        dateValue = Convert.ToDateTime(strDateValue);
                                        priceDiscountsPOSEntry.StopDate = DateTime.Parse(strDateValue).ToString("yyyy-MM-dd");
                                    }


                                }


                                #endregion


                                #region Repetitive Fields

                                {

                                    

                                    // One item line per row. The ItemName text goes into the
                                    // line's ListID, and UnitOfMeasure comes from
                                    // PriceDiscountItemUOM.
                                    QBPOSEntities.PriceDiscountItemAdd priceDiscAdded = new QBPOSEntities.PriceDiscountItemAdd();

                                    if (dt.Columns.Contains("ItemName") && dr["ItemName"].ToString() != string.Empty)
                                    {

                                        // Names longer than 31 characters prompt. Ignore keeps the
                                        // first 30 characters, so a 40-character name is cut to
                                        // 30.
                                        if (dr["ItemName"].ToString().Length > 31)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // Cancel here skips the rest of the row. For a first
                                                // row, the new entry is then never added.
                                                DialogResult result = CommonUtilities.ShowMessage("This Item Name (" + dr["ItemName"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    priceDiscAdded.ListID = dr["ItemName"].ToString().Substring(0, 30);
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true; priceDiscAdded.ListID = dr["ItemName"].ToString();
                                                }
                                            }
                                            else
                                                priceDiscAdded.ListID = dr["ItemName"].ToString();

                                        }

                                        else
                                            priceDiscAdded.ListID = dr["ItemName"].ToString();




                                    }
                                    // The department is stored neither on the item line nor on the
                                    // entry, but on the object CommonUtilities.GetInstance()
                                    // returns. Each row that has this column therefore replaces
                                    // the value set by the previous row.
                                    if (dt.Columns.Contains("ItemInventoryDepartment") && dr["ItemInventoryDepartment"].ToString() != string.Empty)
                                    {

                                        // Capped at 30 characters, with Ignore keeping the first
                                        // 30.
                                        if (dr["ItemInventoryDepartment"].ToString().Length > 30)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                DialogResult result = CommonUtilities.ShowMessage("This  ItemInventory Department (" + dr["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                                }
                                            }
                                            else
                                                CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();

                                        }

                                        else
                                            CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();





                                    }

                                    // Unit of measure is capped at 20 characters, with Ignore
                                    // keeping the first 20.
                                    if (dt.Columns.Contains("PriceDiscountItemUOM") && dr["PriceDiscountItemUOM"].ToString() != string.Empty)
                                    {

                                        // Exactly 20 characters passes without a prompt.
                                        if (dr["PriceDiscountItemUOM"].ToString().Length > 20)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                DialogResult result = CommonUtilities.ShowMessage("This PriceDiscountItem UnitOfMeasure (" + dr["PriceDiscountItemUOM"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    priceDiscAdded.UnitOfMeasure = dr["PriceDiscountItemUOM"].ToString().Substring(0, 20);
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true; priceDiscAdded.UnitOfMeasure = dr["PriceDiscountItemUOM"].ToString();
                                                }
                                            }
                                            else
                                                priceDiscAdded.UnitOfMeasure = dr["PriceDiscountItemUOM"].ToString();

                                        }

                                        else
                                            priceDiscAdded.UnitOfMeasure = dr["PriceDiscountItemUOM"].ToString();

                                    }




                                    // The line is attached only when the row set an item name or a
                                    // unit of measure. A row with only a department, or with
                                    // neither value, adds no item line. The test assumes both
                                    // properties stay null until they are assigned.
                                    if (priceDiscAdded.ListID != null || priceDiscAdded.UnitOfMeasure != null)
                                        priceDiscountsPOSEntry.PriceDiscountItemAdd.Add(priceDiscAdded);










                                }


                                // Added after the item line, so a Cancel earlier in the row never
                                // leaves a half-built entry. From here on, later rows with the
                                // same name will find this entry.
                                priceDiscountsPOSEntryCollection.Add(priceDiscountsPOSEntry);



                                #endregion

                            }
                            else
                            {
                                

                                #region Repetitive Fields

                                {
                                    

                                    // Later rows for a name: any header columns on them are
                                    // ignored, and only a new item line is built and appended to
                                    // the entry that was found. That entry is already in the
                                    // collection, so nothing is added to the collection again.
                                    QBPOSEntities.PriceDiscountItemAdd priceDiscAdded = new QBPOSEntities.PriceDiscountItemAdd();

                                    // The item name goes into ListID, as on the first row.
                                    if (dt.Columns.Contains("ItemName") && dr["ItemName"].ToString() != string.Empty)
                                    {

                                        // Same 31-character check, cutting to 30 characters on
                                        // Ignore.
                                        if (dr["ItemName"].ToString().Length > 31)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                DialogResult result = CommonUtilities.ShowMessage("This Item Name (" + dr["ItemName"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                // Cancel here drops only this row's item line. The
                                                // entry keeps the lines it already has.
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    priceDiscAdded.ListID = dr["ItemName"].ToString().Substring(0, 30);
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true; priceDiscAdded.ListID = dr["ItemName"].ToString();
                                                }
                                            }
                                            else
                                                priceDiscAdded.ListID = dr["ItemName"].ToString();

                                        }

                                        else
                                            priceDiscAdded.ListID = dr["ItemName"].ToString();




                                    }
                                    // This also overwrites the shared department value, so a later
                                    // row's department replaces the value set by an earlier row.
                                    if (dt.Columns.Contains("ItemInventoryDepartment") && dr["ItemInventoryDepartment"].ToString() != string.Empty)
                                    {

                                        if (dr["ItemInventoryDepartment"].ToString().Length > 30)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                DialogResult result = CommonUtilities.ShowMessage("This  ItemInventory Department (" + dr["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                                }
                                            }
                                            else
                                                CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();

                                        }

                                        else
                                            CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();





                                    }

                                    // Same 20-character cap as in the first-row branch.
                                    if (dt.Columns.Contains("PriceDiscountItemUOM") && dr["PriceDiscountItemUOM"].ToString() != string.Empty)
                                    {

                                        if (dr["PriceDiscountItemUOM"].ToString().Length > 20)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                DialogResult result = CommonUtilities.ShowMessage("This PriceDiscountItem UnitOfMeasure (" + dr["PriceDiscountItemUOM"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    priceDiscAdded.UnitOfMeasure = dr["PriceDiscountItemUOM"].ToString().Substring(0, 20);
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true; priceDiscAdded.UnitOfMeasure = dr["PriceDiscountItemUOM"].ToString();
                                                }
                                            }
                                            else
                                                priceDiscAdded.UnitOfMeasure = dr["PriceDiscountItemUOM"].ToString();

                                        }

                                        else
                                            priceDiscAdded.UnitOfMeasure = dr["PriceDiscountItemUOM"].ToString();




                                    }

                                    // Appended directly to the entry that was found, so the item
                                    // lines keep the order of their rows in the table.
                                    if (priceDiscAdded.ListID != null || priceDiscAdded.UnitOfMeasure != null)
                                        priceDiscountsPOSEntry.PriceDiscountItemAdd.Add(priceDiscAdded);









                                }

                                #endregion

                            }
                        }

                        else
                        {
                            // No PriceDiscountName column: each row becomes a separate entry and
                            // no grouping takes place. The header and item parsing below repeats
                            // the rules of the grouped branch field by field.
                            priceDiscountsPOSEntry = new POSPriceDiscountQBEntry();

                            #region Non-Repetitive Fields


                            if (dt.Columns.Contains("PriceDiscountName") && dr["PriceDiscountName"].ToString() != string.Empty)
                            {

                                if (dr["PriceDiscountName"].ToString().Length > 200)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PriceDiscountName (" + dr["PriceDiscountName"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            priceDiscountsPOSEntry.PriceDiscountName = dr["PriceDiscountName"].ToString().Substring(0, 200);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true; priceDiscountsPOSEntry.PriceDiscountName = dr["PriceDiscountName"].ToString();
                                        }
                                    }
                                    else
                                        priceDiscountsPOSEntry.PriceDiscountName = dr["PriceDiscountName"].ToString();

                                }

                                else
                                    priceDiscountsPOSEntry.PriceDiscountName = dr["PriceDiscountName"].ToString();




                            }

                            // Reason is capped at 30 characters, with Ignore keeping the first 30.
                            if (dt.Columns.Contains("PriceDiscountReason") && dr["PriceDiscountReason"].ToString() != string.Empty)
                            {

                                if (dr["PriceDiscountReason"].ToString().Length > 30)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PriceDiscountReason (" + dr["PriceDiscountReason"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            priceDiscountsPOSEntry.PriceDiscountReason = dr["PriceDiscountReason"].ToString().Substring(0, 30);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true; priceDiscountsPOSEntry.PriceDiscountReason = dr["PriceDiscountReason"].ToString();
                                        }
                                    }
                                    else
                                        priceDiscountsPOSEntry.PriceDiscountReason = dr["PriceDiscountReason"].ToString();

                                }

                                else
                                    priceDiscountsPOSEntry.PriceDiscountReason = dr["PriceDiscountReason"].ToString();




                            }

                            // Associate is capped at 300 characters, with Ignore keeping the first
                            // 300.
                            if (dt.Columns.Contains("Associate") && dr["Associate"].ToString() != string.Empty)
                            {

                                if (dr["Associate"].ToString().Length > 300)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Associate (" + dr["Associate"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            priceDiscountsPOSEntry.Associate = dr["Associate"].ToString().Substring(0, 300);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            priceDiscountsPOSEntry.Associate = dr["Associate"].ToString();
                                        }
                                    }
                                    else
                                        priceDiscountsPOSEntry.Associate = dr["Associate"].ToString();

                                }

                                else
                                    priceDiscountsPOSEntry.Associate = dr["Associate"].ToString();




                            }


                            // Case-insensitive enum match, falling back to the raw text without a
                            // prompt if parsing throws.
                            if (dt.Columns.Contains("PriceDiscountType") && dr["PriceDiscountType"].ToString() != string.Empty)
                            {
                                try
                                {
                                    priceDiscountsPOSEntry.PriceDiscountType = Convert.ToString((PriceDiscountType)Enum.Parse(typeof(PriceDiscountType), dr["PriceDiscountType"].ToString(), true));
                                }
                                catch { priceDiscountsPOSEntry.PriceDiscountType = dr["PriceDiscountType"].ToString(); }
                            }
                            // Boolean parsing as above: "<None>" or an empty cell leaves the field
                            // unset.
                            if (dt.Columns.Contains("IsInactive"))
                            {
                                if (dr["IsInactive"].ToString() != "<None>" && dr["IsInactive"].ToString() != string.Empty)
                                {
                                    
                                    // Integer input maps by sign: a positive number gives "true",
                                    // and zero or a negative number gives "false".
                                    int i = 0;
                                    //if value entered is an integer
                                    if (int.TryParse(dr["IsInactive"].ToString(), out i))
                                        priceDiscountsPOSEntry.IsInactive = Convert.ToInt32(dr["IsInactive"].ToString()) > 0 ? "true" : "false";
                                    else
                                    {
                                        string strError = string.Empty;

                                        //if user enters string "true"   
                                        if (dr["IsInactive"].ToString().ToLower() == "true")
                                            priceDiscountsPOSEntry.IsInactive = dr["IsInactive"].ToString().ToLower();
                                        //if user enters string "false"
                                        else if (dr["IsInactive"].ToString().ToLower() == "false")
                                            priceDiscountsPOSEntry.IsInactive = dr["IsInactive"].ToString().ToLower();
                                        else
                                            strError = "IsInactive";

                                        if (strError != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                DialogResult result = CommonUtilities.ShowMessage("This " + strError + "(" + dr[strError].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    priceDiscountsPOSEntry.IsInactive = dr[strError].ToString();
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    priceDiscountsPOSEntry.IsInactive = dr[strError].ToString();
                                                }
                                            }
                                            else
                                                priceDiscountsPOSEntry.IsInactive = dr[strError].ToString();
                                        }
                                    }
                                }

                            }


                            // Price levels are capped at 12 characters, with Ignore keeping the
                            // first 12.
                            if (dt.Columns.Contains("PriceDiscountPriceLevels") && dr["PriceDiscountPriceLevels"].ToString() != string.Empty)
                            {

                                if (dr["PriceDiscountPriceLevels"].ToString().Length > 12)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PriceDiscountPriceLevels(" + dr["PriceDiscountPriceLevels"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            priceDiscountsPOSEntry.PriceDiscountPriceLevels = dr["PriceDiscountPriceLevels"].ToString().Substring(0, 12);
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true; priceDiscountsPOSEntry.PriceDiscountPriceLevels = dr["PriceDiscountPriceLevels"].ToString();
                                        }
                                    }
                                    else
                                        priceDiscountsPOSEntry.PriceDiscountPriceLevels = dr["PriceDiscountPriceLevels"].ToString();

                                }

                                else
                                    priceDiscountsPOSEntry.PriceDiscountPriceLevels = dr["PriceDiscountPriceLevels"].ToString();




                            }
                            // Whole-number X value, printed again in plain form when valid.
                            // Invalid text prompts, and Ignore or Abort keep it as given.
                            if (dt.Columns.Contains("PriceDiscountXValue") && dr["PriceDiscountXValue"].ToString() != string.Empty)
                            {
                                

                                int quantity;
                                if (!int.TryParse(dr["PriceDiscountXValue"].ToString(), out quantity))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PriceDiscountXValue( " + dr["PriceDiscountXValue"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            priceDiscountsPOSEntry.PriceDiscountXValue = dr["PriceDiscountXValue"].ToString();
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true; priceDiscountsPOSEntry.PriceDiscountXValue = dr["PriceDiscountXValue"].ToString();
                                        }
                                    }
                                    else
                                        priceDiscountsPOSEntry.PriceDiscountXValue = dr["PriceDiscountXValue"].ToString();
                                }
                                else
                                    priceDiscountsPOSEntry.PriceDiscountXValue = string.Format("{0}",Convert.ToInt32(dr["PriceDiscountXValue"].ToString()));

                            }

                            // The Y value is padded with the pattern 00000000.000000 when valid.
                            // For example, 0.25 becomes "00000000.250000".
                            if (dt.Columns.Contains("PriceDiscountYValue") && dr["PriceDiscountYValue"].ToString() != string.Empty)
                            {
                                

                                decimal quantity;
                                if (!decimal.TryParse(dr["PriceDiscountYValue"].ToString(), out quantity))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PriceDiscountYValue( " + dr["PriceDiscountYValue"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                            continue;
                                        else if (Convert.ToString(result) == "No")
                                            return null;
                                        else if (Convert.ToString(result) == "Ignore")
                                            priceDiscountsPOSEntry.PriceDiscountYValue = dr["PriceDiscountYValue"].ToString();
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true; priceDiscountsPOSEntry.PriceDiscountYValue = dr["PriceDiscountYValue"].ToString();
                                        }
                                    }
                                    else
                                        priceDiscountsPOSEntry.PriceDiscountYValue = dr["PriceDiscountYValue"].ToString();
                                }

                                else
                                  priceDiscountsPOSEntry.PriceDiscountYValue = string.Format("{0:00000000.000000}",Convert.ToDouble(dr["PriceDiscountYValue"].ToString()));

                            }

                            // Same acceptance rules as in the grouped branch: an integer by its
                            // sign, or true or false in any letter case.
                            if (dt.Columns.Contains("IsApplicableOverXValue"))
                            {
                                if (dr["IsApplicableOverXValue"].ToString() != "<None>" && dr["IsApplicableOverXValue"].ToString() != string.Empty)
                                {
                                    int i;

                                    if (int.TryParse(dr["IsApplicableOverXValue"].ToString(), out i))
                                        priceDiscountsPOSEntry.IsApplicableOverXValue = Convert.ToInt32(dr["IsApplicableOverXValue"].ToString()) > 0 ? "true" : "false";
                                    else
                                    {
                                        string strError = string.Empty;

                                        if (dr["IsApplicableOverXValue"].ToString().ToLower() == "true")
                                            priceDiscountsPOSEntry.IsApplicableOverXValue = dr["IsApplicableOverXValue"].ToString().ToLower();

                                        else if (dr["IsApplicableOverXValue"].ToString().ToLower() != "false")
                                            strError = "IsApplicableOverXValue";

                                        else
                                            priceDiscountsPOSEntry.IsApplicableOverXValue = dr["IsApplicableOverXValue"].ToString().ToLower();

                                        if (strError != string.Empty)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                DialogResult result = CommonUtilities.ShowMessage("This " + strError + "(" + dr[strError].ToString() + ") is invalid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                                if (Convert.ToString(result) == "Cancel")
                                                    continue;
                                                else if (Convert.ToString(result) == "No")
                                                    return null;
                                                else if (Convert.ToString(result) == "Ignore")
                                                    priceDiscountsPOSEntry.IsApplicableOverXValue = dr[strError].ToString();
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    priceDiscountsPOSEntry.IsApplicableOverXValue = dr[strError].ToString();
                                                }
                                            }
                                            else
                                                priceDiscountsPOSEntry.IsApplicableOverXValue = dr[strError].ToString();
                                        }
                                    }
                                }

                            }


                            // Current-culture parse first, then dd/MM/yyyy with the invariant
                            // culture, then the prompt.
                            if (dt.Columns.Contains("StartDate") && dr["StartDate"].ToString() != string.Empty)
                            {
                                strDateValue = dr["StartDate"].ToString();
                                if (!DateTime.TryParse(strDateValue, out dateValue))
                                {
                                    DateTime validDate = new DateTime();

                                    bool validDateResult = false;

                                    try
                                    {
                                        validDate = DateTime.ParseExact(strDateValue, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        validDateResult = true;
                                    }
                                    catch { validDateResult = false; }

                                    if (!validDateResult)
                                    {
                                        if (!isIgnoreAll)
                                        {

                                            DialogResult result = CommonUtilities.ShowMessage("This StartDate (" + strDateValue + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                priceDiscountsPOSEntry.StartDate = strDateValue;
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                priceDiscountsPOSEntry.StartDate = strDateValue;
                                            }
                                        }
                                        else
                                            priceDiscountsPOSEntry.StartDate = strDateValue;
                                    }
                                    else
                                    {
                                        dateValue = validDate;
                                        priceDiscountsPOSEntry.StartDate = validDate.ToString("yyyy-MM-dd");
                                    }

                                }
                                else 
                                {
                                    dateValue = Convert.ToDateTime(strDateValue);
                                    priceDiscountsPOSEntry.StartDate = DateTime.Parse(strDateValue).ToString("yyyy-MM-dd");
                                }


                            }


                            // StopDate is handled the same way as StartDate and independently of
                            // it.
                            if (dt.Columns.Contains("StopDate") && dr["StopDate"].ToString() != string.Empty)
                            {
                                strDateValue = dr["StopDate"].ToString();
                                if (!DateTime.TryParse(strDateValue, out dateValue))
                                {
                                    DateTime validDate = new DateTime();

                                    bool validDateResult = false;

                                    try
                                    {
                                        validDate = DateTime.ParseExact(strDateValue, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        validDateResult = true;
                                    }
                                    catch { validDateResult = false; }

                                    if (!validDateResult)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This StopDate(" + strDateValue + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                priceDiscountsPOSEntry.StopDate = strDateValue;
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                priceDiscountsPOSEntry.StopDate = strDateValue;
                                            }
                                        }
                                        else
                                            priceDiscountsPOSEntry.StopDate = strDateValue;
                                    }
                                    else
                                    {
                                        dateValue = validDate;
                                        priceDiscountsPOSEntry.StopDate = validDate.ToString("yyyy-MM-dd");
                                    }

                                }
                                else  
                                {
                                    dateValue = Convert.ToDateTime(strDateValue);
                                    priceDiscountsPOSEntry.StopDate = DateTime.Parse(strDateValue).ToString("yyyy-MM-dd");
                                }

                            }
                            #endregion

                            #region Repetitive Fields

                            {
                                

                                // At most one item line per entry, because without grouping no
                                // other row can add to this entry.
                                QBPOSEntities.PriceDiscountItemAdd priceDiscAdded = new QBPOSEntities.PriceDiscountItemAdd();

                                if (dt.Columns.Contains("ItemName") && dr["ItemName"].ToString() != string.Empty)
                                {

                                    // 31-character check with a 30-character cut on Ignore.
                                    if (dr["ItemName"].ToString().Length > 31)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This Item Name (" + dr["ItemName"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                priceDiscAdded.ListID = dr["ItemName"].ToString().Substring(0, 30);
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true; priceDiscAdded.ListID = dr["ItemName"].ToString();
                                            }
                                        }
                                        else
                                            priceDiscAdded.ListID = dr["ItemName"].ToString();

                                    }

                                    else
                                        priceDiscAdded.ListID = dr["ItemName"].ToString();




                                }
                                // Overwrites the shared department value, as in the grouped
                                // branch.
                                if (dt.Columns.Contains("ItemInventoryDepartment") && dr["ItemInventoryDepartment"].ToString() != string.Empty)
                                {

                                    if (dr["ItemInventoryDepartment"].ToString().Length > 30)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This  ItemInventory Department (" + dr["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                            }
                                        }
                                        else
                                            CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();

                                    }

                                    else
                                        CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();





                                }

                                // Capped at 20 characters, with Ignore keeping the first 20.
                                if (dt.Columns.Contains("PriceDiscountItemUOM") && dr["PriceDiscountItemUOM"].ToString() != string.Empty)
                                {

                                    if (dr["PriceDiscountItemUOM"].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This PriceDiscountItem UnitOfMeasure (" + dr["PriceDiscountItemUOM"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                                continue;
                                            else if (Convert.ToString(result) == "No")
                                                return null;
                                            else if (Convert.ToString(result) == "Ignore")
                                                priceDiscAdded.UnitOfMeasure = dr["PriceDiscountItemUOM"].ToString().Substring(0, 20);
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true; priceDiscAdded.UnitOfMeasure = dr["PriceDiscountItemUOM"].ToString();
                                            }
                                        }
                                        else
                                            priceDiscAdded.UnitOfMeasure = dr["PriceDiscountItemUOM"].ToString();

                                    }

                                    else
                                        priceDiscAdded.UnitOfMeasure = dr["PriceDiscountItemUOM"].ToString();

                                }




                                // Attached only if an item name or a unit of measure was set.
                                if (priceDiscAdded.ListID != null || priceDiscAdded.UnitOfMeasure != null)
                                    priceDiscountsPOSEntry.PriceDiscountItemAdd.Add(priceDiscAdded);








                            }

                            #endregion



                            // Each row without a name column adds its own entry, so two identical
                            // rows produce two identical entries.
                            priceDiscountsPOSEntryCollection.Add(priceDiscountsPOSEntry);




                        }




                    }
                }
                else
                {
                   

                    // Cancellation returns null rather than the entries built so far, so the
                    // caller gets nothing from a partly processed table.
                    return null;
                 
                }

            }
            
            // Reached after every row has been handled. An empty table, or one holding only blank
            // rows, yields an empty collection rather than null.
            return priceDiscountsPOSEntryCollection;
        }

        #endregion
        }
}
