/*
 * Flattens purchases and bill payments from the Intuit data model into DataTables whose columns
 * all hold text, writing one row for each exported line and repeating the transaction's header
 * values on that row. Both builders use the same pattern: an outer loop makes one pass per line,
 * and each pass resumes a scan at a cursor k, fills a fresh row from the first line it can export,
 * adds the row and moves k past that line. An exception during a pass drops that pass's row and
 * moves k past the line the scan had reached. The bill payment builder also waits on a service
 * context and runs one Bill query for each linked line to fill LineTxnDocNumber.
 */
using System;
using System.Data;
using System.Collections.ObjectModel;

using Intuit.Ipp.Data;
using Intuit.Ipp.QueryFilter;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Builds the "Purchase" table with one row per account-based or item-based expense line of
        /// each purchase. The purchase's header, tax and payment values are repeated on every row.
        /// Purchases with a null Line array add no rows, and lines of other detail types are
        /// skipped.
        /// </summary>
        public DataTable CreateOnlinePurchaseDatatable(ReadOnlyCollection<Purchase> Purchase)
        {

            DataTable Exportingdata = new DataTable();
            // AcceptChanges runs while the table has no rows, so it has nothing to commit, and
            // every row added later is still in the Added state when the table is returned.
            Exportingdata.AcceptChanges();

            #region Columns for expense
            // Columns are added without a type, so each holds strings. Numbers, dates and enum
            // values are stored in their string form, for example TotalTax 0 as "0". The order of
            // the Add calls is the column order of the table.
            Exportingdata.Columns.Add("Id");
            // Id and SyncToken come first so that each row starts with the identity of its
            // purchase; rows from one purchase share both values and can be grouped again by Id.
            Exportingdata.Columns.Add("SyncToken");
            Exportingdata.Columns.Add("CreateTime");
            Exportingdata.Columns.Add("LastUpdatedTime");
            Exportingdata.Columns.Add("DocNumber");
            Exportingdata.Columns.Add("TxnDate");
            Exportingdata.Columns.Add("PrivateNote");
            Exportingdata.Columns.Add("DepartmentRef");
            // The eight LineAccount columns are filled only when the exported line holds an
            // AccountBasedExpenseLineDetail, so on rows built from item-based lines all eight stay
            // DBNull.
            Exportingdata.Columns.Add("LineAccountDescription");
            Exportingdata.Columns.Add("LineAccountAmount");
            Exportingdata.Columns.Add("LineAccountCustomerName");
            Exportingdata.Columns.Add("LineAccountClassName");
            Exportingdata.Columns.Add("LineAccountName");
            Exportingdata.Columns.Add("LineAccountBillableStatus");
            Exportingdata.Columns.Add("LineAccountTaxCodeRefName");
            Exportingdata.Columns.Add("LineAccountTaxAmount");
            // The nine LineItem columns are filled only for lines holding an
            // ItemBasedExpenseLineDetail. A row is added only from one of the two branches, so on
            // every row one of the two line groups stays DBNull.
            Exportingdata.Columns.Add("LineItemDescription");
            Exportingdata.Columns.Add("LineItemAmount");
            Exportingdata.Columns.Add("LineItemName");
            Exportingdata.Columns.Add("LineItemClassRefName");
            Exportingdata.Columns.Add("LineItemUnitPrice");
            Exportingdata.Columns.Add("LineItemQty");
            Exportingdata.Columns.Add("LineItemTaxCodeRef");
            Exportingdata.Columns.Add("LineItemCustomerRefName");
            Exportingdata.Columns.Add("LineItemBillableStatus");
            // TxnTaxCodeRefName, TotalTax and TaxLineAmount come from the purchase's TxnTaxDetail
            // as a whole, so they repeat unchanged on each row of that purchase.
            Exportingdata.Columns.Add("TxnTaxCodeRefName");
            Exportingdata.Columns.Add("TotalTax");
            Exportingdata.Columns.Add("TaxLineAmount");
            // AccountRef holds the purchase-level account read from data.AccountRef. It is
            // separate from LineAccountName, which comes from each line's own detail object.
            Exportingdata.Columns.Add("AccountRef");
            Exportingdata.Columns.Add("PaymentType");
            Exportingdata.Columns.Add("EntityType");
            Exportingdata.Columns.Add("EntityRefName");
            Exportingdata.Columns.Add("Credit");
            Exportingdata.Columns.Add("PrintStatus");
            // GlobalTaxCalculation is the last column, and like the other header columns it is
            // copied onto each row of the purchase.
            Exportingdata.Columns.Add("GlobalTaxCalculation");
            #endregion



            // An empty collection gives a table with all 35 columns and no rows. A null collection
            // makes the foreach throw before any row is built, and nothing in this method catches
            // that exception.
            foreach (Purchase data in Purchase)
            {
                // k is reset for each purchase because it indexes into that purchase's own Line
                // array.
                int k = 0;
                // l is the TaxLine index for the current purchase. It is set once per purchase and
                // read only after the bounds check on TaxLine.
                int l = 0;

                // This check sits outside the try. A null element in the collection therefore
                // throws here and ends the whole method instead of being skipped like a failing
                // line.
                if (data.Line != null)
                {
                    // The loop makes exactly Line.Length passes, and each pass adds at most one
                    // row. A purchase with n lines yields between zero and n rows, fewer when the
                    // scan skips lines of other detail types.
                    for (int j = 0; j < data.Line.Length; j++)
                    {
                        // i is declared outside the try so the catch can read the index the scan
                        // had reached. It starts at 0 and stays 0 if an exception is thrown before
                        // the scan assigns it.
                        int i = 0;
                        // Each exported line gets its own row, and the header values are copied
                        // onto every one. A purchase with three exported lines yields three rows
                        // that share Id, DocNumber and tax totals. The row is added only when the
                        // scan below finds a matching line; otherwise it is discarded.
                        DataRow dr1 = Exportingdata.NewRow();
                        // All header fields are written before the scan, so a row is complete when
                        // Rows.Add runs. A row that never reaches Rows.Add is dropped along with
                        // every value already written to it.
                        try
                        {
                            #region
                            // When MetaData is missing, both timestamps become empty text rather
                            // than DBNull.
                            if (data.MetaData == null)
                            {
                                dr1["CreateTime"] = string.Empty;
                            }
                            else
                            {
                                // A present MetaData is always used for both timestamps, and each
                                // DateTime is turned into text by the column's conversion.
                                dr1["CreateTime"] = data.MetaData.CreateTime;
                            }

                            if (data.MetaData == null)
                            {
                                dr1["LastUpdatedTime"] = string.Empty;

                            }
                            else
                            {
                                dr1["LastUpdatedTime"] = data.MetaData.LastUpdatedTime;
                            }

                            #endregion

                            #region
                            // A null DocNumber becomes empty text, so the table cannot distinguish
                            // a missing document number from an empty one.
                            if (data.DocNumber == null)
                            {
                                dr1["DocNumber"] = string.Empty;

                            }
                            else
                            {
                                dr1["DocNumber"] = data.DocNumber;
                            }

                            if (data.TxnDate != null)
                            {
                                DateTime txndate = data.TxnDate;
                                dr1["TxnDate"] = data.TxnDate;

                            }
                            else
                            {

                                dr1["TxnDate"] = data.TxnDate;
                            }
                            #endregion

                            #region

                            // PrivateNote is copied in full. Unlike the descriptions in the
                            // general ledger table, it is not cut to 40 characters.
                            if (data.PrivateNote == null)
                            {
                                dr1["PrivateNote"] = string.Empty;

                            }
                            else
                            {
                                dr1["PrivateNote"] = data.PrivateNote;
                            }
                            #endregion

                            #region
                            // Without TxnTaxDetail, all three tax columns stay DBNull, which is
                            // the default for a new row.
                            if (data.TxnTaxDetail != null)
                            {
                                // The tax block runs only when TxnTaxDetail exists. Inside it, a
                                // missing TxnTaxCodeRef gives empty text while the totals are
                                // still written.
                                if (data.TxnTaxDetail.TxnTaxCodeRef == null)
                                {
                                    // The column takes the tax code reference's Value, not its
                                    // name.
                                    dr1["TxnTaxCodeRefName"] = string.Empty;

                                }
                                else
                                {
                                    dr1["TxnTaxCodeRefName"] = data.TxnTaxDetail.TxnTaxCodeRef.Value;
                                }

                                if (data.TxnTaxDetail.TotalTax == 0)
                                {
                                    dr1["TotalTax"] = 0;

                                }
                                else
                                {
                                    dr1["TotalTax"] = data.TxnTaxDetail.TotalTax;
                                }
                                // The length test keeps TaxLine[l] in range. A null or empty
                                // TaxLine leaves TaxLineAmount DBNull even when TotalTax has been
                                // filled.
                                if (data.TxnTaxDetail.TaxLine != null && data.TxnTaxDetail.TaxLine.Length > l)
                                {
                                    // Only TaxLine[l] is read and l stays 0, so every row of the
                                    // purchase carries the first tax line's amount, not an amount
                                    // tied to its own line.
                                    if (data.TxnTaxDetail.TaxLine[l].Amount == 0)
                                    {
                                        dr1["TaxLineAmount"] = 0;

                                    }
                                    else
                                    {
                                        dr1["TaxLineAmount"] = data.TxnTaxDetail.TaxLine[l].Amount;
                                    }
                                }
                            }
                            #endregion
                            #region
                            // A null purchase-level AccountRef gives empty text instead of DBNull,
                            // the same way the other header references in this table are handled.
                            if (data.AccountRef == null)
                            {
                                dr1["AccountRef"] = string.Empty;

                            }
                            else
                            {
                                // The account is exported by reference name; an empty name is kept
                                // as it is.
                                dr1["AccountRef"] = data.AccountRef.name;
                            }

                            if (data.PaymentType != null)
                            {
                                dr1["PaymentType"] = data.PaymentType;

                            }
                            else
                            {

                                dr1["PaymentType"] = data.PaymentType;
                            }

                            if (data.EntityRef == null)
                            {
                                dr1["EntityType"] = string.Empty;

                            }
                            else
                            {
                                // EntityType holds the reference's type and EntityRefName its
                                // name. Both are empty text when EntityRef is null.
                                dr1["EntityType"] = data.EntityRef.type;
                            }

                            if (data.EntityRef == null)
                            {
                                dr1["EntityRefName"] = string.Empty;

                            }
                            else
                            {
                                dr1["EntityRefName"] = data.EntityRef.name;
                            }

                            if (data.Credit!=null)
                            {
                                dr1["Credit"] = data.Credit;

                            }
                            else
                            {

                                dr1["Credit"] = data.Credit;
                            }

                            if (data.PrintStatus != null)
                            {
                                dr1["PrintStatus"] = data.PrintStatus;

                            }
                            else
                            {

                                dr1["PrintStatus"] = data.PrintStatus;
                            }

                            if (data.GlobalTaxCalculation != null)
                            {
                                dr1["GlobalTaxCalculation"] = data.GlobalTaxCalculation;

                            }
                            else
                            {

                                dr1["GlobalTaxCalculation"] = data.GlobalTaxCalculation;
                            }
                            #endregion
                            // Both probe objects are created again on every pass of the j loop.
                            // They are only read through ToString, are never filled, and never go
                            // into the table.
                            var checkobjacct = new AccountBasedExpenseLineDetail();
                            var checkobjitem = new ItemBasedExpenseLineDetail();
                            // k marks the first line of this purchase not yet exported. Each pass
                            // of the outer j loop resumes the scan at k. It skips lines whose
                            // detail is neither account based nor item based, fills the row from
                            // the first match, moves k past it and breaks. For lines [account,
                            // other, item]: pass 0 exports line 0, pass 1 skips line 1 and exports
                            // line 2, and pass 2 finds nothing and adds no row.
                            for (i = k; i < data.Line.Length; i++)
                            {

                                // Id and SyncToken are set inside the scan so that they land on
                                // whichever row the scan adds.
                                if (data.Id == null)
                                {
                                    // A purchase without an Id still exports its lines, with Id as
                                    // empty text, so such rows cannot be grouped back by Id.
                                    dr1["Id"] = string.Empty;

                                }
                                else
                                {
                                    dr1["Id"] = data.Id;
                                }

                                if (data.SyncToken == null)
                                {
                                    dr1["SyncToken"] = string.Empty;

                                }
                                else
                                {
                                    dr1["SyncToken"] = data.SyncToken;
                                }
                                // The detail type is matched by comparing its ToString text with
                                // that of a fresh instance of each expected class. This works only
                                // while ToString gives the same text for every instance of a
                                // class, as the default Object.ToString does with the full type
                                // name.
                                if (data.Line[i].AnyIntuitObject.ToString() == checkobjacct.ToString())
                                {

                                    // Description and Amount are read from the Line itself, not
                                    // from its detail object. They go to the LineAccount columns
                                    // only because this branch matched.
                                    if (data.Line[i].Description == null)
                                    {
                                        dr1["LineAccountDescription"] = string.Empty;

                                    }
                                    else
                                    {
                                        dr1["LineAccountDescription"] = data.Line[i].Description;
                                    }
                                    if (data.Line[i].Amount != null)
                                    {
                                        dr1["LineAccountAmount"] = data.Line[i].Amount;

                                    }
                                    else
                                    {

                                        dr1["LineAccountAmount"] = data.Line[i].Amount;
                                    }
                                    // LineofAcc only carries the same detail object that
                                    // data.Line[i] holds, so the cast below reads that object back
                                    // unchanged. The new AccountBasedExpenseLineDetail assigned to
                                    // AccountObj is replaced by the cast result straight away.
                                    Line LineofAcc = new Line();
                                    LineofAcc.AnyIntuitObject = data.Line[i].AnyIntuitObject;
                                    AccountBasedExpenseLineDetail AccountObj = new AccountBasedExpenseLineDetail();
                                    // The cast relies on the ToString match above having chosen
                                    // this branch. A detail of another class would throw
                                    // InvalidCastException here.
                                    AccountObj = (AccountBasedExpenseLineDetail)LineofAcc.AnyIntuitObject;
                                    // The customer, account and class columns below each take the
                                    // reference's name, or empty text when the reference is null.
                                    if (AccountObj.CustomerRef == null)
                                    {
                                        dr1["LineAccountCustomerName"] = string.Empty;

                                    }
                                    else
                                    {
                                        dr1["LineAccountCustomerName"] = AccountObj.CustomerRef.name;
                                    }
                                    // LineAccountName takes the expense line's own AccountRef
                                    // name. It can differ from the purchase-level AccountRef
                                    // column written earlier on the same row.
                                    if (AccountObj.AccountRef == null)
                                    {
                                        dr1["LineAccountName"] = string.Empty;

                                    }
                                    else
                                    {
                                        dr1["LineAccountName"] = AccountObj.AccountRef.name;
                                    }

                                    // The class name is read from the line's detail object; a
                                    // purchase has no class column of its own in this table.
                                    if (AccountObj.ClassRef == null)
                                    {
                                        dr1["LineAccountClassName"] = string.Empty;

                                    }
                                    else
                                    {
                                        dr1["LineAccountClassName"] = AccountObj.ClassRef.name;
                                    }
                                    if (AccountObj.BillableStatus != null)
                                    {
                                        dr1["LineAccountBillableStatus"] = AccountObj.BillableStatus;

                                    }
                                    else
                                    {

                                        dr1["LineAccountBillableStatus"] = AccountObj.BillableStatus;
                                    }
                                    if (AccountObj.TaxCodeRef == null)
                                    {
                                        dr1["LineAccountTaxCodeRefName"] = string.Empty;

                                    }
                                    else
                                    {
                                        // This column likewise holds the tax code reference's
                                        // Value, not its name.
                                        dr1["LineAccountTaxCodeRefName"] = AccountObj.TaxCodeRef.Value;
                                    }
                                    if (AccountObj.TaxAmount != null)
                                    {
                                        dr1["LineAccountTaxAmount"] = AccountObj.TaxAmount;

                                    }
                                    else
                                    {

                                        dr1["LineAccountTaxAmount"] = AccountObj.TaxAmount;
                                    }



                                    // Moving k past the exported line keeps the next outer pass
                                    // from exporting it again. The row is added only after all its
                                    // line columns are set.
                                    k = i + 1;

                                    Exportingdata.Rows.Add(dr1);
                                    // Breaking here keeps each pass to one exported line. The next
                                    // pass of the j loop starts its scan at the updated k.
                                    break;
                                }
                                else if (data.Line[i].AnyIntuitObject.ToString() == checkobjitem.ToString())
                                {

                                    // The item branch follows the account branch. Description and
                                    // Amount come from the Line and go to the LineItem columns.
                                    if (data.Line[i].Description == null)
                                    {
                                        dr1["LineItemDescription"] = string.Empty;

                                    }
                                    else
                                    {
                                        dr1["LineItemDescription"] = data.Line[i].Description;
                                    }
                                    if (data.Line[i].Amount != null)
                                    {
                                        dr1["LineItemAmount"] = data.Line[i].Amount;

                                    }
                                    else
                                    {

                                        dr1["LineItemAmount"] = data.Line[i].Amount;
                                    }
                                    Line LineofItem = new Line();
                                    LineofItem.AnyIntuitObject = data.Line[i].AnyIntuitObject;
                                    ItemBasedExpenseLineDetail ItemObj = new ItemBasedExpenseLineDetail();
                                    // As in the account branch, this cast works only because the
                                    // ToString match picked this branch. A detail of another class
                                    // would throw InvalidCastException; the outer catch then drops
                                    // the row and moves k past this line.
                                    ItemObj = (ItemBasedExpenseLineDetail)LineofItem.AnyIntuitObject;
                                    // A null ItemRef leaves LineItemName as DBNull, while a null
                                    // name gives empty text. The class, tax code and customer
                                    // columns below follow the same two cases.
                                    if (ItemObj.ItemRef != null)
                                    {
                                        // Because of this nesting, a present ItemRef always writes
                                        // LineItemName, either its name or empty text.
                                        if (ItemObj.ItemRef.name == null)
                                        {
                                            dr1["LineItemName"] = string.Empty;

                                        }
                                        else
                                        {
                                            dr1["LineItemName"] = ItemObj.ItemRef.name;
                                        }
                                    }
                                    if (ItemObj.ClassRef != null)
                                    {
                                        if (ItemObj.ClassRef.name == null)
                                        {
                                            dr1["LineItemClassRefName"] = string.Empty;

                                        }
                                        else
                                        {
                                            dr1["LineItemClassRefName"] = ItemObj.ClassRef.name;
                                        }
                                    }

                                    // ToString on a null AnyIntuitObject throws. The catch then
                                    // leaves LineItemUnitPrice unset, and the rest of the row
                                    // still fills.
                                    try
                                    {
                                        if (ItemObj.AnyIntuitObject.ToString() == null)
                                        {
                                            dr1["LineItemUnitPrice"] = string.Empty;

                                        }
                                        else
                                        {
                                            // The value is written as its ToString text, so the
                                            // runtime type that AnyIntuitObject holds decides the
                                            // exported format.
                                            dr1["LineItemUnitPrice"] = (ItemObj.AnyIntuitObject).ToString();
                                        }
                                    }
                                    catch
                                    {

                                    }
                                    #region
                                    // decimal.ToString() with no arguments uses the current
                                    // culture. A Qty of 2.5 can come out as "2,5" on a machine
                                    // whose culture uses a comma as the decimal separator, unlike
                                    // the invariant formatting used by the ledger table.
                                    if (ItemObj.Qty.ToString() == null)
                                    {
                                        dr1["LineItemQty"] = string.Empty;

                                    }
                                    else
                                    {
                                        dr1["LineItemQty"] = ItemObj.Qty.ToString();
                                    }
                                    #endregion
                                    #region
                                    // Like LineAccountTaxCodeRefName, this column stores
                                    // TaxCodeRef.Value rather than a name.
                                    if (ItemObj.TaxCodeRef != null)
                                    {
                                        if (ItemObj.TaxCodeRef.Value == null)
                                        {
                                            dr1["LineItemTaxCodeRef"] = string.Empty;

                                        }
                                        else
                                        {
                                            dr1["LineItemTaxCodeRef"] = ItemObj.TaxCodeRef.Value;
                                        }
                                    }
                                    #endregion
                                    // The customer on an item line goes to
                                    // LineItemCustomerRefName, a different column from the account
                                    // branch's LineAccountCustomerName.
                                    if (ItemObj.CustomerRef != null)
                                    {
                                        if (ItemObj.CustomerRef.name == null)
                                        {
                                            dr1["LineItemCustomerRefName"] = string.Empty;

                                        }
                                        else
                                        {
                                            dr1["LineItemCustomerRefName"] = ItemObj.CustomerRef.name;
                                        }
                                    }

                                    if (ItemObj.BillableStatus != null)
                                    {
                                        dr1["LineItemBillableStatus"] = ItemObj.BillableStatus;

                                    }
                                    else
                                    {

                                        dr1["LineItemBillableStatus"] = ItemObj.BillableStatus;
                                    }

                                    // Moving k past the item line keeps later passes from
                                    // exporting it again, so each line appears in at most one row.
                                    k = i + 1;
                                    Exportingdata.Rows.Add(dr1);
                                    break;
                                }
                            }
                        }
                        catch
                        {
                            k = Math.Max(k, i + 1);
                        }
                    }
                }
            }

            // The table name goes out with the data; code that finds the table by name must use
            // this text.
            Exportingdata.TableName = "Purchase";
            // Rows come out grouped by purchase in collection order, and within a purchase in Line
            // order.
            return Exportingdata;
        }
        /// <summary>
        /// Builds the "BilPayment" table with one row per exported bill payment line, repeating the
        /// header values on each row. Discount and payment details fill their own column groups.
        /// Lines with no detail object but with linked transactions fill the LineTxn columns, and
        /// LineTxnDocNumber is fetched online for each of them.
        /// </summary>
        public DataTable CreateOnlineBillPaymentDatatable(ReadOnlyCollection<BillPayment> BillPaymentData)
        {
            #region Generating Export data
            DataTable Exportingdata = new DataTable();
            // One query service, built once per call, serves every linked-bill lookup below.
            // GetAwaiter().GetResult() blocks until the service context is ready. This method
            // therefore runs synchronously and waits on that call before any row is built.
            QueryService<Bill> QBOService = new QueryService<Bill>(CommonUtilities.GetQBOServiceContext(null).GetAwaiter().GetResult());

            // As in the purchase table, AcceptChanges sees no rows here. The service context above
            // is fetched outside every try, so a failure there reaches the caller before any
            // column exists.
            Exportingdata.AcceptChanges();

            #region Columns for CreateOnlineBillPaymentDatatable
            // Each row starts with the Id and SyncToken of its bill payment. The scan writes both
            // values again on every line it examines.
            Exportingdata.Columns.Add("Id");
            Exportingdata.Columns.Add("SyncToken");
            Exportingdata.Columns.Add("CreateTime");
            Exportingdata.Columns.Add("LastUpdatedTime");
            Exportingdata.Columns.Add("CustomField");
            Exportingdata.Columns.Add("DocNumber");
            Exportingdata.Columns.Add("TxnDate");
            Exportingdata.Columns.Add("DepartmentRef");
            Exportingdata.Columns.Add("CurrencyRef");
            Exportingdata.Columns.Add("ExchangeRate");
            Exportingdata.Columns.Add("PrivateNote");
            // The six LineDiscount columns are filled only for lines holding a DiscountLineDetail.
            Exportingdata.Columns.Add("LineDiscountDetailType");
            Exportingdata.Columns.Add("LineDiscountDescription");
            Exportingdata.Columns.Add("LineDiscountAmount");
            Exportingdata.Columns.Add("LineDiscountPercentBased");
            Exportingdata.Columns.Add("LineDiscountPercent");
            Exportingdata.Columns.Add("LineDiscountAccountRefName");
            // The four LineTxn columns are filled only for lines that have no detail object and a
            // non-null LinkedTxn.
            Exportingdata.Columns.Add("LineTxnType");
            Exportingdata.Columns.Add("LineTxnID");
            Exportingdata.Columns.Add("LineTxnDocNumber");
            Exportingdata.Columns.Add("LineTxnAmount");
            // The six LinePayment columns are filled only for lines holding a PaymentLineDetail.
            // The last three are also filled only when that detail carries a Discount.
            Exportingdata.Columns.Add("LinePaymentDetailType");
            Exportingdata.Columns.Add("LinePaymentDescription");
            Exportingdata.Columns.Add("LinePaymentAmount");
            Exportingdata.Columns.Add("LinePaymentPercentBased");
            Exportingdata.Columns.Add("LinePaymentDiscountPercent");
            Exportingdata.Columns.Add("LinePaymentAccountRefName");
            // VendorRef, APAccountRef, PayType and TotalAmt are header values and repeat on every
            // row of a bill payment.
            Exportingdata.Columns.Add("VendorRef");
            Exportingdata.Columns.Add("APAccountRef");
            Exportingdata.Columns.Add("PayType");
            Exportingdata.Columns.Add("BankAccountRef");
            Exportingdata.Columns.Add("Printstatus");
            Exportingdata.Columns.Add("CCAccountRef");
            Exportingdata.Columns.Add("TotalAmt");

            #endregion

            // An empty collection gives a table with columns and no rows. A null element throws at
            // the Line check below, outside the try, and ends the method.
            foreach (BillPayment BillPaymentdata in BillPaymentData)
            {
                // k is reset for each bill payment because it indexes into that payment's own Line
                // array.
                int k = 0;

                if (BillPaymentdata.Line != null)
                {
                    // Each pass adds at most one row, so a payment with n lines yields at most n
                    // rows. When the scan finds no more exportable lines, the remaining passes add
                    // nothing.
                    for (int j = 0; j < BillPaymentdata.Line.Length; j++)
                    {
                        // i is declared outside the try so the catch can move k past the line the
                        // scan had reached. It stays 0 if the throw comes before the scan.
                        int i = 0;
                        DataRow dr1 = Exportingdata.NewRow();
                        try
                        {
                            #region

                            if (BillPaymentdata.MetaData == null)
                            {
                                dr1["CreateTime"] = string.Empty;
                            }
                            else
                            {
                                dr1["CreateTime"] = BillPaymentdata.MetaData.CreateTime;
                            }
                            if (BillPaymentdata.MetaData == null)
                            {
                                dr1["LastUpdatedTime"] = string.Empty;
                            }
                            else
                            {
                                dr1["LastUpdatedTime"] = BillPaymentdata.MetaData.LastUpdatedTime;
                            }
                            #endregion

                            #region
                            if (BillPaymentdata.TxnDate != null)
                            {

                                DateTime txndate = BillPaymentdata.TxnDate;
                                dr1["TxnDate"] = BillPaymentdata.TxnDate;

                            }
                            else
                            {

                                dr1["TxnDate"] = BillPaymentdata.TxnDate;
                            }
                            #endregion

                            #region
                            // DocNumber, PrivateNote and the reference columns turn null into
                            // empty text, so an absent value and an empty one look the same in the
                            // output.
                            if (BillPaymentdata.DocNumber == null)
                            {
                                dr1["DocNumber"] = string.Empty;

                            }
                            else
                            {
                                dr1["DocNumber"] = BillPaymentdata.DocNumber;
                            }
                            #endregion

                            #region
                            if (BillPaymentdata.PrivateNote == null)
                            {
                                dr1["PrivateNote"] = string.Empty;

                            }
                            else
                            {
                                dr1["PrivateNote"] = BillPaymentdata.PrivateNote;
                            }
                            #endregion

                            #region
                            // Department, currency, AP account and vendor are exported by
                            // reference name, not by Id.
                            if (BillPaymentdata.DepartmentRef == null)
                            {
                                dr1["DepartmentRef"] = string.Empty;

                            }
                            else
                            {
                                dr1["DepartmentRef"] = BillPaymentdata.DepartmentRef.name;
                            }
                            #endregion

                            #region
                            if (BillPaymentdata.CurrencyRef == null)
                            {
                                dr1["CurrencyRef"] = string.Empty;

                            }
                            else
                            {
                                dr1["CurrencyRef"] = BillPaymentdata.CurrencyRef.name;
                            }
                            #endregion

                            #region
                            if (BillPaymentdata.ExchangeRate == null)
                            {
                                dr1["ExchangeRate"] = string.Empty;

                            }
                            else
                            {
                                dr1["ExchangeRate"] = BillPaymentdata.ExchangeRate;
                            }
                            #endregion

                            if (BillPaymentdata.APAccountRef == null)
                            {
                                dr1["APAccountRef"] = string.Empty;

                            }
                            else
                            {
                                dr1["APAccountRef"] = BillPaymentdata.APAccountRef.name;
                            }

                            if (BillPaymentdata.VendorRef == null)
                            {
                                dr1["VendorRef"] = string.Empty;

                            }
                            else
                            {
                                dr1["VendorRef"] = BillPaymentdata.VendorRef.name;
                            }

                            if (BillPaymentdata.PayType != null)
                            {
                                dr1["PayType"] = BillPaymentdata.PayType;

                            }
                            else
                            {

                                dr1["PayType"] = BillPaymentdata.PayType;
                            }

                            if (BillPaymentdata.TotalAmt != null)
                            {
                                dr1["TotalAmt"] = BillPaymentdata.TotalAmt;

                            }
                            else
                            {

                                dr1["TotalAmt"] = BillPaymentdata.TotalAmt;
                            }

                            // As in the purchase table, these instances only supply ToString text
                            // for comparison and are created again on every pass.
                            var checkobjDiscountLineDetail = new DiscountLineDetail();
                            var checkobjPymtLineDetail = new PaymentLineDetail();

                            // This uses the same cursor scan as the purchase table. k is the first
                            // line not yet exported, each outer pass resumes there and exports one
                            // line, and k then moves past that line.
                            for (i = k; i < BillPaymentdata.Line.Length; i++)
                            {


                                // Setting Id and SyncToken inside the scan writes the same values
                                // on each line examined, so the row the pass adds always carries
                                // them.
                                if (BillPaymentdata.Id == null)
                                {
                                    dr1["Id"] = string.Empty;

                                }
                                else
                                {
                                    dr1["Id"] = BillPaymentdata.Id;
                                }

                                if (BillPaymentdata.SyncToken == null)
                                {
                                    dr1["SyncToken"] = string.Empty;

                                }
                                else
                                {
                                    dr1["SyncToken"] = BillPaymentdata.SyncToken;
                                }
                                // A line with any detail object always produces a row here. If
                                // that detail is neither a discount nor a payment detail, only the
                                // header columns are filled. The linked-transaction branch is
                                // reached only for lines with no detail object. Lines with neither
                                // are passed over by the scan.
                                if (BillPaymentdata.Line[i].AnyIntuitObject != null)
                                {
                                    // The type is matched by the same ToString comparison as in
                                    // the purchase table, with the same reliance on ToString
                                    // naming the class.
                                    if (BillPaymentdata.Line[i].AnyIntuitObject.ToString() == checkobjDiscountLineDetail.ToString())
                                    {

                                        // DetailType goes into the discount group here and into
                                        // the payment group in the next branch. Each row therefore
                                        // shows it in the column of its detail class.
                                        if (BillPaymentdata.Line[i].DetailType != null)
                                        {
                                            dr1["LineDiscountDetailType"] = BillPaymentdata.Line[i].DetailType;

                                        }
                                        else
                                        {

                                            dr1["LineDiscountDetailType"] = BillPaymentdata.Line[i].DetailType;
                                        }
                                        if (BillPaymentdata.Line[i].Description == null)
                                        {
                                            dr1["LineDiscountDescription"] = string.Empty;

                                        }
                                        else
                                        {
                                            dr1["LineDiscountDescription"] = BillPaymentdata.Line[i].Description;
                                        }
                                        if (BillPaymentdata.Line[i].Amount != null)
                                        {
                                            dr1["LineDiscountAmount"] = BillPaymentdata.Line[i].Amount;

                                        }
                                        else
                                        {

                                            dr1["LineDiscountAmount"] = BillPaymentdata.Line[i].Amount;
                                        }

                                        // DiscLine only carries the detail object of the current
                                        // line, so the cast below reads that same object back.
                                        Line DiscLine = new Line();
                                        DiscLine.AnyIntuitObject = BillPaymentdata.Line[i].AnyIntuitObject;
                                        DiscountLineDetail DiscountLineObj = new DiscountLineDetail();
                                        DiscountLineObj = (DiscountLineDetail)DiscLine.AnyIntuitObject;



                                        if (DiscountLineObj.PercentBased != null)
                                        {
                                            dr1["LineDiscountPercentBased"] = DiscountLineObj.PercentBased;

                                        }
                                        else
                                        {

                                            dr1["LineDiscountPercentBased"] = DiscountLineObj.PercentBased;
                                        }
                                        if (DiscountLineObj.DiscountPercent != null)
                                        {
                                            dr1["LineDiscountPercent"] = DiscountLineObj.DiscountPercent;

                                        }
                                        else
                                        {

                                            dr1["LineDiscountPercent"] = DiscountLineObj.DiscountPercent;
                                        }
                                        // The discount account is exported by name, or as empty
                                        // text when the detail has no DiscountAccountRef.
                                        if (DiscountLineObj.DiscountAccountRef == null)
                                        {
                                            dr1["LineDiscountAccountRefName"] = string.Empty;

                                        }
                                        else
                                        {
                                            // A DiscountAccountRef with a null name writes that
                                            // null rather than empty text.
                                            dr1["LineDiscountAccountRefName"] = DiscountLineObj.DiscountAccountRef.name;
                                        }

                                    }
                                    else if (BillPaymentdata.Line[i].AnyIntuitObject.ToString() == checkobjPymtLineDetail.ToString())
                                    {
                                        if (BillPaymentdata.Line[i].DetailType != null)
                                        {
                                            dr1["LinePaymentDetailType"] = BillPaymentdata.Line[i].DetailType;

                                        }
                                        else
                                        {

                                            dr1["LinePaymentDetailType"] = BillPaymentdata.Line[i].DetailType;
                                        }
                                        if (BillPaymentdata.Line[i].Description == null)
                                        {
                                            dr1["LinePaymentDescription"] = string.Empty;

                                        }
                                        else
                                        {
                                            dr1["LinePaymentDescription"] = BillPaymentdata.Line[i].Description;
                                        }
                                        if (BillPaymentdata.Line[i].Amount != null)
                                        {
                                            dr1["LinePaymentAmount"] = BillPaymentdata.Line[i].Amount;

                                        }
                                        else
                                        {

                                            dr1["LinePaymentAmount"] = BillPaymentdata.Line[i].Amount;
                                        }

                                        Line PymtLine = new Line();
                                        PymtLine.AnyIntuitObject = BillPaymentdata.Line[i].AnyIntuitObject;
                                        PaymentLineDetail PaymentLineObj = new PaymentLineDetail();
                                        PaymentLineObj = (PaymentLineDetail)PymtLine.AnyIntuitObject;
                                        // The payment discount columns are filled only when the
                                        // payment line carries a Discount; otherwise they stay
                                        // DBNull.
                                        if (PaymentLineObj.Discount != null)
                                        {
                                            // Each of these three reads goes through
                                            // PaymentLineObj.Discount, which the enclosing check
                                            // has confirmed is not null.
                                            if (PaymentLineObj.Discount.PercentBased != null)
                                            {
                                                dr1["LinePaymentPercentBased"] = PaymentLineObj.Discount.PercentBased;

                                            }
                                            else
                                            {

                                                dr1["LinePaymentPercentBased"] = PaymentLineObj.Discount.PercentBased;
                                            }
                                            if (PaymentLineObj.Discount.DiscountPercent != null)
                                            {
                                                dr1["LinePaymentDiscountPercent"] = PaymentLineObj.Discount.DiscountPercent;

                                            }
                                            else
                                            {

                                                dr1["LinePaymentDiscountPercent"] = PaymentLineObj.Discount.DiscountPercent;
                                            }

                                            if (PaymentLineObj.Discount.DiscountAccountRef == null)
                                            {
                                                dr1["LinePaymentAccountRefName"] = string.Empty;

                                            }
                                            else
                                            {
                                                dr1["LinePaymentAccountRefName"] = PaymentLineObj.Discount.DiscountAccountRef.name;
                                            }
                                        }
                                    }
                                    k = i + 1;
                                    Exportingdata.Rows.Add(dr1);
                                    break;
                                }
                                else if (BillPaymentdata.Line[i].LinkedTxn != null)
                                {
                                    // Only the first linked transaction of a line is exported,
                                    // because m stays 0. A line linked to two bills shows just the
                                    // first.
                                    int m = 0;

                                    // An empty LinkedTxn array passes the null check above, but
                                    // reading LinkedTxn[0] then throws IndexOutOfRangeException.
                                    // The catch drops the row and moves k past the line. A null
                                    // TxnId writes empty text, skips the Bill query and leaves
                                    // LineTxnDocNumber DBNull.
                                    if (BillPaymentdata.Line[i].LinkedTxn[m].TxnId == null)
                                    {
                                        dr1["LineTxnID"] = string.Empty;

                                    }
                                    else
                                    {
                                        dr1["LineTxnID"] = BillPaymentdata.Line[i].LinkedTxn[m].TxnId;
                                        // This sends one online query per linked line, in
                                        // sequence, so the lookup time grows with the number of
                                        // such lines. Single quotes in the Id are
                                        // backslash-escaped because the Id is placed inside a
                                        // quoted literal in the query text.
                                        ReadOnlyCollection<Bill> data1 = new ReadOnlyCollection<Bill>(QBOService.ExecuteIdsQuery("SELECT *" + " FROM Bill" + " where Id= " + "'" + BillPaymentdata.Line[i].LinkedTxn[m].TxnId.Replace("'", "\\'") + "'", QueryOperationType.query));
                                        // The query runs inside the try. A failed request, or a
                                        // null result, which makes the ReadOnlyCollection
                                        // constructor throw ArgumentNullException, drops this
                                        // line's row and moves k past it without telling the
                                        // caller.
                                        if (data1 != null)
                                        {
                                            // If several bills come back, the last one's DocNumber
                                            // is kept. If none come back, the column stays unset.
                                            foreach (Bill entity in data1)
                                            {
                                                dr1["LineTxnDocNumber"] = entity.DocNumber;
                                            }
                                        }
                                        else
                                        {
                                            dr1["LineTxnDocNumber"] = null;
                                        }
                                    }

                                    // TxnType is written whether or not TxnId was present, so a
                                    // link without an Id still records its type.
                                    if (BillPaymentdata.Line[i].LinkedTxn[m].TxnType == null)
                                    {
                                        dr1["LineTxnType"] = string.Empty;

                                    }
                                    else
                                    {
                                        // The type is taken as it stands from the first linked
                                        // transaction and is not compared with the Bill query, so
                                        // it can name any transaction type.
                                        dr1["LineTxnType"] = BillPaymentdata.Line[i].LinkedTxn[m].TxnType;
                                    }

                                    // LineTxnAmount is the payment line's own Amount, not the
                                    // linked bill's total.
                                    if (BillPaymentdata.Line[i].Amount != null)
                                    {
                                        dr1["LineTxnAmount"] = BillPaymentdata.Line[i].Amount;

                                    }
                                    else
                                    {

                                        dr1["LineTxnAmount"] = BillPaymentdata.Line[i].Amount;
                                    }

                                    k = i + 1;
                                    Exportingdata.Rows.Add(dr1);
                                    break;
                                }


                            }
                        }
                        catch
                        {
                            // If the throw came from reading LinkedTxn[0] or from the Bill query,
                            // i is the index of that linked line, so k moves past it. Later passes
                            // then resume with the next line.
                            k = Math.Max(k, i + 1);
                        }
                    }
                }
            }
            // The name is spelled "BilPayment", with one l. Code that finds this table by name
            // must use that spelling.
            Exportingdata.TableName = "BilPayment";

            // Rows come out grouped by bill payment in collection order, and within a payment in
            // Line order, with every row in the Added state.
            return Exportingdata;
            #endregion
        }
    }
}
