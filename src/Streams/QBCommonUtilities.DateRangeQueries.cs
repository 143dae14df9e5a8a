/*
 * Builds a qbXML query that limits one request type to a span of transaction dates, sends it
 * through the shared request processor, and returns the raw response text. Every method follows
 * the same path: it builds the XML request, picks or opens a session ticket, calls ProcessRequest,
 * and then writes the request and response to the log folder and adds status messages to the
 * shared message buffer. The methods differ only in which optional child elements they add for
 * each request type and in how an entity filter is given. They all share state on the
 * CommonUtilities singleton: the supported version, the request processor, the session ticket, the
 * log path and the message buffer.
 */
using System;
using System.Collections.Generic;
namespace Streams
{
    public partial class QBCommonUtilities
        {

        /// <summary>
        /// Builds a date-range query for the request type TransTypeReq and can narrow it to the
        /// names in entityFilter. It returns the response string from ProcessRequest without
        /// changes. That string is returned even when the response reports an error; such errors go
        /// only to the shared message buffer. An exception from ProcessRequest is not caught here,
        /// so it reaches the caller. Failures while logging or parsing are swallowed, and the
        /// response is still returned.
        /// </summary>
        public static string GetListFromQuickBook(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            //Create a XML document for Request
            System.Xml.XmlDocument inputXMLDocUsingManualAppendChild = new System.Xml.XmlDocument();
            // The document is built node by node, so the order of the AppendChild calls below is
            // the order of the elements in the request text.
            System.Xml.XmlDeclaration xmldecl;
            xmldecl = inputXMLDocUsingManualAppendChild.CreateXmlDeclaration("1.0", null, null);
            inputXMLDocUsingManualAppendChild.AppendChild(xmldecl);
            // The qbxml processing instruction carries the version string stored on the singleton.
            // This instruction must come before the QBXML root element, so it is appended first.
            inputXMLDocUsingManualAppendChild.AppendChild(inputXMLDocUsingManualAppendChild.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement root = inputXMLDocUsingManualAppendChild.CreateElement("QBXML");
            inputXMLDocUsingManualAppendChild.AppendChild(root);

            //Set Request
            System.Xml.XmlElement QBXMLMsgsRq = inputXMLDocUsingManualAppendChild.CreateElement("QBXMLMsgsRq");
            // QBXMLMsgsRq is the single wrapper that holds the one query element built below.
            root.AppendChild(QBXMLMsgsRq);
            // With stopOnError, processing stops at the first failing request. Only one request is
            // sent here, so in practice the response holds one status.
            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // The query element is named directly from TransTypeReq, so the caller must pass a
            // full request name such as "InvoiceQueryRq". The response element name is later
            // derived from the same string.
            System.Xml.XmlElement xmlElCustomerQueryRq = inputXMLDocUsingManualAppendChild.CreateElement(TransTypeReq);
            QBXMLMsgsRq.AppendChild(xmlElCustomerQueryRq);
            // requestID is fixed at "1" because each call sends exactly one request.
            xmlElCustomerQueryRq.SetAttribute("requestID", "1");

            // The date filter is always added as the first child of the query element, before any
            // entity filter or flags.
            System.Xml.XmlElement TxnDateRangeFilter = inputXMLDocUsingManualAppendChild.CreateElement("TxnDateRangeFilter");
            xmlElCustomerQueryRq.AppendChild(TxnDateRangeFilter);
            System.Xml.XmlElement FromTxnDate = inputXMLDocUsingManualAppendChild.CreateElement("FromTxnDate");
            // The "yyyy-MM-dd" format writes a four-digit year, two-digit month and two-digit day,
            // and drops the time of day. FromDate and ToDate are sent as given, and nothing checks
            // that FromDate is earlier than ToDate.
            TxnDateRangeFilter.AppendChild(FromTxnDate).InnerText = FromDate.ToString("yyyy-MM-dd");
            System.Xml.XmlElement ToTxnDate = inputXMLDocUsingManualAppendChild.CreateElement("ToTxnDate");
            TxnDateRangeFilter.AppendChild(ToTxnDate).InnerText = ToDate.ToString("yyyy-MM-dd");

            // No entity filter is added when the list is empty or when any entry is "All". A list
            // such as { "All", "X" } therefore returns every entity. A null list would throw at
            // Count before any request is sent.
            if (entityFilter.Count != 0 && !entityFilter.Contains("All"))
            {
                // Time tracking queries take their names under TimeTrackingEntityFilter. Every
                // other request type uses EntityFilter, which the else branch does not cover.
                if (TransTypeReq != "TimeTrackingQueryRq")
                {
                    System.Xml.XmlElement EntityFilter = inputXMLDocUsingManualAppendChild.CreateElement("EntityFilter");
                    xmlElCustomerQueryRq.AppendChild(EntityFilter);
                    // One FullName child is written for each list entry, in list order, and
                    // duplicate entries produce duplicate FullName elements.
                    foreach (string entityF in entityFilter)
                    {

                        System.Xml.XmlElement FullName = inputXMLDocUsingManualAppendChild.CreateElement("FullName");
                        // The Replace removes the label "     :     Employee" wherever it occurs
                        // in an entry. For example, "Pat     :     Employee" becomes "Pat", and
                        // entries without the label pass through unchanged.
                        EntityFilter.AppendChild(FullName).InnerText = entityF.Replace("     :     Employee", string.Empty);
                    }
                }
                else
                {
                    // This branch is the same as the one above except for the element name; both
                    // strip the Employee label from each name.
                    System.Xml.XmlElement EntityFilter = inputXMLDocUsingManualAppendChild.CreateElement("TimeTrackingEntityFilter");
                    xmlElCustomerQueryRq.AppendChild(EntityFilter);
                    foreach (string entityF in entityFilter)
                    {

                        System.Xml.XmlElement FullName = inputXMLDocUsingManualAppendChild.CreateElement("FullName");
                        EntityFilter.AppendChild(FullName).InnerText = entityF.Replace("     :     Employee", string.Empty);
                    }
                }
            }

            // Time tracking and vehicle mileage queries get no IncludeLineItems flag. Every other
            // request type gets it with the value "1".
            if (TransTypeReq != "TimeTrackingQueryRq" && TransTypeReq != "VehicleMileageQueryRq")
            {
                System.Xml.XmlElement IncludeRetElement = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLineItems");
                xmlElCustomerQueryRq.AppendChild(IncludeRetElement).InnerText = "1";
            }
            // The three item queries, together with the transaction lists below, add OwnerID "0".
            // Each of these if statements is independent, so a single request type can collect
            // more than one flag.
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            // These nine transaction request types get OwnerID "0" but not IncludeLinkedTxns.
            if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "CreditMemoQueryRq" || TransTypeReq == "BillPaymentCreditCardQueryRq" || TransTypeReq == "CreditCardChargeQueryRq" || TransTypeReq == "CreditCardCreditQueryRq" || TransTypeReq == "CheckQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "EstimateQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            // Bills and invoices ask for linked transactions as well as OwnerID. IncludeLinkedTxns
            // is appended first, so it comes before OwnerID in the request.
            if (TransTypeReq == "BillQueryRq" || TransTypeReq == "InvoiceQueryRq")
            {
                System.Xml.XmlElement IncludeLinkedTxns = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLinkedTxns");
                xmlElCustomerQueryRq.AppendChild(IncludeLinkedTxns).InnerText = "1";

                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            // Item receipts get the same two flags, in the same order, as bills and invoices.
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                System.Xml.XmlElement IncludeLinkedTxns = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLinkedTxns");
                xmlElCustomerQueryRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            // Vendor credits get only IncludeLinkedTxns and no OwnerID.
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                System.Xml.XmlElement IncludeLinkedTxns = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLinkedTxns");
                xmlElCustomerQueryRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
            }
            // OuterXml includes the declaration and the processing instruction, so the string sent
            // to the processor is the full document.
            string inputXML = inputXMLDocUsingManualAppendChild.OuterXml;

            string strresponse = string.Empty;
            string productionTicket = string.Empty;
            // The static flag from TransactionImporter chooses how the ticket is obtained. When it
            // is true, a session is opened on QBFileName for every call; otherwise QBFileName is
            // not used at all.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
            {
                try
                {
                    // The shared session is closed and a new one is begun on QBFileName, so each
                    // call works against that file. A ticket that is already ended is ignored here.
                    DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                    // ignored
                }
                // qbFileOpenDoNotCare accepts the company file in whichever open mode it is
                // already in, single or multi user. The new ticket is kept as the shared session,
                // so the next call ends it.
                productionTicket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                // The stored ticket is the one the next call will end, so calls must not overlap
                // on the shared session.
                DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = productionTicket;
            }
            else
            {
                // On this path no session is begun or ended; the method relies on a ticketvalue
                // that was set elsewhere before the call.
                productionTicket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
            }
            // ProcessRequest runs outside the try block below, so a failure to send the request
            // propagates. Only the logging and parsing steps that follow are protected.
            strresponse = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(productionTicket, inputXML);

            // Everything from here to the return is best effort. If any step throws, such as a
            // missing log folder, malformed response XML or a missing attribute, the remaining
            // steps are skipped silently.
            try
            {
                string logdirname = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                // The request is written to the same fixed file name on every call, so only the
                // most recent request is kept.
                inputXMLDocUsingManualAppendChild.Save(logdirname + "\\ExportRequest.xml");
                // The response is parsed and saved only when it is not empty. It is loaded into a
                // separate document again further down.
                if (strresponse != string.Empty)
                {
                    System.Xml.XmlDocument outputXMLDocOfAppendChild = new System.Xml.XmlDocument();
                    outputXMLDocOfAppendChild.LoadXml(strresponse);
                    outputXMLDocOfAppendChild.Save(logdirname + "\\ExportResponse.xml");
                }
                string ErrorMessageString = string.Empty;
                string reqID = string.Empty;
                if (strresponse != string.Empty)
                {
                    System.Xml.XmlDocument outputXMLDocOfLinqToXML = new System.Xml.XmlDocument();
                    outputXMLDocOfLinqToXML.LoadXml(strresponse);
                    // The response element name is built by replacing every "Rq" in the request
                    // name with "Rs". For example, "InvoiceQueryRq" gives the path
                    // /QBXML/QBXMLMsgsRs/InvoiceQueryRs.
                    System.Xml.XmlNodeList QBXMLMsgsRsNodeList = outputXMLDocOfLinqToXML.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (System.Xml.XmlNode rsNode in QBXMLMsgsRsNodeList)
                    {
                        // If the statusSeverity attribute is missing, the indexer returns null,
                        // and the exception that follows ends the whole try block.
                        string retcode = rsNode.Attributes["statusSeverity"].Value.ToString();
                        // Only the Info, Error and Warn severities are recorded; a node with any
                        // other severity adds nothing to the buffer.
                        if (retcode == "Info" || retcode == "Error" || retcode == "Warn")
                        {
                            reqID = string.Empty;
                            try
                            {
                                // A missing requestID is tolerated here, unlike statusSeverity and
                                // statusMessage.
                                reqID = rsNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                                // ignored
                            }
                            ErrorMessageString = rsNode.Attributes["statusMessage"].Value.ToString();
                            // A message that contains "Status OK" counts as success and is turned
                            // into an empty string. Any other message is wrapped with an error
                            // heading.
                            if (!ErrorMessageString.Contains("Status OK"))
                            {
                                // The result has the form "\nThe Export Error is : \n " followed
                                // by the original status message, so it starts on a new line in
                                // the buffer.
                                ErrorMessageString = "\nThe Export Error is : ";
                                ErrorMessageString = ErrorMessageString + "\n ";
                                ErrorMessageString = ErrorMessageString + rsNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ErrorMessageString = string.Empty;
                            }
                            // AppendLine adds a line break even for an empty string, so a
                            // successful response still adds one blank line to the shared buffer.
                            DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(ErrorMessageString.ToString());
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }

            // The caller receives the raw response text and must parse the returned records
            // itself.
            return strresponse;
        }

        /// <summary>
        /// Builds the same date-range query without any entity filter. It sends the query, logs it,
        /// records status messages, and returns the raw response in the same way as the overload
        /// that takes a name list.
        /// </summary>
        public static string GetListFromQuickBook(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            //Create a XML document for Request
            System.Xml.XmlDocument inputXMLDocUsingManualAppendChild = new System.Xml.XmlDocument();
            System.Xml.XmlDeclaration xmldecl;
            xmldecl = inputXMLDocUsingManualAppendChild.CreateXmlDeclaration("1.0", null, null);
            // As in every method here, the version comes from the singleton, so a change to
            // SuportedVersion changes all requests built afterward.
            inputXMLDocUsingManualAppendChild.AppendChild(xmldecl);
            inputXMLDocUsingManualAppendChild.AppendChild(inputXMLDocUsingManualAppendChild.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement root = inputXMLDocUsingManualAppendChild.CreateElement("QBXML");
            inputXMLDocUsingManualAppendChild.AppendChild(root);

            //Set Request
            System.Xml.XmlElement QBXMLMsgsRq = inputXMLDocUsingManualAppendChild.CreateElement("QBXMLMsgsRq");
            root.AppendChild(QBXMLMsgsRq);
            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // The query element is named from TransTypeReq, and the response lookup below depends
            // on that name ending in "Rq".
            System.Xml.XmlElement xmlElCustomerQueryRq = inputXMLDocUsingManualAppendChild.CreateElement(TransTypeReq);
            QBXMLMsgsRq.AppendChild(xmlElCustomerQueryRq);
            xmlElCustomerQueryRq.SetAttribute("requestID", "1");

            System.Xml.XmlElement TxnDateRangeFilter = inputXMLDocUsingManualAppendChild.CreateElement("TxnDateRangeFilter");
            xmlElCustomerQueryRq.AppendChild(TxnDateRangeFilter);
            System.Xml.XmlElement FromTxnDate = inputXMLDocUsingManualAppendChild.CreateElement("FromTxnDate");
            // Both dates are written as date-only text in "yyyy-MM-dd" form, so the time parts of
            // FromDate and ToDate have no effect.
            TxnDateRangeFilter.AppendChild(FromTxnDate).InnerText = FromDate.ToString("yyyy-MM-dd");
            System.Xml.XmlElement ToTxnDate = inputXMLDocUsingManualAppendChild.CreateElement("ToTxnDate");
            TxnDateRangeFilter.AppendChild(ToTxnDate).InnerText = ToDate.ToString("yyyy-MM-dd");
            // Compared with the list overload, this one also leaves IncludeLineItems off for build
            // assembly and item group queries, besides time tracking and vehicle mileage.
            if (TransTypeReq != "TimeTrackingQueryRq" && TransTypeReq != "BuildAssemblyQueryRq" && TransTypeReq != "VehicleMileageQueryRq" && TransTypeReq != "ItemGroupQueryRq")
            {
                System.Xml.XmlElement IncludeRetElement = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLineItems");
                xmlElCustomerQueryRq.AppendChild(IncludeRetElement).InnerText = "1";
            }
            // The OwnerID checks that follow match those in the list overload, so the same request
            // types get the value "0".
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "CreditMemoQueryRq" || TransTypeReq == "BillPaymentCreditCardQueryRq" || TransTypeReq == "CreditCardChargeQueryRq" || TransTypeReq == "CreditCardCreditQueryRq" || TransTypeReq == "CheckQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "EstimateQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            // For bills and invoices, IncludeLinkedTxns comes before OwnerID. Changing the order
            // of these two appends changes the order of the elements in the request.
            if (TransTypeReq == "BillQueryRq" || TransTypeReq == "InvoiceQueryRq")
            {
                System.Xml.XmlElement IncludeLinkedTxns = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLinkedTxns");
                xmlElCustomerQueryRq.AppendChild(IncludeLinkedTxns).InnerText = "1";

                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                System.Xml.XmlElement IncludeLinkedTxns = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLinkedTxns");
                xmlElCustomerQueryRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            // Vendor credits get the linked-transactions flag only.
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                System.Xml.XmlElement IncludeLinkedTxns = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLinkedTxns");
                xmlElCustomerQueryRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
            }
            string inputXML = inputXMLDocUsingManualAppendChild.OuterXml;

            string strresponse = string.Empty;
            string productionTicket = string.Empty;
            // When the flag is set, the previous shared session is ended before a new one is
            // begun. This leaves at most one session from these methods on the singleton.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
            {
                try
                {
                    // The shared session is closed and a new one is begun on QBFileName. A ticket
                    // that is already ended is ignored here.
                    DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                    // ignored
                }
                productionTicket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                // Saving the new ticket lets any later call end this session.
                DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = productionTicket;
            }
            else
            {
                // QBFileName is ignored on this branch, and the request goes out on whatever
                // ticket is stored in ticketvalue.
                productionTicket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
            }
            // An exception here skips all logging and leaves the caller to handle the failure.
            strresponse = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(productionTicket, inputXML);

            try
            {
                string logdirname = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                // This overwrites the ExportRequest.xml file written by any earlier call.
                inputXMLDocUsingManualAppendChild.Save(logdirname + "\\ExportRequest.xml");
                if (strresponse != string.Empty)
                {
                    System.Xml.XmlDocument outputXMLDocOfAppendChild = new System.Xml.XmlDocument();
                    outputXMLDocOfAppendChild.LoadXml(strresponse);
                    // Parsing before saving means a response that is not well-formed XML throws.
                    // Neither log file for the response is written, and no status is recorded.
                    outputXMLDocOfAppendChild.Save(logdirname + "\\ExportResponse.xml");
                }
                string ErrorMessageString = string.Empty;
                string reqID = string.Empty;
                if (strresponse != string.Empty)
                {
                    System.Xml.XmlDocument outputXMLDocOfLinqToXML = new System.Xml.XmlDocument();
                    outputXMLDocOfLinqToXML.LoadXml(strresponse);
                    // Replacing every "Rq" maps, for example, "BillQueryRq" to "BillQueryRs",
                    // which matches the response element for this request.
                    System.Xml.XmlNodeList QBXMLMsgsRsNodeList = outputXMLDocOfLinqToXML.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (System.Xml.XmlNode rsNode in QBXMLMsgsRsNodeList)
                    {
                        string retcode = rsNode.Attributes["statusSeverity"].Value.ToString();
                        // Severities other than Info, Error and Warn are skipped without a
                        // message.
                        if (retcode == "Info" || retcode == "Error" || retcode == "Warn")
                        {
                            reqID = string.Empty;
                            try
                            {
                                reqID = rsNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                                // ignored
                            }
                            ErrorMessageString = rsNode.Attributes["statusMessage"].Value.ToString();
                            // A status message counts as success only if it contains the text
                            // "Status OK"; every other message is recorded as an export error.
                            if (!ErrorMessageString.Contains("Status OK"))
                            {
                                ErrorMessageString = "\nThe Export Error is : ";
                                ErrorMessageString = ErrorMessageString + "\n ";
                                ErrorMessageString = ErrorMessageString + rsNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ErrorMessageString = string.Empty;
                            }
                            // Messages are added to the shared buffer and never cleared here, so
                            // lines from several calls pile up until something else reads or
                            // resets it.
                            DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(ErrorMessageString.ToString());
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }

            // The response is returned even if logging or parsing failed, and even if the status
            // reported an error.
            return strresponse;
        }

        /// <summary>
        /// Builds a date-range query that can be limited to a single entity name given as a string.
        /// Only the value "All" turns the filter off. Sending, logging and status recording work as
        /// in the overloads above.
        /// </summary>
        public static string GetListFromQuickBookTxnDate(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string entityFilter)
        {
            //Create a XML document for Request
            System.Xml.XmlDocument inputXMLDocUsingManualAppendChild = new System.Xml.XmlDocument();
            System.Xml.XmlDeclaration xmldecl;
            xmldecl = inputXMLDocUsingManualAppendChild.CreateXmlDeclaration("1.0", null, null);
            inputXMLDocUsingManualAppendChild.AppendChild(xmldecl);
            // The request header is built the same way as in the other methods: a version 1.0
            // declaration, the qbxml instruction with the stored version, then the QBXML root.
            inputXMLDocUsingManualAppendChild.AppendChild(inputXMLDocUsingManualAppendChild.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement root = inputXMLDocUsingManualAppendChild.CreateElement("QBXML");
            inputXMLDocUsingManualAppendChild.AppendChild(root);

            //Set Request
            System.Xml.XmlElement QBXMLMsgsRq = inputXMLDocUsingManualAppendChild.CreateElement("QBXMLMsgsRq");
            root.AppendChild(QBXMLMsgsRq);
            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            System.Xml.XmlElement xmlElCustomerQueryRq = inputXMLDocUsingManualAppendChild.CreateElement(TransTypeReq);
            QBXMLMsgsRq.AppendChild(xmlElCustomerQueryRq);
            // The request has one query, so its requestID is the constant "1".
            xmlElCustomerQueryRq.SetAttribute("requestID", "1");

            System.Xml.XmlElement TxnDateRangeFilter = inputXMLDocUsingManualAppendChild.CreateElement("TxnDateRangeFilter");
            xmlElCustomerQueryRq.AppendChild(TxnDateRangeFilter);
            System.Xml.XmlElement FromTxnDate = inputXMLDocUsingManualAppendChild.CreateElement("FromTxnDate");
            // The FromTxnDate and ToTxnDate values are written as date-only text.
            TxnDateRangeFilter.AppendChild(FromTxnDate).InnerText = FromDate.ToString("yyyy-MM-dd");
            System.Xml.XmlElement ToTxnDate = inputXMLDocUsingManualAppendChild.CreateElement("ToTxnDate");
            TxnDateRangeFilter.AppendChild(ToTxnDate).InnerText = ToDate.ToString("yyyy-MM-dd");

            // The match on "All" is exact and case-sensitive, so "all" or an empty string is sent
            // as a real name filter.
            if (entityFilter != "All")
            {
                // Unlike the list overload, this branch always uses EntityFilter, even for time
                // tracking queries.
                System.Xml.XmlElement EntityFilter = inputXMLDocUsingManualAppendChild.CreateElement("EntityFilter");
                xmlElCustomerQueryRq.AppendChild(EntityFilter);
                System.Xml.XmlElement FullName = inputXMLDocUsingManualAppendChild.CreateElement("FullName");
                // The name is sent exactly as given; the Employee label is not stripped here.
                EntityFilter.AppendChild(FullName).InnerText = entityFilter;
            }

            // Only time tracking queries leave out IncludeLineItems in this overload, so vehicle
            // mileage queries receive it here.
            if (TransTypeReq != "TimeTrackingQueryRq")
            {
                System.Xml.XmlElement IncludeRetElement = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLineItems");
                xmlElCustomerQueryRq.AppendChild(IncludeRetElement).InnerText = "1";
            }
            // Only the three item queries and item receipts get OwnerID "0" in this overload; the
            // transaction types named in the first two methods do not.
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            // Item receipts get IncludeLinkedTxns and then OwnerID, in that order.
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                System.Xml.XmlElement IncludeLinkedTxns = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLinkedTxns");
                xmlElCustomerQueryRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            // Vendor credits get IncludeLinkedTxns alone.
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                System.Xml.XmlElement IncludeLinkedTxns = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLinkedTxns");
                xmlElCustomerQueryRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
            }
            // The full document, including its header, is serialized into the string that is sent.
            string inputXML = inputXMLDocUsingManualAppendChild.OuterXml;

            string strresponse = string.Empty;
            string productionTicket = string.Empty;
            // The same static flag chooses between opening a new session on QBFileName and reusing
            // ticketvalue.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
            {
                try
                {
                    // The shared session is closed and a new one is begun on QBFileName.
                    DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                    // ignored
                }
                productionTicket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                // The new ticket replaces the shared one, so the next call ends it.
                DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = productionTicket;
            }
            else
            {
                // No session is begun or ended here, so ticketvalue must already be valid.
                productionTicket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
            }
            // Errors from sending the request are not caught and reach the caller.
            strresponse = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(productionTicket, inputXML);
            // Failures from here to the return are swallowed, and the raw response is still
            // returned.
            try
            {
                string logdirname = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                // The request log file keeps only the latest request, because each call overwrites
                // it.
                inputXMLDocUsingManualAppendChild.Save(logdirname + "\\ExportRequest.xml");
                if (strresponse != string.Empty)
                {
                    System.Xml.XmlDocument outputXMLDocOfAppendChild = new System.Xml.XmlDocument();
                    // Invalid response XML throws here and skips the rest of the logging and
                    // status checks.
                    outputXMLDocOfAppendChild.LoadXml(strresponse);
                    outputXMLDocOfAppendChild.Save(logdirname + "\\ExportResponse.xml");
                }
                string ErrorMessageString = string.Empty;
                string reqID = string.Empty;
                if (strresponse != string.Empty)
                {
                    System.Xml.XmlDocument outputXMLDocOfLinqToXML = new System.Xml.XmlDocument();
                    outputXMLDocOfLinqToXML.LoadXml(strresponse);
                    // The response path comes from the request name with every "Rq" replaced by
                    // "Rs".
                    System.Xml.XmlNodeList QBXMLMsgsRsNodeList = outputXMLDocOfLinqToXML.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (System.Xml.XmlNode rsNode in QBXMLMsgsRsNodeList)
                    {
                        // A node without statusSeverity ends the status loop through the outer
                        // catch.
                        string retcode = rsNode.Attributes["statusSeverity"].Value.ToString();
                        if (retcode == "Info" || retcode == "Error" || retcode == "Warn")
                        {
                            reqID = string.Empty;
                            try
                            {
                                reqID = rsNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                                // ignored
                            }
                            ErrorMessageString = rsNode.Attributes["statusMessage"].Value.ToString();
                            // A message without "Status OK" is recorded as an export error; one
                            // that contains it is recorded as a blank line.
                            if (!ErrorMessageString.Contains("Status OK"))
                            {
                                ErrorMessageString = "\nThe Export Error is : ";
                                ErrorMessageString = ErrorMessageString + "\n ";
                                ErrorMessageString = ErrorMessageString + rsNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ErrorMessageString = string.Empty;
                            }
                            // Each matching response node adds one line to the shared buffer.
                            DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(ErrorMessageString.ToString());
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
            // The caller receives the unparsed response string.
            return strresponse;
        }

        /// <summary>
        /// Builds a date-range query without an entity filter and with the smaller set of flags
        /// used by the single-name overload. It sends, logs and records the status in the same way,
        /// and returns the raw response.
        /// </summary>
        public static string GetListFromQuickBookTxnDate(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            //Create a XML document for Request
            System.Xml.XmlDocument inputXMLDocUsingManualAppendChild = new System.Xml.XmlDocument();
            System.Xml.XmlDeclaration xmldecl;
            xmldecl = inputXMLDocUsingManualAppendChild.CreateXmlDeclaration("1.0", null, null);
            inputXMLDocUsingManualAppendChild.AppendChild(xmldecl);
            // The qbxml version comes from the singleton here, as in every method.
            inputXMLDocUsingManualAppendChild.AppendChild(inputXMLDocUsingManualAppendChild.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement root = inputXMLDocUsingManualAppendChild.CreateElement("QBXML");
            inputXMLDocUsingManualAppendChild.AppendChild(root);

            //Set Request
            System.Xml.XmlElement QBXMLMsgsRq = inputXMLDocUsingManualAppendChild.CreateElement("QBXMLMsgsRq");
            root.AppendChild(QBXMLMsgsRq);
            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // The request name becomes the query element's tag, and the response lookup later
            // derives its path from that name.
            System.Xml.XmlElement xmlElCustomerQueryRq = inputXMLDocUsingManualAppendChild.CreateElement(TransTypeReq);
            QBXMLMsgsRq.AppendChild(xmlElCustomerQueryRq);
            xmlElCustomerQueryRq.SetAttribute("requestID", "1");

            System.Xml.XmlElement TxnDateRangeFilter = inputXMLDocUsingManualAppendChild.CreateElement("TxnDateRangeFilter");
            xmlElCustomerQueryRq.AppendChild(TxnDateRangeFilter);
            System.Xml.XmlElement FromTxnDate = inputXMLDocUsingManualAppendChild.CreateElement("FromTxnDate");
            // Only the date part of each DateTime is sent.
            TxnDateRangeFilter.AppendChild(FromTxnDate).InnerText = FromDate.ToString("yyyy-MM-dd");
            System.Xml.XmlElement ToTxnDate = inputXMLDocUsingManualAppendChild.CreateElement("ToTxnDate");
            TxnDateRangeFilter.AppendChild(ToTxnDate).InnerText = ToDate.ToString("yyyy-MM-dd");

            // Every request type except time tracking gets IncludeLineItems "1" here, including
            // vehicle mileage, build assembly and item group.
            if (TransTypeReq != "TimeTrackingQueryRq")
            {
                System.Xml.XmlElement IncludeRetElement = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLineItems");
                xmlElCustomerQueryRq.AppendChild(IncludeRetElement).InnerText = "1";
            }
            // OwnerID "0" is added only for the three item queries and for item receipts.
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            // Item receipts get IncludeLinkedTxns before OwnerID.
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                System.Xml.XmlElement IncludeLinkedTxns = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLinkedTxns");
                xmlElCustomerQueryRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            // Vendor credits get only the linked-transactions flag.
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                System.Xml.XmlElement IncludeLinkedTxns = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLinkedTxns");
                xmlElCustomerQueryRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
            }
            // The serialized string includes the declaration and the processing instruction.
            string inputXML = inputXMLDocUsingManualAppendChild.OuterXml;

            string strresponse = string.Empty;
            string productionTicket = string.Empty;
            // When the static flag is set, any shared session is replaced with a new one on
            // QBFileName.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
            {
                try
                {
                    // The shared session is closed and a new one is begun on QBFileName. A ticket
                    // that is already ended is ignored here.
                    DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                    // ignored
                }
                productionTicket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                // The ticket is stored so that the next call can end it.
                DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = productionTicket;
            }
            else
            {
                // Without the flag, the request uses ticketvalue, and QBFileName is not used.
                productionTicket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
            }
            // A failure to send is not caught and propagates to the caller.
            strresponse = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(productionTicket, inputXML);
            // The logging and status steps below are best effort, and any exception in them is
            // discarded.
            try
            {
                string logdirname = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                // The ExportRequest.xml file is overwritten on every call.
                inputXMLDocUsingManualAppendChild.Save(logdirname + "\\ExportRequest.xml");
                if (strresponse != string.Empty)
                {
                    System.Xml.XmlDocument outputXMLDocOfAppendChild = new System.Xml.XmlDocument();
                    outputXMLDocOfAppendChild.LoadXml(strresponse);
                    // The response is saved only after it has been parsed, so a response that is
                    // not well-formed XML is never written to the log.
                    outputXMLDocOfAppendChild.Save(logdirname + "\\ExportResponse.xml");
                }
                string ErrorMessageString = string.Empty;
                string reqID = string.Empty;
                if (strresponse != string.Empty)
                {
                    System.Xml.XmlDocument outputXMLDocOfLinqToXML = new System.Xml.XmlDocument();
                    outputXMLDocOfLinqToXML.LoadXml(strresponse);
                    // For example, "ItemReceiptQueryRq" is looked up as ItemReceiptQueryRs under
                    // QBXMLMsgsRs.
                    System.Xml.XmlNodeList QBXMLMsgsRsNodeList = outputXMLDocOfLinqToXML.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (System.Xml.XmlNode rsNode in QBXMLMsgsRsNodeList)
                    {
                        string retcode = rsNode.Attributes["statusSeverity"].Value.ToString();
                        // Only the Info, Error and Warn severities produce a buffer line.
                        if (retcode == "Info" || retcode == "Error" || retcode == "Warn")
                        {
                            reqID = string.Empty;
                            try
                            {
                                reqID = rsNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                                // ignored
                            }
                            ErrorMessageString = rsNode.Attributes["statusMessage"].Value.ToString();
                            // The "Status OK" text marks success, and any other message gets the
                            // export error heading.
                            if (!ErrorMessageString.Contains("Status OK"))
                            {
                                ErrorMessageString = "\nThe Export Error is : ";
                                ErrorMessageString = ErrorMessageString + "\n ";
                                ErrorMessageString = ErrorMessageString + rsNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ErrorMessageString = string.Empty;
                            }
                            // A success still adds a blank line, because AppendLine always writes
                            // a line break.
                            DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(ErrorMessageString.ToString());
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
            // The raw response is returned whether or not an error was recorded.
            return strresponse;
        }

        /// <summary>
        /// Builds a date-range query without an entity filter, using the same flags as the
        /// filterless TxnDate method. It sends the query, logs it, records the status, and returns
        /// the raw response.
        /// </summary>
        public static string GetListFromQuickBookForTimeEntry(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            //Create a XML document for Request
            System.Xml.XmlDocument inputXMLDocUsingManualAppendChild = new System.Xml.XmlDocument();
            System.Xml.XmlDeclaration xmldecl;
            xmldecl = inputXMLDocUsingManualAppendChild.CreateXmlDeclaration("1.0", null, null);
            inputXMLDocUsingManualAppendChild.AppendChild(xmldecl);
            // The processing instruction carries the version stored on the singleton, ahead of the
            // QBXML root.
            inputXMLDocUsingManualAppendChild.AppendChild(inputXMLDocUsingManualAppendChild.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement root = inputXMLDocUsingManualAppendChild.CreateElement("QBXML");
            inputXMLDocUsingManualAppendChild.AppendChild(root);

            //Set Request
            System.Xml.XmlElement QBXMLMsgsRq = inputXMLDocUsingManualAppendChild.CreateElement("QBXMLMsgsRq");
            root.AppendChild(QBXMLMsgsRq);
            // stopOnError is set on the message wrapper; with one request, it affects only that
            // request.
            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            System.Xml.XmlElement xmlElCustomerQueryRq = inputXMLDocUsingManualAppendChild.CreateElement(TransTypeReq);
            QBXMLMsgsRq.AppendChild(xmlElCustomerQueryRq);
            // The single query is always sent with requestID "1".
            xmlElCustomerQueryRq.SetAttribute("requestID", "1");


            System.Xml.XmlElement TxnDateRangeFilter = inputXMLDocUsingManualAppendChild.CreateElement("TxnDateRangeFilter");
            xmlElCustomerQueryRq.AppendChild(TxnDateRangeFilter);
            System.Xml.XmlElement FromTxnDate = inputXMLDocUsingManualAppendChild.CreateElement("FromTxnDate");
            // The dates are written as yyyy-MM-dd, and their times of day are dropped.
            TxnDateRangeFilter.AppendChild(FromTxnDate).InnerText = FromDate.ToString("yyyy-MM-dd");
            System.Xml.XmlElement ToTxnDate = inputXMLDocUsingManualAppendChild.CreateElement("ToTxnDate");
            TxnDateRangeFilter.AppendChild(ToTxnDate).InnerText = ToDate.ToString("yyyy-MM-dd");

            // Time tracking is the one request type that does not get IncludeLineItems here.
            if (TransTypeReq != "TimeTrackingQueryRq")
            {
                System.Xml.XmlElement IncludeRetElement = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLineItems");
                xmlElCustomerQueryRq.AppendChild(IncludeRetElement).InnerText = "1";
            }
            // The item queries and item receipts get OwnerID "0"; no other request type does in
            // this method.
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            // For item receipts, IncludeLinkedTxns is placed before OwnerID.
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                System.Xml.XmlElement IncludeLinkedTxns = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLinkedTxns");
                xmlElCustomerQueryRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
                System.Xml.XmlElement xmlElOwnerID = inputXMLDocUsingManualAppendChild.CreateElement("OwnerID");
                xmlElCustomerQueryRq.AppendChild(xmlElOwnerID).InnerText = "0";
            }
            // For vendor credits, only IncludeLinkedTxns is added.
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                System.Xml.XmlElement IncludeLinkedTxns = inputXMLDocUsingManualAppendChild.CreateElement("IncludeLinkedTxns");
                xmlElCustomerQueryRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
            }
            // The string sent to ProcessRequest is the whole document, including its header.
            string inputXML = inputXMLDocUsingManualAppendChild.OuterXml;

            string strresponse = string.Empty;
            string productionTicket = string.Empty;
            // The static flag decides whether a new session is opened on QBFileName or the stored
            // ticketvalue is reused.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
            {
                try
                {
                    // The shared ticket from an earlier call is ended before the new session
                    // begins.
                    DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                    // ignored
                }
                // The shared session is closed and a new one is begun on QBFileName; a ticket
                // that is already ended is ignored above.
                productionTicket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                // Storing the ticket makes this session the one that the next call ends.
                DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = productionTicket;
            }
            else
            {
                // No session is opened on this branch, so ticketvalue must already be valid.
                productionTicket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
            }
            // An exception from sending the request reaches the caller, and neither log file is
            // written.
            strresponse = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(productionTicket, inputXML);
            // Every exception from here on is discarded, so a failed log write or a malformed
            // response leaves the return value unaffected.
            try
            {
                string logdirname = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                // The log keeps only the most recent request under this fixed file name.
                inputXMLDocUsingManualAppendChild.Save(logdirname + "\\ExportRequest.xml");
                if (strresponse != string.Empty)
                {
                    System.Xml.XmlDocument outputXMLDocOfAppendChild = new System.Xml.XmlDocument();
                    outputXMLDocOfAppendChild.LoadXml(strresponse);
                    // The response is written to the log folder only if it parses as XML.
                    outputXMLDocOfAppendChild.Save(logdirname + "\\ExportResponse.xml");
                }
                string ErrorMessageString = string.Empty;
                string reqID = string.Empty;
                if (strresponse != string.Empty)
                {
                    System.Xml.XmlDocument outputXMLDocOfLinqToXML = new System.Xml.XmlDocument();
                    outputXMLDocOfLinqToXML.LoadXml(strresponse);
                    // Every "Rq" in the request name is replaced by "Rs" to find the response
                    // element, for example TimeTrackingQueryRs for "TimeTrackingQueryRq".
                    System.Xml.XmlNodeList QBXMLMsgsRsNodeList = outputXMLDocOfLinqToXML.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (System.Xml.XmlNode rsNode in QBXMLMsgsRsNodeList)
                    {
                        // A missing statusSeverity attribute stops the status loop through the
                        // outer catch.
                        string retcode = rsNode.Attributes["statusSeverity"].Value.ToString();
                        // Nodes with any severity other than Info, Error or Warn are not recorded.
                        if (retcode == "Info" || retcode == "Error" || retcode == "Warn")
                        {
                            reqID = string.Empty;
                            try
                            {
                                reqID = rsNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                                // ignored
                            }
                            ErrorMessageString = rsNode.Attributes["statusMessage"].Value.ToString();
                            // Messages that contain "Status OK" become a blank line; all other
                            // messages get the export error heading.
                            if (!ErrorMessageString.Contains("Status OK"))
                            {
                                ErrorMessageString = "\nThe Export Error is : ";
                                ErrorMessageString = ErrorMessageString + "\n ";
                                ErrorMessageString = ErrorMessageString + rsNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ErrorMessageString = string.Empty;
                            }
                            // Each recorded status adds one line to the shared buffer, which is
                            // not cleared here.
                            DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(ErrorMessageString.ToString());
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
            // The caller gets the raw response string and parses the returned records itself.
            return strresponse;
        }
    }
}
