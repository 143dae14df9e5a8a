using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using EDI.Constant;
using Interop.QBXMLRP2Lib;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The settings, lookups, dialogs and validation texts of the transaction imports.
    /// </summary>
    public partial class CommonUtilities
    {
        #region Settings and state
        /// <summary>
        /// The QuickBooks product's major version, from the host query of the open company file.
        /// </summary>
        public string MajorVersion { get; set; } = "0";

        /// <summary>
        /// Leave referenced customers, items and other list records alone: they are neither
        /// looked up nor added while the rows are read.
        /// </summary>
        public bool SkipListFlag { get; set; }

        /// <summary>
        /// What an import does with a value it can not take: ask (AbortImport) or leave the line
        /// out (ExcludeError).
        /// </summary>
        public ImportErrorType ErrorHandlingType { get; set; } = ImportErrorType.AbortImport;

        /// <summary>
        /// Set while rows from a bank statement are only previewed, not imported: no list records
        /// are added then.
        /// </summary>
        public bool is_statement_preview { get; set; }

        /// <summary>
        /// Whether the rows come from a bank statement (see is_statement_preview); the check and
        /// credit card entries then leave BillableStatus off lines that name no customer.
        /// </summary>
        public bool IsStatementFeature()
        {
            return is_statement_preview;
        }

        /// <summary>
        /// Name, ListID and parent FullName of each inventory site added.
        /// </summary>
        public List<Tuple<string, string, string>> listParentWithChild { get; set; } = new List<Tuple<string, string, string>>();
        #endregion

        #region Dialogs
        /// <summary>
        /// Asks whether to skip a record whose reference is not in QuickBooks (Ignore) or to stop
        /// the import (Cancel). Shown on the main window's thread where one is open.
        /// </summary>
        public static DialogResult ShowMessagePopup(string message, MessageBoxIcon icon)
        {
            Form owner = Application.OpenForms["TransactionImporter"];
            Func<DialogResult> show = () =>
            {
                using (MessagesPopup popup = new MessagesPopup())
                {
                    popup.SetDialogBox(message, icon);
                    return popup.ShowDialog(owner);
                }
            };
            if (owner != null && owner.InvokeRequired)
            {
                return (DialogResult)owner.Invoke(show);
            }
            return show();
        }
        #endregion

        #region Transaction lookups
        /// <summary>
        /// The transactions of the type (Invoice, Bill ...) with the reference number: TxnID to
        /// TxnID; empty where none is found.
        /// </summary>
        public Hashtable CheckAndGetRefNoExistInQucikBookForApplyToInvoiceRef(string txnType, string refNumber, string companyFile)
        {
            XmlDocument request = NewQuery(txnType, out XmlElement query);
            query.AppendChild(request.CreateElement("RefNumber")).InnerText = refNumber;
            return FindTxnIDs(request, txnType, refNumber, companyFile);
        }

        /// <summary>
        /// The transactions of the type (CreditMemo) with the reference number whose customer is
        /// customerFullName: TxnID to TxnID; empty where none is found.
        /// </summary>
        public Hashtable CheckAndGetRefNoExistInQucikBookForSetCreditMemoRef(string txnType, string refNumber, string customerFullName, string companyFile)
        {
            XmlDocument request = NewQuery(txnType, out XmlElement query);
            query.AppendChild(request.CreateElement("EntityFilter")).AppendChild(request.CreateElement("FullName")).InnerText = customerFullName;
            XmlNode refNumberFilter = query.AppendChild(request.CreateElement("RefNumberFilter"));
            refNumberFilter.AppendChild(request.CreateElement("MatchCriterion")).InnerText = "StartsWith";
            refNumberFilter.AppendChild(request.CreateElement("RefNumber")).InnerText = refNumber;
            return FindTxnIDs(request, txnType, refNumber, companyFile);
        }

        private XmlDocument NewQuery(string txnType, out XmlElement query)
        {
            XmlDocument request = new XmlDocument();
            request.AppendChild(request.CreateXmlDeclaration("1.0", null, null));
            request.AppendChild(request.CreateProcessingInstruction("qbxml", "version=\"" + SuportedVersion + "\""));
            XmlElement messages = (XmlElement)request.AppendChild(request.CreateElement("QBXML")).AppendChild(request.CreateElement("QBXMLMsgsRq"));
            messages.SetAttribute("onError", "stopOnError");
            query = (XmlElement)messages.AppendChild(request.CreateElement(txnType + "QueryRq"));
            query.SetAttribute("requestID", "1");
            return request;
        }

        /// <summary>
        /// Sends the query in a new session on the company file and gathers the TxnIDs of the
        /// transactions whose RefNumber is refNumber.
        /// </summary>
        private Hashtable FindTxnIDs(XmlDocument request, string txnType, string refNumber, string companyFile)
        {
            Hashtable txnIDs = new Hashtable();
            string resp = string.Empty;
            try
            {
                QBRequestProcessor.EndSession(QBSessionTicket);
                QBSessionTicket = QBRequestProcessor.BeginSession(companyFile, QBFileMode.qbFileOpenDoNotCare);
                resp = QBRequestProcessor.ProcessRequest(QBSessionTicket, request.OuterXml);
            }
            catch (Exception ex)
            {
                WriteErrorLog(ex.Message);
                WriteErrorLog(ex.StackTrace);
                return txnIDs;
            }
            XmlDocument response = new XmlDocument();
            response.LoadXml(resp);
            foreach (XmlNode ret in response.SelectNodes("/QBXML/QBXMLMsgsRs/" + txnType + "QueryRs/" + txnType + "Ret"))
            {
                if (ret["TxnID"] != null && ret["RefNumber"] != null && string.Equals(ret["RefNumber"].InnerText.Trim(), refNumber.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    txnIDs[ret["TxnID"].InnerText] = ret["TxnID"].InnerText;
                }
            }
            return txnIDs;
        }
        #endregion

        #region Validation messages
        public string ValidMessageofBill(BillEntry entry)
        {
            return ValidMessage("Bill", entry);
        }

        public string ValidMessageofBuildAssembly(BuildAssemblyQBEntry entry)
        {
            return ValidMessage("Build assembly", entry);
        }

        public string ValidMessageofCharge(StatementChargesQBEntry entry)
        {
            return ValidMessage("Statement charge", entry);
        }

        public string ValidMessageofCheck(CheckModule.CheckEntry entry)
        {
            return ValidMessage("Check", entry);
        }

        public string ValidMessageofClearedStatus(ClearedStatusQBEntry entry)
        {
            return ValidMessage("Cleared status", entry);
        }

        public string ValidMessageofCreditCardCharge(CreditModule.CreditCardChargeEntry entry)
        {
            return ValidMessage("Credit card charge", entry);
        }

        public string ValidMessageofCreditCardCredit(CreditCardModule.CreditCardCreditEntry entry)
        {
            return ValidMessage("Credit card credit", entry);
        }

        public string ValidMessageofEstimate(EstimateQBEntry entry)
        {
            return ValidMessage("Estimate", entry);
        }

        public string ValidMessageofInventoryAdjustment(InventoryAdjustmentEntry entry)
        {
            return ValidMessage("Inventory adjustment", entry);
        }

        public string ValidMessageofInventorySite(InventorySiteQBEntry entry)
        {
            return ValidMessage("Inventory site", entry);
        }

        public string ValidMessageofInvoice(InvoiceQBEntry entry)
        {
            return ValidMessage("Invoice", entry);
        }

        public string ValidMessageofItemFixedAsset(ItemFixedAssetQBEntry entry)
        {
            return ValidMessage("Fixed asset item", entry);
        }

        public string ValidMessageofItemInventoryAssembly(ItemInventoryAssemblyQBEntry entry)
        {
            return ValidMessage("Inventory assembly item", entry);
        }

        public string ValidMessageofItemReceipt(ItemReceiptQBEntry entry)
        {
            return ValidMessage("Item receipt", entry);
        }

        public string ValidMessageofItemSubtotal(ItemSubtotalQBEntry entry)
        {
            return ValidMessage("Subtotal item", entry);
        }

        public string ValidMessageofJournal(JournalQBEntry entry)
        {
            return ValidMessage("Journal entry", entry);
        }

        public string ValidMessageofPurchaseOrder(PurchaseOrderQBEntry entry)
        {
            return ValidMessage("Purchase order", entry);
        }

        public string ValidMessageofSalesOrder(SalesOrderQBEntry entry)
        {
            return ValidMessage("Sales order", entry);
        }

        public string ValidMessageofSalesReceipt(SalesReceiptQBEntry entry)
        {
            return ValidMessage("Sales receipt", entry);
        }

        public string ValidMessageofTimeTracking(TimeTrackingAddEntry entry)
        {
            return ValidMessage("Time tracking", entry);
        }

        public string ValidMessageofTransferInventory(TransferInventoryQBEntry entry)
        {
            return ValidMessage("Inventory transfer", entry);
        }

        public string ValidMessageofVehicleMileage(VehicleMileageQBEntry entry)
        {
            return ValidMessage("Vehicle mileage", entry);
        }

        public string ValidateMessageOfBillPaymentCheck(BillPaymentCheckQBEntry entry)
        {
            return ValidMessage("Bill payment by check", entry);
        }

        public string ValidateMessageOfBillPaymentCreditCard(BillPaymentCreditCardQBEntry entry)
        {
            return ValidMessage("Bill payment by credit card", entry);
        }

        public string ValidateMessageOfCreditMemo(CreditMemoQBEntry entry)
        {
            return ValidMessage("Credit memo", entry);
        }

        public string ValidateMessageOfDeposit(DepositQBEntry entry)
        {
            return ValidMessage("Deposit", entry);
        }

        public string ValidateMessageOfReceivePayment(ReceivePaymentQBEntry entry)
        {
            return ValidMessage("Received payment", entry);
        }

        /// <summary>
        /// The text added where QuickBooks gave no answer to a qbXML file: the request sent.
        /// </summary>
        public string ValidMessageofqbXML(string requestXml)
        {
            return "The qbXML request could not be sent to QuickBooks. Request: " + requestXml;
        }
        #endregion
    }
}
