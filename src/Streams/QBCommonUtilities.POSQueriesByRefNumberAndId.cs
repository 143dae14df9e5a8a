/*
 * Builds QBPOSXML query requests for the point-of-sale side, sends each one through
 * QBPOSRequestProcessor and returns the raw response text. Each method names one request element
 * and adds filters by number range, date range, company name, ID list or UPC/ALU. It then takes
 * its ticket either from a newly begun session on QBFileName or from ticketvalue, as
 * TransactionImporter.rdbQBPOSbutton selects. The first five methods end the stored session and
 * keep the new ticket in QBSessionTicket. The UPC/ALU lookup reuses that ticket without beginning
 * a session, so in point-of-sale mode it must run after one of them. Those five methods also write
 * ExportRequest.xml and ExportResponse.xml to logDirectoryPath and append status lines to the
 * shared sb builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Web;
using System.IO;
using System.Xml.Serialization;
using System.Data.Odbc;
using DataProcessingBlocks;
using System.Windows.Forms;
using System.Media;
using System.Diagnostics;
using Streams;
using Microsoft.Win32;
using System.Windows.Forms.Design;




using TransactionImporter;
namespace Streams
{
    public partial class QBCommonUtilities
    {


        /// <summary>
        /// Get the response List
        /// </summary>
        /// <param name="TransTypeReq">Name of the transaction type</param>
        /// <returns>Returns response as String format</returns>
        public static string GetListFromQPOSByDate(string TransTypeReq, string QBFileName, string fromRef, string toRef)
        {
            //Get the first element of xml i.e QBPOSXML and set the qbposxml property with the supported version
            XmlDocument inputDoc = new XmlDocument();
            // The declaration names ISO-8859-1 as the encoding. The declaration and the version
            // processing instruction both come before the root element, and both are part of the
            // OuterXml text sent later.
            inputDoc.AppendChild(inputDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // SuportedVersion is read on each call, so changing it affects every request built
            // afterwards.
            inputDoc.AppendChild(inputDoc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            // An XmlDocument takes only one root element, so QBPOSXML is appended once, after the
            // declaration and the processing instruction.
            XmlElement qbXML = inputDoc.CreateElement("QBPOSXML");
            inputDoc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = inputDoc.CreateElement("QBPOSXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError is set on the message set that holds the single request built below.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // TransTypeReq becomes the element name exactly as given, so it must be a valid XML
            // name or CreateElement throws. The response is later looked up by the same name with
            // Rq turned into Rs.
            XmlElement transactionTypeReq = inputDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(transactionTypeReq);
            // The request always carries requestID 1, since each document sends one request.
            transactionTypeReq.SetAttribute("requestID", "1");

            XmlElement OwnerId = inputDoc.CreateElement("OwnerID");
            // OwnerID 0 is added for every request type in this method, ahead of any filter, so it
            // is the first child of the request element.
            transactionTypeReq.AppendChild(OwnerId).InnerText = "0";


            // Only VoucherQueryRq gets a filter. For any other type, fromRef and toRef are not
            // used and the request holds just OwnerID. With fromRef "100" and toRef "200", the
            // filter carries FromPurchaseOrderNumber 100 and ToPurchaseOrderNumber 200, inserted
            // as text without checks, so an empty string yields an empty element.
            if (TransTypeReq == "VoucherQueryRq")
            {
                XmlElement purchaseOrderNoRangeFilter = inputDoc.CreateElement("PurchaseOrderNumberRangeFilter");

                transactionTypeReq.AppendChild(purchaseOrderNoRangeFilter);

                XmlElement fromPurchaseOrderNo = inputDoc.CreateElement("FromPurchaseOrderNumber");
                purchaseOrderNoRangeFilter.AppendChild(fromPurchaseOrderNo).InnerText = fromRef;

                XmlElement toPurchaseOrderNo = inputDoc.CreateElement("ToPurchaseOrderNumber");
                purchaseOrderNoRangeFilter.AppendChild(toPurchaseOrderNo).InnerText = toRef;

            }

            // The request text is fixed at this point, while the saved ExportRequest.xml is
            // written later from inputDoc itself.
            string requestXML = inputDoc.OuterXml;
            string ticket = string.Empty;
            string responseList = string.Empty;
            // In point-of-sale mode the current session is ended and a new one is begun on
            // QBFileName. A stored ticket that can no longer be ended is ignored; a failure to
            // begin the session reaches the caller.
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
                // The new ticket is stored so that GetNameByALUOrUPCFromQuickBookPOS, which begins
                // no session, can reuse it.
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
                ticket = CommonUtilities.GetInstance().ticketvalue;
            // ProcessRequest runs outside the try below, so a processor failure reaches the
            // caller. Any failure in the logging and status steps that follow is swallowed, and
            // the response is still returned.
            responseList = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(ticket, requestXML);
            try
            {
                string filepath = CommonUtilities.GetInstance().logDirectoryPath;
                // Each call overwrites ExportRequest.xml, so the log directory keeps only the most
                // recent request. The file name is joined to logDirectoryPath with a backslash.
                inputDoc.Save(filepath + "\\" + "ExportRequest.xml");
                // An empty response writes no response file, which leaves any earlier
                // ExportResponse.xml next to the new request file.
                if (responseList != string.Empty)
                {
                    XmlDocument resXmlDoc = new XmlDocument();
                    resXmlDoc.LoadXml(responseList);
                    // The response file is written from the parsed document, so it is
                    // XmlDocument's own serialization rather than the exact text that was
                    // returned.
                    resXmlDoc.Save(filepath + "\\" + "ExportResponse.xml");
                }
                string statusmessage = string.Empty;
                string reqID = string.Empty;
                if (responseList != string.Empty)
                {
                    // The response is parsed a second time for the status scan. Text that is not
                    // well-formed already threw at the first LoadXml, so this scan is skipped for
                    // it.
                    XmlDocument resXmlDoc = new XmlDocument();
                    resXmlDoc.LoadXml(responseList);

                    XmlNodeList QBPOSXMLMsgsRsNodeList;
                    XmlNode QBPOSResponseNode;
                    // The response path comes from the request name: VoucherQueryRq gives
                    // /QBPOSXML/QBPOSXMLMsgsRs/VoucherQueryRs. Replace changes every Rq in the
                    // name, not only the suffix. When nothing matches, the list is empty and
                    // nothing is appended to sb.
                    QBPOSXMLMsgsRsNodeList = resXmlDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (XmlNode QBPOSResponseNode_Loopvariable in QBPOSXMLMsgsRsNodeList)
                    {
                        QBPOSResponseNode = QBPOSResponseNode_Loopvariable;
                        // A response node without a statusSeverity attribute throws here. The
                        // outer catch then ends the scan, and the remaining nodes are not read.
                        string statusSeverity = QBPOSResponseNode.Attributes["statusSeverity"].Value.ToString();
                        // Only the severities Info, Error and Warn lead to a line in sb; any other
                        // value is passed over.
                        if ((statusSeverity == "Info") || (statusSeverity == "Error") || (statusSeverity == "Warn"))
                        {
                            reqID = string.Empty;
                            try
                            {
                                // A missing requestID attribute is tolerated by the empty catch,
                                // unlike a missing statusMessage, which ends the scan.
                                reqID = QBPOSResponseNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            statusmessage = QBPOSResponseNode.Attributes["statusMessage"].Value.ToString();
                            // The check is a substring match. A message containing Status OK
                            // becomes empty, so AppendLine still adds a blank line. Any other
                            // text, such as X, becomes "The Export Error is : ", a newline, a
                            // space and then X.
                            if (!statusmessage.Contains("Status OK"))
                            {
                                statusmessage = "The Export Error is : ";
                                statusmessage += "\n ";
                                statusmessage += QBPOSResponseNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                                statusmessage = string.Empty;
                            // sb lives on the shared CommonUtilities instance, so lines from
                            // successive calls accumulate there; this method never clears it.
                            CommonUtilities.GetInstance().sb.AppendLine(statusmessage.ToString());
                        }
                    }
                }
            }
            catch
            {


            }
            // The raw response text is returned whatever status it reports. Status errors reach
            // the caller through that text and the lines in sb, not as an exception.
            return responseList;
        }

        /// <summary>
        /// Get the response List
        /// </summary>
        /// <param name="TransTypeReq">Name of the transaction type</param>
        /// <returns>Returns response as String format</returns>
        public static string GetListFromQuickBookPOSByDate(string TransTypeReq, string QBFileName, System.Collections.Generic.List<string> companyName, string fromRef, string toRef)
        {
            //Get the first element of xml i.e QBPOSXML and set the qbposxml property with the supported version
            XmlDocument inputDoc = new XmlDocument();
            // The header is built the same way as in GetListFromQPOSByDate; only the filters below
            // differ.
            inputDoc.AppendChild(inputDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputDoc.AppendChild(inputDoc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = inputDoc.CreateElement("QBPOSXML");
            inputDoc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = inputDoc.CreateElement("QBPOSXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement transactionTypeReq = inputDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(transactionTypeReq);
            transactionTypeReq.SetAttribute("requestID", "1");

            XmlElement OwnerId = inputDoc.CreateElement("OwnerID");
            transactionTypeReq.AppendChild(OwnerId).InnerText = "0";


            // Names are copied until an item equal to "All" is met, which clears the copy and
            // stops, so any All means no company filter. For [A, B] both names are kept; for [A,
            // All, B] the result is empty. A null list or a null item throws
            // NullReferenceException to the caller.
            List<string> Qb_companyName = new List<string>();
            foreach (string item in companyName)
            {
                if (item.ToString() == "All")
                {
                    Qb_companyName.Clear();
                    break;
                }
                else
                    Qb_companyName.Add(item);
            }


            // A company filter is added only when names remain and only for VoucherQueryRq or
            // PurchaseOrderQueryRq. For any other type, companyName has no effect.
            if (Qb_companyName.Count > 0)
            {
                if (TransTypeReq == "VoucherQueryRq" || TransTypeReq == "PurchaseOrderQueryRq")
                {
                    // The break after the first pass means only the first remaining name is sent.
                    // For example, [A, B] yields one CompanyNameFilter with Equal and A.
                    foreach (string item in Qb_companyName)
                    {
                        XmlElement CompanyNameFilter = inputDoc.CreateElement("CompanyNameFilter");
                        XmlElement MatchStringCriterion = inputDoc.CreateElement("MatchStringCriterion");
                        MatchStringCriterion.InnerText = "Equal";
                        CompanyNameFilter.AppendChild(MatchStringCriterion);
                        XmlElement CompanyName = inputDoc.CreateElement("CompanyName");
                        CompanyName.InnerText = item;
                        CompanyNameFilter.AppendChild(CompanyName);
                        transactionTypeReq.AppendChild(CompanyNameFilter);
                        break;
                    }
                }
            }

            // The number range is appended after the company filter, so for these two types the
            // children run OwnerID, then CompanyNameFilter when present, then
            // PurchaseOrderNumberRangeFilter. For other types neither filter is added, and fromRef
            // and toRef are not used.
            if (TransTypeReq == "VoucherQueryRq" || TransTypeReq == "PurchaseOrderQueryRq")
            {
                XmlElement purchaseOrderNoRangeFilter = inputDoc.CreateElement("PurchaseOrderNumberRangeFilter");

                transactionTypeReq.AppendChild(purchaseOrderNoRangeFilter);

                XmlElement fromPurchaseOrderNo = inputDoc.CreateElement("FromPurchaseOrderNumber");
                purchaseOrderNoRangeFilter.AppendChild(fromPurchaseOrderNo).InnerText = fromRef;

                XmlElement toPurchaseOrderNo = inputDoc.CreateElement("ToPurchaseOrderNumber");
                purchaseOrderNoRangeFilter.AppendChild(toPurchaseOrderNo).InnerText = toRef;
            }

            // From here the method matches GetListFromQPOSByDate: it sends the request, saves the
            // request and response files, scans statuses into sb and returns the raw text.
            string requestXML = inputDoc.OuterXml;
            string ticket = string.Empty;
            string responseList = string.Empty;
            // This is the same session handling as above: the old session is ended and a new one
            // begun.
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
                ticket = CommonUtilities.GetInstance().ticketvalue;
            // The try starts only after this call, so a processor failure reaches the caller.
            responseList = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(ticket, requestXML);
            try
            {
                string filepath = CommonUtilities.GetInstance().logDirectoryPath;
                inputDoc.Save(filepath + "\\" + "ExportRequest.xml");
                if (responseList != string.Empty)
                {
                    XmlDocument resXmlDoc = new XmlDocument();
                    resXmlDoc.LoadXml(responseList);
                    resXmlDoc.Save(filepath + "\\" + "ExportResponse.xml");
                }
                string statusmessage = string.Empty;
                string reqID = string.Empty;
                if (responseList != string.Empty)
                {
                    XmlDocument resXmlDoc = new XmlDocument();
                    resXmlDoc.LoadXml(responseList);

                    XmlNodeList QBPOSXMLMsgsRsNodeList;
                    XmlNode QBPOSResponseNode;
                    // As before, the lookup path is the request name with Rq replaced by Rs;
                    // PurchaseOrderQueryRq is looked up as PurchaseOrderQueryRs.
                    QBPOSXMLMsgsRsNodeList = resXmlDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (XmlNode QBPOSResponseNode_Loopvariable in QBPOSXMLMsgsRsNodeList)
                    {
                        QBPOSResponseNode = QBPOSResponseNode_Loopvariable;
                        // A node missing statusSeverity or statusMessage throws, and the outer
                        // catch ends the scan without any record.
                        string statusSeverity = QBPOSResponseNode.Attributes["statusSeverity"].Value.ToString();
                        if ((statusSeverity == "Info") || (statusSeverity == "Error") || (statusSeverity == "Warn"))
                        {
                            reqID = string.Empty;
                            try
                            {
                                reqID = QBPOSResponseNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            statusmessage = QBPOSResponseNode.Attributes["statusMessage"].Value.ToString();
                            // Status OK messages leave a blank line in sb; all other messages get
                            // the export error prefix.
                            if (!statusmessage.Contains("Status OK"))
                            {
                                statusmessage = "The Export Error is : ";
                                statusmessage += "\n ";
                                statusmessage += QBPOSResponseNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                                statusmessage = string.Empty;
                            CommonUtilities.GetInstance().sb.AppendLine(statusmessage.ToString());
                        }
                    }
                }
            }
            catch
            {


            }
            return responseList;
        }

        /// <summary>
        /// Get the response List
        /// </summary>
        /// <param name="TransTypeReq">Name of the transaction type</param>
        /// <returns>Returns response as String format</returns>
        public static string GetListFromQuickBookPOSByDate(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, System.Collections.Generic.List<string> companyname)
        {
            //Get the first element of xml i.e QBPOSXML and set the qbposxml property with the supported version
            XmlDocument inputDoc = new XmlDocument();
            // This overload filters by date instead of by reference number; the header is built as
            // in the other methods.
            inputDoc.AppendChild(inputDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputDoc.AppendChild(inputDoc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = inputDoc.CreateElement("QBPOSXML");
            inputDoc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = inputDoc.CreateElement("QBPOSXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement transactionTypeReq = inputDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(transactionTypeReq);
            transactionTypeReq.SetAttribute("requestID", "1");

            XmlElement OwnerId = inputDoc.CreateElement("OwnerID");
            transactionTypeReq.AppendChild(OwnerId).InnerText = "0";
            // These six transaction types are filtered on transaction date, written as yyyy-MM-dd,
            // so the time of day in FromDate and ToDate is dropped. All other types are filtered
            // on time modified instead, which keeps the time and adds the local offset.
            if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "SalesReceiptQueryRq" || TransTypeReq == "VoucherQueryRq" || TransTypeReq == "InventoryCostAdjustmentQueryRq" || TransTypeReq == "InventoryQtyAdjustmentQueryRq")
            {
                XmlElement txnDateRangeFilter = inputDoc.CreateElement("TxnDateRangeFilter");
                transactionTypeReq.AppendChild(txnDateRangeFilter);
                XmlElement fromDate = inputDoc.CreateElement("FromTxnDate");
                txnDateRangeFilter.AppendChild(fromDate).InnerText = FromDate.ToString("yyyy-MM-dd");
                XmlElement toDate = inputDoc.CreateElement("ToTxnDate");
                txnDateRangeFilter.AppendChild(toDate).InnerText = ToDate.ToString("yyyy-MM-dd");
            }
            else
            {
                XmlElement fromdate = inputDoc.CreateElement("FromTimeModified");
                System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
                var currentOffset = localZone.GetUtcOffset(FromDate);
                string timezone1 = string.Empty;
                // The offset text comes from TimeSpan.ToString, which prints hh:mm:ss with a
                // leading minus only when the offset is negative. Cutting the last three
                // characters drops the seconds. An offset of 5 h 30 min gives 05:30:00 and then
                // +05:30; minus five hours gives -05:00:00 and then -05:00; zero gives +00:00.
                if ((!currentOffset.ToString().Contains("-")) && (!currentOffset.ToString().Contains("+")))
                {
                    timezone1 = "+" + currentOffset.ToString().Substring(0, currentOffset.ToString().Length - 3);
                }
                else if ((currentOffset.ToString().Contains("-")))
                {
                    timezone1 = currentOffset.ToString().Substring(0, currentOffset.ToString().Length - 3);
                }
                else if ((currentOffset.ToString().Contains("+")))
                {
                    timezone1 = "+" + currentOffset.ToString().Substring(0, currentOffset.ToString().Length - 3);
                }
                XmlElement timemodifiedrangefilter = inputDoc.CreateElement("TimeModifiedRangeFilter");
                // The T in the format string is not a format specifier and is written as-is, so a
                // from-time of 08:15:00 at offset -05:00 ends in T08:15:00-05:00. The bound goes
                // into the filter before the filter is attached to the request.
                timemodifiedrangefilter.AppendChild(fromdate).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + timezone1.ToString();

                // The offset for ToDate is looked up separately, so a range that crosses a
                // daylight-saving change gets a different offset at each end.
                var currentOffset1 = localZone.GetUtcOffset(ToDate);
                string timezone2 = string.Empty;
                if ((!currentOffset1.ToString().Contains("-")) && (!currentOffset1.ToString().Contains("+")))
                {
                    timezone2 = "+" + currentOffset1.ToString().Substring(0, currentOffset1.ToString().Length - 3);
                }
                else if ((currentOffset1.ToString().Contains("-")))
                {
                    timezone2 = currentOffset1.ToString().Substring(0, currentOffset1.ToString().Length - 3);
                }
                else if ((currentOffset1.ToString().Contains("+")))
                {
                    timezone2 = "+" + currentOffset1.ToString().Substring(0, currentOffset1.ToString().Length - 3);
                }
                XmlElement Todate = inputDoc.CreateElement("ToTimeModified");
                timemodifiedrangefilter.AppendChild(Todate).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + timezone2.ToString();
                // The time filter is attached only after both bounds are in it, and it follows
                // OwnerID in the request.
                transactionTypeReq.AppendChild(timemodifiedrangefilter);
            }


            // Company names are handled as in the reference-number overload: an All anywhere
            // clears them, and only the first remaining name becomes a filter.
            List<string> Qb_companyName = new List<string>();
            foreach (string item in companyname)
            {
                if (item.ToString() == "All")
                {
                    Qb_companyName.Clear();
                    break;
                }
                else
                    Qb_companyName.Add(item);
            }


            if (Qb_companyName.Count > 0)
            {
                // VoucherQueryRq and PurchaseOrderQueryRq are both in the transaction-date list
                // above, so their CompanyNameFilter comes after TxnDateRangeFilter in the request.
                if (TransTypeReq == "VoucherQueryRq" || TransTypeReq == "PurchaseOrderQueryRq")
                {
                    foreach (string item in Qb_companyName)
                    {
                        XmlElement CompanyNameFilter = inputDoc.CreateElement("CompanyNameFilter");
                        XmlElement MatchStringCriterion = inputDoc.CreateElement("MatchStringCriterion");
                        MatchStringCriterion.InnerText = "Equal";
                        CompanyNameFilter.AppendChild(MatchStringCriterion);
                        XmlElement CompanyName = inputDoc.CreateElement("CompanyName");
                        CompanyName.InnerText = item.ToString();
                        CompanyNameFilter.AppendChild(CompanyName);
                        transactionTypeReq.AppendChild(CompanyNameFilter);
                        break;
                    }
                }
            }

            string requestXML = inputDoc.OuterXml;
            string ticket = string.Empty;
            string responseList = string.Empty;
            // The session is restarted on QBFileName in point-of-sale mode. A failure to begin
            // the session reaches the caller.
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
                ticket = CommonUtilities.GetInstance().ticketvalue;
            // As in the other overloads, a processor failure here reaches the caller. Everything
            // after this call runs inside a try that swallows its errors.
            responseList = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(ticket, requestXML);
            try
            {
                string filepath = CommonUtilities.GetInstance().logDirectoryPath;
                inputDoc.Save(filepath + "\\" + "ExportRequest.xml");
                if (responseList != string.Empty)
                {
                    XmlDocument resXmlDoc = new XmlDocument();
                    resXmlDoc.LoadXml(responseList);
                    resXmlDoc.Save(filepath + "\\" + "ExportResponse.xml");
                }
                string statusmessage = string.Empty;
                string reqID = string.Empty;
                if (responseList != string.Empty)
                {
                    XmlDocument resXmlDoc = new XmlDocument();
                    resXmlDoc.LoadXml(responseList);

                    XmlNodeList QBPOSXMLMsgsRsNodeList;
                    XmlNode QBPOSResponseNode;
                    // The status lookup again turns the request name into the response name, so
                    // SalesReceiptQueryRq is looked up as SalesReceiptQueryRs.
                    QBPOSXMLMsgsRsNodeList = resXmlDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (XmlNode QBPOSResponseNode_Loopvariable in QBPOSXMLMsgsRsNodeList)
                    {
                        QBPOSResponseNode = QBPOSResponseNode_Loopvariable;
                        string statusSeverity = QBPOSResponseNode.Attributes["statusSeverity"].Value.ToString();
                        if ((statusSeverity == "Info") || (statusSeverity == "Error") || (statusSeverity == "Warn"))
                        {
                            reqID = string.Empty;
                            try
                            {
                                reqID = QBPOSResponseNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            statusmessage = QBPOSResponseNode.Attributes["statusMessage"].Value.ToString();
                            if (!statusmessage.Contains("Status OK"))
                            {
                                statusmessage = "The Export Error is : ";
                                statusmessage += "\n ";
                                statusmessage += QBPOSResponseNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                                statusmessage = string.Empty;
                            CommonUtilities.GetInstance().sb.AppendLine(statusmessage.ToString());
                        }
                    }
                }
            }
            catch
            {


            }
            return responseList;
        }

        /// <summary>
        /// To invoke QBPOS and build the QBPOSXML query for the given request type
        /// </summary>
        public static string GetListFromQBPOS(string TransTypeReq, string QBFileName)
        {
            // responseList stays empty unless ProcessRequest returns a value. The exceptions below
            // are caught and logged rather than passed on, so this variable is what the caller
            // receives.
            string responseList = string.Empty;
            string excepLog1 = string.Empty;
            excepLog1 = "\r\n------------------------------------- ";
            excepLog1 += "\r\nSTART  :  GetListFromQBPOS";
            // The START marker is written before the try, so it appears even when building the
            // request fails.
            CommonUtilities.GetInstance().writeInvoiceErrorLog(excepLog1);
            try
            {
                //Get the first element of xml i.e QBPOSXML and set the qbposxml property with the supported version
                XmlDocument inputDoc = new XmlDocument();
                // Unlike the other methods, this declaration names no encoding, so the request
                // text states only version 1.0.
                inputDoc.AppendChild(inputDoc.CreateXmlDeclaration("1.0", null, null));
                inputDoc.AppendChild(inputDoc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                XmlElement qbXML = inputDoc.CreateElement("QBPOSXML");
                inputDoc.AppendChild(qbXML);

                XmlElement qbXMLMsgsRq = inputDoc.CreateElement("QBPOSXMLMsgsRq");
                qbXML.AppendChild(qbXMLMsgsRq);
                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

                XmlElement transactionTypeReq = inputDoc.CreateElement(TransTypeReq);
                qbXMLMsgsRq.AppendChild(transactionTypeReq);
                transactionTypeReq.SetAttribute("requestID", "1");
                // OwnerID 0 is added for ItemInventoryQueryRq, PurchaseOrderQueryRq,
                // SalesOrderQueryRq, PriceAdjustmentQueryRq, SalesReceiptQueryRq, VoucherQueryRq,
                // CustomerQueryRq, VendorQueryRq and EmployeeQueryRq. ClassQueryRq gets an
                // IncludeRetElement with empty text instead. Any other name gets no child element
                // and is sent unfiltered.
                if (TransTypeReq == "ItemInventoryQueryRq")
                {
                    XmlElement OwnerId = inputDoc.CreateElement("OwnerID");
                    transactionTypeReq.AppendChild(OwnerId).InnerText = "0";
                }
                else if (TransTypeReq == "PurchaseOrderQueryRq")
                {
                    XmlElement OwnerId = inputDoc.CreateElement("OwnerID");
                    transactionTypeReq.AppendChild(OwnerId).InnerText = "0";
                }
                else if (TransTypeReq == "SalesOrderQueryRq")
                {
                    XmlElement OwnerId = inputDoc.CreateElement("OwnerID");
                    transactionTypeReq.AppendChild(OwnerId).InnerText = "0";
                }
                else if (TransTypeReq == "PriceAdjustmentQueryRq")
                {
                    XmlElement OwnerId = inputDoc.CreateElement("OwnerID");
                    transactionTypeReq.AppendChild(OwnerId).InnerText = "0";
                }
                else if (TransTypeReq == "SalesReceiptQueryRq")
                {
                    XmlElement OwnerId = inputDoc.CreateElement("OwnerID");
                    transactionTypeReq.AppendChild(OwnerId).InnerText = "0";
                }
                else if (TransTypeReq == "VoucherQueryRq")
                {
                    XmlElement OwnerId = inputDoc.CreateElement("OwnerID");
                    transactionTypeReq.AppendChild(OwnerId).InnerText = "0";
                }
                else if (TransTypeReq == "ClassQueryRq")
                {
                    XmlElement IncludeRetElement = inputDoc.CreateElement("IncludeRetElement");
                    transactionTypeReq.AppendChild(IncludeRetElement).InnerText = "";
                }
                else if (TransTypeReq == "CustomerQueryRq" || TransTypeReq == "VendorQueryRq" || TransTypeReq == "EmployeeQueryRq")
                {
                    XmlElement OwnerId = inputDoc.CreateElement("OwnerID");
                    transactionTypeReq.AppendChild(OwnerId).InnerText = "0";
                }

                string requestXML = inputDoc.OuterXml;
                string ticket = string.Empty;
                // A stored ticket that can no longer be ended is ignored. A failure to begin the
                // session is logged here, and ticket is then still empty when the request is sent.
                if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
                {
                    try
                    {
                        CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    }
                    catch
                    {
                    }
                    try
                    {
                        ticket = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                        // The ticket is stored only when BeginSession succeeds. On failure,
                        // QBSessionTicket keeps its previous value.
                        CommonUtilities.GetInstance().QBSessionTicket = ticket;
                    }
                    catch (Exception ex1)
                    {
                        excepLog1 = "\r\nGetListFromQBPOS_QBTicketsession  " + ex1.Message + "\r\n" + ex1.StackTrace;
                        CommonUtilities.GetInstance().writeInvoiceErrorLog(excepLog1);
                    }
                }
                else
                    ticket = CommonUtilities.GetInstance().ticketvalue;
                // Here ProcessRequest sits inside the try, unlike in the other list methods. Its
                // failure is logged under the _responseList tag, and the method returns an empty
                // string. A later failure, such as saving the files, is logged the same way, but
                // the response already received is still returned.
                try
                {

                    responseList = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(ticket, requestXML);

                    string filepath = CommonUtilities.GetInstance().logDirectoryPath;
                    inputDoc.Save(filepath + "\\" + "ExportRequest.xml");
                    if (responseList != string.Empty)
                    {
                        XmlDocument resXmlDoc = new XmlDocument();
                        resXmlDoc.LoadXml(responseList);
                        resXmlDoc.Save(filepath + "\\" + "ExportResponse.xml");
                    }
                    string statusmessage = string.Empty;
                    string reqID = string.Empty;
                    if (responseList != string.Empty)
                    {
                        XmlDocument resXmlDoc = new XmlDocument();
                        resXmlDoc.LoadXml(responseList);

                        XmlNodeList QBPOSXMLMsgsRsNodeList;
                        XmlNode QBPOSResponseNode;
                        // The status scan has its own try, so a malformed response node is logged
                        // under the _statusMessage tag. By then the two files have already been
                        // saved.
                        try
                        {
                            QBPOSXMLMsgsRsNodeList = resXmlDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                            foreach (XmlNode QBPOSResponseNode_Loopvariable in QBPOSXMLMsgsRsNodeList)
                            {
                                QBPOSResponseNode = QBPOSResponseNode_Loopvariable;
                                // A missing statusSeverity throws to the catch below and ends the
                                // scan for the remaining nodes.
                                string statusSeverity = QBPOSResponseNode.Attributes["statusSeverity"].Value.ToString();
                                if ((statusSeverity == "Info") || (statusSeverity == "Error") || (statusSeverity == "Warn"))
                                {
                                    reqID = string.Empty;
                                    try
                                    {
                                        reqID = QBPOSResponseNode.Attributes["requestID"].Value.ToString();
                                    }
                                    catch (Exception ex3)
                                    {
                                        // Here a missing requestID is logged rather than ignored,
                                        // and the scan then goes on to statusMessage.
                                        excepLog1 = "\r\nGetListFromQBPOS_requestID  " + ex3.Message + "\r\n" + ex3.StackTrace;
                                        CommonUtilities.GetInstance().writeInvoiceErrorLog(excepLog1);
                                    }
                                    statusmessage = QBPOSResponseNode.Attributes["statusMessage"].Value.ToString();
                                    if (!statusmessage.Contains("Status OK"))
                                    {
                                        // This message starts with an extra newline, so each error
                                        // in sb is preceded by a blank line, unlike the messages
                                        // of the date and reference-number methods.
                                        statusmessage = "\nThe Export Error is : ";
                                        statusmessage += "\n ";
                                        statusmessage += QBPOSResponseNode.Attributes["statusMessage"].Value.ToString();
                                    }
                                    else
                                        statusmessage = string.Empty;
                                    CommonUtilities.GetInstance().sb.AppendLine(statusmessage.ToString());
                                }
                            }
                        }
                        catch (Exception ex4)
                        {
                            excepLog1 = "\r\nGetListFromQBPOS_statusMessage  " + ex4.Message + "\r\n" + ex4.StackTrace;
                            CommonUtilities.GetInstance().writeInvoiceErrorLog(excepLog1);
                        }
                    }
                }
                catch (Exception ex2)
                {
                    excepLog1 = "\r\nGetListFromQBPOS_responseList  " + ex2.Message + "\r\n" + ex2.StackTrace;
                    CommonUtilities.GetInstance().writeInvoiceErrorLog(excepLog1);
                }
            }
            catch (Exception ex)
            {
                // This outermost catch covers request building and session handling, for example a
                // TransTypeReq that is not a valid element name. For such a failure the method
                // returns an empty string.
                excepLog1 = "\r\nGetListFromQBPOS_Main  " + ex.Message + "\r\n" + ex.StackTrace;
                CommonUtilities.GetInstance().writeInvoiceErrorLog(excepLog1);
            }
            // The exceptions above are caught inside the method, so the END marker follows their
            // log entries.
            excepLog1 = "\r\nEND  :  GetListFromQBPOS";
            excepLog1 += "\r\n------------------------------------- ";
            CommonUtilities.GetInstance().writeInvoiceErrorLog(excepLog1);
            return responseList;
        }



        /// <summary>
        /// To Get the response List By List Id And TxnId From Quick Book POS
        /// </summary>
        public static string GetListByTxnIDAndListIDFromQuickBookPOS(string TransTypeReq, string QBFileName, List<string> ListAndTxnId)
        {
            //Get the first element of xml i.e QBPOSXML and set the qbposxml property with the supported version

            XmlDocument inputDoc = new XmlDocument();
            // The header matches the other methods, but this method adds no OwnerID to the
            // request.
            inputDoc.AppendChild(inputDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputDoc.AppendChild(inputDoc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = inputDoc.CreateElement("QBPOSXML");
            inputDoc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = inputDoc.CreateElement("QBPOSXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement transactionTypeReq = inputDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(transactionTypeReq);
            transactionTypeReq.SetAttribute("requestID", "1");
            string ticket = string.Empty;
            string responseList = string.Empty;

            // CustomerQueryRq, EmployeeQueryRq, TimeEntryQueryRq and ItemInventoryQueryRq are
            // queried by ListID; every other type is queried by TxnID. Each string becomes one
            // element, in list order, so [a, b] yields two ListID elements for a customer query.
            // An empty list sends the request with no ID at all. A null list throws
            // NullReferenceException to the caller.
            if (TransTypeReq == "CustomerQueryRq" || TransTypeReq == "EmployeeQueryRq" || TransTypeReq == "TimeEntryQueryRq" || TransTypeReq == "ItemInventoryQueryRq")
            {
                if (ListAndTxnId.Count > 0)
                {
                    foreach (string s in ListAndTxnId)
                    {
                        XmlElement ListID = inputDoc.CreateElement("ListID");
                        ListID.InnerText = s;
                        transactionTypeReq.AppendChild(ListID);
                    }
                }
            }
            else
            {
                if (ListAndTxnId.Count > 0)
                {
                    foreach (string s in ListAndTxnId)
                    {
                        XmlElement TxnID = inputDoc.CreateElement("TxnID");
                        TxnID.InnerText = s;
                        transactionTypeReq.AppendChild(TxnID);
                    }
                }
            }

            // The request text is taken after all IDs are added. Duplicate IDs are sent as given,
            // since nothing removes them.
            string requestXML = inputDoc.OuterXml;

            // Like the other methods, this one ends the previous session before beginning a new
            // one and keeps the new ticket. A stored ticket that can no longer be ended is
            // ignored; a failure to begin the session reaches the caller.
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
                ticket = CommonUtilities.GetInstance().ticketvalue;

            // A processor failure reaches the caller. The saving and status scan below swallow
            // their own errors, and the response is still returned.
            responseList = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(ticket, requestXML);
            try
            {
                string filepath = CommonUtilities.GetInstance().logDirectoryPath;
                // Request and response files overwrite those of any earlier call, including calls
                // to the other methods, since all of them use the same two names.
                inputDoc.Save(filepath + "\\" + "ExportRequest.xml");
                if (responseList != string.Empty)
                {
                    XmlDocument resXmlDoc = new XmlDocument();
                    resXmlDoc.LoadXml(responseList);
                    resXmlDoc.Save(filepath + "\\" + "ExportResponse.xml");
                }
                string statusmessage = string.Empty;
                string reqID = string.Empty;
                if (responseList != string.Empty)
                {
                    XmlDocument resXmlDoc = new XmlDocument();
                    resXmlDoc.LoadXml(responseList);

                    XmlNodeList QBPOSXMLMsgsRsNodeList;
                    XmlNode QBPOSResponseNode;
                    // For example, CustomerQueryRq is looked up as
                    // /QBPOSXML/QBPOSXMLMsgsRs/CustomerQueryRs.
                    QBPOSXMLMsgsRsNodeList = resXmlDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (XmlNode QBPOSResponseNode_Loopvariable in QBPOSXMLMsgsRsNodeList)
                    {
                        QBPOSResponseNode = QBPOSResponseNode_Loopvariable;
                        string statusSeverity = QBPOSResponseNode.Attributes["statusSeverity"].Value.ToString();
                        if ((statusSeverity == "Info") || (statusSeverity == "Error") || (statusSeverity == "Warn"))
                        {
                            reqID = string.Empty;
                            try
                            {
                                reqID = QBPOSResponseNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            statusmessage = QBPOSResponseNode.Attributes["statusMessage"].Value.ToString();
                            if (!statusmessage.Contains("Status OK"))
                            {
                                // As in GetListFromQBPOS, the error text begins with a newline, so
                                // each error in sb follows a blank line.
                                statusmessage = "\nThe Export Error is : ";
                                statusmessage += "\n ";
                                statusmessage += QBPOSResponseNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                                statusmessage = string.Empty;
                            CommonUtilities.GetInstance().sb.AppendLine(statusmessage.ToString());
                        }
                    }
                }
            }
            catch
            {
            }
            return responseList;
        }



        /// <summary>
        /// Get the Name from the UPC/ALU from quickbook pos 
        /// </summary>
        /// <param name="QBFileName">File Name</param>
        /// <param name="UPCId">UPC value</param>
        /// <param name="ALUId">ALU value</param>
        /// <returns>Returns Name as String format</returns>
        public static string GetNameByALUOrUPCFromQuickBookPOS(string QBFileName, string UPCId = null, string ALUId = null)
        {
            // The result stays null unless a matching node is read. The caller therefore gets null
            // when the response is empty, when nothing matches or when parsing fails.
            string Name_From_ALUFilter = null;
            //Get the first element of xml i.e QBPOSXML and set the qbposxml property with the supported version
            XmlDocument inputDoc = new XmlDocument();
            inputDoc.AppendChild(inputDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputDoc.AppendChild(inputDoc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = inputDoc.CreateElement("QBPOSXML");
            inputDoc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = inputDoc.CreateElement("QBPOSXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // The request type is fixed to ItemInventoryQueryRq and, unlike most of the list
            // methods, carries no OwnerID.
            XmlElement transactionTypeReq = inputDoc.CreateElement("ItemInventoryQueryRq");
            qbXMLMsgsRq.AppendChild(transactionTypeReq);
            transactionTypeReq.SetAttribute("requestID", "1");

            string ticket = string.Empty;
            string responseList = string.Empty;

            // Each identifier given adds its own Equal filter. With both, the request holds
            // UPCFilter and then ALUFilter. With neither, the request has no filter at all.
            if (UPCId != null)
            {
                // MatchStringCriterion comes before UPC inside the filter because it is appended
                // first; the ALU filter below follows the same order.
                XmlElement UPCFilter = inputDoc.CreateElement("UPCFilter");
                XmlElement MatchStringCriterion = inputDoc.CreateElement("MatchStringCriterion");
                MatchStringCriterion.InnerText = "Equal";
                XmlElement UPC = inputDoc.CreateElement("UPC");
                UPC.InnerText = UPCId;
                UPCFilter.AppendChild(MatchStringCriterion);
                UPCFilter.AppendChild(UPC);
                transactionTypeReq.AppendChild(UPCFilter);
            }

            if (ALUId != null)
            {
                XmlElement ALUFilter = inputDoc.CreateElement("ALUFilter");
                XmlElement MatchStringCriterion = inputDoc.CreateElement("MatchStringCriterion");
                MatchStringCriterion.InnerText = "Equal";
                XmlElement ALU = inputDoc.CreateElement("ALU");
                ALU.InnerText = ALUId;
                ALUFilter.AppendChild(MatchStringCriterion);
                ALUFilter.AppendChild(ALU);
                transactionTypeReq.AppendChild(ALUFilter);
            }

            string requestXML = inputDoc.OuterXml;
            // No session is begun here. In point-of-sale mode, the ticket stored in
            // QBSessionTicket by an earlier list call is reused, so this lookup must run after one
            // of those methods; otherwise ticketvalue is used as in the other methods.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
            {
                ticket = CommonUtilities.GetInstance().QBSessionTicket;
            }
            else
                ticket = CommonUtilities.GetInstance().ticketvalue;

            // This lookup saves nothing to the log directory and appends nothing to sb. A
            // processor failure reaches the caller.
            responseList = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(ticket, requestXML);
            try
            {
                string reqID = string.Empty;
                if (responseList != string.Empty)
                {
                    XmlDocument resXmlDoc = new XmlDocument();
                    resXmlDoc.LoadXml(responseList);
                    // The branch is chosen by a plain text search of the whole response for <UPC>,
                    // so it depends on the response, not on which argument was passed. When any
                    // UPC element appears, the ListID is read; otherwise Desc1 is read. An ALU
                    // lookup whose item carries a UPC therefore also returns a ListID.
                    if (responseList.Contains("<UPC>"))
                    {
                        XmlNodeList CheckInstock_NodeList;
                        XmlNode CheckInstock_ResponseNode;
                        try
                        {
                            CheckInstock_NodeList = resXmlDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/ItemInventoryQueryRs/ItemInventoryRet/ListID");
                            // The loop overwrites the result for each node, so when several items
                            // match, the ListID of the last one is returned.
                            foreach (XmlNode CheckInstock_ResponseNode_Loopvariable in CheckInstock_NodeList)
                            {
                                CheckInstock_ResponseNode = CheckInstock_ResponseNode_Loopvariable;
                                Name_From_ALUFilter = CheckInstock_ResponseNode.InnerXml;
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        XmlNodeList CheckInstock_NodeList;
                        XmlNode CheckInstock_ResponseNode;
                        try
                        {
                            // Only the Desc1 child of each ItemInventoryRet is selected; an item
                            // without one adds nothing.
                            CheckInstock_NodeList = resXmlDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/ItemInventoryQueryRs/ItemInventoryRet/Desc1");
                            foreach (XmlNode CheckInstock_ResponseNode_Loopvariable in CheckInstock_NodeList)
                            {
                                CheckInstock_ResponseNode = CheckInstock_ResponseNode_Loopvariable;
                                // InnerXml returns markup, so a description such as A & B comes
                                // back as A &amp; B. When several items match, the last
                                // description wins.
                                Name_From_ALUFilter = CheckInstock_ResponseNode.InnerXml;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            return Name_From_ALUFilter;
        }
    }
}
