/*
 * Converts the rows of a DataTable into a collection of Payment entries for QuickBooks Online,
 * running on the importer form's background worker and reporting progress as it goes. When the
 * table has a DocNumber column, rows that share a DocNumber are merged: the first row builds the
 * payment header and a line, and each later row adds only another line. Each field is checked for
 * length or numeric form, and a dialog decides whether a bad row is skipped, truncated, kept as is
 * or ends the whole import. The isIgnoreAll flag is shared by every check and row, and it is reset
 * at the start of each call.
 */
#region USING DIRECTIVES

using System;
using System.Linq;
using System.Web;
using System.Windows.Forms;

using System.Data;

using System.ComponentModel;
using DataProcessingBlocks;

using OnlineEntities;
#endregion

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Builds payment entries from mapped import rows; callers usually reach it through GetInstance
    /// so the same flags are seen across calls.
    /// </summary>
    public class ImportOnlinePaymenEntry
    {
        #region MEMBERVARIABLE
        /// <summary>
        /// Holds the instance handed out by GetInstance; it stays null until the first call.
        /// </summary>
        private static ImportOnlinePaymenEntry m_ImportOnlinePaymenEntry;
        /// <summary>
        /// Once set by an Abort answer, later checks in the same run stop prompting and keep the
        /// full, untruncated value.
        /// </summary>
        public  bool isIgnoreAll = false;
        /// <summary>
        /// Reset to false at the start of each import together with isIgnoreAll.
        /// </summary>
        public bool isQuit = false;

        #endregion
    
        /// <summary>
        /// Public as well as reachable through GetInstance, so code that calls new gets an object
        /// whose flags are separate from the shared instance.
        /// </summary>
        public ImportOnlinePaymenEntry()
        {
            
        }
        /// <summary>
        /// Lazily creates the instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static ImportOnlinePaymenEntry GetInstance()
        {
            // The instance is built only when the field is still null, so a second call does not
            // replace the first object or its flags.
            if (m_ImportOnlinePaymenEntry == null)
            {
                m_ImportOnlinePaymenEntry = new ImportOnlinePaymenEntry();
            }
            return m_ImportOnlinePaymenEntry;
        }
       

       


        #region IMPORT FUNCTION

        #region IMPORT FILE
        /// <summary>
        /// Walks the table row by row and returns the built collection. It returns null if the user
        /// cancels the background worker or answers No to any validation dialog. The logDirectory
        /// argument is passed by reference but is not read or written here.
        /// </summary>
        public OnlinePaymentQBEntryCollection ImportOnlinePaymentData(DataTable dt, ref string logDirectory)
        {

            // Every payment built in this call goes into this collection, and
            // FindPamentNumberEntry searches it to merge rows that share a DocNumber.
            OnlinePaymentQBEntryCollection PaymntEntryCollections = new OnlinePaymentQBEntryCollection();

            #region Set Abort and Quit Flags
            // Clearing the flags here means an Abort answered in an earlier import does not
            // silence the prompts of this one.
            isIgnoreAll = false;
            isQuit = false;
            #endregion
            // Starts at 1 so the progress reported for the first row already counts that row; it
            // is raised after each report.
            int processedRecordCount = 1;

            // Takes the loader worker from the open form named TransactionImporter, so this method
            // relies on that form being open. Progress and cancellation both go through this
            // worker.
            BackgroundWorker backgroundWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            // Each pass turns one row into either a new payment or an extra line on a payment
            // already in the collection.
            foreach (DataRow Drow in dt.Rows)
            {
                // Cancellation is checked once per row, before any work on it. A pending cancel
                // sends control to the final else, which returns null and drops the payments built
                // so far.
                if (!backgroundWorker.CancellationPending)
                {
                    // Pauses 100 milliseconds per row, so a table of 50 rows spends at least five
                    // seconds in this loop.
                    System.Threading.Thread.Sleep(100);
                    // Integer percentage of rows reached. With 4 rows the reports are 100/4=25,
                    // then 50, 75 and 100, because the counter is raised only after the report.
                    backgroundWorker.ReportProgress((processedRecordCount * 100) / dt.Rows.Count);
                    // Publishes a status text such as "3 of 10 records" through the shared
                    // utilities instance. The count is the same one used for the percentage.
                    CommonUtilities.GetInstance().ValidateRowCount = processedRecordCount + " of " + dt.Rows.Count + " records";
                    // Increments after both reports, so the next row reports the next number.
                    processedRecordCount += 1;

                    #region Handling Blank Rows
                    // Detects a row whose every column is DBNull and skips it before any field is
                    // read.
                    try
                    {
                        int blankRowCount = 0;
                        Boolean isColFieldNull = false;
                        // Counts null cells across all columns. The flag is cleared after each
                        // null cell until the count reaches the column total, so it ends true only
                        // when every cell in the row was null.
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            isColFieldNull = Drow.IsNull(dt.Columns[j]);
                            if (isColFieldNull)
                            {
                                blankRowCount += 1;
                                // For a 3-column row the flag survives only at the third null,
                                // when blankRowCount becomes 3 and equals the column count.
                                if (blankRowCount != dt.Columns.Count)
                                    isColFieldNull = false;
                            }
                        }
                        // A fully blank row goes to the next row through both inner branches, so
                        // it never creates or extends a payment. Partly blank rows go on to normal
                        // processing.
                        if (isColFieldNull && blankRowCount == dt.Columns.Count)
                        {
                            if (processedRecordCount == dt.Rows.Count + 1)
                            {
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                    catch { }
                    #endregion



                    // Keeps the raw TxnDate text so the same string feeds the parse attempts, the
                    // warning message and the fallback value.
                    string strtypedate = string.Empty;
                    // The branches below replace this value, either with a payment found by
                    // DocNumber or with a new one.
                    Payment OnlineEntryAdd = new Payment();

                    // With a DocNumber column, rows are grouped by that value. Without it, the
                    // final else makes a separate payment for every row.
                    if (dt.Columns.Contains("DocNumber"))
                    {
                        // Looks for a payment already built in this call with the same DocNumber
                        // text. A match means this row only adds a line to that payment.
                        OnlineEntryAdd = PaymntEntryCollections.FindPamentNumberEntry(Drow["DocNumber"].ToString());
                        // No earlier row used this DocNumber, so this row supplies the whole
                        // header and its first line.
                        if (OnlineEntryAdd == null)
                        {
                            OnlineEntryAdd = new Payment();
                            #region Forming & Validating DocNumber

                            // An empty DocNumber leaves the field unset, but the rest of the
                            // header is still built.
                            if (dt.Columns.Contains("DocNumber") && Drow["DocNumber"].ToString() != string.Empty)
                            {
                                // Twenty-one characters is the longest DocNumber taken without a
                                // prompt. A 25-character value triggers the dialog below.
                                if (Drow["DocNumber"].ToString().Length > 21)
                                {
                                    // While isIgnoreAll is false the user is asked. Once it is
                                    // true, the else branch stores the full value without asking.
                                    if (!isIgnoreAll)
                                    {
                                        // Each branch of the answer is matched by the enum's name
                                        // as text, for example "Cancel" for DialogResult.Cancel.
                                        // An answer that matches none of the four names leaves
                                        // DocNumber unset.
                                        DialogResult result = CommonUtilities.ShowMessage("This DocNumber (" + Drow["DocNumber"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        // Cancel moves to the next row. Because the payment is
                                        // added to the collection only at the end of this branch,
                                        // nothing from this row is kept.
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            // No ends the whole import with null, and the payments
                                            // already built are discarded.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            // Ignore keeps the first 21 characters, so a
                                            // 25-character DocNumber loses its last 4.
                                            OnlineEntryAdd.DocNumber = Drow["DocNumber"].ToString().Substring(0, 21);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            // Abort stores the full value and sets isIgnoreAll, so
                                            // every later over-limit or invalid field in this run
                                            // is accepted untouched without a dialog.
                                            isIgnoreAll = true;
                                            OnlineEntryAdd.DocNumber = Drow["DocNumber"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Reached only after an earlier Abort, so the over-length
                                        // value is kept in full.
                                        OnlineEntryAdd.DocNumber = Drow["DocNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    // Values of 21 characters or fewer are stored exactly as read.
                                    OnlineEntryAdd.DocNumber = Drow["DocNumber"].ToString();
                                }
                            }
                            #endregion

                            #region Forming & Validating TxnDate
                            // TxnDate is optional. Without the column, or with an empty or
                            // "<None>" value, the payment keeps whatever TxnDate its constructor
                            // gives it.
                            if (dt.Columns.Contains("TxnDate"))
                            {
                                DateTime dtTest = default(DateTime);
                                // "<None>" is treated like an empty cell, so no date is set and no
                                // dialog appears.
                                if (Drow["TxnDate"].ToString() != "<None>" && Drow["TxnDate"].ToString() != string.Empty)
                                {
                                    strtypedate = Drow["TxnDate"].ToString();
                                    // The first attempt uses the current culture's date rules.
                                    // Only when that fails does the code try a fixed
                                    // day/month/year pattern.
                                    if (!DateTime.TryParse(strtypedate, out dtTest))
                                    {
                                        DateTime dtTest1 = default(DateTime);
                                        bool isStatus = false;

                                        try
                                        {
                                            // The fallback accepts only two-digit day, two-digit
                                            // month and four-digit year separated by slashes, read
                                            // with the invariant culture. Any other shape throws,
                                            // and the catch below marks it as failed.
                                            dtTest1 = DateTime.ParseExact(strtypedate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                            isStatus = true;
                                        }
                                        catch { isStatus = false; }

                                        // Both parse attempts failed, so the text is not a usable
                                        // date for this mapping.
                                        if (!isStatus)
                                        {
                                            if (!isIgnoreAll)
                                            {
                                                // The answers work as for DocNumber, but nothing
                                                // here is truncated: Ignore and Abort both store the
                                                // unparsed text as TxnDate.
                                                DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + strtypedate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                                    // Ignore stores the raw string unchanged, so TxnDate
                                                    // can hold text that is not in yyyy-MM-dd form.
                                                    OnlineEntryAdd.TxnDate = (strtypedate);
                                                }
                                                else if (Convert.ToString(result) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    OnlineEntryAdd.TxnDate = (strtypedate);
                                                }
                                            }
                                            else
                                            {
                                                OnlineEntryAdd.TxnDate = (strtypedate);
                                            }
                                        }
                                        else
                                        {
                                            // A day-first string that the current culture rejected
                                            // is rewritten in yyyy-MM-dd form, so day and month
                                            // end up in their proper places.
                                            dtTest = dtTest1;
                                            // Every date that parses successfully is stored as
                                            // yyyy-MM-dd text, whichever path parsed it.
                                            OnlineEntryAdd.TxnDate = (dtTest1.ToString("yyyy-MM-dd"));
                                        }
                                    }
                                    else
                                    {
                                        // This branch is reached only after TryParse succeeded, so
                                        // these repeated parses use the same culture and succeed
                                        // too.
                                        dtTest = Convert.ToDateTime(strtypedate);
                                        OnlineEntryAdd.TxnDate = (DateTime.Parse(strtypedate).ToString("yyyy-MM-dd"));
                                    }
                                }
                            }
                            #endregion

                            #region Forming & Validating PrivateNote
                            // PrivateNote is optional and may be up to 4000 characters. Empty
                            // cells leave it unset.
                            if (dt.Columns.Contains("PrivateNote") && Drow["PrivateNote"].ToString() != string.Empty)
                            {
                                // A 4500-character note exceeds the limit and goes to the dialog.
                                // With Ignore it keeps its first 4000 characters.
                                if (Drow["PrivateNote"].ToString().Length > 4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PrivateNote (" + Drow["PrivateNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // Truncates to the 4000-character limit checked just
                                            // above.
                                            OnlineEntryAdd.PrivateNote = Drow["PrivateNote"].ToString().Substring(0, 4000);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineEntryAdd.PrivateNote = Drow["PrivateNote"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineEntryAdd.PrivateNote = Drow["PrivateNote"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.PrivateNote = Drow["PrivateNote"].ToString();
                                }
                            }
                            #endregion


                            #region Forming Line
                            // This line object is filled later from LinePaymentAmount and
                            // ApplytoInvoiceRef, and it is attached only if one of them is set.
                            Line OnlineLineAdd = new Line();
                            #endregion          

                            #region Forming & Validating CustomerRef
                            // A fresh reference object is made for each row. It is attached to the
                            // payment only if a name is assigned below.
                            CustomerRef OnlineCustomerRef = new CustomerRef();
                            if (dt.Columns.Contains("CustomerRef") && Drow["CustomerRef"].ToString() != string.Empty)
                            {
                                // Reference names are limited to 100 characters. A 120-character
                                // customer name prompts, and with Ignore it keeps the first 100.
                                if (Drow["CustomerRef"].ToString().Length > 100)
                                {

                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This CustomerRef (" + Drow["CustomerRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // Ignore truncates the customer name to 100 characters
                                            // before it is attached.
                                            OnlineCustomerRef.Name = Drow["CustomerRef"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineCustomerRef.Name = Drow["CustomerRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineCustomerRef.Name = Drow["CustomerRef"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineCustomerRef.Name = Drow["CustomerRef"].ToString();
                                }
                              
                            }
                            // A null name means the column was absent, the cell was empty, or the
                            // dialog answer matched no branch. In each case no customer reference
                            // is added.
                            if (OnlineCustomerRef.Name != null)
                            {
                                OnlineEntryAdd.customerRef.Add(OnlineCustomerRef);
                            }
                            #endregion

                            #region Forming & Validating ARAccountRef
                            // Built the same way as the customer reference: created per row and
                            // attached only when it receives a name.
                            ARAccountRef OnlineARAccountRef = new ARAccountRef();
                            if (dt.Columns.Contains("ARAccountRef") && Drow["ARAccountRef"].ToString() != string.Empty)
                            {
                                if (Drow["ARAccountRef"].ToString().Length > 100)
                                {

                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ARAccountRef (" + Drow["ARAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            OnlineARAccountRef.Name = Drow["ARAccountRef"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineARAccountRef.Name = Drow["ARAccountRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineARAccountRef.Name = Drow["ARAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineARAccountRef.Name = Drow["ARAccountRef"].ToString();
                                }

                               
                            }
                            // Only a named account reference is added, so an empty cell leaves the
                            // payment's ARAccountRef list unchanged.
                            if (OnlineARAccountRef.Name != null)
                            {
                                OnlineEntryAdd.ARAccountRef.Add(OnlineARAccountRef);
                            }
                            #endregion

                            #region Forming & Validating TxnStatus
                            // TxnStatus is copied as text up to 100 characters. Its content is not
                            // checked against any list of statuses.
                            if (dt.Columns.Contains("TxnStatus") && Drow["TxnStatus"].ToString() != string.Empty)
                            {
                                if (Drow["TxnStatus"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This TxnStatus (" + Drow["TxnStatus"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // Truncates the status to its 100-character limit
                                            // under Ignore.
                                            OnlineEntryAdd.TxnStatus = Drow["TxnStatus"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineEntryAdd.TxnStatus = Drow["TxnStatus"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineEntryAdd.TxnStatus = Drow["TxnStatus"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.TxnStatus = Drow["TxnStatus"].ToString();
                                }
                            }
                            #endregion

                            #region Forming & Validating DepositeToAccountRef
                            // The column is looked up under the spelling DepositeToAccountRef, so
                            // the mapped table must use that exact name for this field to be read.
                            DepositToAccountRef OnlineDepositeToAccountRef = new DepositToAccountRef();
                            if (dt.Columns.Contains("DepositeToAccountRef") && Drow["DepositeToAccountRef"].ToString() != string.Empty)
                            {
                                if (Drow["DepositeToAccountRef"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This DepositeToAccountRef (" + Drow["DepositeToAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            OnlineDepositeToAccountRef.Name = Drow["DepositeToAccountRef"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineDepositeToAccountRef.Name = Drow["DepositeToAccountRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineDepositeToAccountRef.Name = Drow["DepositeToAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineDepositeToAccountRef.Name = Drow["DepositeToAccountRef"].ToString();
                                }
                            }
                            // The deposit account is attached only if a name was assigned.
                            // Otherwise the payment's list is left as constructed.
                            if (OnlineDepositeToAccountRef.Name != null)
                            {
                                OnlineEntryAdd.DepositToAccountRef.Add(OnlineDepositeToAccountRef);
                            }
                            #endregion

                            #region Forming & Validating PaymentMethodRef
                            // The payment method is read by name, limited to 100 characters, and
                            // attached only when set.
                            PaymentMethodRef OnlinePaymentMethodRef = new PaymentMethodRef();
                            if (dt.Columns.Contains("PaymentMethodRef") && Drow["PaymentMethodRef"].ToString() != string.Empty)
                            {
                                if (Drow["PaymentMethodRef"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PaymentMethodRef (" + Drow["PaymentMethodRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            OnlinePaymentMethodRef.Name = Drow["PaymentMethodRef"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlinePaymentMethodRef.Name = Drow["PaymentMethodRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlinePaymentMethodRef.Name = Drow["PaymentMethodRef"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlinePaymentMethodRef.Name = Drow["PaymentMethodRef"].ToString();
                                }
                                
                            }
                            // Skips adding an empty reference, so the payment's list holds only
                            // named methods.
                            if (OnlinePaymentMethodRef.Name != null)
                            {
                                OnlineEntryAdd.PaymentMethodRef.Add(OnlinePaymentMethodRef);
                            }
                            #endregion

                            #region Forming & Validating PaymentRefNum
                            // PaymentRefNum is stored as text. Only its length is checked, against
                            // 100 characters.
                            if (dt.Columns.Contains("PaymentRefNum") && Drow["PaymentRefNum"].ToString() != string.Empty)
                            {
                                if (Drow["PaymentRefNum"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This PaymentRefNum (" + Drow["PaymentRefNum"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            OnlineEntryAdd.PaymentRefNum = Drow["PaymentRefNum"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineEntryAdd.PaymentRefNum = Drow["PaymentRefNum"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineEntryAdd.PaymentRefNum = Drow["PaymentRefNum"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.PaymentRefNum = Drow["PaymentRefNum"].ToString();
                                }
                            }
                            #endregion

                            #region Forming & Validating TotalAmount
                            // TotalAmount is checked only for length, not for being a number, and
                            // is stored as text in TotalPayment. A value like "abc" passes
                            // unchanged.
                            if (dt.Columns.Contains("TotalAmount") && Drow["TotalAmount"].ToString() != string.Empty)
                            {
                                if (Drow["TotalAmount"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This TotalAmount (" + Drow["TotalAmount"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // Under Ignore only the first 100 characters of the
                                            // amount text are kept.
                                            OnlineEntryAdd.TotalPayment = Drow["TotalAmount"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineEntryAdd.TotalPayment = Drow["TotalAmount"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineEntryAdd.TotalPayment = Drow["TotalAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.TotalPayment = Drow["TotalAmount"].ToString();
                                }
                            }
                            #endregion

                            #region Forming & Validating CurrencyRef
                            // Currency names have a tighter 20-character limit than the other
                            // references.
                            CurrencyRef OnlineCurrencyRef = new CurrencyRef();
                            if (dt.Columns.Contains("CurrencyRef") && Drow["CurrencyRef"].ToString() != string.Empty)
                            {
                                if (Drow["CurrencyRef"].ToString().Length > 20)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This CurrencyRef (" + Drow["CurrencyRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // A 24-character currency value keeps its first 20
                                            // characters under Ignore.
                                            OnlineCurrencyRef.Name = Drow["CurrencyRef"].ToString().Substring(0, 20);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineCurrencyRef.Name = Drow["CurrencyRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineCurrencyRef.Name = Drow["CurrencyRef"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineCurrencyRef.Name = Drow["CurrencyRef"].ToString();
                                }
                               
                            }
                            if (OnlineCurrencyRef.Name != null)
                            {
                                OnlineEntryAdd.CurrencyRef.Add(OnlineCurrencyRef);
                            }
                            #endregion

                            #region Forming & Validating ExchangeRate
                            // ExchangeRate is checked for being a number rather than for length. A
                            // valid value is reformatted, and an invalid one goes to the dialog.
                            if (dt.Columns.Contains("ExchangeRate") && Drow["ExchangeRate"].ToString() != string.Empty)
                            {
                                decimal numchk = 0;
                                // The decimal parse follows the current culture, so whether a
                                // comma or a point is accepted as the decimal mark depends on the
                                // machine's settings.
                                if (!decimal.TryParse(Drow["ExchangeRate"].ToString(), out numchk))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ExchangeRate( " + Drow["ExchangeRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // Ignore keeps the unparsed text exactly, since there
                                            // is no length to cut it to.
                                            OnlineEntryAdd.ExchangeRate = Drow["ExchangeRate"].ToString();
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineEntryAdd.ExchangeRate = Drow["ExchangeRate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineEntryAdd.ExchangeRate = Drow["ExchangeRate"].ToString();
                                    }
                                }
                                else
                                {
                                    // A valid rate is padded to eight integer digits and six
                                    // decimals. For example, "1.5" becomes "00000001.500000" and
                                    // "-2" becomes "-00000002.000000".
                                    OnlineEntryAdd.ExchangeRate = string.Format("{0:00000000.000000}", Convert.ToDouble(Drow["ExchangeRate"].ToString()));
                                }
                            }
                            #endregion

                            #region Forming & Validating EmailStatus
                            // EmailStatus is limited to 10 characters. The text is not compared
                            // against any set of allowed values.
                            if (dt.Columns.Contains("EmailStatus") && Drow["EmailStatus"].ToString() != string.Empty)
                            {
                                if (Drow["EmailStatus"].ToString().Length > 10)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This EmailStatus (" + Drow["EmailStatus"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // Ignore keeps the first 10 characters of the status.
                                            OnlineEntryAdd.EmailStatus = Drow["EmailStatus"].ToString().Substring(0, 10);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineEntryAdd.EmailStatus = Drow["EmailStatus"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineEntryAdd.EmailStatus = Drow["EmailStatus"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.EmailStatus = Drow["EmailStatus"].ToString();
                                }
                            }
                            #endregion

                            #region Forming & Validating BillEmail
                            // BillEmail is checked only for length, up to 100 characters. Its
                            // format is not checked.
                            if (dt.Columns.Contains("BillEmail") && Drow["BillEmail"].ToString() != string.Empty)
                            {
                                if (Drow["BillEmail"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This BillEmail (" + Drow["BillEmail"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            OnlineEntryAdd.BillEmail = Drow["BillEmail"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineEntryAdd.BillEmail = Drow["BillEmail"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineEntryAdd.BillEmail = Drow["BillEmail"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.BillEmail = Drow["BillEmail"].ToString();
                                }
                            }
                            #endregion

                            #region Forming & Validating LinePaymentAmount
                            // Line amounts are validated as numbers like ExchangeRate, and the
                            // result goes on this row's line rather than on the payment header.
                            if (dt.Columns.Contains("LinePaymentAmount") && Drow["LinePaymentAmount"].ToString() != string.Empty)
                            {
                                decimal numchk = 0;
                                // Uses the current culture, so "12,50" is accepted or rejected
                                // depending on the machine's decimal mark.
                                if (!decimal.TryParse(Drow["LinePaymentAmount"].ToString(), out numchk))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This LinePaymentAmount( " + Drow["LinePaymentAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // An invalid amount kept under Ignore is stored as
                                            // typed, without the padded format used for valid
                                            // amounts.
                                            OnlineLineAdd.LineAmount = Drow["LinePaymentAmount"].ToString();
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineLineAdd.LineAmount = Drow["LinePaymentAmount"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineLineAdd.LineAmount = Drow["LinePaymentAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    // A valid amount such as "250" is written as "00000250.000000"
                                    // before being placed on the line.
                                    OnlineLineAdd.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(Drow["LinePaymentAmount"].ToString()));
                                }
                            }
                            #endregion

                            #region Forming & Validating LinkedTxn
                            // Holds the invoice this line applies to. The value is read from the
                            // ApplytoInvoiceRef column and stored in Applytobillref.
                            Linkedtxn OnlineLinkedTxn = new Linkedtxn();
                            if (dt.Columns.Contains("ApplytoInvoiceRef") && Drow["ApplytoInvoiceRef"].ToString() != string.Empty)
                            {
                                if (Drow["ApplytoInvoiceRef"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ApplytoInvoiceRef (" + Drow["ApplytoInvoiceRef"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // Ignore cuts the invoice reference to 100 characters.
                                            OnlineLinkedTxn.Applytobillref = Drow["ApplytoInvoiceRef"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineLinkedTxn.Applytobillref = Drow["ApplytoInvoiceRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineLinkedTxn.Applytobillref = Drow["ApplytoInvoiceRef"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineLinkedTxn.Applytobillref = Drow["ApplytoInvoiceRef"].ToString();
                                }
                                
                            }
                            // A line is kept when it has either an invoice reference or an amount.
                            // A row with neither adds no line to the payment.
                            if ((OnlineLinkedTxn.Applytobillref != null) || (OnlineLineAdd.LineAmount != null))
                            {
                                // The linked transaction is attached even when only the amount was
                                // given, in which case its Applytobillref stays null.
                                OnlineLineAdd.LinkedTxn.Add(OnlineLinkedTxn);
                                OnlineEntryAdd.Line.Add(OnlineLineAdd);
                            }
                            #endregion

                            #region Forming ProcessPayment
                            // ProcessPayment is copied as text up to 4000 characters, with the
                            // same prompt-and-truncate handling as PrivateNote.
                            if (dt.Columns.Contains("ProcessPayment") && Drow["ProcessPayment"].ToString() != string.Empty)
                            {
                                if (Drow["ProcessPayment"].ToString().Length >4000)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ProcessPayment (" + Drow["ProcessPayment"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // Truncates to the 4000-character limit.
                                            OnlineEntryAdd.ProcessPayment = Drow["ProcessPayment"].ToString().Substring(0, 4000);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineEntryAdd.ProcessPayment = Drow["ProcessPayment"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineEntryAdd.ProcessPayment = Drow["ProcessPayment"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.ProcessPayment = Drow["ProcessPayment"].ToString();
                                }
                            }
                            #endregion

                            #region Forming & Validating UnappliedAmt
                            // UnappliedAmt is checked only for length, up to 100 characters, and
                            // stored as text. It is not parsed as a number.
                            if (dt.Columns.Contains("UnappliedAmt") && Drow["UnappliedAmt"].ToString() != string.Empty)
                            {
                                if (Drow["UnappliedAmt"].ToString().Length > 100)
                                {

                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This UnappliedAmt (" + Drow["UnappliedAmt"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // Keeps the first 100 characters under Ignore.
                                            OnlineEntryAdd.UnappliedAmt = Drow["UnappliedAmt"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineEntryAdd.UnappliedAmt = Drow["UnappliedAmt"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineEntryAdd.UnappliedAmt = Drow["UnappliedAmt"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.UnappliedAmt = Drow["UnappliedAmt"].ToString();
                                }

                            }
                            #endregion
                            // The new payment joins the collection only here, after every field
                            // check has passed or been answered. A Cancel at any earlier check
                            // therefore leaves this DocNumber out until a later row with the same
                            // number arrives and builds it afresh.
                            PaymntEntryCollections.Add(OnlineEntryAdd);
                        }
                        else
                        {
                            // The row repeats a DocNumber already in the collection, so its header
                            // columns are not read. Only a new line is built from the amount and
                            // invoice reference.
                            Line OnlineLineAdd = new Line();
                            #region Forming & Validating LinePaymentAmount
                            // The amount handling matches the first row's, so every line of a
                            // grouped payment is formatted the same way.
                            if (dt.Columns.Contains("LinePaymentAmount") && Drow["LinePaymentAmount"].ToString() != string.Empty)
                            {
                                decimal numchk = 0;
                                if (!decimal.TryParse(Drow["LinePaymentAmount"].ToString(), out numchk))
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This LinePaymentAmount( " + Drow["LinePaymentAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            // Cancel here drops only this row's line. The payment
                                            // already in the collection keeps its header and any
                                            // earlier lines.
                                            continue;
                                        }
                                        else if (Convert.ToString(result) == "No")
                                        {
                                            // No still ends the entire import, even though the
                                            // payment for this DocNumber was already built.
                                            return null;
                                        }
                                        else if (Convert.ToString(result) == "Ignore")
                                        {
                                            OnlineLineAdd.LineAmount = Drow["LinePaymentAmount"].ToString();
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineLineAdd.LineAmount = Drow["LinePaymentAmount"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineLineAdd.LineAmount = Drow["LinePaymentAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    // A valid amount gets the same eight-digit, six-decimal
                                    // padding, for example "75.25" becomes "00000075.250000".
                                    OnlineLineAdd.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(Drow["LinePaymentAmount"].ToString()));
                                }
                            }
                            #endregion

                            #region Forming & Validating LinkedTxn
                            // A new linked transaction for each extra row, so each line refers to
                            // its own invoice.
                            Linkedtxn OnlineLinkedTxn = new Linkedtxn();
                            if (dt.Columns.Contains("ApplytoInvoiceRef") && Drow["ApplytoInvoiceRef"].ToString() != string.Empty)
                            {
                                if (Drow["ApplytoInvoiceRef"].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This ApplytoInvoiceRef (" + Drow["ApplytoInvoiceRef"].ToString() + ") is exceeded maximum length of quickbooks online. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                            // Ignore truncates this line's invoice reference to
                                            // 100 characters.
                                            OnlineLinkedTxn.Applytobillref = Drow["ApplytoInvoiceRef"].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            OnlineLinkedTxn.Applytobillref = Drow["ApplytoInvoiceRef"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        OnlineLinkedTxn.Applytobillref = Drow["ApplytoInvoiceRef"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineLinkedTxn.Applytobillref = Drow["ApplytoInvoiceRef"].ToString();
                                }
                            }
                            // The same rule as for the first row: the line is kept only when it
                            // has an invoice reference or an amount.
                            if ((OnlineLinkedTxn.Applytobillref != null) || (OnlineLineAdd.LineAmount != null))
                            {
                                OnlineLineAdd.LinkedTxn.Add(OnlineLinkedTxn);
                                // The found payment is the object already held in the collection,
                                // so adding the line here changes that stored entry and nothing
                                // needs to be added again.
                                OnlineEntryAdd.Line.Add(OnlineLineAdd);
                            }
                            #endregion
                        }
                    }
                    else
                    {
                        // Without a DocNumber column there is no key to group by. Every non-blank
                        // row becomes its own payment, and DocNumber is never set.
                        OnlineEntryAdd = new Payment() ;
                        #region Forming & Validating TxnDate
                        // The date is handled as in the grouped path: current culture first, then
                        // the fixed day/month/year pattern, then a prompt.
                        if (dt.Columns.Contains("TxnDate"))
                        {
                            DateTime dtTest = default(DateTime);
                            if (Drow["TxnDate"].ToString() != "<None>" && Drow["TxnDate"].ToString() != string.Empty)
                            {
                                strtypedate = Drow["TxnDate"].ToString();
                                // A value the current culture cannot read gets a second chance
                                // with the day-first pattern before the user is asked.
                                if (!DateTime.TryParse(strtypedate, out dtTest))
                                {
                                    DateTime dtTest1 = default(DateTime);
                                    bool isStatus = false;

                                    try
                                    {
                                        // Only slash-separated, two-digit day and month with a
                                        // four-digit year succeed here. Anything else throws and
                                        // is marked as failed.
                                        dtTest1 = DateTime.ParseExact(strtypedate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        isStatus = true;
                                    }
                                    catch { isStatus = false; }

                                    if (!isStatus)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // The choices are the same as elsewhere. Ignore or
                                            // Abort keep the raw text, and Abort also stops later
                                            // prompts.
                                            DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + strtypedate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                                OnlineEntryAdd.TxnDate = (strtypedate);
                                            }
                                            else if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                OnlineEntryAdd.TxnDate = (strtypedate);
                                            }
                                        }
                                        else
                                        {
                                            OnlineEntryAdd.TxnDate = (strtypedate);
                                        }
                                    }
                                    else
                                    {
                                        dtTest = dtTest1;
                                        // Stores the day-first date as yyyy-MM-dd, the same form
                                        // the culture-parsed path produces.
                                        OnlineEntryAdd.TxnDate = (dtTest1.ToString("yyyy-MM-dd"));
                                    }
                                }
                                else
                                {
                                    dtTest = Convert.ToDateTime(strtypedate);
                                    // The string already parsed under the current culture is
                                    // parsed again and written as yyyy-MM-dd.
                                    OnlineEntryAdd.TxnDate = (DateTime.Parse(strtypedate).ToString("yyyy-MM-dd"));
                                }
                            }
                        }
                        #endregion

                        #region Forming & Validating PrivateNote
                        // The note is copied onto this row's own payment, with the 4000-character
                        // limit.
                        if (dt.Columns.Contains("PrivateNote") && Drow["PrivateNote"].ToString() != string.Empty)
                        {
                            if (Drow["PrivateNote"].ToString().Length > 4000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PrivateNote (" + Drow["PrivateNote"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        // Ignore keeps the first 4000 characters of the note.
                                        OnlineEntryAdd.PrivateNote = Drow["PrivateNote"].ToString().Substring(0, 4000);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlineEntryAdd.PrivateNote = Drow["PrivateNote"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.PrivateNote = Drow["PrivateNote"].ToString();
                                }
                            }
                            else
                            {
                                OnlineEntryAdd.PrivateNote = Drow["PrivateNote"].ToString();
                            }
                        }
                        #endregion


                        #region Forming Line
                        // This row's only line, filled from the amount and invoice columns further
                        // down.
                        Line OnlineLineAdd = new Line();
                        #endregion          

                        #region Forming & Validating CustomerRef
                        // The customer reference for this standalone payment, attached only when
                        // named.
                        CustomerRef OnlineCustomerRef = new CustomerRef();
                        if (dt.Columns.Contains("CustomerRef") && Drow["CustomerRef"].ToString() != string.Empty)
                        {
                            if (Drow["CustomerRef"].ToString().Length > 100)
                            {

                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This CustomerRef (" + Drow["CustomerRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        // Ignore shortens the name to 100 characters.
                                        OnlineCustomerRef.Name = Drow["CustomerRef"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlineCustomerRef.Name = Drow["CustomerRef"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineCustomerRef.Name = Drow["CustomerRef"].ToString();
                                }
                            }
                            else
                            {
                                OnlineCustomerRef.Name = Drow["CustomerRef"].ToString();
                            }
                        }
                        // Leaves the customer list untouched when no name was taken from the row.
                        if (OnlineCustomerRef.Name != null)
                        {
                            OnlineEntryAdd.customerRef.Add(OnlineCustomerRef);
                        }
                        #endregion

                        #region Forming & Validating ARAccountRef
                        // The receivable account name, up to 100 characters, attached only when
                        // present.
                        ARAccountRef OnlineARAccountRef = new ARAccountRef();
                        if (dt.Columns.Contains("ARAccountRef") && Drow["ARAccountRef"].ToString() != string.Empty)
                        {
                            if (Drow["ARAccountRef"].ToString().Length > 100)
                            {

                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This ARAccountRef (" + Drow["ARAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        OnlineARAccountRef.Name = Drow["ARAccountRef"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlineARAccountRef.Name = Drow["ARAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineARAccountRef.Name = Drow["ARAccountRef"].ToString();
                                }
                            }
                            else
                            {
                                OnlineARAccountRef.Name = Drow["ARAccountRef"].ToString();
                            }
                        }
                        // Adds the account reference only when it received a name.
                        if (OnlineARAccountRef.Name != null)
                        {
                            OnlineEntryAdd.ARAccountRef.Add(OnlineARAccountRef);
                        }
                        #endregion

                        #region Forming & Validating TxnStatus
                        // The status text is stored with a 100-character limit and no other check.
                        if (dt.Columns.Contains("TxnStatus") && Drow["TxnStatus"].ToString() != string.Empty)
                        {
                            if (Drow["TxnStatus"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This TxnStatus (" + Drow["TxnStatus"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        OnlineEntryAdd.TxnStatus = Drow["TxnStatus"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlineEntryAdd.TxnStatus = Drow["TxnStatus"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.TxnStatus = Drow["TxnStatus"].ToString();
                                }
                            }
                            else
                            {
                                OnlineEntryAdd.TxnStatus = Drow["TxnStatus"].ToString();
                            }
                        }
                        #endregion

                        #region Forming & Validating DepositeToAccountRef
                        // Read from the column spelled DepositeToAccountRef, as in the grouped
                        // path.
                        DepositToAccountRef OnlineDepositeToAccountRef = new DepositToAccountRef();
                        if (dt.Columns.Contains("DepositeToAccountRef") && Drow["DepositeToAccountRef"].ToString() != string.Empty)
                        {
                            if (Drow["DepositeToAccountRef"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This DepositeToAccountRef (" + Drow["DepositeToAccountRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        OnlineDepositeToAccountRef.Name = Drow["DepositeToAccountRef"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlineDepositeToAccountRef.Name = Drow["DepositeToAccountRef"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineDepositeToAccountRef.Name = Drow["DepositeToAccountRef"].ToString();
                                }
                            }
                            else
                            {
                                OnlineDepositeToAccountRef.Name = Drow["DepositeToAccountRef"].ToString();
                            }
                        }
                        // Adds the deposit account only when named.
                        if (OnlineDepositeToAccountRef.Name != null)
                        {
                            OnlineEntryAdd.DepositToAccountRef.Add(OnlineDepositeToAccountRef);
                        }
                        #endregion

                        #region Forming & Validating PaymentMethodRef
                        // The payment method name, limited to 100 characters.
                        PaymentMethodRef OnlinePaymentMethodRef = new PaymentMethodRef();
                        if (dt.Columns.Contains("PaymentMethodRef") && Drow["PaymentMethodRef"].ToString() != string.Empty)
                        {
                            if (Drow["PaymentMethodRef"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PaymentMethodRef (" + Drow["PaymentMethodRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        OnlinePaymentMethodRef.Name = Drow["PaymentMethodRef"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlinePaymentMethodRef.Name = Drow["PaymentMethodRef"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlinePaymentMethodRef.Name = Drow["PaymentMethodRef"].ToString();
                                }
                            }
                            else
                            {
                                OnlinePaymentMethodRef.Name = Drow["PaymentMethodRef"].ToString();
                            }
                        }
                        // Skips an unnamed method reference.
                        if (OnlinePaymentMethodRef.Name != null)
                        {
                            OnlineEntryAdd.PaymentMethodRef.Add(OnlinePaymentMethodRef);
                        }
                        #endregion

                        #region Forming & Validating PaymentRefNum
                        // The reference number is copied as text with a 100-character limit.
                        if (dt.Columns.Contains("PaymentRefNum") && Drow["PaymentRefNum"].ToString() != string.Empty)
                        {
                            if (Drow["PaymentRefNum"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This PaymentRefNum (" + Drow["PaymentRefNum"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        OnlineEntryAdd.PaymentRefNum = Drow["PaymentRefNum"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlineEntryAdd.PaymentRefNum = Drow["PaymentRefNum"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.PaymentRefNum = Drow["PaymentRefNum"].ToString();
                                }
                            }
                            else
                            {
                                OnlineEntryAdd.PaymentRefNum = Drow["PaymentRefNum"].ToString();
                            }
                        }
                        #endregion

                        #region Forming & Validating TotalAmount
                        // The total is length-checked text here as well, stored in TotalPayment
                        // without any numeric check.
                        if (dt.Columns.Contains("TotalAmount") && Drow["TotalAmount"].ToString() != string.Empty)
                        {
                            if (Drow["TotalAmount"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This TotalAmount (" + Drow["TotalAmount"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        OnlineEntryAdd.TotalPayment = Drow["TotalAmount"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlineEntryAdd.TotalPayment = Drow["TotalAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.TotalPayment = Drow["TotalAmount"].ToString();
                                }
                            }
                            else
                            {
                                OnlineEntryAdd.TotalPayment = Drow["TotalAmount"].ToString();
                            }
                        }
                        #endregion

                        #region Forming & Validating CurrencyRef
                        // The currency name uses the 20-character limit.
                        CurrencyRef OnlineCurrencyRef = new CurrencyRef();
                        if (dt.Columns.Contains("CurrencyRef") && Drow["CurrencyRef"].ToString() != string.Empty)
                        {
                            if (Drow["CurrencyRef"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This CurrencyRef (" + Drow["CurrencyRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        // Ignore keeps the first 20 characters.
                                        OnlineCurrencyRef.Name = Drow["CurrencyRef"].ToString().Substring(0, 20);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlineCurrencyRef.Name = Drow["CurrencyRef"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineCurrencyRef.Name = Drow["CurrencyRef"].ToString();
                                }
                            }
                            else
                            {
                                OnlineCurrencyRef.Name = Drow["CurrencyRef"].ToString();
                            }
                        }
                        if (OnlineCurrencyRef.Name != null)
                        {
                            OnlineEntryAdd.CurrencyRef.Add(OnlineCurrencyRef);
                        }
                        #endregion

                        #region Forming & Validating ExchangeRate
                        // A parsable rate is padded, an unparsable one goes to the dialog, the
                        // same as in the grouped path.
                        if (dt.Columns.Contains("ExchangeRate") && Drow["ExchangeRate"].ToString() != string.Empty)
                        {
                            decimal numchk = 0;
                            if (!decimal.TryParse(Drow["ExchangeRate"].ToString(), out numchk))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This ExchangeRate( " + Drow["ExchangeRate"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        OnlineEntryAdd.ExchangeRate = Drow["ExchangeRate"].ToString();
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlineEntryAdd.ExchangeRate = Drow["ExchangeRate"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.ExchangeRate = Drow["ExchangeRate"].ToString();
                                }
                            }
                            else
                            {
                                // For example "0.75" becomes "00000000.750000".
                                OnlineEntryAdd.ExchangeRate = string.Format("{0:00000000.000000}", Convert.ToDouble(Drow["ExchangeRate"].ToString()));
                            }
                        }
                        #endregion

                        #region Forming & Validating EmailStatus
                        // Email status text, limited to 10 characters.
                        if (dt.Columns.Contains("EmailStatus") && Drow["EmailStatus"].ToString() != string.Empty)
                        {
                            if (Drow["EmailStatus"].ToString().Length > 10)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This EmailStatus (" + Drow["EmailStatus"].ToString() + ") is exceeded maximum length of quickbooks. If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        OnlineEntryAdd.EmailStatus = Drow["EmailStatus"].ToString().Substring(0, 10);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlineEntryAdd.EmailStatus = Drow["EmailStatus"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.EmailStatus = Drow["EmailStatus"].ToString();
                                }
                            }
                            else
                            {
                                OnlineEntryAdd.EmailStatus = Drow["EmailStatus"].ToString();
                            }
                        }
                        #endregion

                        #region Forming & Validating BillEmail
                        // Billing email text, limited to 100 characters, with no format check.
                        if (dt.Columns.Contains("BillEmail") && Drow["BillEmail"].ToString() != string.Empty)
                        {
                            if (Drow["BillEmail"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This BillEmail (" + Drow["BillEmail"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        OnlineEntryAdd.BillEmail = Drow["BillEmail"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlineEntryAdd.BillEmail = Drow["BillEmail"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.BillEmail = Drow["BillEmail"].ToString();
                                }
                            }
                            else
                            {
                                OnlineEntryAdd.BillEmail = Drow["BillEmail"].ToString();
                            }
                        }
                        #endregion                      

                        #region Forming & Validating LinePaymentAmount
                        // The amount for this payment's single line, checked as a number in the
                        // current culture.
                        if (dt.Columns.Contains("LinePaymentAmount") && Drow["LinePaymentAmount"].ToString() != string.Empty)
                        {
                            decimal numchk = 0;
                            if (!decimal.TryParse(Drow["LinePaymentAmount"].ToString(), out numchk))
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This LinePaymentAmount( " + Drow["LinePaymentAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        OnlineLineAdd.LineAmount = Drow["LinePaymentAmount"].ToString();
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlineLineAdd.LineAmount = Drow["LinePaymentAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineLineAdd.LineAmount = Drow["LinePaymentAmount"].ToString();
                                }
                            }
                            else
                            {
                                // A valid amount such as "1200" is stored as "00001200.000000".
                                OnlineLineAdd.LineAmount = string.Format("{0:00000000.000000}", Convert.ToDouble(Drow["LinePaymentAmount"].ToString()));
                            }
                        }
                        #endregion

                        #region Forming & Validating LinkedTxn
                        // The invoice this payment's line applies to. An empty cell leaves
                        // Applytobillref null.
                        Linkedtxn OnlineLinkedTxn = new Linkedtxn();
                        if (dt.Columns.Contains("ApplytoInvoiceRef") && Drow["ApplytoInvoiceRef"].ToString() != string.Empty)
                        {
                            if (Drow["ApplytoInvoiceRef"].ToString().Length > 100)
                            {

                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This ApplytoInvoiceRef (" + Drow["ApplytoInvoiceRef"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        OnlineLinkedTxn.Applytobillref = Drow["ApplytoInvoiceRef"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlineLinkedTxn.Applytobillref = Drow["ApplytoInvoiceRef"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineLinkedTxn.Applytobillref = Drow["ApplytoInvoiceRef"].ToString();
                                }
                            }
                            else
                            {
                                OnlineLinkedTxn.Applytobillref = Drow["ApplytoInvoiceRef"].ToString();
                            }
                        }
                        // Only a row with an invoice reference or an amount gets a line. The
                        // linked transaction is attached to the line even if it holds no
                        // reference.
                        if ((OnlineLinkedTxn.Applytobillref != null) || (OnlineLineAdd.LineAmount != null))
                        {
                            OnlineLineAdd.LinkedTxn.Add(OnlineLinkedTxn);
                            OnlineEntryAdd.Line.Add(OnlineLineAdd);
                        } 
                        #endregion

                        #region Forming ProcessPayment
                        // ProcessPayment text, with the 4000-character limit and truncation under
                        // Ignore.
                        if (dt.Columns.Contains("ProcessPayment") && Drow["ProcessPayment"].ToString() != string.Empty)
                        {
                            if (Drow["ProcessPayment"].ToString().Length > 4000)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This ProcessPayment (" + Drow["ProcessPayment"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        OnlineEntryAdd.ProcessPayment = Drow["ProcessPayment"].ToString().Substring(0, 4000);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlineEntryAdd.ProcessPayment = Drow["ProcessPayment"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.ProcessPayment = Drow["ProcessPayment"].ToString();
                                }
                            }
                            else
                            {
                                OnlineEntryAdd.ProcessPayment = Drow["ProcessPayment"].ToString();
                            }
                        }
                        #endregion

                        #region Forming & Validating UnappliedAmt
                        // The unapplied amount is stored as text, checked only against 100
                        // characters.
                        if (dt.Columns.Contains("UnappliedAmt") && Drow["UnappliedAmt"].ToString() != string.Empty)
                        {
                            if (Drow["UnappliedAmt"].ToString().Length > 100)
                            {
                                if (!isIgnoreAll)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This UnappliedAmt (" + Drow["UnappliedAmt"].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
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
                                        OnlineEntryAdd.UnappliedAmt = Drow["UnappliedAmt"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        OnlineEntryAdd.UnappliedAmt = Drow["UnappliedAmt"].ToString();
                                    }
                                }
                                else
                                {
                                    OnlineEntryAdd.UnappliedAmt = Drow["UnappliedAmt"].ToString();
                                }
                            }
                            else
                            {
                                OnlineEntryAdd.UnappliedAmt = Drow["UnappliedAmt"].ToString();
                            }
                        }
                        #endregion
                        // Each standalone payment is added here once all its checks have finished.
                        // A Cancel at an earlier check skips the row, so it never reaches this
                        // line.
                        PaymntEntryCollections.Add(OnlineEntryAdd);
                    }
                }
                else
                {
                    // Reached when the background worker has a pending cancellation. The partial
                    // collection is discarded and the caller gets null.
                    return null;
                }

            }
            // Every row was processed without a No answer or a cancellation. The collection may
            // still be empty if every row was blank or cancelled.
            return PaymntEntryCollections;
        }
        #endregion
       
        #endregion

       

    }
}
