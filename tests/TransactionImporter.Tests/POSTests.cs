/*
 * Tests QuickBooks Point of Sale jobs from the main window. Each test opens a window with
 * pointOfSale set, which opens a company file and a POS session. Records are then added either by
 * importing CSV text through Import, which answers any row dialogs and returns the summary, or by
 * sending qbposXML straight through QueryPOS. Results are read back with QueryPOS queries or with
 * POS exports, checking counts, field values, the joining of rows into one record, and how the
 * date filter and the culture affect the exported tables.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DataProcessingBlocks;
using EDI.Constant;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// QuickBooks Point of Sale jobs from the main window against the POS stand-in.
    /// </summary>
    public class POSTests
    {
        [Fact]
        public void OpeningAPOSCompanyFileStartsAPOSSessionAndOffersPOSImportTypes()
        {
            using (MainWindow window = new MainWindow(pointOfSale: true))
            {
                // CommonUtilities is a single shared instance, so the values it holds come from
                // the session this window opened.
                CommonUtilities common = CommonUtilities.GetInstance();
                Assert.Equal(window.CompanyFile, common.CompanyFile);
                // The checked property name is spelled this way in the class itself.
                Assert.Equal("3.0", common.SuportedVersion);
                Assert.Equal(common.QBSessionTicket, common.ticketvalue);
                // An employee query that the session accepts shows that the ticket works. Only the
                // Error severity counts as a failure here.
                Assert.NotEqual("Error", window.QueryPOS("<EmployeeQueryRq requestID=\"1\" />").SelectSingleNode("/QBPOSXML/QBPOSXMLMsgsRs/EmployeeQueryRs/@statusSeverity").Value);
                // With a POS company file the import type list holds POSImportType values.
                Assert.IsType<POSImportType>(window.Control<ComboBox>("comboBoxImportType").SelectedItem);
            }
        }

        [Fact]
        public void EmployeeImportAddsPOSEmployeesThatTheEmployeeExportShows()
        {
            using (MainWindow window = new MainWindow(pointOfSale: true))
            {
                // Two data rows after the header give two added employees.
                string summary = window.Import(POSImportType.Employee, "FirstName,LastName,LoginName,City\nAnna,Berg,anna,Oslo\nBo,Ek,bo,Lund\n");
                Assert.StartsWith("2 added, 0 updated, 0 failed", summary);
                System.Data.DataTable table = window.Export(global::TransactionImporter.POSExportType.Employee);
                // Rows come back in the order they were added, and each shows the first name, city
                // and login name.
                Assert.Equal(new[] { "Anna Oslo anna", "Bo Lund bo" }, table.Rows.Cast<System.Data.DataRow>().Select(r => r["FirstName"] + " " + r["City"] + " " + r["LoginName"]));
                // The export ends the window's session; the next import opens its own.
                Assert.StartsWith("1 added, 0 updated, 0 failed", window.Import(POSImportType.Employee, "FirstName,LastName\nCai,Wu\n"));
            }
        }

        [Fact]
        public void SalesReceiptImportJoinsRowsOfOneNumberIntoOneReceipt()
        {
            using (MainWindow window = new MainWindow(pointOfSale: true))
            {
                // Both rows carry receipt number 101, so they form one receipt with two item
                // lines. The cash tender is given only on the first row.
                string summary = window.Import(POSImportType.SalesReceipt,
                    "SalesReceiptNumber,TxnDate,ItemName,SalesReceiptQty,SalesReceiptPrice,CashTenderAmount\n101,2026-03-01,Mug,2,4.50,9.00\n101,2026-03-01,Cup,1,3.00,\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                System.Xml.XmlNode receipt = window.QueryPOS("<SalesReceiptQueryRq requestID=\"1\" />").SelectSingleNode("//SalesReceiptRet");
                Assert.Equal("101", receipt["SalesReceiptNumber"].InnerText);
                // Item lines are the children that have a Qty element, and there is one for each
                // CSV row.
                Assert.Equal(2, receipt.SelectNodes("*[Qty]").Count);
                // The tender is read with the invariant culture, so 9.00 parses as nine whatever
                // the machine's settings.
                Assert.Equal(9m, decimal.Parse(receipt.SelectSingleNode("*[TenderAmount]/TenderAmount").InnerText, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        [Fact]
        public void ImportedSalesLinesNameTheirItemByListIDAndTheOrderGetsItsSubtotal()
        {
            using (MainWindow window = new MainWindow(pointOfSale: true))
            {
                // The item is added directly so that its ListID is known before the import names
                // it only as Mug.
                string mug = window.QueryPOS("<ItemInventoryAddRq><ItemInventoryAdd><Desc1>Mug</Desc1></ItemInventoryAdd></ItemInventoryAddRq>").SelectSingleNode("//ListID").InnerText;
                window.Import(POSImportType.SalesReceipt, "SalesReceiptNumber,TxnDate,ItemName,SalesReceiptQty,SalesReceiptPrice\n101,2026-03-01,Mug,2,4.50\n");
                // The one exported line carries that ListID, so the importer looked the item name
                // up and resolved it.
                Assert.Equal(mug, Assert.Single(window.Export(global::TransactionImporter.POSExportType.SalesReceipt).Rows.Cast<System.Data.DataRow>())["ListID"]);
                window.Import(POSImportType.SalesOrder, "SalesOrderNumber,TxnDate,ItemName,SalesQty,SalesPrice\n21,2026-01-05,Mug,3,4.5\n");
                // The order's subtotal is 3 times 4.5, which is 13.50.
                Assert.Equal("13.50", window.QueryPOS("<SalesOrderQueryRq />").SelectSingleNode("//SalesOrderRet/Subtotal").InnerText);
            }
        }

        [Fact]
        public void AQbXmlFileIsNotSentToPointOfSaleXeroQuickBooksOnlineOrMYOB()
        {
            using (MainWindow window = new MainWindow(pointOfSale: true))
            {
                // The POS window refuses the .xml file and returns its refusal text instead of an
                // import summary.
                Assert.StartsWith("Importing a .xml file into QuickBooks Point of Sale is not available.", window.ImportFile(POSImportType.SalesReceipt, MainWindow.TempFile(".xml", "<QBPOSXML />")));
            }
            // One qbXML file is offered to three other targets in turn.
            string file = MainWindow.TempFile(".xml", "<QBXML />");
            using (MainWindow window = new MainWindow())
            {
                window.ConnectXero();
                Assert.StartsWith("Importing a .xml file into Xero is not available.", window.ImportFile(XeroImportType.Items, file));
                window.ConnectOnline();
                Assert.StartsWith("Importing a .xml file into QuickBooks Online is not available.", window.ImportFile(OnlineImportType.Class, file));
                // Choosing the MYOB button switches the window to MYOB import types.
                window.Control<RadioButton>("radioButtonMYOB").Checked = true;
                Assert.StartsWith("Importing a .xml file into MYOB is not available.", window.ImportFile(MYOBTransactionImportType.ReceiveMoney, file));
            }
        }

        [Fact]
        public void CustomerExportShowsThePOSCustomers()
        {
            using (MainWindow window = new MainWindow(pointOfSale: true))
            {
                // Both adds go in one request, and only the first gives a billing address.
                window.QueryPOS("<CustomerAddRq requestID=\"1\"><CustomerAdd><FirstName>Eva</FirstName><LastName>Lind</LastName><BillAddress><City>Bergen</City></BillAddress></CustomerAdd></CustomerAddRq>"
                    + "<CustomerAddRq requestID=\"2\"><CustomerAdd><FirstName>Ola</FirstName><LastName>Dahl</LastName></CustomerAdd></CustomerAddRq>");
                System.Data.DataTable table = window.Export(global::TransactionImporter.POSExportType.Customer);
                Assert.Equal(new[] { "Eva Lind", "Ola Dahl" }, table.Rows.Cast<System.Data.DataRow>().Select(r => r["FirstName"] + " " + r["LastName"]));
                // City is taken from the bill address, so the customer added without one has no
                // city set.
                Assert.Equal("Bergen", table.Rows[0]["City"]);
            }
        }

        [Fact]
        public void SalesReceiptExportShowsOneRowPerLineOfTheReceiptsInThePeriod()
        {
            using (MainWindow window = new MainWindow(pointOfSale: true))
            {
                // Receipt 7 has two lines and lies inside the filter period, while receipt 8 has
                // one line and lies outside it.
                window.QueryPOS("<SalesReceiptAddRq requestID=\"1\"><SalesReceiptAdd><SalesReceiptNumber>7</SalesReceiptNumber><TxnDate>2026-02-10</TxnDate>"
                    + "<SalesReceiptItemAdd><ListID>80000001-1</ListID><Desc1>Mug</Desc1><Price>4.50</Price><Qty>2</Qty></SalesReceiptItemAdd><SalesReceiptItemAdd><ListID>80000002-1</ListID><Desc1>Cup</Desc1><Qty>1</Qty></SalesReceiptItemAdd>"
                    + "<TenderCashAdd><TenderAmount>9.00</TenderAmount></TenderCashAdd></SalesReceiptAdd></SalesReceiptAddRq><SalesReceiptAddRq requestID=\"2\"><SalesReceiptAdd><SalesReceiptNumber>8</SalesReceiptNumber><TxnDate>2026-04-01</TxnDate>"
                    + "<SalesReceiptItemAdd><ListID>80000001-1</ListID><Desc1>Mug</Desc1><Qty>5</Qty></SalesReceiptItemAdd></SalesReceiptAdd></SalesReceiptAddRq>");
                // The reply's amounts are read the same on a machine whose decimal separator is a comma.
                System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
                // Declared outside the try so that the table can still be read after the culture
                // is restored.
                System.Data.DataTable table;
                try
                {
                    // German culture uses a comma as its decimal separator.
                    System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("de-DE");
                    table = window.Export(global::TransactionImporter.POSExportType.SalesReceipt, QBExportFilter.TransactionDate, new DateTime(2026, 2, 1), new DateTime(2026, 2, 28));
                }
                finally
                {
                    // Restored in finally so that the tests that follow, which run one at a time,
                    // see the culture they started with even if the export throws.
                    System.Globalization.CultureInfo.DefaultThreadCurrentCulture = culture;
                }
                // Only receipt 7's two lines are left, in the order they were added.
                Assert.Equal(new[] { "7 Mug", "7 Cup" }, table.Rows.Cast<System.Data.DataRow>().Select(r => r["SalesReceiptNumber"] + " " + r["Desc1"]));
                // The expected text uses comma decimals: the price of 4.50 and the receipt's cash
                // tender of 9.00, repeated on its line row.
                Assert.Equal("4,50 9,00", table.Rows[0]["Price"] + " " + table.Rows[0]["TenderCashAmount"]);
            }
        }

        /// <summary>
        /// The third value names the record, and it is used to build both the query request and the
        /// name of the returned element, for example SalesOrderQueryRq and SalesOrderRet.
        /// </summary>
        [Theory]
        [InlineData(POSImportType.InventoryCostAdjustment, "RefNumber,TxnDate,ItemName,NewCost\n11,2026-01-05,Mug,2.5\n", "InventoryCostAdjustment")]
        [InlineData(POSImportType.InventoryQtyAdjustment, "RefNumber,TxnDate,ItemName,NewQuantity\n12,2026-01-05,Mug,40\n", "InventoryQtyAdjustment")]
        [InlineData(POSImportType.ItemInventory, "Desc1,Desc2,Price1,Cost\nMug,Blue mug,4.5,2\n", "ItemInventory")]
        [InlineData(POSImportType.PriceDiscount, "PriceDiscountName,PriceDiscountType,PriceDiscountXValue,ItemName\nSpring,PercentOff,10,Mug\n", "PriceDiscount")]
        [InlineData(POSImportType.SalesOrder, "SalesOrderNumber,TxnDate,ItemName,SalesQty,SalesPrice\n21,2026-01-05,Mug,3,4.5\n", "SalesOrder")]
        [InlineData(POSImportType.TimeEntry, "EmployeeLoginName,ClockInTime,ClockOutTime\nanna,2026-01-05 08:00:00,2026-01-05 16:00:00\n", "TimeEntry")]
        [InlineData(POSImportType.TransferSlip, "RefNumber,TxnDate,FromStoreNumber,ToStoreNumber,ItemName,Qty\n31,2026-01-05,1,2,Mug,5\n", "TransferSlip")]
        [InlineData(POSImportType.Voucher, "InvoiceNumber,TxnDate,VendorName,ItemName,QtyReceived,Cost\n41,2026-01-05,Acme,Mug,10,2\n", "Voucher")]
        public void RowsOfEachPOSTypeAreAddedAsTheirRecord(POSImportType type, string csv, string record)
        {
            using (MainWindow window = new MainWindow(pointOfSale: true))
            {
                // Each CSV has one data row, so exactly one record is added.
                Assert.StartsWith("1 added, 0 updated, 0 failed", window.Import(type, csv));
                Assert.Single(window.QueryPOS("<" + record + "QueryRq requestID=\"1\" />").SelectNodes("//" + record + "Ret"));
            }
        }

        [Fact]
        public void PriceDiscountImportWithOverwriteUpdatesTheDiscountOfTheSameName()
        {
            using (MainWindow window = new MainWindow(pointOfSale: true))
            {
                // This first import adds the discount at 10.
                window.Import(POSImportType.PriceDiscount, "PriceDiscountName,PriceDiscountType,PriceDiscountXValue\nSpring,PercentOff,10\n");
                // The same name with overwrite set updates the existing discount instead of adding
                // a second one.
                Assert.StartsWith("0 added, 1 updated, 0 failed", window.Import(POSImportType.PriceDiscount, "PriceDiscountName,PriceDiscountType,PriceDiscountXValue\nSpring,PercentOff,15\n", overwrite: true));
                // Single shows that there is still one discount, now at 15.
                Assert.Equal("15", Assert.Single(window.QueryPOS("<PriceDiscountQueryRq requestID=\"1\" />").SelectNodes("//PriceDiscountRet/PriceDiscountXValue").Cast<System.Xml.XmlNode>()).InnerText);
            }
        }

        [Fact]
        public void CustomFieldListImportSetsTheValueOnTheListRecord()
        {
            using (MainWindow window = new MainWindow(pointOfSale: true))
            {
                // The employee is added directly so that its ListID can be put into the CSV.
                string id = window.QueryPOS("<EmployeeAddRq requestID=\"1\"><EmployeeAdd><FirstName>Anna</FirstName><LastName>Berg</LastName></EmployeeAdd></EmployeeAddRq>").SelectSingleNode("//ListID").InnerText;
                // The List column carries the employee's ListID, and the field named Shirt is set
                // to L.
                Assert.StartsWith("1 added, 0 updated, 0 failed", window.Import(POSImportType.CustomFieldList, "ListDataExtType,List,DataExtName,DataExtValue\nEmployee," + id + ",Shirt,L\n"));
                // The value is read back from the employee's custom field of that name.
                Assert.Equal("L", window.QueryPOS("<EmployeeQueryRq requestID=\"1\" />").SelectSingleNode("//EmployeeRet/DataExtRet[DataExtName='Shirt']/DataExtValue").InnerText);
            }
        }

        [Fact]
        public void TimeEntryExportByPeriodShowsTheEntriesClockedInThen()
        {
            using (MainWindow window = new MainWindow(pointOfSale: true))
            {
                // The two entries fall in different months, and only the second one lies inside
                // the filter period.
                window.Import(POSImportType.TimeEntry, "EmployeeLoginName,ClockInTime,ClockOutTime\nanna,2026-01-05 08:00:00,2026-01-05 16:00:00\nbo,2026-02-05 08:00:00,2026-02-05 12:00:00\n");
                System.Data.DataTable table = window.Export(global::TransactionImporter.POSExportType.TimeEntry, QBExportFilter.TransactionDate, new DateTime(2026, 2, 1), new DateTime(2026, 2, 28));
                // Only the entry clocked in within the period is left, and its ClockInTime is
                // written as date and time joined by a T.
                Assert.Equal("2026-02-05T08:00:00", Assert.Single(table.Rows.Cast<System.Data.DataRow>())["ClockInTime"]);
            }
        }
    }
}
