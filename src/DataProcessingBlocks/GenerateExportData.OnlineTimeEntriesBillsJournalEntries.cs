/*
 * Flattens lists of Intuit IPP SDK objects (time activities, bills and journal entries) into
 * DataTables for export, with one method for each kind. Each method creates a table of name-only
 * columns, walks its input, and writes one row per time activity, per account-based or item-based
 * bill line, or per journal entry line. On line rows, the parent transaction's header fields are
 * repeated. Absent values are mostly written as empty strings, while columns never assigned stay
 * DBNull. Exceptions raised while filling a row are caught so the loop moves on. Only the bill
 * method is asynchronous, because it awaits a service context to look up payment term names.
 */
using System;
using System.Data;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Threading.Tasks;

using Intuit.Ipp.Exception;
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.QueryFilter;


namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Function to convert the Online TimeEntry Query list into DataTable
        /// </summary>
        /// <param name="dataTimeEntry"></param>
        /// <returns></returns>
        public DataTable CreateOnlineTimeEntriesDataTable(ReadOnlyCollection<TimeActivity> dataTimeEntry)
        {
            // Columns are added by name only, so each one has the string data type. Dates,
            // decimals and enums assigned below are stored as their text form.
            DataTable dt = new DataTable();
            dt.AcceptChanges();
            dt.Columns.Add("Id");
            dt.Columns.Add("SyncToken");
            dt.Columns.Add("CreateTime");
            dt.Columns.Add("LastUpdatedTime");
            dt.Columns.Add("TxnDate");
            dt.Columns.Add("NameOf");
            dt.Columns.Add("EmployeeRefName");
            dt.Columns.Add("VendorRefName");
            dt.Columns.Add("Customer Name");
            dt.Columns.Add("ItemRef Name");
            dt.Columns.Add("ClassRef Name");
            dt.Columns.Add("BillableStatus");
            dt.Columns.Add("Taxable");
            dt.Columns.Add("Hourly Rate");
            dt.Columns.Add("Hours");
            dt.Columns.Add("Minutes");
            dt.Columns.Add("Start Time");
            dt.Columns.Add("End Time");
            dt.Columns.Add("Description");

            //Fill the data table with Export Data
            foreach (TimeActivity timeEntry in dataTimeEntry)
            {
                // The try wraps one entry, so an exception while reading one time activity
                // abandons only that entry's row, and the loop continues with the next.
                try
                {
                    DataRow dr = dt.NewRow();

                    // A null Id writes an empty string into a row that is never added to the
                    // table, because every other field and the Rows.Add call sit in the else
                    // branch. Entries without an Id therefore produce no row.
                    if (timeEntry.Id == null)
                    {
                        dr["Id"] = string.Empty;
                    }
                    else
                    {
                        dr["Id"] = timeEntry.Id;

                        if (timeEntry.SyncToken == null)
                        {
                            dr["SyncToken"] = string.Empty;
                        }
                        else
                        {
                            dr["SyncToken"] = timeEntry.SyncToken;
                        }

                        // MetaData is tested separately here and again for LastUpdatedTime. When
                        // it is null, both time columns hold empty strings rather than DBNull.
                        if (timeEntry.MetaData == null)
                        {
                            dr["CreateTime"] = string.Empty;
                        }
                        else
                        {
                            dr["CreateTime"] = timeEntry.MetaData.CreateTime;
                        }

                        timeEntry.NameOf.ToString();
                        dr["NameOf"] = timeEntry.NameOf;

                        // The NameOf enum is compared by its text. "Employee" routes the
                        // referenced name into EmployeeRefName, and any other value puts it in
                        // VendorRefName. The unused column of the pair stays DBNull.
                        if (timeEntry.NameOf.ToString() == "Employee")
                        {
                            dr["EmployeeRefName"] = timeEntry.AnyIntuitObject.name;
                        }
                        else
                        {
                            dr["VendorRefName"] = timeEntry.AnyIntuitObject.name;
                        }

                        if (timeEntry.MetaData == null)
                        {
                            dr["LastUpdatedTime"] = string.Empty;
                        }
                        else
                        {
                            dr["LastUpdatedTime"] = timeEntry.MetaData.LastUpdatedTime;
                        }

                        timeEntry.TxnDate.ToString();
                        dr["TxnDate"] = timeEntry.TxnDate;

                        if (timeEntry.CustomerRef == null)
                        {
                            dr["Customer Name"] = string.Empty;
                        }
                        else
                        {
                            dr["Customer Name"] = timeEntry.CustomerRef.name;
                        }

                        if (timeEntry.ItemRef == null)
                        {
                            dr["ItemRef Name"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemRef Name"] = timeEntry.ItemRef.name;
                        }

                        if (timeEntry.ClassRef == null)
                        {
                            dr["ClassRef Name"] = string.Empty;
                        }
                        else
                        {
                            dr["ClassRef Name"] = timeEntry.ClassRef.name;
                        }

                        timeEntry.BillableStatus.ToString();
                        dr["BillableStatus"] = timeEntry.BillableStatus;

                        timeEntry.Taxable.ToString();
                        dr["Taxable"] = timeEntry.Taxable;

                        // A zero hourly rate, hour count or minute count is written as an empty
                        // cell rather than "0". A 2-hour entry with 0 minutes therefore shows
                        // Hours "2" and a blank Minutes.
                        if (timeEntry.HourlyRate == 0)
                        {
                            dr["Hourly Rate"] = string.Empty;
                        }
                        else
                        {
                            dr["Hourly Rate"] = timeEntry.HourlyRate;
                        }

                        if (timeEntry.Hours == 0)
                        {
                            dr["Hours"] = string.Empty;
                        }
                        else
                        {
                            dr["Hours"] = timeEntry.Hours;
                        }

                        if (timeEntry.Minutes == 0)
                        {
                            dr["Minutes"] = string.Empty;
                        }
                        else
                        {
                            dr["Minutes"] = timeEntry.Minutes;
                        }

                        // StartTime and EndTime are written as given, with no null or default
                        // check, so an entry that only records hours and minutes carries whatever
                        // default values those properties hold.
                        timeEntry.StartTime.ToString();
                        dr["Start Time"] = timeEntry.StartTime;

                        timeEntry.EndTime.ToString();
                        dr["End Time"] = timeEntry.EndTime;

                        if (timeEntry.Description == null)
                        {
                            dr["Description"] = string.Empty;
                        }
                        else
                        {
                            dr["Description"] = timeEntry.Description;
                        }

                        // The row is added only after every column is set. An exception anywhere
                        // above skips this line, so no partly filled time-activity row reaches the
                        // table.
                        dt.Rows.Add(dr);
                    }

                }
                catch (Exception ex) { ex.ToString(); }
            }
            // The table name is set after filling. Consumers that look the table up by name see
            // "TimeActivities".
            dt.TableName = "TimeActivities";
            return dt;
        }

        /// <summary>
        /// Function to convert the Online Bill Query list into DataTable
        /// </summary>
        /// <param name="dataBillEntry"></param>
        /// <returns></returns>
        public async Task<DataTable> CreateOnlineBillDataTable(ReadOnlyCollection<Bill> dataBillEntry)
        {
            // One table holds both account-based and item-based line columns. A given row fills
            // only the group that matches its line's detail type, and the other group stays
            // DBNull.
            DataTable dt = new DataTable();
            dt.AcceptChanges();
            dt.Columns.Add("Id");
            dt.Columns.Add("SyncToken");
            dt.Columns.Add("CreateTime");
            dt.Columns.Add("LastUpdatedTime");
            dt.Columns.Add("DocNumber");
            dt.Columns.Add("TxnDate");
            dt.Columns.Add("PrivateNote");
            dt.Columns.Add("LineAccountDescription");
            dt.Columns.Add("LineAccountAmount");
            dt.Columns.Add("LineAccountCustomerName");
            dt.Columns.Add("LineAccountClassName");
            dt.Columns.Add("LineAccountName");
            dt.Columns.Add("LineAccountBillableStatus");
            dt.Columns.Add("LineAccountTaxCodeRefName");
            dt.Columns.Add("LineAccountTaxAmount");
            dt.Columns.Add("LineItemDescription");
            dt.Columns.Add("LineItemAmount");
            dt.Columns.Add("LineItemName");
            dt.Columns.Add("LineItemClassRefName");
            dt.Columns.Add("LineItemUnitPrice");
            dt.Columns.Add("LineItemQty");
            dt.Columns.Add("LineItemTaxCodeRef");
            dt.Columns.Add("LineItemCustomerRefName");
            dt.Columns.Add("LineItemBillableStatus");
            dt.Columns.Add("VendorRef Name");
            dt.Columns.Add("APAccountRef name");
            dt.Columns.Add("SalesTermRef");
            dt.Columns.Add("GlobalTaxCalculation");
            dt.Columns.Add("TotalAmt");
            dt.Columns.Add("DueDate");
            dt.Columns.Add("Balance");

            //Fill the data table with Export Data
            foreach (Bill billEntry in dataBillEntry)
            {
                // cnt is the index of the first bill line not yet turned into a row. It lets each
                // pass of the outer loop resume scanning where the previous row stopped. For Line
                // = [account, other, item]: pass 0 fills the account line and sets cnt=1; pass 1
                // skips index 1, fills the item line at index 2 and sets cnt=3; pass 2 finds
                // nothing from index 3 and adds no row. The bill yields two rows.
                int cnt = 0;
                if (billEntry.Line != null)
                {
                    // The outer loop runs once per line, which is an upper bound on the number of
                    // rows. A pass adds a row only if the inner scan finds an account-based or
                    // item-based line at or after cnt.
                    for (int i = 0; i < billEntry.Line.Length; i++)
                    {
                        int j = 0;
                        // A fresh row is created on every pass. It is added only inside one of the
                        // two matching branches below, so a pass that finds no match discards it.
                        DataRow dr = dt.NewRow();
                        try
                        {
                            // These header reads dereference MetaData directly. If it is null, the
                            // exception goes to the catch at the end of this try, and no row is
                            // added on that pass.
                            billEntry.MetaData.CreateTime.ToString();
                            dr["CreateTime"] = billEntry.MetaData.CreateTime;

                            billEntry.MetaData.LastUpdatedTime.ToString();
                            dr["LastUpdatedTime"] = billEntry.MetaData.LastUpdatedTime;

                            billEntry.TxnDate.ToString();
                            dr["TxnDate"] = billEntry.TxnDate;

                            if (billEntry.DocNumber == null)
                            {
                                dr["DocNumber"] = string.Empty;
                            }
                            else
                            {
                                dr["DocNumber"] = billEntry.DocNumber;
                            }

                            if (billEntry.PrivateNote == null)
                            {
                                dr["PrivateNote"] = string.Empty;
                            }
                            else
                            {
                                dr["PrivateNote"] = billEntry.PrivateNote;
                            }

                            if (billEntry.VendorRef == null)
                            {
                                // The table's column is named "VendorRef Name".
                                // DataColumnCollection lookup falls back to a case-insensitive
                                // match, so "VendorRef name" reaches the same column.
                                dr["VendorRef name"] = string.Empty;
                            }
                            else
                            {
                                dr["VendorRef name"] = billEntry.VendorRef.name;
                            }

                            if (billEntry.APAccountRef == null)
                            {
                                dr["APAccountRef name"] = string.Empty;
                            }
                            else
                            {
                                dr["APAccountRef name"] = billEntry.APAccountRef.name;
                            }

                            billEntry.TotalAmt.ToString();
                            dr["TotalAmt"] = billEntry.TotalAmt;

                            #region SalesTermRef Query assign to Sales Term Name

                            // The term lookup sits inside the per-line loop, so a bill with a
                            // SalesTermRef queries the service once for every pass, not once per
                            // bill. Without a SalesTermRef, the SalesTermRef column stays DBNull.
                            if(billEntry.SalesTermRef != null)
                            {
                                String TermName = string.Empty;
                                // The service context comes from an awaited call. This is the only
                                // awaited step, and it is why the method returns a Task.
                                Intuit.Ipp.QueryFilter.QueryService<Intuit.Ipp.Data.Term> TermQuerySevice = new Intuit.Ipp.QueryFilter.QueryService<Intuit.Ipp.Data.Term>(await CommonUtilities.GetQBOServiceContext(null));
                                // The query text is built by concatenation, with any single quote
                                // in the term Id prefixed by a backslash. A null Value becomes an
                                // empty string here only so the string can be built; the query
                                // itself runs only when Value is not null.
                                String qryGetSalesItemDetails = "Select * From Term where ID ='" + (billEntry.SalesTermRef.Value ?? string.Empty).Replace("'", "\\'") + "'";
                                if (billEntry.SalesTermRef.Value != null)
                                {
                                    // ExecuteIdsQuery runs synchronously. If it returns several
                                    // terms, the loop keeps overwriting TermName, so the last
                                    // term's Name is written. If it returns none, TermName remains
                                    // the empty string it was initialised with.
                                    ReadOnlyCollection<Intuit.Ipp.Data.Term> RelatedSalesItemDetails = new ReadOnlyCollection<Intuit.Ipp.Data.Term>(TermQuerySevice.ExecuteIdsQuery(qryGetSalesItemDetails));
                                    foreach (Intuit.Ipp.Data.Term Item in RelatedSalesItemDetails)
                                    {
                                        TermName = Item.Name;
                                    }
                                    // Item.Name may be null for a matched term. In that case an
                                    // empty string is written, so the column never holds DBNull
                                    // once the query has run.
                                    if (TermName == null)
                                    {
                                        dr["SalesTermRef"] = string.Empty;
                                    }
                                    else
                                    {
                                        dr["SalesTermRef"] = TermName;
                                    }
                                }
                            }
                            #endregion

                            billEntry.DueDate.ToString();
                            dr["DueDate"] = billEntry.DueDate;

                            billEntry.Balance.ToString();
                            dr["Balance"] = billEntry.Balance;

                            // These two instances exist only to supply the text that each line's
                            // detail object is compared against when choosing a branch below.
                            AccountBasedExpenseLineDetail AccBEL = new AccountBasedExpenseLineDetail();
                            ItemBasedExpenseLineDetail ItmBEL = new ItemBasedExpenseLineDetail();
                            // The scan starts at cnt, so lines already written and lines of other
                            // detail types before the next match are passed over. The break in
                            // each matching branch stops it after one row.
                            for (j = cnt; j < billEntry.Line.Length; j++)
                            {

                                #region Column Data for Id & SyncToken in Table

                                // Id and SyncToken are rewritten on each inner step. They are the
                                // bill's own values, so every line row of a bill repeats them.
                                if (billEntry.Id == null)
                                {
                                    dr["Id"] = string.Empty;
                                }
                                else
                                {
                                    dr["Id"] = billEntry.Id;
                                }

                                if (billEntry.SyncToken == null)
                                {
                                    dr["SyncToken"] = string.Empty;
                                }
                                else
                                {
                                    dr["SyncToken"] = billEntry.SyncToken;
                                }

                                #endregion

                                #region Line Column Data in Table

                                // The branch is chosen by comparing the ToString text of the
                                // line's detail object with that of a new
                                // AccountBasedExpenseLineDetail. This comparison is what decides
                                // which kind of detail the line holds before the cast below.
                                if (billEntry.Line[j].AnyIntuitObject.ToString() == AccBEL.ToString())
                                {
                                    if (billEntry.Line[j].Description == null)
                                    {
                                        dr["LineAccountDescription"] = string.Empty;
                                    }
                                    else
                                    {
                                        dr["LineAccountDescription"] = billEntry.Line[j].Description;
                                    }

                                    billEntry.Line[j].Amount.ToString();
                                    dr["LineAccountAmount"] = billEntry.Line[j].Amount;

                                    // The detail object is copied into a throwaway Line and then
                                    // cast. The cast succeeds because the text comparison above
                                    // matched the account-based type's text.
                                    Line line = new Line();

                                    line.AnyIntuitObject = billEntry.Line[j].AnyIntuitObject;
                                    AccountBasedExpenseLineDetail accountBasedExpenseLineDetail = new AccountBasedExpenseLineDetail();
                                    accountBasedExpenseLineDetail = (AccountBasedExpenseLineDetail)line.AnyIntuitObject;

                                    // A missing CustomerRef, AccountRef or ClassRef leaves its
                                    // column DBNull. A present reference with a null name writes
                                    // an empty string.
                                    if (accountBasedExpenseLineDetail.CustomerRef != null)
                                    {
                                        if (accountBasedExpenseLineDetail.CustomerRef.name == null)
                                        {
                                            dr["LineAccountCustomerName"] = string.Empty;
                                        }
                                        else
                                        {
                                            dr["LineAccountCustomerName"] = accountBasedExpenseLineDetail.CustomerRef.name;
                                        }
                                    }

                                    if (accountBasedExpenseLineDetail.AccountRef != null)
                                    {
                                        if (accountBasedExpenseLineDetail.AccountRef.name == null)
                                        {
                                            dr["LineAccountName"] = string.Empty;
                                        }
                                        else
                                        {
                                            dr["LineAccountName"] = accountBasedExpenseLineDetail.AccountRef.name;
                                        }
                                    }

                                    if (accountBasedExpenseLineDetail.ClassRef != null)
                                    {
                                        if (accountBasedExpenseLineDetail.ClassRef.name == null)
                                        {
                                            dr["LineAccountClassName"] = string.Empty;
                                        }
                                        else
                                        {
                                            dr["LineAccountClassName"] = accountBasedExpenseLineDetail.ClassRef.name;
                                        }
                                    }

                                    accountBasedExpenseLineDetail.BillableStatus.ToString();
                                    dr["LineAccountBillableStatus"] = accountBasedExpenseLineDetail.BillableStatus;

                                    // The tax code column receives the reference's Value, not its
                                    // name, although the column is called ...RefName.
                                    if (accountBasedExpenseLineDetail.TaxCodeRef == null)
                                    {
                                        dr["LineAccountTaxCodeRefName"] = string.Empty;
                                    }
                                    else
                                    {
                                        dr["LineAccountTaxCodeRefName"] = accountBasedExpenseLineDetail.TaxCodeRef.Value;
                                    }

                                    accountBasedExpenseLineDetail.TaxAmount.ToString();
                                    dr["LineAccountTaxAmount"] = accountBasedExpenseLineDetail.TaxAmount;

                                    // cnt moves past the matched line before the row is added and
                                    // the scan is broken off. The next outer pass therefore starts
                                    // at the following line, so each matching line produces
                                    // exactly one row.
                                    cnt = j + 1;
                                    dt.Rows.Add(dr);
                                    break;
                                }

                                // This second test is reached only when the account-based branch
                                // did not break out, so a line fills at most one of the two column
                                // groups.
                                if (billEntry.Line[j].AnyIntuitObject.ToString() == ItmBEL.ToString())
                                {
                                    if (billEntry.Line[j].Description == null)
                                    {
                                        dr["LineItemDescription"] = string.Empty;
                                    }
                                    else
                                    {
                                        dr["LineItemDescription"] = billEntry.Line[j].Description;
                                    }

                                    billEntry.Line[j].Amount.ToString();
                                    dr["LineItemAmount"] = billEntry.Line[j].Amount;

                                    Line line = new Line();
                                    line.AnyIntuitObject = billEntry.Line[j].AnyIntuitObject;
                                    ItemBasedExpenseLineDetail itemBasedExpenseLineDetail = new ItemBasedExpenseLineDetail();
                                    itemBasedExpenseLineDetail = (ItemBasedExpenseLineDetail)line.AnyIntuitObject;

                                    if (itemBasedExpenseLineDetail.ItemRef != null)
                                    {
                                        if (itemBasedExpenseLineDetail.ItemRef.name == null)
                                        {
                                            dr["LineItemName"] = string.Empty;
                                        }
                                        else
                                        {
                                            dr["LineItemName"] = itemBasedExpenseLineDetail.ItemRef.name;
                                        }
                                    }

                                    if (itemBasedExpenseLineDetail.ClassRef == null)
                                    {
                                        dr["LineItemClassRefName"] = string.Empty;
                                    }
                                    else
                                    {
                                        dr["LineItemClassRefName"] = itemBasedExpenseLineDetail.ClassRef.name;
                                    }
                                    // The unit price is taken as the text of the item detail's
                                    // AnyIntuitObject. The local try/catch means a failure here,
                                    // for example a null object, leaves LineItemUnitPrice DBNull
                                    // without losing the rest of the row.
                                    try
                                    {
                                        String strItemUnitPrice = itemBasedExpenseLineDetail.AnyIntuitObject.ToString();
                                        if (strItemUnitPrice == null)
                                        {
                                            dr["LineItemUnitPrice"] = string.Empty;
                                        }
                                        else
                                        {
                                            dr["LineItemUnitPrice"] = itemBasedExpenseLineDetail.AnyIntuitObject.ToString();
                                        }
                                    }
                                    catch { }

                                    // Qty is written as its text form, so the column holds the
                                    // quantity as text.
                                    String strItemQty = itemBasedExpenseLineDetail.Qty.ToString();

                                    if (strItemQty == null)
                                    {
                                        dr["LineItemQty"] = string.Empty;
                                    }
                                    else
                                    {
                                        dr["LineItemQty"] = itemBasedExpenseLineDetail.Qty.ToString();
                                    }

                                    // A missing TaxCodeRef or CustomerRef leaves its column
                                    // DBNull. A present reference with a null Value or name writes
                                    // an empty string, which matches the account-line branch.
                                    if (itemBasedExpenseLineDetail.TaxCodeRef != null)
                                    {
                                        if (itemBasedExpenseLineDetail.TaxCodeRef.Value == null)
                                        {
                                            dr["LineItemTaxCodeRef"] = string.Empty;
                                        }
                                        else
                                        {
                                            dr["LineItemTaxCodeRef"] = itemBasedExpenseLineDetail.TaxCodeRef.Value;
                                        }
                                    }

                                    if (itemBasedExpenseLineDetail.CustomerRef != null)
                                    {
                                        if (itemBasedExpenseLineDetail.CustomerRef.name == null)
                                        {
                                            dr["LineItemCustomerRefName"] = string.Empty;
                                        }
                                        else
                                        {
                                            dr["LineItemCustomerRefName"] = itemBasedExpenseLineDetail.CustomerRef.name;
                                        }
                                    }

                                    itemBasedExpenseLineDetail.BillableStatus.ToString();
                                    dr["LineItemBillableStatus"] = itemBasedExpenseLineDetail.BillableStatus;

                                    // As in the account branch, cnt moves to the next line and the
                                    // row is added before breaking out of the scan.
                                    cnt = j + 1;

                                    dt.Rows.Add(dr);
                                    break;
                                }

                                #endregion

                            }
                        }
                        catch { }

                    }
                }
            }
            // The table is returned with the name "Bill" once all bills are processed. Bills with
            // a null Line array contribute no rows.
            dt.TableName = "Bill";
            return dt;
        }

        /// <summary>
        /// Function to convert the Online Journal Entries Query list into DataTable
        /// </summary>
        /// <param name="JounalEntryData"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public DataTable CreateOnlineJournalEntriesDatatable(ReadOnlyCollection<JournalEntry> JounalEntryData)
        {
            // The method is marked NoOptimization, so the JIT compiles it without optimisations.
            // The table has one row per journal entry line, and header and tax-detail fields are
            // repeated on every line row.
            DataTable dt = new DataTable();
            dt.AcceptChanges();
            dt.Columns.Add("Id");
            dt.Columns.Add("SyncToken");
            dt.Columns.Add("CreateTime");
            dt.Columns.Add("LastUpdatedTime");
            dt.Columns.Add("DocNumber");
            dt.Columns.Add("TxnDate");
            dt.Columns.Add("Adjustment");
            dt.Columns.Add("CurrencyRefName");
            dt.Columns.Add("Private Note");
            dt.Columns.Add("Line ID");
            dt.Columns.Add("LineNum");
            dt.Columns.Add("Description");
            dt.Columns.Add("Amount");
            dt.Columns.Add("PostingType");
            dt.Columns.Add("JournalEntityType");
            dt.Columns.Add("JournalEntityName");
            dt.Columns.Add("EntityAccountName");
            dt.Columns.Add("EntityClassRefName");
            dt.Columns.Add("EntityDepartmentName");
            dt.Columns.Add("EntityTaxCode");
            dt.Columns.Add("EntityTaxAmount");
            dt.Columns.Add("BillableStatus");
            dt.Columns.Add("TxnTaxCodeRefName");
            dt.Columns.Add("TotalTax");
            dt.Columns.Add("TaxLineAmount");
            dt.Columns.Add("TaxLineDetailType");
            dt.Columns.Add("TotalAmount");

            //Fill the data table with Export Data
            foreach (JournalEntry journalEntry in JounalEntryData)
            {
                // i is the index of the journal line written into the next row. It starts at 0 for
                // each entry and rises by one after each row is added, so it advances in step with
                // cnt.
                int i = 0;
                if (journalEntry.Line != null)
                {
                    // Every element of Line is visited, so an entry with three lines gives three
                    // rows, with i taking the values 0, 1 and 2.
                    for (int cnt = 0; cnt < journalEntry.Line.Length; cnt++)
                    {
                        int j = 0;
                        // This tests the last element of Line on every pass, not the current one.
                        // If the last element is null, the test fails on every pass and the entry
                        // adds no rows at all.
                        if (journalEntry.Line[(journalEntry.Line.Length - 1)] != null)
                        {
                            DataRow dr = dt.NewRow();
                            // Unlike the other two methods, the row is added after the catch. An
                            // exception only leaves the remaining columns of that row unset, and
                            // the row is still added.
                            try
                            {
                                if (journalEntry.Id == null)
                                {
                                    dr["Id"] = string.Empty;
                                }
                                else
                                {
                                    dr["Id"] = journalEntry.Id;
                                }
                                if (journalEntry.SyncToken == null)
                                {
                                    dr["SyncToken"] = string.Empty;
                                }
                                else
                                {
                                    dr["SyncToken"] = journalEntry.SyncToken;
                                }

                                journalEntry.MetaData.CreateTime.ToString();
                                dr["CreateTime"] = journalEntry.MetaData.CreateTime;

                                journalEntry.MetaData.LastUpdatedTime.ToString();
                                dr["LastUpdatedTime"] = journalEntry.MetaData.LastUpdatedTime;

                                if (journalEntry.DocNumber == null)
                                {
                                    dr["DocNumber"] = string.Empty;
                                }
                                else
                                {
                                    dr["DocNumber"] = journalEntry.DocNumber;
                                }

                                journalEntry.TxnDate.ToString();
                                dr["TxnDate"] = journalEntry.TxnDate;

                                // Adjustment is assigned without a null check, so its value is
                                // stored as its text form.
                                dr["Adjustment"] = journalEntry.Adjustment;

                                // When CurrencyRef is absent, CurrencyRefName stays DBNull. It
                                // becomes an empty string only when the reference exists but has
                                // no name.
                                if (journalEntry.CurrencyRef != null)
                                {
                                    if (journalEntry.CurrencyRef.name == null)
                                    {
                                        dr["CurrencyRefName"] = string.Empty;
                                    }
                                    else
                                    {
                                        dr["CurrencyRefName"] = journalEntry.CurrencyRef.name;
                                    }
                                }

                                if (journalEntry.PrivateNote == null)
                                {
                                    dr["Private Note"] = string.Empty;
                                }
                                else
                                {
                                    dr["Private Note"] = journalEntry.PrivateNote;
                                }
                                #region Column Data in Line Tag Table

                                // Line ID and LineNum are written only when present. Otherwise
                                // they stay DBNull rather than becoming empty strings.
                                if (journalEntry.Line[i].Id != null)
                                {
                                    dr["Line ID"] = journalEntry.Line[i].Id;
                                }

                                if (journalEntry.Line[i].LineNum != null)
                                {
                                    dr["LineNum"] = journalEntry.Line[i].LineNum;
                                }

                                if (journalEntry.Line[i].Description != null)
                                {
                                    if (journalEntry.Line[i].Description == null)
                                    {
                                        dr["Description"] = string.Empty;
                                    }
                                    else
                                    {
                                        dr["Description"] = journalEntry.Line[i].Description.ToString();
                                    }
                                }

                                journalEntry.Line[i].Amount.ToString();
                                // A zero line amount is written as an empty cell, so a zero-valued
                                // line is indistinguishable from one with no amount in the export.
                                if (journalEntry.Line[i].Amount == 0)
                                {
                                    dr["Amount"] = string.Empty;
                                }
                                else
                                {
                                    dr["Amount"] = journalEntry.Line[i].Amount;
                                }


                                JournalEntryLineDetail journalEntryLineDetail = new JournalEntryLineDetail();

                                // The line's detail is identified by comparing its ToString text
                                // with that of a new JournalEntryLineDetail. Lines of any other
                                // detail kind leave every Entity... column, PostingType and
                                // BillableStatus DBNull.
                                if (journalEntry.Line[i].AnyIntuitObject.ToString() == journalEntryLineDetail.ToString())
                                {
                                    Line line = new Line();
                                    line.AnyIntuitObject = journalEntry.Line[i].AnyIntuitObject;
                                    JournalEntryLineDetail journalEntryLine = new JournalEntryLineDetail();
                                    journalEntryLine = (JournalEntryLineDetail)line.AnyIntuitObject;

                                    journalEntryLine.PostingType.ToString();
                                    dr["PostingType"] = journalEntryLine.PostingType;

                                    // JournalEntityType and JournalEntityName are filled from the
                                    // same Entity, and both become empty strings when it is null.
                                    if (journalEntryLine.Entity == null)
                                    {
                                        dr["JournalEntityType"] = string.Empty;
                                    }
                                    else
                                    {
                                        dr["JournalEntityType"] = journalEntryLine.Entity.Type;
                                    }

                                    if (journalEntryLine.Entity == null)
                                    {
                                        dr["JournalEntityName"] = string.Empty;
                                    }
                                    else
                                    {
                                        dr["JournalEntityName"] = journalEntryLine.Entity.EntityRef.name;
                                    }

                                    if (journalEntryLine.AccountRef != null)
                                    {
                                        if (journalEntryLine.AccountRef.name == null)
                                        {
                                            dr["EntityAccountName"] = string.Empty;
                                        }
                                        else
                                        {
                                            dr["EntityAccountName"] = journalEntryLine.AccountRef.name;
                                        }
                                    }

                                    if (journalEntryLine.ClassRef != null)
                                    {
                                        if (journalEntryLine.ClassRef.name == null)
                                        {
                                            dr["EntityClassRefName"] = string.Empty;
                                        }
                                        else
                                        {
                                            dr["EntityClassRefName"] = journalEntryLine.ClassRef.name;
                                        }
                                    }

                                    if (journalEntryLine.DepartmentRef != null)
                                    {
                                        if (journalEntryLine.DepartmentRef.name == null)
                                        {
                                            dr["EntityDepartmentName"] = string.Empty;
                                        }
                                        else
                                        {
                                            dr["EntityDepartmentName"] = journalEntryLine.DepartmentRef.name;
                                        }
                                    }

                                    if (journalEntryLine.TaxCodeRef != null)
                                    {
                                        if (journalEntryLine.TaxCodeRef.name == null)
                                        {
                                            dr["EntityTaxCode"] = string.Empty;
                                        }
                                        else
                                        {
                                            dr["EntityTaxCode"] = journalEntryLine.TaxCodeRef.name;
                                        }
                                    }

                                    if (journalEntryLine.TaxAmount.ToString() == null)
                                    {
                                        dr["EntityTaxAmount"] = string.Empty;
                                    }
                                    else
                                    {
                                        dr["EntityTaxAmount"] = journalEntryLine.TaxAmount.ToString();
                                    }

                                    journalEntryLine.BillableStatus.ToString();
                                    dr["BillableStatus"] = journalEntryLine.BillableStatus;
                                }
                                #endregion

                                #region TxnTaxCodeRef Query Assign to Column data

                                // The transaction tax code is taken from the entry's TxnTaxDetail,
                                // not from the line, so every line row of an entry repeats it. Its
                                // Value is written, not a name.
                                if (journalEntry.TxnTaxDetail != null)
                                {
                                    if (journalEntry.TxnTaxDetail.TxnTaxCodeRef == null)
                                    {
                                        dr["TxnTaxCodeRefName"] = string.Empty;
                                    }
                                    else
                                    {
                                        dr["TxnTaxCodeRefName"] = journalEntry.TxnTaxDetail.TxnTaxCodeRef.Value;
                                    }
                                }
                                #endregion

                                // Zero tax is written as 0 rather than as an empty cell. This
                                // differs from the line Amount handling above, and both branches
                                // store the same figure.
                                if (journalEntry.TxnTaxDetail != null)
                                {
                                    if (journalEntry.TxnTaxDetail.TotalTax == 0)
                                    {
                                        dr["TotalTax"] = 0;
                                    }
                                    else
                                    {
                                        dr["TotalTax"] = journalEntry.TxnTaxDetail.TotalTax;
                                    }
                                }

                                // j is set to 0 at the top of each pass and is never changed, so
                                // every row of an entry reports the amount and detail type of the
                                // first tax line only.
                                if (journalEntry.TxnTaxDetail != null && journalEntry.TxnTaxDetail.TaxLine != null)
                                {
                                    if (journalEntry.TxnTaxDetail.TaxLine[j].Amount == 0)
                                    {
                                        dr["TaxLineAmount"] = 0;
                                    }
                                    else
                                    {
                                        dr["TaxLineAmount"] = journalEntry.TxnTaxDetail.TaxLine[j].Amount;
                                    }

                                    // A first tax line of detail type PaymentLineDetail is written
                                    // as 0. Any other detail type is written as its enum text.
                                    if (journalEntry.TxnTaxDetail.TaxLine[j].DetailType == LineDetailTypeEnum.PaymentLineDetail)
                                    {
                                        dr["TaxLineDetailType"] = 0;
                                    }
                                    else
                                    {
                                        dr["TaxLineDetailType"] = journalEntry.TxnTaxDetail.TaxLine[j].DetailType;
                                    }
                                }

                                journalEntry.TotalAmt.ToString();
                                // The entry total is repeated on every line row. A zero total
                                // writes 0, and any other value writes the total's text.
                                if (journalEntry.TotalAmt == 0)
                                {
                                    dr["TotalAmount"] = 0;
                                }
                                else
                                {
                                    dr["TotalAmount"] = journalEntry.TotalAmt;
                                }
                            }
                            catch
                            {

                            }
                            // The row is added whether or not the try completed, and i advances
                            // with it, so the next pass reads the next line.
                            dt.Rows.Add(dr);
                            i++;
                        }
                    }
                }
            }
            // The table name "JournalEntries" is set after all entries have been processed and
            // before the table is returned.
            dt.TableName = "JournalEntries";
            return dt;
        }
    }
}
