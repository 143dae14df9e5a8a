/*
 * Fetches every record of one qbXML query type from a QuickBooks company file and returns the
 * replies joined into one qbXML response string. GetListFromQuickBook builds each request, then
 * opens a session or reuses one held on the shared CommonUtilities instance, and sends the request
 * through its QBRequestProcessor. It saves copies of the request and reply in the log directory
 * and appends the reply text to a builder. Customer, vendor and three item queries are paged 500
 * records at a time with an iterator; every other type ends the loop after its first parsed reply.
 * The static process field is read on each pass, and IsDropdownListing turns off progress reports
 * to the importer form's background worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using Streams;

namespace Streams
{
    public partial class QBCommonUtilities
    {
        /// <summary>
        /// Checked at the top of each loop pass: any value other than "Quit" lets the next request
        /// go out. GetListFromQuickBook resets it to "Continue" on entry, so a "Quit" set before
        /// the call is overwritten. Only a "Quit" set while the call is running cancels it.
        /// </summary>
        public static string process = "Continue";

        /// <summary>
        /// When true, GetListFromQuickBook sends no progress reports to the importer's background
        /// worker, and for non-paged types it also skips the 100 ms pause before that report. The
        /// fetched data does not depend on it.
        /// </summary>
        public static bool IsDropdownListing = false;

        /// <summary>
        /// Method to call the query methods with the specified parameters.
        /// </summary>
        /// <param name="TransTypeReq"></param>
        /// <param name="QBFileName"></param>
        /// <returns>The requested datas.</returns>
        public static string GetListFromQuickBook(string TransTypeReq,string QBFileName)
        {
            // Holds the joined reply text across all pages and is returned as is, so an empty
            // builder becomes an empty string for the caller.
            StringBuilder resultRspXml = new StringBuilder();

            // Page counter sent as the requestID attribute and used as the suffix of the saved log
            // files. It starts at "1", grows by one for each page after the first, and is set back
            // to "1" when the last page has been read, so the closing Stop request goes out as
            // request 1.
            String requestID = "1";
            // Page size for the five paged types. The progress arithmetic below uses the literal
            // 500 rather than this value, so the two must change together.
            String MaxReturned = "500";
            // The iterator moves from Start to Continue to Stop. A Start request opens the session
            // and the iterator, Continue requests fetch the next pages by iteratorID, and a Stop
            // request closes the iterator. A Stop reply is not saved to the log directory, and
            // when it reports nothing remaining it is not appended either.
            String iterator = "Start";
            // Drives the loop: the loop keeps running while this parses to zero or more. Starting
            // at "1" guarantees a first pass, and every ending path stores "-1".
            String remainCount = "1";
            String iteratorID = "";
            // Both are set from the first paged reply: TotalCounts is the estimated page count and
            // ProgressVal the percentage each reply adds.
            int TotalCounts = 0;
            int ProgressVal = 0;

            // Cancellation from a previous call must not stop this one, so the flag is cleared
            // before the loop.
            process = "Continue";
            // Multiplies ProgressVal to give the reported percentage. It rises once for every
            // paged reply, including the reply to the Stop request.
            int updateProg = 1;

            // The importer form must be open under the name "TransactionImporter". If it is not,
            // the indexer gives null and this line throws before any request is sent, even when
            // IsDropdownListing means the worker would never be used.
            System.ComponentModel.BackgroundWorker BGWorker = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            string strlog1 = string.Empty;
            strlog1 = "\r\n------------------------------------- ";
            strlog1 = strlog1 + "\r\nSTART  :  GetListFromQuickBook";
            // The START and END markers bracket this call in both the invoice and receive-payment
            // error logs, and most errors below are written to the same pair.
            DataProcessingBlocks.CommonUtilities.GetInstance().writeInvoiceErrorLog(strlog1);
            DataProcessingBlocks.CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strlog1);

            // Earlier ExportRequest and ExportResponse files are deleted so that the saved copies
            // describe only this call. The match ignores case and tests the full path that
            // Directory.GetFiles returns. When no log directory is set, the cleanup is skipped.
            String Reqname = "ExportRequest";
            String Resname = "ExportResponse";
            String logDirectory = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
            if (logDirectory != null && logDirectory != string.Empty)
            {
                string[] logFiles = Directory.GetFiles(logDirectory);
                for (int i = 0; i < logFiles.Length; i++)
                {
                    string logFile = logFiles[i];
                    if (logFile.ToUpper().Contains(Reqname.ToUpper()))
                    {
                        File.Delete(logFile);
                    }
                    if (logFile.ToUpper().Contains(Resname.ToUpper()))
                    {
                        File.Delete(logFile);
                    }
                }
            }

            // i is never changed, so this works as a while loop on remainCount being zero or more.
            // A page with records left stores its remaining count, for example "700". A last page
            // stores "0", so one more pass sends the Stop request. That Stop reply, an error or a
            // cancel stores "-1", which ends the loop.
            for (int i = 00; i <= Convert.ToInt32(remainCount); )
            {
                try
                {
                    // Any value other than "Quit" lets this pass build and send a request; "Quit"
                    // goes to the cancel branch at the bottom instead.
                    if (process != "Quit")
                    {
                        string result = string.Empty;
                        string resultReqXml = string.Empty;
                        // Builds a new envelope on each pass: the XML declaration, the qbxml
                        // processing instruction carrying SuportedVersion, QBXML, QBXMLMsgsRq with
                        // onError set to stopOnError, and one query element named exactly
                        // TransTypeReq.
                        XmlDocument inputQBXMLReqDoc = new XmlDocument();
                        inputQBXMLReqDoc.AppendChild(inputQBXMLReqDoc.CreateXmlDeclaration("1.0", null, null));
                        inputQBXMLReqDoc.AppendChild(inputQBXMLReqDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
                        XmlElement qbXML = inputQBXMLReqDoc.CreateElement("QBXML");
                        inputQBXMLReqDoc.AppendChild(qbXML);
                        XmlElement qbXMLMsgsRq = inputQBXMLReqDoc.CreateElement("QBXMLMsgsRq");
                        qbXML.AppendChild(qbXMLMsgsRq);
                        qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
                        XmlElement xmlResItemQuery = inputQBXMLReqDoc.CreateElement(TransTypeReq);
                        qbXMLMsgsRq.AppendChild(xmlResItemQuery);

                        // Only these five types are paged. Only they get requestID and iterator
                        // here and MaxReturned below, and only their replies are read for
                        // iteratorRemainingCount. Adding a paged type means changing all three
                        // identical tests.
                        if (TransTypeReq == "CustomerQueryRq" || TransTypeReq == "VendorQueryRq" || TransTypeReq == "ItemInventoryQueryRq" || TransTypeReq == "ItemNonInventoryQueryRq" || TransTypeReq == "ItemServiceQueryRq")
                        {
                            xmlResItemQuery.SetAttribute("requestID", requestID);
                            xmlResItemQuery.SetAttribute("iterator", iterator);
                        }
                        // Non-paged types keep iterator at "Start", so only Continue and Stop
                        // requests of paged types carry an iteratorID.
                        if (iterator != "Start")
                        {
                            xmlResItemQuery.SetAttribute("iteratorID", iteratorID);
                        }

                        // Children appear in the order they are appended. MaxReturned is added
                        // before the switch below adds OwnerID, so it comes first inside the query
                        // element.
                        if (TransTypeReq == "CustomerQueryRq" || TransTypeReq == "VendorQueryRq" || TransTypeReq == "ItemInventoryQueryRq" || TransTypeReq == "ItemNonInventoryQueryRq" || TransTypeReq == "ItemServiceQueryRq")
                        {
                            XmlElement qbMaxReturned = inputQBXMLReqDoc.CreateElement("MaxReturned");
                            xmlResItemQuery.AppendChild(qbMaxReturned).InnerText = MaxReturned;
                        }



                        // Adds options for each type. IncludeLineItems and IncludeLinkedTxns are
                        // set to "1" and OwnerID to "0" where listed. A TransTypeReq not named in
                        // any case gets no extra children and is still sent.
                        switch (TransTypeReq)
                        {
                            case "EstimateQueryRq":

                                XmlElement IncludeLineItemEstimate = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(IncludeLineItemEstimate).InnerText = "1";


                                XmlElement qbOwnerIDEstimate = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDEstimate).InnerText = "0";
                                break;


                            case "SalesOrderQueryRq":
                                XmlElement IncludeLineItemSalesOrder = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(IncludeLineItemSalesOrder).InnerText = "1";

                                XmlElement qbOwnerIDSalesOrder = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDSalesOrder).InnerText = "0";
                                break;


                            case "InvoiceQueryRq":
                                XmlElement IncludeLineItemInvoice = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(IncludeLineItemInvoice).InnerText = "1";

                                XmlElement qbIncludeLinkedTxnsInvoice = inputQBXMLReqDoc.CreateElement("IncludeLinkedTxns");
                                xmlResItemQuery.AppendChild(qbIncludeLinkedTxnsInvoice).InnerText = "1";

                                XmlElement qbOwnerIDInvoice = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDInvoice).InnerText = "0";
                                break;

                            case "InventoryAdjustmentQueryRq":
                                XmlElement IncludeLineItemInventoryAdjustment = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(IncludeLineItemInventoryAdjustment).InnerText = "1";
                                break;

                            case "CreditMemoQueryRq":
                                XmlElement IncludeLineItemCreditMemo = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(IncludeLineItemCreditMemo).InnerText = "1";

                                XmlElement qbOwnerIDCreditMemo = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDCreditMemo).InnerText = "0";
                                break;


                            case "CheckQueryRq":
                                XmlElement IncludeLineItemCheck = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(IncludeLineItemCheck).InnerText = "1";

                                XmlElement qbOwnerIDCheck = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDCheck).InnerText = "0";
                                break;

                            case "CreditCardChargeQueryRq":
                                XmlElement IncludeLineItemCreditCardCharge = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(IncludeLineItemCreditCardCharge).InnerText = "1";

                                XmlElement qbOwnerIDCreditCardCharge = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDCreditCardCharge).InnerText = "0";
                                break;

                            case "CreditCardCreditQueryRq":
                                XmlElement IncludeLineItemCreditCardCredit = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(IncludeLineItemCreditCardCredit).InnerText = "1";

                                break;

                            case "SalesReceiptQueryRq":
                                XmlElement IncludeLineItemSalesReceipt = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(IncludeLineItemSalesReceipt).InnerText = "1";

                                XmlElement qbOwnerIDSalesReceipt = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDSalesReceipt).InnerText = "0";
                                break;


                            case "BillQueryRq":
                                XmlElement IncludeLineItemBill = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(IncludeLineItemBill).InnerText = "1";

                                XmlElement qbIncludeLinkedTxnsBill = inputQBXMLReqDoc.CreateElement("IncludeLinkedTxns");
                                xmlResItemQuery.AppendChild(qbIncludeLinkedTxnsBill).InnerText = "1";

                                XmlElement qbOwnerIDBill = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDBill).InnerText = "0";
                                break;

                            case "PurchaseOrderQueryRq":
                                XmlElement IncludeLineItemPurchaseOrder = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(IncludeLineItemPurchaseOrder).InnerText = "1";

                                XmlElement qbIncludeLinkedTxnsPurchaseOrder = inputQBXMLReqDoc.CreateElement("IncludeLinkedTxns");
                                xmlResItemQuery.AppendChild(qbIncludeLinkedTxnsPurchaseOrder).InnerText = "1";

                                XmlElement qbOwnerIDPurchaseOrder = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDPurchaseOrder).InnerText = "0";
                                break;


                            case "ARRefundCreditCardQueryRq":
                                XmlElement qbInclude = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(qbInclude).InnerText = "1";
                                break;

                            case "BillPaymentCheckQueryRq":
                                XmlElement qbIncludeLineItemBillPayCheck = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(qbIncludeLineItemBillPayCheck).InnerText = "1";
                                break;

                            case "BillPaymentCreditCardQueryRq":
                                XmlElement qbIncludeLineItemBillPayCredit = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(qbIncludeLineItemBillPayCredit).InnerText = "1";
                                break;

                            case "ReceivePaymentQueryRq":
                                XmlElement qbIncludeLineItemReceivePayment = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(qbIncludeLineItemReceivePayment).InnerText = "1";
                                break;

                            case "JournalEntryQueryRq":
                                XmlElement qbIncludeLineItemJournalEntry = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(qbIncludeLineItemJournalEntry).InnerText = "1";
                                break;

                            case "DepositQueryRq":
                                XmlElement qbIncludeLineItemDeposit = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(qbIncludeLineItemDeposit).InnerText = "1";
                                break;

                            case "VendorCreditQueryRq":
                                XmlElement qbIncludeLineItemVendorCredit = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(qbIncludeLineItemVendorCredit).InnerText = "1";
                                XmlElement qbIncludeLinkedTxnsVendorCredit = inputQBXMLReqDoc.CreateElement("IncludeLinkedTxns");
                                xmlResItemQuery.AppendChild(qbIncludeLinkedTxnsVendorCredit).InnerText = "1";
                                break;

                            case "BuildAssemblyQueryRq":
                                XmlElement qbOwnerIDBuildAssembly = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDBuildAssembly).InnerText = "0";
                                break;

                            case "ItemReceiptQueryRq":
                                XmlElement qbIncludeLineItemItemReceipt = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(qbIncludeLineItemItemReceipt).InnerText = "1";
                                XmlElement qbIncludeLinkedTxnsItemReceipt = inputQBXMLReqDoc.CreateElement("IncludeLinkedTxns");
                                xmlResItemQuery.AppendChild(qbIncludeLinkedTxnsItemReceipt).InnerText = "1";
                                XmlElement qbOwnerIDItemReceipt = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDItemReceipt).InnerText = "0";
                                break;

                            case "ItemGroupQueryRq":
                                XmlElement qbOwnerIDItemGroup = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDItemGroup).InnerText = "0";
                                break;

                            // Each IncludeRetElement names one field the reply should carry for
                            // every transfer. The element's text, not its variable name, decides
                            // the field. To get another field back, append another
                            // IncludeRetElement.
                            case "TransferQueryRq":
                                XmlElement qbTransferFromAccountRef = inputQBXMLReqDoc.CreateElement("IncludeRetElement");
                                xmlResItemQuery.AppendChild(qbTransferFromAccountRef).InnerText = "TxnID";
                                XmlElement qbFromAccountBalance = inputQBXMLReqDoc.CreateElement("IncludeRetElement");
                                xmlResItemQuery.AppendChild(qbFromAccountBalance).InnerText = "TimeCreated";
                                XmlElement qbTransferToAccountRef = inputQBXMLReqDoc.CreateElement("IncludeRetElement");
                                xmlResItemQuery.AppendChild(qbTransferToAccountRef).InnerText = "TimeModified";
                                XmlElement qbToAccountBalance = inputQBXMLReqDoc.CreateElement("IncludeRetElement");
                                xmlResItemQuery.AppendChild(qbToAccountBalance).InnerText = "EditSequence";
                                XmlElement qbClassRef = inputQBXMLReqDoc.CreateElement("IncludeRetElement");
                                xmlResItemQuery.AppendChild(qbClassRef).InnerText = "TxnNumber";
                                XmlElement qbAmount = inputQBXMLReqDoc.CreateElement("IncludeRetElement");
                                xmlResItemQuery.AppendChild(qbAmount).InnerText = "TxnDate";
                                XmlElement qbMemo = inputQBXMLReqDoc.CreateElement("IncludeRetElement");
                                xmlResItemQuery.AppendChild(qbMemo).InnerText = "TransferFromAccountRef";
                                XmlElement qbIncludeFromAccountBalance = inputQBXMLReqDoc.CreateElement("IncludeRetElement");
                                xmlResItemQuery.AppendChild(qbIncludeFromAccountBalance).InnerText = "FromAccountBalance";
                                XmlElement qbIncludeTransferToAccountRef = inputQBXMLReqDoc.CreateElement("IncludeRetElement");
                                xmlResItemQuery.AppendChild(qbIncludeTransferToAccountRef).InnerText = "TransferToAccountRef";
                                XmlElement qbIncludeToAccountBalance = inputQBXMLReqDoc.CreateElement("IncludeRetElement");
                                xmlResItemQuery.AppendChild(qbIncludeToAccountBalance).InnerText = "ToAccountBalance";
                                XmlElement qbIncludeClassRef = inputQBXMLReqDoc.CreateElement("IncludeRetElement");
                                xmlResItemQuery.AppendChild(qbIncludeClassRef).InnerText = "ClassRef";
                                XmlElement qbIncludeAmount = inputQBXMLReqDoc.CreateElement("IncludeRetElement");
                                xmlResItemQuery.AppendChild(qbIncludeAmount).InnerText = "Amount";
                                XmlElement qbIncludeMemo = inputQBXMLReqDoc.CreateElement("IncludeRetElement");
                                xmlResItemQuery.AppendChild(qbIncludeMemo).InnerText = "Memo";
                                break;
                            case "TransferInventoryQueryRq":

                                XmlElement IncludeLineItemTransferInventory = inputQBXMLReqDoc.CreateElement("IncludeLineItems");
                                xmlResItemQuery.AppendChild(IncludeLineItemTransferInventory).InnerText = "1";
                                break;


                            // Paged item and name queries come here after MaxReturned was
                            // appended, so OwnerID follows it.
                            case "ItemInventoryQueryRq":
                                XmlElement qbOwnerIDItemInventory = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDItemInventory).InnerText = "0";
                                break;
                            case "ItemNonInventoryQueryRq":
                                XmlElement qbOwnerIDItemNonInventory = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDItemNonInventory).InnerText = "0";
                                break;

                            case "ItemInventoryAssemblyQueryRq":
                                XmlElement qbOwnerIDItemInventoryAssembly = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDItemInventoryAssembly).InnerText = "0";
                                break;

                            case "ItemServiceQueryRq":
                                XmlElement qbOwnerIDItemService = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDItemService).InnerText = "0";
                                break;

                            case "CustomerQueryRq":
                            case "VendorQueryRq":
                            case "EmployeeQueryRq":
                                XmlElement qbOwnerIDCust = inputQBXMLReqDoc.CreateElement("OwnerID");
                                xmlResItemQuery.AppendChild(qbOwnerIDCust).InnerText = "0";
                                break;

                            case "ClassQueryRq":
                            case "InventorySiteQueryRq":
                            case "BillingRateQueryRq":
                            case "UnitOfMeasureSetQueryRq":
                                XmlElement qbIncludeRetElementClass = inputQBXMLReqDoc.CreateElement("IncludeRetElement");
                                xmlResItemQuery.AppendChild(qbIncludeRetElementClass).InnerText = "";
                                break;

                            // The report type is the ToString() text of GeneralDetailReportValue,
                            // a member of this class held elsewhere.
                            case "GeneralDetailReportQueryRq":

                                var reportType = inputQBXMLReqDoc.CreateElement("GeneralDetailReportType");

                                xmlResItemQuery.AppendChild(reportType).InnerText = GeneralDetailReportValue.ToString();

                                // Only the "MissingChecks" detail report gets an account filter;
                                // other report types are sent with the type alone.
                                if (GeneralDetailReportValue.ToString() == "MissingChecks")
                                {

                                    // With no filter selected, the message is shown and break
                                    // leaves the switch, not the loop. The report request is still
                                    // sent, without a ReportAccountFilter.
                                    if (AccountTypeFilterValue == null)
                                    {
                                        MessageBox.Show("Please select Account type.");
                                        break;
                                    }

                                    // Each entry of AccountTypeFilterValue becomes one FullName
                                    // inside a single ReportAccountFilter. An empty collection
                                    // leaves the filter element with no children.
                                    var IncludeAccountElement = inputQBXMLReqDoc.CreateElement("ReportAccountFilter");
                                    xmlResItemQuery.AppendChild(IncludeAccountElement);

                                    foreach (var item in AccountTypeFilterValue)
                                    {
                                        var accountelement = inputQBXMLReqDoc.CreateElement("FullName");
                                        IncludeAccountElement.AppendChild(accountelement).InnerText = item;
                                    }


                                }


                                break;

                            case "GeneralSummaryReportQueryRq":

                                // The summary report type is also read from
                                // GeneralDetailReportValue, so that value must hold a summary
                                // report name when this type is requested.
                                var qbGeneralSummaryReportType = inputQBXMLReqDoc.CreateElement("GeneralSummaryReportType");

                                xmlResItemQuery.AppendChild(qbGeneralSummaryReportType).InnerText = GeneralDetailReportValue.ToString();

                                break;
                        }

                        resultReqXml = inputQBXMLReqDoc.OuterXml;

                        string statusSeverity = string.Empty;
                        // With rdbdesktopbutton set, a session is opened here only while iterator
                        // is still "Start", which for paged types is the first pass. Later pages
                        // reuse the stored ticket. Otherwise the ticket held in ticketvalue is
                        // copied in on every pass.
                        if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                        {
                            try
                            {
                                if (iterator == "Start")
                                {
                                    // Any session left open by an earlier call is ended first
                                    // (a ticket that can no longer be ended is ignored), then the
                                    // company file is opened in whatever mode it is already in.
                                    try
                                    {
                                        DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                                    }
                                    catch
                                    {
                                    }
                                    DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);

                                }
                            }
                            catch (Exception ex)
                            {
                                // A session error is logged, and the request is still tried with
                                // whatever ticket is stored. Only a message mentioning a dialog
                                // box stops the call. It then returns the local result, which is
                                // still an empty string because nothing has been gathered yet.
                                strlog1 = "\r\nGetListFromQuickBook_QBRequestProcessor  " + ex.Message + "\r\n" + ex.StackTrace;
                                DataProcessingBlocks.CommonUtilities.GetInstance().writeInvoiceErrorLog(strlog1);
                                DataProcessingBlocks.CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strlog1);

                                if (ex.Message.Contains("modal dialog box") || ex.Message.Contains("dialog box"))
                                {
                                    MessageBox.Show(ex.Message, "Weltevia Axis");
                                    return result;
                                }
                            }


                        }
                        else
                        {
                            DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
                        }

                        try
                        {
                            // Sends the whole envelope under the current ticket and gets the reply
                            // as a string. Any exception here, or while the copies are saved, goes
                            // to the catch below and ends paging.
                            result = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket, resultReqXml);
                            string logDirectoryPath = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                            // Copies are saved as ExportRequest_n.xml and ExportResponse_n.xml,
                            // with n from requestID. Paged fetches number them 1, 2, 3 and so on,
                            // and other types always write _1. Loading the reply to save it throws
                            // on malformed text, which also ends the loop.
                            if (iterator != "Stop")
                            {
                                inputQBXMLReqDoc.Save(logDirectoryPath + "\\ExportRequest_" + requestID + ".xml");
                                if (result != string.Empty)
                                {
                                    XmlDocument resultXml = new XmlDocument();
                                    resultXml.LoadXml(result);
                                    resultXml.Save(logDirectoryPath + "\\ExportResponse_" + requestID + ".xml");
                                }
                            }

                            string statusMessage = string.Empty;
                            string errorMSG = string.Empty;

                            if (result != string.Empty)
                            {
                                XmlDocument outputXMLDoc = new XmlDocument();
                                outputXMLDoc.LoadXml(result);
                                try
                                {
                                    // Selects the reply element named after TransTypeReq with "Rq"
                                    // changed to "Rs", for example CustomerQueryRq to
                                    // CustomerQueryRs, under QBXML/QBXMLMsgsRs.
                                    foreach (XmlNode ele in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                                    {
                                        string resType = TransTypeReq.Replace("Rq", "Rs");
                                        // A reply element without statusSeverity throws here and
                                        // the catch below ends paging.
                                        statusSeverity = ele.Attributes["statusSeverity"].Value.ToString();
                                        if (TransTypeReq == "CustomerQueryRq" || TransTypeReq == "VendorQueryRq" || TransTypeReq == "ItemInventoryQueryRq" || TransTypeReq == "ItemNonInventoryQueryRq" || TransTypeReq == "ItemServiceQueryRq")
                                        {
                                            // Paged replies must carry iteratorRemainingCount and
                                            // iteratorID. If either is missing, the indexer yields
                                            // null, the access throws, and paging ends with the
                                            // pages gathered so far.
                                            int remaincount = Convert.ToInt32(ele.Attributes["iteratorRemainingCount"].Value);
                                            string iteratorIds = ele.Attributes["iteratorID"].Value.ToString();

                                            System.Threading.Thread.Sleep(100);
                                            if (iterator == "Start")
                                            {
                                                // The first reply holds up to 500 records, so
                                                // records in total are about remaining plus 500. For
                                                // example, 1200 remaining gives 1700, which is 3
                                                // full pages plus 200 left over, so TotalCounts is
                                                // 4. With 0 remaining, 500 divides evenly and
                                                // TotalCounts is 1.
                                                int totalcountvalue = remaincount + 500;
                                                TotalCounts = totalcountvalue / 500;
                                                int remaincalc = totalcountvalue % 500;
                                                if (remaincalc > 0)
                                                {
                                                    TotalCounts = TotalCounts + 1;
                                                }
                                                // Integer division: 4 pages give 25 per reply, so
                                                // reports run 25, 50, 75, 100, and the Stop reply
                                                // adds one more step. 3 pages give 33 per reply.
                                                ProgressVal = 100 / TotalCounts;
                                            }

                                            if (IsDropdownListing == false)
                                                BGWorker.ReportProgress(ProgressVal * updateProg);
                                            updateProg++;
                                            if (remaincount > 0)
                                            {
                                                // First page with more to come: switch to Continue,
                                                // keep the new iteratorID for the next request, and
                                                // strip the three closing tags. The declaration and
                                                // the opening tags stay at the front, so later pages
                                                // end up inside this page's open element.
                                                if (requestID == "1")
                                                {
                                                    iterator = "Continue";
                                                    remainCount = remaincount.ToString();
                                                    iteratorID = iteratorIds;
                                                    requestID = (Convert.ToInt32(requestID) + 1).ToString();
                                                    result = result.Replace("</" + resType + ">", string.Empty);
                                                    result = result.Replace("</QBXMLMsgsRs>", string.Empty);
                                                    result = result.Replace("</QBXML>", string.Empty);
                                                    resultRspXml.Append(result);
                                                }
                                                else
                                                {
                                                    // remainCount and iteratorID are updated before the
                                                    // strip because the opening tag is matched as exact
                                                    // text built from them and requestID. It is removed
                                                    // only when the reply writes those attributes in
                                                    // this order and with this wording. With the head
                                                    // and tail cut away, only the records are appended.
                                                    remainCount = remaincount.ToString();
                                                    iteratorID = iteratorIds;
                                                    result = result.Replace("<" + resType + " requestID=\"" + requestID + "\" statusCode=\"0\" statusSeverity=\"Info\" statusMessage=\"Status OK\" iteratorRemainingCount=\"" + remainCount + "\" iteratorID=\"" + iteratorID + "\">", string.Empty);
                                                    result = result.Replace("<QBXMLMsgsRs>", string.Empty);
                                                    result = result.Replace("<QBXML>", string.Empty);
                                                    result = result.Replace("<?xml version=\"1.0\" ?>", "");
                                                    result = result.Replace("</" + resType + ">", string.Empty);
                                                    result = result.Replace("</QBXMLMsgsRs>", string.Empty);
                                                    result = result.Replace("</QBXML>", string.Empty);
                                                    // Example with three pages holding records A, B and
                                                    // C. Page 1 contributes the declaration, the opening
                                                    // tags and A. Page 2 contributes B alone. Page 3
                                                    // contributes C with the closing tags, so the joined
                                                    // text reads as one reply holding A, B and C.
                                                    resultRspXml.Append(result);
                                                    // Raised only after the strip, because the tag match
                                                    // above needs the requestID this page was sent with.
                                                    requestID = (Convert.ToInt32(requestID) + 1).ToString();
                                                }
                                            }
                                            else
                                            {
                                                // The Stop request's reply is dropped, and "-1" ends
                                                // the loop.
                                                if (iterator == "Stop")
                                                {
                                                    remainCount = "-1";

                                                }
                                                else
                                                {
                                                    // A single page with nothing remaining: the whole
                                                    // reply is kept as it came. remainCount "0" forces
                                                    // one more pass, which sends the Stop request with
                                                    // this iteratorID.
                                                    if (requestID == "1")
                                                    {
                                                        iterator = "Stop";
                                                        remainCount = "0";
                                                        iteratorID = iteratorIds;
                                                        requestID = "1";
                                                        resultRspXml.Append(result);
                                                    }
                                                    else
                                                    {
                                                        // The last of several pages: remainCount is set to
                                                        // "0" before the strip so the opening tag matches
                                                        // iteratorRemainingCount="0". The closing tags are
                                                        // kept and finish the joined document. requestID
                                                        // goes back to "1" for the Stop request.
                                                        iterator = "Stop";
                                                        remainCount = "0";
                                                        iteratorID = iteratorIds;
                                                        result = result.Replace("<" + resType + " requestID=\"" + requestID + "\" statusCode=\"0\" statusSeverity=\"Info\" statusMessage=\"Status OK\" iteratorRemainingCount=\"" + remainCount + "\" iteratorID=\"" + iteratorID + "\">", string.Empty);
                                                        result = result.Replace("<QBXMLMsgsRs>", string.Empty);
                                                        result = result.Replace("<QBXML>", string.Empty);
                                                        result = result.Replace("<?xml version=\"1.0\" ?>", "");
                                                        requestID = "1";
                                                        resultRspXml.Append(result);
                                                    }
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // A non-paged type: the whole reply is appended
                                            // unchanged and "-1" ends the loop after this single
                                            // pass.
                                            if (IsDropdownListing == false)
                                            {
                                                System.Threading.Thread.Sleep(100);
                                                BGWorker.ReportProgress(100);
                                            }
                                            remainCount = "-1";
                                            resultRspXml.Append(result);
                                        }

                                        // Every reply's status is checked, paged or not, including
                                        // the Stop reply. A severity other than these three adds
                                        // nothing to the shared sb.
                                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                                        {
                                            errorMSG = string.Empty;
                                            try
                                            {
                                                // Only tests that requestID is present. A missing
                                                // one is logged to the invoice log alone, and
                                                // processing carries on.
                                                string reqID = ele.Attributes["requestID"].Value.ToString();
                                            }
                                            catch (Exception ex)
                                            {
                                                strlog1 = "\r\nGetListFromQuickBook_requestID  " + ex.Message + "\r\n" + ex.StackTrace;
                                                DataProcessingBlocks.CommonUtilities.GetInstance().writeInvoiceErrorLog(strlog1);
                                            }
                                            // A status other than "Status OK" is added to the
                                            // shared sb with an export error prefix, while "Status
                                            // OK" adds an empty line. A missing statusMessage
                                            // throws into the catch below and ends paging, even
                                            // though the page is already appended.
                                            statusMessage = ele.Attributes["statusMessage"].Value.ToString();
                                            if (!statusMessage.Contains("Status OK"))
                                            {
                                                statusMessage = "\nThe Export Error is : ";
                                                statusMessage += "\n " + ele.Attributes["statusMessage"].Value.ToString();
                                            }
                                            else
                                            {
                                                statusMessage = string.Empty;
                                            }
                                            DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(statusMessage.ToString());
                                        }
                                    }
                                }

                                catch (Exception ex)
                                {
                                    // A missing attribute or a malformed response ends paging. The
                                    // text gathered so far is closed after the loop.
                                    remainCount = "-1";
                                    strlog1 = "\r\nGetListFromQuickBook_statusMessage  " + ex.Message + "\r\n" + ex.StackTrace;
                                    DataProcessingBlocks.CommonUtilities.GetInstance().writeInvoiceErrorLog(strlog1);
                                    DataProcessingBlocks.CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strlog1);
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            // A failure in ProcessRequest or in saving the logs also ends the
                            // loop. Any partial XML is closed after the loop.
                            remainCount = "-1";
                            strlog1 = "\r\nGetListFromQuickBook_PleaseDisconnectError  " + ex.Message + "\r\n" + ex.StackTrace;
                            DataProcessingBlocks.CommonUtilities.GetInstance().writeInvoiceErrorLog(strlog1);
                            DataProcessingBlocks.CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strlog1);
                        }
                        resultReqXml = null;
                    }
                    else
                    {
                        // Cancel ends the loop without sending a request.
                        remainCount = "-1";
                        // On cancel, the closing tags are added to the pages gathered so far unless
                        // the joined text already ends the document, so that it stays loadable as
                        // XML; with no page gathered yet the reply stays empty.
                        if (resultRspXml.Length > 0 && !resultRspXml.ToString().Contains("</QBXML>"))
                        {
                            String resType = TransTypeReq.Replace("Rq", "Rs");
                            resultRspXml.Append("</" + resType + "></QBXMLMsgsRs></QBXML>");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Anything thrown outside the inner handlers, such as a failure while building
                    // the request, also ends the loop, and the gathered text is closed below.
                    remainCount = "-1";
                    strlog1 = "\r\nGetListFromQuickBook_Main  " + ex.Message + "\r\n" + ex.StackTrace;
                    DataProcessingBlocks.CommonUtilities.GetInstance().writeInvoiceErrorLog(strlog1);
                    DataProcessingBlocks.CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strlog1);
                }
            }
            // Closes the joined text when paging stopped after the first page was appended but
            // before a last page supplied the closing tags. For example, an error on page 3 leaves
            // pages 1 and 2 without their closing tags. Text that is empty or already contains
            // </QBXML> is returned unchanged.
            if (resultRspXml.Length > 0 && !resultRspXml.ToString().Contains("</QBXML>"))
            {
                resultRspXml.Append("</" + TransTypeReq.Replace("Rq", "Rs") + "></QBXMLMsgsRs></QBXML>");
            }
            strlog1 = "\r\n------------------------------------- ";
            strlog1 = strlog1 + "\r\nEND  :  GetListFromQuickBook";
            DataProcessingBlocks.CommonUtilities.GetInstance().writeInvoiceErrorLog(strlog1);
            DataProcessingBlocks.CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strlog1);
            // An empty string means nothing was gathered: a dialog-box session error, a cancel
            // before any reply, or a failure on the first request.
            return resultRspXml.ToString();
            
        }


    }
}
