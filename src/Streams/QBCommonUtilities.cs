/*
 * Builds qbXML query requests that select list or transaction records by modification or
 * transaction date, sends them through the shared request processor held by CommonUtilities, and
 * returns the raw response XML. All four public methods follow one path: build the document, pick
 * a session ticket, call ProcessRequest, then save request and response to the log directory and
 * append one status line per matching response node to the shared StringBuilder sb. In desktop
 * mode the ticket comes from a session reopened on the named company file; in online mode it is
 * the stored ticketvalue. The InActiveFilter variants add ActiveStatus All. The overloads taking
 * ToDate as a DateTime fill the upper bound, which the string-ToDate overloads leave empty. Two
 * static properties hold process-wide settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TransactionImporter;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using DataProcessingBlocks;
using System.Runtime.CompilerServices;

namespace Streams
{
    public partial class QBCommonUtilities
    {

        #region Public Properties

        /// <summary>
        /// Backing field for GeneralDetailReportValue. Being static, one value is shared by every
        /// caller in the process, and it stays null until something assigns it.
        /// </summary>
        private static string m_GeneralDetailReportType;
        public static string GeneralDetailReportValue
        {
            get { return m_GeneralDetailReportType; }
            set { m_GeneralDetailReportType = value; }
        }

        /// <summary>
        /// Static backing list for AccountTypeFilterValue. The getter hands out this same list
        /// reference, so items added or removed through a returned list are seen by every later
        /// reader. It stays null until assigned.
        /// </summary>
        private static System.Collections.Generic.List<string>
                m_AccountTypeFilter;
        public static System.Collections.Generic.List<string> AccountTypeFilterValue
        {
            get { return m_AccountTypeFilter; }
            set { m_AccountTypeFilter = value; }
        }
        #endregion

        /// <summary>
        /// To Get the List from Quickbook based on Date
        /// </summary>
        /// <param name="TransTypeReq">QuickBook Transaction Name</param>
        /// <param name="QBFileName">QuickBook File Name</param>
        /// <returns>string</returns>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public static string GetListFromQuickBookByDate(string TransTypeReq,string QBFileName, DateTime FromDate, string ToDate)
        {

            // Request skeleton: an XML declaration, the qbxml processing instruction, then
            // QBXML/QBXMLMsgsRq/<TransTypeReq>. TransTypeReq is used verbatim as the element name,
            // so it must be a valid element name such as ClassQueryRq, or CreateElement throws
            // before anything is sent.
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", null, null));
            // The version is read from the shared CommonUtilities instance on every call, so a
            // change to SuportedVersion applies to the next request built.
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = requestXmlDoc.CreateElement("QBXML");
            requestXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError halts the message set at the first failing request. This document holds
            // a single request, so an error simply ends it.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement Request = requestXmlDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(Request);
            // The response node for this request carries the same requestID back. The parsing
            // below reads it but matches response nodes by element name only.
            Request.SetAttribute("requestID", "1");

            // TransferQueryRq nests its modified-date bounds inside a ModifiedDateRangeFilter
            // element. The other query types take FromModifiedDate and ToModifiedDate directly as
            // children of the request.
            if (TransTypeReq == "TransferQueryRq")
            {
                XmlElement CMTxnDateRangeFilter = requestXmlDoc.CreateElement("ModifiedDateRangeFilter");
                XmlElement CMTxnDateRangeFilterFromTxnDate = requestXmlDoc.CreateElement("FromModifiedDate");
                // The offset suffix comes from TimeSpan.ToString, which gives hh:mm:ss, with a
                // leading minus only for negative values. Dropping the last three characters
                // removes ":ss". Example: 5 h 30 min gives "05:30:00", cut to "05:30" and prefixed
                // to "+05:30". -5 h gives "-05:00:00", then "-05:00". Zero gives "+00:00".
                System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
                System.TimeSpan difference = localZone.GetUtcOffset(FromDate);
                string difflength = string.Empty;
                // A non-negative offset has no sign in TimeSpan text, so this branch adds "+". A
                // negative one already starts with "-" and takes the next branch unchanged.
                if (!difference.ToString().Contains("-") && !difference.ToString().Contains("+"))
                {
                    difflength = "+" + difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                else if (difference.ToString().Contains("-"))
                {
                    difflength = difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                else if (difference.ToString().Contains("+"))
                {
                    difflength = "+" + difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                // Produces a local timestamp with an explicit offset. For example, a FromDate at
                // 09:15:00 with offset +05:30 becomes the date followed by T09:15:00+05:30.
                // GetUtcOffset is evaluated at FromDate itself, so the daylight-saving state of
                // that date decides the suffix.
                CMTxnDateRangeFilterFromTxnDate.InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + difflength.ToString();
                CMTxnDateRangeFilter.AppendChild(CMTxnDateRangeFilterFromTxnDate);
                XmlElement CMTxnDateRangeFilterToTxnDate = requestXmlDoc.CreateElement("ToModifiedDate");
                // ToModifiedDate is sent as an empty element, so this overload's request carries
                // no upper-bound value.
                CMTxnDateRangeFilterToTxnDate.InnerText = "";
                CMTxnDateRangeFilter.AppendChild(CMTxnDateRangeFilterToTxnDate);
                // The filter element is appended to the request only after both bounds are inside
                // it, so the From-then-To order within the filter is fixed here.
                Request.AppendChild(CMTxnDateRangeFilter);
                XmlElement RefNumberFilter = requestXmlDoc.CreateElement("IncludeRetElement");
                Request.AppendChild(RefNumberFilter);
                RefNumberFilter.InnerText = "";
            }
            else if (TransTypeReq == "PayrollItemWageQueryRq" || TransTypeReq == "VehicleQueryRq")
            {
                XmlElement CMTxnDateRangeFilterFromTxnDate = requestXmlDoc.CreateElement("FromModifiedDate");
                CMTxnDateRangeFilterFromTxnDate.InnerText = FromDate.ToString("yyyy-MM-dd");
                Request.AppendChild(CMTxnDateRangeFilterFromTxnDate);
                XmlElement CMTxnDateRangeFilterToTxnDate = requestXmlDoc.CreateElement("ToModifiedDate");
                CMTxnDateRangeFilterToTxnDate.InnerText = "";
                Request.AppendChild(CMTxnDateRangeFilterToTxnDate);
            }
            else
            {
                // Every other query type gets a timestamped FromModifiedDate, an empty
                // ToModifiedDate and an empty IncludeRetElement. All but three types also get
                // OwnerID.
                XmlElement CMTxnDateRangeFilterFromTxnDate = requestXmlDoc.CreateElement("FromModifiedDate");
                System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
                System.TimeSpan difference = localZone.GetUtcOffset(FromDate);
                string difflength = string.Empty;
                if (!difference.ToString().Contains("-") && !difference.ToString().Contains("+"))
                {
                    difflength = "+" + difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                else if (difference.ToString().Contains("-"))
                {
                    difflength = difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                else if (difference.ToString().Contains("+"))
                {
                    difflength = "+" + difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                CMTxnDateRangeFilterFromTxnDate.InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + difflength.ToString();
                Request.AppendChild(CMTxnDateRangeFilterFromTxnDate);

                XmlElement CMTxnDateRangeFilterToTxnDate = requestXmlDoc.CreateElement("ToModifiedDate");
                CMTxnDateRangeFilterToTxnDate.InnerText = "";
                Request.AppendChild(CMTxnDateRangeFilterToTxnDate);
                XmlElement RefNumberFilter = requestXmlDoc.CreateElement("IncludeRetElement");
                Request.AppendChild(RefNumberFilter);
                RefNumberFilter.InnerText = "";


                // ClassQueryRq, InventorySiteQueryRq and UnitOfMeasureSetQueryRq are sent without
                // OwnerID. Every remaining type in this branch gets OwnerID 0, which in qbXML asks
                // for public data extensions (custom fields) to be returned. It is appended last,
                // after IncludeRetElement.
                if (TransTypeReq != "ClassQueryRq" && TransTypeReq != "InventorySiteQueryRq" && TransTypeReq != "UnitOfMeasureSetQueryRq")
                {
                    XmlElement OwnerIDFilter = requestXmlDoc.CreateElement("OwnerID");
                    Request.AppendChild(OwnerIDFilter);
                    OwnerIDFilter.InnerText = "0";
                }
            }
            // OuterXml serializes the whole document, declaration and processing instruction
            // included, into the string handed to ProcessRequest.
            string inputXMLDoc = requestXmlDoc.OuterXml;
            string ticketstring = string.Empty;
            String strResponse = string.Empty;
            // Desktop mode ends the shared session and opens a new one on QBFileName. A stored
            // ticket that can no longer be ended is ignored; a failure to open the file reaches
            // the caller. Online mode reuses the stored ticket value.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch 
                { 
                }
                ticketstring = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                // Storing the new ticket lets the next call's EndSession close this session. The
                // session stays open after this method returns.
                CommonUtilities.GetInstance().QBSessionTicket = ticketstring;
            }
            else
            {
                // Online mode uses the ticket already held in ticketvalue. This method neither
                // begins nor ends a session in that mode.
                ticketstring = CommonUtilities.GetInstance().ticketvalue;
            }

            // ProcessRequest sits outside the try below, so an exception from it, or from
            // BeginSession above, reaches the caller with nothing logged. Once it returns, the
            // response string is returned even if logging or parsing fails.
            strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticketstring, inputXMLDoc);

            // Logging and status collection share one try block. An exception anywhere inside it
            // is swallowed and skips the remaining steps, but strResponse is still returned.
            // Examples are an unwritable log path, response text that is not well-formed XML, or a
            // missing attribute.
            try
            {
                string logpath = CommonUtilities.GetInstance().logDirectoryPath;
                // The request is saved before the response. Every call of any of these methods
                // overwrites ExportRequest.xml and ExportResponse.xml, so the files show only the
                // most recent exchange.
                requestXmlDoc.Save(logpath + "\\ExportRequest.xml");
            // An empty response skips both the response log file and the status parsing. The empty
            // string is still returned.
            if (strResponse != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(strResponse);
                    responseXmlDoc.Save(logpath + "\\ExportResponse.xml");

                }
                string errormsg = string.Empty;
            string statusMessage = string.Empty;
            if (strResponse != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(strResponse);
                    // The response node name is the request name with Rq replaced by Rs. For
                    // example, ClassQueryRq selects /QBXML/QBXMLMsgsRs/ClassQueryRs, and any other
                    // response nodes are ignored.
                    XmlNodeList qbXMLMsgsRsNodeList =
                   outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + @TransTypeReq.Replace("Rq", "Rs"));

                    foreach (XmlNode qbXMLMsgsRsNode in qbXMLMsgsRsNodeList)
                {
                    // A node without a statusSeverity attribute throws here, and the outer catch
                    // then ends status collection for this call.
                    string responseType = qbXMLMsgsRsNode.Attributes["statusSeverity"].Value.ToString();
                    // Only the three severities Info, Error and Warn produce an entry in sb. Any
                    // other value is skipped without a line.
                    if (responseType == "Info" || responseType == "Error" || responseType == "Warn")
                    {
                        string requestid = string.Empty;
                        try
                        {
                            // A missing requestID attribute is caught here and leaves requestid
                            // empty, so it does not abort the loop the way a missing
                            // statusSeverity does.
                            requestid = qbXMLMsgsRsNode.Attributes["requestID"].Value.ToString();
                        }
                        catch
                        { }

                        statusMessage = qbXMLMsgsRsNode.Attributes["statusMessage"].Value.ToString();
                        // A message containing "Status OK" turns into an empty string, so sb still
                        // gets a blank line. Any other message is rebuilt sentence by sentence.
                        if (statusMessage.Contains("Status OK") == false)
                        {
                            statusMessage = "\nThe Export Error is : ";
                            // Splitting on '.' puts each sentence on its own line with its period
                            // restored. Example: "Object not found. Check the name." gives the
                            // pieces "Object not found", " Check the name" and "". The result is a
                            // newline, "The Export Error is : ", then "Object not found.\n" and "
                            // Check the name.\n". The empty piece adds nothing.
                            foreach (string errmsg in qbXMLMsgsRsNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (errmsg != "")
                                {
                                    statusMessage = statusMessage + errmsg + ".\n";
                                }
                                // Empty pieces come from leading, trailing or consecutive periods.
                                // Appending them leaves the message unchanged.
                                if(errmsg == "")
                                {
                                    statusMessage = statusMessage + errmsg;
                                }
                            }
                        }
                        else
                        {
                            statusMessage = string.Empty;
                        }
                        // sb is the shared StringBuilder on CommonUtilities. Entries accumulate
                        // across calls and across all four methods, and nothing here clears it.
                        CommonUtilities.GetInstance().sb.AppendLine(statusMessage.ToString());
                    }
                }
                }
            }
            catch 
            {
            }

            // The raw response text is returned unparsed. Callers that need the status must read
            // sb or inspect the returned XML themselves.
            return strResponse;
           }

        /// <summary>
        /// Same request, session and logging flow as GetListFromQuickBookByDate with a string
        /// ToDate. The difference is that every branch except TransferQueryRq also sends
        /// ActiveStatus All, so inactive records are returned along with active ones.
        /// ToModifiedDate is again sent empty.
        /// </summary>
        public static string GetListFromQuickBookByDateForInActiveFilter(string TransTypeReq, string QBFileName, DateTime FromDate, string ToDate)
        {

            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", null, null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = requestXmlDoc.CreateElement("QBXML");
            requestXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement Request = requestXmlDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(Request);
            Request.SetAttribute("requestID", "1");

            // TransferQueryRq gets no ActiveStatus element. Its request is built exactly as in the
            // plain string-ToDate overload.
            if (TransTypeReq == "TransferQueryRq")
            {
                XmlElement CMTxnDateRangeFilter = requestXmlDoc.CreateElement("ModifiedDateRangeFilter");
                XmlElement CMTxnDateRangeFilterFromTxnDate = requestXmlDoc.CreateElement("FromModifiedDate");
                System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
                System.TimeSpan difference = localZone.GetUtcOffset(FromDate);
                string difflength = string.Empty;
                if (!difference.ToString().Contains("-") && !difference.ToString().Contains("+"))
                {
                    difflength = "+" + difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                else if (difference.ToString().Contains("-"))
                {
                    difflength = difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                else if (difference.ToString().Contains("+"))
                {
                    difflength = "+" + difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                CMTxnDateRangeFilterFromTxnDate.InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + difflength.ToString();
                CMTxnDateRangeFilter.AppendChild(CMTxnDateRangeFilterFromTxnDate);
                XmlElement CMTxnDateRangeFilterToTxnDate = requestXmlDoc.CreateElement("ToModifiedDate");
                CMTxnDateRangeFilterToTxnDate.InnerText = "";
                CMTxnDateRangeFilter.AppendChild(CMTxnDateRangeFilterToTxnDate);
                Request.AppendChild(CMTxnDateRangeFilter);
                XmlElement RefNumberFilter = requestXmlDoc.CreateElement("IncludeRetElement");
                Request.AppendChild(RefNumberFilter);
                RefNumberFilter.InnerText = "";
            }
            else if (TransTypeReq == "PayrollItemWageQueryRq" || TransTypeReq == "VehicleQueryRq")
            {

                // ActiveStatus is placed first, ahead of the date elements. qbXML checks child
                // order against its schema, so moving these appends can make the request fail
                // validation.
                XmlElement ActiveStatus = requestXmlDoc.CreateElement("ActiveStatus");
                ActiveStatus.InnerText = "All";
                Request.AppendChild(ActiveStatus);

                XmlElement CMTxnDateRangeFilterFromTxnDate = requestXmlDoc.CreateElement("FromModifiedDate");
                
                CMTxnDateRangeFilterFromTxnDate.InnerText = FromDate.ToString("yyyy-MM-dd");
                Request.AppendChild(CMTxnDateRangeFilterFromTxnDate);
                XmlElement CMTxnDateRangeFilterToTxnDate = requestXmlDoc.CreateElement("ToModifiedDate");
                CMTxnDateRangeFilterToTxnDate.InnerText = "";
                Request.AppendChild(CMTxnDateRangeFilterToTxnDate);
            }
            else
            {
                // For the general branch the order is ActiveStatus, FromModifiedDate,
                // ToModifiedDate, IncludeRetElement, then OwnerID when it applies.
                XmlElement ActiveStatus = requestXmlDoc.CreateElement("ActiveStatus");
                ActiveStatus.InnerText = "All";
                Request.AppendChild(ActiveStatus);

                XmlElement CMTxnDateRangeFilterFromTxnDate = requestXmlDoc.CreateElement("FromModifiedDate");
                // The offset is taken at FromDate. In a zone with daylight-saving time, a winter
                // FromDate and a summer FromDate can carry different suffixes, for example +01:00
                // versus +02:00.
                System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
                System.TimeSpan difference = localZone.GetUtcOffset(FromDate);
                string difflength = string.Empty;
                if (!difference.ToString().Contains("-") && !difference.ToString().Contains("+"))
                {
                    difflength = "+" + difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                else if (difference.ToString().Contains("-"))
                {
                    difflength = difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                else if (difference.ToString().Contains("+"))
                {
                    difflength = "+" + difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                CMTxnDateRangeFilterFromTxnDate.InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + difflength.ToString();
                Request.AppendChild(CMTxnDateRangeFilterFromTxnDate);

                XmlElement CMTxnDateRangeFilterToTxnDate = requestXmlDoc.CreateElement("ToModifiedDate");
                CMTxnDateRangeFilterToTxnDate.InnerText = "";
                Request.AppendChild(CMTxnDateRangeFilterToTxnDate);
                XmlElement RefNumberFilter = requestXmlDoc.CreateElement("IncludeRetElement");
                Request.AppendChild(RefNumberFilter);
                RefNumberFilter.InnerText = "";


                // Same three exclusions as in the other methods. All other types here end with
                // OwnerID 0.
                if (TransTypeReq != "ClassQueryRq" && TransTypeReq != "InventorySiteQueryRq" && TransTypeReq != "UnitOfMeasureSetQueryRq")
                {
                    XmlElement OwnerIDFilter = requestXmlDoc.CreateElement("OwnerID");
                    Request.AppendChild(OwnerIDFilter);
                    OwnerIDFilter.InnerText = "0";
                }
            }
            string inputXMLDoc = requestXmlDoc.OuterXml;
            string ticketstring = string.Empty;
            String strResponse = string.Empty;
            // Same session handling as above.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                ticketstring = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                // As in the other methods, the new ticket replaces QBSessionTicket so the next
                // call can end this session.
                CommonUtilities.GetInstance().QBSessionTicket = ticketstring;
            }
            else
            {
                ticketstring = CommonUtilities.GetInstance().ticketvalue;
            }

            // Only the logging and parsing below are guarded. A failure in BeginSession or
            // ProcessRequest propagates to the caller.
            strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticketstring, inputXMLDoc);

            // Logging and parsing match the first overload, including the multi-line error text
            // built by splitting on '.'.
            try
            {
                string logpath = CommonUtilities.GetInstance().logDirectoryPath;
                requestXmlDoc.Save(logpath + "\\ExportRequest.xml");
                if (strResponse != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(strResponse);
                    responseXmlDoc.Save(logpath + "\\ExportResponse.xml");

                }
                string errormsg = string.Empty;
                string statusMessage = string.Empty;
                if (strResponse != string.Empty)
                {
                    // The response is parsed a second time here, separately from the copy saved to
                    // the log. Malformed XML therefore fails at the earlier LoadXml, and neither
                    // log nor status line is written.
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(strResponse);
                    XmlNodeList qbXMLMsgsRsNodeList =
                   outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + @TransTypeReq.Replace("Rq", "Rs"));

                    foreach (XmlNode qbXMLMsgsRsNode in qbXMLMsgsRsNodeList)
                    {
                        string responseType = qbXMLMsgsRsNode.Attributes["statusSeverity"].Value.ToString();
                        if (responseType == "Info" || responseType == "Error" || responseType == "Warn")
                        {
                            string requestid = string.Empty;
                            try
                            {
                                requestid = qbXMLMsgsRsNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            { }

                            statusMessage = qbXMLMsgsRsNode.Attributes["statusMessage"].Value.ToString();
                            if (statusMessage.Contains("Status OK") == false)
                            {
                                statusMessage = "\nThe Export Error is : ";
                                foreach (string errmsg in qbXMLMsgsRsNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                                {
                                    if (errmsg != "")
                                    {
                                        statusMessage = statusMessage + errmsg + ".\n";
                                    }
                                    if (errmsg == "")
                                    {
                                        statusMessage = statusMessage + errmsg;
                                    }
                                }
                            }
                            else
                            {
                                statusMessage = string.Empty;
                            }
                            // Each Info, Error or Warn node adds exactly one line to sb, which is
                            // empty when the status is OK.
                            CommonUtilities.GetInstance().sb.AppendLine(statusMessage.ToString());
                        }
                    }
                }
            }
            catch
            {

            }

            // Returns the raw response whether or not the logging and parsing succeeded.
            return strResponse;
        }


        /// <summary>
        /// To Get the List from Quickbook based on Date
        /// </summary>
        /// <param name="TransTypeReq">QuickBook Transaction Name</param>
        /// <param name="QBFileName">QuickBook File Name</param>
        /// <returns>string</returns>
        public static string GetListFromQuickBookByDate(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate)
        {

            // This overload takes ToDate as a DateTime and fills both range bounds. As elsewhere,
            // TransTypeReq becomes the request element name verbatim.
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", null, null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = requestXmlDoc.CreateElement("QBXML");
            requestXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement Request = requestXmlDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(Request);
            Request.SetAttribute("requestID", "1");

            // Here TransferQueryRq filters by transaction date rather than modification date: a
            // TxnDateRangeFilter holding FromTxnDate and ToTxnDate. Both are formatted yyyy-MM-dd,
            // so any time of day in FromDate or ToDate is dropped and the range covers whole days.
            if (TransTypeReq == "TransferQueryRq")
            {
                XmlElement CMTxnDateRangeFilter = requestXmlDoc.CreateElement("TxnDateRangeFilter");
                XmlElement CMTxnDateRangeFilterFromTxnDate = requestXmlDoc.CreateElement("FromTxnDate");
                CMTxnDateRangeFilterFromTxnDate.InnerText = FromDate.ToString("yyyy-MM-dd");
                CMTxnDateRangeFilter.AppendChild(CMTxnDateRangeFilterFromTxnDate);
                XmlElement CMTxnDateRangeFilterToTxnDate = requestXmlDoc.CreateElement("ToTxnDate");
                CMTxnDateRangeFilterToTxnDate.InnerText = ToDate.ToString("yyyy-MM-dd");
                CMTxnDateRangeFilter.AppendChild(CMTxnDateRangeFilterToTxnDate);
                Request.AppendChild(CMTxnDateRangeFilter);
                XmlElement RefNumberFilter = requestXmlDoc.CreateElement("IncludeRetElement");
                Request.AppendChild(RefNumberFilter);
                RefNumberFilter.InnerText = "";
            }
            else if (TransTypeReq == "VehicleMileageQueryRq" || TransTypeReq == "ItemGroupQueryRq" || TransTypeReq == "PayrollItemWageQueryRq" || TransTypeReq == "VehicleQueryRq")
            {
                XmlElement CMTxnDateRangeFilterFromTxnDate = requestXmlDoc.CreateElement("FromModifiedDate");
                CMTxnDateRangeFilterFromTxnDate.InnerText = FromDate.ToString("yyyy-MM-dd");
                Request.AppendChild(CMTxnDateRangeFilterFromTxnDate);
                XmlElement CMTxnDateRangeFilterToTxnDate = requestXmlDoc.CreateElement("ToModifiedDate");
                CMTxnDateRangeFilterToTxnDate.InnerText = ToDate.ToString("yyyy-MM-dd");
                Request.AppendChild(CMTxnDateRangeFilterToTxnDate);

            }
            else
            {
                // All other types get both bounds as local timestamps with offsets, followed by
                // IncludeRetElement and, for most, OwnerID.
                XmlElement CMTxnDateRangeFilterFromTxnDate = requestXmlDoc.CreateElement("FromModifiedDate");
                System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
                System.TimeSpan difference = localZone.GetUtcOffset(FromDate);
                string difflength = string.Empty;
                if (!difference.ToString().Contains("-") && !difference.ToString().Contains("+"))
                {
                    difflength = "+" + difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                else if (difference.ToString().Contains("-"))
                {
                    difflength = difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                else if (difference.ToString().Contains("+"))
                {
                    difflength = "+" + difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                CMTxnDateRangeFilterFromTxnDate.InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + difflength.ToString();
                Request.AppendChild(CMTxnDateRangeFilterFromTxnDate);


                // The offset for ToDate is computed separately from FromDate's. A range that
                // crosses a daylight-saving change can therefore start with one suffix and end
                // with another, for example +01:00 then +02:00.
                System.TimeZone localZone1 = System.TimeZone.CurrentTimeZone;
                System.TimeSpan difference1 = localZone1.GetUtcOffset(ToDate);
                string difflength1 = string.Empty;
                if (!difference1.ToString().Contains("-") && !difference1.ToString().Contains("+"))
                {
                    difflength1 = "+" + difference1.ToString().Substring(0, difference1.ToString().Length - 3);
                }
                else if (difference1.ToString().Contains("-"))
                {
                    difflength1 = difference1.ToString().Substring(0, difference1.ToString().Length - 3);
                }
                else if (difference1.ToString().Contains("+"))
                {
                    difflength1 = "+" + difference1.ToString().Substring(0, difference1.ToString().Length - 3);
                }
                XmlElement CMTxnDateRangeFilterToTxnDate = requestXmlDoc.CreateElement("ToModifiedDate");
                // Example: a ToDate at 23:59:59 with offset -05:00 yields the date followed by
                // T23:59:59-05:00. The seconds are kept, so the upper bound is as precise as the
                // DateTime passed in, down to the second.
                CMTxnDateRangeFilterToTxnDate.InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + difflength1.ToString();
                Request.AppendChild(CMTxnDateRangeFilterToTxnDate);

                XmlElement RefNumberFilter = requestXmlDoc.CreateElement("IncludeRetElement");
                Request.AppendChild(RefNumberFilter);
                RefNumberFilter.InnerText = "";

                // ClassQueryRq, InventorySiteQueryRq and UnitOfMeasureSetQueryRq again skip
                // OwnerID.
                if (TransTypeReq != "ClassQueryRq" && TransTypeReq != "InventorySiteQueryRq" && TransTypeReq != "UnitOfMeasureSetQueryRq")
                {
                    XmlElement OwnerIDFilter = requestXmlDoc.CreateElement("OwnerID");
                    Request.AppendChild(OwnerIDFilter);
                    OwnerIDFilter.InnerText = "0";
                }
            }
            

            string inputXMLDoc = requestXmlDoc.OuterXml;
            string ticketstring = string.Empty;
            String strResponse = string.Empty;
            // Desktop mode restarts the session on QBFileName; a stored ticket that can no longer
            // be ended is ignored. Online mode uses the stored ticket.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                ticketstring = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                // Saving the ticket keeps QBSessionTicket pointing at the open session for the
                // next call's EndSession.
                CommonUtilities.GetInstance().QBSessionTicket = ticketstring;
            }
            else
            {
                ticketstring = CommonUtilities.GetInstance().ticketvalue;
            }
			
            // As in the other methods, the raw response is returned whatever the logging and
            // parsing below do.
            strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticketstring, inputXMLDoc);

            try
            {
                string logpath = CommonUtilities.GetInstance().logDirectoryPath;
                requestXmlDoc.Save(logpath + "\\ExportRequest.xml");
                if (strResponse != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(strResponse);
                    responseXmlDoc.Save(logpath + "\\ExportResponse.xml");

                }
                string errormsg = string.Empty;

                string statusMessage = string.Empty;
                if (strResponse != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(strResponse);
                    XmlNodeList qbXMLMsgsRsNodeList =
                   outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + @TransTypeReq.Replace("Rq", "Rs"));

                    foreach (XmlNode qbXMLMsgsRsNode in qbXMLMsgsRsNodeList)
                    {
                        string responseType = qbXMLMsgsRsNode.Attributes["statusSeverity"].Value.ToString();
                        if (responseType == "Info" || responseType == "Error" || responseType == "Warn")
                        {
                            string requestid = string.Empty;
                            try
                            {
                                requestid = qbXMLMsgsRsNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            { }
                            // In the DateTime overloads a non-OK message is kept whole. The result
                            // is "The Export Error is : ", a newline and a space, then the full
                            // statusMessage. It has no leading newline and is not split on
                            // periods.
                            statusMessage = qbXMLMsgsRsNode.Attributes["statusMessage"].Value.ToString();
                            if (statusMessage.Contains("Status OK") == false)
                            {
                                statusMessage = "The Export Error is : ";
                                statusMessage += "\n ";
                                statusMessage += qbXMLMsgsRsNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                statusMessage = string.Empty;
                            }
                            // One line per Info, Error or Warn node goes to the shared sb, empty
                            // for Status OK.
                            CommonUtilities.GetInstance().sb.AppendLine(statusMessage.ToString());
                        }
                    }
                }
            }
            catch
            {

            }
            return strResponse;
        }

        /// <summary>
        /// Combines DateTime bounds with ActiveStatus All. Compared with the plain DateTime
        /// overload, TransferQueryRq uses a ModifiedDateRangeFilter with timestamped bounds instead
        /// of a date-only TxnDateRangeFilter. The date-only branch also covers only
        /// PayrollItemWageQueryRq and VehicleQueryRq, so VehicleMileageQueryRq and ItemGroupQueryRq
        /// get timestamps here.
        /// </summary>
        public static string GetListFromQuickBookByDateForInActiveFilter(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate)
        {

            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", null, null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = requestXmlDoc.CreateElement("QBXML");
            requestXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement Request = requestXmlDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(Request);
            Request.SetAttribute("requestID", "1");

            // TransferQueryRq gets no ActiveStatus. Both of its bounds carry time and an offset,
            // each offset taken at its own date.
            if (TransTypeReq == "TransferQueryRq")
            {
                XmlElement CMTxnDateRangeFilter = requestXmlDoc.CreateElement("ModifiedDateRangeFilter");
                XmlElement CMTxnDateRangeFilterFromTxnDate = requestXmlDoc.CreateElement("FromModifiedDate");
                System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
                System.TimeSpan difference = localZone.GetUtcOffset(FromDate);
                string difflength = string.Empty;
                if (!difference.ToString().Contains("-") && !difference.ToString().Contains("+"))
                {
                    difflength = "+" + difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                else if (difference.ToString().Contains("-"))
                {
                    difflength = difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                else if (difference.ToString().Contains("+"))
                {
                    difflength = "+" + difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                CMTxnDateRangeFilterFromTxnDate.InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + difflength.ToString();
                CMTxnDateRangeFilter.AppendChild(CMTxnDateRangeFilterFromTxnDate);
                XmlElement CMTxnDateRangeFilterToTxnDate = requestXmlDoc.CreateElement("ToModifiedDate");
                // This repeats the offset calculation for ToDate. For example, an offset of -08:00
                // at ToDate gives "-08:00:00", trimmed to "-08:00" and appended after the time.
                System.TimeZone localZone2 = System.TimeZone.CurrentTimeZone;
                System.TimeSpan difference2 = localZone2.GetUtcOffset(ToDate);
                string difflength2 = string.Empty;
                if (!difference2.ToString().Contains("-") && !difference2.ToString().Contains("+"))
                {
                    difflength2 = "+" + difference2.ToString().Substring(0, difference2.ToString().Length - 3);
                }
                else if (difference2.ToString().Contains("-"))
                {
                    difflength2 = difference2.ToString().Substring(0, difference2.ToString().Length - 3);
                }
                else if (difference2.ToString().Contains("+"))
                {
                    difflength2 = "+" + difference2.ToString().Substring(0, difference2.ToString().Length - 3);
                }
                CMTxnDateRangeFilterToTxnDate.InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + difflength2.ToString();
                CMTxnDateRangeFilter.AppendChild(CMTxnDateRangeFilterToTxnDate);
                Request.AppendChild(CMTxnDateRangeFilter);
                XmlElement RefNumberFilter = requestXmlDoc.CreateElement("IncludeRetElement");
                Request.AppendChild(RefNumberFilter);
                RefNumberFilter.InnerText = "";
            }
            else if (TransTypeReq == "PayrollItemWageQueryRq" || TransTypeReq == "VehicleQueryRq")
            {
                // ActiveStatus All comes before the date-only bounds, matching the order used in
                // the general branch.
                XmlElement ActiveStatus = requestXmlDoc.CreateElement("ActiveStatus");
                ActiveStatus.InnerText = "All";
                Request.AppendChild(ActiveStatus);

                XmlElement CMTxnDateRangeFilterFromTxnDate = requestXmlDoc.CreateElement("FromModifiedDate");
                CMTxnDateRangeFilterFromTxnDate.InnerText = FromDate.ToString("yyyy-MM-dd");
                Request.AppendChild(CMTxnDateRangeFilterFromTxnDate);
                XmlElement CMTxnDateRangeFilterToTxnDate = requestXmlDoc.CreateElement("ToModifiedDate");
                CMTxnDateRangeFilterToTxnDate.InnerText = ToDate.ToString("yyyy-MM-dd");
                Request.AppendChild(CMTxnDateRangeFilterToTxnDate);

            }
            else
            {
                // The general branch sends ActiveStatus, both timestamped bounds, an empty
                // IncludeRetElement and, for most types, OwnerID, in that order.
                XmlElement ActiveStatus = requestXmlDoc.CreateElement("ActiveStatus");
                ActiveStatus.InnerText = "All";
                Request.AppendChild(ActiveStatus);

                XmlElement CMTxnDateRangeFilterFromTxnDate = requestXmlDoc.CreateElement("FromModifiedDate");
                System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
                System.TimeSpan difference = localZone.GetUtcOffset(FromDate);
                string difflength = string.Empty;
                if (!difference.ToString().Contains("-") && !difference.ToString().Contains("+"))
                {
                    difflength = "+" + difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                else if (difference.ToString().Contains("-"))
                {
                    difflength = difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                else if (difference.ToString().Contains("+"))
                {
                    difflength = "+" + difference.ToString().Substring(0, difference.ToString().Length - 3);
                }
                CMTxnDateRangeFilterFromTxnDate.InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + difflength.ToString();
                Request.AppendChild(CMTxnDateRangeFilterFromTxnDate);
                // The ToModifiedDate element is created before its offset is computed. It is
                // appended only after FromModifiedDate, keeping From before To in the request.
                XmlElement CMTxnDateRangeFilterToTxnDate = requestXmlDoc.CreateElement("ToModifiedDate");


                System.TimeZone localZone1 = System.TimeZone.CurrentTimeZone;
                System.TimeSpan difference1 = localZone1.GetUtcOffset(ToDate);
                string difflength1 = string.Empty;
                if (!difference1.ToString().Contains("-") && !difference1.ToString().Contains("+"))
                {
                    difflength1 = "+" + difference1.ToString().Substring(0, difference1.ToString().Length - 3);
                }
                else if (difference1.ToString().Contains("-"))
                {
                    difflength1 = difference1.ToString().Substring(0, difference1.ToString().Length - 3);
                }
                else if (difference1.ToString().Contains("+"))
                {
                    difflength1 = "+" + difference1.ToString().Substring(0, difference1.ToString().Length - 3);
                }
                // For example, a ToDate at 18:00:00 with a zero offset becomes the date followed
                // by T18:00:00+00:00, because a zero TimeSpan has no sign and takes the "+"
                // branch.
                CMTxnDateRangeFilterToTxnDate.InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + difflength1.ToString();
                Request.AppendChild(CMTxnDateRangeFilterToTxnDate);
                XmlElement RefNumberFilter = requestXmlDoc.CreateElement("IncludeRetElement");
                Request.AppendChild(RefNumberFilter);
                RefNumberFilter.InnerText = "";


                // The three excluded types end after IncludeRetElement. All others get OwnerID 0
                // as the last child.
                if (TransTypeReq != "ClassQueryRq" && TransTypeReq != "InventorySiteQueryRq" && TransTypeReq != "UnitOfMeasureSetQueryRq")
                {
                    XmlElement OwnerIDFilter = requestXmlDoc.CreateElement("OwnerID");
                    Request.AppendChild(OwnerIDFilter);
                    OwnerIDFilter.InnerText = "0";
                }
            }

            string inputXMLDoc = requestXmlDoc.OuterXml;
            string ticketstring = string.Empty;
            String strResponse = string.Empty;
            // Desktop mode restarts the session on QBFileName; a stored ticket that can no longer
            // be ended is ignored. Online mode uses the stored ticket.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                ticketstring = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                // The new ticket replaces the stored one, so the session opened here is the one
                // the next desktop-mode call ends.
                CommonUtilities.GetInstance().QBSessionTicket = ticketstring;
            }
            else
            {
                ticketstring = CommonUtilities.GetInstance().ticketvalue;
            }
			
            // Exceptions from ProcessRequest are not caught here and reach the caller before any
            // log file is written.
            strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticketstring, inputXMLDoc);

            // A failure while saving ExportRequest.xml skips the response log and all status lines
            // for this call.
            try
            {
                string logpath = CommonUtilities.GetInstance().logDirectoryPath;
                requestXmlDoc.Save(logpath + "\\ExportRequest.xml");
                if (strResponse != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(strResponse);
                    responseXmlDoc.Save(logpath + "\\ExportResponse.xml");

                }
                string errormsg = string.Empty;

                string statusMessage = string.Empty;
                if (strResponse != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(strResponse);
                    XmlNodeList qbXMLMsgsRsNodeList =
                   outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + @TransTypeReq.Replace("Rq", "Rs"));

                    foreach (XmlNode qbXMLMsgsRsNode in qbXMLMsgsRsNodeList)
                    {
                        string responseType = qbXMLMsgsRsNode.Attributes["statusSeverity"].Value.ToString();
                        if (responseType == "Info" || responseType == "Error" || responseType == "Warn")
                        {
                            string requestid = string.Empty;
                            try
                            {
                                requestid = qbXMLMsgsRsNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            { }

                            statusMessage = qbXMLMsgsRsNode.Attributes["statusMessage"].Value.ToString();
                            if (statusMessage.Contains("Status OK") == false)
                            {
                                // Same whole-message format as the plain DateTime overload: no
                                // split on periods and no leading newline.
                                statusMessage = "The Export Error is : ";
                                statusMessage += "\n ";
                                statusMessage += qbXMLMsgsRsNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                statusMessage = string.Empty;
                            }
                            CommonUtilities.GetInstance().sb.AppendLine(statusMessage.ToString());
                        }
                    }
                }
            }
            catch
            {

            } 

            // Returns the unparsed response. The status text built above is reachable only through
            // sb and the saved ExportResponse.xml.
            return strResponse;
        }

    }
}
