/*
 * Builds a qbXML query asking QuickBooks for records of one request type that were modified from a
 * given local time onward, sends it, logs both sides and collects status messages. Each overload
 * assembles the request document, then either opens a fresh session on QBFileName or reuses a
 * stored ticket, then passes the text to QBRequestProcessor.ProcessRequest. The request and
 * response are then saved to logDirectoryPath, and non-OK status messages are appended to the
 * shared sb builder. All of this shared state lives on the CommonUtilities singleton, and the
 * desktop/session choice comes from a static flag on TransactionImporter. The raw response text is
 * returned.
 */
using System;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using DataProcessingBlocks;

namespace Streams
{
    public partial class QBCommonUtilities
    {
        /// <summary>
        /// Returns the raw response text for a TransTypeReq query whose ModifiedDateRangeFilter has
        /// a FromModifiedDate taken from FromDate and a ToModifiedDate sent with empty text.
        /// Exceptions from opening the session or from ProcessRequest reach the caller. Exceptions
        /// while saving logs or reading the response are swallowed.
        /// </summary>
        public static string ModifiedGetListFromQuickBook(string TransTypeReq, string QBFileName, DateTime FromDate, string ToDate)
        {
            //This XML will have request that is going to be sent to
            //QuickBooks
            XmlDocument MyRequestXML = new XmlDocument();
            // The XML declaration and the qbxml processing instruction must come before the root
            // element, so they are appended first. The version string is copied unchanged from
            // SuportedVersion.
            MyRequestXML.AppendChild(MyRequestXML.CreateXmlDeclaration("1.0", null, null));
            MyRequestXML.AppendChild(MyRequestXML.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement QBXMLRootMyElement = MyRequestXML.CreateElement("QBXML");
            MyRequestXML.AppendChild(QBXMLRootMyElement);

            //Create QBXMLMsgsRq node
            XmlElement MyElement = MyRequestXML.CreateElement("QBXMLMsgsRq");
            QBXMLRootMyElement.AppendChild(MyElement);
            // stopOnError tells QuickBooks to stop at the first failing request in the message
            // set. Only one request is sent here.
            MyElement.SetAttribute("onError", "stopOnError");
            // The element is named exactly as TransTypeReq, for example "InvoiceQueryRq". The same
            // string is reused later to find the matching response node.
            XmlElement InvoiceQueryRqElement = MyRequestXML.CreateElement(TransTypeReq);
            MyElement.AppendChild(InvoiceQueryRqElement);
            // QuickBooks echoes requestID back on the response element.
            InvoiceQueryRqElement.SetAttribute("requestID", "1");

            // The filter is appended before any optional element below, so it stays first among
            // the query's children.
            XmlElement ModifiedDateRangeFilterElement = MyRequestXML.CreateElement("ModifiedDateRangeFilter");
            InvoiceQueryRqElement.AppendChild(ModifiedDateRangeFilterElement);

            // The offset is the local machine's offset at the moment FromDate falls on, so
            // daylight saving in force at that time is applied.
            TimeZone myTimeZone = TimeZone.CurrentTimeZone;
            TimeSpan utcOffset = (TimeSpan)myTimeZone.GetUtcOffset(FromDate); string HndlTME = ""; string fmdt = FromDate.ToString("yyyy-MM-ddTHH:mm:ss");
            // TimeSpan.ToString gives "hh:mm:ss" with a leading "-" only when negative, and
            // dropping the last three characters removes ":ss". So -5h gives "-05:00", +5h30 gives
            // "05:30:00" and then "+05:30", and zero gives "+00:00".
            if ((!utcOffset.ToString().Contains("-")) && (!utcOffset.ToString().Contains("+"))) { HndlTME = "+" + utcOffset.ToString().Substring(0, utcOffset.ToString().Length - 3); }
            else if (utcOffset.ToString().Contains("-")) HndlTME = utcOffset.ToString().Substring(0, utcOffset.ToString().Length - 3);
            else if (utcOffset.ToString().Contains("+")) HndlTME = "+" + utcOffset.ToString().Substring(0, utcOffset.ToString().Length - 3);

            XmlElement FromModifiedDateElement = MyRequestXML.CreateElement("FromModifiedDate");
            // The text is the local time followed by the offset, e.g. "…T14:30:00-05:00". The "T"
            // in the format string is copied literally.
            ModifiedDateRangeFilterElement.AppendChild(FromModifiedDateElement).InnerText = fmdt + HndlTME.ToString();

            XmlElement ToModifiedDateElement = MyRequestXML.CreateElement("ToModifiedDate");
            ModifiedDateRangeFilterElement.AppendChild(ToModifiedDateElement).InnerText = string.Empty;

            // Time tracking, build assembly, vehicle mileage and item group queries get no
            // IncludeLineItems element here. Every other type asks for its line items.
            if (TransTypeReq != "TimeTrackingQueryRq" && TransTypeReq != "BuildAssemblyQueryRq" && TransTypeReq != "VehicleMileageQueryRq" && TransTypeReq != "ItemGroupQueryRq")
            {
                XmlElement IncludeLineItemsElement = MyRequestXML.CreateElement("IncludeLineItems");
                InvoiceQueryRqElement.AppendChild(IncludeLineItemsElement).InnerText = "1";
            }
            // OwnerID 0 asks QuickBooks to return its own custom field values with each record.
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                XmlElement OwnerIDElement = MyRequestXML.CreateElement("OwnerID");
                InvoiceQueryRqElement.AppendChild(OwnerIDElement).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                XmlElement OwnerIDElement = MyRequestXML.CreateElement("OwnerID");
                InvoiceQueryRqElement.AppendChild(OwnerIDElement).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                XmlElement OwnerIDElement = MyRequestXML.CreateElement("OwnerID");
                InvoiceQueryRqElement.AppendChild(OwnerIDElement).InnerText = "0";
            }
            // BuildAssemblyQueryRq, handled below, gets OwnerID even though it was excluded from
            // IncludeLineItems above.
            if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "CreditMemoQueryRq" || TransTypeReq == "BillPaymentCreditCardQueryRq" || TransTypeReq == "CreditCardChargeQueryRq" || TransTypeReq == "CreditCardCreditQueryRq" || TransTypeReq == "CheckQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "EstimateQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
            {
                XmlElement OwnerIDElement = MyRequestXML.CreateElement("OwnerID");
                InvoiceQueryRqElement.AppendChild(OwnerIDElement).InnerText = "0";
            }
            // Bills and invoices also ask for linked transactions. Children are serialized in
            // append order, so the result is IncludeLineItems, IncludeLinkedTxns, then OwnerID;
            // reordering these blocks changes the request's element order.
            if (TransTypeReq == "BillQueryRq" || TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement LinkedTxnsElement = MyRequestXML.CreateElement("IncludeLinkedTxns");
                InvoiceQueryRqElement.AppendChild(LinkedTxnsElement).InnerText = "1";
                XmlElement OwnerIDElement = MyRequestXML.CreateElement("OwnerID");
                InvoiceQueryRqElement.AppendChild(OwnerIDElement).InnerText = "0";
            }
            if (TransTypeReq == "BuildAssemblyQueryRq")
            {
                XmlElement OwnerIDElement = MyRequestXML.CreateElement("OwnerID");
                InvoiceQueryRqElement.AppendChild(OwnerIDElement).InnerText = "0";
            }
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement LinkedTxnsElement = MyRequestXML.CreateElement("IncludeLinkedTxns");
                InvoiceQueryRqElement.AppendChild(LinkedTxnsElement).InnerText = "1";
                XmlElement OwnerIDElement = MyRequestXML.CreateElement("OwnerID");
                InvoiceQueryRqElement.AppendChild(OwnerIDElement).InnerText = "0";
            }
            // Vendor credits get linked transactions but no OwnerID.
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement LinkedTxnsElement = MyRequestXML.CreateElement("IncludeLinkedTxns");
                InvoiceQueryRqElement.AppendChild(LinkedTxnsElement).InnerText = "1";
            }

            // OuterXml produces the whole document as one unindented string, and that string is
            // what is sent.
            string strPrettyPrintInputXML = MyRequestXML.OuterXml;

            string input = strPrettyPrintInputXML;

            string output = string.Empty, ticket = string.Empty;

            // In desktop mode, any current session is ended and a new one is opened on QBFileName.
            // A stored ticket that can no longer be ended is ignored; a failure to open the file
            // reaches the caller.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            // This call sits outside the try below, so a failure here propagates and nothing is
            // logged.
            output = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, input);
            // Everything from here on only logs and reports; any exception ends that work silently
            // and the response is still returned.
            try
            {
                string DesktopPath = CommonUtilities.GetInstance().logDirectoryPath;
                // The file names are fixed, so every call overwrites the previous request log.
                MyRequestXML.Save(DesktopPath + "\\" + "ExportRequest.xml");
                if (output != string.Empty)
                {
                    XmlDocument MyRequestXML1 = new XmlDocument();
                    // Response text that is not well-formed XML throws here, which also skips the
                    // status handling below.
                    MyRequestXML1.LoadXml(output);
                    MyRequestXML1.Save(DesktopPath + "\\" + "ExportResponse.xml");
                }
                string fileName = string.Empty;

                string messageBoxTitle = string.Empty;
                if (output != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(output);                    
                    // Replace turns the request name into the response name, e.g. "InvoiceQueryRq"
                    // becomes "InvoiceQueryRs", matching the response element under QBXMLMsgsRs.
                    foreach (XmlNode oNodeList in responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        // A response element without statusSeverity throws here, and the outer
                        // catch then drops the remaining nodes.
                        string strStatusSeverity = oNodeList.Attributes["statusSeverity"].Value.ToString();
                        if (strStatusSeverity == "Info" || strStatusSeverity == "Error" || strStatusSeverity == "Warn")
                        {
                            messageBoxTitle = string.Empty;
                            try
                            {
                                oNodeList.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            fileName = oNodeList.Attributes["statusMessage"].Value.ToString();
                            // A message that does not contain "Status OK" is wrapped in an error
                            // heading. An OK message becomes an empty string, which still adds a
                            // blank line to sb.
                            if (!fileName.Contains("Status OK"))
                            {
                                fileName = "\nThe Export Error is : ";
                                fileName += "\n ";
                                fileName += oNodeList.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                                fileName = string.Empty;
                            // sb belongs to the singleton and keeps growing across calls, so
                            // whoever reads it sees messages from every query since it was last
                            // cleared.
                            CommonUtilities.GetInstance().sb.AppendLine(fileName.ToString());
                        }
                    }
                }
            }
            catch { }
            // The response is returned even when it is empty or when logging failed.
            return output;
        }
        /// <summary>
        /// Same flow as the other overload, but ToModifiedDate is filled from ToDate. The
        /// IncludeLineItems and OwnerID rules differ slightly, as noted below.
        /// </summary>
        public static string ModifiedGetListFromQuickBook(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            //This XML will have request that is going to be sent to
            //QuickBooks
            XmlDocument MyRequestXML = new XmlDocument();
            MyRequestXML.AppendChild(MyRequestXML.CreateXmlDeclaration("1.0", null, null));
            MyRequestXML.AppendChild(MyRequestXML.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement QBXMLMyElement = MyRequestXML.CreateElement("QBXML");
            MyRequestXML.AppendChild(QBXMLMyElement);

            //Create QBXMLMsgsRq node
            XmlElement MyElement = MyRequestXML.CreateElement("QBXMLMsgsRq");
            QBXMLMyElement.AppendChild(MyElement);
            MyElement.SetAttribute("onError", "stopOnError");
            XmlElement InvoiceQueryRqElement = MyRequestXML.CreateElement(TransTypeReq);
            MyElement.AppendChild(InvoiceQueryRqElement);
            InvoiceQueryRqElement.SetAttribute("requestID", "1");

            XmlElement ModifiedDateRangeFilterElement = MyRequestXML.CreateElement("ModifiedDateRangeFilter");
            InvoiceQueryRqElement.AppendChild(ModifiedDateRangeFilterElement);


            TimeZone myTimeZone = TimeZone.CurrentTimeZone;
            // The same offset-to-suffix conversion as above: a negative offset keeps its "-", and
            // zero or positive gets "+" with the seconds removed.
            TimeSpan utcOffset = (TimeSpan)myTimeZone.GetUtcOffset(FromDate); string HndlTME = ""; string fmdt = FromDate.ToString("yyyy-MM-ddTHH:mm:ss");
            if ((!utcOffset.ToString().Contains("-")) && (!utcOffset.ToString().Contains("+"))) { HndlTME = "+" + utcOffset.ToString().Substring(0, utcOffset.ToString().Length - 3); }
            else if (utcOffset.ToString().Contains("-")) HndlTME = utcOffset.ToString().Substring(0, utcOffset.ToString().Length - 3);
            else if (utcOffset.ToString().Contains("+")) HndlTME = "+" + utcOffset.ToString().Substring(0, utcOffset.ToString().Length - 3);

            XmlElement FromModifiedDateElement = MyRequestXML.CreateElement("FromModifiedDate");
            ModifiedDateRangeFilterElement.AppendChild(FromModifiedDateElement).InnerText = fmdt + HndlTME.ToString();

            // The end bound's offset is computed at ToDate itself. A range spanning a daylight
            // saving change can therefore carry two different suffixes, such as "-05:00" on
            // FromModifiedDate and "-04:00" on ToModifiedDate.
            TimeSpan utcOffsetToDate = myTimeZone.GetUtcOffset(ToDate); string HndlTMEToDate = ""; string fmToDt = ToDate.ToString("yyyy-MM-ddTHH:mm:ss");
            if ((!utcOffsetToDate.ToString().Contains("-")) && (!utcOffsetToDate.ToString().Contains("+"))) { HndlTMEToDate = "+" + utcOffsetToDate.ToString().Substring(0, utcOffsetToDate.ToString().Length - 3); }
            else if (utcOffsetToDate.ToString().Contains("-")) HndlTMEToDate = utcOffsetToDate.ToString().Substring(0, utcOffsetToDate.ToString().Length - 3);
            else if (utcOffsetToDate.ToString().Contains("+")) HndlTMEToDate = "+" + utcOffsetToDate.ToString().Substring(0, utcOffsetToDate.ToString().Length - 3);

            XmlElement ToModifiedDateElement = MyRequestXML.CreateElement("ToModifiedDate");
            // Both bounds are local times with their own offsets.
            ModifiedDateRangeFilterElement.AppendChild(ToModifiedDateElement).InnerText = fmToDt + HndlTMEToDate.ToString();
            // In this overload only time tracking queries skip IncludeLineItems. Build assembly,
            // vehicle mileage and item group queries therefore ask for line items here.
            if (TransTypeReq != "TimeTrackingQueryRq")
            {
                XmlElement IncludeLineItemsElement = MyRequestXML.CreateElement("IncludeLineItems");
                InvoiceQueryRqElement.AppendChild(IncludeLineItemsElement).InnerText = "1";
            }
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                XmlElement OwnerIDElement = MyRequestXML.CreateElement("OwnerID");
                InvoiceQueryRqElement.AppendChild(OwnerIDElement).InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                XmlElement OwnerIDElement = MyRequestXML.CreateElement("OwnerID");
                InvoiceQueryRqElement.AppendChild(OwnerIDElement).InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                XmlElement OwnerIDElement = MyRequestXML.CreateElement("OwnerID");
                InvoiceQueryRqElement.AppendChild(OwnerIDElement).InnerText = "0";
            }
            // Unlike the other overload, this list includes ItemGroupQueryRq and omits
            // CreditMemoQueryRq, and no block adds OwnerID for BuildAssemblyQueryRq.
            if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "BillPaymentCreditCardQueryRq" || TransTypeReq == "CreditCardChargeQueryRq" || TransTypeReq == "CreditCardCreditQueryRq" || TransTypeReq == "CheckQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "EstimateQueryRq" || TransTypeReq == "SalesReceiptQueryRq" || TransTypeReq == "ItemGroupQueryRq")
            {
                XmlElement OwnerIDElement = MyRequestXML.CreateElement("OwnerID");
                InvoiceQueryRqElement.AppendChild(OwnerIDElement).InnerText = "0";
            }
            // Append order again gives IncludeLineItems, IncludeLinkedTxns, then OwnerID.
            if (TransTypeReq == "BillQueryRq" || TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement LinkedTxnsElement = MyRequestXML.CreateElement("IncludeLinkedTxns");
                InvoiceQueryRqElement.AppendChild(LinkedTxnsElement).InnerText = "1";
                XmlElement OwnerIDElement = MyRequestXML.CreateElement("OwnerID");
                InvoiceQueryRqElement.AppendChild(OwnerIDElement).InnerText = "0";
            }
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement LinkedTxnsElement = MyRequestXML.CreateElement("IncludeLinkedTxns");
                InvoiceQueryRqElement.AppendChild(LinkedTxnsElement).InnerText = "1";
                XmlElement OwnerIDElement = MyRequestXML.CreateElement("OwnerID");
                InvoiceQueryRqElement.AppendChild(OwnerIDElement).InnerText = "0";
            }
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement LinkedTxnsElement = MyRequestXML.CreateElement("IncludeLinkedTxns");
                InvoiceQueryRqElement.AppendChild(LinkedTxnsElement).InnerText = "1";
            }
            string strPrettyPrintInputXML = MyRequestXML.OuterXml;

            string input = strPrettyPrintInputXML;

            string output = string.Empty, ticket = string.Empty;

            // Session handling is the same as in the other overload.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = ticket;
            }
            else
            {
                ticket = CommonUtilities.GetInstance().ticketvalue;
            }
            // As in the other overload, failures from ProcessRequest are not caught here.
            output = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, input);


            try
            {
                string DesktopPath = CommonUtilities.GetInstance().logDirectoryPath;
                // The fixed request and response log files are shared with the other overload, so
                // whichever call runs last leaves its files.
                MyRequestXML.Save(DesktopPath + "\\" + "ExportRequest.xml");
                if (output != string.Empty)
                {
                    XmlDocument MyRequestXML1 = new XmlDocument();
                    MyRequestXML1.LoadXml(output);
                    MyRequestXML1.Save(DesktopPath + "\\" + "ExportResponse.xml");
                }
                string fileName = string.Empty;

                string messageBoxTitle = string.Empty;
                if (output != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(output);
                    // The response node is located by swapping "Rq" for "Rs" in the request name.
                    foreach (XmlNode oNodeList in responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        // A missing statusSeverity attribute throws, and the outer catch ends
                        // processing of any later nodes.
                        string strStatusSeverity = oNodeList.Attributes["statusSeverity"].Value.ToString();
                        if (strStatusSeverity == "Info" || strStatusSeverity == "Error" || strStatusSeverity == "Warn")
                        {
                            messageBoxTitle = string.Empty;
                            try
                            {
                                oNodeList.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            fileName = oNodeList.Attributes["statusMessage"].Value.ToString();
                            // Non-OK messages get the error heading; OK ones become an empty line
                            // in sb.
                            if (!fileName.Contains("Status OK"))
                            {
                                fileName = "\nThe Export Error is : ";
                                fileName += "\n ";
                                fileName += oNodeList.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                                fileName = string.Empty;
                            CommonUtilities.GetInstance().sb.AppendLine(fileName.ToString());
                        }
                    }
                }
            }
            catch { }
            // The raw response is returned regardless of what logging or status parsing did.
            return output;
        }
    }
}
