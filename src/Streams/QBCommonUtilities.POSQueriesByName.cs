/*
 * Builds QBPOSXML query requests for a point-of-sale request processor, sends them over a session
 * and returns the raw response text. The four query methods build the same envelope: an XML
 * declaration, a version processing instruction, a message set that stops on error, and one
 * request element named by TransTypeReq. Each then adds filters chosen by the request type. The
 * customer lookup always sends CustomerQueryRq. Before sending, each method either reopens a
 * session on QBFileName or reuses a stored ticket, depending on the static QBPOS switch. The sales
 * filters first call GetCustomerListIdFromQBPOS, which sends its own customer query and so changes
 * the stored session ticket before the main request goes out. After sending, the four query
 * methods write the request and response to fixed files in the log directory and append status
 * messages to the shared string builder on the CommonUtilities instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using EDI.Constant;
using DataProcessingBlocks;
using System.Runtime.CompilerServices;

namespace Streams
{
    public partial class QBCommonUtilities
    {
        #region GenerateXML

        /// <summary>
        /// Builds and sends a sales query filtered by the customers of the first selected company
        /// and by transaction date. It returns the raw response text, or an empty string if the
        /// processor returned nothing or that company matches no customer.
        /// </summary>
        public static string GetSalesOrderFromQuickBookPOSByDate(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, List<string> companyName)
        {
            // The request is built as a DOM first; its OuterXml is what gets sent, and the same
            // document is later saved to the log directory.
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The version attribute comes from SuportedVersion on the shared CommonUtilities
            // instance, so every request built in this file carries the same version.
            doc.AppendChild(doc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBPOSXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBPOSXMLMsgsRq");
            outer.AppendChild(inner);
            // The message set asks the processor to stop on error; since the set holds a single
            // request element, this affects only that request.
            inner.SetAttribute("onError", "stopOnError");
            XmlElement oXmlMainELement = doc.CreateElement(TransTypeReq);
            inner.AppendChild(oXmlMainELement);
            // requestID is fixed at "1"; the response is later found by element name, not by this
            // id.
            oXmlMainELement.SetAttribute("requestID", "1");
            XmlElement OwnerID = doc.CreateElement("OwnerID");
            // OwnerID is set to "0" here, as in the other overloads except the date-filtered name
            // query.
            OwnerID.InnerText = "0";
            oXmlMainELement.AppendChild(OwnerID);

            // Entries are copied until one equals "All"; then the list is emptied, so an "All"
            // anywhere means no customer filter. Example: ["X","All","Y"] copies X, reaches All,
            // clears the list and sends no CustomerListID, while ["X","Y"] keeps both.
            List<string> lstCompanyName = new List<string>();
            foreach (string item in companyName)
            {
                if (item.ToString() == "All")
                {
                    lstCompanyName.Clear();
                    break;
                }
                else
                {
                    lstCompanyName.Add(item);
                }
            }
            if (lstCompanyName.Count > 0)
            {
                // Customer filters are added only for sales order and sales receipt queries; for
                // any other TransTypeReq the company list is ignored.
                if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
                {
                    foreach (string item in lstCompanyName)
                    {

                        // The lookup sends its own CustomerQueryRq before this request is sent, so
                        // in QBPOS mode it opens a session and stores its ticket, which the
                        // session block below then ends.
                        List<string> customerIds = GetCustomerListIdFromQBPOS(QBFileName, TransTypeReq, item.ToString());
                        if (customerIds.Count > 0)
                        {
                            foreach (string customerId in customerIds)
                            {
                                XmlElement oXmlNFilter = doc.CreateElement("CustomerListID");
                                oXmlNFilter.InnerText = customerId;
                                // Each matching ListID becomes a separate CustomerListID element
                                // directly under the request element, so a name that matches three
                                // customers yields three elements.
                                oXmlMainELement.AppendChild(oXmlNFilter);
                            }
                        }
                        else
                        {
                            // A name that matches no customer has no sales.
                            return string.Empty;
                        }
                        // The break stops after the first entry. Example: with ["X","Y"], only
                        // customers found for X are added and Y is never looked up.
                        break;
                    }
                }
            }
            // The date range is added only for the two sales query types; any other type is sent
            // with no date range and, since the company filter is skipped too, with nothing beyond
            // OwnerID.
            if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
            {
                XmlElement TimeModifiedRangeFilter = doc.CreateElement("TxnDateRangeFilter");
                oXmlMainELement.AppendChild(TimeModifiedRangeFilter);
                XmlElement FromTimeModified = doc.CreateElement("FromTxnDate");
                // Only the date part is sent, so the time of day in FromDate and ToDate has no
                // effect on the range.
                FromTimeModified.InnerText = FromDate.ToString("yyyy-MM-dd");
                TimeModifiedRangeFilter.AppendChild(FromTimeModified);
                XmlElement ToTimeModifiedRangeFilter = doc.CreateElement("ToTxnDate");
                ToTimeModifiedRangeFilter.InnerText = ToDate.ToString("yyyy-MM-dd");
                TimeModifiedRangeFilter.AppendChild(ToTimeModifiedRangeFilter);

            }
            // The text is taken once here; the same document is saved to ExportRequest.xml after
            // sending.
            string strXML = doc.OuterXml;
            string response = string.Empty;
            string strSessionTicket = string.Empty;

            // In QBPOS mode, the shared session is ended and a new one is opened on QBFileName for
            // every request. A stored ticket that can no longer be ended is ignored; a failure to
            // open the session reaches the caller.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch (Exception ex)
                {
                }
                strSessionTicket = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = strSessionTicket;
            }
            else
                strSessionTicket = CommonUtilities.GetInstance().ticketvalue;
            // This call is outside the try block below, so any exception it throws reaches the
            // caller and nothing is logged.
            response = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest
                                            (strSessionTicket, strXML);



            // Logging and status reading share one try block whose catch is empty; a failure at
            // any step skips the rest of it, but the response is still returned.
            try
            {
                string directoryPath = CommonUtilities.GetInstance().logDirectoryPath;
                // The file name is fixed, so each call overwrites the request saved by the
                // previous call of any method here that logs.
                doc.Save(directoryPath + "\\" + "ExportRequest" + ".xml");

                if (response != string.Empty)
                {
                    XmlDocument doc1 = new XmlDocument();
                    // The response is parsed and saved only when non-empty; a response that is not
                    // well-formed XML throws here and ends the logging step.
                    doc1.LoadXml(response);
                    doc1.Save(directoryPath + "\\" + "ExportResponse" + ".xml");
                }
                string strresponse = string.Empty;
                string statusSeverity = string.Empty;
                if (response != string.Empty)
                {
                    XmlDocument doc2 = new XmlDocument();
                    doc2.LoadXml(response);
                    // The response element name is derived by replacing "Rq" with "Rs":
                    // "SalesOrderQueryRq" becomes "SalesOrderQueryRs", giving the path
                    // /QBPOSXML/QBPOSXMLMsgsRs/SalesOrderQueryRs.
                    XmlNodeList Nodes = doc2.SelectNodes("/QBPOSXML/" + "QBPOSXMLMsgsRs" + "/" + TransTypeReq.Replace("Rq", "Rs"));

                    foreach (XmlNode tnode in Nodes)
                    {
                        // A node without statusSeverity throws here; the outer catch swallows it,
                        // so later nodes are not read.
                        statusSeverity = tnode.Attributes["statusSeverity"].Value.ToString();


                        // Only Info, Error and Warn severities are reported; a node with any other
                        // value adds nothing to the string builder.
                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            string requestID = string.Empty;
                            try
                            {

                                requestID = tnode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            strresponse = tnode.Attributes["statusMessage"].Value.ToString();
                            // Example: a statusMessage containing "Status OK" appends an empty
                            // line, while any other message is appended after "The Export Error is
                            // : " and a line break.
                            if (!strresponse.Contains("Status OK"))
                            {
                                strresponse = "The Export Error is : ";
                                strresponse += "\n ";
                                strresponse += tnode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                strresponse = string.Empty;
                            }
                            // Messages accumulate in the shared builder across calls; nothing in
                            // this file clears it.
                            CommonUtilities.GetInstance().sb.AppendLine(strresponse.ToString());
                        }
                    }
                }
            }
            catch
            { }


            // The raw response is returned whatever its status, so callers read the status from
            // the text or from the builder.
            return response;
        }


        /// <summary>
        /// Builds a name-and-date query for customers, employees or time entries and returns the
        /// raw response. Name filters are added only for CustomerQueryRq, EmployeeQueryRq and
        /// TimeEntryQueryRq. A date range is added for every type: a clock-in range for time
        /// entries and a modified-time range otherwise, each end carrying the local UTC offset.
        /// </summary>
        public static string GetListFromQuickBookPOSByDate(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, List<string> firstNameList,List<string> lastNameList)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc.AppendChild(doc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBPOSXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBPOSXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            XmlElement oXmlMainELement = doc.CreateElement(TransTypeReq);
            inner.AppendChild(oXmlMainELement);
            // This overload adds no OwnerID element, unlike the others in this file.
            oXmlMainELement.SetAttribute("requestID", "1");            
            if (TransTypeReq == "CustomerQueryRq" || TransTypeReq == "EmployeeQueryRq" || TransTypeReq == "TimeEntryQueryRq")
            {
                // The filter block runs when either list has entries; each filter element is
                // attached only inside its own loop, so an empty list leaves that filter out.
                if (firstNameList.Count != 0 || lastNameList.Count != 0)
                {
                    XmlElement oXmlFilter = doc.CreateElement("FirstNameFilter");
                    XmlElement MatchCriterion = doc.CreateElement("MatchStringCriterion");
                    MatchCriterion.InnerText = "Equal";
                    oXmlFilter.AppendChild(MatchCriterion);
                    foreach (string firstName in firstNameList)
                    {
                        XmlElement oXmlNFilter = doc.CreateElement("FirstName");
                        oXmlNFilter.InnerText = firstName;
                        oXmlFilter.AppendChild(oXmlNFilter);
                        // AppendChild on a node already in the tree moves it, so repeating this
                        // call inside the loop still leaves a single FirstNameFilter holding every
                        // FirstName.
                        oXmlMainELement.AppendChild(oXmlFilter);
                       
                    }

                   // Example: firstNameList ["A"] and an empty lastNameList send a FirstNameFilter
                   // with FirstName A and no LastNameFilter, because the loop below never runs.
                   XmlElement oXmlFilter1 = doc.CreateElement("LastNameFilter");
                    XmlElement MatchCriterion1 = doc.CreateElement("MatchStringCriterion");
                    MatchCriterion1.InnerText = "Equal";
                    oXmlFilter1.AppendChild(MatchCriterion1);
                    foreach (string lastName in lastNameList)
                    {
                        XmlElement oXmlNFilter = doc.CreateElement("LastName");
                        oXmlNFilter.InnerText = lastName;
                        oXmlFilter1.AppendChild(oXmlNFilter);
                        oXmlMainELement.AppendChild(oXmlFilter1);
                    }
                }
            }
            // The offset is that of the machine's local time zone at FromDate, so it reflects any
            // daylight saving in force on that date; ToDate gets its own offset below.
            TimeZone timezoneFrom = System.TimeZone.CurrentTimeZone;
            var utcoffsetFrom = timezoneFrom.GetUtcOffset(FromDate);
            string DateFrom = string.Empty;
            // TimeSpan.ToString gives "-05:00:00" for a negative offset and "05:30:00", with no
            // sign, for a positive or zero one. Dropping the last three characters removes the
            // seconds, and "+" is added when no sign is present: "05:30:00" becomes "+05:30" and
            // "00:00:00" becomes "+00:00".
            if (!utcoffsetFrom.ToString().Contains("-") && !utcoffsetFrom.ToString().Contains("+"))
            {
                DateFrom = "+" + utcoffsetFrom.ToString().Substring(0, utcoffsetFrom.ToString().Length - 3);
            }
            else if (utcoffsetFrom.ToString().Contains("-"))
            {
                #region `-`
                // A negative offset keeps its own minus sign: "-05:00:00" becomes "-05:00".
                DateFrom = utcoffsetFrom.ToString().Substring(0, utcoffsetFrom.ToString().Length - 3);
                #endregion `-`
            }
            else if (utcoffsetFrom.ToString().Contains("+"))
            {
                #region `+`
                DateFrom = "+" + utcoffsetFrom.ToString().Substring(0, utcoffsetFrom.ToString().Length - 3);
                #endregion `+`
            }

            TimeZone timezoneTo = System.TimeZone.CurrentTimeZone;
            // Computed separately from the from-offset, so a range across a daylight saving change
            // can carry different offsets on its two ends.
            var utcoffsetTo = timezoneTo.GetUtcOffset(ToDate);
            string DateTo = string.Empty;
            if (!utcoffsetTo.ToString().Contains("-") && !utcoffsetTo.ToString().Contains("+"))
            {
                DateTo = "+" + utcoffsetTo.ToString().Substring(0, utcoffsetTo.ToString().Length - 3);
            }
            else if (utcoffsetTo.ToString().Contains("-"))
            {
                #region `-`
                DateTo = utcoffsetTo.ToString().Substring(0, utcoffsetTo.ToString().Length - 3);
                #endregion `-`
            }
            else if (utcoffsetTo.ToString().Contains("+"))
            {
                #region `+`
                DateTo = "+" + utcoffsetTo.ToString().Substring(0, utcoffsetTo.ToString().Length - 3);
                #endregion `+`
            }

            // Time entries are filtered on clock-in time; every other type is filtered on
            // modification time.
            if (TransTypeReq == "TimeEntryQueryRq")
            {
                XmlElement TimeModifiedRangeFilter = doc.CreateElement("ClockInTimeRangeFilter");
                XmlElement FromTimeModified = doc.CreateElement("FromClockInTime");
                // Example: a FromDate at half past eight in the morning with offset "-05:00" gives
                // a value ending in "T08:30:00-05:00", which is local time followed by its offset.
                FromTimeModified.InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + DateFrom.ToString();
                TimeModifiedRangeFilter.AppendChild(FromTimeModified);
                XmlElement ToTimeModifiedRangeFilter = doc.CreateElement("ToClockInTime");
                ToTimeModifiedRangeFilter.InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + DateTo.ToString();
                TimeModifiedRangeFilter.AppendChild(ToTimeModifiedRangeFilter);
                oXmlMainELement.AppendChild(TimeModifiedRangeFilter);
            }
            else
            {
                // Elements are attached before their text is set; the result is the same, because
                // the text is read only when OuterXml is built.
                XmlElement FromTimeModified = doc.CreateElement("FromTimeModified");
                XmlElement TimeModifiedRangeFilter = doc.CreateElement("TimeModifiedRangeFilter");
                TimeModifiedRangeFilter.AppendChild(FromTimeModified);
                FromTimeModified.InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + DateFrom.ToString();
                XmlElement ToTimeModifiedRangeFilter = doc.CreateElement("ToTimeModified");
                ToTimeModifiedRangeFilter.InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + DateTo.ToString();
                TimeModifiedRangeFilter.AppendChild(ToTimeModifiedRangeFilter);
                oXmlMainELement.AppendChild(TimeModifiedRangeFilter);
            }

            string strXML = doc.OuterXml;
            string response = string.Empty;
            string strSessionTicket = string.Empty;

            // In QBPOS mode each call leaves a new session open and stored in QBSessionTicket;
            // this file ends it only at the start of the next request that reaches this switch.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch (Exception ex)
                {
                    
                }
                strSessionTicket = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = strSessionTicket;
            }
            else
                strSessionTicket = CommonUtilities.GetInstance().ticketvalue;
            // As in the other query methods, an exception from sending is not caught and no log
            // files are written for it.
            response = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest
                                            (strSessionTicket, strXML);



            try
            {
                string directoryPath = CommonUtilities.GetInstance().logDirectoryPath;
                doc.Save(directoryPath + "\\" + "ExportRequest" + ".xml");

                if (response != string.Empty)
                {
                    XmlDocument doc1 = new XmlDocument();
                    doc1.LoadXml(response);
                    doc1.Save(directoryPath + "\\" + "ExportResponse" + ".xml");
                }
                string strresponse = string.Empty;
                string statusSeverity = string.Empty;
                if (response != string.Empty)
                {
                    XmlDocument doc2 = new XmlDocument();
                    doc2.LoadXml(response);
                    // For TimeEntryQueryRq the path ends in TimeEntryQueryRs, and for
                    // CustomerQueryRq in CustomerQueryRs.
                    XmlNodeList Nodes = doc2.SelectNodes("/QBPOSXML/" + "QBPOSXMLMsgsRs" + "/" + TransTypeReq.Replace("Rq", "Rs"));

                    foreach (XmlNode tnode in Nodes)
                    {
                        statusSeverity = tnode.Attributes["statusSeverity"].Value.ToString();


                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            string requestID = string.Empty;
                            try
                            {

                                requestID = tnode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            strresponse = tnode.Attributes["statusMessage"].Value.ToString();
                            if (!strresponse.Contains("Status OK"))
                            {
                                strresponse = "The Export Error is : ";
                                strresponse += "\n ";
                                strresponse += tnode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                strresponse = string.Empty;
                            }
                            CommonUtilities.GetInstance().sb.AppendLine(strresponse.ToString());
                        }
                    }
                }
            }
            catch
            { }

            // The response is returned even when the status block failed or reported an error.
            return response;
        }
        /// <summary>
        /// Builds a name-only query with no date range and returns the raw response. Name filters
        /// are added only when both lists are non-empty and the type is one of the three
        /// name-filtered queries. Time entry queries join all names of each list into one value,
        /// while customer and employee queries send one element per name.
        /// </summary>
        public static string GetListFromQuickBookPOSByDate(string TransTypeReq, string QBFileName, List<string> firstNameList,List<string> lastNameList)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc.AppendChild(doc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBPOSXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBPOSXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            XmlElement oXmlMainELement = doc.CreateElement(TransTypeReq);
            inner.AppendChild(oXmlMainELement);
            oXmlMainELement.SetAttribute("requestID", "1");
            XmlElement OwnerID = doc.CreateElement("OwnerID");
            OwnerID.InnerText = "0";
            oXmlMainELement.AppendChild(OwnerID);
            if (TransTypeReq == "CustomerQueryRq" || TransTypeReq == "EmployeeQueryRq" || TransTypeReq == "TimeEntryQueryRq")
            {
                // Both lists must have entries; if either is empty, no name filter is sent and the
                // request carries only OwnerID.
                if (firstNameList.Count != 0 && lastNameList.Count != 0)
                {
                    XmlElement oXmlFilter = doc.CreateElement("FirstNameFilter");
                    XmlElement MatchCriterion = doc.CreateElement("MatchStringCriterion");
                    MatchCriterion.InnerText = "Equal";
                    oXmlFilter.AppendChild(MatchCriterion);
                    string fName = "";
                    string lName = "";
                    // Example: firstNameList ["A","B"] and lastNameList ["C"] give fName "A B "
                    // and lName "C ", trimmed below to "A B" and "C", each sent as a single
                    // element.
                    if(TransTypeReq == "TimeEntryQueryRq")
                    {
                        foreach (string firstName in firstNameList)
                        {                           
                            fName = fName + firstName + " ";
                        }
                        foreach (string lastName in lastNameList)
                        {
                            lName = lName + lastName + " ";
                        }
                        XmlElement oXmlNFilter = doc.CreateElement("FirstName");
                        // TrimEnd drops the space left after the last name; a name that itself
                        // ends in spaces loses those too.
                        oXmlNFilter.InnerText = fName.TrimEnd();
                        oXmlFilter.AppendChild(oXmlNFilter);
                        oXmlMainELement.AppendChild(oXmlFilter);          
                      
                    }
                    else
                    {
                        // For customer and employee queries each first name is its own FirstName
                        // element inside one FirstNameFilter.
                        foreach (string firstName in firstNameList)
                        {
                            XmlElement oXmlNFilter = doc.CreateElement("FirstName");
                            oXmlNFilter.InnerText = firstName;
                            oXmlFilter.AppendChild(oXmlNFilter);
                            oXmlMainELement.AppendChild(oXmlFilter); 
                        }  
                    }
                    
                    // The last-name filter is always created in this block and attached by one of
                    // the two branches below, since lastNameList is non-empty here.
                    XmlElement oXmlFilter1 = doc.CreateElement("LastNameFilter");
                    XmlElement MatchCriterion1 = doc.CreateElement("MatchStringCriterion");
                    MatchCriterion1.InnerText = "Equal";
                    oXmlFilter1.AppendChild(MatchCriterion1);
                    // For time entries, lName was already built in the first-name branch above, so
                    // this branch depends on that earlier loop.
                    if (TransTypeReq == "TimeEntryQueryRq")
                    {
                        XmlElement oXmlNFilter = doc.CreateElement("LastName");
                        oXmlNFilter.InnerText = lName.TrimEnd();
                        oXmlFilter1.AppendChild(oXmlNFilter);
                        oXmlMainELement.AppendChild(oXmlFilter1);
                    }
                    else if(lastNameList.Count != 0)
                    {
                        
                        foreach (string lastName in lastNameList)
                        {
                            XmlElement oXmlNFilter = doc.CreateElement("LastName");
                            oXmlNFilter.InnerText = lastName;
                            oXmlFilter1.AppendChild(oXmlNFilter);
                            oXmlMainELement.AppendChild(oXmlFilter1);
                        }
                        
                    }
                }
            }
            string strXML = doc.OuterXml;
            string response = string.Empty;
            string strSessionTicket = string.Empty;

            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch (Exception ex)
                {
                    
                }
                strSessionTicket = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = strSessionTicket;
            }
            else
                strSessionTicket = CommonUtilities.GetInstance().ticketvalue;
            // Sent with the ticket chosen above; exceptions propagate to the caller.
            response = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest
                                            (strSessionTicket, strXML);



            // Only the request and response logging and the status reporting are guarded by this
            // block.
            try
            {
                string directoryPath = CommonUtilities.GetInstance().logDirectoryPath;
                doc.Save(directoryPath + "\\" + "ExportRequest" + ".xml");

                if (response != string.Empty)
                {
                    XmlDocument doc1 = new XmlDocument();
                    doc1.LoadXml(response);
                    doc1.Save(directoryPath + "\\" + "ExportResponse" + ".xml");
                }
                string strresponse = string.Empty;
                string statusSeverity = string.Empty;
                if (response != string.Empty)
                {
                    XmlDocument doc2 = new XmlDocument();
                    doc2.LoadXml(response);
                    XmlNodeList Nodes = doc2.SelectNodes("/QBPOSXML/" + "QBPOSXMLMsgsRs" + "/" + TransTypeReq.Replace("Rq", "Rs"));

                    foreach (XmlNode tnode in Nodes)
                    {
                        statusSeverity = tnode.Attributes["statusSeverity"].Value.ToString();


                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            string requestID = string.Empty;
                            try
                            {

                                requestID = tnode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            strresponse = tnode.Attributes["statusMessage"].Value.ToString();
                            if (!strresponse.Contains("Status OK"))
                            {
                                strresponse = "The Export Error is : ";
                                strresponse += "\n ";
                                strresponse += tnode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                strresponse = string.Empty;
                            }
                            CommonUtilities.GetInstance().sb.AppendLine(strresponse.ToString());
                        }
                    }
                }
            }
            catch
            { }

            // Callers get the raw text; an empty string means the processor returned nothing.
            return response;
        }
        
        /// <summary>
        /// Builds a company-filtered query for vouchers, purchase orders, sales orders or sales
        /// receipts, with no date range, and returns the raw response. Vouchers and purchase orders
        /// are filtered by company name directly. Sales types are filtered by the customer list IDs
        /// that match the first company name. The NoOptimization attribute makes the JIT compile
        /// this method without optimizations.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public static string GetListFromQuickBookPOSByDate(string TransTypeReq, string QBFileName, List<string> companyName)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc.AppendChild(doc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBPOSXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBPOSXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            XmlElement oXmlMainELement = doc.CreateElement(TransTypeReq);
            inner.AppendChild(oXmlMainELement);
            oXmlMainELement.SetAttribute("requestID", "1");
            XmlElement OwnerID = doc.CreateElement("OwnerID");
            OwnerID.InnerText = "0";
            oXmlMainELement.AppendChild(OwnerID);
            
            // Same "All" rule as in the sales date query: any "All" entry clears the list, and no
            // company or customer filter is sent.
            List<string> lstCompanyName = new List<string>();
            foreach (string item in companyName)
            {
                if (item.ToString() == "All")
                {
                    lstCompanyName.Clear();
                    break;
                }
                else
                {
                    lstCompanyName.Add(item);
                }
            }
            if (lstCompanyName.Count > 0)
            {
                if (TransTypeReq == "VoucherQueryRq" || TransTypeReq == "PurchaseOrderQueryRq")
                {
                    // Only the first company name is used; the break ends the loop after one
                    // CompanyNameFilter.
                    foreach (string item in lstCompanyName)
                    {
                        // Example: ["X","Y"] sends a CompanyNameFilter with MatchStringCriterion
                        // Equal and CompanyName X; Y is not sent.
                        XmlElement oXmlFilter = doc.CreateElement("CompanyNameFilter");
                        XmlElement MatchCriterion = doc.CreateElement("MatchStringCriterion");
                        MatchCriterion.InnerText = "Equal";
                        oXmlFilter.AppendChild(MatchCriterion);
                        XmlElement oXmlNFilter = doc.CreateElement("CompanyName");
                        oXmlNFilter.InnerText = item.ToString();
                        oXmlFilter.AppendChild(oXmlNFilter);
                        oXmlMainELement.AppendChild(oXmlFilter);
                        break;
                    }
                }
                else if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
                {
                    foreach (string item in lstCompanyName)
                    {
                        // This nested request runs before the main one and, in QBPOS mode, stores
                        // its own session ticket, which the session block below ends before
                        // opening another.
                        List<string> customerIds = GetCustomerListIdFromQBPOS(QBFileName, TransTypeReq, item.ToString());
                        if (customerIds.Count > 0)
                        {
                            foreach (string customerId in customerIds)
                            {
                                XmlElement oXmlNFilter = doc.CreateElement("CustomerListID");
                                oXmlNFilter.InnerText = customerId;
                                oXmlMainELement.AppendChild(oXmlNFilter);
                            }
                        }
                        else
                        {
                            // A name that matches no customer has no sales.
                            return string.Empty;
                        }
                        // Only the first name is looked up. If it matches no customer, nothing
                        // is sent and no sales are returned.
                        break;
                    }
                }
                
            }
            // Types other than the four handled above are sent with only OwnerID, whatever the
            // company list holds.
            string strXML = doc.OuterXml;
            string response = string.Empty;
            string strSessionTicket = string.Empty;

            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch (Exception ex)
                {
                }
                strSessionTicket = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = strSessionTicket;
            }
            else
                strSessionTicket = CommonUtilities.GetInstance().ticketvalue;
            // Exceptions from sending propagate to the caller, before any logging.
            response = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest
                                            (strSessionTicket, strXML);
            // Logging and status failures are swallowed here as in the other query methods.
            try
            {
                string directoryPath = CommonUtilities.GetInstance().logDirectoryPath;
                doc.Save(directoryPath + "\\" + "ExportRequest" + ".xml");

                if (response != string.Empty)
                {
                    XmlDocument doc1 = new XmlDocument();
                    doc1.LoadXml(response);
                    doc1.Save(directoryPath + "\\" + "ExportResponse" + ".xml");
                }
                string strresponse = string.Empty;
                string statusSeverity = string.Empty;
                if (response != string.Empty)
                {
                    XmlDocument doc2 = new XmlDocument();
                    doc2.LoadXml(response);
                    // Example: "VoucherQueryRq" yields /QBPOSXML/QBPOSXMLMsgsRs/VoucherQueryRs.
                    XmlNodeList Nodes = doc2.SelectNodes("/QBPOSXML/" + "QBPOSXMLMsgsRs" + "/" + TransTypeReq.Replace("Rq", "Rs"));

                    foreach (XmlNode tnode in Nodes)
                    {
                        statusSeverity = tnode.Attributes["statusSeverity"].Value.ToString();


                        if (statusSeverity == "Info" || statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            string requestID = string.Empty;
                            try
                            {

                                requestID = tnode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            strresponse = tnode.Attributes["statusMessage"].Value.ToString();
                            if (!strresponse.Contains("Status OK"))
                            {
                                strresponse = "The Export Error is : ";
                                strresponse += "\n ";
                                strresponse += tnode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                strresponse = string.Empty;
                            }
                            CommonUtilities.GetInstance().sb.AppendLine(strresponse.ToString());
                        }
                    }
                }
            }
            catch
            { }


            // Callers receive an empty string both when the processor returns nothing and when a
            // sales lookup finds no customer; the return value alone does not tell these apart.
            return response;
        }

        /// <summary>
        /// Looks up customers by a space-separated name and returns the ListID values found in the
        /// response. The last word of customerName is the last name and all earlier words are first
        /// names, each matched with Equal. It sends its own CustomerQueryRq through the same
        /// session switch as the other methods, but writes no log files and reports no statuses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public static List<string> GetCustomerListIdFromQBPOS(string QBFileName, string TransTypeReq, string customerName)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc.AppendChild(doc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBPOSXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBPOSXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            // The request element is always CustomerQueryRq, whatever type the caller is building.
            XmlElement oXmlMainELement = doc.CreateElement("CustomerQueryRq");
            inner.AppendChild(oXmlMainELement);
            oXmlMainELement.SetAttribute("requestID", "1");
            XmlElement OwnerID = doc.CreateElement("OwnerID");
            OwnerID.InnerText = "0";
            oXmlMainELement.AppendChild(OwnerID);
            List<string> firstNameList = new List<string>();
            List<string> lastNameList = new List<string>();
            List<string> customerIds = new List<string>();
            // Splitting on a single space keeps empty entries, so two spaces in a row yield an
            // empty token that becomes an empty FirstName or LastName.
            string[] strMixedName = customerName.Split(' ');


            for (int i = 0; i < strMixedName.Length; i++)
            {
                // Example: "A B C" gives first names A and B and last name C; "X" alone gives no
                // first name and last name X.
                if (i == strMixedName.Length - 1)
                {
                    lastNameList.Add(strMixedName[i]);
                }
                else
                {
                    firstNameList.Add(strMixedName[i]);
                }
            }
            // With no first names the loop never runs and the FirstNameFilter is never attached,
            // so a one-word name is matched on last name alone.
            XmlElement oXmlFilter = doc.CreateElement("FirstNameFilter");
            XmlElement MatchCriterion = doc.CreateElement("MatchStringCriterion");
            MatchCriterion.InnerText = "Equal";
            oXmlFilter.AppendChild(MatchCriterion);
            foreach (string item in firstNameList)
            {
                XmlElement oXmlNFilter = doc.CreateElement("FirstName");
                oXmlNFilter.InnerText = item;
                oXmlFilter.AppendChild(oXmlNFilter);
                oXmlMainELement.AppendChild(oXmlFilter);
            }

            XmlElement oXmlFilter1 = doc.CreateElement("LastNameFilter");
            XmlElement MatchCriterion1 = doc.CreateElement("MatchStringCriterion");
            MatchCriterion1.InnerText = "Equal";
            oXmlFilter1.AppendChild(MatchCriterion1);
            // lastNameList holds exactly one entry here, since Split returns at least one element
            // and only the final one is added to it.
            if (lastNameList.Count != 0)
            {
                foreach (string item in lastNameList)
                {
                    XmlElement oXmlNFilter = doc.CreateElement("LastName");
                    oXmlNFilter.InnerText = item;
                    oXmlFilter1.AppendChild(oXmlNFilter);
                    oXmlMainELement.AppendChild(oXmlFilter1);
                }
            }




            string strXML = doc.OuterXml;
            string response = string.Empty;
            string strSessionTicket = string.Empty;

            // In QBPOS mode this lookup ends whatever session was stored and leaves its own open,
            // which the caller's main request then ends in turn.
            if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch (Exception ex)
                {
                }
                strSessionTicket = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
                CommonUtilities.GetInstance().QBSessionTicket = strSessionTicket;
            }
            else
                strSessionTicket = CommonUtilities.GetInstance().ticketvalue;
            // An exception from sending propagates out of the lookup, so the calling query never
            // sends its own request.
            response = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest
                                            (strSessionTicket, strXML);



            // Only parsing is guarded; no request or response files are written and nothing is
            // added to the status builder.
            try
            {
                string strresponse = string.Empty;
                string statusSeverity = string.Empty;
               
                if (response != string.Empty)
                {
                    XmlDocument doc1 = new XmlDocument();
                    if (response != string.Empty)
                    {
                        doc1.LoadXml(response);
                        // GetElementsByTagName matches ListID elements at any depth, so every
                        // ListID in the response is collected in document order, whatever element
                        // contains it.
                        foreach (XmlNode ReportNode in doc1.GetElementsByTagName("ListID"))
                        {
                            customerIds.Add(ReportNode.InnerText);
                        }
                        
                    }

                }
            }
            catch
            {
                // A response that cannot be loaded returns the list before any ID was added, so
                // the caller treats it like a name with no match.
                return customerIds;
            }

            // An empty response also yields an empty list.
            return customerIds;
        }

        #endregion GenerateXML



    }// End of class

}
