/*
 * Builds a qbXML or qbposXML query that selects transactions by a date range and a
 * reference-number range, sends it through the shared request processor, and returns the raw
 * response text. Each method assembles an XmlDocument with a root, a message set and a single
 * query element named by TransTypeReq, then adds filters and per-type flags. In desktop or POS
 * mode the stored session ticket on the shared CommonUtilities instance is ended and replaced by a
 * new session on QBFileName; otherwise the stored ticketvalue is reused. After the call, the
 * request and response are saved to the log directory, and each status of the matching response
 * element is appended to the shared sb builder. Failures while logging or reading statuses are
 * swallowed, so the caller still receives the response.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using TransactionImporter;
namespace Streams
{
    public partial class QBCommonUtilities
    {
        /// <summary>
        /// Queries the desktop company file for transactions of type TransTypeReq whose transaction
        /// date lies between FromDate and ToDate and whose reference number lies between FromRefNum
        /// and ToRefNum, optionally limited to the entities named in entityFilter. entityFilter
        /// must not be null, because its Count is read before any try block.
        /// </summary>
        public static string GetListFromQuickBook(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum, List<string> entityFilter)
        {
            //create the xml doc that represents the request
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            // The version in the processing instruction comes from the shared SuportedVersion
            // value, so every request built here carries whatever version that setting holds at
            // call time.
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError applies to the whole message set; since only one request is added, it
            // governs just that request.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // The element name is TransTypeReq itself, and the response is later located by
            // swapping "Rq" for "Rs" in this same name, e.g. "InvoiceQueryRq" is answered under
            // "InvoiceQueryRs".
            XmlElement transactionQuery = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(transactionQuery);
            // The request ID is always "1", as each document carries exactly one query.
            transactionQuery.SetAttribute("requestID", "1");

            // Child elements appear in the request in the order they are appended below, so moving
            // a block changes where its element sits in the query.
            XmlElement txnDateRangeFilter = inputXMLDoc.CreateElement("TxnDateRangeFilter");
            transactionQuery.AppendChild(txnDateRangeFilter);
            XmlElement fromDate = inputXMLDoc.CreateElement("FromTxnDate");
            // Only the date part is written, so any time of day on FromDate and ToDate is dropped
            // and both bounds cover whole days.
            txnDateRangeFilter.AppendChild(fromDate).InnerText = FromDate.ToString("yyyy-MM-dd");
            XmlElement toDate = inputXMLDoc.CreateElement("ToTxnDate");
            txnDateRangeFilter.AppendChild(toDate).InnerText = ToDate.ToString("yyyy-MM-dd");

            // No EntityFilter is written when the list is empty or when any entry is exactly "All"
            // (case-sensitive, whole entry), e.g. ["A", "All"] sends no entity filter at all,
            // which leaves the query unrestricted by entity.
            if (entityFilter.Count > 0)
            {
                if (!(entityFilter.Contains("All")))
                {
                    XmlElement entityfilter = inputXMLDoc.CreateElement("EntityFilter");
                    transactionQuery.AppendChild(entityfilter);
                    foreach (string entityFilters in entityFilter)
                    {
                        XmlElement entityfilters = inputXMLDoc.CreateElement("FullName");
                        // Every occurrence of the text "     :     Employee" (five spaces on each
                        // side of the colon) is removed before the name is sent, e.g. "Name     :
                        // Employee" becomes "Name"; names without that text pass through
                        // unchanged.
                        entityfilter.AppendChild(entityfilters).InnerText = entityFilters.Replace("     :     Employee", string.Empty);
                    }
                }
            }
            // The reference-number range is always written, even when FromRefNum and ToRefNum are
            // empty strings, in which case both elements are sent with no text.
            XmlElement refNumberRangeFilter = inputXMLDoc.CreateElement("RefNumberRangeFilter");
            transactionQuery.AppendChild(refNumberRangeFilter);
            XmlElement fromRefNum = inputXMLDoc.CreateElement("FromRefNumber");
            refNumberRangeFilter.AppendChild(fromRefNum).InnerText = FromRefNum;
            XmlElement toRefNum = inputXMLDoc.CreateElement("ToRefNumber");
            refNumberRangeFilter.AppendChild(toRefNum).InnerText = ToRefNum;

            // Every other request type, item queries included, gets IncludeLineItems set to 1.
            if (TransTypeReq != "TimeTrackingQueryRq")  //For Time Tracking Query Request is not working by using IncludeLineItems 
            {
                XmlElement includeLineItems = inputXMLDoc.CreateElement("IncludeLineItems");
                transactionQuery.AppendChild(includeLineItems).InnerText = "1";
            }
            // The item inventory, non-inventory and service queries each get OwnerID 0 and nothing
            // else beyond the common filters.
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            // OwnerID 0 is added for these nine transaction types; each name is matched exactly,
            // so a type not listed here gets no OwnerID.
            if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "CreditMemoQueryRq" || TransTypeReq == "BillPaymentCreditCardQueryRq" || TransTypeReq == "CreditCardChargeQueryRq" || TransTypeReq == "CreditCardCreditQueryRq" || TransTypeReq == "CheckQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "EstimateQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
            {
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            // Bills and invoices get both IncludeLinkedTxns 1 and OwnerID 0, with the
            // linked-transaction flag written first.
            if (TransTypeReq == "BillQueryRq" || TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement includeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                transactionQuery.AppendChild(includeLinkedTxns).InnerText = "1";
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            // Item receipts get the same pair of flags, in the same order, as bills and invoices.
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement includeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                transactionQuery.AppendChild(includeLinkedTxns).InnerText = "1";
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            // Vendor credits get IncludeLinkedTxns 1 but no OwnerID element.
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement includeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                transactionQuery.AppendChild(includeLinkedTxns).InnerText = "1";
            }
            // OuterXml serializes the whole document, including the XML declaration and the qbxml
            // processing instruction, into the string handed to ProcessRequest.
            string inputXML = inputXMLDoc.OuterXml;
            string ticket = string.Empty;
            string resp = string.Empty;

            // In desktop mode the stored session is ended and a new one is begun on QBFileName,
            // allowing either single- or multi-user open. A stored ticket that can no longer be
            // ended is ignored; a failure to open the file reaches the caller.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    // The ticket ended here is the one stored by the previous call of any method
                    // in this class, since they all share QBSessionTicket.
                    DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                ticket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                // The new ticket is stored so the next call can end this session before starting
                // its own.
                DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                // Outside desktop mode no session is begun or ended here; the stored ticketvalue
                // is used as it stands, and it must already refer to an open session.
                ticket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
            }
            // ProcessRequest sits outside the try block, so its exceptions reach the caller, and
            // in that case neither the request nor the response is written to the log.
            resp = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputXML);

            try
            {
                // Saving the request comes first in the try block; if it throws, for instance
                // because the log directory is missing, the catch below skips the response log and
                // all status messages as well.
                string logpath = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                // The file name is fixed, so each call overwrites the request logged by the
                // previous one.
                inputXMLDoc.Save(logpath + @"\ExportRequest.xml");
                // An empty response is neither saved nor parsed; a response that is not
                // well-formed XML makes LoadXml throw, which is swallowed while resp is still
                // returned.
                if (resp != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resp);
                    outputXMLDoc.Save(logpath + @"\ExportResponse.xml");
                }
                string msg = string.Empty;
                string strErrorType = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resp);
                    // SelectNodes returns an empty list rather than failing when no element
                    // matches, so a mismatched name simply records no status lines.
                    XmlNodeList byResp = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    if (byResp != null)
                    {
                        foreach (XmlNode aXMLNode in byResp)
                        {
                            // A response element without a statusSeverity attribute makes this
                            // line throw; the outer catch then ends processing of all remaining
                            // nodes.
                            string strStatusSeverity = aXMLNode.Attributes["statusSeverity"].Value.ToString();
                            // Only these three severities are recorded; any other value is skipped
                            // without writing a line.
                            if (strStatusSeverity == "Info" || strStatusSeverity == "Error" || strStatusSeverity == "Warn")
                            {
                                strErrorType = string.Empty;
                                try
                                {
                                    // A missing requestID is tolerated by this inner catch, unlike
                                    // a missing statusMessage below, which aborts through the
                                    // outer catch.
                                    strErrorType = aXMLNode.Attributes["requestID"].Value.ToString();

                                }
                                catch { }
                                msg = aXMLNode.Attributes["statusMessage"].Value.ToString();
                                // A status containing "Status OK" anywhere is treated as success
                                // and reduced to an empty message.
                                if (!msg.Contains("Status OK"))
                                {
                                    // A failing status is written as a newline, the label, a
                                    // newline and a space, then the status message text.
                                    msg = "\nThe Export Error is : ";
                                    msg += "\n " ;
                                    msg += aXMLNode.Attributes["statusMessage"].Value.ToString();
                                }
                                else
                                {
                                    msg = string.Empty;
                                }


                                // AppendLine runs for successful statuses too, so each Info, Error
                                // or Warn node adds one line to sb, left blank when the status was
                                // OK.
                                DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(msg.ToString());
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // The raw response is returned whether or not logging and status reading succeeded,
            // and is empty when the processor returned nothing.
            return resp;
        }

        /// <summary>
        /// This overload has no entity filter. It also leaves out IncludeLineItems for
        /// BuildAssemblyQueryRq and adds IncludeLineItems for ReceivePaymentQueryRq further down.
        /// </summary>
        public static string GetListFromQuickBook(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum)
        {
            //create the xml doc that represents the request
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement transactionQuery = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(transactionQuery);
            transactionQuery.SetAttribute("requestID", "1");

            // The date range is written in the same whole-day form as in the entity-filtered
            // method.
            XmlElement txnDateRangeFilter = inputXMLDoc.CreateElement("TxnDateRangeFilter");
            transactionQuery.AppendChild(txnDateRangeFilter);
            XmlElement fromDate = inputXMLDoc.CreateElement("FromTxnDate");
            txnDateRangeFilter.AppendChild(fromDate).InnerText = FromDate.ToString("yyyy-MM-dd");
            XmlElement toDate = inputXMLDoc.CreateElement("ToTxnDate");
            txnDateRangeFilter.AppendChild(toDate).InnerText = ToDate.ToString("yyyy-MM-dd");

            // The reference-number range is likewise always written, with empty text when the
            // bounds are empty.
            XmlElement refNumberRangeFilter = inputXMLDoc.CreateElement("RefNumberRangeFilter");
            transactionQuery.AppendChild(refNumberRangeFilter);
            XmlElement fromRefNum = inputXMLDoc.CreateElement("FromRefNumber");
            refNumberRangeFilter.AppendChild(fromRefNum).InnerText = FromRefNum;
            XmlElement toRefNum = inputXMLDoc.CreateElement("ToRefNumber");
            refNumberRangeFilter.AppendChild(toRefNum).InnerText = ToRefNum;

            // BuildAssemblyQueryRq therefore ends up with no IncludeLineItems element, while
            // ReceivePaymentQueryRq gets it after all the other flags instead of at this position.
            if (TransTypeReq != "TimeTrackingQueryRq" && TransTypeReq != "BuildAssemblyQueryRq" && TransTypeReq != "ReceivePaymentQueryRq")  //For Time Tracking Query Request is not working by using IncludeLineItems 
            {
                XmlElement includeLineItems = inputXMLDoc.CreateElement("IncludeLineItems");
                transactionQuery.AppendChild(includeLineItems).InnerText = "1";
            }
            // The OwnerID and IncludeLinkedTxns choices that follow match the entity-filtered
            // method type for type.
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "CreditMemoQueryRq" || TransTypeReq == "BillPaymentCreditCardQueryRq" || TransTypeReq == "CreditCardChargeQueryRq" || TransTypeReq == "CreditCardCreditQueryRq" || TransTypeReq == "CheckQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "EstimateQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
            {
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            if (TransTypeReq == "BillQueryRq" || TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement includeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                transactionQuery.AppendChild(includeLinkedTxns).InnerText = "1";
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement includeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                transactionQuery.AppendChild(includeLinkedTxns).InnerText = "1";
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement includeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                transactionQuery.AppendChild(includeLinkedTxns).InnerText = "1";
            }
            // ReceivePaymentQueryRq is skipped by the check above, so its single IncludeLineItems
            // element is appended here.
            if (TransTypeReq == "ReceivePaymentQueryRq")
            {
                XmlElement includeLinkedTxns = inputXMLDoc.CreateElement("IncludeLineItems");
                transactionQuery.AppendChild(includeLinkedTxns).InnerText = "1";
            }

            // From here on, session handling, logging and status recording follow the same steps
            // as the entity-filtered method.
            string inputXML = inputXMLDoc.OuterXml;
            string ticket = string.Empty;
            string resp = string.Empty;

            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    // Any failure to end the stored session is ignored, so a stale or empty ticket
                    // does not stop the new session from being begun.
                    DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                // qbFileOpenDoNotCare lets the file be opened whether it is currently in single-
                // or multi-user mode.
                ticket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
            }
            // As in the other methods, errors from ProcessRequest propagate, while everything
            // after it is guarded by the catch below.
            resp = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputXML);

            try
            {
                string logpath = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                // A failure to save the request skips both the response log and status recording.
                inputXMLDoc.Save(logpath + @"\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resp);
                    outputXMLDoc.Save(logpath + @"\ExportResponse.xml");
                }
                string msg = string.Empty;
                string strErrorType = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resp);
                    // The lookup path uses the desktop QBXML root and the response name derived
                    // from TransTypeReq.
                    XmlNodeList byResp = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    if (byResp != null)
                    {
                        foreach (XmlNode aXMLNode in byResp)
                        {
                            string strStatusSeverity = aXMLNode.Attributes["statusSeverity"].Value.ToString();
                            if (strStatusSeverity == "Info" || strStatusSeverity == "Error" || strStatusSeverity == "Warn")
                            {
                                strErrorType = string.Empty;
                                try
                                {
                                    strErrorType = aXMLNode.Attributes["requestID"].Value.ToString();

                                }
                                catch { }
                                msg = aXMLNode.Attributes["statusMessage"].Value.ToString();
                                if (!msg.Contains("Status OK"))
                                {
                                    msg = "\nThe Export Error is : ";
                                    msg += "\n ";
                                    msg += aXMLNode.Attributes["statusMessage"].Value.ToString();
                                }
                                else
                                {
                                    msg = string.Empty;
                                }


                                // Each recorded status adds one line to the shared sb, blank for
                                // OK statuses.
                                DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(msg.ToString());
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // The response is returned even if logging or parsing failed.
            return resp;
        }

        /// <summary>
        /// Queries the point-of-sale store file for transactions of type TransTypeReq within the
        /// date range, adding a number range only for sales orders and purchase orders. For every
        /// other type FromRefNum and ToRefNum are not written into the request at all, and no
        /// IncludeLineItems or IncludeLinkedTxns flags are sent.
        /// </summary>
        public static string GetListFromQBPOS(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum)
        {
            //create the xml doc that represents the request
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            // The POS request uses the qbposxml processing instruction and QBPOSXML root, yet
            // takes its version from the same SuportedVersion setting as the desktop requests.
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbposxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBPOSXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBPOSXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement transactionQuery = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(transactionQuery);
            transactionQuery.SetAttribute("requestID", "1");

            // The transaction date range is written as whole days, as in the desktop queries.
            XmlElement txnDateRangeFilter = inputXMLDoc.CreateElement("TxnDateRangeFilter");
            transactionQuery.AppendChild(txnDateRangeFilter);
            XmlElement fromDate = inputXMLDoc.CreateElement("FromTxnDate");
            txnDateRangeFilter.AppendChild(fromDate).InnerText = FromDate.ToString("yyyy-MM-dd");
            XmlElement toDate = inputXMLDoc.CreateElement("ToTxnDate");
            txnDateRangeFilter.AppendChild(toDate).InnerText = ToDate.ToString("yyyy-MM-dd");

            // Sales orders use their own number-range element names instead of
            // RefNumberRangeFilter.
            if (TransTypeReq == "SalesOrderQueryRq")
            {
                XmlElement refNumberRangeFilter = inputXMLDoc.CreateElement("SalesOrderNumberRangeFilter");
                transactionQuery.AppendChild(refNumberRangeFilter);
                XmlElement fromRefNum = inputXMLDoc.CreateElement("FromSalesOrderNumber");
                refNumberRangeFilter.AppendChild(fromRefNum).InnerText = FromRefNum;
                XmlElement toRefNum = inputXMLDoc.CreateElement("ToSalesOrderNumber");
                refNumberRangeFilter.AppendChild(toRefNum).InnerText = ToRefNum;
            }
            // Purchase orders likewise use purchase-order-specific number-range names; only one of
            // these two blocks can run for a given TransTypeReq.
            if (TransTypeReq == "PurchaseOrderQueryRq")
            {
                XmlElement refNumberRangeFilter = inputXMLDoc.CreateElement("PurchaseOrderNumberRangeFilter");
                transactionQuery.AppendChild(refNumberRangeFilter);
                XmlElement fromRefNum = inputXMLDoc.CreateElement("FromPurchaseOrderNumber");
                refNumberRangeFilter.AppendChild(fromRefNum).InnerText = FromRefNum;
                XmlElement toRefNum = inputXMLDoc.CreateElement("ToPurchaseOrderNumber");
                refNumberRangeFilter.AppendChild(toRefNum).InnerText = ToRefNum;
            }

            // OwnerID 0 is added only for these three POS types.
            if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
            {
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            string inputXML = inputXMLDoc.OuterXml;
            string ticket = string.Empty;
            string resp = string.Empty;

            // POS mode is chosen by a separate flag, and the session is ended and begun through
            // QBPOSRequestProcessor instead of the desktop processor.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
            {
                try
                {
                    // The ticket ended here comes from the same QBSessionTicket field used by the
                    // desktop methods, so it is whichever ticket any method in this class stored
                    // last.
                    DataProcessingBlocks.CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                // BeginSession for POS takes only the file name, with no file-mode argument.
                ticket = DataProcessingBlocks.CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                // Outside POS mode the stored ticketvalue is still sent through the POS processor.
                ticket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
            }
            // Exceptions from the POS processor reach the caller, as with the desktop methods.
            resp = DataProcessingBlocks.CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(ticket, inputXML);

            try
            {
                string logpath = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                // POS requests and responses overwrite the same ExportRequest.xml and
                // ExportResponse.xml files as the desktop queries.
                inputXMLDoc.Save(logpath + @"\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resp);
                    outputXMLDoc.Save(logpath + @"\ExportResponse.xml");
                }
                string msg = string.Empty;
                string strErrorType = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resp);
                    // Statuses are looked up under the QBPOSXML root, so the desktop path would
                    // find nothing in a POS response.
                    XmlNodeList byResp = outputXMLDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    if (byResp != null)
                    {
                        foreach (XmlNode aXMLNode in byResp)
                        {
                            string strStatusSeverity = aXMLNode.Attributes["statusSeverity"].Value.ToString();
                            if (strStatusSeverity == "Info" || strStatusSeverity == "Error" || strStatusSeverity == "Warn")
                            {
                                strErrorType = string.Empty;
                                try
                                {
                                    strErrorType = aXMLNode.Attributes["requestID"].Value.ToString();

                                }
                                catch { }
                                msg = aXMLNode.Attributes["statusMessage"].Value.ToString();
                                if (!msg.Contains("Status OK"))
                                {
                                    msg = "\nThe Export Error is : ";
                                    msg += "\n ";
                                    msg += aXMLNode.Attributes["statusMessage"].Value.ToString();
                                }
                                else
                                {
                                    msg = string.Empty;
                                }


                                // Each Info, Error or Warn status appends a line to sb, blank when
                                // it reports OK.
                                DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(msg.ToString());
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // The raw POS response is returned regardless of what happened in logging.
            return resp;
        }

        /// <summary>
        /// Queries the desktop company file like the entity-filtered method, except that the date
        /// bounds select by last-modified time, with the time of day and the local UTC offset
        /// included, instead of by transaction date.
        /// </summary>
        public static string ModifiedGetListFromQuickBook(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum, List<string> entityFilter)
        {
            //create the xml doc that represents the request
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement transactionQuery = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(transactionQuery);
            transactionQuery.SetAttribute("requestID", "1");

            // ModifiedDateRangeFilter is used here in place of TxnDateRangeFilter, so records are
            // chosen by when they were last changed.
            XmlElement txnDateRangeFilter = inputXMLDoc.CreateElement("ModifiedDateRangeFilter");
            transactionQuery.AppendChild(txnDateRangeFilter);

            TimeZone zone = TimeZone.CurrentTimeZone;
            // The offset is taken for FromDate itself, so a daylight-saving change between the two
            // bounds gives each bound its own correct offset.
            System.TimeSpan offset = zone.GetUtcOffset(FromDate);
            string gmtOffsetFrom = string.Empty;
            // TimeSpan.ToString gives "hh:mm:ss", prefixed with "-" when negative; dropping the
            // last three characters removes the seconds and a "+" is added for non-negative
            // offsets, e.g. 05:30:00 becomes "+05:30", -05:00:00 becomes "-05:00", and a zero
            // offset becomes "+00:00".
            if (!(offset.ToString().Contains("-")) && !(offset.ToString().Contains("+")))
            {
                gmtOffsetFrom = "+" + offset.ToString().Substring(0, offset.ToString().Length - 3);
            }
            else if ((offset.ToString().Contains("-")))
            {
                gmtOffsetFrom = offset.ToString().Substring(0, offset.ToString().Length - 3);
            }
            else if ((offset.ToString().Contains("+")))
            {
                gmtOffsetFrom = "+" + offset.ToString().Substring(0, offset.ToString().Length - 3);
            }
            XmlElement fromDate = inputXMLDoc.CreateElement("FromModifiedDate");
            // The time of day is kept and the offset appended, e.g. 14:05:00 at offset +05:30
            // gives "...T14:05:00+05:30"; the T in the format is copied as a literal.
            txnDateRangeFilter.AppendChild(fromDate).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + gmtOffsetFrom.ToString();

            // The upper bound gets its own offset for the same reason as the lower bound.
            System.TimeSpan offsetTo = zone.GetUtcOffset(ToDate);
            string gmtOffsetTo = string.Empty;
            // The same sign and trimming rules as for the lower bound apply, e.g. -08:00:00
            // becomes "-08:00".
            if (!(offsetTo.ToString().Contains("-")) && !(offsetTo.ToString().Contains("+")))
            {
                gmtOffsetTo = "+" + offsetTo.ToString().Substring(0, offsetTo.ToString().Length - 3);
            }
            else if ((offsetTo.ToString().Contains("-")))
            {
                gmtOffsetTo = offsetTo.ToString().Substring(0, offsetTo.ToString().Length - 3);
            }
            else if ((offsetTo.ToString().Contains("+")))
            {
                gmtOffsetTo = "+" + offsetTo.ToString().Substring(0, offsetTo.ToString().Length - 3);
            }
            XmlElement toDate = inputXMLDoc.CreateElement("ToModifiedDate");
            // Both bounds use local time plus offset, so FromDate and ToDate are treated as times
            // in the machine's current time zone.
            txnDateRangeFilter.AppendChild(toDate).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + gmtOffsetTo.ToString();
            // The entity filter follows the same rules as in GetListFromQuickBook: none is written
            // for an empty list or one holding "All".
            if (entityFilter.Count > 0)
            {
                if (!(entityFilter.Contains("All")))
                {
                    XmlElement entityfilter = inputXMLDoc.CreateElement("EntityFilter");
                    transactionQuery.AppendChild(entityfilter);
                    foreach (string entityFilters in entityFilter)
                    {
                        XmlElement entityfilters = inputXMLDoc.CreateElement("FullName");
                        entityfilter.AppendChild(entityfilters).InnerText = entityFilters.Replace("     :     Employee", string.Empty);
                    }
                }
            }
            // The reference-number range is still always added alongside the modified-date range,
            // so both must match for a record to be returned.
            XmlElement refNumberRangeFilter = inputXMLDoc.CreateElement("RefNumberRangeFilter");
            transactionQuery.AppendChild(refNumberRangeFilter);
            XmlElement fromRefNum = inputXMLDoc.CreateElement("FromRefNumber");
            refNumberRangeFilter.AppendChild(fromRefNum).InnerText = FromRefNum;
            XmlElement toRefNum = inputXMLDoc.CreateElement("ToRefNumber");
            refNumberRangeFilter.AppendChild(toRefNum).InnerText = ToRefNum;

            // Flag selection below is identical to the entity-filtered method, type for type.
            if (TransTypeReq != "TimeTrackingQueryRq")  //For Time Tracking Query Request is not working by using IncludeLineItems 
            {
                XmlElement includeLineItems = inputXMLDoc.CreateElement("IncludeLineItems");
                transactionQuery.AppendChild(includeLineItems).InnerText = "1";
            }
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "CreditMemoQueryRq" || TransTypeReq == "BillPaymentCreditCardQueryRq" || TransTypeReq == "CreditCardChargeQueryRq" || TransTypeReq == "CreditCardCreditQueryRq" || TransTypeReq == "CheckQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "EstimateQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
            {
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            if (TransTypeReq == "BillQueryRq" || TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement includeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                transactionQuery.AppendChild(includeLinkedTxns).InnerText = "1";
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement includeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                transactionQuery.AppendChild(includeLinkedTxns).InnerText = "1";
                XmlElement ownerID = inputXMLDoc.CreateElement("OwnerID");
                transactionQuery.AppendChild(ownerID).InnerText = "0";
            }
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement includeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                transactionQuery.AppendChild(includeLinkedTxns).InnerText = "1";
            }
            string inputXML = inputXMLDoc.OuterXml;
            string ticket = string.Empty;
            string resp = string.Empty;

            // Session handling is the same as in the desktop methods: end the stored ticket, begin
            // a new session, store the new ticket.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                ticket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
            }
            // Exceptions from this call reach the caller, and nothing is logged for the request in
            // that case.
            resp = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputXML);

            try
            {
                string logpath = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                // A failing save here skips the response log and all status recording.
                inputXMLDoc.Save(logpath + @"\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resp);
                    outputXMLDoc.Save(logpath + @"\ExportResponse.xml");
                }
                string msg = string.Empty;
                string strErrorType = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resp);
                    // The response is searched under the desktop QBXML root using the name derived
                    // from TransTypeReq.
                    XmlNodeList byResp = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    if (byResp != null)
                    {
                        foreach (XmlNode aXMLNode in byResp)
                        {
                            string strStatusSeverity = aXMLNode.Attributes["statusSeverity"].Value.ToString();
                            if (strStatusSeverity == "Info" || strStatusSeverity == "Error" || strStatusSeverity == "Warn")
                            {
                                strErrorType = string.Empty;
                                try
                                {
                                    strErrorType = aXMLNode.Attributes["requestID"].Value.ToString();

                                }
                                catch { }
                                msg = aXMLNode.Attributes["statusMessage"].Value.ToString();
                                if (!msg.Contains("Status OK"))
                                {
                                    msg = "\nThe Export Error is : ";
                                    msg += "\n ";
                                    msg += aXMLNode.Attributes["statusMessage"].Value.ToString();
                                }
                                else
                                {
                                    msg = string.Empty;
                                }

                                // One line per Info, Error or Warn status is appended to sb, blank
                                // for OK statuses.
                                DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(msg.ToString());
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // The raw response is returned whether or not logging and status reading succeeded.
            return resp;
        }
    }
}
