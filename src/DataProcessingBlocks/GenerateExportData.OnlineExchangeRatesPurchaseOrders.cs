/*
 * Turns Intuit.Ipp.Data exchange-rate and purchase-order entities into flat DataTables, with one
 * row per exchange rate and one row per recognised purchase-order line. Each method builds its own
 * table, adds its full column set before any row, copies entity properties into each row with null
 * strings replaced by empty strings, and names the table just before returning it. The
 * purchase-order method repeats the order's header, vendor and shipping values on every line row.
 * It fills either the account-line or the item-line columns, depending on the type of each line's
 * detail object. The two methods share no state.
 */
using System;
using System.Data;
using Intuit.Ipp.Data;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        #region getDatatable
        
        /// <summary>
        /// Walks the rates in collection order and returns a table named ExchangeRate with exactly
        /// one row per rate. An empty collection yields the six columns and no rows. A null
        /// collection throws as soon as the foreach starts, because nothing checks it first.
        /// </summary>
        public DataTable CreateOnlineExhangeRateDatatable(System.Collections.ObjectModel.ReadOnlyCollection<ExchangeRate> ExchangeRate)
        {
            DataTable myDataTable = new DataTable();
            // The table is still empty here, so rows added below are not committed and come back
            // with RowState Added.
            myDataTable.AcceptChanges();
            // Columns added by name only get the default DataType of string.
            myDataTable.Columns.Add("SyncToken");
            myDataTable.Columns.Add("AsOfDate");
            myDataTable.Columns.Add("SourceCurrencyCode");
            myDataTable.Columns.Add("Rate");
            myDataTable.Columns.Add("CustomField");
            myDataTable.Columns.Add("TargetCurrencyCode");

            foreach (ExchangeRate myExchangeRate in ExchangeRate)
            {
                DataRow dr1 = myDataTable.NewRow();
                // A null reference becomes an empty string rather than DBNull, so every row has a
                // value in this column.
                if (myExchangeRate.SyncToken == null)
                    dr1["SyncToken"] = string.Empty;
                else
                    dr1["SyncToken"] = myExchangeRate.SyncToken;

                // AsOfDate has no null guard and is assigned as it is, unlike the string fields
                // around it.
                dr1["AsOfDate"] = myExchangeRate.AsOfDate;
                if (myExchangeRate.SourceCurrencyCode == null)
                    dr1["SourceCurrencyCode"] = string.Empty;
                else
                    dr1["SourceCurrencyCode"] = myExchangeRate.SourceCurrencyCode;

                // Rate is also assigned directly, without the empty-string substitution.
                dr1["Rate"] = myExchangeRate.Rate;

                if (myExchangeRate.CustomField == null)
                    dr1["CustomField"] = string.Empty;
                else
                    dr1["CustomField"] = myExchangeRate.CustomField;

                if (myExchangeRate.TargetCurrencyCode == null)
                    dr1["TargetCurrencyCode"] = string.Empty;
                else
                    dr1["TargetCurrencyCode"] = myExchangeRate.TargetCurrencyCode;
                // The row joins the table only after all six columns have been set.
                myDataTable.Rows.Add(dr1);
            }
            // The name is assigned after the rows are filled and before returning; the
            // purchase-order method does the same.
            myDataTable.TableName = "ExchangeRate";
            return myDataTable;

        }

        public DataTable CreateOnlinePurchaseOrderDatatable(System.Collections.ObjectModel.ReadOnlyCollection<PurchaseOrder> PurchaseData)
        {
            DataTable myDataTable = new DataTable();
            // Rows added later are not committed, so they all come back in the Added state.
            myDataTable.AcceptChanges();
            myDataTable.Columns.Add("Id");
            myDataTable.Columns.Add("SyncToken");
            myDataTable.Columns.Add("CreateTime");
            myDataTable.Columns.Add("LastUpdatedTime");
            myDataTable.Columns.Add("DocNumber");
            myDataTable.Columns.Add("TxnDate");
            myDataTable.Columns.Add("PrivateNote");
            // The LineAccount columns are written only for account-based lines, so they stay
            // DBNull on rows made from item lines.
            myDataTable.Columns.Add("LineAccountDescription");
            myDataTable.Columns.Add("LineAccountAmount");
            myDataTable.Columns.Add("LineAccountCustomerName");
            myDataTable.Columns.Add("LineAccountClassName");
            myDataTable.Columns.Add("LineAccountName");
            myDataTable.Columns.Add("LineAccountBillableStatus");
            myDataTable.Columns.Add("LineAccountTaxCodeRefName");
            myDataTable.Columns.Add("LineAccountTaxAmount");
            // The LineItem columns are written only for item-based lines and stay DBNull on rows
            // made from account lines.
            myDataTable.Columns.Add("LineItemDescription");
            myDataTable.Columns.Add("LineItemAmount");
            myDataTable.Columns.Add("LineItemName");
            myDataTable.Columns.Add("LineItemClassRefName");
            myDataTable.Columns.Add("LineItemUnitPrice");
            myDataTable.Columns.Add("LineItemQty");
            myDataTable.Columns.Add("LineItemTaxCodeRef");
            myDataTable.Columns.Add("LineItemCustomerRefName");
            myDataTable.Columns.Add("LineItemBillableStatus");
            myDataTable.Columns.Add("VendorRefName");
            myDataTable.Columns.Add("APAccountRefName");
            // The vendor and ship address columns are filled only when the matching address object
            // exists.
            myDataTable.Columns.Add("VendorAddrLine1");
            myDataTable.Columns.Add("VendorAddrLine2");
            myDataTable.Columns.Add("VendorAddrLine3");
            myDataTable.Columns.Add("VendorAddrCity");
            myDataTable.Columns.Add("VendorAddrCountry");
            myDataTable.Columns.Add("VendorAddrSubDivisionCode");
            myDataTable.Columns.Add("VendorAddrPostalCode");
            myDataTable.Columns.Add("VendorAddrNote");
            myDataTable.Columns.Add("VendorAddrLine4");
            myDataTable.Columns.Add("VendorAddrLine5");
            myDataTable.Columns.Add("VendorAddrLat");
            myDataTable.Columns.Add("VendorAddrLong");
            myDataTable.Columns.Add("ShipAddrLine1");
            myDataTable.Columns.Add("ShipAddrLine2");
            myDataTable.Columns.Add("ShipAddrLine3");
            myDataTable.Columns.Add("ShipAddrCity");
            myDataTable.Columns.Add("ShipAddrCountry");
            myDataTable.Columns.Add("ShipAddrSubDivisionCode");
            myDataTable.Columns.Add("ShipAddrPostalCode");
            myDataTable.Columns.Add("ShipAddrNote");
            myDataTable.Columns.Add("ShipAddrLine4");
            myDataTable.Columns.Add("ShipAddrLine5");
            myDataTable.Columns.Add("ShipAddrLat");
            myDataTable.Columns.Add("ShipAddrLong");
            myDataTable.Columns.Add("ShipMethodRefName");
            myDataTable.Columns.Add("POStatus");

            foreach (PurchaseOrder myPurchase in PurchaseData)
            {
                // i is a cursor to the first line of this order not yet turned into a row. It
                // restarts at 0 for each order.
                int i = 0;
                // An order with a null Line array adds no row at all, so even its header data is
                // absent from the table.
                if (myPurchase.Line != null)
                {
                    // j only counts attempts, up to Line.Length of them. The line actually read is
                    // chosen by lineCount, which starts at i.
                    for (int j = 0; j < myPurchase.Line.Length; j++)
                    {
                        // A fresh row for each attempt. It is simply dropped if no matching line
                        // remains or an exception occurs before it is added.
                        DataRow drMain = myDataTable.NewRow();
                        #region Separate by line
                        // Any exception in this block is swallowed by the empty catch at the
                        // bottom. The current row is then discarded, and the loop moves on to the
                        // next j.
                        try
                        {
                            #region MetaData
                            // If MetaData is missing, both time columns get empty strings rather
                            // than DBNull.
                            if (myPurchase.MetaData == null)
                                drMain["CreateTime"] = string.Empty;
                            else
                                drMain["CreateTime"] = myPurchase.MetaData.CreateTime;

                            if (myPurchase.MetaData == null)
                                drMain["LastUpdatedTime"] = string.Empty;
                            else
                                drMain["LastUpdatedTime"] = myPurchase.MetaData.LastUpdatedTime;
                            #endregion

                            #region Transaction
                            if (myPurchase.DocNumber == null)
                                drMain["DocNumber"] = string.Empty;
                            else
                                drMain["DocNumber"] = myPurchase.DocNumber;

                            // TxnDate is copied without a null check.
                            drMain["TxnDate"] = myPurchase.TxnDate;

                            if (myPurchase.PrivateNote == null)
                                drMain["PrivateNote"] = string.Empty;
                            else
                                drMain["PrivateNote"] = myPurchase.PrivateNote;
                            #endregion

                            #region PurchaseByVendor
                            // Only a null VendorRef is replaced with an empty string; a non-null
                            // reference has its name copied as it is.
                            if (myPurchase.VendorRef == null)
                                drMain["VendorRefName"] = string.Empty;
                            else
                                drMain["VendorRefName"] = myPurchase.VendorRef.name;

                            if (myPurchase.APAccountRef == null)
                                drMain["APAccountRefName"] = string.Empty;
                            else
                                drMain["APAccountRefName"] = myPurchase.APAccountRef.name;
                            #endregion

                            #region VendorAddr
                            // When VendorAddr is null, this whole block is skipped and the twelve
                            // vendor address columns stay DBNull rather than empty strings.
                            if (myPurchase.VendorAddr != null)
                            {
                                if (myPurchase.VendorAddr.Line1 == null)
                                    drMain["VendorAddrLine1"] = string.Empty;
                                else
                                    drMain["VendorAddrLine1"] = myPurchase.VendorAddr.Line1;

                                if (myPurchase.VendorAddr.Line2 == null)
                                    drMain["VendorAddrLine2"] = string.Empty;
                                else
                                    drMain["VendorAddrLine2"] = myPurchase.VendorAddr.Line2;

                                if (myPurchase.VendorAddr.Line3 == null)
                                    drMain["VendorAddrLine3"] = string.Empty;
                                else
                                    drMain["VendorAddrLine3"] = myPurchase.VendorAddr.Line3;

                                if (myPurchase.VendorAddr.City == null)
                                    drMain["VendorAddrCity"] = string.Empty;
                                else
                                    drMain["VendorAddrCity"] = myPurchase.VendorAddr.City;

                                if (myPurchase.VendorAddr.Country == null)
                                    drMain["VendorAddrCountry"] = string.Empty;
                                else
                                    drMain["VendorAddrCountry"] = myPurchase.VendorAddr.Country;

                                if (myPurchase.VendorAddr.CountrySubDivisionCode == null)
                                    drMain["VendorAddrSubDivisionCode"] = string.Empty;
                                else
                                    drMain["VendorAddrSubDivisionCode"] = myPurchase.VendorAddr.CountrySubDivisionCode;

                                if (myPurchase.VendorAddr.PostalCode == null)
                                    drMain["VendorAddrPostalCode"] = string.Empty;
                                else
                                    drMain["VendorAddrPostalCode"] = myPurchase.VendorAddr.PostalCode;

                                if (myPurchase.VendorAddr.Note == null)
                                    drMain["VendorAddrNote"] = string.Empty;
                                else
                                    drMain["VendorAddrNote"] = myPurchase.VendorAddr.Note;

                                if (myPurchase.VendorAddr.Line4 == null)
                                    drMain["VendorAddrLine4"] = string.Empty;
                                else
                                    drMain["VendorAddrLine4"] = myPurchase.VendorAddr.Line4;

                                if (myPurchase.VendorAddr.Line5 == null)
                                    drMain["VendorAddrLine5"] = string.Empty;
                                else
                                    drMain["VendorAddrLine5"] = myPurchase.VendorAddr.Line5;

                                // Lat and Long go through the same null-to-empty substitution as
                                // the text lines.
                                if (myPurchase.VendorAddr.Lat == null)
                                    drMain["VendorAddrLat"] = string.Empty;
                                else
                                    drMain["VendorAddrLat"] = myPurchase.VendorAddr.Lat;

                                if (myPurchase.VendorAddr.Long == null)
                                    drMain["VendorAddrLong"] = string.Empty;
                                else
                                    drMain["VendorAddrLong"] = myPurchase.VendorAddr.Long;
                            }
                            #endregion

                            #region ShipAddr
                            // When ShipAddr is null, the ship address columns likewise remain
                            // DBNull.
                            if (myPurchase.ShipAddr != null)
                            {
                                if (myPurchase.ShipAddr.Line1 == null)
                                    drMain["ShipAddrLine1"] = string.Empty;
                                else
                                    drMain["ShipAddrLine1"] = myPurchase.ShipAddr.Line1;

                                if (myPurchase.ShipAddr.Line2 == null)
                                    drMain["ShipAddrLine2"] = string.Empty;
                                else
                                    drMain["ShipAddrLine2"] = myPurchase.ShipAddr.Line2;

                                if (myPurchase.ShipAddr.Line3 == null)
                                    drMain["ShipAddrLine3"] = string.Empty;
                                else
                                    drMain["ShipAddrLine3"] = myPurchase.ShipAddr.Line3;

                                if (myPurchase.ShipAddr.City == null)
                                    drMain["ShipAddrCity"] = string.Empty;
                                else
                                    drMain["ShipAddrCity"] = myPurchase.ShipAddr.City;

                                if (myPurchase.ShipAddr.Country == null)
                                    drMain["ShipAddrCountry"] = string.Empty;
                                else
                                    drMain["ShipAddrCountry"] = myPurchase.ShipAddr.Country;

                                if (myPurchase.ShipAddr.CountrySubDivisionCode == null)
                                    drMain["ShipAddrSubDivisionCode"] = string.Empty;
                                else
                                    drMain["ShipAddrSubDivisionCode"] = myPurchase.ShipAddr.CountrySubDivisionCode;

                                if (myPurchase.ShipAddr.PostalCode == null)
                                    drMain["ShipAddrPostalCode"] = string.Empty;
                                else
                                    drMain["ShipAddrPostalCode"] = myPurchase.ShipAddr.PostalCode;

                                if (myPurchase.ShipAddr.Note == null)
                                    drMain["ShipAddrNote"] = string.Empty;
                                else
                                    drMain["ShipAddrNote"] = myPurchase.ShipAddr.Note;

                                if (myPurchase.ShipAddr.Line4 == null)
                                    drMain["ShipAddrLine4"] = string.Empty;
                                else
                                    drMain["ShipAddrLine4"] = myPurchase.ShipAddr.Line4;

                                if (myPurchase.ShipAddr.Line5 == null)
                                    drMain["ShipAddrLine5"] = string.Empty;
                                else
                                    drMain["ShipAddrLine5"] = myPurchase.ShipAddr.Line5;

                                if (myPurchase.ShipAddr.Lat == null)
                                    drMain["ShipAddrLat"] = string.Empty;
                                else
                                    drMain["ShipAddrLat"] = myPurchase.ShipAddr.Lat;

                                if (myPurchase.ShipAddr.Long == null)
                                    drMain["ShipAddrLong"] = string.Empty;
                                else
                                    drMain["ShipAddrLong"] = myPurchase.ShipAddr.Long;
                            }
                            #endregion

                            #region ShipMethodRef
                            // A missing ShipMethodRef leaves the column DBNull, while a present
                            // reference with a null name gives an empty string.
                            if (myPurchase.ShipMethodRef != null)
                            {
                                if (myPurchase.ShipMethodRef.name == null)
                                    drMain["ShipMethodRefName"] = string.Empty;
                                else
                                    drMain["ShipMethodRefName"] = myPurchase.ShipMethodRef.name;
                            }
                            #endregion

                            // POStatus is assigned directly, with no null handling.
                            drMain["POStatus"] = myPurchase.POStatus;

                            // These two new instances serve only as reference values: their
                            // ToString text is compared with each line's detail object to tell the
                            // two line types apart.
                            var itemAccExpenseLineDetail = new AccountBasedExpenseLineDetail();
                            var itemItemExpenseLineDetail = new ItemBasedExpenseLineDetail();
                            // Scans forward from the cursor. The first line whose detail matches
                            // either type fills the row, moves the cursor past itself and breaks.
                            // Lines of any other detail type are passed over and never produce a
                            // row of their own.
                            for (int lineCount = i; lineCount < myPurchase.Line.Length; lineCount++)
                            {
                                // Id and SyncToken are rewritten on every scan step with the same
                                // values, so they are set before any matching branch adds the row.
                                if (myPurchase.Id == null)
                                    drMain["Id"] = string.Empty;
                                else
                                    drMain["Id"] = myPurchase.Id;

                                if (myPurchase.SyncToken == null)
                                    drMain["SyncToken"] = string.Empty;
                                else
                                    drMain["SyncToken"] = myPurchase.SyncToken;

                                #region Check expense type (ITEM & ACCOUNT)

                                // If a line's AnyIntuitObject is null, this ToString call throws.
                                // The outer catch then drops the row, i is not advanced, and the
                                // next attempt begins scanning at that same line again.
                                if (myPurchase.Line[lineCount].AnyIntuitObject.ToString() == itemAccExpenseLineDetail.ToString()) //itemAccExpenseLineDetail
                                {
                                    if (myPurchase.Line[lineCount].Description == null)
                                        drMain["LineAccountDescription"] = string.Empty;
                                    else
                                        drMain["LineAccountDescription"] = myPurchase.Line[lineCount].Description;

                                    // Amount is copied directly from the line, not from the detail
                                    // object.
                                    drMain["LineAccountAmount"] = myPurchase.Line[lineCount].Amount;

                                    Line myLine = new Line();
                                    // The cast matches the type identified by the ToString
                                    // comparison above. myLine only carries the same detail object
                                    // through to itemObjectVariable.
                                    myLine.AnyIntuitObject = (AccountBasedExpenseLineDetail)myPurchase.Line[lineCount].AnyIntuitObject;

                                    AccountBasedExpenseLineDetail itemObjectVariable = new AccountBasedExpenseLineDetail();
                                    itemObjectVariable = (AccountBasedExpenseLineDetail)myLine.AnyIntuitObject;

                                    // Each reference is read only when present. A present
                                    // reference with a null name writes an empty string, and a
                                    // missing one leaves DBNull.
                                    if (itemObjectVariable.CustomerRef != null)
                                    {
                                        if (itemObjectVariable.CustomerRef.name == null)
                                            drMain["LineAccountCustomerName"] = string.Empty;
                                        else
                                            drMain["LineAccountCustomerName"] = itemObjectVariable.CustomerRef.name;
                                    }

                                    if (itemObjectVariable.AccountRef != null)
                                    {
                                        if (itemObjectVariable.AccountRef.name == null)
                                            drMain["LineAccountName"] = string.Empty;
                                        else
                                            drMain["LineAccountName"] = itemObjectVariable.AccountRef.name;
                                    }

                                    if (itemObjectVariable.ClassRef != null)
                                    {
                                        if (itemObjectVariable.ClassRef.name == null)
                                            drMain["LineAccountClassName"] = string.Empty;
                                        else
                                            drMain["LineAccountClassName"] = itemObjectVariable.ClassRef.name;
                                    }

                                    // BillableStatus is assigned directly from the detail object.
                                    drMain["LineAccountBillableStatus"] = itemObjectVariable.BillableStatus;

                                    if (itemObjectVariable.TaxCodeRef != null)
                                    {
                                        // This column is filled from TaxCodeRef.Value rather than
                                        // from a name, unlike the other reference columns.
                                        if (itemObjectVariable.TaxCodeRef.Value == null)
                                            drMain["LineAccountTaxCodeRefName"] = string.Empty;
                                        else
                                            drMain["LineAccountTaxCodeRefName"] = itemObjectVariable.TaxCodeRef.Value;
                                    }

                                    drMain["LineAccountTaxAmount"] = itemObjectVariable.TaxAmount;
                                    // Moving the cursor one past the consumed line makes the next
                                    // j attempt resume after it. This is what keeps each line from
                                    // producing more than one row.
                                    i = lineCount + 1;

                                    // The row is added only here or in the item branch. The break
                                    // then ends the scan, so each attempt yields at most one row.
                                    myDataTable.Rows.Add(drMain);
                                    break;
                                }
                                else if (myPurchase.Line[lineCount].AnyIntuitObject.ToString() == itemItemExpenseLineDetail.ToString()) //itemItemExpenseLineDetail
                                {
                                    if (myPurchase.Line[lineCount].Description == null)
                                        drMain["LineItemDescription"] = string.Empty;
                                    else
                                        drMain["LineItemDescription"] = myPurchase.Line[lineCount].Description;

                                    // As with account lines, the amount is taken from the line
                                    // itself.
                                    drMain["LineItemAmount"] = myPurchase.Line[lineCount].Amount;

                                    Line myLine = new Line();
                                    // The ToString match ensures the detail object here is an
                                    // ItemBasedExpenseLineDetail before it is cast.
                                    myLine.AnyIntuitObject = (ItemBasedExpenseLineDetail)myPurchase.Line[lineCount].AnyIntuitObject;

                                    var lineobj = new ItemBasedExpenseLineDetail();
                                    lineobj = (ItemBasedExpenseLineDetail)myLine.AnyIntuitObject;

                                    if (lineobj.ItemRef != null)
                                    {
                                        if (lineobj.ItemRef.name == null)
                                            drMain["LineItemName"] = string.Empty;
                                        else
                                            drMain["LineItemName"] = lineobj.ItemRef.name;
                                    }

                                    if (lineobj.ClassRef != null)
                                    {
                                        if (lineobj.ClassRef.name == null)
                                            drMain["LineItemClassRefName"] = string.Empty;
                                        else
                                            drMain["LineItemClassRefName"] = lineobj.ClassRef.name;
                                    }

                                    // This inner try is local: if the item detail's own
                                    // AnyIntuitObject is null, only LineItemUnitPrice is left
                                    // DBNull, and the rest of the row is still filled and added.
                                    try
                                    {
                                        if (lineobj.AnyIntuitObject.ToString() == null)
                                            drMain["LineItemUnitPrice"] = string.Empty;
                                        else
                                            drMain["LineItemUnitPrice"] = lineobj.AnyIntuitObject.ToString();
                                    }
                                    catch
                                    { }

                                    // Qty is written as its ToString text.
                                    if (lineobj.Qty.ToString() == null)
                                        drMain["LineItemQty"] = string.Empty;
                                    else
                                        drMain["LineItemQty"] = lineobj.Qty.ToString();

                                    if (lineobj.TaxCodeRef != null)
                                    {
                                        // The tax code column is filled from TaxCodeRef.Value, as
                                        // in the account branch.
                                        if (lineobj.TaxCodeRef.Value == null)
                                            drMain["LineItemTaxCodeRef"] = string.Empty;
                                        else
                                            drMain["LineItemTaxCodeRef"] = lineobj.TaxCodeRef.Value;
                                    }

                                    if (lineobj.CustomerRef != null)
                                    {
                                        if (lineobj.CustomerRef.name == null)
                                            drMain["LineItemCustomerRefName"] = string.Empty;
                                        else
                                            drMain["LineItemCustomerRefName"] = lineobj.CustomerRef.name;
                                    }

                                    // BillableStatus is copied directly from the item detail.
                                    drMain["LineItemBillableStatus"] = lineobj.BillableStatus;
                                    // Advancing past this line works the same way as in the
                                    // account branch, so the next attempt starts at the following
                                    // line.
                                    i = lineCount + 1;

                                    myDataTable.Rows.Add(drMain);
                                    break;
                                }
                                #endregion
                            }
                        }
                        catch (Exception) { }
                        #endregion
                    }
                }
            }
            // The table is named PurchaseOrder after every order has been processed.
            myDataTable.TableName = "PurchaseOrder";
            return myDataTable;
        }
#endregion
    }
}
