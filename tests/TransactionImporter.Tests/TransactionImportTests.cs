/*
 * Tests importing transactions into the accounting service through the main window, each on a
 * fresh window. A test seeds accounts, names and items with `AddRequests` or `Have`, runs `Import`
 * or `ImportFile` on CSV, qbXML or xlsx input, then reads the result back with `Query`. Each test
 * checks the leading "added, updated, failed" counts of the summary. Many tests import a second
 * time with `overwrite` to show which existing transaction a row is matched to, by TxnID or by
 * RefNumber, and whether its lines are replaced or appended. `Amount` and `Cast` let returned
 * values be compared as decimals and node lists be used with xUnit collection asserts.
 */
using System.Globalization;
using System.Xml;
using EDI.Constant;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Transaction imports into the QuickBooks Desktop stand-in, through the main window.
    /// </summary>
    public class TransactionImportTests
    {
        /// <summary>
        /// A bank account that transfers, checks, deposits and bill payments draw from.
        /// </summary>
        private const string Bank = "<AccountAddRq><AccountAdd><Name>Checking</Name><AccountType>Bank</AccountType></AccountAdd></AccountAddRq>";
        /// <summary>
        /// Holds two requests, a vendor and an expense account, and `Bill` refers to both by name.
        /// </summary>
        private const string Vendor = "<VendorAddRq><VendorAdd><Name>Acme Supplies</Name></VendorAdd></VendorAddRq><AccountAddRq><AccountAdd><Name>Supplies</Name></AccountAdd></AccountAddRq>";
        /// <summary>
        /// A customer and a service item, which invoices and received payments refer to by name.
        /// </summary>
        private const string Customer = "<CustomerAddRq><CustomerAdd><Name>Acme</Name></CustomerAdd></CustomerAddRq><ItemServiceAddRq><ItemServiceAdd><Name>Consulting</Name></ItemServiceAdd></ItemServiceAddRq>";

        /// <summary>
        /// Parsing with the invariant culture keeps "250.00" from being read with another machine's
        /// decimal separator.
        /// </summary>
        private static decimal Amount(XmlNode node)
        {
            return decimal.Parse(node.InnerText, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds a 500.00 bill from the vendor and account in `Vendor`, so that request must be
        /// added first or in the same call.
        /// </summary>
        private static string Bill(string refNumber)
        {
            // The ref number is the only part that varies, so payments can find a bill by its
            // RefNumber.
            return "<BillAddRq><BillAdd><VendorRef><FullName>Acme Supplies</FullName></VendorRef><RefNumber>" + refNumber
                + "</RefNumber><ExpenseLineAdd><AccountRef><FullName>Supplies</FullName></AccountRef><Amount>500.00</Amount></ExpenseLineAdd></BillAdd></BillAddRq>";
        }

        [Fact]
        public void BankTransfersLandAndOverwriteUpdatesTheTransferOfTheTxnID()
        {
            using (MainWindow window = new MainWindow())
            {
                // A second bank account is needed because a transfer moves money between two named
                // accounts.
                window.AddRequests(Bank, "<AccountAddRq><AccountAdd><Name>Savings</Name><AccountType>Bank</AccountType></AccountAdd></AccountAddRq>");
                // The From and To columns take account names, and the summary starts with the
                // counts of added, updated and failed records.
                string summary = window.Import(ImportType.Transfer, "TxnDate,TransferFromAccountRef,TransferToAccountRef,Amount,Memo\n2024-03-01,Checking,Savings,250.00,Rent reserve\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode transfer = window.Query("<TransferQueryRq />").SelectSingleNode("//TransferRet");
                Assert.Equal("Savings", transfer["TransferToAccountRef"]["FullName"].InnerText);
                Assert.Equal(250m, Amount(transfer["Amount"]));

                // A TxnID column together with overwrite makes the row change that transfer.
                // Without overwrite, the row would be sent as a new one.
                summary = window.Import(ImportType.Transfer, "TxnID,TxnDate,TransferFromAccountRef,TransferToAccountRef,Amount\n" + transfer["TxnID"].InnerText + ",2024-03-01,Checking,Savings,300.00\n", overwrite: true);
                Assert.StartsWith("0 added, 1 updated, 0 failed", summary);
                // `Assert.Single` proves the overwrite changed the existing transfer rather than
                // adding a second one.
                XmlNode updated = Assert.Single(window.Query("<TransferQueryRq />").SelectNodes("//TransferRet").Cast());
                Assert.Equal(300m, Amount(updated["Amount"]));
            }
        }

        [Fact]
        public void BillPaymentsByCheckPayTheBillOfTheirRefAndOverwriteUpdatesThePaymentOfTheRefNumber()
        {
            using (MainWindow window = new MainWindow())
            {
                // `AddRequests` returns one ID per argument, so [2] is the bill's TxnID even
                // though `Vendor` holds two requests.
                string billID = window.AddRequests(Bank, Vendor, Bill("B-100"))[2];
                const string header = "RefNumber,TxnDate,PayeeEntityRefFullName,BankAccountRefFullName,ApplyToBillRef,PaymentAmount\n";
                // ApplyToBillRef holds the bill's RefNumber, and the importer must resolve it to
                // the bill's TxnID.
                string summary = window.Import(ImportType.BillPaymentCheck, header + "101,2024-03-05,Acme Supplies,Checking,B-100,200.00\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode payment = window.Query("<BillPaymentCheckQueryRq><RefNumber>101</RefNumber></BillPaymentCheckQueryRq>").SelectSingleNode("//BillPaymentCheckRet");
                Assert.Equal(billID, payment["AppliedToTxnRet"]["TxnID"].InnerText);
                Assert.Equal(200m, Amount(payment["AppliedToTxnRet"]["Amount"]));

                // The CSV has no TxnID column, so overwrite finds the payment by RefNumber 101.
                summary = window.Import(ImportType.BillPaymentCheck, header + "101,2024-03-05,Acme Supplies,Checking,B-100,250.00\n", overwrite: true);
                Assert.StartsWith("0 added, 1 updated, 0 failed", summary);
                XmlNode updated = Assert.Single(window.Query("<BillPaymentCheckQueryRq />").SelectNodes("//BillPaymentCheckRet").Cast());
                Assert.Equal(250m, Amount(updated["AppliedToTxnRet"]["Amount"]));
                // The open amount is worked out from the updated payment: 500.00 - 250.00 = 250.
                // An open balance of 300 would show that the first payment of 200 was still
                // applied.
                Assert.Equal(250m, Amount(window.Query("<BillQueryRq />").SelectSingleNode("//BillRet/OpenAmount")));
            }
        }

        [Fact]
        public void BillPaymentsByCreditCardLand()
        {
            using (MainWindow window = new MainWindow())
            {
                // Index 1 is the `Bill` argument, and the credit card account is added after it.
                string billID = window.AddRequests(Vendor, Bill("B-200"), "<AccountAddRq><AccountAdd><Name>Visa</Name><AccountType>CreditCard</AccountType></AccountAdd></AccountAddRq>")[1];
                // Here ApplyToBillRef holds the bill's TxnID rather than a RefNumber, and the
                // payment still lands on that bill.
                string summary = window.Import(ImportType.BillPaymentCreditCard, "RefNumber,TxnDate,PayeeEntityRefFullName,CreditCardAccountRefFullName,ApplyToBillRef,PaymentAmount\nCC-1,2024-03-06,Acme Supplies,Visa," + billID + ",500.00\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode payment = window.Query("<BillPaymentCreditCardQueryRq />").SelectSingleNode("//BillPaymentCreditCardRet");
                Assert.Equal("Visa", payment["CreditCardAccountRef"]["FullName"].InnerText);
                Assert.Equal(billID, payment["AppliedToTxnRet"]["TxnID"].InnerText);
            }
        }

        [Fact]
        public void AnUnnamedCustomerAndAPaymentOfABillNotInQuickBooksAreRefused()
        {
            using (MainWindow window = new MainWindow())
            {
                // The row's Name cell is empty, so the customer fails even though CompanyName is
                // set.
                Assert.StartsWith("0 added, 0 updated, 1 failed", window.Import(ImportType.Customer, "Name,CompanyName\n,Acme Ltd\n"));
                window.AddRequests(Vendor, "<AccountAddRq><AccountAdd><Name>Visa</Name><AccountType>CreditCard</AccountType></AccountAdd></AccountAddRq>");
                // "VB-203" matches no bill, so the payment cannot be applied and the record fails.
                string summary = window.Import(ImportType.BillPaymentCreditCard, "RefNumber,TxnDate,PayeeEntityRefFullName,CreditCardAccountRefFullName,ApplyToBillRef,PaymentAmount\nCC-2,2024-03-06,Acme Supplies,Visa,VB-203,50.00\n");
                Assert.StartsWith("0 added, 0 updated, 1 failed", summary);
                // The summary names the missing reference, so a user can tell which row failed and
                // why.
                Assert.Contains("VB-203", summary);
            }
        }

        [Fact]
        public void AssembliesAreBuilt()
        {
            using (MainWindow window = new MainWindow())
            {
                window.AddRequests("<ItemInventoryAssemblyAddRq><ItemInventoryAssemblyAdd><Name>Widget Kit</Name></ItemInventoryAssemblyAdd></ItemInventoryAssemblyAddRq>");
                // The assembly is named in ItemInventoryAssemblyRef and must exist first.
                // QuantityToBuild is sent as a number.
                string summary = window.Import(ImportType.BuildAssembly, "RefNumber,TxnDate,ItemInventoryAssemblyRef,QuantityToBuild,Memo\nBA-1,2024-03-07,Widget Kit,5,Spring run\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode build = window.Query("<BuildAssemblyQueryRq><RefNumber>BA-1</RefNumber></BuildAssemblyQueryRq>").SelectSingleNode("//BuildAssemblyRet");
                Assert.Equal("Widget Kit", build["ItemInventoryAssemblyRef"]["FullName"].InnerText);
                Assert.Equal(5m, Amount(build["QuantityToBuild"]));
            }
        }

        [Fact]
        public void ClearedStatusIsSetOnTheTransactionOfTheTxnID()
        {
            using (MainWindow window = new MainWindow())
            {
                // `Have` makes sure the expense account exists before the check refers to it.
                window.Have("Account", "Rent");
                string checkID = window.AddRequests(Bank, "<CheckAddRq><CheckAdd><AccountRef><FullName>Checking</FullName></AccountRef><RefNumber>7</RefNumber><ExpenseLineAdd><AccountRef><FullName>Rent</FullName></AccountRef><Amount>90.00</Amount></ExpenseLineAdd></CheckAdd></CheckAddRq>")[1];
                // The cell is lower-case "cleared", yet the check reads back "Cleared". Setting
                // the status counts as an update, never an add.
                string summary = window.Import(ImportType.ClearedStatus, "TxnID,ClearedStatus\n" + checkID + ",cleared\n");
                Assert.StartsWith("0 added, 1 updated, 0 failed", summary);
                Assert.Equal("Cleared", window.Query("<CheckQueryRq />").SelectSingleNode("//CheckRet/ClearedStatus").InnerText);
            }
        }

        [Fact]
        public void DepositsLandWithTheirLinesAndOverwriteAppendsLinesToTheDepositOfTheTxnID()
        {
            using (MainWindow window = new MainWindow())
            {
                window.AddRequests(Bank);
                window.Have("Account", "Sales");
                // "Walk-in" names no customer yet. The importer creates it, as the query on the
                // customer afterwards shows.
                string summary = window.Import(ImportType.Deposit, "TxnDate,DepositToAccountRefFullName,Memo,EntityRefFullName,AccountRefFullName,Amount\n2024-03-08,Checking,Takings,Walk-in,Sales,120.00\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode deposit = window.Query("<DepositQueryRq />").SelectSingleNode("//DepositRet");
                XmlNode line = deposit["DepositLineRet"];
                Assert.Equal("Walk-in", line["EntityRef"]["FullName"].InnerText);
                Assert.Equal(120m, Amount(line["Amount"]));
                Assert.NotNull(window.Query("<CustomerQueryRq><FullName>Walk-in</FullName></CustomerQueryRq>").SelectSingleNode("//CustomerRet"));

                // With overwrite and a TxnID, the row's line is added to that deposit instead of
                // replacing its existing line.
                summary = window.Import(ImportType.Deposit, "TxnID,DepositToAccountRefFullName,AccountRefFullName,Amount\n" + deposit["TxnID"].InnerText + ",Checking,Sales,30.00\n", overwrite: true);
                Assert.StartsWith("0 added, 1 updated, 0 failed", summary);
                XmlNodeList lines = window.Query("<DepositQueryRq />").SelectNodes("//DepositRet/DepositLineRet");
                Assert.Equal(2, lines.Count);
                // The first line keeps its TxnLineID, so the original line survived and the new
                // line came after it.
                Assert.Equal(line["TxnLineID"].InnerText, lines[0]["TxnLineID"].InnerText);
                Assert.Equal(30m, Amount(lines[1]["Amount"]));

                // A line memo mentioning a TxnID is only text, and the row still adds a new
                // deposit.
                summary = window.Import(ImportType.Deposit, "TxnDate,DepositToAccountRefFullName,AccountRefFullName,DepositLineMemo,Amount\n2024-03-09,Checking,Sales,Refund of TxnID 12,15.00\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
            }
        }

        [Fact]
        public void JournalEntriesLandWithTheirLinesInRowOrderAndOverwriteReplacesTheLines()
        {
            using (MainWindow window = new MainWindow())
            {
                const string header = "RefNumber,TxnDate,AccountFullName,Debit,Credit,Memo\n";
                window.Have("Account", "Savings", "Checking");
                // Rows sharing RefNumber J-1 form one entry. The Debit and Credit columns pick the
                // line type, with 100 on each side.
                string summary = window.Import(ImportType.JournalEntry, header + "J-1,2024-03-09,Savings,,100.00,Move\nJ-1,2024-03-09,Checking,100.00,,Move\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode journal = window.Query("<JournalEntryQueryRq><RefNumber>J-1</RefNumber></JournalEntryQueryRq>").SelectSingleNode("//JournalEntryRet");
                // The first line element is the credit line, the same order as the rows. The XPath
                // picks the first child whose name contains "Line".
                Assert.Equal("JournalCreditLine", journal.SelectSingleNode("*[contains(name(), 'Line')]").Name);
                Assert.Equal("Checking", journal["JournalDebitLine"]["AccountRef"]["FullName"].InnerText);
                Assert.Equal(100m, Amount(journal["JournalCreditLine"]["Amount"]));

                // The overwrite is matched by RefNumber J-1 and replaces the lines. The count of
                // two below would be four if the lines were appended.
                summary = window.Import(ImportType.JournalEntry, header + "J-1,2024-03-09,Checking,120.00,,Move\nJ-1,2024-03-09,Savings,,120.00,Move\n", overwrite: true);
                Assert.StartsWith("0 added, 1 updated, 0 failed", summary);
                XmlNode updated = Assert.Single(window.Query("<JournalEntryQueryRq />").SelectNodes("//JournalEntryRet").Cast());
                Assert.Equal(2, updated.SelectNodes("JournalDebitLine|JournalCreditLine").Count);
                Assert.Equal(120m, Amount(updated["JournalDebitLine"]["Amount"]));

                // A date in day/month/year form is sent as yyyy-MM-dd.
                summary = window.Import(ImportType.JournalEntry, header + "J-3,25/03/2024,Savings,,80.00,Move\nJ-3,25/03/2024,Checking,80.00,,Move\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                // The day/month/year cell becomes the year-month-day form that the query returns.
                Assert.Equal("2024-03-25", window.Query("<JournalEntryQueryRq><RefNumber>J-3</RefNumber></JournalEntryQueryRq>").SelectSingleNode("//JournalEntryRet/TxnDate").InnerText);
            }
        }

        [Fact]
        public void AJournalEntryWhoseDebitsAndCreditsDifferIsNotSent()
        {
            using (MainWindow window = new MainWindow())
            {
                // Debits total 100.00 and credits total 90.00, so the entry is refused before any
                // request is sent.
                string summary = window.Import(ImportType.JournalEntry, "RefNumber,TxnDate,AccountFullName,Debit,Credit\nJ-2,2024-03-09,Checking,100.00,\nJ-2,2024-03-09,Savings,,90.00\n");
                Assert.StartsWith("0 added, 0 updated, 1 failed", summary);
                Assert.Contains("are not equal", summary);
                // No journal entry exists, which shows the failure happened before sending.
                Assert.Null(window.Query("<JournalEntryQueryRq />").SelectSingleNode("//JournalEntryRet"));

                // Cancelling only the debit of a row with both amounts drops that entry, not the import.
                window.Have("Account", "Savings", "Checking");
                // J-3 has "abc" as its debit, which raises one dialog, and "buttonCancel" answers
                // it. J-3 is dropped as failed, and the balanced J-4, 60 against 60, is still
                // added.
                summary = window.Import(ImportType.JournalEntry, "RefNumber,TxnDate,AccountFullName,Debit,Credit\nJ-3,2024-03-09,Checking,abc,50.00\nJ-4,2024-03-09,Checking,60.00,\nJ-4,2024-03-09,Savings,,60.00\n", dialogButton: "buttonCancel");
                // Only J-3's bad cell prompts a dialog, and the dialog quotes that value.
                Assert.Contains("abc", Assert.Single(window.Dialogs));
                Assert.StartsWith("1 added, 0 updated, 1 failed", summary);
            }
        }

        [Fact]
        public void ReceivedPaymentsPayTheInvoiceOfTheirRef()
        {
            using (MainWindow window = new MainWindow())
            {
                string invoiceID = window.AddRequests(Customer, "<InvoiceAddRq><InvoiceAdd><CustomerRef><FullName>Acme</FullName></CustomerRef><RefNumber>INV-1</RefNumber><InvoiceLineAdd><ItemRef><FullName>Consulting</FullName></ItemRef><Amount>300.00</Amount></InvoiceLineAdd></InvoiceAdd></InvoiceAddRq>")[1];
                // ApplyToInvoiceRef holds the invoice's RefNumber, which must resolve to the TxnID
                // returned by `AddRequests`.
                string summary = window.Import(ImportType.ReceivePayment, "RefNumber,TxnDate,CustomerRefFullName,TotalAmount,ApplyToInvoiceRef,PaymentAmount\nP-1,2024-03-10,Acme,300.00,INV-1,300.00\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode payment = window.Query("<ReceivePaymentQueryRq><RefNumber>P-1</RefNumber></ReceivePaymentQueryRq>").SelectSingleNode("//ReceivePaymentRet");
                Assert.Equal("Acme", payment["CustomerRef"]["FullName"].InnerText);
                Assert.Equal(invoiceID, payment["AppliedToTxnRet"]["TxnID"].InnerText);
                Assert.Equal(300m, Amount(payment["AppliedToTxnRet"]["Amount"]));
            }
        }

        [Fact]
        public void APaymentForAnInvoiceNotInQuickBooksCanBeSkipped()
        {
            using (MainWindow window = new MainWindow())
            {
                window.AddRequests(Customer);
                // The CSV goes through a temporary file so that the file-reading path of the
                // import is covered.
                string summary = window.ImportFile(ImportType.ReceivePayment, MainWindow.TempFile(".csv", "RefNumber,TxnDate,CustomerRefFullName,TotalAmount,ApplyToInvoiceRef,PaymentAmount\nP-2,2024-03-10,Acme,50.00,INV-9,50.00\n"));
                // INV-9 is not an invoice, so the user is asked what to do with the row.
                Assert.Contains("INV-9", Assert.Single(window.Dialogs));
                // The record counts in none of the three totals, and the summary lists it as
                // skipped, giving its record number and RefNumber.
                Assert.StartsWith("0 added, 0 updated, 0 failed", summary);
                Assert.Contains("Record 1 (P-2): skipped.", summary);
                Assert.Null(window.Query("<ReceivePaymentQueryRq />").SelectSingleNode("//ReceivePaymentRet"));
            }
        }

        [Fact]
        public void StatementChargesLandWithTheirCustomerAndItemAndOverwriteUpdatesTheChargeOfTheRefNumber()
        {
            using (MainWindow window = new MainWindow())
            {
                const string header = "RefNumber,TxnDate,CustomerFullName,ItemFullName,Quantity,Rate,Desc\n";
                window.Have("Account", "Sales");
                // "Late fee" is not an item yet. The import creates it as a service item, as the
                // item query below checks.
                string summary = window.Import(ImportType.StatementCharges, header + "SC-1,2024-03-11,Acme,Late fee,1,15.00,March\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode charge = window.Query("<ChargeQueryRq><RefNumber>SC-1</RefNumber></ChargeQueryRq>").SelectSingleNode("//ChargeRet");
                Assert.Equal("Late fee", charge["ItemRef"]["FullName"].InnerText);
                Assert.NotNull(window.Query("<ItemQueryRq><FullName>Late fee</FullName></ItemQueryRq>").SelectSingleNode("//ItemServiceRet"));

                // Overwrite finds the charge by RefNumber SC-1 and changes its quantity from 1 to
                // 2. `Assert.Single` shows that no second charge was added.
                summary = window.Import(ImportType.StatementCharges, header + "SC-1,2024-03-11,Acme,Late fee,2,15.00,March\n", overwrite: true);
                Assert.StartsWith("0 added, 1 updated, 0 failed", summary);
                XmlNode updated = Assert.Single(window.Query("<ChargeQueryRq />").SelectNodes("//ChargeRet").Cast());
                Assert.Equal(2m, Amount(updated["Quantity"]));

                // A Rate that is not a number is kept as it is when Ignore is picked.
                summary = window.Import(ImportType.StatementCharges, header + "SC-2,2024-03-12,Acme,Late fee,1,abc,April\nSC-3,2024-03-12,Acme,Late fee,1,15.00,April\n");
                // Only the row with the bad Rate opens a dialog. The next row, SC-3, is still
                // added afterwards.
                Assert.Contains("abc", Assert.Single(window.Dialogs));
                Assert.NotNull(window.Query("<ChargeQueryRq><RefNumber>SC-3</RefNumber></ChargeQueryRq>").SelectSingleNode("//ChargeRet"));
            }
        }

        [Fact]
        public void TimeIsTrackedForTheEmployeeAndCustomer()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Have("Account", "Sales");
                // The employee named in EntityFullName does not exist and is created. The Duration
                // text is sent unchanged, as the read-back shows.
                string summary = window.Import(ImportType.TimeTracking, "TxnDate,EntityFullName,CustomerFullName,ItemServiceFullName,Duration,Notes\n2024-03-12,Jane Doe,Acme,Consulting,PT2H30M,Site visit\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode time = window.Query("<TimeTrackingQueryRq />").SelectSingleNode("//TimeTrackingRet");
                Assert.Equal("Jane Doe", time["EntityRef"]["FullName"].InnerText);
                Assert.Equal("PT2H30M", time["Duration"].InnerText);
                Assert.NotNull(window.Query("<EmployeeQueryRq><FullName>Jane Doe</FullName></EmployeeQueryRq>").SelectSingleNode("//EmployeeRet"));

                // A job of a customer that is there already adds the job, not the customer again.
                summary = window.Import(ImportType.TimeTracking, "TxnDate,EntityFullName,CustomerFullName,ItemServiceFullName,Duration\n2024-03-13,Jane Doe,Acme:Roof job,Consulting,PT1H\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
            }
        }

        [Fact]
        public void InventoryTransfersLandWithTheirLinesAndOverwriteAppendsLines()
        {
            using (MainWindow window = new MainWindow())
            {
                const string header = "RefNumber,TxnDate,FromInventorySiteRefFullName,ToInventorySiteRefFullName,ItemRefFullName,QuantityToTransfer\n";
                // Both sites must exist before a transfer names them as source and target.
                window.Have("InventorySite", "Main", "Annex");
                // These accounts are there for the inventory item "Bolt", which the import creates
                // because it does not exist yet.
                window.Have("Account", "Sales", "Cost of Goods Sold", "Inventory Asset");
                string summary = window.Import(ImportType.TransferInventory, header + "TI-1,2024-03-13,Main,Annex,Bolt,40\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode transfer = window.Query("<TransferInventoryQueryRq><RefNumber>TI-1</RefNumber></TransferInventoryQueryRq>").SelectSingleNode("//TransferInventoryRet");
                Assert.Equal("Annex", transfer["ToInventorySiteRef"]["FullName"].InnerText);
                Assert.Equal("Bolt", transfer["TransferInventoryLineRet"]["ItemRef"]["FullName"].InnerText);

                // Overwrite by RefNumber TI-1 appends the "Nut" line after the existing "Bolt"
                // line, giving two lines.
                summary = window.Import(ImportType.TransferInventory, header + "TI-1,2024-03-13,Main,Annex,Nut,10\n", overwrite: true);
                Assert.StartsWith("0 added, 1 updated, 0 failed", summary);
                XmlNodeList lines = window.Query("<TransferInventoryQueryRq />").SelectNodes("//TransferInventoryRet/TransferInventoryLineRet");
                Assert.Equal(2, lines.Count);
                Assert.Equal("Nut", lines[1]["ItemRef"]["FullName"].InnerText);

                // Without a RefNumber column the line still takes its site locations; a site
                // location for the whole transfer is left out of the request, as in a Mod.
                summary = window.Import(ImportType.TransferInventory, "TxnDate,FromInventorySiteRefFullName,ToInventorySiteRefFullName,ItemRefFullName,QuantityToTransfer,FromInventorySiteLocationRef,ToInventorySiteLocationRef,InventorySiteLocationRef\n2024-03-14,Main,Annex,Bolt,5,Shelf A,Shelf B,Shelf C\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                // The transfer is picked by its date, because this one has no RefNumber to query
                // by.
                XmlNode line = window.Query("<TransferInventoryQueryRq />").SelectSingleNode("//TransferInventoryRet[TxnDate='2024-03-14']/TransferInventoryLineRet");
                Assert.Equal("Shelf B", line["ToInventorySiteLocationRef"]["FullName"].InnerText);
                // The header-level location column is not sent, so the transfer itself carries no
                // InventorySiteLocationRef.
                Assert.Null(line.ParentNode["InventorySiteLocationRef"]);
            }
        }

        [Fact]
        public void VehicleMileageIsRecorded()
        {
            using (MainWindow window = new MainWindow())
            {
                window.AddRequests("<VehicleAddRq><VehicleAdd><Name>Van</Name></VehicleAdd></VehicleAddRq>");
                // The vehicle must already exist. TotalMiles of 42 agrees with the odometer
                // readings, 1042 - 1000.
                string summary = window.Import(ImportType.VehicleMileage, "VehicleFullName,CustomerFullName,TripStartDate,TripEndDate,OdometerStart,OdometerEnd,TotalMiles,Notes\nVan,Acme,2024-03-14,2024-03-14,1000,1042,42,Delivery\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode trip = window.Query("<VehicleMileageQueryRq />").SelectSingleNode("//VehicleMileageRet");
                Assert.Equal("Van", trip["VehicleRef"]["FullName"].InnerText);
                Assert.Equal(42m, Amount(trip["TotalMiles"]));
            }
        }

        [Fact]
        public void AQbXmlFileIsSentAsItIsAndOverwriteChangesTheTransactionOfItsRefNumber()
        {
            using (MainWindow window = new MainWindow())
            {
                window.AddRequests(Customer);
                // An invoice export runs first, and the import below still succeeds on the same
                // window.
                window.Export(QBExportType.Invoice, QBExportFilter.TransactionDate);
                // AMOUNT is a placeholder, replaced for each file so that both imports share one
                // request with one RefNumber.
                string request = "<?xml version=\"1.0\"?><?qbxml version=\"13.0\"?><QBXML><QBXMLMsgsRq onError=\"stopOnError\"><InvoiceAddRq><InvoiceAdd><CustomerRef><FullName>Acme</FullName></CustomerRef>"
                    + "<RefNumber>X-1</RefNumber><InvoiceLineAdd><ItemRef><FullName>Consulting</FullName></ItemRef><Amount>AMOUNT</Amount></InvoiceLineAdd></InvoiceAdd></InvoiceAddRq></QBXMLMsgsRq></QBXML>";
                // The qbXML file is sent as it is, with no column mapping.
                string summary = window.ImportFile(ImportType.Invoice, MainWindow.TempFile(".xml", request.Replace("AMOUNT", "100.00")));
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode invoice = window.Query("<InvoiceQueryRq><RefNumber>X-1</RefNumber></InvoiceQueryRq>").SelectSingleNode("//InvoiceRet");
                Assert.Equal(100m, Amount(invoice["InvoiceLineRet"]["Amount"]));

                // With overwrite, the same InvoiceAdd is matched by RefNumber X-1 and applied as a
                // change to that invoice.
                summary = window.ImportFile(ImportType.Invoice, MainWindow.TempFile(".xml", request.Replace("AMOUNT", "180.00")), overwrite: true);
                Assert.StartsWith("0 added, 1 updated, 0 failed", summary);
                XmlNode updated = Assert.Single(window.Query("<InvoiceQueryRq />").SelectNodes("//InvoiceRet").Cast());
                // The invoice keeps its TxnID, so the existing invoice was changed rather than
                // replaced by a new one.
                Assert.Equal(invoice["TxnID"].InnerText, updated["TxnID"].InnerText);
                Assert.Equal(180m, Amount(updated.SelectSingleNode("InvoiceLineRet/Amount")));
            }
        }

        [Fact]
        public void AnExcelWorkbookIsReadWithItsFirstRowAsColumnNames()
        {
            using (MainWindow window = new MainWindow())
            {
                window.AddRequests(Bank, "<AccountAddRq><AccountAdd><Name>Savings</Name><AccountType>Bank</AccountType></AccountAdd></AccountAddRq>");
                // The first row holds the column names and the second row holds the data. The
                // amount is a numeric cell, not text.
                string workbook = Xlsx.Write(new[] { "TxnDate", "TransferFromAccountRef", "TransferToAccountRef", "Amount" }, new object[] { "2024-03-15", "Checking", "Savings", 75.5 });
                string summary = window.ImportFile(ImportType.Transfer, workbook);
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                XmlNode transfer = window.Query("<TransferQueryRq />").SelectSingleNode("//TransferRet");
                // The text date cell is read back unchanged, and the numeric 75.5 arrives as the
                // amount 75.5.
                Assert.Equal("2024-03-15", transfer["TxnDate"].InnerText);
                Assert.Equal(75.5m, Amount(transfer["Amount"]));
            }
        }
    }

    /// <summary>
    /// `XmlNodeList` is not generic, so xUnit asserts like `Assert.Single` cannot use it directly.
    /// This extension gives it an `IEnumerable&lt;XmlNode&gt;` view.
    /// </summary>
    internal static class XmlNodeListExtensions
    {
        public static System.Collections.Generic.IEnumerable<XmlNode> Cast(this XmlNodeList nodes)
        {
            // The call names `System.Linq.Enumerable` in full, so it reaches the LINQ cast and not
            // this same-named extension.
            return System.Linq.Enumerable.Cast<XmlNode>(nodes);
        }
    }
}
