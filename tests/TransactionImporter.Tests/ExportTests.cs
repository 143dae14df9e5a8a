/*
 * Exports records through a MainWindow into a DataTable and checks its rows and columns. It covers
 * every export type from a shared seed, per-line values that must stay on their own rows, and the
 * transaction date, modified date, reference number, paid status and chosen-name filters. It also
 * covers inactive records, paged reading with Quit, and saving to CSV and Excel. Each test builds
 * its own window and adds records with Add, whose responses return the IDs that later XML refers
 * to. It then calls Export and compares columns through Column.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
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
        /// <summary>
        /// Returns a column's values in row order as strings. Convert.ToString turns DBNull into an
        /// empty string, which is why the expected arrays use "" for cells with no value. A column
        /// name that is not in the table makes the DataRow indexer throw.
        /// </summary>
        private static string[] Column(DataTable table, string name)
        {
            return table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[name])).ToArray();
        }

        /// <summary>
        /// Each case gives the export type, the row count expected from the seeded records, and a
        /// value that one column must hold. The second Bill case runs under de-DE, where 20.00 is
        /// written as 20,00. The summary report's first column is named by a single space.
        /// </summary>
        [Theory]
        [InlineData(QBExportType.Invoice, 1, "Desc", "Invoice line")]
        [InlineData(QBExportType.Bill, 2, "ItemAmount", "20.00")]
        [InlineData(QBExportType.Bill, 2, "ItemAmount", "20,00", "de-DE")]
        [InlineData(QBExportType.SalesReceipt, 1, "Desc", "Receipt line")]
        [InlineData(QBExportType.SalesOrder, 1, "Desc", "Order line")]
        [InlineData(QBExportType.Estimate, 1, "Desc", "Estimate line")]
        [InlineData(QBExportType.CreditMemo, 1, "Desc", "Credit line")]
        [InlineData(QBExportType.Check, 1, "ExpMemo", "Check line")]
        [InlineData(QBExportType.CreditCardCharge, 1, "ExpMemo", "Charge line")]
        [InlineData(QBExportType.CreditCardCredit, 1, "ExpMemo", "Credit card credit line")]
        [InlineData(QBExportType.BillPaymentCheck, 1, "ATRTxnAmount", "30.00")]
        [InlineData(QBExportType.BillPaymentCreditCard, 1, "Amount", "20.00")]
        [InlineData(QBExportType.ReceivePayment, 1, "TotalAmount", "100.00")]
        [InlineData(QBExportType.Transfer, 1, "Memo", "Move")]
        [InlineData(QBExportType.Deposit, 1, "DepositLineMemo", "Deposit line")]
        [InlineData(QBExportType.ItemReceipt, 1, "ItemLineAmount", "40.00")]
        [InlineData(QBExportType.InventoryAdjustment, 1, "QuantityDifference", "-2")]
        [InlineData(QBExportType.TransferInventory, 1, "Quantity To Transfer", "3")]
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
        public void EachTypeExportsTheRecordsHeld(QBExportType type, int rows, string column, string value, string culture = null)
        {
            // The culture is saved before the optional switch so the finally block can restore it,
            // even when an assertion fails.
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            try
            {
                if (culture != null)
                {
                    // Setting DefaultThreadCurrentCulture as well means any thread that never set
                    // its own culture, not only this one, formats amounts with it.
                    Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(culture);
                }
                using (MainWindow window = new MainWindow())
                {
                    // Seed.All is added first. The TxnID from its BillRet response is handed to
                    // Seed.BillPayments, so the bill payment requests refer to that bill.
                    window.Add(Seed.BillPayments(window.Add(Seed.All).Single(r => r.Name == "BillRet")["TxnID"].InnerText));
                    // Only the report types use reportType. The summary report runs
                    // SalesByCustomerSummary, and every other case passes TxnListByDate.
                    DataTable table = window.Export(type, reportType: type == QBExportType.GeneralSummaryReport ? "SalesByCustomerSummary" : "TxnListByDate");
                    Assert.Equal(rows, table.Rows.Count);
                    Assert.Contains(value, Column(table, column));
                    // The table must not be named after any other export type, which catches a
                    // table filled for the wrong type. A name matching its own type, or matching
                    // no type, passes.
                    Assert.DoesNotContain(table.TableName, Enum.GetNames(typeof(QBExportType)).Where(n => n != type.ToString()));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
                CultureInfo.DefaultThreadCurrentCulture = null;
            }
        }

        /// <summary>
        /// In both cases the seeded record has a single line, and that line's ID is read from the
        /// named column.
        /// </summary>
        [Theory]
        [InlineData(QBExportType.VendorCredit, "VendorCreditRet", "ExpenseLineRet", "ExpTxnLineID")]
        [InlineData(QBExportType.InventoryAdjustment, "InventoryAdjustmentRet", "InventoryAdjustmentLineRet", "TxnLineID")]
        public void EachLineExportsItsOwnLineID(QBExportType type, string record, string line, string column)
        {
            using (MainWindow window = new MainWindow())
            {
                // The TxnLineID comes from the Add response for the seeded record's line, and the
                // export must hold exactly that one ID in the given column.
                string lineID = window.Add(Seed.All).Single(r => r.Name == record).SelectSingleNode(line + "/TxnLineID").InnerText;
                Assert.Equal(new[] { lineID }, Column(window.Export(type), column));
            }
        }

        [Fact]
        public void AnEstimateKeepsItsOwnIDDateAndNumberBesideItsLinkedTransaction()
        {
            using (MainWindow window = new MainWindow())
            {
                // Add returns one response per request. Last is the invoice's response, and its
                // TxnID is what the estimate links to.
                string invoiceID = window.Add("<CustomerAdd><Name>Acme</Name></CustomerAdd>", Invoice("Acme", "2024-03-20", "INV-9")).Last()["TxnID"].InnerText;
                // The estimate has its own date and number. Its LinkedTxn carries the invoice's
                // ID, the date 2024-03-20 and the number INV-9.
                string estimateID = window.Add("<EstimateAdd><CustomerRef><FullName>Acme</FullName></CustomerRef><TxnDate>2024-03-09</TxnDate><RefNumber>E-1</RefNumber>"
                    + "<LinkedTxn><TxnID>" + invoiceID + "</TxnID><TxnType>Invoice</TxnType><TxnDate>2024-03-20</TxnDate><RefNumber>INV-9</RefNumber><LinkType>QUANTYPE</LinkType><Amount>250.00</Amount></LinkedTxn>"
                    + "<EstimateLineAdd><Desc>Estimate line</Desc><Amount>250.00</Amount></EstimateLineAdd></EstimateAdd>").Single()["TxnID"].InnerText;
                DataRow row = window.Export(QBExportType.Estimate).Rows.Cast<DataRow>().Single();
                // TxnID, TxnDate and RefNumber stay the estimate's own, while TxnType shows the
                // linked Invoice.
                Assert.Equal(new[] { estimateID, "2024-03-09", "E-1", "Invoice" }, new[] { row["TxnID"], row["TxnDate"], row["RefNumber"], row["TxnType"] });
            }
        }

        /// <summary>
        /// Builds an InvoiceAdd with one 10.00 line whose Desc is "Line of" followed by the ref
        /// number.
        /// </summary>
        private static string Invoice(string customer, string date, string refNumber)
        {
            return "<InvoiceAdd><CustomerRef><FullName>" + customer + "</FullName></CustomerRef><TxnDate>" + date + "</TxnDate><RefNumber>" + refNumber
                + "</RefNumber><InvoiceLineAdd><Desc>Line of " + refNumber + "</Desc><Amount>10.00</Amount></InvoiceLineAdd></InvoiceAdd>";
        }

        /// <summary>
        /// These are four sales types whose lines can each carry a site location.
        /// </summary>
        [Theory]
        [InlineData(QBExportType.Invoice, "Invoice")]
        [InlineData(QBExportType.SalesOrder, "SalesOrder")]
        [InlineData(QBExportType.Estimate, "Estimate")]
        [InlineData(QBExportType.SalesReceipt, "SalesReceipt")]
        public void EachLineKeepsItsOwnSiteLocation(QBExportType type, string name)
        {
            using (MainWindow window = new MainWindow())
            {
                // Each line uses its bin name both as its Desc and as its site location.
                Func<string, string> line = bin => "<" + name + "LineAdd><Desc>" + bin + "</Desc><Amount>10.00</Amount><InventorySiteLocationRef><FullName>" + bin
                    + "</FullName></InventorySiteLocationRef></" + name + "LineAdd>";
                window.Add("<CustomerAdd><Name>Acme</Name></CustomerAdd>", "<" + name + "Add><CustomerRef><FullName>Acme</FullName></CustomerRef>" + line("Bin 1") + line("Bin 2") + "</" + name + "Add>");
                // The two lines give two rows, each with its own location, in line order.
                Assert.Equal(new[] { "Bin 1", "Bin 2" }, Column(window.Export(type), "InventorySiteLocationRefFullName"));
            }
        }

        /// <summary>
        /// Each filter is run with and without Acme chosen, and All is run on its own.
        /// </summary>
        [Theory]
        [InlineData(QBExportFilter.TransactionDate, "")]
        [InlineData(QBExportFilter.TransactionDate, "Acme")]
        [InlineData(QBExportFilter.ModifiedDate, "")]
        [InlineData(QBExportFilter.ModifiedDate, "Acme")]
        [InlineData(QBExportFilter.RefNumber, "")]
        [InlineData(QBExportFilter.RefNumber, "Acme")]
        [InlineData(QBExportFilter.All, "")]
        public void EachInvoiceLineKeepsItsOwnServiceDateTaxCodeAndUnit(QBExportFilter filter, string entities)
        {
            using (MainWindow window = new MainWindow())
            {
                // For a prefix such as T, the first line has the unit T-ea, the tax code T1 and no
                // service date. The second line has the service date 2024-01-15 and the tax code
                // T2.
                Func<string, string> lines = tax => "<InvoiceLineAdd><Desc>Undated</Desc><UnitOfMeasure>" + tax + "-ea</UnitOfMeasure><Amount>10.00</Amount><SalesTaxCodeRef><FullName>" + tax + "1</FullName></SalesTaxCodeRef></InvoiceLineAdd>"
                    + "<InvoiceLineAdd><Desc>Dated</Desc><Amount>10.00</Amount><ServiceDate>2024-01-15</ServiceDate><SalesTaxCodeRef><FullName>" + tax + "2</FullName></SalesTaxCodeRef></InvoiceLineAdd>";
                // The invoice is dated today and numbered 1001, so each filter's range keeps it:
                // today to today, or 1001 to 1001, with or without Acme. Its lines are T, then a
                // Kit group with unit Box holding G, then U.
                window.Add("<AccountAdd><Name>Sales</Name><AccountType>Income</AccountType></AccountAdd>", "<CustomerAdd><Name>Acme</Name></CustomerAdd>",
                    "<ItemServiceAdd><Name>Labour</Name><SalesOrPurchase><AccountRef><FullName>Sales</FullName></AccountRef></SalesOrPurchase></ItemServiceAdd>",
                    "<ItemGroupAdd><Name>Kit</Name><ItemGroupLine><ItemRef><FullName>Labour</FullName></ItemRef></ItemGroupLine></ItemGroupAdd>",
                    "<InvoiceAdd><CustomerRef><FullName>Acme</FullName></CustomerRef><TxnDate>" + DateTime.Today.ToString("yyyy-MM-dd") + "</TxnDate><RefNumber>1001</RefNumber>" + lines("T")
                    + "<InvoiceLineGroupAdd><ItemGroupRef><FullName>Kit</FullName></ItemGroupRef><UnitOfMeasure>Box</UnitOfMeasure>" + lines("G") + "</InvoiceLineGroupAdd>" + lines("U") + "</InvoiceAdd>");
                // The export gives six rows: T1, T2, U1 and U2 from the plain lines, then G1 and
                // G2 from the group, so group lines come after the invoice's own lines.
                DataTable table = window.Export(QBExportType.Invoice, filter, DateTime.Today, DateTime.Today, "1001", "1001", entities: entities);
                // The second row's service date is taken as the expected text because its format
                // is set by the export. Checking that it contains 2024 ties it to 2024-01-15.
                string date = Column(table, "ServiceDate")[1];
                Assert.Contains("2024", date);
                // Among the plain lines, the dated ones are the second and fourth rows. The
                // group's dated line shows only in the group column.
                Assert.Equal(new[] { "", date, "", date, "", "" }, Column(table, "ServiceDate"));
                Assert.Equal(new[] { "", "", "", "", "", date }, Column(table, "GroupLineServiceDate"));
                Assert.Equal(new[] { "T1", "T2", "U1", "U2", "", "" }, Column(table, "SalesTaxCodeFullName"));
                Assert.Equal(new[] { "", "", "", "", "G1", "G2" }, Column(table, "GroupLineSalesTaxCodeFullName"));
                // UOM holds each plain line's own unit and is empty for lines without one. The
                // group's Box shows only on its first row, in GroupUOM.
                Assert.Equal(new[] { "T-ea", "", "U-ea", "", "", "" }, Column(table, "UOM"));
                Assert.Equal(new[] { "", "", "", "", "Box", "" }, Column(table, "GroupUOM"));
            }
        }

        [Fact]
        public void SalesOrderLineWithoutASiteLocationLeavesTheNextLinesInPlace()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Add("<CustomerAdd><Name>Acme</Name></CustomerAdd>", "<SalesOrderAdd><CustomerRef><FullName>Acme</FullName></CustomerRef><SalesOrderLineAdd><Desc>No bin</Desc></SalesOrderLineAdd>"
                    + "<SalesOrderLineAdd><Desc>Binned</Desc><InventorySiteLocationRef><FullName>Bin 2</FullName></InventorySiteLocationRef></SalesOrderLineAdd></SalesOrderAdd>");
                // The first row stays empty and Bin 2 stays on the second row, rather than moving
                // up to the first line.
                Assert.Equal(new[] { "", "Bin 2" }, Column(window.Export(QBExportType.SalesOrder), "InventorySiteLocationRefFullName"));
            }
        }

        [Fact]
        public void ItemReceiptExpenseLineShowsItsCustomer()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Add("<CustomerAdd><Name>Acme</Name></CustomerAdd>", "<VendorAdd><Name>Supplies Co</Name></VendorAdd>", "<AccountAdd><Name>Office</Name><AccountType>Expense</AccountType></AccountAdd>",
                    "<ItemReceiptAdd><VendorRef><FullName>Supplies Co</FullName></VendorRef><ExpenseLineAdd><AccountRef><FullName>Office</FullName></AccountRef><Amount>5.00</Amount>"
                    + "<CustomerRef><FullName>Acme</FullName></CustomerRef></ExpenseLineAdd></ItemReceiptAdd>");
                // The customer on the expense line lands in ExpLineCustomerFullName.
                Assert.Equal(new[] { "Acme" }, Column(window.Export(QBExportType.ItemReceipt), "ExpLineCustomerFullName"));
            }
        }

        [Fact]
        public void BillGroupLinesShowTheItemOfTheirOwnLine()
        {
            using (MainWindow window = new MainWindow())
            {
                // The Kit group is defined with Gloves at quantity 2, but the bill's group line
                // gives its own Desc and an amount of 12.00.
                window.Add("<AccountAdd><Name>Office</Name><AccountType>Expense</AccountType></AccountAdd>", "<VendorAdd><Name>Supplies Co</Name></VendorAdd>",
                    "<ItemNonInventoryAdd><Name>Gloves</Name><SalesOrPurchase><Desc>Work gloves</Desc><AccountRef><FullName>Office</FullName></AccountRef></SalesOrPurchase></ItemNonInventoryAdd>",
                    "<ItemGroupAdd><Name>Kit</Name><ItemGroupLine><ItemRef><FullName>Gloves</FullName></ItemRef><Quantity>2</Quantity></ItemGroupLine></ItemGroupAdd>",
                    "<BillAdd><VendorRef><FullName>Supplies Co</FullName></VendorRef><ItemGroupLineAdd><ItemGroupRef><FullName>Kit</FullName></ItemGroupRef>"
                    + "<ItemLineAdd><ItemRef><FullName>Gloves</FullName></ItemRef><Desc>Pair of gloves</Desc><Amount>12.00</Amount></ItemLineAdd></ItemGroupLineAdd></BillAdd>");
                DataRow row = Assert.Single(window.Export(QBExportType.Bill).Rows.Cast<DataRow>());
                // The single row joins the group name with the item, description and amount of the
                // bill's own line.
                Assert.Equal("Kit Gloves Pair of gloves 12.00", row["ItemGroupFullName"] + " " + row["GroupLineItemFullName"] + " " + row["GroupLineDesc"] + " " + row["GroupLineAmount"]);
            }
        }

        /// <summary>
        /// These are five purchase types, and header holds the fields each one needs beside its
        /// group lines.
        /// </summary>
        [Theory]
        [InlineData(QBExportType.Check, "Check", "<AccountRef><FullName>Checking</FullName></AccountRef><PayeeEntityRef><FullName>Supplies Co</FullName></PayeeEntityRef>")]
        [InlineData(QBExportType.CreditCardCharge, "CreditCardCharge", "<AccountRef><FullName>Visa</FullName></AccountRef><PayeeEntityRef><FullName>Supplies Co</FullName></PayeeEntityRef>")]
        [InlineData(QBExportType.CreditCardCredit, "CreditCardCredit", "<AccountRef><FullName>Visa</FullName></AccountRef><PayeeEntityRef><FullName>Supplies Co</FullName></PayeeEntityRef>")]
        [InlineData(QBExportType.VendorCredit, "VendorCredit", "<VendorRef><FullName>Supplies Co</FullName></VendorRef>")]
        [InlineData(QBExportType.Bill, "Bill", "<VendorRef><FullName>Supplies Co</FullName></VendorRef>")]
        public void EachGroupLineComesOnceUnderItsOwnGroup(QBExportType type, string name, string header)
        {
            using (MainWindow window = new MainWindow())
            {
                // Builds one group line: kit names the group, and item names its single 10.00 item
                // line.
                Func<string, string, string> group = (kit, item) => "<ItemGroupLineAdd><ItemGroupRef><FullName>" + kit + "</FullName></ItemGroupRef><ItemLineAdd><ItemRef><FullName>" + item
                    + "</FullName></ItemRef><Amount>10.00</Amount></ItemLineAdd></ItemGroupLineAdd>";
                // Checking and Visa are the header accounts for the check and card types. The
                // header is spliced in before two groups: Kit with Gloves, and Set with Boots.
                window.Add("<AccountAdd><Name>Office</Name><AccountType>Expense</AccountType></AccountAdd>", "<AccountAdd><Name>Checking</Name><AccountType>Bank</AccountType></AccountAdd>",
                    "<AccountAdd><Name>Visa</Name><AccountType>CreditCard</AccountType></AccountAdd>", "<VendorAdd><Name>Supplies Co</Name></VendorAdd>",
                    "<ItemNonInventoryAdd><Name>Gloves</Name><SalesOrPurchase><AccountRef><FullName>Office</FullName></AccountRef></SalesOrPurchase></ItemNonInventoryAdd>",
                    "<ItemNonInventoryAdd><Name>Boots</Name><SalesOrPurchase><AccountRef><FullName>Office</FullName></AccountRef></SalesOrPurchase></ItemNonInventoryAdd>",
                    "<ItemGroupAdd><Name>Kit</Name><ItemGroupLine><ItemRef><FullName>Gloves</FullName></ItemRef></ItemGroupLine></ItemGroupAdd>",
                    "<ItemGroupAdd><Name>Set</Name><ItemGroupLine><ItemRef><FullName>Boots</FullName></ItemRef></ItemGroupLine></ItemGroupAdd>",
                    "<" + name + "Add>" + header + group("Kit", "Gloves") + group("Set", "Boots") + "</" + name + "Add>");
                // There must be exactly two rows, each line under its own group and in order. A
                // repeated line, or a line placed under the other group, fails the test.
                Assert.Equal(new[] { "Kit Gloves", "Set Boots" }, window.Export(type).Rows.Cast<DataRow>().Select(r => r["ItemGroupFullName"] + " " + r["GroupLineItemFullName"]));
            }
        }

        [Fact]
        public void ACreditMemoOfGroupLinesOnlyExportsWithItsCustomField()
        {
            using (MainWindow window = new MainWindow())
            {
                // Index 3 is the credit memo's response, coming after the customer, the item and
                // the group.
                string memo = window.Add("<CustomerAdd><Name>Acme</Name></CustomerAdd>", "<ItemServiceAdd><Name>Labour</Name></ItemServiceAdd>",
                    "<ItemGroupAdd><Name>Kit</Name><ItemGroupLine><ItemRef><FullName>Labour</FullName></ItemRef><Quantity>1</Quantity></ItemGroupLine></ItemGroupAdd>",
                    "<CreditMemoAdd><CustomerRef><FullName>Acme</FullName></CustomerRef><CreditMemoLineGroupAdd><ItemGroupRef><FullName>Kit</FullName></ItemGroupRef>"
                    + "<CreditMemoLineAdd><ItemRef><FullName>Labour</FullName></ItemRef><Desc>Hour back</Desc><Amount>5.00</Amount></CreditMemoLineAdd></CreditMemoLineGroupAdd></CreditMemoAdd>")[3]["TxnID"].InnerText;
                // A Region value is attached to the memo through DataExtAdd, keyed by the memo's
                // TxnID.
                window.Add("<DataExtAdd><OwnerID>0</OwnerID><DataExtName>Region</DataExtName><TxnDataExtType>CreditMemo</TxnDataExtType><TxnID>" + memo + "</TxnID><DataExtValue>North</DataExtValue></DataExtAdd>");
                DataRow row = Assert.Single(window.Export(QBExportType.CreditMemo).Rows.Cast<DataRow>());
                // With the custom field present, the single row still carries the group name and
                // the line's description.
                Assert.Equal("Kit Hour back", row["GroupItemFullName"] + " " + row["GroupLineDesc"]);
            }
        }

        [Fact]
        public void TransactionDateRangeKeepsTheInvoicesDatedInIt()
        {
            using (MainWindow window = new MainWindow())
            {
                // The three invoices are dated the 10th of January, February and March.
                window.Add("<CustomerAdd><Name>Acme</Name></CustomerAdd>", Invoice("Acme", "2024-01-10", "1001"), Invoice("Acme", "2024-02-10", "1002"), Invoice("Acme", "2024-03-10", "1003"));
                // The range 1 to 29 February 2024, a leap year, keeps only 1002.
                DataTable table = window.Export(QBExportType.Invoice, QBExportFilter.TransactionDate, new DateTime(2024, 2, 1), new DateTime(2024, 2, 29));
                Assert.Equal(new[] { "1002" }, Column(table, "RefNumber"));

                // Each export keeps its session as the window's session, so requests still go
                // through after it.
                window.Add(Invoice("Acme", "2024-02-20", "1004"));
                // With Acme also chosen, the range now keeps 1002 and the newly added 1004.
                Assert.Equal(new[] { "1002", "1004" }, Column(window.Export(QBExportType.Invoice, QBExportFilter.TransactionDate, new DateTime(2024, 2, 1), new DateTime(2024, 2, 29), entities: "Acme"), "RefNumber"));
                // No assertion follows; the test fails only if this Add throws after the export.
                window.Add(Invoice("Acme", "2024-02-21", "1005"));
            }
        }

        [Fact]
        public void TransactionDateRangeKeepsTheTripsInIt()
        {
            using (MainWindow window = new MainWindow())
            {
                // The trip Across runs from 30 January to 1 February, ending inside the range. The
                // trip Later falls in March.
                window.Add("<VehicleAdd><Name>Van</Name></VehicleAdd>", "<VehicleMileageAdd><VehicleRef><FullName>Van</FullName></VehicleRef><TripStartDate>2024-01-30</TripStartDate><TripEndDate>2024-02-01</TripEndDate><Notes>Across</Notes></VehicleMileageAdd>",
                    "<VehicleMileageAdd><VehicleRef><FullName>Van</FullName></VehicleRef><TripStartDate>2024-03-05</TripStartDate><TripEndDate>2024-03-05</TripEndDate><Notes>Later</Notes></VehicleMileageAdd>");
                Assert.Equal(new[] { "Across" }, Column(window.Export(QBExportType.VehicleMileage, QBExportFilter.TransactionDate, new DateTime(2024, 2, 1), new DateTime(2024, 2, 29)), "Notes"));
            }
        }

        [Fact]
        public void ReferenceNumbersAndChosenNamesNarrowTheInvoices()
        {
            using (MainWindow window = new MainWindow())
            {
                // Acme has invoices 1001 and 1003, and Zenith has 1002 and 1004.
                window.Add("<CustomerAdd><Name>Acme</Name></CustomerAdd>", "<CustomerAdd><Name>Zenith</Name></CustomerAdd>",
                    Invoice("Acme", "2024-01-10", "1001"), Invoice("Zenith", "2024-01-11", "1002"), Invoice("Acme", "2024-01-12", "1003"), Invoice("Zenith", "2024-01-13", "1004"));
                // The ref range 1002 to 1003 spans both customers.
                Assert.Equal(new[] { "1002", "1003" }, Column(window.Export(QBExportType.Invoice, QBExportFilter.RefNumber, fromRef: "1002", toRef: "1003"), "RefNumber"));
                // Choosing Acme narrows the range 1001 to 1003 to Acme's two invoices.
                Assert.Equal(new[] { "1001", "1003" }, Column(window.Export(QBExportType.Invoice, QBExportFilter.RefNumber, fromRef: "1001", toRef: "1003", entities: "Acme"), "RefNumber"));
                window.Add(Invoice("Acme", "2024-01-14", "1005"));
                // Choosing Zenith with no filter leaves out Acme's 1001 and 1003 and the new 1005.
                Assert.Equal(new[] { "1002", "1004" }, Column(window.Export(QBExportType.Invoice, entities: "Zenith"), "RefNumber"));
            }
        }

        [Fact]
        public void PaidStatusSplitsTheInvoicesThatPaymentsPaid()
        {
            using (MainWindow window = new MainWindow())
            {
                // Index 1 is the response for invoice 1001, so paid holds that invoice's TxnID.
                string paid = window.Add("<CustomerAdd><Name>Acme</Name></CustomerAdd>", Invoice("Acme", "2024-01-10", "1001"), Invoice("Acme", "2024-01-11", "1002"))[1]["TxnID"].InnerText;
                // The payment of 10.00 covers the full 10.00 of invoice 1001, while 1002 receives
                // no payment.
                window.Add("<ReceivePaymentAdd><CustomerRef><FullName>Acme</FullName></CustomerRef><TotalAmount>10.00</TotalAmount><AppliedToTxnAdd><TxnID>" + paid + "</TxnID><PaymentAmount>10.00</PaymentAmount></AppliedToTxnAdd></ReceivePaymentAdd>");
                Assert.Equal(new[] { "1001" }, Column(window.Export(QBExportType.Invoice, QBExportFilter.PaidStatus, paid: "PaidOnly"), "RefNumber"));
                Assert.Equal(new[] { "1002" }, Column(window.Export(QBExportType.Invoice, QBExportFilter.PaidStatus, paid: "NotPaidOnly"), "RefNumber"));
            }
        }

        [Fact]
        public void ModifiedDateRangeTakesTodaysChangesAndAnEmptyRangeGivesAnEmptyTable()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Add("<CustomerAdd><Name>Acme</Name></CustomerAdd>", Invoice("Acme", "2020-01-10", "1001"),
                    "<AccountAdd><Name>Checking</Name><AccountType>Bank</AccountType></AccountAdd>", "<AccountAdd><Name>Savings</Name><AccountType>Bank</AccountType></AccountAdd>",
                    "<TransferAdd><TxnDate>" + DateTime.Today.ToString("yyyy-MM-dd") + "</TxnDate><TransferFromAccountRef><FullName>Checking</FullName></TransferFromAccountRef><FromAccountBalance>750.00</FromAccountBalance>"
                    + "<TransferToAccountRef><FullName>Savings</FullName></TransferToAccountRef><ToAccountBalance>1250.00</ToAccountBalance><Amount>250.00</Amount></TransferAdd>");
                // The invoice is dated 2020 but was added today, so a modified date range of today
                // keeps it.
                Assert.Equal(new[] { "1001" }, Column(window.Export(QBExportType.Invoice, QBExportFilter.ModifiedDate, DateTime.Today, DateTime.Today), "RefNumber"));
                DataTable none = window.Export(QBExportType.Invoice, QBExportFilter.ModifiedDate, new DateTime(2001, 1, 1), new DateTime(2001, 1, 31));
                Assert.Equal(0, none.Rows.Count);
                // The status line reports 0 rows for the empty result.
                Assert.Equal("0 rows", window.ExportStatus);
                // Class, a list type, also gives an empty table for the old range.
                Assert.Equal(0, window.Export(QBExportType.Class, QBExportFilter.ModifiedDate, new DateTime(2001, 1, 1), new DateTime(2001, 1, 31)).Rows.Count);
                DataRow transfer = Assert.Single(window.Export(QBExportType.Transfer, QBExportFilter.ModifiedDate, DateTime.Today, DateTime.Today).Rows.Cast<DataRow>());
                // The transfer's two balances and its amount come through exactly as given.
                Assert.Equal("750.00 1250.00 250.00", transfer["FromAccountBalance"] + " " + transfer["ToAccountBalance"] + " " + transfer["Amount"]);
            }
        }

        [Fact]
        public void ModifiedDateRangeWithChosenNamesTakesTodaysEstimates()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Add("<CustomerAdd><Name>Acme</Name></CustomerAdd>", "<EstimateAdd><CustomerRef><FullName>Acme</FullName></CustomerRef><TxnDate>2020-01-10</TxnDate><RefNumber>E-1</RefNumber>"
                    + "<EstimateLineAdd><Desc>Old quote</Desc><Amount>10.00</Amount></EstimateLineAdd></EstimateAdd>");
                // The estimate is dated 2020 but was added today, and with Acme chosen the
                // modified date range still keeps it.
                Assert.Equal(new[] { "E-1" }, Column(window.Export(QBExportType.Estimate, QBExportFilter.ModifiedDate, DateTime.Today, DateTime.Today, entities: "Acme"), "RefNumber"));
            }
        }

        [Fact]
        public void ModifiedDateRangeKeepsThePaymentDiscount()
        {
            using (MainWindow window = new MainWindow())
            {
                // Index 2 is the invoice's response, coming after the customer and the discount
                // account.
                string invoice = window.Add("<CustomerAdd><Name>Acme</Name></CustomerAdd>", "<AccountAdd><Name>Discounts</Name><AccountType>Income</AccountType></AccountAdd>", Invoice("Acme", "2024-01-10", "1001"))[2]["TxnID"].InnerText;
                // The 9.00 paid plus a 1.00 discount makes up the invoice's 10.00.
                window.Add("<ReceivePaymentAdd><CustomerRef><FullName>Acme</FullName></CustomerRef><TotalAmount>9.00</TotalAmount><AppliedToTxnAdd><TxnID>" + invoice + "</TxnID><PaymentAmount>9.00</PaymentAmount>"
                    + "<DiscountAmount>1.00</DiscountAmount><DiscountAccountRef><FullName>Discounts</FullName></DiscountAccountRef></AppliedToTxnAdd></ReceivePaymentAdd>");
                DataRow row = Assert.Single(window.Export(QBExportType.ReceivePayment, QBExportFilter.ModifiedDate, DateTime.Today, DateTime.Today).Rows.Cast<DataRow>());
                Assert.Equal("1.00 Discounts", row["AppliedToTxnDiscountAmount"] + " " + row["AppliedToTxnDiscountAccountFullName"]);
            }
        }

        [Fact]
        public void InactiveRecordsComeOnlyWhenAskedFor()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Add("<CustomerAdd><Name>Acme</Name></CustomerAdd>", "<CustomerAdd><Name>Gone</Name><IsActive>false</IsActive></CustomerAdd>");
                // Without inactive, only the active customer is exported; with inactive: true,
                // both are.
                Assert.Equal(new[] { "Acme" }, Column(window.Export(QBExportType.Customer), "CustomerName"));
                Assert.Equal(new[] { "Acme", "Gone" }, Column(window.Export(QBExportType.Customer, inactive: true), "CustomerName"));
            }
        }

        [Fact]
        public void EachCustomerAddressLineExportsIntoItsOwnColumn()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Add("<CustomerAdd><Name>Acme</Name><BillAddress><Addr1>B1</Addr1><Addr2>B2</Addr2><Addr3>B3</Addr3><Addr4>B4</Addr4><Addr5>B5</Addr5></BillAddress>"
                    + "<ShipAddress><Addr1>S1</Addr1><Addr2>S2</Addr2><Addr3>S3</Addr3><Addr4>S4</Addr4><Addr5>S5</Addr5></ShipAddress></CustomerAdd>");
                DataRow row = window.Export(QBExportType.Customer).Rows[0];
                // Bill then Ship, each with Addr1 to Addr5, must read B1 to B5 and then S1 to S5
                // from columns such as BillAddr1.
                Assert.Equal(new[] { "B1", "B2", "B3", "B4", "B5", "S1", "S2", "S3", "S4", "S5" },
                    new[] { "Bill", "Ship" }.SelectMany(a => Enumerable.Range(1, 5).Select(i => Convert.ToString(row[a + "Addr" + i]))).ToArray());
            }
        }

        [Fact]
        public void CustomersComeInPagesOfFiveHundredAndQuitStopsAfterAPage()
        {
            using (MainWindow window = new MainWindow())
            {
                // One Query carries 1001 add requests. The four-digit padding puts C1001 last
                // whether rows keep the order they were added in or are sorted by name.
                window.Query(string.Concat(Enumerable.Range(1, 1001).Select(i => "<CustomerAddRq><CustomerAdd><Name>C" + i.ToString("0000") + "</Name></CustomerAdd></CustomerAddRq>")));
                DataTable all = window.Export(QBExportType.Customer);
                Assert.Equal(1001, all.Rows.Count);
                Assert.Equal("C1001", Column(all, "CustomerName").Last());

                // Quit is pressed when the first page has been read; the reading stops before the
                // next page.
                string percentage = null;
                // The handler is declared as null first so the lambda can refer to itself. It
                // unsubscribes on its first call, so it runs only once.
                ProgressChangedEventHandler quit = null;
                quit = (sender, e) =>
                {
                    window.Form.backgroundWorkerQBItemLoader.ProgressChanged -= quit;
                    // The handler finds the open splash form by name, keeps its percentage label
                    // text and clicks its Quit button.
                    Form splash = Application.OpenForms["ExportSplashScreen"];
                    percentage = splash.Controls["labelpercentage"].Text;
                    ((Button)splash.Controls["buttonQuitSplashScreen"]).PerformClick();
                };
                window.Form.backgroundWorkerQBItemLoader.ProgressChanged += quit;
                DataTable stopped = window.Export(QBExportType.Customer);
                // Fewer than 1001 rows shows that reading stopped early.
                Assert.True(stopped.Rows.Count < 1001);
                Assert.Contains("Quit", window.ExportStatus);
                // The label must read a whole number, an optional space and a percent sign.
                Assert.Matches(@"^\d+ ?%$", percentage);
                // The static process field of QBCommonUtilities is left holding Quit.
                Assert.Equal("Quit", Streams.QBCommonUtilities.process);
            }
        }

        [Fact]
        public void TheReportPeriodLimitsTheSummaryReport()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Add("<CustomerAdd><Name>Acme</Name></CustomerAdd>", "<CustomerAdd><Name>Zenith</Name></CustomerAdd>",
                    Invoice("Acme", "2024-01-10", "1001"), Invoice("Zenith", "2024-02-10", "1002"));
                // The February range limits the summary to Zenith's invoice 1002 and leaves out
                // Acme's January invoice.
                DataTable table = window.Export(QBExportType.GeneralSummaryReport, QBExportFilter.TransactionDate, new DateTime(2024, 2, 1), new DateTime(2024, 2, 29), reportType: "SalesByCustomerSummary");
                // The first column, named by a single space, lists Zenith and then the TOTAL row.
                Assert.Equal(new[] { "Zenith", "TOTAL" }, Column(table, " "));
            }
        }

        [Fact]
        public void TheTableSavesAsCsvAndAsAnExcelWorkbook()
        {
            using (MainWindow window = new MainWindow())
            {
                // The name holds a comma and the company name holds double quotes, so the CSV must
                // quote both.
                window.Add("<CustomerAdd><Name>Acme, Inc</Name><CompanyName>Acme \"Best\"</CompanyName></CustomerAdd>");
                DataTable table = window.Export(QBExportType.Customer);
                // A new GUID keeps the file names apart, and the workbook uses the same name with
                // the .xlsx extension.
                string csv = Path.Combine(Path.GetTempPath(), "ti-" + Guid.NewGuid().ToString("N") + ".csv");
                string xlsx = Path.ChangeExtension(csv, ".xlsx");
                try
                {
                    window.SaveExport(csv);
                    string[] lines = File.ReadAllLines(csv);
                    // There is a header line and one data line, so the quoted values must not
                    // break into extra lines.
                    Assert.Equal(2, lines.Length);
                    // The header opens with the table's first two column names joined by a comma.
                    Assert.StartsWith(string.Join(",", table.Columns.Cast<DataColumn>().Take(2).Select(c => c.ColumnName)), lines[0]);
                    // The name that contains a comma is wrapped in double quotes.
                    Assert.Contains("\"Acme, Inc\"", lines[1]);

                    // The same table, saved with the .xlsx extension, is then read back as a
                    // workbook.
                    window.SaveExport(xlsx);
                    using (ExcelPackage package = new ExcelPackage(new FileInfo(xlsx)))
                    {
                        ExcelWorksheet sheet = package.Workbook.Worksheets[1];
                        // DataTable columns count from 0 and worksheet cells count from 1, hence
                        // the + 1. Row 1 holds the headers and row 2 holds the record.
                        int column = table.Columns.IndexOf("CustomerName") + 1;
                        Assert.Equal("CustomerName", sheet.Cells[1, column].Text);
                        Assert.Equal("Acme, Inc", sheet.Cells[2, column].Text);
                    }
                }
                finally
                {
                    // File.Delete does not throw for a missing file, so both deletes run even when
                    // a save failed before writing.
                    File.Delete(csv);
                    File.Delete(xlsx);
                }
            }
        }
    }
}
