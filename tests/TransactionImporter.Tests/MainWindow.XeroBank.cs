using System;
using System.Collections.Generic;
using DataProcessingBlocks;
using Xero.NetStandard.OAuth2.Api;
using Xero.NetStandard.OAuth2.Client;
using Xero.NetStandard.OAuth2.Config;
using Xero.NetStandard.OAuth2.Model.Accounting;
using Xero.NetStandard.OAuth2.Token;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Bank transactions of the connected Xero organisation, sent through XeroBankEntry (no import
    /// type sends them) and read back.
    /// </summary>
    internal sealed partial class MainWindow
    {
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
