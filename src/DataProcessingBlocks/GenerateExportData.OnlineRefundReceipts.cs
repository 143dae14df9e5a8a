/*
 * Flattens a collection of QuickBooks Online RefundReceipt objects into one DataTable for export,
 * with one row per sales-item or discount line. The header fields of each refund (dates, customer,
 * addresses, tax, totals) are copied onto every row made from that refund, and the line fields
 * fill only the columns for that line's kind. Subtotal lines are skipped. A line whose data throws
 * while being read is dropped, and the loop goes on to the next line.
 */
#region Using Directives
using System;
using System.Data;
using System.Collections.ObjectModel;
using Intuit.Ipp.Data;
using Line = Intuit.Ipp.Data.Line;

#endregion


namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {

    /// <summary>
    /// Returns a table whose 69 columns are all declared by name only. Any refund with a null Line
    /// array adds no rows. If data itself is null, the foreach throws before any try block is
    /// entered, so the exception reaches the caller.
    /// </summary>
    public DataTable CreateOnlineRefundReceiptDatatable(ReadOnlyCollection<RefundReceipt> data)
    {

        // The columns are created with Columns.Add(name) and no type, so each is a string column.
        // Decimals, dates, booleans and enums assigned below are stored as their string form.
        DataTable D1ExportExcel = new DataTable();
        D1ExportExcel.AcceptChanges();

        // Column order here is the order consumers see, whatever order the values are assigned in
        // below; Id and SyncToken come first although they are filled last.
        D1ExportExcel.Columns.Add("Id");
        D1ExportExcel.Columns.Add("SyncToken");
        D1ExportExcel.Columns.Add("CreateTime");
        D1ExportExcel.Columns.Add("LastUpdatedTime");
        D1ExportExcel.Columns.Add("DocNumber");
        D1ExportExcel.Columns.Add("TxnDate");
        D1ExportExcel.Columns.Add("CustomField1");
        D1ExportExcel.Columns.Add("CustomField2");
        D1ExportExcel.Columns.Add("CustomField3");
        D1ExportExcel.Columns.Add("Department");
        D1ExportExcel.Columns.Add("Currency");
        D1ExportExcel.Columns.Add("ExchangeRate");
        D1ExportExcel.Columns.Add("PrivateNote");
        D1ExportExcel.Columns.Add("LineDetailType");
        D1ExportExcel.Columns.Add("LineDescription");
        D1ExportExcel.Columns.Add("LineAmount");
        D1ExportExcel.Columns.Add("LineSalesItemName");
        D1ExportExcel.Columns.Add("LineSalesItemUnitPrice");
        D1ExportExcel.Columns.Add("LineSalesItemClass");
        D1ExportExcel.Columns.Add("LineSalesItemQty");
        D1ExportExcel.Columns.Add("LineSalesItemTaxCodeRef");
        D1ExportExcel.Columns.Add("LineDiscountDetailType");
        D1ExportExcel.Columns.Add("LineDiscountDescription");
        D1ExportExcel.Columns.Add("LineDiscountAmount");
        D1ExportExcel.Columns.Add("LineDiscountPercentBased");
        D1ExportExcel.Columns.Add("LineDiscountPercent");
        D1ExportExcel.Columns.Add("LineDiscountAccountRefName");
        D1ExportExcel.Columns.Add("LineDiscountRefName");
        D1ExportExcel.Columns.Add("TxnTaxCodeRefName");
        D1ExportExcel.Columns.Add("TotalTax");
        D1ExportExcel.Columns.Add("TaxLineAmount");
        D1ExportExcel.Columns.Add("TaxLineDetailType");
        D1ExportExcel.Columns.Add("CustomerRefName");
        D1ExportExcel.Columns.Add("CustomerMemo");
        D1ExportExcel.Columns.Add("BillAddrLine1");
        D1ExportExcel.Columns.Add("BillAddrLine2");
        D1ExportExcel.Columns.Add("BillAddrLine3");
        D1ExportExcel.Columns.Add("BillAddrCity");
        D1ExportExcel.Columns.Add("BillAddrCountry");
        D1ExportExcel.Columns.Add("BillAddrSubDivisionCode");
        D1ExportExcel.Columns.Add("BillAddrPostalCode");
        D1ExportExcel.Columns.Add("BillAddrNote");
        D1ExportExcel.Columns.Add("BillAddrLine4");
        D1ExportExcel.Columns.Add("BillAddrLine5");
        D1ExportExcel.Columns.Add("BillAddrLat");
        D1ExportExcel.Columns.Add("BillAddrLong");
        D1ExportExcel.Columns.Add("ShipAddrLine1");
        D1ExportExcel.Columns.Add("ShipAddrLine2");
        D1ExportExcel.Columns.Add("ShipAddrLine3");
        D1ExportExcel.Columns.Add("ShipAddrCity");
        D1ExportExcel.Columns.Add("ShipAddrCountry");
        D1ExportExcel.Columns.Add("ShipAddrSubDivisionCode");
        D1ExportExcel.Columns.Add("ShipAddrPostalCode");
        D1ExportExcel.Columns.Add("ShipAddrNote");
        D1ExportExcel.Columns.Add("ShipAddrLine4");
        D1ExportExcel.Columns.Add("ShipAddrLine5");
        D1ExportExcel.Columns.Add("ShipAddrLat");
        D1ExportExcel.Columns.Add("ShipAddrLong");
        D1ExportExcel.Columns.Add("TotalAmt");
        D1ExportExcel.Columns.Add("GlobalTaxCalculation");
        D1ExportExcel.Columns.Add("ShipMethod");
        D1ExportExcel.Columns.Add("TrackingNumber");
        D1ExportExcel.Columns.Add("PrintStatus");
        D1ExportExcel.Columns.Add("EmailStatus");
        D1ExportExcel.Columns.Add("BillEmail");
        D1ExportExcel.Columns.Add("Balance");
        D1ExportExcel.Columns.Add("ApplyTaxAfterDiscount");
        D1ExportExcel.Columns.Add("DepositToAccountName");

        // Each refund is handled on its own; nothing carries over from one refund to the next
        // except the table itself.
        foreach (RefundReceipt refund in data)
            {
                // x is set to 0 and not changed anywhere below, so only the first tax line of a
                // refund is read, and that first tax line is copied onto every row of the refund.
                int x = 0;
                if (refund.Line != null)
                {
                    // The index is used rather than foreach because the same element is read
                    // several times through refund.Line[item] in the branches below.
                    for (int item = 0; item < refund.Line.Length; item++)
                    {
                        // These three fresh detail objects are used only for their ToString
                        // results, which the branches compare with the string form of the current
                        // line's AnyIntuitObject to decide the line's kind.
                        SubTotalLineDetail subtotallinedetail = new SubTotalLineDetail();
                        SalesItemLineDetail salesitemlinedetail = new SalesItemLineDetail();
                        DiscountLineDetail discountlinedetail = new DiscountLineDetail();
                        // z tracks which CustomField entry is next; it restarts at 0 for every
                        // line, so each row of a refund gets the same custom-field values.
                        int z = 0;
                        // NewRow gives a detached row with the table's schema. It joins the table
                        // only at one of the two Rows.Add calls, so a row that reaches neither
                        // call is discarded.
                        DataRow QBOinvoice = D1ExportExcel.NewRow();

                        // The try covers every step for this line. Any exception, such as a null
                        // AnyIntuitObject, a failed cast or an empty TaxLine array, leaves the row
                        // unadded and moves on to the next line with no message.
                        try
                        {
                            // A subtotal line gets no row. Any other kind of line has its header
                            // columns filled first, but a row is added only if the line then
                            // matches the sales-item or discount case.
                            if (refund.Line[item].AnyIntuitObject.ToString() != subtotallinedetail.ToString())
                            {
                                // A missing MetaData object blanks both timestamp columns instead
                                // of throwing.
                                if (refund.MetaData == null) { QBOinvoice["CreateTime"] = String.Empty; } else { QBOinvoice["CreateTime"] = refund.MetaData.CreateTime; }
                                if (refund.MetaData == null) { QBOinvoice["LastUpdatedTime"] = String.Empty; } else { QBOinvoice["LastUpdatedTime"] = refund.MetaData.LastUpdatedTime; }
                                if (refund.DocNumber == null) { QBOinvoice["DocNumber"] = String.Empty; } else { QBOinvoice["DocNumber"] = refund.DocNumber; }
                                if (refund.PrivateNote == null) { QBOinvoice["PrivateNote"] = String.Empty; } else { QBOinvoice["PrivateNote"] = refund.PrivateNote; }

                                // When CustomField is null, all three custom-field columns stay
                                // unset.
                                if (refund.CustomField != null)
                                {
                                    // Each of the three tries reads the next CustomField entry.
                                    // With only one entry, the second index is out of range, its
                                    // empty catch swallows the error and CustomField2 and
                                    // CustomField3 stay unset. z moves on only after a successful
                                    // read, so a failure at index 0 also makes the later two tries
                                    // fail.
                                    try { if (refund.CustomField[z].Name == null) { QBOinvoice["CustomField1"] = String.Empty; } else { QBOinvoice["CustomField1"] = refund.CustomField[z].Name; } z++; } catch { }
                                    try { if (refund.CustomField[z].Name == null) { QBOinvoice["CustomField2"] = String.Empty; } else { QBOinvoice["CustomField2"] = refund.CustomField[z].Name; } z++; } catch { }
                                    try { if (refund.CustomField[z].Name == null) { QBOinvoice["CustomField3"] = String.Empty; } else { QBOinvoice["CustomField3"] = refund.CustomField[z].Name; } } catch { }
                                }

                                if (refund.DepartmentRef != null)
                                {
                                    if (refund.DepartmentRef.name == null) { QBOinvoice["Department"] = String.Empty; } else { QBOinvoice["Department"] = refund.DepartmentRef.name; }
                                }

                                if (refund.CurrencyRef != null)
                                {
                                    if (refund.CurrencyRef.name == null) { QBOinvoice["Currency"] = String.Empty; } else { QBOinvoice["Currency"] = refund.CurrencyRef.name; }
                                }
                                // ExchangeRate is written as its string form with no null or zero
                                // check.
                                QBOinvoice["ExchangeRate"] = refund.ExchangeRate.ToString();

                                if (refund.TxnTaxDetail != null)
                                {
                                    if (refund.TxnTaxDetail.TxnTaxCodeRef == null) { QBOinvoice["TxnTaxCodeRefName"] = String.Empty; } else { QBOinvoice["TxnTaxCodeRefName"] = refund.TxnTaxDetail.TxnTaxCodeRef.Value; }
                                    // Both branches store a zero-equivalent or the actual value,
                                    // so TotalTax always ends up as the tax figure, with zero
                                    // written as 0.
                                    if (refund.TxnTaxDetail.TotalTax == 0.0M) { QBOinvoice["TotalTax"] = 0; } else { QBOinvoice["TotalTax"] = refund.TxnTaxDetail.TotalTax; }

                                    // If TaxLine is non-null but has no elements, indexing it
                                    // throws, the outer catch runs and no row is added for this
                                    // line.
                                    if (refund.TxnTaxDetail.TaxLine != null)
                                    {
                                        if (refund.TxnTaxDetail.TaxLine[x].Amount == 0.0M) { QBOinvoice["TaxLineAmount"] = 0; } else { QBOinvoice["TaxLineAmount"] = refund.TxnTaxDetail.TaxLine[x].Amount; }
                                        QBOinvoice["TaxLineDetailType"] = refund.TxnTaxDetail.TaxLine[x].DetailType;
                                    }
                                }

                                if (refund.CustomerRef != null)
                                {
                                    if (refund.CustomerRef.name == null) { QBOinvoice["CustomerRefName"] = String.Empty; } else { QBOinvoice["CustomerRefName"] = refund.CustomerRef.name; }
                                }

                                if (refund.CustomerMemo != null)
                                {
                                    if (refund.CustomerMemo.Value == null) { QBOinvoice["CustomerMemo"] = String.Empty; } else { QBOinvoice["CustomerMemo"] = refund.CustomerMemo.Value; }
                                }

                                // Every address field is written as an empty string when null.
                                // When the whole BillAddr is null, the address columns stay unset
                                // instead.
                                if (refund.BillAddr != null)
                                {
                                    if (refund.BillAddr.Line1 == null) { QBOinvoice["BillAddrLine1"] = String.Empty; } else { QBOinvoice["BillAddrLine1"] = refund.BillAddr.Line1; }
                                    if (refund.BillAddr.Line2 == null) { QBOinvoice["BillAddrLine2"] = String.Empty; } else { QBOinvoice["BillAddrLine2"] = refund.BillAddr.Line2; }
                                    if (refund.BillAddr.Line3 == null) { QBOinvoice["BillAddrLine3"] = String.Empty; } else { QBOinvoice["BillAddrLine3"] = refund.BillAddr.Line3; }
                                    if (refund.BillAddr.City == null) { QBOinvoice["BillAddrCity"] = String.Empty; } else { QBOinvoice["BillAddrCity"] = refund.BillAddr.City; }
                                    if (refund.BillAddr.Country == null) { QBOinvoice["BillAddrCountry"] = String.Empty; } else { QBOinvoice["BillAddrCountry"] = refund.BillAddr.Country; }
                                    if (refund.BillAddr.CountrySubDivisionCode == null) { QBOinvoice["BillAddrSubDivisionCode"] = String.Empty; } else { QBOinvoice["BillAddrSubDivisionCode"] = refund.BillAddr.CountrySubDivisionCode; }
                                    if (refund.BillAddr.PostalCode == null) { QBOinvoice["BillAddrPostalCode"] = String.Empty; } else { QBOinvoice["BillAddrPostalCode"] = refund.BillAddr.PostalCode; }
                                    if (refund.BillAddr.Note == null) { QBOinvoice["BillAddrNote"] = String.Empty; } else { QBOinvoice["BillAddrNote"] = refund.BillAddr.Note; }
                                    if (refund.BillAddr.Line4 == null) { QBOinvoice["BillAddrLine4"] = String.Empty; } else { QBOinvoice["BillAddrLine4"] = refund.BillAddr.Line4; }
                                    if (refund.BillAddr.Line5 == null) { QBOinvoice["BillAddrLine5"] = String.Empty; } else { QBOinvoice["BillAddrLine5"] = refund.BillAddr.Line5; }
                                    if (refund.BillAddr.Lat == null) { QBOinvoice["BillAddrLat"] = String.Empty; } else { QBOinvoice["BillAddrLat"] = refund.BillAddr.Lat; }
                                    if (refund.BillAddr.Long == null) { QBOinvoice["BillAddrLong"] = String.Empty; } else { QBOinvoice["BillAddrLong"] = refund.BillAddr.Long; }
                                }

                                // Same handling as the billing address, applied to the shipping
                                // address columns.
                                if (refund.ShipAddr != null)
                                {
                                    if (refund.ShipAddr.Line1 == null) { QBOinvoice["ShipAddrLine1"] = String.Empty; } else { QBOinvoice["ShipAddrLine1"] = refund.ShipAddr.Line1; }
                                    if (refund.ShipAddr.Line2 == null) { QBOinvoice["ShipAddrLine2"] = String.Empty; } else { QBOinvoice["ShipAddrLine2"] = refund.ShipAddr.Line2; }
                                    if (refund.ShipAddr.Line3 == null) { QBOinvoice["ShipAddrLine3"] = String.Empty; } else { QBOinvoice["ShipAddrLine3"] = refund.ShipAddr.Line3; }
                                    if (refund.ShipAddr.City == null) { QBOinvoice["ShipAddrCity"] = String.Empty; } else { QBOinvoice["ShipAddrCity"] = refund.ShipAddr.City; }
                                    if (refund.ShipAddr.Country == null) { QBOinvoice["ShipAddrCountry"] = String.Empty; } else { QBOinvoice["ShipAddrCountry"] = refund.ShipAddr.Country; }
                                    if (refund.ShipAddr.CountrySubDivisionCode == null) { QBOinvoice["ShipAddrSubDivisionCode"] = String.Empty; } else { QBOinvoice["ShipAddrSubDivisionCode"] = refund.ShipAddr.CountrySubDivisionCode; }
                                    if (refund.ShipAddr.PostalCode == null) { QBOinvoice["ShipAddrPostalCode"] = String.Empty; } else { QBOinvoice["ShipAddrPostalCode"] = refund.ShipAddr.PostalCode; }
                                    if (refund.ShipAddr.Note == null) { QBOinvoice["ShipAddrNote"] = String.Empty; } else { QBOinvoice["ShipAddrNote"] = refund.ShipAddr.Note; }
                                    if (refund.ShipAddr.Line4 == null) { QBOinvoice["ShipAddrLine4"] = String.Empty; } else { QBOinvoice["ShipAddrLine4"] = refund.ShipAddr.Line4; }
                                    if (refund.ShipAddr.Line5 == null) { QBOinvoice["ShipAddrLine5"] = String.Empty; } else { QBOinvoice["ShipAddrLine5"] = refund.ShipAddr.Line5; }
                                    if (refund.ShipAddr.Lat == null) { QBOinvoice["ShipAddrLat"] = String.Empty; } else { QBOinvoice["ShipAddrLat"] = refund.ShipAddr.Lat; }
                                    if (refund.ShipAddr.Long == null) { QBOinvoice["ShipAddrLong"] = String.Empty; } else { QBOinvoice["ShipAddrLong"] = refund.ShipAddr.Long; }
                                }
                                // TxnDate is written without a null check and lands in the string
                                // column as its string form.
                                QBOinvoice["TxnDate"] = refund.TxnDate;

                                // A zero TotalAmt is written as an empty string, unlike TotalTax,
                                // where zero is written as 0. A total of 0.00 therefore shows as
                                // blank.
                                if (refund.TotalAmt == 0.0M) { QBOinvoice["TotalAmt"] = String.Empty; } else { QBOinvoice["TotalAmt"] = refund.TotalAmt; }
                                // GlobalTaxCalculation, PrintStatus, EmailStatus and
                                // ApplyTaxAfterDiscount are assigned directly, so the string
                                // column receives each value's string form.
                                QBOinvoice["GlobalTaxCalculation"] = refund.GlobalTaxCalculation;

                                if (refund.ShipMethodRef != null)
                                {
                                    if (refund.ShipMethodRef.name == null) { QBOinvoice["ShipMethod"] = String.Empty; } else { QBOinvoice["ShipMethod"] = refund.ShipMethodRef.name; }
                                }
                                if (refund.TrackingNum == null) { QBOinvoice["TrackingNumber"] = String.Empty; } else { QBOinvoice["TrackingNumber"] = refund.TrackingNum; }
                                QBOinvoice["PrintStatus"] = refund.PrintStatus;

                                QBOinvoice["EmailStatus"] = refund.EmailStatus;

                                // The null check is on the BillEmail object, not on its Address,
                                // so a present BillEmail with no address passes Address through as
                                // it is.
                                if (refund.BillEmail == null) { QBOinvoice["BillEmail"] = String.Empty; } else { QBOinvoice["BillEmail"] = refund.BillEmail.Address; }

                                if (refund.DepositToAccountRef != null)
                                {
                                    if (refund.DepositToAccountRef.name == null) { QBOinvoice["DepositToAccountName"] = String.Empty; } else { QBOinvoice["DepositToAccountName"] = refund.DepositToAccountRef.name; }
                                }
                                // Balance follows the same rule as TotalAmt: a zero balance is
                                // written as an empty string.
                                if (refund.Balance == 0.0M) { QBOinvoice["Balance"] = String.Empty; } else { QBOinvoice["Balance"] = refund.Balance; }

                                QBOinvoice["ApplyTaxAfterDiscount"] = refund.ApplyTaxAfterDiscount;


                                if (refund.Id == null) { QBOinvoice["Id"] = String.Empty; } else { QBOinvoice["Id"] = refund.Id; }
                                if (refund.SyncToken == null) { QBOinvoice["SyncToken"] = String.Empty; } else { QBOinvoice["SyncToken"] = refund.SyncToken; }

                                // Sales-item lines fill the LineDescription, LineAmount,
                                // LineDetailType and LineSalesItem columns and leave the
                                // LineDiscount columns unset.
                                if (refund.Line[item].AnyIntuitObject.ToString() == salesitemlinedetail.ToString())
                                {
                                    if (refund.Line[item].Description == null) { QBOinvoice["LineDescription"] = String.Empty; } else { QBOinvoice["LineDescription"] = refund.Line[item].Description; }

                                    QBOinvoice["LineAmount"] = refund.Line[item].Amount;

                                    QBOinvoice["LineDetailType"] = refund.Line[item].DetailType;

                                    // The detail object is placed on a new Line and then cast
                                    // back. The cast in the next lines is what exposes the
                                    // SalesItemLineDetail fields. If the object is not really that
                                    // type, the cast throws and the outer catch drops the row.
                                    Line subitem = new Line();


                                    subitem.AnyIntuitObject = refund.Line[item].AnyIntuitObject;
                                    SalesItemLineDetail realsubitem = new SalesItemLineDetail();
                                    realsubitem = (SalesItemLineDetail)subitem.AnyIntuitObject;

                                    if (realsubitem.ItemRef != null)
                                    {
                                        if (realsubitem.ItemRef.name == null) { QBOinvoice["LineSalesItemName"] = String.Empty; } else { QBOinvoice["LineSalesItemName"] = realsubitem.ItemRef.name; }
                                    }

                                    if (realsubitem.ClassRef != null)
                                    {
                                        if (realsubitem.ClassRef.name == null) { QBOinvoice["LineSalesItemClass"] = String.Empty; } else { QBOinvoice["LineSalesItemClass"] = realsubitem.ClassRef.name; }
                                    }

                                    try
                                    {
                                        // The string form of the sales-item detail's own
                                        // AnyIntuitObject goes into the unit-price column. The
                                        // inner try keeps a failure here from dropping the whole
                                        // row; the column just stays unset.
                                        if (realsubitem.AnyIntuitObject == null) { QBOinvoice["LineSalesItemUnitPrice"] = String.Empty; } else { QBOinvoice["LineSalesItemUnitPrice"] = realsubitem.AnyIntuitObject.ToString(); }
                                    }
                                    catch { }
                                    // Qty is converted with ToString before the check, so the
                                    // value written is its string form.
                                    if (realsubitem.Qty.ToString() == null) { QBOinvoice["LineSalesItemQty"] = String.Empty; } else { QBOinvoice["LineSalesItemQty"] = realsubitem.Qty.ToString(); }

                                    if (realsubitem.TaxCodeRef != null)
                                    {
                                        if (realsubitem.TaxCodeRef.Value == null) { QBOinvoice["LineSalesItemTaxCodeRef"] = String.Empty; } else { QBOinvoice["LineSalesItemTaxCodeRef"] = realsubitem.TaxCodeRef.Value; }
                                    }

                                    // This is the only point where a sales-item row joins the
                                    // table, so every assignment above must succeed first.
                                    D1ExportExcel.Rows.Add(QBOinvoice);
                                }
                                else if (refund.Line[item].AnyIntuitObject.ToString() == discountlinedetail.ToString())
                                {



                                    // Discount lines write their description, amount and detail
                                    // type into the LineDiscount columns, not into the
                                    // LineDescription, LineAmount and LineDetailType columns used
                                    // by sales-item lines. Those columns stay unset on discount
                                    // rows.
                                    if (refund.Line[item].Description == null) { QBOinvoice["LineDiscountDescription"] = String.Empty; } else { QBOinvoice["LineDiscountDescription"] = refund.Line[item].Description; }

                                    QBOinvoice["LineDiscountAmount"] = refund.Line[item].Amount;

                                    QBOinvoice["LineDiscountDetailType"] = refund.Line[item].DetailType;

                                    Line subitem = new Line();


                                    // As in the sales-item branch, the cast to DiscountLineDetail
                                    // throws on a mismatched object, and the outer catch then
                                    // drops the row.
                                    subitem.AnyIntuitObject = refund.Line[item].AnyIntuitObject;
                                    DiscountLineDetail realsubitem = new DiscountLineDetail();
                                    realsubitem = (DiscountLineDetail)subitem.AnyIntuitObject;

                                    // PercentBased and DiscountPercent are written directly with
                                    // no null check, as their string forms.
                                    QBOinvoice["LineDiscountPercentBased"] = realsubitem.PercentBased;

                                    QBOinvoice["LineDiscountPercent"] = realsubitem.DiscountPercent;

                                    // The null checks are on the reference objects. A present
                                    // reference with a null name passes that name through.
                                    if (realsubitem.DiscountAccountRef == null) { QBOinvoice["LineDiscountAccountRefName"] = String.Empty; } else { QBOinvoice["LineDiscountAccountRefName"] = realsubitem.DiscountAccountRef.name; }
                                    if (realsubitem.DiscountRef == null) { QBOinvoice["LineDiscountRefName"] = String.Empty; } else { QBOinvoice["LineDiscountRefName"] = realsubitem.DiscountRef.name; }

                                    // This is the only point where a discount row joins the table.
                                    D1ExportExcel.Rows.Add(QBOinvoice);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            // The table name is set after all rows are built; callers see the table under this
            // name.
            D1ExportExcel.TableName = "SalesReceipt";

            // When no refund has a sales-item or discount line that reads without error, the table
            // is returned with its columns and no rows.
            return D1ExportExcel;
        }
    }
}
