/*
 * Tests QuickBooks Online exports from the main window. Each test connects the window online, adds
 * records through AddOnline and then exports, checking the rows and columns of the returned
 * DataTable. Seed puts a bank account and a sales account into every company and then adds the
 * records one export type needs, referring to those accounts. One theory covers most types, while
 * two facts check the transaction date filter, saving the table to CSV, and that reports and the
 * ledger keep only journal entries inside the period.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Intuit.Ipp.Data;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// QuickBooks Online exports from the main window, over records added to the company's store
    /// through the Intuit data service.
    /// </summary>
    public class OnlineExportTests
    {
        /// <summary>
        /// Every call adds the same two accounts first, so the Account export always lists both,
        /// and the other records can point at them through bankRef and salesRef built from the Ids
        /// the store returned.
        /// </summary>
        private static void Seed(MainWindow window, OnlineExportType type)
        {
            Account bank = window.AddOnline(new Account { Name = "Bank", AcctNum = "1000", Classification = AccountClassificationEnum.Asset, AccountType = AccountTypeEnum.Bank });
            Account sales = window.AddOnline(new Account { Name = "Sales", AcctNum = "4000", Classification = AccountClassificationEnum.Revenue, AccountType = AccountTypeEnum.Income });
            ReferenceType bankRef = new ReferenceType { name = bank.Name, Value = bank.Id };
            ReferenceType salesRef = new ReferenceType { name = sales.Name, Value = sales.Id };
            // Types with no case of their own fall to default and get one balanced journal entry.
            // These include Account, Report and HandiLedger.
            switch (type)
            {
                case OnlineExportType.Customer:
                    window.AddOnline(new Customer { DisplayName = "Ada Shop", GivenName = "Ada" });
                    break;
                case OnlineExportType.Vendor:
                    window.AddOnline(new Vendor { DisplayName = "Paper Mill", GivenName = "Pia" });
                    break;
                case OnlineExportType.Employee:
                    window.AddOnline(new Employee { GivenName = "Eve", FamilyName = "Lund" });
                    break;
                case OnlineExportType.Item:
                    window.AddOnline(new Item { Name = "Mug" });
                    break;
                case OnlineExportType.Budget:
                    window.AddOnline(new Budget { Name = "Plan", BudgetType = BudgetTypeEnum.ProfitAndLoss, BudgetTypeSpecified = true });
                    break;
                case OnlineExportType.Attachment:
                    window.AddOnline(new Attachable { FileName = "note.txt", Note = "Receipt" });
                    break;
                case OnlineExportType.Transfer:
                    window.AddOnline(new Transfer { FromAccountRef = bankRef, ToAccountRef = salesRef, Amount = 25m, AmountSpecified = true, TxnDate = DateTime.Today, TxnDateSpecified = true });
                    break;
                case OnlineExportType.Deposit:
                    // The payment is added first because the deposit's first line links to it by
                    // the Id the store gave it.
                    Payment received = window.AddOnline(new Payment { TxnDate = DateTime.Today, TxnDateSpecified = true, CustomerRef = new ReferenceType { name = "Ada Shop", Value = "9" }, TotalAmt = 20m, TotalAmtSpecified = true });
                    // The deposit totals 60: a 20 line linked to the payment and a 40 line posted
                    // to sales with tax code NON. Only the 40 line shows up as a row in the export
                    // expected below.
                    window.AddOnline(new Deposit { DepositToAccountRef = bankRef, TotalAmt = 60m, TotalAmtSpecified = true, TxnDate = DateTime.Today, TxnDateSpecified = true, PrivateNote = "Takings", Line = new[] { new Line { Amount = 20m, AmountSpecified = true, LinkedTxn = new[] { new LinkedTxn { TxnId = received.Id, TxnType = "Payment", TxnLineId = "0" } } }, new Line { Amount = 40m, AmountSpecified = true, DetailType = LineDetailTypeEnum.DepositLineDetail, DetailTypeSpecified = true, AnyIntuitObject = new DepositLineDetail { AccountRef = salesRef, TaxCodeRef = new ReferenceType { Value = "NON" } } } } });
                    break;
                case OnlineExportType.RecurringTransaction:
                    // The recurring template wraps an invoice. Its name, recur type, active flag
                    // and monthly interval come from RecurringInfo and appear in the export.
                    window.AddOnline(new RecurringTransaction { AnyIntuitObject = new Invoice { CustomerRef = new ReferenceType { name = "Ada Shop", Value = "9" }, RecurDataRef = new ReferenceType { Value = "1" }, RecurringInfo = new RecurringInfo { Name = "Rent", RecurType = "Automated", Active = true, ActiveSpecified = true, ScheduleInfo = new RecurringScheduleInfo { IntervalType = "Monthly" } } } });
                    break;
                case OnlineExportType.Class:
                    window.AddOnline(new Class { Name = "North" });
                    break;
                case OnlineExportType.ExchangeRate:
                    window.AddOnline(new ExchangeRate { SourceCurrencyCode = "EUR", TargetCurrencyCode = "USD", Rate = 1.1m, RateSpecified = true, AsOfDate = DateTime.Today, AsOfDateSpecified = true });
                    break;
                case OnlineExportType.Invoice:
                case OnlineExportType.Estimate:
                case OnlineExportType.SalesReceipt:
                case OnlineExportType.CreditMemo:
                case OnlineExportType.RefundReceipt:
                    // The nested conditionals choose the subclass for the type, and the cast on
                    // the last pair gives the expression a common type of SalesTransaction.
                    SalesTransaction sale = type == OnlineExportType.Invoice ? new Invoice() : type == OnlineExportType.Estimate ? new Estimate() : type == OnlineExportType.SalesReceipt ? new SalesReceipt() : type == OnlineExportType.CreditMemo ? (SalesTransaction)new CreditMemo() : new RefundReceipt();
                    sale.DocNumber = "S1";
                    sale.TxnDate = DateTime.Today;
                    sale.TxnDateSpecified = true;
                    sale.CustomerRef = new ReferenceType { name = "Ada Shop", Value = "9" };
                    sale.TotalAmt = 17m;
                    sale.TotalAmtSpecified = true;
                    // Three lines are given, but only the two item lines become export rows, as
                    // the expected data shows. The 12 subtotal line brings no row, and the total
                    // 17 is 12 plus 5.
                    sale.Line = new[]
                    {
                        new Line { Amount = 12m, AmountSpecified = true, Description = "Mugs", DetailType = LineDetailTypeEnum.SalesItemLineDetail, DetailTypeSpecified = true, AnyIntuitObject = new SalesItemLineDetail { ItemRef = new ReferenceType { name = "Mug", Value = "5" }, Qty = 4m, QtySpecified = true } },
                        new Line { Amount = 12m, AmountSpecified = true, DetailType = LineDetailTypeEnum.SubTotalLineDetail, DetailTypeSpecified = true, AnyIntuitObject = new SubTotalLineDetail() },
                        new Line { Amount = 5m, AmountSpecified = true, Description = "Plates", DetailType = LineDetailTypeEnum.SalesItemLineDetail, DetailTypeSpecified = true, AnyIntuitObject = new SalesItemLineDetail { ItemRef = new ReferenceType { name = "Plate", Value = "6" }, Qty = 1m, QtySpecified = true } }
                    };
                    window.AddOnline(sale);
                    break;
                case OnlineExportType.Payment:
                    window.AddOnline(new Payment { TxnDate = DateTime.Today, TxnDateSpecified = true, CustomerRef = new ReferenceType { name = "Ada Shop", Value = "9" }, TotalAmt = 12m, TotalAmtSpecified = true, DepositToAccountRef = bankRef });
                    break;
                case OnlineExportType.Bill:
                case OnlineExportType.Purchase:
                case OnlineExportType.PurchaseOrder:
                case OnlineExportType.VendorCredit:
                    // Purchase is the only type here given a paying account, which the Purchase
                    // export shows as AccountRef.
                    PurchaseByVendor buy = type == OnlineExportType.Bill ? new Bill() : type == OnlineExportType.Purchase ? new Purchase { AccountRef = bankRef } : type == OnlineExportType.PurchaseOrder ? (PurchaseByVendor)new PurchaseOrder() : new VendorCredit();
                    buy.DocNumber = "P1";
                    buy.TxnDate = DateTime.Today;
                    buy.TxnDateSpecified = true;
                    buy.VendorRef = new ReferenceType { name = "Paper Mill", Value = "8" };
                    buy.TotalAmt = 9m;
                    buy.TotalAmtSpecified = true;
                    // The single expense line posts 9 to the sales account, which matches the
                    // document total of 9.
                    buy.Line = new[] { new Line { Amount = 9m, AmountSpecified = true, Description = "Paper", DetailType = LineDetailTypeEnum.AccountBasedExpenseLineDetail, DetailTypeSpecified = true, AnyIntuitObject = new AccountBasedExpenseLineDetail { AccountRef = salesRef } } };
                    window.AddOnline(buy);
                    break;
                case OnlineExportType.BillPayment:
                    // The bill is added first so that the payment's line can link to it by Id. The
                    // export then shows the bill's number P7 as LineTxnDocNumber.
                    Bill paid = window.AddOnline(new Bill { DocNumber = "P7", TxnDate = DateTime.Today, TxnDateSpecified = true, VendorRef = new ReferenceType { name = "Paper Mill", Value = "8" }, TotalAmt = 9m, TotalAmtSpecified = true });
                    window.AddOnline(new BillPayment { Line = new[] { new Line { Amount = 9m, AmountSpecified = true, LinkedTxn = new[] { new LinkedTxn { TxnId = paid.Id, TxnType = "Bill" } } } }, DocNumber = "B1", TxnDate = DateTime.Today, TxnDateSpecified = true, VendorRef = new ReferenceType { name = "Paper Mill", Value = "8" }, TotalAmt = 9m, TotalAmtSpecified = true, PayType = BillPaymentTypeEnum.Check, PayTypeSpecified = true, AnyIntuitObject = new BillPaymentCheck { BankAccountRef = bankRef } });
                    break;
                case OnlineExportType.TimeActivity:
                    // The employee reference goes in AnyIntuitObject, and NameOf says which kind
                    // of name it is.
                    window.AddOnline(new TimeActivity { TxnDate = DateTime.Today, TxnDateSpecified = true, NameOf = TimeActivityTypeEnum.Employee, NameOfSpecified = true, AnyIntuitObject = new ReferenceType { name = "Eve Lund", Value = "7" }, Hours = 3, HoursSpecified = true, Description = "Packing" });
                    break;
                case OnlineExportType.ReimburseCharge:
                    window.AddOnline(new ReimburseCharge { TxnDate = DateTime.Today, TxnDateSpecified = true, CustomerRef = new ReferenceType { name = "Ada Shop", Value = "9" }, Amount = 6m, AmountSpecified = true });
                    break;
                case OnlineExportType.JournalEntry:
                default:
                    // Debit bank 30 and credit sales 30, so the trial balance totals 30.00 on both
                    // sides.
                    window.AddOnline(new JournalEntry
                    {
                        DocNumber = "J1", TxnDate = DateTime.Today, TxnDateSpecified = true, TotalAmt = 30m, TotalAmtSpecified = true,
                        Line = new[]
                        {
                            new Line { Amount = 30m, AmountSpecified = true, DetailTypeSpecified = true, Description = "Cash sale", DetailType = LineDetailTypeEnum.JournalEntryLineDetail, AnyIntuitObject = new JournalEntryLineDetail { PostingType = PostingTypeEnum.Debit, PostingTypeSpecified = true, AccountRef = bankRef } },
                            new Line { Amount = 30m, AmountSpecified = true, DetailTypeSpecified = true, Description = "Cash sale", DetailType = LineDetailTypeEnum.JournalEntryLineDetail, AnyIntuitObject = new JournalEntryLineDetail { PostingType = PostingTypeEnum.Credit, PostingTypeSpecified = true, AccountRef = salesRef } }
                        }
                    });
                    break;
            }
        }

        /// <summary>
        /// Each case names the export type, an optional report name, the columns to read and the
        /// expected rows. Rows are joined by bars and each row's values by spaces.
        /// </summary>
        [Theory]
        [InlineData(OnlineExportType.Customer, null, "Name GivenName", "Ada Shop Ada")]
        [InlineData(OnlineExportType.Vendor, null, "Display Name;Given Name", "Paper Mill Pia")]
        [InlineData(OnlineExportType.Employee, null, "DisplayName FamilyName", "Eve Lund Lund")]
        [InlineData(OnlineExportType.Item, null, "Name Active", "Mug True")]
        [InlineData(OnlineExportType.Account, null, "Name AcctNum Classification AccountType", "Bank 1000 Asset Bank|Sales 4000 Revenue Income")]
        [InlineData(OnlineExportType.Budget, null, "BudgetName BudgetType", "Plan ProfitAndLoss")]
        [InlineData(OnlineExportType.Attachment, null, "FileName AttachmentNote", "note.txt Receipt")]
        [InlineData(OnlineExportType.Class, null, "Name FullyQualifiedName", "North North")]
        [InlineData(OnlineExportType.ExchangeRate, null, "SourceCurrencyCode TargetCurrencyCode Rate", "EUR USD 1.1")]
        [InlineData(OnlineExportType.Invoice, null, "DocNumber CustomerName LineSalesItemName LineSalesItemQty LineAmount", "S1 Ada Shop Mug 4 12|S1 Ada Shop Plate 1 5")]
        [InlineData(OnlineExportType.Estimate, null, "DocNumber CustomerName LineSalesItemName LineSalesItemQty LineAmount", "S1 Ada Shop Mug 4 12|S1 Ada Shop Plate 1 5")]
        [InlineData(OnlineExportType.SalesReceipt, null, "DocNumber CustomerRefName LineSalesItemName LineAmount TotalAmt", "S1 Ada Shop Mug 12 17|S1 Ada Shop Plate 5 17")]
        [InlineData(OnlineExportType.CreditMemo, null, "DocNumber CustomerRefName LineSalesItemName LineAmount", "S1 Ada Shop Mug 12|S1 Ada Shop Plate 5")]
        [InlineData(OnlineExportType.RefundReceipt, null, "DocNumber CustomerRefName LineSalesItemName TotalAmt", "S1 Ada Shop Mug 17|S1 Ada Shop Plate 17")]
        [InlineData(OnlineExportType.Payment, null, "CustomerRef DepositeToAccRef TotalAmt", "Ada Shop Bank 12")]
        [InlineData(OnlineExportType.Bill, null, "DocNumber;VendorRef Name;LineAccountName;LineAccountAmount;TotalAmt", "P1 Paper Mill Sales 9 9")]
        [InlineData(OnlineExportType.BillPayment, null, "DocNumber VendorRef PayType LineTxnType LineTxnDocNumber LineTxnAmount", "B1 Paper Mill Check Bill P7 9")]
        [InlineData(OnlineExportType.Purchase, null, "DocNumber AccountRef PaymentType LineAccountName LineAccountAmount", "P1 Bank Cash Sales 9")]
        [InlineData(OnlineExportType.PurchaseOrder, null, "DocNumber VendorRefName POStatus LineAccountName LineAccountAmount", "P1 Paper Mill Open Sales 9")]
        [InlineData(OnlineExportType.VendorCredit, null, "DocNumber VendorRefName LineAccountRef LineAccountAmount", "P1 Paper Mill Sales 9")]
        [InlineData(OnlineExportType.JournalEntry, null, "DocNumber PostingType EntityAccountName Amount TotalAmount", "J1 Debit Bank 30 30|J1 Credit Sales 30 30")]
        [InlineData(OnlineExportType.TimeActivity, null, "NameOf EmployeeRefName Hours Description", "Employee Eve Lund 3 Packing")]
        [InlineData(OnlineExportType.ReimburseCharge, null, "CustomerRefName Amount HasBeenInvoiced", "Ada Shop 6 False")]
        [InlineData(OnlineExportType.Transfer, null, "FromAccountRef Name;ToAccountRef Name;Amount", "Bank Sales 25")]
        [InlineData(OnlineExportType.Deposit, null, "DepositToAccountRef PrivateNote LineAmount LineDepositDetailAccountRef LineDepositDetailTaxCodeRef TotalAmt", "Bank Takings 40 Sales NON 60")]
        [InlineData(OnlineExportType.RecurringTransaction, null, "RecurTemplateName TxnType EntityName Active IntervalType", "Rent Invoice Ada Shop True Monthly")]
        [InlineData(OnlineExportType.Report, "TrailBalance", "Account Debit Credit", "Bank 30.00 |Sales  30.00|TOTAL 30.00 30.00")]
        [InlineData(OnlineExportType.Report, "GeneralLedger", "txn_type doc_num memo account_name split_acc debt_amt", "Journal Entry J1 Cash sale Bank Sales 30.00|Total for Bank     |Journal Entry J1 Cash sale Sales Bank |Total for Sales     ")]
        [InlineData(OnlineExportType.HandiLedger, null, "AccountName TransactionType Reference Description Amount", "Sales J \"J1\" Cash sale 30.00|Bank J \"J1\" Cash sale -30.00")]
        public void ExportShowsTheOnlineRecords(OnlineExportType type, string report, string columns, string expected)
        {
            // Each case uses a new window and company file, so the records seeded for one case
            // never show up in another.
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Seed(window, type);
                DataTable table = window.Export(type, reportType: report);
                // A null table means the export failed, and ExportStatus then supplies the failure
                // text.
                Assert.True(table != null, window.ExportStatus);
                // Semicolons separate column names that contain spaces. For example,
                // "FromAccountRef Name;ToAccountRef Name;Amount" gives three columns, while a list
                // without a semicolon is split on spaces.
                string[] names = columns.Contains(";") ? columns.Split(';') : columns.Split(' ');
                // Each cell is read by column name, so a column missing from the table makes the
                // DataTable lookup throw.
                Assert.Equal(expected, string.Join("|", table.Rows.Cast<DataRow>().Select(r => string.Join(" ", names.Select(c => r[c])))));
            }
        }

        [Fact]
        public void TransactionDateFilterKeepsOnlyTheTransactionsOfThePeriodAndTheTableIsSaved()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                // The first transfer is dated before the filter period and the second one inside
                // it.
                window.AddOnline(new Transfer { FromAccountRef = new ReferenceType { name = "Bank", Value = "1" }, ToAccountRef = new ReferenceType { name = "Till", Value = "2" }, Amount = 5m, AmountSpecified = true, TxnDate = new DateTime(2026, 3, 1), TxnDateSpecified = true });
                window.AddOnline(new Transfer { FromAccountRef = new ReferenceType { name = "Bank", Value = "1" }, ToAccountRef = new ReferenceType { name = "Till", Value = "2" }, Amount = 7m, AmountSpecified = true, TxnDate = new DateTime(2026, 5, 1), TxnDateSpecified = true });
                // With the transaction date filter only the second transfer, of 7, is left.
                DataTable table = window.Export(OnlineExportType.Transfer, QBExportFilter.TransactionDate, new DateTime(2026, 4, 1), new DateTime(2026, 6, 30));
                Assert.Equal("7", string.Join("|", table.Rows.Cast<DataRow>().Select(r => r["Amount"])));
                string file = Path.Combine(Path.GetTempPath(), "ti-" + Guid.NewGuid().ToString("N") + ".csv");
                // SaveExport writes the table last exported to the file given.
                window.SaveExport(file);
                // The amount 7 is written as a comma-separated field.
                Assert.Contains(",7,", File.ReadAllText(file));
            }
        }

        [Fact]
        public void ReportAndLedgerOfAPeriodTakeOnlyTheJournalEntriesDatedInIt()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                // Report has no case of its own in Seed, so this adds the journal entry for 30.
                Seed(window, OnlineExportType.Report);
                // The entry is read back, and its Id is cleared so that AddOnline stores a new
                // copy instead of referring to the existing one.
                JournalEntry old = window.QueryOnline<JournalEntry>("select * from JournalEntry")[0];
                old.Id = null;
                // The copy is dated a year back, outside the week the exports cover.
                old.TxnDate = DateTime.Today.AddYears(-1);
                window.AddOnline(old);
                DataTable table = window.Export(OnlineExportType.Report, QBExportFilter.TransactionDate, DateTime.Today.AddDays(-7), DateTime.Today, reportType: "TrailBalance");
                // The last row is the total. It stays at 30.00 on each side instead of 60.00, so
                // the copy was left out.
                Assert.Equal("TOTAL 30.00 30.00", string.Join(" ", table.Rows[table.Rows.Count - 1].ItemArray));
                // The ledger of the period starts each account with its beginning balance row,
                // which has no date and no amount.
                table = window.Export(OnlineExportType.HandiLedger, QBExportFilter.TransactionDate, DateTime.Today.AddDays(-7), DateTime.Today);
                // Checked before the rows are read, so a failed export reports its status instead
                // of failing on a null table.
                Assert.True(table != null, window.ExportStatus);
                // Rows without an amount are skipped, so only the entry inside the period is
                // compared: sales 30.00 and bank minus 30.00.
                Assert.Equal("Sales J \"J1\" 30.00|Bank J \"J1\" -30.00", string.Join("|", table.Rows.Cast<DataRow>().Where(r => r["Amount"] != DBNull.Value).Select(r => string.Join(" ", r["AccountName"], r["TransactionType"], r["Reference"], r["Amount"]))));
            }
        }
    }
}
