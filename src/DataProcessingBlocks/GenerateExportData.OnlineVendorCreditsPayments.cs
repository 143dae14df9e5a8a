/*
 * Flattens Intuit IPP VendorCredit and Payment entities into DataTables of string columns for
 * export, one row per qualifying line, with the parent's header fields repeated on every row. The
 * vendor-credit builder works only from the entities passed in. The payment builder also uses the
 * given ServiceContext to query the Invoice, CreditMemo or JournalEntry each line points at, so it
 * can record that document's number. Both builders catch and discard exceptions per row, so
 * missing data leaves cells unset instead of stopping the export; the vendor-credit builder then
 * drops that row, while the payment builder still adds it. The two methods share no state and can
 * be called in either order.
 */
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Security;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Builds a table named VendorCredit with one row per item-based or account-based expense
        /// line. Columns.Add with only a name creates string columns, so dates, amounts and enum
        /// values are stored as text. A row fills either the LineItem* columns or the LineAccount*
        /// columns, and the other group stays DBNull. Lines of any other detail type produce no
        /// row, and an entity with a null Line array contributes nothing.
        /// </summary>
        public DataTable CreateOnlineVendorCreditDatatable(ReadOnlyCollection<VendorCredit> VendorCreditData)
        {
            DataTable onlineVendorCreditDataTable = new DataTable();
            onlineVendorCreditDataTable.AcceptChanges();
            onlineVendorCreditDataTable.Columns.Add("Id");
            onlineVendorCreditDataTable.Columns.Add("SyncToken");
            onlineVendorCreditDataTable.Columns.Add("CreateTime");
            onlineVendorCreditDataTable.Columns.Add("LastUpdatedTime");
            onlineVendorCreditDataTable.Columns.Add("DocNumber");
            onlineVendorCreditDataTable.Columns.Add("TxnDate");
            onlineVendorCreditDataTable.Columns.Add("Private Note");
            onlineVendorCreditDataTable.Columns.Add("DepartmentRef Name");
            onlineVendorCreditDataTable.Columns.Add("LineItemDescription");
            onlineVendorCreditDataTable.Columns.Add("LineItemAmount");
            onlineVendorCreditDataTable.Columns.Add("LineItemName");
            onlineVendorCreditDataTable.Columns.Add("LineItemClassRefName");
            onlineVendorCreditDataTable.Columns.Add("LineItemUnitPrice");
            onlineVendorCreditDataTable.Columns.Add("LineItemQty");
            onlineVendorCreditDataTable.Columns.Add("LineItemTaxCodeRef");
            onlineVendorCreditDataTable.Columns.Add("LineItemCustomerRefName");
            onlineVendorCreditDataTable.Columns.Add("LineItemBillableStatus");
            onlineVendorCreditDataTable.Columns.Add("LineAccountDescription");
            onlineVendorCreditDataTable.Columns.Add("LineAccountAmount");
            onlineVendorCreditDataTable.Columns.Add("LineAccountCustomerRef");
            onlineVendorCreditDataTable.Columns.Add("LineAccountClassRefName");
            onlineVendorCreditDataTable.Columns.Add("LineAccountRef");
            onlineVendorCreditDataTable.Columns.Add("LineAccountBillableStatus");
            onlineVendorCreditDataTable.Columns.Add("LineAccountTaxCodeRef");
            onlineVendorCreditDataTable.Columns.Add("VendorRefName");
            onlineVendorCreditDataTable.Columns.Add("APAccountRefName");
            onlineVendorCreditDataTable.Columns.Add("TotalAmount");
            // Each vendor credit is handled on its own, and j restarts at 0 for it.
            foreach (VendorCredit VendorCreditEntity in VendorCreditData)
            {
                // j is the index of the first line not yet turned into a row. Each successful pass
                // moves it past the line it used, so no line is emitted twice.
                int j = 0;
                if (VendorCreditEntity.Line != null)
                {
                    for (int i = 0; i < VendorCreditEntity.Line.Length; i++)
                    {
                        int Counter = 0;
                        // A fresh row per pass. The header values below are copied onto every line
                        // row of the same credit.
                        DataRow drRow = onlineVendorCreditDataTable.NewRow();
                        // Any exception in this block, such as a null MetaData or a line whose
                        // AnyIntuitObject is null, jumps to the empty catch. The row is then never
                        // added and j is not advanced, so the next pass rescans from the same
                        // line.
                        try
                        {
                            // Meta Data Information   
                            var createTime = VendorCreditEntity.MetaData.CreateTime;
                            // MetaData is dereferenced without a null check, so an entity without
                            // it yields no rows at all.
                            drRow["CreateTime"] = VendorCreditEntity.MetaData.CreateTime;
                            var lastUpdatedTime = VendorCreditEntity.MetaData.LastUpdatedTime;
                            drRow["LastUpdatedTime"] = VendorCreditEntity.MetaData.LastUpdatedTime;
                            //Vendor Credit
                            if (VendorCreditEntity.DocNumber == null)
                            {
                                drRow["DocNumber"] = string.Empty;
                            }
                            else
                            {
                                drRow["DocNumber"] = VendorCreditEntity.DocNumber;
                            }
                            var txnDate = VendorCreditEntity.TxnDate;
                            drRow["TxnDate"] = VendorCreditEntity.TxnDate;
                            if (VendorCreditEntity.PrivateNote == null)
                            {
                                drRow["Private Note"] = string.Empty;
                            }
                            else
                            {
                                drRow["Private Note"] = VendorCreditEntity.PrivateNote;
                            }
                            if (VendorCreditEntity.DepartmentRef == null)
                            {
                                drRow["DepartmentRef Name"] = string.Empty;
                            }
                            else
                            {
                                // A DepartmentRef whose name is null writes null here, unlike the
                                // fields that substitute an empty string.
                                drRow["DepartmentRef Name"] = VendorCreditEntity.DepartmentRef.name;
                            }
                            // When VendorRef itself is null the column is left unset (DBNull), and
                            // only a null name becomes an empty string. The same pattern holds for
                            // the other reference fields below.
                            if (VendorCreditEntity.VendorRef != null)
                            {
                                if (VendorCreditEntity.VendorRef.name == null)
                                {
                                    drRow["VendorRefName"] = string.Empty;
                                }
                                else
                                {
                                    drRow["VendorRefName"] = VendorCreditEntity.VendorRef.name;
                                }
                            }
                            //Account Reference
                            if (VendorCreditEntity.APAccountRef != null)
                            {
                                if (VendorCreditEntity.APAccountRef.name == null)
                                {
                                    drRow["APAccountRefName"] = string.Empty;
                                }
                                else
                                {
                                    drRow["APAccountRefName"] = VendorCreditEntity.APAccountRef.name;
                                }
                            }
                            //Lines
                            ItemBasedExpenseLineDetail TypeIDExpnsed = new ItemBasedExpenseLineDetail();
                            // These two instances exist only so their ToString text can be
                            // compared with each line's detail object. Under the default object
                            // ToString, that text is the type's full name.
                            AccountBasedExpenseLineDetail TypeIDAccountBase = new AccountBasedExpenseLineDetail();
                            // Scans forward from j for the next line whose detail is item-based or
                            // account-based. The break in either branch ends the scan after
                            // exactly one line.
                            for (Counter = j; Counter < VendorCreditEntity.Line.Length; Counter++)
                            {

                                // Id and SyncToken are rewritten with the same values on every
                                // scan step, and this happens before the line's type is checked.
                                if (VendorCreditEntity.Id == null)
                                {
                                    drRow["Id"] = string.Empty;
                                }
                                else
                                {
                                    drRow["Id"] = VendorCreditEntity.Id;
                                }
                                if (VendorCreditEntity.SyncToken == null)
                                {
                                    drRow["SyncToken"] = string.Empty;
                                }
                                else
                                {
                                    drRow["SyncToken"] = VendorCreditEntity.SyncToken;
                                }
                                // The line's type is chosen by comparing ToString text, not with
                                // an is-check. A null AnyIntuitObject throws here and aborts the
                                // pass.
                                if (VendorCreditEntity.Line[Counter].AnyIntuitObject.ToString() == TypeIDExpnsed.ToString())
                                {

                                    if (VendorCreditEntity.Line[Counter].Description == null)
                                    {
                                        drRow["LineItemDescription"] = string.Empty;
                                    }
                                    else
                                    {
                                        drRow["LineItemDescription"] = VendorCreditEntity.Line[Counter].Description;
                                    }
                                    var Amount = VendorCreditEntity.Line[Counter].Amount;
                                    drRow["LineItemAmount"] = VendorCreditEntity.Line[Counter].Amount;
                                    Intuit.Ipp.Data.Line ItemLineDetail = new Intuit.Ipp.Data.Line();
                                    ItemLineDetail.AnyIntuitObject = VendorCreditEntity.Line[Counter].AnyIntuitObject;
                                    ItemBasedExpenseLineDetail ItemLineEntity = new ItemBasedExpenseLineDetail();
                                    // The cast relies on the ToString match above. If the text
                                    // matched but the runtime type differed, the cast would throw
                                    // and the row would be dropped.
                                    ItemLineEntity = (ItemBasedExpenseLineDetail)ItemLineDetail.AnyIntuitObject;
                                    if (ItemLineEntity.ItemRef != null)
                                    {
                                        if (ItemLineEntity.ItemRef.name == null)
                                        {
                                            drRow["LineItemName"] = string.Empty;
                                        }
                                        else
                                        {
                                            drRow["LineItemName"] = ItemLineEntity.ItemRef.name;
                                        }
                                    }
                                    if (ItemLineEntity.ClassRef != null)
                                    {
                                        if (ItemLineEntity.ClassRef.name == null)
                                        {
                                            drRow["LineItemClassRefName"] = string.Empty;
                                        }
                                        else
                                        {
                                            drRow["LineItemClassRefName"] = ItemLineEntity.ClassRef.name;
                                        }
                                    }
                                    // A null AnyIntuitObject on the item detail makes ToString
                                    // throw. The empty catch then leaves LineItemUnitPrice unset
                                    // while the remaining item fields are still filled.
                                    try
                                    {
                                        if (ItemLineEntity.AnyIntuitObject.ToString() == null)
                                        {
                                            drRow["LineItemUnitPrice"] = string.Empty;
                                        }
                                        else
                                        {
                                            drRow["LineItemUnitPrice"] = ItemLineEntity.AnyIntuitObject.ToString();
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    // Qty is formatted with ToString, so the column holds its text
                                    // form, for example "2".
                                    if (ItemLineEntity.Qty.ToString() == null)
                                    {
                                        drRow["LineItemQty"] = string.Empty;
                                    }
                                    else
                                    {
                                        drRow["LineItemQty"] = ItemLineEntity.Qty.ToString();
                                    }
                                    if (ItemLineEntity.TaxCodeRef != null)
                                    {
                                        if (ItemLineEntity.TaxCodeRef.Value == null)
                                        {
                                            drRow["LineItemTaxCodeRef"] = string.Empty;
                                        }
                                        else
                                        {
                                            drRow["LineItemTaxCodeRef"] = ItemLineEntity.TaxCodeRef.Value;
                                        }
                                    }
                                    if (ItemLineEntity.CustomerRef != null)
                                    {
                                        if (ItemLineEntity.CustomerRef.name == null)
                                        {
                                            drRow["LineItemCustomerRefName"] = string.Empty;
                                        }
                                        else
                                        {
                                            drRow["LineItemCustomerRefName"] = ItemLineEntity.CustomerRef.name;
                                        }
                                    }
                                    var BillableStatus = ItemLineEntity.BillableStatus;
                                    // BillableStatus is stored as the text of its enum value.
                                    drRow["LineItemBillableStatus"] = ItemLineEntity.BillableStatus;
                                    // Moving j past the consumed line makes the next pass start
                                    // its scan after it. Adding the row only here means a pass
                                    // with no match adds nothing.
                                    j = Counter + 1;
                                    onlineVendorCreditDataTable.Rows.Add(drRow);
                                    break;
                                }
                                // This is reached only when the item check failed, because a match
                                // there breaks out of the scan.
                                if (VendorCreditEntity.Line[Counter].AnyIntuitObject.ToString() == TypeIDAccountBase.ToString())
                                {

                                    if (VendorCreditEntity.Line[Counter].Description == null)
                                    {
                                        drRow["LineAccountDescription"] = string.Empty;
                                    }
                                    else
                                    {
                                        drRow["LineAccountDescription"] = VendorCreditEntity.Line[Counter].Description;
                                    }
                                    var Amount = VendorCreditEntity.Line[Counter].Amount;
                                    // The amount goes into LineAccountAmount, so item and account
                                    // amounts end up in separate columns of the export.
                                    drRow["LineAccountAmount"] = VendorCreditEntity.Line[Counter].Amount;
                                    Intuit.Ipp.Data.Line ItemLineDetail = new Intuit.Ipp.Data.Line();
                                    ItemLineDetail.AnyIntuitObject = VendorCreditEntity.Line[Counter].AnyIntuitObject;
                                    AccountBasedExpenseLineDetail ItemLineEntity = new AccountBasedExpenseLineDetail();
                                    // As in the item branch, the cast relies on the ToString text
                                    // having matched AccountBasedExpenseLineDetail.
                                    ItemLineEntity = (AccountBasedExpenseLineDetail)ItemLineDetail.AnyIntuitObject;

                                    if (ItemLineEntity.CustomerRef != null)
                                    {
                                        if (ItemLineEntity.CustomerRef.name == null)
                                        {
                                            drRow["LineAccountCustomerRef"] = string.Empty;
                                        }
                                        else
                                        {
                                            drRow["LineAccountCustomerRef"] = ItemLineEntity.CustomerRef.name;
                                        }
                                    }
                                    if (ItemLineEntity.ClassRef != null)
                                    {
                                        if (ItemLineEntity.ClassRef.name == null)
                                        {
                                            drRow["LineAccountClassRefName"] = string.Empty;
                                        }
                                        else
                                        {
                                            drRow["LineAccountClassRefName"] = ItemLineEntity.ClassRef.name;
                                        }
                                    }
                                    if (ItemLineEntity.AccountRef != null)
                                    {
                                        if (ItemLineEntity.AccountRef.name == null)
                                        {
                                            drRow["LineAccountRef"] = string.Empty;
                                        }
                                        else
                                        {
                                            drRow["LineAccountRef"] = ItemLineEntity.AccountRef.name;
                                        }
                                    }
                                    var BillableStatus = ItemLineEntity.BillableStatus;
                                    // BillableStatus is stored as the text of its enum value, the
                                    // same as LineItemBillableStatus.
                                    drRow["LineAccountBillableStatus"] = ItemLineEntity.BillableStatus;
                                    if (ItemLineEntity.TaxCodeRef != null)
                                    {
                                        if (ItemLineEntity.TaxCodeRef.Value == null)
                                        {
                                            drRow["LineAccountTaxCodeRef"] = string.Empty;
                                        }
                                        else
                                        {
                                            drRow["LineAccountTaxCodeRef"] = ItemLineEntity.TaxCodeRef.Value;
                                        }
                                    }
                                    // Same consumption rule as the item branch: the next pass
                                    // resumes after this line.
                                    j = Counter + 1;
                                    onlineVendorCreditDataTable.Rows.Add(drRow);
                                    break;
                                }

                            }

                        }
                        catch
                        {
                        }
                    }

                }
            }
            // The name identifies this table among others, for example when several tables are put
            // into one DataSet.
            onlineVendorCreditDataTable.TableName = "VendorCredit";
            return onlineVendorCreditDataTable;
        }

        /// <summary>
        /// Builds a table named Payment. A payment with lines yields one row per line. A payment
        /// whose Line array is null yields a single row with the line columns blank. For lines
        /// linked to an Invoice, CreditMemo or JournalEntry, it sends one query through
        /// serviceContext per line to fetch that document's DocNumber, so the call count grows with
        /// the number of lines.
        /// </summary>
        public DataTable CreateOnlinePaymentDatatable(ReadOnlyCollection<Payment> PaymentData, ServiceContext serviceContext)
        {
            DataTable paymentDataTable = new DataTable();
            paymentDataTable.AcceptChanges();
            paymentDataTable.Columns.Add("Id");
            paymentDataTable.Columns.Add("SyncToken");
            paymentDataTable.Columns.Add("CreateTime");
            paymentDataTable.Columns.Add("LastUpdatedTime");
            paymentDataTable.Columns.Add("PaymentRefNo");
            paymentDataTable.Columns.Add("DocNumber");
            paymentDataTable.Columns.Add("TxnDate");
            paymentDataTable.Columns.Add("PrivateNote");
            paymentDataTable.Columns.Add("AppliedToDocNumber");
            paymentDataTable.Columns.Add("LineID");
            paymentDataTable.Columns.Add("LineNum");
            paymentDataTable.Columns.Add("Description");
            paymentDataTable.Columns.Add("Amount");
            paymentDataTable.Columns.Add("LineItemName");
            paymentDataTable.Columns.Add("CustomerRef");
            paymentDataTable.Columns.Add("DepositeToAccRef");
            paymentDataTable.Columns.Add("PaymentMethodRef");
            paymentDataTable.Columns.Add("TotalAmt");
            paymentDataTable.Columns.Add("UnappliedAmt");
            paymentDataTable.Columns.Add("ARAccountRef");
            paymentDataTable.Columns.Add("TxnId");

            // Every payment contributes at least one row, unlike vendor credits.
            foreach (Payment paymentEntity in PaymentData)
            {
                // c indexes Line for the row's line fields and advances only when those fields
                // finish without throwing. i indexes Line for the linked transaction. c is set to
                // i at the start of each pass's line fields, so the two always agree.
                int j = 0;
                int c = 0;
                if (paymentEntity.Line != null)
                {
                    // One pass per line. Every pass adds a row, because Rows.Add sits after the
                    // catch.
                    for (int i = 0; i < paymentEntity.Line.Length; i++)
                    {
                        DataRow drRow = paymentDataTable.NewRow();

                        // An exception stops filling this row, but the row is still added below
                        // with whatever columns were set before the throw.
                        try
                        {
                            if (paymentEntity.Id == null)
                            {
                                drRow["Id"] = string.Empty;
                            }
                            else
                            {
                                drRow["Id"] = paymentEntity.Id;
                            }
                            if (paymentEntity.SyncToken == null)
                            {
                                drRow["SyncToken"] = string.Empty;
                            }
                            else
                            {
                                drRow["SyncToken"] = paymentEntity.SyncToken;
                            }
                            // A null MetaData throws here, and that row is added with only Id and
                            // SyncToken filled.
                            var createTime = paymentEntity.MetaData.CreateTime;
                            drRow["CreateTime"] = paymentEntity.MetaData.CreateTime;
                            var lastUpdatedTime = paymentEntity.MetaData.LastUpdatedTime;
                            drRow["LastUpdatedTime"] = paymentEntity.MetaData.LastUpdatedTime;
                            if (paymentEntity.PaymentRefNum == null)
                            {
                                drRow["PaymentRefNo"] = string.Empty;
                            }
                            else
                            {
                                drRow["PaymentRefNo"] = paymentEntity.PaymentRefNum;
                            }
                            if (paymentEntity.DocNumber == null)
                            {
                                drRow["DocNumber"] = string.Empty;
                            }
                            else
                            {
                                drRow["DocNumber"] = paymentEntity.DocNumber;
                            }
                            var txnDate = paymentEntity.TxnDate;
                            drRow["TxnDate"] = paymentEntity.TxnDate;
                            if (paymentEntity.PrivateNote == null)
                            {
                                drRow["PrivateNote"] = string.Empty;
                            }
                            else
                            {
                                drRow["PrivateNote"] = paymentEntity.PrivateNote;
                            }
                            // Line fields are read by c, which is set to i before they are read.
                            c = i;
                            if (paymentEntity.Line[c].Id == null)
                            {
                                drRow["LineID"] = string.Empty;
                            }
                            else
                            {
                                drRow["LineID"] = paymentEntity.Line[c].Id;
                            }
                            if (paymentEntity.Line[c].LineNum == null)
                            {
                                drRow["LineNum"] = string.Empty;
                            }
                            else
                            {
                                drRow["LineNum"] = paymentEntity.Line[c].LineNum;
                            }
                            if (paymentEntity.Line[c].Description == null)
                            {
                                drRow["Description"] = string.Empty;
                            }
                            else
                            {
                                drRow["Description"] = paymentEntity.Line[c].Description;
                            }
                            // A zero amount is written as an empty cell, so a zero line and a
                            // blank line look the same in the export.
                            if (paymentEntity.Line[c].Amount == 0)
                            {
                                drRow["Amount"] = string.Empty;
                            }
                            else
                            {
                                drRow["Amount"] = paymentEntity.Line[c].Amount;
                            }
                            // Only the first LinkedTxn of line i is used. A null or empty
                            // LinkedTxn leaves linkedTxn null, the next line throws, and every
                            // column after this point stays unset for the row.
                            var linkedTxn = paymentEntity.Line[i].LinkedTxn.FirstOrDefault();
                            // A null TxnId becomes empty. Backslashes are doubled before quotes
                            // are escaped, so the backslash added for a quote is not doubled
                            // again. Example: A\B'C becomes A\\B\'C, which keeps the quoted Id
                            // intact inside the query text.
                            string linkedTxnId = (linkedTxn.TxnId ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");

                            // TxnType is compared case-insensitively. Any type other than the
                            // three handled here leaves AppliedToDocNumber unset, and a null
                            // TxnType throws.
                            if (linkedTxn.TxnType.Equals("Invoice", StringComparison.OrdinalIgnoreCase))
                            {
                                // Looks the linked invoice up by Id through the service context,
                                // which means one remote query for each line linked to an invoice.
                                var queryString = "select * from Invoice where Id='" + linkedTxnId + "'";
                                QueryService<Invoice> inv_query = new QueryService<Invoice>(serviceContext);
                                ReadOnlyCollection<Invoice> InvoiceData = new ReadOnlyCollection<Invoice>(inv_query.ExecuteIdsQuery(queryString));
                                // FirstOrDefault yields null when no invoice matches, and the
                                // null-conditional then writes a null DocNumber instead of
                                // throwing.
                                var dataRow = InvoiceData.FirstOrDefault();
                                drRow["AppliedToDocNumber"] = dataRow?.DocNumber;
                            }
                            else if (linkedTxn.TxnType.Equals("CreditMemo", StringComparison.OrdinalIgnoreCase))
                            {
                                // The same lookup for credit memos, reading DocNumber from the
                                // first match.
                                var queryString = "select * from CreditMemo where Id='" + linkedTxnId + "'";
                                QueryService<CreditMemo> inv_query = new QueryService<CreditMemo>(serviceContext);
                                var creditMemoData = new ReadOnlyCollection<CreditMemo>(inv_query.ExecuteIdsQuery(queryString));
                                var dataRow = creditMemoData.FirstOrDefault();
                                drRow["AppliedToDocNumber"] = dataRow?.DocNumber;
                            }
                            else if (linkedTxn.TxnType.Equals("JournalEntry", StringComparison.OrdinalIgnoreCase))
                            {
                                // The same lookup for journal entries.
                                var queryString = "select * from JournalEntry where Id='" + linkedTxnId + "'";
                                QueryService<JournalEntry> inv_query = new QueryService<JournalEntry>(serviceContext);
                                ReadOnlyCollection<JournalEntry> InvoiceData = new ReadOnlyCollection<JournalEntry>(inv_query.ExecuteIdsQuery(queryString));
                                var dataRow = InvoiceData.FirstOrDefault();
                                drRow["AppliedToDocNumber"] = dataRow?.DocNumber;
                            }

                            // Used only for their ToString text, to tell whether the line's object
                            // is an Item or a Class under the default type-name ToString.
                            var TypeID = new Item();
                            var TypeID1 = new Class();
                            // This inner try keeps a failed item or class lookup from aborting the
                            // rest of the row. LineItemName simply stays unset.
                            try
                            {
                                if (paymentEntity.Line[c].AnyIntuitObject != null)
                                {
                                    if (paymentEntity.Line[c].AnyIntuitObject.ToString() == TypeID.ToString())
                                    {

                                        Intuit.Ipp.Data.Line itemline = new Intuit.Ipp.Data.Line();
                                        itemline.AnyIntuitObject = paymentEntity.Line[c].AnyIntuitObject;
                                        var itemname = new Item();
                                        // The cast relies on the ToString match above. If it
                                        // fails, the inner catch swallows the exception.
                                        itemname = (Item)itemline.AnyIntuitObject;
                                        if (itemname.Name == null)
                                        {
                                            drRow["LineItemName"] = string.Empty;
                                        }
                                        else
                                        {
                                            drRow["LineItemName"] = itemname.Name;

                                        }
                                    }
                                    else if (paymentEntity.Line[c].AnyIntuitObject.ToString() == TypeID1.ToString())
                                    {
                                        Intuit.Ipp.Data.Line itemline = new Intuit.Ipp.Data.Line();
                                        itemline.AnyIntuitObject = paymentEntity.Line[c].AnyIntuitObject;
                                        var itemname = new Class();
                                        // Same as the Item branch, but LineItemName takes the
                                        // Class name instead.
                                        itemname = (Class)itemline.AnyIntuitObject;
                                        if (itemname.Name == null)
                                        {
                                            drRow["LineItemName"] = string.Empty;
                                        }
                                        else
                                        {
                                            drRow["LineItemName"] = itemname.Name;

                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }


                            c++;
                            // The payment-level references below repeat the same values on every
                            // line row of the payment.
                            if (paymentEntity.CustomerRef != null)
                            {
                                if (paymentEntity.CustomerRef.name == null)
                                {
                                    drRow["CustomerRef"] = string.Empty;
                                }
                                else
                                {
                                    drRow["CustomerRef"] = paymentEntity.CustomerRef.name;
                                }
                            }
                            if (paymentEntity.DepositToAccountRef != null)
                            {
                                if (paymentEntity.DepositToAccountRef.name == null)
                                {
                                    drRow["DepositeToAccRef"] = string.Empty;
                                }
                                else
                                {
                                    drRow["DepositeToAccRef"] = paymentEntity.DepositToAccountRef.name;
                                }
                            }
                            if (paymentEntity.PaymentMethodRef != null)
                            {
                                if (paymentEntity.PaymentMethodRef.name == null)
                                {
                                    drRow["PaymentMethodRef"] = string.Empty;
                                }
                                else
                                {
                                    drRow["PaymentMethodRef"] = paymentEntity.PaymentMethodRef.name;
                                }
                            }
                            // TotalAmt and UnappliedAmt are formatted with ToString, so the
                            // columns hold their text form.
                            if (paymentEntity.TotalAmt.ToString() == null)
                            {
                                drRow["TotalAmt"] = string.Empty;
                            }
                            else
                            {
                                drRow["TotalAmt"] = paymentEntity.TotalAmt.ToString();
                            }
                            if (paymentEntity.UnappliedAmt.ToString() == null)
                            {
                                drRow["UnappliedAmt"] = string.Empty;
                            }
                            else
                            {
                                drRow["UnappliedAmt"] = paymentEntity.UnappliedAmt.ToString();
                            }
                            if (paymentEntity.ARAccountRef != null)
                            {
                                if (paymentEntity.ARAccountRef.name == null)
                                {
                                    drRow["ARAccountRef"] = string.Empty;
                                }
                                else
                                {
                                    drRow["ARAccountRef"] = paymentEntity.ARAccountRef.name;
                                }
                            }
                            // The payment's own LinkedTxn array is indexed by the line index i,
                            // which pairs line i with the i-th linked transaction. If that array
                            // is shorter than Line, the IndexOutOfRange exception is swallowed and
                            // TxnId stays unset. Because this is the last step, the row is
                            // otherwise complete.
                            if (paymentEntity.LinkedTxn != null)
                            {
                                if (paymentEntity.LinkedTxn[i].TxnId == null)
                                {
                                    drRow["TxnId"] = string.Empty;
                                }
                                else
                                {
                                    drRow["TxnId"] = paymentEntity.LinkedTxn[i].TxnId;
                                }
                            }

                        }
                        catch
                        {
                        }
                        // Added whether or not the try block finished.
                        paymentDataTable.Rows.Add(drRow);
                        // j counts the rows added for this payment.
                        j++;
                    }
                }
                else
                {
                    // With no lines, one header-only row is built so the payment still appears in
                    // the export.
                    DataRow drRow = paymentDataTable.NewRow();

                    try
                    {
                        if (paymentEntity.Id == null)
                        {
                            drRow["Id"] = string.Empty;
                        }
                        else
                        {
                            drRow["Id"] = paymentEntity.Id;
                        }
                        if (paymentEntity.SyncToken == null)
                        {
                            drRow["SyncToken"] = string.Empty;
                        }
                        else
                        {
                            drRow["SyncToken"] = paymentEntity.SyncToken;
                        }
                        // As in the line branch, a null MetaData throws here and the row is added
                        // with only Id and SyncToken.
                        var createTime = paymentEntity.MetaData.CreateTime;
                        drRow["CreateTime"] = paymentEntity.MetaData.CreateTime;
                        var lastUpdatedTime = paymentEntity.MetaData.LastUpdatedTime;
                        drRow["LastUpdatedTime"] = paymentEntity.MetaData.LastUpdatedTime;
                        if (paymentEntity.PaymentRefNum == null)
                        {
                            drRow["PaymentRefNo"] = string.Empty;
                        }
                        else
                        {
                            drRow["PaymentRefNo"] = paymentEntity.PaymentRefNum;
                        }
                        if (paymentEntity.DocNumber == null)
                        {
                            drRow["DocNumber"] = string.Empty;
                        }
                        else
                        {
                            drRow["DocNumber"] = paymentEntity.DocNumber;
                        }
                        var txnDate = paymentEntity.TxnDate;
                        drRow["TxnDate"] = paymentEntity.TxnDate;
                        if (paymentEntity.PrivateNote == null)
                        {
                            drRow["PrivateNote"] = string.Empty;
                        }
                        else
                        {
                            drRow["PrivateNote"] = paymentEntity.PrivateNote;
                        }
                        // The line columns are set to empty strings explicitly, so this row
                        // carries blanks instead of DBNull there.
                        drRow["LineID"] = string.Empty;
                        drRow["LineNum"] = string.Empty;
                        drRow["Description"] = string.Empty;
                        drRow["Amount"] = string.Empty;
                        drRow["LineItemName"] = string.Empty;
                        drRow["AppliedToDocNumber"] = string.Empty;
                        if (paymentEntity.CustomerRef != null)
                        {
                            if (paymentEntity.CustomerRef.name == null)
                            {
                                drRow["CustomerRef"] = string.Empty;
                            }
                            else
                            {
                                drRow["CustomerRef"] = paymentEntity.CustomerRef.name;
                            }
                        }
                        if (paymentEntity.DepositToAccountRef != null)
                        {
                            if (paymentEntity.DepositToAccountRef.name == null)
                            {
                                drRow["DepositeToAccRef"] = string.Empty;
                            }
                            else
                            {
                                drRow["DepositeToAccRef"] = paymentEntity.DepositToAccountRef.name;
                            }
                        }
                        if (paymentEntity.PaymentMethodRef != null)
                        {
                            if (paymentEntity.PaymentMethodRef.name == null)
                            {
                                drRow["PaymentMethodRef"] = string.Empty;
                            }
                            else
                            {
                                drRow["PaymentMethodRef"] = paymentEntity.PaymentMethodRef.name;
                            }
                        }
                        if (paymentEntity.TotalAmt.ToString() == null)
                        {
                            drRow["TotalAmt"] = string.Empty;
                        }
                        else
                        {
                            drRow["TotalAmt"] = paymentEntity.TotalAmt.ToString();
                        }
                        if (paymentEntity.UnappliedAmt.ToString() == null)
                        {
                            drRow["UnappliedAmt"] = string.Empty;
                        }
                        else
                        {
                            drRow["UnappliedAmt"] = paymentEntity.UnappliedAmt.ToString();
                        }
                        if (paymentEntity.ARAccountRef != null)
                        {
                            if (paymentEntity.ARAccountRef.name == null)
                            {
                                drRow["ARAccountRef"] = string.Empty;
                            }
                            else
                            {
                                drRow["ARAccountRef"] = paymentEntity.ARAccountRef.name;
                            }
                        }
                        // j is still 0 here, so TxnId comes from the first linked transaction. An
                        // empty array throws, and the catch leaves TxnId unset.
                        if (paymentEntity.LinkedTxn != null)
                        {
                            if (paymentEntity.LinkedTxn[j].TxnId == null)
                            {
                                drRow["TxnId"] = string.Empty;
                            }
                            else
                            {
                                drRow["TxnId"] = paymentEntity.LinkedTxn[j].TxnId;
                            }
                        }

                    }
                    catch
                    {
                    }
                    // Added even if filling failed partway, as in the line branch.
                    paymentDataTable.Rows.Add(drRow);
                    j++;
                }

            }
            // The name identifies this table among others, as with the VendorCredit table.
            paymentDataTable.TableName = "Payment";
            return paymentDataTable;
        }
    }
}
