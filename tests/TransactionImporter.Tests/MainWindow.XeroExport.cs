using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DataProcessingBlocks;
using Newtonsoft.Json.Linq;
using Xero.NetStandard.OAuth2.Api;
using Xero.NetStandard.OAuth2.Client;
using Xero.NetStandard.OAuth2.Config;
using Xero.NetStandard.OAuth2.Model.Accounting;
using Xero.NetStandard.OAuth2.Token;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Bank transactions of the connected Xero organisation, sent through XeroBankEntry (no import
    /// type sends them) and read back; an organisation of a payroll country with a pay run.
    /// </summary>
    internal sealed partial class MainWindow
    {
        /// <summary>
        /// Connects to a new organisation of the country version whose store holds a pay run with
        /// the payslip (pay runs are made in Xero itself; nothing in the program makes one).
        /// </summary>
        public void ConnectXeroWithPayRun(string version, string payslipRecord, string payslipList, string payslipIDName, string payslipJson)
        {
            Environment.SetEnvironmentVariable("TI_XERO_STORE", Path.Combine(Path.GetTempPath(), "ti-xero"));
            m_XeroOrganisation = "ti-" + Guid.NewGuid().ToString("N");
            Guid tenant;
            new XeroClient(new XeroConfiguration()).ConnectAsync(m_XeroOrganisation, out tenant).Wait();
            string file = Path.Combine(Path.GetTempPath(), "ti-xero", tenant + ".json");
            JObject data = JObject.Parse(File.ReadAllText(file));
            JObject payslip = JObject.Parse(payslipJson);
            payslip[payslipIDName] = Guid.NewGuid();
            data["Organisation"]["Version"] = version;
            data["PayRun"] = new JArray(new JObject { ["PayRunID"] = Guid.NewGuid(), [payslipList] = new JArray(new JObject { [payslipIDName] = payslip[payslipIDName] }) });
            data[payslipRecord] = new JArray(payslip);
            File.WriteAllText(file, data.ToString());
            Control<RadioButton>("radioButtonXero").Checked = true;
            Form.ConnectXero(m_XeroOrganisation);
        }

        /// <summary>
        /// Sends money received into the bank account as XeroBankEntry does it: its lookup by the
        /// account's code first, then its send (an update of the transaction found when overwrite
        /// is set).
        /// </summary>
        public bool SendXeroBank(string bankAccountCode, decimal amount, bool overwrite = false)
        {
            TransactionImporter.rdbuttonoverwrite = overwrite;
            XeroBankEntry entry = new XeroBankEntry
            {
                bank = new BankTransaction
                {
                    Type = BankTransaction.TypeEnum.RECEIVE,
                    Contact = new Contact { Name = "Acme Ltd" },
                    BankAccount = new Account { Code = bankAccountCode },
                    Date = new DateTime(2026, 3, 7),
                    LineItems = new List<LineItem> { new LineItem { Description = "Takings", UnitAmount = amount, AccountCode = "200" } }
                }
            };
            entry.CheckAndGetNameExistsInXeroAsync(bankAccountCode).Wait();
            return entry.ExportToXeroAsync(string.Empty, string.Empty, 1, string.Empty, string.Empty).Result;
        }

        public List<BankTransaction> XeroBankTransactions(string where)
        {
            Guid tenant;
            XeroToken token = new XeroClient(new XeroConfiguration()).ConnectAsync(m_XeroOrganisation, out tenant).Result;
            return new AccountingApi().GetBankTransactionsAsync(token.AccessToken, tenant.ToString(), null, where).Result._BankTransactions;
        }
    }
}
