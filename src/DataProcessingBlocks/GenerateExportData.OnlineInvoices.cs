/*
 * Flattens a collection of Invoice objects from the Intuit.Ipp.Data library into one string-typed
 * DataTable named "Invoice". Each exported invoice line gets one row, and each component of a
 * group line gets one row. The method first builds the full column set. It then walks each
 * invoice's Line array, filling a fresh DataRow with the invoice header fields for every line and
 * adding the line fields that fit the line's detail type. Line kinds are told apart by comparing
 * the ToString text of a line's detail object with that of newly made detail objects. A cursor,
 * tsJE, is shared across the lines of one invoice and decides which line the inner scan writes
 * next. Failures inside a line are swallowed, so a malformed line drops out without stopping the
 * export.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using Intuit.Ipp.Data;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Builds and returns a new table on each call and keeps no state between calls. A null
        /// Invoicedata throws from the foreach, because that loop sits outside every try block. An
        /// empty collection yields the full column set, no rows, and the name "Invoice". Each
        /// invoice adds zero or more rows: none when its Line array is null or holds only subtotal
        /// lines.
        /// </summary>
        public DataTable CreateOnlineInvoiceDataTable(ReadOnlyCollection<Invoice> Invoicedata)
        {
            // Columns are added by name only, so each one gets the default type string. Every
            // later assignment lands in a string column. Any column never assigned for a given row
            // holds DBNull.
            var table = new DataTable();
            // Runs while the table has no rows, so there is nothing to commit. Rows added later by
            // Rows.Add are still in the Added state when the table is returned.
            table.AcceptChanges();
            // The row writers below look columns up by these exact names, including the space in
            // "Private Note". Renaming a column here means changing every matching indexer in the
            // loop, or the assignment throws for an unknown column and the line is lost in the
            // outer catch.
            table.Columns.Add("Id");
            table.Columns.Add("SyncToken");

            table.Columns.Add("CreateTime");

            table.Columns.Add("LastUpdatedTime");

            table.Columns.Add("DocNumber");

            table.Columns.Add("TxnDate");


            // Filled from the first three entries of the invoice's CustomField array, in order,
            // through the tsI index in the loop.
            table.Columns.Add("CustomField1");

            table.Columns.Add("CustomField2");

            table.Columns.Add("CustomField3");
            table.Columns.Add("Department");

            table.Columns.Add("Currency");

            table.Columns.Add("ExchangeRate");

            table.Columns.Add("Private Note");

            // The Line... columns are shared by every line kind. Sales-item lines, group
            // components, description, discount and subtotal lines each write only the subset that
            // applies to them, and the rest of a fresh row stays DBNull.
            table.Columns.Add("LineDetailType");

            table.Columns.Add("LineDescription");
            table.Columns.Add("LineAmount");

            table.Columns.Add("LineSalesItemName");

            table.Columns.Add("LineSalesItemClass");

            table.Columns.Add("LineSalesItemUnitPrice");

            table.Columns.Add("LineSalesMarkupInfoPerc");

            table.Columns.Add("LineSalesMarkupInfoPriceLvlRef");

            table.Columns.Add("LineSalesMarkupAccRefName");
            table.Columns.Add("LineSalesItemQty");

            table.Columns.Add("LineSalesItemAccountRef");

            table.Columns.Add("LineSalesItemTaxCodeRef");

            table.Columns.Add("LineSalesItemTaxClassificationRef");

            table.Columns.Add("LineSalesItemServiceDate");

            table.Columns.Add("LineSalesItemTaxInclusiveAmt");

            table.Columns.Add("LineSalesItemDiscountRate");
            table.Columns.Add("LineSalesItemDiscountAmt");
            table.Columns.Add("LineGroupItemRefName");
            table.Columns.Add("LineGroupQuantity");
            table.Columns.Add("LineDiscountPercentBased");
            table.Columns.Add("LineDiscountPercent");
            table.Columns.Add("LineDiscountAccountRefName");
            table.Columns.Add("LineDiscountRefName");

            // Transaction-level tax columns come from TxnTaxDetail and repeat unchanged on every
            // row of the same invoice.
            table.Columns.Add("TxnTaxCodeRefName");

            table.Columns.Add("TotalTax");

            table.Columns.Add("TaxLineAmount");

            table.Columns.Add("TaxLineDetailType");

            table.Columns.Add("CustomerName");
            table.Columns.Add("CustomerMemo");

            // The twelve bill-address columns, like the twelve ship-address columns after them,
            // mirror the address object's fields one for one.
            table.Columns.Add("BillAddrLine1");
            table.Columns.Add("BillAddrLine2");
            table.Columns.Add("BillAddrLine3");
            table.Columns.Add("BillAddrCity");
            table.Columns.Add("BillAddrCountry");
            table.Columns.Add("BillAddrSubDivisionCode");
            table.Columns.Add("BillAddrPostalCode");
            table.Columns.Add("BillAddrNote");
            table.Columns.Add("BillAddrLine4");
            table.Columns.Add("BillAddrLine5");
            table.Columns.Add("BillAddrLat");
            table.Columns.Add("BillAddrLong");

            table.Columns.Add("ShipAddrLine1");
            table.Columns.Add("ShipAddrLine2");
            table.Columns.Add("ShipAddrLine3");
            table.Columns.Add("ShipAddrCity");
            table.Columns.Add("ShipAddrCountry");
            table.Columns.Add("ShipAddrSubDivisionCode");
            table.Columns.Add("ShipAddrPostalCode");
            table.Columns.Add("ShipAddrNote");
            table.Columns.Add("ShipAddrLine4");
            table.Columns.Add("ShipAddrLine5");
            table.Columns.Add("ShipAddrLat");
            table.Columns.Add("ShipAddrLong");

            table.Columns.Add("SalesTermRefName");

            table.Columns.Add("GlobalTaxCalculation");

            table.Columns.Add("ShipMethod");

            table.Columns.Add("TrackingNumber");

            table.Columns.Add("PrintStatus");

            table.Columns.Add("EmailStatus");

            table.Columns.Add("BillEmail");

            table.Columns.Add("DepositToAccount");

            table.Columns.Add("DueDate");

            table.Columns.Add("Balance");

            table.Columns.Add("Deposit");
            // Rows are added in invoice order. Within an invoice they follow the order in which
            // the inner scan settles on lines.
            foreach (var item in Invoicedata)
            {
                // Used only for its ToString text. A line whose detail object prints the same text
                // is treated as a subtotal line and skipped at the top of each pass. With the
                // default object.ToString, that text is the type's full name.
                var ItemtsUDLD = new SubTotalLineDetail();
                // Scan cursor shared by all lines of this invoice. Each time a branch adds a row,
                // the cursor moves to one past the position the inner scan stopped on, so the next
                // pass starts scanning after it. It resets to 0 for each invoice.
                int tsJE = 0;
                // Index into TxnTaxDetail.TaxLine that is never changed. Only the first tax line
                // is exported, and its amount and detail type repeat on every row of the invoice.
                int tsTL = 0;
                // An invoice with a null Line array contributes no rows at all, not even a
                // header-only row.
                if (item.Line != null)
                {
                    // Each pass starts a fresh row. Which line's detail goes into that row is
                    // decided by the tsJE scan below, not by lineIndx alone.
                    for (int lineIndx = 0; lineIndx < item.Line.Length; lineIndx++)
                    {
                        // Position in the CustomField array. It resets for each line, so every row
                        // of an invoice reads the same first three custom fields.
                        int tsI = 0;
                        // Created from the table's schema but not attached until Rows.Add. Every
                        // column starts as DBNull, which is how an unwritten field is exported.
                        var toSave = table.NewRow();

                        // Any exception while this row is being filled lands in the empty catch
                        // below. The line then gets no row, tsJE keeps its value (a sales-item line has
                        // already moved it past itself), and the loop goes on with the next line. Group
                        // component rows added before the exception stay in the table. A null MetaData,
                        // an empty TaxLine array, or a null GroupItemRef each end the line this way.
                        try
                        {
                            // Skips subtotal lines using the sample's ToString text. A line whose
                            // AnyIntuitObject is null throws on ToString here, lands in the outer
                            // catch and gets no row.
                            if (item.Line[lineIndx].AnyIntuitObject.ToString() != ItemtsUDLD.ToString())
                            {
                                // The header fields from here down to Deposit are recomputed for
                                // every line, so each row of an invoice repeats the same
                                // invoice-level values. A null string becomes an empty string,
                                // which exports differently from the DBNull left in unwritten
                                // columns.
                                if (item.Id == null)
                                {
                                    toSave["Id"] = string.Empty;
                                }
                                else
                                {
                                    toSave["Id"] = item.Id;
                                }
                                if (item.SyncToken == null)
                                {
                                    toSave["SyncToken"] = string.Empty;
                                }
                                else
                                {
                                    toSave["SyncToken"] = item.SyncToken;
                                }
                                // CreateTime and LastUpdatedTime are assigned as they come and
                                // stored in their string columns.
                                var Createdtxt = item.MetaData.CreateTime;
                                toSave["CreateTime"] = item.MetaData.CreateTime;
                                var Lastupdatedtime = item.MetaData.LastUpdatedTime;
                                toSave["LastUpdatedTime"] = item.MetaData.LastUpdatedTime;

                                if (item.DocNumber == null)
                                {
                                    toSave["DocNumber"] = string.Empty;
                                }
                                else
                                {
                                    toSave["DocNumber"] = item.DocNumber;
                                }

                                // TxnDate and, further down, DueDate are written with no null or
                                // "specified" check.
                                var txnDate = item.TxnDate;
                                toSave["TxnDate"] = item.TxnDate;

                                // When CustomField is null, all three custom-field columns stay
                                // DBNull. When it is present but empty, each indexer below throws,
                                // and its own catch leaves that column DBNull.
                                if (item.CustomField != null)
                                {
                                    // Each of the three blocks reads CustomField[tsI] and advances
                                    // tsI only after a successful write. For example, with two
                                    // entries, CustomField1 and CustomField2 get entries 0 and 1;
                                    // the third read at index 2 throws, and CustomField3 stays
                                    // DBNull. These failures never reach the outer catch, so the
                                    // line keeps its row.
                                    try
                                    {
                                        if (item.CustomField[tsI].AnyIntuitObject == null)
                                        {
                                            toSave["CustomField1"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["CustomField1"] = item.CustomField[tsI].AnyIntuitObject.ToString();
                                        }

                                        // Advanced only after the column was written. If the read
                                        // above throws, tsI stays put and the next block retries
                                        // the same index.
                                        tsI++;
                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        if (item.CustomField[tsI].AnyIntuitObject == null)
                                        {
                                            toSave["CustomField2"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["CustomField2"] = item.CustomField[tsI].AnyIntuitObject.ToString();
                                        }

                                        tsI++;
                                    }
                                    catch
                                    {

                                    }
                                    // No increment follows, since this is the last of the three
                                    // reads. Entries past the third are not exported.
                                    try
                                    {
                                        if (item.CustomField[tsI].AnyIntuitObject == null)
                                        {
                                            toSave["CustomField3"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["CustomField3"] = item.CustomField[tsI].AnyIntuitObject.ToString();
                                        }

                                    }
                                    catch
                                    {

                                    }
                                }

                                // A null reference object leaves its column DBNull, while a
                                // present reference with a null name writes an empty string. The
                                // same pattern repeats for currency, customer, customer memo, ship
                                // method and deposit account.
                                if (item.DepartmentRef != null)
                                {
                                    if (item.DepartmentRef.name == null)
                                    {
                                        toSave["Department"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["Department"] = item.DepartmentRef.name;
                                    }
                                }

                                if (item.CurrencyRef != null)
                                {
                                    if (item.CurrencyRef.name == null)
                                    {
                                        toSave["Currency"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["Currency"] = item.CurrencyRef.name;
                                    }
                                }

                                var Existrate = item.ExchangeRate;
                                // ExchangeRate is turned into text by its own ToString before
                                // assignment. Most other numeric fields are assigned as values and
                                // converted by their string column.
                                toSave["ExchangeRate"] = item.ExchangeRate.ToString();

                                if (item.PrivateNote == null)
                                {
                                    toSave["Private Note"] = string.Empty;
                                }
                                else
                                {
                                    toSave["Private Note"] = item.PrivateNote;
                                }

                                // With no TxnTaxDetail, all four tax columns stay DBNull for every
                                // row of the invoice.
                                if (item.TxnTaxDetail != null)
                                {
                                    if (item.TxnTaxDetail.TxnTaxCodeRef == null)
                                    {
                                        toSave["TxnTaxCodeRefName"] = string.Empty;
                                    }
                                    else
                                    {
                                        // Writes the tax code reference's Value, not its name,
                                        // even though the column is called TxnTaxCodeRefName.
                                        toSave["TxnTaxCodeRefName"] = item.TxnTaxDetail.TxnTaxCodeRef.Value;
                                    }

                                    // Both branches store the same amount, so a zero total exports
                                    // as 0. The line-level amounts further down write an empty
                                    // string for zero instead.
                                    if (item.TxnTaxDetail.TotalTax == 0)
                                    {
                                        toSave["TotalTax"] = 0;
                                    }
                                    else
                                    {
                                        toSave["TotalTax"] = item.TxnTaxDetail.TotalTax;
                                    }

                                    if (item.TxnTaxDetail.TaxLine != null)
                                    {
                                        // Reads only entry tsTL, which is always 0. TaxLineAmount,
                                        // like TotalTax, exports a zero amount as 0 rather than
                                        // empty.
                                        if (item.TxnTaxDetail.TaxLine[tsTL].Amount == 0)
                                        {
                                            toSave["TaxLineAmount"] = 0;
                                        }
                                        else
                                        {
                                            toSave["TaxLineAmount"] = item.TxnTaxDetail.TaxLine[tsTL].Amount;
                                        }
                                        var DTException = item.TxnTaxDetail.TaxLine[tsTL].DetailType;
                                        toSave["TaxLineDetailType"] = item.TxnTaxDetail.TaxLine[tsTL].DetailType;
                                    }
                                }

                                if (item.CustomerRef != null)
                                {
                                    if (item.CustomerRef.name == null)
                                    {
                                        toSave["CustomerName"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["CustomerName"] = item.CustomerRef.name;
                                    }
                                }

                                if (item.CustomerMemo != null)
                                {
                                    if (item.CustomerMemo.Value == null)
                                    {
                                        toSave["CustomerMemo"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["CustomerMemo"] = item.CustomerMemo.Value;
                                    }
                                }

                                // Each address field maps null to an empty string. A null BillAddr
                                // leaves all twelve bill-address columns DBNull.
                                if (item.BillAddr != null)
                                {
                                    if (item.BillAddr.Line1 == null)
                                    {
                                        toSave["BillAddrLine1"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["BillAddrLine1"] = item.BillAddr.Line1;
                                    }

                                    if (item.BillAddr.Line2 == null)
                                    {
                                        toSave["BillAddrLine2"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["BillAddrLine2"] = item.BillAddr.Line2;
                                    }

                                    if (item.BillAddr.Line3 == null)
                                    {
                                        toSave["BillAddrLine3"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["BillAddrLine3"] = item.BillAddr.Line3;
                                    }


                                    if (item.BillAddr.City == null)
                                    {
                                        toSave["BillAddrCity"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["BillAddrCity"] = item.BillAddr.City;
                                    }

                                    if (item.BillAddr.Country == null)
                                    {
                                        toSave["BillAddrCountry"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["BillAddrCountry"] = item.BillAddr.Country;
                                    }

                                    if (item.BillAddr.CountrySubDivisionCode == null)
                                    {
                                        toSave["BillAddrSubDivisionCode"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["BillAddrSubDivisionCode"] = item.BillAddr.CountrySubDivisionCode;
                                    }


                                    if (item.BillAddr.PostalCode == null)
                                    {
                                        toSave["BillAddrPostalCode"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["BillAddrPostalCode"] = item.BillAddr.PostalCode;
                                    }

                                    if (item.BillAddr.Note == null)
                                    {
                                        toSave["BillAddrNote"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["BillAddrNote"] = item.BillAddr.Note;
                                    }

                                    if (item.BillAddr.Line4 == null)
                                    {
                                        toSave["BillAddrLine4"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["BillAddrLine4"] = item.BillAddr.Line4;
                                    }

                                    if (item.BillAddr.Line5 == null)
                                    {
                                        toSave["BillAddrLine5"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["BillAddrLine5"] = item.BillAddr.Line5;
                                    }

                                    // Lat and Long are copied as they come from the address
                                    // object, with only null replaced by an empty string.
                                    if (item.BillAddr.Lat == null)
                                    {
                                        toSave["BillAddrLat"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["BillAddrLat"] = item.BillAddr.Lat;
                                    }

                                    if (item.BillAddr.Long == null)
                                    {
                                        toSave["BillAddrLong"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["BillAddrLong"] = item.BillAddr.Long;
                                    }
                                }

                                // Same mapping as the bill address, field for field, into the
                                // ShipAddr columns.
                                if (item.ShipAddr != null)
                                {
                                    if (item.ShipAddr.Line1 == null)
                                    {
                                        toSave["ShipAddrLine1"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["ShipAddrLine1"] = item.ShipAddr.Line1;
                                    }

                                    if (item.ShipAddr.Line2 == null)
                                    {
                                        toSave["ShipAddrLine2"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["ShipAddrLine2"] = item.ShipAddr.Line2;
                                    }

                                    if (item.ShipAddr.Line3 == null)
                                    {
                                        toSave["ShipAddrLine3"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["ShipAddrLine3"] = item.ShipAddr.Line3;
                                    }


                                    if (item.ShipAddr.City == null)
                                    {
                                        toSave["ShipAddrCity"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["ShipAddrCity"] = item.ShipAddr.City;
                                    }

                                    if (item.ShipAddr.Country == null)
                                    {
                                        toSave["ShipAddrCountry"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["ShipAddrCountry"] = item.ShipAddr.Country;
                                    }

                                    if (item.ShipAddr.CountrySubDivisionCode == null)
                                    {
                                        toSave["ShipAddrSubDivisionCode"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["ShipAddrSubDivisionCode"] = item.ShipAddr.CountrySubDivisionCode;
                                    }


                                    if (item.ShipAddr.PostalCode == null)
                                    {
                                        toSave["ShipAddrPostalCode"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["ShipAddrPostalCode"] = item.ShipAddr.PostalCode;
                                    }

                                    if (item.ShipAddr.Note == null)
                                    {
                                        toSave["ShipAddrNote"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["ShipAddrNote"] = item.ShipAddr.Note;
                                    }

                                    if (item.ShipAddr.Line4 == null)
                                    {
                                        toSave["ShipAddrLine4"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["ShipAddrLine4"] = item.ShipAddr.Line4;
                                    }

                                    if (item.ShipAddr.Line5 == null)
                                    {
                                        toSave["ShipAddrLine5"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["ShipAddrLine5"] = item.ShipAddr.Line5;
                                    }

                                    if (item.ShipAddr.Lat == null)
                                    {
                                        toSave["ShipAddrLat"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["ShipAddrLat"] = item.ShipAddr.Lat;
                                    }

                                    if (item.ShipAddr.Long == null)
                                    {
                                        toSave["ShipAddrLong"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["ShipAddrLong"] = item.ShipAddr.Long;
                                    }
                                }

                                // Unlike the other references, a null SalesTermRef writes an empty
                                // string rather than leaving DBNull. A present one writes its name
                                // without a null check on name.
                                if (item.SalesTermRef == null)
                                {
                                    toSave["SalesTermRefName"] = string.Empty;
                                }
                                else
                                {
                                    toSave["SalesTermRefName"] = item.SalesTermRef.name;
                                }

                                // GlobalTaxCalculation, PrintStatus and EmailStatus are assigned
                                // with no null check and kept in their string columns.
                                var GlobalTaxCalConstant = item.GlobalTaxCalculation;
                                toSave["GlobalTaxCalculation"] = item.GlobalTaxCalculation;

                                if (item.ShipMethodRef != null)
                                {
                                    if (item.ShipMethodRef.name == null)
                                    {
                                        toSave["ShipMethod"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["ShipMethod"] = item.ShipMethodRef.name;
                                    }
                                }

                                if (item.TrackingNum == null)
                                {
                                    toSave["TrackingNumber"] = string.Empty;
                                }
                                else
                                {
                                    toSave["TrackingNumber"] = item.TrackingNum;
                                }

                                var PrintStatus = item.PrintStatus;
                                toSave["PrintStatus"] = item.PrintStatus;
                                var EmailStatus = item.EmailStatus;
                                toSave["EmailStatus"] = item.EmailStatus;

                                // A null BillEmail writes an empty string. Otherwise only its
                                // Address is exported.
                                if (item.BillEmail == null)
                                {
                                    toSave["BillEmail"] = string.Empty;
                                }
                                else
                                {
                                    toSave["BillEmail"] = item.BillEmail.Address;
                                }

                                if (item.DepositToAccountRef != null)
                                {
                                    if (item.DepositToAccountRef.name == null)
                                    {
                                        toSave["DepositToAccount"] = string.Empty;
                                    }
                                    else
                                    {
                                        toSave["DepositToAccount"] = item.DepositToAccountRef.name;
                                    }
                                }

                                var Convdudate = item.DueDate;
                                toSave["DueDate"] = item.DueDate;

                                // A zero Balance or Deposit is written as 0, exactly as any other
                                // amount, because both branches assign the same value.
                                if (item.Balance == 0)
                                {
                                    toSave["Balance"] = 0;
                                }
                                else
                                {
                                    toSave["Balance"] = item.Balance;
                                }

                                if (item.Deposit == 0)
                                {
                                    toSave["Deposit"] = 0;
                                }
                                else
                                {
                                    toSave["Deposit"] = item.Deposit;
                                }

                                // Sample objects used only for their ToString text when telling
                                // line kinds apart in the scan below. They are never filled or
                                // added to the table.
                                var IstsSIL = new SalesItemLineDetail();
                                var ItemtsUDLD1 = new SubTotalLineDetail();
                                var itemsUDDL = new DiscountLineDetail();
                                var tsItemGLD = new GroupLineDetail();
                                var itemsUGI = new DescriptionLineDetail();

                                // Scans forward from the cursor tsJE. At each position qty, the
                                // first test asks whether Line[qty] is a sales-item line; the
                                // later tests ask about Line[lineIndx], the outer line. A pass
                                // therefore writes either the next sales-item line at or after
                                // tsJE, or, at the first non-sales position, the outer line itself
                                // when it is a group, description or discount line. Every matching
                                // branch breaks. If nothing matches through the end of Line, the
                                // pass adds no row and tsJE is unchanged.
                                for (int qty = tsJE; qty < item.Line.Length; qty++)
                                {
                                    // Example with lines [sales A, discount D, subtotal S]. Pass 0
                                    // scans from 0, finds A, writes it, and sets tsJE to 1. Pass 1
                                    // scans from 1: Line[1] is not a sales line, but the outer
                                    // line D is a discount, so D is written and tsJE becomes 2.
                                    // Pass 2 is S, which is skipped at the top. Two rows result,
                                    // both carrying the same header values.
                                    if (item.Line[qty].AnyIntuitObject.ToString() == IstsSIL.ToString())
                                    {
                                        tsJE = qty + 1;
                                        // The line-level columns in this branch come from
                                        // Line[qty], the position the scan found, not from
                                        // Line[lineIndx].
                                        if (item.Line[qty].DetailType.ToString() == null)
                                        {
                                            toSave["LineDetailType"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineDetailType"] = item.Line[qty].DetailType;
                                        }

                                        if (item.Line[qty].Description == null)
                                        {
                                            toSave["LineDescription"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineDescription"] = item.Line[qty].Description;
                                        }

                                        // A zero line amount exports as an empty string. The
                                        // invoice-level Balance, Deposit and tax totals export 0
                                        // instead.
                                        if (item.Line[qty].Amount == 0)
                                        {
                                            toSave["LineAmount"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineAmount"] = item.Line[qty].Amount;
                                        }

                                        var lineitemsUSI = new Line();
                                        lineitemsUSI.AnyIntuitObject = item.Line[qty].AnyIntuitObject;
                                        var LastLineItemTsUSI = new SalesItemLineDetail();
                                        // Casts the detail object to SalesItemLineDetail. If the
                                        // detail matched only by ToString text without being that
                                        // type, the cast throws and the outer catch drops the
                                        // line, with tsJE already advanced.
                                        LastLineItemTsUSI = (SalesItemLineDetail)lineitemsUSI.AnyIntuitObject;

                                        // ItemRef and ClassRef follow the same rule as the header
                                        // references: a missing object leaves DBNull, and a
                                        // missing name writes an empty string.
                                        if (LastLineItemTsUSI.ItemRef != null)
                                        {
                                            if (LastLineItemTsUSI.ItemRef.name == null)
                                            {
                                                toSave["LineSalesItemName"] = string.Empty;
                                            }
                                            else
                                            {
                                                toSave["LineSalesItemName"] = LastLineItemTsUSI.ItemRef.name;
                                            }
                                        }

                                        if (LastLineItemTsUSI.ClassRef != null)
                                        {
                                            if (LastLineItemTsUSI.ClassRef.name == null)
                                            {
                                                toSave["LineSalesItemClass"] = string.Empty;
                                            }
                                            else
                                            {
                                                toSave["LineSalesItemClass"] = LastLineItemTsUSI.ClassRef.name;
                                            }
                                        }

                                        // The unit price is the text of the detail's own
                                        // AnyIntuitObject. If that object is null, ToString throws
                                        // here, and this inner catch leaves the column DBNull so
                                        // the row is still added.
                                        try
                                        {
                                            if (LastLineItemTsUSI.AnyIntuitObject.ToString() == null)
                                            {
                                                toSave["LineSalesItemUnitPrice"] = string.Empty;
                                            }
                                            else
                                            {
                                                toSave["LineSalesItemUnitPrice"] = LastLineItemTsUSI.AnyIntuitObject.ToString();
                                            }
                                        }
                                        catch
                                        {

                                        }

                                        // When MarkupInfo is present but MarkUpIncomeAccountRef
                                        // is null, the column is written as an empty string.
                                        if (LastLineItemTsUSI.MarkupInfo != null)
                                        {
                                            if (LastLineItemTsUSI.MarkupInfo.Percent == 0)
                                            {
                                                toSave["LineSalesMarkupInfoPerc"] = string.Empty;
                                            }
                                            else
                                            {
                                                toSave["LineSalesMarkupInfoPerc"] = LastLineItemTsUSI.MarkupInfo.Percent;
                                            }

                                            if (LastLineItemTsUSI.MarkupInfo.PriceLevelRef == null)
                                            {
                                                toSave["LineSalesMarkupInfoPriceLvlRef"] = string.Empty;
                                            }
                                            else
                                            {
                                                // Writes the PriceLevelRef object itself rather than
                                                // one of its fields.
                                                toSave["LineSalesMarkupInfoPriceLvlRef"] = LastLineItemTsUSI.MarkupInfo.PriceLevelRef;
                                            }

                                            if (LastLineItemTsUSI.MarkupInfo.MarkUpIncomeAccountRef == null || LastLineItemTsUSI.MarkupInfo.MarkUpIncomeAccountRef.name == null)
                                            {
                                                toSave["LineSalesMarkupAccRefName"] = string.Empty;
                                            }
                                            else
                                            {
                                                toSave["LineSalesMarkupAccRefName"] = LastLineItemTsUSI.MarkupInfo.MarkUpIncomeAccountRef.name;
                                            }
                                        }

                                        // Qty is written as its text even when zero, so a
                                        // sales-item line with zero quantity exports text such as
                                        // "0". A group component with zero Qty exports an empty
                                        // string instead.
                                        if (LastLineItemTsUSI.Qty.ToString() == null)
                                        {
                                            toSave["LineSalesItemQty"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineSalesItemQty"] = LastLineItemTsUSI.Qty.ToString();
                                        }

                                        if (LastLineItemTsUSI.ItemAccountRef != null)
                                        {
                                            if (LastLineItemTsUSI.ItemAccountRef.name == null)
                                            {
                                                toSave["LineSalesItemAccountRef"] = string.Empty;
                                            }
                                            else
                                            {
                                                toSave["LineSalesItemAccountRef"] = LastLineItemTsUSI.ItemAccountRef.name;
                                            }
                                        }

                                        // Sales-item rows and group components put
                                        // TaxCodeRef.Value into LineSalesItemTaxCodeRef.
                                        // Description lines put TaxCodeRef.name into the same
                                        // column.
                                        if (LastLineItemTsUSI.TaxCodeRef != null)
                                        {
                                            if (LastLineItemTsUSI.TaxCodeRef.Value == null)
                                            {
                                                toSave["LineSalesItemTaxCodeRef"] = string.Empty;
                                            }
                                            else
                                            {
                                                toSave["LineSalesItemTaxCodeRef"] = LastLineItemTsUSI.TaxCodeRef.Value;
                                            }
                                        }

                                        // TaxClassificationRef exports its name, while TaxCodeRef
                                        // above exports its Value.
                                        if (LastLineItemTsUSI.TaxClassificationRef != null)
                                        {
                                            if (LastLineItemTsUSI.TaxClassificationRef.name == null)
                                            {
                                                toSave["LineSalesItemTaxClassificationRef"] = string.Empty;
                                            }
                                            else
                                            {
                                                toSave["LineSalesItemTaxClassificationRef"] = LastLineItemTsUSI.TaxClassificationRef.name;
                                            }
                                        }

                                        // ServiceDateSpecified gates the date. When it is false,
                                        // an empty string is written even if ServiceDate holds a
                                        // value. When it is true, the full DateTime is written,
                                        // whereas description lines keep only its Date part.
                                        if (LastLineItemTsUSI.ServiceDateSpecified == false)
                                        {
                                            toSave["LineSalesItemServiceDate"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineSalesItemServiceDate"] = LastLineItemTsUSI.ServiceDate;
                                        }

                                        // TaxInclusiveAmt, DiscountRate and DiscountAmt each treat
                                        // zero as absent and write an empty string.
                                        if (LastLineItemTsUSI.TaxInclusiveAmt == 0)
                                        {
                                            toSave["LineSalesItemTaxInclusiveAmt"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineSalesItemTaxInclusiveAmt"] = LastLineItemTsUSI.TaxInclusiveAmt;
                                        }

                                        if (LastLineItemTsUSI.DiscountRate == 0)
                                        {
                                            toSave["LineSalesItemDiscountRate"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineSalesItemDiscountRate"] = LastLineItemTsUSI.DiscountRate;
                                        }

                                        if (LastLineItemTsUSI.DiscountAmt == 0)
                                        {
                                            toSave["LineSalesItemDiscountAmt"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineSalesItemDiscountAmt"] = LastLineItemTsUSI.DiscountAmt;
                                        }
                                        // tsJE moved past the consumed line on entry. The row is
                                        // added exactly once, and break stops the scan so the same
                                        // DataRow is never added a second time, which would throw.
                                        table.Rows.Add(toSave);
                                        break;
                                    }
                                    // Tests the outer line, not Line[qty]. A group line writes its
                                    // own common fields once into toSave, then adds one row per
                                    // component rather than adding toSave itself.
                                    if (item.Line[lineIndx].AnyIntuitObject.ToString() == tsItemGLD.ToString())
                                    {
                                        if (item.Line[lineIndx].DetailType.ToString() == null)
                                        {
                                            toSave["LineDetailType"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineDetailType"] = item.Line[lineIndx].DetailType;
                                        }

                                        if (item.Line[lineIndx].Description == null)
                                        {
                                            toSave["LineDescription"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineDescription"] = item.Line[lineIndx].Description;
                                        }

                                        if (item.Line[lineIndx].Amount == 0)
                                        {
                                            toSave["LineAmount"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineAmount"] = item.Line[lineIndx].Amount;
                                        }

                                        var ItemLine = new Line();
                                        ItemLine.AnyIntuitObject = item.Line[lineIndx].AnyIntuitObject;
                                        var LastLineItemTsglc = new GroupLineDetail();
                                        LastLineItemTsglc = (GroupLineDetail)ItemLine.AnyIntuitObject;

                                        // The group name and quantity are written before the
                                        // components, so every component row carries them. A zero
                                        // Quantity exports as an empty string.
                                        if (LastLineItemTsglc.GroupItemRef.name == null)
                                        {
                                            toSave["LineGroupItemRefName"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineGroupItemRefName"] = LastLineItemTsglc.GroupItemRef.name;
                                        }

                                        if (LastLineItemTsglc.Quantity == 0)
                                        {
                                            toSave["LineGroupQuantity"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineGroupQuantity"] = LastLineItemTsglc.Quantity;
                                        }

                                        // A group with a null Line array adds no rows. Yet tsJE
                                        // still moves past it and the scan breaks, so the group
                                        // does not appear in the export.
                                        if (LastLineItemTsglc.Line != null)
                                        {
                                            // toSave is reused for all components, and each one
                                            // overwrites only the columns it has values for. A
                                            // component whose ItemRef, ClassRef, MarkupInfo,
                                            // ItemAccountRef, TaxCodeRef or TaxClassificationRef
                                            // is null keeps what the previous component wrote
                                            // there. For example, components [X with class C, Y
                                            // with no ClassRef] give two rows, both with
                                            // LineSalesItemClass C.
                                            foreach (var tsNGL in LastLineItemTsglc.Line)
                                            {
                                                var tsLastSIL = new SalesItemLineDetail();
                                                // Each component must carry a SalesItemLineDetail.
                                                // Any other detail makes this cast throw, which
                                                // drops the remaining components and leaves tsJE
                                                // where it was.
                                                tsLastSIL = (SalesItemLineDetail)tsNGL.AnyIntuitObject;

                                                if (tsLastSIL.ItemRef != null)
                                                {
                                                    if (tsLastSIL.ItemRef.name == null)
                                                    {
                                                        toSave["LineSalesItemName"] = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        toSave["LineSalesItemName"] = tsLastSIL.ItemRef.name;
                                                    }
                                                }

                                                if (tsLastSIL.ClassRef != null)
                                                {
                                                    if (tsLastSIL.ClassRef.name == null)
                                                    {
                                                        toSave["LineSalesItemClass"] = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        toSave["LineSalesItemClass"] = tsLastSIL.ClassRef.name;
                                                    }
                                                }

                                                // The same guarded unit-price read as on sales-item
                                                // lines: a null price object leaves the column as
                                                // the previous component left it.
                                                try
                                                {
                                                    if (tsLastSIL.AnyIntuitObject.ToString() == null)
                                                    {
                                                        toSave["LineSalesItemUnitPrice"] = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        toSave["LineSalesItemUnitPrice"] = tsLastSIL.AnyIntuitObject.ToString();
                                                    }
                                                }
                                                catch
                                                {

                                                }

                                                if (tsLastSIL.MarkupInfo != null)
                                                {
                                                    if (tsLastSIL.MarkupInfo.Percent == 0)
                                                    {
                                                        toSave["LineSalesMarkupInfoPerc"] = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        toSave["LineSalesMarkupInfoPerc"] = tsLastSIL.MarkupInfo.Percent;
                                                    }

                                                    if (tsLastSIL.MarkupInfo.PriceLevelRef == null)
                                                    {
                                                        toSave["LineSalesMarkupInfoPriceLvlRef"] = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        toSave["LineSalesMarkupInfoPriceLvlRef"] = tsLastSIL.MarkupInfo.PriceLevelRef;
                                                    }

                                                    if (tsLastSIL.MarkupInfo.MarkUpIncomeAccountRef == null || tsLastSIL.MarkupInfo.MarkUpIncomeAccountRef.name == null)
                                                    {
                                                        toSave["LineSalesMarkupAccRefName"] = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        toSave["LineSalesMarkupAccRefName"] = tsLastSIL.MarkupInfo.MarkUpIncomeAccountRef.name;
                                                    }
                                                }

                                                // Unlike the sales-item branch, a zero component Qty
                                                // exports as an empty string, and a non-zero Qty is
                                                // assigned as a number rather than as text.
                                                if (tsLastSIL.Qty == 0)
                                                {
                                                    toSave["LineSalesItemQty"] = string.Empty;
                                                }
                                                else
                                                {
                                                    toSave["LineSalesItemQty"] = tsLastSIL.Qty;
                                                }

                                                if (tsLastSIL.ItemAccountRef != null)
                                                {
                                                    if (tsLastSIL.ItemAccountRef.name == null)
                                                    {
                                                        toSave["LineSalesItemAccountRef"] = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        toSave["LineSalesItemAccountRef"] = tsLastSIL.ItemAccountRef.name;
                                                    }
                                                }

                                                if (tsLastSIL.TaxCodeRef != null)
                                                {
                                                    if (tsLastSIL.TaxCodeRef.Value == null)
                                                    {
                                                        toSave["LineSalesItemTaxCodeRef"] = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        toSave["LineSalesItemTaxCodeRef"] = tsLastSIL.TaxCodeRef.Value;
                                                    }
                                                }

                                                if (tsLastSIL.TaxClassificationRef != null)
                                                {

                                                    if (tsLastSIL.TaxClassificationRef.name == null)
                                                    {
                                                        toSave["LineSalesItemTaxClassificationRef"] = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        toSave["LineSalesItemTaxClassificationRef"] = tsLastSIL.TaxClassificationRef.name;
                                                    }
                                                }

                                                // Writing an empty string here clears any date left
                                                // by the previous component, so service dates never
                                                // carry over between components.
                                                if (tsLastSIL.ServiceDateSpecified == false)
                                                {
                                                    toSave["LineSalesItemServiceDate"] = string.Empty;
                                                }
                                                else
                                                {
                                                    toSave["LineSalesItemServiceDate"] = tsLastSIL.ServiceDate;
                                                }

                                                if (tsLastSIL.TaxInclusiveAmt == 0)
                                                {
                                                    toSave["LineSalesItemTaxInclusiveAmt"] = string.Empty;
                                                }
                                                else
                                                {
                                                    toSave["LineSalesItemTaxInclusiveAmt"] = tsLastSIL.TaxInclusiveAmt;
                                                }

                                                if (tsLastSIL.DiscountRate == 0)
                                                {
                                                    toSave["LineSalesItemDiscountRate"] = string.Empty;
                                                }
                                                else
                                                {
                                                    toSave["LineSalesItemDiscountRate"] = tsLastSIL.DiscountRate;
                                                }

                                                if (tsLastSIL.DiscountAmt == 0)
                                                {
                                                    toSave["LineSalesItemDiscountAmt"] = string.Empty;
                                                }
                                                else
                                                {
                                                    toSave["LineSalesItemDiscountAmt"] = tsLastSIL.DiscountAmt;
                                                }
                                                // Rows.Add with an object array builds a new row
                                                // from a copy of toSave's current values. toSave can
                                                // keep changing for the next component without
                                                // altering rows already added, and toSave itself is
                                                // never attached.
                                                table.Rows.Add(toSave.ItemArray);
                                            }
                                        }
                                        // Set only after every component has been added, so a
                                        // failure in the component loop leaves the cursor unmoved.
                                        tsJE = qty + 1;
                                        break;
                                    }
                                    // Description lines fill only the common line columns, the
                                    // service date and the tax code. Their sales, group and
                                    // discount columns stay DBNull.
                                    if (item.Line[lineIndx].AnyIntuitObject.ToString() == itemsUGI.ToString())
                                    {
                                        if (item.Line[lineIndx].DetailType.ToString() == null)
                                        {
                                            toSave["LineDetailType"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineDetailType"] = item.Line[lineIndx].DetailType;
                                        }

                                        if (item.Line[lineIndx].Description == null)
                                        {
                                            toSave["LineDescription"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineDescription"] = item.Line[lineIndx].Description;
                                        }

                                        if (item.Line[lineIndx].Amount == 0)
                                        {
                                            toSave["LineAmount"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineAmount"] = item.Line[lineIndx].Amount;
                                        }

                                        var tsLine1 = new Line();
                                        tsLine1.AnyIntuitObject = item.Line[lineIndx].AnyIntuitObject;
                                        var tsL1U = new DescriptionLineDetail();
                                        tsL1U = (DescriptionLineDetail)tsLine1.AnyIntuitObject;

                                        if (tsL1U.ServiceDateSpecified == false)
                                        {
                                            toSave["LineSalesItemServiceDate"] = string.Empty;
                                        }
                                        else
                                        {
                                            // Only the Date part is kept, dropping the time of
                                            // day.
                                            toSave["LineSalesItemServiceDate"] = tsL1U.ServiceDate.Date;
                                        }

                                        if (tsL1U.TaxCodeRef != null)
                                        {
                                            if (tsL1U.TaxCodeRef.name == null)
                                            {
                                                toSave["LineSalesItemTaxCodeRef"] = string.Empty;
                                            }
                                            else
                                            {
                                                toSave["LineSalesItemTaxCodeRef"] = tsL1U.TaxCodeRef.name;
                                            }
                                        }
                                        // Here tsJE is set before Rows.Add, the reverse of the
                                        // group branch. Either way the break follows at once, so
                                        // the row is added a single time.
                                        tsJE = qty + 1;
                                        table.Rows.Add(toSave);
                                        break;
                                    }
                                    // Discount lines fill the common line columns plus the four
                                    // LineDiscount columns, reading from the outer line.
                                    if (item.Line[lineIndx].AnyIntuitObject.ToString() == itemsUDDL.ToString())
                                    {
                                        if (item.Line[lineIndx].DetailType.ToString() == null)
                                        {
                                            toSave["LineDetailType"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineDetailType"] = item.Line[lineIndx].DetailType;
                                        }

                                        if (item.Line[lineIndx].Description == null)
                                        {
                                            toSave["LineDescription"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineDescription"] = item.Line[lineIndx].Description;
                                        }

                                        if (item.Line[lineIndx].Amount == 0)
                                        {
                                            toSave["LineAmount"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineAmount"] = item.Line[lineIndx].Amount;
                                        }

                                        var tsLineItem = new Line();
                                        tsLineItem.AnyIntuitObject = item.Line[lineIndx].AnyIntuitObject;
                                        var LastLiD = new DiscountLineDetail();
                                        LastLiD = (DiscountLineDetail)tsLineItem.AnyIntuitObject;

                                        // A false PercentBased exports as an empty string, and a
                                        // true one is stored as the boolean's text. The column is
                                        // therefore either empty or the text form of true.
                                        if (LastLiD.PercentBased == false)
                                        {
                                            toSave["LineDiscountPercentBased"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineDiscountPercentBased"] = LastLiD.PercentBased;
                                        }

                                        // A zero DiscountPercent exports as an empty string, the
                                        // same as a missing value.
                                        if (LastLiD.DiscountPercent == 0)
                                        {
                                            toSave["LineDiscountPercent"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineDiscountPercent"] = LastLiD.DiscountPercent;
                                        }

                                        // A present DiscountAccountRef or DiscountRef writes its
                                        // name with no further null check.
                                        if (LastLiD.DiscountAccountRef == null)
                                        {
                                            toSave["LineDiscountAccountRefName"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineDiscountAccountRefName"] = LastLiD.DiscountAccountRef.name;
                                        }

                                        if (LastLiD.DiscountRef == null)
                                        {
                                            toSave["LineDiscountRefName"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineDiscountRefName"] = LastLiD.DiscountRef.name;
                                        }
                                        tsJE = qty + 1;
                                        table.Rows.Add(toSave);
                                        break;
                                    }
                                    // Writes the common line columns and, from the
                                    // SubTotalLineDetail's ItemRef, the LineSalesItemName column,
                                    // then adds the row and ends the scan.
                                    if (item.Line[lineIndx].AnyIntuitObject.ToString() == ItemtsUDLD1.ToString())
                                    {
                                        if (item.Line[lineIndx].DetailType.ToString() == null)
                                        {
                                            toSave["LineDetailType"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineDetailType"] = item.Line[lineIndx].DetailType;
                                        }

                                        if (item.Line[lineIndx].Description == null)
                                        {
                                            toSave["LineDescription"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineDescription"] = item.Line[lineIndx].Description;
                                        }

                                        if (item.Line[lineIndx].Amount == 0)
                                        {
                                            toSave["LineAmount"] = string.Empty;
                                        }
                                        else
                                        {
                                            toSave["LineAmount"] = item.Line[lineIndx].Amount;
                                        }

                                        var timeLI = new Line();
                                        timeLI.AnyIntuitObject = item.Line[lineIndx].AnyIntuitObject;
                                        var timeSTLD = new SubTotalLineDetail();
                                        timeSTLD = (SubTotalLineDetail)timeLI.AnyIntuitObject;

                                        if (timeSTLD.ItemRef != null)
                                        {
                                            if (timeSTLD.ItemRef.name == null)
                                            {
                                                toSave["LineSalesItemName"] = string.Empty;
                                            }
                                            else
                                            {
                                                toSave["LineSalesItemName"] = timeSTLD.ItemRef.name;
                                            }
                                        }
                                        tsJE = qty + 1;
                                        table.Rows.Add(toSave);
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            // The table is named "Invoice" after all rows are in. An empty input still gets this
            // name.
            table.TableName = "Invoice";
            return table;
        }
    }
}
