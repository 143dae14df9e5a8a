using System;
using System.IO;
using System.Windows.Forms;
using Xero.NetStandard.OAuth2.Api;
using Xero.NetStandard.OAuth2.Client;
using Xero.NetStandard.OAuth2.Config;
using Xero.NetStandard.OAuth2.Model.Accounting;
using Xero.NetStandard.OAuth2.Token;
using EDI.Constant;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Xero chosen and connected to a new organisation of the local store.
    /// </summary>
    internal sealed partial class MainWindow
    {
        public void ConnectXero()
        {
            Environment.SetEnvironmentVariable("TI_XERO_STORE", Path.Combine(Path.GetTempPath(), "ti-xero"));
            Control<RadioButton>("radioButtonXero").Checked = true;
            m_XeroOrganisation = "ti-" + Guid.NewGuid().ToString("N");
            Form.ConnectXero(m_XeroOrganisation);
        }

        /// <summary>
        /// Imports CSV text as the given Xero type and returns the summary shown at the end.
        /// </summary>
        public string ImportXero(XeroImportType type, string csv, bool overwrite = false)
        {
            return PressImport(type, TempFile(".csv", csv), overwrite);
        }

        private string m_XeroOrganisation;

        /// <summary>
        /// The contacts of the connected organisation that meet the where filter.
        /// </summary>
        public System.Collections.Generic.List<Contact> XeroContacts(string where)
        {
            Guid tenant;
            XeroToken token = new XeroClient(new XeroConfiguration()).ConnectAsync(m_XeroOrganisation, out tenant).Result;
            return new AccountingApi().GetContactsAsync(token.AccessToken, tenant.ToString(), null, where).Result._Contacts;
        }

        /// <summary>
        /// The items of the connected organisation that meet the where filter.
        /// </summary>
        public System.Collections.Generic.List<Item> XeroItems(string where)
        {
            Guid tenant;
            XeroToken token = new XeroClient(new XeroConfiguration()).ConnectAsync(m_XeroOrganisation, out tenant).Result;
            return new AccountingApi().GetItemsAsync(token.AccessToken, tenant.ToString(), null, where).Result._Items;
        }
    }
}
