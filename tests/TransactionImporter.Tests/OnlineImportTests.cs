/*
 * Exercises QuickBooks Online CSV imports end to end through MainWindow. Each test opens a window,
 * connects it online, seeds any records the rows refer to with AddOnline, and passes CSV text with
 * a header row to ImportOnline. It then reads the stored records back with QueryOnline.
 * ImportOnline returns a summary whose start gives the added, updated and failed counts, and the
 * tests check that prefix before inspecting fields. Passing true as the third argument is how a
 * test asks for an existing record to be updated instead of rejected. Rows that share a DocNumber
 * or name are expected to merge into one record with one line per row.
 */
using System.Linq;
using EDI.Constant;
using Intuit.Ipp.Data;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// QuickBooks Online imports through the main window into the local company store.
    /// </summary>
    public class OnlineImportTests
    {
        /// <summary>
        /// A single row whose FullyQualifiedName has a colon must yield both the child class and a
        /// class for the part before the colon. The summary still starts with 1 added, so the
        /// parent that is made along the way is not counted among the rows.
        /// </summary>
        [Fact]
        public void ClassesWithTheirParentsLandAndOverwriteUpdates()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                // The first CSV line is the header, and its column names pick the fields. Each
                // later line is one record. In the FullyQualifiedName value the colon separates
                // the parent's name from the child's name.
                string summary = window.ImportOnline(OnlineImportType.Class, "Name,FullyQualifiedName,Active\nEast,Region:East,true\n");
                Assert.StartsWith("1 added", summary);
                // QueryOnline takes a query string and returns the matches as a list. Single fails
                // the test unless there is exactly one match.
                Class east = window.QueryOnline<Class>("select * from Class where FullyQualifiedName = 'Region:East'").Single();
                Class region = window.QueryOnline<Class>("select * from Class where Name = 'Region'").Single();
                // ParentRef.Value carries the parent's Id, not its name, so the link is checked
                // against the parent's Id.
                Assert.Equal(region.Id, east.ParentRef.Value);

                // Overwrite is on and the FullyQualifiedName matches the class already stored, so
                // the row counts as an update instead of a second add, and only Active changes
                // from true to false.
                summary = window.ImportOnline(OnlineImportType.Class, "Name,FullyQualifiedName,Active\nEast,Region:East,false\n", true);
                Assert.StartsWith("0 added, 1 updated", summary);
                // The Id is concatenated into a quoted literal, which looks up the same record
                // even if its name had changed.
                Class updated = window.QueryOnline<Class>("select * from Class where Id = '" + east.Id + "'").Single();
                Assert.False(updated.Active);
                // Updating in place keeps the full name, so the class is neither renamed nor moved
                // out from under its parent.
                Assert.Equal("Region:East", updated.FullyQualifiedName);

                // Sent again without overwrite, the existing class stays under its parent.
                window.ImportOnline(OnlineImportType.Class, "Name,FullyQualifiedName,Active\nEast,Region:East,true\n");
                // The summary of the repeat without overwrite is not checked here. Only the parent
                // link and the full name are checked.
                updated = window.QueryOnline<Class>("select * from Class where Id = '" + east.Id + "'").Single();
                Assert.Equal(region.Id, updated.ParentRef.Value);
                Assert.Equal("Region:East", updated.FullyQualifiedName);
            }
        }
    

        [Fact]
        public void CustomerJobGetsItsParentCreated()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                // The colon in FullyQualifiedName makes the row a job under a parent customer that
                // does not exist yet. BillCity goes into the billing address, and the text yes in
                // BillWithParent is read as true.
                string summary = window.ImportOnline(OnlineImportType.Customer, "FullyQualifiedName,DisplayName,GivenName,FamilyName,BillCity,BillWithParent\nAcme:Roof,Roof,Ann,Lee,Leeds,yes\n");
                Assert.StartsWith("1 added", summary);
                Customer job = window.QueryOnline<Customer>("select * from Customer where FullyQualifiedName = 'Acme:Roof'").Single();
                // The parent is looked up by a DisplayName equal to the part of FullyQualifiedName
                // before the colon, and its Id must be the job's ParentRef.
                Assert.Equal(window.QueryOnline<Customer>("select * from Customer where DisplayName = 'Acme'").Single().Id, job.ParentRef.Value);
                Assert.Equal("Leeds", job.BillAddr.City);
                Assert.True(job.BillWithParent);
            }
        }

        [Fact]
        public void VendorIsAddedThenUpdated()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Assert.StartsWith("1 added", window.ImportOnline(OnlineImportType.Vendor, "DisplayName,CompanyName,PrimaryPhone\nBolt Ltd,Bolt,555-0100\n"));
                // The same DisplayName with overwrite on counts as one update, and only the phone
                // number differs from the first row.
                Assert.StartsWith("0 added, 1 updated", window.ImportOnline(OnlineImportType.Vendor, "DisplayName,CompanyName,PrimaryPhone\nBolt Ltd,Bolt,555-0199\n", true));
                Vendor vendor = window.QueryOnline<Vendor>("select * from Vendor where DisplayName = 'Bolt Ltd'").Single();
                Assert.Equal("555-0199", vendor.PrimaryPhone.FreeFormNumber);
                // After one add and one overwrite the SyncToken is expected to read 1, one
                // revision after creation.
                Assert.Equal("1", vendor.SyncToken);

                // A supplier without a display name is added under its own names.
                Assert.StartsWith("1 added", window.ImportOnline(OnlineImportType.Vendor, "GivenName,FamilyName\nJo,Park\n"));
                // Without a DisplayName column the stored display name is GivenName and FamilyName
                // joined by a single space.
                Assert.Single(window.QueryOnline<Vendor>("select * from Vendor where DisplayName = 'Jo Park'"));
            }
        }

        [Fact]
        public void EmployeeLands()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Assert.StartsWith("1 added", window.ImportOnline(OnlineImportType.Employee, "DisplayName,GivenName,FamilyName,EmployeeNumber\nJo Park,Jo,Park,E7\n"));
                // EmployeeNumber is carried through as text, and the employee is found by given
                // name.
                Assert.Equal("E7", window.QueryOnline<Employee>("select * from Employee where GivenName = 'Jo'").Single().EmployeeNumber);

                // An ordinary address longer than 21 characters is kept whole, with no prompt.
                Assert.StartsWith("1 added", window.Import(OnlineImportType.Employee, "DisplayName,GivenName,FamilyName,EmailAddress\nKim Roe,Kim,Roe,kim.roe@northwind-example.com\n"));
                // Dialogs records prompts the window raised. An empty list means the long address
                // was stored without asking the user to shorten it.
                Assert.Empty(window.Dialogs);
                Assert.Equal("kim.roe@northwind-example.com", window.QueryOnline<Employee>("select * from Employee where GivenName = 'Kim'").Single().PrimaryEmailAddr.Address);
            }
        }
    

        [Fact]
        public void BudgetLandsWithItsAccountAmounts()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Account sales = window.AddOnline(new Account { Name = "Sales" });
                // Two rows share BudgetName, so they form one budget with two BudgetDetail
                // entries. AccountRef holds an account name that must be resolved to the Id of the
                // account seeded above.
                string summary = window.ImportOnline(OnlineImportType.Budget, "BudgetName,StartDate,EndDate,BudgetType,BudgetEntryType,AccountRef,Amount,BudgetDate\nPlan,2026-01-01,2026-12-31,ProfitAndLoss,Monthly,Sales,100,2026-01-01\nPlan,2026-01-01,2026-12-31,ProfitAndLoss,Monthly,Sales,120,2026-02-01\n");
                Assert.StartsWith("1 added", summary);
                Budget plan = window.QueryOnline<Budget>("select * from Budget where Name = 'Plan'").Single();
                // The detail amounts come back in row order, 100 from the first row and then 120
                // from the second.
                Assert.Equal(new[] { 100m, 120m }, plan.BudgetDetail.Select(d => d.Amount));
                Assert.All(plan.BudgetDetail, d => Assert.Equal(sales.Id, d.AccountRef.Value));
            }
        }

        [Fact]
        public void BillPaymentIsLinkedToItsBill()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Vendor vendor = window.AddOnline(new Vendor { DisplayName = "Bolt Ltd" });
                Bill bill = window.AddOnline(new Bill { DocNumber = "B-1", VendorRef = new ReferenceType { Value = vendor.Id } });
                Account bank = window.AddOnline(new Account { Name = "Checking" });
                // VendorRef and BankAccountRef give names, and ApplytoBillRef gives the bill's
                // DocNumber. Each must be resolved to the matching Id. PayType Check is expected
                // to make the payment detail a check.
                string summary = window.ImportOnline(OnlineImportType.BillPayment, "DocNumber,TxnDate,VendorRef,PayType,BankAccountRef,Totalamt,ApplytoBillRef,LinePaymentAmount\nP-1,2026-03-01,Bolt Ltd,Check,Checking,40,B-1,40\n");
                Assert.StartsWith("1 added", summary);
                Intuit.Ipp.Data.BillPayment payment = window.QueryOnline<Intuit.Ipp.Data.BillPayment>("select * from BillPayment where DocNumber = 'P-1'").Single();
                Assert.Equal(vendor.Id, payment.VendorRef.Value);
                // The one payment line must link to exactly one transaction, the bill that
                // DocNumber B-1 resolved to.
                Assert.Equal(bill.Id, payment.Line.Single().LinkedTxn.Single().TxnId);
                // The cast fails the test with an exception unless the payment detail in
                // AnyIntuitObject is a BillPaymentCheck.
                Assert.Equal(bank.Id, ((BillPaymentCheck)payment.AnyIntuitObject).BankAccountRef.Value);

                // With a Printstatus column, a repeated DocNumber row without a bank account keeps
                // the bank account of the first row.
                window.AddOnline(new Bill { DocNumber = "B-2", VendorRef = new ReferenceType { Value = vendor.Id } });
                // Both rows carry DocNumber P-2, so they form one payment whose line amounts of 20
                // and 10 add up to the Totalamt of 30. The second row leaves both BankAccountRef
                // and Printstatus blank.
                summary = window.ImportOnline(OnlineImportType.BillPayment, "DocNumber,TxnDate,VendorRef,PayType,BankAccountRef,Printstatus,Totalamt,ApplytoBillRef,LinePaymentAmount\nP-2,2026-03-02,Bolt Ltd,Check,Checking,NeedToPrint,30,B-2,20\nP-2,2026-03-02,Bolt Ltd,Check,,,30,B-2,10\n");
                Assert.StartsWith("1 added", summary);
                BillPaymentCheck check = (BillPaymentCheck)window.QueryOnline<Intuit.Ipp.Data.BillPayment>("select * from BillPayment where DocNumber = 'P-2'").Single().AnyIntuitObject;
                Assert.Equal(bank.Id, check.BankAccountRef.Value);
                // The NeedToPrint status from the first row also survives the blank Printstatus on
                // the second row.
                Assert.Equal(PrintStatusEnum.NeedToPrint, check.PrintStatus);
            }
        }

        [Fact]
        public void AttachmentIsUploadedToItsInvoice()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Invoice invoice = window.AddOnline(new Invoice { DocNumber = "1001" });
                // The Guid in N format is 32 hex digits with no hyphens, which keeps each run's
                // file name distinct in the shared temp folder.
                string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ti-note-" + System.Guid.NewGuid().ToString("N") + ".txt");
                System.IO.File.WriteAllText(file, "signed");
                // The file path is placed in the CSV unquoted. EntityType Invoice together with
                // DocNumber 1001 identifies the invoice seeded above, and yes in IncludeOnSend is
                // read as true.
                string summary = window.ImportOnline(OnlineImportType.Attachment, "FilePath,EntityType,DocNumber,AttachmentNote,IncludeOnSend\n" + file + ",Invoice,1001,Signed copy,yes\n");
                Assert.StartsWith("1 added", summary);
                Attachable attachment = window.QueryOnline<Attachable>("select * from Attachable where Note = 'Signed copy'").Single();
                Assert.Equal(invoice.Id, attachment.AttachableRef.Single().EntityRef.Value);
                Assert.True(attachment.AttachableRef.Single().IncludeOnSend);
                Assert.Equal("text/plain", attachment.ContentType);
                // The file holds the six characters of "signed", written as six bytes, so the
                // uploaded size is expected to be 6.
                Assert.Equal(6, attachment.Size);

                // Without an entity type nothing is uploaded, and the row is reported as failed.
                summary = window.ImportOnline(OnlineImportType.Attachment, "FilePath,EntityType,DocNumber,AttachmentNote\n" + file + ",,1001,Unlinked copy\n");
                Assert.StartsWith("0 added, 0 updated, 1 failed", summary);
                // The summary carries the reason text as well as the counts, so the failure cause
                // can be checked in it.
                Assert.Contains("Invalid DocNumber or EntityType", summary);
            }
        }
    

        [Fact]
        public void VendorCreditLandsWithItsExpenseLine()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Vendor vendor = window.AddOnline(new Vendor { DisplayName = "Bolt Ltd" });
                Account supplies = window.AddOnline(new Account { Name = "Supplies" });
                // LineAccountRef names the account, and LineAccountAmount becomes the amount of a
                // single account-based expense line.
                string summary = window.ImportOnline(OnlineImportType.VendorCredit, "DocNumber,TxnDate,VendorRef,LineAccountRef,LineAccountAmount,LineAccountDescription\nVC-1,2026-03-01,Bolt Ltd,Supplies,25,Returned screws\n");
                Assert.StartsWith("1 added", summary);
                VendorCredit credit = window.QueryOnline<VendorCredit>("select * from VendorCredit where DocNumber = 'VC-1'").Single();
                Assert.Equal(vendor.Id, credit.VendorRef.Value);
                Line line = credit.Line.Single();
                Assert.Equal(25m, line.Amount);
                Assert.Equal(supplies.Id, ((AccountBasedExpenseLineDetail)line.AnyIntuitObject).AccountRef.Value);

                // The transaction tax code named on the row goes with the credit.
                TaxCode tax = window.AddOnline(new TaxCode { Name = "TAX" });
                window.ImportOnline(OnlineImportType.VendorCredit, "DocNumber,TxnDate,VendorRef,TxnTaxCodeRefName,LineAccountRef,LineAccountAmount\nVC-2,2026-03-02,Bolt Ltd,TAX,Supplies,10\n");
                credit = window.QueryOnline<VendorCredit>("select * from VendorCredit where DocNumber = 'VC-2'").Single();
                // The tax code named in TxnTaxCodeRefName must be resolved to its Id and placed
                // under TxnTaxDetail, not on a line.
                Assert.Equal(tax.Id, credit.TxnTaxDetail.TxnTaxCodeRef.Value);
            }
        }
    

        [Fact]
        public void RefundReceiptLandsWithItsItemLinesAndIsMailed()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Customer customer = window.AddOnline(new Customer { DisplayName = "Ann Lee" });
                Item widget = window.AddOnline(new Item { Name = "Widget" });
                Account bank = window.AddOnline(new Account { Name = "Checking" });
                // The two R-1 rows become one receipt with two lines. The first line is 2 at 5,
                // giving 10, and the second is 1 at 5, giving 5. Both lines name the same item,
                // and the account and customer are given by name.
                string summary = window.ImportOnline(OnlineImportType.RefundReceipt, "DocNumber,TxnDate,CustomerFullyQualifiedName,DepositToAccountRef,LineSalesItemRefName,LineSalesItemQty,LineSalesItemUnitPrice,LineAmount,EmailStatus,BillEmail\nR-1,2026-03-01,Ann Lee,Checking,Widget,2,5,10,SendNow,ann@example.com\nR-1,2026-03-01,Ann Lee,Checking,Widget,1,5,5,SendNow,ann@example.com\n");
                Assert.StartsWith("1 added", summary);
                RefundReceipt receipt = window.QueryOnline<RefundReceipt>("select * from RefundReceipt where DocNumber = 'R-1'").Single();
                Assert.Equal(customer.Id, receipt.CustomerRef.Value);
                Assert.Equal(bank.Id, receipt.DepositToAccountRef.Value);
                Assert.Equal(new[] { 10m, 5m }, receipt.Line.Select(l => l.Amount));
                Assert.All(receipt.Line, l => Assert.Equal(widget.Id, ((SalesItemLineDetail)l.AnyIntuitObject).ItemRef.Value));
                // SendNow together with a BillEmail is expected to leave the stored status at
                // EmailSent, which shows the receipt was mailed during the import.
                Assert.Equal(EmailStatusEnum.EmailSent, receipt.EmailStatus);

                // A later line that names its item only by SKU does not stop the receipt.
                summary = window.ImportOnline(OnlineImportType.RefundReceipt, "DocNumber,TxnDate,CustomerFullyQualifiedName,DepositToAccountRef,LineSalesItemRefName,SKU,LineAmount\nR-2,2026-03-02,Ann Lee,Checking,Widget,,10\nR-2,2026-03-02,Ann Lee,Checking,,W-100,5\n");
                // The second line has a blank item name and only a SKU. The receipt is still added
                // whole, with both amounts, 10 then 5.
                Assert.StartsWith("1 added", summary);
                Assert.Equal(new[] { 10m, 5m }, window.QueryOnline<RefundReceipt>("select * from RefundReceipt where DocNumber = 'R-2'").Single().Line.Select(l => l.Amount));

                // The ship address keeps its state, and classes are found by their names.
                Class east = window.AddOnline(new Class { Name = "East" });
                // ShipAddrSubDivisionCode fills the address's CountrySubDivisionCode. ClassRef
                // sets the class for the whole receipt, and LineSalesItemClassRef sets it for the
                // line. Both give a class name that must be resolved to its Id.
                summary = window.ImportOnline(OnlineImportType.RefundReceipt, "DocNumber,TxnDate,CustomerFullyQualifiedName,DepositToAccountRef,LineSalesItemRefName,LineAmount,ShipAddrLine1,ShipAddrSubDivisionCode,ClassRef,LineSalesItemClassRef\nR-3,2026-03-03,Ann Lee,Checking,Widget,10,1 Main St,CA,East,East\n");
                Assert.StartsWith("1 added", summary);
                receipt = window.QueryOnline<RefundReceipt>("select * from RefundReceipt where DocNumber = 'R-3'").Single();
                Assert.Equal("CA", receipt.ShipAddr.CountrySubDivisionCode);
                Assert.Equal(east.Id, receipt.ClassRef.Value);
                Assert.Equal(east.Id, ((SalesItemLineDetail)receipt.Line[0].AnyIntuitObject).ClassRef.Value);
            }
        }
    

        [Fact]
        public void RecurringTemplateRepeatsAnInvoice()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Customer customer = window.AddOnline(new Customer { DisplayName = "Ann Lee" });
                Item widget = window.AddOnline(new Item { Name = "Widget" });
                // The seeded invoice has a sales item line and a subtotal line, each of 30, so the
                // template can be checked for which kinds of line it copies.
                window.AddOnline(new Invoice
                {
                    DocNumber = "1001",
                    CustomerRef = new ReferenceType { name = "Ann Lee", Value = customer.Id },
                    Line = new[]
                    {
                        new Line { Id = "1", Amount = 30m, AmountSpecified = true, DetailType = LineDetailTypeEnum.SalesItemLineDetail, AnyIntuitObject = new SalesItemLineDetail { ItemRef = new ReferenceType { name = "Widget", Value = widget.Id }, Qty = 3m, QtySpecified = true } },
                        new Line { Id = "2", Amount = 30m, AmountSpecified = true, DetailType = LineDetailTypeEnum.SubTotalLineDetail, AnyIntuitObject = new SubTotalLineDetail() }
                    }
                });
                // The template is built from the transaction that EntityName and DocNumber pick
                // out. IntervalType and NumInterval set a monthly schedule with an interval of 1.
                string summary = window.ImportOnline(OnlineImportType.RecurringTransaction, "TemplateName,TxnType,RecurType,EntityName,DocNumber,IntervalType,NumInterval,StartDate\nMonthly rent,Invoice,Automated,Ann Lee,1001,Monthly,1,2026-04-01\n");
                Assert.StartsWith("1 added", summary);
                // RecurringTransaction wraps the repeated transaction in AnyIntuitObject. At this
                // point only one template exists, so the cast to Invoice applies to it.
                Invoice template = (Invoice)window.QueryOnline<RecurringTransaction>("select * from RecurringTransaction").Single().AnyIntuitObject;
                Assert.Equal("Monthly rent", template.RecurringInfo.Name);
                Assert.True(template.RecurringInfo.Active);
                Assert.Equal(1, template.RecurringInfo.ScheduleInfo.NumInterval);
                Assert.Equal(customer.Id, template.CustomerRef.Value);
                // Line.Single shows the subtotal line was left out and only the sales item line
                // was copied into the template.
                Assert.Equal(widget.Id, ((SalesItemLineDetail)template.Line.Single().AnyIntuitObject).ItemRef.Value);

                // A template that cannot be built is reported as failed instead of being sent half-built.
                summary = window.ImportOnline(OnlineImportType.RecurringTransaction, "TemplateName,TxnType,RecurType,EntityName,DocNumber,IntervalType,NumInterval,StartDate\nBad date,Invoice,Automated,Ann Lee,1001,Monthly,1,someday\n");
                Assert.StartsWith("0 added, 0 updated, 1 failed", summary);

                // Every item line of a bill keeps its item-based expense detail; other lines are left out.
                Vendor vendor = window.AddOnline(new Vendor { DisplayName = "Bolt Ltd" });
                Item screw = window.AddOnline(new Item { Name = "Screw" });
                // The account-based line comes first and has Id 3, ahead of the two item lines
                // with Ids 1 and 2. This lets the test check both which lines are kept and their
                // order.
                window.AddOnline(new Bill
                {
                    DocNumber = "B-1",
                    VendorRef = new ReferenceType { name = "Bolt Ltd", Value = vendor.Id },
                    Line = new[]
                    {
                        new Line { Id = "3", Amount = 5m, AmountSpecified = true, DetailType = LineDetailTypeEnum.AccountBasedExpenseLineDetail, AnyIntuitObject = new AccountBasedExpenseLineDetail() },
                        new Line { Id = "1", Amount = 30m, AmountSpecified = true, DetailType = LineDetailTypeEnum.ItemBasedExpenseLineDetail, AnyIntuitObject = new ItemBasedExpenseLineDetail { ItemRef = new ReferenceType { name = "Widget", Value = widget.Id }, Qty = 3m, QtySpecified = true } },
                        new Line { Id = "2", Amount = 8m, AmountSpecified = true, DetailType = LineDetailTypeEnum.ItemBasedExpenseLineDetail, AnyIntuitObject = new ItemBasedExpenseLineDetail { ItemRef = new ReferenceType { name = "Screw", Value = screw.Id }, Qty = 4m, QtySpecified = true } }
                    }
                });
                summary = window.ImportOnline(OnlineImportType.RecurringTransaction, "TemplateName,TxnType,RecurType,EntityName,DocNumber,IntervalType,NumInterval,StartDate\nSupplies,Bill,Automated,Bolt Ltd,B-1,Monthly,1,2026-04-01\n");
                Assert.StartsWith("1 added", summary);
                // An invoice template already exists, so OfType picks out the one bill template
                // among all stored templates.
                Bill bill = window.QueryOnline<RecurringTransaction>("select * from RecurringTransaction").Select(r => r.AnyIntuitObject).OfType<Bill>().Single();
                // Only the two item-based lines remain, in their original order, with the
                // account-based line of 5 dropped. Their quantities, 3 and 4, come through
                // unchanged.
                Assert.Equal(new[] { widget.Id, screw.Id }, bill.Line.Select(l => ((ItemBasedExpenseLineDetail)l.AnyIntuitObject).ItemRef.Value));
                Assert.Equal(new[] { 3m, 4m }, bill.Line.Select(l => ((ItemBasedExpenseLineDetail)l.AnyIntuitObject).Qty));

                // Two rows naming the same transaction make one template.
                summary = window.ImportOnline(OnlineImportType.RecurringTransaction, "TemplateName,TxnType,RecurType,EntityName,DocNumber,IntervalType,NumInterval,StartDate\nWeekly rent,Invoice,Automated,Ann Lee,1001,Weekly,1,2026-04-01\nWeekly rent,Invoice,Automated,Ann Lee,1001,Weekly,1,2026-04-01\n");
                // The two identical rows are merged, so one template is added instead of two, or
                // one added and one failed.
                Assert.StartsWith("1 added", summary);
            }
        }
    

        [Fact]
        public void ExchangeRateOfADayIsReplaced()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Assert.StartsWith("1 added", window.ImportOnline(OnlineImportType.ExchangeRate, "SourceCurrencyCode,TargetCurrencyCode,Rate,AsOfDate\nEUR,USD,1.08,2026-03-01\n"));
                // The same currency pair and AsOfDate match the stored rate, so with overwrite on
                // the row counts as an update, and the rate changes from 1.08 to 1.1.
                Assert.StartsWith("0 added, 1 updated", window.ImportOnline(OnlineImportType.ExchangeRate, "SourceCurrencyCode,TargetCurrencyCode,Rate,AsOfDate\nEUR,USD,1.1,2026-03-01\n", true));
                Assert.Equal(1.1m, window.QueryOnline<ExchangeRate>("select * from ExchangeRate where SourceCurrencyCode = 'EUR'").Single().Rate);
            }
        }
    

        [Fact]
        public void ExistingNameFailsWithoutOverwriteAndQueriesFilter()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                window.AddOnline(new Vendor { DisplayName = "Bolt Ltd" });
                window.AddOnline(new Vendor { DisplayName = "Nut O'Hara", Active = true, ActiveSpecified = true });
                // The name differs from the stored vendor only in letter case. Without overwrite
                // the match still counts as an existing name, so the row fails instead of adding a
                // second vendor.
                string summary = window.ImportOnline(OnlineImportType.Vendor, "DisplayName\nbolt ltd\n");
                Assert.StartsWith("0 added, 0 updated, 1 failed", summary);
                Assert.Contains("Duplicate Name Exists", summary);
                // The C# text \\' puts a backslash-escaped apostrophe into the query. The
                // lower-case like pattern with a trailing % is expected to match the mixed-case
                // name, and the Active filter applies on top of it.
                Assert.Equal("Nut O'Hara", window.QueryOnline<Vendor>("select * from Vendor where DisplayName like 'nut o\\'%' and Active = true").Single().DisplayName);
                // An in-list holding both names, with orderby desc, must return both vendors. Only
                // the count is checked, not the order.
                Assert.Equal(2, window.QueryOnline<Vendor>("select * from Vendor where DisplayName in ('Bolt Ltd', 'Nut O\\'Hara') orderby DisplayName desc").Count);
                // This vendor was added without setting Active, yet it matches Active = true, so a
                // new vendor is expected to count as active.
                Assert.Single(window.QueryOnline<Vendor>("select * from Vendor where Active = true and DisplayName = 'Bolt Ltd'"));
            }
        }
    

        [Fact]
        public void ServiceItemLandsUnderItsParentWithItsAccount()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Account sales = window.AddOnline(new Account { Name = "Sales", FullyQualifiedName = "Sales" });
                Item parent = window.AddOnline(new Item { Name = "Labour", Type = ItemTypeEnum.Service, TypeSpecified = true });
                // The parent item is found by the part of FullyQualifiedName before the colon.
                // IncomeAccountRef gives an account name that must resolve to the seeded account's
                // Id, and the UnitPrice of 40 is carried through.
                string summary = window.ImportOnline(OnlineImportType.Items, "FullyQualifiedName,Type,UnitPrice,IncomeAccountRef\nLabour:Fitting,Service,40,Sales\n");
                Assert.StartsWith("1 added", summary);
                Item fitting = window.QueryOnline<Item>("select * from Item where FullyQualifiedName = 'Labour:Fitting'").Single();
                Assert.Equal(parent.Id, fitting.ParentRef.Value);
                Assert.Equal(40m, fitting.UnitPrice);
                Assert.Equal(sales.Id, fitting.IncomeAccountRef.Value);
            }
        }
    

        [Fact]
        public void EstimateLandsWithOneLinePerRow()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Customer customer = window.AddOnline(new Customer { DisplayName = "Ann Lee" });
                Item widget = window.AddOnline(new Item { Name = "Widget" });
                // The two E-1 rows form one estimate whose lines keep row order. The first line is
                // 2 at 5, giving 10, and the second is 1 at 5, giving 5.
                string summary = window.ImportOnline(OnlineImportType.Estimate, "DocNumber,TxnDate,CustomerFullyQualifiedName,LineSalesItemRefName,LineSalesItemQty,LineSalesItemUnitPrice,LineAmount\nE-1,2026-03-01,Ann Lee,Widget,2,5,10\nE-1,2026-03-01,Ann Lee,Widget,1,5,5\n");
                Assert.StartsWith("1 added", summary);
                Estimate estimate = window.QueryOnline<Estimate>("select * from Estimate where DocNumber = 'E-1'").Single();
                Assert.Equal(customer.Id, estimate.CustomerRef.Value);
                Assert.Equal(new[] { 10m, 5m }, estimate.Line.Select(l => l.Amount));
                Assert.All(estimate.Line, l => Assert.Equal(widget.Id, ((SalesItemLineDetail)l.AnyIntuitObject).ItemRef.Value));
            }
        }
    

        [Fact]
        public void TransferMovesBetweenItsAccounts()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Account checking = window.AddOnline(new Account { Name = "Checking", FullyQualifiedName = "Checking" });
                Account savings = window.AddOnline(new Account { Name = "Savings", FullyQualifiedName = "Savings" });
                // Both accounts are named, and each must resolve to its own Id. Amount and TxnDate
                // are read from text into a decimal and a date.
                string summary = window.ImportOnline(OnlineImportType.Transfer, "TxnDate,FromAccountRef,ToAccountRef,Amount,PrivateNote\n2026-03-01,Checking,Savings,250,Monthly saving\n");
                Assert.StartsWith("1 added", summary);
                Transfer transfer = window.QueryOnline<Transfer>("select * from Transfer where PrivateNote = 'Monthly saving'").Single();
                Assert.Equal(checking.Id, transfer.FromAccountRef.Value);
                Assert.Equal(savings.Id, transfer.ToAccountRef.Value);
                Assert.Equal(250m, transfer.Amount);
                Assert.Equal(new System.DateTime(2026, 3, 1), transfer.TxnDate);
            }
        }
    

        [Fact]
        public void DepositLandsInItsAccountWithItsLines()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Account checking = window.AddOnline(new Account { Name = "Checking", FullyQualifiedName = "Checking" });
                // The line account's name starts with a number that is another account's id.
                string salesName = checking.Id + " Sales";
                // The import has to resolve this name as a whole name. If the checking account's
                // Id were 1, the name would be "1 Sales", and reading its leading number as an id
                // would link the line to checking instead.
                Account sales = window.AddOnline(new Account { Name = salesName, FullyQualifiedName = salesName });
                Customer customer = window.AddOnline(new Customer { DisplayName = "Ann Lee" });
                // The two D-1 rows form one deposit with lines of 70 and 30. Each line names its
                // account, its entity with an entity type of Customer, and its own check number.
                string summary = window.ImportOnline(OnlineImportType.Deposit, "DocNumber,TxnDate,DepositToAccountRefName,LineAmount,DepositLineAccountRefName,DepositLineEntityName,DepositLineEntityType,DepositLineCheckNum\nD-1,2026-03-01,Checking,70," + salesName + ",Ann Lee,Customer,1042\nD-1,2026-03-01,Checking,30," + salesName + ",Ann Lee,Customer,1043\n");
                Assert.StartsWith("1 added", summary);
                Deposit deposit = window.QueryOnline<Deposit>("select * from Deposit where DocNumber = 'D-1'").Single();
                Assert.Equal(checking.Id, deposit.DepositToAccountRef.Value);
                Assert.Equal(new[] { 70m, 30m }, deposit.Line.Select(l => l.Amount));
                DepositLineDetail first = (DepositLineDetail)deposit.Line[0].AnyIntuitObject;
                Assert.Equal(sales.Id, first.AccountRef.Value);
                Assert.Equal(customer.Id, first.Entity.Value);
                Assert.Equal("1042", first.CheckNum);
                // The deposit export is expected to give one row per deposit line, here 2 for the
                // two D-1 lines.
                Assert.Equal(2, window.Export(OnlineExportType.Deposit).Rows.Count);

                // A line with a custom field is added once, and a blank date brings up no prompt.
                summary = window.Import(OnlineImportType.Deposit, "DocNumber,TxnDate,DepositToAccountRefName,LineAmount,DepositLineAccountRefName,LineCustomFieldName1,LineCustomFieldValue1\nD-2,,Checking,40," + salesName + ",Batch,B7\n");
                // TxnDate is blank and the row is still added. The custom field columns must not
                // add a second copy of the line, as the single line of 40 below confirms.
                Assert.StartsWith("1 added", summary);
                Assert.Empty(window.Dialogs);
                Assert.Equal(new[] { 40m }, window.QueryOnline<Deposit>("select * from Deposit where DocNumber = 'D-2'").Single().Line.Select(l => l.Amount));
            }
        }
    

        [Fact]
        public void PaymentIsAppliedToTheCustomersInvoices()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Customer customer = window.AddOnline(new Customer { DisplayName = "Ann Lee" });
                Invoice first = window.AddOnline(new Invoice { DocNumber = "1001", CustomerRef = new ReferenceType { Value = customer.Id } });
                Invoice second = window.AddOnline(new Invoice { DocNumber = "1002", CustomerRef = new ReferenceType { Value = customer.Id } });
                Account bank = window.AddOnline(new Account { Name = "Checking", FullyQualifiedName = "Checking" });
                // The two P-1 rows make one payment. The 20 is applied to invoice 1001 and the 30
                // to invoice 1002, adding up to the TotalAmount of 50. The account is given in the
                // DepositeToAccountRef column.
                string summary = window.ImportOnline(OnlineImportType.Payment, "DocNumber,TxnDate,CustomerRef,DepositeToAccountRef,TotalAmount,ApplytoInvoiceRef,LinePaymentAmount\nP-1,2026-03-01,Ann Lee,Checking,50,1001,20\nP-1,2026-03-01,Ann Lee,Checking,50,1002,30\n");
                Assert.StartsWith("1 added", summary);
                Intuit.Ipp.Data.Payment payment = window.QueryOnline<Intuit.Ipp.Data.Payment>("select * from Payment where DocNumber = 'P-1'").Single();
                Assert.Equal(customer.Id, payment.CustomerRef.Value);
                Assert.Equal(bank.Id, payment.DepositToAccountRef.Value);
                // Each payment line links to one invoice, in row order, and its amount is the
                // LinePaymentAmount of that row.
                Assert.Equal(new[] { first.Id, second.Id }, payment.Line.Select(l => l.LinkedTxn.Single().TxnId));
                Assert.Equal(new[] { 20m, 30m }, payment.Line.Select(l => l.Amount));
            }
        }
    }
}
