/*
 * Builds qbXML request documents, sends each one to QuickBooks through the request processor held
 * by the shared CommonUtilities instance, and either reads a single value from the reply or
 * returns the raw reply. Two lookups read a tax value from one reply: the purchase tax item named
 * by a sales tax code, and the rate of a sales tax item found by name. Four export queries ask for
 * records of a caller-chosen request type by modified date, with or without an ActiveStatus of
 * All. Each export query also saves the request and reply to the log directory and appends status
 * text to the shared StringBuilder. Every sending method first picks a session ticket the same
 * way: in desktop mode it ends the stored session and begins a new one on the given file,
 * otherwise it takes the stored ticketvalue.
 */
using System;
using System.Linq;
using System.Xml;
using Interop.QBXMLRP2Lib;
using EDI.Constant;
using System.Dynamic;
using Intuit.Ipp.Core;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Data;
using System.Threading.Tasks;
using DataProcessingBlocks;

namespace Streams
{
    public partial class QBCommonUtilities
    {
        #region get parent tax name
        //below method have the code to get the parent tax name of any item
        //Axis 11
        public static string GetItemPurchaseTaxFullName(string QBFileName, string FullName)
        {
            // Returns the FullName inside ItemPurchaseTaxRef for the sales tax code named
            // FullName. Returns an empty string when the reply is empty or holds no such element.
            // The steps are: build the request, pick a session ticket, send, then walk the reply.
            string strName = string.Empty;
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            // Each method in this file rebuilds the same envelope: an XML declaration, a qbxml
            // processing instruction carrying SuportedVersion, a QBXML root and a QBXMLMsgsRq set
            // to stopOnError. The set holds one query tagged requestID 1.
            System.Xml.XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            System.Xml.XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // Despite the variable name, the element sent is SalesTaxCodeQueryRq. It is filtered
            // by FullName, so only the code with that full name is asked for.
            System.Xml.XmlElement ItemListQueryRq = inputXMLDoc.CreateElement("SalesTaxCodeQueryRq");
            qbXMLMsgsRq.AppendChild(ItemListQueryRq);
            ItemListQueryRq.SetAttribute("requestID", "1");
            System.Xml.XmlElement FullNameReq = inputXMLDoc.CreateElement("FullName");
            FullNameReq.InnerText = FullName;
            ItemListQueryRq.AppendChild(FullNameReq);
            // OuterXml serializes the whole document, declaration and processing instruction
            // included. This string is exactly what ProcessRequest receives.
            string detailReq = inputXMLDoc.OuterXml;
            //start running quickbook instance
            string resp = string.Empty;
            // Holds the ticket handed to ProcessRequest. Outside desktop mode no session is begun
            // here; the ticket already stored as ticketvalue is used as is.
            string companyFile_EXport = string.Empty;
            // Desktop mode ends the current session and opens a new one on QBFileName, so every
            // call works against the file passed in. A stored ticket that can no longer be ended
            // is ignored; a failure to open the file reaches the caller.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                companyFile_EXport = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = companyFile_EXport;
            }
            else
                companyFile_EXport = CommonUtilities.GetInstance().ticketvalue;
            try
            {
                // ProcessRequest returns the reply as an XML string. Its text is parsed only if it
                // is not empty.
                resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(companyFile_EXport, detailReq);

            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // A COM failure is rethrown as a plain Exception that carries only the message.
                // Callers therefore cannot catch COMException from this method, and the original
                // exception is not kept as the inner exception.
                throw new Exception(ex.Message);
            }
            XmlDocument outputXMLDocFinal = new XmlDocument();
            // An empty reply skips parsing and the method returns the empty string. A reply that
            // is not well-formed XML makes LoadXml throw, and that exception reaches the caller.
            if (resp != string.Empty)
            {
                outputXMLDocFinal.LoadXml(resp);
                // Every SalesTaxCodeRet in the reply is scanned. If several hold an
                // ItemPurchaseTaxRef/FullName, each one overwrites strName, so the last one in
                // document order is returned.
                foreach (XmlNode oNode in outputXMLDocFinal.GetElementsByTagName("SalesTaxCodeRet"))
                {
                    foreach (XmlNode oNode1 in oNode.ChildNodes)
                    {
                        if (oNode1.Name.Equals("ItemPurchaseTaxRef"))
                        {
                            foreach (XmlNode oNode2 in oNode1.ChildNodes)
                            {
                                if (oNode2.Name.Equals("FullName"))
                                {
                                    strName = oNode2.InnerText;
                                }
                            }
                        }
                    }
                }
            }
            return strName;
        }
        #endregion
        #region get the tax rate from taxcode
        //Axis 10.0
        public static string GetTaxRateFromSalesTaxCode(string QBFileName, string name)
        {
            // Returns the TaxRate text of the sales tax item whose Name equals name, ignoring
            // case. Returns an empty string when nothing matches or the reply is empty. The
            // session handling and the COM error rewrap work the same as in
            // GetItemPurchaseTaxFullName.
            string strName = string.Empty;
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            System.Xml.XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // The query is ItemSalesTaxQueryRq, narrowed by a NameFilter and not by an exact full
            // name. This is why the reply is filtered again below.
            System.Xml.XmlElement ItemListQueryRq = inputXMLDoc.CreateElement("ItemSalesTaxQueryRq");
            qbXMLMsgsRq.AppendChild(ItemListQueryRq);
            ItemListQueryRq.SetAttribute("requestID", "1");
            System.Xml.XmlElement NameFilterReq = inputXMLDoc.CreateElement("NameFilter");
            ItemListQueryRq.AppendChild(NameFilterReq);
            System.Xml.XmlElement MatchCriterionReq = inputXMLDoc.CreateElement("MatchCriterion");
            // Contains matches anywhere in the name, not only at the start. For example "VAT"
            // matches both "VAT" and "Reduced VAT"; the reply is read for "VAT" alone.
            MatchCriterionReq.InnerText = "Contains";
            NameFilterReq.AppendChild(MatchCriterionReq);
            System.Xml.XmlElement NameReq = inputXMLDoc.CreateElement("Name");
            NameReq.InnerText = name;
            NameFilterReq.AppendChild(NameReq);
            string detailReq = inputXMLDoc.OuterXml;
            //start running quickbook instance
            string resp = string.Empty;
            string companyFile_EXport = string.Empty;
            // As in GetItemPurchaseTaxFullName, desktop mode ends the stored session and begins a
            // new one on QBFileName. The new ticket replaces QBSessionTicket for later calls.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                companyFile_EXport = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = companyFile_EXport;
            }
            else
                companyFile_EXport = CommonUtilities.GetInstance().ticketvalue;
            try
            {
                resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(companyFile_EXport, detailReq);

            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                throw new Exception(ex.Message);
            }
            XmlDocument outputXMLDocFinal = new XmlDocument();
            // An empty reply leaves strName empty. A malformed one makes LoadXml throw to the
            // caller.
            if (resp != string.Empty)
            {
                outputXMLDocFinal.LoadXml(resp);
                foreach (XmlNode oNode in outputXMLDocFinal.GetElementsByTagName("ItemSalesTaxRet"))
                {
                    // The comparison ignores case, so a request for "vat" still keeps an item
                    // named "VAT". Items whose Name only contains the text are skipped.
                    if (!oNode["Name"].InnerText.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    foreach (XmlNode oNode1 in oNode.ChildNodes)
                    {
                        if (oNode1.Name.Equals("TaxRate"))
                        {
                            // The rate is returned as the raw element text and is not parsed here.
                            // If more than one item passes the name check, the last TaxRate read
                            // wins.
                            strName = oNode1.InnerText;
                        }
                    }
                }
            }
            return strName;
        }
        #endregion

        #region export functions
        /// <summary>
        /// Sends a TransTypeReq query limited by a ModifiedDateRangeFilter that starts at FromDate,
        /// with an empty ToModifiedDate. It logs the request, the reply and the status text, then
        /// returns the raw reply. An empty string comes back only if ProcessRequest returned one.
        /// </summary>
        public static string GetListFromQuickBookModifiedDate(string TransTypeReq, string QBFileName, DateTime FromDate, string ToDate)
        {
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            System.Xml.XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // TransTypeReq becomes the element name here, and later "Rq" is swapped for "Rs" to
            // find the reply. It must therefore be a query request name ending in Rq, such as
            // "InvoiceQueryRq". A value that is not a valid XML name makes CreateElement throw.
            System.Xml.XmlElement TransactionQueryRq = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(TransactionQueryRq);
            TransactionQueryRq.SetAttribute("requestID", "1");
            System.Xml.XmlElement ModifiedDateRangeFilter = inputXMLDoc.CreateElement("ModifiedDateRangeFilter");
            TransactionQueryRq.AppendChild(ModifiedDateRangeFilter);

            // The offset is taken from the local time zone at FromDate itself, so the daylight
            // saving rule in force on that date is the one used.
            TimeSpan tsOffset = TimeZone.CurrentTimeZone.GetUtcOffset(FromDate);
            String onlyDigit = String.Empty;
            // TimeSpan.ToString gives "hh:mm:ss" with a leading "-" when negative, and dropping
            // the last three characters removes ":ss". For example, an offset of 5h30m becomes
            // "05:30:00" and then "+05:30". An offset of -5h becomes "-05:00:00" and then
            // "-05:00". A zero offset gives "+00:00".
            if (!tsOffset.ToString().Contains("-") && !tsOffset.ToString().Contains("+"))
            {
                onlyDigit = "+" + tsOffset.ToString().Substring(0, tsOffset.ToString().Length - 3);
            }
            else if (tsOffset.ToString().Contains("-"))
            {
                onlyDigit = tsOffset.ToString().Substring(0, tsOffset.ToString().Length - 3);
            }
            else if (tsOffset.ToString().Contains("+"))
            {
                onlyDigit = "+" + tsOffset.ToString().Substring(0, tsOffset.ToString().Length - 3);
            }

            System.Xml.XmlElement FromDateReq = inputXMLDoc.CreateElement("FromModifiedDate");
            System.Xml.XmlNode startTimeNode = ModifiedDateRangeFilter.AppendChild(FromDateReq);
            // The clock fields of FromDate are written as they are, without regard to its Kind,
            // and then the suffix is added. A FromDate at 14:30 in a +05:30 zone is sent as
            // "…T14:30:00+05:30".
            startTimeNode.InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + onlyDigit.ToString();

            System.Xml.XmlElement ToDateReq = inputXMLDoc.CreateElement("ToModifiedDate");
            System.Xml.XmlNode endTimeNode = ModifiedDateRangeFilter.AppendChild(ToDateReq);
            // ToModifiedDate is appended with empty text, so the range in this overload carries
            // only a written start.
            endTimeNode.InnerText = string.Empty;

            // Every request type except TimeTrackingQueryRq and PriceLevelQueryRq gets
            // IncludeLineItems set to 1. These children are appended after the date filter, in the
            // order the code runs.
            if (TransTypeReq != "TimeTrackingQueryRq" && TransTypeReq != "PriceLevelQueryRq")
            {
                System.Xml.XmlElement IncludeLineItemsReq = inputXMLDoc.CreateElement("IncludeLineItems");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(IncludeLineItemsReq);
                QueryRq.InnerText = "1";
            }
            // The three item query types each get OwnerID 0. In this overload ItemReceiptQueryRq
            // gets no extra elements, unlike the other three export queries.
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("OwnerID");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("OwnerID");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("OwnerID");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "0";
            }

            // Only VendorCreditQueryRq gets IncludeLinkedTxns set to 1 here. Despite the variable
            // name OwnerIDReq, the element is IncludeLinkedTxns.
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "1";
            }
            string detailReq = inputXMLDoc.OuterXml;
            //start running quickbook instance
            string resp = string.Empty;
            string companyFile_EXport = string.Empty;
            // The session ticket is picked the same way as in the lookups above. In desktop mode
            // each export call reopens QBFileName and stores the new ticket in QBSessionTicket.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                companyFile_EXport = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = companyFile_EXport;
            }
            else
                companyFile_EXport = CommonUtilities.GetInstance().ticketvalue;
            // This call sits outside any try. A COM failure goes straight to the caller without a
            // wrapper.
            resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(companyFile_EXport, detailReq);
            //start logging code
            try
            {
                // The logging block runs only after the reply arrives. Any exception inside it,
                // such as a missing log directory or an unreadable reply, is swallowed by the
                // catch below, and resp is still returned.
                string directoryPath = CommonUtilities.GetInstance().logDirectoryPath;
                // The request is saved before the reply is checked. The file names are fixed, so
                // each call overwrites the files left by the previous export.
                inputXMLDoc.Save(directoryPath + "\\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    XmlDocument xmlloginfo = new XmlDocument();
                    // The reply is parsed here only so it can be written to ExportResponse.xml. If
                    // it is not well-formed XML, LoadXml throws and no status text is appended for
                    // this call.
                    xmlloginfo.LoadXml(resp);
                    xmlloginfo.Save(directoryPath + "\\ExportResponse.xml");
                }
                string ExportError = string.Empty;
                string data = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument response = new XmlDocument();
                    response.LoadXml(resp);
                    // The reply element is found by swapping "Rq" for "Rs" in the request name, so
                    // "ItemInventoryQueryRq" is matched as "ItemInventoryQueryRs". Replace changes
                    // every occurrence of "Rq" in the name.
                    foreach (XmlNode rethostNode in response.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        // If a reply node has no statusSeverity or statusMessage attribute, the
                        // access throws. The outer catch then ends the loop without appending
                        // anything further.
                        string responseCode = rethostNode.Attributes["statusSeverity"].Value.ToString();
                        if (responseCode == "Info" || responseCode == "Error" || responseCode == "Warn")
                        {
                            data = string.Empty;
                            try
                            {
                                string responseStatus = rethostNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            ExportError = rethostNode.Attributes["statusMessage"].Value.ToString();
                            // A message containing "Status OK" adds an empty line to sb. Any other
                            // message adds a newline, the header "The Export Error is : ", another
                            // newline and the message. So each Info, Error or Warn reply adds
                            // exactly one AppendLine call.
                            if (!ExportError.Contains("Status OK"))
                            {
                                ExportError = "\nThe Export Error is : ";
                                ExportError = ExportError + "\n ";
                                ExportError = ExportError + rethostNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ExportError = string.Empty;
                            }
                            // sb lives on the shared CommonUtilities instance, so the text builds
                            // up across calls. This method never clears it.
                            CommonUtilities.GetInstance().sb.AppendLine(ExportError.ToString());
                        }
                    }
                }
            }
            catch
            {
                //Ignore Loggoing Error in XML
            }
            // The raw reply is returned even when its status is Error. Callers must check the
            // status themselves or read sb.
            return resp;
        }
        /// <summary>
        /// Works like the string-ToDate overload of GetListFromQuickBookModifiedDate. It differs in
        /// two ways: ActiveStatus All is sent before the date filter, and ItemReceiptQueryRq gets
        /// its own extra elements.
        /// </summary>
        public static string GetListFromQuickBookModifiedDateForInActiveFilter(string TransTypeReq, string QBFileName, DateTime FromDate, string ToDate)
        {
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            System.Xml.XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            System.Xml.XmlElement TransactionQueryRq = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(TransactionQueryRq);
            TransactionQueryRq.SetAttribute("requestID", "1");
            System.Xml.XmlElement ActiveStatus = inputXMLDoc.CreateElement("ActiveStatus");
            System.Xml.XmlNode ActiveStatusNode = TransactionQueryRq.AppendChild(ActiveStatus);
            // ActiveStatus is appended before ModifiedDateRangeFilter, so it comes first under the
            // query element. "All" asks for records whatever their active state, not only active
            // ones.
            ActiveStatusNode.InnerText = "All";
            System.Xml.XmlElement ModifiedDateRangeFilter = inputXMLDoc.CreateElement("ModifiedDateRangeFilter");
            TransactionQueryRq.AppendChild(ModifiedDateRangeFilter);


            // The offset suffix is built exactly as in the overload above. For example, -3h is
            // sent as "-03:00" and a zero offset as "+00:00".
            TimeSpan tsOffset = TimeZone.CurrentTimeZone.GetUtcOffset(FromDate);
            String onlyDigit = String.Empty;
            if (!tsOffset.ToString().Contains("-") && !tsOffset.ToString().Contains("+"))
            {
                onlyDigit = "+" + tsOffset.ToString().Substring(0, tsOffset.ToString().Length - 3);
            }
            else if (tsOffset.ToString().Contains("-"))
            {
                onlyDigit = tsOffset.ToString().Substring(0, tsOffset.ToString().Length - 3);
            }
            else if (tsOffset.ToString().Contains("+"))
            {
                onlyDigit = "+" + tsOffset.ToString().Substring(0, tsOffset.ToString().Length - 3);
            }

            System.Xml.XmlElement FromDateReq = inputXMLDoc.CreateElement("FromModifiedDate");
            System.Xml.XmlNode startTimeNode = ModifiedDateRangeFilter.AppendChild(FromDateReq);
            startTimeNode.InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + onlyDigit.ToString();

            System.Xml.XmlElement ToDateReq = inputXMLDoc.CreateElement("ToModifiedDate");
            System.Xml.XmlNode endTimeNode = ModifiedDateRangeFilter.AppendChild(ToDateReq);
            // As in the other string-ToDate overload, the end of the range is written as an empty
            // ToModifiedDate.
            endTimeNode.InnerText = string.Empty;

            if (TransTypeReq != "TimeTrackingQueryRq" && TransTypeReq != "PriceLevelQueryRq")
            {
                System.Xml.XmlElement IncludeLineItemsReq = inputXMLDoc.CreateElement("IncludeLineItems");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(IncludeLineItemsReq);
                QueryRq.InnerText = "1";
            }
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("OwnerID");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("OwnerID");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("OwnerID");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "0";
            }
            // ItemReceiptQueryRq gets IncludeLinkedTxns 1 and then OwnerID 0. Both follow the
            // IncludeLineItems element added above.
            if(TransTypeReq=="ItemReceiptQueryRq")
            {
                System.Xml.XmlElement ItemReceipt = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(ItemReceipt);
                QueryRq.InnerText = "1";
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("OwnerID");
                System.Xml.XmlNode QueryRq3 = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq3.InnerText = "0";
            }
            // VendorCreditQueryRq gets only IncludeLinkedTxns, so it carries no OwnerID.
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "1";
            }
            string detailReq = inputXMLDoc.OuterXml;
            //start running quickbook instance
            string resp = string.Empty;
            string companyFile_EXport = string.Empty;
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                companyFile_EXport = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = companyFile_EXport;
            }
            else
                companyFile_EXport = CommonUtilities.GetInstance().ticketvalue;
            // As in the overload above, this call is outside any try. A COM failure reaches the
            // caller before anything is logged.
            resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(companyFile_EXport, detailReq);
            //start logging code
            try
            {
                string directoryPath = CommonUtilities.GetInstance().logDirectoryPath;
                // The request and reply files share names with the other export queries, so
                // whichever query runs last leaves its files behind.
                inputXMLDoc.Save(directoryPath + "\\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    XmlDocument xmlloginfo = new XmlDocument();
                    xmlloginfo.LoadXml(resp);
                    xmlloginfo.Save(directoryPath + "\\ExportResponse.xml");
                }
                string ExportError = string.Empty;
                string data = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument response = new XmlDocument();
                    response.LoadXml(resp);
                    foreach (XmlNode rethostNode in response.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        string responseCode = rethostNode.Attributes["statusSeverity"].Value.ToString();
                        if (responseCode == "Info" || responseCode == "Error" || responseCode == "Warn")
                        {
                            data = string.Empty;
                            try
                            {
                                string responseStatus = rethostNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            ExportError = rethostNode.Attributes["statusMessage"].Value.ToString();
                            if (!ExportError.Contains("Status OK"))
                            {
                                ExportError = "\nThe Export Error is : ";
                                ExportError = ExportError + "\n ";
                                ExportError = ExportError + rethostNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ExportError = string.Empty;
                            }
                            // One line per Info, Error or Warn reply node is appended to the
                            // shared sb. A "Status OK" message appends an empty line.
                            CommonUtilities.GetInstance().sb.AppendLine(ExportError.ToString());
                        }
                    }
                }
            }
            catch
            {
                //Ignore Loggoing Error in XML
            }
            // The raw reply is returned whatever the status. An exception in logging does not
            // change it.
            return resp;
        }
        /// <summary>
        /// Sends both ends of the range as FromModifiedDate and ToModifiedDate directly under the
        /// query element, with no ModifiedDateRangeFilter wrapper. Apart from that, its extra
        /// elements, session handling, logging and return match the other export queries.
        /// </summary>
        public static string GetListFromQuickBookModifiedDate(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            System.Xml.XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            System.Xml.XmlElement TransactionQueryRq = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(TransactionQueryRq);
            TransactionQueryRq.SetAttribute("requestID", "1");
            System.Xml.XmlElement FromDateReq = inputXMLDoc.CreateElement("FromModifiedDate");
            System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
            // The offset for FromDate is taken at FromDate, and the offset for ToDate is taken
            // separately below.
            TimeSpan tsOffset = localZone.GetUtcOffset(FromDate);
            String onlyDigit = String.Empty;
            if (!tsOffset.ToString().Contains("-") && !tsOffset.ToString().Contains("+"))
            {
                onlyDigit = "+" + tsOffset.ToString().Substring(0, tsOffset.ToString().Length - 3);
            }
            else if (tsOffset.ToString().Contains("-"))
            {
                onlyDigit = tsOffset.ToString().Substring(0, tsOffset.ToString().Length - 3);
            }
            else if (tsOffset.ToString().Contains("+"))
            {
                onlyDigit = "+" + tsOffset.ToString().Substring(0, tsOffset.ToString().Length - 3);
            }
            // AppendChild returns the appended node, so its text is set in the same statement.
            // FromModifiedDate is placed first under the query element.
            TransactionQueryRq.AppendChild(FromDateReq).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + onlyDigit.ToString();

            // Because ToDate gets its own offset, a range that crosses a daylight saving change
            // carries two different suffixes. In a zone at -05:00 in winter and -04:00 in summer,
            // a winter FromDate ends in "-05:00" and a summer ToDate in "-04:00".
            TimeSpan tsOffset1 = localZone.GetUtcOffset(ToDate);
            String onlyDigit1 = String.Empty;
            if (!tsOffset1.ToString().Contains("-") && !tsOffset1.ToString().Contains("+"))
            {
                onlyDigit1 = "+" + tsOffset1.ToString().Substring(0, tsOffset1.ToString().Length - 3);
            }
            else if (tsOffset1.ToString().Contains("-"))
            {
                onlyDigit1 = tsOffset1.ToString().Substring(0, tsOffset1.ToString().Length - 3);
            }
            else if (tsOffset1.ToString().Contains("+"))
            {
                onlyDigit1 = "+" + tsOffset1.ToString().Substring(0, tsOffset1.ToString().Length - 3);
            }

            System.Xml.XmlElement ToDateReq = inputXMLDoc.CreateElement("ToModifiedDate");
            // ToModifiedDate is placed right after FromModifiedDate. Both come before
            // IncludeLineItems and the type-specific elements.
            TransactionQueryRq.AppendChild(ToDateReq).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + onlyDigit1.ToString();
            if (TransTypeReq != "TimeTrackingQueryRq" && TransTypeReq != "PriceLevelQueryRq")
            {
                System.Xml.XmlElement IncludeLineItemsReq = inputXMLDoc.CreateElement("IncludeLineItems");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(IncludeLineItemsReq);
                QueryRq.InnerText = "1";
            }
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("OwnerID");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("OwnerID");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("OwnerID");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "0";
            }
            // ItemReceiptQueryRq gets IncludeLinkedTxns 1 and OwnerID 0 in that order, the same as
            // in the InActive filter variant.
            if(TransTypeReq=="ItemReceiptQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "1";
                System.Xml.XmlElement OwnerIDReq1 = inputXMLDoc.CreateElement("OwnerID");
                System.Xml.XmlNode QueryRq1 = TransactionQueryRq.AppendChild(OwnerIDReq1);
                QueryRq1.InnerText = "0";

            }
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "1";
            }
            string detailReq = inputXMLDoc.OuterXml;
            //start running quickbook instance
            string resp = string.Empty;
            string companyFile_EXport = string.Empty;
            // The session ticket is picked the same way as everywhere else in this file: in
            // desktop mode the stored session ends and QBFileName is opened again.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                companyFile_EXport = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = companyFile_EXport;
            }
            else
                companyFile_EXport = CommonUtilities.GetInstance().ticketvalue;
            // Not wrapped in a try, so a COM failure reaches the caller as it is.
            resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(companyFile_EXport, detailReq);
            //start logging code
            try
            {
                string directoryPath = CommonUtilities.GetInstance().logDirectoryPath;
                // The log files are written to logDirectoryPath with fixed names and overwrite
                // earlier runs. A failure to save is swallowed.
                inputXMLDoc.Save(directoryPath + "\\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    XmlDocument xmlloginfo = new XmlDocument();
                    xmlloginfo.LoadXml(resp);
                    xmlloginfo.Save(directoryPath + "\\ExportResponse.xml");
                }
                string ExportError = string.Empty;
                string data = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument response = new XmlDocument();
                    response.LoadXml(resp);
                    foreach (XmlNode rethostNode in response.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        string responseCode = rethostNode.Attributes["statusSeverity"].Value.ToString();
                        if (responseCode == "Info" || responseCode == "Error" || responseCode == "Warn")
                        {
                            data = string.Empty;
                            try
                            {
                                string responseStatus = rethostNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            ExportError = rethostNode.Attributes["statusMessage"].Value.ToString();
                            if (!ExportError.Contains("Status OK"))
                            {
                                ExportError = "\nThe Export Error is : ";
                                ExportError = ExportError + "\n ";
                                ExportError = ExportError + rethostNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ExportError = string.Empty;
                            }
                            // Status lines from this query build up in the shared sb alongside
                            // those from earlier calls.
                            CommonUtilities.GetInstance().sb.AppendLine(ExportError.ToString());
                        }
                    }
                }
            }
            catch
            {
                //Ignore Loggoing Error in XML
            }
            // The raw reply string is returned for the caller to parse. Errors show only through
            // its status attributes and the sb text.
            return resp;
        }
        /// <summary>
        /// Combines the two variants above: ActiveStatus All first, then FromModifiedDate and
        /// ToModifiedDate directly under the query element, each with its own local offset. It then
        /// adds the same type-specific elements and does the same sending and logging.
        /// </summary>
        public static string GetListFromQuickBookModifiedDateForInActiveFilter(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            System.Xml.XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            System.Xml.XmlElement TransactionQueryRq = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(TransactionQueryRq);
            TransactionQueryRq.SetAttribute("requestID", "1");
            System.Xml.XmlElement ActiveStatus = inputXMLDoc.CreateElement("ActiveStatus");
            System.Xml.XmlNode ActiveStatusNode = TransactionQueryRq.AppendChild(ActiveStatus);
            // "All" asks for records in any active state. The element is appended first, ahead of
            // both date elements.
            ActiveStatusNode.InnerText = "All";
            System.Xml.XmlElement FromDateReq = inputXMLDoc.CreateElement("FromModifiedDate");
            System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
            TimeSpan tsOffset = localZone.GetUtcOffset(FromDate);
            String onlyDigit = String.Empty;
            if (!tsOffset.ToString().Contains("-") && !tsOffset.ToString().Contains("+"))
            {
                onlyDigit = "+" + tsOffset.ToString().Substring(0, tsOffset.ToString().Length - 3);
            }
            else if (tsOffset.ToString().Contains("-"))
            {
                onlyDigit = tsOffset.ToString().Substring(0, tsOffset.ToString().Length - 3);
            }
            else if (tsOffset.ToString().Contains("+"))
            {
                onlyDigit = "+" + tsOffset.ToString().Substring(0, tsOffset.ToString().Length - 3);
            }
            TransactionQueryRq.AppendChild(FromDateReq).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + onlyDigit.ToString();

            // The ToDate offset is worked out apart from the FromDate offset. For example, a
            // ToDate at a +01:00 offset is sent ending "+01:00" even if FromDate used "+00:00".
            TimeSpan tsOffset1 = localZone.GetUtcOffset(ToDate);
            String onlyDigit1 = String.Empty;
            if (!tsOffset1.ToString().Contains("-") && !tsOffset1.ToString().Contains("+"))
            {
                onlyDigit1 = "+" + tsOffset1.ToString().Substring(0, tsOffset1.ToString().Length - 3);
            }
            else if (tsOffset1.ToString().Contains("-"))
            {
                onlyDigit1 = tsOffset1.ToString().Substring(0, tsOffset1.ToString().Length - 3);
            }
            else if (tsOffset1.ToString().Contains("+"))
            {
                onlyDigit1 = "+" + tsOffset1.ToString().Substring(0, tsOffset1.ToString().Length - 3);
            }

            System.Xml.XmlElement ToDateReq = inputXMLDoc.CreateElement("ToModifiedDate");
            TransactionQueryRq.AppendChild(ToDateReq).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + onlyDigit1.ToString();
            // IncludeLineItems is skipped only for TimeTrackingQueryRq and PriceLevelQueryRq, as
            // in the other export queries.
            if (TransTypeReq != "TimeTrackingQueryRq" && TransTypeReq != "PriceLevelQueryRq")
            {
                System.Xml.XmlElement IncludeLineItemsReq = inputXMLDoc.CreateElement("IncludeLineItems");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(IncludeLineItemsReq);
                QueryRq.InnerText = "1";
            }
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("OwnerID");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("OwnerID");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("OwnerID");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "0";
            }
            // For ItemReceiptQueryRq, IncludeLinkedTxns comes before OwnerID. QueryRq3 holds the
            // first element and QueryRq the second, despite their names.
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                System.Xml.XmlElement ItemReceipt = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                System.Xml.XmlNode QueryRq3 = TransactionQueryRq.AppendChild(ItemReceipt);
                QueryRq3.InnerText = "1";
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("OwnerID");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "0";
            }
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                System.Xml.XmlElement OwnerIDReq = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                System.Xml.XmlNode QueryRq = TransactionQueryRq.AppendChild(OwnerIDReq);
                QueryRq.InnerText = "1";
            }
            string detailReq = inputXMLDoc.OuterXml;
            //start running quickbook instance
            string resp = string.Empty;
            string companyFile_EXport = string.Empty;
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                companyFile_EXport = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                CommonUtilities.GetInstance().QBSessionTicket = companyFile_EXport;
            }
            else
                companyFile_EXport = CommonUtilities.GetInstance().ticketvalue;
            // Outside any try, so a COM failure propagates before any log file is written.
            resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(companyFile_EXport, detailReq);
            //start logging code
            try
            {
                string directoryPath = CommonUtilities.GetInstance().logDirectoryPath;
                // The request is saved under the same fixed file name as in the other export
                // queries, so only the latest export's request remains there.
                inputXMLDoc.Save(directoryPath + "\\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    XmlDocument xmlloginfo = new XmlDocument();
                    xmlloginfo.LoadXml(resp);
                    xmlloginfo.Save(directoryPath + "\\ExportResponse.xml");
                }
                string ExportError = string.Empty;
                string data = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument response = new XmlDocument();
                    response.LoadXml(resp);
                    foreach (XmlNode rethostNode in response.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs")))
                    {
                        string responseCode = rethostNode.Attributes["statusSeverity"].Value.ToString();
                        if (responseCode == "Info" || responseCode == "Error" || responseCode == "Warn")
                        {
                            data = string.Empty;
                            try
                            {
                                string responseStatus = rethostNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            // The status message decides between an empty line ("Status OK") and
                            // the error header plus message. Either way one line goes to sb.
                            ExportError = rethostNode.Attributes["statusMessage"].Value.ToString();
                            if (!ExportError.Contains("Status OK"))
                            {
                                ExportError = "\nThe Export Error is : ";
                                ExportError = ExportError + "\n ";
                                ExportError = ExportError + rethostNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                ExportError = string.Empty;
                            }
                            CommonUtilities.GetInstance().sb.AppendLine(ExportError.ToString());
                        }
                    }
                }
            }
            catch
            {
                //Ignore Loggoing Error in XML
            }
            // The raw reply is returned even when logging failed or the status was Error.
            return resp;
        }


        #region fetch data using Data service

        public static async Task GetQBOnlineData()
        {
            // GetQBOServiceContext is awaited with a null argument. The resulting context is then
            // shared by the two services created below.
            ServiceContext qboServiceContext = await DataProcessingBlocks.CommonUtilities.GetQBOServiceContext(null);
            DataService dataService = new DataService(qboServiceContext);
            // The query service is typed on SalesReceipt, so queries made through it return
            // SalesReceipt entities.
            QueryService<SalesReceipt> querySvc = new QueryService<SalesReceipt>(qboServiceContext);


            // The OpenForms indexer returns null when no open form has that name. Casting null to
            // the form type gives null instead of throwing.
            TransactionImporter.TransactionImporter parentForm = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]);
        }
        #endregion

        #endregion
    }
}
