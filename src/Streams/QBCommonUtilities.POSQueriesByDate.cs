/*
 * Builds QBPOSXML query requests filtered by a date or time, sends each through the request
 * processor held by CommonUtilities, and returns the raw response text. Every method follows the
 * same path: build the XML tree, pick a session ticket, call ProcessRequest, write the request and
 * response into the log directory, and append status messages to the shared sb builder. The
 * methods differ only in their filters: one TimeModified instant, a modified-time or
 * transaction-date range, voucher purchase order bounds, or a company or customer restriction.
 * Calls made one after another overwrite the same log files and, when rdbQBPOSbutton is set,
 * replace the stored session ticket.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Security.Cryptography;
using DataProcessingBlocks;

namespace Streams
{
    public partial class QBCommonUtilities
    {
        /// <summary>
        /// Sends one TransTypeReq query whose only filter is a TimeModifiedFilter built from
        /// FromDate. It returns the processor's response text unchanged; any status messages found
        /// in it go to the shared sb, not to the caller.
        /// </summary>
        public static string GetListFromQuickBookPOSByDate(string TransTypeReq, string QBFileName, DateTime FromDate, string ToDate)
        {
            // The request is built as a DOM and serialized once with OuterXml, so every element
            // must be attached before that point to be sent.
            XmlDocument doc = new XmlDocument();

            // XML Declaration 
            XmlNode docNode = doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            // When the document is later saved to a file, XmlDocument writes it in the ISO-8859-1
            // encoding named here.
            doc.AppendChild(docNode);

            //XML ProcessingInstruction
            XmlNode qbPOSprocessing = doc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"");
            // The version text is read from the shared instance on each call; an empty
            // SuportedVersion gives version="" in the instruction.
            doc.AppendChild(qbPOSprocessing);

            //XML QBPOSXML root
            XmlElement QBPOSXMLRoot = doc.CreateElement("QBPOSXML");
            doc.AppendChild(QBPOSXMLRoot);

            //XML QBPOSXMLMsgsRq node
            XmlElement QBPOSXMLMsgsRqNode = doc.CreateElement("QBPOSXMLMsgsRq");
            QBPOSXMLRoot.AppendChild(QBPOSXMLMsgsRqNode);
            QBPOSXMLMsgsRqNode.SetAttribute("onError", "stopOnError");

            //XML TransReqType Node
            XmlElement TransReqTypeNode = doc.CreateElement(TransTypeReq);
            // TransTypeReq becomes the element name, so it must be a valid XML name such as
            // SalesOrderQueryRq; otherwise CreateElement throws XmlException before any session is
            // touched.
            QBPOSXMLMsgsRqNode.AppendChild(TransReqTypeNode);
            // The requestID is always "1"; the response scan below does not select nodes by it.
            TransReqTypeNode.SetAttribute("requestID", "1");

            //Owner ID Node
            XmlElement OwnerIDNode = doc.CreateElement("OwnerID");
            // OwnerID is the first child of the request element, and the time filter is appended
            // after it.
            TransReqTypeNode.AppendChild(OwnerIDNode).InnerText = "0";

            // The filter is filled first and attached to the request only once its children exist,
            // so it holds MatchNumericCriterion followed by TimeModified.
            XmlElement TimeModifiedFilterx = doc.CreateElement("TimeModifiedFilter");

            XmlElement matchnumedit = doc.CreateElement("MatchNumericCriterion");
            // Equal compares against the single instant written into TimeModified below, not
            // against a range.
            TimeModifiedFilterx.AppendChild(matchnumedit).InnerText = "Equal";

            XmlElement TimeModified = doc.CreateElement("TimeModified");

            // The offset is taken at FromDate, not at the time of the call, so it reflects any
            // daylight saving shift in force in the local zone at that moment.
            TimeSpan taUtcOff = TimeZone.CurrentTimeZone.GetUtcOffset(FromDate);
            string OffsetUTC = string.Empty;
            // TimeSpan.ToString gives hh:mm:ss with a leading minus only for negative spans, so
            // zero and positive offsets land here. Cutting the last three characters drops the
            // seconds: 05:30:00 becomes +05:30 and 00:00:00 becomes +00:00.
            if (!taUtcOff.ToString().Contains("-") && !taUtcOff.ToString().Contains("+"))
            {
                OffsetUTC = "+" + taUtcOff.ToString().Substring(0, taUtcOff.ToString().Length - 3);
            }
            else if (taUtcOff.ToString().Contains("-"))
            {
                // A negative span keeps its own sign, so -08:00:00 becomes -08:00.
                OffsetUTC = taUtcOff.ToString().Substring(0, taUtcOff.ToString().Length - 3);
            }
            else if (taUtcOff.ToString().Contains("+"))
            {
                OffsetUTC = "+" + taUtcOff.ToString().Substring(0, taUtcOff.ToString().Length - 3);
            }

            // The text is local wall-clock time followed by its offset; a time of 14:05:09 at
            // offset -08:00 ends in T14:05:09-08:00 after the yyyy-MM-dd date part.
            TimeModifiedFilterx.AppendChild(TimeModified).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + OffsetUTC.ToString();

            // Attached after OwnerID, so the request order is OwnerID then TimeModifiedFilter.
            TransReqTypeNode.AppendChild(TimeModifiedFilterx);

            // OuterXml includes the declaration and the qbposxml processing instruction, so the
            // sent text starts with both.
            string xmlRequest = doc.OuterXml;
            string requestId = string.Empty;
            string resp = string.Empty;

            // When this flag is set, any current session is closed and a new one is opened on
            // QBFileName for every call. A stored ticket that can no longer be ended is ignored;
            // a failure to begin the session reaches the caller. Otherwise the ticket already held
            // by the shared instance is reused.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton == true)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                requestId = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = requestId;
            }
            else
            {
                // This branch reads ticketvalue, while the branch above stores its new ticket in
                // QBSessionTicket, so the two fields are held separately.
                requestId = CommonUtilities.GetInstance().ticketvalue;
            }

            // ProcessRequest sits outside the try below, so an exception from it reaches the
            // caller and no log files are written for this call.
            resp = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(requestId, xmlRequest);

            // Everything after sending is best effort: any failure while saving logs or reading
            // the response is swallowed and resp is still returned. Because saving and scanning
            // share one try, a failure to write ExportRequest.xml also skips the status scan.
            try
            {
                string path = CommonUtilities.GetInstance().logDirectoryPath;
                // The file names are fixed, so each call of any method here overwrites the log of
                // the previous exchange.
                doc.Save(path + "\\ExportRequest.xml");
                // An empty response skips both the response log and the scan, leaving an older
                // ExportResponse.xml from an earlier call in place.
                if (resp != string.Empty)
                {
                    System.Xml.XmlDocument doc2 = new System.Xml.XmlDocument();
                    // LoadXml throws on text that is not well-formed, which ends the try block and
                    // skips the scan.
                    doc2.LoadXml(resp);
                    doc2.Save(path + "\\ExportResponse.xml");
                }

                string ErrorMsg = string.Empty;
                string strstatus = string.Empty;
                if (resp != string.Empty)
                {
                    System.Xml.XmlDocument doc2 = new System.Xml.XmlDocument();
                    // The response is parsed a second time for the scan, separately from the copy
                    // saved above.
                    doc2.LoadXml(resp);
                    // The XPath is absolute from the root, so a response whose root or message set
                    // has another name yields no nodes and adds nothing to sb.
                    foreach (XmlNode node in doc2.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        // A matched node lacking statusSeverity throws NullReferenceException
                        // here, which ends the whole scan through the outer catch.
                        string ResponseStatusSeverity = node.Attributes["statusSeverity"].Value.ToString();
                        // Only these three severities are reported; a node with any other value
                        // leaves sb unchanged.
                        if (ResponseStatusSeverity == "Info" || ResponseStatusSeverity == "Error" || ResponseStatusSeverity == "Warn")
                        {

                            strstatus = string.Empty;
                            // A missing requestID is tolerated by this inner catch, unlike
                            // statusSeverity and statusMessage.
                            try
                            {
                                strstatus = node.Attributes["requestID"].Value.ToString();
                            }
                            catch { }

                            ErrorMsg = node.Attributes["statusMessage"].Value.ToString();
                            // The test is a substring match, so any message that contains Status
                            // OK counts as success. A failing message "X failed" is rewritten as a
                            // newline, the heading "The Export Error is : ", another newline, a
                            // space and "X failed".
                            if (ErrorMsg.Contains("Status OK") == false)
                            {

                                ErrorMsg = "\nThe Export Error is : ";
                                ErrorMsg += "\n ";
                                ErrorMsg += node.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                // Success still appends an empty string, so AppendLine adds a
                                // blank line to sb for each OK node.
                                ErrorMsg = string.Empty;
                            }
                            CommonUtilities.GetInstance().sb.AppendLine(ErrorMsg.ToString());
                        }
                    }
                }
            }
            catch { }
            // The response is returned as received even when the scan found errors or failed;
            // callers see errors only through sb or by reading resp themselves.
            return resp;
        }

        /// <summary>
        /// Same single-instant TimeModified query as the first method, narrowed for
        /// SalesOrderQueryRq and SalesReceiptQueryRq to the customer IDs of one company from
        /// companyName. It can return string.Empty without contacting the processor at all when
        /// that lookup finds nothing.
        /// </summary>
        public static string GetSalesOrderListFromQuickBookPOSByDate(string TransTypeReq, string QBFileName, DateTime FromDate, string ToDate, System.Collections.Generic.List<string> companyName)
        {
            XmlDocument doc = new XmlDocument();

            // XML Declaration 
            XmlNode docNode = doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            doc.AppendChild(docNode);

            //XML ProcessingInstruction
            XmlNode qbPOSprocessing = doc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"");
            doc.AppendChild(qbPOSprocessing);

            //XML QBPOSXML root
            XmlElement QBPOSXMLRoot = doc.CreateElement("QBPOSXML");
            doc.AppendChild(QBPOSXMLRoot);

            //XML QBPOSXMLMsgsRq node
            XmlElement QBPOSXMLMsgsRqNode = doc.CreateElement("QBPOSXMLMsgsRq");
            QBPOSXMLRoot.AppendChild(QBPOSXMLMsgsRqNode);
            QBPOSXMLMsgsRqNode.SetAttribute("onError", "stopOnError");

            //XML TransReqType Node
            XmlElement TransReqTypeNode = doc.CreateElement(TransTypeReq);
            QBPOSXMLMsgsRqNode.AppendChild(TransReqTypeNode);
            // As in the first method, a fixed requestID of "1" and OwnerID 0 open the request.
            TransReqTypeNode.SetAttribute("requestID", "1");

            //Owner ID Node
            XmlElement OwnerIDNode = doc.CreateElement("OwnerID");
            TransReqTypeNode.AppendChild(OwnerIDNode).InnerText = "0";
            XmlElement TimeModifiedFilterx = doc.CreateElement("TimeModifiedFilter");

            XmlElement matchnumedit = doc.CreateElement("MatchNumericCriterion");
            TimeModifiedFilterx.AppendChild(matchnumedit).InnerText = "Equal";

            XmlElement TimeModified = doc.CreateElement("TimeModified");

            // The offset string is built as in the first method: seconds are cut off and a plus
            // sign is added for zero or positive offsets.
            TimeSpan taUtcOff = TimeZone.CurrentTimeZone.GetUtcOffset(FromDate);
            string OffsetUTC = string.Empty;
            if (!taUtcOff.ToString().Contains("-") && !taUtcOff.ToString().Contains("+"))
            {
                OffsetUTC = "+" + taUtcOff.ToString().Substring(0, taUtcOff.ToString().Length - 3);
            }
            else if (taUtcOff.ToString().Contains("-"))
            {
                OffsetUTC = taUtcOff.ToString().Substring(0, taUtcOff.ToString().Length - 3);
            }
            else if (taUtcOff.ToString().Contains("+"))
            {
                OffsetUTC = "+" + taUtcOff.ToString().Substring(0, taUtcOff.ToString().Length - 3);
            }

            TimeModifiedFilterx.AppendChild(TimeModified).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + OffsetUTC.ToString();

            // The time filter is attached before any customer IDs, so CustomerListID elements
            // follow it in the request.
            TransReqTypeNode.AppendChild(TimeModifiedFilterx);
            // comp collects names up to the first "All"; meeting "All" clears it and stops, so
            // "All" anywhere lifts the restriction. For example ["North", "All", "South"] leaves
            // comp empty, while ["North", "South"] keeps both. The comparison is exact and
            // case-sensitive, and a null companyName list throws NullReferenceException before any
            // session work.
            System.Collections.Generic.List<string> comp = new System.Collections.Generic.List<string>();
            foreach (string dr in companyName)
            {
                if (dr.ToString() == "All")
                {
                    comp.Clear();
                    break;
                }
                else
                {
                    comp.Add(dr);
                }
            }
            // Types other than the two sales queries ignore comp entirely.
            if (comp.Count > 0)
            {
                if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
                {
                    foreach (string dr in comp)
                    {
                        // The unconditional break below means only the first company in comp is
                        // looked up. If it has no customer IDs, nothing is sent and no sales are
                        // returned.
                        System.Collections.Generic.List<string> cID = QBCommonUtilities.GetCustomerListIdFromQBPOS(QBFileName, TransTypeReq, dr.ToString());
                        if (cID.Count <= 0)
                            return string.Empty;
                        else
                        {
                            // Each ID becomes its own CustomerListID element, so three IDs give
                            // three sibling elements under the request.
                            foreach (string id in cID)
                            {
                                XmlElement custid = doc.CreateElement("CustomerListID");
                                custid.InnerText = id;
                                TransReqTypeNode.AppendChild(custid);
                            }
                        }
                        break;
                    }
                }
            }

            // Any customer lookup has already happened by this point, before the session choice
            // below.
            string xmlRequest = doc.OuterXml;
            string requestId = string.Empty;
            string resp = string.Empty;

            // The same session choice as the first method: a fresh session on QBFileName when
            // rdbQBPOSbutton is true, otherwise the stored ticketvalue.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton == true)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                requestId = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = requestId;
            }
            else
            {
                requestId = CommonUtilities.GetInstance().ticketvalue;
            }

            // Not guarded by the try below, so a processor failure propagates to the caller.
            resp = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(requestId, xmlRequest);

            // Logging and scanning failures are swallowed here; resp is returned regardless.
            try
            {
                string path = CommonUtilities.GetInstance().logDirectoryPath;
                // Overwrites the same ExportRequest.xml that every other method in this class
                // writes.
                doc.Save(path + "\\ExportRequest.xml");
                // When the response is empty, no response log is written and the scan is skipped.
                if (resp != string.Empty)
                {
                    System.Xml.XmlDocument doc2 = new System.Xml.XmlDocument();
                    doc2.LoadXml(resp);
                    doc2.Save(path + "\\ExportResponse.xml");
                }

                string ErrorMsg = string.Empty;
                string strstatus = string.Empty;
                if (resp != string.Empty)
                {
                    System.Xml.XmlDocument doc2 = new System.Xml.XmlDocument();
                    doc2.LoadXml(resp);
                    // Only nodes named after the request with "Rq" changed to "Rs" are scanned,
                    // e.g. SalesReceiptQueryRq becomes SalesReceiptQueryRs.
                    foreach (XmlNode node in doc2.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        // A missing statusSeverity attribute throws here and the outer catch
                        // abandons the remaining nodes.
                        string ResponseStatusSeverity = node.Attributes["statusSeverity"].Value.ToString();
                        if (ResponseStatusSeverity == "Info" || ResponseStatusSeverity == "Error" || ResponseStatusSeverity == "Warn")
                        {

                            strstatus = string.Empty;
                            try
                            {
                                strstatus = node.Attributes["requestID"].Value.ToString();
                            }
                            catch { }

                            ErrorMsg = node.Attributes["statusMessage"].Value.ToString();
                            // Anything without the substring Status OK is reported with the error
                            // heading; OK messages add a blank line.
                            if (ErrorMsg.Contains("Status OK") == false)
                            {

                                ErrorMsg = "\nThe Export Error is : ";
                                ErrorMsg += "\n ";
                                ErrorMsg += node.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ErrorMsg = string.Empty;
                            }
                            CommonUtilities.GetInstance().sb.AppendLine(ErrorMsg.ToString());
                        }
                    }
                }
            }
            catch { }
            // Returned even when it reports errors; on the early exit above, string.Empty is
            // returned instead.
            return resp;
        }
        /// <summary>
        /// Overload taking ToDate as a string: builds the same single-instant TimeModified filter
        /// from FromDate as the first method and, for VoucherQueryRq only, adds purchase order
        /// number bounds from fromRef and toRef.
        /// </summary>
        public static string GetListFromQBPOSByDate(string TransTypeReq, string QBFileName, DateTime FromDate, string ToDate, string fromRef, string toRef)
        {
            XmlDocument doc = new XmlDocument();

            // XML Declaration 
            XmlNode docNode = doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            doc.AppendChild(docNode);

            //XML ProcessingInstruction
            XmlNode qbPOSprocessing = doc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"");
            doc.AppendChild(qbPOSprocessing);

            //XML QBPOSXML root
            XmlElement QBPOSXMLRoot = doc.CreateElement("QBPOSXML");
            doc.AppendChild(QBPOSXMLRoot);

            //XML QBPOSXMLMsgsRq node
            XmlElement QBPOSXMLMsgsRqNode = doc.CreateElement("QBPOSXMLMsgsRq");
            QBPOSXMLRoot.AppendChild(QBPOSXMLMsgsRqNode);
            QBPOSXMLMsgsRqNode.SetAttribute("onError", "stopOnError");

            //XML TransReqType Node
            XmlElement TransReqTypeNode = doc.CreateElement(TransTypeReq);
            QBPOSXMLMsgsRqNode.AppendChild(TransReqTypeNode);
            TransReqTypeNode.SetAttribute("requestID", "1");

            //Owner ID Node
            XmlElement OwnerIDNode = doc.CreateElement("OwnerID");
            TransReqTypeNode.AppendChild(OwnerIDNode).InnerText = "0";

            XmlElement TimeModifiedFilterx = doc.CreateElement("TimeModifiedFilter");

            XmlElement matchnumedit = doc.CreateElement("MatchNumericCriterion");
            TimeModifiedFilterx.AppendChild(matchnumedit).InnerText = "Equal";

            XmlElement TimeModified = doc.CreateElement("TimeModified");

            // Offset taken at FromDate and formatted as above, e.g. -05:00:00 becomes -05:00 and
            // 01:00:00 becomes +01:00.
            TimeSpan taUtcOff = TimeZone.CurrentTimeZone.GetUtcOffset(FromDate);
            string OffsetUTC = string.Empty;
            if (!taUtcOff.ToString().Contains("-") && !taUtcOff.ToString().Contains("+"))
            {
                OffsetUTC = "+" + taUtcOff.ToString().Substring(0, taUtcOff.ToString().Length - 3);
            }
            else if (taUtcOff.ToString().Contains("-"))
            {
                OffsetUTC = taUtcOff.ToString().Substring(0, taUtcOff.ToString().Length - 3);
            }
            else if (taUtcOff.ToString().Contains("+"))
            {
                OffsetUTC = "+" + taUtcOff.ToString().Substring(0, taUtcOff.ToString().Length - 3);
            }

            TimeModifiedFilterx.AppendChild(TimeModified).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + OffsetUTC.ToString();

            // Attached before the voucher filter, so for vouchers the order is OwnerID,
            // TimeModifiedFilter, PurchaseOrderNumberRangeFilter.
            TransReqTypeNode.AppendChild(TimeModifiedFilterx);

            // Both bounds are written as given, so an empty fromRef produces an empty
            // FromPurchaseOrderNumber element rather than leaving the element out. Other types
            // ignore fromRef and toRef.
            if (TransTypeReq == "VoucherQueryRq")
            {
                XmlElement PurchaseOrderNumberRangeFilter = doc.CreateElement("PurchaseOrderNumberRangeFilter");
                TransReqTypeNode.AppendChild(PurchaseOrderNumberRangeFilter);
                XmlElement FromPurchaseOrderNumber = doc.CreateElement("FromPurchaseOrderNumber");
                PurchaseOrderNumberRangeFilter.AppendChild(FromPurchaseOrderNumber).InnerText = fromRef;
                XmlElement ToPurchaseOrderNumber = doc.CreateElement("ToPurchaseOrderNumber");
                PurchaseOrderNumberRangeFilter.AppendChild(ToPurchaseOrderNumber).InnerText = toRef;
            }

            string xmlRequest = doc.OuterXml;
            string requestId = string.Empty;
            string resp = string.Empty;

            // Session handling matches the first method; a BeginSession failure reaches the caller
            // before any request is sent.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton == true)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                requestId = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = requestId;
            }
            else
            {
                requestId = CommonUtilities.GetInstance().ticketvalue;
            }

            // Outside the try, so exceptions from the processor are not swallowed.
            resp = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(requestId, xmlRequest);

            // Failures from here on are swallowed and resp is still returned.
            try
            {
                string path = CommonUtilities.GetInstance().logDirectoryPath;
                // Overwritten on every call by whichever method ran last.
                doc.Save(path + "\\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    System.Xml.XmlDocument doc2 = new System.Xml.XmlDocument();
                    doc2.LoadXml(resp);
                    doc2.Save(path + "\\ExportResponse.xml");
                }

                string ErrorMsg = string.Empty;
                string strstatus = string.Empty;
                if (resp != string.Empty)
                {
                    System.Xml.XmlDocument doc2 = new System.Xml.XmlDocument();
                    doc2.LoadXml(resp);
                    // Status nodes are looked up under the Rs counterpart of TransTypeReq from the
                    // root.
                    foreach (XmlNode node in doc2.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        // A node lacking statusSeverity ends the scan through the outer catch.
                        string ResponseStatusSeverity = node.Attributes["statusSeverity"].Value.ToString();
                        if (ResponseStatusSeverity == "Info" || ResponseStatusSeverity == "Error" || ResponseStatusSeverity == "Warn")
                        {

                            strstatus = string.Empty;
                            try
                            {
                                strstatus = node.Attributes["requestID"].Value.ToString();
                            }
                            catch { }

                            ErrorMsg = node.Attributes["statusMessage"].Value.ToString();
                            // Substring test: a message containing Status OK adds a blank line,
                            // anything else adds the error heading and message.
                            if (ErrorMsg.Contains("Status OK") == false)
                            {

                                ErrorMsg = "\nThe Export Error is : ";
                                ErrorMsg += "\n ";
                                ErrorMsg += node.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ErrorMsg = string.Empty;
                            }
                            CommonUtilities.GetInstance().sb.AppendLine(ErrorMsg.ToString());
                        }
                    }
                }
            }
            catch { }
            // Callers receive the raw response whatever the scan found.
            return resp;
        }

        /// <summary>
        /// Overload with a DateTime ToDate, picked whenever the caller passes a DateTime rather
        /// than a string. It sends a true range: a transaction-date range for six listed types, a
        /// modified-time range for every other type, plus the voucher number bounds.
        /// </summary>
        public static string GetListFromQBPOSByDate(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string fromRef, string toRef)
        {
            XmlDocument doc = new XmlDocument();

            // XML Declaration 
            XmlNode docNode = doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            doc.AppendChild(docNode);

            //XML ProcessingInstruction
            XmlNode qbPOSprocessing = doc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"");
            doc.AppendChild(qbPOSprocessing);

            //XML QBPOSXML root
            XmlElement QBPOSXMLRoot = doc.CreateElement("QBPOSXML");
            doc.AppendChild(QBPOSXMLRoot);

            //XML QBPOSXMLMsgsRq node
            XmlElement QBPOSXMLMsgsRqNode = doc.CreateElement("QBPOSXMLMsgsRq");
            QBPOSXMLRoot.AppendChild(QBPOSXMLMsgsRqNode);
            QBPOSXMLMsgsRqNode.SetAttribute("onError", "stopOnError");

            //XML TransReqType Node
            XmlElement TransReqTypeNode = doc.CreateElement(TransTypeReq);
            QBPOSXMLMsgsRqNode.AppendChild(TransReqTypeNode);
            TransReqTypeNode.SetAttribute("requestID", "1");

            //Owner ID Node
            XmlElement OwnerIDNode = doc.CreateElement("OwnerID");
            TransReqTypeNode.AppendChild(OwnerIDNode).InnerText = "0";

            // Only these six names, matched exactly, take the date-only TxnDateRangeFilter; every
            // other TransTypeReq gets TimeModifiedRangeFilter instead.
            if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "SalesReceiptQueryRq" || TransTypeReq == "VoucherQueryRq" || TransTypeReq == "InventoryCostAdjustmentQueryRq" || TransTypeReq == "InventoryQtyAdjustmentQueryRq")
            {
                XmlElement TxnDateRangeFilter = doc.CreateElement("TxnDateRangeFilter");
                TransReqTypeNode.AppendChild(TxnDateRangeFilter);

                XmlElement FromTxnDate = doc.CreateElement("FromTxnDate");
                // Only the date part is sent, with no time or offset, so FromDate at 00:00 and at
                // 23:59 of the same day give the same bound.
                TxnDateRangeFilter.AppendChild(FromTxnDate).InnerText = FromDate.ToString("yyyy-MM-dd");

                XmlElement ToTxnDate = doc.CreateElement("ToTxnDate");
                // ToDate is cut to its date in the same way; the bound covers that whole day only
                // as far as the server treats ToTxnDate as inclusive.
                TxnDateRangeFilter.AppendChild(ToTxnDate).InnerText = ToDate.ToString("yyyy-MM-dd");
            }
            else
            {
                XmlElement FromTimeModified = doc.CreateElement("FromTimeModified");

                // One zone object serves both ends, but each end gets its own offset below.
                TimeZone localZone = TimeZone.CurrentTimeZone;

                // Evaluated at FromDate, so a range that crosses a daylight saving change can
                // carry, say, -08:00 on the from bound and -07:00 on the to bound.
                TimeSpan fromUtcOff = localZone.GetUtcOffset(FromDate);
                string fromOffset = string.Empty;
                // Same trimming as in the other methods: 05:30:00 becomes +05:30, -03:00:00
                // becomes -03:00.
                if (!fromUtcOff.ToString().Contains("-") && !fromUtcOff.ToString().Contains("+"))
                {
                    fromOffset = "+" + fromUtcOff.ToString().Substring(0, fromUtcOff.ToString().Length - 3);
                }
                else if (fromUtcOff.ToString().Contains("-"))
                {
                    fromOffset = fromUtcOff.ToString().Substring(0, fromUtcOff.ToString().Length - 3);
                }
                else if (fromUtcOff.ToString().Contains("+"))
                {
                    fromOffset = "+" + fromUtcOff.ToString().Substring(0, fromUtcOff.ToString().Length - 3);
                }

                // The range element collects both bounds before it is attached, so its children
                // are FromTimeModified then ToTimeModified.
                XmlElement TimeModifiedRangeFilter = doc.CreateElement("TimeModifiedRangeFilter");
                TimeModifiedRangeFilter.AppendChild(FromTimeModified).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + fromOffset.ToString();

                // The to bound's offset is computed independently of the from bound, at ToDate.
                TimeSpan toUtcOff = localZone.GetUtcOffset(ToDate);
                string toOffset = string.Empty;
                if (!toUtcOff.ToString().Contains("-") && !toUtcOff.ToString().Contains("+"))
                {
                    toOffset = "+" + toUtcOff.ToString().Substring(0, toUtcOff.ToString().Length - 3);
                }
                else if (toUtcOff.ToString().Contains("-"))
                {
                    toOffset = toUtcOff.ToString().Substring(0, toUtcOff.ToString().Length - 3);
                }
                else if (toUtcOff.ToString().Contains("+"))
                {
                    toOffset = "+" + toUtcOff.ToString().Substring(0, toUtcOff.ToString().Length - 3);
                }

                XmlElement ToTimeModified = doc.CreateElement("ToTimeModified");
                // Formatted like the from bound, e.g. a time of 18:00:00 at offset +01:00 ends in
                // T18:00:00+01:00.
                TimeModifiedRangeFilter.AppendChild(ToTimeModified).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + toOffset.ToString();

                TransReqTypeNode.AppendChild(TimeModifiedRangeFilter);
            }

            // VoucherQueryRq is one of the six date-range types, so for vouchers this filter
            // follows TxnDateRangeFilter.
            if (TransTypeReq == "VoucherQueryRq")
            {
                XmlElement PurchaseOrderNumberRangeFilter = doc.CreateElement("PurchaseOrderNumberRangeFilter");
                TransReqTypeNode.AppendChild(PurchaseOrderNumberRangeFilter);
                XmlElement FromPurchaseOrderNumber = doc.CreateElement("FromPurchaseOrderNumber");
                PurchaseOrderNumberRangeFilter.AppendChild(FromPurchaseOrderNumber).InnerText = fromRef;
                XmlElement ToPurchaseOrderNumber = doc.CreateElement("ToPurchaseOrderNumber");
                PurchaseOrderNumberRangeFilter.AppendChild(ToPurchaseOrderNumber).InnerText = toRef;
            }

            string xmlRequest = doc.OuterXml;
            string requestId = string.Empty;
            string resp = string.Empty;

            // Same session choice as the other methods: a fresh session on QBFileName or the
            // stored ticketvalue.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton == true)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                requestId = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = requestId;
            }
            else
            {
                requestId = CommonUtilities.GetInstance().ticketvalue;
            }

            // A processor exception here is not caught and reaches the caller without any log
            // being written.
            resp = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(requestId, xmlRequest);

            // From here on failures are swallowed and resp is still returned.
            try
            {
                string path = CommonUtilities.GetInstance().logDirectoryPath;
                // Shares the fixed log file names with every method in this class.
                doc.Save(path + "\\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    System.Xml.XmlDocument doc2 = new System.Xml.XmlDocument();
                    doc2.LoadXml(resp);
                    doc2.Save(path + "\\ExportResponse.xml");
                }

                string ErrorMsg = string.Empty;
                string strstatus = string.Empty;
                if (resp != string.Empty)
                {
                    System.Xml.XmlDocument doc2 = new System.Xml.XmlDocument();
                    doc2.LoadXml(resp);
                    // Only nodes named after the Rs form of TransTypeReq directly under the
                    // message set are scanned.
                    foreach (XmlNode node in doc2.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        string ResponseStatusSeverity = node.Attributes["statusSeverity"].Value.ToString();
                        if (ResponseStatusSeverity == "Info" || ResponseStatusSeverity == "Error" || ResponseStatusSeverity == "Warn")
                        {

                            strstatus = string.Empty;
                            try
                            {
                                strstatus = node.Attributes["requestID"].Value.ToString();
                            }
                            catch { }

                            ErrorMsg = node.Attributes["statusMessage"].Value.ToString();
                            // Any message lacking Status OK is written to sb under the error
                            // heading.
                            if (ErrorMsg.Contains("Status OK") == false)
                            {

                                ErrorMsg = "\nThe Export Error is : ";
                                ErrorMsg += "\n ";
                                ErrorMsg += node.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ErrorMsg = string.Empty;
                            }
                            // OK messages still add a blank line, since an empty string is
                            // appended.
                            CommonUtilities.GetInstance().sb.AppendLine(ErrorMsg.ToString());
                        }
                    }
                }
            }
            catch { }
            // The response comes back unchanged regardless of status.
            return resp;
        }


        /// <summary>
        /// Overload of GetListFromQuickBookPOSByDate with a company list: for VoucherQueryRq and
        /// PurchaseOrderQueryRq it adds a CompanyNameFilter for one company, then the same
        /// single-instant TimeModified filter as the first method.
        /// </summary>
        public static string GetListFromQuickBookPOSByDate(string TransTypeReq, string QBFileName, DateTime FromDate, string ToDate, System.Collections.Generic.List<string> companyName)
        {
            XmlDocument doc = new XmlDocument();

            // XML Declaration 
            XmlNode docNode = doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            doc.AppendChild(docNode);

            //XML ProcessingInstruction
            XmlNode qbPOSprocessing = doc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"");
            doc.AppendChild(qbPOSprocessing);

            //XML QBPOSXML root
            XmlElement QBPOSXMLRoot = doc.CreateElement("QBPOSXML");
            doc.AppendChild(QBPOSXMLRoot);

            //XML QBPOSXMLMsgsRq node
            XmlElement QBPOSXMLMsgsRqNode = doc.CreateElement("QBPOSXMLMsgsRq");
            QBPOSXMLRoot.AppendChild(QBPOSXMLMsgsRqNode);
            QBPOSXMLMsgsRqNode.SetAttribute("onError", "stopOnError");

            //XML TransReqType Node
            XmlElement TransReqTypeNode = doc.CreateElement(TransTypeReq);
            QBPOSXMLMsgsRqNode.AppendChild(TransReqTypeNode);
            TransReqTypeNode.SetAttribute("requestID", "1");

            //Owner ID Node
            XmlElement OwnerIDNode = doc.CreateElement("OwnerID");
            TransReqTypeNode.AppendChild(OwnerIDNode).InnerText = "0";

            // Same "All" rule as the sales order method: any "All" entry clears the list and stops
            // the loop; a null list throws here.
            System.Collections.Generic.List<string> comp = new System.Collections.Generic.List<string>();
            foreach (string dr in companyName)
            {
                if (dr.ToString() == "All")
                {
                    comp.Clear();
                    break;
                }
                else
                {
                    comp.Add(dr);
                }
            }
            if (comp.Count > 0)
            {
                // Only these two types use the companies; other types send no company filter.
                if (TransTypeReq == "VoucherQueryRq" || TransTypeReq == "PurchaseOrderQueryRq")
                {
                    foreach (string dr in comp)
                    {
                        // The break at the end of the first pass means only the first name in comp
                        // becomes a CompanyNameFilter, compared with the Equal criterion.
                        XmlElement CompanyNameFilter = doc.CreateElement("CompanyNameFilter");
                        XmlElement MatchStringCriterion = doc.CreateElement("MatchStringCriterion");
                        MatchStringCriterion.InnerText = "Equal";
                        CompanyNameFilter.AppendChild(MatchStringCriterion);
                        XmlElement CompanyName = doc.CreateElement("CompanyName");
                        CompanyName.InnerText = dr;
                        CompanyNameFilter.AppendChild(CompanyName);
                        TransReqTypeNode.AppendChild(CompanyNameFilter);
                        break;
                    }

                }
            }
            // Any company filter was attached before this one, so the order here is OwnerID,
            // CompanyNameFilter, TimeModifiedFilter; in the sales order method the customer IDs
            // come after the time filter instead.
            XmlElement TimeModifiedFilterx = doc.CreateElement("TimeModifiedFilter");

            XmlElement matchnumedit = doc.CreateElement("MatchNumericCriterion");
            TimeModifiedFilterx.AppendChild(matchnumedit).InnerText = "Equal";

            XmlElement TimeModified = doc.CreateElement("TimeModified");

            // Offset taken at FromDate and trimmed as above, e.g. 00:00:00 becomes +00:00.
            TimeSpan taUtcOff = TimeZone.CurrentTimeZone.GetUtcOffset(FromDate);
            string OffsetUTC = string.Empty;
            if (!taUtcOff.ToString().Contains("-") && !taUtcOff.ToString().Contains("+"))
            {
                OffsetUTC = "+" + taUtcOff.ToString().Substring(0, taUtcOff.ToString().Length - 3);
            }
            else if (taUtcOff.ToString().Contains("-"))
            {
                OffsetUTC = taUtcOff.ToString().Substring(0, taUtcOff.ToString().Length - 3);
            }
            else if (taUtcOff.ToString().Contains("+"))
            {
                OffsetUTC = "+" + taUtcOff.ToString().Substring(0, taUtcOff.ToString().Length - 3);
            }

            TimeModifiedFilterx.AppendChild(TimeModified).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + OffsetUTC.ToString();

            TransReqTypeNode.AppendChild(TimeModifiedFilterx);


            string xmlRequest = doc.OuterXml;
            string requestId = string.Empty;
            string resp = string.Empty;

            // Session choice as in the first method; the stored QBSessionTicket is replaced when
            // the flag is set.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton == true)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                requestId = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = requestId;
            }
            else
            {
                requestId = CommonUtilities.GetInstance().ticketvalue;
            }

            // Exceptions from the processor are not caught here.
            resp = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(requestId, xmlRequest);

            // Failures in logging or scanning are swallowed; resp is still returned.
            try
            {
                string path = CommonUtilities.GetInstance().logDirectoryPath;
                // The same fixed log file as every other method, overwritten on each call.
                doc.Save(path + "\\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    System.Xml.XmlDocument doc2 = new System.Xml.XmlDocument();
                    doc2.LoadXml(resp);
                    doc2.Save(path + "\\ExportResponse.xml");
                }

                string ErrorMsg = string.Empty;
                string strstatus = string.Empty;
                if (resp != string.Empty)
                {
                    System.Xml.XmlDocument doc2 = new System.Xml.XmlDocument();
                    doc2.LoadXml(resp);
                    // Status nodes are read from the root path using the Rs form of TransTypeReq.
                    foreach (XmlNode node in doc2.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        string ResponseStatusSeverity = node.Attributes["statusSeverity"].Value.ToString();
                        if (ResponseStatusSeverity == "Info" || ResponseStatusSeverity == "Error" || ResponseStatusSeverity == "Warn")
                        {

                            strstatus = string.Empty;
                            try
                            {
                                strstatus = node.Attributes["requestID"].Value.ToString();
                            }
                            catch { }

                            ErrorMsg = node.Attributes["statusMessage"].Value.ToString();
                            // A message containing Status OK adds a blank line; any other gets the
                            // error heading.
                            if (ErrorMsg.Contains("Status OK") == false)
                            {

                                ErrorMsg = "\nThe Export Error is : ";
                                ErrorMsg += "\n ";
                                ErrorMsg += node.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ErrorMsg = string.Empty;
                            }
                            CommonUtilities.GetInstance().sb.AppendLine(ErrorMsg.ToString());
                        }
                    }
                }
            }
            catch { }
            // The raw response is returned whatever the scan recorded in sb.
            return resp;
        }
    }
}
