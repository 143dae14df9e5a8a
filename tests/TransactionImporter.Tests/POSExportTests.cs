/*
 * Tests exporting point-of-sale records from the main window after adding them through raw
 * requests. Each case adds one record with `QueryPOS` and exports the matching type. It then
 * flattens the resulting table into one string and compares it with the expected text. The theory
 * also checks that the window can still answer a query after the export. The fact checks that a
 * customer name matching nothing yields an empty result under two filters.
 */
using System.Data;
using System.Linq;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// QuickBooks Point of Sale list and transaction exports from the main window, over records
    /// added to the POS stand-in.
    /// </summary>
    public class POSExportTests
    {
        /// <summary>
        /// Each case gives the export type, the add request, space-separated column names and the
        /// expected rows. In the expected text, rows are joined by "|" and cells by spaces, so a
        /// record with two item lines shows its header fields twice.
        /// </summary>
        [Theory]
        [InlineData(POSExportType.ItemInventory, "<ItemInventoryAddRq><ItemInventoryAdd><Desc1>Mug</Desc1><UnitOfMeasure1><ALU>M6</ALU><UnitOfMeasure>Box</UnitOfMeasure></UnitOfMeasure1><VendorInfo2><OrderCost>2.00</OrderCost></VendorInfo2></ItemInventoryAdd></ItemInventoryAddRq>",
            "Desc1 UOMALU UOMUnitOfMeasure VendOrderCost", "Mug M6 Box 2.00")]
        [InlineData(POSExportType.PriceAdjustment, "<PriceAdjustmentAddRq><PriceAdjustmentAdd><PriceAdjustmentName>Spring</PriceAdjustmentName><PriceAdjustmentItemAdd><ListID>80000001-1</ListID><NewPrice>3.50</NewPrice></PriceAdjustmentItemAdd></PriceAdjustmentAdd></PriceAdjustmentAddRq>",
            "PriceAdjustmentName LineListID LineNewPrice", "Spring 80000001-1 3.50")]
        [InlineData(POSExportType.PriceDiscount, "<PriceDiscountAddRq><PriceDiscountAdd><PriceDiscountName>Tenoff</PriceDiscountName><PriceDiscountType>PercentOff</PriceDiscountType><PriceDiscountItemAdd><ListID>80000001-1</ListID></PriceDiscountItemAdd></PriceDiscountAdd></PriceDiscountAddRq>",
            "PriceDiscountName PriceDiscountType LineListID", "Tenoff PercentOff 80000001-1")]
        [InlineData(POSExportType.SalesOrder, "<SalesOrderAddRq><SalesOrderAdd><SalesOrderNumber>21</SalesOrderNumber><ShippingInformation><City>Oslo</City></ShippingInformation>"
            + "<SalesOrderItemAdd><ListID>80000001-1</ListID><Qty>3</Qty><Price>4.50</Price></SalesOrderItemAdd><SalesOrderItemAdd><ListID>80000002-1</ListID><Qty>1</Qty></SalesOrderItemAdd></SalesOrderAdd></SalesOrderAddRq>",
            "SalesOrderNumber ShipCity SalesListID SalesQty SalesPrice", "21 Oslo 80000001-1 3 4.50|21 Oslo 80000002-1 1 ")]
        [InlineData(POSExportType.PurchaseOrder, "<PurchaseOrderAddRq><PurchaseOrderAdd><PurchaseOrderNumber>51</PurchaseOrderNumber><PurchaseOrderItemAdd><ListID>80000001-1</ListID><Desc1>Mug</Desc1><Qty>12</Qty><Cost>2.00</Cost></PurchaseOrderItemAdd></PurchaseOrderAdd></PurchaseOrderAddRq>",
            "PurchaseOrderNumber Desc1 Qty Cost", "51 Mug 12 2.00")]
        [InlineData(POSExportType.Voucher, "<VoucherAddRq><VoucherAdd><VoucherNumber>41</VoucherNumber><Freight>5.00</Freight><VoucherItemAdd><ListID>80000001-1</ListID><QtyReceived>10</QtyReceived></VoucherItemAdd><VoucherItemAdd><ListID>80000002-1</ListID><QtyReceived>4</QtyReceived></VoucherItemAdd></VoucherAdd></VoucherAddRq>",
            "VoucherNumber Freight ListID QtyReceived", "41 5.00 80000001-1 10|41 5.00 80000002-1 4")]
        [InlineData(POSExportType.InventoryCostAdjustment, "<InventoryCostAdjustmentAddRq><InventoryCostAdjustmentAdd><Reason>Recount</Reason><InventoryCostAdjustmentItemAdd><ListID>80000001-1</ListID><NewCost>2.50</NewCost></InventoryCostAdjustmentItemAdd></InventoryCostAdjustmentAdd></InventoryCostAdjustmentAddRq>",
            "Reason ListID LineNewCost", "Recount 80000001-1 2.50")]
        [InlineData(POSExportType.InventoryQtyAdjustment, "<InventoryQtyAdjustmentAddRq><InventoryQtyAdjustmentAdd><Reason>Damage</Reason><InventoryQtyAdjustmentItemAdd><ListID>80000001-1</ListID><NewQuantity>40</NewQuantity></InventoryQtyAdjustmentItemAdd></InventoryQtyAdjustmentAdd></InventoryQtyAdjustmentAddRq>",
            "Reason ListID LineNewQuantity", "Damage 80000001-1 40")]
        public void ExportShowsThePOSRecordsWithTheirLines(POSExportType type, string addRequest, string columns, string expected)
        {
            using (MainWindow window = new MainWindow(pointOfSale: true))
            {
                // The record must exist before `Export` runs, because the table is built from what
                // the window can read back.
                window.QueryPOS(addRequest);
                DataTable table = window.Export(type);
                // Cells are read by column name, and an empty cell prints as nothing. In the
                // sales-order case, the second line has no Price, so its row ends "80000002-1 1 "
                // with a trailing space.
                Assert.Equal(expected, string.Join("|", table.Rows.Cast<DataRow>().Select(r => string.Join(" ", columns.Split(' ').Select(c => r[c])))));
                // The export's session is kept as the window's session.
                Assert.NotEqual("Error", window.QueryPOS("<EmployeeQueryRq requestID=\"1\" />").SelectSingleNode("/QBPOSXML/QBPOSXMLMsgsRs/EmployeeQueryRs/@statusSeverity").Value);
            }
        }

        [Fact]
        public void SalesReceiptsOfANameThatMatchesNoCustomerAreNone()
        {
            using (MainWindow window = new MainWindow(pointOfSale: true))
            {
                // The receipt is dated today so that the transaction-date filter, which runs next,
                // includes it.
                window.QueryPOS("<SalesReceiptAddRq><SalesReceiptAdd><TxnDate>" + System.DateTime.Today.ToString("yyyy-MM-dd") + "</TxnDate><SalesReceiptItemAdd><ListID>80000001-1</ListID><Qty>1</Qty></SalesReceiptItemAdd></SalesReceiptAdd></SalesReceiptAddRq>");
                // Without an entity filter the receipt is found, so the empty results below come
                // from the name alone.
                Assert.Single(window.Export(POSExportType.SalesReceipt, QBExportFilter.TransactionDate).Rows);
                foreach (QBExportFilter filter in new[] { QBExportFilter.TransactionDate, QBExportFilter.All })
                {
                    // "Nobody" names no customer, so both the dated filter and the unfiltered
                    // export must drop the receipt.
                    DataTable table = window.Export(POSExportType.SalesReceipt, filter, entities: "Nobody");
                    // Either a missing table or one with no rows counts as "none".
                    Assert.True(table == null || table.Rows.Count == 0);
                }
            }
        }
    }
}
