/*
 * Flattens point-of-sale time-entry and sales-receipt collections into `System.Data.DataTable`
 * objects for export, one column per exported field. Each method builds its whole column set
 * first, then walks its collection, fills one `DataRow` per record (time entries) or per
 * sales-receipt line (receipts), and adds it to the table. A null or missing source value is
 * written as `String.Empty` rather than left null. Each method finishes by naming the table. The
 * two methods share no state and can be called in either order.
 */
using System;
using QBPOSStreams;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {   

        /// <summary>
        /// Builds a table with one row per non-null time entry in the collection. An empty
        /// collection yields a table with the nine columns and no rows. A null entry is skipped, so
        /// the row count can be lower than the collection's count.
        /// </summary>
        public System.Data.DataTable CreatePOSTimeEntryDataTable(POSTimeEntryCollection QTimeEntryListColl)
        {

            // `Columns.Add(string)` creates string-typed columns, so every value assigned below is
            // stored as text. Each column name here must match the key used in the `dr[...]`
            // assignments, or the indexer throws.
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("ListID");
            dt.Columns.Add("ClockInTime");
            dt.Columns.Add("ClockOutTime");
            dt.Columns.Add("CreatedBy");
            dt.Columns.Add("EmployeeListID");
            dt.Columns.Add("EmployeeLoginName");
            dt.Columns.Add("FirstName");
            dt.Columns.Add("LastName");
            dt.Columns.Add("StoreNumber");


            // Enumeration order of the collection becomes the row order in the table.
            foreach (POSTimeEntryList QTimeEntryList in QTimeEntryListColl)
            {
                // The counter restarts at zero for every entry and is never read, so it has no
                // effect on the rows produced.
                int i = 0;

                // Guards the property reads below, which would throw on a null entry.
                if (QTimeEntryList != null)
                {
                    // `NewRow` gives a row with this table's schema. The row is not part of
                    // `dt.Rows` until `dt.Rows.Add` is called.
                    System.Data.DataRow dr = dt.NewRow();
                    dr["ListID"] = QTimeEntryList.ListID;
                    dr["ClockInTime"] = QTimeEntryList.ClockInTime;
                    dr["ClockOutTime"] = QTimeEntryList.ClockOutTime;
                    dr["CreatedBy"] = QTimeEntryList.CreatedBy;
                    dr["EmployeeListID"] = QTimeEntryList.EmployeeListID;
                    dr["EmployeeLoginName"] = QTimeEntryList.EmployeeLoginName;
                    dr["FirstName"] = QTimeEntryList.FirstName;
                    dr["LastName"] = QTimeEntryList.LastName;
                    dr["StoreNumber"] = QTimeEntryList.StoreNumber;


                    // Each check replaces a null property with `String.Empty` so the exported cell
                    // holds an empty string instead of a null. For example, an entry still clocked
                    // in with a null `ClockOutTime` exports "" in that column. These checks run
                    // after the plain copies above, so their result is what the row keeps.
                    if (QTimeEntryList.ListID == null) { dr["ListID"] = String.Empty; }
                    else { dr["ListID"] = QTimeEntryList.ListID; }

                    if (QTimeEntryList.ClockInTime == null) { dr["ClockInTime"] = String.Empty; }
                    else { dr["ClockInTime"] = QTimeEntryList.ClockInTime; }

                    if (QTimeEntryList.ClockOutTime == null) { dr["ClockOutTime"] = String.Empty; }
                    else { dr["ClockOutTime"] = QTimeEntryList.ClockOutTime; }

                    if (QTimeEntryList.CreatedBy == null) { dr["CreatedBy"] = String.Empty; }
                    else { dr["CreatedBy"] = QTimeEntryList.CreatedBy; }


                    if (QTimeEntryList.EmployeeListID == null) { dr["EmployeeListID"] = String.Empty; }
                    else { dr["EmployeeListID"] = QTimeEntryList.EmployeeListID; }

                    if (QTimeEntryList.EmployeeLoginName == null) { dr["EmployeeLoginName"] = String.Empty; }
                    else { dr["EmployeeLoginName"] = QTimeEntryList.EmployeeLoginName; }

                    if (QTimeEntryList.FirstName == null) { dr["FirstName"] = String.Empty; }
                    else { dr["FirstName"] = QTimeEntryList.FirstName; }

                    if (QTimeEntryList.LastName == null) { dr["LastName"] = String.Empty; }
                    else { dr["LastName"] = QTimeEntryList.LastName; }

                    if (QTimeEntryList.StoreNumber == null) { dr["StoreNumber"] = String.Empty; }
                    else { dr["StoreNumber"] = QTimeEntryList.StoreNumber; }

                    // Only rows added here appear in the returned table. A row built but not added
                    // would be discarded.
                    dt.Rows.Add(dr);
                }

                i++;
            }
            // A `DataTable` must have a non-empty `TableName` before `WriteXml` can serialize it.
            // The name also labels this table for whatever consumes it.
            dt.TableName = "TimeEntry";
            return dt;
        }

        /// <summary>
        /// Builds a denormalized table with one row per sales-receipt line. Receipt-level header
        /// and tender fields are repeated on every line row of the same receipt. Each receipt's
        /// `ListID` array drives the line loop. The other per-line arrays (`ALU`, `Associate`,
        /// `Attribute`, `Commission`, `Cost`, `Desc1`, `Desc2`, `Discount`, `DiscountPercent`,
        /// `ExtendedPrice`, `ExtendedTax`, `ItemNumber`, `NumberOfBaseUnits`, `Price`, `Qty`,
        /// `SerialNumber`) are indexed in parallel. Each must therefore have at least as many
        /// elements as `ListID`, or an `IndexOutOfRangeException` is thrown.
        /// </summary>
        public System.Data.DataTable CreatePOSSalesReceiptDataTable(POSSalesReceiptCollection QSalesReceiptListColl)
        {
            // All columns are string-typed, so numeric, date and nullable values are converted to
            // text when stored in a row.
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("TxnID");
            dt.Columns.Add("TimeCreated");
            dt.Columns.Add("TimeModified");
            dt.Columns.Add("Cashier");
            dt.Columns.Add("Comments");
            dt.Columns.Add("CustomerListID");
            dt.Columns.Add("ItemsCount");
            dt.Columns.Add("PromoCode");
            dt.Columns.Add("SalesOrderTxnID");
            dt.Columns.Add("SalesReceiptNumber");
            dt.Columns.Add("SalesReceiptType");
            dt.Columns.Add("ShipDate");
            dt.Columns.Add("StoreNumber");
            dt.Columns.Add("Subtotal");
            dt.Columns.Add("TaxCategory");
            dt.Columns.Add("TenderType");
            dt.Columns.Add("Total");
            dt.Columns.Add("TrackingNumber");
            dt.Columns.Add("TxnDate");
            dt.Columns.Add("TxnState");

            dt.Columns.Add("Workstation");
            dt.Columns.Add("CompanyName");
            dt.Columns.Add("FirstName");
            dt.Columns.Add("LastName");
            dt.Columns.Add("Shipping");



            //SalesReceiptLine
            dt.Columns.Add("ListID");
            // Line-item columns start here. Their values come from the i-th element of each
            // per-line array on the receipt.
            dt.Columns.Add("ALU");
            dt.Columns.Add("Associate");
            dt.Columns.Add("Attribute");
            dt.Columns.Add("Commission");
            dt.Columns.Add("Cost");
            dt.Columns.Add("Desc1");
            dt.Columns.Add("Desc2");
            dt.Columns.Add("Discount");
            dt.Columns.Add("DiscountPercent");
            dt.Columns.Add("DiscountType");
            dt.Columns.Add("DiscountSource");
            dt.Columns.Add("ExtendedPrice");
            dt.Columns.Add("ExtendedTax");
            dt.Columns.Add("ItemNumber");
            dt.Columns.Add("NumberOfBaseUnits");
            dt.Columns.Add("Price");
            dt.Columns.Add("PriceLevelNumber");
            dt.Columns.Add("Qty");
            dt.Columns.Add("SerialNumber");
            dt.Columns.Add("Size");
            dt.Columns.Add("TaxAmount");
            dt.Columns.Add("TaxCode");
            dt.Columns.Add("TaxPercentage");
            dt.Columns.Add("UnitOfMeasure");
            dt.Columns.Add("UPC");
            dt.Columns.Add("WebDesc");

            //Office Line Item
            dt.Columns.Add("Manufacturer");
            // Columns added but never assigned by this method stay `DBNull` in every row.
            dt.Columns.Add("Weight");

            // Tender columns hold receipt-level payment values. Like the header fields, they are
            // copied unchanged onto each line row of the receipt.
            dt.Columns.Add("TenderAccountAmount");
            dt.Columns.Add("TenderAccountTipAmount");
            dt.Columns.Add("TenderCashAmount");
            dt.Columns.Add("TenderCheckNumber");
            dt.Columns.Add("TenderCheckAmount");
            dt.Columns.Add("TenderCreditCardName");
            dt.Columns.Add("TenderCreditCardAmount");
            dt.Columns.Add("TenderCreditCardTipAmount");
            dt.Columns.Add("TenderDebitCardCashback");
            dt.Columns.Add("TenderDebitCardAmount");
            dt.Columns.Add("TenderDepositAmount");
            dt.Columns.Add("TenderGiftCertificateNumber");
            dt.Columns.Add("TenderGiftAmount");
            dt.Columns.Add("TenderGiftCardAmount");
            dt.Columns.Add("TenderGiftCardTipAmount");


            // Unlike the time-entry loop, nothing here checks the receipt itself for null. A null
            // receipt, or one whose `ListID` array is null, throws a `NullReferenceException` on
            // the loop condition below.
            foreach (POSSalesReceiptList QSalesReceiptList in QSalesReceiptListColl)
            {
                // `i` indexes the per-line arrays. It is reset for each receipt and incremented
                // once per pass of the inner loop, so it always equals `count`.
                int i = 0;

                // One pass per line slot in `ListID`. A receipt with an empty `ListID` array
                // contributes no rows at all, not even its header.
                for (int count = 0; count < QSalesReceiptList.ListID.Length; count++)
                {
                    // A null `ListID` marks an empty line slot, and that slot is skipped while `i`
                    // still advances. For example, `ListID` = {"A", null, "C"} produces two rows,
                    // for indexes 0 and 2, both carrying the same `TxnID` and totals.
                    if (QSalesReceiptList.ListID[i] != null)
                    {
                        System.Data.DataRow dr = dt.NewRow();
                        // These header fields are copied first. The null checks that follow then
                        // overwrite each one, so the value that ends up in the row is the one set
                        // by those checks.
                        dr["TxnID"] = QSalesReceiptList.TxnID;
                        dr["TimeCreated"] = QSalesReceiptList.TimeCreated;
                        dr["TimeModified"] = QSalesReceiptList.TimeModified;
                        dr["Cashier"] = QSalesReceiptList.Cashier;
                        dr["Comments"] = QSalesReceiptList.Comments;
                        dr["CustomerListID"] = QSalesReceiptList.CustomerListID;
                        dr["ItemsCount"] = QSalesReceiptList.ItemsCount;
                        dr["PromoCode"] = QSalesReceiptList.PromoCode;
                        dr["SalesOrderTxnID"] = QSalesReceiptList.SalesOrderTxnID;
                        dr["SalesReceiptNumber"] = QSalesReceiptList.SalesReceiptNumber;
                        dr["SalesReceiptType"] = QSalesReceiptList.SalesReceiptType;
                        dr["ShipDate"] = QSalesReceiptList.ShipDate;
                        dr["StoreNumber"] = QSalesReceiptList.StoreNumber;
                        dr["Subtotal"] = QSalesReceiptList.Subtotal;
                        dr["TaxCategory"] = QSalesReceiptList.TaxCategory;
                        dr["TenderType"] = QSalesReceiptList.TaxCategory;
                        dr["Total"] = QSalesReceiptList.Total;
                        dr["TrackingNumber"] = QSalesReceiptList.TrackingNumber;
                        dr["TxnDate"] = QSalesReceiptList.TxnDate;
                        dr["TxnState"] = QSalesReceiptList.TxnState;
                        dr["Workstation"] = QSalesReceiptList.Workstation;



                        // Each header check stores `String.Empty` in place of a null value, so
                        // rows for the same receipt carry identical header text.
                        if (QSalesReceiptList.TxnID == null) { dr["TxnID"] = String.Empty; }
                        else { dr["TxnID"] = QSalesReceiptList.TxnID; }

                        if (QSalesReceiptList.TimeCreated == null) { dr["TimeCreated"] = String.Empty; }
                        else { dr["TimeCreated"] = QSalesReceiptList.TimeCreated; }
                       
                        if (QSalesReceiptList.TimeModified == null) { dr["TimeModified"] = String.Empty; }
                        else { dr["TimeModified"] = QSalesReceiptList.TimeModified; }
                       
                        if (QSalesReceiptList.Cashier == null) { dr["Cashier"] = String.Empty; }
                        else { dr["Cashier"] = QSalesReceiptList.Cashier; }
                       
                        if (QSalesReceiptList.Comments == null) { dr["Comments"] = String.Empty; }
                        else { dr["Comments"] = QSalesReceiptList.Comments; }
                       
                        if (QSalesReceiptList.CustomerListID == null) { dr["CustomerListID"] = String.Empty; }
                        else { dr["CustomerListID"] = QSalesReceiptList.CustomerListID; }
                       
                        if (QSalesReceiptList.ItemsCount == null) { dr["ItemsCount"] = String.Empty; }
                        else { dr["ItemsCount"] = QSalesReceiptList.ItemsCount; }
                       
                        if (QSalesReceiptList.PromoCode == null) { dr["PromoCode"] = String.Empty; }
                        else { dr["PromoCode"] = QSalesReceiptList.PromoCode; }
                       
                        if (QSalesReceiptList.SalesOrderTxnID == null) { dr["SalesOrderTxnID"] = String.Empty; }
                        else { dr["SalesOrderTxnID"] = QSalesReceiptList.SalesOrderTxnID; }
                       
                        if (QSalesReceiptList.SalesReceiptNumber == null) { dr["SalesReceiptNumber"] = String.Empty; }
                        else { dr["SalesReceiptNumber"] = QSalesReceiptList.SalesReceiptNumber; }
                       
                        if (QSalesReceiptList.SalesReceiptType == null) { dr["SalesReceiptType"] = String.Empty; }
                        else { dr["SalesReceiptType"] = QSalesReceiptList.SalesReceiptType; }
                       
                        if (QSalesReceiptList.ShipDate == null) { dr["ShipDate"] = String.Empty; }
                        else { dr["ShipDate"] = QSalesReceiptList.ShipDate; }
                       
                        if (QSalesReceiptList.StoreNumber == null) { dr["StoreNumber"] = String.Empty; }
                        else { dr["StoreNumber"] = QSalesReceiptList.StoreNumber; }
                       
                        if (QSalesReceiptList.Subtotal == null) { dr["Subtotal"] = String.Empty; }
                        else { dr["Subtotal"] = QSalesReceiptList.Subtotal; }
                       
                        // `CompanyName`, `FirstName`, `LastName` and `Shipping` are assigned only
                        // in these checks, not in the plain-copy block above.
                        if (QSalesReceiptList.CompanyName == null) { dr["CompanyName"] = String.Empty; }
                        else { dr["CompanyName"] = QSalesReceiptList.CompanyName; }
                       
                        if (QSalesReceiptList.FirstName == null) { dr["FirstName"] = String.Empty; }
                        else { dr["FirstName"] = QSalesReceiptList.FirstName; }
                       
                        if (QSalesReceiptList.LastName == null) { dr["LastName"] = String.Empty; }
                        else { dr["LastName"] = QSalesReceiptList.LastName; }
                       
                        if (QSalesReceiptList.Shipping == null) { dr["Shipping"] = String.Empty; }
                        else { dr["Shipping"] = QSalesReceiptList.Shipping; }
                       
                        if (QSalesReceiptList.TaxCategory == null) { dr["TaxCategory"] = String.Empty; }
                        else { dr["TaxCategory"] = QSalesReceiptList.TaxCategory; }
                       
                        if (QSalesReceiptList.TenderType == null) { dr["TenderType"] = String.Empty; }
                        else { dr["TenderType"] = QSalesReceiptList.TenderType; }
                       
                        if (QSalesReceiptList.Total == null) { dr["Total"] = String.Empty; }
                        else { dr["Total"] = QSalesReceiptList.Total; }
                       
                        if (QSalesReceiptList.TrackingNumber == null) { dr["TrackingNumber"] = String.Empty; }
                        else { dr["TrackingNumber"] = QSalesReceiptList.TrackingNumber; }
                       
                        if (QSalesReceiptList.TxnDate == null) { dr["TxnDate"] = String.Empty; }
                        else { dr["TxnDate"] = QSalesReceiptList.TxnDate; }
                       
                        if (QSalesReceiptList.TxnState == null) { dr["TxnState"] = String.Empty; }
                        else { dr["TxnState"] = QSalesReceiptList.TxnState; }
                       
                        if (QSalesReceiptList.Workstation == null) { dr["Workstation"] = String.Empty; }
                        else { dr["Workstation"] = QSalesReceiptList.Workstation; }




                        //                    SalesReceiptLine
                        if (QSalesReceiptList.ListID[i] == null) { dr["ListID"] = String.Empty; }
                        else { dr["ListID"] = QSalesReceiptList.ListID[i]; }
                       
                        // Reference-typed line values are tested with `== null`. The `HasValue`
                        // tests further down are used for arrays of nullable value types, where a
                        // missing value becomes `String.Empty`.
                        if (QSalesReceiptList.ALU[i] == null) { dr["ALU"] = String.Empty; }
                        else { dr["ALU"] = QSalesReceiptList.ALU[i]; }
                       
                        if (QSalesReceiptList.Associate[i] == null) { dr["Associate"] = String.Empty; }
                        else { dr["Associate"] = QSalesReceiptList.Associate[i]; }
                       
                        if (QSalesReceiptList.Attribute[i] == null) { dr["Attribute"] = String.Empty; }
                        else { dr["Attribute"] = QSalesReceiptList.Attribute[i]; }
                       
                        // `Commission[i]` is a nullable element. When it has a value, the nullable
                        // itself is assigned, and the column stores the underlying number as text.
                        if (!QSalesReceiptList.Commission[i].HasValue) { dr["Commission"] = String.Empty; }
                        else { dr["Commission"] = QSalesReceiptList.Commission[i]; }
                       
                        if (!QSalesReceiptList.Cost[i].HasValue) { dr["Cost"] = String.Empty; }
                        else { dr["Cost"] = QSalesReceiptList.Cost[i]; }
                       
                        if (QSalesReceiptList.Desc1[i] == null) { dr["Desc1"] = String.Empty; }
                        else { dr["Desc1"] = QSalesReceiptList.Desc1[i]; }
                       
                        if (QSalesReceiptList.Desc2[i] == null) { dr["Desc2"] = String.Empty; }
                        else { dr["Desc2"] = QSalesReceiptList.Desc2[i]; }
                       
                        if (!QSalesReceiptList.Discount[i].HasValue) { dr["Discount"] = String.Empty; }
                        else { dr["Discount"] = QSalesReceiptList.Discount[i]; }
                       
                        if (!QSalesReceiptList.DiscountPercent[i].HasValue) { dr["DiscountPercent"] = String.Empty; }
                        else { dr["DiscountPercent"] = QSalesReceiptList.DiscountPercent[i]; }
                       
                        if (!QSalesReceiptList.ExtendedPrice[i].HasValue) { dr["ExtendedPrice"] = String.Empty; }
                        else { dr["ExtendedPrice"] = QSalesReceiptList.ExtendedPrice[i]; }
                       
                        if (!QSalesReceiptList.ExtendedTax[i].HasValue) { dr["ExtendedTax"] = String.Empty; }
                        else { dr["ExtendedTax"] = QSalesReceiptList.ExtendedTax[i]; }
                       
                        if (QSalesReceiptList.ItemNumber[i] == null) { dr["ItemNumber"] = String.Empty; }
                        else { dr["ItemNumber"] = QSalesReceiptList.ItemNumber[i]; }
                       
                        // `NumberOfBaseUnits` is compared to null like the strings, so its array
                        // elements are reference or nullable values.
                        if (QSalesReceiptList.NumberOfBaseUnits[i] == null) { dr["NumberOfBaseUnits"] = String.Empty; }
                        else { dr["NumberOfBaseUnits"] = QSalesReceiptList.NumberOfBaseUnits[i]; }
                       
                        if (!QSalesReceiptList.Price[i].HasValue) { dr["Price"] = String.Empty; }
                        else { dr["Price"] = QSalesReceiptList.Price[i]; }
                       
                        if (!QSalesReceiptList.Qty[i].HasValue) { dr["Qty"] = String.Empty; }
                        else { dr["Qty"] = QSalesReceiptList.Qty[i]; }
                       
                        if (QSalesReceiptList.SerialNumber[i] == null) { dr["SerialNumber"] = String.Empty; }
                        else { dr["SerialNumber"] = QSalesReceiptList.SerialNumber[i]; }

                        // Tender amounts are single nullable values on the receipt, not per-line
                        // arrays, so they are read without `[i]`.
                        if (!QSalesReceiptList.TenderAccountAmount.HasValue) { dr["TenderAccountAmount"] = String.Empty; }
                        else { dr["TenderAccountAmount"] = QSalesReceiptList.TenderAccountAmount; }

                        if (!QSalesReceiptList.TenderAccountTipAmount.HasValue) { dr["TenderAccountTipAmount"] = String.Empty; }
                        else { dr["TenderAccountTipAmount"] = QSalesReceiptList.TenderAccountTipAmount; }

                        if (!QSalesReceiptList.TenderCashAmount.HasValue) { dr["TenderCashAmount"] = String.Empty; }
                        else { dr["TenderCashAmount"] = QSalesReceiptList.TenderCashAmount; }

                        if (QSalesReceiptList.TenderCheckNumber == null) { dr["TenderCheckNumber"] = String.Empty; }
                        else { dr["TenderCheckNumber"] = QSalesReceiptList.TenderCheckNumber; }

                        if (!QSalesReceiptList.TenderCheckAmount.HasValue) { dr["TenderCheckAmount"] = String.Empty; }
                        else { dr["TenderCheckAmount"] = QSalesReceiptList.TenderCheckAmount; }

                        if (QSalesReceiptList.TenderCreditCardName == null) { dr["TenderCreditCardName"] = String.Empty; }
                        else { dr["TenderCreditCardName"] = QSalesReceiptList.TenderCreditCardName; }

                        if (!QSalesReceiptList.TenderCreditCardAmount.HasValue) { dr["TenderCreditCardAmount"] = String.Empty; }
                        else { dr["TenderCreditCardAmount"] = QSalesReceiptList.TenderCreditCardAmount; }

                        if (!QSalesReceiptList.TenderCreditCardTipAmount.HasValue) { dr["TenderCreditCardTipAmount"] = String.Empty; }
                        else { dr["TenderCreditCardTipAmount"] = QSalesReceiptList.TenderCreditCardTipAmount; }

                        if (!QSalesReceiptList.TenderCreditCardTipAmount.HasValue) { dr["TenderCreditCardTipAmount"] = String.Empty; }
                        else { dr["TenderCreditCardTipAmount"] = QSalesReceiptList.TenderCreditCardTipAmount; }

                        if (!QSalesReceiptList.TenderDebitCardCashback.HasValue) { dr["TenderDebitCardCashback"] = String.Empty; }
                        else { dr["TenderDebitCardCashback"] = QSalesReceiptList.TenderDebitCardCashback; }

                        if (!QSalesReceiptList.TenderDebitCardAmount.HasValue) { dr["TenderDebitCardAmount"] = String.Empty; }
                        else { dr["TenderDebitCardAmount"] = QSalesReceiptList.TenderDebitCardAmount; }

                        if (!QSalesReceiptList.TenderDepositAmount.HasValue) { dr["TenderDepositAmount"] = String.Empty; }
                        else { dr["TenderDepositAmount"] = QSalesReceiptList.TenderDepositAmount; }

                        if (QSalesReceiptList.TenderGiftCertificateNumber == null) { dr["TenderGiftCertificateNumber"] = String.Empty; }
                        else { dr["TenderGiftCertificateNumber"] = QSalesReceiptList.TenderGiftCertificateNumber; }

                        if (!QSalesReceiptList.TenderGiftAmount.HasValue) { dr["TenderGiftAmount"] = String.Empty; }
                        else { dr["TenderGiftAmount"] = QSalesReceiptList.TenderGiftAmount; }

                        if (!QSalesReceiptList.TenderGiftCardAmount.HasValue) { dr["TenderGiftCardAmount"] = String.Empty; }
                        else { dr["TenderGiftCardAmount"] = QSalesReceiptList.TenderGiftCardAmount; }

                        if (!QSalesReceiptList.TenderGiftCardTipAmount.HasValue) { dr["TenderGiftCardTipAmount"] = String.Empty; }
                        else { dr["TenderGiftCardTipAmount"] = QSalesReceiptList.TenderGiftCardTipAmount; }

                        // The row is added only inside the non-null `ListID` branch, so empty line
                        // slots never produce rows.
                        dt.Rows.Add(dr);
                    }
                    // Incrementing outside the null check keeps `i` aligned with `count`, so the
                    // parallel arrays stay on the same line even after a skipped slot.
                    i++;
                }
               

            }
            // Named so `WriteXml` and other name-based consumers can identify the table. The same
            // table name holds both header and line columns.
            dt.TableName = "SalesReceipt";
            return dt;
        }
  


    }

}
