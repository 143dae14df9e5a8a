/*
 * Turns a collection of Intuit IPP SalesReceipt objects into one flat DataTable named
 * "SalesReceipt", with one row for each exported receipt line. Each row repeats the receipt's
 * header values (timestamps, document number, custom fields, customer, addresses, tax, totals and
 * statuses) beside the columns of a single line, so a receipt with three item lines gives three
 * rows that share the same header. The kind of a line is found by comparing the ToString text of
 * its detail object with that of freshly made detail instances. Sales-item, group, description and
 * discount details each fill their own set of line columns. An exception while a line is being
 * built is swallowed, which drops that line but keeps every row already added.
 */
using System.Collections.ObjectModel;
using Intuit.Ipp.Data;
using Intuit.Ipp.Security;
using Intuit.Ipp.QueryFilter;
using System.Data;


namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Works in two phases: it declares all columns, then walks each receipt and each of its
        /// lines, filling a new DataRow per line position. Returns the table; an empty collection
        /// gives a table with columns but no rows. A null collection makes the foreach throw
        /// NullReferenceException, which is not caught in this method. A column a row never touches
        /// holds DBNull.Value, which differs from the empty strings written when a source value is
        /// null or zero, so consumers may see both kinds of blank.
        /// </summary>
        public DataTable CreateOnlineSalesReceiptDataTable(ReadOnlyCollection<Intuit.Ipp.Data.SalesReceipt> data)
        {
            // Columns.Add with only a name creates columns of type string, so every value assigned
            // below is kept as text in the table; callers that need numbers or dates back must
            // parse them.
            DataTable order = new DataTable();
            // This runs while the table has no rows, so it commits nothing; this method makes no
            // later AcceptChanges call, so every row added below is left in the Added row state.
            order.AcceptChanges();
            // The names declared here are the keys every dr["..."] assignment below uses; renaming
            // one means renaming each use as well, because indexing a DataRow with an unknown
            // column name throws ArgumentException, and the per-line catch would silently turn
            // that into dropped lines.
            order.Columns.Add("Id");
            order.Columns.Add("SyncToken");
            order.Columns.Add("CreateTime");
            order.Columns.Add("LastUpdatedTime");
            order.Columns.Add("DocNumber");
            order.Columns.Add("TxnDate");
            order.Columns.Add("CustomField1");
            order.Columns.Add("CustomField2");
            order.Columns.Add("CustomField3");
            order.Columns.Add("Department");
            order.Columns.Add("Currency");
            order.Columns.Add("ExchangeRate");
            order.Columns.Add("PrivateNote");
            order.Columns.Add("LineDetailType");
            order.Columns.Add("LineDescription");
            order.Columns.Add("LineAmount");

            // The LineSales* columns are filled both by plain sales-item lines and by each
            // sub-line of a group line; the description branch also reuses
            // LineSalesItemServiceDate and LineSalesItemTaxCodeRef for its own values.
            order.Columns.Add("LineSalesItemName");
            order.Columns.Add("LineSalesItemClass");
            order.Columns.Add("LineSalesItemUnitPrice");
            order.Columns.Add("LineSalesMarkupInfoPerc");
            order.Columns.Add("LineSalesMarkupInfoPriceLvlRef");
            order.Columns.Add("LineSalesMarkupAccRefName");
            order.Columns.Add("LineSalesItemQty");
            order.Columns.Add("LineSalesItemAccountRef");
            order.Columns.Add("LineSalesItemTaxCodeRef");
            order.Columns.Add("LineSalesItemTaxClassificationRef");
            order.Columns.Add("LineSalesItemServiceDate");
            order.Columns.Add("LineSalesItemTaxInclusiveAmt");
            order.Columns.Add("LineSalesItemDiscountRate");
            order.Columns.Add("LineSalesItemDiscountAmt");
            // The group columns are written only by group lines, and their values repeat on every
            // row produced from that group's sub-lines.
            order.Columns.Add("LineGroupItemRefName");
            order.Columns.Add("LineGroupQuantity");

            // The discount columns are written only by discount lines; rows from other line kinds
            // leave them DBNull.
            order.Columns.Add("LineDiscountPercentBased");
            order.Columns.Add("LineDiscountPercent");
            order.Columns.Add("LineDiscountAccountRefName");
            order.Columns.Add("LineDiscountRefName");
            // Transaction-level tax columns; the TaxLine pair takes its values from one tax line
            // of the receipt, not from every tax line.
            order.Columns.Add("TxnTaxCodeRefName");
            order.Columns.Add("TotalTax");
            order.Columns.Add("TaxLineAmount");
            order.Columns.Add("TaxLineDetailType");
            order.Columns.Add("CustomerRefName");
            order.Columns.Add("CustomerMemo");
            // Address columns come in two parallel blocks, bill and ship, and each block is filled
            // only when the receipt carries that address.
            order.Columns.Add("BillAddrLine1");
            order.Columns.Add("BillAddrLine2");
            order.Columns.Add("BillAddrLine3");
            order.Columns.Add("BillAddrCity");
            order.Columns.Add("BillAddrCountry");
            order.Columns.Add("BillAddrSubDivisionCode");
            order.Columns.Add("BillAddrPostalCode");
            order.Columns.Add("BillAddrNote");
            order.Columns.Add("BillAddrLine4");
            order.Columns.Add("BillAddrLine5");
            order.Columns.Add("BillAddrLat");
            order.Columns.Add("BillAddrLong");
            order.Columns.Add("ShipAddrLine1");
            order.Columns.Add("ShipAddrLine2");
            order.Columns.Add("ShipAddrLine3");
            order.Columns.Add("ShipAddrCity");
            order.Columns.Add("ShipAddrCountry");
            order.Columns.Add("ShipAddrSubDivisionCode");
            order.Columns.Add("ShipAddrPostalCode");
            order.Columns.Add("ShipAddrNote");
            order.Columns.Add("ShipAddrLine4");
            order.Columns.Add("ShipAddrLine5");
            order.Columns.Add("ShipAddrLat");
            order.Columns.Add("ShipAddrLong");
            // Totals and status columns hold receipt-level values, repeated on each row of the
            // receipt like the other header columns.
            order.Columns.Add("TotalAmt");
            order.Columns.Add("GlobalTaxCalculation");
            order.Columns.Add("ShipMethod");
            order.Columns.Add("TrackingNumber");
            order.Columns.Add("PrintStatus");
            order.Columns.Add("EmailStatus");
            order.Columns.Add("BillEmail");
            order.Columns.Add("Balance");
            order.Columns.Add("ApplyTaxAfterDiscount");
            order.Columns.Add("DepositToAccountName");

            // Each receipt is processed on its own; the line bookkeeping indexes below restart at
            // zero for every receipt, so nothing carries over between receipts.
            foreach (Intuit.Ipp.Data.SalesReceipt Transaction in data)
            {
                // nextLineIndex is where the inner scan for the next line begins; each branch that
                // emits a row moves it just past the position it consumed, so a sales-item line is
                // written once even though the outer loop visits every position.
                int nextLineIndex = 0;
                // taxLineIndex is never advanced, so the tax line columns always come from
                // TaxLine[0].
                int taxLineIndex = 0;
                // A receipt whose Line array is null contributes no rows at all, not even a
                // header-only row.
                if (Transaction.Line != null)
                {
                    
                    // i visits every line position; line i decides whether the group, description
                    // or discount branch applies, while the sales-item check inside the scan looks
                    // at the scan position lineIndex instead.
                    for (int i = 0; i < Transaction.Line.Length; i++)
                    {
                        // This instance exists only so its ToString text can be compared with that
                        // of the line's detail object in the check below.
                        Intuit.Ipp.Data.SubTotalLineDetail SubTotalLineDetail = new SubTotalLineDetail();
                        // Reset for each line and then set from nextLineIndex just before the scan
                        // starts.
                        int lineIndex = 0;
                        // Steps through the receipt's custom fields as each of the three custom
                        // field columns is filled.
                        int customFieldIndex = 0;
                        
                        // A fresh row is created for every line position but joins the table only
                        // when a branch calls Rows.Add, so a position that matches no branch
                        // leaves nothing behind.
                        DataRow dr = order.NewRow();

                        // The empty catch at the end covers the whole line: a null
                        // AnyIntuitObject, a failed cast, an empty TaxLine array or a missing
                        // GroupItemRef raises an exception that discards this line's pending row
                        // and continues with the next i.
                        try
                        {
                            // Lines whose detail reads as a SubTotalLineDetail are passed over
                            // here, before any header work is done; AnyIntuitObject must be
                            // non-null, otherwise ToString throws and the catch drops the line.
                            if (Transaction.Line[i].AnyIntuitObject.ToString() != SubTotalLineDetail.ToString())
                            {
                                // When MetaData is missing both timestamps become empty strings;
                                // otherwise the creation and update times are stored as text in
                                // their columns.
                                if (Transaction.MetaData == null)
                                    dr["CreateTime"] = string.Empty;
                                else dr["CreateTime"] = Transaction.MetaData.CreateTime;
                                if (Transaction.MetaData == null)
                                    dr["LastUpdatedTime"] = string.Empty;
                                else
                                    dr["LastUpdatedTime"] = Transaction.MetaData.LastUpdatedTime;
                                // A null document number or private note becomes an empty string
                                // rather than DBNull, so a blank here means the receipt had no
                                // value.
                                if (Transaction.DocNumber == null)
                                    dr["DocNumber"] = string.Empty;
                                else
                                    dr["DocNumber"] = Transaction.DocNumber;
                                if (Transaction.PrivateNote == null)
                                    dr["PrivateNote"] = string.Empty;
                                else
                                    dr["PrivateNote"] = Transaction.PrivateNote;

                                // Custom fields are mapped by position: the first three entries of
                                // the CustomField array fill CustomField1, CustomField2 and
                                // CustomField3 in order, each storing the entry's AnyIntuitObject
                                // value rather than its name.
                                if(Transaction.CustomField != null)
                                {
                                    // Each try guards the array index: with only one custom field,
                                    // reading indexes 1 and 2 throws IndexOutOfRangeException, the
                                    // empty catch absorbs it, and CustomField2 and CustomField3
                                    // stay DBNull.
                                    try
                                    {
                                        if (Transaction.CustomField[customFieldIndex].AnyIntuitObject == null)
                                            dr["CustomField1"] = string.Empty;
                                        else
                                            dr["CustomField1"] = Transaction.CustomField[customFieldIndex].AnyIntuitObject;
                                        // The index advances only after a successful read, so if
                                        // entry 0 throws, the next column tries entry 0 again
                                        // rather than moving on to entry 1.
                                        customFieldIndex++;
                                    }
                                    catch { }
 
                                    try
                                    {
                                        if (Transaction.CustomField[customFieldIndex].AnyIntuitObject == null)
                                            dr["CustomField2"] = string.Empty;
                                        else
                                            dr["CustomField2"] = Transaction.CustomField[customFieldIndex].AnyIntuitObject;
                                        customFieldIndex++;
                                    }
                                    catch { }

                                    // No increment follows the third read because no fourth custom
                                    // field column exists.
                                    try
                                    {
                                        if (Transaction.CustomField[customFieldIndex].AnyIntuitObject == null)
                                            dr["CustomField3"] = string.Empty;
                                        else
                                            dr["CustomField3"] = Transaction.CustomField[customFieldIndex].AnyIntuitObject;
                                    }
                                    catch { }

                                }
                            
                                

                                // A missing DepartmentRef leaves the column DBNull, while a
                                // reference without a name writes an empty string; the currency,
                                // customer, ship method and deposit account blocks follow the same
                                // pattern.
                                if (Transaction.DepartmentRef != null)
                                {
                                    if (Transaction.DepartmentRef.name == null)
                                        dr["Department"] = string.Empty;
                                    else
                                        dr["Department"] = Transaction.DepartmentRef.name;
                                }


                                if (Transaction.CurrencyRef != null)
                                {
                                    if (Transaction.CurrencyRef.name == null)
                                        dr["Currency"] = string.Empty;
                                    else
                                        dr["Currency"] = Transaction.CurrencyRef.name;
                                }

                                // Read without a presence check and stored as its ToString text,
                                // so this column is filled on every exported row.
                                dr["ExchangeRate"] = Transaction.ExchangeRate.ToString();

                                // The whole tax block is skipped when TxnTaxDetail is null,
                                // leaving all four tax columns DBNull for every row of the
                                // receipt.
                                if (Transaction.TxnTaxDetail != null)
                                {
                                    // The tax code column takes the reference's Value, not its
                                    // name.
                                    if (Transaction.TxnTaxDetail.TxnTaxCodeRef == null)
                                        dr["TxnTaxCodeRefName"] = string.Empty;
                                    else
                                        dr["TxnTaxCodeRefName"] = Transaction.TxnTaxDetail.TxnTaxCodeRef.Value;

                                    // Unlike TotalAmt and Balance below, a zero tax total writes 0
                                    // rather than an empty cell, so this column is filled whenever
                                    // TxnTaxDetail exists.
                                    if (Transaction.TxnTaxDetail.TotalTax == decimal.Zero)
                                        dr["TotalTax"] = 0;
                                    else
                                        dr["TotalTax"] = Transaction.TxnTaxDetail.TotalTax;


                                    // Only the first tax line is read; a TaxLine array that is
                                    // present but empty makes the index throw, and the catch then
                                    // drops this receipt line.
                                    if (Transaction.TxnTaxDetail.TaxLine != null)
                                    {
                                        if (Transaction.TxnTaxDetail.TaxLine[taxLineIndex].Amount == decimal.Zero)
                                            dr["TaxLineAmount"] = 0;
                                        else
                                            dr["TaxLineAmount"] = Transaction.TxnTaxDetail.TaxLine[taxLineIndex].Amount;

                                        // The detail type of that tax line is assigned as is, with
                                        // no null check.
                                        dr["TaxLineDetailType"] = Transaction.TxnTaxDetail.TaxLine[taxLineIndex].DetailType;
                                    }
                                }

                                // A CustomerRef whose name is null writes an empty string; with no
                                // reference at all the column stays DBNull.
                                if (Transaction.CustomerRef != null)
                                {
                                    if (Transaction.CustomerRef.name == null)
                                        dr["CustomerRefName"] = string.Empty;
                                    else
                                        dr["CustomerRefName"] = Transaction.CustomerRef.name;
                                }

                                // The memo's Value is exported, not the memo object itself.
                                if (Transaction.CustomerMemo != null)
                                {
                                    if (Transaction.CustomerMemo.Value == null)
                                        dr["CustomerMemo"] = string.Empty;
                                    else
                                        dr["CustomerMemo"] = Transaction.CustomerMemo.Value;
                                }

                            

                                // When a bill address is present, every bill address column gets a
                                // value, an empty string for each part that is null; when it is
                                // absent, all of them stay DBNull.
                                if (Transaction.BillAddr != null)
                                {
                                    if (Transaction.BillAddr.Line1 == null)
                                        dr["BillAddrLine1"] = string.Empty;
                                    else
                                        dr["BillAddrLine1"] = Transaction.BillAddr.Line1;

                                    if (Transaction.BillAddr.Line2 == null)
                                        dr["BillAddrLine2"] = string.Empty;
                                    else
                                        dr["BillAddrLine2"] = Transaction.BillAddr.Line2;

                                    if (Transaction.BillAddr.Line3 == null)
                                        dr["BillAddrLine3"] = string.Empty;
                                    else
                                        dr["BillAddrLine3"] = Transaction.BillAddr.Line3;

                                    if (Transaction.BillAddr.City == null)
                                        dr["BillAddrCity"] = string.Empty;
                                    else
                                        dr["BillAddrCity"] = Transaction.BillAddr.City;

                                    if (Transaction.BillAddr.Country == null)
                                        dr["BillAddrCountry"] = string.Empty;
                                    else
                                        dr["BillAddrCountry"] = Transaction.BillAddr.Country;

                                    if (Transaction.BillAddr.CountrySubDivisionCode == null)
                                        dr["BillAddrSubDivisionCode"] = string.Empty;
                                    else
                                        dr["BillAddrSubDivisionCode"] = Transaction.BillAddr.CountrySubDivisionCode;

                                    if (Transaction.BillAddr.PostalCode == null)
                                        dr["BillAddrPostalCode"] = string.Empty;
                                    else
                                        dr["BillAddrPostalCode"] = Transaction.BillAddr.PostalCode;

                                    if (Transaction.BillAddr.Note == null)
                                        dr["BillAddrNote"] = string.Empty;
                                    else
                                        dr["BillAddrNote"] = Transaction.BillAddr.Note;

                                    if (Transaction.BillAddr.Line4 == null)
                                        dr["BillAddrLine4"] = string.Empty;
                                    else
                                        dr["BillAddrLine4"] = Transaction.BillAddr.Line4;

                                    if (Transaction.BillAddr.Line5 == null)
                                        dr["BillAddrLine5"] = string.Empty;
                                    else
                                        dr["BillAddrLine5"] = Transaction.BillAddr.Line5;

                                    // Latitude and longitude are only checked for null and stored
                                    // as given, with no numeric parsing.
                                    if (Transaction.BillAddr.Lat == null)
                                        dr["BillAddrLat"] = string.Empty;
                                    else
                                        dr["BillAddrLat"] = Transaction.BillAddr.Lat;

                                    if (Transaction.BillAddr.Long == null)
                                        dr["BillAddrLong"] = string.Empty;
                                    else
                                        dr["BillAddrLong"] = Transaction.BillAddr.Long;

                                }

                                // The ship address block mirrors the bill address block field for
                                // field.
                                if (Transaction.ShipAddr != null)
                                {
                                    if (Transaction.ShipAddr.Line1 == null)
                                        dr["ShipAddrLine1"] = string.Empty;
                                    else
                                        dr["ShipAddrLine1"] = Transaction.ShipAddr.Line1;

                                    if (Transaction.ShipAddr.Line2 == null)
                                        dr["ShipAddrLine2"] = string.Empty;
                                    else
                                        dr["ShipAddrLine2"] = Transaction.ShipAddr.Line2;

                                    if (Transaction.ShipAddr.Line3 == null)
                                        dr["ShipAddrLine3"] = string.Empty;
                                    else
                                        dr["ShipAddrLine3"] = Transaction.ShipAddr.Line3;

                                    if (Transaction.ShipAddr.City == null)
                                        dr["ShipAddrCity"] = string.Empty;
                                    else
                                        dr["ShipAddrCity"] = Transaction.ShipAddr.City;

                                    if (Transaction.ShipAddr.Country == null)
                                        dr["ShipAddrCountry"] = string.Empty;
                                    else
                                        dr["ShipAddrCountry"] = Transaction.ShipAddr.Country;

                                    if (Transaction.ShipAddr.CountrySubDivisionCode == null)
                                        dr["ShipAddrSubDivisionCode"] = string.Empty;
                                    else
                                        dr["ShipAddrSubDivisionCode"] = Transaction.ShipAddr.CountrySubDivisionCode;

                                    if (Transaction.ShipAddr.PostalCode == null)
                                        dr["ShipAddrPostalCode"] = string.Empty;
                                    else
                                        dr["ShipAddrPostalCode"] = Transaction.ShipAddr.PostalCode;

                                    if (Transaction.ShipAddr.Note == null)
                                        dr["ShipAddrNote"] = string.Empty;
                                    else
                                        dr["ShipAddrNote"] = Transaction.ShipAddr.Note;

                                    if (Transaction.ShipAddr.Line4 == null)
                                        dr["ShipAddrLine4"] = string.Empty;
                                    else
                                        dr["ShipAddrLine4"] = Transaction.ShipAddr.Line4;

                                    if (Transaction.ShipAddr.Line5 == null)
                                        dr["ShipAddrLine5"] = string.Empty;
                                    else
                                        dr["ShipAddrLine5"] = Transaction.ShipAddr.Line5;

                                    if (Transaction.ShipAddr.Lat == null)
                                        dr["ShipAddrLat"] = string.Empty;
                                    else
                                        dr["ShipAddrLat"] = Transaction.ShipAddr.Lat;

                                    if (Transaction.ShipAddr.Long == null)
                                        dr["ShipAddrLong"] = string.Empty;
                                    else
                                        dr["ShipAddrLong"] = Transaction.ShipAddr.Long;
                                }

                                // The transaction date is assigned directly with no check, so
                                // every exported row carries it.
                                dr["TxnDate"] = Transaction.TxnDate;

                                // A zero total is written as an empty string; for example a
                                // receipt totalling 0 shows a blank cell, while one totalling
                                // 12.50 stores that amount as text.
                                if (Transaction.TotalAmt == decimal.Zero)
                                    dr["TotalAmt"] = string.Empty;
                                else
                                    dr["TotalAmt"] = Transaction.TotalAmt;

                                // The tax calculation mode, PrintStatus and EmailStatus are
                                // assigned with no checks, so these columns are filled on every
                                // exported row.
                                dr["GlobalTaxCalculation"] = Transaction.GlobalTaxCalculation;

                                if (Transaction.ShipMethodRef != null)
                                {
                                    if (Transaction.ShipMethodRef.name == null)
                                        dr["ShipMethod"] = string.Empty;
                                    else
                                        dr["ShipMethod"] = Transaction.ShipMethodRef.name;
                                }

                                // A missing tracking number becomes an empty string.
                                if (Transaction.TrackingNum == null)
                                    dr["TrackingNumber"] = string.Empty;
                                else
                                    dr["TrackingNumber"] = Transaction.TrackingNum;

                                dr["PrintStatus"] = Transaction.PrintStatus;

                                dr["EmailStatus"] = Transaction.EmailStatus;

                                // Only the address text of BillEmail is exported; a null BillEmail
                                // writes an empty string.
                                if (Transaction.BillEmail == null)
                                    dr["BillEmail"] = string.Empty;
                                else
                                    dr["BillEmail"] = Transaction.BillEmail.Address;

                                // A missing deposit account reference leaves the column DBNull; a
                                // reference without a name writes an empty string.
                                if (Transaction.DepositToAccountRef != null)
                                {
                                    if (Transaction.DepositToAccountRef.name == null)
                                        dr["DepositToAccountName"] = string.Empty;
                                    else
                                        dr["DepositToAccountName"] = Transaction.DepositToAccountRef.name;
                                }

                                // A zero balance is written as an empty string, in the same way as
                                // TotalAmt.
                                if (Transaction.Balance == decimal.Zero)
                                    dr["Balance"] = string.Empty;
                                else
                                    dr["Balance"] = Transaction.Balance;

                                // Only a true flag is written; false gives an empty cell, so blank
                                // here means tax was not applied after discount.
                                if (Transaction.ApplyTaxAfterDiscount == false)
                                    dr["ApplyTaxAfterDiscount"] = string.Empty;
                                else
                                    dr["ApplyTaxAfterDiscount"] = Transaction.ApplyTaxAfterDiscount;
                        
                                // now assign the details of the line items
                            
                                SalesItemLineDetail SalesItemLineDetail = new SalesItemLineDetail();
                                // These fresh detail instances, together with the
                                // SalesItemLineDetail just above, serve as the reference values
                                // for the ToString comparisons in the scan below.
                                GroupLineDetail GroupLineDetail = new GroupLineDetail();
                                DescriptionLineDetail DescriptionLineDetail = new DescriptionLineDetail();
                                DiscountLineDetail DiscountLineDetail = new DiscountLineDetail();
                                SubTotalLineDetail SubTotalLineDetail1 = new SubTotalLineDetail();

                                lineIndex = nextLineIndex;

                                // Each pass either emits a row and breaks, or advances lineIndex;
                                // if the end of the array is reached with no match, the loop exits
                                // and the row for this i is discarded.
                                for (; lineIndex < Transaction.Line.Length; lineIndex++)
                                {
                                    // Id and SyncToken are written inside the scan rather than in
                                    // the header block above, so each emitted row receives them
                                    // before any branch adds it.
                                    if (Transaction.Id == null)
                                        dr["Id"] = string.Empty;
                                    else
                                        dr["Id"] = Transaction.Id;

                                    if (Transaction.SyncToken == null)
                                        dr["SyncToken"] = string.Empty;
                                    else
                                        dr["SyncToken"] = Transaction.SyncToken;

                                    if (Transaction.Line[lineIndex].AnyIntuitObject.ToString() == SalesItemLineDetail.ToString())
                                    {
                                        // Moving nextLineIndex past the consumed item makes the
                                        // next outer iteration begin its scan after it, so that
                                        // item is not written twice.
                                        nextLineIndex = lineIndex + 1;
                                        if (Transaction.Line[lineIndex].Description == null)
                                            dr["LineDescription"] = string.Empty;
                                        else
                                            dr["LineDescription"] = Transaction.Line[lineIndex].Description;

                                        if (Transaction.Line[lineIndex].Amount == decimal.Zero)
                                            dr["LineAmount"] = string.Empty;
                                        else
                                            dr["LineAmount"] = Transaction.Line[lineIndex].Amount;


                                        if (Transaction.Line[lineIndex].DetailType.ToString() == null)
                                            dr["LineDetailType"] = string.Empty;
                                        else
                                            dr["LineDetailType"] = Transaction.Line[lineIndex].DetailType;


                                        // The detail is copied into a throwaway Line and cast
                                        // back; the cast relies on the type test above having
                                        // matched, and a mismatch would throw
                                        // InvalidCastException, which the catch turns into a
                                        // dropped line.
                                        Intuit.Ipp.Data.Line line1 = new Intuit.Ipp.Data.Line();
                                        line1.AnyIntuitObject = Transaction.Line[lineIndex].AnyIntuitObject;
                                        SalesItemLineDetail = new SalesItemLineDetail();
                                        SalesItemLineDetail = (SalesItemLineDetail)line1.AnyIntuitObject;

                                        // Item and class columns are written only when their
                                        // references exist; a reference without a name gives an
                                        // empty string.
                                        if (SalesItemLineDetail.ItemRef != null)
                                        {
                                            if (SalesItemLineDetail.ItemRef.name == null)
                                                dr["LineSalesItemName"] = string.Empty;
                                            else
                                                dr["LineSalesItemName"] = SalesItemLineDetail.ItemRef.name;
                                        }


                                        if (SalesItemLineDetail.ClassRef != null)
                                        {
                                            if (SalesItemLineDetail.ClassRef.name == null)
                                                dr["LineSalesItemClass"] = string.Empty;
                                            else
                                                dr["LineSalesItemClass"] = SalesItemLineDetail.ClassRef.name;
                                        }

                                        // If the detail's AnyIntuitObject is null, ToString
                                        // throws, the empty catch absorbs it and the unit price
                                        // column stays DBNull; otherwise the column holds that
                                        // object's ToString text.
                                        try
                                        {
                                            if (SalesItemLineDetail.AnyIntuitObject.ToString() == null)
                                                dr["LineSalesItemUnitPrice"] = string.Empty;
                                            else
                                                dr["LineSalesItemUnitPrice"] = SalesItemLineDetail.AnyIntuitObject.ToString();
                                        }
                                        catch { }

                                        // The three markup columns are filled only when MarkupInfo
                                        // exists; a zero percent is written as an empty string.
                                        if (SalesItemLineDetail.MarkupInfo != null)
                                        {
                                            if (SalesItemLineDetail.MarkupInfo.Percent == decimal.Zero)
                                                dr["LineSalesMarkupInfoPerc"] = string.Empty;
                                            else
                                                dr["LineSalesMarkupInfoPerc"] = SalesItemLineDetail.MarkupInfo.Percent;

                                            if (SalesItemLineDetail.MarkupInfo.PriceLevelRef == null)
                                                dr["LineSalesMarkupInfoPriceLvlRef"] = string.Empty;
                                            else
                                                dr["LineSalesMarkupInfoPriceLvlRef"] = SalesItemLineDetail.MarkupInfo.PriceLevelRef;

                                            // The null test on the reference comes first, so the
                                            // || short-circuit prevents reading name from a
                                            // missing reference.
                                            if (SalesItemLineDetail.MarkupInfo.MarkUpIncomeAccountRef == null || SalesItemLineDetail.MarkupInfo.MarkUpIncomeAccountRef.name == null)
                                                dr["LineSalesMarkupAccRefName"] = string.Empty;
                                            else
                                                dr["LineSalesMarkupAccRefName"] = SalesItemLineDetail.MarkupInfo.MarkUpIncomeAccountRef.name;
                                        }

                                        // Here the quantity is always stored as text, zero
                                        // included, while the group sub-line branch below writes
                                        // an empty string for a zero quantity.
                                        if (SalesItemLineDetail.Qty.ToString() == null)
                                            dr["LineSalesItemQty"] = string.Empty;
                                        else
                                            dr["LineSalesItemQty"] = SalesItemLineDetail.Qty.ToString();

                                        if (SalesItemLineDetail.ItemAccountRef != null)
                                        {
                                            if (SalesItemLineDetail.ItemAccountRef.name == null)
                                                dr["LineSalesItemAccountRef"] = string.Empty;
                                            else
                                                dr["LineSalesItemAccountRef"] = SalesItemLineDetail.ItemAccountRef.name;
                                        }

                                        // As in the receipt-level tax block, the tax code column
                                        // takes the reference's Value.
                                        if(SalesItemLineDetail.TaxCodeRef != null)
                                        {
                                            if (SalesItemLineDetail.TaxCodeRef.Value == null)
                                                dr["LineSalesItemTaxCodeRef"] = string.Empty;
                                            else
                                                dr["LineSalesItemTaxCodeRef"] = SalesItemLineDetail.TaxCodeRef.Value;
                                        }

                                        if (SalesItemLineDetail.TaxClassificationRef != null)
                                        {
                                            if (SalesItemLineDetail.TaxClassificationRef.name == null)
                                                dr["LineSalesItemTaxClassificationRef"] = string.Empty;
                                            else
                                                dr["LineSalesItemTaxClassificationRef"] = SalesItemLineDetail.TaxClassificationRef.name;
                                        }

                                        // ServiceDateSpecified decides whether a service date
                                        // exists; without it the column is an empty string, even
                                        // though ServiceDate itself still holds a value.
                                        if (!SalesItemLineDetail.ServiceDateSpecified) 
                                            dr["LineSalesItemServiceDate"] = string.Empty;
                                        else
                                            dr["LineSalesItemServiceDate"] = SalesItemLineDetail.ServiceDate;

                                        // Zero tax-inclusive amounts, discount rates and discount
                                        // amounts are each written as empty strings, so a blank
                                        // means zero or absent.
                                        if (SalesItemLineDetail.TaxInclusiveAmt == decimal.Zero)
                                            dr["LineSalesItemTaxInclusiveAmt"] = string.Empty;
                                        else
                                            dr["LineSalesItemTaxInclusiveAmt"] = SalesItemLineDetail.TaxInclusiveAmt;

                                        if (SalesItemLineDetail.DiscountRate == decimal.Zero)
                                            dr["LineSalesItemDiscountRate"] = string.Empty;
                                        else
                                            dr["LineSalesItemDiscountRate"] = SalesItemLineDetail.DiscountRate;

                                        if (SalesItemLineDetail.DiscountAmt == decimal.Zero)
                                            dr["LineSalesItemDiscountAmt"] = string.Empty;
                                        else
                                            dr["LineSalesItemDiscountAmt"] = SalesItemLineDetail.DiscountAmt;


                                        // Rows.Add(dr) attaches this row object to the table;
                                        // break then ends the scan, so each i yields at most one
                                        // sales-item row.
                                        order.Rows.Add(dr);
                                        break;
                                    }

                                    // this is the situation where there are sub lines
                                    if (Transaction.Line[i].AnyIntuitObject.ToString() == GroupLineDetail.ToString())
                                    {
                                        // Detail type, description and amount come from the group
                                        // line itself, not from its sub-lines.
                                        if (Transaction.Line[i].DetailType.ToString() == null)
                                            dr["LineDetailType"] = string.Empty;
                                        else
                                            dr["LineDetailType"] = Transaction.Line[i].DetailType;

                                        if (Transaction.Line[i].Description == null)
                                            dr["LineDescription"] = string.Empty;
                                        else
                                            dr["LineDescription"] = Transaction.Line[i].Description;

                                        if (Transaction.Line[i].Amount == decimal.Zero)
                                            dr["LineAmount"] = string.Empty;
                                        else
                                            dr["LineAmount"] = Transaction.Line[i].Amount;

                                        Intuit.Ipp.Data.Line line2 = new Intuit.Ipp.Data.Line();
                                        line2.AnyIntuitObject = Transaction.Line[i].AnyIntuitObject;
                                        GroupLineDetail = new GroupLineDetail();
                                        GroupLineDetail = (GroupLineDetail)line2.AnyIntuitObject;

                                        // GroupItemRef is dereferenced without a null check; a
                                        // null reference throws here, before any sub-line row is
                                        // added, and the catch drops the whole group.
                                        if (GroupLineDetail.GroupItemRef.name == null)
                                            dr["LineGroupItemRefName"] = string.Empty;
                                        else
                                            dr["LineGroupItemRefName"] = GroupLineDetail.GroupItemRef.name;

                                        // A zero group quantity is written as an empty string.
                                        if (GroupLineDetail.Quantity == decimal.Zero)
                                            dr["LineGroupQuantity"] = string.Empty;
                                        else
                                            dr["LineGroupQuantity"] = GroupLineDetail.Quantity;

                                        // A null sub-line array makes the foreach throw, dropping
                                        // the group. Each sub-line is cast to SalesItemLineDetail;
                                        // a sub-line of another kind throws, ending the group
                                        // early while keeping rows already added for earlier
                                        // sub-lines.
                                        foreach(Intuit.Ipp.Data.Line line in GroupLineDetail.Line)
                                        {
                                            // Every sub-line writes into the same dr, so a column
                                            // a later sub-line does not set, for example when its
                                            // ItemRef is null, keeps the previous sub-line's
                                            // value.
                                            SalesItemLineDetail = new SalesItemLineDetail();
                                            SalesItemLineDetail = (SalesItemLineDetail)line.AnyIntuitObject;

                                            if (SalesItemLineDetail.ItemRef != null)
                                            {
                                                if (SalesItemLineDetail.ItemRef.name == null)
                                                    dr["LineSalesItemName"] = string.Empty;
                                                else
                                                    dr["LineSalesItemName"] = SalesItemLineDetail.ItemRef.name;
                                            }


                                            if (SalesItemLineDetail.ClassRef != null)
                                            {
                                                if (SalesItemLineDetail.ClassRef.name == null)
                                                    dr["LineSalesItemClass"] = string.Empty;
                                                else
                                                    dr["LineSalesItemClass"] = SalesItemLineDetail.ClassRef.name;
                                            }

                                            try
                                            {
                                                if (SalesItemLineDetail.AnyIntuitObject.ToString() == null)
                                                    dr["LineSalesItemUnitPrice"] = string.Empty;
                                                else
                                                    dr["LineSalesItemUnitPrice"] = SalesItemLineDetail.AnyIntuitObject.ToString();
                                            }
                                            catch { }

                                            if (SalesItemLineDetail.MarkupInfo != null)
                                            {
                                                if (SalesItemLineDetail.MarkupInfo.Percent == decimal.Zero)
                                                    dr["LineSalesMarkupInfoPerc"] = string.Empty;
                                                else
                                                    dr["LineSalesMarkupInfoPerc"] = SalesItemLineDetail.MarkupInfo.Percent;

                                                if (SalesItemLineDetail.MarkupInfo.PriceLevelRef == null)
                                                    dr["LineSalesMarkupInfoPriceLvlRef"] = string.Empty;
                                                else
                                                    dr["LineSalesMarkupInfoPriceLvlRef"] = SalesItemLineDetail.MarkupInfo.PriceLevelRef;

                                                if (SalesItemLineDetail.MarkupInfo.MarkUpIncomeAccountRef == null || SalesItemLineDetail.MarkupInfo.MarkUpIncomeAccountRef.name == null)
                                                    dr["LineSalesMarkupAccRefName"] = string.Empty;
                                                else
                                                    dr["LineSalesMarkupAccRefName"] = SalesItemLineDetail.MarkupInfo.MarkUpIncomeAccountRef.name;
                                            }

                                            // Unlike the plain sales-item branch, a zero quantity
                                            // here is written as an empty string.
                                            if (SalesItemLineDetail.Qty == decimal.Zero)
                                                dr["LineSalesItemQty"] = string.Empty;
                                            else
                                                dr["LineSalesItemQty"] = SalesItemLineDetail.Qty;

                                            if (SalesItemLineDetail.ItemAccountRef != null)
                                            {
                                                if (SalesItemLineDetail.ItemAccountRef.name == null)
                                                    dr["LineSalesItemAccountRef"] = string.Empty;
                                                else
                                                    dr["LineSalesItemAccountRef"] = SalesItemLineDetail.ItemAccountRef.name;
                                            }

                                            if (SalesItemLineDetail.TaxCodeRef != null)
                                            {
                                                if (SalesItemLineDetail.TaxCodeRef.Value == null)
                                                    dr["LineSalesItemTaxCodeRef"] = string.Empty;
                                                else
                                                    dr["LineSalesItemTaxCodeRef"] = SalesItemLineDetail.TaxCodeRef.Value;
                                            }

                                            if (SalesItemLineDetail.TaxClassificationRef != null)
                                            {
                                                if (SalesItemLineDetail.TaxClassificationRef.name == null)
                                                    dr["LineSalesItemTaxClassificationRef"] = string.Empty;
                                                else
                                                    dr["LineSalesItemTaxClassificationRef"] = SalesItemLineDetail.TaxClassificationRef.name;
                                            }


                                            // The service date follows the same
                                            // ServiceDateSpecified rule as for plain sales-item
                                            // lines.
                                            if (!SalesItemLineDetail.ServiceDateSpecified)
                                                dr["LineSalesItemServiceDate"] = string.Empty;
                                            else
                                                dr["LineSalesItemServiceDate"] = SalesItemLineDetail.ServiceDate;

                                            if (SalesItemLineDetail.TaxInclusiveAmt == decimal.Zero)
                                                dr["LineSalesItemTaxInclusiveAmt"] = string.Empty;
                                            else
                                                dr["LineSalesItemTaxInclusiveAmt"] = SalesItemLineDetail.TaxInclusiveAmt;

                                            if (SalesItemLineDetail.DiscountRate == decimal.Zero)
                                                dr["LineSalesItemDiscountRate"] = string.Empty;
                                            else
                                                dr["LineSalesItemDiscountRate"] = SalesItemLineDetail.DiscountRate;

                                            if (SalesItemLineDetail.DiscountAmt == decimal.Zero)
                                                dr["LineSalesItemDiscountAmt"] = string.Empty;
                                            else
                                                dr["LineSalesItemDiscountAmt"] = SalesItemLineDetail.DiscountAmt;


                                            // Rows.Add(dr.ItemArray) adds a new row built from the
                                            // current values, so dr itself stays detached and can
                                            // be refilled for the next sub-line; adding dr
                                            // directly a second time would throw ArgumentException
                                            // because it would already belong to the table.
                                            order.Rows.Add(dr.ItemArray);
                                        }

                                        // A group with an empty sub-line array adds no rows but
                                        // still moves nextLineIndex past the group.
                                        nextLineIndex = lineIndex + 1;
                                        break;
                                    }


                                    // this is the situation where there are description lines
                                    if (Transaction.Line[i].AnyIntuitObject.ToString() == DescriptionLineDetail.ToString())
                                    {
                                        if (Transaction.Line[i].DetailType.ToString() == null)
                                            dr["LineDetailType"] = string.Empty;
                                        else
                                            dr["LineDetailType"] = Transaction.Line[i].DetailType;

                                        if (Transaction.Line[i].Description == null)
                                            dr["LineDescription"] = string.Empty;
                                        else
                                            dr["LineDescription"] = Transaction.Line[i].Description;

                                        if (Transaction.Line[i].Amount == decimal.Zero)
                                            dr["LineAmount"] = string.Empty;
                                        else
                                            dr["LineAmount"] = Transaction.Line[i].Amount;


                                        Intuit.Ipp.Data.Line line3 = new Intuit.Ipp.Data.Line();
                                        line3.AnyIntuitObject = Transaction.Line[i].AnyIntuitObject;
                                        DescriptionLineDetail = new DescriptionLineDetail();
                                        DescriptionLineDetail = (DescriptionLineDetail)line3.AnyIntuitObject;

                                        // The Date part is taken, so the time of day is dropped
                                        // here, whereas the sales-item branches store the
                                        // ServiceDate value unchanged.
                                        if (!DescriptionLineDetail.ServiceDateSpecified)
                                            dr["LineSalesItemServiceDate"] = string.Empty;
                                        else
                                            dr["LineSalesItemServiceDate"] = DescriptionLineDetail.ServiceDate.Date;

                                        // For description lines the tax code column takes the
                                        // reference's name, while the sales-item branches take its
                                        // Value.
                                        if (DescriptionLineDetail.TaxCodeRef != null)
                                        {
                                            if (DescriptionLineDetail.TaxCodeRef.name == null)
                                                dr["LineSalesItemTaxCodeRef"] = string.Empty;
                                            else
                                                dr["LineSalesItemTaxCodeRef"] = DescriptionLineDetail.TaxCodeRef.name;
                                        }

                                        // The row is added directly because a description line
                                        // adds only one row.
                                        nextLineIndex = lineIndex + 1;
                                        order.Rows.Add(dr);
                                        break;
                                    }


                                    // this is the situation where there are discount lines
                                    if (Transaction.Line[i].AnyIntuitObject.ToString() == DiscountLineDetail.ToString())
                                    {
                                        if (Transaction.Line[i].DetailType.ToString() == null)
                                            dr["LineDetailType"] = string.Empty;
                                        else
                                            dr["LineDetailType"] = Transaction.Line[i].DetailType;

                                        if (Transaction.Line[i].Description == null)
                                            dr["LineDescription"] = string.Empty;
                                        else
                                            dr["LineDescription"] = Transaction.Line[i].Description;

                                        if (Transaction.Line[i].Amount == decimal.Zero)
                                            dr["LineAmount"] = string.Empty;
                                        else
                                            dr["LineAmount"] = Transaction.Line[i].Amount;


                                        Intuit.Ipp.Data.Line line4 = new Intuit.Ipp.Data.Line();
                                        line4.AnyIntuitObject = Transaction.Line[i].AnyIntuitObject;
                                        DiscountLineDetail = new DiscountLineDetail();
                                        DiscountLineDetail = (DiscountLineDetail)line4.AnyIntuitObject;

                                        // Only a percent-based discount writes a value; false
                                        // gives an empty cell.
                                        if (!DiscountLineDetail.PercentBased)
                                            dr["LineDiscountPercentBased"] = string.Empty;
                                        else
                                            dr["LineDiscountPercentBased"] = DiscountLineDetail.PercentBased;

                                        // A zero discount percent is written as an empty string.
                                        if (DiscountLineDetail.DiscountPercent == decimal.Zero)
                                            dr["LineDiscountPercent"] = string.Empty;
                                        else
                                            dr["LineDiscountPercent"] = DiscountLineDetail.DiscountPercent;

                                        // A missing discount account or discount reference writes
                                        // an empty string; when a reference exists, its name is
                                        // exported.
                                        if (DiscountLineDetail.DiscountAccountRef == null)
                                            dr["LineDiscountAccountRefName"] = string.Empty;
                                        else
                                            dr["LineDiscountAccountRefName"] = DiscountLineDetail.DiscountAccountRef.name;

                                        if (DiscountLineDetail.DiscountRef == null)
                                            dr["LineDiscountRefName"] = string.Empty;
                                        else
                                            dr["LineDiscountRefName"] = DiscountLineDetail.DiscountRef.name;

                                        nextLineIndex = lineIndex + 1;
                                        order.Rows.Add(dr);
                                        break;
                                    }

                                    // this is the situation where there are subtotal lines
                                    if (Transaction.Line[i].AnyIntuitObject.ToString() == SubTotalLineDetail1.ToString())
                                    {
                                        if (Transaction.Line[i].DetailType.ToString() == null)
                                            dr["LineDetailType"] = string.Empty;
                                        else
                                            dr["LineDetailType"] = Transaction.Line[i].DetailType;

                                        if (Transaction.Line[i].Description == null)
                                            dr["LineDescription"] = string.Empty;
                                        else
                                            dr["LineDescription"] = Transaction.Line[i].Description;

                                        if (Transaction.Line[i].Amount == decimal.Zero)
                                            dr["LineAmount"] = string.Empty;
                                        else
                                            dr["LineAmount"] = Transaction.Line[i].Amount;


                                        Intuit.Ipp.Data.Line line5 = new Intuit.Ipp.Data.Line();
                                        line5.AnyIntuitObject = Transaction.Line[i].AnyIntuitObject;
                                        SubTotalLineDetail subTotalDetail = new SubTotalLineDetail();
                                        subTotalDetail = (SubTotalLineDetail)line5.AnyIntuitObject;

                                        if (subTotalDetail.ItemRef != null)
                                        {
                                            if (subTotalDetail.ItemRef.name == null)
                                                dr["LineSalesItemName"] = string.Empty;
                                            else
                                                dr["LineSalesItemName"] = subTotalDetail.ItemRef.name;
                                        }

                                        nextLineIndex = lineIndex + 1;
                                        order.Rows.Add(dr);
                                        break;
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
            }

            // The table name is set after filling; it does not change any rows and only labels the
            // table, for example when it is written to XML or placed in a DataSet.
            order.TableName = "SalesReceipt";

            // The caller receives the filled table; its rows are still in the Added state, as no
            // AcceptChanges call follows.
            return order;

        }

    }
}
