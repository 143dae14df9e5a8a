/*
 * Turns a collection of Intuit IPP estimates into one DataTable named Estimate, with one row per
 * exported line and the estimate's header values repeated on every row. The single method first
 * defines the columns. It then walks each estimate's Line array: every outer pass fills a fresh
 * row with header data, then an inner scan, starting at a cursor shared across passes, fills the
 * line-level columns after comparing the detail object's type text. Sales, description and
 * discount lines add one row, a group adds one row per child, and subtotal lines at the outer
 * position are passed over. Failures inside a line are swallowed, so later lines and estimates
 * still export.
 */
using System;
using System.Data;
using System.Collections.ObjectModel;
using Intuit.Ipp.Data;
using System.Windows.Forms;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        #region Method:CreateEstimateDatatable
        /// <summary>
        /// Returns a table holding the columns below plus the rows built from every estimate that
        /// has lines. An empty collection returns the columns with no rows. A null collection makes
        /// the foreach throw a NullReferenceException, which this method does not catch, because
        /// the only catches sit inside the loop. Within one estimate, each outer pass over Line
        /// adds at most one row, except a group line, which adds one row per child. The table gets
        /// its name only at the end, after all rows exist.
        /// </summary>
        public DataTable CreateOnlineEstimateDatatable(ReadOnlyCollection<Intuit.Ipp.Data.Estimate> EstimateData)
        {
            // The table is created and filled locally, and then handed to the caller as the
            // result; no other member of this method keeps a reference to it.
            DataTable dt = new DataTable();
            dt.AcceptChanges();
            // Columns added by name only take the default DataType, string, so the numbers, enum
            // values and dates written below are stored as text. The order of these Add calls
            // fixes the order of a row's ItemArray. The group branch copies that array to add
            // child rows, so the copy and the table always line up, whatever order the columns are
            // in.
            dt.Columns.Add("Id");
            // Id and SyncToken are written only inside the line scan, just before a branch is
            // chosen. A pass that never enters the scan therefore never sets them, but such a pass
            // adds no row either.
            dt.Columns.Add("SyncToken");
            dt.Columns.Add("CreateTime");
            dt.Columns.Add("LastUpdatedTime");
            dt.Columns.Add("DocNumber");
            dt.Columns.Add("TxnDate");
            dt.Columns.Add("TxnStatus");
            dt.Columns.Add("CustomField1");
            dt.Columns.Add("CustomField2");
            dt.Columns.Add("CustomField3");
            dt.Columns.Add("Department");
            dt.Columns.Add("Currency");
            dt.Columns.Add("ExchangeRate");
            // Line-level columns start here. LineDetailType through LineDiscountRefName describe
            // the single line, or group child, that a row stands for. The sales-item columns are
            // filled by sales lines and group children, and a few of them also by description
            // lines (service date, tax code) and subtotal lines (item name).
            dt.Columns.Add("LineDetailType");
            dt.Columns.Add("LineDescription");
            dt.Columns.Add("LineAmount");
            dt.Columns.Add("LineSalesItemName");
            dt.Columns.Add("LineSalesItemClass");
            dt.Columns.Add("LineSalesItemUnitPrice");
            dt.Columns.Add("LineSalesMarkupInfoPerc");
            dt.Columns.Add("LineSalesMarkupInfoPriceLvlRef");
            dt.Columns.Add("LineSalesMarkupAccRefName");
            dt.Columns.Add("LineSalesItemQty");
            dt.Columns.Add("LineSalesItemAccountRef");
            dt.Columns.Add("LineSalesItemTaxCodeRef");
            dt.Columns.Add("LineSalesItemTaxClassificationRef");
            dt.Columns.Add("LineSalesItemServiceDate");
            dt.Columns.Add("LineSalesItemTaxInclusiveAmt");
            dt.Columns.Add("LineSalesItemDiscountRate");
            dt.Columns.Add("LineSalesItemDiscountAmt");
            dt.Columns.Add("LineGroupItemRefName");
            dt.Columns.Add("LineGroupQuantity");
            dt.Columns.Add("LineDiscountPercentBased");
            dt.Columns.Add("LineDiscountPercent");
            dt.Columns.Add("LineDiscountAccountRefName");
            dt.Columns.Add("LineDiscountRefName");
            // From here on the columns hold estimate-level values (tax summary, customer,
            // addresses, shipping, status, totals), which are repeated unchanged on every row of
            // the same estimate.
            dt.Columns.Add("TxnTaxCodeRefName");
            dt.Columns.Add("TotalTax");
            dt.Columns.Add("TaxLineAmount");
            dt.Columns.Add("TaxLineDetailType");
            dt.Columns.Add("CustomerName");
            dt.Columns.Add("CustomerMemo");
            dt.Columns.Add("BillAddrLine1");
            dt.Columns.Add("BillAddrLine2");
            dt.Columns.Add("BillAddrLine3");
            dt.Columns.Add("BillAddrCity");
            dt.Columns.Add("BillAddrCountry");
            dt.Columns.Add("BillAddrSubDivisionCode");
            dt.Columns.Add("BillAddrPostalCode");
            dt.Columns.Add("BillAddrNote");
            dt.Columns.Add("BillAddrLine4");
            dt.Columns.Add("BillAddrLine5");
            dt.Columns.Add("BillAddrLat");
            dt.Columns.Add("BillAddrLong");
            dt.Columns.Add("ShipAddrLine1");
            dt.Columns.Add("ShipAddrLine2");
            dt.Columns.Add("ShipAddrLine3");
            dt.Columns.Add("ShipAddrCity");
            dt.Columns.Add("ShipAddrCountry");
            dt.Columns.Add("ShipAddrSubDivisionCode");
            dt.Columns.Add("ShipAddrPostalCode");
            dt.Columns.Add("ShipAddrNote");
            dt.Columns.Add("ShipAddrLine4");
            dt.Columns.Add("ShipAddrLine5");
            dt.Columns.Add("ShipAddrLat");
            dt.Columns.Add("ShipAddrLong");
            dt.Columns.Add("GlobalTaxCalculation");
            dt.Columns.Add("ShipMethod");
            dt.Columns.Add("ShipDate");
            dt.Columns.Add("TrackingNumber");
            dt.Columns.Add("PrintStatus");
            dt.Columns.Add("EmailStatus");
            dt.Columns.Add("BillEmail");
            dt.Columns.Add("DepositToAccountName");
            dt.Columns.Add("TotalAmount");
            dt.Columns.Add("ExpirationDate");
            dt.Columns.Add("AcceptedBy");
            dt.Columns.Add("AcceptedDate");
            

            //Datarow
            foreach (Intuit.Ipp.Data.Estimate SKUEstimateInfo in EstimateData)
            {
                // Used only for its ToString text, which is compared with each line's detail
                // object so that subtotal lines are passed over at the outer level. With object's
                // default ToString this text is the full type name, so the string test acts as a
                // type test. Every detail-kind check in this method works the same way.
                SubTotalLineDetail skuSubTotalLineDetal = new SubTotalLineDetail();
                // Per estimate, nextLineIndex marks where the next inner scan starts. A sales line
                // advances it on entry, other branches after they finish. If an exception happens
                // before that, the next outer line rescans from the same position.
                int nextLineIndex = 0;
                int taxLineIndex = 0;
                // An estimate whose Line array is null adds no rows at all, so none of its header
                // values appear in the table either.
                if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line != null)
                {
                    // Each outer pass stands for one line position. Which line a sales row
                    // actually describes can differ from intDatacount1, because the inner scan
                    // starts at nextLineIndex rather than at the outer index and may step forward
                    // before it finds a match.
                    for (int intDatacount1 = 0; intDatacount1 < (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line.Length; intDatacount1++)
                    {
                        // Reset on every outer pass. After the inner scan breaks, it holds the
                        // position where the match was found, and the non-sales branches use that
                        // value to move nextLineIndex past it.
                        int lineIndex = 0;
                        // Reset for every row, so all rows of one estimate read their custom
                        // fields from the same array positions 0, 1 and 2.
                        int customFieldIndex = 0;
                        // NewRow returns a detached row with this table's schema and every column
                        // at DBNull. Columns the code below does not write stay DBNull. That is
                        // how an absent parent object (address, reference, markup) shows up in the
                        // output, as distinct from the empty string written when a leaf value
                        // inside a present object is null.
                        DataRow dr = dt.NewRow();
                        // Any exception while building this line's row is swallowed here. Rows
                        // already added stay in the table, but this line's row is lost with no
                        // trace. This covers a null AnyIntuitObject, a failed cast or a missing
                        // GroupItemRef.
                        try
                        {
                            // Subtotal lines are skipped here, before any header value is written,
                            // so a subtotal at the outer position never gets a row. Example: for
                            // the lines Sales A, SubTotal S and Sales B, outer passes 0 and 2
                            // build rows while pass 1 does nothing. nextLineIndex stays at 1 until
                            // pass 2 scans forward past S.
                            if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].AnyIntuitObject.ToString() != skuSubTotalLineDetal.ToString())
                            {


                                // Missing metadata gives empty strings for both timestamps. When
                                // metadata is present, both DateTime values are stored in their
                                // string columns.
                                if (SKUEstimateInfo.MetaData == null)
                                { dr["CreateTime"] = string.Empty; }
                                else
                                { dr["CreateTime"] = SKUEstimateInfo.MetaData.CreateTime; }

                                if (SKUEstimateInfo.MetaData == null)
                                { dr["LastUpdatedTime"] = string.Empty; }
                                else
                                { dr["LastUpdatedTime"] = SKUEstimateInfo.MetaData.LastUpdatedTime; }


                                // Header values from here through AcceptedDate are the same for
                                // every row of the estimate. They are written again on each outer
                                // pass, because each pass starts from a fresh, empty row.
                                if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).DocNumber == null)
                                { dr["DocNumber"] = string.Empty; }
                                else
                                { dr["DocNumber"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).DocNumber; }


                                (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).TxnDate.ToString();
                                // TxnDate is written without a null or Specified check, so
                                // whatever value the object holds is exported.
                                dr["TxnDate"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).TxnDate;




                                if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).TxnStatus == null)
                                {
                                    dr["TxnStatus"] = string.Empty;
                                }
                                else
                                {
                                    dr["TxnStatus"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).TxnStatus;

                                }

                                // Up to three custom fields are copied, in array order, into
                                // CustomField1 to CustomField3. Each read sits in its own empty
                                // catch, so an index past the end or a null entry only leaves that
                                // column unset, and the row carries on. customFieldIndex grows
                                // only after a successful write. With one entry, CustomField1 gets
                                // entry 0, while CustomField2 and CustomField3 both try index 1,
                                // fail and stay DBNull. Entries past the third are ignored.
                                if (SKUEstimateInfo.CustomField != null)
                                {
                                    try
                                    {
                                        if (SKUEstimateInfo.CustomField[customFieldIndex].AnyIntuitObject == null)
                                        {
                                            dr["CustomField1"] = string.Empty;
                                        }
                                        else { dr["CustomField1"] = SKUEstimateInfo.CustomField[customFieldIndex].AnyIntuitObject; }
                                        customFieldIndex++;


                                    }
                                    catch { }
                                    // CustomField2 reads whatever position the first block left in
                                    // customFieldIndex. That is 1 if CustomField1 was written, and
                                    // still 0 if that read threw.
                                    try
                                    {
                                        if (SKUEstimateInfo.CustomField[customFieldIndex].AnyIntuitObject == null)
                                        {
                                            dr["CustomField2"] = string.Empty;
                                        }
                                        else { dr["CustomField2"] = SKUEstimateInfo.CustomField[customFieldIndex].AnyIntuitObject; }
                                        customFieldIndex++;
                                    }
                                    catch { }
                                    // CustomField3 reads position 2 only when both earlier reads
                                    // succeeded. No increment follows it, because nothing reads
                                    // after it.
                                    try
                                    {
                                        if (SKUEstimateInfo.CustomField[customFieldIndex].AnyIntuitObject == null)
                                        {
                                            dr["CustomField3"] = string.Empty;
                                        }
                                        else { dr["CustomField3"] = SKUEstimateInfo.CustomField[customFieldIndex].AnyIntuitObject; }
                                    }
                                    catch { }
                                }
                                // A null DepartmentRef leaves Department at DBNull, while a
                                // reference whose name is null writes an empty string. The same
                                // two-level rule holds for CurrencyRef, CustomerRef,
                                // ShipMethodRef, DepositToAccountRef and the line references
                                // further down.
                                if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).DepartmentRef != null)
                                {

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).DepartmentRef.name == null)
                                    {
                                        dr["Department"] = string.Empty;
                                    }
                                    else
                                    {
                                        dr["Department"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).DepartmentRef.name;
                                    }
                                }
                                if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).CurrencyRef != null)
                                {
                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).CurrencyRef.name == null)
                                    {
                                        dr["Currency"] = string.Empty;
                                    }
                                    else
                                    {
                                        dr["Currency"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).CurrencyRef.name;
                                    }
                                }


                                (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).ExchangeRate.ToString();
                                // ExchangeRate is written as its ToString text with no check, so
                                // the column is filled on every row that gets this far, even when
                                // the rate keeps the value the object was created with.
                                dr["ExchangeRate"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).ExchangeRate.ToString();
                                // The tax summary columns are filled only when TxnTaxDetail
                                // exists. Without it, TxnTaxCodeRefName, TotalTax, TaxLineAmount
                                // and TaxLineDetailType all stay DBNull.
                                if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).TxnTaxDetail != null)
                                {

                                    // The tax code reference's Value, not its name, goes into
                                    // TxnTaxCodeRefName.
                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).TxnTaxDetail.TxnTaxCodeRef == null)
                                        dr["TxnTaxCodeRefName"] = string.Empty;
                                    else
                                        dr["TxnTaxCodeRefName"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).TxnTaxDetail.TxnTaxCodeRef.Value;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).TxnTaxDetail.TotalTax == 0)
                                        dr["TotalTax"] = 0;
                                    else
                                        dr["TotalTax"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).TxnTaxDetail.TotalTax;




                                    // taxLineIndex never changes from 0. Only the first tax line
                                    // is exported, and it is repeated on every row of the
                                    // estimate. An empty TaxLine array leaves the tax line
                                    // columns unset.
                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).TxnTaxDetail.TaxLine != null && (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).TxnTaxDetail.TaxLine.Length > 0)
                                    {
                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).TxnTaxDetail.TaxLine[taxLineIndex].Amount == 0)
                                            dr["TaxLineAmount"] = 0;
                                        else
                                            dr["TaxLineAmount"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).TxnTaxDetail.TaxLine[taxLineIndex].Amount;

                                        (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).TxnTaxDetail.TaxLine[taxLineIndex].DetailType.ToString();
                                        dr["TaxLineDetailType"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).TxnTaxDetail.TaxLine[taxLineIndex].DetailType;
                                    }
                                }

                                // The fields from here on come from the SalesTransaction level, so
                                // the same estimate object is read through that type.
                                if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).CustomerRef != null)
                                {
                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).CustomerRef.name == null)
                                        dr["CustomerName"] = string.Empty;
                                    else
                                        dr["CustomerName"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).CustomerRef.name;
                                }
                                // Only the memo's Value text is exported. A memo object with no
                                // Value gives an empty string, and no memo object at all leaves
                                // DBNull.
                                if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).CustomerMemo != null)
                                {
                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).CustomerMemo.Value == null)
                                        dr["CustomerMemo"] = string.Empty;
                                    else
                                        dr["CustomerMemo"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).CustomerMemo.Value;
                                }

                                // When BillAddr is null, every BillAddr column stays DBNull. When
                                // it exists, each null part becomes an empty string, so an
                                // exported blank means the address exists but lacks that part.
                                if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr != null)
                                {
                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Line1 == null)
                                        dr["BillAddrLine1"] = string.Empty;
                                    else
                                        dr["BillAddrLine1"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Line1;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Line2 == null)
                                        dr["BillAddrLine2"] = string.Empty;
                                    else
                                        dr["BillAddrLine2"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Line2;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Line3 == null)
                                        dr["BillAddrLine3"] = string.Empty;
                                    else
                                        dr["BillAddrLine3"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Line3;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.City == null)
                                        dr["BillAddrCity"] = string.Empty;
                                    else
                                        dr["BillAddrCity"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.City;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Country == null)
                                        dr["BillAddrCountry"] = string.Empty;
                                    else
                                        dr["BillAddrCountry"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Country;

                                    // CountrySubDivisionCode is exported under the column name
                                    // BillAddrSubDivisionCode, and the shipping address below uses
                                    // ShipAddrSubDivisionCode in the same way.
                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.CountrySubDivisionCode == null)
                                        dr["BillAddrSubDivisionCode"] = string.Empty;
                                    else
                                        dr["BillAddrSubDivisionCode"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.CountrySubDivisionCode;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.PostalCode == null)
                                        dr["BillAddrPostalCode"] = string.Empty;
                                    else
                                        dr["BillAddrPostalCode"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.PostalCode;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Note == null)
                                        dr["BillAddrNote"] = string.Empty;
                                    else
                                        dr["BillAddrNote"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Note;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Line4 == null)
                                        dr["BillAddrLine4"] = string.Empty;
                                    else
                                        dr["BillAddrLine4"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Line4;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Line5 == null)
                                        dr["BillAddrLine5"] = string.Empty;
                                    else
                                        dr["BillAddrLine5"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Line5;

                                    // Lat and Long are stored as the text they hold, with no
                                    // parsing as numbers.
                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Lat == null)
                                        dr["BillAddrLat"] = string.Empty;
                                    else
                                        dr["BillAddrLat"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Lat;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Long == null)
                                        dr["BillAddrLong"] = string.Empty;
                                    else
                                        dr["BillAddrLong"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillAddr.Long;

                                }

                                // The shipping address follows the billing rule: a null ShipAddr
                                // leaves every ShipAddr column at DBNull, and null parts inside it
                                // become empty strings.
                                if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr != null)
                                {
                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Line1 == null)
                                        dr["ShipAddrLine1"] = string.Empty;
                                    else
                                        dr["ShipAddrLine1"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Line1;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Line2 == null)
                                        dr["ShipAddrLine2"] = string.Empty;
                                    else
                                        dr["ShipAddrLine2"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Line2;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Line3 == null)
                                        dr["ShipAddrLine3"] = string.Empty;
                                    else
                                        dr["ShipAddrLine3"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Line3;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.City == null)
                                        dr["ShipAddrCity"] = string.Empty;
                                    else
                                        dr["ShipAddrCity"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.City;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Country == null)
                                        dr["ShipAddrCountry"] = string.Empty;
                                    else
                                        dr["ShipAddrCountry"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Country;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.CountrySubDivisionCode == null)
                                        dr["ShipAddrSubDivisionCode"] = string.Empty;
                                    else
                                        dr["ShipAddrSubDivisionCode"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.CountrySubDivisionCode;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.PostalCode == null)
                                        dr["ShipAddrPostalCode"] = string.Empty;
                                    else
                                        dr["ShipAddrPostalCode"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.PostalCode;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Note == null)
                                        dr["ShipAddrNote"] = string.Empty;
                                    else
                                        dr["ShipAddrNote"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Note;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Line4 == null)
                                        dr["ShipAddrLine4"] = string.Empty;
                                    else
                                        dr["ShipAddrLine4"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Line4;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Line5 == null)
                                        dr["ShipAddrLine5"] = string.Empty;
                                    else
                                        dr["ShipAddrLine5"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Line5;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Lat == null)
                                        dr["ShipAddrLat"] = string.Empty;
                                    else
                                        dr["ShipAddrLat"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Lat;

                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Long == null)
                                        dr["ShipAddrLong"] = string.Empty;
                                    else
                                        dr["ShipAddrLong"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipAddr.Long;

                                }


                                (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).GlobalTaxCalculation.ToString();
                                // GlobalTaxCalculation, PrintStatus and EmailStatus are enum
                                // values assigned without checks, so these columns are always
                                // filled on rows that reach this point.
                                dr["GlobalTaxCalculation"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).GlobalTaxCalculation;

                                if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipMethodRef != null)
                                {
                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipMethodRef.name == null)
                                    {
                                        dr["ShipMethod"] = string.Empty;
                                    }
                                    else
                                    {
                                        dr["ShipMethod"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipMethodRef.name;
                                    }
                                }

                                // TrackingNum is a plain string on the transaction, so a null
                                // value writes an empty string and DBNull cannot occur here.
                                if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).TrackingNum == null)
                                    dr["TrackingNumber"] = string.Empty;
                                else
                                    dr["TrackingNumber"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).TrackingNum;

                                (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).PrintStatus.ToString();
                                dr["PrintStatus"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).PrintStatus;

                                (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).EmailStatus.ToString();
                                dr["EmailStatus"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).EmailStatus;

                                // Only the Address of BillEmail is exported. A missing BillEmail
                                // object writes an empty string, not DBNull.
                                if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillEmail == null)
                                    dr["BillEmail"] = string.Empty;
                                else
                                    dr["BillEmail"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).BillEmail.Address;

                                (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipDate.ToString();
                                // ShipDate, TotalAmt and ExpirationDate are assigned without
                                // checks, so they always fill their columns.
                                dr["ShipDate"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).ShipDate;

                                if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).DepositToAccountRef != null)
                                {
                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).DepositToAccountRef.name == null)
                                        dr["DepositToAccountName"] = string.Empty;
                                    else
                                        dr["DepositToAccountName"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).DepositToAccountRef.name;
                                }

                                (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).TotalAmt.ToString();
                                dr["TotalAmount"] = (SKUEstimateInfo as Intuit.Ipp.Data.SalesTransaction).TotalAmt;                                                                      
                                SKUEstimateInfo.ExpirationDate.ToString();
                                dr["ExpirationDate"] = SKUEstimateInfo.ExpirationDate;

                                // A null AcceptedBy is written as 0, not as an empty string, so
                                // this column holds the text 0 in that case.
                                if (SKUEstimateInfo.AcceptedBy == null)
                                    dr["AcceptedBy"] = 0;
                                else
                                    dr["AcceptedBy"] = SKUEstimateInfo.AcceptedBy;

                                // AcceptedDate is stored as its ToString text, not as the value
                                // itself the way ShipDate and ExpirationDate are.
                                if (SKUEstimateInfo.AcceptedDate.ToString() == null)
                                    dr["AcceptedDate"] = 0;
                                else
                                    dr["AcceptedDate"] = SKUEstimateInfo.AcceptedDate.ToString();

                                // These fresh instances exist only to supply the type text
                                // compared in the dispatch below. The lookup of the detail kind is
                                // done once per scan step.
                                SalesItemLineDetail skuSalesItemLineDetail = new SalesItemLineDetail();
                                SubTotalLineDetail skuSubTotaDetail = new SubTotalLineDetail();
                                DiscountLineDetail skuDiscountLineDetail = new DiscountLineDetail();
                                GroupLineDetail skuGroupLineDetail = new GroupLineDetail();
                                DescriptionLineDetail skuDescriptionLineDetail = new DescriptionLineDetail();

                                // The scan starts where the previous sales, group, description or
                                // discount row left off. It ends at the first position that
                                // matches a branch, which adds the row or rows and breaks. If no
                                // branch matches at any position, the loop runs out and this
                                // pass's row is never added, so the header values written above
                                // are dropped.
                                for (lineIndex = nextLineIndex; lineIndex < ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line).Length; lineIndex++)
                                {
                                    // Id and SyncToken are set on every scan step, before the
                                    // dispatch, so every row added by any branch carries them.
                                    if (SKUEstimateInfo.Id == null)
                                        dr["Id"] = string.Empty;
                                    else
                                        dr["Id"] = SKUEstimateInfo.Id;

                                    // Both values come from the estimate, not from the line, so
                                    // all rows of one estimate share the same Id and SyncToken.
                                    if (SKUEstimateInfo.SyncToken == null)
                                        dr["SyncToken"] = string.Empty;
                                    else
                                        dr["SyncToken"] = SKUEstimateInfo.SyncToken;


                                    // Only this test looks at the scanned position lineIndex; the
                                    // tests below look at the outer line intDatacount1. So when
                                    // the outer line is a sales line, positions holding other
                                    // kinds are stepped over until the next sales line is found. A
                                    // sales line at the scanned position is also taken first when
                                    // the outer line is of another kind. Example: for Sales A,
                                    // SubTotal S, Sales B, outer pass 2 starts at 1, finds S,
                                    // matches nothing, then matches Sales B at 2.
                                    if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[lineIndex].AnyIntuitObject.ToString() == skuSalesItemLineDetail.ToString())
                                    {
                                        nextLineIndex = lineIndex + 1;
                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[lineIndex].Description == null)
                                            dr["LineDescription"] = string.Empty;
                                        else
                                            dr["LineDescription"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[lineIndex].Description;

                                        // A zero line amount is exported as an empty string, so
                                        // zero and absent amounts look the same in this column.
                                        // The other branches follow the same rule.
                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[lineIndex].Amount == 0)
                                            dr["LineAmount"] = string.Empty;
                                        else
                                            dr["LineAmount"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[lineIndex].Amount;

                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[lineIndex].DetailType.ToString() == null)
                                            dr["LineDetailType"] = string.Empty;
                                        else
                                            dr["LineDetailType"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[lineIndex].DetailType;

                                        // The detail object passes through a temporary Line and is
                                        // then cast to SalesItemLineDetail. The cast relies on the
                                        // type-text match above. If it threw, the outer catch
                                        // would drop this row.
                                        IntuitAnyType intuitAnyType = new IntuitAnyType();
                                        intuitAnyType = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[lineIndex].AnyIntuitObject;
                                        Line est = new Line();
                                        est.AnyIntuitObject = intuitAnyType;
                                        SalesItemLineDetail skuLineInfo = new SalesItemLineDetail();
                                        skuLineInfo = (SalesItemLineDetail)est.AnyIntuitObject;



                                        // ItemRef, ClassRef, ItemAccountRef and
                                        // TaxClassificationRef export their names, while
                                        // TaxCodeRef further down exports its Value.
                                        if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).ItemRef != null)
                                        {
                                            if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).ItemRef.name == null)
                                                dr["LineSalesItemName"] = string.Empty;
                                            else
                                                dr["LineSalesItemName"] = (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).ItemRef.name;
                                        }

                                        if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).ClassRef != null)
                                        {
                                            if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).ClassRef.name == null)
                                                dr["LineSalesItemClass"] = string.Empty;
                                            else
                                                dr["LineSalesItemClass"] = (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).ClassRef.name;
                                        }
                                        // The sales detail's own AnyIntuitObject is written as
                                        // text into LineSalesItemUnitPrice. This read has its own
                                        // try, so a null object there leaves only the unit price
                                        // unset instead of losing the whole row through the outer
                                        // catch.
                                        try
                                        {
                                            if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).AnyIntuitObject.ToString() == null)
                                                dr["LineSalesItemUnitPrice"] = string.Empty;
                                            else
                                                dr["LineSalesItemUnitPrice"] = (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).AnyIntuitObject.ToString();
                                        }
                                        catch { }
                                        // The three markup columns are filled only when MarkupInfo
                                        // exists. A zero Percent exports as empty. PriceLevelRef
                                        // is stored as the reference object itself, not as its
                                        // name or Value.
                                        if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo != null)
                                        {

                                            if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo.Percent == 0)
                                                dr["LineSalesMarkupInfoPerc"] = string.Empty;
                                            else
                                                dr["LineSalesMarkupInfoPerc"] = (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo.Percent;
                                            if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo.PriceLevelRef == null)
                                                dr["LineSalesMarkupInfoPriceLvlRef"] = string.Empty;
                                            else
                                                dr["LineSalesMarkupInfoPriceLvlRef"] = (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo.PriceLevelRef;
                                            // When MarkupInfo is present without
                                            // MarkUpIncomeAccountRef, the column is written as an
                                            // empty string.
                                            if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo.MarkUpIncomeAccountRef == null || (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo.MarkUpIncomeAccountRef.name == null)
                                                dr["LineSalesMarkupAccRefName"] = string.Empty;
                                            else
                                                dr["LineSalesMarkupAccRefName"] = (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo.MarkUpIncomeAccountRef.name;
                                        }

                                        (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).Qty.ToString();
                                        // Top-level sales lines always write Qty as text, so a
                                        // zero quantity appears as 0. Group children write an
                                        // empty string for zero instead.
                                        if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).Qty.ToString() == null)
                                            dr["LineSalesItemQty"] = string.Empty;
                                        else
                                            dr["LineSalesItemQty"] = (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).Qty.ToString();

                                        if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).ItemAccountRef != null)
                                        {
                                            if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).ItemAccountRef.name == null)
                                                dr["LineSalesItemAccountRef"] = string.Empty;
                                            else
                                                dr["LineSalesItemAccountRef"] = (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).ItemAccountRef.name;
                                        }

                                        // TaxCodeRef exports its Value, matching what
                                        // TxnTaxCodeRefName holds at the header level.
                                        if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).TaxCodeRef != null)
                                        {
                                            if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).TaxCodeRef.Value == null)
                                                dr["LineSalesItemTaxCodeRef"] = string.Empty;
                                            else
                                                dr["LineSalesItemTaxCodeRef"] = (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).TaxCodeRef.Value;
                                        }
                                        if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).TaxClassificationRef != null)
                                        {
                                            if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).TaxClassificationRef.name == null)
                                                dr["LineSalesItemTaxClassificationRef"] = string.Empty;
                                            else
                                                dr["LineSalesItemTaxClassificationRef"] = (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).TaxClassificationRef.name;
                                        }

                                        // ServiceDate is used only when ServiceDateSpecified is
                                        // true; otherwise the column is emptied. The full
                                        // DateTime, time part included, is stored here, while
                                        // description lines store only the Date part.
                                        if (skuLineInfo.ServiceDateSpecified == false)
                                            dr["LineSalesItemServiceDate"] = string.Empty;
                                        else
                                            dr["LineSalesItemServiceDate"] = skuLineInfo.ServiceDate;
                                        (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).TaxInclusiveAmt.ToString();
                                        // A zero TaxInclusiveAmt exports as an empty string, like
                                        // the amounts elsewhere.
                                        if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).TaxInclusiveAmt == 0)
                                            dr["LineSalesItemTaxInclusiveAmt"] = string.Empty;
                                        else
                                            dr["LineSalesItemTaxInclusiveAmt"] = (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).TaxInclusiveAmt;

                                        (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).DiscountRate.ToString();
                                        // Discount rate and discount amount each export empty when
                                        // zero, so a line with no discount of its own shows two
                                        // blank cells.
                                        if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).DiscountRate == 0)
                                            dr["LineSalesItemDiscountRate"] = string.Empty;
                                        else
                                            dr["LineSalesItemDiscountRate"] = (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).DiscountRate;

                                        (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).DiscountAmt.ToString();
                                        if ((skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).DiscountAmt == 0)
                                            dr["LineSalesItemDiscountAmt"] = string.Empty;
                                        else
                                            dr["LineSalesItemDiscountAmt"] = (skuLineInfo as Intuit.Ipp.Data.ItemLineDetail).DiscountAmt;
                                        nextLineIndex = lineIndex + 1;
                                        // dr itself is added, once. The break then ends the scan,
                                        // so this outer pass adds exactly one sales row.
                                        dt.Rows.Add(dr);
                                        break;

                                    }
                                    else if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].AnyIntuitObject.ToString() == skuGroupLineDetail.ToString())
                                    {
                                        // Group line: the detail type, description and group
                                        // details come from Line[intDatacount1], and so does the
                                        // amount. The group's name and quantity are
                                        // shared by all child rows.
                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].DetailType.ToString() == null)
                                            dr["LineDetailType"] = string.Empty;
                                        else
                                            dr["LineDetailType"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].DetailType;

                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Description == null)
                                            dr["LineDescription"] = string.Empty;
                                        else
                                            dr["LineDescription"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Description;

                                        // Because the amount is read from the group line, every
                                        // child row shows the group line's Amount in LineAmount.
                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Amount == 0)
                                            dr["LineAmount"] = string.Empty;
                                        else
                                            dr["LineAmount"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Amount;

                                        // This uses the same temporary-Line cast as the sales
                                        // branch, here to GroupLineDetail, and it is taken from
                                        // the outer line.
                                        IntuitAnyType intuitAnyTypeGroup = new IntuitAnyType();
                                        intuitAnyTypeGroup = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].AnyIntuitObject;
                                        Line estGroup = new Line();
                                        estGroup.AnyIntuitObject = intuitAnyTypeGroup;
                                        GroupLineDetail skuGroupLineInfo = new GroupLineDetail();
                                        skuGroupLineInfo = (GroupLineDetail)estGroup.AnyIntuitObject;

                                        if (skuGroupLineInfo.GroupItemRef.name == null)
                                            dr["LineGroupItemRefName"] = string.Empty;
                                        else
                                            dr["LineGroupItemRefName"] = skuGroupLineInfo.GroupItemRef.name;

                                        if (skuGroupLineInfo.Quantity == 0)
                                            dr["LineGroupQuantity"] = string.Empty;
                                        else
                                            dr["LineGroupQuantity"] = skuGroupLineInfo.Quantity;

                                        // Each child becomes one row that shares the group's
                                        // LineDetailType, LineDescription, LineAmount, group name
                                        // and quantity. A group whose Line array is empty adds no
                                        // row at all, yet nextLineIndex still moves past it.
                                        for (int Index = 0; Index < skuGroupLineInfo.Line.Length; Index++)
                                        {
                                            SalesItemLineDetail skuSalesgroupLineDetail = new SalesItemLineDetail();
                                            // Every child is cast to SalesItemLineDetail. If a
                                            // child holds another detail kind, the cast throws.
                                            // Rows already added for earlier children stay in the
                                            // table, later children are skipped, and nextLineIndex
                                            // is not advanced.
                                            skuSalesgroupLineDetail = (SalesItemLineDetail)skuGroupLineInfo.Line[Index].AnyIntuitObject;
                                            // The same dr is refilled for every child. Columns a
                                            // child may leave unset are cleared first, so they do
                                            // not keep the previous child's value.
                                            foreach (string col in new string[] { "LineSalesItemName", "LineSalesItemClass", "LineSalesItemUnitPrice", "LineSalesMarkupInfoPerc", "LineSalesMarkupInfoPriceLvlRef", "LineSalesMarkupAccRefName", "LineSalesItemAccountRef", "LineSalesItemTaxCodeRef", "LineSalesItemTaxClassificationRef" })
                                                dr[col] = DBNull.Value;
                                            if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).ItemRef != null)
                                            {
                                                if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).ItemRef.name == null)
                                                    dr["LineSalesItemName"] = string.Empty;
                                                else
                                                    dr["LineSalesItemName"] = (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).ItemRef.name;
                                            }

                                            if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).ClassRef != null)
                                            {
                                                if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).ClassRef.name == null)
                                                    dr["LineSalesItemClass"] = string.Empty;
                                                else
                                                    dr["LineSalesItemClass"] = (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).ClassRef.name;
                                            }
                                            // This read has the same isolated try as for top-level
                                            // sales lines. A child without a price object loses
                                            // only LineSalesItemUnitPrice, which the clearing loop
                                            // has just set to DBNull, so the child does not
                                            // inherit the previous child's price.
                                            try
                                            {
                                                if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).AnyIntuitObject.ToString() == null)
                                                    dr["LineSalesItemUnitPrice"] = string.Empty;
                                                else
                                                    dr["LineSalesItemUnitPrice"] = (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).AnyIntuitObject.ToString();
                                            }
                                            catch { }
                                            // The markup columns are filled only when the child
                                            // has MarkupInfo. Otherwise they keep the DBNull
                                            // written by the clearing loop.
                                            if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo != null)
                                            {

                                                if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo.Percent == 0)
                                                    dr["LineSalesMarkupInfoPerc"] = string.Empty;
                                                else
                                                    dr["LineSalesMarkupInfoPerc"] = (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo.Percent;
                                                if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo.PriceLevelRef == null)
                                                    dr["LineSalesMarkupInfoPriceLvlRef"] = string.Empty;
                                                else
                                                    dr["LineSalesMarkupInfoPriceLvlRef"] = (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo.PriceLevelRef;
                                                if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo.MarkUpIncomeAccountRef == null || (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo.MarkUpIncomeAccountRef.name == null)
                                                    dr["LineSalesMarkupAccRefName"] = string.Empty;
                                                else
                                                    dr["LineSalesMarkupAccRefName"] = (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).MarkupInfo.MarkUpIncomeAccountRef.name;
                                            }

                                            (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).Qty.ToString();
                                            // Unlike top-level sales lines, children write an
                                            // empty string for a zero quantity, and otherwise
                                            // store the number itself.
                                            if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).Qty == 0)
                                                dr["LineSalesItemQty"] = string.Empty;
                                            else
                                                dr["LineSalesItemQty"] = (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).Qty;

                                            if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).ItemAccountRef != null)
                                            {
                                                if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).ItemAccountRef.name == null)
                                                    dr["LineSalesItemAccountRef"] = string.Empty;
                                                else
                                                    dr["LineSalesItemAccountRef"] = (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).ItemAccountRef.name;
                                            }
                                            if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).TaxCodeRef != null)
                                            {
                                                // Group children, like top-level sales lines,
                                                // export TaxCodeRef.Value.
                                                if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).TaxCodeRef.Value == null)
                                                    dr["LineSalesItemTaxCodeRef"] = string.Empty;
                                                else
                                                    dr["LineSalesItemTaxCodeRef"] = (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).TaxCodeRef.Value;
                                            }

                                            if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).TaxClassificationRef != null)
                                            {
                                                if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).TaxClassificationRef.name == null)
                                                    dr["LineSalesItemTaxClassificationRef"] = string.Empty;
                                                else
                                                    dr["LineSalesItemTaxClassificationRef"] = (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).TaxClassificationRef.name;
                                            }

                                            // ServiceDate, the tax-inclusive amount, the discount
                                            // rate and the discount amount are written on both
                                            // branches for every child. That is why the clearing
                                            // loop above leaves them out.
                                            if (skuSalesgroupLineDetail.ServiceDateSpecified == false)
                                                dr["LineSalesItemServiceDate"] = string.Empty;
                                            else
                                                dr["LineSalesItemServiceDate"] = skuSalesgroupLineDetail.ServiceDate;

                                            (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).TaxInclusiveAmt.ToString();
                                            if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).TaxInclusiveAmt == 0)
                                                dr["LineSalesItemTaxInclusiveAmt"] = string.Empty;
                                            else
                                                dr["LineSalesItemTaxInclusiveAmt"] = (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).TaxInclusiveAmt;

                                            (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).DiscountRate.ToString();
                                            if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).DiscountRate == 0)
                                                dr["LineSalesItemDiscountRate"] = string.Empty;
                                            else
                                                dr["LineSalesItemDiscountRate"] = (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).DiscountRate;

                                            (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).DiscountAmt.ToString();
                                            if ((skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).DiscountAmt == 0)
                                                dr["LineSalesItemDiscountAmt"] = string.Empty;
                                            else
                                                dr["LineSalesItemDiscountAmt"] = (skuSalesgroupLineDetail as Intuit.Ipp.Data.ItemLineDetail).DiscountAmt;

                                            // Adding dr.ItemArray creates a new row from a copy of
                                            // the current values, so dr stays detached and is
                                            // refilled for the next child. Adding dr itself would
                                            // tie it to the table, and adding it a second time
                                            // would throw.
                                            dt.Rows.Add(dr.ItemArray);
                                        }

                                        // lineIndex here is the position the scan had reached,
                                        // normally the group's own index, so the next outer pass
                                        // resumes just after the group.
                                        nextLineIndex = lineIndex + 1;
                                        break;
                                    }

                                    else if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].AnyIntuitObject.ToString() == skuDescriptionLineDetail.ToString())
                                    {
                                        // On a description row, the detail type, description and
                                        // amount come from the outer line, and only the service
                                        // date and tax code are read from the detail object.
                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].DetailType.ToString() == null)
                                            dr["LineDetailType"] = string.Empty;
                                        else
                                            dr["LineDetailType"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].DetailType;

                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Description == null)
                                            dr["LineDescription"] = string.Empty;
                                        else
                                            dr["LineDescription"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Description;

                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Amount == 0)
                                            dr["LineAmount"] = string.Empty;
                                        else
                                            dr["LineAmount"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Amount;

                                        // The sales-item name, quantity, price, markup and
                                        // discount columns are not touched here, so they stay
                                        // DBNull on description rows.
                                        IntuitAnyType intuitAnyTypeDescription = new IntuitAnyType();
                                        intuitAnyTypeDescription = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].AnyIntuitObject;
                                        Line estDescription = new Line();
                                        estDescription.AnyIntuitObject = intuitAnyTypeDescription;
                                        DescriptionLineDetail skuDescriptionLineInfo = new DescriptionLineDetail();
                                        skuDescriptionLineInfo = (DescriptionLineDetail)estDescription.AnyIntuitObject;

                                        // Only the Date part of ServiceDate is stored, so the time
                                        // of day is dropped, unlike on sales rows.
                                        if (skuDescriptionLineInfo.ServiceDateSpecified == false)
                                            dr["LineSalesItemServiceDate"] = string.Empty;
                                        else
                                            dr["LineSalesItemServiceDate"] = skuDescriptionLineInfo.ServiceDate.Date;

                                        // Description lines export TaxCodeRef.name, not
                                        // Value.
                                        if (skuDescriptionLineInfo.TaxCodeRef != null)
                                        {
                                            if (skuDescriptionLineInfo.TaxCodeRef.name == null)
                                                dr["LineSalesItemTaxCodeRef"] = string.Empty;
                                            else
                                                dr["LineSalesItemTaxCodeRef"] = skuDescriptionLineInfo.TaxCodeRef.name;
                                        }

                                        nextLineIndex = lineIndex + 1;
                                        // One row is added per description line, and the break
                                        // stops the scan.
                                        dt.Rows.Add(dr);
                                        break;

                                    }


                                    else if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].AnyIntuitObject.ToString() == skuDiscountLineDetail.ToString())
                                    {

                                        // On a discount row, the detail type, description and
                                        // amount come from the outer line, and the discount
                                        // settings come from the detail object.
                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].DetailType.ToString() == null)
                                            dr["LineDetailType"] = string.Empty;
                                        else
                                            dr["LineDetailType"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].DetailType;

                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Description == null)
                                            dr["LineDescription"] = string.Empty;
                                        else
                                            dr["LineDescription"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Description;

                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Amount == 0)
                                            dr["LineAmount"] = string.Empty;
                                        else
                                            dr["LineAmount"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Amount;

                                        // The cast to DiscountLineDetail relies on the type-text
                                        // match made on the outer line.
                                        IntuitAnyType intuitAnyTypeDiscount = new IntuitAnyType();
                                        intuitAnyTypeDiscount = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].AnyIntuitObject;
                                        Line estDiscount = new Line();
                                        estDiscount.AnyIntuitObject = intuitAnyTypeDiscount;
                                        DiscountLineDetail skuDiscountInfo = new DiscountLineDetail();
                                        skuDiscountInfo = (DiscountLineDetail)estDiscount.AnyIntuitObject;

                                        // PercentBased false is exported as empty and true as the
                                        // boolean's text. A zero DiscountPercent is likewise
                                        // empty.
                                        if (skuDiscountInfo.PercentBased == false)
                                            dr["LineDiscountPercentBased"] = string.Empty;
                                        else
                                            dr["LineDiscountPercentBased"] = skuDiscountInfo.PercentBased;

                                        if (skuDiscountInfo.DiscountPercent == 0)
                                            dr["LineDiscountPercent"] = string.Empty;
                                        else
                                            dr["LineDiscountPercent"] = skuDiscountInfo.DiscountPercent;

                                        // A null DiscountAccountRef or DiscountRef writes an empty
                                        // string. When the reference is present, its name is
                                        // written.
                                        if (skuDiscountInfo.DiscountAccountRef == null)
                                            dr["LineDiscountAccountRefName"] = string.Empty;
                                        else
                                            dr["LineDiscountAccountRefName"] = skuDiscountInfo.DiscountAccountRef.name;

                                        if (skuDiscountInfo.DiscountRef == null)
                                            dr["LineDiscountRefName"] = string.Empty;
                                        else
                                            dr["LineDiscountRefName"] = skuDiscountInfo.DiscountRef.name;

                                        nextLineIndex = lineIndex + 1;
                                        // Discount rows carry no sales-item columns, so those stay
                                        // DBNull. The row is added once, and the break ends the
                                        // scan.
                                        dt.Rows.Add(dr);
                                        break;

                                    }



                                    else if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].AnyIntuitObject.ToString() == skuSubTotaDetail.ToString())
                                    {
                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].DetailType.ToString() == null)
                                            dr["LineDetailType"] = string.Empty;
                                        else
                                            dr["LineDetailType"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].DetailType;

                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Description == null)
                                            dr["LineDescription"] = string.Empty;
                                        else
                                            dr["LineDescription"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Description;

                                        if ((SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Amount == 0)
                                            dr["LineAmount"] = string.Empty;
                                        else
                                            dr["LineAmount"] = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[intDatacount1].Amount;

                                        IntuitAnyType intuitAnyTypeSubTotal = new IntuitAnyType();
                                        intuitAnyTypeSubTotal = (SKUEstimateInfo as Intuit.Ipp.Data.Transaction).Line[lineIndex].AnyIntuitObject;
                                        Line estSubTotal = new Line();
                                        estSubTotal.AnyIntuitObject = intuitAnyTypeSubTotal;
                                        SubTotalLineDetail skuSubTotalInfo = new SubTotalLineDetail();
                                        skuSubTotalInfo = (SubTotalLineDetail)estSubTotal.AnyIntuitObject;

                                        // A subtotal detail's ItemRef name goes into the same
                                        // LineSalesItemName column that sales lines use.
                                        if ((skuSubTotalInfo as SubTotalLineDetail).ItemRef != null)
                                        {
                                            if ((skuSubTotalInfo as SubTotalLineDetail).ItemRef.name == null)
                                                dr["LineSalesItemName"] = string.Empty;
                                            else
                                                dr["LineSalesItemName"] = (skuSubTotalInfo as SubTotalLineDetail).ItemRef.name;
                                        }
                                        nextLineIndex = lineIndex + 1;
                                        dt.Rows.Add(dr);
                                        break;

                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
            // The name is set after filling, so the table is called Estimate even when it has no
            // rows.
            dt.TableName = "Estimate";
            // The table was accepted only while it was empty, so every returned row has RowState
            // Added.
            return dt;
        }
        #endregion
    }
}
