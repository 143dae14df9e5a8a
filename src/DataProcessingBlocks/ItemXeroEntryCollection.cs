/*
 * Holds one inventory item's code, description, and purchase and sales details, and sends it to
 * the Xero accounting API, either creating a new item or updating an existing one. The lookup
 * method queries Xero by item code and records its outcome in shared static state:
 * TransactionImporter.refnoflag and CommonUtilities existTxnId. The export method reads that
 * state, along with TransactionImporter.rdbuttonoverwrite, to choose between update and create.
 * For an overwrite to update the right item, the lookup for the same code must therefore run
 * first. The export outcome is published through TransactionImporter.testFlag and the
 * CommonUtilities xeroMessage and xeroTxnId fields.
 */
namespace DataProcessingBlocks
{
    using System.Xml.Serialization;
    using Xero.NetStandard.OAuth2.Model.Accounting;
    using Xero.NetStandard.OAuth2.Api;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.IO;
    using DataProcessingBlocks.XeroConnection;
    using System.Collections.Generic;
    using Xero.NetStandard.OAuth2.Model.Accounting;
    using System;

    /// <summary>
    /// Instances serialize under an element named ItemXeroEntry with no XML namespace.
    /// </summary>
    [XmlRootAttribute("ItemXeroEntry", Namespace = "", IsNullable = false)]
    public class ItemXeroEntry
    {
        private string m_Code;
        private string m_Description;
        /// <summary>
        /// Both detail objects start as empty Purchase instances rather than null, so the export's
        /// null checks pass and send them unless a caller assigns null.
        /// </summary>
        private Xero.NetStandard.OAuth2.Model.Accounting.Purchase m_PurchaseDetails = new Purchase();
        private Xero.NetStandard.OAuth2.Model.Accounting.Purchase m_SalesDetails = new Purchase();
        public ItemXeroEntry() { }

        public string Code
        {
            get
            {
                return this.m_Code;
            }
            set
            {
                this.m_Code = value;
            }
        }
        public string Description
        {
            get
            {
                return this.m_Description;
            }
            set
            {
                this.m_Description = value;
            }
        }

        public Xero.NetStandard.OAuth2.Model.Accounting.Purchase PurchaseDetails
        {
            get
            {
                return this.m_PurchaseDetails;
            }
            set
            {
                this.m_PurchaseDetails = value;
            }
        }
        public Xero.NetStandard.OAuth2.Model.Accounting.Purchase SalesDetails
        {
            get
            {
                return this.m_SalesDetails;
            }
            set
            {
                this.m_SalesDetails = value;
            }
        }

        /// <summary>
        /// Returns true when Xero holds at least one item with exactly this code, and leaves that
        /// item's ID in CommonUtilities existTxnId for a later overwrite.
        /// </summary>
        public async Task<bool> CheckAndGetNameExistsInXeroAsync(string itemcode)
        {
            try
            {

                Items xeroResultVal = new Items();
                XeroConnectionInfo xero = new XeroConnectionInfo();
                XeroConnectionDetails xeroConnectionDetails = await xero.GetXeroConnectionDetailsFromXml();
                AccountingApi accountingApi = new AccountingApi();
                // Builds a Xero where-filter, so itemcode A1 becomes the text Code == "A1", quotes
                // included.
                string code = "Code == " + "\"" + itemcode + "\"";

                // The request task is blocked on with Wait, and its Result is read, instead of
                // being awaited. A failure then surfaces as an AggregateException, which the catch
                // below handles.
                var contact = accountingApi.GetItemsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, null, code, null, null);
                contact.Wait();
                xeroResultVal = contact.Result;


                // Only the first match is used. If its ItemID is null, the flag is still set true
                // but the stored ID is Guid.Empty.
                if (xeroResultVal._Items.Count > 0)
                {
                    TransactionImporter.TransactionImporter.refnoflag = true;
                    CommonUtilities.GetInstance().existTxnId = xeroResultVal._Items[0].ItemID ?? Guid.Empty;
                }
                else
                {

                    CommonUtilities.GetInstance().existTxnId = Guid.Empty;
                    TransactionImporter.TransactionImporter.refnoflag = false;
                }
            }
            catch (System.Exception ex)
            {
                CommonUtilities.GetInstance().existTxnId = Guid.Empty;
                TransactionImporter.TransactionImporter.refnoflag = false;
                CommonUtilities.WriteErrorLog(ex.Message);
            }

            // If the lookup throws, the error is logged and the flag and id are reset, so no
            // value from an earlier call is returned.
            return TransactionImporter.TransactionImporter.refnoflag;

        }

        /// <summary>
        /// The statusMessage and txnid parameters are copies, so their final values reach callers
        /// only through the CommonUtilities fields written at the end. The bool result is testFlag.
        /// </summary>
        public async Task<bool> ExportToXeroAsync(string statusMessage, string requestText, int rowcount, string txnid)
        {
            Items xeroResult = new Items();
            string tmpPath = System.Windows.Forms.Application.StartupPath + System.IO.Path.DirectorySeparatorChar + System.DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                // The "(x86)" form is checked first, because replacing plain "Program Files" would
                // leave " (x86)" behind. For example, C:\Program Files (x86)\App\123.xml becomes
                // C:\ProgramData\App\123.xml.
                if (tmpPath.Contains("Program Files (x86)"))
                {
                    tmpPath = tmpPath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                    tmpPath = tmpPath.Replace("Program Files", "ProgramData");
            }
            catch
            {

            }
            ItemXeroEntry xeroentry = new ItemXeroEntry();
            Item itemset = new Item();
            Xero.NetStandard.OAuth2.Model.Accounting.Items xeroitems = new Xero.NetStandard.OAuth2.Model.Accounting.Items();
            // Only empty strings are skipped. A null Code or Description passes the check and is
            // copied, which matches the Item default anyway.
            if (this.Code != string.Empty)
            {
                itemset.Code = this.Code;
            }
            if (this.Description != string.Empty)
            {
                itemset.Description = this.Description;
            }
            if (this.PurchaseDetails != null)
            {
                itemset.PurchaseDetails = this.PurchaseDetails;
            }
            if (this.SalesDetails != null)
            {
                itemset.SalesDetails = this.SalesDetails;
            }

            // The API takes a collection, so the single item is wrapped in a one-element list.
            Xero.NetStandard.OAuth2.Model.Accounting.Items xeroItems = new Xero.NetStandard.OAuth2.Model.Accounting.Items();
            xeroItems._Items = new List<Item>();
            xeroItems._Items.Add(itemset);

            string xmlbody = string.Empty;
            string responseText = string.Empty;

            // The flag starts as success, and each failure branch below clears it. Its final value
            // is therefore the export result.
            TransactionImporter.TransactionImporter.testFlag = true;
            try
            {
                XeroConnectionInfo xero = new XeroConnectionInfo();
                XeroConnectionDetails xeroConnectionDetails = await xero.GetXeroConnectionDetailsFromXml();
                AccountingApi accountingApi = new AccountingApi();
                CommonUtilities.GetInstance().Type = "Item";

                // Without overwrite, a create request is always sent, whatever an earlier lookup
                // found.
                if (TransactionImporter.TransactionImporter.rdbuttonoverwrite == false)
                {
                    {
                        var contact = accountingApi.CreateItemsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, xeroItems, null, null);
                        contact.Wait();
                        xeroResult = contact.Result;

                        if (xeroResult._Items.Count > 0)
                        {
                            // ItemID is a nullable Guid, so a missing ID turns into an empty
                            // string here rather than an error.
                            txnid = xeroResult._Items[0].ItemID.ToString();
                        }
                        else
                        {
                            statusMessage += "\n ";
                            statusMessage += "Xero returned no item.";
                            statusMessage += "\n ";
                            TransactionImporter.TransactionImporter.testFlag = false;
                        }

                    }

                }

                // In overwrite mode, the lookup result decides the call: a match is updated in
                // place, and no match leads to a create.
                if (TransactionImporter.TransactionImporter.rdbuttonoverwrite == true)
                {
                    if (TransactionImporter.TransactionImporter.refnoflag == true)
                    {
                        // The target ID comes from the most recent
                        // CheckAndGetNameExistsInXeroAsync call. That call must have used this
                        // item's code, or a different item would be overwritten.
                        var contact = accountingApi.UpdateItemAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, CommonUtilities.GetInstance().existTxnId, xeroItems, null);
                        contact.Wait();
                        xeroResult = contact.Result;
                    }
                    else
                    {
                        var contact = accountingApi.CreateItemsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, xeroItems, null, null);
                        contact.Wait();
                        xeroResult = contact.Result;
                    }

                    if (xeroResult._Items.Count > 0)
                    {
                        txnid = xeroResult._Items[0].ItemID.ToString();
                    }
                    else
                    {
                        statusMessage += "\n ";
                        statusMessage += "Xero returned no item.";
                        statusMessage += "\n ";
                        TransactionImporter.TransactionImporter.testFlag = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Connection or API failures are logged and do not propagate. The message and ID
                // below are still stored, and the export reports failure.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                TransactionImporter.TransactionImporter.testFlag = false;
            }

            // These are stored even after a failure, so callers always see the latest message and
            // ID.
            CommonUtilities.GetInstance().xeroMessage = statusMessage;
            CommonUtilities.GetInstance().xeroTxnId = txnid;
            return TransactionImporter.TransactionImporter.testFlag;
        }
    }
    /// <summary>
    /// Adds no members of its own. Collection&lt;T&gt; supplies indexing, Add and Remove for a list
    /// of entries.
    /// </summary>
    public class ItemXeroEntryCollection : System.Collections.ObjectModel.Collection<ItemXeroEntry>
    {
    }
}
