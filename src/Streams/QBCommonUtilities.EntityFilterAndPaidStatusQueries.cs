using System;
using System.Collections.Generic;
using System.Xml;
namespace Streams
{
    public partial class QBCommonUtilities
    {
        #region General
        /// <summary>
        /// Queries the list named by TransTypeReq, filtered by both a transaction date range and a
        /// reference number range, and returns the response string exactly as ProcessRequest gave
        /// it. Both range filters are always written, so FromRefNum and ToRefNum are always sent as
        /// element text. Exceptions raised while building the request, opening the session or
        /// sending it reach the caller. Exceptions raised while logging or reading statuses are
        /// dropped.
        /// </summary>
        public static string GetListFromQuickBookTxnDate(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum)
        {
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            // The version attribute comes from the shared SuportedVersion at call time, so
            // changing that setting changes every later request built in this class.
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError makes the processor stop at the first failing request in the message
            // set; this set holds only one request, tagged with requestID 1.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // TransTypeReq is used unchanged as the request element's name, so it must be a valid
            // XML element name. It must also end in "Rq" for the response lookup further down to
            // find the reply, as in "InvoiceQueryRq".
            XmlElement TransType = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(TransType);
            TransType.SetAttribute("requestID", "1");
            XmlElement TxnDateRangeFilter = inputXMLDoc.CreateElement("TxnDateRangeFilter");
            TransType.AppendChild(TxnDateRangeFilter);
            XmlElement FromTxnDate = inputXMLDoc.CreateElement("FromTxnDate");
            // The yyyy-MM-dd format drops the time of day from FromDate and ToDate and pads the
            // month and day to two digits.
            FromTxnDate.InnerText = FromDate.ToString("yyyy-MM-dd");
            TxnDateRangeFilter.AppendChild(FromTxnDate);
            XmlElement ToTxnDate = inputXMLDoc.CreateElement("ToTxnDate");
            ToTxnDate.InnerText = ToDate.ToString("yyyy-MM-dd");
            TxnDateRangeFilter.AppendChild(ToTxnDate);
            XmlElement RefNumberRangeFilter = inputXMLDoc.CreateElement("RefNumberRangeFilter");
            TransType.AppendChild(RefNumberRangeFilter);
            XmlElement FromRefNumber = inputXMLDoc.CreateElement("FromRefNumber");
            FromRefNumber.InnerText = FromRefNum;
            RefNumberRangeFilter.AppendChild(FromRefNumber);
            XmlElement ToRefNumber = inputXMLDoc.CreateElement("ToRefNumber");
            ToRefNumber.InnerText = ToRefNum;
            RefNumberRangeFilter.AppendChild(ToRefNumber);
            // Among these checks, TimeTrackingQueryRq is the only request type that gets no
            // IncludeLineItems element; every other type asks for its line items with the value 1.
            if (TransTypeReq != "TimeTrackingQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLineItems");
                TransType.AppendChild(IncludeLineItems);
                IncludeLineItems.InnerText = "1";
            }
            // The type-specific elements below are appended after IncludeLineItems, in the order
            // the checks run. At most one check can match, because each compares TransTypeReq with
            // a different name.
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            // Item receipt queries get IncludeLinkedTxns and then OwnerID 0, in that order; vendor
            // credit queries below get only IncludeLinkedTxns.
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement IncludeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TransType.AppendChild(IncludeLinkedTxns);
                IncludeLinkedTxns.InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement IncludeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TransType.AppendChild(IncludeLinkedTxns);
                IncludeLinkedTxns.InnerText = "1";
            }
            // OuterXml serializes the whole document, including the declaration and the qbxml
            // processing instruction. This string is what gets sent; the document itself is saved
            // to the log only after the reply arrives.
            string outputXMLString = inputXMLDoc.OuterXml;
            string strticket = string.Empty;
            string resp = string.Empty;
            // The desktop mode closes the session held in the shared settings and opens a new one
            // on QBFileName in any file mode. A stored ticket that can no longer be ended is
            // ignored; a failure to open the file reaches the caller.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                strticket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                // Storing the new ticket on the singleton lets the next call end this session
                // before it begins its own.
                DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = strticket;
            }
            else
            {
                // Outside desktop mode, no session is begun or ended here, and QBFileName is not
                // used; ticketvalue must already hold a ticket the processor accepts.
                strticket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
            }
            // This call sits outside the try block, so a failure here reaches the caller, and in
            // desktop mode that happens after the stored session has already been replaced.
            resp = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(strticket, outputXMLString);
            try
            {
                string logDirectory = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                // The request and response go to fixed file names in the log directory, so each
                // call from any of these methods overwrites the files of the previous one.
                inputXMLDoc.Save(logDirectory + "\\ExportRequest.xml");
                // An empty response skips both the response log and the status scan, and the empty
                // string is returned unchanged.
                if (resp != string.Empty)
                {
                    XmlDocument responseXmlDoc1 = new XmlDocument();
                    // The response is parsed once here to save it and again below to scan it. If
                    // the text is not well-formed XML, LoadXml throws and the catch at the end
                    // skips everything after it.
                    responseXmlDoc1.LoadXml(resp);
                    responseXmlDoc1.Save(logDirectory + "\\ExportResponse.xml");
                }
                string strError = string.Empty;
                string LinkedTxnIDLog = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(resp);
                    // The response element name is formed by swapping "Rq" for "Rs":
                    // "InvoiceQueryRq" gives the path /QBXML/QBXMLMsgsRs/InvoiceQueryRs. Replace
                    // changes every "Rq" in the name, not only the suffix, and a name with no "Rq"
                    // is looked up as given.
                    XmlNodeList querynode = responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    XmlNode oNode;
                    for (int j = 0; j < querynode.Count; j++)
                    {
                        oNode = querynode.Item(j);
                        // statusSeverity is read without a null check; a response element without
                        // it throws, which ends the loop, and the outer catch drops the exception.
                        string Status = oNode.Attributes["statusSeverity"].Value.ToString();
                        // Only the severities Info, Error and Warn are written to the builder; any
                        // other value is skipped without a message.
                        if (Status == "Info" || Status == "Error" || Status == "Warn")
                        {
                            LinkedTxnIDLog = string.Empty;
                            try
                            {
                                string requestID = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            strError = oNode.Attributes["statusMessage"].Value.ToString();
                            // A message containing "Status OK" becomes an empty string, so
                            // AppendLine still adds a blank line for it. Any other message gets a
                            // prefix: a newline, the heading "The Export Error is : ", another
                            // newline and a space. For example, statusMessage "Object not found"
                            // is stored as "\nThe Export Error is : \n Object not found" followed
                            // by a line break.
                            if (strError.Contains("Status OK") == false)
                            {
                                strError = "\nThe Export Error is : ";
                                strError += "\n ";
                                strError += oNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                strError = string.Empty;
                            }
                            // sb belongs to the singleton and is not cleared in these methods, so
                            // messages from successive calls pile up until other code reads or
                            // resets it.
                            DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(strError.ToString());
                        }
                    }
                }
            }
            catch
            {
            }

            // The response is returned whether or not the logging and status scan succeeded.
            return resp;
        }

        /// <summary>
        /// Queries the list named by TransTypeReq, optionally limited to the names in entityFilter,
        /// and returns the raw response. An empty list, or a list with an "All" entry anywhere in
        /// it, adds no filter and so asks for every record. A null list throws at Count before any
        /// session is touched.
        /// </summary>
        public static string GetListFromQuickBookEntityFilter(string TransTypeReq, string QBFileName, List<string> entityFilter)
        {
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement TransType = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(TransType);
            TransType.SetAttribute("requestID", "1");
            if (entityFilter.Count != 0)
            {
                if (entityFilter.Contains("All") == false)
                {
                    // Billing rates are matched by FullName elements placed directly under the
                    // request, one for each entry, with the suffix "     :     BillingRate"
                    // removed. For example, "Standard     :     BillingRate" is sent as
                    // "Standard".
                    if (TransTypeReq == "BillingRateQueryRq")
                    {
                        foreach (string selectedItem_loopVariable in entityFilter)
                        {
                            string selectedItem = selectedItem_loopVariable;
                            XmlElement BillingRateRef = inputXMLDoc.CreateElement("FullName");
                            BillingRateRef.InnerText = selectedItem.Replace("     :     BillingRate", string.Empty);
                            TransType.AppendChild(BillingRateRef);
                        }
                    }
                    else if (TransTypeReq != "TimeTrackingQueryRq" && TransTypeReq != "ClassQueryRq")
                    {
                        XmlElement EntityFilter = inputXMLDoc.CreateElement("EntityFilter");
                        TransType.AppendChild(EntityFilter);
                        foreach (string selectedItem_loopVariable in entityFilter)
                        {
                            string selectedItem = selectedItem_loopVariable;
                            XmlElement FullName = inputXMLDoc.CreateElement("FullName");
                            // Only the exact suffix "     :     Employee", with five spaces on
                            // each side of the colon, is removed. "X     :     Employee" is sent
                            // as "X", and an entry without that suffix is sent unchanged.
                            FullName.InnerText = selectedItem.Replace("     :     Employee", string.Empty);
                            EntityFilter.AppendChild(FullName);
                        }
                    }
                    else if (TransTypeReq == "ClassQueryRq")
                    {
                        // Classes are filtered by their own full names instead of by
                        // an entity.
                        foreach (string selectedItem_loopVariable in entityFilter)
                        {
                            string selectedItem = selectedItem_loopVariable;
                            XmlElement FullName = inputXMLDoc.CreateElement("FullName");
                            // Class names are stripped of the same employee suffix as entity names
                            // before they are sent.
                            FullName.InnerText = selectedItem.Replace("     :     Employee", string.Empty);
                            TransType.AppendChild(FullName);
                        }
                    }
                    else
                    {
                        // Only TimeTrackingQueryRq reaches this branch, and its names are wrapped
                        // in TimeTrackingEntityFilter instead of EntityFilter.
                        XmlElement EntityFilter = inputXMLDoc.CreateElement("TimeTrackingEntityFilter");
                        TransType.AppendChild(EntityFilter);
                        foreach (string selectedItem_loopVariable in entityFilter)
                        {
                            string selectedItem = selectedItem_loopVariable;
                            XmlElement FullName = inputXMLDoc.CreateElement("FullName");
                            FullName.InnerText = selectedItem.Replace("     :     Employee", string.Empty);
                            EntityFilter.AppendChild(FullName);
                        }
                    }
                }
            }
            // Time tracking, vehicle mileage and billing rate queries get no IncludeLineItems.
            // Every other type gets it with the value 1, placed after any filter elements.
            if (TransTypeReq != "TimeTrackingQueryRq" && TransTypeReq != "VehicleMileageQueryRq" && TransTypeReq != "BillingRateQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLineItems");
                TransType.AppendChild(IncludeLineItems);
                IncludeLineItems.InnerText = "1";
            }
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }

            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            // These transaction queries get OwnerID 0 but no IncludeLinkedTxns, while the bill and
            // invoice queries below get IncludeLinkedTxns followed by OwnerID.
            if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "CreditMemoQueryRq" || TransTypeReq == "BillPaymentCreditCardQueryRq" || TransTypeReq == "CreditCardChargeQueryRq" || TransTypeReq == "CreditCardCreditQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "EstimateQueryRq" || TransTypeReq == "SalesReceiptQueryRq" || TransTypeReq == "CheckQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "BillQueryRq" || TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement IncludeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TransType.AppendChild(IncludeLinkedTxns);
                IncludeLinkedTxns.InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement IncludeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TransType.AppendChild(IncludeLinkedTxns);
                IncludeLinkedTxns.InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement IncludeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TransType.AppendChild(IncludeLinkedTxns);
                IncludeLinkedTxns.InnerText = "1";
            }
            // From here to the return, the method does the same as the date-range query. In
            // desktop mode the stored session is replaced, then the request is sent, logged to the
            // same two files, and its statuses are appended to the shared builder.
            string outputXMLString = inputXMLDoc.OuterXml;
            string strticket = string.Empty;
            string resp = string.Empty;
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                strticket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = strticket;
            }
            else
            {
                strticket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
            }
            // As in the date-range query, a failure to begin the session or to process the request
            // reaches the caller; only an EndSession failure on the old ticket is ignored.
            resp = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(strticket, outputXMLString);
            try
            {
                string logDirectory = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                inputXMLDoc.Save(logDirectory + "\\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    XmlDocument responseXmlDoc1 = new XmlDocument();
                    responseXmlDoc1.LoadXml(resp);
                    responseXmlDoc1.Save(logDirectory + "\\ExportResponse.xml");
                }
                string strError = string.Empty;
                string LinkedTxnIDLog = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(resp);
                    // The path rule is the same as before: a "BillQueryRq" request is read back
                    // from /QBXML/QBXMLMsgsRs/BillQueryRs.
                    XmlNodeList querynode = responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    XmlNode oNode;
                    for (int j = 0; j < querynode.Count; j++)
                    {
                        oNode = querynode.Item(j);
                        string Status = oNode.Attributes["statusSeverity"].Value.ToString();
                        if (Status == "Info" || Status == "Error" || Status == "Warn")
                        {
                            LinkedTxnIDLog = string.Empty;

                            try
                            {
                                string requestID = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // A missing statusMessage throws here, and the outer catch ends the
                            // scan; messages already appended to sb stay there.
                            strError = oNode.Attributes["statusMessage"].Value.ToString();
                            if (strError.Contains("Status OK") == false)
                            {
                                strError = "\nThe Export Error is : ";
                                strError += "\n ";
                                strError += oNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                strError = string.Empty;
                            }
                            DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(strError.ToString());
                        }
                    }
                }
            }
            catch
            {
            }

            // The raw response is returned even if the log write or the status scan failed.
            return resp;
        }

        /// <summary>
        /// Queries the list named by TransTypeReq by paid status, optionally limited to entity
        /// names, and returns the raw response. paidStatus is written as element text exactly as
        /// given, so it must be a value the processor accepts for PaidStatus. Unlike the
        /// entity-filter query, any type with a non-empty list that has no "All" entry gets a plain
        /// EntityFilter, including time tracking and class queries.
        /// </summary>
        public static string GetListFromQuickBookPaidStatus(string TransTypeReq, string QBFileName, string paidStatus, List<string> entityFilter)
        {
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement TransType = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(TransType);
            TransType.SetAttribute("requestID", "1");
            // The filter rules match the entity-filter query: an empty list or an "All" entry
            // means no filter, and each name loses the "     :     Employee" suffix before it is
            // sent.
            if (entityFilter.Count != 0)
            {
                if (entityFilter.Contains("All") == false)
                {
                    XmlElement EntityFilter = inputXMLDoc.CreateElement("EntityFilter");
                    TransType.AppendChild(EntityFilter);
                    foreach (string selectedItem_loopVariable in entityFilter)
                    {
                        string selectedItem = selectedItem_loopVariable;
                        XmlElement FullName = inputXMLDoc.CreateElement("FullName");
                        FullName.InnerText = selectedItem.Replace("     :     Employee", string.Empty);
                        EntityFilter.AppendChild(FullName);
                    }
                }
            }
            // PaidStatus is always added, after any EntityFilter and before IncludeLineItems, so
            // the request's children appear in that order.
            XmlElement PaidStatus = inputXMLDoc.CreateElement("PaidStatus");
            TransType.AppendChild(PaidStatus);
            PaidStatus.InnerText = paidStatus;
            // Among these checks, only time tracking queries go without IncludeLineItems here;
            // vehicle mileage and billing rate queries still receive it, unlike in the
            // entity-filter query.
            if (TransTypeReq != "TimeTrackingQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLineItems");
                TransType.AppendChild(IncludeLineItems);
                IncludeLineItems.InnerText = "1";
            }
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            // Invoice, bill and item receipt queries each get IncludeLinkedTxns and then OwnerID
            // 0; vendor credit queries get only IncludeLinkedTxns.
            if (TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement IncludeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TransType.AppendChild(IncludeLinkedTxns);
                IncludeLinkedTxns.InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "BillQueryRq")
            {
                XmlElement IncludeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TransType.AppendChild(IncludeLinkedTxns);
                IncludeLinkedTxns.InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement IncludeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TransType.AppendChild(IncludeLinkedTxns);
                IncludeLinkedTxns.InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement IncludeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TransType.AppendChild(IncludeLinkedTxns);
                IncludeLinkedTxns.InnerText = "1";
            }
            string outputXMLString = inputXMLDoc.OuterXml;
            string strticket = string.Empty;
            string resp = string.Empty;
            // The session rules are the same as in the other queries: in desktop mode the stored
            // ticket is ended and replaced, and otherwise ticketvalue is used without opening
            // QBFileName.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                strticket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = strticket;
            }
            else
            {
                strticket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
            }
            // A failure to send reaches the caller, because only the logging and status scan below
            // are wrapped in the try block.
            resp = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(strticket, outputXMLString);
            try
            {
                string logDirectory = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                // The same fixed ExportRequest.xml and ExportResponse.xml files are overwritten
                // here.
                inputXMLDoc.Save(logDirectory + "\\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    XmlDocument responseXmlDoc1 = new XmlDocument();
                    responseXmlDoc1.LoadXml(resp);
                    responseXmlDoc1.Save(logDirectory + "\\ExportResponse.xml");
                }

                string strError = string.Empty;
                string LinkedTxnIDLog = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(resp);
                    // For example, a paid-status query named "InvoiceQueryRq" is read back from
                    // /QBXML/QBXMLMsgsRs/InvoiceQueryRs.
                    XmlNodeList querynode = responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    XmlNode oNode;
                    for (int j = 0; j < querynode.Count; j++)
                    {
                        oNode = querynode.Item(j);
                        string Status = oNode.Attributes["statusSeverity"].Value.ToString();
                        if (Status == "Info" || Status == "Error" || Status == "Warn")
                        {

                            LinkedTxnIDLog = string.Empty;

                            try
                            {
                                string requestID = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // A "Status OK" message adds a blank line to sb; any other message is
                            // added after the export error heading.
                            strError = oNode.Attributes["statusMessage"].Value.ToString();
                            if (strError.Contains("Status OK") == false)
                            {
                                strError = "\nThe Export Error is : ";
                                strError += "\n ";
                                strError += oNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                strError = string.Empty;
                            }
                            DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(strError.ToString());
                        }
                    }
                }
            }
            catch
            {
            }

            // The raw response is returned even if the log write or the status scan failed.
            return resp;
        }
        /// <summary>
        /// This overload has no entity list. It builds the same request the four-argument overload
        /// would build with an empty list, then sends, logs and scans it in the same way.
        /// </summary>
        public static string GetListFromQuickBookPaidStatus(string TransTypeReq, string QBFileName, string paidStatus)
        {
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement TransType = inputXMLDoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(TransType);
            TransType.SetAttribute("requestID", "1");
            // PaidStatus is the first child of the request element here, because no filter comes
            // before it.
            XmlElement PaidStatus = inputXMLDoc.CreateElement("PaidStatus");
            TransType.AppendChild(PaidStatus);
            PaidStatus.InnerText = paidStatus;
            if (TransTypeReq != "TimeTrackingQueryRq")
            {
                XmlElement IncludeLineItems = inputXMLDoc.CreateElement("IncludeLineItems");
                TransType.AppendChild(IncludeLineItems);
                IncludeLineItems.InnerText = "1";
            }
            if (TransTypeReq == "ItemInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "ItemNonInventoryQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "ItemServiceQueryRq")
            {
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            // The type-specific elements match the four-argument overload: IncludeLinkedTxns and
            // OwnerID 0 for invoices, bills and item receipts, and IncludeLinkedTxns alone for
            // vendor credits.
            if (TransTypeReq == "InvoiceQueryRq")
            {
                XmlElement IncludeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TransType.AppendChild(IncludeLinkedTxns);
                IncludeLinkedTxns.InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "BillQueryRq")
            {
                XmlElement IncludeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TransType.AppendChild(IncludeLinkedTxns);
                IncludeLinkedTxns.InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "ItemReceiptQueryRq")
            {
                XmlElement IncludeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TransType.AppendChild(IncludeLinkedTxns);
                IncludeLinkedTxns.InnerText = "1";
                XmlElement OwnerID = inputXMLDoc.CreateElement("OwnerID");
                TransType.AppendChild(OwnerID);
                OwnerID.InnerText = "0";
            }
            if (TransTypeReq == "VendorCreditQueryRq")
            {
                XmlElement IncludeLinkedTxns = inputXMLDoc.CreateElement("IncludeLinkedTxns");
                TransType.AppendChild(IncludeLinkedTxns);
                IncludeLinkedTxns.InnerText = "1";
            }
            string outputXMLString = inputXMLDoc.OuterXml;
            string strticket = string.Empty;
            string resp = string.Empty;
            // The desktop session is replaced exactly as in the other queries, and the new ticket
            // is stored for the next call.
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                try
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.EndSession(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                strticket = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket = strticket;
            }
            else
            {
                // When desktop mode is off, the ticket held in ticketvalue is used without any
                // check on it.
                strticket = DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue;
            }
            // Exceptions from ProcessRequest reach the caller; only the code after this call is
            // wrapped in the try block.
            resp = DataProcessingBlocks.CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(strticket, outputXMLString);
            try
            {
                string logDirectory = DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath;
                inputXMLDoc.Save(logDirectory + "\\ExportRequest.xml");
                if (resp != string.Empty)
                {
                    XmlDocument responseXmlDoc1 = new XmlDocument();
                    responseXmlDoc1.LoadXml(resp);
                    responseXmlDoc1.Save(logDirectory + "\\ExportResponse.xml");
                }
                string strError = string.Empty;
                string LinkedTxnIDLog = string.Empty;
                if (resp != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(resp);
                    // The reply element is found by replacing "Rq" with "Rs" in TransTypeReq, as
                    // in the other queries.
                    XmlNodeList querynode = responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    XmlNode oNode;
                    for (int j = 0; j < querynode.Count; j++)
                    {
                        oNode = querynode.Item(j);
                        string Status = oNode.Attributes["statusSeverity"].Value.ToString();
                        if (Status == "Info" || Status == "Error" || Status == "Warn")
                        {
                            LinkedTxnIDLog = string.Empty;

                            try
                            {
                                string requestID = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            strError = oNode.Attributes["statusMessage"].Value.ToString();
                            // Any message that does not contain "Status OK" is added to sb with
                            // the export error heading; an OK message adds an empty line.
                            if (strError.Contains("Status OK") == false)
                            {
                                strError = "\nThe Export Error is : ";
                                strError += "\n ";
                                strError += oNode.Attributes["statusMessage"].Value.ToString();
                            }
                            else
                            {
                                strError = string.Empty;
                            }
                            // Messages pile up in the shared builder across calls, because nothing
                            // here clears it.
                            DataProcessingBlocks.CommonUtilities.GetInstance().sb.AppendLine(strError.ToString());
                        }
                    }
                }
            }
            catch
            {
            }

            // The raw response is returned whatever happened while logging and scanning it.
            return resp;
        }
        #endregion
    }
}
