using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DataProcessingBlocks;
using DataProcessingBlocks.XeroConnection;
using EDI.Constant;
using Xero.NetStandard.OAuth2.Client;
using Xero.NetStandard.OAuth2.Config;
using Xero.NetStandard.OAuth2.Token;

namespace TransactionImporter
{
    /// <summary>
    /// The Xero part of the main window: connect to an organisation, offer the Xero import
    /// types, and import rows into the organisation.
    /// </summary>
    public partial class TransactionImporter
    {
        #region Connect
        private Button buttonConnectXero;
        private bool m_IsXeroConnected;

        /// <summary>
        /// Adds the connect button, shown in place of "Open company file..." while Xero is chosen.
        /// </summary>
        private void InitializeXero()
        {
            buttonConnectXero = new Button
            {
                Name = "buttonConnectXero",
                Text = "Connect to Xero...",
                Location = buttonOpenCompanyFile.Location,
                Size = buttonOpenCompanyFile.Size,
                Visible = false
            };
            buttonConnectXero.Click += buttonConnectXero_Click;
            groupBoxConnect.Controls.Add(buttonConnectXero);
        }

        /// <summary>
        /// With Xero chosen the connect button shows instead of the company-file button.
        /// </summary>
        private void OnHostChangedXero()
        {
            if (buttonConnectXero == null)
            {
                return;
            }
            buttonConnectXero.Visible = xeroflag;
            if (xeroflag)
            {
                buttonOpenCompanyFile.Visible = false;
            }
        }

        /// <summary>
        /// The sign-in stand-in: asks for the organisation to connect to.
        /// </summary>
        private void buttonConnectXero_Click(object sender, EventArgs e)
        {
            string organisation = AskSignInName("Connect to Xero", "Organisation:", "Connect");
            if (organisation != null)
            {
                ConnectXero(organisation);
            }
        }

        /// <summary>
        /// Connects to the Xero organisation with the name: its tenant and tokens are checked by
        /// reading the organisation, then saved as the connection (Ipp.xml) that every Xero
        /// request reads.
        /// </summary>
        public void ConnectXero(string organisationName)
        {
            XeroConnectionInfo connection = new XeroConnectionInfo();
            Guid tenantId;
            XeroToken token = new XeroClient(new XeroConfiguration { ClientId = GetConnectionValueFromReg("XeroClientId"), XeroIdentityBaseUri = GetConnectionValueFromReg("XeroIdentityUri") })
                .ConnectAsync(organisationName, out tenantId).Result;
            XeroConnectionDetails connectionDetails = new XeroConnectionDetails
            {
                AccessToken = token.AccessToken,
                RefreshToken = token.RefreshToken,
                TenantID = tenantId.ToString()
            };
            // The check decrypts what it is given, as it does for a saved connection.
            connectionDetails = connection.validateConnectionDetails(connection.GetEncryptedConnectionDetails(connectionDetails)).Result;
            if (connectionDetails == null)
            {
                m_IsXeroConnected = false;
                MessageBox.Show(this, "Could not connect to the Xero organisation " + organisationName + ".", MessageCodes.GetValue("ProductName"));
                return;
            }
            connectionDetails = connection.SaveConnectionDetailsToXml(connectionDetails, false).Result;
            CommonUtilities.GetInstance().CountryVersion = connectionDetails.CountryVersion;
            m_IsXeroConnected = true;
            labelCompanyFile.Text = connectionDetails.CompanyName;
        }

        /// <summary>
        /// False, after telling the user, when Xero is chosen and no organisation is connected.
        /// </summary>
        private bool CheckXeroConnected()
        {
            if (xeroflag && !m_IsXeroConnected)
            {
                MessageBox.Show(this, "Connect to a Xero organisation first.", MessageCodes.GetValue("ProductName"));
                return false;
            }
            return true;
        }
        #endregion

        #region Import
        /// <summary>
        /// Turns the rows into entries with the Xero import class of the type, then sends them.
        /// Runs inside backgroundWorkerProcessLoader.
        /// </summary>
        private string ImportXeroRows(XeroImportType importType, DataTable table)
        {
            string logDirectory = CommonUtilities.GetInstance().logDirectoryPath;
            // The invoice export reads the chosen type (receivable or payable) from here.
            CommonUtilities.GetInstance().SelectedXeroImportType = importType;
            switch (importType)
            {
                case XeroImportType.Items:
                    return SendXeroEntries(ImportItemcClass.GetInstance().ImportItemData(table, ref logDirectory),
                        entry => entry.Code,
                        entry => entry.CheckAndGetNameExistsInXeroAsync(entry.Code).GetAwaiter().GetResult(),
                        (entry, row) => entry.ExportToXeroAsync(string.Empty, string.Empty, row, string.Empty).GetAwaiter().GetResult());
                case XeroImportType.Contacts:
                    return SendXeroEntries(ImportContactClass.GetInstance().ImportContactData(table, ref logDirectory),
                        entry => entry.Name,
                        entry => entry.CheckAndGetNameExistsInXeroAsync(entry.Name).GetAwaiter().GetResult(),
                        (entry, row) => entry.ExportToXeroAsync(string.Empty, string.Empty, row, string.Empty).GetAwaiter().GetResult());
                case XeroImportType.InvoiceCustomer:
                case XeroImportType.InvoiceSupplier:
                    Xero.NetStandard.OAuth2.Model.Accounting.Invoices invoices = ImportXeroInvoiceClass.GetInstance().ImportInvoiceXeroData(table, ref logDirectory);
                    return SendXeroEntries(invoices == null ? null : (invoices._Invoices ?? new List<Xero.NetStandard.OAuth2.Model.Accounting.Invoice>()).ConvertAll(invoice => new XeroInvoiceEntry { invoice = invoice }),
                        entry => entry.invoice.InvoiceNumber,
                        entry => entry.CheckAndGetRefNoExistsInXeroAsync(entry.invoice.InvoiceNumber).GetAwaiter().GetResult(),
                        (entry, row) => entry.ExportToXeroAsync(string.Empty, string.Empty, row, string.Empty).GetAwaiter().GetResult());
                case XeroImportType.Journal:
                    Xero.NetStandard.OAuth2.Model.Accounting.ManualJournals journals = ImportXeroJournalClass.GetInstance().ImportXeroData(table, ref logDirectory);
                    return SendXeroEntries(journals == null ? null : (journals._ManualJournals ?? new List<Xero.NetStandard.OAuth2.Model.Accounting.ManualJournal>()).ConvertAll(journal => new XeroJournalEntry { journal = journal }),
                        entry => entry.journal.Narration,
                        entry => entry.CheckAndGetNameExistsInXeroAsync(entry.journal.Narration).GetAwaiter().GetResult(),
                        (entry, row) => entry.ExportToXeroAsync(string.Empty, string.Empty, string.Empty, row).GetAwaiter().GetResult());
                case XeroImportType.Employees:
                    return SendXeroEntries(ImportXeroEmployeesClass.GetInstance().ImportEmployeesData(table, ref logDirectory),
                        entry => entry.FirstName + " " + entry.LastName,
                        entry => entry.CheckAndGetEmployeeExistsInXeroAsync(entry.FirstName, entry.LastName).GetAwaiter().GetResult(),
                        (entry, row) => entry.ExportToXeroAsync(string.Empty, string.Empty, row, string.Empty).GetAwaiter().GetResult());
                case XeroImportType.Timesheets:
                    // The employee lookup sets the employee, its calendar and the pay period of the
                    // row's date; the timesheet of that period, when there is one, is then changed.
                    return SendXeroEntries(ImportXeroTimesheetsClass.GetInstance().ImportTimesheetsData(table, ref logDirectory),
                        entry => entry.EmployeeID,
                        entry => entry.CheckAndGetEmployeeExistsInXeroAsync(entry.EmployeeID).GetAwaiter().GetResult()
                            && entry.CheckAndGetActiveTimesheetsExistsInXeroAsync(CommonUtilities.GetInstance().existTxnId.ToString()).GetAwaiter().GetResult(),
                        (entry, row) => entry.ExportToQuickBooksAsync(string.Empty, string.Empty, row, string.Empty).GetAwaiter().GetResult());
                case XeroImportType.PaySlips:
                    // A payslip row names the payslip of a pay run (PayslipId) whose lines it replaces.
                    return SendXeroEntries(ImportXeroPaySlip.GetInstance().ImportPaySlipData(table, ref logDirectory),
                        entry => entry.PayslipId,
                        entry => entry.EmployeeName != null && entry.CheckAndGetEmployeeExistsInXeroUsingIdAsync(entry.EmployeeName).GetAwaiter().GetResult(),
                        (entry, row) => entry.ExportToQuickBooksAsync(string.Empty, string.Empty, row, string.Empty).GetAwaiter().GetResult());
                default:
                    return "Importing " + importType + " into Xero is not available.";
            }
        }

        /// <summary>
        /// Sends Xero entries: each entry's lookup runs first (it sets the shared refnoflag and
        /// existTxnId that the export reads), then the export adds it, or with overwrite set
        /// updates the record found. An entry that got no id back is counted as failed.
        /// </summary>
        private string SendXeroEntries<T>(IList<T> entries, Func<T, string> name, Func<T, bool> lookup, Func<T, int, bool> export)
        {
            if (entries == null)
            {
                return "The import was stopped.";
            }
            CommonUtilities common = CommonUtilities.GetInstance();
            int added = 0, updated = 0, failed = 0, row = 0;
            StringBuilder failures = new StringBuilder();
            foreach (T entry in entries)
            {
                if (backgroundWorkerProcessLoader.CancellationPending)
                {
                    break;
                }
                row++;
                backgroundWorkerProcessLoader.ReportProgress(row * 100 / entries.Count);
                common.xeroMessage = string.Empty;
                common.xeroTxnId = string.Empty;
                bool found = lookup(entry);
                export(entry, row);
                if (string.IsNullOrEmpty(common.xeroTxnId))
                {
                    failed++;
                    failures.AppendLine("Record " + row + " (" + name(entry) + "): not accepted by Xero (see the error log). " + Convert.ToString(common.xeroMessage).Trim());
                }
                else if (found && rdbuttonoverwrite)
                {
                    updated++;
                }
                else
                {
                    added++;
                }
            }
            return added + " added, " + updated + " updated, " + failed + " failed" + Environment.NewLine + failures;
        }
        #endregion
    }
}
