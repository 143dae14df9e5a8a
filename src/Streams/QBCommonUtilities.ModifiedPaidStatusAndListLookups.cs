/*
 * Builds qbXML query requests, sends them through the QuickBooks request processor and returns the
 * raw response text. The queries cover transaction exports filtered by modification date,
 * reference number, paid status and optionally entity names, and single-record lookups of items,
 * customers, vendors, service-item prices and sales tax codes. Each method builds its own
 * XmlDocument and takes a session ticket from shared CommonUtilities state: in desktop mode it
 * ends the stored session and opens a new one on the company file, otherwise it reuses the stored
 * ticket. Most methods then write the request, and usually the response, to ExportRequest.xml and
 * ExportResponse.xml in the log directory, replacing the previous pair. The two transaction
 * overloads also append each response status to the shared CommonUtilities string builder. The
 * price and tax lookups parse the response themselves and return one text value, empty when
 * nothing matches.
 */
using Interop.QBXMLRP2Lib;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using DataProcessingBlocks;

namespace Streams
{
    public partial class QBCommonUtilities
    {

        #region checks the whether paidstatus "as report filter" in the export request for all transaction except bill payment

        /// <summary> 
        /// Get the InvoiceList, salesreceiptlist   from QB
        /// </summary>
        public static string ModifiedGetListFromQuickBookPaidStatus(string TransTypeReq, string QBFileName,
            DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, string paidStatus, List<string> entityFilter)
        {
            //Create the request Document
            XmlDocument inputxmldoc = new XmlDocument();
            // Sends one query whose element name is TransTypeReq (for example InvoiceQueryRq) and
            // returns the raw response XML. The query is limited by modification date range,
            // optional entity names, reference-number range and paid status. The declaration and
            // the qbxml processing instruction carry the version held in CommonUtilities, so every
            // element added below must exist in that version.
            inputxmldoc.AppendChild(inputxmldoc.CreateXmlDeclaration("1.0", null, null));
            inputxmldoc.AppendChild(inputxmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qBXML = inputxmldoc.CreateElement("QBXML");
            inputxmldoc.AppendChild(qBXML);

            XmlElement qBXMLMsgsRq = inputxmldoc.CreateElement("QBXMLMsgsRq");
            qBXML.AppendChild(qBXMLMsgsRq);
            // With stopOnError, QuickBooks stops at the first failing request in the message set.
            // Only one request is built here, so this matters only if more requests are added to
            // qBXMLMsgsRq.
            qBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // TransTypeReq is used verbatim as the element name. The response lookup further down
            // turns its Rq into Rs to find the matching node, so the name has to follow that Rq/Rs
            // pairing.
            XmlElement transactionQueryRq = inputxmldoc.CreateElement(TransTypeReq);
            qBXMLMsgsRq.AppendChild(transactionQueryRq);
            transactionQueryRq.SetAttribute("requestID", "1");

            XmlElement ModifiedDateRangeFilter = inputxmldoc.CreateElement("ModifiedDateRangeFilter");
            transactionQueryRq.AppendChild(ModifiedDateRangeFilter);

            // The UTC offset is taken from the local time zone separately for each bound. A range
            // that crosses a daylight-saving change therefore sends two different offsets.
            TimeZone tzone = TimeZone.CurrentTimeZone;
            TimeSpan fromtoff = tzone.GetUtcOffset(FromDate);
            String ffulloff = String.Empty;

            // TimeSpan.ToString yields [-]hh:mm:ss and never a leading plus. Cutting the last
            // three characters drops :ss, and a + is put in front of non-negative values. For
            // example, 05:30:00 becomes +05:30, -08:00:00 becomes -08:00 and a zero offset becomes
            // +00:00.
            if (!fromtoff.ToString().Contains("-") && !fromtoff.ToString().Contains("+"))
            {
                ffulloff = "+" + fromtoff.ToString().Substring(0, fromtoff.ToString().Length - 3);
            }
            else if (fromtoff.ToString().Contains("-"))
            {
                ffulloff = fromtoff.ToString().Substring(0, fromtoff.ToString().Length - 3);
            }
            else if (fromtoff.ToString().Contains("+"))
            {
                ffulloff = "+" + fromtoff.ToString().Substring(0, fromtoff.ToString().Length - 3);
            }

            XmlElement FromModifiedDate = inputxmldoc.CreateElement("FromModifiedDate");
            // The date is written as local wall-clock time followed by the offset. A FromDate at
            // 09:15 local in a +05:30 zone ends in T09:15:00+05:30; the T in the format string is
            // copied literally.
            ModifiedDateRangeFilter.AppendChild(FromModifiedDate).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + ffulloff.ToString();

            // Same offset formatting as above, applied to ToDate on its own, because the two dates
            // may fall under different offsets.
            TimeSpan tofromoff = tzone.GetUtcOffset(ToDate);
            String tfulloff = String.Empty;

            if (!tofromoff.ToString().Contains("-") && !tofromoff.ToString().Contains("+"))
            {
                tfulloff = "+" + tofromoff.ToString().Substring(0, tofromoff.ToString().Length - 3);
            }
            else if (tofromoff.ToString().Contains("-"))
            {
                tfulloff = tofromoff.ToString().Substring(0, tofromoff.ToString().Length - 3);
            }
            else if (tofromoff.ToString().Contains("+"))
            {
                tfulloff = "+" + tofromoff.ToString().Substring(0, tofromoff.ToString().Length - 3);
            }

            // Every request type sends the full upper bound.
            XmlElement ToModifiedDate = inputxmldoc.CreateElement("ToModifiedDate");
            ModifiedDateRangeFilter.AppendChild(ToModifiedDate).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + tfulloff.ToString();
            // An EntityFilter is added only when at least one name is given and no entry is
            // exactly All. A null list throws here, before any session is opened or request sent.
            if (entityFilter.Count != 0 && !entityFilter.Contains("All"))
            {
                XmlElement EntityFilter = inputxmldoc.CreateElement("EntityFilter");
                transactionQueryRq.AppendChild(EntityFilter);
                foreach (string i in entityFilter)
                {
                    XmlElement FullName13 = inputxmldoc.CreateElement("FullName");
                    // Every occurrence of the exact text five spaces, colon, five spaces, Employee
                    // is stripped from each name; names without it are sent unchanged. Each name
                    // becomes its own FullName child.
                    EntityFilter.AppendChild(FullName13).InnerText = i.Replace("     :     Employee", string.Empty);
                }
            }
            // Elements are serialised in append order, so the sequence date filter, entity filter,
            // reference range, paid status, then type-specific flags is the order sent to
            // QuickBooks. A new element must be inserted at its proper place in that sequence.
            XmlElement RefNumberRangeFilter = inputxmldoc.CreateElement("RefNumberRangeFilter");
            transactionQueryRq.AppendChild(RefNumberRangeFilter);


            // Both reference bounds are always sent, even when they are empty strings.
            XmlElement FromRefNumber = inputxmldoc.CreateElement("FromRefNumber");
            RefNumberRangeFilter.AppendChild(FromRefNumber).InnerText = FromRefnum;

            XmlElement ToRefNumber = inputxmldoc.CreateElement("ToRefNumber");
            RefNumberRangeFilter.AppendChild(ToRefNumber).InnerText = ToRefnum;

            XmlElement PaidStatus = inputxmldoc.CreateElement("PaidStatus");
            // paidStatus is passed through as given with no check against allowed values.
            transactionQueryRq.AppendChild(PaidStatus).InnerText = paidStatus;

            // Invoice, bill and item receipt queries also request line items and linked
            // transactions. OwnerID 0 asks for data extensions owned by ID 0.
            if (TransTypeReq == "InvoiceQueryRq" || TransTypeReq == "BillQueryRq" || TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement IncludeLineItems = inputxmldoc.CreateElement("IncludeLineItems");
                transactionQueryRq.AppendChild(IncludeLineItems).InnerText = "1";

                XmlElement ItemLinkedTxns = inputxmldoc.CreateElement("IncludeLinkedTxns");
                transactionQueryRq.AppendChild(ItemLinkedTxns).InnerText = "1";

                XmlElement OwnerID = inputxmldoc.CreateElement("OwnerID");
                transactionQueryRq.AppendChild(OwnerID).InnerText = "0";
            }
            // Vendor credits get linked transactions only, with no line-item or OwnerID element.
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement VendorCreditLinkedTxns = inputxmldoc.CreateElement("IncludeLinkedTxns");
                transactionQueryRq.AppendChild(VendorCreditLinkedTxns).InnerText = "1";
            }
            // OuterXml includes the declaration and processing instruction, and is the exact text
            // given to ProcessRequest.
            string inputxml = inputxmldoc.OuterXml;

            string resp = String.Empty;
            string ticket = string.Empty;
            // In desktop mode the stored session is ended and a new one is begun on QBFileName
            // before each request. A stored ticket that can no longer be ended is ignored; a
            // failure to open the file reaches the caller.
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
                // The new ticket is stored back, so the next lookup in this file ends this session
                // before opening its own.
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                // No session is opened in this branch; ticketvalue must already hold a usable
                // ticket.
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            // ProcessRequest sits outside any try block. A COM failure here propagates to the
            // caller, and neither log file is written for this call.
            resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputxml);
            // Everything from here to the return is best-effort. A bad log path, an unparsable
            // response or a missing attribute is swallowed, the rest of the reporting is skipped,
            // and the raw response is still returned.
            try
            {
                string strloc = CommonUtilities.GetInstance().logDirectoryPath;
                // The file names are fixed, so each call overwrites the request and response
                // written by the previous call of any method here.
                inputxmldoc.Save(strloc + "\\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    XmlDocument outputxmldoc = new XmlDocument();
                    outputxmldoc.LoadXml(resp);
                    outputxmldoc.Save(strloc + "\\ExportResponse.xml");
                }
                string status = string.Empty;
                string strresponsemsg = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument outputxmldoc = new XmlDocument();
                    outputxmldoc.LoadXml(resp);
                    XmlNodeList oNodeList;
                    XmlNode rNode;
                    // The path selects response nodes named after the request, for example
                    // InvoiceQueryRq becomes InvoiceQueryRs. Replace changes every Rq in the name,
                    // not only the suffix.
                    oNodeList = outputxmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs") + "");
                    for (int i = 0; i < oNodeList.Count; i++)
                    {
                        rNode = oNodeList.Item(i);
                        string statusSeverity = rNode.Attributes["statusSeverity"].Value.ToString();
                        // Only these three severities are reported. A node without a
                        // statusSeverity attribute throws, and the outer catch ends reporting for
                        // the remaining nodes.
                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            string Rstatus = string.Empty;
                            try
                            {
                                Rstatus = rNode.Attributes["requestID"].Value.ToString();

                            }
                            catch
                            {

                            }
                            status = rNode.Attributes["statusMessage"].Value.ToString();
                            // A message containing Status OK appends an empty line to the builder.
                            // Any other message appends a newline, the export-error header, a
                            // newline and a space, then the message itself.
                            if (!status.Contains("Status OK"))
                            {
                                status = "\nThe Export Error is : ";
                                status += "\n ";
                                status += rNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                status = string.Empty;
                            }
                            // Messages pile up in the shared builder across calls; nothing in this
                            // method clears it.
                            CommonUtilities.GetInstance().sb.AppendLine(status.ToString());
                        }
                    }
                }
            }
            catch
            {
            }
            // The response is returned whether or not it reports an error, so callers must check
            // its status themselves or use what was written to sb.
            return resp;
        }


        #endregion

        #region paidstatus export request without entity filter
        /// <summary> 
        /// Get the InvoiceList, salesreceiptlist   from QB
        /// </summary>
        public static string ModifiedGetListFromQuickBookPaidStatus(string TransTypeReq, string QBFileName,
          DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, string paidStatus)
        {
            //Create the request Document
            XmlDocument inputxmldoc = new XmlDocument();
            // Builds the same query as the overload above minus the entity filter, so it matches
            // every entity within the date and reference ranges. The resulting XML therefore
            // differs from the other overload only in the flags added per request type.
            inputxmldoc.AppendChild(inputxmldoc.CreateXmlDeclaration("1.0", null, null));
            inputxmldoc.AppendChild(inputxmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qBXML = inputxmldoc.CreateElement("QBXML");
            inputxmldoc.AppendChild(qBXML);

            XmlElement qBXMLMsgsRq = inputxmldoc.CreateElement("QBXMLMsgsRq");
            qBXML.AppendChild(qBXMLMsgsRq);
            qBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement transactionQueryRq = inputxmldoc.CreateElement(TransTypeReq);
            qBXMLMsgsRq.AppendChild(transactionQueryRq);
            transactionQueryRq.SetAttribute("requestID", "1");

            XmlElement ModifiedDateRangeFilter = inputxmldoc.CreateElement("ModifiedDateRangeFilter");
            transactionQueryRq.AppendChild(ModifiedDateRangeFilter);
            // Offsets are formatted exactly as in the other overload: 05:30:00 gives +05:30,
            // -03:00:00 gives -03:00 and 00:00:00 gives +00:00.
            TimeZone tzone = TimeZone.CurrentTimeZone;
            TimeSpan fromtoff = tzone.GetUtcOffset(FromDate);
            String ffulloff = String.Empty;
            if (!fromtoff.ToString().Contains("-") && !fromtoff.ToString().Contains("+"))
            {
                ffulloff = "+" + fromtoff.ToString().Substring(0, fromtoff.ToString().Length - 3);
            }
            else if (fromtoff.ToString().Contains("-"))
            {
                ffulloff = fromtoff.ToString().Substring(0, fromtoff.ToString().Length - 3);
            }
            else if (fromtoff.ToString().Contains("+"))
            {
                ffulloff = "+" + fromtoff.ToString().Substring(0, fromtoff.ToString().Length - 3);
            }

            XmlElement FromModifiedDate = inputxmldoc.CreateElement("FromModifiedDate");
            ModifiedDateRangeFilter.AppendChild(FromModifiedDate).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + ffulloff.ToString();
            // ToDate gets its own offset, which can differ from FromDate's across a
            // daylight-saving change.
            TimeSpan tofromoff = tzone.GetUtcOffset(ToDate);
            String tfulloff = String.Empty;
            if (!tofromoff.ToString().Contains("-") && !tofromoff.ToString().Contains("+"))
            {
                tfulloff = "+" + tofromoff.ToString().Substring(0, tofromoff.ToString().Length - 3);
            }
            else if (tofromoff.ToString().Contains("-"))
            {
                tfulloff = tofromoff.ToString().Substring(0, tofromoff.ToString().Length - 3);
            }
            else if (tofromoff.ToString().Contains("+"))
            {
                tfulloff = "+" + tofromoff.ToString().Substring(0, tofromoff.ToString().Length - 3);
            }
            XmlElement ToModifiedDate = inputxmldoc.CreateElement("ToModifiedDate");
            ModifiedDateRangeFilter.AppendChild(ToModifiedDate).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + tfulloff.ToString();


            // The reference-number range and PaidStatus are added before the type-specific
            // elements. Empty values are sent as empty elements.
            XmlElement RefNumberRangeFilter = inputxmldoc.CreateElement("RefNumberRangeFilter");
            transactionQueryRq.AppendChild(RefNumberRangeFilter);

            XmlElement FromRefNumber = inputxmldoc.CreateElement("FromRefNumber");
            RefNumberRangeFilter.AppendChild(FromRefNumber).InnerText = FromRefnum;

            XmlElement ToRefNumber = inputxmldoc.CreateElement("ToRefNumber");
            RefNumberRangeFilter.AppendChild(ToRefNumber).InnerText = ToRefnum;

            XmlElement PaidStatus = inputxmldoc.CreateElement("PaidStatus");
            transactionQueryRq.AppendChild(PaidStatus).InnerText = paidStatus;

            // Here the linked-transaction and OwnerID elements come after PaidStatus, as in the
            // other overload. IncludeLineItems is never sent, so the results have no line detail.
            if (TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement ItemLinkedTxns = inputxmldoc.CreateElement("IncludeLinkedTxns");
                transactionQueryRq.AppendChild(ItemLinkedTxns).InnerText = "1";
                XmlElement OwnerID = inputxmldoc.CreateElement("OwnerID");
                transactionQueryRq.AppendChild(OwnerID).InnerText = "0";
            }
            // Bills get the same two flags as invoices.
            if (TransTypeReq == "BillQueryRq")
            {
                XmlElement ItemLinkedTxns = inputxmldoc.CreateElement("IncludeLinkedTxns");
                transactionQueryRq.AppendChild(ItemLinkedTxns).InnerText = "1";

                XmlElement OwnerID = inputxmldoc.CreateElement("OwnerID");
                transactionQueryRq.AppendChild(OwnerID).InnerText = "0";
            }
            // Item receipts also get linked transactions and OwnerID 0.
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement ItemLinkedTxns = inputxmldoc.CreateElement("IncludeLinkedTxns");
                transactionQueryRq.AppendChild(ItemLinkedTxns).InnerText = "1";
                XmlElement OwnerID = inputxmldoc.CreateElement("OwnerID");
                transactionQueryRq.AppendChild(OwnerID).InnerText = "0";
            }
            // Vendor credits ask only for linked transactions. Any other request type goes out
            // with no flags after PaidStatus.
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement VendorCreditLinkedTxns = inputxmldoc.CreateElement("IncludeLinkedTxns");
                transactionQueryRq.AppendChild(VendorCreditLinkedTxns).InnerText = "1";
            }



            string inputxml = inputxmldoc.OuterXml;

            string resp = String.Empty;
            string ticket = string.Empty;
            // This session handling is the same as in the overload above.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                // Storing the ticket lets the next call end this session before opening its own.
                ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            // As in the other overload, a failure here propagates. Only the logging and status
            // reporting below are guarded.
            resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputxml);
            try
            {
                string strloc = CommonUtilities.GetInstance().logDirectoryPath;
                // This overwrites the same ExportRequest.xml and ExportResponse.xml that every
                // other method here writes.
                inputxmldoc.Save(strloc + "\\ExportRequest.xml");

                if (resp != string.Empty)
                {
                    XmlDocument outputxmldoc = new XmlDocument();
                    outputxmldoc.LoadXml(resp);
                    outputxmldoc.Save(strloc + "\\ExportResponse.xml");
                }

                string status = string.Empty;

                string strresponsemsg = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument outputxmldoc = new XmlDocument();
                    outputxmldoc.LoadXml(resp);
                    XmlNodeList oNodeList;
                    XmlNode rNode;
                    // Response nodes are matched by the request name with Rq turned into Rs, for
                    // example BillQueryRq becomes BillQueryRs.
                    oNodeList = outputxmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs") + "");
                    for (int i = 0; i < oNodeList.Count; i++)
                    {
                        rNode = oNodeList.Item(i);
                        string statusSeverity = rNode.Attributes["statusSeverity"].Value.ToString();
                        // A node lacking statusSeverity or statusMessage throws, which ends
                        // reporting for the remaining nodes without affecting the return value.
                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            string Rstatus = string.Empty;
                            try
                            {
                                Rstatus = rNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            status = rNode.Attributes["statusMessage"].Value.ToString();
                            if (!status.Contains("Status OK"))
                            {
                                status = "\nThe Export Error is : ";
                                status += "\n ";
                                status += rNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                status = string.Empty;
                            }
                            // A Status OK message adds an empty line; any other message adds the
                            // error header followed by the message.
                            CommonUtilities.GetInstance().sb.AppendLine(status.ToString());
                        }
                    }
                }
            }
            catch
            {
            }
            // Returns the raw response, or an empty string when the processor returned nothing.
            return resp;
        }

        #endregion

        #region Get item List from QB
        /// <summary>
        /// Queries items of any type by full name and returns the raw ItemQueryRs XML. It records
        /// no status message, so callers learn about a missing item only by inspecting the returned
        /// text. An empty IncludeRetElement and OwnerID 0 are sent with the name.
        /// </summary>
        public static string GetItemList(string QBFileName, string fullName)
        {
            //Create the request Document
            XmlDocument inputItemin = new XmlDocument();
            inputItemin.AppendChild(inputItemin.CreateXmlDeclaration("1.0", null, null));
            inputItemin.AppendChild(inputItemin.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qBXML = inputItemin.CreateElement("QBXML");
            inputItemin.AppendChild(qBXML);

            XmlElement qBXMLMsgsRq = inputItemin.CreateElement("QBXMLMsgsRq");
            qBXML.AppendChild(qBXMLMsgsRq);
            qBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement ItemQueryRq = inputItemin.CreateElement("ItemQueryRq");
            qBXMLMsgsRq.AppendChild(ItemQueryRq);
            ItemQueryRq.SetAttribute("requestID", "1");

            XmlElement FullName = inputItemin.CreateElement("FullName");
            ItemQueryRq.AppendChild(FullName).InnerText = fullName;

            XmlElement IncludeRetElement = inputItemin.CreateElement("IncludeRetElement");
            ItemQueryRq.AppendChild(IncludeRetElement).InnerText = "";

            XmlElement OwnerID = inputItemin.CreateElement("OwnerID");
            // OwnerID 0 asks for data extensions owned by ID 0 on the returned item.
            ItemQueryRq.AppendChild(OwnerID).InnerText = "0";
            string inputxml = inputItemin.OuterXml;

            string qbXMLRp = string.Empty;
            string ticket = String.Empty;
            // The session handling is the same as in the transaction queries.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                // Each lookup ends the stored session and opens a fresh one on QBFileName in
                // desktop mode. A loop of many lookups therefore reopens the file once per call.
                ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            // A processor failure propagates to the caller; only the log writing below is guarded.
            qbXMLRp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputxml);
            try
            {
                string strloc = CommonUtilities.GetInstance().logDirectoryPath;
                // Overwrites the shared request and response log files; a failure to write them is
                // ignored.
                inputItemin.Save(strloc + "\\ExportRequest.xml");
                if (qbXMLRp != string.Empty)
                {
                    XmlDocument outputxmldoc = new XmlDocument();
                    outputxmldoc.LoadXml(qbXMLRp);
                    outputxmldoc.Save(strloc + "\\ExportResponse.xml");
                }
            }
            catch
            {
            }
            // Empty only if the processor returned an empty string.
            return qbXMLRp;
        }
        #endregion

        #region Get customer List from QB
        /// <summary>
        /// Queries customers by FullName and returns the raw CustomerQueryRs XML unchecked. An
        /// empty name still sends a FullName element.
        /// </summary>
        public static string GetCustomerListByName(string QBFileName, string name)
        {
            //Create the request Document
            XmlDocument inputCustomerin = new XmlDocument();
            inputCustomerin.AppendChild(inputCustomerin.CreateXmlDeclaration("1.0", null, null));
            inputCustomerin.AppendChild(inputCustomerin.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qBXML = inputCustomerin.CreateElement("QBXML");
            inputCustomerin.AppendChild(qBXML);

            XmlElement qBXMLMsgsRq = inputCustomerin.CreateElement("QBXMLMsgsRq");
            qBXML.AppendChild(qBXMLMsgsRq);
            qBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement CustomerQueryRq = inputCustomerin.CreateElement("CustomerQueryRq");
            qBXMLMsgsRq.AppendChild(CustomerQueryRq);
            CustomerQueryRq.SetAttribute("requestID", "1");

            XmlElement FullName = inputCustomerin.CreateElement("FullName");
            CustomerQueryRq.AppendChild(FullName).InnerText = name;

            string inputxml = inputCustomerin.OuterXml;

            string qbXMLRp = string.Empty;
            string ticket = String.Empty;
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                // Same session rule as the other lookups: end the stored ticket, open QBFileName,
                // store the new ticket.
                ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            // Not guarded, so COM errors reach the caller.
            qbXMLRp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputxml);
            try
            {
                string strloc = CommonUtilities.GetInstance().logDirectoryPath;
                // Logging errors are swallowed; the response is returned regardless.
                inputCustomerin.Save(strloc + "\\ExportRequest.xml");
                if (qbXMLRp != string.Empty)
                {
                    XmlDocument outputxmldoc = new XmlDocument();
                    outputxmldoc.LoadXml(qbXMLRp);
                    outputxmldoc.Save(strloc + "\\ExportResponse.xml");
                }
            }
            catch
            {
            }
            return qbXMLRp;
        }

        /// <summary>
        /// Queries one customer by ListID instead of name and returns the raw response. It uses the
        /// same session handling and log files as the name lookup.
        /// </summary>
        public static string GetCustomerList(string QBFileName, string listID)
        {
            //Create the request Document
            XmlDocument inputCustomerin = new XmlDocument();
            inputCustomerin.AppendChild(inputCustomerin.CreateXmlDeclaration("1.0", null, null));
            inputCustomerin.AppendChild(inputCustomerin.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qBXML = inputCustomerin.CreateElement("QBXML");
            inputCustomerin.AppendChild(qBXML);

            XmlElement qBXMLMsgsRq = inputCustomerin.CreateElement("QBXMLMsgsRq");
            qBXML.AppendChild(qBXMLMsgsRq);
            qBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement CustomerQueryRq = inputCustomerin.CreateElement("CustomerQueryRq");
            qBXMLMsgsRq.AppendChild(CustomerQueryRq);
            CustomerQueryRq.SetAttribute("requestID", "1");

            XmlElement ListID = inputCustomerin.CreateElement("ListID");
            CustomerQueryRq.AppendChild(ListID).InnerText = listID;

            string inputxml = inputCustomerin.OuterXml;

            string qbXMLRp = string.Empty;
            string ticket = String.Empty;
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                // In desktop mode a new session is opened for this single query.
                ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            // Failures here propagate; only the log writes are guarded.
            qbXMLRp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputxml);
            try
            {
                string strloc = CommonUtilities.GetInstance().logDirectoryPath;
                inputCustomerin.Save(strloc + "\\ExportRequest.xml");
                if (qbXMLRp != string.Empty)
                {
                    XmlDocument outputxmldoc = new XmlDocument();
                    outputxmldoc.LoadXml(qbXMLRp);
                    outputxmldoc.Save(strloc + "\\ExportResponse.xml");
                }
            }
            catch
            {

            }
            return qbXMLRp;
        }
        #endregion

        #region Get vendor List from QB
        /// <summary>
        /// Builds a vendor query by ListID and returns the text that ProcessRequest gives back. It
        /// uses the same session choice as the other lookups.
        /// </summary>
        public static string GetVendorList(string QBFileName, string listID)
        {
            //Create the request Document
            XmlDocument inputVendorin = new XmlDocument();
            inputVendorin.AppendChild(inputVendorin.CreateXmlDeclaration("1.0", null, null));
            inputVendorin.AppendChild(inputVendorin.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qBXML = inputVendorin.CreateElement("QBXML");
            inputVendorin.AppendChild(qBXML);

            XmlElement qBXMLMsgsRq = inputVendorin.CreateElement("QBXMLMsgsRq");
            qBXML.AppendChild(qBXMLMsgsRq);
            qBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement VendorQueryRq = inputVendorin.CreateElement("VendorQueryRq");
            qBXMLMsgsRq.AppendChild(VendorQueryRq);
            VendorQueryRq.SetAttribute("requestID", "1");

            XmlElement ListID = inputVendorin.CreateElement("ListID");
            VendorQueryRq.AppendChild(ListID).InnerText = listID;

            string inputxml = inputVendorin.OuterXml;

            string qbXMLRp = string.Empty;
            string ticket = String.Empty;
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                // The new ticket replaces the stored one for later calls.
                ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            try
            {
                string strloc = CommonUtilities.GetInstance().logDirectoryPath;
                inputVendorin.Save(strloc + "\\ExportRequest.xml");
                if (qbXMLRp != string.Empty)
                {
                    XmlDocument outputxmldoc = new XmlDocument();
                    outputxmldoc.LoadXml(qbXMLRp);
                    outputxmldoc.Save(strloc + "\\ExportResponse.xml");
                }
            }
            catch
            {
            }
            // The returned string is this call's response, passed back without parsing or status
            // checks.
            qbXMLRp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputxml);

            return qbXMLRp;
        }
        #endregion

        /// <summary>
        /// To get sales price from item service QB
        /// </summary>
        /// <param name="QBFileName">The name of the Quickbook</param>
        /// <param name="ItemServiceName">The name of the Item service</param>
        /// <returns></returns>
        public static string GetPriceFromItemSerivceQuery(string QBFileName, string ItemServiceName)
        {

            //Create the input to get the sales price from item service query
            XmlDocument itemServiceQueryInput = new XmlDocument();
            // Looks up a service item by full name and returns its price as the text found in the
            // response. The result is an empty string when no price is present or the request
            // fails.
            itemServiceQueryInput.AppendChild(itemServiceQueryInput.CreateXmlDeclaration("1.0", null, null));
            itemServiceQueryInput.AppendChild(itemServiceQueryInput.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qBXML = itemServiceQueryInput.CreateElement("QBXML");
            itemServiceQueryInput.AppendChild(qBXML);

            XmlElement qBXMLMsgsRq = itemServiceQueryInput.CreateElement("QBXMLMsgsRq");
            qBXML.AppendChild(qBXMLMsgsRq);
            qBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement itemQueryInput = itemServiceQueryInput.CreateElement("ItemServiceQueryRq");
            qBXMLMsgsRq.AppendChild(itemQueryInput);
            itemQueryInput.SetAttribute("requestID", "1");

            XmlElement FullNameQuery = itemServiceQueryInput.CreateElement("FullName");
            // The name is sent as given; the query matches the FullName of a service item.
            itemQueryInput.AppendChild(FullNameQuery).InnerText = ItemServiceName;

            String inputxml1 = itemServiceQueryInput.OuterXml;

            String resp1 = string.Empty;
            String priceOfItem = string.Empty;
            //Process the input
            String ticket = String.Empty;
            // A stored ticket that can no longer be ended is ignored. Unlike the other lookups, a
            // failure to begin the session goes to the error log and makes the method return early.
            try
            {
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
                // Unlike the other lookups, this call sits inside the try, so processor errors are
                // logged rather than thrown.
                resp1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputxml1);
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message.ToString());
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                // On failure the message and stack trace go to the error log and an empty string
                // is returned. This is the same value as "no price found", so the return value
                // alone cannot tell the two apart.
                return priceOfItem;
            }

            //to load the input response to xml docment
            XmlDocument outputXMLDocOfItem = new XmlDocument();
            if (resp1 != string.Empty)
            {
                // LoadXml is outside the try, so a malformed non-empty response throws to the
                // caller.
                outputXMLDocOfItem.LoadXml(resp1);
                // Every ItemServiceRet and every matching child is visited, and each hit
                // overwrites priceOfItem, so the last price in document order wins.
                foreach (XmlNode oNode in outputXMLDocOfItem.GetElementsByTagName("ItemServiceRet"))
                {
                    foreach (XmlNode childNode in oNode.ChildNodes)
                    {
                        // From SalesOrPurchase the Price child is taken. From SalesAndPurchase
                        // only SalesPrice is read, and any purchase price is ignored.
                        if (childNode.Name.Equals("SalesOrPurchase"))
                        {
                            foreach (XmlNode childNodeOfsales in childNode.ChildNodes)
                            {
                                if (childNodeOfsales.Name.Equals("Price"))
                                {
                                    priceOfItem = childNodeOfsales.InnerText;
                                }
                            }
                        }
                        if (childNode.Name.Equals("SalesAndPurchase"))
                        {
                            foreach (XmlNode childNodeOfsales in childNode.ChildNodes)
                            {
                                if (childNodeOfsales.Name.Equals("SalesPrice"))
                                {
                                    priceOfItem = childNodeOfsales.InnerText;
                                }
                            }
                        }
                    }
                }
            }
            // The price is the element's raw text, for example 125.00, and is not parsed as a
            // number here.
            return priceOfItem;
        }
        #region  To get item tax full name

        /// <summary>
        /// To get item tax full name
        /// </summary>
        /// <param name="QBFileName">The name of the Quickbook</param>
        /// <param name="FullName">The full name of the sales tax code</param>
        /// <returns></returns>
        public static string GetItemSaleTaxFullName(string QBFileName, string FullName)
        {
            // Queries a sales tax code by full name and returns the FullName inside its
            // ItemSalesTaxRef. It returns empty when the code, the reference or the response is
            // absent.
            string ItemSaleTaxFullName = string.Empty;
            //Create the input to query the sales tax code
            XmlDocument SalesTaxQueryInput = new XmlDocument();
            SalesTaxQueryInput.AppendChild(SalesTaxQueryInput.CreateXmlDeclaration("1.0", null, null));
            SalesTaxQueryInput.AppendChild(SalesTaxQueryInput.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qBXML = SalesTaxQueryInput.CreateElement("QBXML");
            SalesTaxQueryInput.AppendChild(qBXML);

            XmlElement qBXMLMsgsRq = SalesTaxQueryInput.CreateElement("QBXMLMsgsRq");
            qBXML.AppendChild(qBXMLMsgsRq);
            qBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement SalesTaxQueryRq = SalesTaxQueryInput.CreateElement("SalesTaxCodeQueryRq");
            qBXMLMsgsRq.AppendChild(SalesTaxQueryRq);
            SalesTaxQueryRq.SetAttribute("requestID", "1");

            XmlElement FullName1 = SalesTaxQueryInput.CreateElement("FullName");
            // The text is set before the element is attached; the resulting XML is the same as
            // setting it after.
            FullName1.InnerText = FullName;
            SalesTaxQueryRq.AppendChild(FullName1);
            string inputxml1 = SalesTaxQueryInput.OuterXml;

            string resp1 = string.Empty;
            //Process the input
            string ticket = string.Empty;
            // A stored ticket that can no longer be ended is ignored; a failure to begin the
            // session reaches the caller.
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
            try
            {
                // Only the processing call is guarded; a failure to begin the session is thrown
                // unchanged.
                resp1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, inputxml1);
            }
            catch (System.Runtime.InteropServices.COMException comexcpertion)
            {
                // A COM failure is rethrown as a plain Exception carrying only the message.
                // Callers therefore see System.Exception rather than COMException.
                throw new Exception(comexcpertion.Message);
            }
            //to load the input response to xml docment
            XmlDocument outputXMLDocOfTax = new XmlDocument();
            if (resp1 != string.Empty)
            {
                // A malformed non-empty response makes LoadXml throw to the caller.
                outputXMLDocOfTax.LoadXml(resp1);
                // Every SalesTaxCodeRet is scanned and each FullName found overwrites the result,
                // so with several matches the last one in document order is returned.
                foreach (XmlNode oNode in outputXMLDocOfTax.GetElementsByTagName("SalesTaxCodeRet"))
                {
                    foreach (XmlNode childNode in oNode.ChildNodes)
                    {
                        if (childNode.Name.Equals("ItemSalesTaxRef"))
                        {
                            foreach (XmlNode childNodeOfsales in childNode.ChildNodes)
                            {
                                if (childNodeOfsales.Name.Equals("FullName"))
                                {
                                    ItemSaleTaxFullName = childNodeOfsales.InnerText;
                                }

                            }
                        }
                    }
                }
            }
            // Returns the tax item's name text, or an empty string when none was found.
            return ItemSaleTaxFullName;
        }
        #endregion
    }
}
