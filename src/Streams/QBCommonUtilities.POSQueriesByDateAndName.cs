/*
 * Builds QuickBooks POS qbposxml query requests filtered by modification time, transaction date,
 * clock-in time, company name, purchase order number range or first and last name, sends each
 * through the shared POS request processor, and returns the raw response XML. All four
 * GetListFromQuickBookPOSByDate overloads follow the same sequence: build the request document,
 * choose a session ticket, send, write the request and response to fixed files in the log
 * directory, then append per-response status text to the shared CommonUtilities string builder.
 * Session state lives on the CommonUtilities singleton (QBSessionTicket, ticketvalue), and the
 * static rdbQBPOSbutton flag on TransactionImporter decides whether a new session is opened or an
 * existing ticket is reused. The request is sent before any logging, so a send failure reaches the
 * caller, while logging and status parsing failures are swallowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DataProcessingBlocks;
using TransactionImporter;
namespace Streams
{
    public partial class QBCommonUtilities
    {
        /// <summary>
        /// Forms the Request XML for export and sends it
        /// </summary>
        /// <param name="TransTypeReq"> The object name </param>
        /// <returns>Response XML</returns>
        #region Public Methods
        public static string GetListFromQuickBookPOSByDate(string TransTypeReq, string QBFileName, DateTime FromDate, string ToDate, List<string> companyName, string fromRef, string toRef)
        {
            // Builds the skeleton QBPOSXML > QBPOSXMLMsgsRq > TransTypeReq that every overload
            // shares. TransTypeReq becomes an element name, so it must be a valid query name such
            // as VoucherQueryRq. Its Rq suffix is later turned into Rs to locate the response.
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The version in the processing instruction comes from SuportedVersion on the shared
            // singleton, so every request declares whatever version is configured there.
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbposxml", "version=\"" +
                                       CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = requestXmlDoc.CreateElement("QBPOSXML");
            requestXmlDoc.AppendChild(outer);
            XmlElement inner = requestXmlDoc.CreateElement("QBPOSXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            XmlElement query = requestXmlDoc.CreateElement(TransTypeReq);
            inner.AppendChild(query);
            // The requestID is fixed at "1". Responses are matched below by element name, not by
            // this id.
            query.SetAttribute("requestID", "1");
            XmlElement childOwnerID = requestXmlDoc.CreateElement("OwnerID");
            query.AppendChild(childOwnerID).InnerText = "0";
            //List used for company name filter
            List<string> company = new List<string>();
            
            // Collects the requested company names. An entry equal to "All" (case-sensitive)
            // clears the names already gathered and ends the loop, so {"A", "All", "B"} produces
            // no company filter at all. A null companyName list throws here, before anything is
            // sent.
            foreach (string dItems in companyName)
            {
                if (dItems.ToString() == "All")
                {
                    company.Clear();
                    break;
                }
                else
                    company.Add(dItems);
            }
            //End
            //Company Name filter option
            if (company.Count > 0)
            {

                // Only voucher and purchase order queries get a company filter; for every other
                // type the names gathered above are ignored.
                if (TransTypeReq == "VoucherQueryRq"||TransTypeReq=="PurchaseOrderQueryRq")
                {

                    //Only the first value of companyname is used for filter-if more than one value is present in the list
                    foreach (string dItems in company)
                    {

                        // Each pass would build a fresh CompanyNameFilter holding an Equal
                        // MatchStringCriterion followed by the CompanyName, in that child order.
                        XmlElement companynamefilter = requestXmlDoc.CreateElement("CompanyNameFilter");

                        XmlElement equalcopmany = requestXmlDoc.CreateElement("MatchStringCriterion");
                        equalcopmany.InnerText = "Equal";
                        companynamefilter.AppendChild(equalcopmany);

                        XmlElement nameCopmany = requestXmlDoc.CreateElement("CompanyName");
                        nameCopmany.InnerText = dItems.ToString();
                        companynamefilter.AppendChild(nameCopmany);

                        // Appended after OwnerID and before the time filter, so the query's
                        // children run OwnerID, CompanyNameFilter, TimeModifiedFilter,
                        // PurchaseOrderNumberRangeFilter.
                        query.AppendChild(companynamefilter);
                        break;
                    }
                }
            }
            //End

            XmlElement childModifiedTime = requestXmlDoc.CreateElement("TimeModifiedFilter");

            // MatchNumericCriterion Equal with a single TimeModified value asks for records
            // modified at exactly FromDate, to the second. This is not a range.
            XmlElement modifiedTimeValue = requestXmlDoc.CreateElement("MatchNumericCriterion");
            childModifiedTime.AppendChild(modifiedTimeValue).InnerText = "Equal";
            XmlElement modifiedTime = requestXmlDoc.CreateElement("TimeModified");
            // The UTC offset is taken at FromDate itself, so a daylight saving difference between
            // now and FromDate is reflected. TimeSpan text is [-]hh:mm:ss, and cutting the last
            // three characters drops the seconds.
            var loffset = TimeZone.CurrentTimeZone.GetUtcOffset(FromDate);
            string timezone11 = string.Empty;
            // A non-negative offset has no sign in TimeSpan text, so a '+' is added: 05:30:00
            // becomes +05:30 and 00:00:00 becomes +00:00. A negative offset such as -05:00:00
            // keeps its sign and becomes -05:00.
            if (!loffset.ToString().Contains("-") && !loffset.ToString().Contains("+"))
            {
                timezone11 = "+" + loffset.ToString().Substring(0, loffset.ToString().Length - 3);
            }
            else if (loffset.ToString().Contains("-"))
            {
                timezone11 = loffset.ToString().Substring(0, loffset.ToString().Length - 3);
            }
            else if (loffset.ToString().Contains("+"))
            {
                timezone11 = "+" + loffset.ToString().Substring(0, loffset.ToString().Length - 3);
            }
            // Local wall-clock time is followed by the offset. For example, a FromDate at 14:05:00
            // in a +05:30 zone ends in T14:05:00+05:30.
            childModifiedTime.AppendChild(modifiedTime).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + timezone11.ToString();
            query.AppendChild(childModifiedTime);

            if (TransTypeReq == "VoucherQueryRq"||TransTypeReq=="PurchaseOrderQueryRq")
             {
                // For these two query types the number range is added even when fromRef and toRef
                // are empty; both values are written exactly as given.
                XmlElement refFileter = requestXmlDoc.CreateElement("PurchaseOrderNumberRangeFilter");
                query.AppendChild(refFileter);

                XmlElement frompurref = requestXmlDoc.CreateElement("FromPurchaseOrderNumber");
                refFileter.AppendChild(frompurref).InnerText = fromRef;

                XmlElement topurref = requestXmlDoc.CreateElement("ToPurchaseOrderNumber");
                refFileter.AppendChild(topurref).InnerText = toRef;
             }

            // The request text is fixed here, before the session is chosen. The same document is
            // written to the log only after the send.
            string inputXML1 = requestXmlDoc.OuterXml;
            string ResponseString = string.Empty;
            string SessionID = string.Empty;
            // In this mode the session held in QBSessionTicket is closed and a new one is opened
            // on QBFileName for every request. A stored ticket that can no longer be ended is
            // ignored; a failure to open the session reaches the caller.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                SessionID = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = SessionID;
            }
            else
            {               
                // With the flag off, nothing is opened or closed here, so ticketvalue must already
                // hold a ticket the processor accepts.
                SessionID = CommonUtilities.GetInstance().ticketvalue;
            }
           
            // ProcessRequest is outside the try below, so a send failure propagates to the caller
            // and nothing is logged.
            ResponseString = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(SessionID, inputXML1);
            // Everything from here on is best-effort. Any exception, whether from saving to the
            // log directory, loading a malformed response or reading a missing attribute, is
            // swallowed by the empty catch, and the response is still returned. Because one try
            // covers both steps, a failed request save also skips the status scan.
            try
            {
                string parentPath = CommonUtilities.GetInstance().logDirectoryPath;
                // ExportRequest.xml and ExportResponse.xml have fixed names, so each call of any
                // overload overwrites the files left by the previous call.
                requestXmlDoc.Save(parentPath + "\\ExportRequest.xml");

                // An empty response skips the response log, but the request log above has already
                // been written.
                if (ResponseString != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(ResponseString);
                    responseXmlDoc.Save(parentPath + "\\ExportResponse.xml");
                }
                #region Remove Success Status
                string exportErrorMessage = string.Empty;
                string exportStatusMessage = string.Empty;
                if (ResponseString != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(ResponseString);
                    // Responses are found by swapping Rq for Rs in the request name.
                    // VoucherQueryRq, for example, gives /QBPOSXML/QBPOSXMLMsgsRs/VoucherQueryRs;
                    // no other element under the message set is examined.
                    XmlNodeList responseNodeList = responseXmlDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (XmlNode responseNode in responseNodeList)
                    {
                        // A response node without statusSeverity throws here, and the outer catch
                        // then abandons any remaining nodes.
                        string StatusSeverity = responseNode.Attributes["statusSeverity"].Value.ToString();
                        // Only these three severities are reported; a node with any other severity
                        // adds nothing to sb.
                        if (StatusSeverity == "Info" || StatusSeverity == "Error" || StatusSeverity == "Warn")
                        {
                            exportStatusMessage = string.Empty;
                            try
                            {
                                string requestID = responseNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            exportErrorMessage = responseNode.Attributes["statusMessage"].Value.ToString();
                            // A message containing Status OK appends an empty line to sb. Any
                            // other message is appended as a newline, the heading, another newline
                            // and a space, then the raw statusMessage.
                            if (!exportErrorMessage.Contains("Status OK"))
                            {
                                exportErrorMessage = "\nThe Export Error is : ";
                                exportErrorMessage += "\n ";
                                exportErrorMessage += responseNode.Attributes["statusMessage"].Value.ToString();

                            }
                            else
                            {
                                exportErrorMessage = string.Empty;
                            }
                            // sb lives on the shared singleton and accumulates across calls; the
                            // shown code only appends to it and never clears it.
                            CommonUtilities.GetInstance().sb.AppendLine(exportErrorMessage.ToString());
                        }
                    }
                    #endregion
                }
            }
           catch { }
            // Returns the raw response even when logging or status parsing failed. Callers receive
            // string.Empty only if the processor itself returned it.
            return ResponseString;

        }
        /// <summary>
        /// Builds a range query between FromDate and ToDate. The six transaction types get a
        /// date-only TxnDateRangeFilter and all others a TimeModifiedRangeFilter with offsets,
        /// alongside the company and purchase order number filters of the overload above.
        /// </summary>
        public static string GetListFromQuickBookPOSByDate(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, List<string> companyName, string fromRef, string toRef)
        {
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbposxml", "version=\"" +
                                       CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = requestXmlDoc.CreateElement("QBPOSXML");
            requestXmlDoc.AppendChild(outer);
            XmlElement inner = requestXmlDoc.CreateElement("QBPOSXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            XmlElement query = requestXmlDoc.CreateElement(TransTypeReq);
            inner.AppendChild(query);
            query.SetAttribute("requestID", "1");
            XmlElement childOwnerID = requestXmlDoc.CreateElement("OwnerID");
            query.AppendChild(childOwnerID).InnerText = "0";
            List<string> company = new List<string>();

            // Same "All" rule as the first overload: an "All" entry discards every name and
            // disables the company filter.
            foreach (string dItems in companyName)
            {
                if (dItems.ToString() == "All")
                {
                    company.Clear();
                    break;
                }
                else
                    company.Add(dItems);
            }

            if (company.Count > 0)
            {
                // The company filter is again limited to voucher and purchase order queries, and
                // only its first name is used.
                if (TransTypeReq == "VoucherQueryRq" || TransTypeReq == "PurchaseOrderQueryRq")
                {
                    foreach (string dItems in company)
                    {
                        XmlElement companynamefilter = requestXmlDoc.CreateElement("CompanyNameFilter");

                        XmlElement equalcopmany = requestXmlDoc.CreateElement("MatchStringCriterion");
                        equalcopmany.InnerText = "Equal";
                        companynamefilter.AppendChild(equalcopmany);

                        XmlElement nameCopmany = requestXmlDoc.CreateElement("CompanyName");
                        nameCopmany.InnerText = dItems.ToString();
                        companynamefilter.AppendChild(nameCopmany);

                        query.AppendChild(companynamefilter);
                        break;
                    }
                }
            }

            // These six transaction types are filtered by date only. yyyy-MM-dd drops the time of
            // day, so FromDate at 00:10 or at 23:30 on the same day yields the same FromTxnDate,
            // and no offset is sent.
            if ((TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "SalesReceiptQueryRq" || TransTypeReq == "VoucherQueryRq" || TransTypeReq == "InventoryCostAdjustmentQueryRq" || TransTypeReq == "InventoryQtyAdjustmentQueryRq"))
            {

                XmlElement childOrderByDateRange = requestXmlDoc.CreateElement("TxnDateRangeFilter");
                query.AppendChild(childOrderByDateRange);
                XmlElement childOrder1ByDateRange = requestXmlDoc.CreateElement("FromTxnDate");
                childOrderByDateRange.AppendChild(childOrder1ByDateRange).InnerText = FromDate.ToString("yyyy-MM-dd");
                XmlElement childOrder2ByDateRange = requestXmlDoc.CreateElement("ToTxnDate");
                childOrderByDateRange.AppendChild(childOrder2ByDateRange).InnerText = ToDate.ToString("yyyy-MM-dd");
            }
            else
            {
                // Every other type gets a TimeModifiedRangeFilter. Here childOrderByDateRange
                // holds FromTimeModified and childOrder1ByDateRange holds the range filter itself.
                XmlElement childOrderByDateRange = requestXmlDoc.CreateElement("FromTimeModified");
                TimeZone localZone = TimeZone.CurrentTimeZone;
                var loffset = localZone.GetUtcOffset(FromDate);
                string timezone11 = string.Empty;
                // Same sign rule as the first overload: 05:30:00 becomes +05:30 and -05:00:00
                // becomes -05:00.
                if (!loffset.ToString().Contains("-") && !loffset.ToString().Contains("+"))
                {
                    timezone11 = "+" + loffset.ToString().Substring(0, loffset.ToString().Length - 3);
                }
                else if (loffset.ToString().Contains("-"))
                {
                    timezone11 = loffset.ToString().Substring(0, loffset.ToString().Length - 3);
                }
                else if (loffset.ToString().Contains("+"))
                {
                    timezone11 = "+" + loffset.ToString().Substring(0, loffset.ToString().Length - 3);
                }

                XmlElement childOrder1ByDateRange = requestXmlDoc.CreateElement("TimeModifiedRangeFilter");
                childOrder1ByDateRange.AppendChild(childOrderByDateRange).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + timezone11.ToString();

                // ToDate gets its own offset, so a range that spans a daylight saving change can
                // carry +01:00 on one end and +02:00 on the other.
                var offset = localZone.GetUtcOffset(ToDate);
                string timezone12 = string.Empty;
                if (!offset.ToString().Contains("-") && !offset.ToString().Contains("+"))
                {
                    timezone12 = "+" + offset.ToString().Substring(0, offset.ToString().Length - 3);
                }
                else if (offset.ToString().Contains("-"))
                {
                    timezone12 = offset.ToString().Substring(0, offset.ToString().Length - 3);
                }
                else if (offset.ToString().Contains("+"))
                {
                    timezone12 = "+" + offset.ToString().Substring(0, offset.ToString().Length - 3);
                }
                XmlElement childOrder2ByDateRange = requestXmlDoc.CreateElement("ToTimeModified");
                childOrder1ByDateRange.AppendChild(childOrder2ByDateRange).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + timezone12.ToString();
                // The range filter is attached to the query only after both bounds are filled, so
                // it follows the company filter.
                query.AppendChild(childOrder1ByDateRange);
            }


            // The purchase order number range comes after the date filter, giving the order
            // OwnerID, CompanyNameFilter, date filter, PurchaseOrderNumberRangeFilter.
            if (TransTypeReq == "VoucherQueryRq" || TransTypeReq == "PurchaseOrderQueryRq")
            {
                XmlElement refFileter = requestXmlDoc.CreateElement("PurchaseOrderNumberRangeFilter");
                query.AppendChild(refFileter);

                XmlElement frompurref = requestXmlDoc.CreateElement("FromPurchaseOrderNumber");
                refFileter.AppendChild(frompurref).InnerText = fromRef;

                XmlElement topurref = requestXmlDoc.CreateElement("ToPurchaseOrderNumber");
                refFileter.AppendChild(topurref).InnerText = toRef;
            }

            string inputXML1 = requestXmlDoc.OuterXml;
            string ResponseString = string.Empty;
            string SessionID = string.Empty;

            // The session rules match the first overload: a fresh session is opened, or the open
            // ticket is reused.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                SessionID = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = SessionID;
            }
            else
            {
                SessionID = CommonUtilities.GetInstance().ticketvalue;
            }

            // As in the first overload, the send happens outside the try, so its failures reach
            // the caller while the logging below is best-effort.
            ResponseString = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(SessionID, inputXML1);
            try
            {
                string parentPath = CommonUtilities.GetInstance().logDirectoryPath;
                // This overwrites the same fixed request and response log files used by the other
                // overloads.
                requestXmlDoc.Save(parentPath + "\\ExportRequest.xml");

                if (ResponseString != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(ResponseString);
                    responseXmlDoc.Save(parentPath + "\\ExportResponse.xml");
                }
                #region Remove Success Status
                string exportErrorMessage = string.Empty;
                string exportStatusMessage = string.Empty;
                if (ResponseString != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(ResponseString);
                    // The same Rq-to-Rs swap locates the response elements; a missing
                    // statusSeverity aborts the scan through the outer catch.
                    XmlNodeList responseNodeList = responseXmlDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (XmlNode responseNode in responseNodeList)
                    {
                        string StatusSeverity = responseNode.Attributes["statusSeverity"].Value.ToString();
                        if (StatusSeverity == "Info" || StatusSeverity == "Error" || StatusSeverity == "Warn")
                        {
                            exportStatusMessage = string.Empty;
                            try
                            {
                                string requestID = responseNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            exportErrorMessage = responseNode.Attributes["statusMessage"].Value.ToString();
                            // Status OK messages add a blank line to sb; others get the heading
                            // with a leading newline, as in the first overload.
                            if (!exportErrorMessage.Contains("Status OK"))
                            {
                                exportErrorMessage = "\nThe Export Error is : ";
                                exportErrorMessage += "\n ";
                                exportErrorMessage += responseNode.Attributes["statusMessage"].Value.ToString();

                            }
                            else
                            {
                                exportErrorMessage = string.Empty;
                            }
                            CommonUtilities.GetInstance().sb.AppendLine(exportErrorMessage.ToString());
                        }
                    }
                    #endregion
                }
            }
            catch { }
            // The response is returned whether or not the status scan completed.
            return ResponseString;

        }
        /// <summary>
        /// Forms the Request XML for export and sends it
        /// </summary>
        /// <param name="TransTypeReq"> The object name </param>
        /// <returns>Response XML</returns>
       
        public static string GetListFromQuickBookPOSByDate(string TransTypeReq, string QBFileName, DateTime FromDate, string ToDate, List<string> firstNameList, List<string> lastNameList)
        {
            // Queries by exact modification time like the first overload, and adds first and last
            // name filters for customer, employee and time entry queries instead of company or
            // number filters.
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbposxml", "version=\"" +
                                        CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = requestXmlDoc.CreateElement("QBPOSXML");
            requestXmlDoc.AppendChild(outer);
            XmlElement inner = requestXmlDoc.CreateElement("QBPOSXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            XmlElement query = requestXmlDoc.CreateElement(TransTypeReq);
            inner.AppendChild(query);
            query.SetAttribute("requestID", "1");
            XmlElement childOwnerID = requestXmlDoc.CreateElement("OwnerID");
            query.AppendChild(childOwnerID).InnerText = "0";
            XmlElement childModifiedTime = requestXmlDoc.CreateElement("TimeModifiedFilter");

            // An Equal match against FromDate with its local offset, built exactly as in the first
            // overload.
            XmlElement modifiedTimeValue = requestXmlDoc.CreateElement("MatchNumericCriterion");
            childModifiedTime.AppendChild(modifiedTimeValue).InnerText = "Equal";
            XmlElement modifiedTime = requestXmlDoc.CreateElement("TimeModified");
            var loffset = TimeZone.CurrentTimeZone.GetUtcOffset(FromDate);
            string timezone11 = string.Empty;
            if (!loffset.ToString().Contains("-") && !loffset.ToString().Contains("+"))
            {
                timezone11 = "+" + loffset.ToString().Substring(0, loffset.ToString().Length - 3);
            }
            else if (loffset.ToString().Contains("-"))
            {
                timezone11 = loffset.ToString().Substring(0, loffset.ToString().Length - 3);
            }
            else if (loffset.ToString().Contains("+"))
            {
                timezone11 = "+" + loffset.ToString().Substring(0, loffset.ToString().Length - 3);
            }
            childModifiedTime.AppendChild(modifiedTime).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + timezone11.ToString();
            query.AppendChild(childModifiedTime);
            // Name filters are added only for these three types and only when both lists are
            // non-empty; if either list is empty, neither filter is sent. A null list throws here.
            if (TransTypeReq == "CustomerQueryRq" || TransTypeReq == "EmployeeQueryRq" || TransTypeReq == "TimeEntryQueryRq")
            {
                if (firstNameList.Count != 0 && lastNameList.Count != 0)
                {
                    XmlElement chidnameFilter = requestXmlDoc.CreateElement("FirstNameFilter");

                    XmlElement maxStringCriteria = requestXmlDoc.CreateElement("MatchStringCriterion");
                    maxStringCriteria.InnerText = "Equal";
                    chidnameFilter.AppendChild(maxStringCriteria);
                    // Each name becomes another FirstName child of the single FirstNameFilter.
                    // Appending chidnameFilter inside the loop moves that same node to the end of
                    // the query each time, so it appears once: {"Ann", "Bo"} gives one filter
                    // holding two FirstName elements.
                    foreach (string fName in firstNameList)
                    {
                        XmlElement nameInchidnameFilter = requestXmlDoc.CreateElement("FirstName");
                        nameInchidnameFilter.InnerText = fName;
                        chidnameFilter.AppendChild(nameInchidnameFilter);

                        query.AppendChild(chidnameFilter);
                    }
                    // LastNameFilter is built after FirstNameFilter, so the query's children run
                    // OwnerID, TimeModifiedFilter, FirstNameFilter, LastNameFilter.
                    XmlElement childlastnameFilter = requestXmlDoc.CreateElement("LastNameFilter");

                    XmlElement maxStringCriterian = requestXmlDoc.CreateElement("MatchStringCriterion");
                    maxStringCriterian.InnerText = "Equal";
                    childlastnameFilter.AppendChild(maxStringCriterian);

                    // The same move-on-append behaviour applies here, so there is one
                    // LastNameFilter with one LastName child per entry.
                    foreach (string lName in lastNameList)
                    {
                        XmlElement nameInchidnameFilterOne = requestXmlDoc.CreateElement("LastName");
                        nameInchidnameFilterOne.InnerText = lName;
                        childlastnameFilter.AppendChild(nameInchidnameFilterOne);

                        query.AppendChild(childlastnameFilter);
                    }

                }
            }

            string inputXML1 = requestXmlDoc.OuterXml;
            string ResponseString = string.Empty;
            string SessionID = string.Empty;
            
            // The ticket opened here is stored on the singleton, so the next call of any overload
            // ends it before opening its own.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                SessionID = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = SessionID;
            }
            else
            {                
                SessionID = CommonUtilities.GetInstance().ticketvalue;
            }
            
            // Send failures propagate, as in the overloads above.
            ResponseString = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(SessionID, inputXML1);
            try
            {
                string parentPath = CommonUtilities.GetInstance().logDirectoryPath;
                // This overwrites the shared fixed-name request log.
                requestXmlDoc.Save(parentPath + "\\ExportRequest.xml");

                if (ResponseString != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(ResponseString);
                    responseXmlDoc.Save(parentPath + "\\ExportResponse.xml");
                }
                #region Remove Success Status
                string exportErrorMessage = string.Empty;
                string exportStatusMessage = string.Empty;
                if (ResponseString != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(ResponseString);
                    // A response is read only when its element name matches the request name with
                    // Rq turned into Rs.
                    XmlNodeList responseNodeList = responseXmlDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (XmlNode responseNode in responseNodeList)
                    {
                        string StatusSeverity = responseNode.Attributes["statusSeverity"].Value.ToString();
                        if (StatusSeverity == "Info" || StatusSeverity == "Error" || StatusSeverity == "Warn")
                        {
                            exportStatusMessage = string.Empty;
                            try
                            {
                                string requestID = responseNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            exportErrorMessage = responseNode.Attributes["statusMessage"].Value.ToString();
                            // Unlike the two overloads above, this heading has no leading newline:
                            // the text is "The Export Error is : ", then a newline, a space and
                            // the statusMessage.
                            if (!exportErrorMessage.Contains("Status OK"))
                            {
                                exportErrorMessage = "The Export Error is : ";
                                exportErrorMessage += "\n ";
                                exportErrorMessage += responseNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                exportErrorMessage = string.Empty;
                            }
                            CommonUtilities.GetInstance().sb.AppendLine(exportErrorMessage.ToString());
                        }
                    }
                    #endregion
                }
            }
            catch { }
            // The raw response is returned regardless of what the status scan found.
            return ResponseString;

        }
        /// <summary>
        /// Builds a range-only query with no name, company or number filters. The six transaction
        /// types are filtered by date, TimeEntryQueryRq by clock-in time, and all others by
        /// modification time.
        /// </summary>
        public static string GetListFromQuickBookPOSByDate(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbposxml", "version=\"" +
                                       CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = requestXmlDoc.CreateElement("QBPOSXML");
            requestXmlDoc.AppendChild(outer);
            XmlElement inner = requestXmlDoc.CreateElement("QBPOSXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            XmlElement query = requestXmlDoc.CreateElement(TransTypeReq);
            inner.AppendChild(query);
            query.SetAttribute("requestID", "1");
            XmlElement childOwnerID = requestXmlDoc.CreateElement("OwnerID");
            query.AppendChild(childOwnerID).InnerText = "0";

            // Both offsets are computed up front for every type, although the date-only branch
            // below does not use them.
            TimeZone localZone = TimeZone.CurrentTimeZone;
             var offset = localZone.GetUtcOffset(FromDate);
            string timezone11 =string.Empty;
            // For TimeEntryQueryRq a non-negative offset is written with '-', so 05:30:00 becomes
            // -05:30 and 00:00:00 becomes -00:00, while a negative offset such as -05:00:00 stays
            // -05:00. Other types use the '+' rule of the overloads above.
            if (TransTypeReq == "TimeEntryQueryRq")
            {
                if (!offset.ToString().Contains("-") && !offset.ToString().Contains("+"))
                {
                    timezone11 = "-" + offset.ToString().Substring(0, offset.ToString().Length - 3);
                }
                else if (offset.ToString().Contains("-"))
                {
                    timezone11 = offset.ToString().Substring(0, offset.ToString().Length - 3);
                }
                else if (offset.ToString().Contains("+"))
                {
                    timezone11 = "-" + offset.ToString().Substring(0, offset.ToString().Length - 3);
                }
            } 
            else {
            if (!offset.ToString().Contains("-") && !offset.ToString().Contains("+"))
            {
                timezone11 = "+" + offset.ToString().Substring(0, offset.ToString().Length - 3);
            }
            else if (offset.ToString().Contains("-"))
                {
                    timezone11 = offset.ToString().Substring(0, offset.ToString().Length - 3);
                }
                else if (offset.ToString().Contains("+"))
                {
                    timezone11 = "+" + offset.ToString().Substring(0, offset.ToString().Length - 3);
                }
            }
            // ToDate gets its own offset with the same per-type sign rule, so the two bounds can
            // differ across a daylight saving change.
            var offset1 = localZone.GetUtcOffset(ToDate);
            string timezone12 = string.Empty;
            if (TransTypeReq == "TimeEntryQueryRq")
            {
                if (!offset1.ToString().Contains("-") && !offset1.ToString().Contains("+"))
                {
                    timezone12 = "-" + offset1.ToString().Substring(0, offset1.ToString().Length - 3);
                }
                else if (offset1.ToString().Contains("-"))
                {
                    timezone12 = offset1.ToString().Substring(0, offset1.ToString().Length - 3);
                }
                else if (offset1.ToString().Contains("+"))
                {
                    timezone12 = "-" + offset1.ToString().Substring(0, offset1.ToString().Length - 3);
                }
            } 
            else {
            if (!offset1.ToString().Contains("-") && !offset1.ToString().Contains("+"))
            {
                    timezone12 = "+" + offset1.ToString().Substring(0, offset1.ToString().Length - 3);
            }
            else if (offset1.ToString().Contains("-"))
                {
                    timezone12 = offset1.ToString().Substring(0, offset1.ToString().Length - 3);
                }
                else if (offset1.ToString().Contains("+"))
                {
                    timezone12 = "+" + offset1.ToString().Substring(0, offset1.ToString().Length - 3);
                }
            }


            // This is the same six-type list as the DateTime overload above: the time of day and
            // the offsets are dropped, and only yyyy-MM-dd is sent.
            if ((TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "SalesReceiptQueryRq" || TransTypeReq == "VoucherQueryRq" || TransTypeReq == "InventoryCostAdjustmentQueryRq" || TransTypeReq == "InventoryQtyAdjustmentQueryRq"))
            {
                XmlElement childOrderByDateRange = requestXmlDoc.CreateElement("TxnDateRangeFilter");
                query.AppendChild(childOrderByDateRange);
                XmlElement childOrder1ByDateRange = requestXmlDoc.CreateElement("FromTxnDate");
                childOrderByDateRange.AppendChild(childOrder1ByDateRange).InnerText = FromDate.ToString("yyyy-MM-dd");
                XmlElement childOrder2ByDateRange = requestXmlDoc.CreateElement("ToTxnDate");
                childOrderByDateRange.AppendChild(childOrder2ByDateRange).InnerText = ToDate.ToString("yyyy-MM-dd");
            }
            else if (TransTypeReq == "TimeEntryQueryRq")
            {
                // Time entries are filtered on clock-in time, and both bounds carry the offsets
                // built by the TimeEntryQueryRq branches above.
                XmlElement childOrderByDateRange = requestXmlDoc.CreateElement("ClockInTimeRangeFilter");
                XmlElement childOrder1ByDateRange = requestXmlDoc.CreateElement("FromClockInTime");
                childOrderByDateRange.AppendChild(childOrder1ByDateRange).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + timezone11.ToString();
                XmlElement childOrder2ByDateRange = requestXmlDoc.CreateElement("ToClockInTime");
                childOrderByDateRange.AppendChild(childOrder2ByDateRange).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + timezone12.ToString();
                query.AppendChild(childOrderByDateRange);
            }
            else
            {
                // All remaining types use FromTimeModified and ToTimeModified inside
                // TimeModifiedRangeFilter, as the DateTime overload above does.
                XmlElement childOrderByDateRange = requestXmlDoc.CreateElement("FromTimeModified");
                XmlElement childOrder1ByDateRange = requestXmlDoc.CreateElement("TimeModifiedRangeFilter");
                childOrder1ByDateRange.AppendChild(childOrderByDateRange).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + timezone11.ToString();
                XmlElement childOrder2ByDateRange = requestXmlDoc.CreateElement("ToTimeModified");
                childOrder1ByDateRange.AppendChild(childOrder2ByDateRange).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + timezone12.ToString();
                query.AppendChild(childOrder1ByDateRange);
            }
            
            string inputXML1 = requestXmlDoc.OuterXml;
            string ResponseString = string.Empty;
            string SessionID = string.Empty;
            
            // The session is chosen by the same static flag: either a fresh session on QBFileName
            // whose ticket is stored, or the existing ticketvalue.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                SessionID = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = SessionID;
            }
            else
            {               
                SessionID = CommonUtilities.GetInstance().ticketvalue;
            }
            
            // This is the only call whose failure reaches the caller; everything after it is
            // best-effort.
            ResponseString = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(SessionID, inputXML1);
            try
            {
                string parentPath = CommonUtilities.GetInstance().logDirectoryPath;
                // This replaces the request log written by any earlier call.
                requestXmlDoc.Save(parentPath + "\\ExportRequest.xml");

                if (ResponseString != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(ResponseString);
                    responseXmlDoc.Save(parentPath + "\\ExportResponse.xml");
                }
                #region Remove Success Status
                string exportErrorMessage = string.Empty;
                string exportStatusMessage = string.Empty;
                if (ResponseString != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(ResponseString);
                    // Only elements named like the request with Rs in place of Rq are scanned for
                    // status.
                    XmlNodeList responseNodeList = responseXmlDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (XmlNode responseNode in responseNodeList)
                    {
                        string StatusSeverity = responseNode.Attributes["statusSeverity"].Value.ToString();
                        if (StatusSeverity == "Info" || StatusSeverity == "Error" || StatusSeverity == "Warn")
                        {
                            exportStatusMessage = string.Empty;
                            try
                            {
                                string requestID = responseNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            exportErrorMessage = responseNode.Attributes["statusMessage"].Value.ToString();
                            // Status OK adds a blank line; any other message adds the heading
                            // without a leading newline.
                            if (!exportErrorMessage.Contains("Status OK"))
                            {
                                exportErrorMessage = "The Export Error is : ";
                                exportErrorMessage += "\n ";
                                exportErrorMessage += responseNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                exportErrorMessage = string.Empty;
                            }
                            CommonUtilities.GetInstance().sb.AppendLine(exportErrorMessage.ToString());
                        }
                    }
                    #endregion
                }
            }
            catch { }
            // Returns the unmodified response text for the caller to parse.
            return ResponseString;

        }

        #endregion

    }
}
