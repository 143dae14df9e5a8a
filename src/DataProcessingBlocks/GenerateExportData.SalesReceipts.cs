/*
 * Turns a collection of sales receipt objects into one string-typed DataTable named "Sales
 * Receipt" for export. Each receipt is walked twice. The first pass runs over its line IDs and
 * builds item rows, and the second runs over its group line IDs and builds group rows; both passes
 * copy the same header values into every row they make. Per-line cells come from lists read by
 * position, and a missing or null entry is written as an empty string. Custom fields on item rows
 * can add columns while rows are being built, so the final column set depends on the input. The
 * receipts passed in are also changed, because most null header strings are written back to them
 * as empty strings.
 */
using System;
using System.Data;
using System.Linq;
using Streams;
namespace DataProcessingBlocks
{
    /// <summary>
    /// Flattens downloaded sales receipts into one DataTable. A receipt yields one row per non-null
    /// item line, then one row per non-null group line, and its header fields are copied into each
    /// of these rows.
    /// </summary>
    public partial class GenerateExportData
    {
        /// <summary>
        /// Export to excel sales Receipt
        /// </summary>
        /// <param name="QbSalesReceiptListColl"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public DataTable CreateSalesReceiptDataTable(QBSalesReceiptListCollection QbSalesReceiptListColl)
        {
            // Columns are added by name only, so every column is string-typed, including custom
            // ones added later. A null collection throws at the foreach, and an empty one returns
            // just the fixed columns with no rows. A receipt with neither item lines nor group
            // lines adds no row, so its header does not appear at all.
            DataTable SalesReceiptexportData = new DataTable();

            // The column order here is the export order. Custom-field columns are appended after
            // GroupLineOther2 in the order their names are first met.
            SalesReceiptexportData.Columns.Add("TxnID");
            // Every column from TxnID through DepositToAccountRefFullName is a receipt header
            // column. The item pass and the group pass both write all of these columns, so each
            // row this method adds carries a full copy of its receipt's header.
            SalesReceiptexportData.Columns.Add("TxnNumber");
            SalesReceiptexportData.Columns.Add("CustomerRefFullName");
            SalesReceiptexportData.Columns.Add("ClassRefFullName");
            SalesReceiptexportData.Columns.Add("TemplateRefFullName");
            SalesReceiptexportData.Columns.Add("TxnDate");
            SalesReceiptexportData.Columns.Add("RefNumber");
            SalesReceiptexportData.Columns.Add("Addr1");
            SalesReceiptexportData.Columns.Add("Addr2");
            SalesReceiptexportData.Columns.Add("Addr3");
            SalesReceiptexportData.Columns.Add("Addr4");
            SalesReceiptexportData.Columns.Add("Addr5");
            SalesReceiptexportData.Columns.Add("City");
            SalesReceiptexportData.Columns.Add("State");
            SalesReceiptexportData.Columns.Add("PostalCode");
            SalesReceiptexportData.Columns.Add("Country");
            // The bill-to address has five lines, Addr1 to Addr5, while the ship-to address has
            // four, ShipAddr1 to ShipAddr4. There is no ShipAddr5 column or assignment anywhere in
            // the method.
            SalesReceiptexportData.Columns.Add("ShipAddr1");
            SalesReceiptexportData.Columns.Add("ShipAddr2");
            SalesReceiptexportData.Columns.Add("ShipAddr3");
            SalesReceiptexportData.Columns.Add("ShipAddr4");
            SalesReceiptexportData.Columns.Add("ShipCity");
            SalesReceiptexportData.Columns.Add("ShipState");
            SalesReceiptexportData.Columns.Add("ShipPostalCode");
            SalesReceiptexportData.Columns.Add("ShipCountry");
            SalesReceiptexportData.Columns.Add("IsPending");
            SalesReceiptexportData.Columns.Add("CheckNumber");
            SalesReceiptexportData.Columns.Add("PaymentMethodRefFullName");
            SalesReceiptexportData.Columns.Add("DueDate");
            SalesReceiptexportData.Columns.Add("SalesRepRefFullName");
            SalesReceiptexportData.Columns.Add("ShipDate");
            SalesReceiptexportData.Columns.Add("ShipMethodRefFullName");
            SalesReceiptexportData.Columns.Add("FOB");
            // The ItemSalesTaxRefFullName column is filled from the property ItemSalesTaxFullName.
            // Columns and properties are linked only by the literal names in the assignments, so
            // renaming a column here also means renaming it in both row-building blocks.
            SalesReceiptexportData.Columns.Add("ItemSalesTaxRefFullName");
            SalesReceiptexportData.Columns.Add("SalesTaxPercentage");
            SalesReceiptexportData.Columns.Add("TotalAmount");
            SalesReceiptexportData.Columns.Add("CurrencyFullName");
            SalesReceiptexportData.Columns.Add("Memo");
            SalesReceiptexportData.Columns.Add("CustomerMsgFullName");
            SalesReceiptexportData.Columns.Add("IsToBePrinted");
            SalesReceiptexportData.Columns.Add("IsToBeEmailed");
            SalesReceiptexportData.Columns.Add("IsTaxIncluded");
            // In the same way, CustomerSalesTaxcodeFullName is filled from
            // CustomerSalesTaxFullName, and on the next line DepositToAccountRefFullName is filled
            // from DepositToAccountFullName.
            SalesReceiptexportData.Columns.Add("CustomerSalesTaxcodeFullName");
            SalesReceiptexportData.Columns.Add("DepositToAccountRefFullName");
            // The columns from TxnLineID to LotNumber, plus Other1 and Other2, are filled only on
            // item rows. Group rows leave them as DBNull, not an empty string.
            SalesReceiptexportData.Columns.Add("TxnLineID");
            SalesReceiptexportData.Columns.Add("ItemRefFullName");
            SalesReceiptexportData.Columns.Add("Desc");
            SalesReceiptexportData.Columns.Add("Quantity");
            SalesReceiptexportData.Columns.Add("UOM");
            SalesReceiptexportData.Columns.Add("OverrideUOMFullName");
            SalesReceiptexportData.Columns.Add("Rate");
            SalesReceiptexportData.Columns.Add("LineClassRefFullName");
            SalesReceiptexportData.Columns.Add("Amount");
            SalesReceiptexportData.Columns.Add("InventorySiteRefFullName");
            // This column is filled from the list InventorySiteLocationRef, not from a list that
            // carries the column's full name.
            SalesReceiptexportData.Columns.Add("InventorySiteLocationRefFullName");
            SalesReceiptexportData.Columns.Add("ServiceDate");
            SalesReceiptexportData.Columns.Add("SalesTaxCodeFullName");
            // Although it sits among the line columns, Other is filled from a receipt-level
            // property and is written on group rows as well. It is therefore an empty string or a
            // value on every row this method adds, never DBNull.
            SalesReceiptexportData.Columns.Add("Other");
            SalesReceiptexportData.Columns.Add("Other1");
            SalesReceiptexportData.Columns.Add("Other2");
            SalesReceiptexportData.Columns.Add("SerialNumber");
            SalesReceiptexportData.Columns.Add("LotNumber");
            // The columns from GroupTxnLineID on are filled only on group rows. Item rows leave
            // them as DBNull.
            SalesReceiptexportData.Columns.Add("GroupTxnLineID");
            // GroupItemFullName is filled from the list ItemGroupFullName, whose name reverses the
            // word order of the column's.
            SalesReceiptexportData.Columns.Add("GroupItemFullName");
            SalesReceiptexportData.Columns.Add("GroupDesc");
            SalesReceiptexportData.Columns.Add("GroupQuantity");
            SalesReceiptexportData.Columns.Add("IsPrintItemsInGroup");
            // The list behind this column, GroupLineTxnLineID, also decides how many group rows a
            // receipt yields: one for each non-null entry.
            SalesReceiptexportData.Columns.Add("GroupLineTxnLineID");
            SalesReceiptexportData.Columns.Add("GroupLineItemFullName");
            SalesReceiptexportData.Columns.Add("GroupLineDesc");
            SalesReceiptexportData.Columns.Add("GroupLineQuantity");
            SalesReceiptexportData.Columns.Add("GroupLineUOM");
            SalesReceiptexportData.Columns.Add("GroupLineOverrideUOM");
            SalesReceiptexportData.Columns.Add("GroupLineRate");
            SalesReceiptexportData.Columns.Add("GroupLineAmount");
            SalesReceiptexportData.Columns.Add("GroupLineServiceDate");
            SalesReceiptexportData.Columns.Add("GroupLineSalesTaxCodeFullName");
            SalesReceiptexportData.Columns.Add("GroupLineOther1");
            SalesReceiptexportData.Columns.Add("GroupLineOther2");

            // The rows of one receipt are contiguous, with all its item rows first and then all
            // its group rows.
            foreach (var SalesReceiptListobj in QbSalesReceiptListColl)
            {
                // Both counters restart for each receipt and index only that receipt's parallel
                // lists.
                int txnitemlinecounter = 0;
                // Each counter goes up exactly once per pass of its own loop, so it always matches
                // that loop's variable. On the third group pass, for example, GrpLinecounter and
                // txngrpitemlinecounter are both 2.
                int txngrpitemlinecounter = 0;

                // Every per-line list (ItemFullName, Desc, Rate and the rest) is read at the same
                // index as TxnLineID, so these lists must stay aligned entry for entry. For
                // TxnLineID ["L1", null, "L3"], two rows are made, and the second one reads
                // Desc[2], not Desc[1].
                for (int i = 0; i < SalesReceiptListobj.TxnLineID.Count; i++)
                {
                    // A null line ID skips the row. The counter still advances below, so later
                    // lines keep their index into the parallel lists.
                    if (SalesReceiptListobj.TxnLineID[txnitemlinecounter] != null)
                    {
                        // A new row starts with DBNull in every column, including custom columns
                        // added while earlier rows or receipts were handled. Only the cells
                        // assigned before Rows.Add get a value.
                        DataRow dRow = SalesReceiptexportData.NewRow();

                        // Each header assignment also writes the normalized value back to the
                        // receipt object. After this call, null header strings on the input are
                        // empty strings. The same write repeats for every row of the receipt
                        // without changing anything further.
                        dRow["TxnID"] = SalesReceiptListobj.TxnID = (string.IsNullOrEmpty(SalesReceiptListobj.TxnID)) ? string.Empty : SalesReceiptListobj.TxnID;
                        // A receipt with two item lines and one group line yields three rows.
                        // TxnID, TxnNumber and every other header cell hold identical values on
                        // all three, so these shared header cells are what tie the rows of one
                        // receipt together in the output.
                        dRow["TxnNumber"] = SalesReceiptListobj.TxnNumber = (string.IsNullOrEmpty(SalesReceiptListobj.TxnNumber)) ? string.Empty : SalesReceiptListobj.TxnNumber;
                        dRow["CustomerRefFullName"] = SalesReceiptListobj.CustomerRefFullName = (string.IsNullOrEmpty(SalesReceiptListobj.CustomerRefFullName)) ? string.Empty : SalesReceiptListobj.CustomerRefFullName;
                        dRow["ClassRefFullName"] = SalesReceiptListobj.ClassRefFullName = (string.IsNullOrEmpty(SalesReceiptListobj.ClassRefFullName)) ? string.Empty : SalesReceiptListobj.ClassRefFullName;
                        dRow["TemplateRefFullName"] = SalesReceiptListobj.TemplateRefFullName = (string.IsNullOrEmpty(SalesReceiptListobj.TemplateRefFullName)) ? string.Empty : SalesReceiptListobj.TemplateRefFullName;
                        // Dates are copied as the text stored on the receipt, with no parsing or
                        // reformatting. TxnDate, DueDate and ShipDate therefore keep whatever
                        // format the input used, and a missing date becomes an empty cell.
                        dRow["TxnDate"] = SalesReceiptListobj.TxnDate = (string.IsNullOrEmpty(SalesReceiptListobj.TxnDate)) ? string.Empty : SalesReceiptListobj.TxnDate;
                        dRow["RefNumber"] = SalesReceiptListobj.RefNumber = (string.IsNullOrEmpty(SalesReceiptListobj.RefNumber)) ? string.Empty : SalesReceiptListobj.RefNumber;
                        dRow["Addr1"] = SalesReceiptListobj.Addr1 = (string.IsNullOrEmpty(SalesReceiptListobj.Addr1)) ? string.Empty : SalesReceiptListobj.Addr1;
                        dRow["Addr2"] = SalesReceiptListobj.Addr2 = (string.IsNullOrEmpty(SalesReceiptListobj.Addr2)) ? string.Empty : SalesReceiptListobj.Addr2;
                        dRow["Addr3"] = SalesReceiptListobj.Addr3 = (string.IsNullOrEmpty(SalesReceiptListobj.Addr3)) ? string.Empty : SalesReceiptListobj.Addr3;
                        dRow["Addr4"] = SalesReceiptListobj.Addr4 = (string.IsNullOrEmpty(SalesReceiptListobj.Addr4)) ? string.Empty : SalesReceiptListobj.Addr4;
                        dRow["Addr5"] = SalesReceiptListobj.Addr5 = (string.IsNullOrEmpty(SalesReceiptListobj.Addr5)) ? string.Empty : SalesReceiptListobj.Addr5;
                        dRow["City"] = SalesReceiptListobj.City = (string.IsNullOrEmpty(SalesReceiptListobj.City)) ? string.Empty : SalesReceiptListobj.City;
                        dRow["State"] = SalesReceiptListobj.State = (string.IsNullOrEmpty(SalesReceiptListobj.State)) ? string.Empty : SalesReceiptListobj.State;
                        dRow["PostalCode"] = SalesReceiptListobj.PostalCode = (string.IsNullOrEmpty(SalesReceiptListobj.PostalCode)) ? string.Empty : SalesReceiptListobj.PostalCode;
                        dRow["Country"] = SalesReceiptListobj.Country = (string.IsNullOrEmpty(SalesReceiptListobj.Country)) ? string.Empty : SalesReceiptListobj.Country;
                        dRow["ShipAddr1"] = SalesReceiptListobj.ShipAddr1 = (string.IsNullOrEmpty(SalesReceiptListobj.ShipAddr1)) ? string.Empty : SalesReceiptListobj.ShipAddr1;
                        dRow["ShipAddr2"] = SalesReceiptListobj.ShipAddr2 = (string.IsNullOrEmpty(SalesReceiptListobj.ShipAddr2)) ? string.Empty : SalesReceiptListobj.ShipAddr2;
                        dRow["ShipAddr3"] = SalesReceiptListobj.ShipAddr3 = (string.IsNullOrEmpty(SalesReceiptListobj.ShipAddr3)) ? string.Empty : SalesReceiptListobj.ShipAddr3;
                        dRow["ShipAddr4"] = SalesReceiptListobj.ShipAddr4 = (string.IsNullOrEmpty(SalesReceiptListobj.ShipAddr4)) ? string.Empty : SalesReceiptListobj.ShipAddr4;
                        dRow["ShipCity"] = SalesReceiptListobj.ShipCity = (string.IsNullOrEmpty(SalesReceiptListobj.ShipCity)) ? string.Empty : SalesReceiptListobj.ShipCity;
                        dRow["ShipState"] = SalesReceiptListobj.ShipState = (string.IsNullOrEmpty(SalesReceiptListobj.ShipState)) ? string.Empty : SalesReceiptListobj.ShipState;
                        dRow["ShipPostalCode"] = SalesReceiptListobj.ShipPostalCode = (string.IsNullOrEmpty(SalesReceiptListobj.ShipPostalCode)) ? string.Empty : SalesReceiptListobj.ShipPostalCode;
                        dRow["ShipCountry"] = SalesReceiptListobj.ShipCountry = (string.IsNullOrEmpty(SalesReceiptListobj.ShipCountry)) ? string.Empty : SalesReceiptListobj.ShipCountry;
                        // Flag fields such as IsPending, IsToBePrinted, IsToBeEmailed and
                        // IsTaxIncluded pass through as strings. Nothing here turns them into
                        // booleans, so a missing flag becomes an empty cell, not false.
                        dRow["IsPending"] = SalesReceiptListobj.IsPending = (string.IsNullOrEmpty(SalesReceiptListobj.IsPending)) ? string.Empty : SalesReceiptListobj.IsPending;
                        dRow["CheckNumber"] = SalesReceiptListobj.CheckNumber = (string.IsNullOrEmpty(SalesReceiptListobj.CheckNumber)) ? string.Empty : SalesReceiptListobj.CheckNumber;
                        dRow["PaymentMethodRefFullName"] = SalesReceiptListobj.PaymentMethodRefFullName = (string.IsNullOrEmpty(SalesReceiptListobj.PaymentMethodRefFullName)) ? string.Empty : SalesReceiptListobj.PaymentMethodRefFullName;
                        dRow["DueDate"] = SalesReceiptListobj.DueDate = (string.IsNullOrEmpty(SalesReceiptListobj.DueDate)) ? string.Empty : SalesReceiptListobj.DueDate;
                        dRow["SalesRepRefFullName"] = SalesReceiptListobj.SalesRepRefFullName = (string.IsNullOrEmpty(SalesReceiptListobj.SalesRepRefFullName)) ? string.Empty : SalesReceiptListobj.SalesRepRefFullName;
                        dRow["ShipDate"] = SalesReceiptListobj.ShipDate = (string.IsNullOrEmpty(SalesReceiptListobj.ShipDate)) ? string.Empty : SalesReceiptListobj.ShipDate;
                        dRow["ShipMethodRefFullName"] = SalesReceiptListobj.ShipMethodRefFullName = (string.IsNullOrEmpty(SalesReceiptListobj.ShipMethodRefFullName)) ? string.Empty : SalesReceiptListobj.ShipMethodRefFullName;
                        dRow["FOB"] = SalesReceiptListobj.FOB = (string.IsNullOrEmpty(SalesReceiptListobj.FOB)) ? string.Empty : SalesReceiptListobj.FOB;
                        dRow["ItemSalesTaxRefFullName"] = SalesReceiptListobj.ItemSalesTaxFullName = (string.IsNullOrEmpty(SalesReceiptListobj.ItemSalesTaxFullName)) ? string.Empty : SalesReceiptListobj.ItemSalesTaxFullName;
                        // The percentage is copied as text and is not applied to any line amount
                        // or to TotalAmount in this method.
                        dRow["SalesTaxPercentage"] = SalesReceiptListobj.SalesTaxPercentage = (string.IsNullOrEmpty(SalesReceiptListobj.SalesTaxPercentage)) ? string.Empty : SalesReceiptListobj.SalesTaxPercentage;
                        // TotalAmount is copied without the null-to-empty step used for the other
                        // header fields.
                        dRow["TotalAmount"] = SalesReceiptListobj.TotalAmount;
                        dRow["CurrencyFullName"] = SalesReceiptListobj.CurrencyFullName = (string.IsNullOrEmpty(SalesReceiptListobj.CurrencyFullName)) ? string.Empty : SalesReceiptListobj.CurrencyFullName;
                        dRow["Memo"] = SalesReceiptListobj.Memo = (string.IsNullOrEmpty(SalesReceiptListobj.Memo)) ? string.Empty : SalesReceiptListobj.Memo;
                        dRow["CustomerMsgFullName"] = SalesReceiptListobj.CustomerMsgFullName = (string.IsNullOrEmpty(SalesReceiptListobj.CustomerMsgFullName)) ? string.Empty : SalesReceiptListobj.CustomerMsgFullName;
                        dRow["IsToBePrinted"] = SalesReceiptListobj.IsToBePrinted = (string.IsNullOrEmpty(SalesReceiptListobj.IsToBePrinted)) ? string.Empty : SalesReceiptListobj.IsToBePrinted;
                        dRow["IsToBeEmailed"] = SalesReceiptListobj.IsToBeEmailed = (string.IsNullOrEmpty(SalesReceiptListobj.IsToBeEmailed)) ? string.Empty : SalesReceiptListobj.IsToBeEmailed;
                        dRow["IsTaxIncluded"] = SalesReceiptListobj.IsTaxIncluded = (string.IsNullOrEmpty(SalesReceiptListobj.IsTaxIncluded)) ? string.Empty : SalesReceiptListobj.IsTaxIncluded;
                        dRow["CustomerSalesTaxcodeFullName"] = SalesReceiptListobj.CustomerSalesTaxFullName = (string.IsNullOrEmpty(SalesReceiptListobj.CustomerSalesTaxFullName)) ? string.Empty : SalesReceiptListobj.CustomerSalesTaxFullName;
                        dRow["DepositToAccountRefFullName"] = SalesReceiptListobj.DepositToAccountFullName = (string.IsNullOrEmpty(SalesReceiptListobj.DepositToAccountFullName)) ? string.Empty : SalesReceiptListobj.DepositToAccountFullName;
                        // Other is a receipt-level field and repeats on every row, unlike Other1
                        // and Other2, which are taken per line.
                        dRow["Other"] = SalesReceiptListobj.Other = (string.IsNullOrEmpty(SalesReceiptListobj.Other)) ? string.Empty : SalesReceiptListobj.Other;
                        // ElementAtOrDefault reads null past the end of a list. A per-line list
                        // shorter than TxnLineID therefore gives empty cells instead of an index
                        // error.
                        if (SalesReceiptListobj.TxnLineID.Count == 0 || SalesReceiptListobj.TxnLineID.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["TxnLineID"] = string.Empty; }
                        else
                        { dRow["TxnLineID"] = SalesReceiptListobj.TxnLineID[txnitemlinecounter]; }

                        // Each per-line block follows one rule: a list too short for this index,
                        // or a null entry at it, gives an empty string. With ItemFullName
                        // ["Widget"] and TxnLineID ["L1", "L2"], the L1 row gets Widget and the L2
                        // row gets an empty ItemRefFullName, not DBNull.
                        if (SalesReceiptListobj.ItemFullName.Count == 0 || SalesReceiptListobj.ItemFullName.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["ItemRefFullName"] = string.Empty; }
                        else { dRow["ItemRefFullName"] = SalesReceiptListobj.ItemFullName[txnitemlinecounter]; }

                        // Every per-line list is reached through Count, so each one, Desc
                        // included, must be an existing list; a null list throws at Count. An
                        // empty list is accepted and gives empty cells on every item row.
                        if (SalesReceiptListobj.Desc.Count == 0 || SalesReceiptListobj.Desc.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["Desc"] = string.Empty; }
                        else { dRow["Desc"] = SalesReceiptListobj.Desc[txnitemlinecounter]; }

                        // Quantity, Rate and Amount are copied as the lists hold them. This method
                        // does no numeric parsing, rounding or formatting on them.
                        if (SalesReceiptListobj.Quantity.Count == 0 || SalesReceiptListobj.Quantity.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["Quantity"] = string.Empty; }
                        else { dRow["Quantity"] = SalesReceiptListobj.Quantity[txnitemlinecounter]; }

                        // UOM and OverrideUOMFullName come from separate lists into separate
                        // columns. An override value does not replace the UOM cell, and both can
                        // appear on the same row.
                        if (SalesReceiptListobj.UOM.Count == 0 || SalesReceiptListobj.UOM.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["UOM"] = string.Empty; }
                        else { dRow["UOM"] = SalesReceiptListobj.UOM[txnitemlinecounter]; }

                        if (SalesReceiptListobj.OverrideUOMFullName.Count == 0 || SalesReceiptListobj.OverrideUOMFullName.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["OverrideUOMFullName"] = string.Empty; }
                        else { dRow["OverrideUOMFullName"] = SalesReceiptListobj.OverrideUOMFullName[txnitemlinecounter]; }

                        if (SalesReceiptListobj.Rate.Count == 0 || SalesReceiptListobj.Rate.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["Rate"] = string.Empty; }
                        else { dRow["Rate"] = SalesReceiptListobj.Rate[txnitemlinecounter]; }

                        if (SalesReceiptListobj.LineClassRefFullName.Count == 0 || SalesReceiptListobj.LineClassRefFullName.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["LineClassRefFullName"] = string.Empty; }
                        else { dRow["LineClassRefFullName"] = SalesReceiptListobj.LineClassRefFullName[txnitemlinecounter]; }

                        // Amount comes from its own list and is not recomputed from Quantity and
                        // Rate. A row shows whatever the three lists hold at this index, even if
                        // they do not multiply out.
                        if (SalesReceiptListobj.Amount.Count == 0 || SalesReceiptListobj.Amount.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["Amount"] = string.Empty; }
                        else { dRow["Amount"] = SalesReceiptListobj.Amount[txnitemlinecounter]; }

                        if (SalesReceiptListobj.InventorySiteRefFullName.Count == 0 || SalesReceiptListobj.InventorySiteRefFullName.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["InventorySiteRefFullName"] = string.Empty; }
                        else { dRow["InventorySiteRefFullName"] = SalesReceiptListobj.InventorySiteRefFullName[txnitemlinecounter]; }

                        if (SalesReceiptListobj.InventorySiteLocationRef.Count == 0 || SalesReceiptListobj.InventorySiteLocationRef.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["InventorySiteLocationRefFullName"] = string.Empty; }
                        else { dRow["InventorySiteLocationRefFullName"] = SalesReceiptListobj.InventorySiteLocationRef[txnitemlinecounter]; }

                        // ServiceDate, like the header dates, is copied as text with no date
                        // handling.
                        if (SalesReceiptListobj.ServiceDate.Count == 0 || SalesReceiptListobj.ServiceDate.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["ServiceDate"] = string.Empty; }
                        else { dRow["ServiceDate"] = SalesReceiptListobj.ServiceDate[txnitemlinecounter]; }

                        if (SalesReceiptListobj.SalesTaxCodeFullName.Count == 0 || SalesReceiptListobj.SalesTaxCodeFullName.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["SalesTaxCodeFullName"] = string.Empty; }
                        else { dRow["SalesTaxCodeFullName"] = SalesReceiptListobj.SalesTaxCodeFullName[txnitemlinecounter]; }

                        // SerialNumber and LotNumber are read independently. Depending on which
                        // list has a non-null entry at this index, one row can hold both, either,
                        // or neither.
                        if (SalesReceiptListobj.SerialNumber.Count == 0 || SalesReceiptListobj.SerialNumber.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["SerialNumber"] = string.Empty; }
                        else { dRow["SerialNumber"] = SalesReceiptListobj.SerialNumber[txnitemlinecounter]; }

                        if (SalesReceiptListobj.LotNumber.Count == 0 || SalesReceiptListobj.LotNumber.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["LotNumber"] = string.Empty; }
                        else { dRow["LotNumber"] = SalesReceiptListobj.LotNumber[txnitemlinecounter]; }

                        // Custom fields are applied per item row. DataExtName and DataExtValue are
                        // read at the same index, so DataExtValue needs at least as many entries
                        // as DataExtName.
                        for (int DataExtcount = 0; DataExtcount < SalesReceiptListobj.DataExtName.Count; DataExtcount++)
                        {
                            // An entry with a null or empty name is skipped together with its
                            // value.
                            if (!String.IsNullOrEmpty(SalesReceiptListobj.DataExtName[DataExtcount]))
                            {
                                // for line level datext
                                if (SalesReceiptListobj.DataExtName[DataExtcount].Contains("|"))
                                {
                                    // A line-level custom field arrives as a name
                                    // "field|ownerTxnLineID" and a value "value|ownerTxnLineID".
                                    // The value must also contain a '|', or index 1 is out of
                                    // range. Only the first two parts of each split are used.
                                    string[] DataExtNameOwnerid = SalesReceiptListobj.DataExtName[DataExtcount].Split('|');
                                    string[] DataExtValueOwnerid = SalesReceiptListobj.DataExtValue[DataExtcount].Split('|');
                                    // The field is written only into the row whose line ID matches
                                    // the owner in both the name and the value. For example, name
                                    // "Color|L3" with value "Red|L3" puts "Red" in column Color on
                                    // the L3 row and leaves every other row without it.
                                    if (SalesReceiptListobj.TxnLineID[txnitemlinecounter] == DataExtNameOwnerid[1] && SalesReceiptListobj.TxnLineID[txnitemlinecounter] == DataExtValueOwnerid[1])
                                    {
                                        // A column is added the first time a field name is met, so
                                        // rows already in the table hold DBNull in it.
                                        // DataColumnCollection name lookup falls back to a
                                        // case-insensitive match, so a field named "memo" writes
                                        // into the existing Memo column instead of adding a new
                                        // one.
                                        if (!SalesReceiptexportData.Columns.Contains(DataExtNameOwnerid[0]))
                                        {
                                            // The Contains check stops a field name that occurs on
                                            // several lines or receipts from adding a second
                                            // column. DataColumnCollection.Add throws
                                            // DuplicateNameException for a name that is already
                                            // present.
                                            SalesReceiptexportData.Columns.Add(DataExtNameOwnerid[0]);
                                        }

                                        // If DataExtName holds the same field for the same line
                                        // twice, both writes reach this cell and the value from
                                        // the later entry is kept.
                                        dRow[DataExtNameOwnerid[0]] = DataExtValueOwnerid[0];
                                    }
                                }
                                else
                                {
                                    // A name without '|' is a receipt-level field. Its value goes
                                    // into every item row of the receipt; for example, name
                                    // "Region" with value "East" puts East on each of them.
                                    if (!SalesReceiptexportData.Columns.Contains(SalesReceiptListobj.DataExtName[DataExtcount]))
                                    {
                                        // This runs only while an item row is being built. A
                                        // receipt-level custom field on a receipt that yields no
                                        // item rows adds no column and appears nowhere in the
                                        // table.
                                        SalesReceiptexportData.Columns.Add(SalesReceiptListobj.DataExtName[DataExtcount]);
                                    }
                                    // Custom fields are written after the fixed item columns. A
                                    // field named like a fixed column, such as "Desc", therefore
                                    // replaces that column's value on this row.
                                    dRow[SalesReceiptListobj.DataExtName[DataExtcount]] = SalesReceiptListobj.DataExtValue[DataExtcount];
                                }
                            }
                        }

                        // Other1 and Other2 are filled after the custom-field loop, so a custom
                        // field with either name is overwritten here by the per-line value.
                        if (SalesReceiptListobj.Other1.Count == 0 || SalesReceiptListobj.Other1.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["Other1"] = string.Empty; }
                        else { dRow["Other1"] = SalesReceiptListobj.Other1[txnitemlinecounter]; }

                        // Other2 is indexed by the item line position like every other per-line
                        // list. For Other2 ["x"] and two item rows, the first row gets x and the
                        // second gets an empty cell.
                        if (SalesReceiptListobj.Other2.Count == 0 || SalesReceiptListobj.Other2.ElementAtOrDefault(txnitemlinecounter) == null)
                        { dRow["Other2"] = string.Empty; }
                        else { dRow["Other2"] = SalesReceiptListobj.Other2[txnitemlinecounter]; }

                        // NewRow only builds the row against the current columns. The row joins
                        // the table here, after all its cells are set.
                        SalesReceiptexportData.Rows.Add(dRow);

                    }
                    // This advances even for skipped lines, so it always equals i at the top of
                    // each pass.
                    txnitemlinecounter++;
                }
                //Group listing
                for (int GrpLinecounter = 0; GrpLinecounter < SalesReceiptListobj.GroupLineTxnLineID.Count; GrpLinecounter++)
                {
                    int GroupLineDatacounter = 0;
                    // This loop mirrors the item loop. GroupLineTxnLineID sets the row count, a
                    // null entry skips its row, and every Group list, including GroupTxnLineID and
                    // ItemGroupFullName, is read at this same index. A group-level value therefore
                    // appears on a row only if its list has an entry at that row's index.
                    if (SalesReceiptListobj.GroupLineTxnLineID[txngrpitemlinecounter] != null)
                    {
                        // Group rows never run the custom-field loop, so custom columns stay
                        // DBNull on them.
                        DataRow dRow = SalesReceiptexportData.NewRow();

                        // This header block repeats the one in the item pass. A header column that
                        // is added, renamed or normalized differently in one block must be changed
                        // in the other too, or group rows will disagree with the item rows of the
                        // same receipt.
                        dRow["TxnID"] = SalesReceiptListobj.TxnID = (string.IsNullOrEmpty(SalesReceiptListobj.TxnID)) ? string.Empty : SalesReceiptListobj.TxnID;
                        dRow["TxnNumber"] = SalesReceiptListobj.TxnNumber = (string.IsNullOrEmpty(SalesReceiptListobj.TxnNumber)) ? string.Empty : SalesReceiptListobj.TxnNumber;
                        dRow["CustomerRefFullName"] = SalesReceiptListobj.CustomerRefFullName = (string.IsNullOrEmpty(SalesReceiptListobj.CustomerRefFullName)) ? string.Empty : SalesReceiptListobj.CustomerRefFullName;
                        dRow["ClassRefFullName"] = SalesReceiptListobj.ClassRefFullName = (string.IsNullOrEmpty(SalesReceiptListobj.ClassRefFullName)) ? string.Empty : SalesReceiptListobj.ClassRefFullName;
                        dRow["TemplateRefFullName"] = SalesReceiptListobj.TemplateRefFullName = (string.IsNullOrEmpty(SalesReceiptListobj.TemplateRefFullName)) ? string.Empty : SalesReceiptListobj.TemplateRefFullName;
                        dRow["TxnDate"] = SalesReceiptListobj.TxnDate = (string.IsNullOrEmpty(SalesReceiptListobj.TxnDate)) ? string.Empty : SalesReceiptListobj.TxnDate;
                        dRow["RefNumber"] = SalesReceiptListobj.RefNumber = (string.IsNullOrEmpty(SalesReceiptListobj.RefNumber)) ? string.Empty : SalesReceiptListobj.RefNumber;
                        dRow["Addr1"] = SalesReceiptListobj.Addr1 = (string.IsNullOrEmpty(SalesReceiptListobj.Addr1)) ? string.Empty : SalesReceiptListobj.Addr1;
                        dRow["Addr2"] = SalesReceiptListobj.Addr2 = (string.IsNullOrEmpty(SalesReceiptListobj.Addr2)) ? string.Empty : SalesReceiptListobj.Addr2;
                        dRow["Addr3"] = SalesReceiptListobj.Addr3 = (string.IsNullOrEmpty(SalesReceiptListobj.Addr3)) ? string.Empty : SalesReceiptListobj.Addr3;
                        dRow["Addr4"] = SalesReceiptListobj.Addr4 = (string.IsNullOrEmpty(SalesReceiptListobj.Addr4)) ? string.Empty : SalesReceiptListobj.Addr4;
                        dRow["Addr5"] = SalesReceiptListobj.Addr5 = (string.IsNullOrEmpty(SalesReceiptListobj.Addr5)) ? string.Empty : SalesReceiptListobj.Addr5;
                        dRow["City"] = SalesReceiptListobj.City = (string.IsNullOrEmpty(SalesReceiptListobj.City)) ? string.Empty : SalesReceiptListobj.City;
                        dRow["State"] = SalesReceiptListobj.State = (string.IsNullOrEmpty(SalesReceiptListobj.State)) ? string.Empty : SalesReceiptListobj.State;
                        dRow["PostalCode"] = SalesReceiptListobj.PostalCode = (string.IsNullOrEmpty(SalesReceiptListobj.PostalCode)) ? string.Empty : SalesReceiptListobj.PostalCode;
                        dRow["Country"] = SalesReceiptListobj.Country = (string.IsNullOrEmpty(SalesReceiptListobj.Country)) ? string.Empty : SalesReceiptListobj.Country;
                        dRow["ShipAddr1"] = SalesReceiptListobj.ShipAddr1 = (string.IsNullOrEmpty(SalesReceiptListobj.ShipAddr1)) ? string.Empty : SalesReceiptListobj.ShipAddr1;
                        dRow["ShipAddr2"] = SalesReceiptListobj.ShipAddr2 = (string.IsNullOrEmpty(SalesReceiptListobj.ShipAddr2)) ? string.Empty : SalesReceiptListobj.ShipAddr2;
                        dRow["ShipAddr3"] = SalesReceiptListobj.ShipAddr3 = (string.IsNullOrEmpty(SalesReceiptListobj.ShipAddr3)) ? string.Empty : SalesReceiptListobj.ShipAddr3;
                        dRow["ShipAddr4"] = SalesReceiptListobj.ShipAddr4 = (string.IsNullOrEmpty(SalesReceiptListobj.ShipAddr4)) ? string.Empty : SalesReceiptListobj.ShipAddr4;
                        dRow["ShipCity"] = SalesReceiptListobj.ShipCity = (string.IsNullOrEmpty(SalesReceiptListobj.ShipCity)) ? string.Empty : SalesReceiptListobj.ShipCity;
                        dRow["ShipState"] = SalesReceiptListobj.ShipState = (string.IsNullOrEmpty(SalesReceiptListobj.ShipState)) ? string.Empty : SalesReceiptListobj.ShipState;
                        dRow["ShipPostalCode"] = SalesReceiptListobj.ShipPostalCode = (string.IsNullOrEmpty(SalesReceiptListobj.ShipPostalCode)) ? string.Empty : SalesReceiptListobj.ShipPostalCode;
                        dRow["ShipCountry"] = SalesReceiptListobj.ShipCountry = (string.IsNullOrEmpty(SalesReceiptListobj.ShipCountry)) ? string.Empty : SalesReceiptListobj.ShipCountry;
                        dRow["IsPending"] = SalesReceiptListobj.IsPending = (string.IsNullOrEmpty(SalesReceiptListobj.IsPending)) ? string.Empty : SalesReceiptListobj.IsPending;
                        dRow["CheckNumber"] = SalesReceiptListobj.CheckNumber = (string.IsNullOrEmpty(SalesReceiptListobj.CheckNumber)) ? string.Empty : SalesReceiptListobj.CheckNumber;
                        dRow["PaymentMethodRefFullName"] = SalesReceiptListobj.PaymentMethodRefFullName = (string.IsNullOrEmpty(SalesReceiptListobj.PaymentMethodRefFullName)) ? string.Empty : SalesReceiptListobj.PaymentMethodRefFullName;
                        dRow["DueDate"] = SalesReceiptListobj.DueDate = (string.IsNullOrEmpty(SalesReceiptListobj.DueDate)) ? string.Empty : SalesReceiptListobj.DueDate;
                        dRow["SalesRepRefFullName"] = SalesReceiptListobj.SalesRepRefFullName = (string.IsNullOrEmpty(SalesReceiptListobj.SalesRepRefFullName)) ? string.Empty : SalesReceiptListobj.SalesRepRefFullName;
                        dRow["ShipDate"] = SalesReceiptListobj.ShipDate = (string.IsNullOrEmpty(SalesReceiptListobj.ShipDate)) ? string.Empty : SalesReceiptListobj.ShipDate;
                        dRow["ShipMethodRefFullName"] = SalesReceiptListobj.ShipMethodRefFullName = (string.IsNullOrEmpty(SalesReceiptListobj.ShipMethodRefFullName)) ? string.Empty : SalesReceiptListobj.ShipMethodRefFullName;
                        dRow["FOB"] = SalesReceiptListobj.FOB = (string.IsNullOrEmpty(SalesReceiptListobj.FOB)) ? string.Empty : SalesReceiptListobj.FOB;
                        dRow["ItemSalesTaxRefFullName"] = SalesReceiptListobj.ItemSalesTaxFullName = (string.IsNullOrEmpty(SalesReceiptListobj.ItemSalesTaxFullName)) ? string.Empty : SalesReceiptListobj.ItemSalesTaxFullName;
                        dRow["SalesTaxPercentage"] = SalesReceiptListobj.SalesTaxPercentage = (string.IsNullOrEmpty(SalesReceiptListobj.SalesTaxPercentage)) ? string.Empty : SalesReceiptListobj.SalesTaxPercentage;
                        // TotalAmount is copied raw here as well, so item rows and group rows of
                        // one receipt hold the same TotalAmount value.
                        dRow["TotalAmount"] = SalesReceiptListobj.TotalAmount;
                        dRow["CurrencyFullName"] = SalesReceiptListobj.CurrencyFullName = (string.IsNullOrEmpty(SalesReceiptListobj.CurrencyFullName)) ? string.Empty : SalesReceiptListobj.CurrencyFullName;
                        dRow["Memo"] = SalesReceiptListobj.Memo = (string.IsNullOrEmpty(SalesReceiptListobj.Memo)) ? string.Empty : SalesReceiptListobj.Memo;
                        dRow["CustomerMsgFullName"] = SalesReceiptListobj.CustomerMsgFullName = (string.IsNullOrEmpty(SalesReceiptListobj.CustomerMsgFullName)) ? string.Empty : SalesReceiptListobj.CustomerMsgFullName;
                        dRow["IsToBePrinted"] = SalesReceiptListobj.IsToBePrinted = (string.IsNullOrEmpty(SalesReceiptListobj.IsToBePrinted)) ? string.Empty : SalesReceiptListobj.IsToBePrinted;
                        dRow["IsToBeEmailed"] = SalesReceiptListobj.IsToBeEmailed = (string.IsNullOrEmpty(SalesReceiptListobj.IsToBeEmailed)) ? string.Empty : SalesReceiptListobj.IsToBeEmailed;
                        dRow["IsTaxIncluded"] = SalesReceiptListobj.IsTaxIncluded = (string.IsNullOrEmpty(SalesReceiptListobj.IsTaxIncluded)) ? string.Empty : SalesReceiptListobj.IsTaxIncluded;
                        dRow["CustomerSalesTaxcodeFullName"] = SalesReceiptListobj.CustomerSalesTaxFullName = (string.IsNullOrEmpty(SalesReceiptListobj.CustomerSalesTaxFullName)) ? string.Empty : SalesReceiptListobj.CustomerSalesTaxFullName;
                        dRow["DepositToAccountRefFullName"] = SalesReceiptListobj.DepositToAccountFullName = (string.IsNullOrEmpty(SalesReceiptListobj.DepositToAccountFullName)) ? string.Empty : SalesReceiptListobj.DepositToAccountFullName;
                        dRow["Other"] = SalesReceiptListobj.Other = (string.IsNullOrEmpty(SalesReceiptListobj.Other)) ? string.Empty : SalesReceiptListobj.Other;

                        // As with item lines, a Group list shorter than GroupLineTxnLineID gives
                        // empty cells past its end.
                        if (SalesReceiptListobj.GroupTxnLineID.Count == 0 || SalesReceiptListobj.GroupTxnLineID.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupTxnLineID"] = string.Empty; }
                        else { dRow["GroupTxnLineID"] = SalesReceiptListobj.GroupTxnLineID[txngrpitemlinecounter]; }

                        // Group-level lists share the group line index. With GroupLineTxnLineID
                        // ["G1", "G2"] and ItemGroupFullName ["Kit"], only the G1 row shows Kit,
                        // and the G2 row gets an empty GroupItemFullName.
                        if (SalesReceiptListobj.ItemGroupFullName.Count == 0 || SalesReceiptListobj.ItemGroupFullName.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupItemFullName"] = string.Empty; }
                        else { dRow["GroupItemFullName"] = SalesReceiptListobj.ItemGroupFullName[txngrpitemlinecounter]; }

                        if (SalesReceiptListobj.GroupDesc.Count == 0 || SalesReceiptListobj.GroupDesc.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupDesc"] = string.Empty; }
                        else { dRow["GroupDesc"] = SalesReceiptListobj.GroupDesc[txngrpitemlinecounter]; }

                        // GroupQuantity and GroupLineQuantity come from different lists but share
                        // this index, so both can appear on one row. Neither is derived from the
                        // other here.
                        if (SalesReceiptListobj.GroupQuantity.Count == 0 || SalesReceiptListobj.GroupQuantity.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupQuantity"] = string.Empty; }
                        else { dRow["GroupQuantity"] = SalesReceiptListobj.GroupQuantity[txngrpitemlinecounter]; }

                        // IsPrintItemsInGroup passes through as text, like the header flags, and
                        // is not turned into a boolean.
                        if (SalesReceiptListobj.IsPrintItemsInGroup.Count == 0 || SalesReceiptListobj.IsPrintItemsInGroup.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["IsPrintItemsInGroup"] = string.Empty; }
                        else { dRow["IsPrintItemsInGroup"] = SalesReceiptListobj.IsPrintItemsInGroup[txngrpitemlinecounter]; }

                        // Inside this branch the entry is already known to be non-null, so this
                        // cell always gets the line ID itself. With GroupLineTxnLineID ["G1",
                        // null, "G3"], two rows are made, holding G1 and G3.
                        if (SalesReceiptListobj.GroupLineTxnLineID.Count == 0 || SalesReceiptListobj.GroupLineTxnLineID.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupLineTxnLineID"] = string.Empty; }
                        else { dRow["GroupLineTxnLineID"] = SalesReceiptListobj.GroupLineTxnLineID[txngrpitemlinecounter]; }

                        if (SalesReceiptListobj.GroupLineItemFullName.Count == 0 || SalesReceiptListobj.GroupLineItemFullName.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupLineItemFullName"] = string.Empty; }
                        else { dRow["GroupLineItemFullName"] = SalesReceiptListobj.GroupLineItemFullName[txngrpitemlinecounter]; }

                        if (SalesReceiptListobj.GroupLineDesc.Count == 0 || SalesReceiptListobj.GroupLineDesc.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupLineDesc"] = string.Empty; }
                        else { dRow["GroupLineDesc"] = SalesReceiptListobj.GroupLineDesc[txngrpitemlinecounter]; }

                        if (SalesReceiptListobj.GroupLineQuantity.Count == 0 || SalesReceiptListobj.GroupLineQuantity.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupLineQuantity"] = string.Empty; }
                        else { dRow["GroupLineQuantity"] = SalesReceiptListobj.GroupLineQuantity[txngrpitemlinecounter]; }

                        if (SalesReceiptListobj.GroupLineUOM.Count == 0 || SalesReceiptListobj.GroupLineUOM.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupLineUOM"] = string.Empty; }
                        else { dRow["GroupLineUOM"] = SalesReceiptListobj.GroupLineUOM[txngrpitemlinecounter]; }

                        // GroupLineOverrideUOM has no FullName suffix, unlike the item column
                        // OverrideUOMFullName. The two columns are separate, and neither is
                        // written from the other's list.
                        if (SalesReceiptListobj.GroupLineOverrideUOM.Count == 0 || SalesReceiptListobj.GroupLineOverrideUOM.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupLineOverrideUOM"] = string.Empty; }
                        else { dRow["GroupLineOverrideUOM"] = SalesReceiptListobj.GroupLineOverrideUOM[txngrpitemlinecounter]; }

                        if (SalesReceiptListobj.GroupLineRate.Count == 0 || SalesReceiptListobj.GroupLineRate.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupLineRate"] = string.Empty; }
                        else { dRow["GroupLineRate"] = SalesReceiptListobj.GroupLineRate[txngrpitemlinecounter]; }

                        // As with item lines, GroupLineAmount is taken as stored and is not
                        // derived from GroupLineQuantity and GroupLineRate.
                        if (SalesReceiptListobj.GroupLineAmount.Count == 0 || SalesReceiptListobj.GroupLineAmount.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupLineAmount"] = string.Empty; }
                        else { dRow["GroupLineAmount"] = SalesReceiptListobj.GroupLineAmount[txngrpitemlinecounter]; }

                        // GroupLineServiceDate is copied as text, in the same way as ServiceDate
                        // on item rows.
                        if (SalesReceiptListobj.GroupLineServiceDate.Count == 0 || SalesReceiptListobj.GroupLineServiceDate.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupLineServiceDate"] = string.Empty; }
                        else { dRow["GroupLineServiceDate"] = SalesReceiptListobj.GroupLineServiceDate[txngrpitemlinecounter]; }

                        if (SalesReceiptListobj.GroupLineSalesTaxCodeFullName.Count == 0 || SalesReceiptListobj.GroupLineSalesTaxCodeFullName.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupLineSalesTaxCodeFullName"] = string.Empty; }
                        else { dRow["GroupLineSalesTaxCodeFullName"] = SalesReceiptListobj.GroupLineSalesTaxCodeFullName[txngrpitemlinecounter]; }

                        // Group rows put their per-line extras into GroupLineOther1 and
                        // GroupLineOther2. The Other1 and Other2 columns are not touched in this
                        // pass.
                        if (SalesReceiptListobj.GroupLineOther1.Count == 0 || SalesReceiptListobj.GroupLineOther1.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupLineOther1"] = string.Empty; }
                        else { dRow["GroupLineOther1"] = SalesReceiptListobj.GroupLineOther1[txngrpitemlinecounter]; }

                        // This is the last cell filled for a group row. The row is added to the
                        // table only on the next line, so an exception in any assignment above
                        // leaves no partial group row in the table.
                        if (SalesReceiptListobj.GroupLineOther2.Count == 0 || SalesReceiptListobj.GroupLineOther2.ElementAtOrDefault(txngrpitemlinecounter) == null)
                        { dRow["GroupLineOther2"] = string.Empty; }
                        else { dRow["GroupLineOther2"] = SalesReceiptListobj.GroupLineOther2[txngrpitemlinecounter]; }

                        // The table defines no primary key or unique constraint. Rows.Add
                        // therefore accepts rows that repeat the same TxnID, which happens for
                        // every receipt that yields more than one row.
                        SalesReceiptexportData.Rows.Add(dRow);
                        GroupLineDatacounter++;

                    }
                    // This advances even for null entries, which keeps the index aligned with all
                    // the Group lists.
                    txngrpitemlinecounter++;
                }
            }
            // The name is fixed and does not depend on the input, so even an empty collection
            // returns a table called Sales Receipt. The space in the name is kept as written.
            SalesReceiptexportData.TableName = "Sales Receipt";
            // The returned table has 78 fixed columns, plus one for each custom field name that
            // matched no existing column when it was first met. Rows appear receipt by receipt in
            // the collection's order, and within each receipt in list order.
            return SalesReceiptexportData;
        }
    }
}
