/*
 * Turns the rows of an imported table into QuickBooks Online recurring-transaction entries, with
 * one entry for each distinct document number. ImportOnlineRecurringData walks the rows, reports
 * progress through the importer form's background worker, and skips rows that are entirely blank.
 * It copies the template, recurrence, schedule, currency and customer cells into an entry and asks
 * the user what to do when a value is too long. It then fetches the existing invoice, bill, sales
 * receipt or journal entry with that document number through CommonUtilities and copies its Id and
 * lines into the entry. The isIgnoreAll flag lasts for the whole run, and a No answer or a missing
 * source transaction makes the call return null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using System.Threading;
using System.ComponentModel;
using System.Data;
using DataProcessingBlocks;
using EDI.Constant;
using OnlineEntities;
namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Holds the row-to-entry conversion and the isIgnoreAll flag that the length prompts read and
    /// set. Callers can use the shared instance from GetInstance or create their own through the
    /// public constructor. ImportOnlineRecurringData resets the flags at the start of each call.
    /// </summary>
    public class ImportOnlineRecurringEntry
    {
        /// <summary>
        /// Created lazily by GetInstance. Once it is set, the same object is returned for the rest
        /// of the process.
        /// </summary>
        private static ImportOnlineRecurringEntry m_ImportOnlineRecurringEntry;
        /// <summary>
        /// Set to true when the user answers Abort to any length prompt. While it is true,
        /// over-length DocNumber, template name, RecurType, currency and customer values are kept
        /// whole, and no further prompts appear in this or any later row of the same call.
        /// </summary>
        public bool isIgnoreAll = false;
        public bool isQuit = false;

        public ImportOnlineRecurringEntry()
        {
        }
        /// <summary>
        /// Returns the shared instance. It is created on the first call, and every later call
        /// returns that same object.
        /// </summary>
        public static ImportOnlineRecurringEntry GetInstance()
        {
            if (m_ImportOnlineRecurringEntry == null)
            {
                m_ImportOnlineRecurringEntry = new ImportOnlineRecurringEntry();
            }
            return m_ImportOnlineRecurringEntry;
        }
        /// <summary>
        /// Builds one entry for each distinct DocNumber value in dt and returns the collection. It
        /// returns null when the user answers No to a length prompt or when the source transaction
        /// for an invoice, bill, sales receipt or journal entry row cannot be found. Either way,
        /// entries already built from earlier rows are dropped as well. Rows are only turned into
        /// entries when the table has a DocNumber column. The attribute makes the JIT compile this
        /// method without optimizations.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public OnlineRecurringQBEntryCollection ImportOnlineRecurringData(DataTable dt, ref string logDirectory)
        {
            // The collection is both the result and the lookup table for repeated doc numbers.
            // Each row's entry becomes visible to later rows once it is added at the end of that
            // row's block.
            OnlineRecurringQBEntryCollection oqbEntryCol = new OnlineRecurringQBEntryCollection();
            // Both flags start cleared on every call, so an Abort answer given during a previous
            // import does not silence the prompts in this one.
            isIgnoreAll = false;
            isQuit = false;
            // i is the 1-based number of the current row. It counts every row reached before
            // cancellation, including blank rows and rows whose DocNumber repeats an earlier one.
            int i = 1; // TO REPORT THE PROGRESS
            // The form named TransactionImporter must be open. If it is not, the as cast yields
            // null, and reading backgroundWorkerProcessLoader throws a NullReferenceException
            // before any row is handled. The worker serves for both progress reports and the
            // cancellation check.
            BackgroundWorker bckworker = (Application.OpenForms["TransactionImporter"] as TransactionImporter.TransactionImporter).backgroundWorkerProcessLoader;
            foreach (DataRow dr in dt.Rows)
            {
                // Once cancellation is requested, each remaining row is passed over without any
                // work. The method then returns the entries built so far, not null.
                if (!bckworker.CancellationPending)
                {
                    // Waits 100 ms on every row, so a table of 50 rows takes at least 5 seconds
                    // even before any online lookups.
                    Thread.Sleep(100);

                    // Integer percentage of the rows reached. With 8 rows, row 3 reports 300 / 8 =
                    // 37 and row 8 reports 100. Rows.Count is at least 1 inside the loop, so the
                    // division never sees zero.
                    bckworker.ReportProgress((i * 100) / dt.Rows.Count);
                    // Publishes text such as "3 of 8 records" on the shared CommonUtilities
                    // instance, where other code can read it.
                    CommonUtilities.GetInstance().ValidateRowCount = i + " of " + dt.Rows.Count + " records";
                    i++;

                    try
                    {
                        // Flag ends true only when every cell is DBNull. Each null cell raises
                        // NullCount, and Flag is pushed back to false until NullCount reaches the
                        // column count. With 3 columns that are all null, NullCount goes 1, 2, 3,
                        // Flag stays true after the last one, and the row is skipped. A cell
                        // holding an empty string is not DBNull, so such a row is still processed.
                        int NullCount = 0; bool Flag = false;
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            Flag = dr.IsNull(dt.Columns[j]);
                            if (Flag)
                            {
                                NullCount = NullCount + 1;
                                if (NullCount != dt.Columns.Count)
                                {
                                    Flag = false;
                                }
                            }
                        }
                        // A table with no columns never enters the loop, so Flag stays false and
                        // the row is not skipped here. If the check throws, the empty catch below
                        // lets the row go on to normal processing.
                        if (Flag && NullCount == dt.Columns.Count) continue;
                    }
                    catch
                    {
                    }

                    string errorMessage = string.Empty;
                    // This placeholder is replaced by the lookup below. If the table has no
                    // DocNumber column, the row produces nothing, because all of the building
                    // happens inside that branch.
                    OnlineRecurringQBEntry oQBEntry = new OnlineRecurringQBEntry();

                    #region Recurring Transaction Header
                    if (dt.Columns.Contains(OnlineRecurringHeaders.DocNumber.ToString()))
                    {
                        // A new entry is built only when the lookup returns null. When the lookup
                        // returns an entry, the test below fails and the rest of this row is
                        // ignored, so the template, schedule, currency and customer come from the
                        // first row that built the entry.
                        oQBEntry = oqbEntryCol.FindInvoiceNumberEntry(dr[OnlineRecurringHeaders.DocNumber.ToString()].ToString());
                        if (oQBEntry == null)
                        {
                            oQBEntry = new OnlineRecurringQBEntry();

                            #region InvoiceAdd

                            // An empty DocNumber cell leaves DocNumber unset on the entry, but the
                            // rest of the entry is still built and looked up.
                            if (dt.Columns.Contains(OnlineRecurringHeaders.DocNumber.ToString()) && dr[OnlineRecurringHeaders.DocNumber.ToString()].ToString() != string.Empty)
                            {
                                // The limit here is 21 characters. Each answer is handled the same
                                // way for every field: Cancel skips this row only, No abandons the
                                // whole import and returns null, Ignore keeps the first 21
                                // characters, and Abort keeps the full value and sets isIgnoreAll.
                                // Any other answer leaves DocNumber unset. For example, a
                                // 25-character number answered with Ignore is stored as its first
                                // 21 characters.
                                if (dr[OnlineRecurringHeaders.DocNumber.ToString()].ToString().Length > 21)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgRes = CommonUtilities.ShowMessage("This " + OnlineRecurringHeaders.DocNumber.ToString() + " (" + dr[OnlineRecurringHeaders.DocNumber.ToString()].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        // The DialogResult is converted to its enum name before
                                        // comparison, so DialogResult.Ignore becomes the text
                                        // "Ignore".
                                        if (Convert.ToString(dlgRes) == "Cancel")
                                        {
                                            // continue moves to the next row of dt, and nothing
                                            // from this row is added to the collection.
                                            continue;
                                        }
                                        else if (Convert.ToString(dlgRes) == "No")
                                        {
                                            // Returning null here throws away every entry built
                                            // from earlier rows, not just this one.
                                            return null;
                                        }
                                        else if (Convert.ToString(dlgRes) == "Ignore")
                                        {
                                            // Substring(0, 21) cannot throw here, because the
                                            // length was just checked to exceed 21.
                                            oQBEntry.DocNumber = dr[OnlineRecurringHeaders.DocNumber.ToString()].ToString().Substring(0, 21);
                                        }
                                        else if (Convert.ToString(dlgRes) == "Abort")
                                        {
                                            // From here on, every over-length value in this row
                                            // and in later rows is kept whole without a prompt.
                                            isIgnoreAll = true;
                                            oQBEntry.DocNumber = dr[OnlineRecurringHeaders.DocNumber.ToString()].ToString();
                                        }

                                    }
                                    else
                                    {
                                        // Because isIgnoreAll is set, the over-length value is
                                        // stored untruncated.
                                        oQBEntry.DocNumber = dr[OnlineRecurringHeaders.DocNumber.ToString()].ToString();
                                    }
                                }
                                else
                                {
                                    oQBEntry.DocNumber = dr[OnlineRecurringHeaders.DocNumber.ToString()].ToString();
                                }
                            }
                            

                            // A RecurringInfo is attached to every new entry. When the table has
                            // no TemplateName column, it stays empty.
                            OnlineEntities.RecurringInfo recurringInfo = new OnlineEntities.RecurringInfo();

                            // Everything through the schedule region is nested inside this test.
                            // Without a TemplateName column, RecurType, TxnType, Active and the
                            // schedule are never read, so TransType stays unset and none of the
                            // source lookups further down can match.
                            if (dt.Columns.Contains(OnlineRecurringHeaders.TemplateName.ToString()))
                            {

                                if (dr[OnlineRecurringHeaders.TemplateName.ToString()].ToString() != string.Empty)
                                {
                                    // Template names use a 2000-character limit with the same
                                    // answer handling as DocNumber. Ignore keeps the first 2000
                                    // characters.
                                    if (dr[OnlineRecurringHeaders.TemplateName.ToString()].ToString().Length > 2000)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dlgRes = CommonUtilities.ShowMessage("This Recur" + OnlineRecurringHeaders.TemplateName.ToString() + " (" + dr[OnlineRecurringHeaders.TemplateName.ToString()].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(dlgRes) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(dlgRes) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(dlgRes) == "Ignore")
                                            {
                                                recurringInfo.RecurringName = dr[OnlineRecurringHeaders.TemplateName.ToString()].ToString().Substring(0, 2000);
                                            }
                                            else if (Convert.ToString(dlgRes) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                recurringInfo.RecurringName = dr[OnlineRecurringHeaders.TemplateName.ToString()].ToString();
                                            }
                                        }
                                        else
                                        {
                                            recurringInfo.RecurringName = dr[OnlineRecurringHeaders.TemplateName.ToString()].ToString();
                                        }
                                    }
                                    else
                                    {
                                        recurringInfo.RecurringName = dr[OnlineRecurringHeaders.TemplateName.ToString()].ToString();
                                    }
                                }
                                // Unlike the template name, RecurType is copied even when the cell
                                // is empty. A DBNull cell becomes an empty string through
                                // ToString.
                                if (dt.Columns.Contains(OnlineRecurringHeaders.RecurType.ToString()))
                                {
                                    if (dr[OnlineRecurringHeaders.RecurType.ToString()].ToString().Length > 2000)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dlgRes = CommonUtilities.ShowMessage("This " + OnlineRecurringHeaders.RecurType.ToString() + " (" + dr[OnlineRecurringHeaders.RecurType.ToString()].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(dlgRes) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(dlgRes) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(dlgRes) == "Ignore")
                                            {
                                                recurringInfo.RecurType = dr[OnlineRecurringHeaders.RecurType.ToString()].ToString().Substring(0, 2000);
                                            }
                                            else if (Convert.ToString(dlgRes) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                recurringInfo.RecurType = dr[OnlineRecurringHeaders.RecurType.ToString()].ToString();
                                            }
                                        }
                                        else
                                        {
                                            recurringInfo.RecurType = dr[OnlineRecurringHeaders.RecurType.ToString()].ToString();
                                        }
                                    }
                                    else
                                    {
                                        recurringInfo.RecurType = dr[OnlineRecurringHeaders.RecurType.ToString()].ToString();
                                    }
                                }
                                if (dt.Columns.Contains(OnlineRecurringHeaders.TxnType.ToString()))
                                {
                                    // TxnType is copied verbatim and later compared
                                    // case-sensitively with "Invoice", "Bill", "Sales Receipt" and
                                    // "Journal Entry". Any other spelling, such as "invoice",
                                    // skips every source lookup and leaves the entry with no
                                    // copied lines and no RecurDataRef value.
                                    oQBEntry.TransType = dr[OnlineRecurringHeaders.TxnType.ToString()].ToString();
                                }

                                if (dt.Columns.Contains(OnlineRecurringHeaders.Active.ToString()))
                                {
                                    // Active is stored as the raw cell text, with no conversion to
                                    // a boolean.
                                    recurringInfo.Active = dr[OnlineRecurringHeaders.Active.ToString()].ToString();
                                }

                                #region ScheduleInfo

                                // Each schedule field is copied as raw text when its column
                                // exists. No dates or numbers are parsed here, and a DBNull cell
                                // becomes an empty string.
                                OnlineEntities.ScheduleInfo scheduleInfo = new OnlineEntities.ScheduleInfo();

                                if (dt.Columns.Contains(OnlineRecurringHeaders.NumInterval.ToString()))
                                {
                                    scheduleInfo.NumInterval = dr[OnlineRecurringHeaders.NumInterval.ToString()].ToString();
                                }
                                if (dt.Columns.Contains(OnlineRecurringHeaders.NextDate.ToString()))
                                {
                                    scheduleInfo.NextDate = dr[OnlineRecurringHeaders.NextDate.ToString()].ToString();
                                }
                                if (dt.Columns.Contains(OnlineRecurringHeaders.StartDate.ToString()))
                                {
                                    scheduleInfo.StartDate = dr[OnlineRecurringHeaders.StartDate.ToString()].ToString();
                                }
                                if (dt.Columns.Contains(OnlineRecurringHeaders.DayOfMonth.ToString()))
                                {
                                    scheduleInfo.DayOfMonth = dr[OnlineRecurringHeaders.DayOfMonth.ToString()].ToString();
                                }
                                if (dt.Columns.Contains(OnlineRecurringHeaders.PreviousDate.ToString()))
                                {
                                    scheduleInfo.PreviousDate = dr[OnlineRecurringHeaders.PreviousDate.ToString()].ToString();
                                }
                                if (dt.Columns.Contains(OnlineRecurringHeaders.IntervalType.ToString()))
                                {
                                    scheduleInfo.IntervalType = dr[OnlineRecurringHeaders.IntervalType.ToString()].ToString();
                                }
                                if (dt.Columns.Contains(OnlineRecurringHeaders.MaxOccurences.ToString()))
                                {
                                    scheduleInfo.MaxOccuranmace = dr[OnlineRecurringHeaders.MaxOccurences.ToString()].ToString();
                                }
                                if (dt.Columns.Contains(OnlineRecurringHeaders.MonthOfYear.ToString()))
                                {
                                    scheduleInfo.MonthOfYear = dr[OnlineRecurringHeaders.MonthOfYear.ToString()].ToString();
                                }
                                if (dt.Columns.Contains(OnlineRecurringHeaders.DayOfWeek.ToString()))
                                {
                                    scheduleInfo.DayOfWeek = dr[OnlineRecurringHeaders.DayOfWeek.ToString()].ToString();
                                }
                                if (dt.Columns.Contains(OnlineRecurringHeaders.WeekOfMonth.ToString()))
                                {
                                    scheduleInfo.WeekOfMonth = dr[OnlineRecurringHeaders.WeekOfMonth.ToString()].ToString();
                                }
                                if (dt.Columns.Contains(OnlineRecurringHeaders.DaysBefore.ToString()))
                                {
                                    scheduleInfo.DaysBefore = dr[OnlineRecurringHeaders.DaysBefore.ToString()].ToString();
                                }
                                if (dt.Columns.Contains(OnlineRecurringHeaders.RemindDays.ToString()))
                                {
                                    scheduleInfo.RemindDays = dr[OnlineRecurringHeaders.RemindDays.ToString()].ToString();
                                }
                                if (dt.Columns.Contains(OnlineRecurringHeaders.EndDate.ToString()))
                                {
                                    scheduleInfo.EndDate = dr[OnlineRecurringHeaders.EndDate.ToString()].ToString();
                                }
                                // scheduleInfo was created just above, so this test always passes
                                // and the schedule is always attached inside this branch, even
                                // when every field is unset.
                                if (scheduleInfo != null)
                                {
                                    recurringInfo.ScheduleInfo = scheduleInfo;
                                }
                                #endregion
                            }

                            if (recurringInfo != null)
                            {
                                oQBEntry.RecurringInfoRef = recurringInfo;
                            }

                           
                            #region Currency

                            // The currency reference is attached only when the CurrencyRef column
                            // exists. If the cell is empty, it is still attached, with its Name
                            // unset.
                            OnlineEntities.CurrencyRef currencyRef = new OnlineEntities.CurrencyRef();

                            if (dt.Columns.Contains(OnlineRecurringHeaders.CurrencyRef.ToString()))
                            {
                                if (dr[OnlineRecurringHeaders.CurrencyRef.ToString()].ToString() != string.Empty)
                                {
                                    // Currency values use a 20-character limit. Ignore keeps the
                                    // first 20 characters, and the other answers behave as they do
                                    // for DocNumber.
                                    if (dr[OnlineRecurringHeaders.CurrencyRef.ToString()].ToString().Length > 20)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            DialogResult dlgRes = CommonUtilities.ShowMessage("This " + OnlineRecurringHeaders.CurrencyRef.ToString() + " (" + dr[OnlineRecurringHeaders.CurrencyRef.ToString()].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                            if (Convert.ToString(dlgRes) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(dlgRes) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(dlgRes) == "Ignore")
                                            {
                                                currencyRef.Name = dr[OnlineRecurringHeaders.CurrencyRef.ToString()].ToString().Substring(0, 20);
                                            }
                                            else if (Convert.ToString(dlgRes) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                currencyRef.Name = dr[OnlineRecurringHeaders.CurrencyRef.ToString()].ToString();
                                            }
                                        }
                                        else
                                        {
                                            currencyRef.Name = dr[OnlineRecurringHeaders.CurrencyRef.ToString()].ToString();
                                        }
                                    }
                                    else
                                    {
                                        currencyRef.Name = dr[OnlineRecurringHeaders.CurrencyRef.ToString()].ToString();
                                    }
                                }
                                if (currencyRef != null)
                                {
                                    oQBEntry.CurrencyRefRef = currencyRef;
                                }
                            }

                            #endregion

                            #region Customer

                            // Customer names come from the EntityName column and use a
                            // 100-character limit. Ignore keeps the first 100 characters, and the
                            // other answers behave as they do for DocNumber.
                            OnlineEntities.CustomerRef custRef = new OnlineEntities.CustomerRef();
                            if (dt.Columns.Contains(OnlineRecurringHeaders.EntityName.ToString()) && dr[OnlineRecurringHeaders.EntityName.ToString()].ToString() != string.Empty)
                            {
                                if (dr[OnlineRecurringHeaders.EntityName.ToString()].ToString().Length > 100)
                                {
                                    if (!isIgnoreAll)
                                    {
                                        DialogResult dlgRes = CommonUtilities.ShowMessage("This CustomerRef" + OnlineRecurringHeaders.DisplayName.ToString() + " (" + dr[OnlineRecurringHeaders.EntityName.ToString()].ToString() + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                        if (Convert.ToString(dlgRes) == "Cancel")
                                        {
                                            continue;
                                        }
                                        else if (Convert.ToString(dlgRes) == "No")
                                        {
                                            return null;
                                        }
                                        else if (Convert.ToString(dlgRes) == "Ignore")
                                        {
                                            custRef.Name = dr[OnlineRecurringHeaders.EntityName.ToString()].ToString().Substring(0, 100);
                                        }
                                        else if (Convert.ToString(dlgRes) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            custRef.Name = dr[OnlineRecurringHeaders.EntityName.ToString()].ToString();
                                        }

                                    }
                                    else
                                    {
                                        custRef.Name = dr[OnlineRecurringHeaders.EntityName.ToString()].ToString();
                                    }
                                }
                                else
                                {
                                    custRef.Name = dr[OnlineRecurringHeaders.EntityName.ToString()].ToString();
                                }
                            }
                            // The customer is added only when a name was set. A missing column, an
                            // empty cell or an unmatched dialog answer adds no customer.
                            if (custRef.Name!=null)
                            {
                                oQBEntry.CustomerRef.Add(custRef);
                            }
                            // Invoice, bill and sales receipt lookups run only when both the
                            // DocNumber and EntityName columns exist. They use the raw, trimmed
                            // cell text, not the possibly truncated values stored on the entry, so
                            // a 25-character doc number answered with Ignore is still looked up in
                            // full.
                            if(dt.Columns.Contains(OnlineRecurringHeaders.DocNumber.ToString()) && dt.Columns.Contains(OnlineRecurringHeaders.EntityName.ToString()))
                            {
                                string DocNumber = dr[OnlineRecurringHeaders.DocNumber.ToString()].ToString();
                                string CustomerRef1 = dr[OnlineRecurringHeaders.EntityName.ToString()].ToString();
                                string CustomerRef2 = "";
                                int count = 0;
                                // Invoices are matched by customer. The customer name is resolved
                                // to an Id first, and then the invoice is found by doc number
                                // together with that Id.
                                if (oQBEntry.TransType=="Invoice")
                                {
                                    // Task.Run(...).Result blocks this worker thread until the
                                    // online query finishes. An exception from the query surfaces
                                    // here as an AggregateException and is not caught anywhere in
                                    // this method.
                                    var result = Task.Run(async () => await CommonUtilities.GetCustomerExistsInOnlineQBO(CustomerRef1.Trim())).Result;
                                    // When several customers match, the loop leaves CustomerRef2
                                    // holding the Id of the last one. With no match it stays
                                    // empty, and the import stops below.
                                    foreach (var item in result)
                                    {
                                        CustomerRef2 = item.Id;
                                    }
                                    if (CustomerRef2 != "")
                                    {
                                        var InvoiceDetails = Task.Run(async () => await CommonUtilities.GetInvoiceExistsInOnlineQBO(DocNumber.Trim(), CustomerRef2));
                                        // Only the first invoice returned is used. count rises
                                        // after it, so any later matches are passed over.
                                        if(InvoiceDetails.Result.Count > 0)
                                        {
                                            foreach (Intuit.Ipp.Data.Invoice _invoice in InvoiceDetails.Result)
                                            {
                                                if(count == 0)
                                                {
                                                    // The source invoice's Id is stored as the entry's
                                                    // RecurDataRef value.
                                                    oQBEntry.RecurDataRef.Value = _invoice.Id.ToString();
                                                    OnlineEntities.ItemRef CustItems = new OnlineEntities.ItemRef();
                                                    OnlineEntities.TaxCodeRef taxcode= new OnlineEntities.TaxCodeRef();
                                                    foreach (var line in _invoice.Line)
                                                    {
                                                        OnlineEntities.SalesItemLineDetail ItemLineDetail = new OnlineEntities.SalesItemLineDetail();
                                                        OnlineEntities.Line _Line = new OnlineEntities.Line();
                                                        // Lines without an Id or without a detail object are
                                                        // not copied.
                                                        if (line.Id != null && line.AnyIntuitObject != null)
                                                        {
                                                            try
                                                            {
                                                                // A detail of another type makes this cast throw.
                                                                // The empty catch swallows it, and the line is left
                                                                // out of the template.
                                                                Intuit.Ipp.Data.SalesItemLineDetail lineItemDetail = (Intuit.Ipp.Data.SalesItemLineDetail)line.AnyIntuitObject;
                                                                if (lineItemDetail!=null)
                                                                {
                                                                    // A null Description passes this test and is copied
                                                                    // as null. Only an empty string is left out.
                                                                    if (line.Description!=string.Empty)
                                                                    {
                                                                        _Line.LineDescription = line.Description;

                                                                    }
                                                                    if (line.Amount!=null)
                                                                    {
                                                                        _Line.LineAmount = line.Amount.ToString();

                                                                    }
                                                                    if (line.DetailType!=null)
                                                                    {
                                                                        _Line.LineDetailType = line.DetailType.ToString();

                                                                    }
                                                                    // The item's name goes to Name, and its reference
                                                                    // Value is stored in SKU.
                                                                    if (lineItemDetail.ItemRef != null)
                                                                    {
                                                                        CustItems = new OnlineEntities.ItemRef()
                                                                        {
                                                                            Name = lineItemDetail.ItemRef.name,
                                                                            SKU = lineItemDetail.ItemRef.Value
                                                                        };
                                                                        ItemLineDetail.ItemRef.Add(CustItems);
                                                                    }
                                                                    if(lineItemDetail.Qty != null)
                                                                    {
                                                                        // For sales lines the quantity goes to LineQty. The
                                                                        // bill branch writes it to Qty instead.
                                                                        ItemLineDetail.LineQty = lineItemDetail.Qty.ToString();
                                                                    }
                                                                    _Line.SalesItemLineDetail.Add(ItemLineDetail);
                                                                    oQBEntry.Line.Add(_Line);
                                                                }
                                                               
                                                            }
                                                            catch (Exception ioe)
                                                            {
                                                            }
                                                        }
                                                    }
                                                    count = count + 1;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A missing invoice aborts the entire import. The
                                            // message is shown and null is returned, dropping
                                            // every entry built so far.
                                            MessageBox.Show("'The transaction'" + DocNumber.Trim() + "' for '" + CustomerRef1 + "' you want to make recurring does not exist in QuickBooks'");
                                            return null;
                                        }
                                    }
                                    else
                                    {
                                        // Reached when no customer matched the EntityName value.
                                        // It shows the same message and returns the same null as a
                                        // missing invoice.
                                        MessageBox.Show("'The transaction'" + DocNumber.Trim() + "' for '" + CustomerRef1 + "' you want to make recurring does not exist in QuickBooks'");
                                        return null;
                                    }
                                }
                                else if (oQBEntry.TransType == "Bill")
                                {
                                    // Bills are looked up by doc number alone. The EntityName
                                    // value appears only in the failure message. Only the first
                                    // bill returned is used.
                                    var BillDetails = Task.Run(async () => await CommonUtilities.GetBillDetailsExistsInOnlineQBO(DocNumber.Trim()));
                                    if (BillDetails.Result.Count > 0)
                                    {
                                        foreach (var bill in BillDetails.Result)
                                        {
                                            if (count==0)
                                            {
                                                oQBEntry.RecurDataRef.Value = bill.Id.ToString();
                                                OnlineEntities.ItemRef CustItems = new OnlineEntities.ItemRef();
                                                OnlineEntities.TaxCodeRef taxcode = new OnlineEntities.TaxCodeRef();
                                                foreach (var line in bill.Line)
                                                {
                                                    OnlineEntities.ItemBasedExpenseLineDetail ItemLineDetail = new OnlineEntities.ItemBasedExpenseLineDetail();
                                                    OnlineEntities.Line _Line = new OnlineEntities.Line();
                                                    if (line.Id != null && line.AnyIntuitObject != null)
                                                    {
                                                        try
                                                        {
                                                            // Bill lines that are not item-based expense lines
                                                            // fail this cast. The failure is swallowed, and the
                                                            // line is left out of the template.
                                                            Intuit.Ipp.Data.ItemBasedExpenseLineDetail lineItemDetail = (Intuit.Ipp.Data.ItemBasedExpenseLineDetail)line.AnyIntuitObject;
                                                            if (lineItemDetail != null)
                                                            {
                                                                
                                                                if (line.Description != string.Empty)
                                                                {
                                                                    _Line.LineDescription = line.Description;

                                                                }
                                                                if (line.Amount != null)
                                                                {
                                                                    _Line.LineAmount = line.Amount.ToString();

                                                                }
                                                                if (line.DetailType != null)
                                                                {
                                                                    _Line.LineDetailType = line.DetailType.ToString();

                                                                }
                                                                if (lineItemDetail.ItemRef != null)
                                                                {
                                                                    CustItems = new OnlineEntities.ItemRef()
                                                                    {
                                                                        Name = lineItemDetail.ItemRef.name,
                                                                        SKU = lineItemDetail.ItemRef.Value
                                                                    };
                                                                    ItemLineDetail.ItemRef.Add(CustItems);
                                                                }
                                                                if (lineItemDetail.Qty != null)
                                                                {
                                                                    // Each copied bill line carries one
                                                                    // ItemBasedExpenseLineDetail, and its quantity is
                                                                    // stored in Qty rather than LineQty.
                                                                    ItemLineDetail.Qty = lineItemDetail.Qty.ToString();
                                                                }
                                                                _Line.ItemBasedExpenseLineDetail.Add(ItemLineDetail);
                                                                oQBEntry.Line.Add(_Line);
                                                            }

                                                        }
                                                        catch (Exception ioe)
                                                        {
                                                        }
                                                    }
                                                }
                                                count = count + 1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show("'The transaction'" + DocNumber.Trim() + "' for '" + CustomerRef1 + "' you want to make recurring does not exist in QuickBooks'");
                                        return null;
                                    }
                                }
                                else if (oQBEntry.TransType == "Sales Receipt")
                                {
                                    // Sales receipts are matched by doc number alone. Only the
                                    // first receipt is used, and its lines are copied the same way
                                    // as invoice lines.
                                    var SalesReceiptDetails = Task.Run(async () => await CommonUtilities.GetSalesReceiptDetailsExistsInOnlineQBO(DocNumber.Trim()));
                                    if (SalesReceiptDetails.Result.Count > 0)
                                    {
                                        foreach (var salesreceipt in SalesReceiptDetails.Result)
                                        {
                                            if (count == 0)
                                            {
                                                oQBEntry.RecurDataRef.Value = salesreceipt.Id.ToString();
                                                OnlineEntities.ItemRef CustItems = new OnlineEntities.ItemRef();
                                                OnlineEntities.TaxCodeRef taxcode = new OnlineEntities.TaxCodeRef();
                                                foreach (var line in salesreceipt.Line)
                                                {
                                                    OnlineEntities.SalesItemLineDetail ItemLineDetail = new OnlineEntities.SalesItemLineDetail();
                                                    OnlineEntities.Line _Line = new OnlineEntities.Line();
                                                    if (line.Id != null && line.AnyIntuitObject != null)
                                                    {
                                                        try
                                                        {
                                                            // As with invoices, a line whose detail is not a
                                                            // SalesItemLineDetail throws on this cast. The catch
                                                            // below swallows the exception, and the line is left
                                                            // out.
                                                            Intuit.Ipp.Data.SalesItemLineDetail lineItemDetail = (Intuit.Ipp.Data.SalesItemLineDetail)line.AnyIntuitObject;
                                                            if (lineItemDetail != null)
                                                            {

                                                                if (line.Description != string.Empty)
                                                                {
                                                                    _Line.LineDescription = line.Description;

                                                                }
                                                                if (line.Amount != null)
                                                                {
                                                                    _Line.LineAmount = line.Amount.ToString();

                                                                }
                                                                if (line.DetailType != null)
                                                                {
                                                                    _Line.LineDetailType = line.DetailType.ToString();

                                                                }
                                                                if (lineItemDetail.ItemRef != null)
                                                                {
                                                                    CustItems = new OnlineEntities.ItemRef()
                                                                    {
                                                                        Name = lineItemDetail.ItemRef.name,
                                                                        SKU = lineItemDetail.ItemRef.Value
                                                                    };
                                                                    ItemLineDetail.ItemRef.Add(CustItems);
                                                                }
                                                                if (lineItemDetail.Qty != null)
                                                                {
                                                                    ItemLineDetail.LineQty = lineItemDetail.Qty.ToString();
                                                                }
                                                                _Line.SalesItemLineDetail.Add(ItemLineDetail);
                                                                oQBEntry.Line.Add(_Line);
                                                            }

                                                        }
                                                        catch (Exception ioe)
                                                        {
                                                        }
                                                    }
                                                }
                                                count = count + 1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show("'The transaction'" + DocNumber.Trim() + "' for '" + CustomerRef1 + "' you want to make recurring does not exist in QuickBooks'");
                                        return null;
                                    }
                                }
                            }
                            // The journal entry lookup needs only the DocNumber column, not
                            // EntityName, and it runs after the customer block above. For the
                            // other three transaction types, this block does nothing.
                            if (dt.Columns.Contains(OnlineRecurringHeaders.DocNumber.ToString()))
                            {
                                string DocNumber = dr[OnlineRecurringHeaders.DocNumber.ToString()].ToString();
                                int count = 0;
                                if (oQBEntry.TransType == "Journal Entry")
                                {
                                    // Only the first journal entry returned is used, and its Id
                                    // becomes the RecurDataRef value.
                                    var JournalDetails = Task.Run(async () => await CommonUtilities.GetJournalDetailsExistsInOnlineQBO(DocNumber.Trim()));
                                    if (JournalDetails.Result.Count > 0)
                                    {
                                        foreach (var journalentry in JournalDetails.Result)
                                        {
                                            if (count == 0)
                                            {
                                                oQBEntry.RecurDataRef.Value = journalentry.Id.ToString();
                                                foreach (var line in journalentry.Line)
                                                {
                                                    OnlineEntities.Line _Line = new OnlineEntities.Line();
                                                    OnlineEntities.JournalEntryLineDetail lineDetail = new OnlineEntities.JournalEntryLineDetail();
                                                    OnlineEntities.TaxCodeRef taxcode = new OnlineEntities.TaxCodeRef();
                                                    OnlineEntities.TxnTaxDetail taxdetails = new OnlineEntities.TxnTaxDetail();
                                                    OnlineEntities.Entity _entity = new OnlineEntities.Entity();
                                                    OnlineEntities.AccountRef accRef = new OnlineEntities.AccountRef();
                                                    // A journal line is kept only when it has both an Id
                                                    // and a detail object.
                                                    if (line.Id != null && line.AnyIntuitObject != null)
                                                    {
                                                        try
                                                        {
                                                            // If this cast throws, the catch swallows the
                                                            // exception and the line is still added below, but
                                                            // without a journal detail.
                                                            Intuit.Ipp.Data.JournalEntryLineDetail lineItemDetail = (Intuit.Ipp.Data.JournalEntryLineDetail)line.AnyIntuitObject;
                                                            if (lineItemDetail != null)
                                                            {
                                                                if (line.Description != string.Empty)
                                                                {
                                                                    _Line.LineDescription = line.Description;

                                                                }
                                                                if (line.Amount != null)
                                                                {
                                                                    _Line.LineAmount = line.Amount.ToString();

                                                                }
                                                                if (line.DetailType != null)
                                                                {
                                                                    _Line.LineDetailType = line.DetailType.ToString();
                                                                }
                                                                if (lineItemDetail.PostingType != null)
                                                                {
                                                                    lineDetail.PostingType = lineItemDetail.PostingType.ToString();
                                                                }
                                                                if (lineItemDetail.TaxAmount != null)
                                                                {
                                                                    // The detail's TaxAmount is stored in TotalAmount.
                                                                    lineDetail.TotalAmount = lineItemDetail.TaxAmount.ToString();
                                                                }
                                                                if (lineItemDetail.AccountRef != null)
                                                                {
                                                                    accRef = new OnlineEntities.AccountRef()
                                                                    {
                                                                        Name = lineItemDetail.AccountRef.name,
                                                                        Value = lineItemDetail.AccountRef.Value
                                                                    };
                                                                    lineDetail.AccountRef.Add(accRef);
                                                                }
                                                                // If Entity is present but its EntityRef is null,
                                                                // reading name throws and the catch swallows it. The
                                                                // line is then added with its description, amount
                                                                // and detail type, but without the
                                                                // JournalEntryLineDetail, because attaching it is
                                                                // skipped.
                                                                if(lineItemDetail.Entity != null)
                                                                {
                                                                    _entity = new OnlineEntities.Entity()
                                                                    {
                                                                        Name = lineItemDetail.Entity.EntityRef.name,
                                                                        Value = lineItemDetail.Entity.EntityRef.Value
                                                                    };
                                                                    lineDetail.Entity.Add(_entity);
                                                                }
                                                                if (lineItemDetail.TaxCodeRef != null)
                                                                {
                                                                    taxcode = new OnlineEntities.TaxCodeRef()
                                                                    {
                                                                        Name = lineItemDetail.TaxCodeRef.name,
                                                                        Value = lineItemDetail.TaxCodeRef.Value
                                                                    };
                                                                    lineDetail.TaxCodeRef.Add(taxcode);
                                                                }
                                                                _Line.JournalEntryLineDetail.Add(lineDetail);
                                                            }

                                                        }
                                                        catch (Exception ioe)
                                                        {
                                                        }
                                                        // Unlike the invoice, bill and sales receipt
                                                        // branches, this add sits outside the try. A journal
                                                        // line whose detail could not be read is still kept
                                                        // in the entry.
                                                        oQBEntry.Line.Add(_Line);
                                                    }
                                                }
                                                count = count + 1;
                                            }
                                        }
                                        
                                    }
                                    else
                                    {
                                        // A missing journal entry aborts the whole import the same
                                        // way as the other types. Its message names no customer.
                                        MessageBox.Show("'The transaction'" + DocNumber.Trim() + "' you want to make recurring does not exist in QuickBooks'");
                                        return null;
                                    }
                                }
                            }
                            #endregion

                            
                            


                            #endregion
                            // Only a new entry is added; a row whose doc number matched an entry
                            // already in the collection adds nothing more.
                            oqbEntryCol.Add(oQBEntry);
                        }//if invoice row is null.
                    }
                    #endregion
                }
            }
            // Returns every entry built. If cancellation was requested, this holds only the
            // entries from rows handled before it.
            return oqbEntryCol;
        }
    }
}
