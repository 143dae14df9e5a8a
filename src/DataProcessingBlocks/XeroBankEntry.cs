/*
 * Looks up and writes Xero bank transactions through the Xero accounting API, using connection
 * details read by XeroConnectionInfo. CheckAndGetNameExistsInXeroAsync records in shared state
 * whether a transaction for a bank account code exists, by setting TransactionImporter.refnoflag
 * and CommonUtilities.existTxnId. ExportToXeroAsync sends the bank property either as a new
 * transaction or, in overwrite mode with refnoflag set, as an update of existTxnId. The check must
 * therefore run before the export for an update to target the right record. Results come back
 * through CommonUtilities fields, not through the parameters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xero.NetStandard.OAuth2.Api;
using Xero.NetStandard.OAuth2.Model.Accounting;
using DataProcessingBlocks.XeroConnection;
using System.Threading.Tasks;

namespace DataProcessingBlocks
{
    [XmlRoot("XeroBankEntry", Namespace = "", IsNullable = false)]
    public class XeroBankEntry
    {
        public XeroBankEntry()
        { }
        /// <summary>
        /// The transaction ExportToXeroAsync sends; it must be set before that call.
        /// </summary>
        public BankTransaction bank { get; set; }
        public BankTransactions banks { get; set; }
        /// <summary>
        /// Returns refnoflag after setting it; the value also stays in the static field, where
        /// ExportToXeroAsync reads it.
        /// </summary>
        public async Task<bool> CheckAndGetNameExistsInXeroAsync(string bankname)
        {

            try
            {

                BankTransactions banks = new BankTransactions();
                XeroConnectionInfo xero = new XeroConnectionInfo();
                XeroConnectionDetails xeroConnection = await xero.GetXeroConnectionDetailsFromXml();
                var api = new AccountingApi();
                
                // The filter compares the bank account Code with the argument, which is placed
                // between quotes as given, for example BankAccount.Code == "ABC".
                string whereCondition = "BankAccount.Code == \"" + bankname + "\"";
                var response = api.GetBankTransactionsAsync((string)xeroConnection.AccessToken, (string)xeroConnection.TenantID, null, whereCondition);

                // Wait blocks until the API call completes; an API failure surfaces as an
                // exception handled by the catch below.
                response.Wait();

                banks = response.Result;

                if (banks._BankTransactions.Count > 0)
                {
                    TransactionImporter.TransactionImporter.refnoflag = true;
                    // Only the first match is kept; a null BankTransactionID becomes Guid.Empty.
                    CommonUtilities.GetInstance().existTxnId = banks._BankTransactions[0].BankTransactionID ?? Guid.Empty;
                }

                else
                {
                    // new Guid() equals Guid.Empty, so both no match and an error leave an empty
                    // id with the flag false.
                    CommonUtilities.GetInstance().existTxnId = new Guid();
                    TransactionImporter.TransactionImporter.refnoflag = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                CommonUtilities.GetInstance().existTxnId = new Guid();
                TransactionImporter.TransactionImporter.refnoflag = false;
            }
            return TransactionImporter.TransactionImporter.refnoflag;
        }


      
        /// <summary>
        /// All four parameters are passed by value, so assignments to them never reach the caller.
        /// statusMessage is cleared at the start, and the outcome is published to xeroMessage,
        /// xeroTxnId and xeroBankAccountTxnId.
        /// </summary>
        public async Task<bool> ExportToXeroAsync(string statusMessage, string requestText, int rowcount, string txnid, string accountid)
        {
            bool reponseFlag = false;

            statusMessage = string.Empty;
            BankTransactions response = new BankTransactions();
            //Geting created filepath path           

            string path = Application.StartupPath + System.IO.Path.DirectorySeparatorChar + System.DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                if (path.Contains("Program Files (x86)"))
                {
                    path = path.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    path = path.Replace("Program Files", "ProgramData");
                }
            }
            catch
            { }
            string sXMLBuffer = string.Empty;
            string envelope = string.Empty;
            try
            {
                CommonUtilities.GetInstance().Type = "Bank";
                XeroConnectionInfo xero = new XeroConnectionInfo();
                XeroConnectionDetails xeroConnection = await xero.GetXeroConnectionDetailsFromXml();
                var api = new AccountingApi();

                BankTransactions banks = new BankTransactions();

                // The single transaction is wrapped in a list because the create and update calls
                // take a BankTransactions batch.
                banks._BankTransactions = new List<BankTransaction> { };
                banks._BankTransactions.Add(bank);
                // Without overwrite, every entry is created as a new transaction, and success
                // requires the response to contain at least one transaction.
                if (TransactionImporter.TransactionImporter.rdbuttonoverwrite == false)
                {
                    var response1 = api.CreateBankTransactionsAsync((string)xeroConnection.AccessToken, (string)xeroConnection.TenantID, banks);
                    response1.Wait();

                    response = response1.Result;
                    if (response._BankTransactions.Count > 0)
                    {
                        txnid = response._BankTransactions[0].BankTransactionID.ToString();
                        accountid = response._BankTransactions[0].BankAccount.AccountID.ToString();
                          reponseFlag = true;
                    }
                    else
                    {
                        statusMessage = statusMessage + "\n ";
                        statusMessage = statusMessage + "Xero returned no bank transaction.";
                        statusMessage = statusMessage + "\n ";
                        reponseFlag = false;
                    }
                }
                else if (TransactionImporter.TransactionImporter.rdbuttonoverwrite == true)
                {
                    // With overwrite, refnoflag and existTxnId from the last
                    // CheckAndGetNameExistsInXeroAsync call decide between updating that
                    // transaction and creating a new one.
                    if (TransactionImporter.TransactionImporter.refnoflag == true )
                    {
                        var response2 = api.UpdateBankTransactionAsync((string)xeroConnection.AccessToken, (string)xeroConnection.TenantID, CommonUtilities.GetInstance().existTxnId, banks);
                        response2.Wait();

                        response = response2.Result;
                        reponseFlag = true;
                    }
                    else
                    {
                        var response1 = api.CreateBankTransactionsAsync((string)xeroConnection.AccessToken, (string)xeroConnection.TenantID, banks);
                        response1.Wait();

                        response = response1.Result;
                        reponseFlag = true;
                    }

                    // The flag set by either call is cleared again when the response holds no
                    // transaction.
                    if (response._BankTransactions != null && response._BankTransactions.Count > 0)
                    {
                        txnid = response._BankTransactions[0].BankTransactionID.ToString();
                        accountid = response._BankTransactions[0].BankAccount.AccountID.ToString();
                        
                        
                    }
                    else
                    {
                        statusMessage = statusMessage + "\n ";
                        statusMessage = statusMessage + "Xero returned no bank transaction.";
                        statusMessage = statusMessage + "\n ";
                        reponseFlag = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged; reponseFlag keeps the value it had when the
                // exception was thrown.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            // These fields are written even on failure: an empty message and unchanged txnid and
            // accountid arguments when no transaction came back.
            CommonUtilities.GetInstance().xeroMessage = statusMessage; 
            CommonUtilities.GetInstance().xeroTxnId = txnid; 
            CommonUtilities.GetInstance().xeroBankAccountTxnId = accountid;
            
            return reponseFlag;
        }
    }
}
