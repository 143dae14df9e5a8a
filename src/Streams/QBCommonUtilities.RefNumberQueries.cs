/*
 * Builds qbXML and qbposXML query requests, sends each one through a request processor held by the
 * CommonUtilities singleton, and returns the raw response text. Every method follows the same
 * path: it assembles an XmlDocument request, picks a session ticket, calls ProcessRequest, saves
 * the request and response under the log directory, and appends status messages to the singleton's
 * shared sb builder. Sessions are shared through the singleton. A method that opens a session
 * stores its ticket in QBSessionTicket and leaves it open, and the next call that opens a session
 * ends that ticket first. The desktop methods differ in the query options they add, while the two
 * point-of-sale methods add number-range and customer filters under a QBPOSXML root.
 */
using DataProcessingBlocks;
using Interop.QBXMLRP2Lib;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace Streams
{
    public partial class QBCommonUtilities
    {
        /// <summary>
        /// If the list of transactions is to be applyed with Entity filter, this function is used.
        /// </summary>
        /// <param name="TransTypeReq"></param>
        /// <param name="QBFileName"></param>
        /// <param name="FromRefNum"></param>
        /// <param name="ToRefNum"></param>
        /// <param name="entityFilter"></param>
        public static string GetListFromQuickBook(string TransTypeReq, string QBFileName, string FromRefNum, string ToRefNum, List<string> entityFilter)
        {
            // The request is built as a DOM, so child order is set by append order: the
            // declaration, then the qbxml processing instruction, then the QBXML root holding one
            // message set with one query element. Moving any of the append blocks below changes
            // the element order that is sent.
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", null, null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"")); // like <?qbxml version="2.0"?>
            XmlElement outer = requestXmlDoc.CreateElement("QBXML");
            requestXmlDoc.AppendChild(outer);

            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(qbXMLMsgsRq);
            // stopOnError asks the processor to stop at the first failing request in the message
            // set. Only one query element is ever added here, so it applies to that single
            // request.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // TransTypeReq is used as the element name unchanged, so it must be a full request
            // name such as InvoiceQueryRq. The same string later selects the matching response
            // node, and requestID 1 is the only id in the message.
            XmlElement transQuery = requestXmlDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(transQuery);
            transQuery.SetAttribute("requestID", "1");

            // The entity filter is sent only when the list is non-empty and holds no "All" entry.
            // An empty list, or one with "All" anywhere in it, leaves the query unfiltered by
            // name. A null list throws here, before any session work.
            if (entityFilter.Count != 0)
            {
                if (!entityFilter.Contains("All"))
                {
                    XmlElement EntityFilter = requestXmlDoc.CreateElement("EntityFilter");
                    transQuery.AppendChild(EntityFilter);
                    // Each entry becomes its own FullName element, so a duplicate entry is sent
                    // twice. The fixed text "     :     Employee" is removed wherever it occurs,
                    // so "ABC     :     Employee" is sent as "ABC", and entries without that text
                    // pass unchanged.
                    foreach(string str in entityFilter)
                    {
                        XmlElement FullName = requestXmlDoc.CreateElement("FullName");
                        EntityFilter.AppendChild(FullName);
                        FullName.InnerText = str.Replace("     :     Employee",string.Empty);
                    }

                }
            }


            // The ref number range is always added, even when FromRefNum or ToRefNum is empty. It
            // is appended after EntityFilter, so it follows that element in the request.
            XmlElement RefNumberRangeFilter = requestXmlDoc.CreateElement("RefNumberRangeFilter");
            transQuery.AppendChild(RefNumberRangeFilter);
            XmlElement FromRefNum1 = requestXmlDoc.CreateElement("FromRefNumber");
                RefNumberRangeFilter.AppendChild(FromRefNum1).InnerText = FromRefNum;
                XmlElement ToRefNum1 = requestXmlDoc.CreateElement("ToRefNumber");
                RefNumberRangeFilter.AppendChild(ToRefNum1).InnerText = ToRefNum;
            // Line items are requested for every type except time tracking. This element follows
            // the range filter, and the OwnerID and IncludeLinkedTxns blocks below come after it.
            if (TransTypeReq != "TimeTrackingQueryRq")
            {
                XmlElement includelineitems = requestXmlDoc.CreateElement("IncludeLineItems");

                transQuery.AppendChild(includelineitems).InnerText = "1";
            }

            //To Fetch Only Inventory, Non-Inventory or Service Parent Item List, their sub-items will be fetched by default
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                // The three item checks are separate ifs, and TransTypeReq is a single name, so at
                // most one of them matches and OwnerID is added only once.
                XmlElement OwnerElement = requestXmlDoc.CreateElement("OwnerID");
                transQuery.AppendChild(OwnerElement).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                XmlElement OwnerElement = requestXmlDoc.CreateElement("OwnerID");
                transQuery.AppendChild(OwnerElement).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                XmlElement OwnerElement = requestXmlDoc.CreateElement("OwnerID");
                transQuery.AppendChild(OwnerElement).InnerText = "0";
            }

            //To Enable Transaction Local User Datas Fetch for Invoice, Bill, SalesOrder, CreditMemo
            if(TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "CreditMemoQueryRq" || TransTypeReq == "BillPaymentCreditCardQueryRq" || TransTypeReq == "CreditCardChargeQueryRq" || TransTypeReq == "CreditCardCreditQueryRq" || TransTypeReq == "CheckQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "EstimateQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
            {
                // None of the types in this list appear in the item, Bill/Invoice or ItemReceipt
                // blocks, so no query gets OwnerID twice.
                XmlElement OwnerElement = requestXmlDoc.CreateElement("OwnerID");
                transQuery.AppendChild(OwnerElement).InnerText = "0";
            }


            // Bill and invoice queries also ask for linked transactions. IncludeLinkedTxns is
            // appended before OwnerID, so that is the order in the request.
            if (TransTypeReq == "BillQueryRq" || TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement includelinktxn = requestXmlDoc.CreateElement("IncludeLinkedTxns");
                transQuery.AppendChild(includelinktxn).InnerText = "1";

                XmlElement OwnerElement = requestXmlDoc.CreateElement("OwnerID");
                transQuery.AppendChild(OwnerElement).InnerText = "0";
            }
            
            // Item receipts get the same pair as bills and invoices: linked transactions first,
            // then OwnerID.
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement includelinktxn = requestXmlDoc.CreateElement("IncludeLinkedTxns");
                transQuery.AppendChild(includelinktxn).InnerText = "1";

                XmlElement OwnerElement = requestXmlDoc.CreateElement("OwnerID");
                transQuery.AppendChild(OwnerElement).InnerText = "0";
            }
            // Vendor credits get linked transactions but no OwnerID.
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement includelinktxn = requestXmlDoc.CreateElement("IncludeLinkedTxns");
                transQuery.AppendChild(includelinktxn).InnerText = "1";
            }

            // The request text is taken before any session work. The document itself is written to
            // the log only after the processor call returns.
            string inputXMLDoc = requestXmlDoc.OuterXml;
            string ticket = string.Empty;
            string response = string.Empty;
            // With the desktop option set, a new session is opened for QBFileName on every call.
            // Otherwise the ticket already held in ticketvalue is reused, and no session is begun
            // or ended here.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                // A stored ticket that can no longer be ended is ignored; a failure to open the
                // file reaches the caller.
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }

                // qbFileOpenDoNotCare lets the file open in either single- or multi-user mode. The
                // new ticket is stored in QBSessionTicket and the session stays open, so the next
                // call through this branch ends it.
                ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            

            // ProcessRequest sits outside the try below. A processor failure therefore reaches the
            // caller with no log file written and no status message added.
            response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputXMLDoc);

            // Logging and status reading share one empty catch. If the log directory cannot be
            // written, the response is not well-formed XML, or a status attribute is missing, the
            // rest of this block is skipped but the response is still returned.
            try
            {
                string logpath = CommonUtilities.GetInstance().logDirectoryPath;
                // Each call overwrites ExportRequest.xml and ExportResponse.xml, so the files hold
                // only the latest exchange. A failed request save also prevents the response save.
                requestXmlDoc.Save(logpath + "\\ExportRequest.xml");
                if (response != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(response);
                    responseXmlDoc.Save(logpath + "\\ExportResponse.xml");
                }
                string str = string.Empty;
                string ErrorString = string.Empty;
                if (response != string.Empty)
                {
                    System.Xml.XmlDocument responseXmlDoc = new System.Xml.XmlDocument();
                    responseXmlDoc.LoadXml(response);
                    // The response node name is the request name with "Rq" replaced by "Rs". For
                    // example, InvoiceQueryRq selects /QBXML/QBXMLMsgsRs/InvoiceQueryRs.
                    foreach (System.Xml.XmlNode rsNode in responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        string statusSeverity = rsNode.Attributes["statusSeverity"].Value.ToString();
                        // Only these three severities are examined. A node with any other severity
                        // adds nothing to sb.
                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                requestID = rsNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            str = rsNode.Attributes["statusMessage"].Value.ToString();
                            // A message containing "Status OK" still reaches AppendLine as an
                            // empty string, so it adds a blank line. Any other message is written
                            // as "The Export Error is : " followed by the message text on the next
                            // lines.
                            if (!(str.Contains("Status OK")))
                            {
                                str = "\nThe Export Error is : ";
                                str += "\n ";
                                str += rsNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                str = string.Empty;
                            }



                            // sb belongs to the singleton, so messages build up across calls; none
                            // of the methods here clear it.
                            CommonUtilities.GetInstance().sb.AppendLine(str.ToString());
                        }
                    }
                }
            }
            catch
            {

            }

            // An empty string means the processor returned nothing. Otherwise the caller gets the
            // raw XML, even when its status reported an error.
            return response;
        }

        /// <summary>
        /// void GetListFromQuickBook(string TransTypeReq, string QBFileName, string FromRefNum, string ToRefNum)
        /// The function is for exporting based on a from/to ref number range
        /// </summary>
        /// <param name="TransTypeReq"></param>
        /// <param name="QBFileName"></param>
        /// <param name="FromRefNum"></param>
        /// <param name="ToRefNum"></param>
        public static string GetListFromQuickBook(string TransTypeReq, string QBFileName, string FromRefNum, string ToRefNum)
        {
            // This overload builds the same request as the entity-filter one but has no name
            // filter, so RefNumberRangeFilter is the first child of the query element.
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", null, null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"")); // like <?qbxml version="2.0"?>
            XmlElement outer = requestXmlDoc.CreateElement("QBXML");
            requestXmlDoc.AppendChild(outer);

            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement transQuery = requestXmlDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(transQuery);
            transQuery.SetAttribute("requestID", "1");

            XmlElement RefNumberRangeFilter = requestXmlDoc.CreateElement("RefNumberRangeFilter");
            transQuery.AppendChild(RefNumberRangeFilter);
            XmlElement FromRefNum1 = requestXmlDoc.CreateElement("FromRefNumber");
            RefNumberRangeFilter.AppendChild(FromRefNum1).InnerText = FromRefNum;
            XmlElement ToRefNum1 = requestXmlDoc.CreateElement("ToRefNumber");
            RefNumberRangeFilter.AppendChild(ToRefNum1).InnerText = ToRefNum;
            // Build assembly queries are also kept out of IncludeLineItems here. Instead they
            // receive OwnerID in a block below.
            if (TransTypeReq != "TimeTrackingQueryRq" && TransTypeReq != "BuildAssemblyQueryRq")
            {
                XmlElement includelineitems = requestXmlDoc.CreateElement("IncludeLineItems");
                transQuery.AppendChild(includelineitems).InnerText = "1";
            }
            //To Fetch Only Inventory, Non-Inventory or Service Parent Item List, their sub-items will be fetched by default
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                XmlElement OwnerElement = requestXmlDoc.CreateElement("OwnerID");
                transQuery.AppendChild(OwnerElement).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                XmlElement OwnerElement = requestXmlDoc.CreateElement("OwnerID");
                transQuery.AppendChild(OwnerElement).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                XmlElement OwnerElement = requestXmlDoc.CreateElement("OwnerID");
                transQuery.AppendChild(OwnerElement).InnerText = "0";
            }

            //To Enable Transaction Local User Datas Fetch for Invoice, Bill, SalesOrder, CreditMemo
            if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "CreditMemoQueryRq" || TransTypeReq == "BillPaymentCreditCardQueryRq" || TransTypeReq == "CreditCardChargeQueryRq" || TransTypeReq == "CreditCardCreditQueryRq" || TransTypeReq == "CheckQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "EstimateQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
            {
                XmlElement OwnerElement = requestXmlDoc.CreateElement("OwnerID");
                transQuery.AppendChild(OwnerElement).InnerText = "0";
            }
            if (TransTypeReq == "BillQueryRq" || TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement includelinktxn = requestXmlDoc.CreateElement("IncludeLinkedTxns");
                transQuery.AppendChild(includelinktxn).InnerText = "1";
                XmlElement OwnerElement = requestXmlDoc.CreateElement("OwnerID");
                transQuery.AppendChild(OwnerElement).InnerText = "0";
            }
            // Build assembly gets OwnerID only in this overload; the entity-filter overload adds
            // nothing for it except line items.
            if (TransTypeReq == "BuildAssemblyQueryRq")
            {
                XmlElement OwnerElement = requestXmlDoc.CreateElement("OwnerID");
                transQuery.AppendChild(OwnerElement).InnerText = "0";
            }
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement includelinktxn = requestXmlDoc.CreateElement("IncludeLinkedTxns");
                transQuery.AppendChild(includelinktxn).InnerText = "1";
                XmlElement OwnerElement = requestXmlDoc.CreateElement("OwnerID");
                transQuery.AppendChild(OwnerElement).InnerText = "0";
            }
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement includelinktxn = requestXmlDoc.CreateElement("IncludeLinkedTxns");
                transQuery.AppendChild(includelinktxn).InnerText = "1";
            }

            string inputXMLDoc = requestXmlDoc.OuterXml;
            string ticket = string.Empty;
            string response = string.Empty;
            // Session handling matches the entity-filter overload: a new desktop session replaces
            // the stored ticket, otherwise ticketvalue is reused.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }

                ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }


            // As above, a processor failure propagates, and nothing is logged for this call.
            response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputXMLDoc);

            // Any failure in saving, parsing or status reading is swallowed here, and the response
            // is returned unchanged.
            try
            {
                string logpath = CommonUtilities.GetInstance().logDirectoryPath;
                requestXmlDoc.Save(logpath + "\\ExportRequest.xml");
                if (response != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(response);
                    responseXmlDoc.Save(logpath + "\\ExportResponse.xml");
                }
                string str = string.Empty;
                string ErrorString = string.Empty;
                if (response != string.Empty)
                {
                    System.Xml.XmlDocument responseXmlDoc = new System.Xml.XmlDocument();
                    responseXmlDoc.LoadXml(response);
                    // For example, SalesOrderQueryRq selects the SalesOrderQueryRs nodes.
                    foreach (System.Xml.XmlNode rsNode in responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        string statusSeverity = rsNode.Attributes["statusSeverity"].Value.ToString();
                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                requestID = rsNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            // Only messages without "Status OK" are shown as export errors; an OK
                            // message still adds an empty line.
                            str = rsNode.Attributes["statusMessage"].Value.ToString();
                            if (!(str.Contains("Status OK")))
                            {
                                str = "\nThe Export Error is : ";
                                str += "\n ";
                                str += rsNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                str = string.Empty;
                            }



                            CommonUtilities.GetInstance().sb.AppendLine(str.ToString());
                        }
                    }
                }
            }
            catch
            {

            }

            // The response string is returned whether or not the status scan finished.
            return response;
        }

        //Function created for getting a transaction from QB for making it order by item type
        public static string GetAllListFromQuickBook(string TransTypeReq, string QBFileName, string txnId)
        {
            // This method fetches one transaction by TxnID along with its line items. Unlike the
            // range queries, the declaration names the ISO-8859-1 encoding and the query element
            // has no requestID attribute.
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"")); // like <?qbxml version="2.0"?>
            XmlElement outer = requestXmlDoc.CreateElement("QBXML");
            requestXmlDoc.AppendChild(outer);

            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement transQuery = requestXmlDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(transQuery);

            // TxnID is the only filter. No OwnerID, linked-transaction or range elements are
            // added, whatever TransTypeReq is.
            XmlElement txnElement = requestXmlDoc.CreateElement("TxnID");
            transQuery.AppendChild(txnElement).InnerText = txnId;

            // Line items are requested for every type here, including time tracking and build
            // assembly, which the range overloads leave out.
            XmlElement includelineitems = requestXmlDoc.CreateElement("IncludeLineItems");
            transQuery.AppendChild(includelineitems).InnerText = "1";

            string inputXMLDoc = requestXmlDoc.OuterXml;
            string ticket = string.Empty;
            string response = string.Empty;

            // This uses the same desktop-session rule as the range queries, so calling it also
            // ends any session a previous call left in QBSessionTicket.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }

                ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            // An error from ProcessRequest is not caught and goes straight to the caller.
            response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputXMLDoc);

            try
            {
                string logpath = CommonUtilities.GetInstance().logDirectoryPath;
                requestXmlDoc.Save(logpath + "\\ExportRequest.xml");
                if (response != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(response);
                    responseXmlDoc.Save(logpath + "\\ExportResponse.xml");
                }
                string str = string.Empty;
                string ErrorString = string.Empty;
                if (response != string.Empty)
                {
                    System.Xml.XmlDocument responseXmlDoc = new System.Xml.XmlDocument();
                    responseXmlDoc.LoadXml(response);
                    // The response is matched by the same Rq-to-Rs swap; for example,
                    // SalesOrderQueryRq selects SalesOrderQueryRs.
                    foreach (System.Xml.XmlNode rsNode in responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        string statusSeverity = rsNode.Attributes["statusSeverity"].Value.ToString();
                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                requestID = rsNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            str = rsNode.Attributes["statusMessage"].Value.ToString();
                            // The message text is read a second time for the error form, so both
                            // reads depend on the statusMessage attribute being present.
                            if (!(str.Contains("Status OK")))
                            {
                                str = "\nThe Export Error is : ";
                                str += "\n ";
                                str += rsNode.Attributes["statusMessage"].Value.ToString();

                            }
                            else
                            {
                                str = string.Empty;
                            }



                            CommonUtilities.GetInstance().sb.AppendLine(str.ToString());
                        }
                    }
                }
            }
            catch
            {

            }

            // The raw response is returned as received from ProcessRequest.
            return response;
        }

        public static string GetListFromQBPOS(string TransTypeReq, string QBFileName, string FromRefNum, string ToRefNum)
        {
            // In the point-of-sale variant, the processing instruction is qbposxml and the root is
            // QBPOSXML, using the same version value as the desktop requests.
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", null, null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"")); // like <?qbxml version="2.0"?>
            XmlElement outer = requestXmlDoc.CreateElement("QBPOSXML");
            requestXmlDoc.AppendChild(outer);

            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBPOSXMLMsgsRq");
            outer.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement transQuery = requestXmlDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(transQuery);
            transQuery.SetAttribute("requestID", "1");
            // Only sales order and purchase order queries get a number range, each in its own
            // filter element. Any other TransTypeReq is sent with no filter, and FromRefNum and
            // ToRefNum are ignored.
            if (TransTypeReq == "SalesOrderQueryRq")
            {
                XmlElement SalesOrderNumberRangeFilter = requestXmlDoc.CreateElement("SalesOrderNumberRangeFilter");
                transQuery.AppendChild(SalesOrderNumberRangeFilter);
                XmlElement FromRefNum1 = requestXmlDoc.CreateElement("FromSalesOrderNumber");
                SalesOrderNumberRangeFilter.AppendChild(FromRefNum1).InnerText = FromRefNum;
                XmlElement ToRefNum1 = requestXmlDoc.CreateElement("ToSalesOrderNumber");
                SalesOrderNumberRangeFilter.AppendChild(ToRefNum1).InnerText = ToRefNum;
            }
            // Purchase orders use their own From/To element names inside
            // PurchaseOrderNumberRangeFilter.
            if (TransTypeReq == "PurchaseOrderQueryRq")
            {
                XmlElement PurchaseOrderNumberRangeFilter = requestXmlDoc.CreateElement("PurchaseOrderNumberRangeFilter");
                transQuery.AppendChild(PurchaseOrderNumberRangeFilter);
                XmlElement FromRefNum1 = requestXmlDoc.CreateElement("FromPurchaseOrderNumber");
                PurchaseOrderNumberRangeFilter.AppendChild(FromRefNum1).InnerText = FromRefNum;
                XmlElement ToRefNum1 = requestXmlDoc.CreateElement("ToPurchaseOrderNumber");
                PurchaseOrderNumberRangeFilter.AppendChild(ToRefNum1).InnerText = ToRefNum;
            }

            string inputXMLDoc = requestXmlDoc.OuterXml;
            string ticket = string.Empty;
            string response = string.Empty;
            // The point-of-sale processor's BeginSession takes only the file name, with no open
            // mode. A stored ticket that can no longer be ended is ignored.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }

                // The ticket goes into QBSessionTicket, the same field the desktop methods use. A
                // later call of either kind therefore tries to end it, and a failure to do so is
                // swallowed.
                ticket = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                // Without the point-of-sale option, the stored ticketvalue is passed to the
                // point-of-sale processor.
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            // A failing point-of-sale request throws to the caller before anything is logged.
            response = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(ticket, inputXMLDoc);

            try
            {
                string logpath = CommonUtilities.GetInstance().logDirectoryPath;
                // The same ExportRequest.xml and ExportResponse.xml files are overwritten as in
                // the desktop methods, so a point-of-sale call replaces the desktop log of an
                // earlier call.
                requestXmlDoc.Save(logpath + "\\ExportRequest.xml");
                if (response != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(response);
                    responseXmlDoc.Save(logpath + "\\ExportResponse.xml");
                }
                string str = string.Empty;
                string ErrorString = string.Empty;
                if (response != string.Empty)
                {
                    System.Xml.XmlDocument responseXmlDoc = new System.Xml.XmlDocument();
                    responseXmlDoc.LoadXml(response);
                    // The status nodes are selected under the QBPOSXML/QBPOSXMLMsgsRs path with the "Rq"
                    // to "Rs" suffix swap.
                    foreach (System.Xml.XmlNode rsNode in responseXmlDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        string statusSeverity = rsNode.Attributes["statusSeverity"].Value.ToString();
                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                requestID = rsNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            str = rsNode.Attributes["statusMessage"].Value.ToString();
                            // A "Status OK" message adds a blank line to sb, and any other message
                            // is recorded as an export error.
                            if (!(str.Contains("Status OK")))
                            {
                                str = "\nThe Export Error is : ";
                                str += "\n ";
                                str += rsNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                str = string.Empty;
                            }



                            CommonUtilities.GetInstance().sb.AppendLine(str.ToString());
                        }
                    }
                }
            }
            catch
            {

            }

            // An empty string means ProcessRequest returned nothing.
            return response;
        }

        //To get List - SalesOrder File from QBPOS
        public static string GetSalesOrderListFromQBPOS(string TransTypeReq, string QBFileName, string FromRefNum, string ToRefNum, List<string> companyName)
        {
            // This builds the same QBPOSXML skeleton as GetListFromQBPOS, then adds customer ids
            // before the sales order number range.
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", null, null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"")); // like <?qbxml version="2.0"?>
            XmlElement outer = requestXmlDoc.CreateElement("QBPOSXML");
            requestXmlDoc.AppendChild(outer);

            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBPOSXMLMsgsRq");
            outer.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement transQuery = requestXmlDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(transQuery);
            transQuery.SetAttribute("requestID", "1");

            // cMPList collects the requested names, but any "All" entry clears it and stops the
            // loop. For example, ["A", "All", "B"] ends empty, so no customer filter is sent. A
            // null companyName throws here.
            List<string> cMPList = new List<string>();
            foreach (string item in companyName)
            {
                if (item.ToString() == "All")
                {
                    cMPList.Clear();
                    break;
                }
                else if (item != "All")
                {
                    cMPList.Add(item);
                }
            }
            // An empty cMPList skips customer filtering entirely. For types other than sales
            // orders and sales receipts, the names are ignored.
            if(cMPList.Count>0)
            {
                //Filtering Cusomters in the Query
                if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
                {
                    // Only the first company name is looked up; with no customer ids found,
                    // nothing is sent.
                    foreach (string companyname in cMPList)
                    {
                        // The id lookup gets the same file name and request type. Each id it
                        // returns becomes a CustomerListID element, appended before the number
                        // range filter.
                        List<string> Customerlistid = GetCustomerListIdFromQBPOS(QBFileName, TransTypeReq, companyname.ToString());
                        if (Customerlistid.Count > 0)
                        {
                            foreach (string cmpId in Customerlistid)
                            {
                                XmlElement CustomerListId = requestXmlDoc.CreateElement("CustomerListID");
                                CustomerListId.InnerText = cmpId;
                                transQuery.AppendChild(CustomerListId);
                            }
                            break;
                        }
                        else
                        {
                            // A name that matches no customer has no sales.
                            return string.Empty;
                        }
                    }
                }
            }
            // Sales receipts get no number range here, so for them FromRefNum and ToRefNum have no
            // effect.
            if (TransTypeReq == "SalesOrderQueryRq")
            {
                XmlElement SalesOrderNumberRangeFilter = requestXmlDoc.CreateElement("SalesOrderNumberRangeFilter");
                transQuery.AppendChild(SalesOrderNumberRangeFilter);
                XmlElement FromRefNum1 = requestXmlDoc.CreateElement("FromSalesOrderNumber");
                SalesOrderNumberRangeFilter.AppendChild(FromRefNum1).InnerText = FromRefNum;
                XmlElement ToRefNum1 = requestXmlDoc.CreateElement("ToSalesOrderNumber");
                SalesOrderNumberRangeFilter.AppendChild(ToRefNum1).InnerText = ToRefNum;
            }

            string inputXMLDoc = requestXmlDoc.OuterXml;
            string ticket = string.Empty;
            string response = string.Empty;
            // Session handling matches GetListFromQBPOS: a new point-of-sale session replaces the
            // stored ticket, otherwise ticketvalue is reused.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }

                ticket = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            // As in the other methods, a failing request propagates and leaves no log files for
            // this call.
            response = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(ticket, inputXMLDoc);

            try
            {
                string logpath = CommonUtilities.GetInstance().logDirectoryPath;
                requestXmlDoc.Save(logpath + "\\ExportRequest.xml");
                if (response != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(response);
                    responseXmlDoc.Save(logpath + "\\ExportResponse.xml");
                }
                string str = string.Empty;
                string ErrorString = string.Empty;
                if (response != string.Empty)
                {
                    System.Xml.XmlDocument responseXmlDoc = new System.Xml.XmlDocument();
                    responseXmlDoc.LoadXml(response);
                    // Status nodes are read from the QBPOSXML response path. For example,
                    // SalesReceiptQueryRq selects SalesReceiptQueryRs.
                    foreach (System.Xml.XmlNode rsNode in responseXmlDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        string statusSeverity = rsNode.Attributes["statusSeverity"].Value.ToString();
                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                requestID = rsNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            str = rsNode.Attributes["statusMessage"].Value.ToString();
                            // A non-OK message is recorded as an export error in sb, and an OK one
                            // adds a blank line.
                            if (!(str.Contains("Status OK")))
                            {
                                str = "\nThe Export Error is : ";
                                str += "\n ";
                                str += rsNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                str = string.Empty;
                            }



                            CommonUtilities.GetInstance().sb.AppendLine(str.ToString());
                        }
                    }
                }
            }
            catch
            {

            }

            // An empty string can also come from the early return above. That return exits before
            // this method opens a session, sends a request or writes a log file.
            return response;
        }
    }
}
