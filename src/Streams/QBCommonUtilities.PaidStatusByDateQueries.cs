/*
 * Builds a qbXML query that selects records by paid status and a date range, sends it through the
 * request processor held by the CommonUtilities singleton, and returns the raw response text. One
 * pair of overloads filters on transaction date with day-only bounds. The other pair filters on
 * modification time, using full local timestamps and a UTC offset. In each pair, one overload also
 * takes an entity list that becomes an EntityFilter. Each method reads the qbXML version, session
 * ticket, log directory and status buffer from the singleton; in desktop mode it replaces the
 * stored ticket with a session newly opened on the given file. After sending, each method writes
 * the request and response to the log directory and appends non-OK status messages to the shared
 * buffer, ignoring any failure in that step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using DataProcessingBlocks;
using Interop.QBXMLRP2Lib;
using System.Net.Mail;
using TransactionImporter;


namespace Streams
{
    public partial class QBCommonUtilities
    {
        /// <summary>
        /// Sends one TransTypeReq query limited to transactions dated FromDate through ToDate, to
        /// paidStatus and optionally to named entities, and returns the response exactly as the
        /// processor gave it. entityFilter must not be null, because its Count is read unguarded.
        /// Failures while beginning the session or processing the request reach the caller.
        /// Failures after that only skip logging.
        /// </summary>
        public static string GetListFromQuickBookDatePaid(String TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string paidStatus, List<string> entityFilter)
        {


            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            // qbXML takes its spec version from this processing instruction, so the value in
            // SuportedVersion must be one the running QuickBooks accepts, or every request fails.
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // The message set holds a single request, tagged requestID 1, so stopOnError only
            // governs that one request.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // TransTypeReq is used unchanged as the element name, so CreateElement throws on a
            // name that is not valid XML, before any session work starts.
            XmlElement TypeRequest = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(TypeRequest);

            TypeRequest.SetAttribute("requestID", "1");

            XmlElement TxnDateRangeFilter = inputXMLDoc.CreateElement("TxnDateRangeFilter");

            TypeRequest.AppendChild(TxnDateRangeFilter);

            XmlElement FromModifiedDate = inputXMLDoc.CreateElement("FromTxnDate");
            // Bounds are sent as calendar days only (yyyy-MM-dd), so the time of day on FromDate
            // and ToDate has no effect; two ToDate values on the same day send the same bound.
            TxnDateRangeFilter.AppendChild(FromModifiedDate).InnerText = FromDate.ToString("yyyy-MM-dd");
            XmlElement ToModifiedDate = inputXMLDoc.CreateElement("ToTxnDate");
            TxnDateRangeFilter.AppendChild(ToModifiedDate).InnerText = ToDate.ToString("yyyy-MM-dd");

            // No EntityFilter is written when the list is empty or contains the exact entry "All"
            // anywhere. For example, ["All", "Name1"] sends no filter, while ["Name1", "Name2"]
            // sends one EntityFilter holding two FullName elements.
            if (entityFilter.Count != 0)
            {
                if (!entityFilter.Contains("All"))
                {
                    System.Xml.XmlElement entity = inputXMLDoc.CreateElement("EntityFilter");
                    TypeRequest.AppendChild(entity);
                    foreach (string s in entityFilter)
                    {
                        System.Xml.XmlElement qbentity = inputXMLDoc.CreateElement("FullName");
                        // Entries carrying the suffix "     :     Employee" (five spaces on each
                        // side of the colon) lose it, so only the name reaches QuickBooks. Other
                        // entries pass through unchanged.
                        entity.AppendChild(qbentity).InnerText = s.Replace("     :     Employee", string.Empty);
                    }
                }
            }
            XmlElement PaidStatus = inputXMLDoc.CreateElement("PaidStatus");
            // paidStatus is sent as given without checking; a value the processor rejects comes
            // back as an error status in the response rather than an exception here.
            TypeRequest.AppendChild(PaidStatus).InnerText = paidStatus;
            // Every type except TimeTrackingQueryRq asks for line items. The checks below are
            // separate ifs on exact, case-sensitive names, so a type matching none of them gets
            // IncludeLineItems only.
            if (TransTypeReq != "TimeTrackingQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLineItems");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";
            }

            // The three item queries add OwnerID 0 and nothing else.
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            // Invoice, bill and item-receipt queries add IncludeLinkedTxns and then OwnerID 0,
            // both after IncludeLineItems, so the element order in the sent XML follows the order
            // of these blocks.
            if (TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "BillQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            // Vendor credits ask for linked transactions but get no OwnerID.
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";

            }
            // The text is taken before any session call, so what is sent and what is later saved
            // as ExportRequest.xml come from the same document.
            string inputXMLDocOut = inputXMLDoc.OuterXml;
            string ticket = string.Empty;
            string resp = string.Empty;

            // In desktop mode the previous session is ended and a new one opened on QBFileName.
            // A stored ticket that can no longer be ended is ignored; a failure to open the file
            // reaches the caller.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }

                ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                // The new ticket goes back into the singleton, so the next call to any of these
                // methods can end this session before opening its own.
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                // Outside desktop mode no session is begun or ended here; ticketvalue must already
                // hold a usable ticket.
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            // ProcessRequest is outside any try, so its exceptions propagate and nothing is logged
            // for that call.
            resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputXMLDocOut);
            string logfile = CommonUtilities.GetInstance().logDirectoryPath;

            try
            {
                // Both log files have fixed names, so each call overwrites the previous pair. If
                // this save throws, the catch below skips everything else in the block, including
                // the status lines.
                inputXMLDoc.Save(logfile + "\\ExportRequest.xml");
                // An empty response is neither saved nor parsed, but it is still returned.
                if (resp != string.Empty)
                {
                    XmlDocument resXml = new XmlDocument();
                    // A response that is not well-formed XML throws here, and the trailing catch
                    // hides the failure, so the caller still receives the raw text.
                    resXml.LoadXml(resp);
                    resXml.Save(logfile + "\\ExportResponse.xml");
                }
                string logStatus = string.Empty;
                string requestid = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.LoadXml(resp);
                    // The response path is derived from the request name; for example,
                    // InvoiceQueryRq gives /QBXML/QBXMLMsgsRs/InvoiceQueryRs. Replace changes
                    // every "Rq" in the name, not just the suffix.
                    foreach (XmlNode aNode in xmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        // Attributes[...] returns null for a missing attribute, so a node without
                        // statusSeverity or statusMessage throws here, and the loop ends through
                        // the outer catch.
                        string statusSeverity = aNode.Attributes["statusSeverity"].Value.ToString();

                        // Only these three severities produce a buffer line; any other value is
                        // skipped silently.
                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            requestid = string.Empty;
                            try
                            {
                                requestid = aNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            logStatus = aNode.Attributes["statusMessage"].Value.ToString();

                            // A message containing "Status OK" becomes an empty string, so
                            // AppendLine adds a blank line. Any other message, such as "X",
                            // becomes a newline, the header "The Export Error is : ", another
                            // newline, a space, and then "X".
                            if (!logStatus.Contains("Status OK"))
                            {
                                logStatus = "\nThe Export Error is : ";
                                logStatus += "\n ";
                                logStatus += aNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                logStatus = string.Empty;
                            }
                            CommonUtilities.GetInstance().sb.AppendLine(logStatus.ToString());


                        }
                    }
                }

            }
            catch { }
            // resp is returned whatever happened in logging, so callers must read the status in
            // the XML themselves.
            return resp;
        }
        /// <summary>
        /// Same request as the overload above but without an entity list, so an EntityFilter is
        /// never written. The element, session, sending and logging steps are otherwise identical,
        /// including the invoice branch.
        /// </summary>
        public static string GetListFromQuickBookDatePaid(String TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string paidStatus)
        {


            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement TypeRequest = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(TypeRequest);

            TypeRequest.SetAttribute("requestID", "1");

            XmlElement TxnDateRangeFilter = inputXMLDoc.CreateElement("TxnDateRangeFilter");

            TypeRequest.AppendChild(TxnDateRangeFilter);

            XmlElement FromModifiedDate = inputXMLDoc.CreateElement("FromTxnDate");
            TxnDateRangeFilter.AppendChild(FromModifiedDate).InnerText = FromDate.ToString("yyyy-MM-dd");
            XmlElement ToModifiedDate = inputXMLDoc.CreateElement("ToTxnDate");
            TxnDateRangeFilter.AppendChild(ToModifiedDate).InnerText = ToDate.ToString("yyyy-MM-dd");


            XmlElement PaidStatus = inputXMLDoc.CreateElement("PaidStatus");
            // With no EntityFilter, PaidStatus directly follows TxnDateRangeFilter in the request.
            TypeRequest.AppendChild(PaidStatus).InnerText = paidStatus;

            if (TransTypeReq != "TimeTrackingQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLineItems");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";
            }

            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "BillQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";

            }

            string inputXMLDocOut = inputXMLDoc.OuterXml;
            string ticket = string.Empty;
            string resp = string.Empty;

            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }

                // qbFileOpenDoNotCare lets QuickBooks open the file in whichever mode it allows.
                // If QBFileName cannot be opened, BeginSession throws and QBSessionTicket keeps
                // the ticket that was just ended.
                ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputXMLDocOut);
            string logfile = CommonUtilities.GetInstance().logDirectoryPath;

            try
            {
                // The log path is built by plain concatenation with a backslash; a missing
                // directory makes Save throw, and status logging is then skipped.
                inputXMLDoc.Save(logfile + "\\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    XmlDocument resXml = new XmlDocument();
                    resXml.LoadXml(resp);
                    resXml.Save(logfile + "\\ExportResponse.xml");
                }
                string logStatus = string.Empty;
                string requestid = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.LoadXml(resp);
                    // SelectNodes takes an absolute path from the QBXML root, so a response with
                    // another root or no QBXMLMsgsRs yields no nodes and adds nothing to sb.
                    foreach (XmlNode aNode in xmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        string statusSeverity = aNode.Attributes["statusSeverity"].Value.ToString();

                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            requestid = string.Empty;
                            try
                            {
                                requestid = aNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            logStatus = aNode.Attributes["statusMessage"].Value.ToString();

                            if (!logStatus.Contains("Status OK"))
                            {
                                logStatus = "\nThe Export Error is : ";
                                logStatus += "\n ";
                                logStatus += aNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                logStatus = string.Empty;
                            }
                            // sb accumulates text across calls, and this method never clears it.
                            CommonUtilities.GetInstance().sb.AppendLine(logStatus.ToString());


                        }
                    }
                }

            }
            catch { }
            return resp;
        }

        /// <summary>
        /// Like the first overload, but filters on modification time instead of transaction date.
        /// FromDate and ToDate keep their time of day, and each carries the local UTC offset. There
        /// is no InvoiceQueryRq branch, so invoice requests here get IncludeLineItems only, without
        /// linked transactions or OwnerID.
        /// </summary>
        public static string ModifiedGetListFromQuickBookDatePaid(String TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string paidStatus, List<string> entityFilter)
        {


            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement TypeRequest = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(TypeRequest);

            TypeRequest.SetAttribute("requestID", "1");

            XmlElement TxnDateRangeFilter = inputXMLDoc.CreateElement("ModifiedDateRangeFilter");
            TypeRequest.AppendChild(TxnDateRangeFilter);
            // The offset comes from the machine's current zone and is looked up at FromDate
            // itself, so a date inside daylight saving gets the summer offset.
            TimeZone localZone = TimeZone.CurrentTimeZone;
            // Get offset from UTC for the local time zone.
            TimeSpan utcOffset = localZone.GetUtcOffset(FromDate);
            string utcoffset = string.Empty;
            // TimeSpan.ToString gives [-]hh:mm:ss with no plus sign, so a non-negative offset
            // takes the first branch and gains a "+", while a negative one takes the second.
            // Cutting the last three characters drops the seconds: "05:30:00" becomes "+05:30",
            // "-05:00:00" becomes "-05:00", and zero gives "+00:00".
            if (!utcOffset.ToString().Contains("-") && !utcOffset.ToString().Contains("+"))
            {
                utcoffset = "+" + utcOffset.ToString().Substring(0, utcOffset.ToString().Length - 3);
            }
            else if (utcOffset.ToString().Contains("-"))
            {
                utcoffset = utcOffset.ToString().Substring(0, utcOffset.ToString().Length - 3);
            }
            else if (utcOffset.ToString().Contains("+"))
            {
                utcoffset = "+" + utcOffset.ToString().Substring(0, utcOffset.ToString().Length - 3);
            }
            XmlElement FromModifiedDate = inputXMLDoc.CreateElement("FromModifiedDate");
            // In this custom format, T is copied literally, while the colon is the current
            // culture's time separator, so a culture with a different separator changes the sent
            // text.
            TxnDateRangeFilter.AppendChild(FromModifiedDate).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + utcoffset.ToString();
            // ToDate gets its own lookup, so a range that crosses a daylight-saving change sends
            // different offsets on its two bounds.
            TimeSpan utcOffset1 = localZone.GetUtcOffset(ToDate);
            string utcoffset1 = string.Empty;
            if (!utcOffset1.ToString().Contains("-") && !utcOffset1.ToString().Contains("+"))
            {
                utcoffset1 = "+" + utcOffset1.ToString().Substring(0, utcOffset1.ToString().Length - 3);
            }
            else if (utcOffset1.ToString().Contains("-"))
            {
                utcoffset1 = utcOffset1.ToString().Substring(0, utcOffset1.ToString().Length - 3);
            }
            else if (utcOffset1.ToString().Contains("+"))
            {
                utcoffset1 = "+" + utcOffset1.ToString().Substring(0, utcOffset1.ToString().Length - 3);
            }
            XmlElement ToModifiedDate = inputXMLDoc.CreateElement("ToModifiedDate");
            // All types send the full ToDate timestamp with its offset.
            ToModifiedDate.InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + utcoffset1.ToString();
            TxnDateRangeFilter.AppendChild(ToModifiedDate);




            // Entity filtering behaves as in the transaction-date overload; here it is placed
            // after the modified-date filter.
            if (entityFilter.Count != 0)
            {
                if (!entityFilter.Contains("All"))
                {
                    System.Xml.XmlElement entity = inputXMLDoc.CreateElement("EntityFilter");
                    TypeRequest.AppendChild(entity);
                    foreach (string s in entityFilter)
                    {
                        System.Xml.XmlElement qbentity = inputXMLDoc.CreateElement("FullName");
                        entity.AppendChild(qbentity).InnerText = s.Replace("     :     Employee", string.Empty);
                    }
                }
            }
            XmlElement PaidStatus = inputXMLDoc.CreateElement("PaidStatus");
            TypeRequest.AppendChild(PaidStatus).InnerText = paidStatus;
            if (TransTypeReq != "TimeTrackingQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLineItems");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";
            }

            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            // No invoice check sits between the item checks and this one, so the bill,
            // item-receipt and vendor-credit branches are the only ones that add
            // IncludeLinkedTxns.
            if (TransTypeReq == "BillQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";

            }
            string inputXMLDocOut = inputXMLDoc.OuterXml;
            string ticket = string.Empty;
            string resp = string.Empty;

            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }

                // Each call in desktop mode ends one session and begins another, so repeated calls
                // reopen the file every time.
                ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {

                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            // The response is returned below even if saving or parsing it fails.
            resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputXMLDocOut);

            string logfile = CommonUtilities.GetInstance().logDirectoryPath;

            try
            {
                inputXMLDoc.Save(logfile + "\\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    XmlDocument resXml = new XmlDocument();
                    resXml.LoadXml(resp);
                    resXml.Save(logfile + "\\ExportResponse.xml");
                }
                string logStatus = string.Empty;
                string requestid = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.LoadXml(resp);
                    // Each matching node is handled independently, but an exception on any node
                    // ends the loop for all remaining nodes.
                    foreach (XmlNode aNode in xmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        string statusSeverity = aNode.Attributes["statusSeverity"].Value.ToString();

                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            requestid = string.Empty;
                            try
                            {
                                requestid = aNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            logStatus = aNode.Attributes["statusMessage"].Value.ToString();

                            if (!logStatus.Contains("Status OK"))
                            {
                                logStatus = "\nThe Export Error is : ";
                                logStatus += "\n ";
                                logStatus += aNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                logStatus = string.Empty;
                            }
                            // An empty string is appended for an OK status, so successful calls
                            // still add a blank line to the shared buffer.
                            CommonUtilities.GetInstance().sb.AppendLine(logStatus.ToString());


                        }
                    }
                }

            }
            catch { }

            return resp;
        }
        /// <summary>
        /// Modification-date query without an entity filter. As in the filtered overload,
        /// ToModifiedDate is always filled; unlike it, invoice requests do get linked transactions
        /// and OwnerID.
        /// </summary>
        public static string ModifiedGetListFromQuickBookDatePaid(String TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string paidStatus)
        {


            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement TypeRequest = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(TypeRequest);

            TypeRequest.SetAttribute("requestID", "1");

            // Unlike the transaction-date pair, this filter carries full timestamps, so the time
            // of day on FromDate and ToDate narrows the range.
            XmlElement TxnDateRangeFilter = inputXMLDoc.CreateElement("ModifiedDateRangeFilter");
            TypeRequest.AppendChild(TxnDateRangeFilter);
            TimeZone localZone = TimeZone.CurrentTimeZone;
            // Get offset from UTC for the local time zone.
            TimeSpan utcOffset = localZone.GetUtcOffset(FromDate);
            string utcoffset = string.Empty;
            if (!utcOffset.ToString().Contains("-") && !utcOffset.ToString().Contains("+"))
            {
                utcoffset = "+" + utcOffset.ToString().Substring(0, utcOffset.ToString().Length - 3);
            }
            else if (utcOffset.ToString().Contains("-"))
            {
                utcoffset = utcOffset.ToString().Substring(0, utcOffset.ToString().Length - 3);
            }
            else if (utcOffset.ToString().Contains("+"))
            {
                utcoffset = "+" + utcOffset.ToString().Substring(0, utcOffset.ToString().Length - 3);
            }
            XmlElement FromModifiedDate = inputXMLDoc.CreateElement("FromModifiedDate");
            TxnDateRangeFilter.AppendChild(FromModifiedDate).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + utcoffset.ToString();
            // For example, in a zone at -05:00 in winter and -04:00 in summer, a winter-to-summer
            // range sends -05:00 on FromModifiedDate and -04:00 on ToModifiedDate.
            TimeSpan utcOffset1 = localZone.GetUtcOffset(ToDate);
            string utcoffset1 = string.Empty;
            if (!utcOffset1.ToString().Contains("-") && !utcOffset1.ToString().Contains("+"))
            {
                utcoffset1 = "+" + utcOffset1.ToString().Substring(0, utcOffset1.ToString().Length - 3);
            }
            else if (utcOffset1.ToString().Contains("-"))
            {
                utcoffset1 = utcOffset1.ToString().Substring(0, utcOffset1.ToString().Length - 3);
            }
            else if (utcOffset1.ToString().Contains("+"))
            {
                utcoffset1 = "+" + utcOffset1.ToString().Substring(0, utcOffset1.ToString().Length - 3);
            }
            XmlElement ToModifiedDate = inputXMLDoc.CreateElement("ToModifiedDate");
            // Appending and filling in one statement gives the same XML as the filtered overload's
            // two-step form.
            TxnDateRangeFilter.AppendChild(ToModifiedDate).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + utcoffset1.ToString();



            XmlElement PaidStatus = inputXMLDoc.CreateElement("PaidStatus");
            // With no entity list, PaidStatus directly follows ModifiedDateRangeFilter.
            TypeRequest.AppendChild(PaidStatus).InnerText = paidStatus;

            if (TransTypeReq != "TimeTrackingQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLineItems");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";
            }

            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "BillQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TypeRequest.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TypeRequest.AppendChild(IncludeLineItems).InnerText = "1";

            }

            string inputXMLDocOut = inputXMLDoc.OuterXml;
            string ticket = string.Empty;
            string resp = string.Empty;

            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }

                // If this throws, the exception reaches the caller with QBSessionTicket still
                // holding the ticket ended just above.
                ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputXMLDocOut);
            string logfile = CommonUtilities.GetInstance().logDirectoryPath;

            try
            {
                // All four methods write these same two files, so whichever call ran last decides
                // their contents.
                inputXMLDoc.Save(logfile + "\\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    XmlDocument resXml = new XmlDocument();
                    resXml.LoadXml(resp);
                    resXml.Save(logfile + "\\ExportResponse.xml");
                }
                string logStatus = string.Empty;
                string requestid = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.LoadXml(resp);
                    foreach (XmlNode aNode in xmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        string statusSeverity = aNode.Attributes["statusSeverity"].Value.ToString();

                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            requestid = string.Empty;
                            try
                            {
                                requestid = aNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            logStatus = aNode.Attributes["statusMessage"].Value.ToString();

                            if (!logStatus.Contains("Status OK"))
                            {
                                logStatus = "\nThe Export Error is : ";
                                logStatus += "\n ";
                                logStatus += aNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                logStatus = string.Empty;
                            }
                            // Lines go to the shared CommonUtilities buffer in call order, mixed
                            // with lines from the other three methods.
                            CommonUtilities.GetInstance().sb.AppendLine(logStatus.ToString());


                        }
                    }
                }

            }
            catch { }
            // The caller receives the response text unchanged, or an empty string if the processor
            // returned one.
            return resp;
        }




    }
}
