/*
 * Turns three kinds of POS result collections into flat DataTables for export: vouchers, inventory
 * cost adjustments and inventory quantity adjustments. Each method first declares its columns,
 * then walks its collection and builds rows that hold header fields and item-line fields side by
 * side. Every field passes through a null test, so a missing value lands in the row as an empty
 * string rather than as DBNull. The three methods share no state. Each builds, names and returns
 * its own table, and the name is set only after all rows are added.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DataProcessingBlocksPOS = QBPOSStreams;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        #region QB POS
        // Creating the Datatable for using POSVoucherCollection.
        public DataTable CreatePOSVoucherDataTable(DataProcessingBlocksPOS.POSVoucherCollection QVoucherListColl)
        {
            // Vouchers are flattened to one row per transaction line. Header fields such as TxnID
            // and VendorCode repeat on every row of a voucher, and the line's own amounts and item
            // fields sit beside them. Every column is added by name only, so all 43 are of type
            // string, and numeric or date values are converted to string form when stored. An
            // empty collection yields a table with all its columns and no rows.
            DataTable table = new DataTable();
            //Adding column header in the table
            table.Columns.Add("TxnID");
            table.Columns.Add("TimeCreated");
            table.Columns.Add("TimeModified");
            table.Columns.Add("Comments");
            table.Columns.Add("CompanyName");
            table.Columns.Add("Discount");
            table.Columns.Add("DiscountPercent");
            table.Columns.Add("Fee");
            table.Columns.Add("Freight");
            table.Columns.Add("HistoryDocStatus");
            table.Columns.Add("ItemsCount");
            table.Columns.Add("PayeeCode");
            table.Columns.Add("PayeeListID");
            table.Columns.Add("PayeeName");
            table.Columns.Add("StoreExchangeStatus");
            table.Columns.Add("StoreNumber");
            table.Columns.Add("Subtotal");
            table.Columns.Add("TermsDiscount");
            table.Columns.Add("TermsDiscountDays");
            table.Columns.Add("TermsNetDays");
            table.Columns.Add("Total");
            table.Columns.Add("TotalQty");
            table.Columns.Add("TxnDate");
            table.Columns.Add("TxnState");
            table.Columns.Add("VendorCode");
            table.Columns.Add("VendorListID");
            table.Columns.Add("VoucherNumber");
            table.Columns.Add("VoucherType");
            table.Columns.Add("Workstation");
            // Columns from here on are filled from the voucher's item details, read at the current
            // line position. The columns above come from the voucher header or from its per-line
            // amount arrays.
            table.Columns.Add("ListID");
            table.Columns.Add("ALU");
            table.Columns.Add("Attribute");
            table.Columns.Add("Cost");
            table.Columns.Add("Desc1");
            table.Columns.Add("Desc2");
            table.Columns.Add("ExtendedCost");
            table.Columns.Add("ItemNumber");
            table.Columns.Add("NumberOfBaseUnits");
            table.Columns.Add("OriginalOrderQty");
            table.Columns.Add("QtyReceived");
            table.Columns.Add("SerialNumber");
            table.Columns.Add("Size");
            table.Columns.Add("UPC");
            // Each voucher contributes one row for each non-null entry in its TxnLineID. A voucher
            // whose TxnLineID has length zero adds nothing to the table.
            foreach (DataProcessingBlocksPOS.POSVoucherList QVoucherList in QVoucherListColl)
            {
                // This counter starts at zero for every voucher and is incremented at the end of
                // every pass, skipped lines included. It therefore always equals
                // indexItemsDetails, so the null test below reads the same position the loop is
                // on.
                int indexPaymentsDetails = 0;
                // The length of TxnLineID sets the number of line positions. The per-line arrays
                // read below are indexed by the same position and so need at least as many
                // elements; otherwise the indexer throws. These include Discount, Subtotal, Total
                // and VoucherItemsDetails.
                for (int indexItemsDetails = 0; indexItemsDetails < QVoucherList.TxnLineID.Length; indexItemsDetails++)
                {
                    // A null line ID marks a position with no line, and that position gets no row.
                    // Example: TxnLineID = {"A", null, "C"} yields two rows, built from positions
                    // 0 and 2, and position 1's amounts are never read.
                    if (QVoucherList.TxnLineID[indexPaymentsDetails] != null)
                    {
                        // The row is created from the table's schema but stays detached until
                        // Rows.Add below. If a read throws partway through filling it, nothing
                        // half-built is left in the table.
                        DataRow dr = table.NewRow();
                        // These direct assignments are all overwritten in the null-check region
                        // below, so a row ends up with the values set there. For fields read per
                        // line there, such as Discount or Total, the later write puts this line's
                        // single element in place of the whole collection. Comments and
                        // StoreExchangeStatus get no assignment here and are filled only below.
                        dr["TxnID"] = QVoucherList.TxnID;
                        dr["TimeCreated"] = QVoucherList.TimeCreated;
                        dr["TimeModified"] = QVoucherList.TimeModified;
                        dr["CompanyName"] = QVoucherList.CompanyName;
                        dr["Discount"] = QVoucherList.Discount;
                        dr["DiscountPercent"] = QVoucherList.DiscountPercent;
                        dr["Fee"] = QVoucherList.Fee;
                        dr["Freight"] = QVoucherList.Freight;
                        dr["HistoryDocStatus"] = QVoucherList.HistoryDocStatus;
                        dr["ItemsCount"] = QVoucherList.ItemsCount;
                        dr["PayeeCode"] = QVoucherList.PayeeCode;
                        dr["PayeeListID"] = QVoucherList.PayeeListID;
                        dr["PayeeName"] = QVoucherList.PayeeName;
                        dr["StoreNumber"] = QVoucherList.StoreNumber;
                        dr["Subtotal"] = QVoucherList.Subtotal;
                        dr["TermsDiscount"] = QVoucherList.TermsDiscount;
                        dr["TermsDiscountDays"] = QVoucherList.TermsDiscountDays;
                        dr["TermsNetDays"] = QVoucherList.TermsNetDays;
                        dr["Total"] = QVoucherList.Total;
                        dr["TotalQty"] = QVoucherList.TotalQty;
                        dr["TxnDate"] = QVoucherList.TxnDate;
                        dr["TxnState"] = QVoucherList.TxnState;
                        dr["VendorCode"] = QVoucherList.VendorCode;
                        dr["VendorListID"] = QVoucherList.VendorListID;
                        dr["VoucherNumber"] = QVoucherList.VoucherNumber;
                        dr["VoucherType"] = QVoucherList.VoucherType;
                        dr["Workstation"] = QVoucherList.Workstation;
                        #region Check Condition for Null value fields.

                        //POS Voucher Details
                        if (QVoucherList.TxnID == null)
                            dr["TxnID"] = string.Empty;
                        else
                            dr["TxnID"] = QVoucherList.TxnID;
                        // Header strings like these are the same for every line of the voucher. A
                        // null becomes an empty string so the exported cell is blank instead of
                        // DBNull.
                        if (QVoucherList.TimeCreated == null)
                            dr["TimeCreated"] = string.Empty;
                        else
                            dr["TimeCreated"] = QVoucherList.TimeCreated;
                        if (QVoucherList.TimeModified == null)
                            dr["TimeModified"] = string.Empty;
                        else
                            dr["TimeModified"] = QVoucherList.TimeModified;
                        if (QVoucherList.Comments == null)
                            dr["Comments"] = string.Empty;
                        else
                            dr["Comments"] = QVoucherList.Comments;
                        if (QVoucherList.CompanyName == null)
                            dr["CompanyName"] = string.Empty;
                        else
                            dr["CompanyName"] = QVoucherList.CompanyName;
                        // Discount, DiscountPercent, Fee and Freight are read per line, and the
                        // element at this position is a nullable value. HasValue separates a
                        // missing amount, written as an empty string, from a real one. A real zero
                        // is kept, so 0 and missing stay distinguishable in the output.
                        if (!QVoucherList.Discount[indexItemsDetails].HasValue)
                            dr["Discount"] = string.Empty;
                        else
                            dr["Discount"] = QVoucherList.Discount[indexItemsDetails];
                        if (!QVoucherList.DiscountPercent[indexItemsDetails].HasValue)
                            dr["DiscountPercent"] = string.Empty;
                        else
                            dr["DiscountPercent"] = QVoucherList.DiscountPercent[indexItemsDetails];
                        if (!QVoucherList.Fee[indexItemsDetails].HasValue)
                            dr["Fee"] = string.Empty;
                        else
                            dr["Fee"] = QVoucherList.Fee[indexItemsDetails];
                        if (!QVoucherList.Freight[indexItemsDetails].HasValue)
                            dr["Freight"] = string.Empty;
                        else
                            dr["Freight"] = QVoucherList.Freight[indexItemsDetails];
                        if (QVoucherList.HistoryDocStatus == null)
                            dr["HistoryDocStatus"] = string.Empty;
                        else
                            dr["HistoryDocStatus"] = QVoucherList.HistoryDocStatus;
                        // ItemsCount is tested against null and written whole, so every row of the
                        // voucher carries the same count. It does not depend on which line the row
                        // is for.
                        if (QVoucherList.ItemsCount == null)
                            dr["ItemsCount"] = string.Empty;
                        else
                            dr["ItemsCount"] = QVoucherList.ItemsCount;
                        if (QVoucherList.PayeeCode == null)
                            dr["PayeeCode"] = string.Empty;
                        else
                            dr["PayeeCode"] = QVoucherList.PayeeCode;
                        if (QVoucherList.PayeeListID == null)
                            dr["PayeeListID"] = string.Empty;
                        else
                            dr["PayeeListID"] = QVoucherList.PayeeListID;
                        if (QVoucherList.PayeeName == null)
                            dr["PayeeName"] = string.Empty;
                        else
                            dr["PayeeName"] = QVoucherList.PayeeName;
                        if (QVoucherList.StoreExchangeStatus == null)
                            dr["StoreExchangeStatus"] = string.Empty;
                        else
                            dr["StoreExchangeStatus"] = QVoucherList.StoreExchangeStatus;
                        if (QVoucherList.StoreNumber == null)
                            dr["StoreNumber"] = string.Empty;
                        else
                            dr["StoreNumber"] = QVoucherList.StoreNumber;
                        // Subtotal, TermsDiscount and Total take the element for this line, so
                        // each row carries its own line's amounts. TermsDiscountDays and
                        // TermsNetDays below repeat the header value on every row.
                        if (!QVoucherList.Subtotal[indexItemsDetails].HasValue)
                            dr["Subtotal"] = string.Empty;
                        else
                            dr["Subtotal"] = QVoucherList.Subtotal[indexItemsDetails];
                        if (!QVoucherList.TermsDiscount[indexItemsDetails].HasValue)
                            dr["TermsDiscount"] = string.Empty;
                        else
                            dr["TermsDiscount"] = QVoucherList.TermsDiscount[indexItemsDetails];
                        if (QVoucherList.TermsDiscountDays == null)
                            dr["TermsDiscountDays"] = string.Empty;
                        else
                            dr["TermsDiscountDays"] = QVoucherList.TermsDiscountDays;
                        if (QVoucherList.TermsNetDays == null)
                            dr["TermsNetDays"] = string.Empty;
                        else
                            dr["TermsNetDays"] = QVoucherList.TermsNetDays;
                        if (!QVoucherList.Total[indexItemsDetails].HasValue)
                            dr["Total"] = string.Empty;
                        else
                            dr["Total"] = QVoucherList.Total[indexItemsDetails];
                        // TotalQty, like TxnDate and TxnState below, is written whole and repeats
                        // on every row of the voucher.
                        if (QVoucherList.TotalQty == null)
                            dr["TotalQty"] = string.Empty;
                        else
                            dr["TotalQty"] = QVoucherList.TotalQty;
                        if (QVoucherList.TxnDate == null)
                            dr["TxnDate"] = string.Empty;
                        else
                            dr["TxnDate"] = QVoucherList.TxnDate;
                        if (QVoucherList.TxnState == null)
                            dr["TxnState"] = string.Empty;
                        else
                            dr["TxnState"] = QVoucherList.TxnState;
                        if (QVoucherList.VendorCode == null)
                            dr["VendorCode"] = string.Empty;
                        else
                            dr["VendorCode"] = QVoucherList.VendorCode;
                        if (QVoucherList.VendorListID == null)
                            dr["VendorListID"] = string.Empty;
                        else
                            dr["VendorListID"] = QVoucherList.VendorListID;
                        if (QVoucherList.VoucherNumber == null)
                            dr["VoucherNumber"] = string.Empty;
                        else
                            dr["VoucherNumber"] = QVoucherList.VoucherNumber;
                        if (QVoucherList.VoucherType == null)
                            dr["VoucherType"] = string.Empty;
                        else
                            dr["VoucherType"] = QVoucherList.VoucherType;
                        if (QVoucherList.Workstation == null)
                            dr["Workstation"] = string.Empty;
                        else
                            dr["Workstation"] = QVoucherList.Workstation;

                        //Voucher Item Details
                        if (QVoucherList.VoucherItemsDetails[indexItemsDetails].ListID[indexItemsDetails] == null)
                            dr["ListID"] = string.Empty;
                        else
                            dr["ListID"] = QVoucherList.VoucherItemsDetails[indexItemsDetails].ListID[indexItemsDetails];
                        if (QVoucherList.VoucherItemsDetails[indexItemsDetails].ALU[indexItemsDetails] == null)
                            dr["ALU"] = string.Empty;
                        else
                            dr["ALU"] = QVoucherList.VoucherItemsDetails[indexItemsDetails].ALU[indexItemsDetails];
                        if (QVoucherList.VoucherItemsDetails[indexItemsDetails].Attribute[indexItemsDetails] == null)
                            dr["Attribute"] = string.Empty;
                        else
                            dr["Attribute"] = QVoucherList.VoucherItemsDetails[indexItemsDetails].Attribute[indexItemsDetails];
                        // Cost and ExtendedCost are nullable numeric elements and go through
                        // HasValue. The other item fields are compared with null, and a null value
                        // becomes an empty string.
                        if (!QVoucherList.VoucherItemsDetails[indexItemsDetails].Cost[indexItemsDetails].HasValue)
                            dr["Cost"] = string.Empty;
                        else
                            dr["Cost"] = QVoucherList.VoucherItemsDetails[indexItemsDetails].Cost[indexItemsDetails];
                        if (QVoucherList.VoucherItemsDetails[indexItemsDetails].Desc1[indexItemsDetails] == null)
                            dr["Desc1"] = string.Empty;
                        else
                            dr["Desc1"] = QVoucherList.VoucherItemsDetails[indexItemsDetails].Desc1[indexItemsDetails];
                        if (QVoucherList.VoucherItemsDetails[indexItemsDetails].Desc2[indexItemsDetails] == null)
                            dr["Desc2"] = string.Empty;
                        else
                            dr["Desc2"] = QVoucherList.VoucherItemsDetails[indexItemsDetails].Desc2[indexItemsDetails];
                        if (!QVoucherList.VoucherItemsDetails[indexItemsDetails].ExtendedCost[indexItemsDetails].HasValue)
                            dr["ExtendedCost"] = string.Empty;
                        else
                            dr["ExtendedCost"] = QVoucherList.VoucherItemsDetails[indexItemsDetails].ExtendedCost[indexItemsDetails];
                        if (QVoucherList.VoucherItemsDetails[indexItemsDetails].ItemNumber[indexItemsDetails] == null)
                            dr["ItemNumber"] = string.Empty;
                        else
                            dr["ItemNumber"] = QVoucherList.VoucherItemsDetails[indexItemsDetails].ItemNumber[indexItemsDetails];
                        // NumberOfBaseUnits, OriginalOrderQty and QtyReceived are compared with
                        // null. If these elements are nullable values, that test is the same as
                        // checking HasValue.
                        if (QVoucherList.VoucherItemsDetails[indexItemsDetails].NumberOfBaseUnits[indexItemsDetails] == null)
                            dr["NumberOfBaseUnits"] = string.Empty;
                        else
                            dr["NumberOfBaseUnits"] = QVoucherList.VoucherItemsDetails[indexItemsDetails].NumberOfBaseUnits[indexItemsDetails];
                        if (QVoucherList.VoucherItemsDetails[indexItemsDetails].OriginalOrderQty[indexItemsDetails] == null)
                            dr["OriginalOrderQty"] = string.Empty;
                        else
                            dr["OriginalOrderQty"] = QVoucherList.VoucherItemsDetails[indexItemsDetails].OriginalOrderQty[indexItemsDetails];
                        if (QVoucherList.VoucherItemsDetails[indexItemsDetails].QtyReceived[indexItemsDetails] == null)
                            dr["QtyReceived"] = string.Empty;
                        else
                            dr["QtyReceived"] = QVoucherList.VoucherItemsDetails[indexItemsDetails].QtyReceived[indexItemsDetails];
                        if (QVoucherList.VoucherItemsDetails[indexItemsDetails].SerialNumber[indexItemsDetails] == null)
                            dr["SerialNumber"] = string.Empty;
                        else
                            dr["SerialNumber"] = QVoucherList.VoucherItemsDetails[indexItemsDetails].SerialNumber[indexItemsDetails];
                        if (QVoucherList.VoucherItemsDetails[indexItemsDetails].Size[indexItemsDetails] == null)
                            dr["Size"] = string.Empty;
                        else
                            dr["Size"] = QVoucherList.VoucherItemsDetails[indexItemsDetails].Size[indexItemsDetails];
                        if (QVoucherList.VoucherItemsDetails[indexItemsDetails].UPC[indexItemsDetails] == null)
                            dr["UPC"] = string.Empty;
                        else
                            dr["UPC"] = QVoucherList.VoucherItemsDetails[indexItemsDetails].UPC[indexItemsDetails];
                        #endregion
                        // Rows are appended in collection order. Within a voucher they follow line
                        // order, so a voucher's lines stay contiguous in the table.
                        table.Rows.Add(dr);
                    }
                    // The counter advances on every pass, skipped lines included, which keeps it
                    // equal to the loop position for the next null test.
                    indexPaymentsDetails++;
                }
            }
            // The name is set after all rows are in, and it is distinct from the names the other
            // two methods give their tables.
            table.TableName = "Voucher";
            return table;
        }

        // Creating the Datatable for using POSInventoryCostAdjustmentCollection
        public DataTable CreatePOSInventoryCostAdjustmentDataTable(DataProcessingBlocksPOS.POSInventoryCostAdjustmentCollection QInventoryCostColl)
        {
            // Builds one row per adjustment entry, with header fields and item fields side by
            // side. All 23 columns are added by name only and so hold strings. An empty collection
            // returns the table with its columns and no rows.
            DataTable table = new DataTable();
            //Adding column header in the table
            table.Columns.Add("TxnID");
            table.Columns.Add("TimeCreated");
            table.Columns.Add("TimeModified");
            table.Columns.Add("Associate");
            table.Columns.Add("Comments");
            table.Columns.Add("CostDifference");
            table.Columns.Add("HistoryDocStatus");
            table.Columns.Add("InventoryAdjustmentNumber");
            table.Columns.Add("ItemsCount");
            table.Columns.Add("NewCost");
            table.Columns.Add("OldCost");
            table.Columns.Add("StoreExchangeStatus");
            table.Columns.Add("StoreNumber");
            // Reason gets no direct assignment below. It is filled only in the null-check region.
            table.Columns.Add("Reason");
            table.Columns.Add("TxnDate");
            table.Columns.Add("TxnState");
            table.Columns.Add("Workstation");
            // The item columns start here. Cost columns that come from the item details carry a
            // Line prefix, which keeps them apart from the header's CostDifference, NewCost and
            // OldCost.
            table.Columns.Add("ListID");
            table.Columns.Add("LineCostDifference");
            table.Columns.Add("LineNewCost");
            table.Columns.Add("NumberOfBaseUnits");
            table.Columns.Add("LineOldCost");
            table.Columns.Add("UnitOfMeasure");
            // Each entry of the collection is visited once, in enumeration order.
            foreach (DataProcessingBlocksPOS.POSInventoryCostAdjustmentList QInventoryCostList in QInventoryCostColl)
            {
                // The counter is declared inside the loop, so it is zero at every use below. Its
                // increment at the end of the pass does not reach the next entry, so every indexed
                // read in this method takes element 0.
                int indexPaymentsDetails = 0;
                // The test reads the collection's first entry through its indexer, not the loop
                // variable. When that first entry is non-null, every entry in the loop gets a row.
                // An empty collection never reaches this line.
                if (QInventoryCostColl[indexPaymentsDetails] != null)
                {
                    DataRow dr = table.NewRow();
                    // These direct assignments are replaced in the null-check region below.
                    // CostDifference, NewCost and OldCost are each rewritten there with a single
                    // element instead of the whole collection.
                    dr["TxnID"] = QInventoryCostList.TxnID;
                    dr["TimeCreated"] = QInventoryCostList.TimeCreated;
                    dr["TimeModified"] = QInventoryCostList.TimeModified;
                    dr["Associate"] = QInventoryCostList.Associate;
                    dr["Comments"] = QInventoryCostList.Comments;
                    dr["CostDifference"] = QInventoryCostList.CostDifference;
                    dr["HistoryDocStatus"] = QInventoryCostList.HistoryDocStatus;
                    dr["InventoryAdjustmentNumber"] = QInventoryCostList.InventoryAdjustmentNumber;
                    dr["ItemsCount"] = QInventoryCostList.ItemsCount;
                    dr["NewCost"] = QInventoryCostList.NewCost;
                    dr["OldCost"] = QInventoryCostList.OldCost;
                    dr["StoreExchangeStatus"] = QInventoryCostList.StoreExchangeStatus;
                    dr["StoreNumber"] = QInventoryCostList.StoreNumber;
                    dr["TxnDate"] = QInventoryCostList.TxnDate;
                    dr["TxnState"] = QInventoryCostList.TxnState;
                    dr["Workstation"] = QInventoryCostList.Workstation;
                    #region Check Condition for Null value fields.

                    //POS InventoryAdjustment Details
                    if (QInventoryCostList.TxnID == null)
                        dr["TxnID"] = string.Empty;
                    else
                        dr["TxnID"] = QInventoryCostList.TxnID;
                    if (QInventoryCostList.TimeCreated == null)
                        dr["TimeCreated"] = string.Empty;
                    else
                        dr["TimeCreated"] = QInventoryCostList.TimeCreated;
                    if (QInventoryCostList.TimeModified == null)
                        dr["TimeModified"] = string.Empty;
                    else
                        dr["TimeModified"] = QInventoryCostList.TimeModified;
                    if (QInventoryCostList.Associate == null)
                        dr["Associate"] = string.Empty;
                    else
                        dr["Associate"] = QInventoryCostList.Associate;
                    if (QInventoryCostList.Comments == null)
                        dr["Comments"] = string.Empty;
                    else
                        dr["Comments"] = QInventoryCostList.Comments;
                    // CostDifference, NewCost and OldCost are nullable elements read at index 0. A
                    // missing value becomes an empty string, and a real zero is kept as 0.
                    if (!QInventoryCostList.CostDifference[indexPaymentsDetails].HasValue)
                        dr["CostDifference"] = string.Empty;
                    else
                        dr["CostDifference"] = QInventoryCostList.CostDifference[indexPaymentsDetails];
                    if (QInventoryCostList.HistoryDocStatus == null)
                        dr["HistoryDocStatus"] = string.Empty;
                    else
                        dr["HistoryDocStatus"] = QInventoryCostList.HistoryDocStatus;
                    if (QInventoryCostList.InventoryAdjustmentNumber == null)
                        dr["InventoryAdjustmentNumber"] = string.Empty;
                    else
                        dr["InventoryAdjustmentNumber"] = QInventoryCostList.InventoryAdjustmentNumber;
                    // ItemsCount is written whole, as stored on the adjustment entry.
                    if (QInventoryCostList.ItemsCount == null)
                        dr["ItemsCount"] = string.Empty;
                    else
                        dr["ItemsCount"] = QInventoryCostList.ItemsCount;
                    if (!QInventoryCostList.NewCost[indexPaymentsDetails].HasValue)
                        dr["NewCost"] = string.Empty;
                    else
                        dr["NewCost"] = QInventoryCostList.NewCost[indexPaymentsDetails];
                    if (!QInventoryCostList.OldCost[indexPaymentsDetails].HasValue)
                        dr["OldCost"] = string.Empty;
                    else
                        dr["OldCost"] = QInventoryCostList.OldCost[indexPaymentsDetails];
                    // Reason has no matching direct assignment, so this check is what fills its
                    // column.
                    if (QInventoryCostList.Reason == null)
                        dr["Reason"] = string.Empty;
                    else
                        dr["Reason"] = QInventoryCostList.Reason;
                    if (QInventoryCostList.StoreExchangeStatus == null)
                        dr["StoreExchangeStatus"] = string.Empty;
                    else
                        dr["StoreExchangeStatus"] = QInventoryCostList.StoreExchangeStatus;
                    if (QInventoryCostList.StoreNumber == null)
                        dr["StoreNumber"] = string.Empty;
                    else
                        dr["StoreNumber"] = QInventoryCostList.StoreNumber;
                    if (QInventoryCostList.TxnDate == null)
                        dr["TxnDate"] = string.Empty;
                    else
                        dr["TxnDate"] = QInventoryCostList.TxnDate;
                    if (QInventoryCostList.TxnState == null)
                        dr["TxnState"] = string.Empty;
                    else
                        dr["TxnState"] = QInventoryCostList.TxnState;
                    if (QInventoryCostList.Workstation == null)
                        dr["Workstation"] = string.Empty;
                    else
                        dr["Workstation"] = QInventoryCostList.Workstation;

                    //POS InventoryAdjustment Items Details
                    if (QInventoryCostList.InventoryCostAdjustmentItemsDetails[indexPaymentsDetails].ListID[indexPaymentsDetails] ==
                        null)
                        dr["ListID"] = string.Empty;
                    else
                        dr["ListID"] =
                            QInventoryCostList.InventoryCostAdjustmentItemsDetails[indexPaymentsDetails].ListID[
                                indexPaymentsDetails];
                    // Item fields come from entry 0 of InventoryCostAdjustmentItemsDetails and
                    // from element 0 of each of that entry's arrays. A row therefore carries the
                    // first item line of its adjustment even when ItemsCount is larger. The ListID
                    // check just above reads the same position.
                    if (
                        !QInventoryCostList.InventoryCostAdjustmentItemsDetails[indexPaymentsDetails].LineCostDifference[
                            indexPaymentsDetails].HasValue)
                        dr["LineCostDifference"] = string.Empty;
                    else
                        dr["LineCostDifference"] =
                            QInventoryCostList.InventoryCostAdjustmentItemsDetails[indexPaymentsDetails].LineCostDifference[
                                indexPaymentsDetails];
                    // LineNewCost, like LineCostDifference and LineOldCost, is nullable and tested
                    // with HasValue. A missing value becomes an empty string.
                    if (!QInventoryCostList.InventoryCostAdjustmentItemsDetails[indexPaymentsDetails].LineNewCost[
                        indexPaymentsDetails].HasValue)
                        dr["LineNewCost"] = string.Empty;
                    else
                        dr["LineNewCost"] =
                            QInventoryCostList.InventoryCostAdjustmentItemsDetails[indexPaymentsDetails].LineNewCost[
                                indexPaymentsDetails];
                    // NumberOfBaseUnits and UnitOfMeasure are compared with null, and a null
                    // becomes an empty string.
                    if (QInventoryCostList.InventoryCostAdjustmentItemsDetails[indexPaymentsDetails].NumberOfBaseUnits[
                        indexPaymentsDetails] == null)
                        dr["NumberOfBaseUnits"] = string.Empty;
                    else
                        dr["NumberOfBaseUnits"] =
                            QInventoryCostList.InventoryCostAdjustmentItemsDetails[indexPaymentsDetails].NumberOfBaseUnits[
                                indexPaymentsDetails];
                    if (
                        !QInventoryCostList.InventoryCostAdjustmentItemsDetails[indexPaymentsDetails].LineOldCost[
                            indexPaymentsDetails].HasValue)
                        dr["LineOldCost"] = string.Empty;
                    else
                        dr["LineOldCost"] =
                            QInventoryCostList.InventoryCostAdjustmentItemsDetails[indexPaymentsDetails].LineOldCost[
                                indexPaymentsDetails];
                    if (QInventoryCostList.InventoryCostAdjustmentItemsDetails[indexPaymentsDetails].UnitOfMeasure[
                        indexPaymentsDetails] == null)
                        dr["UnitOfMeasure"] = string.Empty;
                    else
                        dr["UnitOfMeasure"] =
                            QInventoryCostList.InventoryCostAdjustmentItemsDetails[indexPaymentsDetails].UnitOfMeasure[
                                indexPaymentsDetails];
                    #endregion
                    // Each row is appended once all of its fields are set, so rows appear in the
                    // collection's order.
                    table.Rows.Add(dr);
                }
                // This increment is lost when the next pass declares the counter again at zero.
                indexPaymentsDetails++;
            }
            // The table name is set after filling and differs from the voucher and quantity
            // tables' names.
            table.TableName = "InventoryCostAdjustment";
            return table;
        }

        // Creating the Datatable for using POSInventoryQtyAdjustmentCollection
        public DataTable CreatePOSInventoryQtyAdjustmentDataTable(DataProcessingBlocksPOS.POSInventoryQtyAdjustmentCollection QInventoryQtyColl)
        {
            // Builds one row per quantity adjustment, with header quantities and item-line
            // quantities side by side. All 26 columns are added by name only and so hold strings.
            // An empty collection returns the table with its columns and no rows.
            DataTable table = new DataTable();
            //Adding column header in the table
            table.Columns.Add("TxnID");
            table.Columns.Add("TimeCreated");
            table.Columns.Add("TimeModified");
            table.Columns.Add("Associate");
            table.Columns.Add("Comments");
            table.Columns.Add("CostDifference");
            table.Columns.Add("HistoryDocStatus");
            table.Columns.Add("InventoryAdjustmentNumber");
            // InventoryAdjustmentSource is present here but not in the cost adjustment table. That
            // is the main header difference between the two layouts, apart from quantities in
            // place of costs.
            table.Columns.Add("InventoryAdjustmentSource");
            table.Columns.Add("ItemsCount");
            table.Columns.Add("NewQuantity");
            table.Columns.Add("OldQuantity");
            table.Columns.Add("QtyDifference");
            table.Columns.Add("Reason");
            table.Columns.Add("StoreExchangeStatus");
            table.Columns.Add("StoreNumber");
            table.Columns.Add("TxnDate");
            table.Columns.Add("TxnState");
            table.Columns.Add("Workstation");
            // The item columns start here. The Line prefix separates item quantities from the
            // header's NewQuantity, OldQuantity and QtyDifference.
            table.Columns.Add("ListID");
            table.Columns.Add("LineNewQuantity");
            table.Columns.Add("NumberOfBaseUnits");
            table.Columns.Add("LineOldQuantity");
            table.Columns.Add("LineQtyDifference");
            table.Columns.Add("SerialNumber");
            table.Columns.Add("UnitOfMeasure");
            // Each entry of the collection is visited once, in enumeration order.
            foreach (DataProcessingBlocksPOS.POSInventoryQtyAdjustmentList QInventoryQtyList in QInventoryQtyColl)
            {
                // The counter is declared inside the loop, so it is zero at every use below, and
                // every indexed read in this method takes element 0.
                int indexPaymentsDetails = 0;
                // The test reads the collection's first entry, not the loop variable. With a
                // non-null first entry, every entry gets a row. An empty collection never reaches
                // this line.
                if (QInventoryQtyColl[indexPaymentsDetails] != null)
                {
                    DataRow dr = table.NewRow();
                    // These direct assignments are replaced in the null-check region below. The
                    // per-element fields are rewritten there with element 0 instead of the whole
                    // collection.
                    dr["TxnID"] = QInventoryQtyList.TxnID;
                    dr["TimeCreated"] = QInventoryQtyList.TimeCreated;
                    dr["TimeModified"] = QInventoryQtyList.TimeModified;
                    dr["Associate"] = QInventoryQtyList.Associate;
                    dr["Comments"] = QInventoryQtyList.Comments;
                    dr["CostDifference"] = QInventoryQtyList.CostDifference;
                    dr["HistoryDocStatus"] = QInventoryQtyList.HistoryDocStatus;
                    dr["InventoryAdjustmentNumber"] = QInventoryQtyList.InventoryAdjustmentNumber;
                    dr["InventoryAdjustmentSource"] = QInventoryQtyList.InventoryAdjustmentSource;
                    dr["ItemsCount"] = QInventoryQtyList.ItemsCount;
                    dr["NewQuantity"] = QInventoryQtyList.NewQuantity;
                    dr["OldQuantity"] = QInventoryQtyList.OldQuantity;
                    dr["QtyDifference"] = QInventoryQtyList.QtyDifference;
                    dr["Reason"] = QInventoryQtyList.Reason;
                    dr["StoreExchangeStatus"] = QInventoryQtyList.StoreExchangeStatus;
                    dr["StoreNumber"] = QInventoryQtyList.StoreNumber;
                    dr["TxnDate"] = QInventoryQtyList.TxnDate;
                    dr["TxnState"] = QInventoryQtyList.TxnState;
                    dr["Workstation"] = QInventoryQtyList.Workstation;
                    #region Check Condition for Null value fields.

                    //POS InventoryAdjustment Details
                    if (QInventoryQtyList.TxnID == null)
                        dr["TxnID"] = string.Empty;
                    else
                        dr["TxnID"] = QInventoryQtyList.TxnID;
                    if (QInventoryQtyList.TimeCreated == null)
                        dr["TimeCreated"] = string.Empty;
                    else
                        dr["TimeCreated"] = QInventoryQtyList.TimeCreated;
                    if (QInventoryQtyList.TimeModified == null)
                        dr["TimeModified"] = string.Empty;
                    else
                        dr["TimeModified"] = QInventoryQtyList.TimeModified;
                    if (QInventoryQtyList.Associate == null)
                        dr["Associate"] = string.Empty;
                    else
                        dr["Associate"] = QInventoryQtyList.Associate;
                    if (QInventoryQtyList.Comments == null)
                        dr["Comments"] = string.Empty;
                    else
                        dr["Comments"] = QInventoryQtyList.Comments;
                    // CostDifference is a nullable element tested with HasValue, while the
                    // quantity fields below are compared with null. A missing value becomes an
                    // empty string either way.
                    if (!QInventoryQtyList.CostDifference[indexPaymentsDetails].HasValue)
                        dr["CostDifference"] = string.Empty;
                    else
                        dr["CostDifference"] = QInventoryQtyList.CostDifference[indexPaymentsDetails];
                    if (QInventoryQtyList.HistoryDocStatus == null)
                        dr["HistoryDocStatus"] = string.Empty;
                    else
                        dr["HistoryDocStatus"] = QInventoryQtyList.HistoryDocStatus;
                    if (QInventoryQtyList.InventoryAdjustmentNumber == null)
                        dr["InventoryAdjustmentNumber"] = string.Empty;
                    else
                        dr["InventoryAdjustmentNumber"] = QInventoryQtyList.InventoryAdjustmentNumber;
                    if (QInventoryQtyList.InventoryAdjustmentSource == null)
                        dr["InventoryAdjustmentSource"] = string.Empty;
                    else
                        dr["InventoryAdjustmentSource"] = QInventoryQtyList.InventoryAdjustmentSource;
                    if (QInventoryQtyList.ItemsCount == null)
                        dr["ItemsCount"] = string.Empty;
                    else
                        dr["ItemsCount"] = QInventoryQtyList.ItemsCount;
                    // NewQuantity, OldQuantity and QtyDifference are read at element 0. If these
                    // elements are nullable values, the null comparison is the same test as
                    // HasValue, and a real zero is kept.
                    if (QInventoryQtyList.NewQuantity[indexPaymentsDetails] == null)
                        dr["NewQuantity"] = string.Empty;
                    else
                        dr["NewQuantity"] = QInventoryQtyList.NewQuantity[indexPaymentsDetails];
                    if (QInventoryQtyList.OldQuantity[indexPaymentsDetails] == null)
                        dr["OldQuantity"] = string.Empty;
                    else
                        dr["OldQuantity"] = QInventoryQtyList.OldQuantity[indexPaymentsDetails];
                    if (QInventoryQtyList.QtyDifference[indexPaymentsDetails] == null)
                        dr["QtyDifference"] = string.Empty;
                    else
                        dr["QtyDifference"] = QInventoryQtyList.QtyDifference[indexPaymentsDetails];
                    if (QInventoryQtyList.Reason == null)
                        dr["Reason"] = string.Empty;
                    else
                        dr["Reason"] = QInventoryQtyList.Reason;
                    if (QInventoryQtyList.StoreExchangeStatus == null)
                        dr["StoreExchangeStatus"] = string.Empty;
                    else
                        dr["StoreExchangeStatus"] = QInventoryQtyList.StoreExchangeStatus;
                    if (QInventoryQtyList.StoreNumber == null)
                        dr["StoreNumber"] = string.Empty;
                    else
                        dr["StoreNumber"] = QInventoryQtyList.StoreNumber;
                    if (QInventoryQtyList.TxnDate == null)
                        dr["TxnDate"] = string.Empty;
                    else
                        dr["TxnDate"] = QInventoryQtyList.TxnDate;
                    if (QInventoryQtyList.TxnState == null)
                        dr["TxnState"] = string.Empty;
                    else
                        dr["TxnState"] = QInventoryQtyList.TxnState;
                    if (QInventoryQtyList.Workstation == null)
                        dr["Workstation"] = string.Empty;
                    else
                        dr["Workstation"] = QInventoryQtyList.Workstation;

                    //POS InventoryAdjustment Items Details
                    if (QInventoryQtyList.InventoryQtyAdjustmentItemsDetails[indexPaymentsDetails].ListID[indexPaymentsDetails] == null)
                        dr["ListID"] = string.Empty;
                    else
                        dr["ListID"] =
                            QInventoryQtyList.InventoryQtyAdjustmentItemsDetails[indexPaymentsDetails].ListID[
                                indexPaymentsDetails];
                    // Item fields come from entry 0 of InventoryQtyAdjustmentItemsDetails and
                    // element 0 of each array. A row therefore carries the first item line of its
                    // adjustment whatever ItemsCount says. The ListID check just above reads the
                    // same position.
                    if (
                        QInventoryQtyList.InventoryQtyAdjustmentItemsDetails[indexPaymentsDetails].LineNewQuantity[
                            indexPaymentsDetails] == null)
                        dr["LineNewQuantity"] = string.Empty;
                    else
                        dr["LineNewQuantity"] =
                            QInventoryQtyList.InventoryQtyAdjustmentItemsDetails[indexPaymentsDetails].LineNewQuantity[
                                indexPaymentsDetails];
                    if (QInventoryQtyList.InventoryQtyAdjustmentItemsDetails[indexPaymentsDetails].NumberOfBaseUnits[
                        indexPaymentsDetails] == null)
                        dr["NumberOfBaseUnits"] = string.Empty;
                    else
                        dr["NumberOfBaseUnits"] =
                            QInventoryQtyList.InventoryQtyAdjustmentItemsDetails[indexPaymentsDetails].NumberOfBaseUnits[
                                indexPaymentsDetails];
                    if (
                        QInventoryQtyList.InventoryQtyAdjustmentItemsDetails[indexPaymentsDetails].LineOldQuantity[
                            indexPaymentsDetails] == null)
                        dr["LineOldQuantity"] = string.Empty;
                    else
                        dr["LineOldQuantity"] =
                            QInventoryQtyList.InventoryQtyAdjustmentItemsDetails[indexPaymentsDetails].LineOldQuantity[
                                indexPaymentsDetails];
                    // LineQtyDifference is compared with null like the other line quantities. A
                    // null becomes an empty string rather than DBNull.
                    if (
                        QInventoryQtyList.InventoryQtyAdjustmentItemsDetails[indexPaymentsDetails].LineQtyDifference[
                            indexPaymentsDetails] == null)
                        dr["LineQtyDifference"] = string.Empty;
                    else
                        dr["LineQtyDifference"] =
                            QInventoryQtyList.InventoryQtyAdjustmentItemsDetails[indexPaymentsDetails].LineQtyDifference[
                                indexPaymentsDetails];
                    if (
                        QInventoryQtyList.InventoryQtyAdjustmentItemsDetails[indexPaymentsDetails].SerialNumber[
                            indexPaymentsDetails] == null)
                        dr["SerialNumber"] = string.Empty;
                    else
                        dr["SerialNumber"] =
                            QInventoryQtyList.InventoryQtyAdjustmentItemsDetails[indexPaymentsDetails].SerialNumber[
                                indexPaymentsDetails];
                    // UnitOfMeasure is the last item field set before the row is added. A null
                    // becomes an empty string.
                    if (
                        QInventoryQtyList.InventoryQtyAdjustmentItemsDetails[indexPaymentsDetails].UnitOfMeasure[
                            indexPaymentsDetails] == null)
                        dr["UnitOfMeasure"] = string.Empty;
                    else
                        dr["UnitOfMeasure"] =
                            QInventoryQtyList.InventoryQtyAdjustmentItemsDetails[indexPaymentsDetails].UnitOfMeasure[
                                indexPaymentsDetails];
                    #endregion
                    // Each row is appended once fully filled, so rows follow the collection's
                    // order.
                    table.Rows.Add(dr);
                }
                // This increment is lost when the next pass declares the counter again at zero.
                indexPaymentsDetails++;
            }
            // The table name is set after filling and differs from the voucher and cost tables'
            // names.
            table.TableName = "InventoryQtyAdjustment";
            // The caller receives the filled, named table.
            return table;
        }

        #endregion
    }
}
