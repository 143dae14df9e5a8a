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
        private static void Seed(MainWindow window, OnlineExportType type)
        {
            Account bank = window.AddOnline(new Account { Name = "Bank", AcctNum = "1000", Classification = AccountClassificationEnum.Asset, AccountType = AccountTypeEnum.Bank });
            Account sales = window.AddOnline(new Account { Name = "Sales", AcctNum = "4000", Classification = AccountClassificationEnum.Revenue, AccountType = AccountTypeEnum.Income });
            ReferenceType bankRef = new ReferenceType { name = bank.Name, Value = bank.Id };
            ReferenceType salesRef = new ReferenceType { name = sales.Name, Value = sales.Id };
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
                    window.AddOnline(new Deposit { DepositToAccountRef = bankRef, TotalAmt = 40m, TotalAmtSpecified = true, TxnDate = DateTime.Today, TxnDateSpecified = true, PrivateNote = "Takings", Line = new[] { new Line { Amount = 40m, AmountSpecified = true, DetailType = LineDetailTypeEnum.DepositLineDetail, DetailTypeSpecified = true, AnyIntuitObject = new DepositLineDetail { AccountRef = salesRef } } } });
                    break;
                case OnlineExportType.RecurringTransaction:
                    window.AddOnline(new RecurringTransaction { AnyIntuitObject = new Invoice { CustomerRef = new ReferenceType { name = "Ada Shop", Value = "9" }, RecurDataRef = new ReferenceType { Value = "1" }, RecurringInfo = new RecurringInfo { Name = "Rent", RecurType = "Automated", Active = true, ActiveSpecified = true, ScheduleInfo = new RecurringScheduleInfo { IntervalType = "Monthly" } } } });
                    break;
                default:
                    window.AddOnline(new JournalEntry
                    {
                        DocNumber = "J1", TxnDate = DateTime.Today, TxnDateSpecified = true,
                        Line = new[]
                        {
                            new Line { Amount = 30m, AmountSpecified = true, DetailTypeSpecified = true, Description = "Cash sale", DetailType = LineDetailTypeEnum.JournalEntryLineDetail, AnyIntuitObject = new JournalEntryLineDetail { PostingType = PostingTypeEnum.Debit, PostingTypeSpecified = true, AccountRef = bankRef } },
                            new Line { Amount = 30m, AmountSpecified = true, DetailTypeSpecified = true, Description = "Cash sale", DetailType = LineDetailTypeEnum.JournalEntryLineDetail, AnyIntuitObject = new JournalEntryLineDetail { PostingType = PostingTypeEnum.Credit, PostingTypeSpecified = true, AccountRef = salesRef } }
                        }
                    });
                    break;
            }
        }

        [Theory]
        [InlineData(OnlineExportType.Customer, null, "Name GivenName", "Ada Shop Ada")]
        [InlineData(OnlineExportType.Vendor, null, "Display Name;Given Name", "Paper Mill Pia")]
        [InlineData(OnlineExportType.Employee, null, "DisplayName FamilyName", "Eve Lund Lund")]
        [InlineData(OnlineExportType.Item, null, "Name Active", "Mug True")]
        [InlineData(OnlineExportType.Account, null, "Name AcctNum Classification AccountType", "Bank 1000 Asset Bank|Sales 4000 Revenue Income")]
        [InlineData(OnlineExportType.Budget, null, "BudgetName BudgetType", "Plan ProfitAndLoss")]
        [InlineData(OnlineExportType.Attachment, null, "FileName AttachmentNote", "note.txt Receipt")]
        [InlineData(OnlineExportType.Transfer, null, "FromAccountRef Name;ToAccountRef Name;Amount", "Bank Sales 25")]
        [InlineData(OnlineExportType.Deposit, null, "DepositToAccountRef PrivateNote LineAmount LineDepositDetailAccountRef TotalAmt", "Bank Takings 40 Sales 40")]
        [InlineData(OnlineExportType.RecurringTransaction, null, "RecurTemplateName TxnType EntityName Active IntervalType", "Rent Invoice Ada Shop True Monthly")]
        [InlineData(OnlineExportType.Report, "TrailBalance", "Account Debit Credit", "Bank 30.00 |Sales  30.00|TOTAL 30.00 30.00")]
        [InlineData(OnlineExportType.Report, "GeneralLedger", "txn_type doc_num memo account_name split_acc debt_amt", "Journal Entry J1 Cash sale Bank Sales 30.00|Total for Bank     |Journal Entry J1 Cash sale Sales Bank |Total for Sales     ")]
        [InlineData(OnlineExportType.HandiLedger, null, "AccountName TransactionType Reference Description Amount", "Sales J \"J1\" Cash sale 30.00|Bank J \"J1\" Cash sale -30.00")]
        public void ExportShowsTheOnlineRecords(OnlineExportType type, string report, string columns, string expected)
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Seed(window, type);
                DataTable table = window.Export(type, reportType: report);
                Assert.True(table != null, window.ExportStatus);
                string[] names = columns.Contains(";") ? columns.Split(';') : columns.Split(' ');
                Assert.Equal(expected, string.Join("|", table.Rows.Cast<DataRow>().Select(r => string.Join(" ", names.Select(c => r[c])))));
            }
        }

        [Fact]
        public void TransactionDateFilterKeepsOnlyTheTransactionsOfThePeriodAndTheTableIsSaved()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                window.AddOnline(new Transfer { FromAccountRef = new ReferenceType { name = "Bank", Value = "1" }, ToAccountRef = new ReferenceType { name = "Till", Value = "2" }, Amount = 5m, AmountSpecified = true, TxnDate = new DateTime(2026, 3, 1), TxnDateSpecified = true });
                window.AddOnline(new Transfer { FromAccountRef = new ReferenceType { name = "Bank", Value = "1" }, ToAccountRef = new ReferenceType { name = "Till", Value = "2" }, Amount = 7m, AmountSpecified = true, TxnDate = new DateTime(2026, 5, 1), TxnDateSpecified = true });
                DataTable table = window.Export(OnlineExportType.Transfer, QBExportFilter.TransactionDate, new DateTime(2026, 4, 1), new DateTime(2026, 6, 30));
                Assert.Equal("7", string.Join("|", table.Rows.Cast<DataRow>().Select(r => r["Amount"])));
                string file = Path.Combine(Path.GetTempPath(), "ti-" + Guid.NewGuid().ToString("N") + ".csv");
                window.SaveExport(file);
                Assert.Contains(",7,", File.ReadAllText(file));
            }
        }
    }
}
