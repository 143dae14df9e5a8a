/*
 * Connects the main window to a QuickBooks Online company and imports table rows into it. While
 * the online host is chosen, a sign-in button replaces the company-file button. Its dialog yields
 * a company name that ConnectOnline validates and saves, and the result is kept in
 * isOnlineConnected, which CheckOnlineConnected tests. During an import, ImportOnlineRows picks
 * for each type the import class that turns rows into entries, together with lambdas for an
 * entry's display name, the existing-record lookup, create and update. SendOnlineEntries then runs
 * those lambdas entry by entry, reporting progress and building a text summary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using DataProcessingBlocks;
using DataProcessingBlocks.OnlineConnection;
using EDI.Constant;
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using OnlineDataProcessingsImportClass;

namespace TransactionImporter
{
    /// <summary>
    /// The QuickBooks Online part of the main window: sign in to a company, offer the online
    /// import types, and import rows into the company.
    /// </summary>
    public partial class TransactionImporter
    {
        #region Connect
        /// <summary>
        /// The sign-in button. It stays null until InitializeOnline runs, which OnHostChangedOnline
        /// checks for.
        /// </summary>
        private Button buttonConnectOnline;

        /// <summary>
        /// Adds the sign-in button, shown in place of "Open company file..." while QuickBooks
        /// Online is chosen.
        /// </summary>
        private void InitializeOnline()
        {
            // Takes the company-file button's location and size so both occupy the same spot and
            // only visibility decides which one shows. It starts hidden until a host change
            // selects QuickBooks Online.
            buttonConnectOnline = new Button
            {
                Name = "buttonConnectOnline",
                Text = "Sign in...",
                Location = buttonOpenCompanyFile.Location,
                Size = buttonOpenCompanyFile.Size,
                Visible = false
            };
            buttonConnectOnline.Click += buttonConnectOnline_Click;
            groupBoxConnect.Controls.Add(buttonConnectOnline);
        }

        /// <summary>
        /// With QuickBooks Online chosen the sign-in button shows instead of the company-file
        /// button.
        /// </summary>
        private void OnHostChangedOnline()
        {
            // A host change that arrives before InitializeOnline has created the button is
            // ignored, and both buttons keep their current visibility.
            if (buttonConnectOnline == null)
            {
                return;
            }
            // The two assignments use opposite values of the same flag, so exactly one of the two
            // buttons is visible afterwards.
            buttonConnectOnline.Visible = rdbQBOnlinebutton;
            buttonOpenCompanyFile.Visible = !rdbQBOnlinebutton;
        }

        /// <summary>
        /// The sign-in stand-in: asks for the company to connect to.
        /// </summary>
        private void buttonConnectOnline_Click(object sender, EventArgs e)
        {
            string company = AskSignInName("Sign in to QuickBooks Online", "Company:", "Sign in");
            // A null from the dialog (Cancel, or only blanks typed) ends here, and the current
            // connection state is left unchanged.
            if (company != null)
            {
                ConnectOnline(company);
            }
        }

        /// <summary>
        /// The sign-in stand-ins' dialog: asks for the name of what to connect to; null when it is
        /// cancelled or left empty.
        /// </summary>
        private string AskSignInName(string title, string prompt, string accept)
        {
            // The using block disposes the form and its controls after ShowDialog returns, because
            // a form shown modally is only hidden, not disposed, when it closes.
            using (Form signIn = new Form { Text = title, ClientSize = new System.Drawing.Size(360, 100), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
            {
                Label label = new Label { Text = prompt, Location = new System.Drawing.Point(12, 16), AutoSize = true };
                TextBox name = new TextBox { Location = new System.Drawing.Point(100, 12), Width = 248 };
                Button ok = new Button { Text = accept, DialogResult = DialogResult.OK, Location = new System.Drawing.Point(192, 60) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(273, 60) };
                signIn.Controls.AddRange(new Control[] { label, name, ok, cancel });
                // AcceptButton and CancelButton let Enter and Esc close the dialog as OK or
                // Cancel.
                signIn.AcceptButton = ok;
                signIn.CancelButton = cancel;
                // The text is trimmed before both the empty check and the return. Typing "  x  "
                // gives "x", while "   " gives null, the same as pressing Cancel.
                return signIn.ShowDialog(this) == DialogResult.OK && name.Text.Trim().Length > 0 ? name.Text.Trim() : null;
            }
        }

        /// <summary>
        /// Connects to a QuickBooks Online company: the company's name is its realm id. The
        /// connection is checked by reading the company information, then saved as the active
        /// connection (Ipp.xml, Connections.xml) and kept on CommonUtilities.
        /// </summary>
        public void ConnectOnline(string companyName)
        {
            QBOConnection connection = new QBOConnection();
            // The typed name becomes RealmID. Both tokens are new 32-character hex strings in Guid
            // "N" format, and the expiry is the current time.
            ConnectionDetails connectionDetails = new ConnectionDetails
            {
                RealmID = companyName,
                AccessToken = Guid.NewGuid().ToString("N"),
                RefreshToken = Guid.NewGuid().ToString("N"),
                ExpiryDate = DateTime.Now
            };
            // The check decrypts what it is given, as it does for a saved connection.
            connectionDetails = connection.validateConnectionDetails(connection.GetEncryptedConnectionDetails(connectionDetails)).Result;
            // A null result from the check means the connection failed. isOnlineConnected is set
            // to false even if an earlier company was connected, so imports are blocked until a
            // sign-in succeeds.
            if (connectionDetails == null)
            {
                isOnlineConnected = false;
                MessageBox.Show(this, "Could not connect to the QuickBooks Online company " + companyName + ".", MessageCodes.GetValue("ProductName"));
                return;
            }
            // The details returned by the save, not the validated ones, supply CountryVersion and
            // CompanyName below. The .Result call blocks the calling thread until the save
            // finishes.
            connectionDetails = connection.SaveConnectionDetailsToXml(connectionDetails, false).Result;
            // Stored on the shared CommonUtilities instance, so it holds the connected company's
            // country version.
            CommonUtilities.GetInstance().CountryVersion = connectionDetails.CountryVersion;
            isOnlineConnected = true;
            labelCompanyFile.Text = connectionDetails.CompanyName;
        }

        /// <summary>
        /// False, after telling the user, when QuickBooks Online is chosen and no company is
        /// connected.
        /// </summary>
        private bool CheckOnlineConnected()
        {
            // With the Desktop host chosen this always returns true, whatever isOnlineConnected
            // holds.
            if (rdbQBOnlinebutton && !isOnlineConnected)
            {
                MessageBox.Show(this, "Sign in to a QuickBooks Online company first.", MessageCodes.GetValue("ProductName"));
                return false;
            }
            return true;
        }
        #endregion

        #region Import
        /// <summary>
        /// Turns the rows into entries with the online import class of the type, then sends
        /// them. Runs inside backgroundWorkerProcessLoader.
        /// </summary>
        private string ImportOnlineRows(OnlineImportType importType, DataTable table)
        {
            // The import classes take the log directory by ref, so they receive this local copy.
            string logDirectory = CommonUtilities.GetInstance().logDirectoryPath;
            // List types use the CommonUtilities name lookups, keyed by FullyQualifiedName when it
            // is set and otherwise by Name or DisplayName. Transaction types use FindOnlineRecord
            // on DocNumber, so an entry without a DocNumber is always added.
            switch (importType)
            {
                case OnlineImportType.Class:
                    return SendOnlineEntries(ImportOnlineClassEntry.GetInstance().ImportOnlineClassData(table, ref logDirectory),
                        entry => entry.FullyQualifiedName ?? entry.Name,
                        async entry => (await CommonUtilities.GetClassDExistsInOnlineQBO(entry.FullyQualifiedName ?? entry.Name)).LastOrDefault(),
                        entry => entry.CreateQBOClass(entry),
                        (entry, found) => entry.UpdateQBOClass(entry, found.Id, found.SyncToken, found));
                case OnlineImportType.Customer:
                    return SendOnlineEntries(ImportOnlineCustomerEntry.GetInstance().ImportOnlinecustomerData(table, ref logDirectory),
                        entry => entry.FullyQualifiedName ?? entry.DisplayName,
                        async entry => (await CommonUtilities.GetCustomerExistsInOnlineQBO(entry.FullyQualifiedName ?? entry.DisplayName)).LastOrDefault(),
                        entry => entry.CreateQBOCustomer(entry),
                        (entry, found) => entry.UpdateQBOCustomer(entry, found.Id, found.SyncToken, found));
                case OnlineImportType.Vendor:
                    return SendOnlineEntries(ImportOnlineVendorEntry.GetInstance().ImportOnlineVendorData(table, ref logDirectory),
                        entry => entry.DisplayName,
                        async entry => (await CommonUtilities.GetVendorExistsInOnlineQBO(entry.DisplayName)).LastOrDefault(),
                        entry => entry.CreateQBOVendor(entry),
                        (entry, found) => entry.UpdateQBOVendor(entry, found.Id, found.SyncToken, found));
                case OnlineImportType.Employee:
                    return SendOnlineEntries(ImportOnlineEmployeeEntry.GetInstance().ImportOnlineEmplyeeData(table, ref logDirectory),
                        entry => entry.DisplayName,
                        async entry => (await CommonUtilities.GetEmployeeDetailsExistsInOnlineQBO(entry.DisplayName)).LastOrDefault(),
                        entry => entry.CreateQBOEmployee(entry),
                        (entry, found) => entry.UpdateQBOEmployee(entry, found.Id, found.SyncToken, found));
                case OnlineImportType.Budget:
                    return SendOnlineEntries(ImportOnlineBudgetEntry.GetInstance().ImportOnlineBudgetData(table, ref logDirectory),
                        entry => entry.BudgetName,
                        entry => FindOnlineRecord<Budget>("Name", entry.BudgetName),
                        entry => entry.CreateQBOBudget(entry),
                        (entry, found) => entry.UpdateQBOBudget(entry, found.Id, found.SyncToken, found));
                case OnlineImportType.BillPayment:
                    return SendOnlineEntries(ImportOnlineBillPaymenEntry.GetInstance().ImportOnlineBillPaymentData(table, ref logDirectory),
                        entry => entry.DocNumber,
                        entry => FindOnlineRecord<Intuit.Ipp.Data.BillPayment>("DocNumber", entry.DocNumber),
                        entry => entry.CreateQBOBillPayment(entry),
                        (entry, found) => entry.UpdateQBOBillPayment(entry, found.Id, found.SyncToken, found));
                // Attachments pass null for both lookup and update, so each entry is created even
                // with overwrite on. The type arguments are written out because TRecord appears
                // only in those two null arguments and cannot be inferred.
                case OnlineImportType.Attachment:
                    return SendOnlineEntries<OnlineAttachmentQBEntry, Attachable>(ImportOnlineAttachmentEntry.GetInstance().ImportOnlineAttachmentData(table, ref logDirectory),
                        entry => entry.FilePath,
                        null,
                        entry => entry.CreateQBOAttachment(entry),
                        null);
                case OnlineImportType.VendorCredit:
                    return SendOnlineEntries(ImportOnlineVendorCreditEntry.GetInstance().ImportOnlineVendorCreditData(table, ref logDirectory),
                        entry => entry.DocNumber,
                        entry => FindOnlineRecord<VendorCredit>("DocNumber", entry.DocNumber),
                        entry => entry.CreateQBOVendorCredit(entry),
                        (entry, found) => entry.UpdateQBOVendorCredit(entry, found.Id, found.SyncToken, found));
                case OnlineImportType.RefundReceipt:
                    return SendOnlineEntries(ImportOnlineRefundReceiptEntry.GetInstance().ImportOnlineRefundReceiptData(table, ref logDirectory),
                        entry => entry.DocNumber,
                        entry => FindOnlineRecord<Intuit.Ipp.Data.RefundReceipt>("DocNumber", entry.DocNumber),
                        entry => entry.CreateQBORefundReceipt(entry),
                        (entry, found) => entry.UpdateQBORefundReceipt(entry, found.Id, found.SyncToken, found));
                case OnlineImportType.RecurringTransaction:
                    // Recurring transactions work the same as attachments: no lookup and no
                    // update, so every entry is created, with explicit type arguments.
                    return SendOnlineEntries<OnlineRecurringQBEntry, RecurringTransaction>(ImportOnlineRecurringEntry.GetInstance().ImportOnlineRecurringData(table, ref logDirectory),
                        entry => entry.RecurringInfoRef.RecurringName,
                        null,
                        entry => entry.CreateQBORecurring(entry),
                        null);
                case OnlineImportType.ExchangeRate:
                    // Exchange rates are matched by SourceCurrencyCode. Their update receives only
                    // the entry, not the found record's Id or SyncToken.
                    return SendOnlineEntries(ImportOnlineExchangeRateEntry.GetInstance().ImportOnlineExchangeRateData(table, ref logDirectory),
                        entry => entry.SourceCurrencyCode,
                        entry => FindOnlineRecord<ExchangeRate>("SourceCurrencyCode", entry.SourceCurrencyCode),
                        entry => entry.CreateQBOExchangeRate(entry),
                        (entry, found) => entry.UpdateQBOExchangeRate(entry));
                case OnlineImportType.Items:
                    return SendOnlineEntries(ImportOnlineItemEntry.GetInstance().ImportOnlineItemData(table, ref logDirectory),
                        entry => entry.FullyQualifiedName ?? entry.Name,
                        async entry => (await CommonUtilities.GetItemExistsInOnlineQBO(entry.FullyQualifiedName ?? entry.Name)).LastOrDefault(),
                        entry => entry.CreateQBOItem(entry),
                        (entry, found) => entry.UpdateQBOItem(entry, found.Id, found.SyncToken, found));
                case OnlineImportType.Estimate:
                    return SendOnlineEntries(ImportOnlineEstimateEntry.GetInstance().ImportOnlineEstimateData(table, ref logDirectory),
                        entry => entry.DocNumber,
                        entry => FindOnlineRecord<Estimate>("DocNumber", entry.DocNumber),
                        entry => entry.CreateQBOEstimate(entry),
                        (entry, found) => entry.UpdateQBOEstimate(entry, found.Id, found.SyncToken, found));
                case OnlineImportType.Transfer:
                    // Transfers are matched by the entry's own Id. Failure lines name them by
                    // TxnDate and Amount, joined with a space.
                    return SendOnlineEntries(DataProcessingBlocks.OnlineDataProcessingsImportClass.ImportOnlineTransferEntry.GetInstance().ImportOnlineTransferData(table, ref logDirectory),
                        entry => entry.TxnDate + " " + entry.Amount,
                        entry => FindOnlineRecord<Transfer>("Id", entry.Id),
                        entry => entry.CreateQBOTransfer(entry),
                        (entry, found) => entry.UpdateQBOTransfer(entry, found.Id, found.SyncToken));
                case OnlineImportType.Deposit:
                    return SendOnlineEntries(ImportOnlineDepositEntry.GetInstance().ImportOnlineDepositData(table, ref logDirectory),
                        entry => entry.DocNumber,
                        entry => FindOnlineRecord<Deposit>("DocNumber", entry.DocNumber),
                        entry => entry.CreateQBODeposit(entry),
                        (entry, found) => entry.UpdateQBODeposit(entry, found.Id, found.SyncToken));
                case OnlineImportType.Payment:
                    return SendOnlineEntries(ImportOnlinePaymenEntry.GetInstance().ImportOnlinePaymentData(table, ref logDirectory),
                        entry => entry.DocNumber,
                        entry => FindOnlineRecord<Intuit.Ipp.Data.Payment>("DocNumber", entry.DocNumber),
                        entry => entry.CreateQBOPayment(entry),
                        (entry, found) => entry.UpdateQBOPayment(entry, found.Id, found.SyncToken));
                default:
                    // Any type without a case returns this message as the import result, and no
                    // rows are sent.
                    return "Importing " + importType + " into QuickBooks Online is not available.";
            }
        }

        /// <summary>
        /// The last record of type T whose field has the value, or null (also for no value).
        /// </summary>
        private static async Task<T> FindOnlineRecord<T>(string field, string value) where T : class
        {
            // A null or empty value returns null without querying. The caller then creates the
            // entry instead of updating one.
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            // When several records match, the last one in the query result is used.
            return (await CommonUtilities.QueryOnlineQBO<T>(field, value)).LastOrDefault();
        }

        /// <summary>
        /// Sends online entries: with overwrite set, a record the entry's lookup finds is updated
        /// with its Id and SyncToken; every other entry is added. The error of a refused entry
        /// comes from CommonUtilities.getError.
        /// </summary>
        private string SendOnlineEntries<T, TRecord>(IList<T> entries, Func<T, string> name, Func<T, Task<TRecord>> lookup, Func<T, Task<bool>> create, Func<T, TRecord, Task<bool>> update)
            where TRecord : class, IEntity
        {
            // A null list from the import class ends the import with this message and no counts.
            if (entries == null)
            {
                return "The import was stopped.";
            }
            CommonUtilities common = CommonUtilities.GetInstance();
            int added = 0, updated = 0, failed = 0, row = 0;
            StringBuilder failures = new StringBuilder();
            foreach (T entry in entries)
            {
                // Cancellation is checked before each entry. Entries after the break are neither
                // sent nor counted, so the summary covers only the entries processed.
                if (backgroundWorkerProcessLoader.CancellationPending)
                {
                    break;
                }
                row++;
                // Progress is the whole-number percentage of entries started. For example, row 3
                // of 8 gives 300 / 8 = 37. Count is at least 1 once inside the loop.
                backgroundWorkerProcessLoader.ReportProgress(row * 100 / entries.Count);
                // Cleared for each entry so a failure line never shows the message left by an
                // earlier entry.
                common.getError = string.Empty;
                bool sent;
                TRecord existing = null;
                try
                {
                    // The lookup runs only when overwrite is chosen and an update function is
                    // given; otherwise existing stays null and the entry is created.
                    // GetAwaiter().GetResult() blocks the worker thread and rethrows the task's
                    // own exception rather than an AggregateException.
                    existing = rdbuttonoverwrite && update != null ? lookup(entry).GetAwaiter().GetResult() : null;
                    sent = existing != null ? update(entry, existing).GetAwaiter().GetResult() : create(entry).GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    // An exception from lookup, create or update marks the entry as failed with
                    // the exception's message, and the loop goes on to the next entry.
                    common.getError = ex.Message;
                    sent = false;
                }
                if (!sent)
                {
                    failed++;
                    failures.AppendLine("Record " + row + " (" + name(entry) + "): " + common.getError.Trim());
                }
                else if (existing != null)
                {
                    // A non-null existing record means the update path was taken and it returned
                    // true.
                    updated++;
                }
                else
                {
                    added++;
                }
            }
            // The first line holds the counts, such as "2 added, 1 updated, 1 failed". It is
            // followed by one line per failure, in the form "Record 4 (name): message".
            return added + " added, " + updated + " updated, " + failed + " failed" + Environment.NewLine + failures;
        }
        #endregion
    }
}
