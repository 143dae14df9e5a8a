/*
 * Reads invoices and manual journals back from the connected Xero organisation. Each method
 * reconnects with m_XeroOrganisation, so ConnectXero must have run first. It then blocks on the
 * accounting API call filtered by the where text and returns the list.
 */
using System;
using System.Collections.Generic;
using Xero.NetStandard.OAuth2.Api;
using Xero.NetStandard.OAuth2.Client;
using Xero.NetStandard.OAuth2.Config;
using Xero.NetStandard.OAuth2.Model.Accounting;
using Xero.NetStandard.OAuth2.Token;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Reading back the invoices and journals of the connected Xero organisation.
    /// </summary>
    internal sealed partial class MainWindow
    {
        public List<Invoice> XeroInvoices(string where)
        {
            Guid tenant;
            // Result blocks until the connection completes, and the out tenant names the
            // organisation that the query below reads.
            XeroToken token = new XeroClient(new XeroConfiguration()).ConnectAsync(m_XeroOrganisation, out tenant).Result;
            return new AccountingApi().GetInvoicesAsync(token.AccessToken, tenant.ToString(), null, where).Result._Invoices;
        }

        public List<ManualJournal> XeroJournals(string where)
        {
            Guid tenant;
            XeroToken token = new XeroClient(new XeroConfiguration()).ConnectAsync(m_XeroOrganisation, out tenant).Result;
            return new AccountingApi().GetManualJournalsAsync(token.AccessToken, tenant.ToString(), null, where).Result._ManualJournals;
        }
    }
}
