using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OfficeOpenXml;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Every QuickBooks Desktop export type, exported through the main window from records held
    /// by the stand-in, then the filter paths, Quit and the save.
    /// </summary>
    public class ExportTests
    {
        private static string[] Column(DataTable table, string name)
        {
            return table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[name])).ToArray();
        }

        [Theory]
        [InlineData(QBExportType.Invoice, 1, "Desc", "Invoice line")]
        [InlineData(QBExportType.Bill, 2, "ItemAmount", "20.00")]
        [InlineData(QBExportType.SalesReceipt, 1, "Desc", "Receipt line")]
        [InlineData(QBExportType.SalesOrder, 1, "Desc", "Order line")]
        [InlineData(QBExportType.Estimate, 1, "Desc", "Estimate line")]
        [InlineData(QBExportType.CreditMemo, 1, "Desc", "Credit line")]
        [InlineData(QBExportType.Check, 1, "ExpMemo", "Check line")]
        [InlineData(QBExportType.CreditCardCharge, 1, "ExpMemo", "Charge line")]
        [InlineData(QBExportType.CreditCardCredit, 1, "ExpMemo", "Credit card credit line")]
        [InlineData(QBExportType.BillPaymentCheck, 1, "Memo", "Pay by check")]
        [InlineData(QBExportType.BillPaymentCreditCard, 1, "Memo", "Pay by card")]
        [InlineData(QBExportType.ReceivePayment, 1, "TotalAmount", "100.00")]
        [InlineData(QBExportType.Transfer, 1, "Memo", "Move")]
        [InlineData(QBExportType.Deposit, 1, "DepositLineMemo", "Deposit line")]
        [InlineData(QBExportType.ItemReceipt, 1, "ItemLineAmount", "40.00")]
        [InlineData(QBExportType.InventoryAdjustment, 1, "ItemFullName", "Widget")]
        [InlineData(QBExportType.TransferInventory, 1, "ItemRef", "Widget")]
        [InlineData(QBExportType.BuildAssembly, 1, "ItemRefQuantityNeeded", "8")]
        [InlineData(QBExportType.TimeTracking, 1, "Notes", "Site visit")]
        [InlineData(QBExportType.VehicleMileage, 1, "Notes", "Delivery")]
        [InlineData(QBExportType.PurchaseOrder, 1, "Desc", "Ordered widgets")]
        [InlineData(QBExportType.VendorCredit, 1, "ExpMemo", "Refund line")]
        [InlineData(QBExportType.JournalEntry, 2, "Memo", "Credit side")]
        [InlineData(QBExportType.Customer, 1, "CompanyName", "Acme Ltd")]
        [InlineData(QBExportType.Vendor, 1, "CompanyName", "Supplies Company")]
        [InlineData(QBExportType.Employee, 1, "FirstName", "Jane")]
        [InlineData(QBExportType.Account, 6, "AccountName", "Visa")]
        [InlineData(QBExportType.ItemInventory, 1, "SalesDesc", "A widget")]
        [InlineData(QBExportType.ItemNonInventory, 1, "Desc", "Work gloves")]
        [InlineData(QBExportType.ItemService, 1, "Desc", "Labour hour")]
        [InlineData(QBExportType.ItemInventoryAssembly, 1, "ItemInventoryFullName", "Widget")]
        [InlineData(QBExportType.InventorySite, 2, "SiteDesc", "Main store")]
        [InlineData(QBExportType.PayrollItemWage, 1, "PayrollItemWageName", "Hourly")]
        [InlineData(QBExportType.PriceLevel, 1, "PriceLevelFixedPercentage", "-10")]
        [InlineData(QBExportType.BillingRate, 1, "FixedBillingRate", "75.00")]
        [InlineData(QBExportType.Class, 1, "ClassName", "East")]
        [InlineData(QBExportType.Vehicle, 1, "Desc", "Blue van")]
        [InlineData(QBExportType.OtherName, 1, "CompanyName", "Rent Inc")]
        [InlineData(QBExportType.ItemGroup, 1, "ItemGroupLineItemRefFullName", "Widget")]
        [InlineData(QBExportType.UnitOfMeasureSet, 1, "RelatedUnitName", "Gram")]
        [InlineData(QBExportType.GeneralSummaryReport, 2, " ", "Acme")]
        [InlineData(QBExportType.GeneralDetailReport, 24, "Num", "J-1")]
        public void EachTypeExportsTheRecordsHeld(QBExportType type, int rows, string column, string value)
        {
            using (MainWindow window = new MainWindow())
            {
                window.Add(Seed.All);
                DataTable table = window.Export(type, reportType: type == QBExportType.GeneralSummaryReport ? "SalesByCustomerSummary" : "TxnListByDate");
                Assert.Equal(rows, table.Rows.Count);
                Assert.Contains(value, Column(table, column));
            }
        }
    }
}
