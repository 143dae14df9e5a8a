/*
 * Builds qbXML query requests, sends them through the request processor on the shared
 * DataProcessingBlocks.CommonUtilities instance, and returns the raw response text to the caller.
 * GetListFromQuickBookByDateGeneralReport asks for a general detail or summary report over a date
 * period. The two ModifiedGetListFromQuickBook overloads ask for records filtered by modification
 * date and, optionally, by entity names. Every method follows the same path: build the request
 * document, get a session ticket, call ProcessRequest, write the request and response to
 * ExportRequest.xml and ExportResponse.xml in the log directory, and append status text to the
 * shared sb builder. The session is shared through the singleton's QBSessionTicket and
 * ticketvalue, so calls made one after another end, replace or reuse the same session.
 */
using Interop.QBXMLRP2Lib;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Streams
{
    public partial class QBCommonUtilities
    {
        /// <summary>
        /// Export Transactions using General detail and summmary request
        /// </summary>
        public static string GetListFromQuickBookByDateGeneralReport(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Build the request
            XmlDocument inputDoc = new XmlDocument();
            // The declaration is appended before anything else because an XML declaration may only
            // be the first node of a document. The version in the processing instruction is read
            // from SuportedVersion at call time, so changing that setting changes every later
            // request.
            inputDoc.AppendChild(inputDoc.CreateXmlDeclaration("1.0", null, null));
            inputDoc.AppendChild(inputDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = inputDoc.CreateElement("QBXML");
            inputDoc.AppendChild(qbXML);

            // Build the XML structure for custom filtering
            XmlElement qbXMLMsgsRq = inputDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // With stopOnError the processor stops at the first failing message in the envelope;
            // each request here carries a single message.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // The element name comes verbatim from TransTypeReq, so the caller chooses the query
            // type. The response lookup below derives its path from the same string.
            XmlElement TypeRq1 = inputDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(TypeRq1);
            TypeRq1.SetAttribute("requestID", "1");

            // Only the two general report names get a report-type child. Both branches read
            // GeneralDetailReportValue, so detail and summary requests share one report-type value
            // held on the class.
            if (TransTypeReq == "GeneralDetailReportQueryRq")
            {
                XmlElement GeneralDetailReportType = inputDoc.CreateElement("GeneralDetailReportType");
                GeneralDetailReportType.InnerText = GeneralDetailReportValue;
                TypeRq1.AppendChild(GeneralDetailReportType);
            }
            else if (TransTypeReq == "GeneralSummaryReportQueryRq")
            {
                XmlElement GeneralSummaryReportType = inputDoc.CreateElement("GeneralSummaryReportType");
                GeneralSummaryReportType.InnerText = GeneralDetailReportValue;
                TypeRq1.AppendChild(GeneralSummaryReportType);
            }

            // FromReportDate and ToReportDate are written as plain yyyy-MM-dd, so the time of day
            // in FromDate and ToDate is dropped from the request.
            XmlElement ReportPeriod = inputDoc.CreateElement("ReportPeriod");
            TypeRq1.AppendChild(ReportPeriod);

            TimeZone localZone = TimeZone.CurrentTimeZone;
            TimeSpan timeSpan = localZone.GetUtcOffset(FromDate);
            string tz;

            if ((timeSpan.ToString()).IndexOf("-", StringComparison.Ordinal) < 0 && (timeSpan.ToString()).IndexOf("+", StringComparison.Ordinal) < 0)
            {
                tz = "+" + (timeSpan.ToString()).Substring(0, (timeSpan.ToString()).Length - 3);
            }
            else if ((timeSpan.ToString()).IndexOf("-", StringComparison.Ordinal) >= 0)
            {
                tz = (timeSpan.ToString()).Substring(0, (timeSpan.ToString()).Length - 3);
            }
            else if ((timeSpan.ToString()).IndexOf("+", StringComparison.Ordinal) >= 0)
            {
                tz = "+" + (timeSpan.ToString()).Substring(0, (timeSpan.ToString()).Length - 3);
            }

            XmlElement FromReportDateNode = inputDoc.CreateElement("FromReportDate");
            ReportPeriod.AppendChild(FromReportDateNode).InnerText = FromDate.ToString("yyyy-MM-dd");

            TimeSpan TimeSpan = localZone.GetUtcOffset(ToDate);
            string TZ;
            if ((TimeSpan.ToString()).IndexOf("-", StringComparison.Ordinal) < 0 && (TimeSpan.ToString()).IndexOf("+", StringComparison.Ordinal) < 0)
            {
                TZ = "+" + (TimeSpan.ToString()).Substring(0, (TimeSpan.ToString()).Length - 3);
            }
            else if ((TimeSpan.ToString()).IndexOf("-", StringComparison.Ordinal) >= 0)
            {
                TZ = (TimeSpan.ToString()).Substring(0, (TimeSpan.ToString()).Length - 3);
            }
            else if ((TimeSpan.ToString()).IndexOf("+", StringComparison.Ordinal) >= 0)
            {
                TZ = "+" + (TimeSpan.ToString()).Substring(0, (TimeSpan.ToString()).Length - 3);
            }

            XmlElement ToReportDateNode = inputDoc.CreateElement("ToReportDate");
            ReportPeriod.AppendChild(ToReportDateNode).InnerText = ToDate.ToString("yyyy-MM-dd");

            // The account filter is added only for detail reports, and only when
            // AccountTypeFilterValue is not null. Each entry becomes one FullName child, so an
            // empty collection yields an empty ReportAccountFilter element.
            if (TransTypeReq == "GeneralDetailReportQueryRq" && AccountTypeFilterValue != null)
            {
                XmlElement EntityFilter = inputDoc.CreateElement("ReportAccountFilter");
                TypeRq1.AppendChild(EntityFilter);
                foreach (string entity in AccountTypeFilterValue)
                {
                    XmlElement FullName = inputDoc.CreateElement("FullName");
                    FullName.InnerText = entity;
                    EntityFilter.AppendChild(FullName);
                }
            }
            // OuterXml is captured after every element has been appended, so this string is
            // exactly what is sent to the processor.
            string strInput = inputDoc.OuterXml;

            string resp = string.Empty;
            string ticket = string.Empty;
            try
            {
                // Any session recorded in QBSessionTicket is closed first. An exception from
                // EndSession is swallowed, so a new session can still be begun.
                DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
            }
            catch { }
            // This method opens a new session on QBFileName on every call and does not check the
            // desktop setting that the overloads below use. Exceptions from BeginSession and
            // ProcessRequest are not caught and reach the caller before anything is logged.
            ticket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
            // The ticket is stored back on the shared instance so that the next call can end this
            // session before it starts its own.
            DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = ticket;
            resp = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, strInput);
            try
            {
                //To save the requset and response in xml format.
                string appPath = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                // Both log files are overwritten on every call, so only the most recent request
                // and response are kept.
                inputDoc.Save(appPath + "\\ExportRequest.xml");

                // An empty response skips both the save and the status scan, and the empty string
                // is still returned.
                if (resp != string.Empty)
                {
                    XmlDocument outputDoc = new XmlDocument();
                    // LoadXml throws on malformed text and the outer catch swallows it. In that
                    // case the request file has already been written, but no status is recorded in
                    // sb.
                    outputDoc.LoadXml(resp);
                    outputDoc.Save(appPath + "\\ExportResponse.xml");
                }
                string ErrorString = string.Empty;
                int RequestID = 0;
                if (resp != string.Empty)
                {
                    XmlDocument outputDoc = new XmlDocument();
                    outputDoc.LoadXml(resp);
                    // The response element name is the request name with "Rq" replaced by "Rs".
                    // For example, GeneralDetailReportQueryRq is looked up as
                    // /QBXML/QBXMLMsgsRs/GeneralDetailReportQueryRs.
                    XmlNodeList responseList = outputDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (XmlNode oNode in responseList)
                    {
                        // A matching node without a statusSeverity or statusMessage attribute
                        // throws here. The outer catch then ends the whole loop, so any later
                        // nodes are not examined.
                        string statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                        // Only these three severities are reported. A node with any other severity
                        // leaves sb unchanged.
                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            RequestID = 0;
                            try
                            {
                                RequestID = Convert.ToInt32(oNode.Attributes["requestID"].Value.ToString());
                            }
                            catch { }
                            ErrorString = oNode.Attributes["statusMessage"].Value.ToString();
                            // A message containing "Status OK" becomes an empty string, so
                            // AppendLine still adds a blank line for it. Any other message is
                            // written under the heading "The Export Error is : " on the line
                            // before it.
                            if (!ErrorString.Contains("Status OK"))
                            {
                                ErrorString = "The Export Error is : ";
                                ErrorString += "\n ";
                                ErrorString += oNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ErrorString = string.Empty;
                            }

                            // sb lives on the shared instance, so messages from successive calls
                            // accumulate there until its owner clears it.
                            DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(ErrorString.ToString());
                        }
                    }
                }
            }
            catch { }
            // The same raw response text is returned whether or not the status scan succeeded.
            return resp;
        }

        /// <summary>
        /// Export Transactions request
        /// </summary>
        public static string ModifiedGetListFromQuickBook(string TransTypeReq, string QBFileName, DateTime FromDate, string ToDate, List<string> entityFilter)
        {
            // Build the request
            XmlDocument inputDoc = new XmlDocument();
            // The envelope, declaration and requestID are built the same way as in
            // GetListFromQuickBookByDateGeneralReport. The modification-date filter and entity
            // handling below differ by TransTypeReq.
            inputDoc.AppendChild(inputDoc.CreateXmlDeclaration("1.0", null, null));
            inputDoc.AppendChild(inputDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = inputDoc.CreateElement("QBXML");
            inputDoc.AppendChild(qbXML);

            // Build the XML structure for custom filtering
            XmlElement qbXMLMsgsRq = inputDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement TypeRq = inputDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(TypeRq);
            TypeRq.SetAttribute("requestID", "1");

            // For BillingRateQueryRq the names go directly under the request element as FullName
            // children, ahead of the date elements, with the suffix "     :     BillingRate"
            // removed. An empty list or one containing "All" adds no names. entityFilter must not
            // be null, because Count is read before any session work.
            if (entityFilter.Count != 0 && !entityFilter.Contains("All") && TransTypeReq == "BillingRateQueryRq")
            {
                foreach (string entity in entityFilter)
                {
                    XmlElement FullName = inputDoc.CreateElement("FullName");
                    FullName.InnerText = entity.Replace("     :     BillingRate", string.Empty);
                    TypeRq.AppendChild(FullName);
                }
            }

            // The range wrapper is appended unconditionally. It is removed again for the two types
            // that carry their dates directly on the request element.
            XmlElement ModifiedDateRangeFilter = inputDoc.CreateElement("ModifiedDateRangeFilter");
            TypeRq.AppendChild(ModifiedDateRangeFilter);

            // The offset is taken for FromDate itself, so a date on the other side of a
            // daylight-saving change gets that date's offset, not the current one.
            TimeSpan timeSpan = TimeZone.CurrentTimeZone.GetUtcOffset(FromDate);
            string tz = string.Empty;

            // TimeSpan.ToString prints hh:mm:ss with a leading "-" only when negative, and
            // dropping the last three characters removes the seconds. For example, 5 h 30 min
            // prints "05:30:00" and becomes "+05:30", minus 5 h prints "-05:00:00" and becomes
            // "-05:00", and zero becomes "+00:00".
            if ((timeSpan.ToString()).IndexOf("-", StringComparison.Ordinal) < 0 && (timeSpan.ToString()).IndexOf("+", StringComparison.Ordinal) < 0)
            {
                tz = "+" + (timeSpan.ToString()).Substring(0, (timeSpan.ToString()).Length - 3);
            }
            else if ((timeSpan.ToString()).IndexOf("-", StringComparison.Ordinal) >= 0)
            {
                tz = (timeSpan.ToString()).Substring(0, (timeSpan.ToString()).Length - 3);
            }
            else if ((timeSpan.ToString()).IndexOf("+", StringComparison.Ordinal) >= 0)
            {
                tz = "+" + (timeSpan.ToString()).Substring(0, (timeSpan.ToString()).Length - 3);
            }

            // VehicleMileageQueryRq gets a date-only lower bound with no time or offset. In every
            // branch ToModifiedDate is written empty, so only the lower end of the range carries a
            // value.
            if (TransTypeReq == "VehicleMileageQueryRq")
            {
                XmlElement FromModifiedDateNode = inputDoc.CreateElement("FromModifiedDate");
                ModifiedDateRangeFilter.AppendChild(FromModifiedDateNode).InnerText = FromDate.ToString("yyyy-MM-dd");
                XmlElement ToModifiedDateNode = inputDoc.CreateElement("ToModifiedDate");
                ModifiedDateRangeFilter.AppendChild(ToModifiedDateNode).InnerText = string.Empty;
            }
            else if (TransTypeReq == "ItemGroupQueryRq" || TransTypeReq == "BillingRateQueryRq")
            {
                // For item groups and billing rates the wrapper is dropped, and both date elements
                // become direct children of the request element after any FullName children. A
                // FromDate at 09:15:00 with a +05:30 offset is written with text ending in
                // "T09:15:00+05:30".
                TypeRq.RemoveChild(ModifiedDateRangeFilter);
                XmlElement FromModifiedDateNode = inputDoc.CreateElement("FromModifiedDate");
                TypeRq.AppendChild(FromModifiedDateNode).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + tz.ToString();
                XmlElement ToModifiedDateNode = inputDoc.CreateElement("ToModifiedDate");
                TypeRq.AppendChild(ToModifiedDateNode).InnerText = string.Empty;
            }
            else
            {
                XmlElement FromModifiedDateNode = inputDoc.CreateElement("FromModifiedDate");
                // All remaining types keep the dates inside ModifiedDateRangeFilter, using the
                // full timestamp followed by the offset computed above.
                ModifiedDateRangeFilter.AppendChild(FromModifiedDateNode).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + tz.ToString();
                XmlElement ToModifiedDateNode = inputDoc.CreateElement("ToModifiedDate");
                ModifiedDateRangeFilter.AppendChild(ToModifiedDateNode).InnerText = string.Empty;
            }

            // BillingRateQueryRq is excluded here because its names were already added above. The
            // same empty-list and "All" rules apply as for billing rates.
            if (entityFilter.Count != 0 && !entityFilter.Contains("All") && TransTypeReq != "BillingRateQueryRq")
            {
                if (TransTypeReq != "TimeTrackingQueryRq")
                {
                    // Names are placed inside EntityFilter with the suffix "     :     Employee"
                    // removed.
                    XmlElement EntityFilter = inputDoc.CreateElement("EntityFilter");
                    TypeRq.AppendChild(EntityFilter);
                    foreach (string entity in entityFilter)
                    {
                        XmlElement FullName = inputDoc.CreateElement("FullName");
                        FullName.InnerText = entity.Replace("     :     Employee", string.Empty);
                        EntityFilter.AppendChild(FullName);
                    }
                }
                else
                {
                    // Time tracking uses TimeTrackingEntityFilter instead and sends each name
                    // unchanged, suffix included.
                    XmlElement EntityFilter = inputDoc.CreateElement("TimeTrackingEntityFilter");
                    TypeRq.AppendChild(EntityFilter);
                    foreach (string entity in entityFilter)
                    {
                        XmlElement FullName = inputDoc.CreateElement("FullName");
                        FullName.InnerText = entity;
                        EntityFilter.AppendChild(FullName);
                    }
                }
            }
            // IncludeLineItems = 1 is added for every type except these four. It follows the
            // filters because children are appended in code order.
            if (TransTypeReq != "TimeTrackingQueryRq" && TransTypeReq != "VehicleMileageQueryRq" && TransTypeReq != "ItemGroupQueryRq" && TransTypeReq != "BillingRateQueryRq")
            {

                XmlElement IncludeLineItems = inputDoc.CreateElement("IncludeLineItems");
                TypeRq.AppendChild(IncludeLineItems).InnerText = "1";
            }

            // Bills and invoices also ask for linked transactions, followed by OwnerID 0.
            if (TransTypeReq == "BillQueryRq" || TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement IncludeLinkedTxns = inputDoc.CreateElement("IncludeLinkedTxns");
                TypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";

                XmlElement OwnerID = inputDoc.CreateElement("OwnerID");
                TypeRq.AppendChild(OwnerID).InnerText = "0";
            }

            // Item receipts get the same pair of elements as bills and invoices.
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement IncludedLinkedTrans = inputDoc.CreateElement("IncludeLinkedTxns");
                TypeRq.AppendChild(IncludedLinkedTrans).InnerText = "1";

                XmlElement OwnerID = inputDoc.CreateElement("OwnerID");
                TypeRq.AppendChild(OwnerID).InnerText = "0";
            }
            // Vendor credits get IncludeLinkedTxns but no OwnerID.
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement IncludedLinkedTrans = inputDoc.CreateElement("IncludeLinkedTxns");
                TypeRq.AppendChild(IncludedLinkedTrans).InnerText = "1"; 
            }

            // None of these names appears in the bill, invoice or item receipt branches, so each
            // request gets at most one OwnerID element. ItemGroupQueryRq is in this list even
            // though it receives no IncludeLineItems.
            if (TransTypeReq == "ItemInventoryQueryRq" || TransTypeReq == "ItemNonInventoryQueryRq" || TransTypeReq == "ItemServiceQueryRq" || TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "ItemGroupQueryRq" || TransTypeReq == "CreditMemoQueryRq" || TransTypeReq == "BillPaymentCreditCardQueryRq" || TransTypeReq == "CreditCardChargeQueryRq" || TransTypeReq == "CreditCardCreditQueryRq" || TransTypeReq == "CheckQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "EstimateQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
            {
                XmlElement OwnerID = inputDoc.CreateElement("OwnerID");
                TypeRq.AppendChild(OwnerID).InnerText = "0";
            }

            // The text is captured only after the last optional element, so any new element must
            // be appended before this line to be sent.
            string strInput = inputDoc.OuterXml;

            string resp = string.Empty;
            string ticket = string.Empty;

            // In desktop mode the session is restarted on QBFileName; a stored ticket that can no
            // longer be ended is ignored, and a failure to open the file reaches the caller.
            // Otherwise the ticket already held in ticketvalue is reused without opening a new
            // session.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                ticket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
            }
            // ProcessRequest runs outside the try below, so any exception it raises reaches the
            // caller, and neither log file is written for that call.
            resp = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, strInput);
            try
            {
                //To save the requset and response in xml format.
                string appPath = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                // The request is written before the response is parsed, so ExportRequest.xml is
                // updated even when the response cannot be loaded.
                inputDoc.Save(appPath + "\\ExportRequest.xml");

                if (resp != string.Empty)
                {
                    XmlDocument outputDoc = new XmlDocument();
                    outputDoc.LoadXml(resp);
                    outputDoc.Save(appPath + "\\ExportResponse.xml");
                }
                string ErrorString = string.Empty;
                int RequestID = 0;
                if (resp != string.Empty)
                {
                    XmlDocument outputDoc = new XmlDocument();
                    outputDoc.LoadXml(resp);
                    // The response path is derived from TransTypeReq as in the report method. For
                    // example, InvoiceQueryRq is matched as /QBXML/QBXMLMsgsRs/InvoiceQueryRs.
                    XmlNodeList responseList = outputDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (XmlNode oNode in responseList)
                    {
                        // A missing attribute on a matched node throws, and the catch at the end
                        // of this block stops the scan at that node.
                        string statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            RequestID = 0;
                            try
                            {
                                RequestID = Convert.ToInt32(oNode.Attributes["requestID"].Value.ToString());
                            }
                            catch { }
                            ErrorString = oNode.Attributes["statusMessage"].Value.ToString();
                            // Here the heading for a non-OK message starts with a newline, so in
                            // sb it is separated from the previous entry by an extra blank line.
                            // "Status OK" messages still add an empty line.
                            if (!ErrorString.Contains("Status OK"))
                            {
                                ErrorString = "\nThe Export Error is : ";
                                ErrorString += "\n ";
                                ErrorString += oNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ErrorString = string.Empty;
                            } 
                             
                            DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(ErrorString.ToString());
                        }
                    }
                }

            }
            catch { }
            // The raw response is returned unchanged. Callers read any reported errors from sb,
            // not from the return value.
            return resp;
        }

        /// <summary>
        ///  Export Transactions request
        /// </summary>
        public static string ModifiedGetListFromQuickBook(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            // Build the request
            XmlDocument inputDoc = new XmlDocument();
            // This overload sets both ends of the modification range from DateTime values, each
            // with its own UTC offset.
            inputDoc.AppendChild(inputDoc.CreateXmlDeclaration("1.0", null, null));
            inputDoc.AppendChild(inputDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = inputDoc.CreateElement("QBXML");
            inputDoc.AppendChild(qbXML);

            // Build the XML structure for custom filtering
            XmlElement qbXMLMsgsRq = inputDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement TypeRq = inputDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(TypeRq);
            TypeRq.SetAttribute("requestID", "1");

            // Billing-rate names are handled as in the string overload: they are FullName children
            // of the request element, with the BillingRate suffix removed and the same "All" and
            // empty-list rules.
            if (entityFilter.Count != 0 && !entityFilter.Contains("All") && TransTypeReq == "BillingRateQueryRq")
            {
                foreach (string entity in entityFilter)
                {
                    XmlElement FullName = inputDoc.CreateElement("FullName");
                    FullName.InnerText = entity.Replace("     :     BillingRate", string.Empty);
                    TypeRq.AppendChild(FullName);
                }
            }

            XmlElement ModifiedDateRangeFilter = inputDoc.CreateElement("ModifiedDateRangeFilter");
            TypeRq.AppendChild(ModifiedDateRangeFilter);

            TimeZone localZone = TimeZone.CurrentTimeZone;
            // The offset for the lower bound is taken at FromDate and formatted as in the other
            // overload, so a +05:30 zone gives "+05:30".
            TimeSpan timeSpan = localZone.GetUtcOffset(FromDate);
            string tz = string.Empty;

            if ((timeSpan.ToString()).IndexOf("-", StringComparison.Ordinal) < 0 && (timeSpan.ToString()).IndexOf("+", StringComparison.Ordinal) < 0)
            {
                tz = "+" + (timeSpan.ToString()).Substring(0, (timeSpan.ToString()).Length - 3);
            }
            else if ((timeSpan.ToString()).IndexOf("-", StringComparison.Ordinal) >= 0)
            {
                tz = (timeSpan.ToString()).Substring(0, (timeSpan.ToString()).Length - 3);
            }
            else if ((timeSpan.ToString()).IndexOf("+", StringComparison.Ordinal) >= 0)
            {
                tz = "+" + (timeSpan.ToString()).Substring(0, (timeSpan.ToString()).Length - 3);
            }

            XmlElement FromModifiedDateNode = inputDoc.CreateElement("FromModifiedDate");
            ModifiedDateRangeFilter.AppendChild(FromModifiedDateNode).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + tz.ToString();

            // The offset for ToDate is computed separately from FromDate's. A range crossing a
            // daylight-saving change can therefore end with, for example, "+01:00" on one bound
            // and "+02:00" on the other.
            TimeSpan TimeSpan = localZone.GetUtcOffset(ToDate);
            string TZ = string.Empty;
            if ((TimeSpan.ToString()).IndexOf("-", StringComparison.Ordinal) < 0 && (TimeSpan.ToString()).IndexOf("+", StringComparison.Ordinal) < 0)
            {
                TZ = "+" + (TimeSpan.ToString()).Substring(0, (TimeSpan.ToString()).Length - 3);
            }
            else if ((TimeSpan.ToString()).IndexOf("-", StringComparison.Ordinal) >= 0)
            {
                TZ = (TimeSpan.ToString()).Substring(0, (TimeSpan.ToString()).Length - 3);
            }
            else if ((TimeSpan.ToString()).IndexOf("+", StringComparison.Ordinal) >= 0)
            {
                TZ = "+" + (TimeSpan.ToString()).Substring(0, (TimeSpan.ToString()).Length - 3);
            }

            XmlElement ToModifiedDateNode = inputDoc.CreateElement("ToModifiedDate");
            // ToModifiedDate is filled here, unlike in the string overload. A ToDate at 18:00:00
            // in a -05:00 zone is written with text ending in "T18:00:00-05:00".
            ModifiedDateRangeFilter.AppendChild(ToModifiedDateNode).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + TZ.ToString();
            if (TransTypeReq == "BillingRateQueryRq")
            {
                // For billing rates the filled wrapper is discarded. Both bounds are recreated
                // directly under the request element from the same tz and TZ strings, after any
                // FullName children.
                TypeRq.RemoveChild(ModifiedDateRangeFilter);
                XmlElement FromModifiedNode = inputDoc.CreateElement("FromModifiedDate");
                TypeRq.AppendChild(FromModifiedNode).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + tz.ToString();
                XmlElement ToModifiedNode = inputDoc.CreateElement("ToModifiedDate");
                TypeRq.AppendChild(ToModifiedNode).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + TZ.ToString();
            }

            // Entity names follow the same "All" and empty-list rules, and BillingRateQueryRq is
            // skipped because its names were already placed.
            if (entityFilter.Count != 0 && !entityFilter.Contains("All") && TransTypeReq != "BillingRateQueryRq")
            {
                if (TransTypeReq != "TimeTrackingQueryRq")
                {
                    // Names inside EntityFilter have the "     :     Employee" suffix removed.
                    XmlElement EntityFilter = inputDoc.CreateElement("EntityFilter");
                    TypeRq.AppendChild(EntityFilter);
                    foreach (string entity in entityFilter)
                    {
                        XmlElement FullName = inputDoc.CreateElement("FullName");
                        FullName.InnerText = entity.Replace("     :     Employee", string.Empty);
                        EntityFilter.AppendChild(FullName);
                    }
                }
                else
                {
                    // In this overload time-tracking names also have the Employee suffix removed
                    // before they go into TimeTrackingEntityFilter.
                    XmlElement EntityFilter = inputDoc.CreateElement("TimeTrackingEntityFilter");
                    TypeRq.AppendChild(EntityFilter);
                    foreach (string entity in entityFilter)
                    {
                        XmlElement FullName = inputDoc.CreateElement("FullName");
                        FullName.InnerText = entity.Replace("     :     Employee", string.Empty);
                        EntityFilter.AppendChild(FullName);
                    }
                }
            }
            // Only time tracking and billing rates skip IncludeLineItems here, so item group and
            // vehicle mileage requests do receive it from this overload.
            if (TransTypeReq != "TimeTrackingQueryRq" && TransTypeReq != "BillingRateQueryRq")
            {

                XmlElement IncludeLineItems = inputDoc.CreateElement("IncludeLineItems");
                TypeRq.AppendChild(IncludeLineItems).InnerText = "1";
            }

            // Each type named in these OwnerID branches appears in just one of them, so no request
            // gets two OwnerID elements. ItemGroupQueryRq and CreditMemoQueryRq are not among them
            // in this overload.
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                XmlElement OwnerID = inputDoc.CreateElement("OwnerID");
                TypeRq.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {

                XmlElement OwnerID = inputDoc.CreateElement("OwnerID");
                TypeRq.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {

                XmlElement OwnerID = inputDoc.CreateElement("OwnerID");
                TypeRq.AppendChild(OwnerID).InnerText = "0";
            }
            if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "BillPaymentCreditCardQueryRq" || TransTypeReq == "CreditCardChargeQueryRq" || TransTypeReq == "CreditCardCreditQueryRq" || TransTypeReq == "CheckQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "EstimateQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
            {


                XmlElement OwnerID = inputDoc.CreateElement("OwnerID");
                TypeRq.AppendChild(OwnerID).InnerText = "0";
            }
            // Bills and invoices ask for linked transactions and OwnerID 0, in that element order.
            if (TransTypeReq == "BillQueryRq" || TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement IncludeLinkedTxns = inputDoc.CreateElement("IncludeLinkedTxns");
                TypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";

                XmlElement OwnerID = inputDoc.CreateElement("OwnerID");
                TypeRq.AppendChild(OwnerID).InnerText = "0";
            }

            // Item receipts get the same pair as bills and invoices.
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement IncludedLinkedTrans = inputDoc.CreateElement("IncludeLinkedTxns");
                TypeRq.AppendChild(IncludedLinkedTrans).InnerText = "1";

                XmlElement OwnerID = inputDoc.CreateElement("OwnerID");
                TypeRq.AppendChild(OwnerID).InnerText = "0";
            }
            // Vendor credits get IncludeLinkedTxns only.
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement IncludedLinkedTrans = inputDoc.CreateElement("IncludeLinkedTxns");
                TypeRq.AppendChild(IncludedLinkedTrans).InnerText = "1"; 
            }


            // Captured after the last optional element, as in the other overload.
            string strInput = inputDoc.OuterXml;

            string resp = string.Empty;
            string ticket = string.Empty;

            // The session handling is the same as in the other overload.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                ticket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
            }
            // As in the string overload, exceptions from ProcessRequest are not caught and leave
            // both log files unwritten for this call.
            resp = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, strInput);
            try
            {
                //To save the requset and response in xml format.
                string appPath = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                // Both log files are overwritten each time, so the logs always reflect whichever
                // of the three methods ran last.
                inputDoc.Save(appPath + "\\ExportRequest.xml");

                if (resp != string.Empty)
                {
                    XmlDocument outputDoc = new XmlDocument();
                    outputDoc.LoadXml(resp);
                    outputDoc.Save(appPath + "\\ExportResponse.xml");
                }
                string ErrorString = string.Empty;
                int RequestID = 0;
                if (resp != string.Empty)
                {
                    XmlDocument outputDoc = new XmlDocument();
                    outputDoc.LoadXml(resp);
                    // The response name is derived by replacing "Rq" with "Rs" in TransTypeReq,
                    // matching the request element built above.
                    XmlNodeList responseList = outputDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (XmlNode oNode in responseList)
                    {
                        string statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            RequestID = 0;
                            try
                            {
                                RequestID = Convert.ToInt32(oNode.Attributes["requestID"].Value.ToString());
                            }
                            catch { }
                            ErrorString = oNode.Attributes["statusMessage"].Value.ToString();
                            // "Status OK" messages become empty lines in sb. All others get the
                            // newline-led heading before the message text.
                            if (!ErrorString.Contains("Status OK"))
                            {
                                ErrorString = "\nThe Export Error is : ";
                                ErrorString += "\n ";
                                ErrorString += oNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ErrorString = string.Empty;
                            }
                            
                            // Entries go to the shared builder, which collects output from every
                            // call until its owner clears it.
                            DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(ErrorString.ToString());
                        }
                    }
                }
            }
            catch { }
            // The unparsed response text is returned whether or not the status scan completed.
            return resp;
        }

    }
}
