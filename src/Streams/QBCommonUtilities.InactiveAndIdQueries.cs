/*
 * Builds a single qbXML query request for a given request type and sends it through the shared
 * request processor. It returns the raw response text, or an empty string when nothing came back.
 * GetListFromQuickBookForInactive asks for every record of the type and adds options such as
 * ActiveStatus All, so inactive list entries come back as well.
 * GetListByTxnIDAndListIDFromQuickBook narrows the same kind of query to given TxnID or ListID
 * values. Both methods read the supported version, request processor, session ticket and log
 * directory from CommonUtilities.GetInstance(), and both store a freshly begun session ticket
 * there, so each call's session replaces the one before it. Both save the last request and
 * response as XML files and pass each status message on to the shared sb.
 */
using DataProcessingBlocks;
using Interop.QBXMLRP2Lib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using TransactionImporter;

namespace Streams
{
    public partial class QBCommonUtilities
    {
        #region GetListFromQuickBookForInactive

        /// <summary>
        /// Queries every record of the request type named by TransTypeReq (for example
        /// "InvoiceQueryRq") with no ID filter, and returns the response XML as a string. All
        /// exceptions are caught and logged. A caller therefore sees a failure only as an empty
        /// return, or as a non-empty response whose status messages were handed to sb.
        /// </summary>
        public static string GetListFromQuickBookForInactive(string TransTypeReq, string QBFileName)
        {
            // Resp stays empty unless ProcessRequest returns. It is the method's only result, so
            // callers can compare it with string.Empty to tell whether anything was received.
            string Resp = string.Empty;

            string strLogMsg = "";
            // Opening log marker. The same two lines are written again just before the return, so
            // one call's log entries sit between two marker blocks.
            strLogMsg = "\r\n------------------------------------- ";
            strLogMsg += "\r\nSTART  :  GetListFromQuickBookForInactive";
            CommonUtilities.GetInstance().writeInvoiceErrorLog(strLogMsg);

            try
            {


                // Req receives the serialized request once the whole document has been built
                // below.
                string Req = string.Empty;

                XmlDocument xmldoc = new XmlDocument();
                // The processing instruction comes out as qbxml version="…", with the value taken
                // from SuportedVersion; the request processor reads the qbXML version from it.
                xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", null, null));
                xmldoc.AppendChild(xmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                XmlElement qbXML = xmldoc.CreateElement("QBXML");
                xmldoc.AppendChild(qbXML);
                XmlElement qbXMLMsgsRq = xmldoc.CreateElement("QBXMLMsgsRq");
                qbXML.AppendChild(qbXMLMsgsRq);
                // stopOnError tells the processor to stop at the first message that fails; this
                // request carries only one message.
                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

                // The request element is named exactly as TransTypeReq, so the caller must pass a
                // valid qbXML request name. An invalid XML name makes CreateElement throw, and the
                // outer catch logs it.
                XmlElement innerElement = xmldoc.CreateElement(TransTypeReq);
                qbXMLMsgsRq.AppendChild(innerElement);
                // requestID 1 is the only ID used; each response node echoes it back.
                innerElement.SetAttribute("requestID", "1");


                // Adds per-type options to the request element. A request name with no case here
                // gets no child elements and is sent as an unfiltered query with the processor's
                // default options.
                switch (TransTypeReq)
                {
                    case "ARRefundCreditCardQueryRq":
                        {
                            // IncludeLineItems 1 asks for the line detail of each returned
                            // transaction, not just its header.
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            break;
                        }

                    case "TransferQueryRq":
                        {
                            // IncludeRetElement entries limit each returned transfer to the listed
                            // fields. A field missing from this list is absent from the response
                            // and from anything later parsed out of it.
                            XmlElement IncludeRetTxnID = xmldoc.CreateElement("IncludeRetElement");
                            innerElement.AppendChild(IncludeRetTxnID).InnerText = "TxnID";
                            XmlElement IncludeRetTimeCreated = xmldoc.CreateElement("IncludeRetElement");
                            innerElement.AppendChild(IncludeRetTimeCreated).InnerText = "TimeCreated";
                            XmlElement IncludeRetTimeModified = xmldoc.CreateElement("IncludeRetElement");
                            innerElement.AppendChild(IncludeRetTimeModified).InnerText = "TimeModified";
                            XmlElement IncludeRetEditSequence = xmldoc.CreateElement("IncludeRetElement");
                            innerElement.AppendChild(IncludeRetEditSequence).InnerText = "EditSequence";
                            XmlElement IncludeRetTxnNumber = xmldoc.CreateElement("IncludeRetElement");
                            innerElement.AppendChild(IncludeRetTxnNumber).InnerText = "TxnNumber";
                            XmlElement IncludeRetTxnDate = xmldoc.CreateElement("IncludeRetElement");
                            innerElement.AppendChild(IncludeRetTxnDate).InnerText = "TxnDate";
                            XmlElement IncludeRetTransferFromAccountRef = xmldoc.CreateElement("IncludeRetElement");
                            innerElement.AppendChild(IncludeRetTransferFromAccountRef).InnerText = "TransferFromAccountRef";
                            XmlElement IncludeRetFromAccountBalance = xmldoc.CreateElement("IncludeRetElement");
                            innerElement.AppendChild(IncludeRetFromAccountBalance).InnerText = "FromAccountBalance";
                            XmlElement IncludeRetTransferToAccountRef = xmldoc.CreateElement("IncludeRetElement");
                            innerElement.AppendChild(IncludeRetTransferToAccountRef).InnerText = "TransferToAccountRef";
                            XmlElement IncludeRetToAccountBalance = xmldoc.CreateElement("IncludeRetElement");
                            innerElement.AppendChild(IncludeRetToAccountBalance).InnerText = "ToAccountBalance";
                            XmlElement IncludeRetClassRef = xmldoc.CreateElement("IncludeRetElement");
                            innerElement.AppendChild(IncludeRetClassRef).InnerText = "ClassRef";
                            XmlElement IncludeRetAmount = xmldoc.CreateElement("IncludeRetElement");
                            innerElement.AppendChild(IncludeRetAmount).InnerText = "Amount";
                            XmlElement IncludeRetMemo = xmldoc.CreateElement("IncludeRetElement");
                            innerElement.AppendChild(IncludeRetMemo).InnerText = "Memo";
                            break;
                        }

                    case "BillPaymentCheckQueryRq":
                        {
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            break;
                        }

                    case "BillPaymentCreditCardQueryRq":
                        {
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            break;
                        }

                    case "BillQueryRq":
                        {
                            // Bills request line items, linked transactions and data extensions
                            // together.
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            // IncludeLinkedTxns 1 adds, to each returned transaction, the
                            // transactions linked to it.
                            XmlElement IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
                            innerElement.AppendChild(IncludeLinkedTxns).InnerText = "1";
                            // OwnerID 0 asks for data-extension values with owner ID 0 to be
                            // returned with each record.
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }

                    case "CheckQueryRq":
                        {
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }

                    case "CreditCardChargeQueryRq":
                        {
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }

                    case "CreditCardCreditQueryRq":
                        {
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }

                    case "CreditMemoQueryRq":
                        {
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }

                    case "DepositQueryRq":
                        {
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            break;
                        }

                    case "EstimateQueryRq":
                        {
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }

                    case "InventoryAdjustmentQueryRq":
                        {
                            // Inventory adjustments request line items only, with no owner ID.
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            break;
                        }

                    case "InvoiceQueryRq":
                        {
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            XmlElement IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
                            innerElement.AppendChild(IncludeLinkedTxns).InnerText = "1";
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }

                    case "JournalEntryQueryRq":
                        {
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            break;
                        }

                    case "PurchaseOrderQueryRq":
                        {
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }

                    case "ReceivePaymentQueryRq":
                        {
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            break;
                        }

                    case "SalesOrderQueryRq":
                        {
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }

                    case "SalesReceiptQueryRq":
                        {
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }

                    case "VendorCreditQueryRq":
                        {
                            // Vendor credits request line items and linked transactions but no
                            // owner ID.
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            XmlElement IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
                            innerElement.AppendChild(IncludeLinkedTxns).InnerText = "1";
                            break;
                        }

                    case "TransferInventoryQueryRq":
                        {
                            XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                            innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                            break;
                        }

                    case "ItemInventoryQueryRq":
                        {
                            // ActiveStatus All returns inactive as well as active records. Without
                            // it, a list query returns only active entries by default.
                            XmlElement ActiveStatus = xmldoc.CreateElement("ActiveStatus");
                            innerElement.AppendChild(ActiveStatus).InnerText = "All";
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }

                    case "ItemNonInventoryQueryRq":
                        {
                            XmlElement ActiveStatus = xmldoc.CreateElement("ActiveStatus");
                            innerElement.AppendChild(ActiveStatus).InnerText = "All";
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }

                    case "ItemInventoryAssemblyQueryRq":
                        {
                            XmlElement ActiveStatus = xmldoc.CreateElement("ActiveStatus");
                            innerElement.AppendChild(ActiveStatus).InnerText = "All";
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }

                    case "ItemServiceQueryRq":
                        {
                            XmlElement ActiveStatus = xmldoc.CreateElement("ActiveStatus");
                            innerElement.AppendChild(ActiveStatus).InnerText = "All";
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }

                    case "ClassQueryRq":
                    case "UnitOfMeasureSetQueryRq":
                    // Classes, unit-of-measure sets and inventory sites share one case and get
                    // only ActiveStatus All.
                    case "InventorySiteQueryRq":
                        {
                            XmlElement ActiveStatus = xmldoc.CreateElement("ActiveStatus");
                            innerElement.AppendChild(ActiveStatus).InnerText = "All";
                            break;
                        }

                    case "PriceLevelQueryRq":
                        {
                            XmlElement ActiveStatus = xmldoc.CreateElement("ActiveStatus");
                            innerElement.AppendChild(ActiveStatus).InnerText = "All";
                            break;
                        }

                    case "OtherNameQueryRq":
                        {
                            XmlElement ActiveStatus = xmldoc.CreateElement("ActiveStatus");
                            innerElement.AppendChild(ActiveStatus).InnerText = "All";
                            break;
                        }

                    case "PayrollItemWageQueryRq":
                    // Wage payroll items and vehicles also get only ActiveStatus All, with no
                    // owner ID.
                    case "VehicleQueryRq":
                        {
                            XmlElement ActiveStatus = xmldoc.CreateElement("ActiveStatus");
                            innerElement.AppendChild(ActiveStatus).InnerText = "All";
                            break;
                        }

                    case "EmployeeQueryRq":
                    case "CustomerQueryRq":
                    case "AccountQueryRq":
                    // Employees, customers, accounts and vendors get all records plus owner ID 0
                    // data extensions.
                    case "VendorQueryRq":
                        {
                            XmlElement ActiveStatus = xmldoc.CreateElement("ActiveStatus");
                            innerElement.AppendChild(ActiveStatus).InnerText = "All";
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }

                    case "GeneralDetailReportQueryRq":
                        {
                            XmlElement GeneralDetailReportType = xmldoc.CreateElement("GeneralDetailReportType");
                            // GeneralDetailReportValue is a member of this partial class. Its
                            // ToString text becomes the report type, and the same text decides
                            // whether the account filter below is added. A null value throws here,
                            // and the outer catch logs it.
                            innerElement.AppendChild(GeneralDetailReportType).InnerText = GeneralDetailReportValue.ToString();
                            if (GeneralDetailReportValue.ToString() == "MissingChecks")
                            {
                                XmlElement ReportAccountFilter = xmldoc.CreateElement("ReportAccountFilter");
                                innerElement.AppendChild(ReportAccountFilter);
                                // Adds one FullName per entry in AccountTypeFilterValue. With two
                                // entries the filter holds two FullName children in list order;
                                // with none it stays empty.
                                foreach (string account in AccountTypeFilterValue)
                                {
                                    XmlElement ReportAccountFilterType = xmldoc.CreateElement("FullName");
                                    ReportAccountFilter.AppendChild(ReportAccountFilterType).InnerText = account;
                                }
                            }
                            break;
                        }

                    case "GeneralSummaryReportQueryRq":
                        {
                            XmlElement GeneralSummaryReportType = xmldoc.CreateElement("GeneralSummaryReportType");
                            // The summary report type is also read from GeneralDetailReportValue,
                            // and no account filter is added for it.
                            innerElement.AppendChild(GeneralSummaryReportType).InnerText = GeneralDetailReportValue.ToString();
                            break;
                        }




                        
                    case "ItemReceiptQueryRq":
                        {
                            // In this method, item receipts get linked transactions and owner ID 0
                            // only. The by-ID method below also asks for line items.
                            XmlElement IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
                            innerElement.AppendChild(IncludeLinkedTxns).InnerText = "1";
                            XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                            innerElement.AppendChild(OwnerID).InnerText = "0";
                            break;
                        }



                }


                // OuterXml serializes the whole document, including the declaration and processing
                // instruction, into the string handed to the processor.
                Req = xmldoc.OuterXml;
                string result = string.Empty;

                // rdbdesktopbutton is a static flag on TransactionImporter. When it is true, a
                // fresh session is begun on QBFileName. Otherwise the stored ticketvalue is used
                // as-is and QBFileName plays no part.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    try
                    {
                        // Ending the stored ticket first closes any session left over from an
                        // earlier call. Its errors are discarded (for example, when no session is
                        // open yet) so that BeginSession still runs.
                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    }
                    catch
                    {
                    }
                    try
                    {
                        // qbFileOpenDoNotCare opens the file in whatever mode QuickBooks already
                        // has it in. The ticket returned here is written back to
                        // QBSessionTicket, so the next call ends it.
                        result = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                        CommonUtilities.GetInstance().QBSessionTicket = result;
                    }
                    catch (Exception exa)
                    {
                        // A failure to open the session is logged but does not stop the method.
                        // ProcessRequest then runs with an empty ticket and its exception lands in
                        // the catch below.
                        strLogMsg = "\r\nGetListFromQuickBookForInactive_QBRequestProcessor " + exa.Message + "\r\n" + exa.StackTrace;
                        CommonUtilities.GetInstance().writeInvoiceErrorLog(strLogMsg);

                    }
                }
                else
                {

                    // This path neither begins nor ends a session; the request goes out under
                    // ticketvalue.
                    result = CommonUtilities.GetInstance().ticketvalue;
                }


                try
                {
                    // ProcessRequest sends Req under the ticket in result and returns the response
                    // XML. Resp is assigned before any later step in this block can fail, so a
                    // save or parse error further down still leaves the received response to be
                    // returned.
                    Resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(result, Req);
                    // logDirectoryPath is the folder for both saved files. Each call overwrites
                    // the ExportRequest.xml and ExportResponse.xml left by the previous call, from
                    // either method.
                    string OurPath = CommonUtilities.GetInstance().logDirectoryPath;

                    // The request is saved only after ProcessRequest has returned. If sending
                    // throws, control jumps to the catch below and neither file is written for
                    // this call.
                    xmldoc.Save(OurPath + "\\ExportRequest.xml");

                    if (Resp != string.Empty)
                    {
                        XmlDocument xmldoc1 = new XmlDocument();
                        // A response that is not well-formed XML throws here. The catch at the end
                        // of this block logs it, and the raw Resp is still returned.
                        xmldoc1.LoadXml(Resp);

                        xmldoc1.Save(OurPath + "\\ExportResponse.xml");
                    }

                    string strerr = string.Empty;
                    string statusMessage = string.Empty;
                    if (Resp != string.Empty)
                    {
                        // The response is parsed a second time, here to read the status attributes
                        // of the response nodes.
                        XmlDocument xmldoc1 = new XmlDocument();
                        xmldoc1.LoadXml(Resp);


                        try
                        {
                            // The response element name is the request name with "Rq" replaced by
                            // "Rs". For example, "InvoiceQueryRq" gives the path
                            // /QBXML/QBXMLMsgsRs/InvoiceQueryRs. A name that matches nothing
                            // yields an empty list, and no status is recorded.
                            XmlNodeList nodeList = xmldoc1.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                            foreach (XmlNode node in nodeList)
                            {
                                //verifying the statuscode of the response request
                                //if the response is with error log it in log file
                                string ret = node.Attributes["statusSeverity"].Value.ToString();

                                // Info, Error and Warn are the severities the processor reports,
                                // so every matched node passes this test. A node without a
                                // statusSeverity attribute throws a NullReferenceException, which
                                // ends the loop and is logged by the catch below.
                                if (ret == "Info" || ret == "Error" || ret == "Warn")
                                {
                                    string error = string.Empty;


                                    try
                                    {
                                        // requestID is read only to check that it is present. A
                                        // missing attribute is logged, and the status handling for
                                        // the node continues.
                                        string reqID = node.Attributes["requestID"].Value.ToString();
                                    }
                                    catch (Exception ex)
                                    {
                                        strLogMsg = "\r\nGetListFromQuickBookForInactive_requestID " + ex.Message + "\r\n" + ex.StackTrace;
                                        CommonUtilities.GetInstance().writeInvoiceErrorLog(strLogMsg);

                                    }


                                    strerr = node.Attributes["statusMessage"].Value.ToString();
                                    // A message that does not contain "Status OK" is wrapped under
                                    // a heading: statusMessage "M" becomes "\nThe Export Error is
                                    // : \n M". An OK message becomes an empty string.
                                    if (!strerr.Contains("Status OK"))
                                    {
                                        strerr = "\nThe Export Error is : ";
                                        strerr += "\n ";
                                        strerr += node.Attributes["statusMessage"].Value.ToString();

                                    }
                                    else
                                    {
                                        strerr = string.Empty;

                                    }

                                    // Exactly one line reaches sb for each status node, so an OK
                                    // status still adds an empty line.
                                    CommonUtilities.GetInstance().sb.AppendLine(strerr.ToString());



                                }

                            }
                        }
                        catch (Exception exl)
                        {

                            // Parse and attribute errors stop the status loop early and are
                            // logged, while Resp keeps the received text.
                            strLogMsg = "\r\nGetListFromQuickBookForInactive_statusMessage  " + exl.Message + "\r\n" + exl.StackTrace;
                            CommonUtilities.GetInstance().writeInvoiceErrorLog(strLogMsg);


                        }





                    }


                }
                catch (Exception exes)
                {


                    // Exceptions from ProcessRequest, from saving either file, or from parsing the
                    // response land here. Resp keeps its value at that moment: empty if sending
                    // failed, otherwise the raw response.
                    strLogMsg = "\r\nGetListFromQuickBookForInactive_PleaseDisconnectOnlineCon  " + exes.Message + "\r\n" + exes.StackTrace;
                    CommonUtilities.GetInstance().writeInvoiceErrorLog(strLogMsg);

                }




            }
            catch (Exception exa)
            {
                // Catches failures that happen while the request is being built, such as an
                // invalid or null TransTypeReq passed to CreateElement, or a null report value in
                // the report cases. Resp is still empty in that case.
                strLogMsg = "\r\nGetListFromQuickBookForInactive_Main  " + exa.Message + "\r\n" + exa.StackTrace;
                CommonUtilities.GetInstance().writeInvoiceErrorLog(strLogMsg);
            }

            // Closing log marker, written whether or not an exception was caught above.
            strLogMsg = "\r\n------------------------------------- ";
            strLogMsg += "\r\nSTART  :  GetListFromQuickBookForInactive";
            CommonUtilities.GetInstance().writeInvoiceErrorLog(strLogMsg);

            // Empty when building or sending failed or when nothing came back. Otherwise this is
            // the raw response, even if its status reports an error.
            return Resp;





        }
        #endregion





        #region ------------------------------- Get Inactive Objects by specified ID  -------------------------
        // Gets Quickbooks Desktop objects by specified TxnID and ListID

        public static string GetListByTxnIDAndListIDFromQuickBook(string TransTypeReq, string QBFileName, List<string> ListAndTxnId)
        {
            // Builds the same envelope as the all-records query and adds one ListID or TxnID per
            // entry in ListAndTxnId, so only those records are requested. ListAndTxnId must not be
            // null: its Count is read outside any try block, so null throws to the caller.
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", null, null));
            xmldoc.AppendChild(xmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = xmldoc.CreateElement("QBXML");
            xmldoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = xmldoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement innerElement = xmldoc.CreateElement(TransTypeReq);
            qbXMLMsgsRq.AppendChild(innerElement);
            innerElement.SetAttribute("requestID", "1");

            // result will hold the session ticket used for ProcessRequest.
            string result = string.Empty;
            string Resp = string.Empty;


            // The two report requests get no ID filter here. They also have no case in the switch
            // below, so they are sent with only requestID and no report type.
            if (TransTypeReq == "GeneralDetailReportQueryRq" || TransTypeReq == "GeneralSummaryReportQueryRq")
            {

            }
            else if (TransTypeReq == "CustomerQueryRq" || TransTypeReq == "EmployeeQueryRq" || TransTypeReq == "VendorQueryRq" || TransTypeReq == "ClassQueryRq" || TransTypeReq == "ItemQueryRq" || TransTypeReq == "OtherNameQueryRq" || TransTypeReq == "ItemInventoryQueryRq"
                  || TransTypeReq == "PriceLevelQueryRq"
                  || TransTypeReq == "ItemNonInventoryQueryRq" || TransTypeReq == "ItemInventoryAssemblyQueryRq" || TransTypeReq == "ItemServiceQueryRq" || TransTypeReq == "ItemGroupQueryRq" || TransTypeReq == "BillingRateQueryRq" || TransTypeReq == "UnitOfMeasureSetQueryRq" || TransTypeReq == "AccountQueryRq" || TransTypeReq == "PayrollItemWageQueryRq" || TransTypeReq == "VehicleQueryRq")
            {
                // List-type requests identify records by ListID. With two IDs, two ListID elements
                // are appended in list order; duplicates are appended as given. An empty list adds
                // nothing, so the query then carries no ID filter.
                if (ListAndTxnId.Count > 0)
                {
                    foreach (string item in ListAndTxnId)
                    {
                        XmlElement ListID = xmldoc.CreateElement("ListID");
                        ListID.InnerText = item;
                        innerElement.AppendChild(ListID);
                    }
                }

            }


            else
            {
                // Every other request name, including any not listed above, is treated as a
                // transaction type and filtered by TxnID.
                if (ListAndTxnId.Count > 0)
                {
                    foreach (string item in ListAndTxnId)
                    {
                        XmlElement txnid = xmldoc.CreateElement("TxnID");
                        txnid.InnerText = item;
                        innerElement.AppendChild(txnid);
                    }
                }
            }




            // Options are appended after the ID elements, so each request element lists its IDs
            // first and then the include and owner elements. List types get no ActiveStatus here,
            // and a request name with no case is sent with its IDs only.
            switch (TransTypeReq)
            {
                case "ARRefundCreditCardQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        break;
                    }





                case "BillPaymentCheckQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        break;
                    }

                case "BillPaymentCreditCardQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        break;
                    }

                case "BillQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        XmlElement IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
                        innerElement.AppendChild(IncludeLinkedTxns).InnerText = "1";
                        XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                        innerElement.AppendChild(OwnerID).InnerText = "0";
                        break;
                    }

                case "CheckQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                        innerElement.AppendChild(OwnerID).InnerText = "0";
                        break;
                    }

                case "CreditCardChargeQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                        innerElement.AppendChild(OwnerID).InnerText = "0";
                        break;
                    }

                case "CreditCardCreditQueryRq":
                    {
                        // In this method, credit card credits request line items but no owner ID.
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        break;
                    }

                case "CreditMemoQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                        innerElement.AppendChild(OwnerID).InnerText = "0";
                        break;
                    }

                case "DepositQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        break;
                    }

                case "EstimateQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                        innerElement.AppendChild(OwnerID).InnerText = "0";
                        break;
                    }

                case "InventoryAdjustmentQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        break;
                    }

                case "InvoiceQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        XmlElement IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
                        innerElement.AppendChild(IncludeLinkedTxns).InnerText = "1";
                        XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                        innerElement.AppendChild(OwnerID).InnerText = "0";
                        break;
                    }

                case "JournalEntryQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        break;
                    }

                case "PurchaseOrderQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        // Purchase orders here also ask for linked transactions, in addition to
                        // line items and owner ID 0.
                        XmlElement IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
                        innerElement.AppendChild(IncludeLinkedTxns).InnerText = "1";
                        XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                        innerElement.AppendChild(OwnerID).InnerText = "0";
                        break;
                    }

                case "ReceivePaymentQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        break;
                    }

                case "SalesOrderQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                        innerElement.AppendChild(OwnerID).InnerText = "0";
                        break;
                    }

                case "SalesReceiptQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                        innerElement.AppendChild(OwnerID).InnerText = "0";
                        break;
                    }

                case "VendorCreditQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        XmlElement IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
                        innerElement.AppendChild(IncludeLinkedTxns).InnerText = "1";
                        break;
                    }

                case "TransferInventoryQueryRq":
                    {
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        break;
                    }

                case "ItemReceiptQueryRq":
                    {
                        // Item receipts here get line items, linked transactions and owner ID 0.
                        XmlElement IncludeLineItems = xmldoc.CreateElement("IncludeLineItems");
                        innerElement.AppendChild(IncludeLineItems).InnerText = "1";
                        XmlElement IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
                        innerElement.AppendChild(IncludeLinkedTxns).InnerText = "1";
                        XmlElement OwnerID = xmldoc.CreateElement("OwnerID");
                        innerElement.AppendChild(OwnerID).InnerText = "0";
                        break;
                    }
            }

            try
            {
                // The request is serialized inside the try, so any error from here up to
                // ProcessRequest is logged by the catch below rather than thrown to the caller.
                string Req = xmldoc.OuterXml;
                // Same session handling as the all-records query, but here a failed BeginSession
                // skips the whole send and leaves Resp empty.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    try
                    {
                        // As in the all-records query, errors from ending a previous session are
                        // discarded so that the new session can still begin.
                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    }
                    catch
                    {
                    }
                    result = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, QBFileMode.qbFileOpenDoNotCare);
                    // The new ticket is stored before sending, so the next call to either method
                    // ends this session before starting its own.
                    CommonUtilities.GetInstance().QBSessionTicket = result;
                }
                else
                {
                    // Without desktop mode, QBFileName is not used and the stored ticketvalue is
                    // sent as-is.
                    result = CommonUtilities.GetInstance().ticketvalue;

                }
                // Resp is assigned only if ProcessRequest returns, so any failure above leaves it
                // empty.
                Resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(result, Req);
            }
            catch (Exception ex)
            {
                // After logging, execution continues to the save step, which still writes the
                // request file.
                CommonUtilities.GetInstance().writeInvoiceErrorLog("\r\nGetListByTxnIDAndListIDFromQuickBook_QBRequestProcessor " + ex.Message + "\r\n" + ex.StackTrace);
            }


            // This block runs after the send's own try, so ExportRequest.xml is written even when
            // sending failed. Any exception in this block, such as an unparsable response or a
            // missing attribute, is caught below and discarded, and Resp is returned unchanged.
            try
            {
                string OurPath = CommonUtilities.GetInstance().logDirectoryPath;

                xmldoc.Save(OurPath + "\\ExportRequest.xml");

                if (Resp != string.Empty)
                {
                    XmlDocument xmldoc1 = new XmlDocument();
                    xmldoc1.LoadXml(Resp);

                    // Each call overwrites the previous ExportResponse.xml in logDirectoryPath.
                    xmldoc1.Save(OurPath + "\\ExportResponse.xml");
                }

                string strerr = string.Empty;
                string statusMessage = string.Empty;
                if (Resp != string.Empty)
                {
                    XmlDocument xmldoc1 = new XmlDocument();
                    xmldoc1.LoadXml(Resp);
                    // The same "Rq" to "Rs" mapping as in the first method applies: "BillQueryRq"
                    // reads nodes at /QBXML/QBXMLMsgsRs/BillQueryRs.
                    XmlNodeList nodeList = xmldoc1.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                    foreach (XmlNode node in nodeList)
                    {
                        //verifying the statuscode of the response request
                        //if the response is with error log it in log file
                        string ret = node.Attributes["statusSeverity"].Value.ToString();
                        // Every severity the processor reports passes this test. A node missing
                        // statusSeverity throws and ends the loop through the discarding catch
                        // below.
                        if (ret == "Info" || ret == "Error" || ret == "Warn")
                        {

                            string error = string.Empty;
                            try
                            {
                                // requestID is read in its own try. A missing attribute is ignored
                                // here, and the status handling continues.
                                string reqID = node.Attributes["requestID"].Value.ToString();
                            }
                            catch (Exception ex)
                            {

                            }

                            // A missing statusMessage attribute throws at this point, and the
                            // remaining nodes are skipped.
                            strerr = node.Attributes["statusMessage"].Value.ToString();
                            if (!strerr.Contains("Status OK"))
                            {
                                strerr = "\nThe Export Error is : ";
                                strerr += "\n ";
                                strerr += node.Attributes["statusMessage"].Value.ToString();

                            }
                            else
                            {
                                strerr = string.Empty;

                            }


                            // As in the first method, one line reaches sb per status node: the
                            // wrapped error text, or an empty line for an OK status.
                            CommonUtilities.GetInstance().sb.AppendLine(strerr.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            // An empty string means nothing was received or sending failed; a failed send is
            // written to the error log.
            return Resp;




        }
        #endregion




    }
}
