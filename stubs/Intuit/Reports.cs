// Replacement for the parts of the Intuit IPP .NET SDK that the program calls (the SDK is not
// served here): the report types (Intuit.Ipp.Data.Report and its rows), ReportService and the
// response settings of a context. Reports are not fetched from QuickBooks Online: ReportService
// computes them from the journal entries held in the local company store (CompanyStore.cs), as
// plain sums of the debit and credit lines per account within start_date..end_date. Only
// GeneralLedger, TrialBalance, ProfitAndLoss and BalanceSheet are computed; other names are refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;

namespace Intuit.Ipp.Core.Configuration
{
    /// <summary>
    /// The format responses are read in.
    /// </summary>
    public enum SerializationFormat
    {
        Xml,
        Json
    }

    /// <summary>
    /// The settings of requests or responses.
    /// </summary>
    public interface IRequestResponse
    {
        SerializationFormat SerializationFormat { get; set; }
    }

    /// <summary>
    /// The settings of responses.
    /// </summary>
    public class Response : IRequestResponse
    {
        public SerializationFormat SerializationFormat { get; set; }
    }

    /// <summary>
    /// The message settings of a context.
    /// </summary>
    public class Message
    {
        public Message()
        {
            Response = new Response();
        }

        public IRequestResponse Response { get; private set; }
    }

    /// <summary>
    /// The configuration of a context.
    /// </summary>
    public class IppConfiguration
    {
        public IppConfiguration()
        {
            Message = new Message();
        }

        public Message Message { get; private set; }
    }
}

namespace Intuit.Ipp.Data
{
    /// <summary>
    /// What an element of a report row holds.
    /// </summary>
    public enum ItemsChoiceType1
    {
        ColData,
        Header,
        Rows,
        Summary
    }

    /// <summary>
    /// One cell of a report row.
    /// </summary>
    public class ColData
    {
        public string value { get; set; }
        public string id { get; set; }
    }

    /// <summary>
    /// A column of a report.
    /// </summary>
    public class Column
    {
        public string ColTitle { get; set; }
        public string ColType { get; set; }
    }

    /// <summary>
    /// The heading cells of a section.
    /// </summary>
    public class Header
    {
        public ColData[] ColData { get; set; }
    }

    /// <summary>
    /// The total cells of a section.
    /// </summary>
    public class Summary
    {
        public ColData[] ColData { get; set; }
    }

    /// <summary>
    /// The rows nested in a section.
    /// </summary>
    public class Rows
    {
        public Row[] Row { get; set; }
    }

    /// <summary>
    /// A report row: ItemsElementName names what each of AnyIntuitObjects is.
    /// </summary>
    public class Row
    {
        public object[] AnyIntuitObjects { get; set; }
        public ItemsChoiceType1[] ItemsElementName { get; set; }
    }

    /// <summary>
    /// A report: its columns and rows.
    /// </summary>
    public class Report
    {
        public string ReportName { get; set; }
        public Column[] Columns { get; set; }
        public Row[] Rows { get; set; }
    }
}

namespace Intuit.Ipp.ReportService
{
    /// <summary>
    /// Computes the named report of the context's company from its journal entries.
    /// </summary>
    public class ReportService
    {
        private static readonly string[] m_DefaultLedgerColumns = { "tx_date", "txn_type", "doc_num", "name", "memo", "split_acc", "subt_nat_amount", "rbal_nat_amount" };

        public ReportService(ServiceContext serviceContext)
        {
            ServiceContext = serviceContext;
        }

        public ServiceContext ServiceContext { get; private set; }
        public string accounting_method { get; set; }
        public string start_date { get; set; }
        public string end_date { get; set; }
        public string columns { get; set; }

        /// <summary>
        /// One posting of a journal line to an account.
        /// </summary>
        private sealed class Posting
        {
            public JournalEntry Entry;
            public Line Line;
            public JournalEntryLineDetail Detail;
            public Account Account;
            public decimal Signed;
        }

        public Report ExecuteReport(string reportName)
        {
            List<Account> accounts = CompanyStore.Use(ServiceContext, store => store.All("Account", typeof(Account))).Cast<Account>().ToList();
            List<JournalEntry> entries = CompanyStore.Use(ServiceContext, store => store.All("JournalEntry", typeof(JournalEntry))).Cast<JournalEntry>().ToList();
            DateTime from = Date(start_date, DateTime.MinValue);
            DateTime to = Date(end_date, DateTime.MaxValue);
            List<Posting> postings = new List<Posting>();
            foreach (JournalEntry entry in entries.Where(j => j.TxnDate.Date <= to).OrderBy(j => j.TxnDate))
            {
                foreach (Line line in entry.Line ?? new Line[0])
                {
                    JournalEntryLineDetail detail = line.AnyIntuitObject as JournalEntryLineDetail;
                    if (detail == null || detail.AccountRef == null)
                    {
                        continue;
                    }
                    Account account = accounts.FirstOrDefault(a => a.Id == detail.AccountRef.Value) ?? new Account { Id = detail.AccountRef.Value, Name = detail.AccountRef.name };
                    postings.Add(new Posting { Entry = entry, Line = line, Detail = detail, Account = account, Signed = detail.PostingType == PostingTypeEnum.Credit ? -line.Amount : line.Amount });
                }
            }
            // Postings dated before the period only give the ledger's beginning balances.
            List<Posting> earlier = postings.Where(p => p.Entry.TxnDate.Date < from).ToList();
            postings = postings.Except(earlier).ToList();
            switch (reportName)
            {
                case "GeneralLedger":
                    return GeneralLedger(postings, earlier);
                case "TrialBalance":
                    return Balances(reportName, postings, a => true);
                case "ProfitAndLoss":
                    return Balances(reportName, postings, a => a.Classification == AccountClassificationEnum.Revenue || a.Classification == AccountClassificationEnum.Expense);
                case "BalanceSheet":
                    return Balances(reportName, postings, a => a.Classification == AccountClassificationEnum.Asset || a.Classification == AccountClassificationEnum.Liability || a.Classification == AccountClassificationEnum.Equity);
                default:
                    throw Intuit.Ipp.Exception.IdsException.Validation("ValidationFault", "The report " + reportName + " is not supported.");
            }
        }

        /// <summary>
        /// One section per account (header: the account; rows: a "Beginning Balance" row where the
        /// account has postings before the period, as QuickBooks Online gives it (only the first
        /// cell and the running balance filled), then its postings with the requested columns;
        /// summary: the account's total over the period).
        /// </summary>
        private Report GeneralLedger(List<Posting> postings, List<Posting> earlier)
        {
            string[] names = string.IsNullOrEmpty(columns) ? m_DefaultLedgerColumns : columns.Split(',').Select(c => c.Trim()).ToArray();
            List<Row> sections = new List<Row>();
            foreach (IGrouping<string, Posting> group in earlier.Concat(postings).GroupBy(p => p.Account.Id))
            {
                Account account = group.First().Account;
                decimal opening = group.Where(earlier.Contains).Sum(p => p.Signed);
                decimal balance = opening;
                List<Row> rows = new List<Row>();
                if (group.Any(earlier.Contains))
                {
                    rows.Add(Make(ItemsChoiceType1.ColData, names.Select((n, i) => new ColData { value = i == 0 ? "Beginning Balance" : n == "rbal_nat_amount" ? Amount(opening) : string.Empty }).ToArray()));
                }
                foreach (Posting posting in group.Where(p => !earlier.Contains(p)))
                {
                    balance += posting.Signed;
                    rows.Add(Make(ItemsChoiceType1.ColData, names.Select(n => Cell(n, posting, postings, balance)).ToArray()));
                }
                Row section = new Row
                {
                    ItemsElementName = new[] { ItemsChoiceType1.Header, ItemsChoiceType1.Rows, ItemsChoiceType1.Summary },
                    AnyIntuitObjects = new object[]
                    {
                        new Header { ColData = new[] { new ColData { value = account.Name, id = account.Id } } },
                        new Rows { Row = rows.ToArray() },
                        new Summary { ColData = new[] { new ColData { value = "Total for " + account.Name }, new ColData { value = Amount(balance - opening) } } }
                    }
                };
                sections.Add(section);
            }
            return new Report { ReportName = "GeneralLedger", Columns = names.Select(n => new Column { ColTitle = n, ColType = n }).ToArray(), Rows = sections.ToArray() };
        }

        /// <summary>
        /// One row per account with its debit and credit total, and a total row.
        /// </summary>
        private static Report Balances(string reportName, List<Posting> postings, Func<Account, bool> chosen)
        {
            List<Row> rows = new List<Row>();
            decimal debits = 0, credits = 0;
            foreach (IGrouping<string, Posting> group in postings.Where(p => chosen(p.Account)).GroupBy(p => p.Account.Id))
            {
                Account account = group.First().Account;
                decimal sum = group.Sum(p => p.Signed);
                decimal debit = sum > 0 ? sum : 0;
                decimal credit = sum < 0 ? -sum : 0;
                debits += debit;
                credits += credit;
                rows.Add(Make(ItemsChoiceType1.ColData, new[] { new ColData { value = account.Name, id = account.Id }, new ColData { value = debit == 0 ? string.Empty : Amount(debit) }, new ColData { value = credit == 0 ? string.Empty : Amount(credit) } }));
            }
            rows.Add(Make(ItemsChoiceType1.Summary, new Summary { ColData = new[] { new ColData { value = "TOTAL" }, new ColData { value = Amount(debits) }, new ColData { value = Amount(credits) } } }));
            return new Report { ReportName = reportName, Columns = new[] { new Column { ColTitle = "Account" }, new Column { ColTitle = "Debit" }, new Column { ColTitle = "Credit" } }, Rows = rows.ToArray() };
        }

        private static Row Make(ItemsChoiceType1 kind, object content)
        {
            return new Row { ItemsElementName = new[] { kind }, AnyIntuitObjects = new[] { content } };
        }

        /// <summary>
        /// The cell of a ledger column for a posting.
        /// </summary>
        private static ColData Cell(string column, Posting posting, List<Posting> all, decimal balance)
        {
            switch (column)
            {
                case "tx_date":
                    return new ColData { value = posting.Entry.TxnDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) };
                case "txn_type":
                    return new ColData { value = "Journal Entry", id = posting.Entry.Id };
                case "doc_num":
                    return new ColData { value = posting.Entry.DocNumber ?? string.Empty };
                case "name":
                    return new ColData { value = posting.Detail.Entity != null && posting.Detail.Entity.EntityRef != null ? posting.Detail.Entity.EntityRef.name : string.Empty };
                case "memo":
                    return new ColData { value = posting.Line.Description ?? string.Empty };
                case "account_name":
                    return new ColData { value = posting.Account.Name, id = posting.Account.Id };
                case "account_num":
                    return new ColData { value = posting.Account.AcctNum ?? string.Empty };
                case "split_acc":
                    List<Posting> others = all.Where(p => p.Entry == posting.Entry && p != posting).ToList();
                    return others.Count == 1 ? new ColData { value = others[0].Account.Name, id = others[0].Account.Id } : new ColData { value = "-Split-" };
                case "tax_code":
                    return new ColData { value = posting.Detail.TaxCodeRef != null ? posting.Detail.TaxCodeRef.name ?? posting.Detail.TaxCodeRef.Value : string.Empty };
                case "tax_amount":
                    return new ColData { value = posting.Detail.TaxAmountSpecified ? Amount(posting.Detail.TaxAmount) : string.Empty };
                case "debt_amt":
                case "debt_home_amt":
                    return new ColData { value = posting.Signed > 0 ? Amount(posting.Signed) : string.Empty };
                case "credit_amt":
                case "credit_home_amt":
                    return new ColData { value = posting.Signed < 0 ? Amount(-posting.Signed) : string.Empty };
                case "rbal_nat_amount":
                    return new ColData { value = Amount(balance) };
                default:
                    return new ColData { value = Amount(posting.Signed) };
            }
        }

        private static string Amount(decimal value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static DateTime Date(string text, DateTime otherwise)
        {
            DateTime date;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date.Date : otherwise;
        }
    }
}
