/*
 * Sends one imported row to the Xero accounting API, either as an invoice or as a manual journal,
 * and checks whether a record with the same invoice number or narration already exists there. Each
 * check method stores its result in the static TransactionImporter.refnoflag and in
 * CommonUtilities' existTxnId. The matching export method reads those two values when the
 * overwrite option (rdbuttonoverwrite) is on, so the check must run for a row before that row is
 * exported. Both exports load connection details through XeroConnectionInfo and block on every API
 * task. They report back through the returned bool and through xeroMessage and xeroTxnId on the
 * shared CommonUtilities instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using TransactionImporter;
using System.Xml.Serialization;
using Xero.NetStandard.OAuth2.Api;
using Xero.NetStandard.OAuth2.Client;
using Xero.NetStandard.OAuth2.Config;
using Xero.NetStandard.OAuth2.Model.Accounting;
using Xero.NetStandard.OAuth2.Token;
using System.Dynamic;
using System.Xml.Schema;
using System.Threading.Tasks;
using System.Windows.Forms;
using DataProcessingBlocks.XeroConnection;
using EDI.Constant;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds one invoice to send. The invoice property must be set before ExportToXeroAsync runs,
    /// because that method writes invoice.Type and reads invoice.LineItems.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("XeroInvoiceEntry", Namespace = "", IsNullable = false)]
    public class XeroInvoiceEntry
    {
        public Invoices invoices { get; set; }
        public Invoice invoice { get; set; }
        public bool itemflag = false;

        /// <summary>
        /// Fetches the invoices whose InvoiceNumber equals invoiceno. The found/not found answer is
        /// returned and also kept in refnoflag. The first match's InvoiceID, or Guid.Empty if it
        /// has none, goes into existTxnId so the export can update that invoice when overwriting.
        /// </summary>
        public async Task<bool> CheckAndGetRefNoExistsInXeroAsync( string invoiceno)
        {
            try
            {
                Invoices obj = new Invoices();
                XeroConnectionInfo conobj = new XeroConnectionInfo();
                XeroConnectionDetails details = await conobj.GetXeroConnectionDetailsFromXml();
                AccountingApi accounting = new AccountingApi();
                // The filter is built as text in the API's where syntax. For example, invoiceno
                // INV-001 gives InvoiceNumber == "INV-001".
                string invwhereCond = "InvoiceNumber == \"" + invoiceno + "\"";
                Task<Invoices> invoices = accounting.GetInvoicesAsync(details.AccessToken, details.TenantID, null, invwhereCond);
                invoices.Wait();
                obj = invoices.Result;
                // When several invoices share the number, only the first one's id is kept.
                if (obj._Invoices.Count > 0)
                {
                    TransactionImporter.TransactionImporter.refnoflag = true;
                    CommonUtilities.GetInstance().existTxnId = obj._Invoices[0].InvoiceID ?? Guid.Empty;
                }
                else
                {
                    CommonUtilities.GetInstance().existTxnId = Guid.Empty;
                    TransactionImporter.TransactionImporter.refnoflag = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.GetInstance().existTxnId = Guid.Empty;
                TransactionImporter.TransactionImporter.refnoflag = false;
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            // On an exception the flag and id are reset, so no value from the previous row is
            // returned.
            return TransactionImporter.TransactionImporter.refnoflag;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public async Task<bool> ExportToXeroAsync(string statusMessage, string requestText, int rowcount, string txnid)
        {
            string outputXMLStr = string.Empty;
            string errorresponse = string.Empty;
            Invoices resultAdd = new Invoices();
            bool reponseFlag = false;
            string filepath = System.Windows.Forms.Application.StartupPath + System.IO.Path.DirectorySeparatorChar + System.DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                if (filepath.Contains("Program Files (x86)"))
                {
                    filepath = filepath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filepath = filepath.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }
            Item itemcode = new Item();
            string lineitemcode = string.Empty;
            string filePath = string.Empty;
            try
            {
                // The import type picks the invoice direction. InvoiceCustomer makes a sales
                // invoice (ACCREC), and every other type makes a bill (ACCPAY). The text stored in
                // CommonUtilities.Type labels the row for the rest of the program.
                if (CommonUtilities.GetInstance().SelectedXeroImportType == XeroImportType.InvoiceCustomer)
                {
                    invoice.Type = Invoice.TypeEnum.ACCREC;
                    CommonUtilities.GetInstance().Type = "Account Receivable";
                }
                else
                {
                    invoice.Type = Invoice.TypeEnum.ACCPAY;
                    CommonUtilities.GetInstance().Type = "Account Payable";
                }
                XeroConnectionInfo conobj = new XeroConnectionInfo();
                XeroConnectionDetails details = await conobj.GetXeroConnectionDetailsFromXml();
                AccountingApi accounting = new AccountingApi();
                // All of the organisation's items are fetched once, so each line's code is checked
                // against this list instead of making one API call per line.
                Task<Items> itemscall = accounting.GetItemsAsync(details.AccessToken, details.TenantID, null);
                itemscall.Wait();
                Items obj = itemscall.Result;
                // Each line's item code is checked against the organisation's items; missing codes
                // are created before the invoice is sent.
                if (invoice.LineItems != null)
                {
                    foreach (LineItem lnitem in invoice.LineItems)
                    {
                        if (lnitem.ItemCode != null && lnitem.ItemCode != string.Empty)
                        {
                            lineitemcode = lnitem.ItemCode;
                            // The comparison ignores case, so "Widget" on a line matches an
                            // existing item "WIDGET". If the organisation has no items at all, the
                            // list is null, item stays null and the code is created.
                            Item item = obj._Items?.FirstOrDefault(s => s.Code.Equals(lineitemcode, StringComparison.InvariantCultureIgnoreCase));
                            if (item == null)
                            {
                                // The item sent to Xero carries only its Code.
                                itemcode.Code = lineitemcode;
                                Items addItem = new Items();
                                addItem._Items = new List<Item>();
                                addItem._Items.Add(itemcode);
                                accounting.CreateItemsAsync(details.AccessToken, details.TenantID, addItem).Wait();
                                obj._Items = obj._Items ?? new List<Item>();
                                // Adding the new code to the local list means a code that repeats
                                // on later lines is found there and is not created a second time.
                                // For example, two lines with "BOLT" cause one create call.
                                obj._Items.Add(new Item { Code = lineitemcode });
                            }
                        }
                    }
                }
                Invoices invoicesCollection = new Invoices();
                invoicesCollection._Invoices = new List<Xero.NetStandard.OAuth2.Model.Accounting.Invoice>();
                invoicesCollection._Invoices.Add(invoice);
                // Without overwrite, every row is created as a new invoice, even when the check
                // found an invoice with the same number.
                if (!TransactionImporter.TransactionImporter.rdbuttonoverwrite)
                {
                    Task<Xero.NetStandard.OAuth2.Model.Accounting.Invoices> responses = accounting.CreateInvoicesAsync(details.AccessToken, details.TenantID, invoicesCollection);
                    responses.Wait();
                    resultAdd = responses.Result;
                    if (resultAdd._Invoices.Count > 0)
                    {
                        txnid = resultAdd._Invoices[0].InvoiceID.ToString();
                        reponseFlag = true;
                    }
                    else
                    {
                        // This branch runs only when the returned list is empty.
                        statusMessage += "\n ";
                        statusMessage += "Xero returned no invoice.";
                        statusMessage += "\n ";
                        reponseFlag = false;
                    }
                }
                else
                {
                    // With overwrite, refnoflag and existTxnId decide between updating the found
                    // invoice and creating a new one. These hold whatever the most recent check
                    // left, so CheckAndGetRefNoExistsInXeroAsync has to run for this same row
                    // first.
                    if (TransactionImporter.TransactionImporter.refnoflag)
                    {
                        Task<Xero.NetStandard.OAuth2.Model.Accounting.Invoices> updateResponse = accounting.UpdateInvoiceAsync(details.AccessToken, details.TenantID, CommonUtilities.GetInstance().existTxnId, invoicesCollection);
                        updateResponse.Wait();
                        resultAdd = updateResponse.Result;
                        reponseFlag = true;
                    }
                    else
                    {
                        Task<Xero.NetStandard.OAuth2.Model.Accounting.Invoices> createResponse = accounting.CreateInvoicesAsync(details.AccessToken, details.TenantID, invoicesCollection);
                        createResponse.Wait();
                        resultAdd = createResponse.Result;
                        reponseFlag = true;
                    }
                    // Both overwrite branches set the flag to true before this point, and an empty
                    // result turns it back to false. The first returned invoice's id becomes the
                    // transaction id.
                    if (resultAdd._Invoices.Count > 0)
                    {
                        txnid = resultAdd._Invoices[0].InvoiceID.ToString();
                    }
                    else
                    {
                        statusMessage += "\n ";
                        statusMessage += "Xero returned no invoice.";
                        statusMessage += "\n ";
                        reponseFlag = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred because blocking with Wait wraps API
                // failures in an AggregateException, whose own message is generic. The detail then
                // goes into the status text, and the full message and stack trace go to the error
                // log.
                statusMessage += ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                statusMessage += "\n ";
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            // These shared fields carry the outcome back to the caller. If no invoice came back,
            // txnid still holds the value the caller passed in.
            CommonUtilities.GetInstance().xeroMessage = statusMessage;
            CommonUtilities.GetInstance().xeroTxnId = txnid;
            return reponseFlag;
        }
    }

    /// <summary>
    /// Holds one manual journal to send. The journal property must be set before ExportToXeroAsync,
    /// which wraps it in a one-element collection.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("XeroJournalEntry", Namespace = "", IsNullable = false)]
    public class XeroJournalEntry
    {
        public ManualJournal journal { get; set; }
        public ManualJournals jon { get; set; }

        /// <summary>
        /// Works the same way as the invoice check, but matches on Narration; for example,
        /// narration Payroll gives Narration == "Payroll". It sets refnoflag and existTxnId for the
        /// journal export and resets both to false and Guid.Empty if the call fails.
        /// </summary>
        public async Task<bool> CheckAndGetNameExistsInXeroAsync(string narration)
        {
            try
            {
                ManualJournals item = new ManualJournals();
                XeroConnectionInfo conobj = new XeroConnectionInfo();
                XeroConnectionDetails details = await conobj.GetXeroConnectionDetailsFromXml();
                AccountingApi accounting = new AccountingApi();
                string jounwhereCond = "Narration == \"" + narration + "\"";
                Task<ManualJournals> journals = accounting.GetManualJournalsAsync(details.AccessToken, details.TenantID,null, jounwhereCond);
                journals.Wait();
                item = journals.Result;
                // When several journals share the narration, only the first one's ManualJournalID
                // is kept.
                if (item._ManualJournals.Count > 0)
                {
                    TransactionImporter.TransactionImporter.refnoflag = true;
                    CommonUtilities.GetInstance().existTxnId = item._ManualJournals[0].ManualJournalID ?? Guid.Empty;
                }
                else
                {
                    CommonUtilities.GetInstance().existTxnId = Guid.Empty;
                    TransactionImporter.TransactionImporter.refnoflag = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.GetInstance().existTxnId = Guid.Empty;
                TransactionImporter.TransactionImporter.refnoflag = false;
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            return TransactionImporter.TransactionImporter.refnoflag;
        }

        /// <summary>
        /// The parameter order differs from the invoice export: txnid comes before rowcount. The
        /// method returns true when Xero sends back at least one journal.
        /// </summary>
        public async Task<bool> ExportToXeroAsync(string statusMessage, string requestText, string txnid, int rowcount)
        {
            bool reponseFlag = false;
            ManualJournals resultAdd = new ManualJournals();
            XeroJournalEntry xeroJournal = new XeroJournalEntry();
            string filepath = Application.StartupPath + System.IO.Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                if (filepath.Contains("Program Files (x86)"))
                {
                    filepath = filepath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filepath = filepath.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }
            string filePath = string.Empty;
            string filePath1 = string.Empty;
            try
            {
                XeroConnectionInfo conobj = new XeroConnectionInfo();
                XeroConnectionDetails details = await conobj.GetXeroConnectionDetailsFromXml();
                AccountingApi accounting = new AccountingApi();
                // Labels the row as a journal on the shared instance, so it is set even if a later
                // call fails.
                CommonUtilities.GetInstance().Type = "Journal";

                ManualJournals journals = new ManualJournals();
                journals._ManualJournals = new List<Xero.NetStandard.OAuth2.Model.Accounting.ManualJournal>();
                journals._ManualJournals.Add(journal);
                // Without overwrite, every row is created as a new manual journal, whatever the
                // narration check found.
                if (!TransactionImporter.TransactionImporter.rdbuttonoverwrite)
                {
                    Task<ManualJournals> responses = accounting.CreateManualJournalsAsync(details.AccessToken, details.TenantID, journals);
                    responses.Wait();
                    resultAdd = responses.Result;                   
                    if (resultAdd._ManualJournals.Count > 0)
                    {
                        txnid = resultAdd._ManualJournals[0].ManualJournalID.ToString();
                        reponseFlag = true;
                    }
                    else
                    {
                        statusMessage += "\n ";
                        statusMessage += "Xero returned no manual journal.";
                        statusMessage += "\n ";
                        reponseFlag = false;
                    }
                }
                else
                {
                    // With overwrite, the values left by CheckAndGetNameExistsInXeroAsync choose
                    // between updating the journal with id existTxnId and creating a new one. The
                    // check therefore has to run for this row first.
                    if (TransactionImporter.TransactionImporter.refnoflag)
                    {
                        Task<ManualJournals> updateResponse = accounting.UpdateManualJournalAsync(details.AccessToken, details.TenantID, CommonUtilities.GetInstance().existTxnId, journals);
                        updateResponse.Wait();
                        resultAdd = updateResponse.Result;
                        reponseFlag = true;
                    }
                    else
                    {
                        Task<ManualJournals> createResponse = accounting.CreateManualJournalsAsync(details.AccessToken, details.TenantID, journals);
                        createResponse.Wait();
                        resultAdd = createResponse.Result;
                        reponseFlag = true;
                    }
                    // Both overwrite branches set the flag to true first, and an empty result
                    // turns it back to false. The first returned journal's id becomes the
                    // transaction id.
                    if (resultAdd._ManualJournals.Count > 0)
                    {
                        txnid = resultAdd._ManualJournals[0].ManualJournalID.ToString();
                    }
                    else
                    {
                        statusMessage += "\n ";
                        statusMessage += "Xero returned no manual journal.";
                        statusMessage += "\n ";
                        reponseFlag = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the invoice export, this catch only writes the exception to the error
                // log. statusMessage keeps whatever text it had before the failure.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            CommonUtilities.GetInstance().xeroMessage = statusMessage;
            CommonUtilities.GetInstance().xeroTxnId = txnid;
            // The result is stored in the static testFlag before being returned, so other code can
            // read the last journal outcome without the returned task.
            TransactionImporter.TransactionImporter.testFlag = reponseFlag;
            return TransactionImporter.TransactionImporter.testFlag;
        }
    }
}
